/*
 * Reports the total bytes received or sent per second across the network adapters found when the
 * monitor was built, as short JSON-like strings holding a kilobyte figure and a local timestamp. A
 * single shared monitor is created lazily under a lock. Its constructor takes a snapshot of
 * adapter instance names once, so adapters added later are not counted. GetData keeps one
 * PerformanceCounter per counter and adapter, so each reading is a rate since that counter's
 * previous sample.
 */
using System;
using System.Web;
using System.Diagnostics;
using System.Management;
using System.Collections.Generic;
using Cysafen.Knight.Core.System;
/*****************系统监控***************/
//流量
namespace Cysafen.Knight.Core.Monitor
{
    /// <summary>
    /// PerformanceCounter(性能计数器)
    /// CategoryName(分类名称)
    /// CounterName(计数器名称)
    /// InstanceName(实例名称，绝大部分对象需要)
    /// </summary>
    public class NetworkMonitor
    {
        private static readonly String CategoryName = "Network Interface";


        #region Properties
        private string[] _instance;
        /// <summary>
        /// One configured counter per counter name and adapter, made on its first read.
        /// </summary>
        private readonly Dictionary<string, PerformanceCounter> _counters = new Dictionary<string, PerformanceCounter>();

        #endregion



        #region 构造函数和析构函数

        public NetworkMonitor()
        {
            var nCategory = new PerformanceCounterCategory(CategoryName);
            _instance = nCategory.GetInstanceNames();
        }

        #endregion


        #region Singleton

        private static object lockObj = new Object();
        private static NetworkMonitor instance = null;
        public static NetworkMonitor Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                            instance = new NetworkMonitor();
                    }
                }

                return instance;
            }
        }

        #endregion

        #region 接受数据
        /// <summary>
        /// 接受数据
        /// </summary>
        /// <returns></returns>
        public String NetRecvData()
        {
            // With no adapters, a fixed fallback string is returned instead of the Receive/Time
            // form.
            if (_instance.Length <= 0)
            { return "{Receive(B)：0.0}"; }
            double RecvCounter = 0;
            for (int i = 0; i < _instance.Length; i++)
            {
                RecvCounter += GetData(CategoryName, "Bytes Received/sec", _instance[i]);
            }
            // The summed rate is cut to a whole byte count, converted by SystemManager.UnitConvert
            // to kilobytes, and printed with two decimals ("F") next to the local time.
            return "{\"Receive\":" + SystemManager.UnitConvert((long)RecvCounter, DataUnit.KiloByte).ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }


        #endregion

        #region 发送数据
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <returns></returns>
        public String NetSentData()
        { if (_instance.Length <= 0)
            {
                return "{Sent(B)：0.0}";
            }
            double SentCounter = 0;
            for (int i = 0; i < _instance.Length; i++)
            {
                SentCounter += GetData(CategoryName, "Bytes Sent/sec", _instance[i]);
            }
            return "{\"Sent\":" + SystemManager.UnitConvert((long)SentCounter, DataUnit.KiloByte).ToString("F") + ",\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }

        #endregion


        private double GetData(String CategoryName, String CounterName, String InstanceName)
        {
            // The lock guards the dictionary when two threads read the same counter for the first
            // time.
            lock (_counters)
            {
                string key = CounterName + "\\" + InstanceName;
                PerformanceCounter counter;
                if (!_counters.TryGetValue(key, out counter))
                {
                    // The counter opens read-only. Its first NextValue returns 0 because a rate
                    // needs two samples, and keeping it cached lets each later call measure from
                    // the previous call.
                    counter = new PerformanceCounter(CategoryName, CounterName, InstanceName, true);
                    _counters.Add(key, counter);
                }
                return counter.NextValue();
            }
        }
    }
}
