/*
 * Singleton wrapper around a locally installed FTP server program. The server is detected as a
 * Windows service or, failing that, as a running process. The executable path comes from the
 * service's registry entry or from the process, and the install directory and ini path are derived
 * from it. _iniFilePath is set only by Exist(). Install registers the service with sc, grants
 * NetworkService rights on two ini files, adds firewall exceptions and then starts the service;
 * Uninstall stops and deletes it.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Security.AccessControl;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.Files;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Ftp管理类
    /// </summary>
    public class FtpManager
    {
        /// <summary>
        /// 服务名称
        /// </summary>
        private const string ServiceName = "Serv-U";

        /// <summary>
        /// 进程名称
        /// </summary>
        private const string ProcessName = "ServUDaemon";

        /// <summary>
        /// 私有字段_instance
        /// </summary>
        private static FtpManager _instance;

        /// <summary>
        /// 静态对象SyncRoot
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// FTP管理类实例
        /// </summary>
        public static FtpManager Instance
        {
            get
            {
                // The lock ensures a single instance is created even when threads race on first
                // access; every later call still takes the lock.
                lock (SyncRoot)
                {
                    _instance = _instance ?? new FtpManager();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// 自定义FTP配置文件路径
        /// </summary>
        private string _iniFilePath = string.Empty;




        /// <summary>
        /// 初始化FtpManager类的新实例
        /// </summary>
        private FtpManager() { }

        /// <summary>
        /// 检测之前是否已经安装
        /// </summary>
        /// <returns>布尔结果.</returns>
        public bool Exist()
        {
            bool result = false;
            // The service check runs first; the process check is a fallback used only when no
            // service of that name exists.
            result = SystemService.ExistService(ServiceName);
            if (!result)
                result = SystemProcess.ExistProcess(ProcessName);
            if (result)
                _iniFilePath = GetPath() + "\\" + "ServUDaemon.ini";
            return result;
        }

        /// <summary>
        /// 获取FTP版本号
        /// </summary>
        /// <returns>服务端版本号</returns>
        public string GetVersion()
        {
            string result = string.Empty;

            //读取ftp文件的版本号
            string fileName = GetExePath();
            // An empty path makes File.Exists false, so the result stays empty when the server is
            // not found.
            if (File.Exists(fileName))
            {
                result = FileOpt.GetInstance(fileName).GetVersion();
            }
            return result;
        }

        /// <summary>
        /// 安装FTP服务器
        /// </summary>
        /// <param name="servuDir">serv-u的文件路径.</param>
        /// <returns>是否安装成功.</returns>
        public bool Install(string servuDir)
        {
            // A double quote in servuDir returns false, because the directory is placed inside
            // quoted sc arguments.
            if (servuDir != null && servuDir.IndexOf('"') >= 0)
                return false;
            // sc needs a space after each name= option; the service is set to start automatically
            // and run as NetworkService with an empty password.
            string command = string.Format("sc create {0} binpath= \"{1}\" displayname= \"{2}\" start= auto type= own obj= \"NT AUTHORITY\\NetworkService\" password= \"\"", ServiceName, string.Format("{0}\\ServUDaemon.exe", servuDir), "Serv-U FTP服务");
          Command.RunCommand(command);
               // command is reused: the create has already run, and this start command runs only
               // at the end, after ACLs and firewall rules are in place.
               command="sc start Serv-U";
            //设置ftp文件的权限
            string servu = string.Format("{0}\\ServUDaemon.ini",servuDir);
            string calliper = string.Format("{0}\\ServUAdmin.ini", servuDir);
            // NetworkService gets full control of both ini files in servuDir.
            Account.SetFolderACL(servu, "NT AUTHORITY\\NetworkService", FileSystemRights.FullControl, AccessControlType.Allow);
            Account.SetFolderACL(calliper, "NT AUTHORITY\\NetworkService", FileSystemRights.FullControl, AccessControlType.Allow);
            //添加例外
            Firewall.AddAplication(servuDir+"\\ServUDaemon.exe", "ServUDaemon.exe"); 
            // Ports 21 and 20 are opened under the rule names ftp21 and ftp20, in addition to the
            // program exception.
            Firewall.AddPort("ftp21", 21);
            Firewall.AddPort("ftp20", 20);

          Command.RunCommand(command);
       
            // Returns true whatever the commands report; only a quote in the path gives false.
            return true;
        }

        /// <summary>
        /// 卸载FTP服务
        /// </summary>
        /// <returns>是否成功</returns>
        public bool Uninstall()
        {
            // The service is stopped before it is deleted, and the result reflects only the
            // delete.
            CommonCommand.StopService(ServiceName);
            return CommonCommand.DeleteService(ServiceName);
        }

        /// <summary>
        /// 获取FTP安装目录
        /// </summary>
        /// <returns>服务器安装目录</returns>
        public string GetPath()
        {
            string result = GetExePath()  ;
            if (!string.IsNullOrEmpty(result))
            {
                // Cutting at the last backslash drops the file name, so C:\ftp\ServUDaemon.exe
                // gives C:\ftp; a non-empty path with no backslash makes LastIndexOf return -1,
                // and Substring then throws.
                result = result.Substring(0, result.LastIndexOf(@"\"));
            }
            return result;
        }

        /// <summary>
        /// 获取FTP可执行文件路径
        /// </summary>
        /// <returns>可执行文件路径</returns>
        private string GetExePath()
        {
            string result = string.Empty;
            // The service's registry path is preferred; the running process's path is used only
            // when the service is missing or its lookup returns an empty string.
            if (SystemService.ExistService(ServiceName))
            {
                result = new Register(RegisterType.LocalMachine).GetExecPath2(ServiceName);
            }
            if (string.IsNullOrEmpty(result))
            {
                if (SystemProcess.ExistProcess(ProcessName))
                {
                    result = SystemProcess.GetPathByName(ProcessName);
                }
            }
            return result;
        }
    }
}
