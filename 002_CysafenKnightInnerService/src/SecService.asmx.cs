/*
 * Exposes security operations as SOAP web methods. Each one receives a UserHeader from the
 * incoming SOAP header and runs through KnightSoapExtension, then logs a line and hands its
 * arguments to the Core library. sysDir is the one asynchronous call: it starts the
 * system-directory work on its own thread and returns that thread's name, and GetMsg accepts such
 * a name. The other methods finish within the request and return what the Core call returns.
 */
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Cysafen.Knight.InnerService.SoapHandler;
using log4net;
using System.Threading;
namespace Cysafen.Knight.InnerService
{
    
    /// <summary>
    /// SecService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class SecService : System.Web.Services.WebService
    {
        /// <summary>
        /// GetCurrentMethod runs in the constructor here, so DeclaringType names the logger after
        /// SecService.
        /// </summary>
        private ILog log4 = Core.Log.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Must stay a public field, because each SoapHeader attribute names it. The ASMX runtime
        /// fills it from the request header before the method runs.
        /// </summary>
        public UserHeader _Uh;
        /// <summary>
        /// 系统目录的权限设置
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "系统目录的权限设置")]
        [KnightSoapExtension]
        public string sysDir()
        {
            log4.Info("系统目录的权限设置");
            // The thread is neither joined nor kept, so the web method returns at once and the
            // directory work outlives the request.
            Thread th = new Thread(SetSystemDirTh);
            // A new GUID makes each call's thread name unique, and that name is the only handle
            // the caller gets back.
            th.Name = System.Guid.NewGuid().ToString();
            th.Start();
            return th.Name;
        }

        /// <summary>
        /// 单个目录的权限设置
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "单个目录的权限设置")]
        [KnightSoapExtension]
        public void SetDirAdministrator(string dirPath)
        {
            // Runs within the request and returns nothing. An exception from the Core call reaches
            // the client only as a SOAP fault.
            Core.Security.FileSecurityOper.setAdminACLByPath(dirPath);
        }

        /// <summary>
        /// 通过线程名称来获取MSG数据
        /// </summary>
        /// <param name="thName"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "通过线程名来获取缓存内容")]
        [KnightSoapExtension]
        public string GetMsg(string thName)
        {
            return Core.GlobalEvent.GetMsg(thName);
        }

        /// <summary>
        /// Has no WebMethod attribute, so ASMX does not expose it even though it is public. It is
        /// the thread body that sysDir starts.
        /// </summary>
        public void SetSystemDirTh()
        {
            Core.Security.SecurityPolicy.SetSysDir();
        }

        /// <summary>
        /// ip、端口黑白名单的添加
        /// </summary>
        /// <param name="filterlistname"></param>
        /// <param name="srcip"></param>
        /// <param name="dstport"></param>
        /// <param name="protocol"></param>
        /// <param name="descript"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ip、端口黑白名单的添加")]
        [KnightSoapExtension]
        public string addFilter(string filterlistname, string srcip, string dstport, string protocol, string descript)
        {
            log4.Info("ip、端口黑白名单的添加");
            // The Core call does the work, and its result string goes back to the client
            // unchanged.
            return Core.Common.Utility.IpAndPortSec.addFilter(filterlistname, srcip, dstport, protocol, descript);
        }
                
        /// <summary>
        /// ip、端口黑白名单的删除
        /// </summary>
        /// <param name="filterlistname"></param>
        /// <param name="srcip"></param>
        /// <param name="dstport"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ip、端口黑白名单的删除")]
        [KnightSoapExtension]
        public bool deleteFilter(string filterlistname, string srcip, string dstport)
        {
            log4.Info("ip、端口黑白名单的删除");
            return Core.Common.Utility.IpAndPortSec.deleteFilter(filterlistname, srcip, dstport);
        }

        /// <summary>
        /// ip，端口黑白名单生效
        /// </summary>
        /// <param name="sort"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "ip，端口黑白名单生效")]
        [KnightSoapExtension]
        public string UsePolicy(string sort)
        {
            log4.Info("ip，端口黑白名单生效");
            // sort is forwarded as given; the Core call decides which values it accepts.
            return Core.Common.Utility.IpAndPortSec.UsePolicy(sort);
        }

        /// <summary>
        /// 安全策略的追加日志
        /// </summary>
        /// <param name="str"></param>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "安全策略的追加日志")]
        [KnightSoapExtension]
        public void AppendLog(string str)
        {
            log4.Info("安全策略的追加日志");
            Core.Security.Log.Append(str);
        }

        /// <summary>
        /// 获取所有的安全策略操作日志
        /// </summary>
        /// <returns>string</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "获取所有的安全策略操作日志")]
        [KnightSoapExtension]
        public string GetLogs()
        {
            log4.Info("获取所有的安全策略操作日志");
            return Core.Security.Log.GetLogs(); ;
        }
    }
}
