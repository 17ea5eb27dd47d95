/*
 * Hosts a software download page in a browser control and exposes this control's public methods to
 * that page's script. Start loads a local loading page and runs a background worker; the worker's
 * progress report builds a hidden second browser on the UI thread for the remote software list.
 * The worker also sets a default save folder and reads per-item states from download.ini. When the
 * list page finishes loading, it replaces the loading page and receives those states. Download,
 * pause, resume and install calls from the page reach Download objects kept in a dictionary keyed
 * by software id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cysafen.Knight.WebServicesHelp;
using Cysafen.Knight.Collect;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.ResourcesCenter;


namespace Cysafen.Knight.Main4.KnightUserControls.ResourceCenter
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class ucResourceCenter : BasePanel
    {
        /// <summary>
        /// Software id to saved download state, as read from download.ini by the background worker.
        /// </summary>
        private Dictionary<string, int> _existsState;
        private string _softListUrl = "https://download.example/SoftList.aspx";
        /// <summary>
        /// One Download per software id; a restart replaces the entry, so only the newest object
        /// for an id is stopped or checked on close.
        /// </summary>
        private Dictionary<String, Download> downList = new Dictionary<string, Download>();
        public ucResourceCenter()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Matches InvokeScript so that calls from worker threads can be handed to Control.Invoke.
        /// </summary>
        public delegate object WebScriptInvoker(WebBrowser wb, string scriptName,object[] args);
        private void ucResourceCenter_Load(object sender, EventArgs e)
        {
        }
        public void Start()
        {
            // Lets the page's script call this control's public methods through window.external.
            installsoftwarewebB.ObjectForScripting = this;
            installsoftwarewebB.Url = new Uri(Environment.CurrentDirectory + "\\html\\Onload.htm");
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread, so UI work is only requested here through ReportProgress and
        /// done in ProgressChanged.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            InitTabcontrol();
            // With no configured folder, downloads go to SoftDownloads under the application base
            // directory; this must run before the ini scan, which joins file names to this path.
            if (string.IsNullOrEmpty(DownloadConfigSet.GetDefaultPath()))
            {
                DownloadConfigSet.SetDefaultPath(AppDomain.CurrentDomain.BaseDirectory + "SoftDownloads");
            }
            _existsState = GetDownloadStateFromIni();
        }

        /// <summary>
        /// ProgressChanged runs on the UI thread, which is where the browser controls have to be
        /// created and scripted.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 0:
                    {
                        installsoftwarewebB.Document.InvokeScript("SetState", new object[] { "连接服务器失败！" });
                        break;
                    }
                case 1:
                case 2:
                    {
                        // The list browser starts hidden with the loader's size and position, and
                        // only takes its place once its document has loaded.
                        WebBrowser wb = new WebBrowser();
                        wb.Visible = false;
                        wb.IsWebBrowserContextMenuEnabled = false;
                        wb.ScriptErrorsSuppressed = true;
                        wb.WebBrowserShortcutsEnabled = false;
                        wb.AllowWebBrowserDrop = false;
                        wb.Size = installsoftwarewebB.Size;
                        wb.Location = installsoftwarewebB.Location;
                        wb.Url = new Uri(_softListUrl, UriKind.Absolute);
                        wb.DocumentCompleted += wb_DocumentCompleted;
                        wb.ObjectForScripting = this;
                        this.Controls.Add(wb);
                        break;
                    }
            }
        }
        //设置Tab栏目的Html页面
        private void InitTabcontrol()
        {
            backgroundWorker1.ReportProgress(2);
        }

        private void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {         
            try
            {
                WebBrowser wb = sender as WebBrowser;
                // Initial and blank navigations also raise DocumentCompleted; skipping them keeps
                // the loading page in view until the real list arrives.
                if (wb.Url.AbsoluteUri == "about:blank") return;
                installsoftwarewebB.Visible = false;
                wb.Visible = true;
                foreach (string key in _existsState.Keys)
                {
                    // Only ids that have a btn_ element on the page get a state, so ini entries
                    // for software not listed are ignored.
                    if (wb.Document.GetElementById(string.Format("btn_{0}", key)) != null)
                    {
                        wb.Document.InvokeScript("InitSetState", new object[] { key, _existsState[key] });
                    }
                }                 
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }         
        /// <summary> 
        /// 从download.ini返回软件下载状态： 0,正常ini 没有软件记录 
        ///1:正常 ini存在记录，下载文件存在，但未完成 
        ///2：正常 ini存在记录，下载文件存在，已完成 
        ///3：异常 ini存在记录，下载文件不存在，可能被手动删除了 
        ///文件存放目录，是在下载时临时目录，窗体加载时设置
        /// </summary> 
        private Dictionary<string, int> GetDownloadStateFromIni()
        {
            Dictionary<string, int> state = new Dictionary<string, int>();
            string iniPath = Environment.CurrentDirectory + "\\download.ini";
            if (!File.Exists(iniPath))
            {
                return state;
            }
            string savePath = DownloadConfigSet.GetDefaultPath();
            if (!savePath.EndsWith("\\")) savePath += "\\";
            StreamReader sr = new StreamReader(iniPath, System.Text.Encoding.Default);
            string x = sr.ReadToEnd();
            sr.Close();
            // Each line is expected as key=fileName|state; the multiline anchors test each line on
            // its own.
            Regex regex = new Regex(@"^[\S]+=[\S]+|[\S]+\r\n$", RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(x);
            foreach (Match match in matches)
            {
                // For "abc=setup.exe|2" this gives key "abc", fileName "setup.exe" and, further
                // down, state 2.
                string key = match.Value.Substring(0, match.Value.IndexOf("="));
                string fileName = match.Value.Substring(match.Value.IndexOf("=") + 1, match.Value.IndexOf("|") - 1 - match.Value.IndexOf("="));
                // If the saved file is gone, the ini entry is rewritten with state 0 and the id is
                // left out of the result, so its button keeps its default state.
                if (!File.Exists(savePath + fileName))
                {
                    IniFiles ini = new IniFiles(iniPath);
                    ini.WriteValue("Download", key, fileName + "|0");
                    continue;
                }
                string success = match.Value.Substring(match.Value.IndexOf("|") + 1).Trim();
                // A repeated key in the ini makes Add throw, and a non-numeric state makes
                // int.Parse throw.
                state.Add(key, int.Parse(success));
            }
            return state;
        }
        //找页面按钮问题，可以从当前的窗体里找。
        //从activeControl当前显示页面
        public void StartDownload(string softid)
        {
            // The active control is the visible list browser, which the Download uses for its
            // script callbacks.
            WebBrowser wb = this.ActiveControl as WebBrowser;
            // InvokeScript is passed in so the download's thread can update the page through the
            // UI thread.
            Download th = new Download(softid, wb,InvokeScript);
            if (downList.ContainsKey(softid))
            {
                downList[softid]=th;
            }
            else
            {
                downList.Add(softid, th);
            }        
            th.Start();
        }
        public void CancelDownload(string softid) 
        {
            // Throws KeyNotFoundException if no download was started or resumed for this id in
            // this session.
            downList[softid].Stop();
        }
        public void PauseDownload(string softid)
        {
            downList[softid].Pause();
        }
        public void ResumeDownload(string softid)
        {
            // After a restart the dictionary is empty, so a Download is built here to carry on a
            // partly saved file.
            if (!downList.ContainsKey(softid))
            {
                WebBrowser wb = this.ActiveControl as WebBrowser;
                Download th = new Download(softid, wb, InvokeScript);
                downList.Add(softid,th);
            }      
            downList[softid].Resume();  
        }
        public void Setting() 
        {
            ConfigSettings diaSet = new ConfigSettings();
            diaSet.ShowDialog();
        }

        public void DoInstall(string ID, string Obj)
        {
            IniFiles inif = new IniFiles(string.Format(@"{0}\download.ini", Environment.CurrentDirectory));
            // Falls back to C:\Download only when the setting is null; the ini entry's text before
            // '|' is the file name.
            string savePath = DownloadConfigSet.GetDefaultPath() != null ? DownloadConfigSet.GetDefaultPath() : @"C:\Download";
            string str = inif.ReadValue("Download", ID);
            string fileName = string.Empty;
            string path = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                fileName = str.Split('|')[0];
                if (!savePath.EndsWith("\\")) savePath += "\\";
                path = savePath + fileName;
                if (File.Exists(path))
                {
                    // Opens the downloaded file with the shell, which starts an installer; an id
                    // missing from the ini does nothing.
                    Process.Start(path);
                }
                else
                {
                    InvokeScript(this.ActiveControl as WebBrowser, "WarnMsg", new object[] { ID,Obj,"文件不存在,请重新下载?" });
                }
            }
        }
        private object InvokeScript(WebBrowser wb,string scriptName, object[] args)
        {
            // Download threads call this, so calls off the UI thread are re-run through Invoke,
            // and the script result comes back to the caller.
            if (wb.InvokeRequired)
            {
                WebScriptInvoker wsi = new WebScriptInvoker(InvokeScript);
                return this.Invoke(wsi, new object[] { wb, scriptName,args });
            }
            else
            {
                return wb.Document.InvokeScript(scriptName, args);
            }
        }
        //用于关闭窗体时判断是否存在下载线程
        public bool CheckTheadRunning(ref string errMsg, out bool canExit) 
        {
            errMsg = string.Empty;
            // canExit is set to true on every path; only the return value and errMsg show whether
            // a download is running.
            canExit = true;
            foreach (string threadname in downList.Keys)
            {
                Download th = downList[threadname];
                if (th.IsAlive)
                {
                    errMsg = "有软件正在下载";
                    return true;
                }
            }
            return false;
        }
        //关闭窗体时执行关闭下载线程任务
        public void Close()
        {
            // Only downloads whose thread is still alive are stopped, so finished or stopped
            // entries are left alone.
            foreach (string threadname in downList.Keys)
            {
                Download th = downList[threadname];
                if (th.IsAlive)
                {
                    th.Stop();
                }
            }
        }
    }
}
