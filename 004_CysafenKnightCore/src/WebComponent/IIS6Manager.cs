/*
 * Implements WebSvrSites for IIS through the metabase. Site lookup, creation and editing go
 * through iis6Assist, while listing, port and default-document handling use the DirectoryBase
 * helpers directly. Sites are addressed by name and located with iis6Assist.FindSite or
 * GetSiteConfig. The server port is taken from site 1, and the default document is read and
 * written on the shared entry that the constructor points at W3SVC.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// IIS6站点管理（元数据库，通过 iis6Assist）
    /// </summary>
    internal class IIS6Manager : DirectoryBase, WebSvrSites
    {
        private static readonly string entryPath = "IIS://LOCALHOST/W3SVC";

        /// <summary>
        /// 默认网站的ID，服务器端口即其绑定端口
        /// </summary>
        private const int DefaultSiteID = 1;

        public IIS6Manager() : base(entryPath) { }

        public ArrayList Sites()
        {
            ArrayList list = new ArrayList();
            DirectoryEntry w3svc = Entry(entryPath);
            foreach (DirectoryEntry item in w3svc.Children)
            {
                if (item.SchemaClassName == "IIsWebServer")
                {
                    // ServerComment holds the site's name; the list stores strings, not entries.
                    list.Add(PropertyValue(item, "ServerComment").ToString());
                }
            }
            Dispose(w3svc);
            return list;
        }

        public WebSiteInfo SiteInfo(string Name)
        {
            int id;
            // The id output is discarded; a null result is treated as not found elsewhere in this
            // class.
            return iis6Assist.GetSiteConfig(Name, out id);
        }

        public bool SiteExist(string Name)
        {
            return iis6Assist.FindSite(Name) != null;
        }

        public bool WebSiteCrt(WebSiteInfo site)
        {
            // Creation passes id 0 and false, whereas WebSiteEdt passes the existing id and true.
            return iis6Assist.SiteConfig(site, 0, false);
        }

        public bool WebSiteEdt(WebSiteInfo site, string oldName)
        {
            int id;
            // The old name finds the existing site's id, so the edit targets that node even when
            // site.Name has changed.
            if (iis6Assist.GetSiteConfig(oldName, out id) == null) return false;
            return iis6Assist.SiteConfig(site, id, true);
        }

        public bool WebSiteDel(string name)
        {
            DirectoryEntry site = iis6Assist.FindSite(name);
            if (site == null) return false;
            // DeleteTree removes the site node together with all its children in one call, with no
            // separate commit.
            site.DeleteTree();
            return true;
        }

        public bool WebSiteStatus(string Name, bool isRun)
        {
            DirectoryEntry site = iis6Assist.FindSite(Name);
            if (site == null) return false;
            // Start and Stop are invoked on the site node itself, not on the shared entry.
            EntryInvoke(site, isRun ? "Start" : "Stop", new object[0]);
            return true;
        }

        public bool SitePause(string name)
        {
            DirectoryEntry site = iis6Assist.FindSite(name);
            if (site == null) return false;
            EntryInvoke(site, "Pause", new object[0]);
            return true;
        }

        public int SvrPort()
        {
            DirectoryEntry site = Entry(string.Format("{0}/{1}", entryPath, DefaultSiteID));
            object bindings = PropertyValue(site, "ServerBindings");
            // Only the first binding counts: ":8080:" splits into "", "8080" and "", so element 1
            // gives 8080.
            string first = (bindings is object[]) ? ((object[])bindings)[0].ToString() : bindings.ToString();
            Dispose(site);
            // 绑定格式 ":端口:主机头"
            return int.Parse(first.Split(':')[1]);
        }

        public bool SvrPortEdt(int Port)
        {
            DirectoryEntry site = Entry(string.Format("{0}/{1}", entryPath, DefaultSiteID));
            object bindings = PropertyValue(site, "ServerBindings");
            object[] list = (bindings is object[]) ? (object[])bindings : new object[] { bindings };
            for (int i = 0; i < list.Length; i++)
            {
                string[] parts = list[i].ToString().Split(':');
                // Every binding gets the new port while its IP and host-header parts stay the
                // same: ":80:www" with port 8080 becomes ":8080:www".
                parts[1] = Port.ToString();
                list[i] = string.Join(":", parts);
            }
            // The whole array is written back because ServerBindings is multi-valued;
            // CommitChanges then saves it to the metabase.
            PropertyValue(site, "ServerBindings", list);
            site.CommitChanges();
            Dispose(site);
            return true;
        }

        public string GetDefDoc()
        {
            object value = PropertyValue("DefaultDoc");
            // The metabase stores a comma list, which is returned space-separated: a.htm,b.asp
            // becomes a.htm b.asp.
            return value == null ? string.Empty : string.Join(" ", value.ToString().Split(','));
        }

        public bool SvrDefDocEdt(string DefPage)
        {
            // Reverse of GetDefDoc, turning spaces into commas, and written to the shared static
            // entry.
            entry.Properties["DefaultDoc"].Value = DefPage.Trim().Replace(' ', ',');
            entry.CommitChanges();
            return true;
        }

        /// <summary>
        /// IIS把站点日志写在 LogFileDirectory\W3SVC站点ID 下
        /// </summary>
        public string GetLogPath(string name)
        {
            int id;
            WebSiteInfo site = iis6Assist.GetSiteConfig(name, out id);
            if (site == null) return string.Empty;
            // A log directory of C:\logs\ with id 3 gives C:\logs\W3SVC3; TrimEnd prevents a
            // doubled backslash.
            return string.Format(@"{0}\W3SVC{1}", site.SiteLogDir.TrimEnd('\\'), id);
        }
    }
}
