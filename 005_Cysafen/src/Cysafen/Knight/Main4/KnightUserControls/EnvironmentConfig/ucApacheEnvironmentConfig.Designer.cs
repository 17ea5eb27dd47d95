using System;
using System.Windows.Forms;

namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    public class ucApacheEnvironmentConfig : System.Windows.Forms.UserControl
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelA = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.llbPHPMyAdmin = new System.Windows.Forms.LinkLabel();
            this.llbSiteConfig = new System.Windows.Forms.LinkLabel();
            this.picLoading = new System.Windows.Forms.PictureBox();
            this.pnlCheckResult = new System.Windows.Forms.Panel();
            this.btnCheckConfig = new System.Windows.Forms.Button();
            this.labStatus = new System.Windows.Forms.Label();
            this.btnOneInstall = new System.Windows.Forms.Button();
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
            this.panelA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).BeginInit();
            this.pnlCheckResult.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlWebServerOper.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelA
            // 
            this.panelA.Controls.Add(this.label1);
            this.panelA.Controls.Add(this.llbPHPMyAdmin);
            this.panelA.Controls.Add(this.llbSiteConfig);
            this.panelA.Controls.Add(this.picLoading);
            this.panelA.Controls.Add(this.pnlCheckResult);
            this.panelA.Controls.Add(this.labStatus);
            this.panelA.Controls.Add(this.btnOneInstall);
            this.panelA.Controls.Add(this.groupBox2);
            this.panelA.Controls.Add(this.btnReCkeckConfig);
            this.panelA.Controls.Add(this.link_Gzip);
            this.panelA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelA.Location = new System.Drawing.Point(0, 0);
            this.panelA.Name = "panelA";
            this.panelA.Size = new System.Drawing.Size(781, 459);
            this.panelA.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(510, 376);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(251, 48);
            this.label1.TabIndex = 23;
            this.label1.Text = "小骑士安装Apache默认端口为81,需要修改请再\r\n站点高级设置 中修改默认端口号。\r\n\r\nMySql默认用户名:root。密码:1";
            this.label1.Visible = false;
            // 
            // llbPHPMyAdmin
            // 
            this.llbPHPMyAdmin.AutoSize = true;
            this.llbPHPMyAdmin.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.llbPHPMyAdmin.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbPHPMyAdmin.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.llbPHPMyAdmin.Location = new System.Drawing.Point(510, 435);
            this.llbPHPMyAdmin.Name = "llbPHPMyAdmin";
            this.llbPHPMyAdmin.Size = new System.Drawing.Size(113, 12);
            this.llbPHPMyAdmin.TabIndex = 21;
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
            this.llbSiteConfig.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.llbSiteConfig.Location = new System.Drawing.Point(643, 435);
            this.llbSiteConfig.Name = "llbSiteConfig";
            this.llbSiteConfig.Size = new System.Drawing.Size(77, 12);
            this.llbSiteConfig.TabIndex = 20;
            this.llbSiteConfig.TabStop = true;
            this.llbSiteConfig.Text = "站点高级设置";
            this.llbSiteConfig.Visible = false;
            this.llbSiteConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbSiteConfig_LinkClicked);
            // 
            // picLoading
            // 
            this.picLoading.Image = global::Cysafen.Knight.Main4.Properties.Resources.loading;
            this.picLoading.Location = new System.Drawing.Point(38, 38);
            this.picLoading.Name = "picLoading";
            this.picLoading.Size = new System.Drawing.Size(20, 20);
            this.picLoading.TabIndex = 22;
            this.picLoading.TabStop = false;
            this.picLoading.Visible = false;
            // 
            // pnlCheckResult
            // 
            this.pnlCheckResult.Controls.Add(this.btnCheckConfig);
            this.pnlCheckResult.Location = new System.Drawing.Point(14, 98);
            this.pnlCheckResult.Name = "pnlCheckResult";
            this.pnlCheckResult.Size = new System.Drawing.Size(754, 276);
            this.pnlCheckResult.TabIndex = 18;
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
            // labStatus
            // 
            this.labStatus.AutoSize = true;
            this.labStatus.Location = new System.Drawing.Point(64, 43);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(41, 12);
            this.labStatus.TabIndex = 8;
            this.labStatus.Text = "Apache";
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnlWebServerOper);
            this.groupBox2.Controls.Add(this.labWebServerOperStatus);
            this.groupBox2.Location = new System.Drawing.Point(43, 378);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(360, 69);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Apache服务器操作";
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
            this.link_Gzip.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.link_Gzip.Location = new System.Drawing.Point(451, 435);
            this.link_Gzip.Name = "link_Gzip";
            this.link_Gzip.Size = new System.Drawing.Size(53, 12);
            this.link_Gzip.TabIndex = 26;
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
            this.bgwPHPCustomInstall.WorkerReportsProgress = true;
            this.bgwPHPCustomInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwPHPCustomInstall_DoWork);
            this.bgwPHPCustomInstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwPHPCustomInstall_RunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ucApacheEnvironmentConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelA);
            this.Name = "ucApacheEnvironmentConfig";
            this.Size = new System.Drawing.Size(781, 459);
            this.panelA.ResumeLayout(false);
            this.panelA.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).EndInit();
            this.pnlCheckResult.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlWebServerOper.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private OperControl _Oper = new OperControl();

        Cysafen.Knight.WebServicesHelp.IS _Ins = new Cysafen.Knight.WebServicesHelp.IS();

        private ucCheckConfigItem _CheckApache = null; //apache

        private ucCheckConfigItem _CheckPHP = null;     //PHP

        private ucCheckConfigItem _CheckMySql = null;   //MySql

        private ucCheckConfigItem _CheckFtp = null;    //FTP

        private ucCheckConfigItem _CheckPHPMyadmin = null;  //PHPMyAdmin

        private System.Drawing.Point _Point = new System.Drawing.Point(40, 40);

        private bool _ApacheIsInstall = false; //判断是否安装过Apache

        /// <summary>
        /// 控制 启动/停止/重启 control
        /// </summary>
        private int _BtnServerStatus = 0;

        private string _Path = string.Empty;    //文件夹路径

        private System.Windows.Forms.FolderBrowserDialog browser = new System.Windows.Forms.FolderBrowserDialog();

        private int _InstallSoft = 0;

        public ucApacheEnvironmentConfig()
        {
            InitializeComponent();

            labStatus.Text = "";
            labWebServerOperStatus.Text = "";
            timer1.Start();
        }

        public System.Windows.Forms.ComboBox Cbo
        {
            private get { return _Cbo; }
            set { _Cbo = value; }
        }

        /// <summary>
        /// 扫描配置环境
        /// </summary>
        private void btnCheckConfig_Click(object sender, EventArgs e)
        {
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 重启
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            if (bgwWebServerOper.IsBusy) return;
            _BtnServerStatus = 2; //控制启动,停止和重新启动

            bgwWebServerOper.RunWorkerAsync();
        }

        /// <summary>
        /// 停止
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (bgwWebServerOper.IsBusy) return;
            _BtnServerStatus = 1; //控制启动,停止和重新启动

            bgwWebServerOper.RunWorkerAsync();
        }

        /// <summary>
        /// 启动
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (bgwWebServerOper.IsBusy) return;
            _BtnServerStatus = 0; //控制启动,停止和重新启动

            bgwWebServerOper.RunWorkerAsync();
        }

        /// <summary>
        /// 启动停止重启后台处理
        /// </summary>
        private void bgwWebServerOper_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);

            if (_BtnServerStatus == 0) //开启
            {
                _Oper.SetControlTextFun(labWebServerOperStatus, "正在启动Apache服务器,请稍等...");

                if (_Ins.WebSvrStart(Core.WebSvrType.Apache))
                {
                    _Oper.SetControlEnabledFun(btnStart, false);
                    _Oper.SetControlEnabledFun(btnStop, true);
                    _Oper.SetControlEnabledFun(btnReset, true);

                    //开启服务
                    System.Windows.Forms.MessageBox.Show("启动Apache服务器成功");
                   
                }
            }

            else if (_BtnServerStatus == 1) //停止
            {
                _Oper.SetControlTextFun(labWebServerOperStatus, "正在停止Apache服务器,请稍等...");

                if (_Ins.WebSvrStop(Core.WebSvrType.Apache))
                {
                    _Oper.SetControlEnabledFun(btnStart, true);
                    _Oper.SetControlEnabledFun(btnStop, false);
                    _Oper.SetControlEnabledFun(btnReset, false);


                    //关闭服务
                    System.Windows.Forms.MessageBox.Show("停止Apache服务器成功");
                   
                }

            }

            else if (_BtnServerStatus == 2) //重启
            {
                _Oper.SetControlTextFun(labWebServerOperStatus, "正在重启Apache服务器,请稍等...");

                if (_Ins.WebSvrRestart(Core.WebSvrType.Apache))
                {
                    //重启服务
                    System.Windows.Forms.MessageBox.Show("重启Apache服务器成功");
                    
                }
            }

            _Oper.SetControlTextFun(labWebServerOperStatus, "");
            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
        }


        /// <summary>
        /// 检测配置后台处理
        /// </summary>
        private void bgwCheckConfig_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            _Oper.ClearControlFun(pnlCheckResult);

            _Oper.SetControlVisibleFun(label1, false);
            
            _Oper.SetControlVisibleFun(btnReCkeckConfig, false);  //重新扫描
            _Oper.SetControlVisibleFun(btnOneInstall, false);  //一键安装
            _Oper.SetControlVisibleFun(groupBox2, false);   //控制启动停止/定时启动
            _Oper.SetControlVisibleFun(llbPHPMyAdmin, false);
            _Oper.SetControlVisibleFun(llbSiteConfig, false);
            _Oper.SetControlEnabledFun(Cbo, false);
            _Oper.SetControlVisibleFun(picLoading, true);
            _Oper.SetControlEnabledFun(pnlCheckResult, true);
            _Oper.SetControlVisibleFun(link_Gzip, false);

            _Oper.SetControlTextFun(labStatus, "正在检测Apache是否安装...");

            _ApacheIsInstall = _Ins.WebSvrExist(Core.WebSvrType.Apache);

            if (_CheckApache == null)
            {
                _CheckApache = new ucCheckConfigItem();
                _CheckApache.SetSoftName = "Apache";
                _CheckApache.Location = new System.Drawing.Point(40, 0);

                _CheckApache.InstallFun = new System.EventHandler(InstallApache);
                _CheckApache.UNInstallFun = new EventHandler(UNInstallApache);
            }

            if (_ApacheIsInstall)
            {
                _CheckApache.SetSoftVersion = _Ins.WebSvrVer(Core.WebSvrType.Apache);
            }
            else
            {
                _Oper.SetControlVisibleFun(groupBox2, false);
                _Oper.SetControlVisibleFun(llbSiteConfig, false);

                _CheckApache.SetSoftVersion = "2.2.15"; //最新Apache版本
            }

            _CheckApache.SetSoftStatus = _ApacheIsInstall;
            _Oper.AddControlFun(pnlCheckResult, _CheckApache);

            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetWebServerStatus));

            #region 检测PHP

            _Oper.SetControlTextFun(labStatus, "正在检测PHP是否安装...");

            bool _PhpIsInstall = _Ins.PhpExist(Core.WebSvrType.Apache);

            if (_CheckPHP == null)
            {
                _CheckPHP = new ucCheckConfigItem();
                _CheckPHP.SetSoftName = "PHP";
                _Point.Y = _CheckApache.Location.Y + 51;
                _CheckPHP.Location = _Point;

                _CheckPHP.InstallFun = new System.EventHandler(InstallPHP);
                _CheckPHP.UNInstallFun = new System.EventHandler(UNInstallPHP);
                _CheckPHP.CustomInstall = new EventHandler(PHPCustomInstall); //自定义安装PHP
            }
            _CheckPHP.SetSoftStatus = _PhpIsInstall;
            _Oper.AddControlFun(pnlCheckResult, _CheckPHP);
            if (_PhpIsInstall)
            {
                _CheckPHP.SetSoftVersion = _Ins.PhpVersion(Core.WebSvrType.Apache);
                _CheckPHP.SetCustomInstall = false;
            }
            else
            {
                _CheckPHP.SetSoftVersion = "5.2.17,5.3.6"; //最新PHP版本
                _CheckPHP.SetCustomInstall = true;
            }

            #endregion

            #region 检测MySql

            _Oper.SetControlTextFun(labStatus, "正在检测MySql是否安装...");

            bool _MysqlIsInstall = _Ins.MySQLExist();

            if (_CheckMySql == null)
            {
                _CheckMySql = new ucCheckConfigItem();
                _CheckMySql.SetSoftName = "MySql";
                _Point.Y = _CheckPHP.Location.Y + 51;
                _CheckMySql.Location = _Point;

                _CheckMySql.InstallFun = new System.EventHandler(InstallMySql);
                _CheckMySql.UNInstallFun = new System.EventHandler(UNInstallMySql);

            }

            if (_MysqlIsInstall)
            {
                _CheckMySql.SetSoftVersion = _Ins.MySqlVer();
            }
            else
            {
                _CheckMySql.SetSoftVersion = "5.1.55,5.1.48"; //最新MySql版本
            }

            _CheckMySql.SetSoftStatus = _MysqlIsInstall;
            _Oper.AddControlFun(pnlCheckResult, _CheckMySql);

            #endregion

            #region 检测Serv-U

            _Oper.SetControlTextFun(labStatus, "正在检测Serv-U是否安装...");

            bool _FtpIsInstall = _Ins.FtpExist();

            if (_CheckFtp == null)
            {
                _CheckFtp = new ucCheckConfigItem();
                _CheckFtp.SetSoftName = "Serv-U";
                _Point.Y = _CheckMySql.Location.Y + 51;
                _CheckFtp.Location = _Point;

                _CheckFtp.InstallFun = new System.EventHandler(InstallFTP);
                _CheckFtp.UNInstallFun = new System.EventHandler(UNInstallFTP);
            }

            if (_FtpIsInstall)
            {
                _CheckFtp.SetSoftVersion = _Ins.FtpVer();
            }
            else
            {
                _CheckFtp.SetSoftVersion = "6.4"; //最新Serv-U版本
            }

            _CheckFtp.SetSoftStatus = _FtpIsInstall;
            _Oper.AddControlFun(pnlCheckResult, _CheckFtp);

            #endregion

            #region 检测PHPMyAdmin

            _Oper.SetControlTextFun(labStatus, "正在检测PHPMyAdmin是否安装...");

            bool _PHPMyAdmin = false;

            if (_ApacheIsInstall) //先判断Apache是否安装了
            {
                _PHPMyAdmin = _Ins.PhpMyAdminExist(Core.WebSvrType.Apache);
            }

            if (_CheckPHPMyadmin == null)
            {
                _CheckPHPMyadmin = new ucCheckConfigItem();
                _CheckPHPMyadmin.SetSoftName = "PHPMyAdmin";
                _Point.Y = _CheckFtp.Location.Y + 51;
                _CheckPHPMyadmin.Location = _Point;

                _CheckPHPMyadmin.InstallFun = new EventHandler(InstallPHPMyAdmin);
                _CheckPHPMyadmin.UNInstallFun = new EventHandler(UNInstallPHPMyAdmin);
            }

            if (_PHPMyAdmin)
            {
                _CheckPHPMyadmin.SetSoftVersion = _Ins.PhpMyAdminVer();
                _Oper.SetControlVisibleFun(llbPHPMyAdmin, true);

            }
            else
            {
                _CheckPHPMyadmin.SetSoftVersion = "3.3.10"; //最新PhpMyAdmin版本
                _Oper.SetControlVisibleFun(llbPHPMyAdmin, false);
            }

            _CheckPHPMyadmin.SetSoftStatus = _PHPMyAdmin;
            _Oper.AddControlFun(pnlCheckResult, _CheckPHPMyadmin);

            #endregion

            _Oper.SetControlTextFun(labStatus, "");
            _Oper.SetControlVisibleFun(btnReCkeckConfig, true);  //重新扫描
            _Oper.SetControlVisibleFun(btnOneInstall, true);  //一键安装
            _Oper.SetControlVisibleFun(groupBox2, true);
            _Oper.SetControlEnabledFun(Cbo, true);
            _Oper.SetControlVisibleFun(picLoading, false);
            _Oper.SetControlVisibleFun(label1, true);
            if (_ApacheIsInstall)
            {
                _Oper.SetControlVisibleFun(link_Gzip, true);
                _Oper.SetControlVisibleFun(groupBox2, true);
                _Oper.SetControlVisibleFun(llbSiteConfig, true);
            }
        }


        /// <summary>
        /// 一键安装重新扫描
        /// </summary>
        private void bgwOneInstall_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            _Oper.SetControlVisibleFun(picLoading, true);
            _Oper.SetControlEnabledFun(Cbo, false);
            _Oper.SetControlEnabledFun(pnlCheckResult, false);
            _Oper.SetControlEnabledFun(llbSiteConfig, false);
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            _Oper.SetControlEnabledFun(btnOneInstall, false);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, false);

            if (_CheckApache.Checked)
            {
                System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
                _AryTmp.Add("Apache");
                _Oper.SetControlTextFun(labStatus, "正在安装Apache...");
                _Ins.SoftsInstall(Core.WebSvrType.Apache, _AryTmp, _Path, 81, new string[] { _CheckApache.GetSoftVersion });
            }

            if (_CheckPHP.Checked)
            {
                System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
                _AryTmp.Add("PHP");
                _Oper.SetControlTextFun(labStatus, "正在安装PHP...");
                _Ins.SoftsInstall(Core.WebSvrType.Apache, _AryTmp, _Path, 81, new string[] { _CheckPHP.GetSoftVersion });
            }

            if (_CheckMySql.Checked)
            {
                System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
                _AryTmp.Add("MySQL");
                _Oper.SetControlTextFun(labStatus, "正在安装MySql...");
                _Ins.SoftsInstall(Core.WebSvrType.Apache, _AryTmp, _Path, 81, new string[] { _CheckMySql.GetSoftVersion });
            }

            if (_CheckFtp.Checked)
            {
                System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
                _AryTmp.Add("Serv-U");
                _Oper.SetControlTextFun(labStatus, "正在安装Serv-U...");
                _Ins.SoftsInstall(Core.WebSvrType.Apache, _AryTmp, _Path, 81, new string[] { _CheckFtp.GetSoftVersion });
            }

            if (_CheckPHPMyadmin.Checked)
            {
                System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
                _AryTmp.Add("PhpMyAdmin");
                _Oper.SetControlTextFun(labStatus, "正在安装PHPMyAdmin...");
                _Ins.SoftsInstall(Core.WebSvrType.Apache, _AryTmp, _Path, 81, new string[] { _CheckPHPMyadmin.GetSoftVersion });
            }

            _Oper.SetControlEnabledFun(llbSiteConfig, true);
            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
            _Oper.SetControlEnabledFun(btnOneInstall, true);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, true);
            _Oper.SetControlEnabledFun(pnlCheckResult, true);
        }

        public void GetWebServerStatus(object state)
        {
            _Oper.SetControlTextFun(labWebServerOperStatus, "正在获取Apache服务状态...");
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);

            bool _ServerIsStart = _Ins.WebSvrStatus(Core.WebSvrType.Apache);

            if (_ServerIsStart)
            {
                _Oper.SetControlEnabledFun(btnStart, false);
                _Oper.SetControlEnabledFun(btnStop, true);
                _Oper.SetControlEnabledFun(btnReset, true);
            }
            else
            {
                _Oper.SetControlEnabledFun(btnStart, true);
                _Oper.SetControlEnabledFun(btnStop, false);
                _Oper.SetControlEnabledFun(btnReset, false);
            }

            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
            _Oper.SetControlTextFun(labWebServerOperStatus, "");
        }

        private void btnReCkeckConfig_Click(object sender, EventArgs e)
        {
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 一键安装
        /// </summary>
        private void btnOneInstall_Click(object sender, EventArgs e)
        {
            browser.Description = "请选择一个文件夹安装环境";
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                bgwOneInstall.RunWorkerAsync();
            }
        }

        private void bgwOneInstall_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            bgwCheckConfig.RunWorkerAsync();
        }

        /// <summary>
        /// 安装PHP
        /// </summary>
        private void InstallPHP(object sender, EventArgs e)
        {
            if (!_ApacheIsInstall)
            {
                System.Windows.Forms.MessageBox.Show("请首先安装Apache服务器");
                return;
            }

            _InstallSoft = 0;

            browser.Description = "请选择一个文件夹安装PHP";
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                picLoading.Visible = true;
                labStatus.Text = "正在安装PHP...";

                bgwInstallSoft.RunWorkerAsync();
            }
        }

        private void InstallMySql(object sender, EventArgs e)
        {
            _InstallSoft = 1;

            browser.Description = "请选择一个文件夹安装MySql";
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                picLoading.Visible = true;
                labStatus.Text = "正在安装MySql...";

                bgwInstallSoft.RunWorkerAsync();
            }
        }

        private void InstallFTP(object sender, EventArgs e)
        {
            _InstallSoft = 2;

            browser.Description = "请选择一个文件夹安装Serv-U";
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                picLoading.Visible = true;
                labStatus.Text = "正在安装Serv-U...";

                bgwInstallSoft.RunWorkerAsync();
            }
        }

        private void InstallPHPMyAdmin(object sender, EventArgs e)
        {
            if (!_ApacheIsInstall)
            {
                System.Windows.Forms.MessageBox.Show("请首先安装Apache服务器");
                return;
            }

            _InstallSoft = 3;

            browser.Description = "请选择一个文件夹安装PHPMyAdmin";
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                picLoading.Visible = true;
                labStatus.Text = "正在安装PHPMyAdmin...";

                bgwInstallSoft.RunWorkerAsync();
            }
        }

        private void InstallApache(object sender, EventArgs e)
        {
            _InstallSoft = 4;


            browser.Description = "请选择一个文件夹安装Apache";
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                picLoading.Visible = true;
                labStatus.Text = "正在安装Apache...";

                bgwInstallSoft.RunWorkerAsync();
            }
        }

        private void bgwInstallSoft_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string _StrSoftName = string.Empty;
            string _StrSoftVersion = string.Empty;
            #region

            switch (_InstallSoft)
            {
                case 0:
                    _StrSoftName = "PHP";
                    _StrSoftVersion = _CheckPHP.GetSoftVersion;
                    break;
                case 1:
                    _StrSoftName = "MySQL";
                    _StrSoftVersion = _CheckMySql.GetSoftVersion;
                    break;
                case 2:
                    _StrSoftName = "Serv-U";
                    _StrSoftVersion = _CheckFtp.GetSoftVersion;
                    break;
                case 3:
                    _StrSoftName = "PhpMyAdmin";
                    _StrSoftVersion = _CheckPHPMyadmin.GetSoftVersion;
                    break;
                case 4:
                    _StrSoftName = "Apache";
                    _StrSoftVersion = _CheckApache.GetSoftVersion;
                    break;
            }
            #endregion
            _Oper.SetControlEnabledFun(pnlCheckResult, false);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, false);
            _Oper.SetControlEnabledFun(btnOneInstall, false);
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            _Oper.SetControlEnabledFun(llbSiteConfig, false);
            System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
            _AryTmp.Add(_StrSoftName);
            try
            {
                _Ins.SoftsInstall(Core.WebSvrType.Apache, _AryTmp, _Path, 81, new string[] { _StrSoftVersion });
            }
            finally
            {
                _Oper.SetControlEnabledFun(pnlWebServerOper, true);
                _Oper.SetControlEnabledFun(pnlCheckResult, true);
                _Oper.SetControlEnabledFun(llbSiteConfig, true);
                _Oper.SetControlEnabledFun(btnReCkeckConfig, true);
                _Oper.SetControlEnabledFun(btnOneInstall, true);
            }
        }

        private void bgwInstallSoft_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                System.Windows.Forms.MessageBox.Show("安装失败：" + e.Error.Message);
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 卸载PHP
        /// </summary>
        private void UNInstallPHP(object sender, EventArgs e)
        {
            _InstallSoft = 0;

            if (System.Windows.Forms.MessageBox.Show("确定要卸载PHP吗？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
                == System.Windows.Forms.DialogResult.OK)
            {

                labStatus.Text = "正在卸载PHP...";
                picLoading.Visible = true;

                bgwUNInstallSoft.RunWorkerAsync();
            }
        }

        private void UNInstallMySql(object sender, EventArgs e)
        {
            _InstallSoft = 1;

            if (System.Windows.Forms.MessageBox.Show("确定要卸载MySql吗？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
                == System.Windows.Forms.DialogResult.OK)
            {
                if (System.Windows.Forms.MessageBox.Show("卸载MySql将会删除MySql文件夹，您的数据是否备份了？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
                    == System.Windows.Forms.DialogResult.OK)
                {
                    labStatus.Text = "正在卸载MySql...";
                    picLoading.Visible = true;

                    bgwUNInstallSoft.RunWorkerAsync();
                }


            }
        }

        private void UNInstallFTP(object sender, EventArgs e)
        {
            _InstallSoft = 2;

            if (System.Windows.Forms.MessageBox.Show("确定要卸载Serv-U吗？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
                == System.Windows.Forms.DialogResult.OK)
            {
                _Path = browser.SelectedPath;

                labStatus.Text = "正在卸载Serv-U...";
                picLoading.Visible = true;

                bgwUNInstallSoft.RunWorkerAsync();
            }
        }

        private void UNInstallPHPMyAdmin(object sender, EventArgs e)
        {
            _InstallSoft = 3;

            if (System.Windows.Forms.MessageBox.Show("确定要卸载PHPMyAdmin吗？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
                == System.Windows.Forms.DialogResult.OK)
            {
                labStatus.Text = "正在卸载PHPMyAdmin...";
                picLoading.Visible = true;

                bgwUNInstallSoft.RunWorkerAsync();
            }
        }

        private void UNInstallApache(object sender, EventArgs e)
        {
            _InstallSoft = 4;

            if (System.Windows.Forms.MessageBox.Show("确定要卸载Apache吗？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
               == System.Windows.Forms.DialogResult.OK)
            {
                if (System.Windows.Forms.MessageBox.Show("卸载Apache将会删除Apache文件夹，Apache站点目录备份了吗？", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning)
                    == System.Windows.Forms.DialogResult.OK)
                {
                    labStatus.Text = "正在卸载Apache...";
                    picLoading.Visible = true;

                    bgwUNInstallSoft.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// 卸载安装软件
        /// </summary>
        private void bgwUNInstallSoft_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string _StrSoftName = string.Empty;
            bool _IsDelete = false;

            switch (_InstallSoft)
            {
                case 0:
                    _StrSoftName = "PHP";
                    break;
                case 1:
                    _StrSoftName = "MySQL";
                    break;
                case 2:
                    _StrSoftName = "Serv-U";
                    break;
                case 3:
                    _StrSoftName = "PhpMyAdmin";
                    break;
                case 4:
                    _StrSoftName = "Apache";
                    _IsDelete = true;
                    break;
            }

            System.Collections.ArrayList _AryTmp = new System.Collections.ArrayList();
            _AryTmp.Add(_StrSoftName);

            _Oper.SetControlEnabledFun(pnlCheckResult, false);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, false);
            _Oper.SetControlEnabledFun(btnOneInstall, false);
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            _Oper.SetControlEnabledFun(llbSiteConfig, false);

            _Ins.SoftsUnInstall(Core.WebSvrType.Apache, _AryTmp, _IsDelete);

            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
            _Oper.SetControlEnabledFun(pnlCheckResult, true);
            _Oper.SetControlEnabledFun(llbSiteConfig, true);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, true);
            _Oper.SetControlEnabledFun(btnOneInstall, true);
        }

        private void bgwUNInstallSoft_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            bgwCheckConfig.RunWorkerAsync();
        }

        private void llbPHPMyAdmin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //打开PHPMyAdmin页面
            int _IPort = _Ins.WebSvrPort(Core.WebSvrType.Apache);

            System.Diagnostics.Process.Start("http://localhost:" + _IPort + "/phpadmin/index.php");
        }

        /// <summary>
        /// 打开站点高级设置
        /// </summary>
        private void llbSiteConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WebServerConfig _Webconfig = new WebServerConfig(2);
            _Webconfig.ShowDialog();
        }  

        //定时启动Apache
        private void btnAutoStart_Click(object sender, EventArgs e)
        {
            AutoStartWebService _AutoStartWebService = new AutoStartWebService("Apache");
            _AutoStartWebService.ShowDialog();

            if (_AutoStartWebService.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                btnStart.Enabled = false;
                btnStop.Enabled = true;
            }
        }

        /// <summary>
        /// 自定义安装PHP
        /// </summary>
        public void PHPCustomInstall(object sender, EventArgs e)
        {
            if (!_ApacheIsInstall)
            {
                System.Windows.Forms.MessageBox.Show("请首先安装Apache服务器");
                return;
            }

            System.Windows.Forms.FolderBrowserDialog _FBD = new System.Windows.Forms.FolderBrowserDialog();
            _FBD.Description = "请选择PHP目录";
            if (_FBD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string _Path = _FBD.SelectedPath;

                if (!System.IO.File.Exists(_Path + "\\php.ini"))
                {
                    System.Windows.Forms.MessageBox.Show("没有检测PHP.ini文件");
                    return;
                }

                if (!System.IO.File.Exists(_Path + "\\php5apache2_2.dll"))
                {
                    System.Windows.Forms.MessageBox.Show("没有检测php5apache2_2.dll文件");
                    return;
                }

                pnlCheckResult.Enabled = false;

                if (!bgwPHPCustomInstall.IsBusy)
                {
                    picLoading.Visible = true;
                    labStatus.Visible = true;
                    labStatus.Text = "正在配置PHP...";

                    bgwPHPCustomInstall.RunWorkerAsync(_FBD.SelectedPath);
                }
                else
                {
                    pnlCheckResult.Enabled = true;
                }
            }


        }

        private void bgwPHPCustomInstall_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            _Ins.PHPCustomInstall(e.Argument.ToString(), Core.WebSvrType.Apache);


        }

        private void bgwPHPCustomInstall_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            pnlCheckResult.Enabled = true;

            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (bgwCheckConfig.IsBusy ||
                bgwWebServerOper.IsBusy ||
                bgwOneInstall.IsBusy ||
                bgwInstallSoft.IsBusy ||
                bgwUNInstallSoft.IsBusy ||
                bgwPHPCustomInstall.IsBusy)
            {
                string _Str = _Ins.GlobalMsg();
                if (!string.IsNullOrEmpty(_Str))
                {
                    _Oper.SetControlTextFun(labStatus, _Str);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(labStatus.Text))
                {
                    _Oper.SetControlTextFun(labStatus, "");
                }
            }
        }

        public void SetTimerStatus(bool status)
        {
            if (status)
                timer1.Start();
            else
            {
                timer1.Stop();
                labStatus.Text = "";
            }
        }

        /// <summary>
        /// 开启Gzip支持
        /// </summary>
        private void link_Gzip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            if (_Ins.ApacheGzipSupport())
            {
                System.Windows.Forms.MessageBox.Show("Gzip支持成功！");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Gzip已支持！");
            }
        }

        #region private system.components.button button&label designer mode

        private System.Windows.Forms.Panel panelA;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.Button btnOneInstall;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel pnlWebServerOper;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label labWebServerOperStatus;
        private System.Windows.Forms.Button btnReCkeckConfig;
        private System.Windows.Forms.Panel pnlCheckResult;
        private System.Windows.Forms.Button btnCheckConfig;
        private System.ComponentModel.BackgroundWorker bgwCheckConfig;
        private System.ComponentModel.BackgroundWorker bgwWebServerOper;
        private System.ComponentModel.BackgroundWorker bgwOneInstall;
        private System.Windows.Forms.PictureBox picLoading;
        private System.Windows.Forms.LinkLabel llbPHPMyAdmin;
        private System.Windows.Forms.LinkLabel llbSiteConfig;
        private System.ComponentModel.BackgroundWorker bgwInstallSoft;
        private System.ComponentModel.BackgroundWorker bgwUNInstallSoft;
        private System.Windows.Forms.Button btnAutoStart;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.BackgroundWorker bgwPHPCustomInstall;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.LinkLabel link_Gzip;

    #endregion

        private System.Windows.Forms.ComboBox _Cbo;

    }
}
