using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// IIS应用程序池的CPU使用率：应用程序池取自元数据库，工作进程 w3wp.exe 按命令行的 -ap 参数对应到池
    /// </summary>
    public static class CPUUsage
    {
        private static readonly string AppPoolsPath = "IIS://localhost/W3SVC/AppPools";
        // 两次取样的间隔(毫秒)
        private static readonly int SampleInterval = 500;

        /// <summary>
        /// 刷新各应用程序池的CPU和内存使用
        /// </summary>
        /// <returns></returns>
        public static List<AppPoolInfo> RefreshApppool()
        {
            List<AppPoolInfo> list = new List<AppPoolInfo>();
            Dictionary<string, int> workers = WorkerProcesses();

            using (DirectoryEntry appPools = new DirectoryEntry(AppPoolsPath))
            {
                foreach (DirectoryEntry pool in appPools.Children)
                {
                    if (pool.SchemaClassName != "IIsApplicationPool")
                    {
                        continue;
                    }
                    AppPoolInfo info = new AppPoolInfo();
                    info.Name = pool.Name;
                    int pid;
                    if (workers.TryGetValue(pool.Name.ToLower(), out pid))
                    {
                        info.ProcessId = pid;
                    }
                    list.Add(info);
                }
            }

            // 同一时间段内对所有工作进程取样
            Dictionary<AppPoolInfo, TimeSpan> first = new Dictionary<AppPoolInfo, TimeSpan>();
            foreach (AppPoolInfo info in list)
            {
                if (info.ProcessId == 0)
                {
                    continue;
                }
                try
                {
                    first[info] = Process.GetProcessById(info.ProcessId).TotalProcessorTime;
                }
                catch (ArgumentException)
                {
                    info.ProcessId = 0;
                }
            }
            Thread.Sleep(SampleInterval);
            foreach (KeyValuePair<AppPoolInfo, TimeSpan> item in first)
            {
                try
                {
                    Process p = Process.GetProcessById(item.Key.ProcessId);
                    double used = (p.TotalProcessorTime - item.Value).TotalMilliseconds;
                    item.Key.CpuUsage = Math.Round(used * 100 / SampleInterval / Environment.ProcessorCount, 2);
                    item.Key.Memory = p.WorkingSet64 / 1024;
                }
                catch (ArgumentException)
                {
                    item.Key.ProcessId = 0;
                }
            }
            return list;
        }

        /// <summary>
        /// 运行中的工作进程：应用程序池名(小写) -> 进程ID
        /// </summary>
        private static Dictionary<string, int> WorkerProcesses()
        {
            Dictionary<string, int> workers = new Dictionary<string, int>();
            Regex ap = new Regex("-ap\\s+\"([^\"]+)\"", RegexOptions.IgnoreCase);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessId, CommandLine FROM Win32_Process WHERE Name = 'w3wp.exe'"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    string cmd = mo["CommandLine"] as string;
                    Match m = cmd == null ? Match.Empty : ap.Match(cmd);
                    if (m.Success)
                    {
                        workers[m.Groups[1].Value.ToLower()] = Convert.ToInt32(mo["ProcessId"]);
                    }
                }
            }
            return workers;
        }
    }
}
