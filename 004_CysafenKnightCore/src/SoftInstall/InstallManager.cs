/*
 * Downloads and then installs a queue of products, each described by an InstallerContext
 * registered through InstallerContexts. StartInstallation or StartSynchronousInstallation creates
 * a static semaphore sized to the queue and runs StartDownloadAndInstall on the calling thread.
 * First StartDownloading fetches every installer in order and releases the semaphore once per
 * product, whatever the outcome. Then StartInstalling takes one permit per product and runs the
 * install commands of those that reached the Downloaded state. Each download tries WinInet, then a
 * WebClient, then WinInet again, and the file ends up in a per-product folder under DownloadTemp
 * with its path stored on the Product.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using Cysafen.Knight.Core;
using System.Security.Cryptography.X509Certificates;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.System;
namespace Cysafen.Knight.Core.SoftInstall
{
    public sealed class InstallManager
    {
        /// <summary>
        /// Read chunk of 32 KB used by the WebClient copy loop.
        /// </summary>
        private const int DownloadBufferSize = 32768;
        /// <summary>
        /// Created and opened lazily by the ManagedWinInet property, then closed and cleared after
        /// each DownloadInstallerFile call, so every product's download starts with a new WinInet
        /// session.
        /// </summary>
        ManagedWinInet _managedWinInet;
        private List<InstallerContext> _installerContexts = new List<InstallerContext>();
        Dictionary<string, InstallerContext> _installerHash = new Dictionary<string, InstallerContext>();
        bool _enableTelemetry;
        InstallerContext _currentDownloadContext;
        /// <summary>
        /// Static, so all instances share it. Each start replaces it with one whose initial count
        /// is zero and whose maximum equals the queue length, matching the one Release per product
        /// in StartDownloading.
        /// </summary>
        static Semaphore DownloadReadySemaphore;
        SynchronizationContext _synchronizationContext;
        public InstallationState GlobalState;
        public event InstallMsg InstallerMessage;
        public event InstalledMsg InstalledMessage;
        /// <summary>
        /// If deletion is refused and the file is read-only, clears only that flag and retries
        /// once. A refusal for any other reason is swallowed, and an error on the retry propagates.
        /// </summary>
        static void DeleteFile(string file)
        {
            try
            {
                File.Delete(file);
            }
            catch (UnauthorizedAccessException)
            {
                FileAttributes attributes = File.GetAttributes(file);
                if ((attributes & FileAttributes.ReadOnly).Equals(FileAttributes.ReadOnly))
                {
                    File.SetAttributes(file, attributes & ~FileAttributes.ReadOnly);
                    // retry delete with new attributes (without readonly)
                    File.Delete(file);
                }

            }
        }
        /// <summary> 释放资源 </summary>
        public void Dispose()
        {
            // Detaching the field first means a later ManagedWinInet access builds a new session
            // instead of returning the closed one.
            ManagedWinInet managedWinInet = _managedWinInet;
            _managedWinInet = null;
            if (managedWinInet != null)
            {
                managedWinInet.InternetClose();
                managedWinInet.Dispose();
            }
            GC.SuppressFinalize(this);
        }
        private void DoInstall(InstallerContext currentInstall)
        {
            // Null contexts and those already marked InstallCompleted are left untouched.
            if (currentInstall != null && currentInstall.InstallationState != InstallationState.InstallCompleted) //nothing to do if else
            {
                try
                {
                    int runningCommandIndex = 0;
                    for (runningCommandIndex = 0; runningCommandIndex < currentInstall.Installer.InstallCommands.Count; runningCommandIndex++)
                    {
                        InstallCommand command = currentInstall.Installer.InstallCommands[runningCommandIndex];
                        // Commands already flagged Done are skipped without being run again.
                        if (!command.Done)
                        {
                            currentInstall.InstallationState = InstallationState.Installing;

                            // Do command
                            if (command.RetryCount > 5)
                            {
                                command.RetryCount = 5;
                            }

                            //创建文件夹
                            string productInstallDir = Path.Combine(currentInstall.Installer.Product.InstallDir, currentInstall.ProductName);
                            if (!Directory.Exists(productInstallDir))
                                Directory.CreateDirectory(productInstallDir);
                            bool commandStatus = command.Run(this,currentInstall);
                            for (; !commandStatus && command.RetryCount > 0; commandStatus = command.Run(this,currentInstall))
                            {
                                Logging.LogMessage(TraceEventType.Warning, "Command failed. Retries left: " + command.RetryCount);
                                command.RetryCount--;
                            }
                            // Logs a success-after-retries message only when the command's
                            // remaining count is below the installer-level RetryCount, reporting
                            // the difference between the two as the retries used.
                            if (command.RetryCount < currentInstall.Installer.RetryCount)
                            {
                                if (commandStatus)
                                {
                                    Logging.LogMessage(TraceEventType.Information, "Command succeeded after " + (currentInstall.Installer.RetryCount - command.RetryCount).ToString(CultureInfo.InvariantCulture) + " retries.");
                                }
                            }
                            // A command that still fails ends the loop, so later commands of this
                            // product are not attempted.
                            if (!commandStatus)
                            {
                                runningCommandIndex++;
                                break;
                            }
                        }    
                    }
                }
                catch (Exception e)
                {
                    // Any exception from a command is written to the error log and the trace but
                    // not rethrown, so StartInstalling moves on to the next product.
                    Logs logs = new Logs();
                    logs.WriteLog(LogFile.Error, e.Message);
                    Logging.LogMessage(TraceEventType.Error, "Exception installing '" + currentInstall.ProductName + "'. Exception: " + e.ToString());
                }

            }
        }
        /// <summary>
        /// Adds the context unless the list already contains it, and returns true in both cases.
        /// The order of addition is the order in which products are later downloaded and installed.
        /// </summary>
        public bool InstallerContexts(InstallerContext installerContext)
        {
            if (_installerContexts.Contains(installerContext))
            {
                return true;
            }
            else
            {
                _installerContexts.Add(installerContext);
                return true;
            }
        }
        /// <summary>
        /// Tries three downloads in turn and stops at the first success: WinInet, a WebClient, then
        /// WinInet once more. failureReason keeps the last message from the first two attempts and
        /// is reset to empty when the final attempt succeeds; the third attempt's own message only
        /// reaches the trace. The argument checks throw before any attempt is made.
        /// </summary>
        public bool DownloadInstallerFile(InstallerContext currentInstall, out string failureReason)
        {

            string requestFailureReason;

            if (currentInstall == null)
            {
                throw new ArgumentNullException("currentInstall");
            }

            if (currentInstall.Installer == null)
            {
                throw new InvalidOperationException("The InstallerContext passed to this method requires a non-Null Installer.");
            }

            if (currentInstall.Installer.Product == null)
            {
                throw new InvalidOperationException("The InstallerContext passed to this method requires a non-Null Product");
            }



            try
            {
                GlobalEvent.SetMsg(string.Format("正在下载软件[{0}]的信息",currentInstall.ProductName));
                if (!WinInetDownloadInstallerFile(currentInstall, out failureReason))
                {
                    Logging.LogMessage(TraceEventType.Warning, "WinInet failure: " + failureReason + ". Retrying download for '" + currentInstall.ProductName + "'");
                    if (!WebClientDownloadInstallerFile(currentInstall, out failureReason))
                    {
                        Logging.LogMessage(TraceEventType.Warning, "WebClient failure: " + failureReason + ". Retrying download for '" + currentInstall.ProductName + "'");
                        if (!WinInetDownloadInstallerFile(currentInstall, out requestFailureReason))
                        {
                            Logging.LogMessage(TraceEventType.Error, "WinInet failure: " + requestFailureReason + ". Download failure for " + currentInstall.ProductName + ".");
                            return false;
                        }
                        else
                        {
                            failureReason = String.Empty;
                        }
                    }
                }
            }
            finally
            {
                // Closing and clearing the session in finally, even after a throw, makes the next
                // product open a new WinInet handle through the ManagedWinInet property.
                if (_managedWinInet != null)
                {
                    _managedWinInet.InternetClose();
                    _managedWinInet = null;
                }
            }
            return true;
        }
        /// <summary>
        /// 使用AutoProxyHttpWebClient 下载文件
        /// </summary>
        /// <param name="currentInstall"></param>
        /// <param name="failureReason"></param>
        /// <returns></returns>
        private bool WebClientDownloadInstallerFile(InstallerContext currentInstall, out string failureReason)
        {
            failureReason = string.Empty;
            if (currentInstall == null)
            {
                throw new ArgumentNullException("currentInstall");
            }

            if (currentInstall.Installer == null)
            {
                throw new InvalidOperationException("The InstallerContext passed to this method requires a non-Null Installer.");
            }

            if (currentInstall.Installer.Product == null)
            {
                throw new InvalidOperationException("The InstallerContext passed to this method requires a non-Null Product");
            }

            bool downloadFinished = false;
         
            currentInstall.InstallationState = InstallationState.Downloading;
            Stream stream = null;
            FileStream fileStream = null;
            // Path.GetTempFileName creates an empty file at once; the stream below opens it with
            // FileMode.Create and overwrites it.
            string path = Path.GetTempFileName();
            string tempLocation = string.Empty;
            string fileName = null;
            Product theProduct = currentInstall.Installer.Product;
            try
            {

                {
                    Uri url = theProduct.ProductLink;
                    Logging.LogMessage(TraceEventType.Information, "WebClient downloading file '" + url.AbsoluteUri + "' to: " + path);

                    this._currentDownloadContext = currentInstall;

                    // Setup the transfer

                    using (AutoProxyHttpWebClient webClient = new AutoProxyHttpWebClient())
                    {
                        fileStream = new FileStream(path, FileMode.Create);
                        stream = webClient.OpenRead(url);

                        var totalSize = this.GetContentLength(webClient);

                        // Do the transfer
                        // Read/Write loop
                        byte[] buffer = new byte[DownloadBufferSize];
                        int byteCount = 0;
                        int read = 0;
                        // Copies until Read returns 0, which marks the end of the response stream.
                        while ((byteCount = stream.Read(buffer, 0, DownloadBufferSize)) > 0)
                        {
                            fileStream.Write(buffer, 0, byteCount);
                            read++;
                        }

                        if (byteCount >= 0)
                        {
                            // 2. Get Content-Disposition from HTTP header and (if not present) the response URI. This is the most 'proper' way to get the file name
                            fileName = GetContentDispositionFileName(webClient);

                            if (string.IsNullOrEmpty(fileName))
                            {
                                fileName = GetResponseUriFileName(theProduct, url, fileName);
                            }

                            // 3. or set it to the full AbsoluteUri and deal with it downstream (symbol downloads, etc.)
                            if (string.IsNullOrEmpty(fileName))
                            {
                                fileName = GetAbsoluteUriFileName(url, fileName);
                            }

                            downloadFinished = true;
                        }
                    }

                }
            }
            catch (Exception theException)
            {
                Logs logs = new Logs();
                logs.WriteLog(LogFile.Error, theException.Message);
                failureReason = theException.Message;
                string installerLink = "<Missing installerURL>";
                Logging.LogMessage(TraceEventType.Error, "Error while downloading file '" + installerLink + "'. Exception: " + theException.ToString());
            }
            finally
            {
                // Clearing the current context and closing both streams happens even when the
                // transfer throws.
                _currentDownloadContext = null;
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            if (downloadFinished && theProduct != null)
            {
                tempLocation = CreateDownloadedInstallLocationFileName(theProduct.ProductName, fileName);
                Logging.LogMessage(TraceEventType.Information, "Moving downloaded file '" + path + "' to: " + tempLocation);
                // The Downloaded state and DownloadedLocation are set only after this move
                // succeeds.
                File.Move(path, tempLocation);
             
                currentInstall.InstallationState = InstallationState.Downloaded;
                theProduct.DownloadedLocation = tempLocation;
            }
            return downloadFinished;
        }

        private string GetAbsoluteUriFileName(Uri uri, string fileName)
        {
            // 3. or set it to the full AbsoluteUri and deal with it downstream (symbol downloads, etc.)
            // or pick up whatever filename preceeds the query, which may or may not be the correct filename.

            char[] separators = new char[] { '/' };
            string[] segments = uri.AbsoluteUri.Split(separators);
            if (segments.Length < 0)
                throw new InvalidOperationException("Split operation failed.");

            fileName = segments[segments.Length - 1];
            return fileName;
        }

        /// <summary>
        /// Sends a separate GET to the link and takes the text after the last '/' of the response
        /// URI, which reflects any redirects HttpWebRequest followed. For /files/app.msi that gives
        /// app.msi. A path whose only slash is the leading one, or any request error, leaves the
        /// incoming fileName unchanged; errors are logged as warnings.
        /// </summary>
        private string GetResponseUriFileName(Product product, Uri uri, string fileName)
        {
            // 1. Get the filename from the https response, if possible
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "GET";

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    if (response != null && response.ResponseUri != null && !String.IsNullOrEmpty(response.ResponseUri.PathAndQuery))
                    {
                        string s = response.ResponseUri.PathAndQuery;
                        int finalSlash = s.LastIndexOf('/');
                        if (finalSlash > 0 && finalSlash < s.Length)
                        {
                            fileName = s.Substring(finalSlash + 1);
                        }
                    }
                }
            }
            catch (Exception theException)
            {
                Logs logs = new Logs();
                logs.WriteLog(LogFile.Error, theException.Message);
                Logging.LogMessage(TraceEventType.Warning, "HttpWebRequest failure while trying to retrieve filename from fwlink " + product.ProductLink.AbsoluteUri + ". Error: " + theException.ToString());
            }
            return fileName;
        }

        /// <summary>
        /// Takes the value after filename= up to the next ';' or the end of the header and strips
        /// double quotes. For attachment; filename="app.msi"; size=5, the index moves past the nine
        /// characters of filename=, the next ';' bounds the quoted slice, and app.msi is returned.
        /// Returns null when there is no header, no filename=, or nothing after it.
        /// </summary>
        private string GetContentDispositionFileName(AutoProxyHttpWebClient webClient)
        {
            string header = null;
            int length = 0;
            
                header = webClient.ResponseHeaders["Content-Disposition"];
                if (header == null)
                    return header;

                var index = header.IndexOf("filename=", StringComparison.OrdinalIgnoreCase);
                if (index <= -1 || header.Length <= index + 9)
                    return null;

                // +9: skip the "filename=" portion of the HTTP response string
                index += 9;
                int finalSemi = header.IndexOf(';', index);
                if (finalSemi > -1)
                {
                    length = finalSemi - index;
                }
               else
                {
                    length = header.Length - index;
                }
            // header now contains something like filename="Gawainares.msi", 14 or filename=contento
            char[] charsToTrim = new char[] { '"' };
            return header.Substring(index, length).Trim(charsToTrim);
        }
        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="webClient"></param>
        /// <returns></returns>
        private double GetContentLength(AutoProxyHttpWebClient webClient)
        {
            double totalSize = 0;
            if (webClient.ResponseHeaders["Content-Length"] != null)
            {
                string length = webClient.ResponseHeaders["Content-Length"];
                if (!Double.TryParse(length, out totalSize))
                    totalSize = 0;
            }

            return totalSize;
        }

        /// <summary>
        /// Looks for a cached installer first and uses it without downloading. Otherwise it
        /// downloads through the WinInet session into a temp file, names it from the
        /// server-provided file name (or else the last segment of the responding URI or product
        /// link), and moves it into the download folder. Every exception in that path, including
        /// one from the move, is caught, logged and reported through failureReason with a false
        /// result.
        /// </summary>
        private bool WinInetDownloadInstallerFile(InstallerContext currentInstall, out string failureReason)
        {
            failureReason = string.Empty;
            Product theProduct = currentInstall.Installer.Product;
            bool downloadFinished = false;
            try
            {
                currentInstall.InstallationState = InstallationState.Downloading;

                //查找本地缓存
                string cachedInstallerLocation;
                // A cache hit sets downloadFinished at once and marks the product Downloaded with
                // the cached path.
                downloadFinished = currentInstall.Installer.CheckForCachedInstaller(currentInstall.ProductName, currentInstall.Installer.Product.ProductLink.ToString(), out cachedInstallerLocation);
                if (downloadFinished)
                {
                    // found a local copy
                    Logging.LogMessage(TraceEventType.Information, "Using cached file at " + cachedInstallerLocation + " instead of downloading from " + theProduct.ProductLink);
                    currentInstall.InstallationState = InstallationState.Downloaded;
                    theProduct.DownloadedLocation = cachedInstallerLocation;
                }
                else
                {
                    string fileName = string.Empty;

                    this._currentDownloadContext = currentInstall;

                    string tempLocation = Path.GetTempFileName();

                    Uri url = theProduct.ProductLink;
                    Logging.LogMessage(TraceEventType.Information, "Downloading file '" + url.AbsoluteUri + "' to: " + tempLocation);

                    // fileName receives the name the WinInet layer reports for the download, and
                    // stays empty when it reports none.
                    ManagedWinInet.DownloadFile(url, tempLocation, out fileName);

                    string moveTargetLocation;

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        moveTargetLocation = CreateDownloadedInstallLocationFileName(theProduct.ProductName, fileName);
                    }
                    else
                    {
                        // Server didn't return a good file name. Use the following:
                        // 1. Try to get the last response Uri
                        // 2. Fall back to the product link otherwise.
                       string responseAbsoluteUri = ManagedWinInet.RespondingUri != null ? ManagedWinInet.RespondingUri.AbsoluteUri : url.AbsoluteUri;

                        char[] separators = new char[] { '/' };
                        string[] segments = responseAbsoluteUri.Split(separators);
                        if (segments.Length < 0)
                            throw new InvalidOperationException("Split operation failed.");
                        fileName = segments[segments.Length - 1];

                        moveTargetLocation = CreateDownloadedInstallLocationFileName(theProduct.ProductName,fileName);
                    }
                    Logging.LogMessage(TraceEventType.Information, "Moving downloaded file '" + tempLocation + "' to: " + moveTargetLocation);
                    File.Move(tempLocation, moveTargetLocation);
                    downloadFinished = true;
                    currentInstall.InstallationState = InstallationState.Downloaded;
                    theProduct.DownloadedLocation = moveTargetLocation;
                }


       

              
            }
            catch (Exception theException)
            {
                Logs logs = new Logs();
                logs.WriteLog(LogFile.Error, theException.Message);
                failureReason = theException.Message;
                string installerLink = "<Missing installerURL>";
                Logging.LogMessage(TraceEventType.Error, "Error while downloading file '" + installerLink + "'. Exception: " + theException.ToString());
            }
            finally
            {
                _currentDownloadContext = null;
            }

            if (!downloadFinished || theProduct == null)
            {
                return downloadFinished;
            }
            return downloadFinished;


        }
        /// <summary>
        /// 按照一定规则生成下载软件的路径
        /// </summary>
        /// <param name="ForderName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string CreateDownloadedInstallLocationFileName(string ForderName, string fileName)
        {
            Char[] invalidFileChars = Path.GetInvalidFileNameChars();
            string currentRoot = StringUtility.GetAppRoot();
            string targetFolderName = Path.Combine(currentRoot, string.Format("DownloadTemp\\{0}", ForderName));
            if (!Directory.Exists(targetFolderName))
            {
                Directory.CreateDirectory(targetFolderName);
            }
            int bufferSize = 255 - targetFolderName.Length;
            if (bufferSize < 0)
            {
                throw new PathTooLongException(string.Format(CultureInfo.CurrentCulture, "Folder name {0} is too long", targetFolderName));
            }
            fileName = StringUtility.Replace(fileName, invalidFileChars, '-');
            return StringUtility.GetUniqueFileName(Path.Combine(targetFolderName, fileName));
        }

        public bool EnableTelemetry
        {
            get
            {
                return _enableTelemetry;
            }
            set
            {
                _enableTelemetry = value;
            }
        }
        public int InstallerContextCount
        {
            get
            {
                return _installerContexts.Count;
            }
        }
        /// <summary>
        /// Requires at least one registered context. The whole download-then-install sequence runs
        /// on the calling thread, so this call returns only after InstalledMessage has been raised.
        /// </summary>
        public void StartInstallation()
        {
            if (_installerContexts.Count ==0)
            {
                throw new InvalidOperationException("There are no products to install. Load products to install first.");
            }
            if (_installerContexts.Count > 0)
            {
                DownloadReadySemaphore = new Semaphore(0,_installerContexts.Count);
            }
            _synchronizationContext = SynchronizationContext.Current;
            StartDownloadAndInstall(null);
        }
        /// <summary>
        /// Same sequence without the empty check. With no contexts, no semaphore is created and
        /// both StartDownloading and StartInstalling skip their loops, so the static semaphore is
        /// never touched.
        /// </summary>
        public void StartSynchronousInstallation()
        {
            if (_installerContexts.Count > 0)
            {
                DownloadReadySemaphore = new Semaphore(0, _installerContexts.Count);
            }
            _synchronizationContext = SynchronizationContext.Current;
            StartDownloadAndInstall(null);
        }
        /// <summary> 下载并安装程序 </summary>
        /// <param name="unused"></param>
        internal void StartDownloadAndInstall(object unused)
        {
            StartDownloading(null);
            StartInstalling();
        }


        /// <summary>
        /// Takes one semaphore permit per product in list order; a 3-second timeout decrements i so
        /// the same product is waited for again. Products not in the Downloaded state, such as
        /// DependencyFailed ones, use up their permit and are skipped. When all are handled,
        /// GlobalState becomes InstallCompleted and InstalledMessage fires.
        /// </summary>
        private void StartInstalling()
        {
            Logging.LogMessage(TraceEventType.Information, "Starting install sequence");
            if (_installerContexts.Count > 0)
            {
                for (int i = 0; i < _installerContexts.Count; i++)
                {
                    GlobalState = InstallationState.Installing;
                    if (DownloadReadySemaphore.WaitOne(3000, false))
                    {
                        var install = _installerContexts[i];
                        if (install.InstallationState == InstallationState.Downloaded)
                        {
                            GlobalEvent.SetMsg(string.Format("正在安装软件[{0}]", install.ProductName));
                            DoInstall(install);
                        }
                    }
                    else
                    {
                        i--;
                    }
                }
                GlobalState = InstallationState.InstallCompleted;
                this.OnInstalled();
            }
        }
        /// <summary> 开始下载 </summary>
        /// <param name="unused"></param>
        internal void StartDownloading(object unused)
        {
      
            // Downloads run one after another in registration order.
            for (int i = 0; i < _installerContexts.Count; i++)
            {
                GlobalState = InstallationState.Downloading;
                InstallerContext insCtx = _installerContexts[i];
                try
                {
                    string failureReason = string.Empty;
                    DownloadInstallerFile(insCtx, out failureReason);
                }
                catch (Exception e)
                {
                    Logs logs = new Logs();
                    logs.WriteLog(LogFile.Error, e.Message);
                    Logging.LogMessage(TraceEventType.Warning, "Dependency failed for product '" + insCtx.ProductName + "'. Skipping download.");
                    insCtx.InstallationState = InstallationState.DependencyFailed;
                }
                // Released once per product whether or not its download worked, so StartInstalling
                // never waits for a signal that will not come. The count never exceeds the maximum
                // set at start.
                DownloadReadySemaphore.Release();
            }
            GlobalState = InstallationState.Downloaded;
        }



        /// <summary>
        /// Creates and opens the WinInet session on first use after construction, or after
        /// DownloadInstallerFile or Dispose has cleared it.
        /// </summary>
        internal ManagedWinInet ManagedWinInet
        {
            get
            {
                if (_managedWinInet == null)
                {
                    _managedWinInet = new ManagedWinInet();
                    _managedWinInet.InternetOpen();
                }
                return _managedWinInet;
            }
        }
      

        /// <summary>
        /// Raises InstalledMessage only when a handler is attached.
        /// </summary>
        private void OnInstalled()
        {
            if (InstalledMessage != null)
            {
                InstalledMessage();
            }
        }



    }    
}
