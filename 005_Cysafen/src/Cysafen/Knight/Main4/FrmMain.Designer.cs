namespace Cysafen.Knight.Main4
{
    partial class FrmMain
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tpSiteManager = new System.Windows.Forms.TabPage();
            this.tpDataManager = new System.Windows.Forms.TabPage();
            this.tpEnvironmentConfig = new System.Windows.Forms.TabPage();
            this.pnlEnvironmentConfig = new System.Windows.Forms.Panel();
            this.pnlWebServer = new System.Windows.Forms.Panel();
            this.cboWebServer = new System.Windows.Forms.ComboBox();
            this.labWebServer = new System.Windows.Forms.Label();
            this.tpResourceCenter = new System.Windows.Forms.TabPage();
            this.tpSecurityStrategy = new System.Windows.Forms.TabPage();
            this.tabMain.SuspendLayout();
            this.tpEnvironmentConfig.SuspendLayout();
            this.pnlWebServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tpSiteManager);
            this.tabMain.Controls.Add(this.tpDataManager);
            this.tabMain.Controls.Add(this.tpEnvironmentConfig);
            this.tabMain.Controls.Add(this.tpResourceCenter);
            this.tabMain.Controls.Add(this.tpSecurityStrategy);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(792, 540);
            this.tabMain.TabIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tpSiteManager
            // 
            this.tpSiteManager.Name = "tpSiteManager";
            this.tpSiteManager.TabIndex = 0;
            this.tpSiteManager.Text = "站点管理";
            // 
            // tpDataManager
            // 
            this.tpDataManager.Name = "tpDataManager";
            this.tpDataManager.TabIndex = 1;
            this.tpDataManager.Text = "数据管理";
            // 
            // tpEnvironmentConfig
            // 
            this.tpEnvironmentConfig.Controls.Add(this.pnlEnvironmentConfig);
            this.tpEnvironmentConfig.Controls.Add(this.pnlWebServer);
            this.tpEnvironmentConfig.Name = "tpEnvironmentConfig";
            this.tpEnvironmentConfig.TabIndex = 2;
            this.tpEnvironmentConfig.Text = "环境配置";
            // 
            // pnlEnvironmentConfig
            // 
            this.pnlEnvironmentConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEnvironmentConfig.Name = "pnlEnvironmentConfig";
            this.pnlEnvironmentConfig.TabIndex = 1;
            // 
            // pnlWebServer
            // 
            this.pnlWebServer.Controls.Add(this.cboWebServer);
            this.pnlWebServer.Controls.Add(this.labWebServer);
            this.pnlWebServer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWebServer.Name = "pnlWebServer";
            this.pnlWebServer.Size = new System.Drawing.Size(792, 36);
            this.pnlWebServer.TabIndex = 0;
            // 
            // labWebServer
            // 
            this.labWebServer.AutoSize = true;
            this.labWebServer.Location = new System.Drawing.Point(14, 11);
            this.labWebServer.Name = "labWebServer";
            this.labWebServer.TabIndex = 0;
            this.labWebServer.Text = "Web服务器：";
            // 
            // cboWebServer
            // 
            this.cboWebServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWebServer.Items.AddRange(new object[] {
            "IIS",
            "Apache",
            "Nginx"});
            this.cboWebServer.Location = new System.Drawing.Point(100, 7);
            this.cboWebServer.Name = "cboWebServer";
            this.cboWebServer.Size = new System.Drawing.Size(121, 20);
            this.cboWebServer.TabIndex = 1;
            this.cboWebServer.SelectedIndexChanged += new System.EventHandler(this.cboWebServer_SelectedIndexChanged);
            // 
            // tpResourceCenter
            // 
            this.tpResourceCenter.Name = "tpResourceCenter";
            this.tpResourceCenter.TabIndex = 3;
            this.tpResourceCenter.Text = "资源中心";
            // 
            // tpSecurityStrategy
            // 
            this.tpSecurityStrategy.Name = "tpSecurityStrategy";
            this.tpSecurityStrategy.TabIndex = 4;
            this.tpSecurityStrategy.Text = "安全策略";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 540);
            this.Controls.Add(this.tabMain);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Knight";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.tabMain.ResumeLayout(false);
            this.tpEnvironmentConfig.ResumeLayout(false);
            this.pnlWebServer.ResumeLayout(false);
            this.pnlWebServer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tpSiteManager;
        private System.Windows.Forms.TabPage tpDataManager;
        private System.Windows.Forms.TabPage tpEnvironmentConfig;
        private System.Windows.Forms.Panel pnlEnvironmentConfig;
        private System.Windows.Forms.Panel pnlWebServer;
        private System.Windows.Forms.ComboBox cboWebServer;
        private System.Windows.Forms.Label labWebServer;
        private System.Windows.Forms.TabPage tpResourceCenter;
        private System.Windows.Forms.TabPage tpSecurityStrategy;
    }
}
