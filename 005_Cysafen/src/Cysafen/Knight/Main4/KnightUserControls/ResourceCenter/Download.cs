using System;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.ResourcesCenter;
using Cysafen.Knight.Main4.KnightUserControls.ResourceCenter;

namespace Cysafen.Knight.Collect
{
    /// <summary>
    /// 资源中心的一个软件下载：Core的Downloads在以软件ID命名的线程里下载，
    /// 另一线程读取该线程的消息（GlobalEvent），经invoker报回页面
    /// </summary>
    public class Download
    {
        private static readonly Downloads _Down = new Downloads();
        private string _SoftId;
        private WebBrowser _Wb;
        private ucResourceCenter.WebScriptInvoker _Invoker;
        private Thread _Th;
        private volatile bool _Stopped;

        public Download(string softId, WebBrowser wb, ucResourceCenter.WebScriptInvoker invoker)
        {
            _SoftId = softId;
            _Wb = wb;
            _Invoker = invoker;
        }

        /// <summary>
        /// 下载线程是否还在（暂停中也算）
        /// </summary>
        public bool IsAlive
        {
            get { return _Th != null && _Th.IsAlive; }
        }

        public void Start()
        {
            // 同一软件之前的下载先停掉，旧消息清除
            _Down.StopSoftDownload(_SoftId);
            GlobalEvent.ClearMsg(_SoftId);
            _Stopped = false;
            _Th = new Thread(new ThreadStart(Run));
            _Th.Name = _SoftId;
            _Th.IsBackground = true;
            _Th.Start();
            Thread report = new Thread(new ThreadStart(Report));
            report.IsBackground = true;
            report.Start();
        }

        public void Stop()
        {
            _Stopped = true;
            _Down.StopSoftDownload(_SoftId);
        }

        public void Pause()
        {
            _Down.PauseSoftDownload(_SoftId);
        }

        /// <summary>
        /// 继续暂停的下载；没有下载线程时（如重新打开程序后）重新下载
        /// </summary>
        public void Resume()
        {
            if (IsAlive)
            {
                _Down.ResumeSoftDownload(_SoftId);
            }
            else
            {
                Start();
            }
        }

        private void Run()
        {
            _Down.SoftDownload(_SoftId);
        }

        /// <summary>
        /// 消息：“总KB,已下载KB”、“complete,文件路径”或“error”
        /// </summary>
        private void Report()
        {
            string last = null;
            while (!_Stopped)
            {
                bool alive = _Th.IsAlive;
                string msg = GlobalEvent.GetMsg(_SoftId);
                if (msg != null && msg != last)
                {
                    last = msg;
                    if (msg == "error")
                    {
                        _Invoker(_Wb, "InitSetState", new object[] { _SoftId, 0 });
                        return;
                    }
                    if (msg.StartsWith("complete,"))
                    {
                        // Downloads以“保存路径\文件名”拼出路径；download.ini记“文件名|2”（已完成）
                        string filePath = msg.Substring("complete,".Length);
                        string fileName = filePath.Substring(filePath.LastIndexOf('\\') + 1);
                        IniFiles ini = new IniFiles(Environment.CurrentDirectory + "\\download.ini");
                        ini.WriteValue("Download", _SoftId, fileName + "|2");
                        _Invoker(_Wb, "InitSetState", new object[] { _SoftId, 2 });
                        return;
                    }
                    string[] size = msg.Split(',');
                    if (size.Length == 2)
                    {
                        _Invoker(_Wb, "SetProgress", new object[] { _SoftId, size[0], size[1] });
                    }
                }
                if (!alive)
                {
                    return;
                }
                Thread.Sleep(500);
            }
        }
    }
}
