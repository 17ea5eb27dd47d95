/*
 * Creates or edits a scheduled backup task for one database. The constructor stores the database
 * name and type. Load then takes one of two paths. If a name was given, it locks the combo box to
 * that name and searches the stored backup list for a task with the same name and numeric type,
 * filling the controls from it. Otherwise it fills the combo box from the server's database list.
 * The `model` field found in Load decides whether OK inserts a new task or updates the found one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.WebServicesHelp;
namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    /// <summary>
    /// 数据库自动备份任务（TimingBackupInfo）。给了库名时该库已有的任务在此修改，否则添加新任务；
    /// 库名为null时（BackupList的添加任务）从库列表中选择。
    /// </summary>
    public partial class Backup : Form
    {
        /// <summary>
        /// Source of the stored backup list and of the insert and update calls used by this form.
        /// </summary>
        private DB _DB = new DB();
        private string _DbName;
        //"MySQL" 或 "MsSQL"
        private string _DbType;
        //修改的任务，添加时为null
        private TimingBackupInfo model = null;

        /// <summary>
        /// A null or empty dbName selects the add path in Load; dbType is only compared with
        /// "MsSQL".
        /// </summary>
        public Backup(string dbName, string dbType)
        {
            _DbName = dbName;
            _DbType = dbType;
            InitializeComponent();
        }

        /// <summary>
        /// TimingBackupInfo.DbType: 0 MySQL, 1 MsSQL, as Backup.BackupTiming reads it
        /// </summary>
        private int DbType
        {
            // The comparison is case-sensitive: "MsSQL" gives 1, while "mssql", null or any other
            // value gives 0.
            get { return "MsSQL".Equals(_DbType) ? 1 : 0; }
        }

        private void Backup_Load(object sender, EventArgs e)
        {
            // Default backup type; it is replaced below when an existing task is found.
            cboBackUpType.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(_DbName))
            {
                cboDbName.Items.Add(_DbName);
                cboDbName.SelectedIndex = 0;
                // Disabled so the task stays bound to the database passed in.
                cboDbName.Enabled = false;
                IList<TimingBackupInfo> list = _DB.GetBackupList();
                if (list != null)
                {
                    foreach (TimingBackupInfo info in list)
                    {
                        // Both the name and the numeric type must match, and the first match wins,
                        // so later duplicates are ignored.
                        if (info.DBName == _DbName && info.DbType == DbType)
                        {
                            model = info;
                            break;
                        }
                    }
                }
                if (model != null)
                {
                    // The stored BackUpType is used directly as the combo box index, so it must
                    // fall within the item range.
                    cboBackUpType.SelectedIndex = model.BackUpType;
                    // Parsed with the current culture; btnOK writes "yyyy-MM-dd HH:mm", so values
                    // saved here read back.
                    dtpExecTime.Value = Convert.ToDateTime(model.ExecTime);
                    txtPath.Text = model.Command;
                }
            }
            else
            {
                try
                {
                    // Column 0 of the first table is taken as the database name.
                    DataSet set = new IS().Databases(DbType == 1 ? DatabaseType.MsSQL : DatabaseType.MySQL);
                    foreach (DataRow row in set.Tables[0].Rows)
                    {
                        // Skips the MySQL system schemas; the match is case-sensitive.
                        if (!"information_schema".Equals(row[0].ToString()) && !"mysql".Equals(row[0].ToString()))
                        {
                            cboDbName.Items.Add(row[0].ToString());
                        }
                    }
                }
                catch (Exception)
                {
                }
                // If the query threw or returned no rows, the combo box stays empty and btnOK
                // refuses with a message.
                if (cboDbName.Items.Count > 0)
                {
                    cboDbName.SelectedIndex = 0;
                }
            }
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog {
                SelectedPath = txtPath.Text
            };
            if (DialogResult.OK == dialog.ShowDialog())
            {
                txtPath.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string dbName = cboDbName.Text.Trim();
            string path = txtPath.Text.Trim();
            if (dbName.Length == 0)
            {
                MessageBox.Show("请选择要自动备份的数据库!");
                return;
            }
            if (path.Length == 0)
            {
                MessageBox.Show("请选择备份文件的存放路径!");
                return;
            }
            // 备份时文件名接在目录后面
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // For example, "D:\bak" becomes "D:\bak\", while "D:\bak\" is left unchanged.
                path += Path.DirectorySeparatorChar;
            }
            // When a task was found, it is edited in place; model still holds it, which selects
            // the update call below.
            TimingBackupInfo info = model;
            if (info == null)
            {
                // These starting values are set only for new tasks; an edited task keeps its own
                // State and times.
                info = new TimingBackupInfo();
                info.State = 0;
                info.IsBackUp = 0;
                info.LocalBackup = 0;
                info.StartTime = DateTime.Now.ToString();
                info.EndTime = string.Empty;
            }
            info.Name = dbName;
            info.DBName = dbName;
            info.DbType = DbType;
            info.BackUpType = cboBackUpType.SelectedIndex;
            // Seconds are dropped; this format matches the parse in Load.
            info.ExecTime = dtpExecTime.Value.ToString("yyyy-MM-dd HH:mm");
            info.Command = path;
            bool result = model == null ? _DB.InsertBackInfo(info) : _DB.UpdateBackupModel(info);
            if (result)
            {
                MessageBox.Show("设置成功");
                // Closes the modal dialog and reports OK to the caller; on failure the form stays
                // open for another try.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("设置失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
