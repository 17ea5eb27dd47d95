/*
 * Exposes software download control as an ASMX web service, including starting, pausing, resuming
 * and stopping downloads, reading and changing download settings, starting installs, looking up
 * paths and editing and saving XML file nodes. Most of that work is handed to one static Downloads
 * object shared by every request and download thread. StartDownloadSoft starts a thread named
 * after the software id and returns that name. Later calls pass the name back as thName to control
 * or query that download. Every web method reads the UserHeader into _Uh and runs under
 * KnightSoapExtension.
 */
using System.ComponentModel;
using System.Reflection;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Threading;
using log4net;
using Cysafen.Knight.Core.ResourcesCenter;
using Cysafen.Knight.Core;
using System.IO;
using Cysafen.Knight.InnerService.SoapHandler;

namespace Cysafen.Knight.InnerService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ResourcesCenter : System.Web.Services.WebService
    {
        /// <summary>
        /// Logger keyed by the declaring type, ResourcesCenter.
        /// </summary>
        private ILog log4 = Log.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so download state kept by this Downloads instance outlives each per-request
        /// service object and is shared by all callers and threads.
        /// </summary>
        private static readonly Downloads _Down = new Downloads();

        /// <summary>
        /// Must stay public and named _Uh, since every SoapHeader("_Uh") attribute binds the
        /// inbound header to this member by name.
        /// </summary>
        public UserHeader _Uh;

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "获取资源中心地址，需要统一web端和winform端的统一下载方法。")]
        [KnightSoapExtension()]
        public string GetResourceCenter()
        {
            log4.Info("获取资源中心地址，需要统一web端和winform端的统一下载方法");
            // Fixed address; nothing is looked up.
            return "http://download.softcenter.example/SoftList.aspx";
        }

        /// <summary>
        /// 清除缓存的消息
        /// </summary>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "清除缓存的信息内容")]
        [KnightSoapExtension()]
        public void ClearMsg(string thName)
        {
            log4.Info("清除缓存的信息内容");
            // A null or empty name skips the clear call entirely.
            if (!string.IsNullOrEmpty(thName))
            {
                GlobalEvent.ClearMsg(thName);
            }
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "通过线程名来获取缓存内容")]
        [KnightSoapExtension()]
        public string GetMsg(string thName)
        {
            // Unlike ClearMsg, the name is passed on without a null or empty check.
            return GlobalEvent.GetMsg(thName);
        }

        /// <summary>
        /// 开始下载软件
        /// </summary>
        [WebMethod(Description = "下载软件")]
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [KnightSoapExtension()]
        public string StartDownloadSoft(string softId)
        {
            log4.Info("下载软件");
            // Stops any download already known under this id before a new thread starts; the bool
            // result is ignored, and an empty id just returns false.
            StopSoftDownload(softId);

            Thread th = new Thread(new ParameterizedThreadStart(SoftDownload));
            // The thread name equals the id, so starting "42" returns "42", and
            // PauseSoftDownload("42") or GetMsg("42") then refer to the same download.
            th.Name = softId;
            th.Start(softId);

            // Returns at once without waiting for the download to finish.
            return th.Name;
        }

        private void SoftDownload(object softId)
        {
            // Runs on the new thread and resets the shared message before the id is checked, so it
            // happens even for a missing id.
            GlobalEvent.SetMsg("");
            // A null or empty id ends the thread without downloading.
            if (softId != null && !string.IsNullOrEmpty(softId.ToString()))
            {
                _Down.SoftDownload(softId.ToString());
            }
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "暂停下载")]
        [KnightSoapExtension()]
        public bool PauseSoftDownload(string thName)
        {
            log4.Info("暂停下载");
            // Null or empty names return false without reaching _Down; the same guard is used by
            // resume and stop.
            if (string.IsNullOrEmpty(thName)) { return false; }
            return _Down.PauseSoftDownload(thName);
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "继续下载")]
        [KnightSoapExtension()]
        public bool ResumeSoftDownload(string thName)
        {
            log4.Info("继续下载");
            if (string.IsNullOrEmpty(thName)) { return false; }
            return _Down.ResumeSoftDownload(thName);
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "停止下载")]
        [KnightSoapExtension()]
        public bool StopSoftDownload(string thName)
        {
            log4.Info("停止下载");
            if (string.IsNullOrEmpty(thName)) { return false; }
            return _Down.StopSoftDownload(thName);
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "停止所有的软件下载")]
        [KnightSoapExtension()]
        public bool StopSoftDownloads()
        {
            log4.Info("停止所有的软件下载");
            // No argument, so no guard; the result comes straight from _Down.
            return _Down.StopSoftDownloads();
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "获取下载的配置信息")]
        [KnightSoapExtension()]
        public string GetDownloadSettings()
        {
            log4.Info("获取下载的配置信息");
            return _Down.GetDownloadSettings();
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "设置默认的下载位置，软件是否立即安装或者手动安装，软件下载之后是否立即删除还是不删除")]
        [KnightSoapExtension()]
        public void SetDownloadSettings(string defaultPath, string isInstall, string isDelete)
        {
            log4.Info("设置默认的下载位置，软件是否立即安装或者手动安装，软件下载之后是否立即删除还是不删除");
            _Down.SetDownloadSettings(defaultPath, isInstall, isDelete);
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "创建文件夹")]
        [KnightSoapExtension()]
        public void CreateDir(string dirPath)
        {
            log4.Info("创建文件夹");
            // CreateDirectory also builds any missing parent folders; the path is used as given.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "执行安装程序")]
        [KnightSoapExtension()]
        public string SoftInstallStart(string id)
        {
            log4.Info("执行安装程序");
            // The id is passed through unchecked, unlike AppendFileNode.
            return _Down.SoftInstallStart(id);
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "根据id获取路径")]
        [KnightSoapExtension()]
        public string GetPathById(string id)
        {
            log4.Info("根据id获取路径");
            return _Down.GetPathById(id);
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "添加File节点")]
        [KnightSoapExtension()]
        public void AppendFileNode(string id, string path)
        {
            log4.Info("添加File节点");
            // Both values must be non-empty, otherwise the call does nothing and reports nothing.
            if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(path))
            {
                _Down.AppendFileNode(id, path);
            }
        }

        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In)]
        [WebMethod(Description = "保存XML")]
        [KnightSoapExtension()]
        public void SaveXml()
        {
            log4.Info("保存XML");
            _Down.SaveXml();
        }
    }
}
