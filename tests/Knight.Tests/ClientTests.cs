using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Main4;
using Cysafen.Knight.Main4.KnightUserControls.DataManager;
using Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig;
using Cysafen.Knight.Main4.KnightUserControls.ResourceCenter;
using Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy;
using Cysafen.Knight.Main4.KnightUserControls.SiteManager;
using Microsoft.Win32;
using Xunit;

namespace Knight.Tests
{
    // The client's screens share the registry's service keys and Knight.cdb with other tests:
    // they run apart from the other collections.
    [CollectionDefinition("Client", DisableParallelization = true)]
    public class ClientCollection { }

    /// <summary>
    /// The client's main window and its screens under Xvfb, on config files and a MariaDB database
    /// made for each test.
    /// </summary>
    [Collection("Client")]
    public class ClientTests : IDisposable
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightclient-" + Guid.NewGuid().ToString("N"));

        public ClientTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "Apache2.2", false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "nginx", false);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Pumps the window's messages until done (the screens load on BackgroundWorkers).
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

        private static T Screen<T>(TabPage page) where T : Control
        {
            return page.Controls.OfType<T>().Single();
        }

        private void WriteConfig(string relativePath, params string[] lines)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
        }

        private static void SetImagePath(string service, string imagePath)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + service))
            {
                key.SetValue("ImagePath", imagePath, RegistryValueKind.ExpandString);
            }
        }

        [Fact]
        public void MainWindowOpensEachScreen()
        {
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                TabControl tab = Find<TabControl>(form, "tabMain");
                ucSiteManagerMain site = Screen<ucSiteManagerMain>(tab.TabPages[0]);
                Assert.True(site.Visible);

                tab.SelectedIndex = 1;
                Screen<DataManager>(tab.TabPages[1]);

                tab.SelectedIndex = 2;
                ComboBox cbo = Find<ComboBox>(form, "cboWebServer");
                Control env = Find<Panel>(form, "pnlEnvironmentConfig");
                Assert.Equal(0, cbo.SelectedIndex);
                Assert.True(env.Controls.OfType<ucIISEnvironmentConfig>().Single().Visible);
                cbo.SelectedIndex = 1;
                Assert.True(env.Controls.OfType<ucApacheEnvironmentConfig>().Single().Visible);
                Assert.False(env.Controls.OfType<ucIISEnvironmentConfig>().Single().Visible);
                cbo.SelectedIndex = 2;
                Assert.True(env.Controls.OfType<ucNginxEnvironmentConfig>().Single().Visible);
                Assert.False(env.Controls.OfType<ucApacheEnvironmentConfig>().Single().Visible);

                tab.SelectedIndex = 3;
                Screen<ucResourceCenter>(tab.TabPages[3]);

                tab.SelectedIndex = 4;
                Screen<SecurityStrategyUI>(tab.TabPages[4]);

                // back on the first screen, its site list has come in before the window closes
                tab.SelectedIndex = 0;
                WaitFor(() => Find<GroupBox>(site, "SiteListGroupBox").Visible);
                form.Close();
            }
        }
    }
}
