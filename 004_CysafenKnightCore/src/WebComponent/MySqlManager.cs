/*
 * Manages the local MySQL Windows service through one shared instance, created on first use. Every
 * path starts from the executable path registered for the service, cut back to the install root.
 * The version, the my.ini location and the data directory all come from that root, so each of them
 * throws when the service is not registered. Install writes basedir and datadir into my.ini before
 * it registers and starts the service, and the port methods read and write the same my.ini.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// 本机MySQL服务管理类
    /// </summary>
    public class MySqlManager
    {
        /// <summary>
        /// 私有字段_instance
        /// </summary>
        private static MySqlManager _instance;

        /// <summary>
        /// 静态对象SyncRoot
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// MySQL管理类实例
        /// </summary>
        public static MySqlManager Instance
        {
            // Every access takes the lock, so the first caller creates the instance and racing
            // threads never create two.
            get
            {
                lock (SyncRoot)
                {
                    _instance = _instance ?? new MySqlManager();
                    return _instance;
                }
            }
        }

        private MySqlManager() { }

        /// <summary>
        /// MySQL服务是否存在
        /// </summary>
        public bool Exist()
        {
            return SystemService.ExistService(Database.MySql.MYSQLSVR);
        }

        /// <summary>
        /// MySQL安装目录（bin的上级目录）
        /// </summary>
        public string GetRootPath()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            string path = reg.GetExecPath(Database.MySql.MYSQLSVR);
            if (string.IsNullOrEmpty(path)) throw new Exception("Service does not exist!");
            // Keeps everything before the first case-sensitive "bin", so "C:\mysql\bin\mysqld.exe"
            // becomes "C:\mysql\". A path with no "bin" makes IndexOf return -1 and Substring
            // throw ArgumentOutOfRangeException.
            path = path.Substring(0, path.IndexOf(@"bin"));
            return path;
        }

        /// <summary>
        /// MySQL版本号（mysqld --version）
        /// </summary>
        public string GetVersion()
        {
            Process p = new Process();
            p.StartInfo.FileName = GetRootPath() + @"bin\mysqld";
            p.StartInfo.Arguments = "--version";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // Standard output is read to the end before WaitForExit, so the child never blocks on
            // a full output pipe.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            // Captures the dotted number after "Ver": "mysqld  Ver 8.0.36 for Win64" gives
            // "8.0.36". Output with no match gives an empty string.
            Match m = Regex.Match(output, @"Ver\s+(\d+(\.\d+)*)");
            return m.Success ? m.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// my.ini的路径
        /// </summary>
        private string IniPath
        {
            get { return GetRootPath() + "my.ini"; }
        }

        /// <summary>
        /// 数据存放目录（my.ini的datadir）
        /// </summary>
        public string GetDbDirectory()
        {
            // Whitespace is trimmed before the quotes, to match the quoted form Install writes.
            // The value may still contain forward slashes.
            string dataDir = new IniFiles(IniPath).ReadValue("mysqld", "datadir", string.Empty).Trim().Trim('"');
            if (string.IsNullOrEmpty(dataDir))
            {
                dataDir = GetRootPath() + "data";
            }
            return dataDir;
        }

        /// <summary>
        /// 安装MySQL服务
        /// </summary>
        /// <param name="mysqlDir">MySQL文件目录</param>
        public bool Install(string mysqlDir)
        {
            // The forced trailing backslash lets the paths below be joined directly: "D:\mysql"
            // becomes "D:\mysql\", which is written as basedir "D:/mysql/" and datadir
            // "D:/mysql/data/".
            mysqlDir = StringUtility.StringEndWith(mysqlDir, "\\");
            IniFiles ini = new IniFiles(mysqlDir + "my.ini");
            ini.WriteValue("mysqld", "basedir", "\"" + mysqlDir.Replace("\\", "/") + "\"");
            ini.WriteValue("mysqld", "datadir", "\"" + mysqlDir.Replace("\\", "/") + "data/\"");
            // The command's outcome is not checked; the return value comes only from starting the
            // service.
            Command.RunCommand(string.Format("\"{0}bin\\mysqld\" --install {1} --defaults-file=\"{0}my.ini\"", mysqlDir, Database.MySql.MYSQLSVR));
            return SystemService.StartService(Database.MySql.MYSQLSVR);
        }

        /// <summary>
        /// 卸载MySQL服务
        /// </summary>
        public bool Uninstall()
        {
            CommonCommand.StopService(Database.MySql.MYSQLSVR);
            // Only the deletion result is returned, so a failed stop is not reported.
            return CommonCommand.DeleteService(Database.MySql.MYSQLSVR);
        }

        /// <summary>
        /// 读取监听端口
        /// </summary>
        public int ResetListenPort()
        {
            string port = new IniFiles(IniPath).ReadValue("mysqld", "port", "3306");
            // Uses "3306" when my.ini has no port entry. A non-numeric value makes Convert.ToInt32
            // throw FormatException.
            return Convert.ToInt32(port);
        }

        /// <summary>
        /// 设置监听端口（重启MySQL服务后生效）
        /// </summary>
        public bool ResetListenPort(int port)
        {
            IniFiles ini = new IniFiles(IniPath);
            // The server and client sections both get the port, so clients that read my.ini follow
            // the change. The writes are not checked and the method always returns true.
            ini.WriteValue("mysqld", "port", port);
            ini.WriteValue("client", "port", port);
            return true;
        }

        /// <summary>
        /// 重设MySQL密码
        /// </summary>
        public bool ResetPassword(string pwd)
        {
            return MysqlHelper.ResetPWD(pwd);
        }
    }
}
