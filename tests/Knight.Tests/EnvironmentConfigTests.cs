/*
 * Drives the client's web-server environment screens and dialogs on Apache and Nginx config files
 * written into a temp folder for each test. Each test writes a config file and points the
 * service's ImagePath registry value at that folder, so the code under test finds the files
 * through the registry. It then opens the form, sets private controls reached by reflection,
 * clicks buttons, and checks the rewritten files. Message boxes are answered by a WinForms timer
 * that polls the open forms while the click blocks. Dispose removes the service keys and the
 * folder, and changed rows in Knight.cdb are put back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Cysafen.Knight.Main4;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig;
using Microsoft.Win32;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// The Apache and Nginx environment screens and their dialogs under Xvfb, on config files in a
    /// temp folder that the registry's service ImagePath points at.
    /// </summary>
    [Collection("Client")]
    public class EnvironmentConfigTests : IDisposable
    {
        /// <summary>
        /// The path is relative to HKLM, and service names are appended to it.
        /// </summary>
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightenv-" + Guid.NewGuid().ToString("N"));

        public EnvironmentConfigTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The false argument keeps a missing key from throwing, because not every test creates
            // all three keys.
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Apache2.2", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "nginx", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Serv-U", false);
            Directory.Delete(folder, true);
        }

        private static T Field<T>(object owner, string name)
        {
            // Controls are private designer fields, so they are read by name with non-public
            // instance binding. A wrong name makes GetField return null, and the call then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Runs the action; a message box it opens is answered OK and its text returned (null when none opened).
        /// </summary>
        private static string AnsweringMessageBox(Action action)
        {
            string shown = null;
            // A WinForms timer ticks on the UI thread inside the message box's modal loop, so it
            // can close the box while the action is still blocked in it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    // The box is matched by type name, and its text is read from its private
                    // msgbox_text field.
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        timer.Stop();
                        shown = (string)open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open);
                        // Setting DialogResult before Close makes the modal call return OK.
                        open.DialogResult = DialogResult.OK;
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Also stopped here because no box may open at all; shown then stays null.
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        private string WriteConfig(string relativePath, params string[] lines)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Lines are joined with CRLF and the file ends with one, which the assertions rely on
            // when they look for text between a newline and a carriage return.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        private static void SetImagePath(string service, string imagePath)
        {
            // CreateSubKey also opens an existing key, so a second call overwrites ImagePath.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + service))
            {
                // ExpandString is the registry type used for service ImagePath values.
                key.SetValue("ImagePath", imagePath, RegistryValueKind.ExpandString);
            }
        }

        private string Apache()
        {
            // A minimal httpd.conf: a Listen line for the port, the headers module commented out
            // for the gzip test, and DirectoryIndex inside an IfModule block for the default
            // document.
            string conf = WriteConfig("conf/httpd.conf",
                "ServerRoot \"C:/Apache\"",
                "Listen 80",
                "#LoadModule headers_module modules/mod_headers.so",
                "LoadModule rewrite_module modules/mod_rewrite.so",
                "<IfModule dir_module>",
                "    DirectoryIndex index.html",
                "</IfModule>");
            // A quoted exe path followed by arguments, as a service command line. The bin folder
            // it names sits beside the conf folder written above.
            SetImagePath("Apache2.2", "\"" + folder + "\\bin\\httpd.exe\" -k runservice");
            return conf;
        }

        private string Nginx()
        {
            // gzip is commented out, and listen and index sit inside a server block. The exact
            // spacing is kept because the assertions match these lines whitespace and all.
            string conf = WriteConfig("conf/nginx.conf",
                "worker_processes  1;",
                "http {",
                "    #gzip  on;",
                "    server {",
                "        listen       80;",
                "        location / {",
                "            root   html;",
                "            index  index.html index.htm;",
                "        }",
                "    }",
                "}");
            // An unquoted path with no arguments, unlike the Apache command line.
            SetImagePath("nginx", folder + "\\nginx.exe");
            return conf;
        }

        [Fact]
        public void ApacheSettingsDialogChangesPortAndDefaultDocument()
        {
            string conf = Apache();
            // As used in these tests, 2 opens the dialog on Apache's files and 3 on Nginx's, as
            // the values read back show.
            using (WebServerConfig dialog = new WebServerConfig(2))
            {
                dialog.Show();
                // Showing the form fills the boxes from httpd.conf, as the next two checks
                // confirm.
                Assert.Equal("80", Field<TextBox>(dialog, "txtPort").Text);
                Assert.Equal("index.html", Field<TextBox>(dialog, "txtDefDoc").Text);

                Field<TextBox>(dialog, "txtPort").Text = "8088";
                Field<TextBox>(dialog, "txtDefDoc").Text = "index.php index.html";
                // PerformClick stays blocked in the message box until the timer answers it.
                Assert.Contains("设置成功", AnsweringMessageBox(() => Field<Button>(dialog, "btnOK").PerformClick()));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            string httpd = File.ReadAllText(conf);
            // The newline before and the carriage return after show that the whole Listen line was
            // replaced, not added to.
            Assert.Contains("\nListen 8088\r", httpd);
            Assert.Contains("DirectoryIndex index.php index.html", httpd);
        }

        [Fact]
        public void NginxSettingsDialogChangesPortDefaultDocumentAndPhp()
        {
            string conf = Nginx();
            // Nginx's PHP folder is the EnvironmentConfig(nginx, PhpPath) row of Knight.cdb
            WriteConfig("php/php-cgi.exe", "MZ");
            string ini = WriteConfig("php/php.ini", "[PHP]", "file_uploads = On", "upload_max_filesize = 2M", ";extension=php_mysql.dll");
            KnightConfig config = new KnightConfig();
            // The previous value, or null when there is no row, decides between insert and edit
            // now, and between delete and restore in the finally block.
            string oldPhpPath = config.GetEnvironmentConfig("nginx", "PhpPath");
            if (oldPhpPath == null)
                config.InsertEnvironmentConfig("nginx", "PhpPath", Path.Combine(folder, "php"));
            else
                config.EditEnvironmentConfig("nginx", "PhpPath", Path.Combine(folder, "php"));
            try
            {
                using (WebServerConfig dialog = new WebServerConfig(3))
                {
                    dialog.Show();
                    Assert.Equal("80", Field<TextBox>(dialog, "txtPort").Text);
                    Assert.Equal("index.html index.htm", Field<TextBox>(dialog, "txtDefDoc").Text);
                    // The upload size shows without the M suffix of upload_max_filesize.
                    Assert.Equal("2", Field<TextBox>(dialog, "txtUploadSize").Text);
                    Assert.True(Field<CheckBox>(dialog, "chkFileUpload").Checked);

                    Field<ComboBox>(dialog, "cboPhpExtend").SelectedItem = "MySQL";
                    // Turning on the extension is checked after the dialog closes: the semicolon
                    // before the extension line in php.ini must be gone.
                    Assert.Equal("开启MySQL扩展成功", AnsweringMessageBox(() => Field<Button>(dialog, "btnExtendOpen").PerformClick()));

                    Field<TextBox>(dialog, "txtPort").Text = "8089";
                    Field<TextBox>(dialog, "txtDefDoc").Text = "index.php";
                    Field<CheckBox>(dialog, "chkFileUpload").Checked = false;
                    Field<TextBox>(dialog, "txtUploadSize").Text = "64";
                    Assert.Contains("设置成功", AnsweringMessageBox(() => Field<Button>(dialog, "btnOK").PerformClick()));
                }
            }
            finally
            {
                if (oldPhpPath == null)
                    SqliteHelper.ExecSql("DELETE FROM EnvironmentConfig WHERE Type=@t AND Key=@k", new SQLiteParameter("@t", "nginx"), new SQLiteParameter("@k", "PhpPath"));
                else
                    config.EditEnvironmentConfig("nginx", "PhpPath", oldPhpPath);
            }

            string nginx = File.ReadAllText(conf);
            Assert.Contains("listen       8089;", nginx);
            Assert.Contains("index  index.php;", nginx);
            string php = File.ReadAllText(ini);
            // Spaces are stripped first, so the check holds whatever spacing the rewritten line
            // has around the equals sign.
            Assert.Contains("file_uploads=Off", php.Replace(" ", ""));
            // The 64 typed into the box is written back with an M.
            Assert.Contains("\nupload_max_filesize=64M\r", php);
            Assert.Contains("\nextension=php_mysql.dll", php);
        }

        [Fact]
        public void SettingsDialogRefusesAPortThatIsNoNumberAndKeepsTheFile()
        {
            string conf = Nginx();
            using (WebServerConfig dialog = new WebServerConfig(3))
            {
                dialog.Show();
                Field<TextBox>(dialog, "txtPort").Text = "80a";
                // A port that is not a number opens a message box, and the dialog stays visible
                // instead of closing.
                Assert.Contains("请输入正确的端口号", AnsweringMessageBox(() => Field<Button>(dialog, "btnOK").PerformClick()));
                Assert.True(dialog.Visible);
            }
            // The file still holds the original listen line.
            Assert.Contains("listen       80;", File.ReadAllText(conf));
        }

        [Fact]
        public void ApacheGzipIsSwitchedOnOnceInHttpdConf()
        {
            string conf = Apache();
            ucApacheEnvironmentConfig screen = new ucApacheEnvironmentConfig();
            // The private link handler is called through reflection with a null sender and null
            // event args.
            MethodInfo click = typeof(ucApacheEnvironmentConfig).GetMethod("link_Gzip_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.Contains("Gzip支持成功", AnsweringMessageBox(() => click.Invoke(screen, new object[] { null, null })));
            // The deflate module must appear right after the headers line, which is now
            // uncommented.
            Assert.Contains("\nLoadModule headers_module modules/mod_headers.so\r\nLoadModule deflate_module", File.ReadAllText(conf));
            // A second click reports a different message instead of the success text.
            Assert.Contains("Gzip已支持", AnsweringMessageBox(() => click.Invoke(screen, new object[] { null, null })));
        }

        [Fact]
        public void NginxGzipIsSwitchedOnInNginxConf()
        {
            string conf = Nginx();
            ucNginxEnvironmentConfig screen = new ucNginxEnvironmentConfig();
            MethodInfo click = typeof(ucNginxEnvironmentConfig).GetMethod("link_Gzip_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.Contains("Gzip支持成功", AnsweringMessageBox(() => click.Invoke(screen, new object[] { null, null })));
            // The line keeps its indentation, so the leading # was removed in place.
            Assert.Contains("\n    gzip  on;", File.ReadAllText(conf));
        }

        [Fact]
        public void AutoStartDialogSetsTheServiceToStartWithTheMachine()
        {
            Nginx();
            using (AutoStartWebService dialog = new AutoStartWebService("Nginx"))
            {
                dialog.Show();
                // The nginx key written by Nginx has no Start value, and the box starts unchecked.
                Assert.False(Field<CheckBox>(dialog, "chkAutoStart").Checked);
                Field<CheckBox>(dialog, "chkAutoStart").Checked = true;
                // the service is then started through ServiceController, which ends at the host here
                Assert.Throws<NotImplementedException>(() => Field<Button>(dialog, "btnOK").PerformClick());
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "nginx"))
            {
                // Start value 2 is the Windows automatic start type for services.
                Assert.Equal(2, key.GetValue("Start"));
            }
            using (AutoStartWebService dialog = new AutoStartWebService("Nginx"))
            {
                dialog.Show();
                // A new dialog reads the value back from the registry and shows the box checked.
                Assert.True(Field<CheckBox>(dialog, "chkAutoStart").Checked);
            }
        }

        [Fact]
        public void IisPhpInstallTakesThePatternPickedInItsDialog()
        {
            using (ucIISEnvironmentConfig screen = new ucIISEnvironmentConfig())
            {
                string picked = null;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                // While GetPHPPattern waits on the PHPPattern dialog, the timer picks the
                // ZendServerCE option and clicks OK.
                timer.Tick += delegate
                {
                    PHPPattern dialog = Application.OpenForms.OfType<PHPPattern>().FirstOrDefault();
                    if (dialog != null)
                    {
                        timer.Stop();
                        Field<RadioButton>(dialog, "rdoZendServerCE").Checked = true;
                        Field<Button>(dialog, "btnOK").PerformClick();
                    }
                };
                timer.Start();
                // The option chosen in the dialog comes back as a string.
                picked = screen.GetPHPPattern();
                timer.Dispose();
                Assert.Equal("ZendServerCE", picked);
            }
        }

        [Fact]
        public void ApacheScanFromTheMainWindowListsEachComponentWithItsVersionAndState()
        {
            // the programs' version resources: assemblies of the test output stand in for them
            string conf = Apache();
            // WriteConfig is called here for its folder creation; the copy then replaces the empty
            // file.
            WriteConfig("bin/httpd.exe");
            File.Copy(typeof(ZedGraph.ZedGraphControl).Assembly.Location, Path.Combine(folder, "bin", "httpd.exe"), true);
            WriteConfig("ServUDaemon.exe");
            File.Copy(typeof(SQLiteConnection).Assembly.Location, Path.Combine(folder, "ServUDaemon.exe"), true);
            SetImagePath("Serv-U", folder + "\\ServUDaemon.exe");
            // MySQL's version is what "bin\mysqld --version" prints
            string mysqld = Path.Combine(folder, "bin", "mysqld");
            // A shell script prints a fixed version line when run with --version.
            File.WriteAllText(mysqld, "#!/bin/sh\necho 'mysqld  Ver 5.5.62 for Win32 on ia32'\n");
            // The execute bit lets the script be started as a program.
            Process.Start("chmod", "+x " + mysqld).WaitForExit();
            WriteConfig("phpMyAdmin/index.php");
            // The Alias line gives the scan phpMyAdmin's folder.
            File.AppendAllText(conf, "Alias /phpadmin \"" + folder + "/phpMyAdmin\"\r\n");
            WriteConfig("php/php5apache2_2.dll");
            File.Copy(typeof(SQLiteConnection).Assembly.Location, Path.Combine(folder, "php", "php5apache2_2.dll"), true);
            // The php5_module line names the DLL whose version the scan reports for PHP.
            File.AppendAllText(conf, "LoadModule php5_module \"" + folder + "/php/php5apache2_2.dll\"\r\n");
            object oldMySql;
            // The machine may already have a MySQL service key, so its ImagePath is saved for the
            // finally block.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "MySQL"))
            {
                oldMySql = key == null ? null : key.GetValue("ImagePath");
            }
            SetImagePath("MySQL", "\"" + folder + "\\bin\\mysqld\" MySQL");
            try
            {
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    ((TabControl)form.Controls.Find("tabMain", true).Single()).SelectedIndex = 2;
                    ((ComboBox)form.Controls.Find("cboWebServer", true).Single()).SelectedIndex = 1;
                    // With the third tab and the second web server selected, the Apache screen
                    // sits in pnlEnvironmentConfig.
                    ucApacheEnvironmentConfig screen = form.Controls.Find("pnlEnvironmentConfig", true).Single().Controls.OfType<ucApacheEnvironmentConfig>().Single();
                    // The check runs on a BackgroundWorker. The loop pumps messages so its
                    // completion events run, waits until the worker is idle and the recheck button
                    // is shown, and fails after 60 s.
                    Field<Button>(screen, "btnCheckConfig").PerformClick();
                    Stopwatch watch = Stopwatch.StartNew();
                    while (Field<System.ComponentModel.BackgroundWorker>(screen, "bgwCheckConfig").IsBusy || !Field<Button>(screen, "btnReCkeckConfig").Visible)
                    {
                        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    string[] rows = Field<Panel>(screen, "pnlCheckResult").Controls.OfType<ucCheckConfigItem>()
                        .Select(r => r.Controls.Find("chkSoft", true)[0].Text + " " + r.GetSoftVersion + " " + r.Controls.Find("labStatus", true)[0].Text).ToArray();
                    // The versions follow from the files set up above: the two copied assemblies
                    // give the Apache, PHP and Serv-U versions, and the script gives MySql's
                    // printed version.
                    Assert.Equal(new[] { "Apache 5.2.1 已安装", "PHP 2.0.4 已安装", "MySql 5.5.62 已安装", "Serv-U 2.0.4 已安装", "PHPMyAdmin 3.3.10 已安装" }, rows);
                    form.Close();
                }
            }
            finally
            {
                // Puts the machine's MySQL key back as it was, or removes the key this test
                // created.
                if (oldMySql == null)
                    Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "MySQL", false);
                else
                    SetImagePath("MySQL", (string)oldMySql);
            }
        }

        [Fact]
        public void ApachePhpMyAdminIsDownloadedFromItsRowAndUnpackedIntoTheInstallFolder()
        {
            Apache();
            // the package: index.php packed with 7z, handed out by a loopback server
            string content = Path.Combine(folder, "package");
            WriteConfig("package/index.php", "<?php");
            // 7z runs in the package folder so that index.php sits at the archive root. Its output
            // is read to the end before waiting, so a full pipe cannot block it.
            ProcessStartInfo pack = new ProcessStartInfo("7z", "a -t7z ../phpMyAdmin.7z *") { WorkingDirectory = content, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(pack)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
            byte[] archive = File.ReadAllBytes(Path.Combine(folder, "phpMyAdmin.7z"));
            // Binding port 0 lets the system pick a free port, which is read and then released for
            // HttpListener.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            server.Start();
            // Every request gets the same archive whatever its path. GetContext throws once the
            // listener stops, and the empty catch ends the loop.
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
            }) { IsBackground = true };
            // A background thread does not keep the test process alive once the tests finish.
            serving.Start();

            // the PhpMyAdmin row of the version the scan lists points at it
            EnvironmentSoftListInfo row = new KnightConfig().GetEnvironmentSoft("PhpMyAdmin", "3.3.10");
            SqliteHelper.ExecSql("UPDATE EnvironmentSoftList SET SoftUrl=@u WHERE Id=@id",
                new SQLiteParameter("@u", string.Format("http://127.0.0.1:{0}/Knigth3/phpMyAdmin.7z", port)), new SQLiteParameter("@id", row.Id));
            // The download cache under the app root is cleared before and after the test, so the
            // package has to be fetched from the loopback server.
            string cache = Path.Combine(StringUtility.GetAppRoot(), "DownloadTemp\\PhpMyAdmin");
            string installPath = Path.Combine(folder, "soft");
            try
            {
                if (Directory.Exists(cache)) Directory.Delete(cache, true);
                // as the screen's bgwInstallSoft calls it; after the unpacking, Apache's CanUse test
                // starts the service through ServiceController, which ends at the host here
                Assert.Throws<NotImplementedException>(() => new Cysafen.Knight.WebServicesHelp.IS().SoftsInstall(WebSvrType.Apache, new ArrayList { "PhpMyAdmin" }, installPath, 81, new string[] { "3.3.10" }));
                // The file ends in CRLF because WriteConfig wrote it that way.
                Assert.Equal("<?php\r\n", File.ReadAllText(Path.Combine(installPath, "PhpMyAdmin", "index.php")));
            }
            finally
            {
                SqliteHelper.ExecSql("UPDATE EnvironmentSoftList SET SoftUrl=@u WHERE Id=@id", new SQLiteParameter("@u", row.SoftUrl), new SQLiteParameter("@id", row.Id));
                // Stopping the listener makes the serving thread's GetContext throw and end.
                server.Stop();
                if (Directory.Exists(cache)) Directory.Delete(cache, true);
            }
        }
    }
}
