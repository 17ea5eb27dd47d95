namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    partial class ucCheckConfigItem
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.chkSoft = new System.Windows.Forms.CheckBox();
            this.cboVersion = new System.Windows.Forms.ComboBox();
            this.labStatus = new System.Windows.Forms.Label();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnUNInstall = new System.Windows.Forms.Button();
            this.btnCustomInstall = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkSoft
            // 
            this.chkSoft.Location = new System.Drawing.Point(3, 12);
            this.chkSoft.Name = "chkSoft";
            this.chkSoft.Size = new System.Drawing.Size(130, 20);
            this.chkSoft.TabIndex = 0;
            // 
            // cboVersion
            // 
            this.cboVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVersion.Location = new System.Drawing.Point(140, 11);
            this.cboVersion.Name = "cboVersion";
            this.cboVersion.Size = new System.Drawing.Size(120, 20);
            this.cboVersion.TabIndex = 1;
            // 
            // labStatus
            // 
            this.labStatus.Location = new System.Drawing.Point(275, 15);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(80, 15);
            this.labStatus.TabIndex = 2;
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(370, 10);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 3;
            this.btnInstall.Text = "安装";
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnUNInstall
            // 
            this.btnUNInstall.Location = new System.Drawing.Point(370, 10);
            this.btnUNInstall.Name = "btnUNInstall";
            this.btnUNInstall.Size = new System.Drawing.Size(75, 23);
            this.btnUNInstall.TabIndex = 4;
            this.btnUNInstall.Text = "卸载";
            this.btnUNInstall.Visible = false;
            this.btnUNInstall.Click += new System.EventHandler(this.btnUNInstall_Click);
            // 
            // btnCustomInstall
            // 
            this.btnCustomInstall.Location = new System.Drawing.Point(455, 10);
            this.btnCustomInstall.Name = "btnCustomInstall";
            this.btnCustomInstall.Size = new System.Drawing.Size(90, 23);
            this.btnCustomInstall.TabIndex = 5;
            this.btnCustomInstall.Text = "自定义安装";
            this.btnCustomInstall.Visible = false;
            this.btnCustomInstall.Click += new System.EventHandler(this.btnCustomInstall_Click);
            // 
            // ucCheckConfigItem
            // 
            this.Controls.Add(this.chkSoft);
            this.Controls.Add(this.cboVersion);
            this.Controls.Add(this.labStatus);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnUNInstall);
            this.Controls.Add(this.btnCustomInstall);
            this.Name = "ucCheckConfigItem";
            this.Size = new System.Drawing.Size(560, 45);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox chkSoft;
        private System.Windows.Forms.ComboBox cboVersion;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnUNInstall;
        private System.Windows.Forms.Button btnCustomInstall;
    }
}
