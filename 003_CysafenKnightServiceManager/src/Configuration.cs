/*
 * Keeps settings for a Windows service as string values under that service's key in HKLM, and
 * installs, queries, starts and stops the same service. Getters fall back to defaults when a value
 * is missing: port 52188, an empty IP or MAC, and the parent of this executable's folder as root
 * path. Setters return false on any failure instead of throwing. Start, Stop and IsRunning let
 * ServiceController exceptions reach the caller, while ExistService turns them into false.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;

namespace Cysafen.Knight.ServiceManager
{
    internal class Configuration
    {
        /// <summary>
        /// Serves both as the registry subkey under Services and as the ServiceController name, so
        /// the settings live in the service's own key.
        /// </summary>
        private const string ServiceName = "KnightService";

        /// <summary>
        /// 获取注册表的值
        /// </summary>
        private static object GetValue(string key)
        {
            object result = null;
            string path = string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", Configuration.ServiceName);

            // Opened read-only; a missing key leaves result null, which each getter turns into its
            // default.
            RegistryKey symbolKey = Registry.LocalMachine.OpenSubKey(path);
            if (symbolKey != null)
            {
                result = symbolKey.GetValue(key);
                symbolKey.Close();
            }

            return result;
        }

        /// <summary>
        /// 设置注册表的值
        /// </summary>
        private static bool SetValue(string key, string value)
        {
            bool result = false;
            try
            {
                string path = string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", Configuration.ServiceName);
                // Opened writable; any failure here or below, such as lacking rights to HKLM, is
                // caught and reported as false.
                RegistryKey symbolKey = Registry.LocalMachine.OpenSubKey(path, true);
                if (symbolKey == null)
                {
                    // Creates the key when it does not exist yet, so settings can be written
                    // before the service is installed.
                    symbolKey = Registry.LocalMachine.CreateSubKey(path);
                }
                // Every value is stored as a plain string, so the port is written as text and
                // parsed back by GetPortNumber.
                symbolKey.SetValue(key,value,RegistryValueKind.String);

                symbolKey.Close();
                result = true;
            }
            catch 
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 获取服务端口号
        /// </summary>
        public static int GetPortNumber()
        {
            int result = 0;
            object obj = GetValue("PortNumber");
            if (obj != null)
            {
                // TryParse leaves result at 0 on failure, so a value such as "abc" falls through
                // to the default below.
                int.TryParse(obj.ToString(), out result);
            }

            // A missing, unparseable, zero or negative value, such as "-5", gives 52188.
            if (result <= 0)
            {
                result = 52188;
            }

            return result;
        }

        /// <summary>
        /// 设置服务端口号
        /// </summary>
        public static bool SetPortNumber(int port)
        {
            return SetValue("PortNumber", port.ToString());
        }

        /// <summary>
        /// 获取限制的IP
        /// </summary>
        public static string GetLimitIP()
        {
            object obj = GetValue("LimitIP");
            if (obj != null)
            {
                return obj.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// 获取限制的MAC
        /// </summary>
        public static string GetMAC()
        {
            object obj = GetValue("LimitMAC");
            if (obj != null)
            {
                return obj.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// 设置限制的IP
        /// </summary>
        public static bool SetLimitIP(string ip)
        {
            return SetValue("LimitIP", ip);
        }

        /// <summary>
        /// 设置限制的MAC
        /// </summary>
        public static bool SetLimitMAC(string mac)
        {
            return SetValue("LimitMAC", mac);
        }

        /// <summary>
        /// 获取仓库存放根目录
        /// </summary>
        public static string GetRootPath()
        {
            object obj = GetValue("RootPath");
            if (obj != null)
            {
                return obj.ToString();
            }

            // Goes one folder above the executable's folder: an assembly in C:\App\bin gives
            // C:\App.
            return Path.GetDirectoryName(Configuration.GetCurrentPath());
        }

        /// <summary>
        /// 设置仓库存放根目录
        /// </summary>
        public static bool SetRootPath(string path)
        {
            return SetValue("RootPath", path);
        }


        /// <summary>
        /// 获取当前目录
        /// </summary>
        private static string GetCurrentPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// 安装服务
        /// </summary>
        public static void InstallService()
        {
            // SystemDirectory such as C:\Windows\System32 yields its parent, C:\Windows.
            string dotNetDir = Path.GetDirectoryName(Environment.SystemDirectory);
            // ToString(3) keeps major.minor.build of the running CLR, so 4.0.30319 maps to
            // Microsoft.Net\Framework\v4.0.30319\InstallUtil.exe.
            string exe = Path.Combine(dotNetDir, string.Format(@"Microsoft.Net\Framework\v{0}\InstallUtil.exe", Environment.Version.ToString(3)));
            // KnightServer.exe is expected in the same folder as this assembly.
            string serviceExe = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "KnightServer.exe");


            // The path is quoted so spaces survive as one argument; the returned output is not
            // used, so install failures are not reported here.
            RunExecuteCommand(exe,string.Format("\"{0}\"",serviceExe));
        }

        /// <summary>
        /// 是否存在服务
        /// </summary>
        public static bool ExistService()
        {
            bool result = false;

            ServiceController sc = new ServiceController(Configuration.ServiceName);

            try
            {
                // Any exception raised while reading the name is treated as the service not
                // existing.
                result = !string.IsNullOrEmpty(sc.ServiceName);
            }
            catch
            {
                result = false;
            }
            finally
            {
                sc.Close();
            }

            return result;
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public static bool Start()
        {
            bool result = false;

            ServiceController sc = new ServiceController(Configuration.ServiceName);
            try
            {
                // Start throws on a service that is already running, so it is only called when
                // needed. Exceptions from Start reach the caller; the finally
                // only closes the handle.
                if (sc.Status != ServiceControllerStatus.Running)
                {
                    sc.Start();
                    // Polls until the service leaves StartPending, so a failed start that ends in
                    // Stopped returns false.
                    sc.Refresh();
                    while (sc.Status == ServiceControllerStatus.StartPending)
                    {
                        System.Threading.Thread.Sleep(250);
                        sc.Refresh();
                    }
                }
                // Also true when the service was already running, without calling Start.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    result = true;
                }
            }
            finally
            {
                sc.Close();
            }
            return result;
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public static bool Stop()
        {
            bool result = false;

            ServiceController sc = new ServiceController(Configuration.ServiceName);
            try
            {
                // Calling Stop on a service that is already stopped throws, so it is only called
                // when needed.
                if (sc.Status != ServiceControllerStatus.Stopped)
                {
                    sc.Stop();
                    // WaitForStatus has no timeout here, so the call blocks until the service
                    // reports Stopped.
                    sc.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    result = true;
                }
            }
            finally
            {
                sc.Close();
            }
            return result;
        }

        /// <summary>
        /// 服务是否运行中
        /// </summary>
        public static bool IsRunning()
        {
            bool result = false;
            
            ServiceController sc = new ServiceController(Configuration.ServiceName);
            try
            {
                // Only Running counts; states such as StartPending or Paused give false. A Status
                // read on an unknown service throws, and that exception reaches the caller.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    result = true;
                }
            }
            finally
            {
                sc.Close();
            }
            return result;
        }

        /// <summary>
        /// 执行外部程序
        /// </summary>
        private static string RunExecuteCommand(string exeFile, string args)
        {
            Process p = new Process();
            p.StartInfo.FileName = exeFile;
            // UseShellExecute must be false for the stream redirection below to be allowed.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.Arguments = args;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            p.Start();

            // Output is read to the end before WaitForExit, so a child that fills the pipe buffer
            // cannot block while this process waits on it.
            string output = p.StandardOutput.ReadToEnd();

            p.WaitForExit();
            // Close frees the Process resources after the child has exited.
            p.Close();

            return output;
        }
    }
}
