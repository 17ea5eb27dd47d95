/*
 * Manages an IIS 6 metabase through ADSI entries under the local W3SVC node. The site methods
 * create or update a web server node, its "root" virtual directory, its application pool and its
 * bandwidth, connection and access settings, then hand the numeric site ID to DotNetAssist to set
 * the ASP.NET version. GetSiteConfig and GetSiteInfoByEntry read those same properties back into a
 * WebSiteInfo, reversing the comma, space and colon formats used when writing. The other methods
 * edit the comma-separated lists and child nodes kept for web service extensions, script maps and
 * ISAPI filters, and the compression switches. Each member is static and works on the
 * DirectoryBase helpers, the inherited entry and the entryPath constant.
 */
using System;
using Cysafen.Knight.Entity;
using System.IO;
using System.Collections.Generic;
using System.DirectoryServices;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Static helper over DirectoryBase; the private constructor means callers use only the static
    /// members.
    /// </summary>
    public class iis6Assist : DirectoryBase
    {
        #region Consts
        /// <summary>
        /// ADSI path of the local W3SVC node; site IDs, AppPools, Filters and Filters/Compression
        /// are all addressed below it.
        /// </summary>
        private static readonly string entryPath = "IIS://LOCALHOST/W3SVC";
        private const string DomainName = "LOCALHOST";
        #endregion

        #region ctors
        /// <summary>
        /// Passes entryPath to the DirectoryBase constructor.
        /// </summary>
        private iis6Assist() : base(entryPath) { }
        #endregion

        #region Public Methods
        /// <summary>
        /// 新建与修改站点
        /// </summary>
        /// <param name="siteInfo"></param>
        /// <param name="WebSiteID"></param>
        /// <param name="isModify"></param>
        /// <returns></returns>
        public static bool SiteConfig(WebSiteInfo siteInfo, int WebSiteID, bool isModify)
        {
            // Creates a site when isModify is false, otherwise rewrites the existing site whose
            // node name equals WebSiteID. It returns false only when the site folder cannot be
            // created; any failure after that comes out as an exception, and true is returned once
            // everything has been committed.
            DirectoryEntry site = null, root = null, filters = null;

            // The folder is checked and created before any metabase change, so a failure here
            // returns false and leaves the metabase untouched.
            if (!Directory.Exists(siteInfo.SiteDir))
            {
                try
                {
                    Directory.CreateDirectory(siteInfo.SiteDir);
                }
                catch
                {
                    return false;
                }
            }

            if (!isModify)
            {
                // When a site is created, the passed WebSiteID is ignored and replaced by a
                // freshly allocated ID. The ID is then used for AppRoot and, once the site and its
                // root are committed, for the ASP.NET version further down.
                WebSiteID = SetNewSiteID();
                // The new IIsWebServer node is named by the allocated numeric ID. For example,
                // with sites 1 and 3 present, SetNewSiteID returns 4 and the node becomes W3SVC/4.
                site = (DirectoryEntry)EntryInvoke("Create", "IIsWebServer", WebSiteID);
            }
            else
            {
                // On modify, the node W3SVC/{WebSiteID} must already exist, because every
                // following call works on it.
                site = Entry(string.Format("{0}/{1}", entryPath, WebSiteID));
            }

            EntryInvoke(site, "Put", "ServerComment", siteInfo.Name);
            EntryInvoke(site, "Put", "KeyType", "IIsWebServer");
            // The bindings array holds one ":port:host" string per host, for example ":80:a.com".
            EntryInvoke(site, "Put", "ServerBindings", ServerBindings(siteInfo.Domain, siteInfo.Port));
            // This first SetInfo writes name, key type and bindings before auto start and state
            // are set and written with the second SetInfo.
            EntryInvoke(site, "SetInfo", new object[0]);
            EntryInvoke(site, "Put", "ServerAutoStart", 1);
            // SiteStatus true writes ServerState 2 and false writes 4; GetSiteInfoByEntry maps
            // only 2 back to true.
            EntryInvoke(site, "Put", "ServerState", (siteInfo.SiteStatus ? 2 : 4));
            EntryInvoke(site, "SetInfo", new object[0]);
            // The site node is committed before its children are created, so "root" and "filters"
            // have a parent to live under on a new site.
            site.CommitChanges();

            if (!isModify)
            {
                // Only a new site gets a filters node, so filters stays null on modify; that is
                // why its commit further down is guarded.
                root = (DirectoryEntry)EntryInvoke(site, "Create", "IIsWebVirtualDir", "root");
                filters = (DirectoryEntry)EntryInvoke(site, "Create", "IIsFilters", "filters");
            }
            else
            {
                // On modify the existing "root" child is opened by path rather than searched for;
                // it must be there.
                root = Entry(string.Format("{0}/root", site.Path));
            }

            //检查是否存在自创建的应用程序池，不存在则创建
            DirectoryEntry sep = Entry(string.Format("{0}/AppPools/{1}", entryPath, siteInfo.Name));
            // With IsSingleAppPool the site and root use a pool named after the site; otherwise
            // both use DefaultAppPool. GetSiteInfoByEntry treats any pool id other than
            // DefaultAppPool as a single pool.
            if (siteInfo.IsSingleAppPool)
            {
                try
                {
                    // Reading Name forces the entry to bind, and that throws when
                    // W3SVC/AppPools/{name} does not exist. Any exception here sends control to
                    // the catch, which creates and commits the pool.
                    var name = sep.Name;
                }
                catch
                {
                    DirectoryEntry w3svcSep = Entry(string.Format("{0}/AppPools", entryPath));
                    DirectoryEntry appPool = (DirectoryEntry)EntryInvoke(w3svcSep, "Create", "IIsApplicationPool", siteInfo.Name);
                    appPool.CommitChanges();
                    Dispose(w3svcSep);
                }

                PropertyValue(site, "AppPoolId", siteInfo.Name);
                PropertyValue(root, "AppPoolId", siteInfo.Name);
            }
            else
            {
                PropertyValue(site, "AppPoolId", "DefaultAppPool");
                PropertyValue(root, "AppPoolId", "DefaultAppPool");
            }
            // sep is disposed in both branches, whether or not a pool was created.
            Dispose(sep);

            // Points the root directory at the folder made or checked at the start of the method.
            PropertyValue(root, "Path", siteInfo.SiteDir, 0);
            EntryInvoke(site, "SetInfo", new object[0]);
            PropertyValue(root, "AppFriendlyName", "Application", 0);
            PropertyValue(root, "AppIsolated", 2, 0);
            PropertyValue(root, "FrontPageWeb", 0, 0);
            // AppCreate2 makes root an application, using the same value 2 written to AppIsolated
            // just above.
            EntryInvoke(root, "AppCreate2", 2);

            // An empty log directory leaves LogFileDirectory unchanged, so on modify the old value
            // stays.
            if (!string.IsNullOrEmpty(siteInfo.SiteLogDir))
            {
                PropertyValue(site, "LogFileDirectory", siteInfo.SiteLogDir, 0);
            }

            if (!string.IsNullOrEmpty(siteInfo.DefDoc))
            {
                // WebSiteInfo keeps default documents separated by spaces, while the metabase
                // keeps them separated by commas. For example, "index.htm default.aspx" becomes
                // "index.htm,default.aspx"; GetSiteInfoByEntry converts back.
                PropertyValue(root, "DefaultDoc", siteInfo.DefDoc.Replace(' ', ','));
            }

            // Only positive limits are written, so a zero or negative value leaves the current
            // MaxBandwidth or MaxConnections unchanged on modify.
            if (siteInfo.BandLimit > 0)
            {
                PropertyValue(site, "MaxBandwidth", siteInfo.BandLimit);
            }
            if (siteInfo.ConnLimit > 0)
            {
                PropertyValue(site, "MaxConnections", siteInfo.ConnLimit);
            }

            PropertyValue(root, "AccessRead", 1, 0);
            PropertyValue(root, "AccessWrite", 0, 0);
            PropertyValue(root, "AccessScript", 1, 0);
            // Uses WebSiteID, which on create is the newly allocated ID, giving for example
            // /LM/W3SVC/4/root.
            PropertyValue(root, "AppRoot", string.Format("/LM/W3SVC/{0}/root", WebSiteID), 0);

            // The root is committed first, then filters (new sites only), then the site.
            root.CommitChanges();

            if (filters != null) filters.CommitChanges();

            site.CommitChanges();

            Dispose(root);
            Dispose(site);
            // The ASP.NET version is applied by site ID only after the site and root entries have
            // been committed and disposed.
            DotNetAssist.SetSiteAspNetVersion(WebSiteID, siteInfo.NetVer);

            return true;
        }

        /// <summary>
        /// 创建站点包含站点根目录和匿名用户
        /// </summary>
        /// <param name="siteInfo"></param>
        /// <param name="iisUserName"></param>
        /// <param name="iisUserPass"></param>
        /// <param name="WebSiteID"></param>
        public static void IisCreateSiteAndUser(WebSiteInfo siteInfo, string iisUserName, string iisUserPass, int WebSiteID)
        {
            // Always creates a new site: the passed WebSiteID is replaced by SetNewSiteID, and
            // root gets anonymous user credentials. Unlike SiteConfig it returns nothing, lets a
            // folder creation error propagate, and writes no ServerState.
            DirectoryEntry site = null, root = null, filters = null;

            if (!Directory.Exists(siteInfo.SiteDir))
            {
                Directory.CreateDirectory(siteInfo.SiteDir);
            }

            // Same allocation as SiteConfig's create branch: the highest existing site ID plus
            // one.
            WebSiteID = SetNewSiteID();
            site = (DirectoryEntry)EntryInvoke("Create", "IIsWebServer", WebSiteID);
            EntryInvoke(site, "Put", "ServerComment", siteInfo.Name);
            EntryInvoke(site, "Put", "KeyType", "IIsWebServer");
            EntryInvoke(site, "Put", "ServerBindings", ServerBindings(siteInfo.Domain, siteInfo.Port));
            EntryInvoke(site, "SetInfo", new object[0]);

            EntryInvoke(site, "Put", "ServerAutoStart", 1);
            EntryInvoke(site, "SetInfo", new object[0]);

            root = (DirectoryEntry)EntryInvoke(site, "Create", "IIsWebVirtualDir", "root");
            filters = (DirectoryEntry)EntryInvoke(site, "Create", "IIsFilters", "filters");

            //检查是否存在自创建的应用程序池，不存在则创建
            DirectoryEntry sep = Entry(string.Format("{0}/AppPools/{1}", entryPath, siteInfo.Name));
            if (siteInfo.IsSingleAppPool)
            {
                try
                {
                    var name = sep.Name;
                }
                catch
                {
                    var w3svcSep = Entry(string.Format("{0}/AppPools", entryPath));
                    var appPool = (DirectoryEntry)EntryInvoke(w3svcSep, "Create", "IIsApplicationPool", siteInfo.Name);
                    appPool.CommitChanges();
                    Dispose(w3svcSep);
                }

                PropertyValue(site, "AppPoolId", siteInfo.Name);
                PropertyValue(root, "AppPoolId", siteInfo.Name);
            }
            else
            {
                PropertyValue(site, "AppPoolId", "DefaultAppPool");
                PropertyValue(root, "AppPoolId", "DefaultAppPool");
            }
            Dispose(sep);

            PropertyValue(root, "Path", siteInfo.SiteDir, 0);
            EntryInvoke(site, "SetInfo", new object[0]);
            PropertyValue(root, "AppFriendlyName", "Application", 0);
            PropertyValue(root, "AppIsolated", 2, 0);
            PropertyValue(root, "FrontPageWeb", 0, 0);
            EntryInvoke(root, "AppCreate2", 2);

            //创建用户名和密码
            PropertyValue(root, "AnonymousUserName", iisUserName, 0);
            // The anonymous user name and password are stored on root, the only place this class
            // writes them.
            PropertyValue(root, "AnonymousUserPass", iisUserPass, 0);

            if (!string.IsNullOrEmpty(siteInfo.SiteLogDir))
            {
                PropertyValue(site, "LogFileDirectory", siteInfo.SiteLogDir, 0);
            }

            if (!string.IsNullOrEmpty(siteInfo.DefDoc))
            {
                PropertyValue(root, "DefaultDoc", siteInfo.DefDoc.Replace(' ', ','));
            }

            if (siteInfo.BandLimit > 0)
            {
                PropertyValue(site, "MaxBandwidth", siteInfo.BandLimit);
            }
            if (siteInfo.ConnLimit > 0)
            {
                PropertyValue(site, "MaxConnections", siteInfo.ConnLimit);
            }

            PropertyValue(root, "AccessRead", 1, 0);
            PropertyValue(root, "AccessWrite", 0, 0);
            PropertyValue(root, "AccessScript", 1, 0);
            PropertyValue(root, "AppRoot", string.Format("/LM/W3SVC/{0}/root", WebSiteID), 0);


            root.CommitChanges();
            // filters is never null here, because this method always creates it.
            filters.CommitChanges();
            site.CommitChanges();

            Dispose(root);
            Dispose(site);

            DotNetAssist.SetSiteAspNetVersion(WebSiteID, siteInfo.NetVer);
        }

        /// <summary>
        ///创建虚拟目录
        /// </summary>
        /// <param name="siteInfo"></param>
        public static bool vDirCrt(WebSiteInfo siteInfo)
        {
            // Adds a virtual directory named siteInfo.Name under the root of the site FirstSite
            // picks, and returns false when a directory with that name already exists there. At
            // least one IIsWebServer node must exist, because both calls dereference the site.
            if (vDirExist(siteInfo.Name) == null)
            {
                var site = FirstSite();
                var root = Entry(string.Format("{0}/root", site.Path));

                var vDir = (DirectoryEntry)EntryInvoke(root, "Create", "IIsWebVirtualDir", siteInfo.Name);

                PropertyValue(vDir, "Path", siteInfo.SiteDir, 0);
                // SetInfo is sent to the parent site, not to the new directory; vDir itself is
                // saved by CommitChanges below.
                EntryInvoke(site, "SetInfo", new object[0]);
                PropertyValue(vDir, "AppFriendlyName", siteInfo.Name + "Application", 0);
                PropertyValue(vDir, "AppIsolated", 2, 0);
                EntryInvoke(vDir, "AppCreate2", 2);

                // Picks the pool by the same rule as SiteConfig, but this method does not create a
                // missing pool.
                PropertyValue(vDir, "AppPoolId", (siteInfo.IsSingleAppPool ? siteInfo.Name : "DefaultAppPool"), 0);

                PropertyValue(vDir, "AccessRead", 1, 0);
                PropertyValue(vDir, "AccessWrite", 0, 0);
                PropertyValue(vDir, "AccessScript", 1, 0);
                // site.Name is the numeric site ID, so a directory "blog" on site 1 gets
                // /LM/W3SVC/1/root/blog.
                PropertyValue(vDir, "AppRoot", string.Format("/LM/W3SVC/{0}/root/{1}", site.Name, siteInfo.Name), 0);

                vDir.CommitChanges();
                root.CommitChanges();
                site.CommitChanges();

                return true;
            }

            return false;
        }

        /// <summary>
        ///检测虚拟目录是否已经创建
        /// </summary>
        /// <param name="siteName"></param>
        /// <returns></returns>
        public static DirectoryEntry vDirExist(string siteName)
        {
            // Searches only the root of the site FirstSite returns, comparing names with
            // case-sensitive Equals. The matching entry itself is returned, or null when none
            // matches.
            var site = FirstSite();
            var root = Entry(string.Format("{0}/root", site.Path));

            foreach (DirectoryEntry item in root.Children)
            {
                if (item.SchemaClassName == "IIsWebVirtualDir" && item.Name.Equals(siteName))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取网站最初创建的一个网站（共享一个进程池）
        /// </summary>
        /// <returns></returns>
        private static DirectoryEntry FirstSite()
        {
            // Returns the first child of entry, in enumeration order, whose schema class is
            // IIsWebServer, or null when there is none.
            foreach (DirectoryEntry item in entry.Children)
            {
                if (item.SchemaClassName == "IIsWebServer")
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据站点名查询站点
        /// </summary>
        /// <param name="siteName"></param>
        /// <returns></returns>
        public static DirectoryEntry FindSite(string siteName)
        {
            // Matches ServerComment with an ordinal case-insensitive comparison and returns the
            // first site that matches.
            foreach (DirectoryEntry item in entry.Children)
            {
                if (item.SchemaClassName == "IIsWebServer" && PropertyValue(item, "ServerComment").ToString().Equals(siteName, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据站点查询站点根目录
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static DirectoryEntry FindRoot(DirectoryEntry site)
        {
            // Looks for a virtual directory named "root" in any letter case; null means the site
            // has none.
            foreach (DirectoryEntry item in site.Children)
            {
                if (item.SchemaClassName == "IIsWebVirtualDir" && item.Name.ToLower() == "root")
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定站点配置
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="WebSiteID"></param>
        /// <returns></returns>
        public static WebSiteInfo GetSiteConfig(string siteName, out int WebSiteID)
        {
            // Opens a fresh W3SVC entry, matches ServerComment without regard to case using the
            // current culture, and parses the child name as the site ID. When no site matches,
            // WebSiteID is 0 and null is returned. A matched site without a root also yields null,
            // but with its ID set.
            DirectoryEntry w3svc = Entry(entryPath);

            foreach (DirectoryEntry item in w3svc.Children)
            {
                if (item.SchemaClassName == "IIsWebServer" && PropertyValue(item, "ServerComment").ToString().Equals(siteName, StringComparison.CurrentCultureIgnoreCase))
                {
                    WebSiteID = int.Parse(item.Name);
                    return GetSiteInfoByEntry(item);
                }
            }

            WebSiteID = 0;
            return null;
        }

        public static string ExtendExist(string name)
        {
            // Each restriction list entry is read as five comma fields: the flag EnableWebSvcExt
            // sets, the path, two empty fields and the name, as EditExtends writes them. A match
            // needs "php" in the path at an index above 0, "php" anywhere in the name, and the
            // file to exist. For example, "1,C:\x\php5isapi.dll,,,PHP" returns C:\x\php5isapi.dll.
            // Entries whose path contains a comma split into more than five fields and are
            // skipped.
            var list = (object[])PropertyValue("WebSvcExtRestrictionList");
            if (list != null)
            {
                foreach (var item in list)
                {
                    var temp = item.ToString().Split(new char[] { ',' });
                    if (temp.Length == 5 && temp[1].IndexOf("php", StringComparison.CurrentCultureIgnoreCase) > 0 && temp[4].IndexOf("php", StringComparison.CurrentCultureIgnoreCase) > -1 && File.Exists(temp[1]))
                    {
                        return temp[1];
                    }
                }
            }
            return string.Empty;
        }

        public static string ExtendExist2(string name)
        {
            // Returns the path of the first five-field entry whose name field contains name,
            // ignoring case, and whose file exists; otherwise it returns an empty string.
            var list = (object[])PropertyValue("WebSvcExtRestrictionList");
            if (list != null)
            {
                foreach (var item in list)
                {
                    var temp = item.ToString().Split(new char[] { ',' });
                    if (temp.Length == 5 && temp[4].IndexOf(name, StringComparison.CurrentCultureIgnoreCase) > -1 && File.Exists(temp[1]))
                    {
                        return temp[1];
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The path must contain the given text at an index above 0, so text found at the very
        /// start of the path does not match. For example, path "php" matches "C:\php\x.dll" at
        /// index 3.
        /// </summary>
        public static string ExtendExist2(string path, string name)
        {
            var list = (object[])PropertyValue("WebSvcExtRestrictionList");
            if (list != null)
            {
                foreach (var item in list)
                {
                    var temp = item.ToString().Split(new char[] { ',' });
                    if (temp.Length == 5 && temp[1].IndexOf(path, StringComparison.CurrentCultureIgnoreCase) > 0 && temp[4].IndexOf(name, StringComparison.CurrentCultureIgnoreCase) > -1 && File.Exists(temp[1]))
                    {
                        return temp[1];
                    }
                }
            }
            return string.Empty;
        }

        public static bool EnableWebSvcExt(string extendName, bool enable)
        {
            // index follows the foreach position, so the changed string replaces the right array
            // slot. It is incremented on every pass that does not return, even when EndsWith
            // matched but the field check failed.
            var extends = (object[])PropertyValue("WebSvcExtRestrictionList");
            if (extends == null) { return false; }
            var index = 0;
            foreach (var item in extends)
            {
                if (item.ToString().EndsWith(extendName, StringComparison.CurrentCultureIgnoreCase))
                {
                    var temp = item.ToString().Split(new char[] { ',' });
                    if (temp.Length == 5 && temp[4].IndexOf(extendName, StringComparison.CurrentCultureIgnoreCase) > -1)
                    {
                        // Field 0 is rewritten to "1" or "0"; for example, "0,C:\x.dll,,,ASP"
                        // becomes "1,C:\x.dll,,,ASP".
                        if (enable) { temp[0] = "1"; } else { temp[0] = "0"; }
                        extends[index] = string.Join(",", temp);
                        // The whole array is written back to entry and committed at once, and only
                        // the first matching entry is changed.
                        entry.Properties["WebSvcExtRestrictionList"].Value = extends;
                        entry.CommitChanges();
                        return true;
                    }
                }
                index++;
            }
            return false;
        }

        public static bool EditExtends(bool isAdd, string ExtendName, string ExtendPath)
        {
            // Removes the first entry whose text ends with ExtendName. When isAdd is false, this
            // returns true after a removal and false when nothing matched. When isAdd is true, the
            // old entry, if any, is removed and "1,{path},,,{name}" is appended, so adding again
            // replaces rather than duplicates.
            var extends = (object[])PropertyValue("WebSvcExtRestrictionList");
            if (extends == null) return false;

            foreach (var item in extends)
            {
                if (item.ToString().EndsWith(ExtendName, StringComparison.CurrentCultureIgnoreCase))
                {
                    entry.Properties["WebSvcExtRestrictionList"].Remove(item);
                    entry.CommitChanges();
                    if (isAdd)
                        break;
                    else
                        return true;
                }
            }

            if (isAdd)
            {
                entry.Properties["WebSvcExtRestrictionList"].Add(string.Format("1,{0},,,{1}", ExtendPath, ExtendName));
                entry.CommitChanges();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 创建与删除脚本映射
        /// </summary>
        /// <param name="isAdd"></param>
        /// <param name="ScriptPath"></param>
        /// <param name="ScriptName"></param>
        /// <returns></returns>
        public static bool EditScriptMap(bool isAdd, string ScriptPath, string ScriptName)
        {
            // Script maps are matched by substring anywhere in the entry, the same rule
            // ScriptMapExist uses. Adding removes the first match and then appends
            // "{name},{path},1,GET,HEAD,POST,DEBUG", for example
            // ".php,C:\x\y.dll,1,GET,HEAD,POST,DEBUG".
            var scrmaps = (object[])PropertyValue("ScriptMaps");
            if (scrmaps == null) return false;

            foreach (var item in scrmaps)
            {
                if (item.ToString().IndexOf(ScriptName, StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    entry.Properties["ScriptMaps"].Remove(item);
                    entry.CommitChanges();
                    if (isAdd)
                        break;
                    else
                        return true;
                }
            }

            if (isAdd)
            {
                entry.Properties["ScriptMaps"].Add(string.Format("{0},{1},1,GET,HEAD,POST,DEBUG", ScriptName, ScriptPath));
                entry.CommitChanges();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 查看脚本映射是否存在
        /// </summary>
        /// <param name="scriptName"></param>
        /// <returns></returns>
        public static bool ScriptMapExist(string scriptName)
        {
            // Uses the same case-insensitive substring test as EditScriptMap, so a name
            // EditScriptMap would replace is reported as present.
            var scriptmaps = (object[])PropertyValue("ScriptMaps");
            if (scriptmaps == null) return false;

            foreach (var item in scriptmaps)
            {
                if (item.ToString().IndexOf(scriptName, StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return true;
                }
            }

            return false;
        }
        public static bool EditFilter(bool isAdd, string FilterPath, string FilterName)
        {
            // Works on the global W3SVC/Filters node, whose FilterLoadOrder is a comma list of
            // filter names.
            DirectoryEntry filers = Entry(string.Format("{0}/Filters", entryPath));
            string value = global::System.Convert.ToString(filers.Properties["FilterLoadOrder"].Value);

            if (value.IndexOf(FilterName) > -1)
            {
                // The name is cut out of the load order text and the commas are tidied. For
                // example, "a,b,c" without "b" becomes "a,,c" and then "a,c", and without "a"
                // becomes ",b,c" and then "b,c".
                value = value.Replace(FilterName, "").Replace(",,", ",");
                if (value.StartsWith(",")) { value = value.Substring(1); }
                if (value.EndsWith(",")) { value = value.Substring(0, value.Length - 1); }
            }
            foreach (DirectoryEntry filter in filers.Children)
            {
                // The child node is matched without regard to case. It is removed and the trimmed
                // load order is committed. On delete only, this returns true here.
                if (filter.Name.ToLower().Equals(FilterName, StringComparison.CurrentCultureIgnoreCase))
                {
                    filers.Children.Remove(filter);
                    filers.Properties["FilterLoadOrder"][0] = value;
                    filers.CommitChanges();
                    if (isAdd)
                        break;
                    else
                        return true;
                }
            }
            if (isAdd)
            {
                // The new filter node is enabled and uses FilterName as its description; the load
                // order is committed separately after the node.
                var container = filers.Children.Add(FilterName, "IIsFilter");
                container.Properties["FilterDescription"][0] = FilterName;
                container.Properties["FilterPath"][0] = FilterPath;
                container.Properties["FilterEnabled"][0] = true;
                container.CommitChanges();
                if (string.IsNullOrEmpty(value))
                {
                    // The load order gets FilterName appended.
                    value = FilterName;
                }
                else
                {
                    // For example, an order of "a,c" becomes "a,c,b" when "b" is added.
                    value += "," + FilterName;
                }
                filers.Properties["FilterLoadOrder"][0] = value;
                filers.CommitChanges();
                return true;
            }
            // Reached only when deleting a filter that has no child node; the cleaned load order
            // is not written on this path.
            filers.Close();
            return false;
        }

        public static bool AddFilter(string siteName, string filterName, string filterPath)
        {
            // Works on one site's filters node. When the site name is not found, GetSiteConfig
            // leaves the ID at 0 and the path becomes W3SVC/0/filters.
            var webSiteID = 0;
            GetSiteConfig(siteName, out webSiteID);
            var filters = Entry(entryPath + "/" + webSiteID + "/filters");
            foreach (DirectoryEntry filter in filters.Children)
            {
                // A filter with exactly this name, compared case-sensitively, makes the call
                // return false and change nothing.
                if (filter.Name.ToString().Equals(filterName))
                {
                    return false;
                }
            }

            // A null or empty load order starts with just filterName; otherwise the name is
            // appended after a comma, for example "a" becomes "a,b".
            var loadorder = filters.Properties["FilterLoadOrder"].Value;
            string order = "";
            if (loadorder != null)
            {
                order = loadorder.ToString();
                if (!string.IsNullOrEmpty(order))
                {
                    order = order + "," + filterName;
                }
                else
                {
                    order = filterName;
                }
            }
            else
            {
                order = filterName;
            }

            // The new order is set before the child is added; the child is committed first, then
            // the filters node with the new order.
            filters.Properties["FilterLoadOrder"].Value = order;
            var container = filters.Children.Add(filterName, "IIsFilter");
            container.Properties["FilterDescription"][0] = filterName;
            container.Properties["FilterPath"][0] = filterPath;
            container.Properties["FilterEnabled"][0] = true;
            container.CommitChanges();
            filters.CommitChanges();
            return true;
        }

        public static bool DeleteFilters(string filterName)
        {
            // Deletes a filter from the global Filters node by exact, case-sensitive name.
            // DeleteTree removes the node at once, and the load order is then rebuilt without that
            // name, for example "a,b,c" becomes "a,c". It returns true whenever the node existed,
            // even if the name was missing from the load order.
            var filters = Entry(entryPath + "/Filters");
            foreach (DirectoryEntry item in filters.Children)
            {
                if (filterName.Equals(item.Name))
                {
                    item.DeleteTree();
                    var loadorder = filters.Properties["FilterLoadOrder"].Value;
                    if (loadorder != null)
                    {
                        var filterList = new List<string>(loadorder.ToString().Split(new char[] { ',' }));
                        if (filterList.Contains(filterName))
                        {
                            filterList.Remove(filterName);
                            filters.Properties["FilterLoadOrder"].Value = string.Join(",", filterList.ToArray());
                            filters.CommitChanges();
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        public static bool OneSiteDeleteFilters(string filterName, string siteName)
        {
            // Same deletion as DeleteFilters, but on the site's own filters node, whose ID comes
            // from GetSiteConfig (0 when the name is not found).
            var webSiteID = 0;
            GetSiteConfig(siteName, out webSiteID);
            var filters = Entry(entryPath + "/" + webSiteID + "/filters");
            foreach (DirectoryEntry item in filters.Children)
            {
                if (filterName.Equals(item.Name))
                {
                    item.DeleteTree();
                    var loadorder = filters.Properties["FilterLoadOrder"].Value;
                    if (loadorder != null)
                    {
                        var filterList = new List<string>(loadorder.ToString().Split(new char[] { ',' }));
                        if (filterList.Contains(filterName))
                        {
                            filterList.Remove(filterName);
                            filters.Properties["FilterLoadOrder"].Value = string.Join(",", filterList.ToArray());
                            filters.CommitChanges();
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region IIS6 Isapi Redirect Private Methods
        /// <summary>
        /// 获取站点端口与主机头绑定信息
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        private static object[] ServerBindings(string domain, int port)
        {
            if (!string.IsNullOrEmpty(domain))
            {
                var domains = domain.Split(' ');
                var result = new object[domains.Length];

                for (var i = 0; i < domains.Length; i++)
                {
                    result[i] = string.Format(":{0}:{1}", port, domains[i]);
                }

                return result;
            }
            else
            {
                return new object[] { ":" + port + ":" };
            }
        }

        /// <summary>
        /// 多个主机头与端口绑定后返回结果
        /// </summary>
        /// <param name="domains"></param>
        /// <returns></returns>
        private static string ServerBindings(object[] domains)
        {
            // Reverses the array form by taking the third colon field of each binding. For
            // example, [":80:a.com", ":80:b.com"] gives "a.com b.com".
            var result = string.Empty;
            foreach (var item in domains)
            {
                result += " " + item.ToString().Split(':')[2];
            }

            return result.Trim();
        }

        /// <summary>
        /// 获取站点信息通过站点实体
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static WebSiteInfo GetSiteInfoByEntry(DirectoryEntry item)
        {
            // Returns null when the site has no root directory, because the path and default
            // documents are read from root.
            WebSiteInfo siteInfo = null;
            DirectoryEntry root = FindRoot(item);
            if (root != null)
            {
                siteInfo = new WebSiteInfo();
                siteInfo.Name = PropertyValue(item, "ServerComment").ToString();

                // With at most one binding the property is read as one string, otherwise as an
                // array whose first entry is used. Either way the port is the second colon field,
                // so ":8080:a.com" gives 8080.
                siteInfo.Port = PropertyCount(item, "ServerBindings") <= 1 ? int.Parse(PropertyValue(item, "ServerBindings").ToString().Split(':')[1]) : int.Parse(((object[])PropertyValue(item, "ServerBindings"))[0].ToString().Split(':')[1]);
                siteInfo.SiteDir = PropertyValue(root, "Path").ToString();
                siteInfo.SiteLogDir = PropertyValue(item, "LogFileDirectory").ToString();
                // With several bindings the hosts are joined with single spaces, with no leading
                // space. The single-binding path returns just the
                // host, which is empty for a binding like ":80:".
                siteInfo.Domain = PropertyCount(item, "ServerBindings") <= 1 ? PropertyValue(item, "ServerBindings").ToString().Split(':')[2] : ServerBindings((object[])PropertyValue(item, "ServerBindings"));
                // Only ServerState 2 is reported as running; 4 or any other value gives false.
                siteInfo.SiteStatus = int.Parse(PropertyValue(item, "ServerState").ToString()) == 2 ? true : false;
                // Comma-separated default documents are turned back into the space-separated form
                // SiteConfig accepts.
                siteInfo.DefDoc = string.Join(" ", PropertyValue(root, "DefaultDoc").ToString().Split(','));
                siteInfo.BandLimit = long.Parse(PropertyValue(item, "MaxBandwidth").ToString());
                siteInfo.ConnLimit = long.Parse(PropertyValue(item, "MaxConnections").ToString());
                // Any pool id other than DefaultAppPool, in any letter case, is reported as a
                // dedicated pool.
                siteInfo.IsSingleAppPool = !PropertyValue(item, "AppPoolId").ToString().ToLower().Equals("defaultapppool");
                siteInfo.NetVer = DotNetAssist.GetSiteAspNetVersion(int.Parse(item.Name));
                // A stored value of -1 for either limit is reported as uint.MaxValue (4294967295);
                // all other values pass through unchanged.
                siteInfo.BandLimit = siteInfo.BandLimit == -1 ? uint.MaxValue : siteInfo.BandLimit;
                siteInfo.ConnLimit = siteInfo.ConnLimit == -1 ? uint.MaxValue : siteInfo.ConnLimit;
            }
            return siteInfo;
        }

        /// <summary>
        /// 为新建的站点分配一个唯一SiteID
        /// </summary>
        /// <returns></returns>
        private static int SetNewSiteID()
        {
            // Returns the highest numeric name among IIsWebServer children plus one. For example,
            // sites 1, 2 and 5 give 6, and no sites give 1; gaps are not reused. A non-numeric
            // site node name makes int.Parse throw.
            var id = 0;

            DirectoryEntry webSvc = Entry(entryPath);
            if (webSvc != null)
            {
                foreach (DirectoryEntry item in webSvc.Children)
                {
                    if (item.SchemaClassName == "IIsWebServer")
                    {
                        var temp = int.Parse(item.Name);
                        id = (temp > id ? temp : id);
                    }
                }
            }
            return ++id;
        }

        public static bool IisGzip(bool isGzip)
        {
            // Works on the global compression parameters node; when Entry returns null, nothing is
            // written and false is returned.
            DirectoryEntry deCompression = Entry(entryPath + "/Filters/Compression/Parameters");
            if (deCompression != null)
            {
                // The compression folder is reset on every call, whether compression is being
                // switched on or off.
                deCompression.Properties["HcCompressionDirectory"][0] = @"%windir%\IIS Temporary Compressed Files";
                if (isGzip)
                {
                    // Dynamic and static compression are always switched on or off together,
                    // stored as "1" or "0".
                    deCompression.Properties["HcDoDynamicCompression"][0] = "1";
                    deCompression.Properties["HcDoStaticCompression"][0] = "1";
                }
                else
                {
                    deCompression.Properties["HcDoDynamicCompression"][0] = "0";
                    deCompression.Properties["HcDoStaticCompression"][0] = "0";
                }
                deCompression.CommitChanges();
                return true;
            }
            return false;
        }
        #endregion

    }
}
