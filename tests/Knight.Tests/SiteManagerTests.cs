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
using Cysafen.Knight.Core.WebComponent;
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
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightsite-" + Guid.NewGuid().ToString("N"));
        private Form host;

        public SiteManagerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            if (host != null) host.Dispose();
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Apache2.2", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "nginx", false);
            Directory.Delete(folder, true);
        }

        private string WriteConfig(string relativePath, params string[] lines)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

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
            Directory.CreateDirectory(Path.Combine(folder, "www"));
            Directory.CreateDirectory(Path.Combine(folder, "logs"));
            WriteConfig("conf/httpd.conf",
                "ServerRoot \"C:/Apache\"",
                "Listen 80",
                "#LoadModule rewrite_module modules/mod_rewrite.so",
                "<IfModule dir_module>",
                "    DirectoryIndex index.html",
                "</IfModule>",
                "Include conf/extra/httpd-vhosts.conf");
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
            SetImagePath("nginx", folder + "\\nginx.exe");
            return conf;
        }

        /// <summary>
        /// Pumps messages until done (the screen loads on BackgroundWorkers).
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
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
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// The Site manager as the main window shows it, after its load has filled the tree.
        /// </summary>
        private ucSiteManagerMain Screen()
        {
            host = new Form();
            ucSiteManagerMain screen = new ucSiteManagerMain();
            screen.Dock = DockStyle.Fill;
            // as the main window adds its screens: every child's handle made on the UI thread first
            CreateHandles(screen);
            host.Controls.Add(screen);
            host.Show();
            WaitUntilLoaded(screen);
            return screen;
        }

        /// <summary>
        /// Waits for the tree reload on backgroundWorker2 (the screen's load and its reloads after
        /// a dialog) to finish.
        /// </summary>
        private static void WaitUntilLoaded(ucSiteManagerMain screen)
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(ucSiteManagerMain).GetField("backgroundWorker2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
            WaitFor(() => !worker.IsBusy && Find<GroupBox>(screen, "SiteListGroupBox").Visible && Find<TreeView>(screen, "SiteListTreeView").Nodes.Count == 3);
        }

        private static void CreateHandles(Control control)
        {
            IntPtr handle = control.Handle;
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }

        private static TreeNode Root(ucSiteManagerMain screen, string server)
        {
            return Find<TreeView>(screen, "SiteListTreeView").Nodes.Cast<TreeNode>().Single(n => n.Text == server);
        }

        /// <summary>
        /// Answers the message boxes and dialogs a handler opens: each message box with its first
        /// button (Yes or OK), each dialog named in the map with its action, once.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Paths the folder and file dialogs answer with, in order.
            /// </summary>
            public readonly Queue<string> Paths = new Queue<string>();
            public readonly List<string> Opened = new List<string>();
            private readonly Dictionary<string, Action<Form>> actions;
            private readonly HashSet<Form> seen = new HashSet<Form>();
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
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || seen.Contains(form)) continue;
                    Type type = form.GetType();
                    if (type.Name == "MessageBoxForm")
                    {
                        seen.Add(form);
                        Messages.Add((string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        MessageBoxButtons buttons = (MessageBoxButtons)type.GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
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
                        opened.BeginInvoke(new MethodInvoker(() => actions[opened.GetType().Name](opened)));
                    }
                }
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        private static void MouseDown(ucSiteManagerMain screen, TreeNode node, MouseButtons button)
        {
            Call(screen, "SiteListTreeView_MouseDown", Find<TreeView>(screen, "SiteListTreeView"), new MouseEventArgs(button, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
        }

        /// <summary>
        /// A left click on a site: its details load on backgroundWorker1.
        /// </summary>
        private static void Select(ucSiteManagerMain screen, string server, string site)
        {
            MouseDown(screen, Root(screen, server).Nodes.Cast<TreeNode>().Single(n => n.Text == site), MouseButtons.Left);
            BackgroundWorker worker = (BackgroundWorker)typeof(ucSiteManagerMain).GetField("backgroundWorker1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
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

            Assert.Equal(new[] { "a.test" }, Sites(screen, "Apache"));
            Assert.Empty(Sites(screen, "Nginx"));
            Assert.Equal(System.Drawing.Color.Red, Root(screen, "IIS").ForeColor);

            Select(screen, "Apache", "a.test");
            Assert.Equal("a.test", Find<Label>(screen, "labSiteName").Text);
            Assert.Equal(folder.Replace("/", "\\") + "\\www", Find<Label>(screen, "labSitePath").Text);
            Assert.Equal("8080", Find<Label>(screen, "lab_SitePort").Text);
            Assert.Equal("已启用", Find<Label>(screen, "labSiteStatus").Text);
            Assert.Equal(new[] { "www.a.test" }, Find<GroupBox>(screen, "groupBox2").Controls.Cast<Control>().Select(c => c.Text));
            Assert.True(Find<Button>(screen, "btnSiteEditor").Enabled);
        }

        [Fact]
        public void NginxSiteIsCreatedFromItsRootMenu()
        {
            Nginx();
            ucSiteManagerMain screen = Screen();
            string www = Path.Combine(folder, "nwww");

            MouseDown(screen, Root(screen, "Nginx"), MouseButtons.Right);
            using (Dialogs dialogs = new Dialogs(new Dictionary<string, Action<Form>>
            {
                { "AddSite", f => { Fill(f, "txtName", "n.test"); Fill(f, "txtDomain", "www.n.test n.test"); Fill(f, "txtSiteDir", www); Fill(f, "txtPort", "8081"); Fill(f, "txtDefDoc", "index.php"); Press(f, "btnOK"); } }
            }))
            {
                Click(screen, "toolStripMenuItem1_Click");
                Assert.Equal(new[] { "站点创建成功！" }, dialogs.Messages);
            }
            WaitUntilLoaded(screen);

            Assert.Equal(new[] { "n.test" }, Sites(screen, "Nginx"));
            Assert.True(Directory.Exists(www));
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
            WaitUntilLoaded(screen);

            string text = File.ReadAllText(vhosts);
            Assert.Contains("<VirtualHost *:8082>", text);
            Assert.Contains("DirectoryIndex index.html index.php", text);
            Assert.DoesNotContain("*:8080", text);
        }

        [Fact]
        public void ApacheSiteIsStoppedAndStarted()
        {
            Apache();
            ucSiteManagerMain screen = Screen();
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
            Assert.Equal(new[] { "a.test" }, Sites(screen, "Apache"));
        }

        [Fact]
        public void ApacheSiteIsDeletedFromItsMenu()
        {
            string vhosts = Apache();
            ucSiteManagerMain screen = Screen();

            MouseDown(screen, Root(screen, "Apache").Nodes[0], MouseButtons.Right);
            using (Dialogs dialogs = new Dialogs())
            {
                Click(screen, "删除ToolStripMenuItem_Click");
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
                dialogs.Paths.Enqueue(backups);
                Click(screen, "站点备份ToolStripMenuItem1_Click");
                WaitFor(() => Find<Label>(screen, "label12").Text == "站点备份成功!");
            }
            string backup = Directory.GetFiles(backups).Single();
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
                Assert.Equal(new[] { "还原成功！共还原1个站点" }, dialogs.Messages);
            }
            string text = File.ReadAllText(vhosts);
            Assert.Contains("ServerName a.test", text);
            Assert.Contains("<VirtualHost *:8080>", text);
            Assert.Contains("ServerAlias www.a.test", text);
        }
    }
}
