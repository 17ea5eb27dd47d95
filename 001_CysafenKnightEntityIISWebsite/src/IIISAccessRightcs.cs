namespace Cysafen.Knight.Entity.IISWebsite
{
    /// <summary>
    /// IIS根节点(W3SVC)的访问权限，与元数据库中同名的属性对应
    /// </summary>
    public class IIISAccessRightcs
    {
        /// <summary>
        /// 读取
        /// </summary>
        public bool AccessRead { get; set; }

        /// <summary>
        /// 写入
        /// </summary>
        public bool AccessWrite { get; set; }

        /// <summary>
        /// 脚本
        /// </summary>
        public bool AccessScript { get; set; }

        /// <summary>
        /// 执行(含脚本和可执行文件)
        /// </summary>
        public bool AccessExecute { get; set; }

        /// <summary>
        /// 脚本资源访问
        /// </summary>
        public bool AccessSource { get; set; }

        /// <summary>
        /// 目录浏览
        /// </summary>
        public bool EnableDirBrowsing { get; set; }
    }
}
