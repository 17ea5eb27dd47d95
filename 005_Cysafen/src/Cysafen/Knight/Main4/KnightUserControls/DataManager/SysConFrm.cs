/*
 * Lets the user pick MySQL or SQL Server, edit server, user, password and (for MySQL) port, store
 * those settings through the DB helper, and then initialise the database. Choosing a type in the
 * combo box loads the stored settings from _DB into the text boxes and shows either the port panel
 * or the Windows-authentication panel. Pressing OK first asks the IS service whether the matching
 * local database service is installed. It then stores the non-blank fields and tries to start the
 * service. Finally myConfigManage validates the fields, initialises the database and closes the
 * form with OK. Every failure path leaves DialogResult at None, so the form stays open.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysafen.Knight.Entity;
using Cysafen.Knight.WebServicesHelp;


using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Timers;
using System.Web;

using Cysafen.Knight.InnerService;

using Cysafen.Knight.Core;
#endregion

namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    public class SysConFrm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds the Windows-authentication check box; it sits almost on top of paMySql, and
        /// comboBox1_SelectedIndexChanged makes at most one of the two visible.
        /// </summary>
        private System.Windows.Forms.Panel paSqlVali;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbWS;
        private System.Windows.Forms.TextBox txtUser;
        /// <summary>
        /// Holds the port box, shown only while mysql is selected.
        /// </summary>
        private System.Windows.Forms.Panel paMySql;
        private System.Windows.Forms.TextBox txtport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPsw;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Both panels start hidden, and btnOK carries DialogResult.OK, which the click handlers
        /// override whenever the form must stay open.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SysConFrm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.paSqlVali = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbWS = new System.Windows.Forms.CheckBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.paMySql = new System.Windows.Forms.Panel();
            this.txtport = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPsw = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.paSqlVali.SuspendLayout();
            this.paMySql.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.paSqlVali);
            this.groupBox1.Controls.Add(this.txtUser);
            this.groupBox1.Controls.Add(this.paMySql);
            this.groupBox1.Controls.Add(this.txtServer);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtPsw);
            this.groupBox1.Location = new System.Drawing.Point(9, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(247, 271);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "环境配置";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(130, 223);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "请选择数据库类型",
            "mysql",
            "mssql"});
            this.comboBox1.Location = new System.Drawing.Point(64, 28);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(130, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(37, 185);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "登录密码：";
            // 
            // paSqlVali
            // 
            this.paSqlVali.BackColor = System.Drawing.Color.Transparent;
            this.paSqlVali.Controls.Add(this.label6);
            this.paSqlVali.Controls.Add(this.label5);
            this.paSqlVali.Controls.Add(this.cbWS);
            this.paSqlVali.Location = new System.Drawing.Point(13, 57);
            this.paSqlVali.Name = "paSqlVali";
            this.paSqlVali.Size = new System.Drawing.Size(211, 27);
            this.paSqlVali.TabIndex = 1;
            this.paSqlVali.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(123, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "(默认SQl验证)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "Windows验证：";
            // 
            // cbWS
            // 
            this.cbWS.AutoSize = true;
            this.cbWS.Location = new System.Drawing.Point(98, 7);
            this.cbWS.Name = "cbWS";
            this.cbWS.Size = new System.Drawing.Size(15, 14);
            this.cbWS.TabIndex = 0;
            this.cbWS.UseVisualStyleBackColor = true;
            this.cbWS.CheckedChanged += new System.EventHandler(this.cbWS_CheckedChanged);
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(105, 138);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(100, 21);
            this.txtUser.TabIndex = 5;
            // 
            // paMySql
            // 
            this.paMySql.BackColor = System.Drawing.Color.Transparent;
            this.paMySql.Controls.Add(this.txtport);
            this.paMySql.Controls.Add(this.label1);
            this.paMySql.Location = new System.Drawing.Point(13, 54);
            this.paMySql.Name = "paMySql";
            this.paMySql.Size = new System.Drawing.Size(211, 29);
            this.paMySql.TabIndex = 1;
            this.paMySql.Visible = false;
            // 
            // txtport
            // 
            this.txtport.Location = new System.Drawing.Point(91, 5);
            this.txtport.Name = "txtport";
            this.txtport.Size = new System.Drawing.Size(101, 21);
            this.txtport.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "端口号：";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(105, 94);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(100, 21);
            this.txtServer.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(37, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "登录用户：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.SystemColors.MenuText;
            this.label4.Location = new System.Drawing.Point(36, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "服务器名：";
            // 
            // txtPsw
            // 
            this.txtPsw.Location = new System.Drawing.Point(105, 180);
            this.txtPsw.Name = "txtPsw";
            this.txtPsw.PasswordChar = '*';
            this.txtPsw.Size = new System.Drawing.Size(100, 21);
            this.txtPsw.TabIndex = 7;
            this.txtPsw.UseSystemPasswordChar = true;
            // 
            // SysConFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(265, 287);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SysConFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.SysConFrm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.paSqlVali.ResumeLayout(false);
            this.paSqlVali.PerformLayout();
            this.paMySql.ResumeLayout(false);
            this.paMySql.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Checks for and starts local database services and applies the MySQL settings in
        /// myConfigManage.
        /// </summary>
        WebServicesHelp.IS service = new WebServicesHelp.IS();
        /// <summary>
        /// Reads and writes the stored connection settings and runs the database initialisation.
        /// </summary>
        WebServicesHelp.DB _DB = new WebServicesHelp.DB();
        public SysConFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 配置数据库
        /// </summary>
        private void btnOK_Click(object _Object, EventArgs _EventArgs)
        {
            // The combo box is a DropDownList, so its Text is always the selected item and matches
            // the SelectedItem checks in myConfigManage.
            if (this.comboBox1.Text == "mysql")
            {
                MySqlDBInfo mysql = new MySqlDBInfo();
                // This runs before anything is written, so a missing service leaves the stored
                // settings unchanged.
                if (!service.MySQLExist())
                {
                    MessageBox.Show("本地计算机未安装MySQL服务！");
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // Blank boxes are skipped, so those properties keep whatever value a new
                // MySqlDBInfo has instead of being set to empty.
                if (this.txtUser.Text.Trim() != "")
                {
                    mysql.UserName = this.txtUser.Text.Trim();
                }
                // Only emptiness is tested before trimming, so a password of "  " is stored as ""
                // here, while the mssql branch below skips it.
                if (!string.IsNullOrEmpty(this.txtPsw.Text))
                {
                    mysql.Password = this.txtPsw.Text.Trim();
                }
                if (this.txtServer.Text.Trim() != "")
                {
                    mysql.Server = this.txtServer.Text.Trim();
                }
                if (this.txtport.Text.Trim() != "")
                {
                    mysql.Port = this.txtport.Text.Trim();
                }
                this._DB.SetMySqlConnectionStr(mysql);
                // The return value is ignored here; unlike the mssql branch, no fallback name is
                // tried.
                service.OsSvrStart("MySQL");
            }
            else if (this.comboBox1.Text == "mssql")
            {
                MsSqlDBInfo mssql = new MsSqlDBInfo();
                if (!service.MsSQLExist())
                {
                    MessageBox.Show("本地计算机未安装MSSQLSERVER服务！");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                if (this.txtUser.Text.Trim() != "")
                {
                    mssql.UserName = this.txtUser.Text.Trim();
                }
                if (this.txtPsw.Text.Trim() != "")
                {
                    mssql.Password = this.txtPsw.Text.Trim();
                }
                if (this.txtServer.Text.Trim() != "")
                {
                    mssql.Server = this.txtServer.Text.Trim();
                }
                // Stored as the string "true" or "false"; comboBox1_SelectedIndexChanged turns it
                // back with Convert.ToBoolean.
                mssql.WinValidate = this.cbWS.Checked.ToString().ToLower();
                this._DB.SetMsSqlConnectionStr(mssql);
                // Falls back to the SQLEXPRESS instance service name only when starting the
                // default instance returns false.
                if (!service.OsSvrStart("MSSQLSERVER"))
                {
                    service.OsSvrStart("MSSQL$SQLEXPRESS");
                }
            }
            // Settings have already been stored above, so the checks inside myConfigManage run
            // after the save, not before it.
            myConfigManage();
        }

        /// <summary>
        /// 配置流程
        /// </summary>
        private void myConfigManage()
        {
            // A button with DialogResult.OK sets the form's result before Click runs; resetting it
            // here keeps the form open unless a branch below succeeds.
            this.DialogResult = DialogResult.None;
            if (this.comboBox1.SelectedItem.ToString() == "mssql")
            {
                try
                {
                    // With Windows authentication only the server name is required; user and
                    // password are cleared on the form only, after _DB already got the settings.
                    if(this.cbWS.Checked)
                    {
                        if(this.txtServer.Text.Trim() =="")
                        {
                            MessageBox.Show("请输入服务器名！");
                            return;
                        }
                        else
                        {
                            this.txtUser.Text = null;
                            this.txtPsw.Text = null;
                        }
                        
                    }
                    // Any exception from initialisation is caught below, shown as a failure, and
                    // leaves the form open.
                    _DB.MssqlInitDb();
                    MessageBox.Show("配置成功！");
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch
                {
                    MessageBox.Show("配置信息有误,MSSQL初始化失败，请重新配置！");
                    this.DialogResult = DialogResult.None;
                }
            }
            else if (this.comboBox1.SelectedItem.ToString() == "mysql")
            {
                try
                {
                    // These checks are untrimmed, so a field holding only spaces passes.
                    if(this.txtport.Text =="")
                    {
                        MessageBox.Show("请输入端口号！");
                        return;
                    }
                    if(this.txtServer.Text=="")
                    {
                        MessageBox.Show("请输入服务器名！");
                        return;
                    }
                    if(this.txtUser.Text=="")
                    {
                        MessageBox.Show("请输入用户名！");
                        return;
                    }
                    if(this.txtPsw.Text =="")
                    {
                        MessageBox.Show("请输入密码！");
                        return;
                    }
                    
                    string sqlFilePath = string.Empty;
                    _DB.MysqlIniDb();
                    // A port such as "abc" or one beyond Int32 makes Convert.ToInt32 throw, and
                    // the catch reports it as a failed initialisation; sqlFilePath is always empty
                    // here.
                    service.MySqlConfig(this.txtServer.Text, this.txtUser.Text, this.txtPsw.Text, Convert.ToInt32(this.txtport.Text), sqlFilePath);
                    MessageBox.Show("配置成功！");
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch
                {
                    MessageBox.Show("配置信息有误,MySQL初始化失败，请重新配置！如果您确认信息填写无误，请检查认该账户是否有远程登陆权限！");
                    this.DialogResult = DialogResult.None;
                }
            }
            else
            {
                MessageBox.Show("请选择数据库类型！");
            }
        }

        /// <summary>
        /// Moving from no selection to index 0 raises SelectedIndexChanged, which hides both panels
        /// for the prompt item.
        /// </summary>
        private void SysConFrm_Load(object sender, EventArgs e)
        {
            this.comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// User and password are disabled while Windows authentication is on; the same rule is
        /// reapplied in comboBox1_SelectedIndexChanged.
        /// </summary>
        private void cbWS_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbWS.Checked)
            {
                this.txtUser.Enabled = false;
                this.txtPsw.Enabled = false;
            }
            else
            {
                this.txtUser.Enabled = true;
                this.txtPsw.Enabled = true;
            }
        }

        /// <summary>
        /// Only non-empty stored values overwrite the boxes, so text already typed stays when the
        /// stored value is empty.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox1.SelectedItem.ToString() == "mysql")
            {
                MySqlDBInfo mysql = this._DB.GetMySqlConnectionStr();
                this.paMySql.Visible = true;
                this.paSqlVali.Visible = false;
                this.txtUser.Enabled = true;
                this.txtPsw.Enabled = true;
                if (mysql != null)
                {
                    if (!string.IsNullOrEmpty(mysql.UserName))
                    {
                        this.txtUser.Text = mysql.UserName;
                    }
                    if (!string.IsNullOrEmpty(mysql.Port))
                    {
                        this.txtport.Text = mysql.Port;
                    }
                    if (!string.IsNullOrEmpty(mysql.Server))
                    {
                        this.txtServer.Text = mysql.Server;
                    }
                    if (!string.IsNullOrEmpty(mysql.Password))
                    {
                        this.txtPsw.Text = mysql.Password;
                    }
                }
            }
            else if (this.comboBox1.SelectedItem.ToString() == "mssql")
            {
                MsSqlDBInfo mssql = this._DB.GetMsSqlConnectionStr();
                this.paMySql.Visible = false;
                this.paSqlVali.Visible = true;
                if (!string.IsNullOrEmpty(mssql.UserName))
                {
                    this.txtUser.Text = mssql.UserName;
                }
                if (!string.IsNullOrEmpty(mssql.Server))
                {
                    this.txtServer.Text = mssql.Server;
                }
                if (!string.IsNullOrEmpty(mssql.Password))
                {
                    this.txtPsw.Text = mssql.Password;
                }
                if (!string.IsNullOrEmpty(mssql.Port))
                {
                    this.txtport.Text = mssql.Port;
                }
                // The box is only ever set to true here, never cleared, so a check made earlier
                // survives switching types.
                if (!string.IsNullOrEmpty(mssql.Server) && Convert.ToBoolean(mssql.WinValidate))
                {
                    this.cbWS.Checked = true;
                }

                // Setting Checked to a value it already has raises no CheckedChanged, so the
                // enabled state is applied directly.
                if (this.cbWS.Checked)
                {
                    this.txtUser.Enabled = false;
                    this.txtPsw.Enabled = false;
                }
                else
                {
                    this.txtUser.Enabled = true;
                    this.txtPsw.Enabled = true;
                }
            }
            else
            {
                // Index 0 is the prompt item, which needs neither panel.
                this.paMySql.Visible = false;
                this.paSqlVali.Visible = false;
            }
        }
    }
}
