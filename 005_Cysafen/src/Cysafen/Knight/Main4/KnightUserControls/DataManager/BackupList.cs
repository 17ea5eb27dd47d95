/*
 * A modal dialog that lists scheduled backup tasks from the DB helper and lets the user add,
 * delete, start or close a task, or flag it for local backup. On load, GetBackList turns each
 * TimingBackupInfo's numeric codes into display text and stores the record in its row's Tag.
 * Selecting a row copies that record into the model field and enables the buttons that fit its
 * state. Each action handler writes through DB and then reloads the list, which clears the
 * selection and disables the action buttons until a row is picked again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.WebServicesHelp;
namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    public class BackupList : Form
    {
        #region Controls
        private Button btnAddTask;
        private Button btnStartTask;
        private Button btnDelTask;
        private Button btnCloseTask;
        private GroupBox groupBox1;
        private ListView listTask;
        private GroupBox groupBox2;
        private ColumnHeader Id;
        private ColumnHeader BackupType;
        private ColumnHeader DbType;
        private ColumnHeader IsBackUp;
        private ColumnHeader DbName;
        private ColumnHeader ExecName;
        private ColumnHeader Command;
        private ColumnHeader CreateTime;
        private ColumnHeader status;
        private Button btnLocalBackup;
        private ColumnHeader LocalBackup;

        /// <summary>
        /// Disposes the designer container only on an explicit dispose and only when one exists,
        /// then lets Form dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of columns in the AddRange call must match the order of the string array built
        /// in GetBackList, because ListView maps sub-items to columns by position.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupList));
            this.btnAddTask = new System.Windows.Forms.Button();
            this.btnStartTask = new System.Windows.Forms.Button();
            this.btnDelTask = new System.Windows.Forms.Button();
            this.btnCloseTask = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listTask = new System.Windows.Forms.ListView();
            this.Id = new System.Windows.Forms.ColumnHeader();
            this.DbName = new System.Windows.Forms.ColumnHeader();
            this.status = new System.Windows.Forms.ColumnHeader();
            this.BackupType = new System.Windows.Forms.ColumnHeader();
            this.LocalBackup = new System.Windows.Forms.ColumnHeader();
            this.DbType = new System.Windows.Forms.ColumnHeader();
            this.IsBackUp = new System.Windows.Forms.ColumnHeader();
            this.CreateTime = new System.Windows.Forms.ColumnHeader();
            this.ExecName = new System.Windows.Forms.ColumnHeader();
            this.Command = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnLocalBackup = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddTask
            // 
            this.btnAddTask.Location = new System.Drawing.Point(20, 20);
            this.btnAddTask.Name = "btnAddTask";
            this.btnAddTask.Size = new System.Drawing.Size(75, 23);
            this.btnAddTask.TabIndex = 0;
            this.btnAddTask.Text = "添加任务";
            this.btnAddTask.UseVisualStyleBackColor = true;
            this.btnAddTask.Click += new System.EventHandler(this.btnAddTask_Click);
            // 
            // btnStartTask
            // 
            this.btnStartTask.Location = new System.Drawing.Point(290, 20);
            this.btnStartTask.Name = "btnStartTask";
            this.btnStartTask.Size = new System.Drawing.Size(75, 23);
            this.btnStartTask.TabIndex = 0;
            this.btnStartTask.Text = "开启任务";
            this.btnStartTask.UseVisualStyleBackColor = true;
            this.btnStartTask.Click += new System.EventHandler(this.btnStartTask_Click);
            // 
            // btnDelTask
            // 
            this.btnDelTask.Location = new System.Drawing.Point(155, 20);
            this.btnDelTask.Name = "btnDelTask";
            this.btnDelTask.Size = new System.Drawing.Size(75, 23);
            this.btnDelTask.TabIndex = 0;
            this.btnDelTask.Text = "删除任务";
            this.btnDelTask.UseVisualStyleBackColor = true;
            this.btnDelTask.Click += new System.EventHandler(this.btnDelTask_Click);
            // 
            // btnCloseTask
            // 
            this.btnCloseTask.Location = new System.Drawing.Point(425, 20);
            this.btnCloseTask.Name = "btnCloseTask";
            this.btnCloseTask.Size = new System.Drawing.Size(75, 23);
            this.btnCloseTask.TabIndex = 0;
            this.btnCloseTask.Text = "关闭任务";
            this.btnCloseTask.UseVisualStyleBackColor = true;
            this.btnCloseTask.Click += new System.EventHandler(this.btnCloseTask_Click);

            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listTask);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(757, 289);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "任务列表";
            // 
            // listTask
            // 
            this.listTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.Id, this.DbName, this.status, this.BackupType, this.LocalBackup, this.DbType, this.IsBackUp, this.CreateTime, this.ExecName, this.Command });
            this.listTask.FullRowSelect = true;
            this.listTask.GridLines = true;
            this.listTask.HideSelection = false;
            this.listTask.Location = new System.Drawing.Point(8, 17);
            this.listTask.MultiSelect = false;
            this.listTask.Name = "listTask";
            this.listTask.Size = new System.Drawing.Size(741, 263);
            this.listTask.TabIndex = 0;
            this.listTask.UseCompatibleStateImageBehavior = false;
            this.listTask.View = System.Windows.Forms.View.Details;
            this.listTask.SelectedIndexChanged += new System.EventHandler(this.listTask_SelectedIndexChanged);
            // 
            // Id
            // 
            this.Id.Text = "编号";
            // 
            // DbName
            // 
            this.DbName.Text = "备份对象";
            this.DbName.Width = 115;
            // 
            // status
            // 
            this.status.Text = "状态";
            // 
            // BackupType
            // 
            this.BackupType.Text = "备份类型";
            // 
            // LocalBackup
            // 
            this.LocalBackup.Text = "本地状态";
            this.LocalBackup.Width = 82;
            // 
            // DbType
            // 
            this.DbType.Text = "备份对象类型";
            this.DbType.Width = 88;
            // 
            // IsBackUp
            // 
            this.IsBackUp.Text = "是否已经备份";
            this.IsBackUp.Width = 101;
            // 
            // CreateTime
            // 
            this.CreateTime.Text = "创建时间";
            this.CreateTime.Width = 87;
            // 
            // ExecName
            // 
            this.ExecName.Text = "执行时间";
            this.ExecName.Width = 127;
            // 
            // Command
            // 
            this.Command.Text = "备份路径";
            this.Command.Width = 131;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnLocalBackup);
            this.groupBox2.Controls.Add(this.btnStartTask);
            this.groupBox2.Controls.Add(this.btnAddTask);
            this.groupBox2.Controls.Add(this.btnCloseTask);
            this.groupBox2.Controls.Add(this.btnDelTask);
            this.groupBox2.Location = new System.Drawing.Point(3, 298);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(757, 57);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "任务操作";
            // 
            // btnLocalBackup
            // 
            this.btnLocalBackup.Enabled = false;
            this.btnLocalBackup.Location = new System.Drawing.Point(560, 20);
            this.btnLocalBackup.Name = "btnLocalBackup";
            this.btnLocalBackup.Size = new System.Drawing.Size(75, 23);
            this.btnLocalBackup.TabIndex = 1;
            this.btnLocalBackup.Text = "本地备份";
            this.btnLocalBackup.UseVisualStyleBackColor = true;
            this.btnLocalBackup.Click += new System.EventHandler(this.btnLocalBackup_Click);
            // 
            // BackupList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(765, 367);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupList";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自动备份列表";
            this.Load += new System.EventHandler(this.BackupList_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Backing field for the DB property, created on first use.
        /// </summary>
        private DB _DB = null;
        //备份对象类型
        private string _DbType;
        /// <summary>
        /// The task picked in the list, set by listTask_SelectedIndexChanged and read by every
        /// action handler; those handlers are only reachable while a row is selected.
        /// </summary>
        private TimingBackupInfo model = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves _DbType null, so Backup receives null as its type.
        /// </summary>
        public BackupList()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// 重载构造函数
        /// </summary>
        /// <param name="dbType"></param>
        public BackupList(string dbType)
        {
            // Maps the caller's spelling to the value passed to Backup; any other string leaves
            // _DbType null.
            switch (dbType)
            {
                case "MySql":
                    this._DbType = "MySQL";
                    break;
                case "MsSql":
                    this._DbType = "MsSQL";
                    break;
            }
            this.InitializeComponent();
        }
        #endregion

        #region 窗体加载
        private void BackupList_Load(object sender, EventArgs e)
        {
            GetBackList();
        }
        #endregion

        #region 获取备份列表
        /// <summary>
        /// 获取备份列表
        /// </summary>
        private void GetBackList()
        {
            //清空列表
            listTask.Items.Clear();
            //获取自动备份列表
            IList<TimingBackupInfo> list = this.DB.GetBackupList();
            // A null result leaves the list empty, but the buttons below are still disabled.
            if (list != null)
            {
                // These labels are declared outside the loop, so a State, IsBackUp, BackUpType or
                // LocalBackup code that matches no case keeps the previous row's text, or the
                // empty string on the first row.
                string backupType = string.Empty;
                string dbType = string.Empty;
                string isBackup = string.Empty;
                string execTime = string.Empty;
                string statusName = string.Empty;
                string localBackupName = string.Empty;
                // This loop variable hides the model field, so filling the list never changes the
                // current selection record.
                foreach (TimingBackupInfo model in list)
                {
                    //对象类型
                    switch (model.DbType)
                    {
                        case 0:
                            dbType = "MySQL";
                            break;
                        case 1:
                            dbType = "MSSQL";
                            break;
                        case 10:
                            dbType = "文件夹备份";
                            break;
                        default:
                            // Rows whose DbType is not 0, 1 or 10 are skipped entirely and never
                            // shown.
                            continue;
                    }

                    //状态
                    switch (model.State)
                    {
                        case 0:
                            statusName = "开启";
                            break;
                        case 1:
                            statusName = "关闭";
                            break;
                    }

                    //是否已经备份
                    switch (model.IsBackUp)
                    {
                        case 0:
                            isBackup = "未备份";
                            break;
                        case 1:
                            isBackup = "备份中";
                            break;
                        case 2:
                            isBackup = "已备份";
                            break;
                    }
                    //备份类型
                    switch (model.BackUpType)
                    {
                        case 0:
                            backupType = "按天备份";
                            // Daily tasks show only the time of day, e.g. 14:30.
                            execTime = Convert.ToDateTime(model.ExecTime).ToString("HH:mm");
                            break;
                        case 1:
                            backupType = "按星期备份";
                            // Weekly tasks show the weekday name in the current culture's format.
                            execTime = Convert.ToDateTime(model.ExecTime).ToString("dddd");
                            break;
                        case 2:
                            backupType = "指定时间备份";
                            execTime = Convert.ToDateTime(model.ExecTime).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                    }
                    //本地备份
                    switch (model.LocalBackup)
                    {
                        case 0:
                            localBackupName = "本地不备份";
                            break;
                        case 1:
                            localBackupName = "本地备份未下载";
                            break;
                        case 2:
                            localBackupName = "本地备份下载中";
                            break;
                        case 3:
                            localBackupName = "本地备份已下载";
                            break;
                    }

                    // Positions follow the column order: the "创建时间" column receives StartTime, and
                    // the ExecName column receives the formatted execTime.
                    ListViewItem item = new ListViewItem(new string[] { 
                        model.Id.ToString(),
                        model.DBName,
                        statusName,
                        backupType,
                        localBackupName,
                        dbType, 
                        isBackup, 
                        model.StartTime.ToString(),
                        execTime,
                        model.Command
                    });
                    // The Tag holds the record itself, which the selection handler reads back.
                    item.Tag = model;
                    listTask.Items.Add(item);
                }
            }
            // After a reload nothing is selected, so every action stays disabled until the user
            // picks a row.
            btnDelTask.Enabled = false;
            btnStartTask.Enabled = false;
            btnCloseTask.Enabled = false;
            btnLocalBackup.Enabled = false;
        }
        #endregion

        #region 添加任务
        private void btnAddTask_Click(object sender, EventArgs e)
        {
            // Opens the editor modally with no existing record; the list is reloaded once it
            // closes, whatever the dialog's result.
            Backup screen = new Backup(null, this._DbType);
            screen.ShowDialog();
            GetBackList();
        }
        #endregion

        #region 列表选择
        private void listTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected and index 0 is it.
            if (listTask.SelectedItems != null && listTask.SelectedItems.Count > 0)
            {
                model = (TimingBackupInfo)listTask.SelectedItems[0].Tag;
                btnDelTask.Enabled = true;
                // State 0 (shown as "开启") allows only closing and state 1 allows only starting;
                // any other code leaves both buttons as they were.
                switch (model.State)
                {
                    case 0:
                        btnStartTask.Enabled = false;
                        btnCloseTask.Enabled = true;
                        break;
                    case 1:
                        btnStartTask.Enabled = true;
                        btnCloseTask.Enabled = false;
                        break;
                }
                btnLocalBackup.Enabled = true;
            }
            else
            {
                btnDelTask.Enabled = false;
                btnStartTask.Enabled = false;
                btnCloseTask.Enabled = false;
                btnLocalBackup.Enabled = false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Creates one DB instance lazily and reuses it for every call from this form.
        /// </summary>
        private DB DB
        {
            get
            {
                if (this._DB == null)
                {
                    this._DB = new DB();
                }
                return this._DB;
            }
        }
        #endregion

        #region 开启任务
        private void btnStartTask_Click(object sender, EventArgs e)
        {
            // Changes the record in the row's Tag directly. If the update fails, the list is not
            // reloaded, so that object keeps State 0 while the row still shows the old text.
            model.State = 0;
            bool result = this.DB.UpdateBackupModel(model);
            if (result)
            {
                MessageBox.Show("任务开启成功");
                GetBackList();
            }
            else
            {
                MessageBox.Show("任务开启失败");
            }
        }
        #endregion

        #region 关闭任务
        private void btnCloseTask_Click(object sender, EventArgs e)
        {
            // Closing passes only the Id to DB and does not set State locally; the new state
            // appears after the reload.
            bool result = this.DB.UpdateBackupState(model.Id);
            if (result)
            {
                MessageBox.Show("任务关闭成功");
                GetBackList();
            }
            else
            {
                MessageBox.Show("任务关闭失败");
            }
        }
        #endregion

        #region 删除任务
        private void btnDelTask_Click(object sender, EventArgs e)
        {
            // Cancel or closing the box leaves the task untouched.
            DialogResult res = MessageBox.Show("确定要删除该任务？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (res == DialogResult.OK)
            {
                bool result = this.DB.DeleteBackup(model.Id);
                if (result)
                {
                    MessageBox.Show("任务删除成功");
                    GetBackList();
                }
                else
                {
                    MessageBox.Show("任务删除失败");
                }
            }
        }
        #endregion

        #region 本地备份
        private void btnLocalBackup_Click(object sender, EventArgs e)
        {
            // Code 1 is the value GetBackList shows as "本地备份未下载". As with starting, the in-memory
            // record keeps this value even if the update fails.
            model.LocalBackup = 1;
            bool result = this.DB.UpdateBackupModel(model);
            if (result)
            {
                MessageBox.Show("设置成功");
                GetBackList();
            }
            else
            {
                MessageBox.Show("设置失败");
            }
        }
        #endregion
    }
}
