using System;
using System.Collections;
using System.IO;
using Cysafen.Knight.Core;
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
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightweb-" + Guid.NewGuid().ToString("N"));

        public WebComponentTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Apache2.2", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "nginx", false);
            Directory.Delete(folder, true);
        }

        private static void SetImagePath(string service, string imagePath)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + service))
            {
                key.SetValue("ImagePath", imagePath, RegistryValueKind.ExpandString);
            }
        }

        private string WriteConfig(string relativePath, params string[] lines)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        private WebSvrSites Apache()
        {
            WriteConfig("conf/httpd.conf",
                "ServerRoot \"C:/Apache\"",
                "Listen 80",
                "LoadModule rewrite_module modules/mod_rewrite.so",
                "<IfModule dir_module>",
                "    DirectoryIndex index.html",
                "</IfModule>",
                "Include conf/extra/httpd-vhosts.conf");
            WriteConfig("conf/extra/httpd-vhosts.conf", "NameVirtualHost *:80");
            SetImagePath("Apache2.2", "\"" + folder + "\\bin\\httpd.exe\" -k runservice");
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
            SetImagePath("nginx", folder + "\\nginx.exe");
            return new WebSiteController(WebSvrType.Nginx).WebSite;
        }

        private WebSiteInfo Site(string name)
        {
            WebSiteInfo site = new WebSiteInfo();
            site.Name = name;
            site.Domain = "www." + name;
            site.SiteDir = folder + "\\www";
            site.SiteLogDir = folder + "\\logs";
            site.DefDoc = "index.html";
            site.Port = 8080;
            return site;
        }

        [Fact]
        public void ApacheSiteIsCreatedListedEditedStoppedAndDeletedInVhosts()
        {
            WebSvrSites sites = Apache();

            Assert.True(sites.WebSiteCrt(Site("a.test")));
            Assert.Equal(new ArrayList { "a.test" }, sites.Sites());
            Assert.Contains("\nListen 8080\r", File.ReadAllText(Path.Combine(folder, "conf/httpd.conf")));

            WebSiteInfo info = sites.SiteInfo("a.test");
            Assert.Equal(8080, info.Port);
            Assert.Equal("www.a.test", info.Domain);
            Assert.Equal(folder.Replace("/", "\\") + "\\www", info.SiteDir);
            Assert.True(info.SiteStatus);
            Assert.Equal(folder.Replace("/", "\\") + "\\logs", sites.GetLogPath("a.test"));

            info.DefDoc = "index.php";
            Assert.True(sites.WebSiteEdt(info, "a.test"));
            Assert.Equal("index.php", sites.SiteInfo("a.test").DefDoc);

            Assert.True(sites.WebSiteStatus("a.test", false));
            Assert.False(sites.SiteInfo("a.test").SiteStatus);
            Assert.True(sites.SiteExist("a.test"));

            Assert.True(sites.WebSiteDel("a.test"));
            Assert.Empty(sites.Sites());
        }

        [Fact]
        public void ApachePortAndDefaultDocumentAreReadAndChangedInHttpdConf()
        {
            WebSvrSites sites = Apache();

            Assert.Equal(80, sites.SvrPort());
            Assert.True(sites.SvrPortEdt(8090));
            Assert.Equal(8090, sites.SvrPort());

            Assert.Equal("index.html", sites.GetDefDoc());
            Assert.True(sites.SvrDefDocEdt("index.php index.html"));
            Assert.Equal("index.php index.html", sites.GetDefDoc());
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
            Assert.Equal(folder + "/www", info.SiteDir);
            Assert.Equal("index.html", info.DefDoc);
            Assert.True(info.SiteStatus);

            WebSiteInfo edited = Site("m.test");
            edited.Port = 8081;
            edited.DefDoc = "index.php";
            Assert.True(sites.WebSiteEdt(edited, "n.test"));
            Assert.Equal(new ArrayList { "m.test" }, sites.Sites());
            Assert.Equal(8081, sites.SiteInfo("m.test").Port);
            Assert.Equal("index.php", sites.SiteInfo("m.test").DefDoc);

            Assert.True(sites.WebSiteStatus("m.test", false));
            Assert.False(sites.SiteInfo("m.test").SiteStatus);
            Assert.True(sites.WebSiteStatus("m.test", true));
            Assert.True(sites.SiteInfo("m.test").SiteStatus);
            Assert.Equal(8081, sites.SiteInfo("m.test").Port);

            Assert.True(sites.WebSiteDel("m.test"));
            Assert.False(sites.SiteExist("m.test"));
        }

        [Fact]
        public void NginxPortAndDefaultDocumentAreReadAndChangedInNginxConf()
        {
            WebSvrSites sites = Nginx();

            Assert.Equal(80, sites.SvrPort());
            Assert.True(sites.SvrPortEdt(8090));
            Assert.Equal(8090, sites.SvrPort());

            Assert.Equal("index.html index.htm", sites.GetDefDoc());
            Assert.True(sites.SvrDefDocEdt("index.php index.html"));
            Assert.Equal("index.php index.html", sites.GetDefDoc());
        }

        [Fact]
        public void PhpExtensionsAreSwitchedInPhpIni()
        {
            string ini = WriteConfig("php/php.ini",
                "[PHP]",
                ";extension=php_mysql.dll",
                "extension=php_mbstring.dll",
                "file_uploads = On");
            PhpManager php = new PhpManager(Path.Combine(folder, "php"));

            Assert.True(php.PhpExtendSetting(PhpExtend.MySQL, true));
            Assert.True(php.PhpExtendSetting(PhpExtend.MutilStr, false));
            Assert.False(php.PhpExtendSetting(PhpExtend.Zip, true));
            Assert.Equal("[PHP]\r\nextension=php_mysql.dll\r\n;extension=php_mbstring.dll\r\nfile_uploads = On\r\n", File.ReadAllText(ini));
        }

        [Fact]
        public void PhpExtensionAlreadyInTheWantedStateKeepsItsLine()
        {
            string ini = WriteConfig("php/php.ini",
                "[PHP]",
                "extension=php_mysql.dll",
                "file_uploads = On");
            PhpManager php = new PhpManager(Path.Combine(folder, "php"));

            Assert.True(php.PhpExtendSetting(PhpExtend.MySQL, true));
            Assert.True(php.PhpExtendSetting(PhpExtend.MySQL, false));
            Assert.Equal("[PHP]\r\n;extension=php_mysql.dll\r\nfile_uploads = On\r\n", File.ReadAllText(ini));
        }
    }
}
