/*
 * Exposes IIS settings as SOAP web methods. For the ASP, ASP.NET v1.1, v2.0 and v4.0 web service
 * extensions there is a check, an enable and a disable call, plus one call that switches the
 * default ASP.NET version. Each call carries a UserHeader from the SOAP header, runs through
 * KnightSoapExtension, and writes a log line. It then builds a new WebSvrController for IIS, so
 * requests share no controller state. The extension calls differ only in the extension name and
 * the flag given to EnableWebSvcExt.
 */
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Configuration;
using System.Reflection;
using System.ServiceProcess;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Principal;
using Cysafen.Knight.InnerService.SoapHandler;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Security;
using log4net;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.ResourcesCenter;
using Cysafen.Knight.Core.WebComponent;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// WebServerManager 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class WebServerManager : System.Web.Services.WebService
    {
        /// <summary>
        /// GetCurrentMethod runs in the constructor here, so log lines carry the WebServerManager
        /// type.
        /// </summary>
        private ILog log4 = Core.Log.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Public so the SoapHeader attributes can name it; the ASMX runtime fills it from each
        /// request's header.
        /// </summary>
        public UserHeader _Uh;
        /// <summary>
        /// ASP web扩展是否存在
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ASP web扩展是否存在")]
        [KnightSoapExtension]
        public bool ASPExist()
        {
            log4.Info("ASP web扩展是否存在");

            // A new controller is made for each call and dropped when the method returns.
            // WebSvrType.IIS selects the IIS back end.
            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // The extension is looked up by this display name, so the string must match the name
            // the server uses for it.
            return websvrobj.WebServer.WebSvcExtExist("Active Server Pages");
        }

        /// <summary>
        /// 启用ASP web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用ASP web扩展")]
        [KnightSoapExtension]
        public bool ASPSupport()
        {
            log4.Info("启用ASP web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // true enables the extension; ASPDisabled passes the same name with false, so both act
            // on one entry.
            return websvrobj.WebServer.EnableWebSvcExt("Active Server Pages", true);
        }

        /// <summary>
        /// 禁用ASP web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁用ASP web扩展")]
        [KnightSoapExtension]
        public bool ASPDisabled()
        {
            log4.Info("禁用ASP web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // Returns the controller's result directly, with no check of its own such as calling
            // ASPExist first.
            return websvrobj.WebServer.EnableWebSvcExt("Active Server Pages", false);
        }

        /// <summary>
        /// ASP.NET v1.1.4322 web扩展是否存在
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ASP.NET v1.1.4322 web扩展是否存在")]
        [KnightSoapExtension]
        public bool ASPNET1Exist()
        {
            log4.Info("ASP.NET v1.1.4322 web扩展是否存在");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // The name carries the full build number v1.1.4322, which the enable and disable calls
            // below repeat exactly.
            return websvrobj.WebServer.WebSvcExtExist("ASP.NET v1.1.4322");
        }

        /// <summary>
        /// 启用ASP.NET v1.1.4322 web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用ASP.NET v1.1.4322 web扩展")]
        [KnightSoapExtension]
        public bool ASPNET1Support()
        {
            log4.Info("启用ASP.NET v1.1.4322 web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            return websvrobj.WebServer.EnableWebSvcExt("ASP.NET v1.1.4322", true);
        }

        /// <summary>
        /// 禁用ASP.NET v1.1.4322 web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁用ASP.NET v1.1.4322 web扩展")]
        [KnightSoapExtension]
        public bool ASPNET1Disabled()
        {
            log4.Info("禁用ASP.NET v1.1.4322 web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // Whatever EnableWebSvcExt reports is returned to the client as the method's result.
            return websvrobj.WebServer.EnableWebSvcExt("ASP.NET v1.1.4322", false);
        }

        /// <summary>
        /// ASP.NET v2.0.50727 web扩展是否存在
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ASP.NET v2.0.50727 web扩展是否存在")]
        [KnightSoapExtension]
        public bool ASPNET2Exist()
        {
            log4.Info("ASP.NET v2.0.50727 web扩展是否存在");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // The three ASP.NET checks differ only in this version string.
            return websvrobj.WebServer.WebSvcExtExist("ASP.NET v2.0.50727");
        }

        /// <summary>
        /// 启用ASP.NET v2.0.50727 web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用ASP.NET v2.0.50727 web扩展")]
         [KnightSoapExtension]
        public bool ASPNET2Support()
        {
            log4.Info("启用ASP.NET v2.0.50727 web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // Only this version's entry is switched; other ASP.NET versions keep their state.
            return websvrobj.WebServer.EnableWebSvcExt("ASP.NET v2.0.50727", true);
        }

        /// <summary>
        /// 禁用ASP.NET v2.0.50727 web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁用ASP.NET v2.0.50727 web扩展")]
        [KnightSoapExtension]
        public bool ASPNET2Disabled()
        {
            log4.Info("禁用ASP.NET v2.0.50727 web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            return websvrobj.WebServer.EnableWebSvcExt("ASP.NET v2.0.50727", false);
        }

        /// <summary>
        /// ASP.NET v4.0.30319 web扩展是否存在
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ASP.NET v4.0.30319 web扩展是否存在")]
        [KnightSoapExtension]
        public bool ASPNET4Exist()
        {
            log4.Info("ASP.NET v4.0.30319 web扩展是否存在");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // Uses the full build string v4.0.30319, the same one ASPNETVerSwitch accepts.
            return websvrobj.WebServer.WebSvcExtExist("ASP.NET v4.0.30319");
        }

        /// <summary>
        /// 启用ASP.NET v4.0.30319 web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用ASP.NET v4.0.30319 web扩展")]
        [KnightSoapExtension]
        public bool ASPNET4Support()
        {
            log4.Info("启用ASP.NET v4.0.30319 web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            // This only calls EnableWebSvcExt. Making v4.0 the default version is done through
            // ASPNETVerSwitch.
            return websvrobj.WebServer.EnableWebSvcExt("ASP.NET v4.0.30319", true);
        }

        /// <summary>
        /// 禁用ASP.NET v4.0.30319 web扩展
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁用ASP.NET v4.0.30319 web扩展")]
        [KnightSoapExtension]
        public bool ASPNET4Disabled()
        {
            log4.Info("禁用ASP.NET v4.0.30319 web扩展");

            WebSvrController websvrobj = new WebSvrController(WebSvrType.IIS);

            return websvrobj.WebServer.EnableWebSvcExt("ASP.NET v4.0.30319", false);
        }

        /// <summary>
        /// ASP.NET在IIS上版本切换
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ASP.NET在IIS上版本切换")]
        [KnightSoapExtension]
        public bool ASPNETVerSwitch(string str)
        {
            log4.Info("ASP.NET在IIS上版本切换");
            // Null or empty input returns false before any IIS change is tried.
            if (!string.IsNullOrEmpty(str))
            {
                // Only these three exact strings reach SetDefaultAspNetVersion, each forwarding
                // str itself. Example: "v4.0.30319" is forwarded, while "4.0" or "V4.0.30319"
                // falls to default and returns false.
                switch (str)
                {
                    case "v1.1.4322":
                        return DotNetAssist.SetDefaultAspNetVersion(str);
                    case "v2.0.50727":
                        return DotNetAssist.SetDefaultAspNetVersion(str);
                    case "v4.0.30319":
                        return DotNetAssist.SetDefaultAspNetVersion(str);
                    default:
                        {
                            return false;
                        }
                }
            }
            else
            {
                return false;
            }
        }


    }
}
