namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// IIS应用程序池的资源使用
    /// </summary>
    public class AppPoolInfo
    {
        /// <summary>
        /// 应用程序池名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 工作进程(w3wp.exe)ID，没有运行时为 0
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// CPU使用率(%)
        /// </summary>
        public double CpuUsage { get; set; }

        /// <summary>
        /// 内存使用(KB)
        /// </summary>
        public long Memory { get; set; }
    }
}
