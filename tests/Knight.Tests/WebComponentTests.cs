/*
 * These tests drive the Apache, Nginx and PHP configuration classes against real files and check
 * both their return values and the text they leave behind. The server tests write a small config
 * under a fresh temp folder and set a service ImagePath under HKLM that leads the controller to
 * that folder, so they need write access to HKLM. They then take a site through create, list,
 * edit, pause and delete. The PHP tests pass the php subfolder straight to PhpManager. The last
 * test serves a 7z package over loopback and installs it through the Nginx row of the SQLite
 * table.
 */
using System;
using System.Collections;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.SoftInstall;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Entity;
using Microsoft.Win32;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// Apache, Nginx and PHP managed through config files in a temp folder; the registry's service
    /// ImagePath points the controllers at that folder.
    /// </summary>
    public class WebComponentTests : IDisposable
    {
        /// <summary>
        /// The trailing backslash lets a bare service name be appended to form the full subkey
        /// path.
        /// </summary>
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder. The "N"
        /// format has no hyphens, so the only '-' in the name is the one after the prefix.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightweb-" + Guid.NewGuid().ToString("N"));

        public WebComponentTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Passing false makes a missing key a no-op, so the PHP tests, which set no ImagePath,
            // still dispose without error.
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Apache2.2", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "nginx", false);
            Directory.Delete(folder, true);
        }

        private static void SetImagePath(string service, string imagePath)
        {
            // CreateSubKey opens the key if it exists or creates it, writable either way. The
            // using block releases the handle.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + service))
            {
                // Windows stores service ImagePath values as expandable strings, so the value is
                // written the same way.
                key.SetValue("ImagePath", imagePath, RegistryValueKind.ExpandString);
            }
        }

        private string WriteConfig(string relativePath, params string[] lines)
        {
            // relativePath uses forward slashes, and Path.Combine keeps them. Windows accepts the
            // mixed separators.
            string path = Path.Combine(folder, relativePath);
            // This creates nested parents such as conf/extra before the write.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Every line, the last one included, ends in CRLF. Assertions that look for a whole
            // line between "\n" and "\r" depend on this.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        private WebSvrSites Apache()
        {
            // This is a minimal httpd.conf with one Listen, the rewrite LoadModule, a
            // DirectoryIndex inside IfModule, and an Include of the vhosts file.
            WriteConfig("conf/httpd.conf",
                "ServerRoot \"C:/Apache\"",
                "Listen 80",
                "LoadModule rewrite_module modules/mod_rewrite.so",
                "<IfModule dir_module>",
                "    DirectoryIndex index.html",
                "</IfModule>",
                "Include conf/extra/httpd-vhosts.conf");
            // The vhosts file starts with only a NameVirtualHost line. The test later reads site
            // entries, such as CustomLog, from it.
            WriteConfig("conf/extra/httpd-vhosts.conf", "NameVirtualHost *:80");
            // The quoted httpd.exe path sits in a bin subfolder and is followed by service
            // arguments. This is the value the Apache controller is given to find the folder.
            SetImagePath("Apache2.2", "\"" + folder + "\\bin\\httpd.exe\" -k runservice");
            // The registry value is set before the controller is constructed.
            return new WebSiteController(WebSvrType.Apache).WebSite;
        }

        private WebSvrSites Nginx()
        {
            WriteConfig("conf/nginx.conf",
                "worker_processes  1;",
                "http {",
                "    #gzip  on;",
                "    server {",
                "        listen       80;",
                "        server_name  localhost;",
                "        location / {",
                "            root   html;",
                "            index  index.html index.htm;",
                "        }",
                "    }",
                "}");
            // Unlike Apache, the Nginx ImagePath is unquoted, has no arguments, and names an exe
            // that sits directly in the folder above conf.
            SetImagePath("nginx", folder + "\\nginx.exe");
            return new WebSiteController(WebSvrType.Nginx).WebSite;
        }

        /// <summary>
        /// Paths here use backslashes. Apache reads them back with backslashes, while Nginx returns
        /// them joined with forward slashes.
        /// </summary>
        private WebSiteInfo Site(string name)
        {
            WebSiteInfo site = new WebSiteInfo();
            site.Name = name;
            site.Domain = "www." + name;
            site.SiteDir = folder + "\\www";
            site.SiteLogDir = folder + "\\logs";
            site.DefDoc = "index.html";
            // The default config listens on 80, so 8080 differs from it, and creating the site has
            // to add its own Listen line.
            site.Port = 8080;
            return site;
        }

        [Fact]
        public void ApacheSiteIsCreatedListedEditedStoppedAndDeletedInVhosts()
        {
            WebSvrSites sites = Apache();

            Assert.True(sites.WebSiteCrt(Site("a.test")));
            Assert.Equal(new ArrayList { "a.test" }, sites.Sites());
            // Bracketing the text with "\n" and "\r" shows that "Listen 8080" was written as a
            // whole line of its own.
            Assert.Contains("\nListen 8080\r", File.ReadAllText(Path.Combine(folder, "conf/httpd.conf")));

            WebSiteInfo info = sites.SiteInfo("a.test");
            Assert.Equal(8080, info.Port);
            Assert.Equal("www.a.test", info.Domain);
            Assert.Equal(folder.Replace("/", "\\") + "\\www", info.SiteDir);
            Assert.True(info.SiteStatus);
            // GetLogPath returns the log folder, not a log file inside it.
            Assert.Equal(folder.Replace("/", "\\") + "\\logs", sites.GetLogPath("a.test"));

            info.DefDoc = "index.php";
            // The edit reuses the object SiteInfo returned, with only DefDoc changed.
            Assert.True(sites.WebSiteEdt(info, "a.test"));
            Assert.Equal("index.php", sites.SiteInfo("a.test").DefDoc);
            // the edit passes back the error log file SiteInfo read: access lines keep their own file
            string vhosts = File.ReadAllText(Path.Combine(folder, "conf/extra/httpd-vhosts.conf"));
            // Only the part added after the folder uses '/', so for a folder such as
            // C:\Temp\knightweb-x the line holds C:\Temp\knightweb-x/logs/a.test-access.log.
            Assert.Contains("CustomLog \"" + folder + "/logs/a.test-access.log\" common", vhosts);

            // Pausing a site turns SiteStatus false but leaves it listed, which SiteExist
            // confirms.
            Assert.True(sites.WebSiteStatus("a.test", false));
            Assert.False(sites.SiteInfo("a.test").SiteStatus);
            Assert.True(sites.SiteExist("a.test"));

            Assert.True(sites.WebSiteDel("a.test"));
            Assert.Empty(sites.Sites());

            // a localhost site listens on 127.0.0.1: its port is the number after the colon
            Assert.True(sites.WebSiteCrt(Site("localhost")));
            Assert.Equal(8080, sites.SiteInfo("localhost").Port);
            // an httpd.conf with no Listen line still takes a new site
            WriteConfig("conf/httpd.conf", "ServerRoot \"C:/Apache\"");
            Assert.True(sites.WebSiteCrt(Site("b.test")));
            Assert.Equal(new ArrayList { "localhost", "b.test" }, sites.Sites());
        }

        [Fact]
        public void ApachePortAndDefaultDocumentAreReadAndChangedInHttpdConf()
        {
            WebSvrSites sites = Apache();

            // SvrPort reads the "Listen 80" line written by Apache().
            Assert.Equal(80, sites.SvrPort());
            Assert.True(sites.SvrPortEdt(8090));
            Assert.Equal(8090, sites.SvrPort());

            Assert.Equal("index.html", sites.GetDefDoc());
            // The whole space-separated list goes in as one string and comes back unchanged.
            Assert.True(sites.SvrDefDocEdt("index.php index.html"));
            Assert.Equal("index.php index.html", sites.GetDefDoc());
        }

        [Fact]
        public void ApacheRewriteModuleIsFoundAndSwitchedInHttpdConf()
        {
            Apache();
            // Apache() is called only for its config files and registry value. Rewrite switching
            // goes through the separate WebSvrController.
            WebSvr apache = new WebSvrController(WebSvrType.Apache).WebServer;
            string conf = Path.Combine(folder, "conf/httpd.conf");

            Assert.True(apache.RewriteExist());
            // Disabling prefixes the LoadModule line with '#'. The checks around it show the line
            // keeps its position and its CRLF ending.
            Assert.True(apache.DisabledRewrite());
            Assert.Contains("\n#LoadModule rewrite_module modules/mod_rewrite.so\r\n", File.ReadAllText(conf));
            Assert.False(apache.RewriteExist());
            // Enabling removes the '#' again, so the line reads as it did in the original file.
            Assert.True(apache.RewriteEnable());
            Assert.Contains("\nLoadModule rewrite_module modules/mod_rewrite.so\r\n", File.ReadAllText(conf));
            Assert.True(apache.RewriteExist());
        }

        [Fact]
        public void NginxSiteIsCreatedListedEditedStoppedAndDeletedInVhosts()
        {
            WebSvrSites sites = Nginx();

            Assert.True(sites.WebSiteCrt(Site("n.test")));
            Assert.Equal(new ArrayList { "n.test" }, sites.Sites());

            WebSiteInfo info = sites.SiteInfo("n.test");
            Assert.Equal(8080, info.Port);
            Assert.Equal("www.n.test", info.Domain);
            // Nginx joins paths with '/', so the site folder comes back as folder + "/www".
            Assert.Equal(folder + "/www", info.SiteDir);
            Assert.Equal("index.html", info.DefDoc);
            // the temp folder's name holds a '-'
            Assert.Equal(folder + "/logs/n.test.log", info.SiteLogDir);
            Assert.True(info.SiteStatus);

            WebSiteInfo edited = Site("m.test");
            edited.Port = 8081;
            edited.DefDoc = "index.php";
            // Editing under a new name renames the site: n.test disappears and only m.test is
            // listed.
            Assert.True(sites.WebSiteEdt(edited, "n.test"));
            Assert.Equal(new ArrayList { "m.test" }, sites.Sites());
            Assert.Equal(8081, sites.SiteInfo("m.test").Port);
            Assert.Equal("index.php", sites.SiteInfo("m.test").DefDoc);

            // pausing twice, then one start; a start of a running site leaves its conf as it is
            string conf = Path.Combine(folder, "conf", "vhosts", "m.test.conf");
            // This snapshot is taken while the site is running and after the edit. It is compared
            // with the file after the pause and start round trip.
            string running = File.ReadAllText(conf);
            Assert.True(sites.WebSiteStatus("m.test", false));
            // A second pause of a paused site still returns true.
            Assert.True(sites.WebSiteStatus("m.test", false));
            Assert.False(sites.SiteInfo("m.test").SiteStatus);
            Assert.True(sites.WebSiteStatus("m.test", true));
            Assert.True(sites.SiteInfo("m.test").SiteStatus);
            Assert.True(sites.WebSiteStatus("m.test", true));
            Assert.Equal(running, File.ReadAllText(conf));
            // The port survives the round trip, so the listen line was restored along with the
            // rest of the file.
            Assert.Equal(8081, sites.SiteInfo("m.test").Port);

            Assert.True(sites.WebSiteDel("m.test"));
            Assert.False(sites.SiteExist("m.test"));
        }

        [Fact]
        public void NginxPortAndDefaultDocumentAreReadAndChangedInNginxConf()
        {
            WebSvrSites sites = Nginx();

            // The port is read from the listen line inside the server block of nginx.conf.
            Assert.Equal(80, sites.SvrPort());
            Assert.True(sites.SvrPortEdt(8090));
            Assert.Equal(8090, sites.SvrPort());

            // The index value comes back without its trailing semicolon.
            Assert.Equal("index.html index.htm", sites.GetDefDoc());
            Assert.True(sites.SvrDefDocEdt("index.php index.html"));
            Assert.Equal("index.php index.html", sites.GetDefDoc());
        }

        [Fact]
        public void PhpExtensionsAreSwitchedInPhpIni()
        {
            // The ini holds one commented extension (mysql) and one active extension (mbstring).
            // There is no zip line.
            string ini = WriteConfig("php/php.ini",
                "[PHP]",
                ";extension=php_mysql.dll",
                "extension=php_mbstring.dll",
                "file_uploads = On");
            PhpManager php = new PhpManager(Path.Combine(folder, "php"));

            // Enabling MySQL strips the leading ';'.
            Assert.True(php.PhpExtendSetting(PhpExtend.MySQL, true));
            // Disabling MutilStr adds a leading ';'.
            Assert.True(php.PhpExtendSetting(PhpExtend.MutilStr, false));
            // Zip has no line in the ini, so the call returns false and nothing is added.
            Assert.False(php.PhpExtendSetting(PhpExtend.Zip, true));
            // The exact text shows the untouched lines and the CRLF endings are kept.
            Assert.Equal("[PHP]\r\nextension=php_mysql.dll\r\n;extension=php_mbstring.dll\r\nfile_uploads = On\r\n", File.ReadAllText(ini));
        }

        [Fact]
        public void ZendOptimizerIsFoundFromItsQuotedPathInPhpIni()
        {
            // The version is the part of the folder name after "Optimizer-", so this folder gives
            // 3.3.0.
            Directory.CreateDirectory(Path.Combine(folder, "Zend", "lib", "Optimizer-3.3.0"));
            WriteConfig("php/php.ini", "[PHP]", "[Zend]", "zend_extension_manager.optimizer_ts=\"" + folder + "\\Zend\\lib\\Optimizer-3.3.0\"");
            PhpManager php = new PhpManager(Path.Combine(folder, "php"));

            Assert.Equal("3.3.0", php.ZendVersion());
            // With lib in the path, ZendPath is the part before \lib, which here is folder\Zend.
            Assert.Equal(folder + "\\Zend", php.ZendPath());

            // PHP's install moves the optimizer into its ext folder, a path with no lib in it
            Directory.CreateDirectory(Path.Combine(folder, "php", "ext", "Zend_3.3.0"));
            WriteConfig("php/php.ini", "[PHP]", "[Zend]", "zend_extension_manager.optimizer_ts=\"" + folder + "\\php\\ext\\Zend_3.3.0\"");
            Assert.Equal(folder + "\\php\\ext\\Zend_3.3.0", php.ZendPath());
        }

        [Fact]
        public void PhpExtensionAlreadyInTheWantedStateKeepsItsLine()
        {
            string ini = WriteConfig("php/php.ini",
                "[PHP]",
                "extension=php_mysql.dll",
                "file_uploads = On");
            PhpManager php = new PhpManager(Path.Combine(folder, "php"));

            // MySQL is already enabled, so enabling it again returns true and leaves the line
            // alone.
            Assert.True(php.PhpExtendSetting(PhpExtend.MySQL, true));
            Assert.True(php.PhpExtendSetting(PhpExtend.MySQL, false));
            Assert.Equal("[PHP]\r\n;extension=php_mysql.dll\r\nfile_uploads = On\r\n", File.ReadAllText(ini));
        }
        /// <summary>
        /// This test needs 7z on the PATH and the application's SQLite database with an Nginx row
        /// in EnvironmentSoftList.
        /// </summary>
        [Fact]
        public void ServerPackageIsDownloadedFromItsRowAndUnpackedIntoItsFolder()
        {
            // the package: nginx.exe and conf\nginx.conf, packed with 7z
            string content = Path.Combine(folder, "package");
            Directory.CreateDirectory(Path.Combine(content, "conf"));
            File.WriteAllText(Path.Combine(content, "nginx.exe"), "MZ");
            File.WriteAllText(Path.Combine(content, "conf", "nginx.conf"), "#gzip  on;");
            // Run from the package folder, this packs nginx.exe and conf\nginx.conf under relative
            // names into an archive one level up.
            ProcessStartInfo pack = new ProcessStartInfo("7z", "a -t7z ../nginx-1.0.0.7z *");
            pack.WorkingDirectory = content;
            pack.UseShellExecute = false;
            pack.RedirectStandardOutput = true;
            // Reading stdout before WaitForExit keeps 7z from blocking on a full output pipe.
            using (Process p = Process.Start(pack)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
            byte[] archive = File.ReadAllBytes(Path.Combine(folder, "nginx-1.0.0.7z"));

            // a loopback server hands it out
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            server.Start();
            // Every request gets the same archive, whatever its path. When server.Stop is called,
            // GetContext throws and the loop ends inside the empty catch.
            Thread serving = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = server.GetContext();
                        context.Response.ContentLength64 = archive.Length;
                        context.Response.OutputStream.Write(archive, 0, archive.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            });
            // As a background thread, the server loop does not keep the test process alive.
            serving.IsBackground = true;
            serving.Start();

            // the Nginx row of EnvironmentSoftList points at it
            EnvironmentSoftListInfo row = new KnightConfig().GetEnvironmentSoft("Nginx");
            SqliteHelper.ExecSql("UPDATE EnvironmentSoftList SET SoftUrl=@u WHERE Id=@id",
                new SQLiteParameter("@u", string.Format("http://127.0.0.1:{0}/Knigth3/nginx-1.0.0.7z", port)), new SQLiteParameter("@id", row.Id));
            // The download cache under the application root is removed before the install and
            // again in finally.
            string cache = Path.Combine(StringUtility.GetAppRoot(), "DownloadTemp\\Nginx");
            string installPath = Path.Combine(folder, "soft");
            try
            {
                if (Directory.Exists(cache)) Directory.Delete(cache, true);

                // the same steps as WebSvrController.InstallSofts, whose service check ends at the host here
                EnvironmentSoftListInfo info = new KnightConfig().GetEnvironmentSoft("Nginx");
                Product product = new Product
                {
                    ProductName = info.SoftName,
                    ProductVer = info.SoftVersion,
                    ProductLink = new Uri(info.SoftUrl),
                    InstallType = info.SoftInstallType,
                    InstallArguments = info.SoftInstallArguments,
                    InstallDir = installPath
                };
                // Installer's constructor is non-public, so it is built by reflection from the
                // Product.
                Installer installer = (Installer)Activator.CreateInstance(typeof(Installer), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { product }, null);
                InstallManager manager = new InstallManager();
                manager.InstallerContexts(new InstallerContext(installer));
                // The install runs synchronously, so GlobalState is final when it is checked.
                manager.StartSynchronousInstallation();

                Assert.Equal(InstallationState.InstallCompleted, manager.GlobalState);
                // The files are unpacked into a subfolder of InstallDir named Nginx.
                Assert.Equal("MZ", File.ReadAllText(Path.Combine(installPath, "Nginx", "nginx.exe")));
                Assert.Equal("#gzip  on;", File.ReadAllText(Path.Combine(installPath, "Nginx", "conf", "nginx.conf")));
            }
            finally
            {
                // The original SoftUrl is written back even when the install or an assertion
                // fails.
                SqliteHelper.ExecSql("UPDATE EnvironmentSoftList SET SoftUrl=@u WHERE Id=@id", new SQLiteParameter("@u", row.SoftUrl), new SQLiteParameter("@id", row.Id));
                server.Stop();
                if (Directory.Exists(cache)) Directory.Delete(cache, true);
            }
        }
    }
}
