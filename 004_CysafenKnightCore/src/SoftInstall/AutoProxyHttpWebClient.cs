using System;
using System.Net;

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// 使用系统代理设置及当前用户凭据下载的 WebClient
    /// </summary>
    internal class AutoProxyHttpWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = CredentialCache.DefaultCredentials;
            request.Proxy = proxy;
            return request;
        }
    }
}
