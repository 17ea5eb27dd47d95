/*
 * Runs background housekeeping for the service. Init loads the download settings XML into
 * HashCache and fills in a default download folder. Each ThreadTimer call refreshes the cached
 * application pool list, sends the local log file at most once a day, and posts a host report.
 * SendLog and Report each build a form body, POST it to the same handler with a different act
 * value, and read the reply only to finish the exchange. isSendLog is an instance field, so the
 * daily send works only if one Common object is reused across ThreadTimer calls.
 */
using System;
using System.Net;
using System.Text;
using Cysafen.Knight.Core;
using System.Xml;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.InnerService
{
    public class Common
    {
        /// <summary>
        /// Set during the 01:00 hour and used up during the next 00:00 hour. It starts false, so
        /// the first send needs one call in the 01:00 hour followed by one in the 00:00 hour.
        /// </summary>
        private bool isSendLog = false;

        private static string _Path = AppDomain.CurrentDomain.BaseDirectory;

        public void Init()
        {
            //添加配置文件
            if (!_Path.EndsWith("\\")) _Path += "\\";
            // The settings file is optional. When it is missing, nothing is cached under "xmlDoc"
            // and the default download path is left as it is.
            string path = _Path + "Config\\DownloadSettings.xml";
            if (System.IO.File.Exists(path))
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                try
                {
                    doc.Load(path);
                }
                catch (Exception err)
                {
                    // A file that exists but fails to parse is replaced in memory by a skeleton
                    // whose set element has empty savepath, installmode and delsoftwaremode
                    // attributes. The file on disk is not rewritten.
                    doc.InnerXml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Setting><set savepath=\"\" installmode=\"\" delsoftwaremode=\"\"/></Setting>";
                }
                HashCache.Add("xmlDoc", doc);

                if (string.IsNullOrEmpty(Core.ResourcesCenter.DownloadConfigSet.GetDefaultPath()))
                    Core.ResourcesCenter.DownloadConfigSet.SetDefaultPath(AppDomain.CurrentDomain.BaseDirectory + "SoftDownloads");
            }
        }

        public void ThreadTimer()
        {
            try
            {
                // Each step has its own try/catch. A failing pool refresh therefore does not stop
                // the log send or the report.
                HashCache.Add("AppPoolList", CPUUsage.RefreshApppool());
            }
            catch { }
            try
            {
                DateTime time = DateTime.Now;
                // Example: a call at 01:20 sets the flag. A call at 00:05 then sends and clears
                // it, and later calls before 01:00 find it false and do nothing.
                if(time.Hour == 0)
                {
                    if (isSendLog)
                    {
                        SendLog();
                        // The flag is cleared whatever SendLog returns, so a failed send is not
                        // retried until the flag is set again at 01:00.
                        isSendLog = false;
                    }
                }
                else if (DateTime.Now.Hour == 1)
                {
                    isSendLog = true;
                }
            }
            catch { }

            try
            {
                Report();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only after the whole POST round-trip succeeds and the log is emptied. Any
        /// exception, from file access or the network, gives false and leaves the log file with its
        /// contents.
        /// </summary>
        public bool SendLog()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("http://download.vendor.example/ComOper.ashx");
                request.Method = "POST";
                request.KeepAlive = false;

                string text = string.Empty;
                if (System.IO.File.Exists(_Path + "log-file.txt"))
                {
                    System.IO.FileStream fs = new System.IO.FileStream(_Path + "log-file.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.StreamReader reader = new System.IO.StreamReader(fs, Encoding.Default);
                    text = reader.ReadToEnd();
                    reader.Close();
                    fs.Close();



                    // Line breaks become HTML breaks so the log travels as one field. The OS line
                    // below is sent even when no log file exists.
                    text = text.Replace("\r\n", "<br />");
                }

                text += "<br />操作系统:" + getOSVersion();

                // Only the text is URL-encoded, so an & or = inside the log cannot split the form
                // fields.
                string postdata = string.Format("act=LogStatistics&mac={0}&text={1}", getMacAddr(), WebUtility.UrlEncode(text));

                byte[] databyte = Encoding.UTF8.GetBytes(postdata);
                request.ContentLength = databyte.Length;
                request.ContentType = "application/x-www-form-urlencoded";

                System.IO.Stream reqstream = request.GetRequestStream();
                reqstream.Write(databyte, 0, databyte.Length);
                reqstream.Close();

                System.Net.WebResponse response = request.GetResponse();
                System.IO.Stream stream = response.GetResponseStream();

                System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.Default);
                string strResponse = sr.ReadToEnd();

                sr.Close();
                stream.Close();
                response.Close();

                // Truncates the file instead of deleting it, so the next send carries only lines
                // written after this one.
                if (System.IO.File.Exists(_Path + "log-file.txt"))
                    System.IO.File.WriteAllText(_Path + "log-file.txt", "", Encoding.Default);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Report()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("http://download.vendor.example/ComOper.ashx");
                request.Method = "POST";
                request.KeepAlive = false;

                string postdata = string.Format("act=Report&MAC={0}&User={1}&ClientHost={2}&OS={3}&LogTime={4}",
                    getMacAddr(),
                    System.Environment.UserName,
                    System.Net.Dns.GetHostName(),
                    getOSVersion(),
                    System.DateTime.Now.ToString());
                byte[] databyte = Encoding.UTF8.GetBytes(postdata);

                request.ContentLength = databyte.Length;
                request.ContentType = "application/x-www-form-urlencoded";

                System.IO.Stream reqstream = request.GetRequestStream();
                reqstream.Write(databyte, 0, databyte.Length);
                reqstream.Close();

                System.Net.WebResponse response = request.GetResponse();
                System.IO.Stream stream = response.GetResponseStream();

                System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.Default);
                string strResponse = sr.ReadToEnd();

                sr.Close();
                stream.Close();
                response.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps Environment.OSVersion to a display name. Example: 6.1 gives "Windows Server 2008 R2
        /// or Windows 7", 5.2 gives "Windows Server 2003", and any major version below 5 gives
        /// "Windows 9X".
        /// </summary>
        private string getOSVersion()
        {
            string OSName = "Windows XP";
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;
            if (vs.Major < 5)
            {
                OSName = "Windows 9X";
            }
            else if (vs.Major < 6)
            {
                if (vs.Minor == 0)
                {
                    OSName = "Windows 2000";
                }

                if (vs.Minor == 1)
                {
                    OSName = "Windows XP";
                }

                if (vs.Minor == 2)
                {
                    OSName = "Windows Server 2003";
                }
            }
            else if (vs.Major == 6)
            {
                if (vs.Minor == 0)
                {
                    OSName = "Windows Vista or Windows Server 2008";
                }

                if (vs.Minor == 1)
                {
                    OSName = "Windows Server 2008 R2 or Windows 7";
                }
            }
            else
            {
                OSName = "Windows " + vs.Major + vs.Minor;
            }

            return OSName;
        }

        private string getMacAddr()
        {
            string result = string.Empty;
            // Takes the first interface in the order GetAllNetworkInterfaces returns them,
            // whatever its type. PhysicalAddress.ToString gives hex digits without separators, and
            // an empty array leaves the result empty.
            System.Net.NetworkInformation.NetworkInterface[] nis = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (System.Net.NetworkInformation.NetworkInterface ni in nis)
            {
                result = ni.GetPhysicalAddress().ToString();
                break;
            }

            return result;
        }
    }
}
