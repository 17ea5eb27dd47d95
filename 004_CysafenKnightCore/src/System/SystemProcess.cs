/*
 * Queries and ends local processes through System.Diagnostics.Process and turns each running
 * process into a ProcessInfo snapshot for listing. Processes are found by name (without .exe) or
 * by id. In the listing and in Kill, exceptions from processes that exit mid-read or cannot be
 * opened are absorbed rather than passed on.
 */
using System;
using System.Collections;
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
            // With several matches, whichever process the lookup returns first supplies the path.
            return processes[0].MainModule.FileName;
        }

        /// <summary>
        /// 进程列表
        /// </summary>
        /// <returns>ProcessInfo 列表</returns>
        public static ArrayList ProcessList()
        {
            ArrayList list = new ArrayList();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    ProcessInfo info = new ProcessInfo();
                    info.Id = p.Id;
                    info.Name = p.ProcessName;
                    // WorkingSet64 is in bytes, so Memory holds kilobytes: 10485760 bytes is
                    // stored as 10240.
                    info.Memory = p.WorkingSet64 / 1024;
                    info.Threads = p.Threads.Count;
                    list.Add(info);
                }
                catch (InvalidOperationException)
                {
                    // 读取期间进程已退出
                }
            }
            return list;
        }

        /// <summary>
        /// 结束进程
        /// </summary>
        /// <param name="pid">进程ID</param>
        /// <returns>结束成功返回true，没有该进程或无权结束时返回false</returns>
        public static bool Kill(int pid)
        {
            try
            {
                // GetProcessById throws for an unknown id and Kill throws for a process that
                // cannot be ended, and both map to false. A true result means termination was
                // requested; the process may still be exiting.
                Process.GetProcessById(pid).Kill();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
