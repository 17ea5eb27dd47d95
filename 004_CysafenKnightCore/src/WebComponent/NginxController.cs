using System;
using System.Diagnostics;
using System.IO;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Nginx服务器：nginx.exe 注册为服务，PHP 以 php-cgi 在 127.0.0.1:9000 上提供 FastCGI
    /// </summary>
    public class NginxController : WebSvr
    {
        /// <summary>
        /// An instance field, so every NginxController holds the same service name, whether it was
        /// built by the public constructor or by Instance.
        /// </summary>
        private readonly string ServiceName = "nginx";
        private static readonly string PhpCgi = "php-cgi";
        private static readonly string PhpPathKey = "PhpPath";
        public NginxController() { }

        private static object lockObj = new object();
        private static NginxController instance = null;

        public static NginxController Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two racing threads from both creating one.
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = new NginxController();
                        }
                    }
                }
                return (instance);
            }
        }

        public override bool Exist()
        {
            return SystemService.ExistService(ServiceName);
        }

        public override bool CanUse()
        {
            return SystemService.CanStartService(ServiceName);
        }

        public override string Version()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            return FileOpt.GetInstance(reg.GetExecPath(ServiceName)).GetVersion();
        }

        /// <summary>
        /// nginx.exe 所在目录
        /// </summary>
        public override string GetRootPath()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            string path = reg.GetExecPath(ServiceName);
            if (string.IsNullOrEmpty(path)) throw new Exception("Service does not exist!");
            // Keeps everything up to and including the last backslash, so "C:\nginx\nginx.exe"
            // gives "C:\nginx\". A path with no backslash gives an empty string, because -1 + 1 is
            // 0.
            return path.Substring(0, path.LastIndexOf(@"\") + 1);
        }

        public override bool Start()
        {
            // php-cgi is launched before the service, and only when PhpExist finds php-cgi.exe in
            // the configured directory.
            if (PhpExist()) StartPhpCgi(PhpRootPath());
            return SystemService.StartService(ServiceName);
        }

        public override bool Stop()
        {
            return SystemService.StopService(ServiceName);
        }

        public override bool Restart()
        {
            // Start is never called when Stop returns false.
            return Stop() && Start();
        }

        public override bool Status()
        {
            return SystemService.GetServiceState(ServiceName) == 1;
        }

        /// <summary>
        /// 安装服务器
        /// </summary>
        public override bool InstallServer(string Path, int Port)
        {
            Path = StringUtility.StringEndWith(Path, "\\");
            NginxManager manager = NginxManager.GetInstance(Path);
            // Port 80 leaves the configuration untouched; any other port is written through
            // NginxManager before the service is created.
            if (80 != Port)
            {
                manager.SvrPortEdt(Port);
            }
            manager.OpenMoreSites();
            // sc requires a space after each "option=", as written here, and "start= auto" starts
            // the service with Windows. The outcomes of this command and of StartService are
            // ignored, so InstallServer always returns true.
            Command.RunCommand(string.Format("sc create {0} binpath= \"{1}nginx.exe\" displayname= \"nginx\" start= auto", ServiceName, Path));
            SystemService.StartService(ServiceName);
            return true;
        }

        public override void UnInstallServer()
        {
            CommonCommand.StopService(ServiceName);
            // Both results are ignored; nothing reports whether the service was removed.
            CommonCommand.DeleteService(ServiceName);
        }

        /// <summary>
        /// 配置了PHP目录且其中有 php-cgi.exe
        /// </summary>
        public override bool PhpExist()
        {
            string dir = PhpRootPath();
            // An empty setting, which DisabledPhp writes, counts as no PHP.
            return !string.IsNullOrEmpty(dir) && File.Exists(dir + "\\" + PhpCgi + ".exe");
        }

        public override string PhpVersion()
        {
            return FileOpt.GetInstance(PhpRootPath() + "\\" + PhpCgi + ".exe").GetVersion();
        }

        /// <summary>
        /// PHP目录记在配置库 EnvironmentConfig(nginx, PhpPath)
        /// </summary>
        public override string PhpRootPath()
        {
            string dir = new KnightConfig.KnightConfig().GetEnvironmentConfig("nginx", PhpPathKey);
            // A missing setting becomes an empty string, so callers only need to test for empty.
            return dir ?? string.Empty;
        }

        public override bool PhpSupport(string PhpDir)
        {
            // Trailing backslashes are removed because every use appends "\\" before the file
            // name: "D:\php\" is stored as "D:\php".
            PhpDir = PhpDir.TrimEnd('\\');
            KnightConfig.KnightConfig config = new KnightConfig.KnightConfig();
            // Works as an upsert: it inserts when no row exists and edits otherwise, including a
            // row that DisabledPhp has emptied.
            if (config.GetEnvironmentConfig("nginx", PhpPathKey) == null)
                config.InsertEnvironmentConfig("nginx", PhpPathKey, PhpDir);
            else
                config.EditEnvironmentConfig("nginx", PhpPathKey, PhpDir);

            PhpManager pm = new PhpManager(PhpDir);
            pm.InitExtPath();
            pm.ConfigPHP();
            StartPhpCgi(PhpDir);
            return true;
        }

        public override bool DisabledPhp()
        {
            // Kills every process named php-cgi, not only one started here. It then blanks the
            // stored directory instead of removing the row.
            foreach (Process p in Process.GetProcessesByName(PhpCgi))
            {
                p.Kill();
            }
            return new KnightConfig.KnightConfig().EditEnvironmentConfig("nginx", PhpPathKey, string.Empty);
        }

        /// <summary>
        /// Nginx自带rewrite模块
        /// </summary>
        public override bool RewriteExist()
        {
            return true;
        }

        public override bool RewriteEnable()
        {
            return true;
        }

        public override bool DisabledRewrite()
        {
            return false;
        }

        public override bool PhpMyAdminExist()
        {
            NginxManager m = NginxManager.GetInstance(GetRootPath());
            // True only when the "phpadmin" alias is registered and its directory also exists on
            // disk.
            return m.DefvDirExist("phpadmin") && Directory.Exists(m.DefvDirPath("phpadmin"));
        }

        public override string PhpMyAdminPath()
        {
            return NginxManager.GetInstance(GetRootPath()).DefvDirPath("phpadmin");
        }

        public override bool InstallPhpAdmin(string PhpAdminPath)
        {
            return NginxManager.GetInstance(GetRootPath()).DefvDirCrt(PhpAdminPath, "phpadmin");
        }

        public override bool EnableWebSvcExt(string webExtName, bool isEnable)
        {
            return false;
        }

        public override bool WebSvcExtExist(string webExtName)
        {
            return false;
        }

        public static bool NginxGzip()
        {
            // GetInstance is called with the current root path before the static call, and its
            // return value is discarded. GetRootPath throws when the nginx service is not
            // registered.
            NginxManager.GetInstance(Instance.GetRootPath());
            return NginxManager.NginxGzip();
        }

        public static bool NginxISAPI_Rewrite(string siteName, string sitePath)
        {
            NginxManager.GetInstance(Instance.GetRootPath());
            return NginxManager.NginxISAPI_Rewrite(siteName, sitePath);
        }

        /// <summary>
        /// 启动 php-cgi 监听 127.0.0.1:9000（站点模板中的 fastcgi_pass）
        /// </summary>
        private static void StartPhpCgi(string phpDir)
        {
            // Any running php-cgi process counts as already started, whatever address it listens
            // on, so a second one is never launched here.
            if (Process.GetProcessesByName(PhpCgi).Length > 0) return;

            ProcessStartInfo startInfo = new ProcessStartInfo(phpDir + "\\" + PhpCgi + ".exe", "-b 127.0.0.1:9000");
            startInfo.WorkingDirectory = phpDir;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(startInfo);
        }
    }
}
