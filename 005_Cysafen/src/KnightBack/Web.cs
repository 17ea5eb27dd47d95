/*
 * Static HTTP helpers that report failure through their return value instead of throwing.
 * DownloadFile posts a form-encoded UTF-8 body and streams the reply into a file. SendWebRequest
 * reads a URL with the default request settings and returns the body text. PostWebRequest posts
 * the same kind of body and returns the reply as text. Failure gives false, null or an empty
 * string respectively.
 */
using System;
using System.IO;
using System.Net;
using System.Text;



namespace KnightBack
{
    public class Web
    {
        /// <summary>
        /// Returns true when url or local is empty, because the guarded block is skipped and no
        /// request is made; only an exception gives false, including a null par, which GetBytes
        /// rejects.
        /// </summary>
        public static bool DownloadFile(string url, string local, string par)
        {
            try
            {
                if (!string.IsNullOrEmpty(local) && !string.IsNullOrEmpty(url))
                {
                    byte[] param = Encoding.UTF8.GetBytes(par);
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // The length must be the UTF-8 byte count, not the character count: "a=é" is 3
                    // characters but 4 bytes.
                    request.ContentLength = param.Length;
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(param, 0, param.Length);
                    requestStream.Close();
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    if (response != null)
                    {
                        // Writing to local + ".tmp" first means an existing file at local is
                        // replaced only after the whole body has arrived; a failure midway leaves
                        // it untouched.
                        FileStream fs = new FileStream(local+".tmp", FileMode.Create, FileAccess.Write);
                        Stream stream = response.GetResponseStream();
                        byte[] buffer = new byte[8092];
                        Int64 read = 0;
                        int bytesRed = stream.Read(buffer, 0, buffer.Length);
                        while (bytesRed > 0)
                        {
                            read += bytesRed;
                            fs.Write(buffer, 0, bytesRed);
                            fs.Flush();
                            bytesRed = stream.Read(buffer, 0, buffer.Length);
                        }
                        fs.Close();
                        stream.Close();
                        response.Close();
                       
                        // File.Move throws when the destination already exists, so the old file is
                        // deleted first.
                        if (File.Exists(local))
                        {
                            File.Delete(local);
                        }
                        File.Move(local+".tmp", local);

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
        /// For http URLs the default method is GET; a non-success status makes GetResponse throw,
        /// so it also yields null.
        /// </summary>
        public static string SendWebRequest(string url)
        {
            try
            {
                System.Net.WebRequest request = System.Net.WebRequest.Create(url);
                System.Net.WebResponse response = request.GetResponse();
                System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());
                string text = reader.ReadToEnd();
                reader.Close();
                return text;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Failure gives an empty string, so a caller cannot take it for a server reply.
        /// </summary>
        public static string PostWebRequest(string postUrl, string par)
        {
            string res = string.Empty;
            try
            {
                byte[] param = Encoding.UTF8.GetBytes(par);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = param.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(param, 0, param.Length);
                requestStream.Close();
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // The reply is decoded as UTF-8 whatever charset the server declares.
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                res = sr.ReadToEnd();
                sr.Close();
                response.Close();
                requestStream.Close();
            }
            catch (Exception)
            {
                res = string.Empty;
            }
            return res;
        }
    }
}
