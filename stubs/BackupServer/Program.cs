// Stand-in for the backup server, another machine's program: answers the two ClientBackup pages KnightBack and Core call.
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Web;
using System.Xml;

namespace BackupServer
{
    /// <summary>
    /// BackupServer.exe &lt;port&gt; &lt;folder&gt;: listens on http://127.0.0.1:port/ClientBackup/.
    /// ServerMonitor.aspx lists this machine's TCP connections; MutualBackup2.aspx stores an uploaded
    /// file in folder, and sends a stored one back when asked by name (form field "file").
    /// The "ty" field is RSA encrypted with a key this stand-in doesn't have, so it is not checked,
    /// and the ports it carries can't be read: every connection is listed.
    /// </summary>
    class Program
    {
        static string _Folder;

        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: BackupServer.exe <port> <folder>");
                return 1;
            }
            _Folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(_Folder);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/ClientBackup/", int.Parse(args[0])));
            listener.Start();
            Console.WriteLine("BackupServer listening on 127.0.0.1:{0}, files in {1}", args[0], _Folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string page = Path.GetFileName(request.Url.AbsolutePath).ToLowerInvariant();
            Console.WriteLine("{0} {1}", request.HttpMethod, request.Url.AbsolutePath);
            if (page == "servermonitor.aspx")
            {
                Write(context.Response, "text/xml", Encoding.UTF8.GetBytes(Monitor()));
            }
            else if (page == "mutualbackup2.aspx" && request.ContentType != null && request.ContentType.StartsWith("multipart/form-data"))
            {
                string name = SaveUpload(request);
                Write(context.Response, "text/plain", Encoding.UTF8.GetBytes(name != null ? "true" : "false"));
            }
            else if (page == "mutualbackup2.aspx")
            {
                string file = HttpUtility.ParseQueryString(ReadText(request))["file"];
                string path = string.IsNullOrEmpty(file) ? null : Path.Combine(_Folder, Path.GetFileName(file));
                if (path == null || !File.Exists(path))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                Write(context.Response, "application/octet-stream", File.ReadAllBytes(path));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        /// <summary>
        /// /ServerMonitor/Status, then one SocketList/SocketInfo per local port holding a MonitorList
        /// (AIP, APort: this end; BIP, BPort: the other end) per connection.
        /// </summary>
        static string Monitor()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ServerMonitor");
            doc.AppendChild(root);
            Add(root, "Status", "true");
            XmlElement socketList = Add(root, "SocketList", null);
            foreach (TcpConnectionInformation conn in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections())
            {
                if (conn.State == TcpState.Listen)
                    continue;
                string port = conn.LocalEndPoint.Port.ToString();
                XmlElement socketInfo = (XmlElement)socketList.SelectSingleNode("SocketInfo[Port = '" + port + "']");
                if (socketInfo == null)
                {
                    socketInfo = Add(socketList, "SocketInfo", null);
                    Add(socketInfo, "Port", port);
                }
                XmlElement item = Add(socketInfo, "MonitorList", null);
                Add(item, "AIP", conn.LocalEndPoint.Address.ToString());
                Add(item, "APort", port);
                Add(item, "BIP", conn.RemoteEndPoint.Address.ToString());
                Add(item, "BPort", conn.RemoteEndPoint.Port.ToString());
            }
            return doc.OuterXml;
        }

        static XmlElement Add(XmlElement parent, string name, string text)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            if (text != null)
                e.InnerText = text;
            parent.AppendChild(e);
            return e;
        }

        /// <summary>
        /// Stores the first file part of a multipart/form-data body (as WebClient.UploadFile sends
        /// it) under its own file name; returns that name, or null when the body holds no file.
        /// </summary>
        static string SaveUpload(HttpListenerRequest request)
        {
            string boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9).Trim('"');
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            Encoding latin = Encoding.GetEncoding("iso-8859-1");
            string text = latin.GetString(body);
            int partStart = text.IndexOf(boundary);
            while (partStart >= 0)
            {
                int headerEnd = text.IndexOf("\r\n\r\n", partStart);
                if (headerEnd < 0)
                    return null;
                string header = text.Substring(partStart, headerEnd - partStart);
                int dataStart = headerEnd + 4;
                int dataEnd = text.IndexOf("\r\n" + boundary, dataStart);
                if (dataEnd < 0)
                    return null;
                int f = header.IndexOf("filename=\"");
                if (f >= 0)
                {
                    f += 10;
                    string name = Encoding.UTF8.GetString(latin.GetBytes(header.Substring(f, header.IndexOf('"', f) - f)));
                    name = Path.GetFileName(name.Replace('\\', '/'));
                    using (FileStream fs = File.Create(Path.Combine(_Folder, name)))
                    {
                        fs.Write(body, dataStart, dataEnd - dataStart);
                    }
                    Console.WriteLine("stored {0} ({1} bytes)", name, dataEnd - dataStart);
                    return name;
                }
                partStart = dataEnd + 2;
            }
            return null;
        }

        static string ReadText(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        static void Write(HttpListenerResponse response, string contentType, byte[] data)
        {
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }
    }
}
