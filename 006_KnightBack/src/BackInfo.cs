/*
 * Provides a plain mutable record and static HTTP helpers built on HttpWebRequest. The record
 * holds an id, file name, status, path, an untyped control reference and a URL. Web offers three
 * calls. DownloadFile POSTs form data and saves the response body to a file through a temporary
 * copy. SendWebRequest GETs a URL as text. PostWebRequest POSTs form data and returns the body as
 * text. The helpers share no state, and each reports failure through its return value rather than
 * by throwing.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
namespace KnightBack
{
    /// <summary>
    /// Every property only reads and writes its backing field with no validation, so Id and Status
    /// accept any int and the strings may be null.
    /// </summary>
    public class BackInfo
    {
        //实现客户端备份Model
        private int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        private int _Status;

        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        private string _BackPath;

        public string BackPath
        {
            get { return _BackPath; }
            set { _BackPath = value; }
        }
        /// <summary>
        /// Typed as object, so code reading it must cast the value back to whatever type was
        /// stored.
        /// </summary>
        private object _Control;

        public object Control
        {
            get { return _Control; }
            set { _Control = value; }
        }
        private string _Url;

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
    }
    public class Web
    {
        #region 以Get方式获取网页内容
        /// <summary>
        /// Sends par as a UTF-8 form-encoded POST body, even though it sits in the Get region, and
        /// streams the response into local. Returns true without touching the network when url or
        /// local is null or empty. Any exception yields false, including one from a null par or a
        /// failed request.
        /// </summary>
        public static bool DownloadFile(string url, string local, string par)
        {
            try
            {
                if (!String.IsNullOrEmpty(url) && !String.IsNullOrEmpty(local))
                {

                    byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(par);
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = requestBytes.Length;
                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(requestBytes, 0, requestBytes.Length);
                    requestStream.Close();
                    HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                    if (rsp != null)
                    {
                        // The body is written to local + ".tmp" first, and local is replaced only
                        // after the whole stream is copied, so a download that throws midway
                        // leaves an existing local file as it was.
                        FileStream fs = new FileStream(local + ".tmp", FileMode.Create, FileAccess.Write);
                        Stream st = rsp.GetResponseStream();

                        byte[] buf = new byte[8092];

                        int n = st.Read(buf, 0, buf.Length);
                        // Read returns 0 only at end of stream, so the loop copies chunks of at
                        // most buf.Length bytes until the body is exhausted.
                        while (n > 0)
                        {
                            fs.Write(buf, 0, n);
                            fs.Flush();
                            n = st.Read(buf, 0, buf.Length);
                        }

                        fs.Close();
                        st.Close();
                        rsp.Close();

                        // File.Move throws when the target already exists, so the old file is
                        // deleted before the temporary file takes its name.
                        if (File.Exists(local))
                        {
                            File.Delete(local);
                        }
                        File.Move(local + ".tmp", local);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Plain GET whose StreamReader uses its default UTF-8 decoding; null, not an empty string,
        /// signals failure.
        /// </summary>
        public static string SendWebRequest(string url)
        {
            try
            {
                WebRequest webrequest = WebRequest.Create(url);
                WebResponse webresponse = webrequest.GetResponse();
                StreamReader sr = new StreamReader(webresponse.GetResponseStream());
                string picUrl = sr.ReadToEnd();
                sr.Close();
                return picUrl;
            }
            catch
            {
                return null;
            }

        }
        #endregion

        #region 以POST方式获取网页内容
        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="postUrl">发送请求的目标Url</param>
        /// <param name="par">发送请求的参数，Post方式，多个请用&符号相连</param>
        public static string PostWebRequest(string postUrl, string par)
        {
            // Starts empty and is reset to empty on any exception, so a failed request and an
            // empty body look the same; PortMonitoring handles both with IsNullOrEmpty.
            string retString = string.Empty;
            try
            {
                // par is sent as is, so callers must URL-encode values themselves, as
                // PortMonitoring does for its ty parameter.
                byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(par);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = requestBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();

                HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                StreamReader sr = new StreamReader(res.GetResponseStream(), System.Text.Encoding.UTF8);
                retString = sr.ReadToEnd();
                sr.Close();
                res.Close();
                requestStream.Close();
            }
            catch (Exception)
            {
                retString = string.Empty;
            }

            return retString;
        }
        #endregion



    }
}
