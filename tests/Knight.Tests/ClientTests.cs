using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Main4;
using Cysafen.Knight.Main4.KnightUserControls.DataManager;
using Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig;
using Cysafen.Knight.Main4.KnightUserControls.ResourceCenter;
using Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy;
using Cysafen.Knight.Main4.KnightUserControls.SiteManager;
using Microsoft.Win32;
using Xunit;
using Xunit.Sdk;

[assembly: Knight.Tests.ClientThreadAttribute]

namespace Knight.Tests
{
    // The client's screens read the registry's service keys that other tests write: they run apart
    // from the other collections.
    [CollectionDefinition("Client", DisableParallelization = true)]
    public class ClientCollection { }

    /// <summary>
    /// Mono's WindowsFormsSynchronizationContext posts every BackgroundWorker completion to one
    /// control, made on the first thread that made a control in the process. A test of the Client
    /// collection makes and pumps its windows on its own thread: before it, that control is made
    /// anew on this thread.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ClientThreadAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            bool client = methodUnderTest.DeclaringType.GetCustomAttributesData().Any(a =>
                a.AttributeType == typeof(CollectionAttribute) && "Client".Equals(a.ConstructorArguments[0].Value));
            FieldInfo field = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
            if (client && field != null)
            {
                Control control = new Control();
                control.CreateControl();
                field.SetValue(null, control);
            }
        }
    }

    /// <summary>
    /// The client's main window and its screens under Xvfb.
    /// </summary>
    [Collection("Client")]
    public class ClientTests
    {
        private const string MySqlServiceKey = @"SYSTEM\CurrentControlSet\Services\MySQL";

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

        [Fact]
        public void DataManagerListsTheDatabasesOfMariaDb()
        {
            // MariaDB of stubs/mariadb/start.sh at the connection Knight.cdb holds; the service
            // "exists" when its key is under Services (Core's check on Mono)
            Database db = DataBaseController.GetInstance(DatabaseType.MySQL);
            string name = "knight_client_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            bool ownKey = Registry.LocalMachine.OpenSubKey(MySqlServiceKey) == null;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MySqlServiceKey))
            {
                key.SetValue("ImagePath", "\"C:\\MySQL\\bin\\mysqld\" MySQL", RegistryValueKind.ExpandString);
            }
            db.ExecQuery("CREATE DATABASE `" + name + "`");
            try
            {
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Find<TabControl>(form, "tabMain").SelectedIndex = 1;
                    TreeView list = Find<TreeView>(form, "MySqlList");
                    WaitFor(() => Find<ComboBox>(form, "cbSelectDB").Enabled && list.Visible);
                    string[] names = list.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    Assert.Contains(name, names);
                    Assert.DoesNotContain("mysql", names);
                    form.Close();
                }
            }
            finally
            {
                db.ExecQuery("DROP DATABASE IF EXISTS `" + name + "`");
                if (ownKey)
                    Registry.LocalMachine.DeleteSubKeyTree(MySqlServiceKey, false);
            }
        }
    }
}
