using System;
using System.Collections.Generic;
using System.DirectoryServices;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// IIS监控：从元数据库读取所有站点及其运行状态
    /// </summary>
    public static class RefreshIis
    {
        private static readonly string W3svcPath = "IIS://localhost/W3SVC";

        /// <summary>
        /// 所有IIS站点(名称、端口、主机头、目录、日志目录、是否运行)
        /// </summary>
        /// <returns></returns>
        public static List<WebSiteInfo> Iismonitoring()
        {
            List<WebSiteInfo> sites = new List<WebSiteInfo>();
            using (DirectoryEntry w3svc = new DirectoryEntry(W3svcPath))
            {
                foreach (DirectoryEntry site in w3svc.Children)
                {
                    // W3SVC has children of other schema classes; only web server nodes are sites.
                    if (site.SchemaClassName != "IIsWebServer")
                    {
                        continue;
                    }
                    WebSiteInfo info = new WebSiteInfo();
                    info.Name = site.Properties["ServerComment"].Value as string;
                    // ServerBindings 的每一项为 "IP:端口:主机头"，取第一项
                    object[] bindings = site.Properties["ServerBindings"].Value as object[];
                    // ServerBindings comes back as an object[] when there are several entries and
                    // as a plain string when there is one. Both forms are handled, and only the
                    // first binding is used.
                    string binding = bindings != null ? bindings[0].ToString() : site.Properties["ServerBindings"].Value as string;
                    if (!string.IsNullOrEmpty(binding))
                    {
                        // ":8080:host" splits into "", "8080" and "host", which gives Port 8080
                        // and Domain "host". An empty host header gives an empty Domain.
                        string[] parts = binding.Split(':');
                        info.Port = int.Parse(parts[1]);
                        info.Domain = parts[2];
                    }
                    info.SiteLogDir = site.Properties["LogFileDirectory"].Value as string;
                    // ServerState 2 为正在运行
                    info.SiteStatus = Convert.ToInt32(site.Properties["ServerState"].Value) == 2;
                    // The site directory comes from the ROOT virtual directory, matched
                    // case-insensitively. If there is no ROOT, SiteDir stays unset.
                    foreach (DirectoryEntry child in site.Children)
                    {
                        if (child.SchemaClassName == "IIsWebVirtualDir" && child.Name.Equals("ROOT", StringComparison.OrdinalIgnoreCase))
                        {
                            info.SiteDir = child.Properties["Path"].Value as string;
                            break;
                        }
                    }
                    sites.Add(info);
                }
            }
            return sites;
        }
    }
}
