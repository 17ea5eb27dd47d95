/*
 * Exposes security option switches as SOAP web methods, each forwarding to the shared
 * Core.Security.SecuOptions.Instance object and returning its string result unchanged. Every
 * method reads an inbound UserHeader into _Uh and runs under KnightSoapExtension. The six Limit
 * and Start methods catch any exception, write it to the error log file and answer "false".
 * ServiceStop and ServiceStart have no handler, so their exceptions reach the caller as SOAP
 * faults.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using log4net;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.InnerService.SoapHandler;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// SecuOptions 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class SecuOptions : System.Web.Services.WebService
    {
        /// <summary>
        /// Logger resolved from this class's type through reflection; each web method writes an
        /// Info line here before calling the core, so a request is recorded even when the call
        /// fails.
        /// </summary>
        private readonly ILog log4 = Log.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// ASMX fills this public field from the inbound SOAP header; the name "_Uh" in every
        /// SoapHeader attribute must match this field's name.
        /// </summary>
        public UserHeader _Uh;

        /// <summary>
        /// Each method in this group logs the action, delegates to the core singleton, and turns
        /// any exception into a logged error plus the string "false".
        /// </summary>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "不显示上次登录的用户名")]
        [KnightSoapExtension]
        public string LimitLoginName()
        {
            log4.Info("不显示上次登录的用户名");
            try
            {
                return Core.Security.SecuOptions.Instance.LimitLoginName();
            }
            catch (Exception ex)
            {
                var logs = new Logs();
                logs.WriteLog(LogFile.Error, "On get remote desktop configuration error:" + ex.Message);
                // Returned in place of the core's result, so the caller receives a string rather
                // than the exception.
                return "false";
            }
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁用sam和启用ipc空连接")]
        [KnightSoapExtension]
        public string LimitSam()
        {
            log4.Info("禁用sam和启用ipc空连接");
            try
            {
                // Limit and Start methods come in pairs over one setting; neither checks the
                // current state first, so calling one twice repeats the core call.
                return Core.Security.SecuOptions.Instance.LimitSam();
            }
            catch (Exception ex)
            {
                var logs = new Logs();
                logs.WriteLog(LogFile.Error, "On get remote desktop configuration error:" + ex.Message);
                return "false";
            }
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁用icmp")]
        [KnightSoapExtension]
        public string LimitIcmp()
        {
            log4.Info("禁用icmp");
            try
            {
                return Core.Security.SecuOptions.Instance.LimitIcmp();
            }
            catch (Exception ex)
            {
                var logs = new Logs();
                logs.WriteLog(LogFile.Error, "On get remote desktop configuration error:" + ex.Message);
                return "false";
            }
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用不显示上次登录的用户名")]
        [KnightSoapExtension]
        public string StartLoginName()
        {
            log4.Info("启用不显示上次登录的用户名");
            try
            {
                return Core.Security.SecuOptions.Instance.StartLoginName();
            }
            catch (Exception ex)
            {
                var logs = new Logs();
                logs.WriteLog(LogFile.Error, "On get remote desktop configuration error:" + ex.Message);
                return "false";
            }
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用sam和禁用ipc空连接")]
        [KnightSoapExtension]
        public string StartSam()
        {
            log4.Info("启用sam和禁用ipc空连接");
            try
            {
                return Core.Security.SecuOptions.Instance.StartSam();
            }
            catch (Exception ex)
            {
                var logs = new Logs();
                logs.WriteLog(LogFile.Error, "On get remote desktop configuration error:" + ex.Message);
                return "false";
            }
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用icmp")]
        [KnightSoapExtension]
        public string StartIcmp()
        {
            log4.Info("启用icmp");
            try
            {
                return Core.Security.SecuOptions.Instance.StartIcmp();
            }
            catch (Exception ex)
            {
                var logs = new Logs();
                logs.WriteLog(LogFile.Error, "On get remote desktop configuration error:" + ex.Message);
                return "false";
            }
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "禁止列出用户组和系统进程")]
        [KnightSoapExtension]
        public string ServiceStop()
        {
            log4.Info("禁止列出用户组和系统进程");
            // Unlike the methods above there is no try/catch, so a core exception propagates and
            // ASMX returns it as a SOAP fault.
            return Core.Security.SecuOptions.Instance.ServiceStop();
        }
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "启用列出用户组和系统进程")]
        [KnightSoapExtension]
        public string ServiceStart()
        {
            log4.Info("启用列出用户组和系统进程");
            // Counterpart of ServiceStop, with the same lack of error handling.
            return Core.Security.SecuOptions.Instance.ServiceStart();
        }
    }
}
