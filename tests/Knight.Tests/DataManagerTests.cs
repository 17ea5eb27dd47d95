/*
 * Drives the Data manager screen of the main window against a live MySQL/MariaDB server. Each test
 * creates a uniquely named database, and sometimes users, through the Core Database object, opens
 * the screen, then invokes the screen's private click handlers by reflection. A WinForms timer
 * polls the open forms every 50 ms and answers each new dialog once. Message boxes are recorded
 * and confirmed, common file or folder dialogs take the next queued path, and other forms run the
 * next queued action. Waits pump messages with DoEvents so background workers and the timer run on
 * the test thread, and Dispose removes everything the test created.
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
using Cysafen.Knight.Main4;
using Cysafen.Knight.Main4.KnightUserControls.DataManager;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// The Data manager's MySQL jobs, opened from the main window and run through the screen's own
    /// handlers on a throwaway MariaDB database (the MySQL service "exists" when its key is under
    /// Services: Core's check on Mono). Message boxes are answered with their first button
    /// (OK / Yes), file and folder dialogs with the next path the test queued, the screen's own
    /// dialogs by the next action the test queued.
    /// </summary>
    [Collection("Client")]
    public class DataManagerTests : IDisposable
    {
        private const string MySqlServiceKey = @"SYSTEM\CurrentControlSet\Services\MySQL";
        /// <summary>
        /// Field initializers run before the constructor creates the key, so this records whether
        /// the key existed beforehand. Dispose deletes the key only when this instance added it,
        /// and a pre-existing service entry is left in place.
        /// </summary>
        private readonly bool _OwnKey = Registry.LocalMachine.OpenSubKey(MySqlServiceKey) == null;
        /// <summary>
        /// The Guid suffix gives every test instance its own temp folder, which Dispose deletes
        /// recursively.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "knight-dm-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// 12 hex characters make names such as "knight_dm_" plus 12 characters, 22 in all, well
        /// inside MySQL's 64-character identifier limit.
        /// </summary>
        private readonly string _DbName = "knight_dm_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        private readonly Database _Db = DataBaseController.GetInstance(DatabaseType.MySQL);
        private readonly List<string> _Messages = new List<string>();
        private readonly Queue<string> _Paths = new Queue<string>();
        /// <summary>
        /// Actions for the screen's own forms, taken in the order the forms appear. A test must
        /// enqueue exactly one per dialog it expects, in that order, including nested dialogs.
        /// </summary>
        private readonly Queue<Action<Form>> _Dialogs = new Queue<Action<Form>>();
        /// <summary>
        /// Forms already handed an action, so a dialog that stays open across several ticks is not
        /// answered twice.
        /// </summary>
        private readonly HashSet<Form> _Answered = new HashSet<Form>();
        /// <summary>
        /// Exceptions thrown inside answer actions; Raise fails the test when any were collected.
        /// </summary>
        private readonly List<Exception> _Errors = new List<Exception>();
        /// <summary>
        /// A Windows Forms timer only ticks while messages are pumped on the UI thread, that is,
        /// inside a dialog's modal loop or WaitFor's DoEvents.
        /// </summary>
        private readonly System.Windows.Forms.Timer _Timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// User names handed out by NewUser, dropped in Dispose even when creating them failed.
        /// </summary>
        private readonly List<string> _Users = new List<string>();
        private FrmMain _Main;
        private DataManager _Screen;

        public DataManagerTests()
        {
            Directory.CreateDirectory(_Dir);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MySqlServiceKey))
            {
                // The key is written whether or not it already existed, so the service entry
                // always has an ImagePath during the test.
                key.SetValue("ImagePath", "\"C:\\MySQL\\bin\\mysqld\" MySQL", RegistryValueKind.ExpandString);
            }
            // Started here rather than per test so every dialog opened by any handler is answered.
            _Timer.Tick += delegate { Answer(); };
            _Timer.Start();
        }

        public void Dispose()
        {
            // The timer is stopped first so no answer is posted to forms that are being closed.
            _Timer.Stop();
            if (_Main != null)
            {
                _Main.Close();
                _Main.Dispose();
            }
            // IF EXISTS keeps cleanup from failing when the test already dropped the database, as
            // the delete test does.
            _Db.ExecQuery("DROP DATABASE IF EXISTS `" + _DbName + "`");
            foreach (string user in _Users)
            {
                // Each user is dropped by name at localhost, matching how the screen and
                // DataBaseUserCrt create them.
                _Db.ExecQuery("DROP USER IF EXISTS '" + user + "'@'localhost'");
            }
            Directory.Delete(_Dir, true);
            if (_OwnKey)
            {
                Registry.LocalMachine.DeleteSubKeyTree(MySqlServiceKey, false);
            }
        }

        /// <summary>
        /// Answers each newly open dialog once, after the tick (a click may open a further modal
        /// dialog, and the timer does not tick inside its own Tick).
        /// </summary>
        private void Answer()
        {
            // The snapshot is needed because answering or opening forms changes OpenForms while it
            // is enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // A form can already be listed before it is shown; hidden ones are left for a
                // later tick.
                if (_Answered.Contains(form) || !form.Visible)
                {
                    continue;
                }
                Action<Form> action = null;
                // This is the message box form class of the Mono runtime. Its text is read from
                // the private msgbox_text field into _Messages, then the first button is clicked,
                // which is OK or Yes.
                if (form.GetType().Name == "MessageBoxForm")
                {
                    _Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    action = f => f.Controls.OfType<Button>().First().PerformClick();
                }
                else if (form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")
                {
                    // On Mono a common dialog is hosted in a DialogForm whose private owner field
                    // holds the FileDialog or FolderBrowserDialog. Each such dialog consumes one
                    // queued path, so a test must queue one before calling a handler that opens
                    // it.
                    object owner = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    string path = _Paths.Dequeue();
                    if (owner is FolderBrowserDialog)
                    {
                        // A folder dialog is closed by setting the result to OK after the chosen
                        // path is stored on the dialog object.
                        action = f => { ((FolderBrowserDialog)owner).SelectedPath = path; f.DialogResult = DialogResult.OK; };
                    }
                    else
                    {
                        action = f =>
                        {
                            // The file-name box is the only plain ComboBox with DropDown style;
                            // Single throws if there is not exactly one. The path is typed there
                            // and the accept button clicked, as a user would do.
                            f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                            ((Button)f.AcceptButton).PerformClick();
                        };
                    }
                }
                else if (form != _Main && _Dialogs.Count > 0)
                {
                    // Any other form except the main window takes the next queued action. With an
                    // empty queue the form is not marked, so an action enqueued later can still
                    // reach it.
                    action = _Dialogs.Dequeue();
                }
                if (action != null)
                {
                    // The form is marked before the action is posted, so the next tick cannot pick
                    // it again while the posted call is pending.
                    _Answered.Add(form);
                    // Posting instead of calling lets a modal dialog opened by the click run its
                    // own loop after this Tick has returned, where the timer can tick again.
                    form.BeginInvoke(new MethodInvoker(delegate
                    {
                        try
                        {
                            action(form);
                        }
                        catch (Exception e)
                        {
                            // a failed answer closes its dialog, and the test reports it
                            _Errors.Add(e);
                            form.Close();
                        }
                    }));
                }
            }
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls every 20 ms, pumping messages so BackgroundWorker completions and the
            // answering timer run. It fails the test after 60 seconds.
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
            // Searches all descendants; Single throws unless exactly one control has the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static object Field(object owner, string name)
        {
            // Reads a private instance field of the object's runtime type by name.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs a private handler of the screen as its control would; the dialogs it opened were
        /// answered without error.
        /// </summary>
        private void Raise(object owner, string handler, EventArgs e)
        {
            // The handler gets a null sender and runs synchronously. Modal dialogs it opens are
            // answered by the timer inside their own message loops, so the call returns once every
            // dialog is closed. Exceptions from the handler arrive wrapped in
            // TargetInvocationException.
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, e });
            Assert.Empty(_Errors);
        }

        private void Raise(string handler)
        {
            Raise(_Screen, handler, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the Data manager page of the main window and waits for its first load.
        /// </summary>
        private void Open()
        {
            _Main = new FrmMain();
            _Main.Show();
            // Selecting page index 1 shows the Data manager page, whose load is then awaited.
            Find<TabControl>(_Main, "tabMain").SelectedIndex = 1;
            // The DataManager control is a direct child of the tpDataManager page.
            _Screen = _Main.Controls.Find("tpDataManager", true).Single().Controls.OfType<DataManager>().Single();
            BackgroundWorker load = (BackgroundWorker)Field(_Screen, "backgroundWorker1");
            // The first load is done once the screen's backgroundWorker1 is no longer busy.
            WaitFor(() => !load.IsBusy);
        }

        private string[] Listed()
        {
            // Texts of the top-level tree nodes, which are the database names the screen listed.
            return Find<TreeView>(_Screen, "MySqlList").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// Picks the test database in the MySQL tree and waits for its details.
        /// </summary>
        private void OpenDatabase()
        {
            Open();
            TreeView tree = Find<TreeView>(_Screen, "MySqlList");
            // Setting SelectedNode makes the screen load that database's details.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == _DbName);
            // The tree is enabled again once the details have loaded. The dropped-database test
            // waits on the same signal.
            WaitFor(() => tree.Enabled);
        }

        private void CreateDatabase(params string[] sql)
        {
            // The fixed arguments after the name are the same in every test.
            Assert.True(_Db.DataBaseCrt(_DbName, 0, "", 0));
            foreach (string s in sql)
            {
                // "{db}" becomes the backquoted test database. For example, "CREATE TABLE
                // {db}.goods(id INT)" becomes "CREATE TABLE `knight_dm_…`.goods(id INT)".
                _Db.ExecQuery(s.Replace("{db}", "`" + _DbName + "`"));
            }
        }

        private long Count(string table)
        {
            // Convert copes with whichever integer type the driver returns for COUNT(*).
            return Convert.ToInt64(_Db.DoExecSql("SELECT COUNT(*) FROM `" + _DbName + "`.`" + table + "`").Tables[0].Rows[0][0]);
        }

        private string NewUser()
        {
            // "kdm" plus 10 hex characters gives 13 characters, within the 16-character user name
            // limit of older MySQL servers. The name is registered for cleanup before it is used.
            string user = "kdm" + Guid.NewGuid().ToString("N").Substring(0, 10);
            _Users.Add(user);
            return user;
        }

        [Fact]
        public void PickedDatabaseShowsItsPathTablesAndUsers()
        {
            string user = NewUser();
            // Two tables make the expected table count "2".
            CreateDatabase("CREATE TABLE {db}.goods(id INT)", "CREATE TABLE {db}.orders(id INT)");
            Assert.True(_Db.DataBaseUserCrt(user, "pw", _DbName));
            OpenDatabase();

            Assert.Equal(_DbName, Find<Label>(_Screen, "lblMysqlName").Text);
            Assert.Equal("2", Find<Label>(_Screen, "lblMysqlCount").Text);
            Assert.EndsWith("/" + _DbName, Find<Label>(_Screen, "lblMysqlPath").Text);
            // The user shows up as one of the labels in the gbOperUser group box.
            Assert.Contains(user, Find<GroupBox>(_Screen, "gbOperUser").Controls.OfType<Label>().Select(l => l.Text));
        }

        [Fact]
        public void PickingADatabaseDroppedSinceTheListWasReadShowsTheErrorAndFreesTheTree()
        {
            CreateDatabase();
            Open();
            // The database is dropped after the list was read, so picking its node makes the
            // details query fail.
            _Db.ExecQuery("DROP DATABASE `" + _DbName + "`");
            TreeView tree = Find<TreeView>(_Screen, "MySqlList");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == _DbName);

            // Both the re-enabled tree and the error message are needed before the checks can run.
            WaitFor(() => tree.Enabled && _Messages.Count > 0);
            Assert.StartsWith("获取数据库信息失败：", _Messages.Single());
            Assert.False(((Panel)Field(_Screen, "panelmysqlinitInfo")).Visible);
        }

        [Fact]
        public void CreateDialogMakesTheDatabaseAndItsUser()
        {
            string user = NewUser();
            Open();
            _Dialogs.Enqueue(f =>
            {
                Find<TextBox>(f, "txtDbName").Text = _DbName;
                Find<TextBox>(f, "txtDbUser").Text = user;
                // The quote in the password checks that it reaches the new account unchanged.
                Find<TextBox>(f, "txtDbPwd").Text = "first'pw";
                Find<Button>(f, "btnMysqlCrt").PerformClick();
            });
            Raise("btnCrtMysql_Click");

            Assert.Equal(new[] { "创建成功" }, _Messages);
            Assert.Contains(_DbName, Listed());
            Assert.True(_Db.DataBaseExists(_DbName));
            // Connecting as the new user and creating a table proves both the password and the
            // user's rights on the database.
            using (MySqlConnection conn = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=" + _DbName + ";User ID=" + user + ";Password=first'pw"))
            {
                conn.Open();
                new MySqlCommand("CREATE TABLE t(id INT)", conn).ExecuteNonQuery();
            }
        }

        [Fact]
        public void CreateDialogReportsANameTakenWithoutClosing()
        {
            CreateDatabase();
            Open();
            bool open = false;
            _Dialogs.Enqueue(f =>
            {
                Find<TextBox>(f, "txtDbName").Text = _DbName;
                Find<Button>(f, "btnMysqlCrt").PerformClick();
                // After the failed click the dialog must still be visible, and its create button
                // must not carry the OK result that would close it.
                open = f.Visible && ((frmCrtMysql)f).btnMysqlCrt.DialogResult != DialogResult.OK;
                // The action closes the dialog itself, because the failed create leaves it open.
                f.Close();
            });
            Raise("btnCrtMysql_Click");

            Assert.True(open);
            Assert.Equal(new[] { "创建失败" }, _Messages);
        }

        [Fact]
        public void AttachCopiesADatabaseFolderIntoTheDataDirectory()
        {
            // The code cuts the name after the last backslash of the folder path (Windows); MONO_IOMAP
            // maps the backslash for the copy.
            string name = _DbName + "_att";
            string folder = Path.Combine(_Dir, name);
            Directory.CreateDirectory(folder);
            // A db.opt file is enough for the server to recognise the copied folder as a database.
            File.WriteAllText(Path.Combine(folder, "db.opt"), "default-character-set=utf8mb4\ndefault-collation=utf8mb4_general_ci\n");
            // The server's own data directory, used to remove the copied folder afterwards.
            string dataDir = _Db.DoExecSql("SELECT @@datadir").Tables[0].Rows[0][0].ToString();
            Open();
            _Paths.Enqueue(_Dir + "\\" + name);
            try
            {
                Raise("btnAttachMysql_Click");

                Assert.Equal(new[] { "附加成功！" }, _Messages);
                Assert.True(_Db.DataBaseExists(name));
            }
            finally
            {
                // copied by this (root) process, so MariaDB cannot drop it
                if (Directory.Exists(Path.Combine(dataDir, name)))
                {
                    Directory.Delete(Path.Combine(dataDir, name), true);
                }
            }
        }

        [Fact]
        public void BackupWritesTheDatabaseToTheChosenSqlFile()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT, name VARCHAR(20))", "INSERT INTO {db}.goods VALUES (1, 'pen')");
            // Backup, restore, SQL file, compress, delete and password handlers act on the
            // database picked in the tree.
            OpenDatabase();
            string file = Path.Combine(_Dir, "goods.sql");
            // Answers the save dialog of the backup.
            _Paths.Enqueue(file);
            Raise("btnBakMysql_Click");

            Assert.Equal(new[] { "备份成功" }, _Messages);
            string sql = File.ReadAllText(file);
            Assert.Contains("CREATE TABLE `goods`", sql);
            Assert.Contains("INSERT INTO `goods` VALUES (1,'pen');", sql);
        }

        [Fact]
        public void RestoreRebuildsTheDatabaseFromABackupFile()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT)", "INSERT INTO {db}.goods VALUES (1), (2)");
            string file = Path.Combine(_Dir, "goods.sql");
            // The backup is made directly through Database, then the rows are deleted, so only a
            // restore can bring back the two rows.
            Assert.True(_Db.DataBaseBak(_DbName, file, true));
            _Db.ExecQuery("DELETE FROM `" + _DbName + "`.goods");
            OpenDatabase();
            _Paths.Enqueue(file);
            Raise("btnRestore_Click");

            // The confirmation box is answered Yes before the success message.
            Assert.Equal(new[] { "确定要还原数据库吗？此操作不可恢复！", "还原成功!" }, _Messages);
            Assert.Equal(2, Count("goods"));
        }

        [Fact]
        public void SqlFileRunsInThePickedDatabase()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT)");
            string file = Path.Combine(_Dir, "more.sql");
            // The statements name no database, so they only succeed when run in the picked one.
            File.WriteAllText(file, "CREATE TABLE orders(id INT);\nINSERT INTO orders VALUES (1), (2), (3);\n");
            OpenDatabase();
            _Paths.Enqueue(file);
            Raise("btnExecMysql_Click");

            Assert.Equal(new[] { "执行成功!" }, _Messages);
            Assert.Equal(3, Count("orders"));

            // DbService runs a file given as MySQL in MySQL too
            File.WriteAllText(file, "INSERT INTO orders VALUES (4);\n");
            // The web-services helper also runs a file in MySQL when given DatabaseType.MySQL. The
            // count becomes 3 + 1 = 4.
            Assert.True(new Cysafen.Knight.WebServicesHelp.DB().ExecSqlFile(DatabaseType.MySQL, _DbName, file));
            Assert.Equal(4, Count("orders"));
        }

        [Fact]
        public void CompressOptimizesThePickedDatabase()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT)");
            OpenDatabase();
            Raise("btnCompressionMysql_Click");

            Assert.Equal(new[] { "压缩成功!" }, _Messages);
        }

        [Fact]
        public void DeleteDropsThePickedDatabaseAfterConfirming()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT)");
            OpenDatabase();
            Raise("btnDelMysql_Click");

            // The confirmation comes first, then the success message.
            Assert.Equal(new[] { "确定要删除该数据库吗?此操作不可恢复!", "删除成功!" }, _Messages);
            Assert.False(_Db.DataBaseExists(_DbName));
        }

        [Fact]
        public void ChangePasswordSetsTheChosenUsersPassword()
        {
            string user = NewUser();
            CreateDatabase("CREATE TABLE {db}.goods(id INT)");
            Assert.True(_Db.DataBaseUserCrt(user, "first", _DbName));
            OpenDatabase();
            _Dialogs.Enqueue(f =>
            {
                // The combo box lists the database's users; the new password also contains a
                // quote.
                Find<ComboBox>(f, "cboDBName").SelectedItem = user;
                Find<TextBox>(f, "txtPwd").Text = "second'pw";
                Find<Button>(f, "btnChangePwd").PerformClick();
            });
            Raise("btnChangePwd_Click");

            Assert.Equal(new[] { "修改成功" }, _Messages);
            // Opening a connection with no database proves that the new password is in effect for
            // the user.
            using (MySqlConnection conn = new MySqlConnection("Server=127.0.0.1;Port=3306;User ID=" + user + ";Password=second'pw"))
            {
                conn.Open();
            }
        }

        [Fact]
        public void AutoBackupAddsATaskForThePickedDatabaseThenUpdatesIt()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT)");
            OpenDatabase();
            // A separate KnightConfig reads the stored tasks independently of the screen.
            KnightConfig config = new KnightConfig();
            // The stored Command path ends with the platform's separator, appended to the chosen
            // folder.
            string sep = Path.DirectorySeparatorChar.ToString();
            try
            {
                _Dialogs.Enqueue(f =>
                {
                    Find<ComboBox>(f, "cboBackUpType").SelectedIndex = 0;
                    Find<DateTimePicker>(f, "dtpExecTime").Value = new DateTime(2026, 12, 1, 2, 30, 0);
                    Find<TextBox>(f, "txtPath").Text = _Dir;
                    Find<Button>(f, "btnOK").PerformClick();
                });
                Raise("btnAutoBakMysql_Click");
                TimingBackupInfo task = config.GetBackUpList().Single(b => b.DBName == _DbName);
                // All fields are compared in one array so a mismatch shows every value. Index 0
                // gives BackUpType 0, and ExecTime is the picker value formatted as "yyyy-MM-dd
                // HH:mm".
                Assert.Equal(new object[] { 0, 0, 0, 0, "2026-12-01 02:30", _Dir + sep }, new object[] { task.DbType, task.BackUpType, task.State, task.IsBackUp, task.ExecTime, task.Command });

                // the database's task comes back in the dialog and is changed in place
                string shown = null;
                _Dialogs.Enqueue(f =>
                {
                    shown = Find<TextBox>(f, "txtPath").Text;
                    Find<ComboBox>(f, "cboBackUpType").SelectedIndex = 1;
                    Find<TextBox>(f, "txtPath").Text = Path.Combine(_Dir, "weekly");
                    Find<Button>(f, "btnOK").PerformClick();
                });
                Raise("btnAutoBakMysql_Click");
                // The text box shows the stored path with its separator, which proves the existing
                // task was loaded.
                Assert.Equal(_Dir + sep, shown);
                // Single also proves the task was changed in place and not duplicated.
                task = config.GetBackUpList().Single(b => b.DBName == _DbName);
                Assert.Equal(new object[] { 1, Path.Combine(_Dir, "weekly") + sep }, new object[] { task.BackUpType, task.Command });
                Assert.Equal(new[] { "设置成功", "设置成功" }, _Messages);
            }
            finally
            {
                // Every task of the test database is removed, even when assertions failed; the
                // list may be null.
                foreach (TimingBackupInfo b in (config.GetBackUpList() ?? new List<TimingBackupInfo>()).Where(b => b.DBName == _DbName))
                {
                    config.DeleteBackup(b.Id);
                }
            }
        }

        [Fact]
        public void BackupListAddsClosesOpensMarksAndDeletesATask()
        {
            CreateDatabase("CREATE TABLE {db}.goods(id INT)");
            Open();
            KnightConfig config = new KnightConfig();
            List<string> seen = new List<string>();
            // (the list is null once no task is left)
            Func<TimingBackupInfo> task = () => (config.GetBackUpList() ?? new List<TimingBackupInfo>()).SingleOrDefault(b => b.DBName == _DbName);
            try
            {
                // The first queued action answers the task list. The second answers the add dialog
                // that btnAddTask opens while the list's own action is still running.
                _Dialogs.Enqueue(list =>
                {
                    ListView rows = Find<ListView>(list, "listTask");
                    // The row is picked again after each button, because a click may refresh the
                    // list.
                    Action pick = () => rows.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == _DbName).Selected = true;
                    Find<Button>(list, "btnAddTask").PerformClick();
                    pick();
                    // The task's State and the list's status column are recorded together after
                    // each change, so 0 and 1 show up beside the column text.
                    seen.Add("added " + task().State + rows.SelectedItems[0].SubItems[2].Text);
                    Find<Button>(list, "btnCloseTask").PerformClick();
                    pick();
                    seen.Add("closed " + task().State + rows.SelectedItems[0].SubItems[2].Text);
                    Find<Button>(list, "btnStartTask").PerformClick();
                    pick();
                    seen.Add("started " + task().State);
                    Find<Button>(list, "btnLocalBackup").PerformClick();
                    pick();
                    seen.Add("local " + task().LocalBackup);
                    Find<Button>(list, "btnDelTask").PerformClick();
                    seen.Add("deleted " + (task() == null));
                    list.Close();
                });
                // the new task's dialog lists the MySQL databases to choose from
                _Dialogs.Enqueue(f =>
                {
                    Find<ComboBox>(f, "cboDbName").SelectedItem = _DbName;
                    Find<TextBox>(f, "txtPath").Text = _Dir;
                    Find<Button>(f, "btnOK").PerformClick();
                });
                // The link handler takes a LinkLabelLinkClickedEventArgs; a null link is enough
                // for it.
                Raise(_Screen, "linklabAutoBackList_LinkClicked", new LinkLabelLinkClickedEventArgs(null));

                Assert.Equal(new[] { "added 0开启", "closed 1关闭", "started 0", "local 1", "deleted True" }, seen);
                // The delete confirmation is answered Yes, so the deletion message follows it.
                Assert.Equal(new[] { "设置成功", "任务关闭成功", "任务开启成功", "设置成功", "确定要删除该任务？", "任务删除成功" }, _Messages);
            }
            finally
            {
                if (task() != null)
                {
                    config.DeleteBackup(task().Id);
                }
            }
        }

        [Fact]
        public void ConnectionSettingsShowAndSaveTheMySqlConnection()
        {
            Open();
            KnightConfig config = new KnightConfig();
            // The stored settings are read before the dialog so they can be compared and put back.
            DbConfigInfo stored = config.GetDbConfigInfo(DatabaseType.MySQL);
            string[] shown = null;
            bool endedAtServiceStart = false;
            _Dialogs.Enqueue(f =>
            {
                // Choosing "mysql" fills the text boxes with the saved MySQL connection.
                Find<ComboBox>(f, "comboBox1").SelectedItem = "mysql";
                shown = new[] { Find<TextBox>(f, "txtServer").Text, Find<TextBox>(f, "txtport").Text, Find<TextBox>(f, "txtUser").Text, Find<TextBox>(f, "txtPsw").Text };
                try
                {
                    Find<Button>(f, "btnOK").PerformClick();
                }
                catch (NotImplementedException)
                {
                    // the settings are saved, then the MySQL service is started through
                    // ServiceController, which ends at the host here
                    endedAtServiceStart = true;
                }
                // The exception cut the OK path short, so the dialog is closed here.
                f.Close();
            });
            try
            {
                Raise(_Screen, "linklblConnMysql_LinkClicked", new LinkLabelLinkClickedEventArgs(null));

                Assert.Equal(new[] { stored.Server, stored.Port.ToString(), stored.User, stored.Pwd }, shown);
                Assert.True(endedAtServiceStart);
                DbConfigInfo saved = config.GetDbConfigInfo(DatabaseType.MySQL);
                Assert.Equal(shown, new[] { saved.Server, saved.Port.ToString(), saved.User, saved.Pwd });
            }
            finally
            {
                // The original connection settings are written back even when the test failed.
                config.UpdateDb(stored);
            }
        }
    }
}
