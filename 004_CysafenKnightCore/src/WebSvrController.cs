/*
 * Installs and uninstalls a web server (IIS, Apache or Nginx) and its companion packages: PHP,
 * MySQL, PhpMyAdmin, Serv-U, Zend, ZendServerCE and FastCGI. Each operation builds its own
 * controller by reflection from the type name, separate from the one the constructor stores.
 * InstallSofts queues every product for one synchronous InstallManager run, then sets up the
 * server and configures each package in list order, reporting progress through GlobalEvent.SetMsg.
 * UnInstallSofts stops the server, removes the listed packages, then either uninstalls the server
 * or restarts it. Both methods modify the caller's list.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using System.IO;
using System.Threading;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.SoftInstall;
using Cysafen.Knight.Core.WebComponent;

namespace Cysafen.Knight.Core
{
    public class WebSvrController
    {
        private WebSvr svr;

        public WebSvrController(WebSvrType type)
        {
            switch (type)
            {
                case WebSvrType.IIS:
                    svr = new IISController();
                    break;

                case WebSvrType.Apache:
                    svr = ApacheController.Instance;
                    break;

                case WebSvrType.Nginx:
                    svr = NginxController.Instance;
                    break;
            }
        }

        public WebSvr WebServer
        {
            get { return svr; }
        }

        public void UnInstallSofts(WebSvrType type, ArrayList list, bool UnInstallSvr)
        {
            // WebSvrType.Apache resolves to Cysafen.Knight.Core.WebComponent.ApacheController.
            // Type.GetType with this unqualified name searches only the calling assembly and
            // mscorlib, and returns null when nothing matches, which makes CreateInstance throw.
            WebSvr svr = (WebSvr) Activator.CreateInstance(Type.GetType(string.Format("Cysafen.Knight.Core.WebComponent.{0}Controller",type)));
            if (svr.Exist())
                svr.Stop();

            // Removing ZendServerCE also adds PHP to the caller's list, so the check after the
            // loop disables PHP.
            if (list.Contains("ZendServerCE")) list.Add("PHP");

            string path = string.Empty;
            DirectoryEntry site;
            // foreach casts each element to string, so a non-string entry throws
            // InvalidCastException.
            foreach (string item in list)
            {
                switch (item)
                {
                    case "MySQL":
                        if (MySqlManager.Instance.Exist())
                        {
                            path = MySqlManager.Instance.GetRootPath();
                            MySqlManager.Instance.Uninstall();
                            // Waits a second after Uninstall before the recursive
                            // Directory.Delete. The delete throws if files in the folder are still
                            // held open.
                            Thread.Sleep(1000);
                            Directory.Delete(path, true);
                        }
                        break;

                    case "PhpMyAdmin":
                        if (svr.PhpMyAdminExist())
                        {
                            path = svr.PhpMyAdminPath();
                            Thread.Sleep(1000);
                            if (type == WebSvrType.IIS)
                            {
                                // Only under IIS is the phpadmin site entry deleted, together with
                                // its children, before the files are removed.
                                site = iis6Assist.FindSite("phpadmin");
                                if (site != null) site.DeleteTree();
                            }
                            Directory.Delete(path,true);
                        }
                        break;

                    case "Serv-U":
                        if (FtpManager.Instance.Exist())
                        {
                            path = FtpManager.Instance.GetPath();
                            FtpManager.Instance.Uninstall();
                            Thread.Sleep(1000);
                        }
                        break;

                    case "Zend":
                        if (svr.PhpExist())
                        {
                            var phpManager = new PhpManager(svr.PhpRootPath());
                            if (phpManager.ZendExist())
                            {
                                path = phpManager.ZendPath();
                                phpManager.ZendDisabled();
                                Thread.Sleep(1000);
                                Directory.Delete(path,true);
                            }
                        }
                        break;

                    case "ZendServerCE":
                        // This branch calls EditScriptMap with false and .php and deletes the
                        // FastCGI ini file, whatever the server type.
                        iis6Assist.EditScriptMap(false, "", ".php");
                        File.Delete(@"C:\WINDOWS\system32\inetsrv\fcgiext.ini");
                        break;
                }
            }

            // PHP is disabled only after all packages are handled, including when PHP was added to
            // the list for ZendServerCE.
            if (list.Contains("PHP") && svr.PhpExist())
            {
                svr.DisabledPhp();
            }

            // The root path is read before UnInstallServer so that the folder can still be deleted
            // afterwards if it remains. Otherwise the server, stopped earlier only if it existed,
            // is restarted.
            if (UnInstallSvr)
            {
                path = svr.GetRootPath();
                svr.UnInstallServer();
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            else
                svr.Restart();
        }

        /// <summary>
        /// Returns false without touching the server when phpPath doesn't exist. Otherwise it
        /// returns PhpSupport's result, with the server restarted either way.
        /// </summary>
        public bool PHPCustomInstall(string phpPath, WebSvrType type)
        {
            WebSvr svr = (WebSvr)Activator.CreateInstance(Type.GetType(string.Format("Cysafen.Knight.Core.WebComponent.{0}Controller", type)));
            if (!Directory.Exists(phpPath))
                return false;

            bool value = svr.PhpSupport(phpPath);
            svr.Restart();
            return value;
        }

        /// <summary>
        /// When arr is non-empty, its first element is the version used for every configuration
        /// lookup; Port is passed only to InstallServer.
        /// </summary>
        public void InstallSofts(WebSvrType type, ArrayList list, string installPath, int Port, string[] arr)
        {
            WebSvr svr = (WebSvr)Activator.CreateInstance(Type.GetType(string.Format("Cysafen.Knight.Core.WebComponent.{0}Controller", type)));
            InstallManager manager = new InstallManager(); 
            KnightConfig.KnightConfig config = new KnightConfig.KnightConfig();

            // ZendServerCE puts fastcgi first in the list and clears arr. As a result, every
            // lookup uses the default version, and PHP is fixed at 5.2.17.
            if (list.Contains("ZendServerCE"))
            {
                list.Insert(0, "fastcgi");
                arr = null;
            }

            // A missing server is queued before any package. If the configuration has no entry for
            // it, the method returns before anything is installed.
            if (!svr.Exist())
            {
                EnvironmentSoftListInfo info = null;
                if (arr != null && arr.Length > 0)
                    info = config.GetEnvironmentSoft(Convert.ToString(type), arr[0]);
                else
                    info = config.GetEnvironmentSoft(Convert.ToString(type));

                if (info != null)
                {
                    GlobalEvent.SetMsg(string.Format("正在配置服务[{0}]的信息",type));
                    // new Uri throws when SoftUrl is null or not an absolute address, which aborts
                    // the method before any installation starts.
                    var srv = new Product
                                  {
                                      ProductName = Convert.ToString(type),
                                      ProductVer = info.SoftVersion,
                                      ProductLink = new Uri(info.SoftUrl),
                                      InstallArguments = info.SoftInstallArguments,
                                      InstallType = info.SoftInstallType,
                                      InstallDir = installPath
                                  };
                    manager.InstallerContexts(new InstallerContext(new Installer(srv)));
                }
                else
                    return;
            }

            foreach (string s in list)
            {
                EnvironmentSoftListInfo info = null;
                if (arr != null && arr.Length > 0)
                {
                    info = config.GetEnvironmentSoft(s, arr[0]);

                    #region PHP 5.2.17 包不存在问题
                    // When no PHP 5.2.17 entry is configured, one is built with the unzip install
                    // type and saved through InsertEnvironmentSoft, so later lookups find it.
                    if (info == null && s.Equals("PHP") && arr[0].Equals("5.2.17"))
                    {
                        info = new EnvironmentSoftListInfo();
                        info.SoftInstallArguments = string.Empty;
                        info.SoftInstallType = "unzip";
                        info.SoftName = "PHP";
                        info.SoftUrl = "http://download.package.example/Knigth3/php-5.2.17-VC6-x86-Zend.7z";
                        info.SoftVersion = "5.2.17";
                        config.InsertEnvironmentSoft(info);
                    }
                    #endregion
                }
                else if (s.Equals("PHP"))
                {
                    // Without arr, PHP always resolves to 5.2.17, while other packages use the
                    // default lookup.
                    info = config.GetEnvironmentSoft(s, "5.2.17");
                }
                else
                {
                    info = config.GetEnvironmentSoft(s);
                }

                // Packages without a configuration entry are not queued, but they still reach the
                // configuration switch below.
                if (info != null)
                {
                    GlobalEvent.SetMsg(string.Format("正在配置软件[{0}]的信息", s));
                    var product = new Product
                                        {
                                            ProductName = s,
                                            ProductVer = info.SoftVersion,
                                            ProductLink = new Uri(info.SoftUrl),
                                            InstallType = info.SoftInstallType,
                                            InstallArguments = info.SoftInstallArguments,
                                            InstallDir = installPath
                                        };
                    var it = new Installer(product);
                    var ic = new InstallerContext(it);

                    manager.InstallerContexts(ic);
                }
            }

            // The queued products install synchronously, as one batch, before any server setup or
            // package configuration runs.
            if (manager.InstallerContextCount > 0)
                manager.StartSynchronousInstallation();

            // The server goes into installPath combined with its type name when it is missing or
            // CanUse reports it unusable. For example, installPath D:\web with Apache gives
            // D:\web\Apache.
            if (!svr.Exist() || !svr.CanUse())
                svr.InstallServer(Path.Combine(installPath, Convert.ToString(type)), Port);

            foreach (string s in list)
            {
                switch (s)
                {
                    case "fastcgi":
                        // Installs the FastCGI MSI from installPath\fastcgi quietly with /qn, then
                        // deletes that folder. Because fastcgi was inserted first, this runs
                        // before ZendServerCE.
                        System.Command.RunCommand(@"msiexec.exe /i """ + installPath + @"\fastcgi\fcgisetup_1.5_rtw_x86.msi"" /qn");
                        global::System.IO.Directory.Delete(installPath + @"\fastcgi", true);
                        break;

                    case "PHP":
                        GlobalEvent.SetMsg(string.Format("正在配置服务[{0}]上的PHP信息",type));
                        // Each package is configured from installPath combined with its list name,
                        // so the unpacked folder name must match the list entry.
                        svr.PhpSupport(Path.Combine(installPath, s));
                        break;

                    case "MySQL":
                        GlobalEvent.SetMsg("正在配置MySQL服务的信息");
                        MySqlManager.Instance.Install(Path.Combine(installPath, s));
                        break;

                    case "PhpMyAdmin":
                        GlobalEvent.SetMsg("正在安装PhpMyAdmin站点");
                        svr.InstallPhpAdmin(Path.Combine(installPath, s));
                        break;

                    case "Serv-U":
                        GlobalEvent.SetMsg("正在安装Serv-U");
                        FtpManager.Instance.Install(Path.Combine(installPath, s));
                        break;

                    case "Zend":
                        GlobalEvent.SetMsg("正在配置Zend");
                        if (svr.PhpExist())
                        {
                            var phpManager = new PhpManager(svr.PhpRootPath());
                            phpManager.ZendSupport(Path.Combine(installPath, s));
                        }
                        break;

                    case "ZendServerCE":
                        GlobalEvent.SetMsg("正在安装PHP");
                        // ZendServerCE receives installPath itself rather than a subfolder.
                        svr.InstallZendServerCE(installPath);
                        break;
                }
            }

            // A single restart at the end applies all the configuration changes made above.
            svr.Restart();
        }
    }
}
