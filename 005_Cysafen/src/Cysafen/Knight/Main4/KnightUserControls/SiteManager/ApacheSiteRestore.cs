using System;
using Cysafen.Knight.Core;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// Apache（Nginx）站点还原：同IIS站点还原，站点建在所给的Web服务器上
    /// </summary>
    public class ApacheSiteRestore : IISSiteRestore
    {
        /// <param name="type">"Apache" 或 "Nginx"</param>
        public ApacheSiteRestore(string type)
        {
            _Type = (WebSvrType)Enum.Parse(typeof(WebSvrType), type);
            this.Text = type + "站点还原";
        }
    }
}
