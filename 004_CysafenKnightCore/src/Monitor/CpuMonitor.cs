/*
 * Reads total CPU usage from one long-lived PerformanceCounter and returns it as a small JSON
 * string with the local time. Instance creates a single monitor lazily with double-checked
 * locking. The same lockObj also lets only one caller at a time take a reading. The first reading
 * is 0; each later one covers the time since the previous call, whoever made it.
 */
using System;
using System.Diagnostics;
using Cysafen.Knight.Core.System;
/*****************系统监控***************/
//CPU
namespace Cysafen.Knight.Core.Monitor
{
    /// <summary>
    /// CPU使用率(性能计数器 Processor\% Processor Time\_Total)
    /// </summary>
    public class CpuMonitor
    {
        private static readonly String CategoryName = "Processor";

        private PerformanceCounter cpuCounter;

        public CpuMonitor()
        {
            // 计数器一直保留：比率计数器第一次读取为0，以后为两次读取之间的值
            cpuCounter = new PerformanceCounter(CategoryName, "% Processor Time", "_Total");
        }

        #region Singleton

        private static object lockObj = new Object();
        private static CpuMonitor instance = null;
        public static CpuMonitor Instance
        {
            get
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each creating a monitor.
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                            instance = new CpuMonitor();
                    }
                }

                return instance;
            }
        }

        #endregion

        /// <summary>
        /// CPU使用率(%)
        /// </summary>
        /// <returns></returns>
        public String DiskData()
        {
            double usage;
            lock (lockObj)
            {
                usage = cpuCounter.NextValue();
            }
            // "F" gives two decimals, so 12.345 becomes 12.35.
            return "{\"Cpu\":" + usage.ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }
    }
}
