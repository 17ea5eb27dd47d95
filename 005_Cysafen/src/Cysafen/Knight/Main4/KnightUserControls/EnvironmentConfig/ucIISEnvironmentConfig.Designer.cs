namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    partial class ucIISEnvironmentConfig
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            this.components = new System.ComponentModel.Container();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlCheckResult = new System.Windows.Forms.Panel();
            this.btnCheckConfig = new System.Windows.Forms.Button();
            this.panelA = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.picLoading = new System.Windows.Forms.PictureBox();
            this.labStatus = new System.Windows.Forms.Label();
            this.btnOneInstall = new System.Windows.Forms.Button();
            this.llbPHPMyAdmin = new System.Windows.Forms.LinkLabel();
            this.llbSiteConfig = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnlWebServerOper = new System.Windows.Forms.Panel();
            this.btnAutoStart = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.labWebServerOperStatus = new System.Windows.Forms.Label();
            this.btnReCkeckConfig = new System.Windows.Forms.Button();
            this.link_Gzip = new System.Windows.Forms.LinkLabel();
            this.bgwCheckConfig = new System.ComponentModel.BackgroundWorker();
            this.bgwWebServerOper = new System.ComponentModel.BackgroundWorker();
            this.bgwOneInstall = new System.ComponentModel.BackgroundWorker();
            this.bgwInstallSoft = new System.ComponentModel.BackgroundWorker();
            this.bgwUNInstallSoft = new System.ComponentModel.BackgroundWorker();
            this.bgwPHPCustomInstall = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel2.SuspendLayout();
            this.pnlCheckResult.SuspendLayout();
            this.panelA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.pnlWebServerOper.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlCheckResult);
            this.panel2.Controls.Add(this.panelA);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(781, 459);
            this.panel2.TabIndex = 18;
            // 
            // pnlCheckResult
            // 
            this.pnlCheckResult.Controls.Add(this.btnCheckConfig);
            this.pnlCheckResult.Location = new System.Drawing.Point(14, 98);
            this.pnlCheckResult.Name = "pnlCheckResult";
            this.pnlCheckResult.Size = new System.Drawing.Size(754, 276);
            this.pnlCheckResult.TabIndex = 14;
            // 
            // btnCheckConfig
            // 
            this.btnCheckConfig.Location = new System.Drawing.Point(336, 132);
            this.btnCheckConfig.Name = "btnCheckConfig";
            this.btnCheckConfig.Size = new System.Drawing.Size(96, 26);
            this.btnCheckConfig.TabIndex = 5;
            this.btnCheckConfig.Text = "扫描当前环境";
            this.btnCheckConfig.UseVisualStyleBackColor = true;
            this.btnCheckConfig.Click += new System.EventHandler(this.btnCheckConfig_Click);
            // 
            // panelA
            // 
            this.panelA.Controls.Add(this.label1);
            this.panelA.Controls.Add(this.picLoading);
            this.panelA.Controls.Add(this.labStatus);
            this.panelA.Controls.Add(this.btnOneInstall);
            this.panelA.Controls.Add(this.llbPHPMyAdmin);
            this.panelA.Controls.Add(this.llbSiteConfig);
            this.panelA.Controls.Add(this.groupBox2);
            this.panelA.Controls.Add(this.btnReCkeckConfig);
            this.panelA.Controls.Add(this.link_Gzip);
            this.panelA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelA.Location = new System.Drawing.Point(0, 0);
            this.panelA.Name = "panelA";
            this.panelA.Size = new System.Drawing.Size(781, 459);
            this.panelA.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(510, 376);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(227, 48);
            this.label1.TabIndex = 24;
            this.label1.Text = "IIS默认端口为80,需要修改IIS默认端口请\r\n在 站点高级设置 中修改默认端口号。\r\n\r\nMySql默认用户名:root。密码:1";
            this.label1.Visible = false;
            // 
            // picLoading
            // 
            this.picLoading.Image = global::Cysafen.Knight.Main4.Properties.Resources.loading;
            this.picLoading.Location = new System.Drawing.Point(38, 38);
            this.picLoading.Name = "picLoading";
            this.picLoading.Size = new System.Drawing.Size(20, 20);
            this.picLoading.TabIndex = 0;
            this.picLoading.TabStop = false;
            this.picLoading.Visible = false;
            // 
            // labStatus
            // 
            this.labStatus.AutoSize = true;
            this.labStatus.Location = new System.Drawing.Point(64, 43);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(23, 12);
            this.labStatus.TabIndex = 8;
            this.labStatus.Text = "IIS";
            // 
            // btnOneInstall
            // 
            this.btnOneInstall.Location = new System.Drawing.Point(601, 37);
            this.btnOneInstall.Name = "btnOneInstall";
            this.btnOneInstall.Size = new System.Drawing.Size(75, 23);
            this.btnOneInstall.TabIndex = 15;
            this.btnOneInstall.Text = "一键安装";
            this.btnOneInstall.UseVisualStyleBackColor = true;
            this.btnOneInstall.Visible = false;
            this.btnOneInstall.Click += new System.EventHandler(this.btnOneInstall_Click);
            // 
            // llbPHPMyAdmin
            // 
            this.llbPHPMyAdmin.AutoSize = true;
            this.llbPHPMyAdmin.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.llbPHPMyAdmin.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbPHPMyAdmin.LinkColor = System.Drawing.Color.FromArgb(0, 109, 255);
            this.llbPHPMyAdmin.Location = new System.Drawing.Point(510, 435);
            this.llbPHPMyAdmin.Name = "llbPHPMyAdmin";
            this.llbPHPMyAdmin.Size = new System.Drawing.Size(113, 12);
            this.llbPHPMyAdmin.TabIndex = 17;
            this.llbPHPMyAdmin.TabStop = true;
            this.llbPHPMyAdmin.Text = "打开PHPMyAdmin页面";
            this.llbPHPMyAdmin.Visible = false;
            this.llbPHPMyAdmin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbPHPMyAdmin_LinkClicked);
            // 
            // llbSiteConfig
            // 
            this.llbSiteConfig.AutoSize = true;
            this.llbSiteConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.llbSiteConfig.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbSiteConfig.LinkColor = System.Drawing.Color.FromArgb(0, 109, 255);
            this.llbSiteConfig.Location = new System.Drawing.Point(643, 435);
            this.llbSiteConfig.Name = "llbSiteConfig";
            this.llbSiteConfig.Size = new System.Drawing.Size(77, 12);
            this.llbSiteConfig.TabIndex = 17;
            this.llbSiteConfig.TabStop = true;
            this.llbSiteConfig.Text = "站点高级设置";
            this.llbSiteConfig.Visible = false;
            this.llbSiteConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbSiteConfig_LinkClicked);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnlWebServerOper);
            this.groupBox2.Controls.Add(this.labWebServerOperStatus);
            this.groupBox2.Location = new System.Drawing.Point(43, 378);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(360, 69);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "IIS服务器操作";
            this.groupBox2.Visible = false;
            // 
            // pnlWebServerOper
            // 
            this.pnlWebServerOper.Controls.Add(this.btnAutoStart);
            this.pnlWebServerOper.Controls.Add(this.btnStart);
            this.pnlWebServerOper.Controls.Add(this.btnReset);
            this.pnlWebServerOper.Controls.Add(this.btnStop);
            this.pnlWebServerOper.Location = new System.Drawing.Point(23, 20);
            this.pnlWebServerOper.Name = "pnlWebServerOper";
            this.pnlWebServerOper.Size = new System.Drawing.Size(321, 26);
            this.pnlWebServerOper.TabIndex = 2;
            // 
            // btnAutoStart
            // 
            this.btnAutoStart.Location = new System.Drawing.Point(234, 2);
            this.btnAutoStart.Name = "btnAutoStart";
            this.btnAutoStart.Size = new System.Drawing.Size(75, 23);
            this.btnAutoStart.TabIndex = 8;
            this.btnAutoStart.Text = "定时启动";
            this.btnAutoStart.UseVisualStyleBackColor = true;
            this.btnAutoStart.Click += new System.EventHandler(this.btnAutoStart_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(9, 2);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(57, 23);
            this.btnStart.TabIndex = 6;
            this.btnStart.Text = "启动";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(147, 2);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "重新启动";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(78, 2);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(57, 23);
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // labWebServerOperStatus
            // 
            this.labWebServerOperStatus.AutoSize = true;
            this.labWebServerOperStatus.Location = new System.Drawing.Point(34, 53);
            this.labWebServerOperStatus.Name = "labWebServerOperStatus";
            this.labWebServerOperStatus.Size = new System.Drawing.Size(41, 12);
            this.labWebServerOperStatus.TabIndex = 1;
            this.labWebServerOperStatus.Text = "label3";
            // 
            // btnReCkeckConfig
            // 
            this.btnReCkeckConfig.Location = new System.Drawing.Point(512, 37);
            this.btnReCkeckConfig.Name = "btnReCkeckConfig";
            this.btnReCkeckConfig.Size = new System.Drawing.Size(75, 23);
            this.btnReCkeckConfig.TabIndex = 16;
            this.btnReCkeckConfig.Text = "重新扫描";
            this.btnReCkeckConfig.UseVisualStyleBackColor = true;
            this.btnReCkeckConfig.Visible = false;
            this.btnReCkeckConfig.Click += new System.EventHandler(this.btnReCkeckConfig_Click);
            // 
            // link_Gzip
            // 
            this.link_Gzip.AutoSize = true;
            this.link_Gzip.Font = new System.Drawing.Font("宋体", 9F);
            this.link_Gzip.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.link_Gzip.LinkColor = System.Drawing.Color.FromArgb(0, 109, 255);
            this.link_Gzip.Location = new System.Drawing.Point(451, 435);
            this.link_Gzip.Name = "link_Gzip";
            this.link_Gzip.Size = new System.Drawing.Size(53, 12);
            this.link_Gzip.TabIndex = 25;
            this.link_Gzip.TabStop = true;
            this.link_Gzip.Text = "Gzip支持";
            this.link_Gzip.Visible = false;
            this.link_Gzip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_Gzip_LinkClicked);
            // 
            // bgwCheckConfig
            // 
            this.bgwCheckConfig.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCheckConfig_DoWork);
            // 
            // bgwWebServerOper
            // 
            this.bgwWebServerOper.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwWebServerOper_DoWork);
            // 
            // bgwOneInstall
            // 
            this.bgwOneInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwOneInstall_DoWork);
            this.bgwOneInstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwOneInstall_RunWorkerCompleted);
            // 
            // bgwInstallSoft
            // 
            this.bgwInstallSoft.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInstallSoft_DoWork);
            this.bgwInstallSoft.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwInstallSoft_RunWorkerCompleted);
            // 
            // bgwUNInstallSoft
            // 
            this.bgwUNInstallSoft.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUNInstallSoft_DoWork);
            this.bgwUNInstallSoft.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUNInstallSoft_RunWorkerCompleted);
            // 
            // bgwPHPCustomInstall
            // 
            this.bgwPHPCustomInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwPHPCustomInstall_DoWork);
            this.bgwPHPCustomInstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwPHPCustomInstall_RunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ucIISEnvironmentConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Name = "ucIISEnvironmentConfig";
            this.Size = new System.Drawing.Size(781, 459);
            this.panel2.ResumeLayout(false);
            this.pnlCheckResult.ResumeLayout(false);
            this.panelA.ResumeLayout(false);
            this.panelA.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlWebServerOper.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlCheckResult;
        private System.Windows.Forms.Button btnCheckConfig;
        private System.Windows.Forms.Panel panelA;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.Button btnOneInstall;
        private System.Windows.Forms.LinkLabel llbPHPMyAdmin;
        private System.Windows.Forms.LinkLabel llbSiteConfig;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel pnlWebServerOper;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label labWebServerOperStatus;
        private System.Windows.Forms.Button btnReCkeckConfig;
        private System.ComponentModel.BackgroundWorker bgwCheckConfig;
        private System.ComponentModel.BackgroundWorker bgwWebServerOper;
        private System.ComponentModel.BackgroundWorker bgwOneInstall;
        private System.Windows.Forms.PictureBox picLoading;
        private System.ComponentModel.BackgroundWorker bgwInstallSoft;
        private System.ComponentModel.BackgroundWorker bgwUNInstallSoft;
        private System.Windows.Forms.Button btnAutoStart;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.BackgroundWorker bgwPHPCustomInstall;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.LinkLabel link_Gzip;
    }
}
