/*
 * Tests the KnightBack forms against a separate backup server process started on a free loopback
 * port. BackupServerProcess launches that process through mono and waits until it accepts
 * connections. Each test instance moves the current directory into its own temp folder, and
 * Dispose moves back and deletes the folder. ClickClosingDialog clicks a button while a timer
 * closes the first open form of a given type, returning it so a test can check whether one opened.
 * The tests cover port monitoring, adding and deleting a mutual backup task, and one run of such a
 * task that sends a file to the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.KnightConfig;
using KnightBack;
using Xunit;

namespace Knight.Tests
{
    // MonitoringPort keeps its ports in "test.txt" of the current directory, so these tests change it
    // and run apart from the other collections.
    [CollectionDefinition("KnightBack", DisableParallelization = true)]
    public class KnightBackCollection { }

    /// <summary>
    /// Runs the backup server stand-in (stubs/BackupServer) on a free loopback port with its own folder.
    /// </summary>
    public sealed class BackupServerProcess : IDisposable
    {
        /// <summary>
        /// Chosen in the constructor; the tests hand it to forms and tasks as the server's port.
        /// </summary>
        public readonly int Port;
        /// <summary>
        /// The folder where the server process stores the files it receives.
        /// </summary>
        public readonly string Folder;
        private readonly Process _Process;

        public BackupServerProcess(string folder)
        {
            Folder = folder;
            // Binding port 0 lets the system pick a free port, which is read and released before
            // the server process binds it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackupServer.exe");
            // Output is redirected and read asynchronously so the child process cannot block on a
            // full pipe.
            _Process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            _Process.BeginOutputReadLine();
            // Up to 100 connection attempts 100 ms apart, about ten seconds in all. The first
            // accepted connection returns, and giving up throws.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient probe = new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new Exception("backup server stand-in did not start");
        }

        public void Dispose()
        {
            // The process is killed only if it is still running.
            if (!_Process.HasExited)
                _Process.Kill();
            _Process.Dispose();
        }
    }

    [Collection("KnightBack")]
    public class KnightBackTests : IDisposable
    {
        private readonly string _Dir;
        private readonly string _OldDir;

        public KnightBackTests()
        {
            _Dir = Path.Combine(Path.GetTempPath(), "knightback-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_Dir);
            _OldDir = Environment.CurrentDirectory;
            // The old directory is saved first so that Dispose can restore it before deleting this
            // folder.
            Environment.CurrentDirectory = _Dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _OldDir;
            Directory.Delete(_Dir, true);
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Clicks the button; a dialog of the given type it opens is closed and returned (null when none opened).
        /// </summary>
        private static Form ClickClosingDialog(Button button, string dialogType)
        {
            Form shown = null;
            // Ticks run on the UI thread while the click sits in a modal loop. The timer stops as
            // soon as PerformClick returns, so only a form shown modally is caught.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.GetType().Name == dialogType)
                    {
                        // The form is kept after Close so the test can read its fields.
                        shown = open;
                        open.Close();
                        timer.Stop();
                        return;
                    }
                }
            };
            timer.Start();
            button.PerformClick();
            timer.Stop();
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void MonitoringPort_ListsThe3389ConnectionsOfTheServerAndAddsAPort()
        {
            using (BackupServerProcess server = new BackupServerProcess(Path.Combine(_Dir, "server")))
            using (MonitoringPort form = new MonitoringPort { _Ip = "127.0.0.1", _Port = server.Port.ToString(), _UserName = "admin", _Password = "pwd" })
            {
                // A listener on 3389 and one accepted client make a live connection on that port
                // for the server to report.
                TcpListener rdp = new TcpListener(IPAddress.Loopback, 3389);
                rdp.Start();
                TcpClient client = new TcpClient("127.0.0.1", 3389);
                TcpClient accepted = rdp.AcceptTcpClient();
                try
                {
                    form.Show();
                    ListView list = Field<ListView>(form, "listV_Port");
                    TextBox port = Field<TextBox>(form, "txt_Port");
                    Button add = Field<Button>(form, "btn_Ok");
                    LinkLabel refresh = Field<LinkLabel>(form, "linkLabel1");

                    // The first refresh makes the empty port file; a port can only be added after that.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(refresh, new object[] { new LinkLabelLinkClickedEventArgs(refresh.Links[0]) });
                    // The port file is created in the current directory, which is this test's
                    // folder.
                    Assert.True(File.Exists("test.txt"));
                    Assert.Empty(list.Items);

                    port.Text = "3389";
                    // A valid port opens no message box.
                    Assert.Null(ClickClosingDialog(add, "MessageBoxForm"));
                    // The port is stored with a leading space.
                    Assert.Equal(" 3389", File.ReadAllText("test.txt"));

                    // The client's local port picks out this test's connection from any others on
                    // 3389.
                    string clientPort = ((IPEndPoint)client.Client.LocalEndPoint).Port.ToString();
                    ListViewItem row = null;
                    foreach (ListViewItem item in list.Items)
                    {
                        // Column 1 holds the monitored port and column 3 the peer's port, so the
                        // row whose column 3 equals the client's port is this connection.
                        Assert.Equal("3389", item.SubItems[1].Text);
                        if (item.SubItems[3].Text == clientPort)
                            row = item;
                    }
                    Assert.NotNull(row);
                    Assert.Equal("127.0.0.1", row.SubItems[0].Text);
                    Assert.Equal("127.0.0.1", row.SubItems[2].Text);
                    // The location server can't be reached here: the cell stays empty.
                    Assert.True(string.IsNullOrEmpty(row.SubItems[4].Text));

                    port.Text = "33a9";
                    // A port containing a letter opens a message box and leaves the file
                    // unchanged.
                    Assert.NotNull(ClickClosingDialog(add, "MessageBoxForm"));
                    Assert.Equal(" 3389", File.ReadAllText("test.txt"));

                    // another port lists the connections anew, not a second time
                    port.Text = "8080";
                    Assert.Null(ClickClosingDialog(add, "MessageBoxForm"));
                    // Single fails on zero matches and on two matches.
                    Assert.Single(list.Items.Cast<ListViewItem>(), item => item.SubItems[3].Text == clientPort);
                }
                finally
                {
                    // Both ends and the listener are closed so that port 3389 is free again.
                    accepted.Close();
                    client.Close();
                    rdp.Stop();
                }
            }

            // a server that can't be reached lists nothing
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            // The port is taken and released at once, so nothing listens on it.
            free.Start();
            string closed = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            using (MonitoringPort form = new MonitoringPort { _Ip = "127.0.0.1", _Port = closed, _UserName = "admin", _Password = "pwd" })
            {
                form.Show();
                Field<TextBox>(form, "txt_Port").Text = "8081";
                // An unreachable server still opens no message box; the list just stays empty.
                Assert.Null(ClickClosingDialog(Field<Button>(form, "btn_Ok"), "MessageBoxForm"));
                Assert.Empty(Field<ListView>(form, "listV_Port").Items);
            }
        }

        [Fact]
        public void ShowBack_AddsATaskAndOpensItsPortWatch()
        {
            // A unique path names the task, so each lookup by Name below finds only this task.
            string path = Path.Combine(_Dir, "site-" + Guid.NewGuid().ToString("N") + ".zip");
            using (ShowBack form = new ShowBack())
            {
                form.Show();
                Field<TextBox>(form, "txt_Path").Text = path;
                Field<TextBox>(form, "txt_Ip").Text = "127.0.0.1";
                Field<TextBox>(form, "txt_Port").Text = "8090";
                Field<TextBox>(form, "txt_UserName").Text = "backuser";
                Field<TextBox>(form, "txt_Password").Text = "backpwd";
                // Type index 2 is stored as BackupType 2, and the list shows the text checked
                // below.
                Field<ComboBox>(form, "cmb_Type").SelectedIndex = 2;
                Field<DateTimePicker>(form, "dtp_ExecTime").Value = new DateTime(2027, 3, 1, 2, 30, 0);
                Assert.Null(ClickClosingDialog(Field<Button>(form, "btn_Add"), "MessageBoxForm"));

                // The task is read back from the config store to check the type and execution time
                // that were saved.
                MutualBackupInfo task = new KnightConfig().GetBackTabel(0, true).Single(b => b.Name == path);
                Assert.Equal(2, task.BackupType);
                Assert.Equal("2027-03-01 02:30", task.ExecTime);
                ListView list = Field<ListView>(form, "listV_Back");
                ListViewItem row = list.Items.Cast<ListViewItem>().Single(i => i.Text == path);
                Assert.Equal("一次", row.SubItems[1].Text);

                // The Monitor button acts on the selected row.
                row.Selected = true;
                // MonitoringPort opens modally and the timer closes it. Its fields carry the
                // task's server address, port and login.
                MonitoringPort monitor = (MonitoringPort)ClickClosingDialog(Field<Button>(form, "btn_Monitor"), "MonitoringPort");
                Assert.NotNull(monitor);
                Assert.Equal("127.0.0.1", monitor._Ip);
                Assert.Equal("8090", monitor._Port);
                Assert.Equal("backuser", monitor._UserName);
                Assert.Equal("backpwd", monitor._Password);

                Assert.Null(ClickClosingDialog(Field<Button>(form, "btn_Delete"), "MessageBoxForm"));
                Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.Text == path);
                // The null-conditional covers a null list as well as a list without the task.
                Assert.Null(new KnightConfig().GetBackTabel(0, false)?.SingleOrDefault(b => b.Name == path));
            }
        }

        [Fact]
        public void MutualBackup_RunsOnceAndItsFileReachesTheServer()
        {
            // A .zip task is sent as it is (a folder is zipped first, and ZipApp logs that in an
            // Access database: Jet is Windows only).
            string site = Path.Combine(_Dir, "site" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".zip");
            // 50,000 bytes from a seeded Random give the same content on every run for the
            // byte-for-byte check.
            byte[] data = new byte[50000];
            new Random(3).NextBytes(data);
            File.WriteAllBytes(site, data);
            using (BackupServerProcess server = new BackupServerProcess(Path.Combine(_Dir, "server")))
            {
                // The task runs in the minute of its ExecTime: don't start it at the end of one.
                if (DateTime.Now.Second >= 55)
                    Thread.Sleep(6000);
                // Example: a start at second 56 sleeps 6 s to second 2 of the next minute, so
                // BackupFile runs inside the minute named by ExecTime.
                KnightConfig config = new KnightConfig();
                // BackupAIP is this machine's first resolved address and BackupBIP is the
                // loopback, where the server listens. ExecTime holds only HH:mm, so the task is
                // due now.
                Assert.True(config.InsertMutualBack(new MutualBackupInfo
                {
                    Name = site,
                    BackupType = 0,
                    BackupAIP = Dns.Resolve(Dns.GetHostName()).AddressList[0].ToString(),
                    BackupBIP = "127.0.0.1",
                    Port = server.Port,
                    UserName = "backuser",
                    Password = "backpwd",
                    ExecTime = DateTime.Now.ToString("HH:mm"),
                    State = 0
                }));
                // The task's Id is read back for the polling and the cleanup.
                MutualBackupInfo task = config.GetBackTabel(0, true).Single(b => b.Name == site);
                try
                {
                    // The run may finish after the call returns, so the test polls.
                    Backup.BackupFile();
                    string stored = Path.Combine(server.Folder, Path.GetFileName(site));
                    // Polls up to 150 times at 100 ms, about 15 s, until the task no longer shows
                    // in the list.
                    for (int i = 0; i < 150 && config.GetBackTabel(0, true)?.SingleOrDefault(b => b.Id == task.Id) != null; i++)
                        Thread.Sleep(100);
                    // Once the run is done, the run-once task must be gone from the list.
                    Assert.Null(config.GetBackTabel(0, true)?.SingleOrDefault(b => b.Id == task.Id));
                    // The file with the same name in the server's folder must match the sent bytes
                    // exactly.
                    Assert.Equal(data, File.ReadAllBytes(stored));
                }
                finally
                {
                    // Deletes the task by Id whether or not the run already removed it.
                    config.DeleteMutualBackup(task.Id);
                }
            }
        }
    }
}
