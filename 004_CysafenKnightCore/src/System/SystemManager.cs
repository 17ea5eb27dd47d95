using System;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 数据单位
    /// </summary>
    public enum DataUnit
    {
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
            return bytes / Math.Pow(1024, (int)unit);
        }
    }
}
