using System;

namespace Cysafen.Knight.Entity
{
    /// <summary>
    /// 一个网站（IIS、Apache、Nginx）的设置
    /// </summary>
    [Serializable]
    public class WebSiteInfo
    {
        /// <summary>
        /// 站点名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 绑定的域名，多个以空格分隔
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// 站点目录
        /// </summary>
        public string SiteDir { get; set; }

        /// <summary>
        /// 日志目录
        /// </summary>
        public string SiteLogDir { get; set; }

        /// <summary>
        /// 默认文档，多个以空格分隔
        /// </summary>
        public string DefDoc { get; set; }

        /// <summary>
        /// ASP.NET版本
        /// </summary>
        public string NetVer { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 是否运行
        /// </summary>
        public bool SiteStatus { get; set; }

        /// <summary>
        /// 是否使用独立应用程序池
        /// </summary>
        public bool IsSingleAppPool { get; set; }

        /// <summary>
        /// 带宽限制
        /// </summary>
        public long BandLimit { get; set; }

        /// <summary>
        /// 连接数限制
        /// </summary>
        public long ConnLimit { get; set; }
    }
}
