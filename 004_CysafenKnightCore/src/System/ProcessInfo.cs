namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 进程信息(进程列表的一项)
    /// </summary>
    public class ProcessInfo
    {
        /// <summary>
        /// 进程ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 进程名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 内存使用(KB)
        /// </summary>
        public long Memory { get; set; }

        /// <summary>
        /// 线程数
        /// </summary>
        public int Threads { get; set; }
    }
}
