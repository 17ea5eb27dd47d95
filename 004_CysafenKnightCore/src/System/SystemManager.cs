/*
 * Gathers host facts into a SystemInformation snapshot, converts byte counts to larger units, and
 * restarts the machine by launching shutdown.exe. GetSystemInformation reads the processor name
 * from the registry through Register and the memory size through ComputerInfo, which it scales to
 * megabytes with UnitConvert.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic.Devices;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 数据单位
    /// </summary>
    public enum DataUnit
    {
        /// <summary>
        /// Each member's numeric value (0 to 3) is the power of 1024 that UnitConvert divides by,
        /// so reordering the members changes every result.
        /// </summary>
        Byte,
        KiloByte,
        MegaByte,
        GigaByte
    }

    /// <summary>
    /// 系统信息
    /// </summary>
    public static class SystemManager
    {
        /// <summary>
        /// 是否64位操作系统
        /// </summary>
        public static bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>
        /// 把字节数换算为unit，如 2048 字节为 2 KiloByte
        /// </summary>
        public static double UnitConvert(long bytes, DataUnit unit)
        {
            // Example: 3221225472 bytes as GigaByte is divided by 1024^3 and gives 3.0; Byte
            // divides by 1 and returns the count unchanged.
            return bytes / Math.Pow(1024, (int)unit);
        }

        /// <summary>
        /// 服务器信息
        /// </summary>
        public static SystemInformation GetSystemInformation()
        {
            SystemInformation info = new SystemInformation();
            info.MachineName = Environment.MachineName;
            info.OSVersion = Environment.OSVersion.VersionString;
            info.Is64Bit = Environment.Is64BitOperatingSystem;
            info.ProcessorCount = Environment.ProcessorCount;
            // Only the first processor's entry is read; a missing key or value yields the empty
            // string.
            info.ProcessorName = new Register(RegisterType.LocalMachine).GetRegVal(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString", string.Empty).Trim();
            // The (long) cast truncates: 8589934591 bytes is 8191.999... MB and is stored as 8191.
            info.TotalPhysicalMemory = (long)UnitConvert((long)new ComputerInfo().TotalPhysicalMemory, DataUnit.MegaByte);
            info.SystemDirectory = Environment.SystemDirectory;
            info.ClrVersion = Environment.Version.ToString();
            return info;
        }

        /// <summary>
        /// 立即重启系统(shutdown -r)
        /// </summary>
        public static void Restart()
        {
            Process p = new Process();
            p.StartInfo.FileName = Path.Combine(Environment.SystemDirectory, "shutdown.exe");
            // -r restarts and -t 0 sets no delay; the process is started without waiting for it,
            // so Restart returns before the shutdown takes effect.
            p.StartInfo.Arguments = "-r -t 0";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }
    }
}
