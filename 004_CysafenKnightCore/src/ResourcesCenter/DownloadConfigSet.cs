/*
 * Reads and writes download settings kept in XML under the application root's Config folder. The
 * document has a Setting root with one set element, whose savepath, installmode and
 * delsoftwaremode attributes hold the options, and any number of file elements that map an id
 * attribute to a path held in their text. Every public accessor fetches the document through
 * GetXmlDoc, which keeps one parsed XmlDocument in HashCache under the key "xmlDoc". Setters push
 * their edits back through WriteXml, which re-caches that instance and saves it to disk.
 */
using System;
using System.Web;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Cysafen.Knight.Core.Common;
namespace Cysafen.Knight.Core.ResourcesCenter
{
    public class DownloadConfigSet
    {
        public DownloadConfigSet()
        { }
        private string _AppPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Guards each read-modify-save of the cached document. The same thread takes it again
        /// inside GetXmlDoc and WriteXml, which a C# lock allows.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary> 配置文件 </summary>
        public static string DownConfig { get { return Path.Combine(StringUtility.GetAppRoot(), @"Config\DownloadSettings.xml"); } }
        /// <summary> 获取软件的保存默认路径 </summary>
        public static string GetDefaultPath()
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                // Returns null both when the set element is missing and when it lacks savepath. An
                // empty string means the attribute exists but is unset, as in the skeleton
                // GetXmlDoc builds.
                XmlNode node = xmlDoc.SelectSingleNode("/Setting/set");
                if (node != null && node.Attributes["savepath"] != null)
                    return node.Attributes["savepath"].Value;
                else
                    return null;
            }
        }
        /// <summary> 获取安装模式 </summary>
        public static string GetInstallMode()
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode node = xmlDoc.SelectSingleNode("/Setting/set");
                if (node != null && node.Attributes["installmode"] != null)
                    return node.Attributes["installmode"].Value;
                else
                    return null;
            }
        }
        /// <summary> 获取删除软件模式 </summary>
        public static string GetDelsoftWareMode()
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode node = xmlDoc.SelectSingleNode("/Setting/set");
                if (node != null && node.Attributes["delsoftwaremode"] != null)
                    return node.Attributes["delsoftwaremode"].Value;
                else
                    return null;
            }
        }
        /// <summary> 通过ID获取软件下载地址 </summary>
        public static string GetFileNodeById(string id)
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode node = null;
                // Scans file elements in document order and stops at the first matching id. If
                // AppendFileNode has added the same id twice, the earlier path wins. Elements
                // without an id attribute are skipped.
                foreach (XmlNode fileNode in xmlDoc.SelectNodes("/Setting/file"))
                {
                    if (fileNode.Attributes["id"] != null && fileNode.Attributes["id"].Value == id)
                    {
                        node = fileNode;
                        break;
                    }
                }
                if (node != null)
                    return node.InnerText;
                else
                    return null;
            }
        }
        /// <summary> 设置软件的默认下载到指定文件 </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool SetDefaultPath(string path)
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode node = xmlDoc.SelectSingleNode("/Setting/set");
                // Only overwrites an attribute that already exists. If the set element or its
                // savepath attribute is absent, nothing is created or saved and false is returned.
                if (node != null && node.Attributes["savepath"] != null)
                {
                    node.Attributes["savepath"].Value = path;
                    WriteXml(xmlDoc);
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary> 设置安装模式 </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static bool SetInstallMode(string mode)
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode node = xmlDoc.SelectSingleNode("/Setting/set");
                // Same rule as SetDefaultPath: a missing installmode attribute gives false and no
                // write.
                if (node != null && node.Attributes["installmode"] != null)
                {
                    node.Attributes["installmode"].Value = mode;
                    WriteXml(xmlDoc);
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary> 设置删除软件模式 </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static bool SetDelsoftWareMode(string mode)
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                XmlNode node = xmlDoc.SelectSingleNode("/Setting/set");
                // A missing delsoftwaremode attribute is not added, so the file is left unchanged
                // and false is returned.
                if (node != null && node.Attributes["delsoftwaremode"] != null)
                {
                    node.Attributes["delsoftwaremode"].Value = mode;
                    WriteXml(xmlDoc);
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary> 追加一个节点 </summary>
        /// <param name="id"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool AppendFileNode(string id, string path)
        {
            lock (_lock)
            {
                XmlDocument xmlDoc = GetXmlDoc();
                // Expects the document to have a Setting root; both the loaded file and the
                // default skeleton are reached through it.
                XmlNode node = xmlDoc.SelectSingleNode("/Setting");
                //在根结点Setting下添加个子结点
                XmlElement subNode = xmlDoc.CreateElement("file");
                // No check for an existing id is made, so repeated calls add duplicate file
                // elements; the method returns true every time.
                subNode.SetAttribute("id", id);
                subNode.InnerText = path;
                node.AppendChild(subNode); //将生成的结点添加到指定的父结点将作为当前结点的一个子结点添加。
                WriteXml(xmlDoc);
                return true;
            }
        }

        private static void WriteXml(XmlDocument xmlDoc)
        {
            lock (_lock)
            {
                // Stores the edited document under the same cache key before saving, so later
                // GetXmlDoc calls return this instance.
                HashCache.Add("xmlDoc", xmlDoc);
                SaveXml();
            }
        }
        private static XmlDocument GetXmlDoc()
        {
            lock (_lock)
            {
                try
                {
                    XmlDocument xmlDoc = HashCache.Get("xmlDoc") as XmlDocument;
                    // On a cache miss, the file is parsed if it exists. Otherwise a skeleton with
                    // empty set attributes is built in memory; it reaches disk only when a setter
                    // or SaveXml writes it.
                    if (xmlDoc == null)
                    {
                        if (!File.Exists(DownConfig))
                        {
                            xmlDoc = new XmlDocument();
                            xmlDoc.InnerXml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Setting><set savepath=\"\" installmode=\"\" delsoftwaremode=\"\"/></Setting>";
                        }
                        else
                        {
                            xmlDoc = new XmlDocument();
                            xmlDoc.Load(DownConfig);
                        }
                        HashCache.Add("xmlDoc", xmlDoc);
                    }

                    return xmlDoc;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Takes no lock itself; when reached through WriteXml it runs while the caller holds
        /// _lock. With nothing cached, it writes the same empty skeleton GetXmlDoc would create,
        /// replacing the file on disk.
        /// </summary>
        public static void SaveXml()
        {
            XmlDocument xmlDoc = HashCache.Get("xmlDoc") as XmlDocument;
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
                xmlDoc.InnerXml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Setting><set savepath=\"\" installmode=\"\" delsoftwaremode=\"\"/></Setting>";
            }
            xmlDoc.Save(DownConfig);
        }

    }

}
