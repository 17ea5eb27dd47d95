namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 服务器基本信息
    /// </summary>
    public class SystemInformation
    {
        /// <summary>
        /// 计算机名
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// 操作系统版本
        /// </summary>
        public string OSVersion { get; set; }

        /// <summary>
        /// 是否64位操作系统
        /// </summary>
        public bool Is64Bit { get; set; }

        /// <summary>
        /// 处理器个数
        /// </summary>
        public int ProcessorCount { get; set; }

        /// <summary>
        /// 处理器名称
        /// </summary>
        public string ProcessorName { get; set; }

        /// <summary>
        /// 物理内存(MB)
        /// </summary>
        public long TotalPhysicalMemory { get; set; }

        /// <summary>
        /// 系统目录
        /// </summary>
        public string SystemDirectory { get; set; }

        /// <summary>
        /// .NET 运行库版本
        /// </summary>
        public string ClrVersion { get; set; }
    }
}
