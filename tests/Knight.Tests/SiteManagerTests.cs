/*
 * Runs the site manager screen end to end against Apache, Nginx and Serv-U config files that each
 * test writes into its own temp folder, with the service ImagePath values in the registry pointing
 * at those files. Screen() installs a WinForms synchronization context and opens FrmMain, then
 * waits until the background tree load has finished. Each test then calls the screen's private
 * handlers by reflection. A Dialogs instance answers the message boxes and dialogs those handlers
 * open, and the test checks the tree, the labels and the rewritten files. The config and registry
 * values must be written before Screen() is called, and Dialogs must exist before a handler runs,
 * because a modal box blocks that call. Dispose restores the captured context and removes the
 * registry keys and folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Main4;
using Cysafen.Knight.Main4.KnightUserControls.SiteManager;
using Microsoft.Win32;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// The Site manager's jobs through its own handlers and its dialogs' buttons, on Apache and
    /// Nginx config files made in a temp folder (the registry's service ImagePath points at it).
    /// </summary>
    [Collection("Client")]
    public class SiteManagerTests : IDisposable
    {
        /// <summary>
        /// Relative to HKLM. Dispose deletes all three service subkeys with throwOnMissingSubKey
        /// false, so a test that never created one of them still cleans up without error.
        /// </summary>
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        /// <summary>
        /// xunit builds a new instance for each test, so each test gets a fresh folder with a new
        /// Guid, and tests never see each other's config files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightsite-" + Guid.NewGuid().ToString("N"));
        private Form host;
        /// <summary>
        /// Captured when the test instance is built, before Screen() replaces the current context,
        /// so that Dispose can put it back.
        /// </summary>
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public SiteManagerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The host form is disposed before the config folder it reads from is deleted.
            if (host != null) host.Dispose();
            SynchronizationContext.SetSynchronizationContext(context);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Apache2.2", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "nginx", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Serv-U", false);
            Directory.Delete(folder, true);
            // The Serv-U folder is shared by the whole process, so it is removed only when some
            // test created it.
            if (Directory.Exists(ServU)) Directory.Delete(ServU, true);
        }

        /// <summary>
        /// Creates any missing parent folders and joins the lines with CRLF, adding a trailing
        /// CRLF. For example, ("conf/a.conf", "x", "y") writes "x\r\ny\r\n" to folder/conf/a.conf
        /// and returns that full path.
        /// </summary>
        private string WriteConfig(string relativePath, params string[] lines)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it. The value is stored as an expandable string,
        /// the kind a service ImagePath uses.
        /// </summary>
        private static void SetImagePath(string service, string imagePath)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + service))
            {
                key.SetValue("ImagePath", imagePath, RegistryValueKind.ExpandString);
            }
        }

        /// <summary>
        /// httpd.conf with one site a.test (port 8080) in its vhosts file
        /// </summary>
        private string Apache()
        {
            // DocumentRoot, Directory, ErrorLog and CustomLog in the vhost below all point into
            // these two folders.
            Directory.CreateDirectory(Path.Combine(folder, "www"));
            Directory.CreateDirectory(Path.Combine(folder, "logs"));
            // The rewrite module line starts out commented out.
            // ApacheAndNginxRewriteIsSwitchedOnForASite checks that it is uncommented.
            WriteConfig("conf/httpd.conf",
                "ServerRoot \"C:/Apache\"",
                "Listen 80",
                "#LoadModule rewrite_module modules/mod_rewrite.so",
                "<IfModule dir_module>",
                "    DirectoryIndex index.html",
                "</IfModule>",
                "Include conf/extra/httpd-vhosts.conf");
            // The paths mix forward slashes and backslashes. The details test expects the site
            // path shown with backslashes only.
            string vhosts = WriteConfig("conf/extra/httpd-vhosts.conf",
                "NameVirtualHost *:80",
                "",
                "<VirtualHost *:8080>",
                "  ServerAdmin webmaster@a.test",
                "  DocumentRoot \"" + folder + "/www\"",
                "  ServerName a.test",
                "  ServerAlias www.a.test",
                "  DirectoryIndex index.html",
                "  <Directory \"" + folder + "/www\">",
                "    Options FollowSymLinks",
                "    AllowOverride All",
                "    Order allow,deny",
                "    Allow from all",
                "  </Directory>",
                "  ErrorLog \"" + folder + "/logs\\a.test-error.log\"",
                "  CustomLog \"" + folder + "/logs\\a.test-access.log\" common",
                "</VirtualHost>");
            // The exe is named under folder\bin, a sibling of the folder\conf tree written above.
            // The quotes and the trailing "-k runservice" arguments are part of the value, as they
            // are for a real service entry.
            SetImagePath("Apache2.2", "\"" + folder + "\\bin\\httpd.exe\" -k runservice");
            return vhosts;
        }

        private string Nginx()
        {
            string conf = WriteConfig("conf/nginx.conf",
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
            // An unquoted ImagePath with nginx.exe directly in the folder, so that conf\nginx.conf
            // lies beside it.
            SetImagePath("nginx", folder + "\\nginx.exe");
            return conf;
        }

        /// <summary>
        /// Serv-U's folder. Core's FtpManager reads its ImagePath once a process, so the folder's
        /// name is the same in every test of this process.
        /// </summary>
        private static readonly string ServU = Path.Combine(Path.GetTempPath(), "knightsite-servu-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// ServUDaemon.ini with the user u1 (or user) in the domain with ID 1 (or domain), and
        /// ServUDaemon.exe (any file with a version) in the folder the Serv-U service's ImagePath names.
        /// </summary>
        private string ServUDaemon(string domain = "1", string user = "u1")
        {
            Directory.CreateDirectory(ServU);
            // The xunit assembly stands in as the daemon exe. Per the summary, the file only needs
            // to carry a version.
            File.Copy(typeof(Assert).Assembly.Location, Path.Combine(ServU, "ServUDaemon.exe"), true);
            string ini = Path.Combine(ServU, "ServUDaemon.ini");
            // The user section is keyed by "name|domain id". The DiskQuota middle field is in
            // bytes: 104857600 = 100 × 1048576, so 100 MB.
            File.WriteAllText(ini, string.Join("\r\n",
                "[GLOBAL]",
                "Version=6.4.0.6",
                "[DOMAINS]",
                "Domain1=127.0.0.1||21|MyFtpServer|" + domain + "|0|0",
                "[Domain1]",
                "User1=" + user + "|1|0",
                "[USER=" + user + "|" + domain + "]",
                "Password=ab0123456789abcdef0123456789abcdef",
                "HomeDir=" + folder + "\\ftp1",
                "Access1=" + folder + "\\ftp1|RWAMLCDP",
                "DiskQuota=1|104857600|0") + "\r\n");
            // Pointed at the shared ServU folder rather than this test's folder, because Core's
            // FtpManager reads it only once per process.
            SetImagePath("Serv-U", ServU + "\\ServUDaemon.exe");
            return ini;
        }

        /// <summary>
        /// Pumps messages until done (the screen loads on BackgroundWorkers).
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            // Each pass runs Application.DoEvents so that BackgroundWorker completion callbacks,
            // posted to this thread's context, get a chance to run. The Assert inside the loop
            // fails the test after 60 seconds instead of hanging.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches every descendant of the parent. Single throws if the name is missing or
            // appears more than once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Finds instance methods whether public or not, so private event handlers can be
            // called. A missing name makes GetMethod return null, and Invoke then throws; any
            // exception raised by the handler arrives wrapped in a TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static void Click(object target, string handler)
        {
            // Calls an (object sender, EventArgs e) handler with a null sender, as a click with no
            // source control.
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// The Site manager in the main window (its first page), after its load has filled the tree.
        /// </summary>
        private ucSiteManagerMain Screen()
        {
            // as on the program's UI thread (xunit's own context is current here otherwise): the
            // screen's BackgroundWorkers report back to this thread. Mono's context posts through
            // one static control, made on the thread that first used WinForms in this process
            // (another test class's); it is made again on this one.
            Control invoke = new Control();
            // CreateControl forces the control's handle to be made on this thread, so anything
            // posted through it runs here.
            invoke.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, invoke);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Kept in a field so that Dispose can close the window and its workers.
            host = new FrmMain();
            host.Show();
            // The site manager is the only ucSiteManagerMain on the first page of tabMain.
            ucSiteManagerMain screen = Find<TabControl>(host, "tabMain").TabPages[0].Controls.OfType<ucSiteManagerMain>().Single();
            WaitUntilLoaded(screen);
            return screen;
        }

        /// <summary>
        /// Waits for the tree reload on backgroundWorker2 (the screen's load and its reloads after
        /// a dialog) to finish.
        /// </summary>
        private static void WaitUntilLoaded(ucSiteManagerMain screen)
        {
            // backgroundWorker2 is a private field, so it is read by reflection.
            BackgroundWorker worker = (BackgroundWorker)typeof(ucSiteManagerMain).GetField("backgroundWorker2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
            // Three root nodes means the tree holds IIS, Apache and Nginx, the names Root looks
            // up. The worker being idle and the group box being visible together mark the end of
            // the reload.
            WaitFor(() => !worker.IsBusy && Find<GroupBox>(screen, "SiteListGroupBox").Visible && Find<TreeView>(screen, "SiteListTreeView").Nodes.Count == 3);
        }

        private static TreeNode Root(ucSiteManagerMain screen, string server)
        {
            // Single throws if the server's root node is missing, which fails the test at that
            // point.
            return Find<TreeView>(screen, "SiteListTreeView").Nodes.Cast<TreeNode>().Single(n => n.Text == server);
        }

        /// <summary>
        /// Answers the message boxes and dialogs a handler opens: each message box with its first
        /// button (Yes or OK), each dialog named in the map with its action, once.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// Text of each message box in the order it was answered. Tests compare the whole list,
            /// so an extra or a missing box fails them.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Paths the folder and file dialogs answer with, in order.
            /// </summary>
            public readonly Queue<string> Paths = new Queue<string>();
            /// <summary>
            /// Type names of the mapped dialogs in the order they were seen, for tests that only
            /// check that a dialog opened.
            /// </summary>
            public readonly List<string> Opened = new List<string>();
            private readonly Dictionary<string, Action<Form>> actions;
            /// <summary>
            /// Each form is handled only once. Without this, a message box still closing, or a
            /// dialog whose action is still queued, would be answered again on the next tick.
            /// </summary>
            private readonly HashSet<Form> seen = new HashSet<Form>();
            /// <summary>
            /// A WinForms timer ticks on the UI thread, and it keeps ticking while a handler sits
            /// in a modal ShowDialog loop. That lets it answer boxes that block the handler call.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

            public Dialogs(Dictionary<string, Action<Form>> actions = null)
            {
                this.actions = actions ?? new Dictionary<string, Action<Form>>();
                timer.Interval = 50;
                timer.Tick += Tick;
                timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                // The open forms are copied into a list first, because answering or closing a form
                // changes Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || seen.Contains(form)) continue;
                    Type type = form.GetType();
                    // Mono's message box form exposes its text and buttons only through these
                    // private fields.
                    if (type.Name == "MessageBoxForm")
                    {
                        seen.Add(form);
                        Messages.Add((string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        MessageBoxButtons buttons = (MessageBoxButtons)type.GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        // Yes for the YesNo and YesNoCancel button sets, otherwise OK. A
                        // confirmation such as "delete this site" therefore goes ahead.
                        form.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (type.Name == "DialogForm" && Paths.Count > 0)
                    {
                        seen.Add(form);
                        CommonDialog dialog = (CommonDialog)type.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        if (dialog is FolderBrowserDialog)
                        {
                            ((FolderBrowserDialog)dialog).SelectedPath = Paths.Dequeue();
                            form.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            // the file name typed in and the Open button pressed
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = Paths.Dequeue();
                            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
                        }
                    }
                    else if (actions.ContainsKey(type.Name))
                    {
                        seen.Add(form);
                        Opened.Add(type.Name);
                        Form opened = form;
                        // BeginInvoke runs the action from the form's message loop after Tick has
                        // returned. Tick therefore does not wait while the action presses buttons
                        // that open further dialogs. The opened local fixes the form that the
                        // lambda receives.
                        opened.BeginInvoke(new MethodInvoker(() => actions[opened.GetType().Name](opened)));
                    }
                }
            }

            public void Dispose()
            {
                // Stops the polling, so later boxes in the same test are not answered by this
                // instance.
                timer.Dispose();
            }
        }

        private static void MouseDown(ucSiteManagerMain screen, TreeNode node, MouseButtons button)
        {
            // The point is 2 pixels inside the node's bounds, so the handler's hit test lands on
            // that node. A right click selects the node before its context menu handler is called.
            Call(screen, "SiteListTreeView_MouseDown", Find<TreeView>(screen, "SiteListTreeView"), new MouseEventArgs(button, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
        }

        /// <summary>
        /// A left click on a site: its details load on backgroundWorker1.
        /// </summary>
        private static void Select(ucSiteManagerMain screen, string server, string site)
        {
            // Single throws if the site is not listed under that server.
            MouseDown(screen, Root(screen, server).Nodes.Cast<TreeNode>().Single(n => n.Text == site), MouseButtons.Left);
            BackgroundWorker worker = (BackgroundWorker)typeof(ucSiteManagerMain).GetField("backgroundWorker1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
            // panel4 is hidden once the details have loaded, so the test waits on both the worker
            // and the panel.
            WaitFor(() => !worker.IsBusy && !Find<Panel>(screen, "panel4").Visible);
        }

        private static string[] Sites(ucSiteManagerMain screen, string server)
        {
            return Root(screen, server).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        private static void Fill(Form form, string name, string text)
        {
            Find<TextBox>(form, name).Text = text;
        }

        private static void Press(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        [Fact]
        public void ApacheSitesAreListedAndASitesDetailsShown()
        {
            Apache();
            Nginx();
            ucSiteManagerMain screen = Screen();

            // Apache lists the one vhost. Nginx's default server block has no vhost file, and it
            // produces no site here.
            Assert.Equal(new[] { "a.test" }, Sites(screen, "Apache"));
            Assert.Empty(Sites(screen, "Nginx"));
            Assert.Equal(System.Drawing.Color.Red, Root(screen, "IIS").ForeColor);

            Select(screen, "Apache", "a.test");
            Assert.Equal("a.test", Find<Label>(screen, "labSiteName").Text);
            // The shown path uses backslashes only. For a folder of "/tmp/knightsite-x", the
            // expected path is "\tmp\knightsite-x\www".
            Assert.Equal(folder.Replace("/", "\\") + "\\www", Find<Label>(screen, "labSitePath").Text);
            Assert.Equal("8080", Find<Label>(screen, "lab_SitePort").Text);
            Assert.Equal("已启用", Find<Label>(screen, "labSiteStatus").Text);
            // The group box holds one control for each ServerAlias, each with the alias as its
            // text.
            Assert.Equal(new[] { "www.a.test" }, Find<GroupBox>(screen, "groupBox2").Controls.Cast<Control>().Select(c => c.Text));
            Assert.True(Find<Button>(screen, "btnSiteEditor").Enabled);
        }

        [Fact]
        public void NginxSiteIsCreatedFromItsRootMenu()
        {
            Nginx();
            ucSiteManagerMain screen = Screen();
            string www = Path.Combine(folder, "nwww");

            // the new site is also noted in the application's Config\SiteManger.xml
            string noted = XMlManager.SiteManagerPath;
            // This XML file belongs to the application, not to the temp folder. Its contents are
            // saved so the finally block can put them back. A null value means the file did not
            // exist, and the finally block then deletes it.
            string kept = File.Exists(noted) ? File.ReadAllText(noted) : null;
            // The right click selects the Nginx root, which the create-site menu handler acts on.
            MouseDown(screen, Root(screen, "Nginx"), MouseButtons.Right);
            try
            {
                using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
                {
                    { "AddSite", f => { Fill(f, "txtName", "n.test"); Fill(f, "txtDomain", "www.n.test n.test"); Fill(f, "txtSiteDir", www); Fill(f, "txtPort", "8081"); Fill(f, "txtDefDoc", "index.php"); Press(f, "btnOK"); } }
                }))
                {
                    Click(screen, "toolStripMenuItem1_Click");
                    // The handler returns only after the AddSite dialog and the success box have
                    // been answered.
                    Assert.Equal(new[] { "站点创建成功！" }, dialogs.Messages);
                }
                Assert.Contains("SiteName=\"n.test\" SiteUrl=\"http://www.n.test:8081\"", File.ReadAllText(noted));
                // and is read back from there by its name
                string time = "", name = "n.test", url = "";
                new Cysafen.Knight.WebServicesHelp.IS().ReadSiteManger(ref time, ref name, ref url, "");
                Assert.Equal("http://www.n.test:8081", url);
                Assert.NotEmpty(time);
            }
            finally
            {
                if (kept != null) File.WriteAllText(noted, kept); else File.Delete(noted);
            }
            // Closing the dialog starts a tree reload, which must finish before the Nginx sites
            // are read.
            WaitUntilLoaded(screen);

            Assert.Equal(new[] { "n.test" }, Sites(screen, "Nginx"));
            Assert.True(Directory.Exists(www));
            // The new site gets its own file under conf\vhosts, named after the site.
            string conf = File.ReadAllText(Path.Combine(folder, "conf", "vhosts", "n.test.conf"));
            Assert.Contains("8081", conf);
            Assert.Contains("www.n.test n.test", conf);
        }

        [Fact]
        public void ApacheSiteIsEditedThroughTheEditor()
        {
            string vhosts = Apache();
            ucSiteManagerMain screen = Screen();
            Select(screen, "Apache", "a.test");

            using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
            {
                { "EditorSite", f => { Fill(f, "txtPort", "8082"); Fill(f, "txtDefDoc", "index.php"); Press(f, "btnAddDefDoc"); Press(f, "btnOK"); } }
            }))
            {
                Click(screen, "btnSiteEditor_Click");
                Assert.Equal(new[] { "修改成功！" }, dialogs.Messages);
            }
            // The edit triggers a reload. Waiting for it keeps the screen's worker idle before the
            // host is disposed.
            WaitUntilLoaded(screen);

            string text = File.ReadAllText(vhosts);
            Assert.Contains("<VirtualHost *:8082>", text);
            Assert.Contains("DirectoryIndex index.html index.php", text);
            // The port is replaced in the VirtualHost line, not added alongside the old one.
            Assert.DoesNotContain("*:8080", text);
        }

        [Fact]
        public void ApacheSiteIsStoppedAndStarted()
        {
            Apache();
            ucSiteManagerMain screen = Screen();
            // A separate controller reads the site's status straight from the config, independent
            // of what the screen shows.
            WebSvrSites sites = new WebSiteController(WebSvrType.Apache).WebSite;
            Select(screen, "Apache", "a.test");

            using (Dialogs dialogs = new Dialogs())
            {
                Click(screen, "停止ToolStripMenuItem_Click");
                Assert.False(sites.SiteInfo("a.test").SiteStatus);
                Click(screen, "启动ToolStripMenuItem_Click");
                Assert.True(sites.SiteInfo("a.test").SiteStatus);
                Assert.Equal(new[] { "停止成功！", "启动成功！" }, dialogs.Messages);
            }
            // Stopping and starting change only the status. The site stays in the list.
            Assert.Equal(new[] { "a.test" }, Sites(screen, "Apache"));
        }

        [Fact]
        public void ApacheSiteIsDeletedFromItsMenu()
        {
            string vhosts = Apache();
            ucSiteManagerMain screen = Screen();

            // The right click selects the first Apache site for the delete menu handler.
            MouseDown(screen, Root(screen, "Apache").Nodes[0], MouseButtons.Right);
            using (Dialogs dialogs = new Dialogs())
            {
                Click(screen, "删除ToolStripMenuItem_Click");
                // The confirmation is answered Yes, so the delete goes ahead and reports success.
                Assert.Equal(new[] { "真的要删除该站点？", "删除成功" }, dialogs.Messages);
            }

            Assert.Empty(Sites(screen, "Apache"));
            Assert.DoesNotContain("a.test", File.ReadAllText(vhosts));
        }

        [Fact]
        public void ApacheSiteListIsBackedUpAndRestored()
        {
            string vhosts = Apache();
            string saved = File.ReadAllText(vhosts);
            string backups = Directory.CreateDirectory(Path.Combine(folder, "bak")).FullName;
            ucSiteManagerMain screen = Screen();

            MouseDown(screen, Root(screen, "Apache"), MouseButtons.Right);
            using (Dialogs dialogs = new Dialogs())
            {
                // The folder browser is answered with the backup folder.
                dialogs.Paths.Enqueue(backups);
                Click(screen, "站点备份ToolStripMenuItem1_Click");
                // The backup reports completion through label12's text, so the test waits for that
                // text instead of the handler's return.
                WaitFor(() => Find<Label>(screen, "label12").Text == "站点备份成功!");
            }
            string backup = Directory.GetFiles(backups).Single();
            // The backup file name ends with this suffix after some prefix, and it is the only
            // file in the folder.
            Assert.EndsWith("_ApacheWebListBak.db", backup);

            // the site is gone from the config; the restore dialog brings it back
            File.WriteAllText(vhosts, "NameVirtualHost *:80\r\n");
            using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
            {
                { "ApacheSiteRestore", f => { Press(f, "btnBrowse"); Press(f, "btnRestore"); Press(f, "btnCancel"); } }
            }))
            {
                dialogs.Paths.Enqueue(backup);
                Click(screen, "站点还原ToolStripMenuItem_Click");
                // The message gives the number of sites restored, which is one here.
                Assert.Equal(new[] { "还原成功！共还原1个站点" }, dialogs.Messages);
            }
            // The restored vhost carries the original port, name and alias.
            string text = File.ReadAllText(vhosts);
            Assert.Contains("ServerName a.test", text);
            Assert.Contains("<VirtualHost *:8080>", text);
            Assert.Contains("ServerAlias www.a.test", text);
        }

        [Theory]
        [InlineData("1", "u1", "200", "209715200")]
        // a domain whose ID isn't 1, and a user name with a dot
        [InlineData("2", "u.1", "200", "209715200")]
        // a quota of 2048 MB and more is more bytes than an int holds
        [InlineData("1", "u1", "4096", "4294967296")]
        public void FtpUsersAreAddedChangedAndDeletedFromTheFtpList(string domain, string user, string quota, string quotaBytes)
        {
            string ini = ServUDaemon(domain, user);
            string home = Directory.CreateDirectory(Path.Combine(folder, "ftp2")).FullName;
            string home3 = Directory.CreateDirectory(Path.Combine(folder, "ftp3")).FullName;
            ucSiteManagerMain screen = Screen();
            List<string> listed = new List<string>();

            using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
            {
                { "FtpList", f =>
                    {
                        ListView list = Find<ListView>(f, "lstFtpList");
                        // Adds u2 through the FtpAdd dialog. The list then holds the original user
                        // and u2.
                        Press(f, "btnAddFtp");
                        listed.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text));
                        list.Items.Cast<ListViewItem>().Single(i => i.Text == "u2").Selected = true;
                        Press(f, "btnUpdateFtp");
                        // u2 has become u3 by now. The original user is selected for delete, and
                        // the confirmation is answered Yes.
                        list.Items.Cast<ListViewItem>().Single(i => i.Text == user).Selected = true;
                        Press(f, "btnDelFtp");
                        // Sub item 2 is the quota column, shown in MB, so u3's entry reads "u3 "
                        // followed by the quota.
                        listed.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[2].Text));
                        // Closing the list ends its ShowDialog, so the link handler returns.
                        f.Close();
                    } },
                { "FtpAdd", f => { Fill(f, "txtUser", "u2"); Fill(f, "txtPwd", "p2"); Fill(f, "txtQuota", "50"); Fill(f, "txtDir", home); Press(f, "btnOK"); } },
                { "FtpUpdate", f => { Fill(f, "txtUser", "u3"); Fill(f, "txtPwd", "p3"); Fill(f, "txtQuota", quota); Fill(f, "txtDir", home3); Press(f, "btnOK"); } }
            }))
            {
                // Invoked with null sender and null args.
                Call(screen, "linklblFtpList_LinkClicked", null, null);
                Assert.Equal(new[] { "添加成功", "修改成功", "确定要删除该ftp用户", "删除成功" }, dialogs.Messages);
            }

            Assert.Equal(new[] { user, "u2", "u3 " + quota }, listed);
            string text = File.ReadAllText(ini);
            // The section keeps the original domain ID, whether 1 or 2.
            Assert.Contains("[USER=u3|" + domain + "]", text);
            // the user's rights go with the new home folder
            Assert.Contains("HomeDir=" + home3 + "\r", text);
            Assert.Contains("Access1=" + home3 + "|RWAMLCDP\r", text);
            Assert.Contains("DiskQuota=1|" + quotaBytes + "|0", text);
            // The original user name appears nowhere in the ini, not even in a section header or a
            // user line.
            Assert.DoesNotContain(user, text);
        }

        [Fact]
        public void FtpSettingsAreBackedUpAndRestored()
        {
            string ini = ServUDaemon();
            string saved = File.ReadAllText(ini);
            string backups = Directory.CreateDirectory(Path.Combine(folder, "bak")).FullName;
            ucSiteManagerMain screen = Screen();

            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.Paths.Enqueue(backups);
                Click(screen, "btnBackFtp_Click");
                string backup = Directory.GetFiles(backups).Single();
                // The backup file name ends with this suffix, and its content is the ini byte for
                // byte.
                Assert.EndsWith("__FtpBack.fkdb", backup);
                Assert.Equal(saved, File.ReadAllText(backup));

                // The ini is reduced to a bare section header, so only the restore can bring back
                // the saved content.
                File.WriteAllText(ini, "[GLOBAL]\r\n");
                dialogs.Paths.Enqueue(backup);
                Click(screen, "btnRestoreFtp_Click");
                // The restore confirmation is answered Yes, so the restore goes ahead.
                Assert.Equal(new[] { "备份成功!", "确定要还原Ftp吗？此操作不可恢复！", "还原成功!" }, dialogs.Messages);
            }
            Assert.Equal(saved, File.ReadAllText(ini));
        }

        [Fact]
        public void ApacheAndNginxRewriteIsSwitchedOnForASite()
        {
            Apache();
            // a copy left by an earlier failed run is written over, not added to
            File.WriteAllText(Path.Combine(folder, "conf", "httpd.conf.tmp"), "Stale line\r\n");
            string nginxConf = Nginx();
            WebSiteInfo site = new WebSiteInfo { Name = "n.test", Domain = "n.test", SiteDir = folder + "\\nwww", SiteLogDir = folder + "\\nlogs", DefDoc = "index.html", Port = 8081 };
            Directory.CreateDirectory(Path.Combine(folder, "nwww"));
            // The Nginx site is created through the controller before the screen opens, so the
            // first tree load lists it.
            new WebSiteController(WebSvrType.Nginx).WebSite.WebSiteCrt(site);
            ucSiteManagerMain screen = Screen();

            using (Dialogs dialogs = new Dialogs())
            {
                Select(screen, "Apache", "a.test");
                // The all-sites option is chosen before the rewrite link is clicked, for each
                // server in turn.
                Find<RadioButton>(screen, "radbtn_AllSite").Checked = true;
                Call(screen, "linkSecurity_LinkClicked", null, null);

                Select(screen, "Nginx", "n.test");
                Find<RadioButton>(screen, "radbtn_AllSite").Checked = true;
                Call(screen, "linkSecurity_LinkClicked", null, null);
                Assert.Equal(new[] { "Apache伪静态设置成功！", "Nginx伪静态设置成功！" }, dialogs.Messages);
            }

            // The newline in front shows that the LoadModule line now begins a line, with no
            // leading #.
            Assert.Contains("\nLoadModule rewrite_module", File.ReadAllText(Path.Combine(folder, "conf", "httpd.conf")));
            Assert.DoesNotContain("Stale line", File.ReadAllText(Path.Combine(folder, "conf", "httpd.conf")));
            Assert.Contains("gzip  on;", File.ReadAllText(nginxConf));
            // The site's vhost file now includes a rewrite.conf, which is created in the site's
            // root folder.
            Assert.Contains("rewrite.conf", File.ReadAllText(Path.Combine(folder, "conf", "vhosts", "n.test.conf")));
            Assert.True(File.Exists(Path.Combine(folder, "nwww", "rewrite.conf")));
        }

        [Fact]
        public void TwoMachineBackupLinkOpensShowBack()
        {
            ucSiteManagerMain screen = Screen();
            // The action closes ShowBack as soon as it opens, so the link handler returns.
            using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>> { { "ShowBack", f => f.Close() } }))
            {
                Call(screen, "link_BackNest_LinkClicked", null, null);
                Assert.Equal(new[] { "ShowBack" }, dialogs.Opened);
            }
        }

        [Fact]
        public void FilesChangedTodayAreListedForASite()
        {
            Apache();
            File.WriteAllText(Path.Combine(folder, "www", "index.html"), "new");
            string old = Path.Combine(folder, "www", "old.html");
            File.WriteAllText(old, "old");
            // old.html is dated two days back, and index.html is written today, so only index.html
            // counts as changed today.
            File.SetLastWriteTime(old, DateTime.Today.AddDays(-2));
            ucSiteManagerMain screen = Screen();
            List<string> files = new List<string>();

            MouseDown(screen, Root(screen, "Apache").Nodes[0], MouseButtons.Right);
            using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
            {
                { "UpdateSitesInfo", f => { files.AddRange(Find<ListView>(f, "lstFiles").Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text.Replace("\\", "/")))); f.Close(); } }
            }))
            {
                Click(screen, "查询当天修改的网站文件ToolStripMenuItem_Click");
            }
            Assert.Equal(new[] { "index.html" }, files);
        }

        /// <summary>
        /// The timed backup rows a test added, read back and removed from Knight.cdb.
        /// </summary>
        private static List<TimingBackupInfo> TakeTasks(params string[] names)
        {
            // Reads the backup task rows kept in Knight.cdb.
            KnightConfig config = new KnightConfig();
            // The test's task names contain a new Guid, so only rows added by this test match.
            List<TimingBackupInfo> tasks = config.GetBackUpList().Where(t => names.Contains(t.Name)).ToList();
            foreach (TimingBackupInfo task in tasks)
            {
                // Each matched row is deleted, so Knight.cdb is left as it was before the test.
                config.DeleteBackup(task.Id);
            }
            return tasks;
        }

        [Fact]
        public void TimedSiteListAndFtpBackupsAreAddedAndRun()
        {
            Apache();
            string ini = ServUDaemon();
            string backups = Directory.CreateDirectory(Path.Combine(folder, "bak")).FullName;
            // Unique names let TakeTasks find exactly these rows among any others in the table.
            string siteTask = "site-" + Guid.NewGuid().ToString("N");
            string ftpTask = "ftp-" + Guid.NewGuid().ToString("N");
            ucSiteManagerMain screen = Screen();
            List<TimingBackupInfo> tasks;

            MouseDown(screen, Root(screen, "Apache"), MouseButtons.Right);
            try
            {
                using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
                {
                    { "AutoBackSite", f => { Fill(f, "txtName", siteTask); Fill(f, "txtPath", backups); Find<RadioButton>(f, "radWeek").Checked = true; Press(f, "btnOK"); } },
                    { "AutoBakFtp", f => { Fill(f, "txtName", ftpTask); Fill(f, "txtPath", backups); Press(f, "btnOK"); } }
                }))
                {
                    Click(screen, "定时备份ToolStripMenuItem_Click");
                    Click(screen, "定时备份FtpToolStripMenuItem_Click");
                    Assert.Equal(new[] { "定时备份任务添加成功！", "定时备份任务添加成功！" }, dialogs.Messages);
                }
            }
            finally
            {
                // TakeTasks runs in finally, so the rows are removed even when the dialog part
                // fails.
                tasks = TakeTasks(siteTask, ftpTask);
            }

            TimingBackupInfo site = tasks.Single(t => t.Name == siteTask);
            Assert.Equal(new object[] { 8, 1, 0, 0 }, new object[] { site.DbType, site.BackUpType, site.State, site.IsBackUp });
            TimingBackupInfo ftp = tasks.Single(t => t.Name == ftpTask);
            Assert.Equal(new object[] { 5, 0 }, new object[] { ftp.DbType, ftp.BackUpType });

            // the tasks as the timer runs them
            Backup.BackupTiming(site);
            Backup.BackupTiming(ftp);
            Assert.Equal("a.test", BackSiteInfo.RestoreSiteInfo(Path.Combine(backups, "ApacheWebListBak.db")).Rows[0]["Name"]);
            // The timed FTP backup writes FtpBack.fkdb, identical to the ini.
            Assert.Equal(File.ReadAllText(ini), File.ReadAllText(Path.Combine(backups, "FtpBack.fkdb")));
        }

        [Fact]
        public void FolderBackupIsAddedAsATimedTask()
        {
            string source = Directory.CreateDirectory(Path.Combine(folder, "data")).FullName;
            string backups = Directory.CreateDirectory(Path.Combine(folder, "bak")).FullName;
            string task = "file-" + Guid.NewGuid().ToString("N");
            ucSiteManagerMain screen = Screen();
            List<TimingBackupInfo> tasks;

            // (立即备份 zips the folder, then logs it in an Access database through OleDb, which
            // Mono does not implement: that job ends at the host here.)
            try
            {
                using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
                {
                    { "FileBackup", f => { Fill(f, "txtName", task); Fill(f, "txtFrom", source); Fill(f, "txtTo", backups); Press(f, "btnOK"); } }
                }))
                {
                    Call(screen, "linklblFileBak_LinkClicked", null, null);
                    Assert.Equal(new[] { "定时备份任务添加成功！" }, dialogs.Messages);
                }
            }
            finally
            {
                // Called in finally, as in the test above, so the row does not outlast a failure.
                tasks = TakeTasks(task);
            }

            // what Backup.BackupTiming reads for a folder backup: the folder and where it goes
            TimingBackupInfo timed = tasks.Single();
            // DBName holds the source folder and Command holds the destination folder.
            Assert.Equal(new object[] { 10, source, backups }, new object[] { timed.DbType, timed.DBName, timed.Command });
        }

        [Fact]
        public void LogAnalysisRunsKnightLogForTheSitesLogFolder()
        {
            Apache();
            ucSiteManagerMain screen = Screen();
            Select(screen, "Apache", "a.test");

            // KnightLog.exe where the handler looks for it (the application folder) is a script
            // that records its arguments; the analyser itself has its own tests.
            string exe = AppDomain.CurrentDomain.BaseDirectory + "KnightLog.exe";
            string record = Path.Combine(folder, "args.txt");
            // The existing exe is saved byte for byte and written back in finally. A null value
            // means there was none, and the finally block then deletes the script.
            byte[] kept = File.Exists(exe) ? File.ReadAllBytes(exe) : null;
            // The script writes to a .tmp file and then renames it. The record file therefore
            // appears only once it is complete, and WaitFor never reads half a file.
            File.WriteAllText(exe, "#!/bin/sh\nprintf '%s\\n' \"$@\" > '" + record + ".tmp'\nmv '" + record + ".tmp' '" + record + "'\n");
            try
            {
                // The script must be marked executable before the handler can start it.
                Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
                MouseDown(screen, Root(screen, "Apache").Nodes[0], MouseButtons.Right);
                Click(screen, "日志分析ToolStripMenuItem_Click");
                // The handler starts the process and returns, so the test waits for the record
                // file to appear.
                WaitFor(() => File.Exists(record));
            }
            finally
            {
                if (kept != null) File.WriteAllBytes(exe, kept); else File.Delete(exe);
            }
            // The script receives two arguments: "-path", then the site's log folder with
            // backslashes only.
            Assert.Equal(new[] { "-path", folder.Replace("/", "\\") + "\\logs" }, File.ReadAllLines(record));
        }
    }
}
