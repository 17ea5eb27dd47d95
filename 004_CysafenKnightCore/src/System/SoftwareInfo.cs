namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 已安装软件信息(注册表卸载项)
    /// </summary>
    public class SoftwareInfo
    {
        /// <summary>
        /// 软件名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 版本
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 发布者
        /// </summary>
        public string Publisher { get; set; }

        /// <summary>
        /// 安装日期(yyyyMMdd)
        /// </summary>
        public string InstallDate { get; set; }

        /// <summary>
        /// 安装位置
        /// </summary>
        public string InstallLocation { get; set; }
    }
}
