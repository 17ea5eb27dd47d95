/*
 * Runs the services web root in a separate host process, shared by all tests of the class, and
 * calls the services over SOAP. ServicesHost finds the solution root, copies the service pages,
 * config and bin folder into a temp web root and picks a free loopback port. It then runs the
 * start script with the port and folder settings, and polls the WSDL until the site answers.
 * ServicesTests gets the host through IClassFixture, builds SOAP 1.1 envelopes with a UserHeader
 * and turns SOAP faults into SoapFault. Some tests call service classes in-process instead.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using Cysafen.Knight.Core.KnightConfig;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// The 002 web root (a copy, so the services' writes stay in a temp folder) served by
    /// stubs/iis/start.sh on a free port for the tests of one class.
    /// </summary>
    public class ServicesHost : IDisposable
    {
        public readonly int Port;
        /// <summary>temp folder of the host, deleted with it</summary>
        public readonly string Dir;
        private readonly Process _Host;

        public ServicesHost()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until the folder holding Knight.sln is found.
            while (!File.Exists(Path.Combine(root, "Knight.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            string web = Path.Combine(root, "002_CysafenKnightInnerService");
            Dir = Path.Combine(Path.GetTempPath(), "knight-svc-" + Guid.NewGuid().ToString("N"));
            string webRoot = Path.Combine(Dir, "web");
            Directory.CreateDirectory(webRoot);
            foreach (string file in Directory.GetFiles(web))
            {
                string ext = Path.GetExtension(file);
                // Only the top-level .asmx, .asax and .config files are copied, together with the
                // bin tree below.
                if (ext == ".asmx" || ext == ".asax" || ext == ".config")
                    File.Copy(file, Path.Combine(webRoot, Path.GetFileName(file)));
            }
            CopyDir(Path.Combine(web, "bin"), Path.Combine(webRoot, "bin"));

            // Binding to port 0 lets the OS choose a free port. It is read and released so the
            // host can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The script path is quoted for spaces, and the port is passed as its only argument.
            ProcessStartInfo psi = new ProcessStartInfo("sh", "\"" + Path.Combine(root, "stubs", "iis", "start.sh") + "\" " + Port);
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["KNIGHT_WEBROOT"] = webRoot;
            // The web root and a state folder are both inside Dir, so Dispose removes whatever the
            // host wrote.
            psi.EnvironmentVariables["KNIGHT_IIS_STATE"] = Path.Combine(Dir, "state");
            _Host = Process.Start(psi);

            // 第一次请求时 ASP.NET 才编译并启动站点
            DateTime end = DateTime.Now.AddMinutes(3);
            while (true)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        // A WSDL answer containing wsdl:definitions means the site has compiled
                        // and is serving.
                        if (client.DownloadString(Url("ResourcesCenter.asmx?wsdl")).Contains("wsdl:definitions"))
                            break;
                    }
                }
                catch (WebException)
                {
                    // Failures are retried every 500 ms until the host process exits or three
                    // minutes pass.
                    if (_Host.HasExited || DateTime.Now > end)
                    {
                        // A constructor that throws leaves no fixture instance to dispose, so the
                        // temp folder and host are cleaned up here before rethrowing.
                        Dispose();
                        throw;
                    }
                    Thread.Sleep(500);
                }
            }
        }

        public string Url(string path)
        {
            return "http://127.0.0.1:" + Port + "/" + path;
        }

        private static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        public void Dispose()
        {
            if (!_Host.HasExited)
            {
                // SIGTERM: the script stops nginx and fastcgi-mono-server4 with it
                Process.Start("kill", "-TERM " + _Host.Id).WaitForExit();
                // Waits up to 30 seconds for the script to finish its shutdown before the folder
                // is deleted.
                _Host.WaitForExit(30000);
            }
            Directory.Delete(Dir, true);
        }
    }

    public class ServicesTests : IClassFixture<ServicesHost>
    {
        // What KnightSoapExtension compares (kept as written in the code)
        private const string UserName = "KnightWebServiceUserName";
        private const string Password = "<WEB_SERVICE_PASSWORD>";

        private readonly ServicesHost _Host;

        public ServicesTests(ServicesHost host)
        {
            _Host = host;
        }

        /// <summary>
        /// Posts a SOAP 1.1 call with a UserHeader; returns the method's result element (null
        /// when the result is null) or throws the fault's text.
        /// </summary>
        private XmlElement Call(string service, string method, string password, params string[] args)
        {
            StringBuilder body = new StringBuilder();
            // args are name/value pairs, so their count must be even. Values are XML-escaped and
            // names are used as element names.
            for (int i = 0; i < args.Length; i += 2)
                body.AppendFormat("<{0}>{1}</{0}>", args[i], SecurityElement.Escape(args[i + 1]));
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header>"
                + "<UserHeader xmlns=\"http://tempuri.org/\"><UserName>" + UserName + "</UserName><Password>"
                + SecurityElement.Escape(password) + "</Password></UserHeader></soap:Header><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + body + "</" + method + "></soap:Body></soap:Envelope>";

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_Host.Url(service + ".asmx"));
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // The SOAPAction header carries the namespace plus the method name, in quotes as SOAP
            // 1.1 sends it.
            request.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
            byte[] data = Encoding.UTF8.GetBytes(envelope);
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            XmlDocument doc = new XmlDocument();
            using (response)
            using (Stream stream = response.GetResponseStream())
                doc.Load(stream);

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("t", "http://tempuri.org/");
            XmlNode fault = doc.SelectSingleNode("//soap:Fault/faultstring", ns);
            // A fault is turned into SoapFault whatever the status code, so tests can assert on
            // the server's message.
            if (fault != null)
                throw new SoapFault(fault.InnerText);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.NotNull(doc.SelectSingleNode("//t:" + method + "Response", ns));
            // A null result has no Result element, so the method returns null.
            return (XmlElement)doc.SelectSingleNode("//t:" + method + "Result", ns);
        }

        private class SoapFault : Exception
        {
            public SoapFault(string message) : base(message) { }
        }

        [Fact]
        public void CallsNeedTheUserHeader()
        {
            string dir = Path.Combine(_Host.Dir, "downloads");
            // A successful call creates the download folder.
            Call("ResourcesCenter", "SetDownloadSettings", Password, "defaultPath", dir, "isInstall", "1", "isDelete", "0");
            Assert.True(Directory.Exists(dir));

            SoapFault fault = Assert.Throws<SoapFault>(() =>
                Call("ResourcesCenter", "SetDownloadSettings", "wrong", "defaultPath", dir + "2", "isInstall", "0", "isDelete", "1"));
            // The wrong password is refused with a fault, and the refused call must not create its
            // folder.
            Assert.Contains("用户名、密码错误", fault.Message);

            // The settings come back comma-joined: path, install flag, delete flag.
            Assert.Equal(dir + ",1,0", Call("ResourcesCenter", "GetDownloadSettings", Password).InnerText);
            Assert.False(Directory.Exists(dir + "2"));

            // the password is a setting of Web.config: a new one holds once the site has restarted
            string config = Path.Combine(_Host.Dir, "web", "Web.config");
            string saved = File.ReadAllText(config);
            // The password is stored XML-escaped in Web.config. Changing the file makes ASP.NET
            // restart the site, after which only the new value works.
            File.WriteAllText(config, saved.Replace("value=\"&lt;WEB_SERVICE_PASSWORD&gt;\"", "value=\"changed\""));
            try
            {
                Assert.True(Answers("changed"));
                Assert.Throws<SoapFault>(() => Call("ResourcesCenter", "GetDownloadSettings", Password));
            }
            finally
            {
                File.WriteAllText(config, saved);
                // Waits until the restored file has been picked up, so later tests see the
                // original password.
                Assert.True(Answers(Password));
            }
        }

        /// <summary>Whether a call with this password is answered within a minute</summary>
        private bool Answers(string password)
        {
            // 120 tries 500 ms apart make about a minute. Any exception, whether a fault or a
            // restarting site, counts as not yet.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    Call("ResourcesCenter", "GetDownloadSettings", password);
                    return true;
                }
                catch (Exception)
                {
                    Thread.Sleep(500);
                }
            }
            return false;
        }

        [Fact]
        public void ServicesLogIsKeptWhenItCannotBeSent()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log-file.txt");
            // The ampersand and line break check that the file is left byte for byte.
            File.WriteAllText(log, "a & b = c\r\n");
            try
            {
                // the vendor's server can't be reached here
                Cysafen.Knight.InnerService.Common common = new Cysafen.Knight.InnerService.Common();
                // as InService's constructor does
                common.Init();
                // SendLog reports failure when the log cannot be delivered, and the file must then
                // stay as it was.
                Assert.False(common.SendLog());
                Assert.Equal("a & b = c\r\n", File.ReadAllText(log));
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void SecurityLogIsKeptInTheConfigDatabase()
        {
            // Knight.cdb through SqliteHelper: the host must find libe_sqlite3.so beside System.Data.SQLite
            string entry = "test-" + Guid.NewGuid().ToString("N");
            // The unique entry must then show up among the logs read back.
            Call("SecService", "AppendLog", Password, "str", entry);
            Assert.Contains(entry, Call("SecService", "GetLogs", Password).InnerText);
        }

        [Fact]
        public void SettingsOfTheConfigDatabaseAreReadBackAsSet()
        {
            // Knight.cdb holds the MySQL connection
            Assert.Equal("true", Call("InService", "MySQLConfigureExist", Password).InnerText);

            // A null result means no IIS default path is stored yet.
            XmlElement old = Call("InService", "GetSiteDefaultPath", Password, "type", "IIS");
            try
            {
                Call("InService", "SetSiteDefaultPath", Password, "type", "IIS", "path", @"D:\sites1");
                // The second write must replace the first, so the read returns the second path.
                Call("InService", "SetSiteDefaultPath", Password, "type", "IIS", "path", @"D:\sites2");
                Assert.Equal(@"D:\sites2", Call("InService", "GetSiteDefaultPath", Password, "type", "IIS").InnerText);
            }
            finally
            {
                if (old == null)
                    SqliteHelper.ExecSql("DELETE FROM EnvironmentConfig WHERE Type=@t AND Key=@k", new SQLiteParameter("@t", "IIS"), new SQLiteParameter("@k", "SiteDefaultPath"));
                else
                    Call("InService", "SetSiteDefaultPath", Password, "type", "IIS", "path", old.InnerText);
            }
        }

        [Fact]
        public void SiteDatabaseNoteKeepsItsTypeAndASiteWithoutOneHasNone()
        {
            // Site.xml in the host's working folder, its web root
            Assert.Equal("true", Call("DbService", "CreXmlDoc", Password, "type", "MySQL", "dbName", "shop", "dbUser", "shopuser", "dbPwd", "pw").InnerText);
            // The note file keeps the database type given in the call.
            Assert.Contains("DbType=\"MySQL\"", File.ReadAllText(Path.Combine(_Host.Dir, "web", "Site.xml")));
            // A site with no note reports false.
            Assert.Equal("false", Call("DbService", "GetDbInfo", Password, "type", "MySQL", "SiteName", "nosite.example").InnerText);
        }

        [Fact]
        public void MessagesOfADownloadThreadAreReadAndCleared()
        {
            // The download server can't be reached here: the thread ends with "error"
            string thName = Call("ResourcesCenter", "StartDownloadSoft", Password, "softId", "test-" + Guid.NewGuid().ToString("N")).InnerText;
            string msg = null;
            // Polls up to 120 times, 500 ms apart, until the thread's message reads "error".
            // GetMsg gives no result while there is no message.
            for (int i = 0; i < 120 && msg != "error"; i++)
            {
                Thread.Sleep(500);
                XmlElement result = Call("ResourcesCenter", "GetMsg", Password, "thName", thName);
                msg = result == null ? null : result.InnerText;
            }
            Assert.Equal("error", msg);

            Call("ResourcesCenter", "ClearMsg", Password, "thName", thName);
            // After ClearMsg the thread has no message, so Call returns null.
            Assert.Null(Call("ResourcesCenter", "GetMsg", Password, "thName", thName));
        }
    }
}
