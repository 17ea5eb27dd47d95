/*
 * Reports physical and committed-memory usage as percentages in small JSON strings with the local
 * time. Physical usage is worked out from ComputerInfo totals on each call and needs no lock.
 * Committed usage comes from one long-lived counter, read under lockObj. A single instance is
 * created lazily through Instance with double-checked locking.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualBasic.Devices;
/*****************系统监控***************/
//内存
namespace Cysafen.Knight.Core.Monitor
{
    /// <summary>
    /// 内存使用率：物理内存取自 ComputerInfo(GlobalMemoryStatusEx)，
    /// 虚拟内存取自性能计数器 Memory\% Committed Bytes In Use
    /// </summary>
    public class MemoryMonitor
    {
        private static readonly String CategoryName = "Memory";

        private ComputerInfo computerInfo;
        private PerformanceCounter committedCounter;

        public MemoryMonitor()
        {
            computerInfo = new ComputerInfo();
            // No instance name is given because the Memory category has only one instance.
            committedCounter = new PerformanceCounter(CategoryName, "% Committed Bytes In Use");
        }

        #region Singleton

        private static object lockObj = new Object();
        private static MemoryMonitor instance = null;
        public static MemoryMonitor Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                            instance = new MemoryMonitor();
                    }
                }

                return instance;
            }
        }

        #endregion

        /// <summary>
        /// 物理内存使用率(%)
        /// </summary>
        /// <returns></returns>
        public String GetPhysicMemoryData()
        {
            double total = computerInfo.TotalPhysicalMemory;
            double used = total - computerInfo.AvailablePhysicalMemory;
            // With 8 GB total and 2 GB available, used is 6 GB and usage is 75.00. A total of zero
            // gives 0 instead of dividing by zero.
            double usage = total > 0 ? used * 100 / total : 0;
            return "{\"PhysicMemory\":" + usage.ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }

        /// <summary>
        /// 虚拟内存(已提交内存)使用率(%)
        /// </summary>
        /// <returns></returns>
        public String GetVirtualMemoryData()
        {
            double usage;
            lock (lockObj)
            {
                // The counter already reports a percentage, so it is formatted without any unit
                // conversion.
                usage = committedCounter.NextValue();
            }
            return "{\"VirtualMemory\":" + usage.ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }
    }
}
