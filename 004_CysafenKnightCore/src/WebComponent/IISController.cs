/*
 * Controls IIS as a WebSvr. The W3SVC service is started, stopped and queried through
 * SystemService, and the version and web root are read from the InetStp registry key. Installation
 * runs the Windows component tools through Command.RunCommand, chosen by OS major version. PHP,
 * URL rewriting, the phpadmin virtual directory and web service extensions are handled through
 * iis6Assist, which edits metabase extensions, script maps, filters and virtual directories. A
 * static PhpDir caches the PHP extension path and is shared by all instances.
 */
using System;
using System.DirectoryServices;
using System.IO;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// IIS服务器（W3SVC服务与元数据库）
    /// </summary>
    public class IISController : WebSvr
    {
        private readonly string ServiceName = "W3SVC";
        private static readonly string InetStpKey = @"SOFTWARE\Microsoft\InetStp";
        /// <summary>
        /// A fixed system folder, whereas DotNetAssist reads windir; it is used to locate
        /// fcgiext.ini and fcgiext.dll.
        /// </summary>
        private static readonly string InetSrvPath = @"C:\WINDOWS\system32\inetsrv\";
        private static readonly string RewriteFilter = "ISAPI_Rewrite";

        public IISController() { }

        public override bool Exist()
        {
            return SystemService.ExistService(ServiceName);
        }

        public override bool CanUse()
        {
            return SystemService.CanStartService(ServiceName);
        }

        /// <summary>
        /// 版本号，如 6.0
        /// </summary>
        public override string Version()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            // MajorVersion 7 and MinorVersion 5 give 7.5, and a missing key gives 0.0; DWORD
            // values come back as decimal text through GetRegVal.
            return string.Format("{0}.{1}", reg.GetRegVal(InetStpKey, "MajorVersion", "0"), reg.GetRegVal(InetStpKey, "MinorVersion", "0"));
        }

        /// <summary>
        /// 默认网站根目录（wwwroot）
        /// </summary>
        public override string GetRootPath()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            return reg.GetRegVal(InetStpKey, "PathWWWRoot", string.Empty);
        }

        public override bool Start()
        {
            return SystemService.StartService(ServiceName);
        }

        public override bool Stop()
        {
            return SystemService.StopService(ServiceName);
        }

        public override bool Restart()
        {
            // Start is attempted only when Stop succeeds, so a failed stop skips Start and returns
            // false.
            return Stop() && Start();
        }

        public override bool Status()
        {
            // 1 is the running code of GetServiceState; stopped, paused and error all count as not
            // running.
            return SystemService.GetServiceState(ServiceName) == 1;
        }

        /// <summary>
        /// 安装IIS组件：2003用sysocmgr，2008用pkgmgr
        /// </summary>
        public override bool InstallServer(string Path, int Port)
        {
            // Major version 5 is the NT 5.x line, such as Server 2003, which uses sysocmgr with an
            // answer file; any newer version uses pkgmgr.
            if (Environment.OSVersion.Version.Major == 5)
            {
                string unattend = global::System.IO.Path.Combine(global::System.IO.Path.GetTempPath(), "iis_unattend.txt");
                // The answer file lists the components to switch on; WriteAllText overwrites any
                // earlier file in the temp folder, and the file is left there.
                File.WriteAllText(unattend, "[Components]\r\niis_common=on\r\niis_www=on\r\niis_inetmgr=on\r\n");
                Command.RunCommand(string.Format("sysocmgr /i:%windir%\\inf\\sysoc.inf /u:\"{0}\" /q", unattend));
            }
            else
            {
                Command.RunCommand("start /w pkgmgr /iu:IIS-WebServerRole;IIS-WebServer;IIS-CommonHttpFeatures;IIS-StaticContent;IIS-DefaultDocument;IIS-ISAPIExtensions;IIS-ISAPIFilter;IIS-CGI;IIS-ManagementConsole;IIS-IIS6ManagementCompatibility;IIS-Metabase");
            }
            // Port 80 needs no change; any other port is written into the bindings of site 1
            // through IIS6Manager.
            if (80 != Port)
            {
                new IIS6Manager().SvrPortEdt(Port);
            }
            SystemService.StartService(ServiceName);
            // Returns true whether or not the install commands and the service start succeeded.
            return true;
        }

        public override void UnInstallServer()
        {
            if (Environment.OSVersion.Version.Major == 5)
            {
                string unattend = global::System.IO.Path.Combine(global::System.IO.Path.GetTempPath(), "iis_unattend.txt");
                File.WriteAllText(unattend, "[Components]\r\niis_common=off\r\niis_www=off\r\niis_inetmgr=off\r\n");
                Command.RunCommand(string.Format("sysocmgr /i:%windir%\\inf\\sysoc.inf /u:\"{0}\" /q", unattend));
            }
            else
            {
                // Fewer packages are named here than at install.
                Command.RunCommand("start /w pkgmgr /uu:IIS-WebServerRole;IIS-WebServer");
            }
        }

        /// <summary>
        /// Cache shared by every instance: PhpExist always refreshes it, while the other PHP
        /// getters fill it only when it is empty.
        /// </summary>
        static string PhpDir = string.Empty;

        /// <summary>
        /// Web服务扩展中有可用的PHP
        /// </summary>
        public override bool PhpExist()
        {
            PhpDir = iis6Assist.ExtendExist("PHP");
            return !string.IsNullOrEmpty(PhpDir);
        }

        public override string PhpVersion()
        {
            if (string.IsNullOrEmpty(PhpDir)) PhpDir = iis6Assist.ExtendExist("PHP");
            // When no PHP extension is registered, PhpDir stays empty and is passed on as it is.
            return FileOpt.GetInstance(PhpDir).GetVersion();
        }

        public override string PhpRootPath()
        {
            if (string.IsNullOrEmpty(PhpDir)) PhpDir = iis6Assist.ExtendExist("PHP");
            if (!string.IsNullOrEmpty(PhpDir))
            {
                // Strips the file name: C:\php\php5isapi.dll gives C:\php.
                return PhpDir.Substring(0, PhpDir.LastIndexOf(@"\"));
            }
            return "";
        }

        /// <summary>
        /// 支持PHP：有 php5isapi.dll 用ISAPI，否则以CGI方式映射 php-cgi.exe
        /// </summary>
        public override bool PhpSupport(string PhpDir)
        {
            // The parameter shadows the static cache of the same name; the trailing backslash lets
            // file names be appended directly.
            PhpDir = StringUtility.StringEndWith(PhpDir, @"\");
            string handler = PhpDir + "php5isapi.dll";
            // The ISAPI module is preferred and the CGI executable is the fallback; if neither
            // exists, nothing is changed.
            if (!File.Exists(handler))
            {
                handler = PhpDir + "php-cgi.exe";
            }
            if (!File.Exists(handler)) return false;

            // Registers the handler as the PHP web service extension and maps .php to it, then
            // runs PhpManager's InitExtPath and ConfigPHP for that folder.
            iis6Assist.EditExtends(true, "PHP", handler);
            iis6Assist.EditScriptMap(true, handler, ".php");

            PhpManager pm = new PhpManager(PhpDir);
            pm.InitExtPath();
            pm.ConfigPHP();
            return true;
        }

        public override bool DisabledPhp()
        {
            // The .php map is removed first, then the extension; only the extension's result is
            // returned.
            iis6Assist.EditScriptMap(false, "", ".php");
            return iis6Assist.EditExtends(false, "PHP", "");
        }

        /// <summary>
        /// 全局过滤器中有ISAPI_Rewrite
        /// </summary>
        public override bool RewriteExist()
        {
            // Global filters are children of W3SVC/Filters and are matched by node name, ignoring
            // case.
            DirectoryEntry filters = new DirectoryEntry("IIS://LOCALHOST/W3SVC/Filters");
            foreach (DirectoryEntry filter in filters.Children)
            {
                if (filter.Name.Equals(RewriteFilter, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ISAPI_Rewrite过滤器装上即生效；单个站点的伪静态用站点过滤器
        /// </summary>
        public override bool RewriteEnable()
        {
            // Nothing is switched on here: the result is true exactly when the filter is
            // installed.
            return RewriteExist();
        }

        public override bool DisabledRewrite()
        {
            return iis6Assist.EditFilter(false, "", RewriteFilter);
        }

        public override bool PhpMyAdminExist()
        {
            DirectoryEntry vDir = iis6Assist.vDirExist("phpadmin");
            // Counts as present only when the phpadmin virtual directory exists and its Path
            // folder exists on disk.
            return vDir != null && Directory.Exists(vDir.Properties["Path"].Value.ToString());
        }

        public override string PhpMyAdminPath()
        {
            DirectoryEntry vDir = iis6Assist.vDirExist("phpadmin");
            return vDir == null ? string.Empty : vDir.Properties["Path"].Value.ToString();
        }

        public override bool InstallPhpAdmin(string PhpAdminPath)
        {
            WebSiteInfo info = new WebSiteInfo();
            info.Name = "phpadmin";
            info.SiteDir = PhpAdminPath;
            // Creates the phpadmin virtual directory pointing at the given folder; only Name and
            // SiteDir are filled in.
            return iis6Assist.vDirCrt(info);
        }

        public override bool EnableWebSvcExt(string webExtName, bool isEnable)
        {
            return iis6Assist.EnableWebSvcExt(webExtName, isEnable);
        }

        public override bool WebSvcExtExist(string webExtName)
        {
            // A null or empty result from ExtendExist2 means the extension is absent.
            return !string.IsNullOrEmpty(iis6Assist.ExtendExist2(webExtName));
        }

        /// <summary>
        /// ZendServerCE的PHP经FastCGI（fcgiext.dll）映射到.php
        /// </summary>
        public override bool InstallZendServerCE(string installPath)
        {
            // Path.Combine uses installPath as the base, whether or not it ends with a backslash.
            string phpCgi = global::System.IO.Path.Combine(installPath, @"ZendServerCE\bin\php-cgi.exe");
            IniFiles ini = new IniFiles(InetSrvPath + "fcgiext.ini");
            // fcgiext.ini maps the php extension to a PHP section whose ExePath names php-cgi.exe;
            // .php is then mapped to fcgiext.dll so that requests reach the FastCGI handler.
            ini.WriteValue("Types", "php", "PHP");
            ini.WriteValue("PHP", "ExePath", phpCgi);
            return iis6Assist.EditScriptMap(true, InetSrvPath + "fcgiext.dll", ".php");
        }
    }
}
