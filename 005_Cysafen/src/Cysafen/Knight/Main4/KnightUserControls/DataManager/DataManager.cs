/*
 * Hosts a database panel that shows either a MySQL or an MSSQL view, picked in a two-item combo
 * box, and lets the user create, attach, back up, restore, run scripts against and inspect the
 * selected database. backgroundWorker1 loads a view: it hides every panel, then calls GetMySqlInfo
 * or GetMsSqlInfo, which fills a tree or reveals an error panel. Selecting a tree node starts
 * backgroundWorker2 or backgroundWorker3 to fill the detail labels and user list. The name labels
 * start as "--", and every operation handler reads them to learn which database is selected. All
 * three workers share one completion handler that reports errors.
 */
namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    using Core;
    using InnerService;
    using Cysafen.Knight.Main4;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using WebServicesHelp;

    [ComVisible(false)]
    public class DataManager : BasePanel
    {
        private Panel BasePanel;
        private Panel panelMysql;
        private LinkLabel linklblRefresh;
        private TreeView MySqlList;
        private GroupBox gbMysqlInfo;
        private GroupBox gbOperMysql;
        private Button btnExecMysql;
        private Button btnAttachMysql;
        private Button btnChangePwd;
        private Button btnCrtMysql;
        private GroupBox gbOperUser;
        private LinkLabel linkMysqlMore;
        private Button btnRestore;
        private Button btnAutoBakMysql;
        private Button btnBakMysql;
        private ListBox lstMysqlUser;
        private Label lblMysqlCount;
        private Label lblMysqlSize;
        private Label lblMysqlPath;
        private Label lblMysqlName;
        private LinkLabel linklblCopyMysqlPath;
        private Label label16;
        private LinkLabel linklblOpenMysqlPath;
        private Label label12;
        private Label label13;
        private Label label14;
        private Panel panelMssql;
        private GroupBox gbMssqlInfo;
        private TreeView MssqlList;
        private GroupBox gbOperMssql;
        private Button btnExecMssql;
        private Button btnAutoBackMssql;
        private Button btnRestoreMssql;
        private Button btnBackMssql;
        private Button btnAttachMssql;
        private Button btnCrtMssql;
        private GroupBox gbOperMssqlUser;
        private ListBox lstMssqlUser;
        private Label lblMssqlCrtTime;
        private Label lblMssqlTableCount;
        private Label lblMssqlLogPath;
        private Label lblMssqlLogSize;
        private Label lblMssqlSize;
        private Label lblMssqlName;
        private LinkLabel linklblOpenMssqlLogPath;
        private LinkLabel linklblCopyMssqlLogPath;
        private LinkLabel linklblOpenMssql;
        private LinkLabel linklblCopyMssql;
        private Label label15;
        private Label label22;
        private Label label4;
        private Label label5;
        private Label label3;
        private Label label2;
        private Label label6;
        private Button btnCompressionMssql;
        /// <summary>
        /// Loading overlay, shown while backgroundWorker1 builds a view and hidden again in its
        /// finally block.
        /// </summary>
        private Panel panelInit;
        private Label lblGetMysql;
        private PictureBox pictureBox1;
        private ComboBox cbSelectDB;
        private Label label1;
        /// <summary>
        /// Carries the selected node's name from a tree selection to the detail worker, which reads
        /// it on its own thread. The operation handlers overwrite it with the name label's text
        /// before use, so after details load both hold the same name.
        /// </summary>
        public string _DbName = string.Empty;
        /// <summary>
        /// backgroundWorker1 loads the engine view, backgroundWorker2 the MySQL details and
        /// backgroundWorker3 the MSSQL details.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        private LinkLabel linklblMssqlMore;
        private Panel panelMysqlError;
        private Label lblNOtMysqlExits;
        private Label lblMysqlServerStop;
        private LinkLabel linklblConnMysql;
        private Label lblmysqlConn;
        private Panel panelMssqlError;
        private Label lblMssqlState;
        private Label lblMssqlStop;
        private Label lblNoMssqlServer;
        private IContainer components = null;
        private ImageList imageList1;
        private ImageList imageList2;
        /// <summary>
        /// Every UI change made from a worker's DoWork goes through this helper rather than through
        /// the controls directly.
        /// </summary>
        private OperControl control = new OperControl();
        /// <summary>
        /// Every query and operation here goes through Service or DbService, and which one a call
        /// uses varies by method. For example, the MySQL script runner uses Service while the MSSQL
        /// one uses DbService.
        /// </summary>
        private Cysafen.Knight.WebServicesHelp.IS Service = new Cysafen.Knight.WebServicesHelp.IS();
        private Cysafen.Knight.WebServicesHelp.DB DbService = new Cysafen.Knight.WebServicesHelp.DB();
        private Label lblMssqlPath;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel3;
        private LinkLabel linklblStartMssql;
        private LinkLabel linkLabelStartMysql;
        private Panel panelmysqlinfo;
        private Panel panelmysqlinitInfo;
        private Label label7;
        private PictureBox pictureBox2;
        private Panel panelGetmysqlINfo;
        private Panel panelMssqlInfo;
        private BackgroundWorker backgroundWorker2;
        private BackgroundWorker backgroundWorker3;
        private Panel panel1;
        private LinkLabel linklblScanMysql;
        private LinkLabel linklblScanMssql;
        private Button btnDelMysql;
        private Button btnCompressionMysql;
        private Panel panelgetMssqlInfo;
        private Label label8;
        private PictureBox pictureBox3;
        private LinkLabel linklabAutoBackList;

        /// <summary>
        /// The two image lists are created inside components, so disposing it releases them along
        /// with the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public DataManager()
        {
            this.InitializeComponent();
        }

        private void DataManager_Load(object sender, EventArgs e)
        {
            // Moving the selection from its initial -1 to 0 raises SelectedIndexChanged, so this
            // line alone starts the first load, of the MySQL view.
            this.cbSelectDB.SelectedIndex = 0;
            // The five panels get placeholder bounds at construction. Docking them all to Fill
            // stacks them over BasePanel, and from here on only their Visible flags decide which
            // one the user sees.
            this.panelInit.Dock = DockStyle.Fill;
            this.panelMysql.Dock = DockStyle.Fill;
            this.panelMssql.Dock = DockStyle.Fill;
            this.panelMysqlError.Dock = DockStyle.Fill;
            this.panelMssqlError.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Each engine switch reloads through backgroundWorker1. DoWork disables this combo at its
        /// start and enables it again in its finally block, which keeps a second switch from
        /// reaching RunWorkerAsync on a busy worker.
        /// </summary>
        private void cbSelectDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Resets the view to a neutral state before loading: the combo is disabled, the
            // loading panel shown, and every result panel, error label and action link hidden. The
            // Get method that follows then only reveals what applies.
            this.control.SetControlEnabledFun(this.cbSelectDB, false);
            this.control.SetControlVisibleFun(this.panelInit, true);
            this.control.SetControlVisibleFun(this.panelMssql, false);
            this.control.SetControlVisibleFun(this.panelMysql, false);
            this.control.SetControlVisibleFun(this.linklblRefresh, false);
            this.control.SetControlVisibleFun(this.panelMysqlError, false);
            this.control.SetControlVisibleFun(this.panelMssqlError, false);
            this.control.SetControlVisibleFun(this.lblNOtMysqlExits, false);
            this.control.SetControlVisibleFun(this.lblNoMssqlServer, false);
            this.control.SetControlVisibleFun(this.linklblStartMssql, false);
            this.control.SetControlVisibleFun(this.linkLabelStartMysql, false);
            this.control.SetControlVisibleFun(this.linklblScanMssql, false);
            this.control.SetControlVisibleFun(this.linklblScanMysql, false);
            // Index 0 is "MySql" and 1 is "MsSql", the order of the combo's items; any other index
            // loads nothing.
            int comboBoxSelectIndexFun = this.control.GetComboBoxSelectIndexFun(this.cbSelectDB);
            try
            {
                if (comboBoxSelectIndexFun == 0)
                {
                    // The old nodes are removed first because the Get methods only add nodes and
                    // never replace them.
                    this.control.ClearTreeviewFun(this.MySqlList);
                    this.GetMySqlInfo();
                }
                else if (comboBoxSelectIndexFun == 1)
                {
                    this.control.ClearTreeviewFun(this.MssqlList);
                    this.GetMsSqlInfo();
                }
            }
            finally
            {
                // A check or query that throws still ends the load (RunWorkerCompleted shows the
                // error), so the user can switch engines or retry.
                this.control.SetControlVisibleFun(this.panelInit, false);
                this.control.SetControlEnabledFun(this.cbSelectDB, true);
            }
        }

        /// <summary>
        /// Shows one of four outcomes. If GetSqlConn and MsSQLState return true and Databases does
        /// not throw, it shows the MSSQL tree with the refresh link. If GetSqlConn is false, it
        /// shows lblNoMssqlServer with the rescan link; if MsSQLState is false, lblMssqlStop with
        /// the start link; if Databases throws, lblMssqlState. The create and refresh handlers also
        /// call it straight from the UI thread, where it runs synchronously.
        /// </summary>
        private void GetMsSqlInfo()
        {
            if (this.DbService.GetSqlConn())
            {
                if (this.Service.MsSQLState())
                {
                    try
                    {
                        DataSet set = this.Service.Databases(DatabaseType.MsSQL);
                        // Only the first table of the set is read, one tree node per row. With
                        // zero rows the panel is still shown, with an empty tree.
                        if (set.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in set.Tables[0].Rows)
                            {
                                this.control.AddTreeviewFun(this.MssqlList, row);
                            }
                        }
                        this.control.SetControlVisibleFun(this.panelMssql, true);
                        this.control.ExplandTreeviewFun(this.MssqlList);
                        this.control.SetControlVisibleFun(this.linklblRefresh, true);
                    }
                    catch (Exception)
                    {
                        this.control.SetControlVisibleFun(this.linklblRefresh, false);
                        this.control.SetControlVisibleFun(this.panelMssqlError, true);
                        this.control.SetControlVisibleFun(this.lblMssqlState, true);
                    }
                }
                else
                {
                    this.control.SetControlVisibleFun(this.linklblRefresh, false);
                    this.control.SetControlVisibleFun(this.panelMssqlError, true);
                    this.control.SetControlVisibleFun(this.linklblStartMssql, true);
                    this.control.SetControlVisibleFun(this.lblMssqlStop, true);
                }
            }
            else
            {
                this.control.SetControlVisibleFun(this.linklblRefresh, false);
                this.control.SetControlVisibleFun(this.panelMssqlError, true);
                this.control.SetControlVisibleFun(this.lblNoMssqlServer, true);
                this.control.SetControlVisibleFun(this.linklblScanMssql, true);
            }
            // The worker's finally block does this too. It is repeated here because the create and
            // refresh handlers call this method without the worker.
            this.control.SetControlVisibleFun(this.panelInit, false);
        }

        /// <summary>
        /// Mirrors GetMsSqlInfo. It branches on MySQLExist and MySQLState, and a throwing query
        /// reveals lblmysqlConn together with the configure link that opens SysConFrm.
        /// </summary>
        private void GetMySqlInfo()
        {
            if (this.Service.MySQLExist())
            {
                if (this.Service.MySQLState())
                {
                    try
                    {
                        DataSet set = this.Service.Databases(DatabaseType.MySQL);
                        if (set.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in set.Tables[0].Rows)
                            {
                                // The system schemas information_schema and mysql are kept out of
                                // the tree: a row holding "shop" becomes a node, a row holding
                                // "mysql" does not.
                                if (((row[0] != null) && !"information_schema".Equals(row[0].ToString())) && !"mysql".Equals(row[0].ToString()))
                                {
                                    this.control.AddTreeviewFun(this.MySqlList, row);
                                }
                            }
                            this.control.SetControlVisibleFun(this.panelMysql, true);
                            this.control.ExplandTreeviewFun(this.MySqlList);
                            this.control.SetControlVisibleFun(this.linklblRefresh, true);
                        }
                    }
                    catch (Exception)
                    {
                        this.control.SetControlVisibleFun(this.panelMysqlError, true);
                        this.control.SetControlVisibleFun(this.lblmysqlConn, true);
                        this.control.SetControlVisibleFun(this.linklblConnMysql, true);
                        this.control.SetControlVisibleFun(this.linklblRefresh, false);
                    }
                }
                else
                {
                    this.control.SetControlVisibleFun(this.panelMysqlError, true);
                    this.control.SetControlVisibleFun(this.lblMysqlServerStop, true);
                    this.control.SetControlVisibleFun(this.linkLabelStartMysql, true);
                    this.control.SetControlVisibleFun(this.linklblRefresh, false);
                }
            }
            else
            {
                this.control.SetControlVisibleFun(this.panelMysqlError, true);
                this.control.SetControlVisibleFun(this.lblNOtMysqlExits, true);
                this.control.SetControlVisibleFun(this.linklblRefresh, false);
                this.control.SetControlVisibleFun(this.linklblScanMysql, true);
            }
            this.control.SetControlVisibleFun(this.panelInit, false);
        }

        private void MySqlList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node text is the database name handed to backgroundWorker2 through _DbName.
            this._DbName = e.Node.Text;
            // Both panels fill panelmysqlinfo. The worker shows panelmysqlinitInfo over the
            // details while it runs and hides it when done.
            this.panelmysqlinitInfo.Dock = DockStyle.Fill;
            this.panelGetmysqlINfo.Dock = DockStyle.Fill;
            // Disabling the tree keeps a second selection from calling RunWorkerAsync while
            // backgroundWorker2 is busy, which BackgroundWorker rejects with
            // InvalidOperationException. The worker's finally block enables the tree again.
            this.MySqlList.Enabled = false;
            this.backgroundWorker2.RunWorkerAsync();
            // Removes the previous database's user labels, together with every other child of the
            // group box, before getMysqlInfo adds the new ones.
            this.gbOperUser.Controls.Clear();
        }

        public void getMysqlInfo(string dbName)
        {
            this.control.SetControlVisibleFun(this.panelGetmysqlINfo, true);
            this.control.SetControlTextFun(this.lblMysqlName, dbName);
            // The name is appended with no separator added here: "X:\data\" + "shop" gives
            // "X:\data\shop".
            string dbPath = this.DbService.getDbPath() + dbName;
            this.control.SetControlTextFun(this.lblMysqlPath, dbPath);
            // The length is divided by 1024.0 and printed unrounded. For example, 5,242,880 gives
            // "5120KB" and 1,000,000 gives "976.5625KB".
            double directoryLength = this.DbService.GetDirectoryLength(dbPath) / 1024.0;
            this.control.SetControlTextFun(this.lblMysqlSize, directoryLength.ToString() + "KB");
            ArrayList tableList = this.DbService.getTableList(dbName);
            // The loop adds one per entry, so tableCount ends equal to tableList.Count. Both
            // backup handlers later parse this label and refuse a database showing 0.
            int tableCount = 0;
            for (int i = 0; i < tableList.Count; i++)
            {
                tableCount++;
            }
            this.control.SetControlTextFun(this.lblMysqlCount, tableCount.ToString());
            ArrayList dbUser = this.DbService.GetDbUser(dbName);
            int userIndex = 0;
            foreach (string user in dbUser)
            {
                // Labels are 25 pixels apart starting at y = 20, so the third user (userIndex =
                // 2) sits at y = 70.
                Label pic = new Label {
                    Location = new Point(20, 20 + (userIndex * 25)),
                    AutoSize = true
                };
                this.control.SetControlTextFun(pic, user);
                this.control.AddControlFun(this.gbOperUser, pic);
                userIndex++;
            }
        }

        /// <summary>
        /// The create dialog is modal. Once it closes with OK on its create button, the tree is
        /// rebuilt synchronously on the UI thread through GetMySqlInfo, not through
        /// backgroundWorker1.
        /// </summary>
        private void btnCrtMysql_Click(object sender, EventArgs e)
        {
            frmCrtMysql mysql = new frmCrtMysql();
            mysql.ShowDialog();
            if (mysql.btnMysqlCrt.DialogResult == DialogResult.OK)
            {
                this.MySqlList.Nodes.Clear();
                this.GetMySqlInfo();
            }
        }

        private void btnAttachMysql_Click(object sender, EventArgs e)
        {
            string path = string.Empty;
            path = this.OpenDialog();
            // An empty string means the folder dialog was not confirmed, and then nothing is
            // attached.
            if (!string.IsNullOrEmpty(path))
            {
                string dbPath = path;
                // The database name is the last folder of the chosen path: "D:\data\shop" gives
                // "shop", while the full folder path goes in as dbPath.
                string dbName = path.Substring(path.LastIndexOf(@"\") + 1);
                try
                {
                    if (this.Service.DataBaseAttach(DatabaseType.MySQL, dbPath, dbName))
                    {
                        MessageBox.Show("附加成功！");
                    }
                    else
                    {
                        MessageBox.Show("附加失败!");
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("附加失败!");
                }
            }
        }

        /// <summary>
        /// Returns the chosen folder, or an empty string when the dialog is not confirmed. Callers
        /// test for empty to detect a cancel.
        /// </summary>
        private string OpenDialog()
        {
            string selectedPath = string.Empty;
            FolderBrowserDialog dialog = new FolderBrowserDialog {
                SelectedPath = string.Empty
            };
            if (DialogResult.OK == dialog.ShowDialog())
            {
                selectedPath = dialog.SelectedPath;
            }
            return selectedPath;
        }

        private void btnAttachMssql_Click(object sender, EventArgs e)
        {
            string path = string.Empty;
            string dbPath = string.Empty;
            string dbName = string.Empty;
            path = this.OpenDialog("mdf files (*.mdf)|*.mdf", "请选择要附加的数据库文件！");
            if (!string.IsNullOrEmpty(path))
            {
                // EndsWith here is case-sensitive, so a file named "shop.MDF" is refused with the
                // format message.
                if (!path.EndsWith(".mdf"))
                {
                    MessageBox.Show("附加数据库文件必须是.mdf的文件格式！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.btnAttachMssql.Focus();
                }
                else
                {
                    // For "D:\data\shop.mdf" the last backslash is at index 7 and the last dot at
                    // 12. That gives dbPath "D:\data" and a name of length 12 - 8 = 4, "shop",
                    // without the extension.
                    dbPath = path.Substring(0, path.LastIndexOf(@"\"));
                    dbName = path.Substring(path.LastIndexOf(@"\") + 1, path.LastIndexOf(".") - (path.LastIndexOf(@"\") + 1));
                    try
                    {
                        if (this.Service.DataBaseAttach(DatabaseType.MsSQL, dbPath, dbName))
                        {
                            MessageBox.Show("附加成功！");
                        }
                        else
                        {
                            MessageBox.Show("附加失败!");
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("附加失败!");
                    }
                }
            }
        }

        /// <summary>
        /// The given filter goes first and an all-files entry is appended, so FilterIndex 1 selects
        /// it. For example, "sql files(*.sql)|*.sql" becomes "sql files(*.sql)|*.sql|All files
        /// (*.*)|*.*". Returns the chosen file, or an empty string.
        /// </summary>
        public string OpenDialog(string fileExtend, string title)
        {
            OpenFileDialog dialog = new OpenFileDialog {
                Title = title,
                InitialDirectory = string.Empty,
                Filter = fileExtend + "|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true
            };
            string selectedFile = string.Empty;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                selectedFile = dialog.FileName;
            }
            return selectedFile;
        }

        private void btnAutoBackMssql_Click(object sender, EventArgs e)
        {
            // "--" is the name label's initial text and means details for no database have loaded
            // yet.
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要自动备份的数据库!");
            }
            else
            {
                // The backup scheduling dialog gets the trimmed database name and the engine tag
                // "MsSQL".
                new Backup(this.lblMssqlName.Text.Trim(), "MsSQL").ShowDialog();
            }
        }

        private void btnAutoBakMysql_Click(object sender, EventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要自动备份的数据库!");
            }
            else if (Convert.ToInt32(this.lblMysqlCount.Text.ToString()) >= 1)
            {
                new Backup(this.lblMysqlName.Text.Trim(), "MySQL").ShowDialog();
            }
            else
            {
                MessageBox.Show("备份的数据库中没有表，不能备份");
            }
        }

        private void btnBackMssql_Click(object sender, EventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要备份的数据库!");
            }
            else
            {
                // _DbName is refreshed from the label so the backup targets the database on
                // screen.
                this._DbName = this.lblMssqlName.Text;
                string path = string.Empty;
                bool isFilePath = false;
                // The save dialog is prefilled with the database name as the file name.
                path = this.SaveDialog("Bak files (*.bak)|*.bak", "请选择数据库备份的路径！你可以直接输入备份的文件名（以.bak结尾）！", this._DbName);
                // isFilePath tells DataBaseBak whether the path names a .bak file.
                // "E:\bak\shop.BAK" sets it because the test lowercases first; other endings leave
                // it false. A cancelled dialog gives an empty path, which fails this test and then
                // the empty check below.
                if (path.ToLower().EndsWith(".bak"))
                {
                    isFilePath = true;
                }
                if (!string.IsNullOrEmpty(path))
                {
                    // Any path that contains the desktop folder's path as a substring is refused,
                    // which covers files in its subfolders too.
                    if (path.IndexOf(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)) > -1)
                    {
                        MessageBox.Show("备份文件不能存放在桌面上!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        try
                        {
                            if (this.Service.DataBaseBak(DatabaseType.MsSQL, this._DbName, path, isFilePath))
                            {
                                MessageBox.Show("备份成功!");
                            }
                            else
                            {
                                MessageBox.Show("备份失败!");
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("备份失败!");
                        }
                    }
                }
            }
        }

        private void btnBakMysql_Click(object sender, EventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要备份的数据库!");
            }
            else if (Convert.ToInt32(this.lblMysqlCount.Text) >= 1)
            {
                this._DbName = this.lblMysqlName.Text;
                string path = string.Empty;
                bool isFilePath = false;
                path = this.SaveDialog("Sql files (*.sql)|*.sql", "请选择数据库备份的路径！你可以直接输入备份的文件名（以.sql结尾）！", this._DbName);
                // Same rule as the MSSQL backup but for ".sql": a path ending in ".sql" in any
                // case is passed as a file path.
                if (path.ToLower().EndsWith(".sql"))
                {
                    isFilePath = true;
                }
                if (!string.IsNullOrEmpty(path))
                {
                    if (path.IndexOf(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)) > -1)
                    {
                        MessageBox.Show("备份文件不能存放在桌面上!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        try
                        {
                            if (this.Service.DataBaseBak(DatabaseType.MySQL, this._DbName, path, isFilePath))
                            {
                                MessageBox.Show("备份成功");
                            }
                            else
                            {
                                MessageBox.Show("备份失败");
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("备份失败");
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("备份的数据库中没有表，不能备份!");
            }
        }

        /// <summary>
        /// Works like the file OpenDialog but prefills fileName. Returns an empty string when the
        /// dialog is not confirmed.
        /// </summary>
        public string SaveDialog(string fileExtend, string title, string fileName)
        {
            string selectedFile = string.Empty;
            SaveFileDialog dialog = new SaveFileDialog {
                Title = title,
                InitialDirectory = string.Empty,
                Filter = fileExtend + "|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true,
                FileName = fileName
            };
            if (DialogResult.OK == dialog.ShowDialog())
            {
                selectedFile = dialog.FileName;
            }
            return selectedFile;
        }

        private void btnChangePwd_Click(object sender, EventArgs e)
        {
            string databaseName = string.Empty;
            // MySQL stays the engine when the combo text matches neither item.
            DatabaseType mySql = DatabaseType.MySQL;
            // The engine is picked by comparing the combo text with its two items. A name label
            // still at "--" leaves databaseName empty, and the handler then only asks the user to
            // pick a database.
            if ("MySql".Equals(this.cbSelectDB.SelectedItem.ToString()))
            {
                if (!"--".Equals(this.lblMysqlName.Text))
                {
                    databaseName = this.lblMysqlName.Text;
                }
                mySql = DatabaseType.MySQL;
            }
            else if ("MsSql".Equals(this.cbSelectDB.SelectedItem.ToString()))
            {
                if (!"--".Equals(this.lblMssqlName.Text))
                {
                    databaseName = this.lblMssqlName.Text;
                }
                mySql = DatabaseType.MsSQL;
            }
            if (string.IsNullOrEmpty(databaseName))
            {
                MessageBox.Show("请选择一个数据库");
            }
            else
            {
                frmChangePwd pwd = new frmChangePwd(mySql, databaseName);
                pwd.ShowDialog();
                if (pwd.DialogResult == DialogResult.OK)
                {
                    pwd.Close();
                }
            }
        }

        private void btnCompressionMssql_Click(object sender, EventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要压缩的数据库!");
            }
            else
            {
                this._DbName = this.lblMssqlName.Text;
                try
                {
                    // DataBaseZip's false result and any exception both end in the same failure
                    // message; nothing is reloaded afterwards.
                    if (this.Service.DataBaseZip(DatabaseType.MsSQL, this._DbName))
                    {
                        MessageBox.Show("压缩成功!");
                    }
                    else
                    {
                        MessageBox.Show("压缩失败!");
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("压缩失败!");
                }
            }
        }

        /// <summary>
        /// The button for this handler is created with Visible set to false in InitializeComponent.
        /// </summary>
        private void btnCompressionMysql_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.lblMysqlName.Text.Trim()))
            {
                MessageBox.Show("请选择要压缩的数据库!");
            }
            else
            {
                this._DbName = this.lblMysqlName.Text;
                try
                {
                    if (this.Service.DataBaseZip(DatabaseType.MySQL, this._DbName))
                    {
                        MessageBox.Show("压缩成功!");
                    }
                    else
                    {
                        MessageBox.Show("压缩失败!");
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("压缩失败!");
                }
            }
        }

        private void btnCrtMssql_Click(object sender, EventArgs e)
        {
            frmCrtMssql rssql = new frmCrtMssql();
            rssql.ShowDialog();
            // After the modal create dialog closes with OK on its create button, the MSSQL tree is
            // rebuilt synchronously through GetMsSqlInfo.
            if (rssql.btnDbCrt.DialogResult == DialogResult.OK)
            {
                this.MssqlList.Nodes.Clear();
                this.GetMsSqlInfo();
            }
        }

        private void btnExecMssql_Click(object sender, EventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要执行sql文件的数据库!");
            }
            else
            {
                this._DbName = this.lblMssqlName.Text;
                string sqlFile = string.Empty;
                sqlFile = this.OpenDialog("sql files(*.sql)|*.sql", "请选择SQL脚本文件！");
                if (!string.IsNullOrEmpty(sqlFile))
                {
                    FileInfo info = new FileInfo(sqlFile);
                    // A zero-length script is reported before any call, so ExecSqlFile never
                    // receives an empty file.
                    if (info.Length == 0L)
                    {
                        MessageBox.Show("sql文件为空！");
                    }
                    else
                    {
                        try
                        {
                            // The MSSQL script runs through DbService, while the MySQL handler
                            // sends its script through Service.
                            if (this.DbService.ExecSqlFile(DatabaseType.MsSQL, this._DbName, sqlFile))
                            {
                                MessageBox.Show("执行成功!");
                            }
                            else
                            {
                                MessageBox.Show("执行失败!");
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("执行失败!");
                        }
                    }
                }
            }
        }

        private void btnExecMysql_Click(object sender, EventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要执行sql文件的数据库!");
            }
            else
            {
                string sqlFile = string.Empty;
                sqlFile = this.OpenDialog("sql files(*.sql)|*.sql", "请选择SQL脚本文件！");
                this._DbName = this.lblMysqlName.Text;
                // File.Exists is checked before FileInfo.Length is read, because Length throws
                // FileNotFoundException for a missing file.
                if (!string.IsNullOrEmpty(sqlFile) && File.Exists(sqlFile))
                {
                    FileInfo info = new FileInfo(sqlFile);
                    if (info.Length == 0L)
                    {
                        MessageBox.Show("sql文件为空!");
                    }
                    else
                    {
                        try
                        {
                            if (this.Service.ExecSqlFile(DatabaseType.MySQL, this._DbName, sqlFile))
                            {
                                MessageBox.Show("执行成功!");
                            }
                            else
                            {
                                MessageBox.Show("执行失败!");
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("执行失败!");
                        }
                    }
                }
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要还原的数据库!");
            }
            else
            {
                this._DbName = this.lblMysqlName.Text;
                string backupFile = this.OpenDialog("sql files(*.sql)|*.sql", "请选择数据库备份文件!");
                // Restoring needs both a chosen .sql file and a Yes on the irreversible-operation
                // prompt. Cancelling either step leaves the database untouched.
                if (!string.IsNullOrEmpty(backupFile) && (DialogResult.Yes == MessageBox.Show("确定要还原数据库吗？此操作不可恢复！", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)))
                {
                    try
                    {
                        if (this.Service.DataBaseRecover(DatabaseType.MySQL, this._DbName, backupFile))
                        {
                            MessageBox.Show("还原成功!");
                        }
                        else
                        {
                            MessageBox.Show("还原失败!");
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("还原失败！");
                    }
                }
            }
        }

        private void btnRestoreMssql_Click(object sender, EventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要还原的数据库!");
            }
            else
            {
                this._DbName = this.lblMssqlName.Text;
                string backupFile = this.OpenDialog("bak files(*.bak)|*.bak", "请选择数据库备份文件!");
                // Same two-step gate as the MySQL restore, with a .bak file as the source.
                if (!string.IsNullOrEmpty(backupFile) && (DialogResult.Yes == MessageBox.Show("确定要还原数据库吗？此操作不可恢复！", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)))
                {
                    try
                    {
                        if (this.Service.DataBaseRecover(DatabaseType.MsSQL, this._DbName, backupFile))
                        {
                            MessageBox.Show("还原成功!");
                        }
                        else
                        {
                            MessageBox.Show("还原失败!");
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("还原失败！");
                    }
                }
            }
        }

        private void linklblOpenMssql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要打开的数据库!");
            }
            else
            {
                // Process.Start with a folder path opens that folder through the shell. The label
                // holds the data file's directory, set by GetDbInfo.
                Process.Start(this.lblMssqlPath.Text);
            }
        }

        private void linklblOpenMssqlLogPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要打开的数据库!");
            }
            else
            {
                Process.Start(this.lblMssqlLogPath.Text);
            }
        }

        private void linklblOpenMysqlPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要打开的数据库!");
            }
            else
            {
                Process.Start(this.lblMysqlPath.Text);
            }
        }

        private void linklblCopyMssql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要复制的数据库!");
            }
            else
            {
                // The clipboard gets the directory text exactly as the label shows it.
                Clipboard.SetText(this.lblMssqlPath.Text);
                MessageBox.Show("该路径已成功复制至剪切板!");
            }
        }

        private void linklblCopyMssqlLogPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.lblMssqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要复制的数据库!");
            }
            else
            {
                Clipboard.SetText(this.lblMssqlLogPath.Text);
                MessageBox.Show("该路径已成功复制至剪切板!");
            }
        }

        private void MssqlList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this._DbName = e.Node.Text;
            // Same pattern as the MySQL selection. The disabled tree keeps backgroundWorker3 from
            // being started twice, and the user labels of the previous database are cleared.
            this.panelgetMssqlInfo.Dock = DockStyle.Fill;
            this.panelMssqlInfo.Dock = DockStyle.Fill;
            this.MssqlList.Enabled = false;
            this.backgroundWorker3.RunWorkerAsync();
            this.gbOperMssqlUser.Controls.Clear();
        }

        private void linklblConnMysql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SysConFrm frm = new SysConFrm();
            // Only a confirmed configuration dialog triggers a full reload through
            // backgroundWorker1.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        private void linklblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reloads synchronously on the UI thread for the selected engine. Any index other than
            // 0 is treated as MSSQL here.
            if (this.cbSelectDB.SelectedIndex == 0)
            {
                this.MySqlList.Nodes.Clear();
                this.GetMySqlInfo();
            }
            else
            {
                this.MssqlList.Nodes.Clear();
                this.GetMsSqlInfo();
            }
        }

        private void linklblStartMssql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // DatabaseStatus is called with true. On success the whole view reloads, so the tree
            // replaces the error panel.
            if (this.Service.DatabaseStatus(DatabaseType.MsSQL, true))
            {
                MessageBox.Show("启动成功!");
                this.backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show("启动失败!");
            }
            // The start link is hidden whatever the outcome. A later reload shows it again if the
            // state check still fails.
            this.control.SetControlVisibleFun(this.linklblStartMssql, false);
        }

        private void linkLabelStartMysql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Success only shows a message here. The error panel stays until the view is reloaded,
            // for example by switching engines.
            if (this.Service.DatabaseStatus(DatabaseType.MySQL, true))
            {
                MessageBox.Show("启动成功!");
            }
            else
            {
                MessageBox.Show("启动失败!");
            }
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // The loading panel covers the details while getMysqlInfo runs. The finally block
            // hides it and enables the tree even when a call throws; the exception then reaches
            // RunWorkerCompleted as e.Error.
            this.control.SetControlVisibleFun(this.panelmysqlinitInfo, true);
            try
            {
                this.getMysqlInfo(this._DbName);
            }
            finally
            {
                this.control.SetControlVisibleFun(this.panelmysqlinitInfo, false);
                this.control.SetControlEnabledFun(this.MySqlList, true);
            }
        }

        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same pattern for MSSQL: the loading panel and disabled tree are always restored, and
            // errors go to the shared completion handler.
            this.control.SetControlVisibleFun(this.panelgetMssqlInfo, true);
            try
            {
                this.GetDbInfo(this._DbName);
            }
            finally
            {
                this.control.SetControlVisibleFun(this.panelgetMssqlInfo, false);
                this.control.SetControlEnabledFun(this.MssqlList, true);
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A load still running when the window closed fails on its disposed controls: no message.
            if (e.Error != null && !this.IsDisposed)
            {
                // All three workers report here, so one message covers failures in both list
                // loading and detail loading.
                MessageBox.Show("获取数据库信息失败：" + e.Error.Message);
            }
        }

        public void GetDbInfo(string dbName)
        {
            this.control.SetControlVisibleFun(this.panelMssqlInfo, true);
            this.control.SetControlTextFun(this.lblMssqlName, dbName);
            // XType 'U' rows in SysObjects are user tables, so the label shows their count: 12
            // rows give "12".
            DataTable table = this.DbService.GetDataTable(dbName, "Select Name FROM SysObjects Where XType='U' ORDER BY Name");
            this.control.SetControlTextFun(this.lblMssqlTableCount, table.Rows.Count.ToString());
            // sys.database_files has one row per file: type 0 is data, type 1 is the log, and
            // other types are skipped. With several files of one type, each row overwrites the
            // labels, so the last one listed is shown.
            table = this.DbService.GetDataTable(dbName, "SELECT type,physical_name FROM sys.database_files");
            foreach (DataRow row in table.Rows)
            {
                FileInfo info;
                double size;
                string dataFile;
                string logFile;
                if ("0".Equals(row["type"].ToString()))
                {
                    info = new FileInfo(row["physical_name"].ToString());
                    // Bytes to megabytes, unrounded: 3,145,728 gives "3M" and 1,572,864 gives
                    // "1.5M".
                    size = info.Length / 1024.0 / 1024.0;
                    this.control.SetControlTextFun(this.lblMssqlSize, size.ToString() + "M");
                    dataFile = row["physical_name"].ToString();
                    // Only the folder is shown: "C:\Data\shop.mdf" becomes "C:\Data".
                    this.control.SetControlTextFun(this.lblMssqlPath, dataFile.Substring(0, dataFile.LastIndexOf(@"\")));
                }
                else if ("1".Equals(row["type"].ToString()))
                {
                    logFile = row["physical_name"].ToString();
                    this.control.SetControlTextFun(this.lblMssqlLogPath, logFile.Substring(0, logFile.LastIndexOf(@"\")));
                    info = new FileInfo(row["physical_name"].ToString());
                    size = info.Length / 1024.0 / 1024.0;
                    this.control.SetControlTextFun(this.lblMssqlLogSize, size.ToString() + "M");
                }
            }
            // Principal types S, G, U, C and K are SQL users, Windows groups, Windows users, and
            // users mapped to a certificate or an asymmetric key. Database roles are left out.
            table = this.DbService.GetDataTable(dbName, "select name from sys.database_principals where type in ('S','G','U','C','K')");
            int userIndex = 0;
            foreach (DataRow row2 in table.Rows)
            {
                // The labels stack 25 pixels apart from y = 20, the same layout as in
                // getMysqlInfo.
                Label pic = new Label {
                    Location = new Point(20, 20 + (userIndex * 25)),
                    AutoSize = true
                };
                this.control.SetControlTextFun(pic, row2["name"].ToString());
                this.control.AddControlFun(this.gbOperMssqlUser, pic);
                userIndex++;
            }
            // The creation date comes from master's sysdatabases. Single quotes in the name are
            // doubled, so o'shop is sent as 'o''shop', and a null name becomes an empty string. If
            // no row matches, Rows[0] throws and the worker reports it through RunWorkerCompleted.
            string createDate = this.DbService.GetDataTable("master", "select crdate from sysdatabases where name = '" + (dbName ?? string.Empty).Replace("'", "''") + "'").Rows[0]["crdate"].ToString();
            this.control.SetControlTextFun(this.lblMssqlCrtTime, createDate);
        }

        private void linklblCopyMysqlPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要复制的数据库!");
            }
            else
            {
                Clipboard.SetText(this.lblMysqlPath.Text);
                MessageBox.Show("该路径已成功复制至剪切板!");
            }
        }

        private void linklblScanMysql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Rescan reruns the full load. DoWork hides this link first and reveals it again only
            // if the service check still fails.
            this.backgroundWorker1.RunWorkerAsync();
        }

        private void linklblScanMssql_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.backgroundWorker1.RunWorkerAsync();
        }

        private void btnDelMysql_Click(object sender, EventArgs e)
        {
            if (this.lblMysqlName.Text.Trim() == "--")
            {
                MessageBox.Show("请选择要删除的数据库!");
            }
            else if (DialogResult.Yes == MessageBox.Show("确定要删除该数据库吗?此操作不可恢复!", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                // The delete runs on the UI thread and its result is only reported. The tree keeps
                // its nodes until a refresh or reload.
                if (this.Service.DataBaseDel(DatabaseType.MySQL, this.lblMysqlName.Text))
                {
                    MessageBox.Show("删除成功!");
                }
                else
                {
                    MessageBox.Show("删除失败!");
                }
            }
        }

        private void linklabAutoBackList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The list dialog receives the combo's text, "MySql" or "MsSql", as its engine
            // argument.
            BackupList list = new BackupList(this.cbSelectDB.SelectedItem.ToString());
            list.ShowDialog();
        }

        /// <summary>
        /// Builds the control tree with placeholder bounds that DataManager_Load replaces by
        /// docking. It also wires every handler above and sends all three workers' completion to
        /// backgroundWorker_RunWorkerCompleted. Both image lists are created inside components,
        /// which Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cysafen.Knight.Main4.KnightUserControls.DataManager.DataManager));
            this.BasePanel = new System.Windows.Forms.Panel();
            this.panelMysql = new System.Windows.Forms.Panel();
            this.panelmysqlinfo = new System.Windows.Forms.Panel();
            this.panelmysqlinitInfo = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelGetmysqlINfo = new System.Windows.Forms.Panel();
            this.gbOperMysql = new System.Windows.Forms.GroupBox();
            this.btnDelMysql = new System.Windows.Forms.Button();
            this.btnCompressionMysql = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnAutoBakMysql = new System.Windows.Forms.Button();
            this.btnBakMysql = new System.Windows.Forms.Button();
            this.btnExecMysql = new System.Windows.Forms.Button();
            this.btnAttachMysql = new System.Windows.Forms.Button();
            this.btnChangePwd = new System.Windows.Forms.Button();
            this.btnCrtMysql = new System.Windows.Forms.Button();
            this.gbOperUser = new System.Windows.Forms.GroupBox();
            this.lstMysqlUser = new System.Windows.Forms.ListBox();
            this.linkMysqlMore = new System.Windows.Forms.LinkLabel();
            this.gbMysqlInfo = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMysqlPath = new System.Windows.Forms.Label();
            this.lblMysqlCount = new System.Windows.Forms.Label();
            this.lblMysqlSize = new System.Windows.Forms.Label();
            this.lblMysqlName = new System.Windows.Forms.Label();
            this.linklblCopyMysqlPath = new System.Windows.Forms.LinkLabel();
            this.label16 = new System.Windows.Forms.Label();
            this.linklblOpenMysqlPath = new System.Windows.Forms.LinkLabel();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.MySqlList = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panelInit = new System.Windows.Forms.Panel();
            this.lblGetMysql = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelMssqlError = new System.Windows.Forms.Panel();
            this.linklblScanMssql = new System.Windows.Forms.LinkLabel();
            this.linklblStartMssql = new System.Windows.Forms.LinkLabel();
            this.lblNoMssqlServer = new System.Windows.Forms.Label();
            this.lblMssqlStop = new System.Windows.Forms.Label();
            this.lblMssqlState = new System.Windows.Forms.Label();
            this.panelMssql = new System.Windows.Forms.Panel();
            this.panelgetMssqlInfo = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelMssqlInfo = new System.Windows.Forms.Panel();
            this.gbMssqlInfo = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMssqlLogPath = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMssqlPath = new System.Windows.Forms.Label();
            this.lblMssqlCrtTime = new System.Windows.Forms.Label();
            this.lblMssqlTableCount = new System.Windows.Forms.Label();
            this.lblMssqlLogSize = new System.Windows.Forms.Label();
            this.lblMssqlSize = new System.Windows.Forms.Label();
            this.lblMssqlName = new System.Windows.Forms.Label();
            this.linklblOpenMssqlLogPath = new System.Windows.Forms.LinkLabel();
            this.linklblCopyMssqlLogPath = new System.Windows.Forms.LinkLabel();
            this.linklblOpenMssql = new System.Windows.Forms.LinkLabel();
            this.linklblCopyMssql = new System.Windows.Forms.LinkLabel();
            this.label15 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.gbOperMssqlUser = new System.Windows.Forms.GroupBox();
            this.linklblMssqlMore = new System.Windows.Forms.LinkLabel();
            this.lstMssqlUser = new System.Windows.Forms.ListBox();
            this.gbOperMssql = new System.Windows.Forms.GroupBox();
            this.btnCompressionMssql = new System.Windows.Forms.Button();
            this.btnExecMssql = new System.Windows.Forms.Button();
            this.btnAutoBackMssql = new System.Windows.Forms.Button();
            this.btnRestoreMssql = new System.Windows.Forms.Button();
            this.btnBackMssql = new System.Windows.Forms.Button();
            this.btnAttachMssql = new System.Windows.Forms.Button();
            this.btnCrtMssql = new System.Windows.Forms.Button();
            this.MssqlList = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelMysqlError = new System.Windows.Forms.Panel();
            this.linklblScanMysql = new System.Windows.Forms.LinkLabel();
            this.linkLabelStartMysql = new System.Windows.Forms.LinkLabel();
            this.lblNOtMysqlExits = new System.Windows.Forms.Label();
            this.lblMysqlServerStop = new System.Windows.Forms.Label();
            this.linklblConnMysql = new System.Windows.Forms.LinkLabel();
            this.lblmysqlConn = new System.Windows.Forms.Label();
            this.linklblRefresh = new System.Windows.Forms.LinkLabel();
            this.cbSelectDB = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            this.linklabAutoBackList = new System.Windows.Forms.LinkLabel();
            this.BasePanel.SuspendLayout();
            this.panelMysql.SuspendLayout();
            this.panelmysqlinfo.SuspendLayout();
            this.panelmysqlinitInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelGetmysqlINfo.SuspendLayout();
            this.gbOperMysql.SuspendLayout();
            this.gbOperUser.SuspendLayout();
            this.gbMysqlInfo.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.panelInit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelMssqlError.SuspendLayout();
            this.panelMssql.SuspendLayout();
            this.panelgetMssqlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelMssqlInfo.SuspendLayout();
            this.gbMssqlInfo.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.gbOperMssqlUser.SuspendLayout();
            this.gbOperMssql.SuspendLayout();
            this.panelMysqlError.SuspendLayout();
            this.SuspendLayout();
            // 
            // BasePanel
            // 
            this.BasePanel.Controls.Add(this.panelMysql);
            this.BasePanel.Controls.Add(this.panelInit);
            this.BasePanel.Controls.Add(this.panelMssqlError);
            this.BasePanel.Controls.Add(this.panelMssql);
            this.BasePanel.Controls.Add(this.panelMysqlError);
            this.BasePanel.Location = new System.Drawing.Point(3, 37);
            this.BasePanel.Name = "BasePanel";
            this.BasePanel.Size = new System.Drawing.Size(781, 457);
            this.BasePanel.TabIndex = 4;
            // 
            // panelMysql
            // 
            this.panelMysql.Controls.Add(this.panelmysqlinfo);
            this.panelMysql.Controls.Add(this.MySqlList);
            this.panelMysql.Location = new System.Drawing.Point(3, 338);
            this.panelMysql.Name = "panelMysql";
            this.panelMysql.Size = new System.Drawing.Size(796, 30);
            this.panelMysql.TabIndex = 0;
            this.panelMysql.Visible = false;
            // 
            // panelmysqlinfo
            // 
            this.panelmysqlinfo.Controls.Add(this.panelmysqlinitInfo);
            this.panelmysqlinfo.Controls.Add(this.panelGetmysqlINfo);
            this.panelmysqlinfo.Location = new System.Drawing.Point(209, 7);
            this.panelmysqlinfo.Name = "panelmysqlinfo";
            this.panelmysqlinfo.Size = new System.Drawing.Size(564, 428);
            this.panelmysqlinfo.TabIndex = 7;
            // 
            // panelmysqlinitInfo
            // 
            this.panelmysqlinitInfo.Controls.Add(this.label7);
            this.panelmysqlinitInfo.Controls.Add(this.pictureBox2);
            this.panelmysqlinitInfo.Location = new System.Drawing.Point(3, 418);
            this.panelmysqlinitInfo.Name = "panelmysqlinitInfo";
            this.panelmysqlinitInfo.Size = new System.Drawing.Size(555, 10);
            this.panelmysqlinitInfo.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(265, 229);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(131, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "正在获取数据库信息...";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Cysafen.Knight.Main4.Properties.Resources.loading;
            this.pictureBox2.Location = new System.Drawing.Point(236, 221);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // panelGetmysqlINfo
            // 
            this.panelGetmysqlINfo.Controls.Add(this.gbOperMysql);
            this.panelGetmysqlINfo.Controls.Add(this.gbOperUser);
            this.panelGetmysqlINfo.Controls.Add(this.gbMysqlInfo);
            this.panelGetmysqlINfo.Location = new System.Drawing.Point(5, 3);
            this.panelGetmysqlINfo.Name = "panelGetmysqlINfo";
            this.panelGetmysqlINfo.Size = new System.Drawing.Size(566, 409);
            this.panelGetmysqlINfo.TabIndex = 6;
            // 
            // gbOperMysql
            // 
            this.gbOperMysql.Controls.Add(this.btnDelMysql);
            this.gbOperMysql.Controls.Add(this.btnCompressionMysql);
            this.gbOperMysql.Controls.Add(this.btnRestore);
            this.gbOperMysql.Controls.Add(this.btnAutoBakMysql);
            this.gbOperMysql.Controls.Add(this.btnBakMysql);
            this.gbOperMysql.Controls.Add(this.btnExecMysql);
            this.gbOperMysql.Controls.Add(this.btnAttachMysql);
            this.gbOperMysql.Controls.Add(this.btnChangePwd);
            this.gbOperMysql.Controls.Add(this.btnCrtMysql);
            this.gbOperMysql.Location = new System.Drawing.Point(359, 214);
            this.gbOperMysql.Name = "gbOperMysql";
            this.gbOperMysql.Size = new System.Drawing.Size(195, 192);
            this.gbOperMysql.TabIndex = 5;
            this.gbOperMysql.TabStop = false;
            this.gbOperMysql.Text = "操作";
            // 
            // btnDelMysql
            // 
            this.btnDelMysql.Location = new System.Drawing.Point(113, 135);
            this.btnDelMysql.Name = "btnDelMysql";
            this.btnDelMysql.Size = new System.Drawing.Size(75, 23);
            this.btnDelMysql.TabIndex = 6;
            this.btnDelMysql.Text = "删除";
            this.btnDelMysql.UseVisualStyleBackColor = true;
            this.btnDelMysql.Click += new System.EventHandler(this.btnDelMysql_Click);
            // 
            // btnCompressionMysql
            // 
            this.btnCompressionMysql.Location = new System.Drawing.Point(7, 163);
            this.btnCompressionMysql.Name = "btnCompressionMysql";
            this.btnCompressionMysql.Size = new System.Drawing.Size(75, 23);
            this.btnCompressionMysql.TabIndex = 5;
            this.btnCompressionMysql.Text = "压缩";
            this.btnCompressionMysql.UseVisualStyleBackColor = true;
            this.btnCompressionMysql.Visible = false;
            this.btnCompressionMysql.Click += new System.EventHandler(this.btnCompressionMysql_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(113, 98);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(75, 23);
            this.btnRestore.TabIndex = 4;
            this.btnRestore.Text = "还原";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnAutoBakMysql
            // 
            this.btnAutoBakMysql.Location = new System.Drawing.Point(112, 61);
            this.btnAutoBakMysql.Name = "btnAutoBakMysql";
            this.btnAutoBakMysql.Size = new System.Drawing.Size(75, 23);
            this.btnAutoBakMysql.TabIndex = 3;
            this.btnAutoBakMysql.Text = "自动备份";
            this.btnAutoBakMysql.UseVisualStyleBackColor = true;
            this.btnAutoBakMysql.Click += new System.EventHandler(this.btnAutoBakMysql_Click);
            // 
            // btnBakMysql
            // 
            this.btnBakMysql.Location = new System.Drawing.Point(111, 24);
            this.btnBakMysql.Name = "btnBakMysql";
            this.btnBakMysql.Size = new System.Drawing.Size(75, 23);
            this.btnBakMysql.TabIndex = 2;
            this.btnBakMysql.Text = "备份";
            this.btnBakMysql.UseVisualStyleBackColor = true;
            this.btnBakMysql.Click += new System.EventHandler(this.btnBakMysql_Click);
            // 
            // btnExecMysql
            // 
            this.btnExecMysql.Location = new System.Drawing.Point(7, 135);
            this.btnExecMysql.Name = "btnExecMysql";
            this.btnExecMysql.Size = new System.Drawing.Size(90, 23);
            this.btnExecMysql.TabIndex = 1;
            this.btnExecMysql.Text = "执行sql语句";
            this.btnExecMysql.UseVisualStyleBackColor = true;
            this.btnExecMysql.Click += new System.EventHandler(this.btnExecMysql_Click);
            // 
            // btnAttachMysql
            // 
            this.btnAttachMysql.Location = new System.Drawing.Point(7, 98);
            this.btnAttachMysql.Name = "btnAttachMysql";
            this.btnAttachMysql.Size = new System.Drawing.Size(75, 23);
            this.btnAttachMysql.TabIndex = 0;
            this.btnAttachMysql.Text = "附加数据库";
            this.btnAttachMysql.UseVisualStyleBackColor = true;
            this.btnAttachMysql.Click += new System.EventHandler(this.btnAttachMysql_Click);
            // 
            // btnChangePwd
            // 
            this.btnChangePwd.Location = new System.Drawing.Point(7, 61);
            this.btnChangePwd.Name = "btnChangePwd";
            this.btnChangePwd.Size = new System.Drawing.Size(75, 23);
            this.btnChangePwd.TabIndex = 0;
            this.btnChangePwd.Text = "修改密码";
            this.btnChangePwd.UseVisualStyleBackColor = true;
            this.btnChangePwd.Click += new System.EventHandler(this.btnChangePwd_Click);
            // 
            // btnCrtMysql
            // 
            this.btnCrtMysql.Location = new System.Drawing.Point(7, 24);
            this.btnCrtMysql.Name = "btnCrtMysql";
            this.btnCrtMysql.Size = new System.Drawing.Size(75, 23);
            this.btnCrtMysql.TabIndex = 0;
            this.btnCrtMysql.Text = "创建数据库";
            this.btnCrtMysql.UseVisualStyleBackColor = true;
            this.btnCrtMysql.Click += new System.EventHandler(this.btnCrtMysql_Click);
            // 
            // gbOperUser
            // 
            this.gbOperUser.Controls.Add(this.lstMysqlUser);
            this.gbOperUser.Controls.Add(this.linkMysqlMore);
            this.gbOperUser.Location = new System.Drawing.Point(359, 5);
            this.gbOperUser.Name = "gbOperUser";
            this.gbOperUser.Size = new System.Drawing.Size(195, 191);
            this.gbOperUser.TabIndex = 4;
            this.gbOperUser.TabStop = false;
            this.gbOperUser.Text = "能对数据库操作的用户";
            // 
            // lstMysqlUser
            // 
            this.lstMysqlUser.FormattingEnabled = true;
            this.lstMysqlUser.ItemHeight = 12;
            this.lstMysqlUser.Location = new System.Drawing.Point(17, 20);
            this.lstMysqlUser.Name = "lstMysqlUser";
            this.lstMysqlUser.Size = new System.Drawing.Size(153, 172);
            this.lstMysqlUser.TabIndex = 1;
            this.lstMysqlUser.Visible = false;
            // 
            // linkMysqlMore
            // 
            this.linkMysqlMore.AutoSize = true;
            this.linkMysqlMore.Location = new System.Drawing.Point(141, 194);
            this.linkMysqlMore.Name = "linkMysqlMore";
            this.linkMysqlMore.Size = new System.Drawing.Size(29, 12);
            this.linkMysqlMore.TabIndex = 0;
            this.linkMysqlMore.TabStop = true;
            this.linkMysqlMore.Text = "更多";
            this.linkMysqlMore.Visible = false;
            // 
            // gbMysqlInfo
            // 
            this.gbMysqlInfo.Controls.Add(this.flowLayoutPanel3);
            this.gbMysqlInfo.Controls.Add(this.lblMysqlCount);
            this.gbMysqlInfo.Controls.Add(this.lblMysqlSize);
            this.gbMysqlInfo.Controls.Add(this.lblMysqlName);
            this.gbMysqlInfo.Controls.Add(this.linklblCopyMysqlPath);
            this.gbMysqlInfo.Controls.Add(this.label16);
            this.gbMysqlInfo.Controls.Add(this.linklblOpenMysqlPath);
            this.gbMysqlInfo.Controls.Add(this.label12);
            this.gbMysqlInfo.Controls.Add(this.label13);
            this.gbMysqlInfo.Controls.Add(this.label14);
            this.gbMysqlInfo.Location = new System.Drawing.Point(7, 5);
            this.gbMysqlInfo.Name = "gbMysqlInfo";
            this.gbMysqlInfo.Size = new System.Drawing.Size(343, 401);
            this.gbMysqlInfo.TabIndex = 3;
            this.gbMysqlInfo.TabStop = false;
            this.gbMysqlInfo.Text = "当前数据库信息";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.lblMysqlPath);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(116, 54);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(204, 27);
            this.flowLayoutPanel3.TabIndex = 23;
            // 
            // lblMysqlPath
            // 
            this.lblMysqlPath.AutoSize = true;
            this.lblMysqlPath.Location = new System.Drawing.Point(3, 0);
            this.lblMysqlPath.Name = "lblMysqlPath";
            this.lblMysqlPath.Size = new System.Drawing.Size(17, 12);
            this.lblMysqlPath.TabIndex = 20;
            this.lblMysqlPath.Text = "--";
            // 
            // lblMysqlCount
            // 
            this.lblMysqlCount.AutoSize = true;
            this.lblMysqlCount.Location = new System.Drawing.Point(121, 127);
            this.lblMysqlCount.Name = "lblMysqlCount";
            this.lblMysqlCount.Size = new System.Drawing.Size(17, 12);
            this.lblMysqlCount.TabIndex = 22;
            this.lblMysqlCount.Text = "--";
            // 
            // lblMysqlSize
            // 
            this.lblMysqlSize.AutoSize = true;
            this.lblMysqlSize.Location = new System.Drawing.Point(121, 98);
            this.lblMysqlSize.Name = "lblMysqlSize";
            this.lblMysqlSize.Size = new System.Drawing.Size(17, 12);
            this.lblMysqlSize.TabIndex = 21;
            this.lblMysqlSize.Text = "--";
            // 
            // lblMysqlName
            // 
            this.lblMysqlName.AutoSize = true;
            this.lblMysqlName.Location = new System.Drawing.Point(121, 20);
            this.lblMysqlName.Name = "lblMysqlName";
            this.lblMysqlName.Size = new System.Drawing.Size(17, 12);
            this.lblMysqlName.TabIndex = 19;
            this.lblMysqlName.Text = "--";
            // 
            // linklblCopyMysqlPath
            // 
            this.linklblCopyMysqlPath.AutoSize = true;
            this.linklblCopyMysqlPath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblCopyMysqlPath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblCopyMysqlPath.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblCopyMysqlPath.Location = new System.Drawing.Point(189, 82);
            this.linklblCopyMysqlPath.Name = "linklblCopyMysqlPath";
            this.linklblCopyMysqlPath.Size = new System.Drawing.Size(53, 12);
            this.linklblCopyMysqlPath.TabIndex = 18;
            this.linklblCopyMysqlPath.TabStop = true;
            this.linklblCopyMysqlPath.Text = "复制目录";
            this.linklblCopyMysqlPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblCopyMysqlPath_LinkClicked);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(46, 20);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(71, 12);
            this.label16.TabIndex = 17;
            this.label16.Text = "数据库名称:";
            // 
            // linklblOpenMysqlPath
            // 
            this.linklblOpenMysqlPath.AutoSize = true;
            this.linklblOpenMysqlPath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblOpenMysqlPath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblOpenMysqlPath.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblOpenMysqlPath.Location = new System.Drawing.Point(282, 82);
            this.linklblOpenMysqlPath.Name = "linklblOpenMysqlPath";
            this.linklblOpenMysqlPath.Size = new System.Drawing.Size(53, 12);
            this.linklblOpenMysqlPath.TabIndex = 16;
            this.linklblOpenMysqlPath.TabStop = true;
            this.linklblOpenMysqlPath.Text = "打开目录";
            this.linklblOpenMysqlPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblOpenMysqlPath_LinkClicked);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 98);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(107, 12);
            this.label12.TabIndex = 15;
            this.label12.Text = "数据库文件夹大小:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 54);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(107, 12);
            this.label13.TabIndex = 14;
            this.label13.Text = "数据库文件夹路径:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(58, 127);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 12);
            this.label14.TabIndex = 13;
            this.label14.Text = "表的个数:";
            // 
            // MySqlList
            // 
            this.MySqlList.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.MySqlList.HideSelection = false;
            this.MySqlList.HotTracking = true;
            this.MySqlList.ImageIndex = 0;
            this.MySqlList.ImageList = this.imageList2;
            this.MySqlList.Location = new System.Drawing.Point(3, 7);
            this.MySqlList.Name = "MySqlList";
            this.MySqlList.SelectedImageIndex = 0;
            this.MySqlList.Size = new System.Drawing.Size(198, 428);
            this.MySqlList.TabIndex = 1;
            this.MySqlList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MySqlList_AfterSelect);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "mysqlIcon.jpg");
            // 
            // panelInit
            // 
            this.panelInit.Controls.Add(this.lblGetMysql);
            this.panelInit.Controls.Add(this.pictureBox1);
            this.panelInit.Location = new System.Drawing.Point(19, 404);
            this.panelInit.Name = "panelInit";
            this.panelInit.Size = new System.Drawing.Size(160, 10);
            this.panelInit.TabIndex = 8;
            this.panelInit.Visible = false;
            // 
            // lblGetMysql
            // 
            this.lblGetMysql.AutoSize = true;
            this.lblGetMysql.Location = new System.Drawing.Point(333, 184);
            this.lblGetMysql.Name = "lblGetMysql";
            this.lblGetMysql.Size = new System.Drawing.Size(131, 12);
            this.lblGetMysql.TabIndex = 1;
            this.lblGetMysql.Text = "正在获取数据库信息...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(286, 177);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panelMssqlError
            // 
            this.panelMssqlError.Controls.Add(this.linklblScanMssql);
            this.panelMssqlError.Controls.Add(this.linklblStartMssql);
            this.panelMssqlError.Controls.Add(this.lblNoMssqlServer);
            this.panelMssqlError.Controls.Add(this.lblMssqlStop);
            this.panelMssqlError.Controls.Add(this.lblMssqlState);
            this.panelMssqlError.Location = new System.Drawing.Point(204, 415);
            this.panelMssqlError.Name = "panelMssqlError";
            this.panelMssqlError.Size = new System.Drawing.Size(555, 10);
            this.panelMssqlError.TabIndex = 10;
            // 
            // linklblScanMssql
            // 
            this.linklblScanMssql.AutoSize = true;
            this.linklblScanMssql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblScanMssql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblScanMssql.Location = new System.Drawing.Point(455, 251);
            this.linklblScanMssql.Name = "linklblScanMssql";
            this.linklblScanMssql.Size = new System.Drawing.Size(53, 12);
            this.linklblScanMssql.TabIndex = 4;
            this.linklblScanMssql.TabStop = true;
            this.linklblScanMssql.Text = "重新扫描";
            this.linklblScanMssql.Visible = false;
            this.linklblScanMssql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblScanMssql_LinkClicked);
            // 
            // linklblStartMssql
            // 
            this.linklblStartMssql.AutoSize = true;
            this.linklblStartMssql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblStartMssql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblStartMssql.Location = new System.Drawing.Point(494, 246);
            this.linklblStartMssql.Name = "linklblStartMssql";
            this.linklblStartMssql.Size = new System.Drawing.Size(29, 12);
            this.linklblStartMssql.TabIndex = 3;
            this.linklblStartMssql.TabStop = true;
            this.linklblStartMssql.Text = "启动";
            this.linklblStartMssql.Visible = false;
            this.linklblStartMssql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblStartMssql_LinkClicked);
            // 
            // lblNoMssqlServer
            // 
            this.lblNoMssqlServer.AutoSize = true;
            this.lblNoMssqlServer.Location = new System.Drawing.Point(347, 251);
            this.lblNoMssqlServer.Name = "lblNoMssqlServer";
            this.lblNoMssqlServer.Size = new System.Drawing.Size(101, 12);
            this.lblNoMssqlServer.TabIndex = 2;
            this.lblNoMssqlServer.Text = "MSSQL服务不存在!";
            this.lblNoMssqlServer.Visible = false;
            // 
            // lblMssqlStop
            // 
            this.lblMssqlStop.AutoSize = true;
            this.lblMssqlStop.Location = new System.Drawing.Point(285, 246);
            this.lblMssqlStop.Name = "lblMssqlStop";
            this.lblMssqlStop.Size = new System.Drawing.Size(203, 12);
            this.lblMssqlStop.TabIndex = 1;
            this.lblMssqlStop.Text = "系统检测到您安装的MSSQL服务已停止";
            this.lblMssqlStop.Visible = false;
            // 
            // lblMssqlState
            // 
            this.lblMssqlState.AutoSize = true;
            this.lblMssqlState.Location = new System.Drawing.Point(253, 241);
            this.lblMssqlState.Name = "lblMssqlState";
            this.lblMssqlState.Size = new System.Drawing.Size(293, 12);
            this.lblMssqlState.TabIndex = 0;
            this.lblMssqlState.Text = "无法获取数据库信息，请检查当前数据库服务的状态！";
            this.lblMssqlState.Visible = false;
            // 
            // panelMssql
            // 
            this.panelMssql.Controls.Add(this.panel1);
            this.panelMssql.Controls.Add(this.MssqlList);
            this.panelMssql.Location = new System.Drawing.Point(3, 7);
            this.panelMssql.Name = "panelMssql";
            this.panelMssql.Size = new System.Drawing.Size(796, 269);
            this.panelMssql.TabIndex = 6;
            this.panelMssql.Visible = false;
            // 
            // panelgetMssqlInfo
            // 
            this.panelgetMssqlInfo.Controls.Add(this.label8);
            this.panelgetMssqlInfo.Controls.Add(this.pictureBox3);
            this.panelgetMssqlInfo.Location = new System.Drawing.Point(234, 6);
            this.panelgetMssqlInfo.Name = "panelgetMssqlInfo";
            this.panelgetMssqlInfo.Size = new System.Drawing.Size(76, 14);
            this.panelgetMssqlInfo.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(235, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(131, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "正在获取数据库信息...";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Cysafen.Knight.Main4.Properties.Resources.loading;
            this.pictureBox3.Location = new System.Drawing.Point(209, 193);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 20);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelgetMssqlInfo);
            this.panel1.Controls.Add(this.panelMssqlInfo);
            this.panel1.Location = new System.Drawing.Point(201, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(577, 401);
            this.panel1.TabIndex = 3;
            // 
            // panelMssqlInfo
            // 
            this.panelMssqlInfo.Controls.Add(this.gbMssqlInfo);
            this.panelMssqlInfo.Controls.Add(this.gbOperMssqlUser);
            this.panelMssqlInfo.Controls.Add(this.gbOperMssql);
            this.panelMssqlInfo.Location = new System.Drawing.Point(5, 11);
            this.panelMssqlInfo.Name = "panelMssqlInfo";
            this.panelMssqlInfo.Size = new System.Drawing.Size(567, 375);
            this.panelMssqlInfo.TabIndex = 2;
            // 
            // gbMssqlInfo
            // 
            this.gbMssqlInfo.Controls.Add(this.flowLayoutPanel2);
            this.gbMssqlInfo.Controls.Add(this.flowLayoutPanel1);
            this.gbMssqlInfo.Controls.Add(this.lblMssqlCrtTime);
            this.gbMssqlInfo.Controls.Add(this.lblMssqlTableCount);
            this.gbMssqlInfo.Controls.Add(this.lblMssqlLogSize);
            this.gbMssqlInfo.Controls.Add(this.lblMssqlSize);
            this.gbMssqlInfo.Controls.Add(this.lblMssqlName);
            this.gbMssqlInfo.Controls.Add(this.linklblOpenMssqlLogPath);
            this.gbMssqlInfo.Controls.Add(this.linklblCopyMssqlLogPath);
            this.gbMssqlInfo.Controls.Add(this.linklblOpenMssql);
            this.gbMssqlInfo.Controls.Add(this.linklblCopyMssql);
            this.gbMssqlInfo.Controls.Add(this.label15);
            this.gbMssqlInfo.Controls.Add(this.label22);
            this.gbMssqlInfo.Controls.Add(this.label4);
            this.gbMssqlInfo.Controls.Add(this.label5);
            this.gbMssqlInfo.Controls.Add(this.label3);
            this.gbMssqlInfo.Controls.Add(this.label2);
            this.gbMssqlInfo.Controls.Add(this.label6);
            this.gbMssqlInfo.Location = new System.Drawing.Point(4, 3);
            this.gbMssqlInfo.Name = "gbMssqlInfo";
            this.gbMssqlInfo.Size = new System.Drawing.Size(355, 371);
            this.gbMssqlInfo.TabIndex = 1;
            this.gbMssqlInfo.TabStop = false;
            this.gbMssqlInfo.Text = "当前数据库信息";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.lblMssqlLogPath);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(84, 181);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(250, 28);
            this.flowLayoutPanel2.TabIndex = 35;
            // 
            // lblMssqlLogPath
            // 
            this.lblMssqlLogPath.AutoSize = true;
            this.lblMssqlLogPath.Location = new System.Drawing.Point(3, 0);
            this.lblMssqlLogPath.Name = "lblMssqlLogPath";
            this.lblMssqlLogPath.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlLogPath.TabIndex = 31;
            this.lblMssqlLogPath.Text = "--";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblMssqlPath);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(81, 131);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(253, 28);
            this.flowLayoutPanel1.TabIndex = 34;
            // 
            // lblMssqlPath
            // 
            this.lblMssqlPath.AutoSize = true;
            this.lblMssqlPath.Location = new System.Drawing.Point(3, 0);
            this.lblMssqlPath.Name = "lblMssqlPath";
            this.lblMssqlPath.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlPath.TabIndex = 30;
            this.lblMssqlPath.Text = "--";
            // 
            // lblMssqlCrtTime
            // 
            this.lblMssqlCrtTime.AutoSize = true;
            this.lblMssqlCrtTime.Location = new System.Drawing.Point(84, 273);
            this.lblMssqlCrtTime.Name = "lblMssqlCrtTime";
            this.lblMssqlCrtTime.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlCrtTime.TabIndex = 33;
            this.lblMssqlCrtTime.Text = "--";
            // 
            // lblMssqlTableCount
            // 
            this.lblMssqlTableCount.AutoSize = true;
            this.lblMssqlTableCount.Location = new System.Drawing.Point(84, 229);
            this.lblMssqlTableCount.Name = "lblMssqlTableCount";
            this.lblMssqlTableCount.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlTableCount.TabIndex = 32;
            this.lblMssqlTableCount.Text = "--";
            // 
            // lblMssqlLogSize
            // 
            this.lblMssqlLogSize.AutoSize = true;
            this.lblMssqlLogSize.Location = new System.Drawing.Point(84, 101);
            this.lblMssqlLogSize.Name = "lblMssqlLogSize";
            this.lblMssqlLogSize.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlLogSize.TabIndex = 29;
            this.lblMssqlLogSize.Text = "--";
            // 
            // lblMssqlSize
            // 
            this.lblMssqlSize.AutoSize = true;
            this.lblMssqlSize.Location = new System.Drawing.Point(86, 62);
            this.lblMssqlSize.Name = "lblMssqlSize";
            this.lblMssqlSize.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlSize.TabIndex = 28;
            this.lblMssqlSize.Text = "--";
            // 
            // lblMssqlName
            // 
            this.lblMssqlName.AutoSize = true;
            this.lblMssqlName.Location = new System.Drawing.Point(83, 23);
            this.lblMssqlName.Name = "lblMssqlName";
            this.lblMssqlName.Size = new System.Drawing.Size(17, 12);
            this.lblMssqlName.TabIndex = 27;
            this.lblMssqlName.Text = "--";
            // 
            // linklblOpenMssqlLogPath
            // 
            this.linklblOpenMssqlLogPath.AutoSize = true;
            this.linklblOpenMssqlLogPath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblOpenMssqlLogPath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblOpenMssqlLogPath.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblOpenMssqlLogPath.Location = new System.Drawing.Point(265, 217);
            this.linklblOpenMssqlLogPath.Name = "linklblOpenMssqlLogPath";
            this.linklblOpenMssqlLogPath.Size = new System.Drawing.Size(53, 12);
            this.linklblOpenMssqlLogPath.TabIndex = 26;
            this.linklblOpenMssqlLogPath.TabStop = true;
            this.linklblOpenMssqlLogPath.Text = "打开目录";
            this.linklblOpenMssqlLogPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblOpenMssqlLogPath_LinkClicked);
            // 
            // linklblCopyMssqlLogPath
            // 
            this.linklblCopyMssqlLogPath.AutoSize = true;
            this.linklblCopyMssqlLogPath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblCopyMssqlLogPath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblCopyMssqlLogPath.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblCopyMssqlLogPath.Location = new System.Drawing.Point(172, 215);
            this.linklblCopyMssqlLogPath.Name = "linklblCopyMssqlLogPath";
            this.linklblCopyMssqlLogPath.Size = new System.Drawing.Size(53, 12);
            this.linklblCopyMssqlLogPath.TabIndex = 25;
            this.linklblCopyMssqlLogPath.TabStop = true;
            this.linklblCopyMssqlLogPath.Text = "复制目录";
            this.linklblCopyMssqlLogPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblCopyMssqlLogPath_LinkClicked);
            // 
            // linklblOpenMssql
            // 
            this.linklblOpenMssql.AutoSize = true;
            this.linklblOpenMssql.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblOpenMssql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblOpenMssql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblOpenMssql.Location = new System.Drawing.Point(265, 164);
            this.linklblOpenMssql.Name = "linklblOpenMssql";
            this.linklblOpenMssql.Size = new System.Drawing.Size(53, 12);
            this.linklblOpenMssql.TabIndex = 24;
            this.linklblOpenMssql.TabStop = true;
            this.linklblOpenMssql.Text = "打开目录";
            this.linklblOpenMssql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblOpenMssql_LinkClicked);
            // 
            // linklblCopyMssql
            // 
            this.linklblCopyMssql.AutoSize = true;
            this.linklblCopyMssql.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblCopyMssql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblCopyMssql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblCopyMssql.Location = new System.Drawing.Point(172, 164);
            this.linklblCopyMssql.Name = "linklblCopyMssql";
            this.linklblCopyMssql.Size = new System.Drawing.Size(53, 12);
            this.linklblCopyMssql.TabIndex = 23;
            this.linklblCopyMssql.TabStop = true;
            this.linklblCopyMssql.Text = "复制目录";
            this.linklblCopyMssql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblCopyMssql_LinkClicked);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(71, 12);
            this.label15.TabIndex = 22;
            this.label15.Text = "数据库名称:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(19, 271);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(59, 12);
            this.label22.TabIndex = 21;
            this.label22.Text = "创建时间:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "日志路径:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 131);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 12);
            this.label5.TabIndex = 19;
            this.label5.Text = "数据库路径:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 229);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 18;
            this.label3.Text = "表的个数:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "日志容量:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 17;
            this.label6.Text = "数据库容量:";
            // 
            // gbOperMssqlUser
            // 
            this.gbOperMssqlUser.Controls.Add(this.linklblMssqlMore);
            this.gbOperMssqlUser.Controls.Add(this.lstMssqlUser);
            this.gbOperMssqlUser.Location = new System.Drawing.Point(363, 3);
            this.gbOperMssqlUser.Name = "gbOperMssqlUser";
            this.gbOperMssqlUser.Size = new System.Drawing.Size(195, 189);
            this.gbOperMssqlUser.TabIndex = 2;
            this.gbOperMssqlUser.TabStop = false;
            this.gbOperMssqlUser.Text = "能对数据库操作的用户";
            // 
            // linklblMssqlMore
            // 
            this.linklblMssqlMore.AutoSize = true;
            this.linklblMssqlMore.Location = new System.Drawing.Point(141, 194);
            this.linklblMssqlMore.Name = "linklblMssqlMore";
            this.linklblMssqlMore.Size = new System.Drawing.Size(29, 12);
            this.linklblMssqlMore.TabIndex = 1;
            this.linklblMssqlMore.TabStop = true;
            this.linklblMssqlMore.Text = "更多";
            this.linklblMssqlMore.Visible = false;
            // 
            // lstMssqlUser
            // 
            this.lstMssqlUser.FormattingEnabled = true;
            this.lstMssqlUser.ItemHeight = 12;
            this.lstMssqlUser.Location = new System.Drawing.Point(17, 20);
            this.lstMssqlUser.Name = "lstMssqlUser";
            this.lstMssqlUser.Size = new System.Drawing.Size(153, 172);
            this.lstMssqlUser.TabIndex = 0;
            this.lstMssqlUser.Visible = false;
            // 
            // gbOperMssql
            // 
            this.gbOperMssql.Controls.Add(this.btnCompressionMssql);
            this.gbOperMssql.Controls.Add(this.btnExecMssql);
            this.gbOperMssql.Controls.Add(this.btnAutoBackMssql);
            this.gbOperMssql.Controls.Add(this.btnRestoreMssql);
            this.gbOperMssql.Controls.Add(this.btnBackMssql);
            this.gbOperMssql.Controls.Add(this.btnAttachMssql);
            this.gbOperMssql.Controls.Add(this.btnCrtMssql);
            this.gbOperMssql.Location = new System.Drawing.Point(363, 201);
            this.gbOperMssql.Name = "gbOperMssql";
            this.gbOperMssql.Size = new System.Drawing.Size(195, 175);
            this.gbOperMssql.TabIndex = 3;
            this.gbOperMssql.TabStop = false;
            this.gbOperMssql.Text = "操作";
            // 
            // btnCompressionMssql
            // 
            this.btnCompressionMssql.Location = new System.Drawing.Point(108, 102);
            this.btnCompressionMssql.Name = "btnCompressionMssql";
            this.btnCompressionMssql.Size = new System.Drawing.Size(75, 23);
            this.btnCompressionMssql.TabIndex = 6;
            this.btnCompressionMssql.Text = "压缩";
            this.btnCompressionMssql.UseVisualStyleBackColor = true;
            this.btnCompressionMssql.Click += new System.EventHandler(this.btnCompressionMssql_Click);
            // 
            // btnExecMssql
            // 
            this.btnExecMssql.Location = new System.Drawing.Point(16, 141);
            this.btnExecMssql.Name = "btnExecMssql";
            this.btnExecMssql.Size = new System.Drawing.Size(94, 23);
            this.btnExecMssql.TabIndex = 5;
            this.btnExecMssql.Text = "执行sql文件";
            this.btnExecMssql.UseVisualStyleBackColor = true;
            this.btnExecMssql.Click += new System.EventHandler(this.btnExecMssql_Click);
            // 
            // btnAutoBackMssql
            // 
            this.btnAutoBackMssql.Location = new System.Drawing.Point(16, 102);
            this.btnAutoBackMssql.Name = "btnAutoBackMssql";
            this.btnAutoBackMssql.Size = new System.Drawing.Size(75, 23);
            this.btnAutoBackMssql.TabIndex = 4;
            this.btnAutoBackMssql.Text = "自动备份";
            this.btnAutoBackMssql.UseVisualStyleBackColor = true;
            this.btnAutoBackMssql.Click += new System.EventHandler(this.btnAutoBackMssql_Click);
            // 
            // btnRestoreMssql
            // 
            this.btnRestoreMssql.Location = new System.Drawing.Point(108, 63);
            this.btnRestoreMssql.Name = "btnRestoreMssql";
            this.btnRestoreMssql.Size = new System.Drawing.Size(75, 23);
            this.btnRestoreMssql.TabIndex = 3;
            this.btnRestoreMssql.Text = "还原";
            this.btnRestoreMssql.UseVisualStyleBackColor = true;
            this.btnRestoreMssql.Click += new System.EventHandler(this.btnRestoreMssql_Click);
            // 
            // btnBackMssql
            // 
            this.btnBackMssql.Location = new System.Drawing.Point(16, 63);
            this.btnBackMssql.Name = "btnBackMssql";
            this.btnBackMssql.Size = new System.Drawing.Size(75, 23);
            this.btnBackMssql.TabIndex = 2;
            this.btnBackMssql.Text = "备份";
            this.btnBackMssql.UseVisualStyleBackColor = true;
            this.btnBackMssql.Click += new System.EventHandler(this.btnBackMssql_Click);
            // 
            // btnAttachMssql
            // 
            this.btnAttachMssql.Location = new System.Drawing.Point(108, 24);
            this.btnAttachMssql.Name = "btnAttachMssql";
            this.btnAttachMssql.Size = new System.Drawing.Size(75, 23);
            this.btnAttachMssql.TabIndex = 1;
            this.btnAttachMssql.Text = "附加数据库";
            this.btnAttachMssql.UseVisualStyleBackColor = true;
            this.btnAttachMssql.Click += new System.EventHandler(this.btnAttachMssql_Click);
            // 
            // btnCrtMssql
            // 
            this.btnCrtMssql.Location = new System.Drawing.Point(16, 24);
            this.btnCrtMssql.Name = "btnCrtMssql";
            this.btnCrtMssql.Size = new System.Drawing.Size(75, 23);
            this.btnCrtMssql.TabIndex = 0;
            this.btnCrtMssql.Text = "创建数据库";
            this.btnCrtMssql.UseVisualStyleBackColor = true;
            this.btnCrtMssql.Click += new System.EventHandler(this.btnCrtMssql_Click);
            // 
            // MssqlList
            // 
            this.MssqlList.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.MssqlList.HideSelection = false;
            this.MssqlList.HotTracking = true;
            this.MssqlList.ImageIndex = 0;
            this.MssqlList.ImageList = this.imageList1;
            this.MssqlList.Location = new System.Drawing.Point(3, 8);
            this.MssqlList.Name = "MssqlList";
            this.MssqlList.SelectedImageIndex = 0;
            this.MssqlList.Size = new System.Drawing.Size(198, 428);
            this.MssqlList.TabIndex = 0;
            this.MssqlList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MssqlList_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "db.ico");
            // 
            // panelMysqlError
            // 
            this.panelMysqlError.Controls.Add(this.linklblScanMysql);
            this.panelMysqlError.Controls.Add(this.linkLabelStartMysql);
            this.panelMysqlError.Controls.Add(this.lblNOtMysqlExits);
            this.panelMysqlError.Controls.Add(this.lblMysqlServerStop);
            this.panelMysqlError.Controls.Add(this.linklblConnMysql);
            this.panelMysqlError.Controls.Add(this.lblmysqlConn);
            this.panelMysqlError.Location = new System.Drawing.Point(169, 430);
            this.panelMysqlError.Name = "panelMysqlError";
            this.panelMysqlError.Size = new System.Drawing.Size(596, 12);
            this.panelMysqlError.TabIndex = 9;
            // 
            // linklblScanMysql
            // 
            this.linklblScanMysql.AutoSize = true;
            this.linklblScanMysql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblScanMysql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblScanMysql.Location = new System.Drawing.Point(454, 183);
            this.linklblScanMysql.Name = "linklblScanMysql";
            this.linklblScanMysql.Size = new System.Drawing.Size(53, 12);
            this.linklblScanMysql.TabIndex = 5;
            this.linklblScanMysql.TabStop = true;
            this.linklblScanMysql.Text = "重新扫描";
            this.linklblScanMysql.Visible = false;
            this.linklblScanMysql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblScanMysql_LinkClicked);
            // 
            // linkLabelStartMysql
            // 
            this.linkLabelStartMysql.AutoSize = true;
            this.linkLabelStartMysql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelStartMysql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linkLabelStartMysql.Location = new System.Drawing.Point(496, 195);
            this.linkLabelStartMysql.Name = "linkLabelStartMysql";
            this.linkLabelStartMysql.Size = new System.Drawing.Size(29, 12);
            this.linkLabelStartMysql.TabIndex = 4;
            this.linkLabelStartMysql.TabStop = true;
            this.linkLabelStartMysql.Text = "启动";
            this.linkLabelStartMysql.Visible = false;
            this.linkLabelStartMysql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelStartMysql_LinkClicked);
            // 
            // lblNOtMysqlExits
            // 
            this.lblNOtMysqlExits.AutoSize = true;
            this.lblNOtMysqlExits.Location = new System.Drawing.Point(353, 183);
            this.lblNOtMysqlExits.Name = "lblNOtMysqlExits";
            this.lblNOtMysqlExits.Size = new System.Drawing.Size(101, 12);
            this.lblNOtMysqlExits.TabIndex = 3;
            this.lblNOtMysqlExits.Text = "MYSQL服务不存在!";
            this.lblNOtMysqlExits.Visible = false;
            // 
            // lblMysqlServerStop
            // 
            this.lblMysqlServerStop.AutoSize = true;
            this.lblMysqlServerStop.Location = new System.Drawing.Point(282, 195);
            this.lblMysqlServerStop.Name = "lblMysqlServerStop";
            this.lblMysqlServerStop.Size = new System.Drawing.Size(203, 12);
            this.lblMysqlServerStop.TabIndex = 2;
            this.lblMysqlServerStop.Text = "系统检测到您安装的MYSQL服务已停止";
            this.lblMysqlServerStop.Visible = false;
            // 
            // linklblConnMysql
            // 
            this.linklblConnMysql.AutoSize = true;
            this.linklblConnMysql.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblConnMysql.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblConnMysql.Location = new System.Drawing.Point(558, 189);
            this.linklblConnMysql.Name = "linklblConnMysql";
            this.linklblConnMysql.Size = new System.Drawing.Size(29, 12);
            this.linklblConnMysql.TabIndex = 1;
            this.linklblConnMysql.TabStop = true;
            this.linklblConnMysql.Text = "配置";
            this.linklblConnMysql.Visible = false;
            this.linklblConnMysql.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConnMysql_LinkClicked);
            // 
            // lblmysqlConn
            // 
            this.lblmysqlConn.AutoSize = true;
            this.lblmysqlConn.Location = new System.Drawing.Point(206, 189);
            this.lblmysqlConn.Name = "lblmysqlConn";
            this.lblmysqlConn.Size = new System.Drawing.Size(335, 12);
            this.lblmysqlConn.TabIndex = 0;
            this.lblmysqlConn.Text = "无法获取数据库信息,MySql连接不成功,请重新配置数据库信息";
            this.lblmysqlConn.Visible = false;
            // 
            // linklblRefresh
            // 
            this.linklblRefresh.AutoSize = true;
            this.linklblRefresh.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblRefresh.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblRefresh.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblRefresh.Location = new System.Drawing.Point(175, 17);
            this.linklblRefresh.Name = "linklblRefresh";
            this.linklblRefresh.Size = new System.Drawing.Size(29, 12);
            this.linklblRefresh.TabIndex = 1;
            this.linklblRefresh.TabStop = true;
            this.linklblRefresh.Text = "刷新";
            this.linklblRefresh.Visible = false;
            this.linklblRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblRefresh_LinkClicked);
            // 
            // cbSelectDB
            // 
            this.cbSelectDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectDB.FormattingEnabled = true;
            this.cbSelectDB.Items.AddRange(new object[] {
            "MySql",
            "MsSql"});
            this.cbSelectDB.Location = new System.Drawing.Point(650, 11);
            this.cbSelectDB.Name = "cbSelectDB";
            this.cbSelectDB.Size = new System.Drawing.Size(121, 20);
            this.cbSelectDB.TabIndex = 8;
            this.cbSelectDB.SelectedIndexChanged += new System.EventHandler(this.cbSelectDB_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(603, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "切换到";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // linklabAutoBackList
            // 
            this.linklabAutoBackList.AutoSize = true;
            this.linklabAutoBackList.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklabAutoBackList.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklabAutoBackList.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklabAutoBackList.Location = new System.Drawing.Point(514, 15);
            this.linklabAutoBackList.Name = "linklabAutoBackList";
            this.linklabAutoBackList.Size = new System.Drawing.Size(77, 12);
            this.linklabAutoBackList.TabIndex = 9;
            this.linklabAutoBackList.TabStop = true;
            this.linklabAutoBackList.Text = "自动备份列表";
            this.linklabAutoBackList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklabAutoBackList_LinkClicked);
            // 
            // DataManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.linklabAutoBackList);
            this.Controls.Add(this.cbSelectDB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linklblRefresh);
            this.Controls.Add(this.BasePanel);
            this.DoubleBuffered = true;
            this.Name = "DataManager";
            this.Load += new System.EventHandler(this.DataManager_Load);
            this.Controls.SetChildIndex(this.BasePanel, 0);
            this.Controls.SetChildIndex(this.linklblRefresh, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbSelectDB, 0);
            this.Controls.SetChildIndex(this.linklabAutoBackList, 0);
            this.BasePanel.ResumeLayout(false);
            this.panelMysql.ResumeLayout(false);
            this.panelmysqlinfo.ResumeLayout(false);
            this.panelmysqlinitInfo.ResumeLayout(false);
            this.panelmysqlinitInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelGetmysqlINfo.ResumeLayout(false);
            this.gbOperMysql.ResumeLayout(false);
            this.gbOperUser.ResumeLayout(false);
            this.gbOperUser.PerformLayout();
            this.gbMysqlInfo.ResumeLayout(false);
            this.gbMysqlInfo.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.panelInit.ResumeLayout(false);
            this.panelInit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelMssqlError.ResumeLayout(false);
            this.panelMssqlError.PerformLayout();
            this.panelMssql.ResumeLayout(false);
            this.panelgetMssqlInfo.ResumeLayout(false);
            this.panelgetMssqlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panelMssqlInfo.ResumeLayout(false);
            this.gbMssqlInfo.ResumeLayout(false);
            this.gbMssqlInfo.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.gbOperMssqlUser.ResumeLayout(false);
            this.gbOperMssqlUser.PerformLayout();
            this.gbOperMssql.ResumeLayout(false);
            this.panelMysqlError.ResumeLayout(false);
            this.panelMysqlError.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
