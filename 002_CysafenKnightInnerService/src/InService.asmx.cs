/*
 * Exposes server administration over ASMX SOAP: machine and monitor data, processes and OS
 * services, firewall and remote desktop, web servers and their sites, PHP, FTP, MySQL and SQL
 * Server databases, IPsec filter lists and hardening switches. Nearly every web method is a thin
 * wrapper. It logs through log4net, builds a controller for the requested WebSvrType or
 * DatabaseType (or calls a singleton or static helper), and returns that helper's result
 * unchanged. ASMX creates a new instance of the class for each request, so the instance fields
 * hold state for only one call. State that lasts lives in the helpers: GlobalEvent messages, the
 * HashCache entry, monitor singletons and the configuration store. Site creation can run on a
 * named background thread whose name the client keeps for later GetMsg and ClearMsg calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Reflection;

using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Common.Utility;
using Cysafen.Knight.Core.Compress;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.Ftp;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.Security;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.Monitor;
using Cysafen.Knight.Core.Common.Utility.IPsec;
using Cysafen.Knight.Entity.IISWebsite;
using Cysafen.Knight.InnerService.SoapHandler;
using log4net;
using System.Drawing.Drawing2D;
using Cysafen.Knight.Core.KnightConfig;
using System.Xml;




namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 内置服务--小骑士的后台服务
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.Protocols.SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    [ToolboxItem(false)]
    public class InService : System.Web.Services.WebService
    {
        /// <summary>
        /// Target of the inbound SOAP header named "_Uh". Methods tagged SoapHeader("_Uh", In) make
        /// ASP.NET deserialize that header into this field before the method body runs. The field
        /// must therefore stay public and keep exactly this name, or the attributes fail to bind.
        /// None of the method bodies in this class read it.
        /// </summary>
        public SoapHandler.UserHeader _Uh;
        /// <summary>
        /// Log日志对象
        /// </summary>
        log4net.ILog log4 = Core.Log.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created with each service instance, so each request gets its own IIS management object.
        /// It serves the IIS root-rights, timeout, keep-alive and ExistIIS methods in the security
        /// region.
        /// </summary>
        IISWebSiteManagement iismgmt = new IISWebSiteManagement();
        /// <summary>
        /// Assigned only in Start2, which calls Init on it at once. The instance lives for a single
        /// request, so this object is not available to any later call.
        /// </summary>
        private Common _Common;

        #region 全局消息

        /// <summary>
        /// 获取服务器当前操作事件
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "服务器当前操作事件")]
        [KnightSoapExtensionAttribute()]
        [SoapHeaderAttribute("_Uh", Direction = SoapHeaderDirection.In)]
        [Obsolete("此方法已过时")]
        public string GlobalMsg()
        {
            // Returns the single current event text from GlobalEvent with no thread key. The
            // method is marked obsolete; GetMsg does the same job keyed by thread name.
            log4.Info("服务器当前操作事件");
            return GlobalEvent.CurrentEvent();
        }

        /// <summary>
        /// 获取服务器当前操作事件
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "通过线程名来获取缓存内容")]
        [KnightSoapExtensionAttribute()]
        [SoapHeaderAttribute("_Uh", Direction = SoapHeaderDirection.In)]
        public string GetMsg(string thName)
        {
            // Looks up the message GlobalEvent holds under the given thread name. SiteCrt returns
            // such a name (a GUID string) for its creation thread, so a client can poll with it.
            // Unlike ClearMsg, the name is passed through without a null or empty check, so
            // GlobalEvent decides what happens in that case.
            return GlobalEvent.GetMsg(thName);
        }

        /// <summary>
        /// 清除个个缓存信息
        /// </summary>
        /// <param name="thName"></param>
        [WebMethod(Description = "清除缓存的信息内容")]
        [KnightSoapExtensionAttribute]
        [SoapHeaderAttribute("_Uh", Direction = SoapHeaderDirection.In)]
        public void ClearMsg(string thName)
        {
            log4.Info("清除缓存的信息内容");
            // The guard turns a null or empty name into a silent no-op: nothing is cleared and no
            // error is returned, though the log line above is still written.
            if (!string.IsNullOrEmpty(thName))
            {
                GlobalEvent.ClearMsg(thName);
            }
        }

        #endregion

        #region 用户管理

        /// <summary>
        /// 用户登录验证
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="PassWord"></param>
        /// <returns></returns>
        [WebMethod(Description = "用户登录")]
        [KnightSoapExtensionAttribute()]
        [SoapHeaderAttribute("_Uh", Direction = SoapHeaderDirection.In)]
        public bool AdminLogin(string UserName, string PassWord)
        {
            // Both stored values come from the Configuration singleton. Login succeeds only when
            // they equal the encrypted inputs, so the configuration must hold the name and
            // password in the form Encrypt produces; plain inputs are never compared directly.
            string name = Configuration.Instance.User();
            string pwd = Configuration.Instance.Pwd();
            // The parameters are overwritten with their encrypted form. Any code added below these
            // lines sees the encrypted values, not what the client sent.
            UserName = Encrypt(UserName);
            PassWord = Encrypt(PassWord);

            // string.Equals is ordinal and case-sensitive, and both parts must match: a correct
            // name with a wrong password gives false. The stored values are the receivers, so a
            // null value from Configuration throws NullReferenceException instead of returning
            // false.
            if (name.Equals(UserName) && pwd.Equals(PassWord))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 修改登录用户信息
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="PassWord"></param>
        /// <returns></returns>
        [WebMethod(Description = "用户信息编辑")]
        [KnightSoapExtensionAttribute()]
        [SoapHeaderAttribute("_Uh", Direction = SoapHeaderDirection.In)]
        public bool AdminEdit(string UserName, string PassWord)
        {
            // AdminLogin compares encrypted input against whatever this method stores. Both
            // methods must apply the same Encrypt step to both fields, or saved credentials stop
            // matching at login.
            UserName = Encrypt(UserName);
            PassWord = Encrypt(PassWord);

            try
            {
                // Any exception from the configuration write is caught, written to the KnightError
                // log with its message, and returned as false. The SOAP caller then sees a failure
                // value rather than a fault.
                return Configuration.Instance.UserInfo(UserName, PassWord);
            }
            catch (Exception e)
            {
                Logs log = new Logs();
                log.WriteLog(LogFile.KnightError, "On edit admin information error:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <returns></returns>
        private string Encrypt(string keyStr)
        {
            // The single point where AdminLogin and AdminEdit transform credentials, so both sides
            // change together. If the algorithm changes, values saved earlier with the old
            // algorithm no longer equal newly encrypted input.
            return EncryptManager.EncryptTokenForPassword(keyStr);
        }

        #endregion

        #region 服务器基本信息

        /// <summary>
        /// 服务器信息
        /// </summary>
        [WebMethod(Description = "获取服务器信息")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public SystemInformation SysInfo()
        {
            log4.Info("获取服务器信息");
            // The SystemInformation object is serialized into the SOAP response by XmlSerializer,
            // so its public members define what the client receives.
            return SystemManager.GetSystemInformation();
        }

        /// <summary>
        /// 系统重启
        /// </summary>
        [WebMethod(Description = "重启系统")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void SystemReboot()
        {
            log4.Info("重启系统");
            // The restart is handed straight to SystemManager. There is no confirmation step or
            // delay here, so the call itself triggers the reboot.
            SystemManager.Restart();
        }

        /// <summary>
        /// 远程桌面端口
        /// </summary>
        [WebMethod(Description = "获取远程桌面端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public int RemoteDesktopPort()
        {
            log4.Info("获取远程桌面端口");
            // Read from the RemoteDesktop static property on each call; nothing is cached in this
            // class.
            return RemoteDesktop.Port;
        }

        /// <summary>
        /// 设置远程桌面端口
        /// </summary>
        [WebMethod(Description = "修改远程桌面端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool RemoteDesktopPortEdt(int Port)
        {
            log4.Info("修改远程桌面端口");
            try
            {
                // The setter sits inside try, so any exception it raises becomes false plus a
                // KnightError log line. True only means the setter returned without throwing; the
                // value is not read back.
                RemoteDesktop.Port = Port;
                return true;
            }
            catch (Exception e)
            {
                Logs log = new Logs();
                log.WriteLog(LogFile.KnightError, "On edit remote desktop prot error:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 远程桌面状态
        /// </summary>
        [WebMethod(Description = "远程桌面状态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool RemoteDesktopState()
        {
            log4.Info("远程桌面状态");
            // Reads the RemoteDesktop.Enabled static property directly, with no try block, so an
            // exception from the getter reaches the client as a SOAP fault.
            return RemoteDesktop.Enabled;
        }

        /// <summary>
        /// 设置远程桌面状态
        /// </summary>
        [WebMethod(Description = "远程桌面状态编辑")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool RemoteDesktopConfig(bool isEnable)
        {
            log4.Info("远程桌面状态编辑");
            try
            {
                // Same pattern as RemoteDesktopPortEdt: the setter is wrapped, a failure is logged
                // and turned into false, and true means only that the assignment completed.
                RemoteDesktop.Enabled = isEnable;
                return true;
            }
            catch (Exception e)
            {
                Logs log = new Logs();
                log.WriteLog(LogFile.KnightError, "On get remote desktop configuration error:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 防火墙状态
        /// </summary>
        [WebMethod(Description = "防火墙状态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool FirewallEnable()
        {
            log4.Info("防火墙状态");
            // Reads the Firewall.Enabled static property directly.
            return Firewall.Enabled;
        }

        /// <summary>
        /// 防火墙设置
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置防火墙")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool FirewallConfig(bool isEnable)
        {
            log4.Info("设置防火墙");
            // Unlike the remote-desktop setters, there is no try block. The method returns true
            // whenever the setter completes, and an exception from Firewall.Enabled reaches the
            // caller as a SOAP fault.
            Firewall.Enabled = isEnable;
            return true;
        }

        /// <summary>
        /// 防火墙设置
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置防火墙端口访问规则，isUse?添加：删除")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool FirewallPortRuleConfig(int Port, bool isUse)
        {
            log4.Info("设置防火墙端口访问规则，isUse?添加：删除");
            // isUse picks the action. False removes the rule by port number. True adds a rule
            // named with the port's decimal text, so Port 8080 adds a rule named "8080" on port
            // 8080. In both branches the result comes from Firewall.
            if (!isUse)
            {
                return Firewall.RemovePort(Port);
            }
            return Firewall.AddPort(Port.ToString(), Port);
        }

        /// <summary>
        /// 添加防火墙应用程序
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isUse"></param>
        /// <returns></returns>
        public bool FirewallApplicationRuleConfig(string path, bool isUse)
        {
            // This method has no WebMethod attribute, so SOAP clients cannot call it; it is
            // reachable only as an ordinary method. With isUse false the rule is removed by full
            // path. With isUse true it is added under the file name from Path.GetFileName, so
            // "C:\Apps\svc.exe" is added as "svc.exe" pointing at the full path.
            log4.Info("设置防火墙端口访问规则，isUse?添加：删除");
            if (!isUse)
            {
                return Firewall.RemoveApplication(path);
            }
            return Firewall.AddAplication(Path.GetFileName(path), path);
        }

        #endregion

        #region 资源监控

        /// <summary>
        /// 应用程序池状态
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "应用程序池CPU使用率(%)")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<AppPoolInfo> CPUUsage()
        {
            // Nothing is measured here; the list is read from HashCache under the key
            // "AppPoolList". The as-cast returns null when the key is missing or holds another
            // type, so the client gets an empty result rather than an exception. The data is only
            // as fresh as the last write to that key.
            return HashCache.Get("AppPoolList") as List<AppPoolInfo>;
        }


        /// <summary>
        /// Returns the string from CpuMonitor.Instance.DiskData(), produced by the monitor
        /// singleton. It is a separate operation from CPUUsage above, which returns the cached
        /// per-pool list.
        /// </summary>
        [WebMethod(Description = "CPU使用率")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string CpuUsage()
        {
            return CpuMonitor.Instance.DiskData();
        }


        /// <summary>
        /// 硬盘读记录
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "硬盘读记录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DiskReadRecord()
        {
            // The DiskMonitor singleton owns the samples. This method forwards its preformatted
            // string without parsing it, and so do the write, memory and network methods below
            // with their own monitors.
            return DiskMonitor.Instance.GetDiskReadData();
        }

        /// <summary>
        /// 硬盘写记录
        /// </summary>
        [WebMethod(Description = "硬盘写记录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DiskWriteRecord()
        {
            log4.Info("硬盘写记录");
            // Same delegation as DiskReadRecord, but this one also writes an info log line on each
            // call.
            return DiskMonitor.Instance.GetDiskWriteData();
        }

        /// <summary>
        ///物理内存使用记录
        /// </summary>
        [WebMethod(Description = "物理内存使用记录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhyMemoryRecord()
        {
            // Physical-memory data comes from the MemoryMonitor singleton; VirtualMemoryRecord
            // below reads the other series from the same instance.
            return MemoryMonitor.Instance.GetPhysicMemoryData();
        }

        /// <summary>
        /// 虚拟内存使用记录
        /// </summary>
        [WebMethod(Description = "虚拟内存使用记录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string VirtualMemoryRecord()
        {
            return MemoryMonitor.Instance.GetVirtualMemoryData();
        }

        /// <summary>
        /// 网络发送
        /// </summary>
        [WebMethod(Description = "网络发送记录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string NetSentRecord()
        {
            // Sent and received traffic are two separate strings from the same NetworkMonitor
            // instance, fetched by two separate calls.
            return NetworkMonitor.Instance.NetSentData();
        }

        /// <summary>
        /// 网络接收
        /// </summary>
        [WebMethod(Description = "网络接收记录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string NetRecvRecord()
        {
            return NetworkMonitor.Instance.NetRecvData();
        }

        #endregion

        #region 系统配置(进程/服务/软件)

        /// <summary>
        /// 进程列表
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "服务器进程列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [System.Xml.Serialization.XmlInclude(typeof(Cysafen.Knight.Core.System.ProcessInfo))]
        public ArrayList ProcList()
        {
            // ArrayList elements are serialized as object. The XmlInclude on this method registers
            // ProcessInfo so XmlSerializer can write those elements. Putting another element type
            // into the list would need its own XmlInclude.
            log4.Info("服务器进程列表");
            return SystemProcess.ProcessList();
        }

        /// <summary>
        /// 结束进程
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        [WebMethod(Description = "结束进程")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ProcKill(int pid)
        {
            log4.Info("结束进程");
            // Ends the process with the given id. The bool is SystemProcess's own result, with no
            // extra handling here.
            return SystemProcess.Kill(pid);
        }

        /// <summary>
        /// 服务器服务
        /// </summary>
        [WebMethod(Description = "服务器服务列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [System.Xml.Serialization.XmlInclude(typeof(ServiceInfo))]
        public ArrayList OsSvrList()
        {
            log4.Info("服务器服务列表");
            // As with ProcList, XmlInclude(ServiceInfo) lets the untyped ArrayList elements
            // serialize.
            return SystemService.GetServiceList();
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        [WebMethod(Description = "停止服务")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool OsSvrStop(string SvrName)
        {
            log4.Info("停止服务");
            // The service name is forwarded exactly as sent, and the bool result comes back
            // unchanged; OsSvrStart below mirrors this.
            return SystemService.StopService(SvrName);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        [WebMethod(Description = "启动服务")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool OsSvrStart(string SvrName)
        {
            log4.Info("启动服务");
            return SystemService.StartService(SvrName);
        }

        /// <summary>
        /// 软件列表
        /// </summary>
        [WebMethod(Description = "服务器软件列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [System.Xml.Serialization.XmlInclude(typeof(SoftwareInfo))]
        public ArrayList OsSoftList()
        {
            log4.Info("服务器软件列表");
            // XmlInclude(SoftwareInfo) lets the untyped ArrayList of installed software serialize.
            return Software.GetSoftwareList();
        }

        /// <summary>
        /// 磁盘使用率图表
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "操作系统磁盘使用率")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string GetDiskUsedChart()
        {
            log4.Info("操作系统磁盘使用率");
            // GetDrives returns every logical drive, including ones that are not ready, such as an
            // empty optical drive. On such a drive, reading DriveFormat, TotalFreeSpace, TotalSize
            // or VolumeLabel throws IOException, which is why each of those reads below is guarded
            // by IsReady.
            DriveInfo[] driveInfo = DriveInfo.GetDrives();
            StringBuilder sb = new StringBuilder();

            // The output is hand-built, JSON-like text: keys and string values in single quotes,
            // numbers bare. Example:
            // [{'DriveFormat':'NTFS','Name':'C:','TotalFreeSpace':20.00,'TotalSize':100.00,'VolumeLabel':'Data'}].
            // Strict JSON parsers reject single quotes, so the client must read this looser form.
            sb.Append("[");
            for (int i = 0; i < driveInfo.Length; i++)
            {
                sb.Append("{");
                sb.AppendFormat("'DriveFormat':'{0}',", driveInfo[i].IsReady ? driveInfo[i].DriveFormat : "");
                // TrimEnd('\\') drops the trailing backslash of the root, turning "C:\" into "C:".
                sb.AppendFormat("'Name':'{0}',", driveInfo[i].Name.TrimEnd('\\'));
                // Bytes are divided by 1073741824 (2^30) to give GiB. For example, 21474836480
                // free bytes gives 20.00 and 107374182400 total bytes gives 100.00; a drive that
                // is not ready gets 0.00. InvariantCulture keeps '.' as the decimal separator; on
                // a locale that uses commas, a decimal comma would read as an extra field
                // separator.
                sb.AppendFormat("'TotalFreeSpace':{0},", (driveInfo[i].IsReady ? driveInfo[i].TotalFreeSpace / 1073741824.00000000 : 0).ToString("0.00", CultureInfo.InvariantCulture));
                sb.AppendFormat("'TotalSize':{0},", (driveInfo[i].IsReady ? driveInfo[i].TotalSize / 1073741824.00000000 : 0).ToString("0.00", CultureInfo.InvariantCulture));
                // The label falls back to the fixed text when the drive is not ready or its label
                // is empty. IsReady is tested first, and the || short-circuits, so VolumeLabel is
                // never read on a drive that is not ready.
                sb.AppendFormat("'VolumeLabel':'{0}'", !driveInfo[i].IsReady || driveInfo[i].VolumeLabel == "" ? "系统磁盘" : driveInfo[i].VolumeLabel);
                sb.Append("}");
                // A comma goes only between objects, never after the last. Three drives give two
                // commas, and no drives give "[]".
                if (i < driveInfo.Length - 1)
                {
                    sb.Append(",");
                }
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// 端口状态
        /// </summary>
        /// <param name="Port"></param>
        /// <returns></returns>
        [WebMethod(Description = "检测端口是否被占用")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool IsUsedPort(int Port)
        {
            log4.Info("检测端口是否被占用");
            // Whether a port is in use is decided entirely by CommonCommand.IsPortUsed.
            return CommonCommand.IsPortUsed(Port);
        }

        #endregion

        #region 服务信息

        /// <summary>
        /// 服务是否存在
        /// </summary>
        [WebMethod(Description = "获取服务器是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrExist(WebSvrType type)
        {
            log4.Info("获取服务器是否存在");
            // Each method in this group builds a fresh WebSvrController for the requested type and
            // calls one member of its WebServer. Nothing is cached between calls, so the type
            // argument alone decides which server implementation answers.
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.Exist();
        }

        /// <summary>
        /// 服务是否可用
        /// </summary>
        [WebMethod(Description = "获取服务器是否可用")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrCanUse(WebSvrType type)
        {
            log4.Info("获取服务器是否可用");
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.CanUse();
        }

        /// <summary>
        /// 服务状态
        /// </summary>
        [WebMethod(Description = "获取服务状态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrStatus(WebSvrType type)
        {
            log4.Info("获取服务状态");
            WebSvrController webController = new WebSvrController(type);
            // Returns WebServer.Status() as a bool; what true means is up to the server
            // implementation chosen by the type.
            return webController.WebServer.Status();
        }

        /// <summary>
        /// 停止
        /// </summary>
        [WebMethod(Description = "服务停止")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrStop(WebSvrType type)
        {
            log4.Info("服务停止");
            WebSvrController webController = new WebSvrController(type);
            // Stop, Start and Restart below each return the WebServer's own bool unchanged, with
            // no retry or status re-check here.
            return webController.WebServer.Stop();
        }

        /// <summary>
        /// 启动
        /// </summary>
        [WebMethod(Description = "服务启动")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrStart(WebSvrType type)
        {
            log4.Info("服务启动");
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.Start();
        }

        /// <summary>
        /// 重启
        /// </summary>
        [WebMethod(Description = "服务重启")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrRestart(WebSvrType type)
        {
            log4.Info("服务重启");
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.Restart();
        }


        /// <summary>
        /// 安装
        /// </summary>
        [WebMethod(Description = "服务安装")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [Obsolete("该方法已过时")]
        public bool WebSvrInstall(WebSvrType type, string Path, int Port)
        {
            log4.Info("服务安装");
            // Obsolete. The install path and port are forwarded unvalidated to the chosen
            // WebServer.
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.InstallServer(Path, Port);
        }

        /// <summary>
        /// 卸载
        /// </summary>
        [WebMethod(Description = "服务卸载")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [Obsolete("该方法已过时")]
        public bool WebSvrUnInstall(WebSvrType type)
        {
            log4.Info("服务卸载");
            WebSvrController webController = new WebSvrController(type);
            // The result of UnInstallServer is not examined. The method reports true whenever that
            // call returns without throwing.
            webController.WebServer.UnInstallServer();
            return true;
        }

        /// <summary>
        /// 服务版本
        /// </summary>
        [WebMethod(Description = "服务版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string WebSvrVer(WebSvrType type)
        {
            log4.Info("服务版本");
            WebSvrController webController = new WebSvrController(type);
            // Version text comes from the installed server of the chosen type.
            return webController.WebServer.Version();
        }

        /// <summary>
        /// 服务端口
        /// </summary>
        [WebMethod(Description = "服务端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public int WebSvrPort(WebSvrType type)
        {
            log4.Info("服务端口");
            // Port lookup goes through WebSiteController, not WebSvrController: port and
            // default-document settings are handled by the site side for the given type.
            WebSiteController webController = new WebSiteController(type);
            return webController.WebSite.SvrPort();
        }

        /// <summary>
        /// 修改服务端口
        /// </summary>
        [WebMethod(Description = "编辑服务端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool WebSvrPortEdt(WebSvrType type, int Port)
        {
            log4.Info("编辑服务端口");
            WebSiteController webController = new WebSiteController(type);
            // The port is passed on unchecked; range and conflict handling, if any, belong to
            // SvrPortEdt.
            return webController.WebSite.SvrPortEdt(Port);
        }

        #region 默认文档

        /// <summary>
        /// 服务默认文档
        /// </summary>
        [WebMethod(Description = "服务默认文档，多个值以空格隔开")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DefDocument(WebSvrType type)
        {
            log4.Info("服务默认文档，多个值以空格隔开");
            WebSiteController webController = new WebSiteController(type);
            // The result is one string of space-separated names, and DefDocumentEdt expects the
            // same format back. A client can read, edit and resubmit the string without converting
            // it.
            return webController.WebSite.GetDefDoc();
        }

        /// <summary>
        /// 修改服务默认文档
        /// </summary>
        [WebMethod(Description = "编辑服务默认文档，多个值以空格隔开")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DefDocumentEdt(WebSvrType type, string DefPage)
        {
            log4.Info("编辑服务默认文档，多个值以空格隔开");
            WebSiteController webController = new WebSiteController(type);
            // DefPage is forwarded as one string; its space-separated contents are not split or
            // checked here.
            return webController.WebSite.SvrDefDocEdt(DefPage);
        }

        #endregion

        /// <summary>
        /// 获取安装的DotNet版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取IIS上DotNet版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string[] DotNetVer()
        {
            log4.Info("获取IIS上DotNet版本");
            // Returns the array of ASP.NET versions found by DotNetAssist.
            return DotNetAssist.GetAspNetVersions();
        }

        /// <summary>
        /// 获取默认的DotNet版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取IIS上默认DotNet")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DotNetDefVer()
        {
            log4.Info("获取IIS上默认DotNet");
            // Site ASP.NET versions arrive keyed by site path. A "1" entry with a non-null value
            // wins. Otherwise the "1/root" value is returned, and this includes the case where "1"
            // exists but holds null. If "1/root" is also absent, the indexer throws
            // KeyNotFoundException.
            Dictionary<string, string> dic = DotNetAssist.GetSitesAspNetVersion();
            if (dic.ContainsKey("1") && dic["1"] != null)
            {
                return dic["1"];
            }
            return dic["1" + "/root"];
        }

        #endregion

        #region 环境部署

        #region 软件安装卸载

        /// <summary>
        /// 服务器软件方案
        /// </summary>
        [WebMethod(Description = "环境配置安装软件")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void SoftsInstall(WebSvrType type, ArrayList SoftList, string InstallPath, int Port, string[] arr)
        {
            // The type is passed twice, once to build the controller and once to InstallSofts. The
            // software list, path, port and extra string array all go through unchanged, and
            // nothing is logged here.
            WebSvrController webController = new WebSvrController(type);
            webController.InstallSofts(type, SoftList, InstallPath, Port, arr);
        }

        /// <summary>
        /// 服务器软件卸载
        /// </summary>
        [WebMethod(Description = "环境配置卸载软件")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void SoftsUnInstall(WebSvrType type, ArrayList SoftList, bool isUnstallSvr)
        {
            log4.Info("环境配置卸载软件");
            WebSvrController webController = new WebSvrController(type);
            // isUnstallSvr is forwarded, so InstallSofts' counterpart decides whether the server
            // itself is removed along with the listed software.
            webController.UnInstallSofts(type, SoftList, isUnstallSvr);
        }

        #endregion

        #region Ftp

        /// <summary>
        /// Ftp是否存在
        /// </summary>
        [WebMethod(Description = "Ftp是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool FtpExist()
        {
            log4.Info("Ftp是否存在");
            // Two FtpManager classes are in use. WebComponent.FtpManager covers existence, path
            // and version of the FTP installation; Core.Ftp.FtpManager covers user accounts and
            // backup. Both namespaces are imported, so the short name would be ambiguous and each
            // call must use the full name.
            return Cysafen.Knight.Core.WebComponent.FtpManager.Instance.Exist();
        }

        /// <summary>
        /// Ftp所在路径
        /// </summary>
        [WebMethod(Description = "Ftp路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string FtpPath()
        {
            log4.Info("Ftp路径");
            return Cysafen.Knight.Core.WebComponent.FtpManager.Instance.GetPath();
        }

        /// <summary>
        /// 获取ftp列表
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取ftp列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<FtpUser> GetFtpList()
        {
            log4.Info("获取ftp列表");
            // The as-cast gives null if GetUser returns a collection other than List<FtpUser>, so
            // the client then receives an empty response instead of a fault. GetUser further down
            // uses the same call.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.GetUser() as List<FtpUser>;
        }

        /// <summary>
        /// 添加ftp用户
        /// </summary> 
        [WebMethod(Description = "添加ftp用户")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool AddFTPUser(string ftpUser, string ftpPwd, int DiskQuota, string documentroot)
        {
            log4.Info("添加Ftp用户");
            // The quota and document root are forwarded unchanged, so their units and validation
            // belong to Core.Ftp.FtpManager.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.AddFTPUser(ftpUser, ftpPwd, DiskQuota, documentroot);
        }

        /// <summary>
        /// 删除ftp用户
        /// </summary>
        [WebMethod(Description = "删除ftp用户")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DelFtpUser(string ftpUser)
        {
            log4.Info("删除ftp用户");
            // Deletes by user name and returns the manager's bool.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.DelFTPUser(ftpUser);
        }

        /// <summary>
        /// 修改ftp用户
        /// </summary>
        [WebMethod(Description = "修改ftp用户")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool UpdateFtpUser(string oldFtpName, string newftpUser, string ftpPwd, int DiskQuota, string documentroot)
        {
            log4.Info("修改ftp用户");
            // oldFtpName identifies the existing account, and newftpUser may differ from it, so
            // one call can rename the account as well as change its password, quota and root.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.AlterFTPUser(oldFtpName, newftpUser, ftpPwd, DiskQuota, documentroot);
        }

        /// <summary>
        /// 判断ftp用户是否已经存在
        /// </summary>
        [WebMethod(Description = "判断ftp用户是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ExistFtpUser(string userName)
        {
            log4.Info("ftp用户是否存在");
            // The user name is passed as given; any case handling belongs to the manager.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.ExistUser(userName);
        }

        /// <summary>
        /// Ftp安装版本
        /// </summary>
        [WebMethod(Description = "Ftp安装版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string FtpVer()
        {
            log4.Info("Ftp安装版本");
            // Reads the installed version through the WebComponent manager. FtpVersion below
            // returns a fixed string instead.
            return Cysafen.Knight.Core.WebComponent.FtpManager.Instance.GetVersion();
        }

        /// <summary>
        /// Ftp提供版本
        /// </summary>
        [WebMethod(Description = "Ftp提供版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string FtpVersion()
        {
            // A constant, not read from the machine; changing what is offered means editing this
            // literal.
            return "6.4";
        }


        /// <summary>
        /// 获取ftpuser
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取Ftp用户列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<FtpUser> GetUser()
        {
            log4.Info("获取Ftp用户列表");
            // Same call and cast as GetFtpList, exposed under a second operation name.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.GetUser() as List<FtpUser>;
        }

        /// <summary>
        /// 创建站点时创建默认的ftp
        /// </summary>
        [WebMethod(Description = "创建站点时创建默认的ftp")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool AutoCreFtp(WebSvrType type, string SiteName, string ftpUser, string ftpPwd, int value)
        {
            log4.Info("创建站点时创建默认的ftp");
            // Static helper; the site name and type tie the new FTP account to that site.
            return FtpController.AutoCreFtp(type, SiteName, ftpUser, ftpPwd, value);
        }

        /// <summary>
        /// 点击站点时获取创建的ftp信息
        /// </summary>
        /// <param name="SiteName"></param>
        /// <returns></returns>
        [WebMethod(Description = "点击站点时获取创建的ftp信息")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string GetFtpInfo(WebSvrType type, string SiteName)
        {
            log4.Info("点击站点时获取创建的ftp信息");
            // Returns FtpController's string for the site, read by type and site name.
            return FtpController.GetFtpInfo(type, SiteName);
        }

        /// <summary>
        /// Ftp备份
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "ftp备份")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool FtpBack(string path)
        {
            // The path is forwarded as given. FtpRestore below reverses the operation from a path.
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.FtpBack(path);
        }

        /// <summary>
        /// Ftp还原
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "ftp还原")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool FtpRestore(string path)
        {
            return Cysafen.Knight.Core.Ftp.FtpManager.Instance.FtpRestore(path);
        }

        #endregion

        #region Zend

        /// <summary>
        /// Zend是否存在
        /// </summary>
        [WebMethod(Description = "Zend是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ZendExist(WebSvrType type)
        {
            // ZendExist tests the PHP root first: a null or empty path returns false without
            // building PhpManager. ZendPath and ZendVer below have no such check and pass whatever
            // path they get to PhpManager.
            log4.Info("Zend是否存在");
            WebSvrController webController = new WebSvrController(type);
            if (string.IsNullOrEmpty(webController.WebServer.PhpRootPath()))
            {
                return false;
            }
            // PhpRootPath() is called a second time here rather than reused from the check, so
            // both calls must return the same path for the check to hold.
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            return phpObj.ZendExist();
        }

        /// <summary>
        /// Zend头文件路径
        /// </summary>
        [WebMethod(Description = "Zend所在路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string ZendPath(WebSvrType type)
        {
            log4.Info("Zend所在路径");
            WebSvrController webController = new WebSvrController(type);
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            // ZendPath and ZendVer below read their results from a PhpManager built on the PHP
            // root of the chosen server.
            return phpObj.ZendPath();
        }

        /// <summary>
        /// Zend安装版本
        /// </summary>
        [WebMethod(Description = "Zend安装版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string ZendVer(WebSvrType type)
        {
            log4.Info("Zend安装版本");
            WebSvrController webController = new WebSvrController(type);
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            return phpObj.ZendVersion();
        }

        /// <summary>
        /// Zend提供版本
        /// </summary>
        [WebMethod(Description = "Zend提供版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string ZendVersion(WebSvrType type)
        {
            // Returns the fixed offered version and ignores type.
            return "3.3.3";
        }

        #endregion

        #region 站点管理

        /// <summary>
        /// 站点列表
        /// </summary>
        [WebMethod(Description = "站点列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public ArrayList Sites(WebSvrType type)
        {
            log4.Info("加载站点列表-->LoadSite");
            WebSiteController webController = new WebSiteController(type);
            // The site list comes back as an untyped ArrayList from the site controller for the
            // given server type.
            return webController.WebSite.Sites();
        }

        /// <summary>
        /// 获取IIsVersion
        /// </summary>
        [WebMethod(Description = "获取IIS版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string GetIISVersion()
        {
            log4.Info("获取IIS版本");
            // Built with the parameterless constructor, so the IIS version is not tied to any
            // WebSvrType.
            WebSiteController webController = new WebSiteController();
            return webController.Version();
        }

        /// <summary>
        /// iis监控
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "iis监控")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public List<WebSiteInfo> Iismonitor(WebSvrType type)
        {
            log4.Info("iis监控");
            // The type parameter is not used; the list comes from the static
            // RefreshIis.Iismonitoring.
            return Cysafen.Knight.Core.System.RefreshIis.Iismonitoring();
        }

        /// <summary>
        /// 获取站点信息
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "站点信息")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public WebSiteInfo SiteInfo(WebSvrType type, string Name)
        {
            log4.Info("站点信息");
            WebSiteController webController = new WebSiteController(type);
            // Looks up a single site by name through the site controller for the type.
            return webController.WebSite.SiteInfo(Name);
        }

        /// <summary>
        /// 站点添加
        /// </summary>
        [WebMethod(Description = "创建站点，线程操作")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public string SiteCrt(WebSvrType type, WebSiteInfo site)
        {
            log4.Info("创建站点");
            // Thread.Start accepts a single object, so type and site are packed into an object
            // array in a fixed order. The private SiteCrt(object) below reads them back by index:
            // [0] type, [1] site.
            Object[] obj = { type, site };

            Thread th = new Thread(new ParameterizedThreadStart(SiteCrt));
            // A GUID name is unique per call and is the key form GetMsg and ClearMsg accept. A new
            // Thread is a foreground thread by default, so it keeps the process running until
            // creation ends.
            th.Name = Guid.NewGuid().ToString();
            th.Start(obj);
            // Returns as soon as the thread starts, before creation finishes, so the name says
            // nothing about success.
            return th.Name;
        }

        /// <summary>
        /// Synchronous site creation that returns WebSiteCrt's bool. Unlike the threaded path, a
        /// port of 0 is not replaced with 80 here, so site.Port reaches the controller as sent.
        /// </summary>
        [WebMethod(Description = "创建站点,无线程操作")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool SiteCrt2(WebSvrType type, WebSiteInfo site)
        {
            WebSiteController webController = new WebSiteController(type);

            bool flag = webController.WebSite.WebSiteCrt(site);   
            return flag;
        }


        /// <summary>
        /// Builds the site by hand, without WebSiteController: it creates folders, creates an
        /// account, sets a folder ACL, then creates the IIS site through iis6Assist. The type
        /// parameter is not used and nothing is returned.
        /// </summary>
        [WebMethod(Description = "创建站点,无线程操作创建user用户")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public void SiteCrt3(WebSvrType type, WebSiteInfo site)
        {
            // Directory.CreateDirectory also creates any missing parent folders, so a deep site
            // path needs no separate steps.
            if (!Directory.Exists(site.SiteDir)) //是否存在创建站点目录
            {
                Directory.CreateDirectory(site.SiteDir);
            }

            //如果Log目录没有指定
            if (string.IsNullOrEmpty(site.SiteLogDir))
            {
                // An empty log directory defaults to the site directory, so logs sit with the
                // content. This must run before the existence check below, which then covers the
                // defaulted path.
                site.SiteLogDir = site.SiteDir;//设置为站点目录
            }

            if (!Directory.Exists(site.SiteLogDir)) //是否存在创建站点日志路径
            {
                Directory.CreateDirectory(site.SiteLogDir);
            }

            //创建新用户，密码随机
            string userName = StringUtility.RandomStr(8);
            // The formatted value is "Knight_", then the first 10 characters of the site name (or
            // the whole name if shorter), then a random number from 0 to 99. "exampleshopsite"
            // with 42 gives "Knight_examplesho_42"; "blog" with 7 gives "Knight_blog_7". The
            // random 8-character string on the line above is the other value.
            string pwd = string.Format("Knight_{0}_{1}", site.Name.Length > 10 ? site.Name.Substring(0, 10) : site.Name, new Random().Next(0, 100));
            // The formatted value is the first argument here and the random 8-character value the
            // second. The same two values go to SetFolderACL (the formatted one only) and to
            // IisCreateSiteAndUser(site, pwd, userName, 0). Keep the argument order the same
            // across all three calls when changing any one of them.
            Account.CreateAccount(pwd, userName, "小骑士创建访问IIS的匿名用户" + pwd);
            //设置文件目录访问权限
            Account.SetFolderACL(site.SiteDir, pwd
                , FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
                FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes
                | FileSystemRights.ExecuteFile | FileSystemRights.ReadAttributes |
                FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions |
                FileSystemRights.Synchronize, AccessControlType.Allow);
            //创建匿名用户
            iis6Assist.IisCreateSiteAndUser(site, pwd, userName, 0);
        }

        /// <summary>
        /// Thread entry point: its signature must fit ParameterizedThreadStart, taking one object
        /// and returning nothing. It depends on the array layout built by the public SiteCrt.
        /// </summary>
        private void SiteCrt(object obj)
        {
            object[] os = obj as object[];
            // os[0] is unboxed to WebSvrType. os[1] uses an as-cast, so a wrong element type
            // yields null and the next line then throws NullReferenceException.
            WebSvrType type = (WebSvrType)os[0];            //web服务类型
            WebSiteInfo siteInfo = os[1] as WebSiteInfo;       //站点信息
            // A port of 0 means the default: Port 0 becomes 80, while Port 8080 stays 8080.
            siteInfo.Port = siteInfo.Port == 0 ? 80 : siteInfo.Port;

            WebSiteController webController = new WebSiteController(type);
            // WebSiteCrt's bool is not stored or reported, so the caller can learn the outcome
            // only through other calls such as SiteExist.
            webController.WebSite.WebSiteCrt(siteInfo);
        }

        /// <summary>
        /// 当前的操作事件
        /// </summary>
        private void GetSetCreateSite()
        {
            GlobalEvent.SetMsg("正在添加站点信息");
        }

        /// <summary>
        /// 站点编辑
        /// </summary>
        [WebMethod(Description = "站点编辑")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool SiteEdt(WebSvrType type, string oldName, WebSiteInfo site)
        {
            log4.Info("站点编辑");
            // Same port default as the threaded path: 0 becomes 80 before the edit.
            site.Port = site.Port == 0 ? 80 : site.Port;
            WebSiteController webController = new WebSiteController(type);
            // oldName identifies the existing site and site carries the new values, so the name
            // inside site may differ and the edit can rename it.
            return webController.WebSite.WebSiteEdt(site, oldName);
        }

        /// <summary>
        /// 站点删除
        /// </summary>
        [WebMethod(Description = "删除站点")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool SiteDel(WebSvrType type, string Name)
        {
            log4.Info("删除站点");
            WebSiteController webController = new WebSiteController(type);
           
            // The account is deleted only after WebSiteDel succeeds, and it is looked up by the
            // site name. A failed site deletion leaves the account in place and returns false.
            if (webController.WebSite.WebSiteDel(Name))
            {
                //删除访问iis的用户
                Account.DeleteAccount(Name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 站点是否存在
        /// </summary>
        [WebMethod(Description = "站点是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool SiteExist(WebSvrType type, string Name)
        {
            log4.Info("站点是否存在");
            WebSiteController webController = new WebSiteController(type);
            // Asks the site controller whether a site with this name exists for the given server
            // type.
            return webController.WebSite.SiteExist(Name);
        }

        /// <summary>
        /// 站点启用禁用
        /// </summary>
        [WebMethod(Description = "启动或停止站点;True-启动，False-停止")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool SiteStatus(WebSvrType type, string Name, bool isRun)
        {
            log4.Info("启动或停止站点;True-启动，False-停止");
            WebSiteController webController = new WebSiteController(type);
            // isRun true starts the site and false stops it; the controller's bool comes back
            // unchanged.
            return webController.WebSite.WebSiteStatus(Name, isRun);
        }
        /// <summary>
        /// 暂停站点
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        [WebMethod(Description = "暂停站点，只支持IIS操作，Apache和Nginx目前不支持")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool SitePause(WebSvrType type, string name)
        {
            log4.Info("暂停站点，只支持IIS操作，Apache和Nginx目前不支持");
            WebSiteController webController = new WebSiteController(type);
            // Forwarded to the site controller for the given type, whatever that type is.
            return webController.WebSite.SitePause(name);
        }

        #region 站点备份
        /// <summary>
        /// IIS备份站点
        /// </summary>
        /// <param name="path"></param>
        /// <param name="Name"></param>
        /// <param name="SiteDir"></param>
        /// <param name="SiteLogDir"></param>
        /// <param name="Domain"></param>
        /// <param name="Port"></param>
        /// <param name="SiteStatus"></param>
        /// <param name="DefDoc"></param>
        /// <param name="BandLimit"></param>
        /// <param name="ConnLimit"></param>
        /// <param name="isSingleAppPool"></param>
        /// <param name="NetVer"></param>
        /// <returns></returns>
        [WebMethod(Description = "备份iis站点信息")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool backSiteInfo(string path, string Name, string SiteDir, string SiteLogDir,
                                string Domain, string Port, string SiteStatus,
                                 string DefDoc, string BandLimit, string ConnLimit,
                                 string isSingleAppPool, string NetVer)
        {
            // Every setting is passed as a string, in a fixed positional order, to BackSiteInfo.
            // Adding a field means changing this SOAP signature and the helper call together, and
            // keeping the order the same.
            log4.Info("备份站点信息，只支持IIS操作，Apache和Nginx目前不支持");
            return BackSiteInfo.backSiteInfo(path, Name, SiteDir, SiteLogDir, Domain, Port, SiteStatus, DefDoc, BandLimit, ConnLimit, isSingleAppPool, NetVer);
        }
        /// <summary>
        /// 备份Apache站点信息
        /// </summary>
        /// <param name="path"></param>
        /// <param name="Name"></param>
        /// <param name="SiteDir"></param>
        /// <param name="SiteLogDir"></param>
        /// <param name="Domain"></param>
        /// <param name="Port"></param>
        /// <param name="SiteStatus"></param>
        /// <param name="DefDoc"></param>
        /// <returns></returns>
        [WebMethod(Description = "备份Apache站点信息")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool backApacheSiteInfo(string path, string Name, string SiteDir, string SiteLogDir, string Domain, string Port, string SiteStatus, string DefDoc)
        {
            log4.Info("备份Apache站点信息");
            // The Apache variant carries fewer settings: no bandwidth limit, connection limit,
            // app-pool flag or .NET version.
            return BackSiteInfo.backApacheSiteInfo(path, Name, SiteDir, SiteLogDir, Domain, Port, SiteStatus, DefDoc);
        }

        /// <summary>
        /// 还原主机站点信息
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "还原站点信息")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public DataTable restoreSiteInfo(string path)
        {
            log4.Info("还原站点信息，只支持IIS操作，Apache和Nginx目前不支持");
            // Settings saved by the backup methods are read back from path and returned as a
            // DataTable.
            return BackSiteInfo.RestoreSiteInfo(path);
        }

        /// <summary>
        /// 备份站点初始化
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "IIS备份站点初始化")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool InitWebSiteBack(string path)
        {
            log4.Info("备份站点初始化，只支持IIS操作，Apache和Nginx目前不支持");

            // Prepares the IIS backup at path. InitApacheSiteBack below does the same for Apache,
            // through a separate helper method.
            return BackSiteInfo.InitWebSiteBack(path);
        }

        /// <summary>
        /// Apache备份站点初始化
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "Apache备份站点初始化")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool InitApacheSiteBack(string path)
        {
            log4.Info("Apache备份站点初始化");
            return BackSiteInfo.InitApacheBack(path);
        }
        #endregion

        #endregion

        #region Php

        /// <summary>
        /// PHP是否存在
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PHP是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PhpExist(WebSvrType type)
        {
            try
            {
                // Every exception is swallowed, including one from the controller constructor.
                // False can mean PHP is absent or that the lookup failed.
                WebSvrController webController = new WebSvrController(type);
                return webController.WebServer.PhpExist();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// PHP服务版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PHP版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhpVersion(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            // Version and root path below come straight from the chosen WebServer; neither is
            // wrapped in try, unlike PhpExist.
            return webController.WebServer.PhpVersion();
        }

        /// <summary>
        /// PHP服务路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PHP根目录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhpRootPath(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.PhpRootPath();
        }

        /// <summary>
        /// PHP上传文件大小设置
        /// </summary>
        /// <param name="Size">单位M</param>
        [WebMethod(Description = "PHP上传文件大小设置")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PhpUploadMaxSizeSetting(WebSvrType type, int Size)
        {
            WebSvrController webController = new WebSvrController(type);
            // A PhpManager is built on each call over the PHP root of the chosen server, and
            // settings are changed under that root. The method returns true whenever
            // SetMaxUploadFileSize returns without throwing.
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            phpObj.SetMaxUploadFileSize(Size);
            return true;
        }

        /// <summary>
        /// 获取PHP文件上传大小
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取PHP上传文件大小")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhpUploadMaxSize(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            // Returns the upload limit as text from PhpManager, not as a number.
            return phpObj.GetMaxUploadFileSize();
        }

        /// <summary>
        /// 设置PHP应用扩展
        /// </summary>
        /// <param name="Open"></param>
        /// <param name="Extend"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置PHP应用扩展")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PhpExtend(WebSvrType type, bool Open, PhpExtend Extend)
        {
            WebSvrController webController = new WebSvrController(type);
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            // The arguments are passed in the opposite order from this method's signature: Extend
            // first, then Open.
            return phpObj.PhpExtendSetting(Extend, Open);
        }

        /// <summary>
        /// 是否允许上传文件-0
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PHP是否允许上传")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PhpFileCanUpload(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            // FileUpload() with no argument reads the current setting. PhpFileUploadSetting below
            // calls the overload with Open to change it.
            return phpObj.FileUpload();
        }

        /// <summary>
        /// Php文件上传
        /// </summary>
        /// <param name="Open"></param>
        /// <returns></returns>
        [WebMethod(Description = "PHP是否允许上传")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PhpFileUploadSetting(WebSvrType type, bool Open)
        {
            WebSvrController webController = new WebSvrController(type);
            PhpManager phpObj = new PhpManager(webController.WebServer.PhpRootPath());
            // Passes Open to the FileUpload overload that applies the setting, and returns that
            // overload's bool.
            return phpObj.FileUpload(Open);
        }

        /// <summary>
        /// Php支持
        /// </summary>
        /// <param name="Open"></param>
        /// <returns></returns>
        [WebMethod(Description = "安装PHP支持")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [Obsolete("该方法已过时")]
        public bool PhpSupport(WebSvrType type, string PhpDir)
        {
            WebSvrController webController = new WebSvrController(type);
            // Obsolete. The PHP folder is forwarded to the chosen WebServer.
            return webController.WebServer.PhpSupport(PhpDir);
        }


        /// <summary>
        /// IIS支持Gzip
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "添加iisGzip")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool IISGzipSupport()
        {

            // The two steps are joined by &&. If IisGzip(true) returns false, the extension is not
            // registered and false is returned. On success, an extension named "Gzip" is
            // registered with a fixed absolute path to gzip.dll.
            return iis6Assist.IisGzip(true) && iis6Assist.EditExtends(true, "Gzip", @"C:\WINDOWS\system32\inetsrv\gzip.dll");
        }

        /// <summary>
        ///删除IIS的Gzip组件
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "删除iisGzip")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DelIISGzipSupport()
        {

            // The reverse of IISGzipSupport, with the same short-circuit: if disabling fails, the
            // extension entry is left alone.
            return iis6Assist.IisGzip(false) && iis6Assist.EditExtends(false, "Gzip", "");
        }

        /// <summary>
        /// Apache支持压缩
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "添加apacheGzip")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ApacheGzipSupport()
        {

            // Apache and Nginx compression are static controller calls that take no parameters.
            return ApacheController.ApacheGzip();
        }


        [WebMethod(Description = "添加nginxGzip")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool NginxGzipSupport()
        {
            return NginxController.NginxGzip();
        }

        /// <summary>
        /// Nginx支持伪静态
        /// </summary>
        /// <param name="isopen"></param>
        /// <returns></returns>
        [WebMethod(Description = "添加nginx伪静态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool NginxISAPI_Rewrite(string siteName, string sitePath)
        {

            // The site name and path are forwarded to the Nginx controller's rewrite setup.
            return NginxController.NginxISAPI_Rewrite(siteName, sitePath);
        }

        /// <summary>
        /// Apache支持伪静态
        /// </summary>
        /// <param name="isopen"></param>
        /// <returns></returns>
        [WebMethod(Description = "添加apache伪静态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ApacheISAPI_Rewrite(bool isopen, string sitePath)
        {
            // isopen and the site path are forwarded unchanged to the Apache controller's rewrite
            // switch.
            return ApacheController.ApacheUrlRewrit(isopen, sitePath);
        }
        /// <summary>
        /// 卸载Php服务
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "卸载PHP")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [Obsolete("该方法已过时")]
        public bool PhpDisabled(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            // Obsolete. Disables PHP on the chosen server and returns its result.
            return webController.WebServer.DisabledPhp();
        }

        #endregion

        #region Rewrite

        /// <summary>
        /// 伪静态是否存在
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "伪静态是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool RewriteExist(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            // Rewrite checks and switches go through the chosen WebServer, so each server type
            // applies them its own way.
            return webController.WebServer.RewriteExist();
        }

        /// <summary>
        /// 伪静态支持
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "启用伪静态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool RewriteSupport(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            return webController.WebServer.RewriteEnable();
        }

        /// <summary>
        /// IIS添加过滤器
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="filterName"></param>
        /// <param name="filterPath"></param>
        /// <returns></returns>
        [WebMethod(Description = "单个站点添加过滤器")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool AddIISFilter(string siteName, string filterName, string filterPath)
        {
            // Adds the named filter, loaded from filterPath, to one IIS site through iis6Assist.
            return iis6Assist.AddFilter(siteName, filterName, filterPath);
        }

        /// <summary>
        /// 删除单个站点的过滤器
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [WebMethod(Description = "单个站点删除过滤器")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool DeleteIISFilter(string siteName, string filterName)
        {
            // The call takes filterName first and siteName second, the reverse of this method's
            // parameters.
            return iis6Assist.OneSiteDeleteFilters(filterName, siteName);
        }

        /// <summary>
        /// 删除IIS上的过滤器
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [WebMethod(Description = "IIS删除过滤器")]
        [KnightSoapExtensionAttribute()]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public bool DeleteIISFilters(string filterName)
        {
            // Takes no site name, unlike DeleteIISFilter; the removal is done by filter name
            // alone.
            return iis6Assist.DeleteFilters(filterName);
        }

        /// <summary>
        /// 伪静态卸载
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "禁用伪静态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool RewriteDisabled(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            // Disables rewrite on the chosen server and returns its result.
            return webController.WebServer.DisabledRewrite();
        }

        #endregion

        #region PhpAdmin

        /// <summary>
        /// Php管理工具是否存在
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PhpMyAdmin是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PhpMyAdminExist(WebSvrType type)
        {
            try
            {
                // Same catch-all as PhpExist: any exception becomes false.
                WebSvrController webController = new WebSvrController(type);
                return webController.WebServer.PhpMyAdminExist();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// PhpMyAdmin服务路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PhpMyAdmin的路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhpMyAdminPath(WebSvrType type)
        {
            WebSvrController webController = new WebSvrController(type);
            // Returns the phpMyAdmin path reported by the chosen WebServer.
            return webController.WebServer.PhpMyAdminPath();
        }

        /// <summary>
        /// PhpMyAdmin安装
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PhpMyAdmin安装")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        [Obsolete("该方法已过时")]
        public bool InstallPhpMyAdmin(WebSvrType type, string PhpAdminDir)
        {
            WebSvrController webController = new WebSvrController(type);
            // Obsolete. The install folder is forwarded to the chosen WebServer.
            return webController.WebServer.InstallPhpAdmin(PhpAdminDir);
        }

        /// <summary>
        /// PhpMyAdmin安装版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PhpMyAdmin安装版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhpMyAdminVer()
        {
            // PhpMyAdminVer and PhpMyAdminVersion both return the same constant; neither reads the
            // installation.
            return "3.3.10";
        }

        /// <summary>
        /// PhpMyAdmin安装版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "PhpMyAdmin提供版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string PhpMyAdminVersion()
        {
            return "3.3.10";
        }

        #endregion

        #region MySql

        /// <summary>
        /// MySQL服务检测
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MySQL是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySQLExist()
        {
            log4.Info("MySQL是否存在");
            // Existence and running state come from static DataBaseUtility checks, with nothing
            // cached here.
            return DataBaseUtility.ChkMYSQLSvrExists();
        }

        /// <summary>
        /// MySQL服务状态
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MySQL状态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySQLState()
        {
            log4.Info("MySQL状态");
            return DataBaseUtility.ChkMYSvrIsRun();
        }

        /// <summary>
        /// MySQL服务路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MySQL安装路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string MySqlPath()
        {
            log4.Info("MySQL安装路径");
            // Path and version come from the MySqlManager singleton's view of the installation.
            return MySqlManager.Instance.GetRootPath();
        }

        /// <summary>
        /// MySQL服务版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MySQL安装版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string MySqlVer()
        {
            log4.Info("MySQL安装版本");
            return MySqlManager.Instance.GetVersion();
        }

        /// <summary>
        /// MySQL提供版本
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MySQL提供版本")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string MySqlVerion()
        {
            // A constant offered version, not read from the machine.
            return "5.1.55";
        }

        /// <summary>
        /// 设置MySQL监听端口
        /// </summary>
        /// <param name="Port"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置MySQL 监听端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySqlListenPortSetting(int Port)
        {
            log4.Info("设置MySQL 监听端口");
            // Setting and reading the port use two overloads of ResetListenPort: this one takes
            // the new port and returns a bool, and the parameterless one below returns the current
            // port.
            return MySqlManager.Instance.ResetListenPort(Port);
        }

        /// <summary>
        /// 获取MySQL服务监听端口
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取MySQL监听端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public int MySqlListenPort()
        {
            log4.Info("获取MySQL监听端口");
            // The parameterless overload reads the listen port; it does not reset anything.
            return MySqlManager.Instance.ResetListenPort();
        }

        /// <summary>
        /// 设置MySQL服务密码
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "设置MySQL密码")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySQLPwdReSet(string Pwd)
        {
            log4.Info("设置MySQL密码");
            // The new password goes to MySqlManager. ReSetMySQLPwd below does the same job through
            // a different helper.
            return MySqlManager.Instance.ResetPassword(Pwd);
        }

        /// <summary>
        /// 重置MySql密码Version 2
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "设置MySQL密码2")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ReSetMySQLPwd(string Pwd)
        {
            // Separate route to the same job through MysqlHelper.ResetPWD, exposed as its own
            // operation.
            return MysqlHelper.ResetPWD(Pwd);
        }
        #endregion

        #region MsSql

        /// <summary>
        /// MsSQL服务检测
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MsSQL是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MsSQLExist()
        {
            log4.Info("MsSQL是否存在");
            // Existence is checked through DataBaseUtility alone.
            return DataBaseUtility.ChkMSSvrExists();
        }

        /// <summary>
        /// MsSQL服务状态
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "MsSQL状态")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MsSQLState()
        {
            log4.Info("MsSQL状态");
            // The express-instance check runs first; if it reports running, the || short-circuits
            // and the second check is skipped. Either one being true gives true.
            return DataBaseUtility.ChkMSSQLREXPIsRun() || DataBaseUtility.ChkMSSvrIsRun();
        }

        #endregion

        #endregion

        #region 数据管理

        /// <summary>
        /// 某个数据库存放路径
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        [WebMethod(Description = "数据库存放路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DataBasePath(DatabaseType type)
        {
            log4.Info("数据库存放路径");
            // Each data-management method follows the same shape: get a Database for the type,
            // then call one operation on it. Only this one uses a static helper instead.
            return DataBaseController.GetDbPath(type);
        }

        /// <summary>
        /// 数据库创建
        /// </summary>
        /// <param name="DatabaseType"></param>
        /// <param name="DbName"></param>
        /// <param name="DbSize"></param>
        /// <param name="DbPath"></param>
        /// <param name="DbLogSize"></param>
        /// <returns></returns>
        [WebMethod(Description = "数据库创建")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseCrt(DatabaseType type, string DbName, int DbSize, string DbPath, int DbLogSize)
        {
            log4.Info("数据库创建");
            // GetInstance maps the DatabaseType to a Database implementation on each call; no
            // connection or instance is kept between requests.
            Database database = DataBaseController.GetInstance(type);
            return database.DataBaseCrt(DbName, DbSize, DbPath, DbLogSize);
        }

        /// <summary>
        /// 数据库备份
        /// </summary>
        /// <param name="type"></param>
        /// <param name="DbName"></param>
        /// <param name="BakPath"></param>
        /// <param name="reName"></param>
        /// <returns></returns>
        [WebMethod(Description = "数据库备份")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseBak(DatabaseType type, string DbName, string BakPath, bool reName)
        {
            log4.Info("数据库备份");
            Database database = DataBaseController.GetInstance(type);
            // reName is forwarded as is, so its effect on the backup file name belongs to the
            // Database implementation.
            return database.DataBaseBak(DbName, BakPath, reName);
        }

        /// <summary>
        /// 数据库删除
        /// </summary>
        /// <param name="type"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        [WebMethod(Description = "数据库删除")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseDel(DatabaseType type, string DbName)
        {
            log4.Info("数据库删除");
            Database database = DataBaseController.GetInstance(type);
            // Deletes by name on the implementation for the type and returns its bool.
            return database.DataBaseDel(DbName);
        }

        /// <summary>
        /// 数据库压缩
        /// </summary>
        /// <param name="type"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        [WebMethod(Description = "压缩数据库")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseZip(DatabaseType type, string DbName)
        {
            log4.Info("压缩数据库");
            Database database = DataBaseController.GetInstance(type);
            // Forwarded by name; what compression does depends on the Database implementation for
            // the type.
            return database.DataBaseZip(DbName);
        }

        /// <summary>
        /// 附加数据库
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dbPath"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        [WebMethod(Description = "附加数据库")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseAttach(DatabaseType type, string dbPath, string dbName)
        {
            log4.Info("附加数据库");
            Database database = DataBaseController.GetInstance(type);
            // Note the order: the file path comes before the name, in both this signature and the
            // call.
            return database.AttachDatabase(dbPath, dbName);
        }

        /// <summary>
        /// 数据库恢复
        /// </summary>
        /// <param name="type"></param>
        /// <param name="DbName"></param>
        /// <param name="DbPath"></param>
        /// <returns></returns>
        [WebMethod(Description = "数据库恢复")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseRecover(DatabaseType type, string DbName, string BakPath)
        {
            log4.Info("数据库恢复");
            Database database = DataBaseController.GetInstance(type);
            // BakPath names the backup to restore from; the order is name first, then path.
            return database.DataBaseRecover(DbName, BakPath);
        }

        /// <summary>
        /// 某个数据库是否存在
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        [WebMethod(Description = "数据库是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseExists(DatabaseType type, string DbName)
        {
            log4.Info("数据库是否存在");
            Database database = DataBaseController.GetInstance(type);
            // Asks the implementation for the type whether a database of this name exists.
            return database.DataBaseExists(DbName);
        }

        /// <summary>
        /// 创建数据库用户
        /// </summary>
        /// <param name="type"></param>
        /// <param name="User"></param>
        /// <param name="Pwd"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        [WebMethod(Description = "创建数据库用户")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DataBaseUserCrt(DatabaseType type, string User, string Pwd, string dbName)
        {
            log4.Info("创建数据库用户");
            Database database = DataBaseController.GetInstance(type);
            // Creates the user on the implementation for the type and ties it to dbName.
            return database.DataBaseUserCrt(User, Pwd, dbName);
        }

        /// <summary>
        /// 执行SQL
        /// </summary>
        /// <param name="type"></param>
        /// <param name="SqlQuery"></param>
        /// <returns></returns>
        [WebMethod(Description = "执行SQL语句，返回受影响的行")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ExecNonQuery(DatabaseType type, string SqlQuery)
        {
            log4.Info("执行SQL语句，返回受影响的行");
            Database database = DataBaseController.GetInstance(type);
            // The query text is run as sent. Any result from 0 upward counts as success, so a
            // statement that affects no rows still yields true when ExecQuery reports 0; -1 gives
            // false.
            int result = database.ExecQuery(SqlQuery);
            return result > -1;
        }

        /// <summary>
        /// 执行SQL
        /// </summary>
        /// <param name="type"></param>
        /// <param name="SqlQuery"></param>
        /// <returns></returns>
        [WebMethod(Description = "执行SQL语句，返回DataSet对象")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public DataSet ExecDataSet(DatabaseType type, string SqlQuery)
        {
            log4.Info("执行SQL语句，返回DataSet对象");
            Database database = DataBaseController.GetInstance(type);
            // The query text is run as sent, and the DataSet from DoExecSql is returned unchanged.
            return database.DoExecSql(SqlQuery);
        }

        /// <summary>
        /// 执行SQL文件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="SqlQuery"></param>
        /// <returns></returns>
        [WebMethod(Description = "执行SQL文件")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ExecSqlFile(DatabaseType type, string dbName, string file)
        {
            log4.Info("执行SQL文件");
            // type is not used: the file always goes to the MySql singleton, with file first and
            // dbName second. Only -1 counts as failure, so any other value, including other
            // negatives, yields true.
            var flag = Cysafen.Knight.Core.Database.MySql.instance.ExecSqlStr(file, dbName);
            return flag != -1;
        }

        /// <summary>
        /// 数据库运行状态
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRun"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置Sql服务的运行状态：启动|停止")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DatabaseStatus(DatabaseType type, bool isRun)
        {
            log4.Info("设置Sql服务的运行状态：启动|停止");
            Database database = DataBaseController.GetInstance(type);
            // isRun true asks the implementation to start the database service, false to stop it.
            return database.DatabaseStatus(isRun);
        }

        /// <summary>
        /// 登录Mysql数据库
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "根据mysql配置信息进行登录")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySqlLogin()
        {
            log4.Info("根据mysql配置信息进行登录");
            // The login uses whatever MySQL settings are stored in the configuration, such as
            // those written by MySqlConfig.
            return Cysafen.Knight.Core.Database.MySql.instance.MySqlLogin();
        }

        /// <summary>
        /// 配置MySql数据库信息
        /// </summary>
        /// <param name="server"></param>
        /// <param name="uid"></param>
        /// <param name="pwd"></param>
        /// <param name="port"></param>
        /// <param name="nick"></param>
        /// <returns></returns>
        [WebMethod(Description = "配置MySQL数据库信息")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySqlConfig(string server, string uid, string pwd, int port, string nick)
        {
            log4.Info("配置MySQL数据库信息");
            // A new KnightConfig is created for each call. The database type is fixed to MySQL
            // whatever the caller sends, and UpdateDb's result is returned.
            Cysafen.Knight.Core.KnightConfig.KnightConfig knightConfig = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
            DbConfigInfo confiInfo = new DbConfigInfo();
            confiInfo.Server = server;
            confiInfo.User = uid;
            confiInfo.Pwd = pwd;
            confiInfo.Port = port;
            confiInfo.NickName = nick;
            confiInfo.DbType = DatabaseType.MySQL;
            confiInfo.DbName = "";
            return knightConfig.UpdateDb(confiInfo);
        }

        /// <summary>
        /// 检测MySql的配置是否存在
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "检测MySql的配置是否存在")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool MySQLConfigureExist()
        {
            log4.Info("检测MySql的配置是否存在");
            Cysafen.Knight.Core.KnightConfig.KnightConfig knightConfig = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
            // True when GetDBStr returns a non-null, non-empty string; its contents are not
            // checked.
            return !string.IsNullOrEmpty(knightConfig.GetDBStr());
        }

        /// <summary>
        /// 获取所有数据库列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取所有数据库列表")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public DataSet Databases(DatabaseType type)
        {
            log4.Info("获取所有数据库列表");
            Database database = DataBaseController.GetInstance(type);
            // The database list comes back as a DataSet from the implementation for the type.
            return database.Databases();
        }
        #endregion

        #region 安全优化


        #region 基本
        /// <summary>
        /// 启用guest账户
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "启用Guest")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string AllowGuest()
        {
            log4.Info("启用Guest");
            // The security switches in this region return status text from a singleton
            // (SecurityOptions or SafeSecurity) unchanged; no result is interpreted here.
            return SecurityOptions.instance.AllowGuest();
        }

        /// <summary>
        /// 禁用guest账户
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "禁用Guest")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string ForbidGuest()
        {
            log4.Info("禁用Guest");
            return SecurityOptions.instance.ForbidGuest();
        }

        /// <summary>
        /// 启用不允许为网络身份验证储存凭证
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "启用不允许为网络身份验证储存凭证")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string AllowPZ()
        {
            log4.Info("启用不允许为网络身份验证储存凭证");
            // Allow and forbid for the stored-credential policy are two separate singleton calls,
            // not one call with a flag.
            return SecurityOptions.instance.AllowPZ();
        }

        /// <summary>
        /// 禁用不允许为网络身份验证储存凭证
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "禁用不允许为网络身份验证储存凭证")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string ForbidPZ()
        {
            log4.Info("禁用不允许为网络身份验证储存凭证");
            return SecurityOptions.instance.ForbidPZ();
        }



        /// <summary>
        /// 删除共享
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "可匿名访问的共享（全部删除")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DelGX()
        {
            log4.Info("可匿名访问的共享（全部删除");
            // Removes the share entries in one call and returns the singleton's message.
            return SecurityOptions.instance.DelGX();
        }

        /// <summary>
        /// 删除命名管道
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "可匿名访问的命名管道（全部删除）")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DelMMGD()
        {
            log4.Info("可匿名访问的命名管道（全部删除）");
            return SecurityOptions.instance.DelMMGD();
        }

        /// <summary>
        /// 一键设置可远程访问的注册表路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "可远程访问的注册表路径（一键设置）")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string SetPath()
        {
            log4.Info("可远程访问的注册表路径（一键设置）");
            // Set and restore for the registry paths, and for the paths with sub-paths, are four
            // separate calls; a restore must be the matching counterpart of the earlier set.
            return SecurityOptions.instance.SetPath();
        }

        /// <summary>
        /// 一键还原可远程访问的注册表路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = " 可远程访问的注册表路径（一键还原）")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string RestorePath()
        {
            log4.Info("可远程访问的注册表路径（一键还原）");
            return SecurityOptions.instance.RestorePath();
        }

        /// <summary>
        /// 一键设置可远程访问的注册表路径和子路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "可远程访问的注册表路径和子路径（一键设置）")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string SetChildPath()
        {
            log4.Info("可远程访问的注册表路径和子路径（一键设置）");
            return SecurityOptions.instance.SetChildPath();
        }

        /// <summary>
        /// 一键还原可远程访问的注册表路径和子路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "可远程访问的注册表路径和子路径（一键还原）")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string RestoreChildPath()
        {
            log4.Info("可远程访问的注册表路径和子路径（一键还原）");
            return SecurityOptions.instance.RestoreChildPath();
        }

        ///设置防火墙
        /// <summary>
        /// 向防火墙中添加端口
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [WebMethod(Description = "向防火墙中添加端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string NetFwAddPorts(string name, int port, string protocal)
        {
            log4.Info("向防火墙中添加端口");

            // The protocol is forwarded as a string, and the rule name, port and protocol reach
            // SafeSecurity in that order.
            return SafeSecurity.Instance.NetFwAddPorts(name, port, protocal);
        }

        /// <summary>
        /// 删除端口
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "删除端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string NetFwDelApps(int port, string protocal)
        {
            log4.Info("删除端口");
            // Despite the name, removal is by port and protocol.
            return SafeSecurity.Instance.NetFwDelApps(port, protocal);
        }

        /// <summary>
        /// 删除WScript.Shell组件
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "删除组件WScript.Shell")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DelWscript()
        {
            log4.Info("删除组件WScript.Shell");
            // Component removals are single calls that take no parameters and return the
            // singleton's text.
            return SafeSecurity.Instance.DelWscript();
        }

        /// <summary>
        /// 删除hell.application组件
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "删除组件hell.application")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string Delhell()
        {
            log4.Info("删除组件hell.application");
            return SafeSecurity.Instance.Delhell();
        }

        /// <summary>
        /// 删除TCP端口445
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "关闭445端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string Close445()
        {
            log4.Info("关闭445端口");
            // Each port closure is a separate fixed method rather than one call taking a port
            // number.
            return SafeSecurity.Instance.Close445();
        }

        /// <summary>
        /// 删除TCP端口139
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "关闭139端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string Close139()
        {
            log4.Info("关闭139端口");
            return SafeSecurity.Instance.Close139();
        }

        /// <summary>
        ///防止access数据库被下载
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "防止access数据库被下载")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string AccessDown()
        {
            log4.Info("防止access数据库被下载");
            return SafeSecurity.Instance.AccessDown();
        }

        /// <summary>
        /// 禁用DCOM
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "禁用DCOM")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string DisableDcom()
        {
            log4.Info("禁用DCOM");
            return SafeSecurity.Instance.DisableDcom();
        }

        /// <summary>
        /// 设置磁盘安全
        /// </summary>
        /// <param name="cmbDP"></param>
        /// <param name="cmbquan"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置磁盘权限")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string Diskaccess(string dish, string acces)
        {
            log4.Info("设置磁盘权限");
            // Both strings are forwarded as is; their accepted values are defined by SafeSecurity.
            return SafeSecurity.Instance.Diskaccess(dish, acces);
        }

        /// <summary>
        /// 禁用默认共享
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "禁用默认共享")]
        public string ProShare()
        {
            log4.Info("禁用默认共享");
            // Calls the SafeSecurity singleton and returns its text.
            return SafeSecurity.Instance.ProShare();
        }

        /// <summary>
        /// 添加ipsec筛选器
        /// </summary>
        [WebMethod(Description = " 添加ipsec筛选器")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void IpAndPortAdd(string filterlistname, string srcip, string dstport, string protocol, string descript)
        {
            log4.Info("添加ipsec筛选器");
            // All five filter values are strings passed in order to IpAndPortSec; nothing is
            // returned to the client.
            IpAndPortSec.addFilter(filterlistname, srcip, dstport, protocol, descript);
        }
        /// <summary>
        /// 初始化黑白名单IP和端口
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "初始化黑白名单的ip和端口")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<string> InitBWIpandPort()
        {
            log4.Info("初始化黑白名单的ip和端口");
            List<string> li = new List<string>();
            // The two netsh queries run in a fixed order, so index 0 is the black list read for IP
            // entries and index 1 the white list read for port entries. Clients read the list by
            // these positions, so the order must not change.
            string str = IpSec.getIpsecInfoToSelect("netsh ipsec static show filterlist name=blackFilterList level=verbose", "blackFilterList", "ip");
            li.Add(str);
            str = IpSec.getIpsecInfoToSelect("netsh ipsec static show filterlist name=whiteFilterList level=verbose", "whiteFilterList", "port");
            li.Add(str);
            return li;
        }
        /// <summary>
        /// 加载黑白名单
        /// </summary>
        /// <param name="isblacklist"></param>
        /// <returns></returns>
        [WebMethod(Description = "刷新黑白名单")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<IpsecFilter> ReloadFilterList(bool isblacklist)
        {
            log4.Info("初始化黑白名单的ip和端口");
            // lstlist starts as null, and one of the two branches always replaces it with
            // readFilterEntityList's result. The command text here leaves out the netsh word that
            // InitBWIpandPort includes, because IPS.RunNetsh takes only the arguments.
            List<IpsecFilter> lstlist = null;
            Cysafen.Knight.Core.Common.Utility.IPsec.Reg r = new Cysafen.Knight.Core.Common.Utility.IPsec.Reg();
            if (isblacklist)
            {
                lstlist = r.readFilterEntityList(Cysafen.Knight.Core.Common.Utility.IPsec.IPS.RunNetsh("ipsec static show filterlist name= blackFilterList level=verbose"));
            }
            else
            {
                lstlist = r.readFilterEntityList(Cysafen.Knight.Core.Common.Utility.IPsec.IPS.RunNetsh("ipsec static show filterlist name= whiteFilterList level=verbose"));
            }
            return lstlist;
        }


        /// <summary>
        /// 刷新黑白名单
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [WebMethod(Description = "添加ipsec筛选器")]
        public bool AddFilter(IpsecFilter filter)
        {
            // The filter object is passed whole to IPS.AddFilterToFilterList.
            return IPS.AddFilterToFilterList(filter);
        }

        /// <summary>
        /// 激活策略
        /// </summary>
        /// <param name="isblack"></param>
        /// <returns></returns>
        [WebMethod(Description = "激活策略筛选器")]
        public bool PolicyIsActivated(bool isblack)
        {
            // isblack selects which policy IPS checks.
            return IPS.PolicyIsActivated(isblack);
        }


        /// <summary>
        /// 修改IIS根节点的访问权限
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "修改IIS根节点的访问权限")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string LMrights()
        {
            log4.Info("修改IIS根节点的访问权限");
            // Uses the per-request iismgmt field and returns its result text.
            string rev = iismgmt.SetIISWebsiteRightsToDefault();
            return rev;
        }

        /// <summary>
        /// 判断iis是否安装
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "判断iis是否安装")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool ExistIIS()
        {
            log4.Info("判断iis是否安装");
            // Reports whether IIS is installed, through the same iismgmt field.
            bool rev = iismgmt.ExistIIS();
            return rev;
        }

        ///<summary>
        ///设置本地审核策略常用选项
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "设置本地审核策略常用选项")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool SetAuditPolicy()
        {
            log4.Info("设置本地审核策略常用选项");
            Cysafen.Knight.Core.Security.AuditPolicy AP = new Cysafen.Knight.Core.Security.AuditPolicy();
            // A new AuditPolicy is built for each call.
            return AP.SetAuditPolicy();
        }

        /// <summary>
        /// 获取iis默认站点的权限设置
        /// </summary>
        [WebMethod(Description = "获取iis站点根路径访问权限配置信息")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public IIISAccessRightcs GetLM_AccessSettings()
        {
            log4.Info("获取iis站点根路径访问权限配置信息");
            // Returns the same IIISAccessRightcs type that SetIISGlobalAccessRights takes, so a
            // client can read the settings, change them and send them back.
            return iismgmt.GetRootAccessRights();
        }

        /// <summary>
        /// 通过指定的IIIsAccessRights修改IIS访问设置
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "通过指定的IIIsAccessRights修改IIS访问设置")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool SetIISGlobalAccessRights(IIISAccessRightcs iisRights)
        {
            log4.Info("通过指定的IIIsAccessRights修改IIS访问设置");
            return iismgmt.SetIISWebsiteToSpecified(iisRights);
        }

        /// <summary>
        /// 设置iis全局站点超时时间（默认超时时间）
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "设置iis全局站点超时时间（默认超时时间）")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool SetIISrootTimeOut(int timeout)
        {
            log4.Info("设置iis全局站点超时时间（默认超时时间）");
            // The timeout value is forwarded unchanged; its unit is defined by
            // SetRootConenectionTimeOut.
            return iismgmt.SetRootConenectionTimeOut(timeout);
        }

        /// <summary>
        /// 设置iis根节点是否保持http连接
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "设置iis根节点是否保持http连接")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool SetIISallowKeepAlive(bool isalive)
        {
            log4.Info("设置iis根节点是否保持http连接");
            // isalive true lets the IIS root keep HTTP connections open, false turns that off.
            return iismgmt.SetRootAllowKeepAlive(isalive);
        }

        /// <summary>
        /// 获取iis超时时间
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取iis超时时间")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public int GetConnectionTimeout()
        {
            log4.Info("获取iis超时时间");
            // Returns the timeout as an int from iismgmt, the value SetIISrootTimeOut writes.
            return iismgmt.GetConnectionTimeout();
        }
        #endregion

        #region 添加黑名单、白名单

        #region 获取黑、白名单

        /// <summary>
        /// 获取myBlackList的值
        /// </summary>
        [WebMethod(Description = "获取黑名单筛选器")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<SecInfo> GetBlackSec()
        {
            log4.Info("获取黑名单筛选器");
            // Black and white lists are read through IpSec static methods; nothing is cached here.
            return IpSec.GetBlackSec();
        }
        /// <summary>
        /// 获取myWhiteList的值
        /// </summary>
        [WebMethod(Description = "获取白名单筛选器")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public List<SecInfo> GetWhiteSec()
        {
            log4.Info("获取白名单筛选器");
            return IpSec.GetWhiteSec();
        }
        /// <summary>
        /// 启动myBlackPolicy或myWhitePolicy
        /// </summary>
        /// <param name="catalog"></param>
        [WebMethod(Description = "使筛选器生效")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string usedPolicy(string catalog)
        {
            log4.Info("使筛选器生效");
            // catalog selects the policy, and the text from IpSec.UsePolicy comes back unchanged.
            return (IpSec.UsePolicy(catalog));
        }
        #endregion
        /// <summary>
        /// 添加规则
        /// </summary>
        /// <param name="isDeny"></param>
        /// <returns></returns>
        [WebMethod(Description = "添加策略之后添加相应的规则")]
        public bool AddRule(bool isDeny)
        {
            // isDeny is forwarded to IPS.AddRule after a policy has been added.
            return IPS.AddRule(isDeny);
        }

        /// <summary>
        /// 删除离线存储启用设置和删除ruleItem项
        /// </summary>
        [WebMethod(Description = "删除一条筛选器")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool DeleteFilter(string filterlistname, string srcip, string dstport, string dstAddr)
        {
            log4.Info("删除一条筛选器");
            // The filter is identified by list name, source IP, destination port and destination
            // address together.
            return IpSec.deleteFilter(filterlistname, srcip, dstport, dstAddr);
        }

        /// <summary>
        /// 获取Policystate
        /// </summary>
        /// <param name="PolicyName"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取myBlackPolicy或myWhitePolicy是否已指派")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool GetPolicyState(string PolicyName)
        {
            log4.Info("获取myBlackPolicy或myWhitePolicy是否已指派");
            // The policy name is forwarded unchanged, and the bool reports IpSec's answer.
            return IpSec.PolicyIsActivated(PolicyName);
        }

        /// <summary>
        /// 停止myBlackPolicy或myWhitePolicy生效
        /// </summary>
        /// <param name="policyName"></param>
        [WebMethod(Description = "停止myBlackPolicy或myWhitePolicy生效")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void StopPolicy(string policyName)
        {
            // Returns nothing, so a client gets no result from stopping a policy.
            IpSec.StopPolicy(policyName);
        }
        #endregion

        #endregion

        #region XML文档
        /// <summary>
        /// 新建网站信息加入XML文档
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "新建网站信息加入XML文档")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void WriteSiteManger(string Time, string SiteName, string SiteUr)
        {
            // Time, name and URL are stored as strings through XMlManager.
            XMlManager.AddSiteManger(Time, SiteName, SiteUr);
        }

        /// <summary>
        /// 读取新建网站信息文档
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "读取新建网站信息文档")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public void ReadSiteManger(ref string Time, ref string SiteName, ref string SiteUrl, string UISiteName)
        {
            // ASMX sends ref parameters in the request and returns their updated values in the
            // response, so the client gets Time, SiteName and SiteUrl filled in for UISiteName.
            XMlManager.ReadSiteManger(ref Time, ref SiteName, ref SiteUrl, UISiteName);
        }

        /// <summary>
        /// 读取新建网站信息文档
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "读取新建网站信息文档")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string ReadSiteManager()
        {
            // Returns the stored site information as one string.
            return XMlManager.ReadSiteManager();
        }
        #endregion

        #region 添加的程序
        /// <summary>
        /// 程序安装之后第一次启动，初始化文件
        /// </summary>
        /// <returns></returns>

        [WebMethod(Description = "程序第一次启动")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        public void Start2()
        {
            // Must run on first start after install; the Common object is used only within this
            // request.
            _Common = new Common();
            _Common.Init();
        }

        /// <summary>
        /// 程序读取IIS站点的日志路径
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "读取站点Log路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string GetSiteLogPath(string siteName,WebSvrType type)
        {
            WebSiteController webController = new WebSiteController(type);
            // This method takes the site name first and the type second, the reverse of most
            // methods here.
            return webController.WebSite.GetLogPath(siteName);
        }

        /// <summary>
        /// 解压Zip
        /// </summary>
        /// <param name="sourcePath">源路径</param>
        /// <param name="tagPath">目标路径</param>
        /// <returns></returns>
        [WebMethod(Description = "解压Zip")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool UnZip(string sourcePath, string tagPath)
        {
            try
            {
                // Any exception from FileZip becomes false; it is not logged here.
                FileZip zip = new FileZip();
                zip.UnZip(sourcePath,tagPath);
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// 根据不同的环境安装PHP
        /// </summary>
        /// <param name="phpPath"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "自定义安装PHP")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool PHPCustomInstall(string phpPath, WebSvrType type)
        {
            // A controller is built for the type, and the type is also passed again to
            // PHPCustomInstall.
            return new WebSvrController(type).PHPCustomInstall(phpPath, type);
        }
        /// <summary>
        /// 配置站点默认创建路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [WebMethod(Description = "设置站点的默认创建路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public bool SetSiteDefaultPath(WebSvrType type, string path)
        {
            Cysafen.Knight.Core.KnightConfig.KnightConfig config = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
            // Inserts when the stored value is null and edits otherwise. type.ToString() gives the
            // enum member's name, so each server type keeps its own SiteDefaultPath entry.
            if (config.GetEnvironmentConfig(type.ToString(), "SiteDefaultPath") == null)
                return config.InsertEnvironmentConfig(type.ToString(), "SiteDefaultPath", path);
            return config.EditEnvironmentConfig(type.ToString(), "SiteDefaultPath", path);
        }
        /// <summary>
        /// 获取站点的默认创建路径
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取站点的默认创建路径")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtensionAttribute()]
        public string GetSiteDefaultPath(WebSvrType type)
        {
            // Returns null when no default path has been set for this type.
            return new Cysafen.Knight.Core.KnightConfig.KnightConfig().GetEnvironmentConfig(type.ToString(), "SiteDefaultPath");
        }
        #endregion
    }
}
