/*
 * Controls an Apache HTTP server installed as the Windows service "Apache2.2". It implements the
 * WebSvr operations by sending service control to SystemService, reading the executable path from
 * the registry and sending configuration edits to an ApacheManager for the install root. Most
 * configuration methods recompute that root through GetRootPath on each call, and it throws when
 * the service is not registered. PhpExist stores the PHP location in the static PhpDir, which
 * PhpVersion and PhpRootPath then read. A shared instance is created lazily through Instance,
 * although the public constructor also allows separate instances.
 */
using System;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.WebComponent
{
    public class ApacheController : WebSvr
    {
        private readonly string ServiceName = "Apache2.2";
        public ApacheController() { }

        private static readonly string SvrPath = "SvrPath";
        private static object lockObj = new object();
        private static ApacheController instance = null;

        public static ApacheController Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from each creating an instance.
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = new ApacheController();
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

        /// <summary>
        /// 版本号
        /// </summary>
        /// <returns></returns>
        public override string Version()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            return FileOpt.GetInstance(reg.GetExecPath(ServiceName)).GetVersion();
        }

        public override string GetRootPath()//得到APACHE的安装目录
        {
            Register reg = new Register(RegisterType.LocalMachine);
            string path = reg.GetExecPath(ServiceName);
            if (string.IsNullOrEmpty(path)) throw new Exception("Service does not exist!");
            // Cuts the path at the first occurrence of "bin", so "C:\Apache2.2\bin\httpd.exe"
            // gives "C:\Apache2.2\". A path without "bin" makes Substring throw.
            path = path.Substring(0, path.IndexOf(@"bin"));
            return path;
        }

        /// <summary>
        /// 服务器启动
        /// </summary>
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
            // Start runs only if Stop reports success, so a failed stop returns false and leaves
            // the service as it was.
            return Stop() && Start();
        }

        public override bool Status()
        {
            // Reports running only when GetServiceState returns 1; any other code counts as not
            // running.
            return SystemService.GetServiceState(ServiceName) == 1;
        }

        /// <summary>
        /// 安装服务器2003
        /// </summary>
        /// <param name="path"></param>
        public override bool InstallServer(string Path, int Port)
        {
            // The path gets a trailing backslash so "bin\httpd.exe" can be appended. The port is
            // rewritten only when it is not 80, then the CGI path is reset, the service is
            // installed and started. The result is true whatever those steps return.
            Path = StringUtility.StringEndWith(Path, "\\");
            if (80 != Port)
            {
                ApacheManager.GetInstance(Path).SvrPortEdt(Port);
            }
            ApacheManager.GetInstance(Path).ResetApacheCgibinPath();
            System.Command.RunCommand(string.Format("\"{0}\" -k install", Path + @"bin\httpd.exe"));
            System.SystemService.StartService(ServiceName);
            return true;
        }

        public override void UnInstallServer()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            string command = reg.GetExecPath(ServiceName);
            System.Command.RunCommand(string.Format("\"{0}\" -k uninstall", command));
        }
        /// <summary>
        /// Static, so it is shared by every instance; it stays empty until PhpExist or PhpVersion
        /// fills it through ExistPhp.
        /// </summary>
        static string PhpDir = string.Empty;
        public override bool PhpExist()
        {
            return ApacheManager.GetInstance(GetRootPath()).ExistPhp(out PhpDir);
        }

        public override string PhpVersion()
        {
            if (string.IsNullOrEmpty(PhpDir)) ApacheManager.GetInstance(GetRootPath()).ExistPhp(out PhpDir);
            FileOpt fo = FileOpt.GetInstance(PhpDir);
            return fo.GetVersion();
        }

        public override string PhpRootPath()
        {
            if (!string.IsNullOrEmpty(PhpDir))
            {
                // Returns the folder that holds PhpDir, so "C:\php\php5apache2_2.dll" gives
                // "C:\php". A value without a backslash makes Substring throw.
                return PhpDir.Substring(0, PhpDir.LastIndexOf(@"\"));
            }
            return "";
        }

        /// <summary>
        /// The parameter hides the static PhpDir, so this call neither reads nor updates the stored
        /// location.
        /// </summary>
        public override bool PhpSupport(string PhpDir)
        {
            return ApacheManager.GetInstance(GetRootPath()).SupportPhp(PhpDir);
        }

        public override bool DisabledPhp()
        {
            return ApacheManager.GetInstance(GetRootPath()).DisablePhp();
        }

        public override bool RewriteExist()
        {
            return ApacheManager.GetInstance(GetRootPath()).RewriteExist();
        }

        public override bool RewriteEnable()
        {
            return ApacheManager.GetInstance(GetRootPath()).RewriteEnable(true);
        }

        public override bool DisabledRewrite()
        {
            return ApacheManager.GetInstance(GetRootPath()).RewriteEnable(false);
        }

        public override bool PhpMyAdminExist()
        {
            ApacheManager m = ApacheManager.GetInstance(GetRootPath());
            // Counts as present only when the "phpadmin" alias is configured and its directory
            // exists on disk.
            return m.DefvDirExist("phpadmin") && global::System.IO.Directory.Exists(m.DefvDirPath("phpadmin"));
        }

        public override string PhpMyAdminPath()
        {
            return ApacheManager.GetInstance(GetRootPath()).DefvDirPath("phpadmin");
        }

        public override bool InstallPhpAdmin(string PhpAdminPath)
        {
            return ApacheManager.GetInstance(GetRootPath()).DefvDirCrt(PhpAdminPath, "phpadmin");
        }
        /// <summary>
        /// Web service extensions have no Apache counterpart here, so this method and
        /// WebSvcExtExist always return false.
        /// </summary>
        public override bool EnableWebSvcExt(string webExtName,bool isEnable)
        {
            return false;
        }

        public override bool WebSvcExtExist(string webExtName)
        {
           return false;
            
        }

        public static bool ApacheGzip()
        {
            // Uses the shared Instance to find the root, so it works without a caller-held
            // controller.
            ApacheManager a = ApacheManager.GetInstance(Instance.GetRootPath());
            return a.ApacheGzip();
        }

        public static bool ApacheUrlRewrit(bool isopen,string sitePath)
        {
            return  ApacheManager.SupportReWrite(isopen,sitePath);
        }
    }
}
