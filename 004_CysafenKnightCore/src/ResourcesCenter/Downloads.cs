/*
 * Downloads a software package by id from a fixed URL into a configured folder, reporting progress
 * and outcome as strings through GlobalEvent.SetMsg. Other callers can pause, resume or stop the
 * download by looking up its thread. SoftDownload registers the calling thread in HashCache under
 * "<thread name>:TH" before calling StartDownload, so the control methods must be given that same
 * thread name. StartDownload streams to a ".tmp" file and renames it when the stream ends,
 * returning the final path or the string "false". The remaining methods pass download settings and
 * id-to-path records through DownloadConfigSet and start installers through ProcessStat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.IO;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.ResourcesCenter
{
    public class Downloads
    {
        /// <summary>
        /// 下载文件..
        /// </summary>
        /// <param name="URLPath">文件url路径</param>
        /// <param name="filePath">保存路径</param>
        /// <returns>文件完整路径</returns>
        private string StartDownload(string urlPath, string filePath)
        {
            FileStream fs = null;
            Stream stream = null;
            WebResponse response = null;
            try
            {
                if (!string.IsNullOrEmpty(urlPath) && !string.IsNullOrEmpty(filePath))
                {
                    WebRequest request = WebRequest.Create(urlPath);
                    response = request.GetResponse();
                    if (response != null)
                    {
                        string headFile = response.Headers["Content-Disposition"];
                        if (headFile != null)
                        {
                            // Takes everything after the last '=', URL-decodes it and strips any
                            // directory part, so "attachment; filename=setup%20v2.exe" becomes
                            // "setup v2.exe" inside the target folder.
                            headFile = headFile.Substring(headFile.LastIndexOf("=") + 1);
                            headFile = global::System.Web.HttpUtility.UrlDecode(headFile);
                            headFile = Path.GetFileName(headFile);
                            if (string.IsNullOrEmpty(headFile) || headFile == "." || headFile == "..")
                            {
                                response.Close();
                                return "false";
                            }
                            // Adds a separator so the header name lands inside the folder rather
                            // than being glued onto its last segment.
                            if (!filePath.EndsWith("\\"))
                            {
                                filePath += "\\";
                            }
                            filePath += headFile;
                        }
                        else
                        {
                            response.Close();
                            return "false";
                        }
                        // An earlier file or a leftover .tmp with the same name is deleted, so a
                        // repeated download replaces it.
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                        if (File.Exists(filePath + ".tmp"))
                        {
                            File.Delete(filePath + ".tmp");
                        }
                        // Bytes go to "<name>.tmp" and are renamed only after the stream ends, so
                        // the final name appears only for a finished download.
                        fs = new FileStream(filePath + ".tmp", FileMode.Create, FileAccess.Write);
                        stream = response.GetResponseStream();
                        // Total size in whole KB. ContentLength is -1 when the server omits it,
                        // and integer division turns that into 0.
                        long AllSize = response.ContentLength / 1024; string fileStrSize = AllSize.ToString();
                        byte[] arr = new byte[8092];long len = 0; int readNum = stream.Read(arr, 0, arr.Length);
                        while (readNum > 0)
                        {
                            len += readNum;
                            fs.Write(arr, 0, readNum);
                            fs.Flush();
                            // Sends "totalKB,receivedKB" after each chunk; for a 2048 KB file,
                            // after 1,048,576 bytes the message is "2048,1024".
                            GlobalEvent.SetMsg(fileStrSize +"," +  (len/1024).ToString());
                            readNum = stream.Read(arr, 0, arr.Length);
                        }
                        fs.Close();
                        stream.Close();
                        response.Close();
                        File.Move(filePath + ".tmp", filePath);
                        return filePath;
                    }
                }
                // Reached when either argument is empty or no response object was returned.
                return "false";
            }
            catch (Exception)
            {
                if (fs != null) fs.Close();
                if (stream != null) stream.Close();
                if (response != null) response.Close();
                GlobalEvent.SetMsg("error");
                HashCache.Remove(Thread.CurrentThread.Name + ":TH");
                return "false";
            }
        }

        /// <summary>
        /// Runs the whole download on the calling thread, so Thread.Name identifies the download.
        /// An unnamed thread is registered under the bare key ":TH".
        /// </summary>
        public void SoftDownload(string softId)
        {
            string URLPat = @"http://downloads.example/download.aspx?id="+softId;
            HashCache.Add(Thread.CurrentThread.Name + ":TH", Thread.CurrentThread);
            string defaultPath = DownloadConfigSet.GetDefaultPath();
            // With no configured folder, "SoftDownloads" under the application base directory is
            // used and saved as the new default.
            if (string.IsNullOrEmpty(defaultPath))
            {
                defaultPath = AppDomain.CurrentDomain.BaseDirectory + "SoftDownloads";
                DownloadConfigSet.SetDefaultPath(defaultPath);
            }
            if (!global::System.IO.Directory.Exists(defaultPath))
            {
                global::System.IO.Directory.CreateDirectory(defaultPath);
            }
            string filepath = StartDownload(URLPat, defaultPath);
            if ("false".Equals(filepath))
            {
                GlobalEvent.SetMsg("error");
                return;
            }
            if (defaultPath.Equals(filepath))
            {
                GlobalEvent.SetMsg("error");
                return;
            }
            // On success the message is "complete," followed by the full saved path, which callers
            // can split on the first comma.
            GlobalEvent.SetMsg("complete," + filepath);
        }

        /// <summary>
        /// Suspends the registered thread whatever its current state. It returns true whenever an
        /// entry exists and false only when no thread is registered under that name.
        /// </summary>
        public bool PauseSoftDownload(string thName)
        {
            object thobj = HashCache.Get(thName + ":TH");
            if (thobj != null)
            {
                Thread th = (Thread)thobj;
                ThreadState state = th.ThreadState;
                th.Suspend();
                return true;
            }
            return false;
        }

        public bool ResumeSoftDownload(string thName)
        {
            object thobj = HashCache.Get(thName + ":TH");
            if (thobj != null)
            {
                Thread th = (Thread)thobj;
                // Resumes only when the Suspended flag is set, so calling this on a running
                // download returns false and changes nothing.
                if ((th.ThreadState & ThreadState.Suspended) == (ThreadState.Suspended))
                {
                    th.Resume();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts the name with or without the ":TH" suffix, which is how StopSoftDownloads passes
        /// full keys. The first Remove deletes any entry stored under the name exactly as given.
        /// </summary>
        public bool StopSoftDownload(string thName)
        {
            HashCache.Remove(thName);
            if (!thName.EndsWith(":TH")) thName = thName + ":TH";
            object thobj = HashCache.Get(thName);
            if (thobj != null)
            {
                Thread th = (Thread)thobj;
                // Thread.Abort on a suspended thread throws ThreadStateException, so a paused
                // download is resumed before it is aborted.
                if ((th.ThreadState & ThreadState.Suspended) == (ThreadState.Suspended))
                {
                    th.Resume();
                }
                ThreadState state = th.ThreadState;
                th.Abort();
                HashCache.Remove(thName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keys are copied into a list before any download is stopped, so the cache removals made
        /// by StopSoftDownload do not happen while it is being enumerated. Always returns true.
        /// </summary>
        public bool StopSoftDownloads()
        {
            IDictionaryEnumerator thobjs = HashCache.GetAll();
            List<string> listKeys = new List<string>();
            while (thobjs.MoveNext())
            {
                if (thobjs.Key != null && thobjs.Key.ToString().EndsWith(":TH"))
                {
                    listKeys.Add(thobjs.Key.ToString());
                }
            }
            foreach (string key in listKeys)
            {
                this.StopSoftDownload(key);
            }
            return true;
        }

        public string GetDownloadSettings()
        {
            // Returns "path,installMode,deleteMode" joined with commas.
            return DownloadConfigSet.GetDefaultPath() + "," + DownloadConfigSet.GetInstallMode() + "," + DownloadConfigSet.GetDelsoftWareMode();
        }

        public void SetDownloadSettings(string defaultPath, string isInstall, string isDelete)
        {
            // The folder is created if missing before it is recorded, so later downloads can write
            // to it.
            if (!global::System.IO.Directory.Exists(defaultPath))
            {
                global::System.IO.Directory.CreateDirectory(defaultPath);
            }
            DownloadConfigSet.SetDefaultPath(defaultPath);
            DownloadConfigSet.SetInstallMode(isInstall);
            DownloadConfigSet.SetDelsoftWareMode(isDelete);
        }

        /// <summary>
        /// 通过ID得到下载路径
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetPathById(string id)
        {
            string fileName = DownloadConfigSet.GetFileNodeById(id);
            return fileName;
        }

        /// <summary>
        /// 启动安装程序
        /// </summary>
        /// <returns>是否成功启动的标志</returns>
        public string SoftInstallStart(string id)
        {
            string fileName = DownloadConfigSet.GetFileNodeById(id);
            if (string.IsNullOrEmpty(fileName))
            {
                return "找不到文件路径";
            }
            else
            {
                if (File.Exists(fileName))
                {
                    ProcessStat.Start2(fileName);
                    return "complete";
                }
                else
                {
                    return "找不到文件路径";
                }
            }
        }

        /// <summary>
        /// 追加ID和文件下载路径到文件
        /// </summary>
        /// <param name="id">唯一id</param>
        /// <param name="path">文件的路径</param>
        public void AppendFileNode(string id, string path)
        {
            DownloadConfigSet.AppendFileNode(id, path);
        }

        /// <summary>
        /// 保存XML到磁盘。
        /// </summary>
        public void SaveXml()
        {
            DownloadConfigSet.SaveXml();
        }
    }
}
