/*
 * Reports total disk read and write rates in kilobytes per second as small JSON strings with the
 * local time. The monitor is created once through Instance with double-checked locking. Reads and
 * writes each use their own counter, so a read call does not reset the interval that the next
 * write call measures. The shared lockObj lets only one reading run at a time, across both methods
 * and the singleton.
 */
using System;
using System.Diagnostics;
using Cysafen.Knight.Core.System;
/*****************系统监控***************/
//硬盘读写
namespace Cysafen.Knight.Core.Monitor
{
    /// <summary>
    /// 硬盘读写(性能计数器 PhysicalDisk\Disk Read|Write Bytes/sec\_Total)
    /// </summary>
    public class DiskMonitor
    {
        private static readonly String CategoryName = "PhysicalDisk";
        private static readonly String InstanceName = "_Total";

        private PerformanceCounter readCounter;
        /// <summary>
        /// The first NextValue on each counter returns 0, so each method's first result is 0.
        /// </summary>
        private PerformanceCounter writeCounter;

        public DiskMonitor()
        {
            // 计数器一直保留：比率计数器第一次读取为0，以后为两次读取之间的值
            readCounter = new PerformanceCounter(CategoryName, "Disk Read Bytes/sec", InstanceName);
            writeCounter = new PerformanceCounter(CategoryName, "Disk Write Bytes/sec", InstanceName);
        }

        #region Singleton

        private static object lockObj = new Object();
        private static DiskMonitor instance = null;
        public static DiskMonitor Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                            instance = new DiskMonitor();
                    }
                }

                return instance;
            }
        }

        #endregion

        /// <summary>
        /// 硬盘读(KB/s)
        /// </summary>
        /// <returns></returns>
        public String GetDiskReadData()
        {
            double read;
            lock (lockObj)
            {
                read = readCounter.NextValue();
            }
            // The cast to long drops the fraction of bytes per second before
            // SystemManager.UnitConvert changes the unit to KiloByte.
            return "{\"Read\":" + SystemManager.UnitConvert((long)read, DataUnit.KiloByte).ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }

        /// <summary>
        /// 硬盘写(KB/s)
        /// </summary>
        /// <returns></returns>
        public String GetDiskWriteData()
        {
            double write;
            lock (lockObj)
            {
                write = writeCounter.NextValue();
            }
            // Built the same way as the read result, but under the "Write" key.
            return "{\"Write\":" + SystemManager.UnitConvert((long)write, DataUnit.KiloByte).ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }
    }
}
