/*
 * Sends hand-built SOAP 1.1 requests to the shared host's InService.asmx. Each system job is
 * checked against state the test sets up itself: a started process, an uninstall registry key, a
 * listening port, a changed admin password, or a remote desktop port. Call builds the envelope
 * with the user header, posts it, turns an HTTP error body into an exception and returns the
 * method's result element. Tests that touch the registry remove or restore what they added in
 * finally blocks.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// InService's system jobs (processes, software, disk and memory, ports, admin login, remote
    /// desktop port) called by SOAP through the 002 host; the host runs on this machine, so it
    /// sees this process, its ports and Mono's registry.
    /// </summary>
    public class SystemTests : IClassFixture<ServicesHost>
    {
        private const string UserName = "KnightWebServiceUserName";
        private const string Password = "<WEB_SERVICE_PASSWORD>";

        private readonly ServicesHost _Host;

        public SystemTests(ServicesHost host)
        {
            _Host = host;
        }

        /// <summary>InService method's result element (null when the result is null)</summary>
        private XmlElement Call(string method, params string[] args)
        {
            // args alternate element name and value, so ("pid", "42") becomes <pid>42</pid>. Only
            // values are escaped, and an odd count runs past the array.
            StringBuilder body = new StringBuilder();
            for (int i = 0; i < args.Length; i += 2)
                body.AppendFormat("<{0}>{1}</{0}>", args[i], SecurityElement.Escape(args[i + 1]));
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header>"
                + "<UserHeader xmlns=\"http://tempuri.org/\"><UserName>" + UserName + "</UserName><Password>"
                + SecurityElement.Escape(Password) + "</Password></UserHeader></soap:Header><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + body + "</" + method + "></soap:Body></soap:Envelope>";

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_Host.Url("InService.asmx"));
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // The SOAPAction header names the same operation in the tempuri.org namespace as the
            // body element.
            request.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
            byte[] data = Encoding.UTF8.GetBytes(envelope);
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);

            XmlDocument doc = new XmlDocument();
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                    doc.Load(stream);
            }
            catch (WebException e) when (e.Response != null)
            {
                // An error status still carries a response, and its body becomes the exception
                // message so a failing test shows the server's own error.
                using (Stream stream = e.Response.GetResponseStream())
                    throw new Exception(new StreamReader(stream).ReadToEnd());
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("t", "http://tempuri.org/");
            // The Response element must exist even when no Result element does, which is how a
            // null result comes back.
            Assert.NotNull(doc.SelectSingleNode("//t:" + method + "Response", ns));
            return (XmlElement)doc.SelectSingleNode("//t:" + method + "Result", ns);
        }

        [Fact]
        public void ProcessListShowsAProcessAndKillEndsIt()
        {
            // sleep 60 gives a process that lives long enough to be listed and then killed.
            Process sleep = Process.Start("sleep", "60");
            try
            {
                XmlElement list = Call("ProcList");
                bool found = false;
                foreach (XmlElement item in list.ChildNodes)
                {
                    if (item["Id"].InnerText == sleep.Id.ToString())
                    {
                        // Matches by id, then requires the reported name to be sleep.
                        found = item["Name"].InnerText == "sleep";
                    }
                }
                Assert.True(found);

                Assert.Equal("true", Call("ProcKill", "pid", sleep.Id.ToString()).InnerText);
                // A true from ProcKill is not enough on its own; the process also has to exit
                // within 5 s.
                Assert.True(sleep.WaitForExit(5000));
            }
            finally
            {
                if (!sleep.HasExited)
                    sleep.Kill();
            }
        }

        [Fact]
        public void SoftwareListReadsTheUninstallKeys()
        {
            string name = "KnightTest" + Guid.NewGuid().ToString("N");
            string path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + name;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                key.SetValue("DisplayName", name);
                key.SetValue("DisplayVersion", "1.2.3");
                // Flushed so the host, which reads the registry separately, sees the new key.
                key.Flush();
            }
            try
            {
                XmlElement list = Call("OsSoftList");
                XmlElement found = null;
                foreach (XmlElement item in list.ChildNodes)
                {
                    // Entries may lack a Name element, so it is checked for null first.
                    if (item["Name"] != null && item["Name"].InnerText == name)
                        found = item;
                }
                Assert.NotNull(found);
                Assert.Equal("1.2.3", found["Version"].InnerText);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(path);
            }
        }

        [Fact]
        public void DiskAndMemoryFigures()
        {
            // GetDiskUsedChart: one entry per drive, the root among them
            string disks = Call("GetDiskUsedChart").InnerText;
            // The root drive entry's free and total sizes are captured from the result string, and
            // the total must be positive.
            Match root = Regex.Match(disks, @"'Name':'/','TotalFreeSpace':([\d.,]+),'TotalSize':([\d.,]+),'VolumeLabel'");
            Assert.True(root.Success, disks);
            Assert.True(double.Parse(root.Groups[2].Value, NumberStyles.Any, CultureInfo.InvariantCulture) > 0);

            Match memory = Regex.Match(Call("PhyMemoryRecord").InnerText, "\"PhysicMemory\":([\\d.]+)");
            Assert.True(memory.Success);
            double used = double.Parse(memory.Groups[1].Value, CultureInfo.InvariantCulture);
            // PhysicMemory is read as a percentage in use, so it must lie strictly between 0 and
            // 100.
            Assert.True(used > 0 && used < 100);
        }

        [Fact]
        public void PortInUseIsFound()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 gets a free loopback port; IsUsedPort must say true while the listener holds
            // it and false after Stop.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.Equal("true", Call("IsUsedPort", "Port", port.ToString()).InnerText);
            }
            finally
            {
                listener.Stop();
            }
            Assert.Equal("false", Call("IsUsedPort", "Port", port.ToString()).InnerText);
        }

        [Fact]
        public void AdminLoginAcceptsOnlyTheStoredPassword()
        {
            // the host serves a copy of the web root: its Config\Knight.config may be changed
            Assert.Equal("true", Call("AdminEdit", "UserName", "admin", "PassWord", "Knight-pw1").InnerText);
            // The password just set by AdminEdit is accepted; a different password or a different
            // user name is refused.
            Assert.Equal("true", Call("AdminLogin", "UserName", "admin", "PassWord", "Knight-pw1").InnerText);
            Assert.Equal("false", Call("AdminLogin", "UserName", "admin", "PassWord", "Knight-pw2").InnerText);
            Assert.Equal("false", Call("AdminLogin", "UserName", "root", "PassWord", "Knight-pw1").InnerText);
        }

        [Fact]
        public void RemoteDesktopPortIsReadAndSetInTheRegistry()
        {
            const string tcp = @"SYSTEM\CurrentControlSet\Control\Terminal Server\Wds\rdpwd\Tds\tcp";
            const string rdp = @"SYSTEM\CurrentControlSet\Control\Terminal Server\WinStations\RDP-Tcp";
            bool existed;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Terminal Server"))
                existed = key != null;
            string before = Call("RemoteDesktopPort").InnerText;
            try
            {
                if (!existed)
                    Assert.Equal("3389", before);

                Assert.Equal("true", Call("RemoteDesktopPortEdt", "Port", "13389").InnerText);
                Assert.Equal("13389", Call("RemoteDesktopPort").InnerText);
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(rdp))
                    Assert.Equal(13389, key.GetValue("PortNumber"));
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(tcp))
                    Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("PortNumber"));
            }
            finally
            {
                if (existed)
                    Call("RemoteDesktopPortEdt", "Port", before);
                else
                    Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Control\Terminal Server");
            }
        }
    }
}
