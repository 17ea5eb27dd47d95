namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    partial class ucSiteManagerMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSiteManagerMain));
            this.SiteListGroupBox = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.SiteListTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnRestoreFtp = new System.Windows.Forms.Button();
            this.btnBackFtp = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnSiteStart = new System.Windows.Forms.Button();
            this.btnSiteStop = new System.Windows.Forms.Button();
            this.btnSiteEditor = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lab_SitePort = new System.Windows.Forms.Label();
            this.labSiteStatus = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.labLog = new System.Windows.Forms.Label();
            this.labBand = new System.Windows.Forms.Label();
            this.labMax = new System.Windows.Forms.Label();
            this.labSitePath = new System.Windows.Forms.Label();
            this.labSiteName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.linkSecurity = new System.Windows.Forms.LinkLabel();
            this.radbtn_AllSite = new System.Windows.Forms.RadioButton();
            this.radbtn_OneSite = new System.Windows.Forms.RadioButton();
            this.radbtn_Ext = new System.Windows.Forms.RadioButton();
            this.link_BackNest = new System.Windows.Forms.LinkLabel();
            this.linklblFileBak = new System.Windows.Forms.LinkLabel();
            this.linklblFtpList = new System.Windows.Forms.LinkLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.启动ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.停止ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.暂停ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.日志分析ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查询当天修改的网站文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dzbbsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.定时备份ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.定时还原ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.站点备份ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.站点还原ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.定时备份FtpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.定时还原FtpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.panel3 = new System.Windows.Forms.Panel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SiteListGroupBox.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // SiteListGroupBox
            // 
            this.SiteListGroupBox.Controls.Add(this.label11);
            this.SiteListGroupBox.Controls.Add(this.SiteListTreeView);
            this.SiteListGroupBox.Location = new System.Drawing.Point(3, 11);
            this.SiteListGroupBox.Name = "SiteListGroupBox";
            this.SiteListGroupBox.Size = new System.Drawing.Size(213, 465);
            this.SiteListGroupBox.TabIndex = 54;
            this.SiteListGroupBox.TabStop = false;
            this.SiteListGroupBox.Text = "站点列表";
            this.SiteListGroupBox.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Location = new System.Drawing.Point(69, 2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 12);
            this.label11.TabIndex = 56;
            this.label11.Text = "右键新建网站!";
            // 
            // SiteListTreeView
            // 
            this.SiteListTreeView.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SiteListTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SiteListTreeView.HideSelection = false;
            this.SiteListTreeView.HotTracking = true;
            this.SiteListTreeView.ImageIndex = 0;
            this.SiteListTreeView.ImageList = this.imageList1;
            this.SiteListTreeView.Location = new System.Drawing.Point(3, 17);
            this.SiteListTreeView.Name = "SiteListTreeView";
            this.SiteListTreeView.SelectedImageIndex = 0;
            this.SiteListTreeView.ShowNodeToolTips = true;
            this.SiteListTreeView.Size = new System.Drawing.Size(207, 445);
            this.SiteListTreeView.TabIndex = 0;
            this.SiteListTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SiteListTreeView_AfterSelect);
            this.SiteListTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SiteListTreeView_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "大电脑.gif");
            this.imageList1.Images.SetKeyName(1, "小电脑.gif");
            this.imageList1.Images.SetKeyName(2, "icon2_091.gif");
            this.imageList1.Images.SetKeyName(3, "icon2_115.gif");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(537, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(227, 115);
            this.panel2.TabIndex = 17;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Cysafen.Knight.Main4.Properties.Resources.loading;
            this.pictureBox1.Location = new System.Drawing.Point(333, 209);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(358, 210);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "正在获取站点信息...";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.groupBox6);
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox8);
            this.panel1.Location = new System.Drawing.Point(222, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(539, 471);
            this.panel1.TabIndex = 55;
            this.panel1.Visible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox2);
            this.panel4.Controls.Add(this.label3);
            this.panel4.Location = new System.Drawing.Point(495, 450);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(36, 18);
            this.panel4.TabIndex = 18;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Cysafen.Knight.Main4.Properties.Resources.loading;
            this.pictureBox2.Location = new System.Drawing.Point(226, 211);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(252, 215);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "加载中,请稍等...";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(22, 444);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 59;
            this.label12.Text = "    ";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnRestoreFtp);
            this.groupBox6.Controls.Add(this.btnBackFtp);
            this.groupBox6.Controls.Add(this.button1);
            this.groupBox6.Controls.Add(this.btnSiteStart);
            this.groupBox6.Controls.Add(this.btnSiteStop);
            this.groupBox6.Controls.Add(this.btnSiteEditor);
            this.groupBox6.Enabled = false;
            this.groupBox6.Location = new System.Drawing.Point(315, 285);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(204, 155);
            this.groupBox6.TabIndex = 15;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "操作";
            // 
            // btnRestoreFtp
            // 
            this.btnRestoreFtp.Location = new System.Drawing.Point(107, 107);
            this.btnRestoreFtp.Name = "btnRestoreFtp";
            this.btnRestoreFtp.Size = new System.Drawing.Size(84, 23);
            this.btnRestoreFtp.TabIndex = 20;
            this.btnRestoreFtp.Text = "还原FTP列表";
            this.btnRestoreFtp.UseVisualStyleBackColor = true;
            this.btnRestoreFtp.Click += new System.EventHandler(this.btnRestoreFtp_Click);
            // 
            // btnBackFtp
            // 
            this.btnBackFtp.Location = new System.Drawing.Point(15, 107);
            this.btnBackFtp.Name = "btnBackFtp";
            this.btnBackFtp.Size = new System.Drawing.Size(86, 23);
            this.btnBackFtp.TabIndex = 19;
            this.btnBackFtp.Text = "备份Ftp列表";
            this.btnBackFtp.UseVisualStyleBackColor = true;
            this.btnBackFtp.Click += new System.EventHandler(this.btnBackFtp_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(107, 28);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 22);
            this.button1.TabIndex = 17;
            this.button1.Text = "浏览";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnSiteStart
            // 
            this.btnSiteStart.Location = new System.Drawing.Point(15, 70);
            this.btnSiteStart.Name = "btnSiteStart";
            this.btnSiteStart.Size = new System.Drawing.Size(75, 22);
            this.btnSiteStart.TabIndex = 16;
            this.btnSiteStart.Text = "开启";
            this.btnSiteStart.UseVisualStyleBackColor = true;
            this.btnSiteStart.Click += new System.EventHandler(this.启动ToolStripMenuItem_Click);
            // 
            // btnSiteStop
            // 
            this.btnSiteStop.Location = new System.Drawing.Point(107, 70);
            this.btnSiteStop.Name = "btnSiteStop";
            this.btnSiteStop.Size = new System.Drawing.Size(75, 22);
            this.btnSiteStop.TabIndex = 16;
            this.btnSiteStop.Text = "停止";
            this.btnSiteStop.UseVisualStyleBackColor = true;
            this.btnSiteStop.Click += new System.EventHandler(this.停止ToolStripMenuItem_Click);
            // 
            // btnSiteEditor
            // 
            this.btnSiteEditor.Location = new System.Drawing.Point(15, 28);
            this.btnSiteEditor.Name = "btnSiteEditor";
            this.btnSiteEditor.Size = new System.Drawing.Size(75, 23);
            this.btnSiteEditor.TabIndex = 15;
            this.btnSiteEditor.Text = "编辑站点";
            this.btnSiteEditor.UseVisualStyleBackColor = true;
            this.btnSiteEditor.Click += new System.EventHandler(this.btnSiteEditor_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lab_SitePort);
            this.groupBox5.Controls.Add(this.labSiteStatus);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.flowLayoutPanel1);
            this.groupBox5.Controls.Add(this.labBand);
            this.groupBox5.Controls.Add(this.labMax);
            this.groupBox5.Controls.Add(this.labSitePath);
            this.groupBox5.Controls.Add(this.labSiteName);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Location = new System.Drawing.Point(17, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(292, 302);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "常规";
            // 
            // lab_SitePort
            // 
            this.lab_SitePort.AutoSize = true;
            this.lab_SitePort.Location = new System.Drawing.Point(126, 197);
            this.lab_SitePort.Name = "lab_SitePort";
            this.lab_SitePort.Size = new System.Drawing.Size(17, 12);
            this.lab_SitePort.TabIndex = 61;
            this.lab_SitePort.Text = "--";
            // 
            // labSiteStatus
            // 
            this.labSiteStatus.AutoSize = true;
            this.labSiteStatus.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labSiteStatus.Location = new System.Drawing.Point(126, 155);
            this.labSiteStatus.Name = "labSiteStatus";
            this.labSiteStatus.Size = new System.Drawing.Size(17, 12);
            this.labSiteStatus.TabIndex = 61;
            this.labSiteStatus.Text = "--";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(46, 197);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 60;
            this.label6.Text = "端口:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 60;
            this.label4.Text = "站点状态:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.labLog);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(122, 109);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(161, 35);
            this.flowLayoutPanel1.TabIndex = 59;
            // 
            // labLog
            // 
            this.labLog.AutoSize = true;
            this.labLog.Location = new System.Drawing.Point(3, 0);
            this.labLog.Name = "labLog";
            this.labLog.Size = new System.Drawing.Size(17, 12);
            this.labLog.TabIndex = 56;
            this.labLog.Text = "--";
            // 
            // labBand
            // 
            this.labBand.AutoSize = true;
            this.labBand.Location = new System.Drawing.Point(126, 271);
            this.labBand.Name = "labBand";
            this.labBand.Size = new System.Drawing.Size(17, 12);
            this.labBand.TabIndex = 58;
            this.labBand.Text = "--";
            // 
            // labMax
            // 
            this.labMax.AutoSize = true;
            this.labMax.Location = new System.Drawing.Point(126, 232);
            this.labMax.Name = "labMax";
            this.labMax.Size = new System.Drawing.Size(17, 12);
            this.labMax.TabIndex = 57;
            this.labMax.Text = "--";
            // 
            // labSitePath
            // 
            this.labSitePath.AutoSize = true;
            this.labSitePath.Location = new System.Drawing.Point(126, 70);
            this.labSitePath.Name = "labSitePath";
            this.labSitePath.Size = new System.Drawing.Size(17, 12);
            this.labSitePath.TabIndex = 55;
            this.labSitePath.Text = "--";
            // 
            // labSiteName
            // 
            this.labSiteName.AutoSize = true;
            this.labSiteName.Location = new System.Drawing.Point(126, 28);
            this.labSiteName.Name = "labSiteName";
            this.labSiteName.Size = new System.Drawing.Size(17, 12);
            this.labSiteName.TabIndex = 54;
            this.labSiteName.Text = "--";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "站点名字:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 69);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "站点路径:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(23, 271);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 12);
            this.label10.TabIndex = 10;
            this.label10.Text = "最大带宽:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 232);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 12);
            this.label9.TabIndex = 10;
            this.label9.Text = "最大并发数:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 111);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "日志目录:";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(196, 307);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(113, 133);
            this.groupBox4.TabIndex = 13;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "默认文档";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(17, 307);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(173, 133);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "站点域名";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(318, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(202, 119);
            this.groupBox3.TabIndex = 60;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "说明";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 86);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 3;
            this.label15.Text = "和修改权限";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 67);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(185, 12);
            this.label14.TabIndex = 2;
            this.label14.Text = "运行和读取,列出文件夹目录,读取";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 47);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(191, 12);
            this.label13.TabIndex = 1;
            this.label13.Text = "程序池,同时创建匿名用户,权限为:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(197, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "小骑士创建网站默认创建独立的应用";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.linkSecurity);
            this.groupBox8.Controls.Add(this.radbtn_AllSite);
            this.groupBox8.Controls.Add(this.radbtn_OneSite);
            this.groupBox8.Controls.Add(this.radbtn_Ext);
            this.groupBox8.Location = new System.Drawing.Point(318, 130);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(202, 146);
            this.groupBox8.TabIndex = 23;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "防盗";
            // 
            // linkSecurity
            // 
            this.linkSecurity.AutoSize = true;
            this.linkSecurity.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkSecurity.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linkSecurity.Location = new System.Drawing.Point(128, 121);
            this.linkSecurity.Name = "linkSecurity";
            this.linkSecurity.Size = new System.Drawing.Size(29, 12);
            this.linkSecurity.TabIndex = 3;
            this.linkSecurity.TabStop = true;
            this.linkSecurity.Text = "应用";
            this.linkSecurity.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSecurity_LinkClicked);
            // 
            // radbtn_AllSite
            // 
            this.radbtn_AllSite.AutoSize = true;
            this.radbtn_AllSite.Location = new System.Drawing.Point(32, 20);
            this.radbtn_AllSite.Name = "radbtn_AllSite";
            this.radbtn_AllSite.Size = new System.Drawing.Size(113, 16);
            this.radbtn_AllSite.TabIndex = 0;
            this.radbtn_AllSite.TabStop = true;
            this.radbtn_AllSite.Text = "全站防盗/伪静态";
            this.radbtn_AllSite.UseVisualStyleBackColor = true;
            // 
            // radbtn_OneSite
            // 
            this.radbtn_OneSite.AutoSize = true;
            this.radbtn_OneSite.Location = new System.Drawing.Point(32, 52);
            this.radbtn_OneSite.Name = "radbtn_OneSite";
            this.radbtn_OneSite.Size = new System.Drawing.Size(113, 16);
            this.radbtn_OneSite.TabIndex = 2;
            this.radbtn_OneSite.TabStop = true;
            this.radbtn_OneSite.Text = "单站防盗/伪静态";
            this.radbtn_OneSite.UseVisualStyleBackColor = true;
            // 
            // radbtn_Ext
            // 
            this.radbtn_Ext.AutoSize = true;
            this.radbtn_Ext.Location = new System.Drawing.Point(32, 88);
            this.radbtn_Ext.Name = "radbtn_Ext";
            this.radbtn_Ext.Size = new System.Drawing.Size(125, 16);
            this.radbtn_Ext.TabIndex = 1;
            this.radbtn_Ext.TabStop = true;
            this.radbtn_Ext.Text = "取消防盗/非伪静态";
            this.radbtn_Ext.UseVisualStyleBackColor = true;
            this.radbtn_Ext.MouseHover += new System.EventHandler(this.radbtn_Ext_MouseHover);
            this.radbtn_Ext.MouseMove += new System.Windows.Forms.MouseEventHandler(this.radbtn_Ext_MouseMove);
            // 
            // link_BackNest
            // 
            this.link_BackNest.AutoSize = true;
            this.link_BackNest.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.link_BackNest.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.link_BackNest.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.link_BackNest.Location = new System.Drawing.Point(443, 0);
            this.link_BackNest.Name = "link_BackNest";
            this.link_BackNest.Size = new System.Drawing.Size(53, 12);
            this.link_BackNest.TabIndex = 57;
            this.link_BackNest.TabStop = true;
            this.link_BackNest.Text = "双机备份";
            this.link_BackNest.Visible = false;
            this.link_BackNest.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_BackNest_LinkClicked);
            // 
            // linklblFileBak
            // 
            this.linklblFileBak.AutoSize = true;
            this.linklblFileBak.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblFileBak.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblFileBak.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblFileBak.Location = new System.Drawing.Point(340, 0);
            this.linklblFileBak.Name = "linklblFileBak";
            this.linklblFileBak.Size = new System.Drawing.Size(77, 12);
            this.linklblFileBak.TabIndex = 56;
            this.linklblFileBak.TabStop = true;
            this.linklblFileBak.Text = "文件定时备份";
            this.linklblFileBak.Visible = false;
            this.linklblFileBak.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblFileBak_LinkClicked);
            // 
            // linklblFtpList
            // 
            this.linklblFtpList.AutoSize = true;
            this.linklblFtpList.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linklblFtpList.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linklblFtpList.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(109)))), ((int)(((byte)(255)))));
            this.linklblFtpList.Location = new System.Drawing.Point(237, 0);
            this.linklblFtpList.Name = "linklblFtpList";
            this.linklblFtpList.Size = new System.Drawing.Size(71, 12);
            this.linklblFtpList.TabIndex = 21;
            this.linklblFtpList.TabStop = true;
            this.linklblFtpList.Text = "Ftp用户列表";
            this.linklblFtpList.Visible = false;
            this.linklblFtpList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblFtpList_LinkClicked);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除ToolStripMenuItem,
            this.刷新ToolStripMenuItem,
            this.启动ToolStripMenuItem,
            this.停止ToolStripMenuItem,
            this.暂停ToolStripMenuItem,
            this.日志分析ToolStripMenuItem,
            this.查询当天修改的网站文件ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(203, 158);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // 刷新ToolStripMenuItem
            // 
            this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
            this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.刷新ToolStripMenuItem.Text = "刷新";
            this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
            // 
            // 启动ToolStripMenuItem
            // 
            this.启动ToolStripMenuItem.Name = "启动ToolStripMenuItem";
            this.启动ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.启动ToolStripMenuItem.Text = "启动";
            this.启动ToolStripMenuItem.Click += new System.EventHandler(this.启动ToolStripMenuItem_Click);
            // 
            // 停止ToolStripMenuItem
            // 
            this.停止ToolStripMenuItem.Name = "停止ToolStripMenuItem";
            this.停止ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.停止ToolStripMenuItem.Text = "停止";
            this.停止ToolStripMenuItem.Click += new System.EventHandler(this.停止ToolStripMenuItem_Click);
            // 
            // 暂停ToolStripMenuItem
            // 
            this.暂停ToolStripMenuItem.Name = "暂停ToolStripMenuItem";
            this.暂停ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.暂停ToolStripMenuItem.Text = "暂停";
            this.暂停ToolStripMenuItem.Click += new System.EventHandler(this.暂停ToolStripMenuItem_Click);
            // 
            // 日志分析ToolStripMenuItem
            // 
            this.日志分析ToolStripMenuItem.Name = "日志分析ToolStripMenuItem";
            this.日志分析ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.日志分析ToolStripMenuItem.Text = "日志分析";
            this.日志分析ToolStripMenuItem.Click += new System.EventHandler(this.日志分析ToolStripMenuItem_Click);
            // 
            // 查询当天修改的网站文件ToolStripMenuItem
            // 
            this.查询当天修改的网站文件ToolStripMenuItem.Name = "查询当天修改的网站文件ToolStripMenuItem";
            this.查询当天修改的网站文件ToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.查询当天修改的网站文件ToolStripMenuItem.Text = "查询当天修改的网站文件";
            this.查询当天修改的网站文件ToolStripMenuItem.Click += new System.EventHandler(this.查询当天修改的网站文件ToolStripMenuItem_Click);
            // 
            // dzbbsToolStripMenuItem
            // 
            this.dzbbsToolStripMenuItem.Name = "dzbbsToolStripMenuItem";
            this.dzbbsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.dzbbsToolStripMenuItem.Text = "创建dz X2论坛站点";
            this.dzbbsToolStripMenuItem.Click += new System.EventHandler(this.dzbbsToolStripMenuItem_Click);
            // 
            // 定时备份ToolStripMenuItem
            // 
            this.定时备份ToolStripMenuItem.Name = "定时备份ToolStripMenuItem";
            this.定时备份ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.定时备份ToolStripMenuItem.Text = "站点列表定时备份";
            this.定时备份ToolStripMenuItem.Click += new System.EventHandler(this.定时备份ToolStripMenuItem_Click);
            // 
            // 定时还原ToolStripMenuItem
            // 
            this.定时还原ToolStripMenuItem.Name = "定时还原ToolStripMenuItem";
            this.定时还原ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.定时还原ToolStripMenuItem.Text = "站点列表定时还原";
            this.定时还原ToolStripMenuItem.Visible = false;
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.站点备份ToolStripMenuItem1,
            this.站点还原ToolStripMenuItem,
            this.dzbbsToolStripMenuItem,
            this.定时备份ToolStripMenuItem,
            this.定时还原ToolStripMenuItem,
            this.定时备份FtpToolStripMenuItem,
            this.定时还原FtpToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(173, 202);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem1.Text = "新建";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem2.Text = "刷新";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // 站点备份ToolStripMenuItem1
            // 
            this.站点备份ToolStripMenuItem1.Name = "站点备份ToolStripMenuItem1";
            this.站点备份ToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.站点备份ToolStripMenuItem1.Text = "站点列表备份";
            this.站点备份ToolStripMenuItem1.Click += new System.EventHandler(this.站点备份ToolStripMenuItem1_Click);
            // 
            // 站点还原ToolStripMenuItem
            // 
            this.站点还原ToolStripMenuItem.Name = "站点还原ToolStripMenuItem";
            this.站点还原ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.站点还原ToolStripMenuItem.Text = "站点列表还原";
            this.站点还原ToolStripMenuItem.Click += new System.EventHandler(this.站点还原ToolStripMenuItem_Click);
            // 
            // 定时备份FtpToolStripMenuItem
            // 
            this.定时备份FtpToolStripMenuItem.Name = "定时备份FtpToolStripMenuItem";
            this.定时备份FtpToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.定时备份FtpToolStripMenuItem.Text = "定时备份FTP列表";
            this.定时备份FtpToolStripMenuItem.Click += new System.EventHandler(this.定时备份FtpToolStripMenuItem_Click);
            // 
            // 定时还原FtpToolStripMenuItem
            // 
            this.定时还原FtpToolStripMenuItem.Name = "定时还原FtpToolStripMenuItem";
            this.定时还原FtpToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.定时还原FtpToolStripMenuItem.Text = "定时还原FTP列表";
            this.定时还原FtpToolStripMenuItem.Visible = false;
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.link_BackNest);
            this.panel3.Controls.Add(this.linklblFileBak);
            this.panel3.Controls.Add(this.linklblFtpList);
            this.panel3.Controls.Add(this.SiteListGroupBox);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Location = new System.Drawing.Point(3, 12);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(767, 488);
            this.panel3.TabIndex = 56;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ucSiteManagerMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panel3);
            this.DoubleBuffered = true;
            this.Name = "ucSiteManagerMain";
            this.Size = new System.Drawing.Size(779, 506);
            this.Load += new System.EventHandler(this.SiteManagerMain_Load);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.SiteListGroupBox.ResumeLayout(false);
            this.SiteListGroupBox.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox SiteListGroupBox;
        private System.Windows.Forms.TreeView SiteListTreeView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnSiteStart;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSiteStop;
        private System.Windows.Forms.Button btnSiteEditor;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 刷新ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 启动ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 停止ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 暂停ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 日志分析ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查询当天修改的网站文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dzbbsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 定时备份ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 定时还原ToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 站点备份ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 站点还原ToolStripMenuItem;
        private System.Windows.Forms.Label labSiteName;
        private System.Windows.Forms.Label labSitePath;
        private System.Windows.Forms.Label labLog;
        private System.Windows.Forms.Label labMax;
        private System.Windows.Forms.Label labBand;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.Panel panel3;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label labSiteStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnRestoreFtp;
        private System.Windows.Forms.Button btnBackFtp;
        private System.Windows.Forms.ToolStripMenuItem 定时备份FtpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 定时还原FtpToolStripMenuItem;
        private System.Windows.Forms.Label lab_SitePort;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton radbtn_AllSite;
        private System.Windows.Forms.RadioButton radbtn_Ext;
        private System.Windows.Forms.RadioButton radbtn_OneSite;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.LinkLabel linkSecurity;
        private System.Windows.Forms.LinkLabel linklblFtpList;
        public System.Windows.Forms.LinkLabel linklblFileBak;
        public System.Windows.Forms.LinkLabel link_BackNest;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
