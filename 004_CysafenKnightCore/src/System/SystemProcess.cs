using System.Diagnostics;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 系统进程
    /// </summary>
    public static class SystemProcess
    {
        /// <summary>
        /// 是否有名为processName（不带.exe）的进程在运行
        /// </summary>
        public static bool ExistProcess(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        /// <summary>
        /// 名为processName的第一个进程的可执行文件路径，没有该进程时返回空字符串
        /// </summary>
        public static string GetPathByName(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes.Length == 0)
            {
                return string.Empty;
            }
            return processes[0].MainModule.FileName;
        }
    }
}
