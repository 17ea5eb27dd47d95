using System.Collections;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Web服务器的站点管理
    /// </summary>
    public interface WebSvrSites
    {
        /// <summary>
        /// 站点列表
        /// </summary>
        ArrayList Sites();

        /// <summary>
        /// 站点详细信息
        /// </summary>
        WebSiteInfo SiteInfo(string Name);

        bool SiteExist(string Name);

        bool WebSiteCrt(WebSiteInfo site);

        bool WebSiteEdt(WebSiteInfo site, string oldName);

        bool WebSiteDel(string name);

        /// <summary>
        /// 启动或停止站点
        /// </summary>
        bool WebSiteStatus(string Name, bool isRun);

        bool SitePause(string name);

        /// <summary>
        /// 服务器监听端口
        /// </summary>
        int SvrPort();

        bool SvrPortEdt(int Port);

        /// <summary>
        /// 服务器默认文档，多个值以空格隔开
        /// </summary>
        string GetDefDoc();

        bool SvrDefDocEdt(string DefPage);

        /// <summary>
        /// 站点日志目录
        /// </summary>
        string GetLogPath(string name);
    }
}
