namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 系统服务信息(服务列表的一项)
    /// </summary>
    public class ServiceInfo
    {
        /// <summary>
        /// 服务名称
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 运行状态(Running、Stopped…)
        /// </summary>
        public string Status { get; set; }
    }
}
