/*
 * Drives client dialogs and a download directly. Private controls are reached by reflection and
 * button handlers are invoked as if clicked. Results are read back from the log list, the
 * downloaded file and its ini record, or a second dialog instance. The download test routes the
 * fixed host through a WebRequest prefix to a local HttpListener, which sends half the file and
 * then waits for a signal. The constructor saves the download settings file and Dispose restores
 * it, along with the current directory and the cached XML document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.Collect;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.ResourcesCenter;
using Cysafen.Knight.Main4.KnightUserControls.ResourceCenter;
using Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy;
using Cysafen.Knight.WebServicesHelp;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// The client's Security strategy (AddPolicy, the operations log) and Resource centre (a download,
    /// the download settings). They share Knight.cdb, Config\DownloadSettings.xml and the current
    /// folder with other tests, so they run in the client's collection.
    /// </summary>
    [Collection("Client")]
    public class SecurityAndResourceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightsec-" + Guid.NewGuid().ToString("N"));
        private readonly string currentDirectory = Environment.CurrentDirectory;
        private readonly string settings;

        public SecurityAndResourceTests()
        {
            Directory.CreateDirectory(folder);
            // Null when the settings file did not exist; Dispose then leaves whatever the test
            // wrote in place.
            settings = File.Exists(DownloadConfigSet.DownConfig) ? File.ReadAllText(DownloadConfigSet.DownConfig) : null;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = currentDirectory;
            if (settings != null)
            {
                File.WriteAllText(DownloadConfigSet.DownConfig, settings);
            }
            // Drops the cached settings document, so the next reader loads the restored file
            // rather than the test's edits.
            HashCache.Remove("xmlDoc");
            Directory.Delete(folder, true);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Click(object owner, string handler)
        {
            // Handlers are private and take (sender, EventArgs). Anything they throw comes back
            // wrapped in TargetInvocationException.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 50 ms and fails the test after 30 s, so a stuck download cannot hang the
            // run.
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Sends the vendor's download host (its URL is fixed in Core's Downloads) to the test's
        /// loopback server.
        /// </summary>
        private class LoopbackDownloads : IWebRequestCreate
        {
            public static int Port;

            public WebRequest Create(Uri uri)
            {
                // Keeps the path and query but replaces scheme, host and port, so the local server
                // sees the path the client built.
                return WebRequest.CreateDefault(new Uri(string.Format("http://127.0.0.1:{0}{1}", Port, uri.PathAndQuery)));
            }
        }

        [Fact]
        public void AddedPolicyIsLoggedAndShownOnTheSecurityScreen()
        {
            // Counts the existing comma-separated log entries; empty entries are dropped, so a
            // trailing comma adds nothing.
            int before = new SS().GetLogs().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
            using (AddPolicy dialog = new AddPolicy("添加黑名单"))
            {
                Field<TextBox>(dialog, "txtSrcIP").Text = "192.0.2.7";
                Field<TextBox>(dialog, "txtDstPort").Text = "3389";
                // The filter goes on to netsh through cmd.exe, which this machine has not
                TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Click(dialog, "btnOK_Click"));
                // The log is expected to gain an entry below even though this command failed, so
                // the entry is written before the failing step.
                Assert.IsType<Win32Exception>(e.InnerException);
            }

            using (Form form = new Form())
            {
                SecurityStrategyUI screen = new SecurityStrategyUI();
                form.Controls.Add(screen);
                form.Show();
                ListBox logs = Field<ListBox>(screen, "lstLogs");
                // Exactly one new entry, and it is item 0, so the list shows the newest entry
                // first.
                Assert.Equal(before + 1, logs.Items.Count);
                Assert.EndsWith(" 操作 添加IP安全策略", (string)logs.Items[0]);
            }
        }

        [Fact]
        public void DownloadIsPausedResumedAndFinished()
        {
            string softId = "soft" + Guid.NewGuid().ToString("N");
            DownloadConfigSet.SetDefaultPath(folder);
            Environment.CurrentDirectory = folder;

            // 128 × 1024 seeded random bytes make the content reproducible. The progress call
            // awaited below carries 128 and 64, which match the total and the first half in units
            // of 1024 bytes.
            byte[] data = new byte[128 * 1024];
            new Random(1).NextBytes(data);
            ManualResetEvent release = new ManualResetEvent(false);
            string requested = null;
            // Binding to port 0 gets a free port from the system; the listener stops at once so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            LoopbackDownloads.Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            WebRequest.RegisterPrefix("http://downloads.example/", new LoopbackDownloads());
            HttpListener server = new HttpListener();
            server.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", LoopbackDownloads.Port));
            server.Start();
            Thread serve = new Thread(() =>
            {
                // half the file, then the rest once the test has paused the download
                HttpListenerContext context = server.GetContext();
                requested = context.Request.Url.PathAndQuery;
                // The saved file name soft.zip comes from Content-Disposition. ContentLength64
                // announces the full size although only half is written before the wait.
                context.Response.AddHeader("Content-Disposition", "attachment; filename=soft.zip");
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length / 2);
                context.Response.OutputStream.Flush();
                // Holds the response open mid-body until the test sets release, or for at most 30
                // s.
                release.WaitOne(TimeSpan.FromSeconds(30));
                context.Response.OutputStream.Write(data, data.Length / 2, data.Length / 2);
                context.Response.Close();
            });
            serve.IsBackground = true;
            serve.Start();

            List<string> calls = new List<string>();
            Func<string, bool> called = call => { lock (calls) { return calls.Contains(call); } };
            // The callback records each script call as name:args so the test can wait for a
            // specific one. The lock guards the list, since the test thread reads it while calls
            // are being added.
            Download download = new Download(softId, null, (wb, scriptName, args) =>
            {
                lock (calls) { calls.Add(scriptName + ":" + string.Join(",", args)); }
                return null;
            });
            try
            {
                download.Start();
                // Progress of 64 out of 128 means the first half has arrived and the server is
                // blocked.
                WaitFor(() => called("SetProgress:" + softId + ",128,64"));

                download.Pause();
                release.Set();
                // Gives the paused download time to take the released second half if pausing had
                // no effect. It must still be alive, with progress stuck at 128,64 and no state 2
                // reported.
                Thread.Sleep(1500);
                Assert.True(download.IsAlive);
                Assert.Equal("128,64", GlobalEvent.GetMsg(softId));
                Assert.False(called("InitSetState:" + softId + ",2"));

                download.Resume();
                WaitFor(() => called("InitSetState:" + softId + ",2"));
            }
            finally
            {
                // Runs even when an assertion fails, so no download or listener outlives the test.
                download.Stop();
                server.Close();
            }
            Assert.Equal("/download.aspx?id=" + softId, requested);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "soft.zip")));
            // download.ini keeps the finished download under its soft id as file name and state,
            // here soft.zip|2.
            Assert.Equal("soft.zip|2", new IniFiles(Path.Combine(folder, "download.ini")).ReadValue("Download", softId));
        }

        [Fact]
        public void DownloadSettingsAreWrittenAndReadBack()
        {
            string dir = Path.Combine(folder, "downloads");
            using (ConfigSettings dialog = new ConfigSettings())
            {
                dialog.Show();
                Field<TextBox>(dialog, "txtSavePath").Text = dir;
                Field<RadioButton>(dialog, "rdoInstallNow").Checked = true;
                Field<CheckBox>(dialog, "chkDelete").Checked = true;
                Click(dialog, "btnOK_Click");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // Accepting the dialog also creates the chosen save folder.
            Assert.True(Directory.Exists(dir));

            // read back from the file, not the cached document
            HashCache.Remove("xmlDoc");
            using (ConfigSettings dialog = new ConfigSettings())
            {
                dialog.Show();
                Assert.Equal(dir, Field<TextBox>(dialog, "txtSavePath").Text);
                Assert.True(Field<RadioButton>(dialog, "rdoInstallNow").Checked);
                Assert.True(Field<CheckBox>(dialog, "chkDelete").Checked);
            }
        }
    }
}
