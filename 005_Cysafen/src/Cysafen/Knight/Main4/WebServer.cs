/*
 * Static helpers that POST form-encoded bodies over HTTP and describe the local machine. Report
 * sends MAC address, user, host name, OS name, local time and this assembly's version to a fixed
 * endpoint. SendErrorlog sends an error's message, source and stack trace to the same endpoint.
 * SendWebRequest posts any body to any URL and returns the reply. All three swallow exceptions and
 * report failure only by returning false or null. getOSVersion and getMacAddr supply the machine
 * fields.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Net.NetworkInformation;
using System.Reflection;

namespace Cysafen.Knight.Main4
{
    class WebServer
    {
        /// <summary>
        /// 报告MAC地址以及机器名到服务端
        /// </summary>
        /// <returns></returns>
        public static bool Report()
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://download.vendor.example/ComOper.ashx");
                req.Method = "POST";
                // With KeepAlive off, the connection closes after this single exchange.
                req.KeepAlive = false;
                // LogTime is local time formatted by the current culture, and the version comes
                // from the assembly running this code.
                string args = string.Format("act=Report&MAC={0}&User={1}&ClientHost={2}&OS={3}&LogTime={4}&KnightVersion={5}", getMacAddr(), System.Environment.UserName, Dns.GetHostName(), getOSVersion(), DateTime.Now.ToString(), Assembly.GetExecutingAssembly().GetName().Version.ToString());
                byte[] bs = Encoding.UTF8.GetBytes(args);
                // The length is the UTF-8 byte count, not the character count; one Chinese
                // character adds three bytes. It must be set before the request stream is opened.
                req.ContentLength = bs.Length;
                req.ContentType = "application/x-www-form-urlencoded";
                Stream rs = req.GetRequestStream();
                rs.Write(bs, 0, bs.Length);
                rs.Close();
                // For HttpWebRequest an HTTP error status throws a WebException here, so true
                // means the server answered with success; the reply text itself is discarded.
                WebResponse wr = req.GetResponse();
                Stream st = wr.GetResponseStream();
                // Encoding.Default is the system code page, not the UTF-8 used for the request
                // body.
                StreamReader sr = new StreamReader(st, Encoding.Default);
                string serverMsg = sr.ReadToEnd();
                sr.Close();
                st.Close();
                wr.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 发送BUG报表
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="source"></param>
        /// <param name="stackTrace"></param>
        /// <returns></returns>
        public static bool SendErrorlog(string msg, string source, string stackTrace)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://download.vendor.example/ComOper.ashx");
                req.Method = "POST";
                req.KeepAlive = false;

                // Message, source and stack trace are placed into the body as given, alongside the
                // OS name and assembly version.
                string args = string.Format("act=Errlog&pwd=ERRLOG_PASSWORD_PLACEHOLDER&Message={0}&Source={1}&StrackTrace={2}&OS={3}&KnightVersion={4}", msg, source, stackTrace, getOSVersion(), Assembly.GetExecutingAssembly().GetName().Version.ToString());
                byte[] bs = Encoding.UTF8.GetBytes(args);
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = bs.Length;

                Stream rs = req.GetRequestStream();
                rs.Write(bs, 0, bs.Length);
                rs.Close();

                WebResponse wr = req.GetResponse();
                Stream st = wr.GetResponseStream();
                StreamReader sr = new StreamReader(st, Encoding.Default);

                string serverMsg = sr.ReadToEnd();
                //serverMsg是服务器返回的数据

                sr.Close();
                st.Close();
                wr.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the reply text, or null on any exception. For GET or HEAD, HttpWebRequest
        /// refuses to open a request stream and throws, so those methods always yield null.
        /// </summary>
        public static string SendWebRequest(string url, string method, string par)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.KeepAlive = false;
                // A null body is sent as an empty one with Content-Length 0.
                if (par == null)
                {
                    par = string.Empty;
                }
                byte[] bs = Encoding.UTF8.GetBytes(par);
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = bs.Length;

                Stream rs = request.GetRequestStream();
                rs.Write(bs, 0, bs.Length);
                rs.Close();

                WebResponse wr = request.GetResponse();
                Stream st = wr.GetResponseStream();
                StreamReader sr = new StreamReader(st, Encoding.Default);

                string serverMsg = sr.ReadToEnd();
                //serverMsg是服务器返回的数据

                sr.Close();
                st.Close();
                wr.Close();
                return serverMsg;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps Environment.OSVersion major and minor numbers to a name, starting from "Windows
        /// XP". Versions 5.3 or 6.2 match no case and keep that default. Major 7 and above joins
        /// both numbers with no separator, so 10.0 becomes "Windows 100".
        /// </summary>
        public static string getOSVersion()
        {
            string ver = "Windows XP";
            Version _os = Environment.OSVersion.Version;

            if (_os.Major < 5)    // 仅查询到 2k 以上
            {
                ver = "Windows 9X";
            }
            else if (_os.Major < 6)
            {
                if (_os.Minor == 0) ver = "Windows 2000";
                if (_os.Minor == 1) ver = "Windows XP";
                if (_os.Minor == 2) ver = "Windows Server 2003";
            }
            else if (_os.Major == 6)
            {
                if (_os.Minor == 0) ver = "Windows Vista or Windows Server 2008"; //Windows Vista 或 Windows Server 2008
                if (_os.Minor == 1) ver = "Windows Server 2008 R2 or Windows 7";  //Windows Server 2008 R2 或 Windows 7
            }
            else
            {
                ver = "Windows " + _os.Major + _os.Minor;  //还不知道后续版本怎么反映
            }

            return ver;
        }

        /// <summary>
        /// Takes only the first interface in the order GetAllNetworkInterfaces returns, whatever
        /// its type, and returns "" when there is none. The address is hex digits without
        /// separators, such as "001A2B3C4D5E".
        /// </summary>
        public static string getMacAddr()
        {
            string result = string.Empty;
            NetworkInterface[] nets = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface item in nets)
            {
                result = item.GetPhysicalAddress().ToString();
                break;
            }
            return result;
        }

        public static string GetLocalIp()
        {
            // Uses the first address the resolver returns for the machine name, which may be IPv4
            // or IPv6.
            return Dns.GetHostAddresses(Environment.MachineName)[0].ToString();
        }
    }
}
