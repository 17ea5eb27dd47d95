/*
 * Reports and switches the ASP.NET version that IIS uses. Installed versions are found by scanning
 * the Framework folder under windir for v* subfolders that contain aspnet_isapi.dll. A node's
 * current version comes from the .aspx entry of its ScriptMaps metabase property. Switching runs
 * that version's aspnet_regiis.exe through Command.RunCommand. Every member is static and the
 * constructor is private, so the class is never instantiated.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Text.RegularExpressions;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// IIS上的ASP.NET版本：读取脚本映射（aspnet_isapi.dll 所在的 Framework 目录），用 aspnet_regiis 切换
    /// </summary>
    public class DotNetAssist : DirectoryBase
    {
        private static readonly string entryPath = "IIS://LOCALHOST/W3SVC";
        /// <summary>
        /// Group 1 captures an optional 64 and group 2 the version folder:
        /// ...\Framework64\v2.0.50727\aspnet_isapi.dll yields v2.0.50727.
        /// </summary>
        private static readonly Regex versionPattern = new Regex(@"\\Framework(64)?\\(v[\d\.]+)\\aspnet_isapi\.dll", RegexOptions.IgnoreCase);

        private DotNetAssist() : base(entryPath) { }

        /// <summary>
        /// 本机安装的ASP.NET版本，如 v2.0.50727
        /// </summary>
        public static string[] GetAspNetVersions()
        {
            List<string> versions = new List<string>();
            // Only the 32-bit Framework folder is scanned, so versions present only under
            // Framework64 are not listed.
            string frameworkDir = FrameworkDir();
            if (Directory.Exists(frameworkDir))
            {
                foreach (string dir in Directory.GetDirectories(frameworkDir, "v*"))
                {
                    if (File.Exists(Path.Combine(dir, "aspnet_isapi.dll")))
                    {
                        // The folder name, for example v4.0.30319, is returned in the same form
                        // that RunRegIis combines with the Framework path.
                        versions.Add(Path.GetFileName(dir));
                    }
                }
            }
            return versions.ToArray();
        }

        /// <summary>
        /// 各站点及其根目录的ASP.NET版本，键为站点ID与“站点ID/root”
        /// </summary>
        public static Dictionary<string, string> GetSitesAspNetVersion()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            DirectoryEntry w3svc = Entry(entryPath);
            foreach (DirectoryEntry item in w3svc.Children)
            {
                if (item.SchemaClassName == "IIsWebServer")
                {
                    // A value is null when no .aspx map matches; the root key is added only when a
                    // root node is found.
                    result[item.Name] = ScriptMapVersion(item);
                    DirectoryEntry root = iis6Assist.FindRoot(item);
                    if (root != null)
                    {
                        result[item.Name + "/root"] = ScriptMapVersion(root);
                    }
                }
            }
            Dispose(w3svc);
            return result;
        }

        /// <summary>
        /// 站点根目录的ASP.NET版本
        /// </summary>
        public static string GetSiteAspNetVersion(int siteId)
        {
            DirectoryEntry root = Entry(string.Format("{0}/{1}/root", entryPath, siteId));
            string version = ScriptMapVersion(root);
            Dispose(root);
            return version;
        }

        /// <summary>
        /// 设置站点根目录的ASP.NET版本
        /// </summary>
        public static bool SetSiteAspNetVersion(int siteId, string version)
        {
            return RunRegIis(version, string.Format("-s W3SVC/{0}/root", siteId));
        }

        /// <summary>
        /// 设置IIS默认的ASP.NET版本（W3SVC根节点，不改已有站点）
        /// </summary>
        public static bool SetDefaultAspNetVersion(string version)
        {
            // -sn applies to the given node only, without recursing into existing sites.
            return RunRegIis(version, "-sn W3SVC/");
        }

        private static bool RunRegIis(string version, string arguments)
        {
            // An empty version would point at the Framework folder itself, so it is rejected
            // first.
            if (string.IsNullOrEmpty(version)) return false;

            string regiis = Path.Combine(Path.Combine(FrameworkDir(), version), "aspnet_regiis.exe");
            if (!File.Exists(regiis)) return false;

            // The tool path is quoted because it can contain spaces. The command's outcome is not
            // checked, so true means only that the tool was found and run.
            Cysafen.Knight.Core.System.Command.RunCommand(string.Format("\"{0}\" {1}", regiis, arguments));
            return true;
        }

        /// <summary>
        /// 从节点的 ScriptMaps 中取 .aspx 映射的 Framework 版本
        /// </summary>
        private static string ScriptMapVersion(DirectoryEntry item)
        {
            object value = PropertyValue(item, "ScriptMaps");
            // Normalizes the three shapes of Value: an object[] is used as is, a single value is
            // wrapped, and null becomes an empty array.
            object[] maps = value as object[] ?? (value == null ? new object[0] : new object[] { value });
            foreach (object map in maps)
            {
                string text = map.ToString();
                // Each map entry starts with the extension and a comma, followed by the handler
                // path; only the .aspx entry decides the version, and the first match wins.
                if (text.StartsWith(".aspx,", StringComparison.OrdinalIgnoreCase))
                {
                    Match m = versionPattern.Match(text);
                    if (m.Success) return m.Groups[2].Value;
                }
            }
            return null;
        }

        private static string FrameworkDir()
        {
            // Falls back to C:\WINDOWS when windir is not set.
            return Path.Combine(Environment.GetEnvironmentVariable("windir") ?? @"C:\WINDOWS", @"Microsoft.NET\Framework");
        }
    }
}
