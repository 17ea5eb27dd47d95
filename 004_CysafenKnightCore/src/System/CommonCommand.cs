using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 常用系统命令
    /// </summary>
    public static class CommonCommand
    {
        /// <summary>
        /// sc stop 停止服务
        /// </summary>
        public static bool StopService(string serviceName)
        {
            // The name is quoted so that a service name with spaces reaches sc.exe as one
            // argument.
            return RunSc("stop \"" + serviceName + "\"");
        }

        /// <summary>
        /// sc delete 删除服务
        /// </summary>
        public static bool DeleteService(string serviceName)
        {
            return RunSc("delete \"" + serviceName + "\"");
        }

        /// <summary>
        /// 端口是否被占用(TCP监听、TCP连接或UDP监听)
        /// </summary>
        public static bool IsPortUsed(int port)
        {
            // A port counts as used if it shows up in any of the three tables. Checking TCP
            // listeners alone would miss ports held only by live TCP connections or by UDP
            // sockets.
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            foreach (IPEndPoint endPoint in properties.GetActiveTcpListeners())
            {
                if (endPoint.Port == port)
                {
                    return true;
                }
            }
            foreach (TcpConnectionInformation connection in properties.GetActiveTcpConnections())
            {
                // Only the local end is compared, so a remote port with the same number does not
                // count.
                if (connection.LocalEndPoint.Port == port)
                {
                    return true;
                }
            }
            foreach (IPEndPoint endPoint in properties.GetActiveUdpListeners())
            {
                if (endPoint.Port == port)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 执行sc.exe，退出码为0时成功
        /// </summary>
        private static bool RunSc(string args)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "sc.exe";
                p.StartInfo.Arguments = args;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                // All output is read before waiting. With stdout redirected, waiting first could
                // block once the pipe buffer fills.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // ExitCode has to be read before Close, because Close releases the process handle.
                int exitCode = p.ExitCode;
                p.Close();
                return exitCode == 0;
            }
            catch (Win32Exception)
            {
                // 找不到sc.exe
                return false;
            }
        }
    }
}
