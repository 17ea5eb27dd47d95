/*
 * Keeps per-site FTP account details in Site.xml in the current directory. AutoCreFtp runs only
 * when the FTP server is detected. It creates the file with an empty SiteConfig root if needed,
 * then appends a SiteFtp element with the site name, user name, password and quota. GetFtpInfo
 * looks up that element by SiteName and reads its attributes.
 */
using System;
using System.IO;
using System.Xml;
using MySql.Data.MySqlClient;
using System.Data.SQLite;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.WebComponent;

namespace Cysafen.Knight.Core.Ftp
{
    /// <summary>
    /// FTP控制器
    /// </summary>
    public class FtpController
    {
        /// <summary>
        /// 自动创建FTP账户
        /// </summary>
        /// <param name="type">站点类型</param>
        /// <param name="siteName">站点名称</param>
        /// <param name="ftpUser">FTP用户名</param>
        /// <param name="ftpPwd">FTP密码</param>
        /// <param name="value">FTP磁盘配额</param>
        /// <returns>创建成功或失败</returns>
        public static bool AutoCreFtp(WebSvrType type, string siteName, string ftpUser, string ftpPwd, int value)
        {
            bool isSuc = false;
            try
            {
                // Success means no exception was thrown: when Exist() is false nothing is written
                // and true is still returned.
                if (WebComponent.FtpManager.Instance.Exist())
                {

                    XmlDocument doc = null;
                    // Site.xml is a relative path, so it resolves against the process's current
                    // directory.
                    if (File.Exists("Site.xml"))
                    {
                        doc = new XmlDocument();
                        doc.Load("Site.xml");
                    }
                    else
                    {
                        doc = new XmlDocument();
                        doc.InnerXml = "<SiteConfig></SiteConfig>";
                        doc.Save("Site.xml");
                    }

                    // Both branches reload the file from disk, so a newly created file is read
                    // back before appending.
                    doc.Load("Site.xml");
                    XmlNode selectSingleNode = doc.SelectSingleNode("/SiteConfig");
                    // Each call appends a new element and does not replace an older one for the
                    // same site, so duplicates can build up.
                    XmlElement element = doc.CreateElement("SiteFtp");
                    element.SetAttribute("SiteName", siteName);
                    element.SetAttribute("ftpUserName", ftpUser);
                    element.SetAttribute("DiskQuota", value.ToString());
                    element.SetAttribute("ftpPwd", ftpPwd);
                    selectSingleNode.AppendChild(element);
                    doc.Save("Site.xml");
                }
                isSuc = true;
            }
            catch (Exception)
            {
                isSuc = false;
            }
            return isSuc;
        }

        /// <summary>
        /// 获得ftp信息
        /// </summary>
        public static string GetFtpInfo(WebSvrType type, string SiteName)
        {
            string Path = string.Empty;
            string ftpUser = string.Empty;
            string ftpPwd = string.Empty;

            try
            {
                XmlDocument doc = null;
                if (File.Exists("Site.xml"))
                {
                    doc = new XmlDocument();
                    doc.Load("Site.xml");
                    // SelectSingleNode returns the first matching element, so with duplicate
                    // entries the oldest one is read.
                    XmlNode selectSingleNode = doc.SelectSingleNode("/SiteConfig/SiteFtp[@SiteName='" + SiteName + "']");
                    if (selectSingleNode != null)
                    {
                        ftpUser = selectSingleNode.Attributes["ftpUserName"].Value;
                        ftpPwd = selectSingleNode.Attributes["ftpPwd"].Value;
                        // A missing attribute or a non-numeric quota throws here, and the empty
                        // catch below swallows it.
                        int val = int.Parse(selectSingleNode.Attributes["DiskQuota"].Value);// 磁盘限额

                    }
                }
            }
            catch (Exception)
            {
            }
            return Path;
        }
    }
}
