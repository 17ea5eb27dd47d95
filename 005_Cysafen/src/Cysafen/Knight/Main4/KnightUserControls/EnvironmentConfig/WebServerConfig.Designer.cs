namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    partial class WebServerConfig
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.grpServer = new System.Windows.Forms.GroupBox();
            this.txtDefDoc = new System.Windows.Forms.TextBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpPhp = new System.Windows.Forms.GroupBox();
            this.btnExtendClose = new System.Windows.Forms.Button();
            this.btnExtendOpen = new System.Windows.Forms.Button();
            this.cboPhpExtend = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkFileUpload = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUploadSize = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpServer.SuspendLayout();
            this.grpPhp.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpServer
            // 
            this.grpServer.Controls.Add(this.txtDefDoc);
            this.grpServer.Controls.Add(this.txtPort);
            this.grpServer.Controls.Add(this.label2);
            this.grpServer.Controls.Add(this.label1);
            this.grpServer.Location = new System.Drawing.Point(10, 7);
            this.grpServer.Name = "grpServer";
            this.grpServer.Size = new System.Drawing.Size(352, 84);
            this.grpServer.TabIndex = 0;
            this.grpServer.TabStop = false;
            this.grpServer.Text = "服务器设置";
            // 
            // txtDefDoc
            // 
            this.txtDefDoc.Location = new System.Drawing.Point(95, 50);
            this.txtDefDoc.Name = "txtDefDoc";
            this.txtDefDoc.Size = new System.Drawing.Size(239, 21);
            this.txtDefDoc.TabIndex = 3;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(95, 20);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(80, 21);
            this.txtPort.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "默认文档:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "端口:";
            // 
            // grpPhp
            // 
            this.grpPhp.Controls.Add(this.btnExtendClose);
            this.grpPhp.Controls.Add(this.btnExtendOpen);
            this.grpPhp.Controls.Add(this.cboPhpExtend);
            this.grpPhp.Controls.Add(this.label5);
            this.grpPhp.Controls.Add(this.chkFileUpload);
            this.grpPhp.Controls.Add(this.label4);
            this.grpPhp.Controls.Add(this.txtUploadSize);
            this.grpPhp.Controls.Add(this.label3);
            this.grpPhp.Location = new System.Drawing.Point(10, 97);
            this.grpPhp.Name = "grpPhp";
            this.grpPhp.Size = new System.Drawing.Size(352, 112);
            this.grpPhp.TabIndex = 1;
            this.grpPhp.TabStop = false;
            this.grpPhp.Text = "PHP设置";
            // 
            // btnExtendClose
            // 
            this.btnExtendClose.Location = new System.Drawing.Point(277, 77);
            this.btnExtendClose.Name = "btnExtendClose";
            this.btnExtendClose.Size = new System.Drawing.Size(57, 23);
            this.btnExtendClose.TabIndex = 7;
            this.btnExtendClose.Text = "关闭";
            this.btnExtendClose.UseVisualStyleBackColor = true;
            this.btnExtendClose.Click += new System.EventHandler(this.btnExtendClose_Click);
            // 
            // btnExtendOpen
            // 
            this.btnExtendOpen.Location = new System.Drawing.Point(214, 77);
            this.btnExtendOpen.Name = "btnExtendOpen";
            this.btnExtendOpen.Size = new System.Drawing.Size(57, 23);
            this.btnExtendOpen.TabIndex = 6;
            this.btnExtendOpen.Text = "开启";
            this.btnExtendOpen.UseVisualStyleBackColor = true;
            this.btnExtendOpen.Click += new System.EventHandler(this.btnExtendOpen_Click);
            // 
            // cboPhpExtend
            // 
            this.cboPhpExtend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPhpExtend.FormattingEnabled = true;
            this.cboPhpExtend.Location = new System.Drawing.Point(95, 78);
            this.cboPhpExtend.Name = "cboPhpExtend";
            this.cboPhpExtend.Size = new System.Drawing.Size(109, 20);
            this.cboPhpExtend.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "PHP扩展:";
            // 
            // chkFileUpload
            // 
            this.chkFileUpload.AutoSize = true;
            this.chkFileUpload.Location = new System.Drawing.Point(95, 50);
            this.chkFileUpload.Name = "chkFileUpload";
            this.chkFileUpload.Size = new System.Drawing.Size(96, 16);
            this.chkFileUpload.TabIndex = 3;
            this.chkFileUpload.Text = "允许上传文件";
            this.chkFileUpload.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(181, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "M";
            // 
            // txtUploadSize
            // 
            this.txtUploadSize.Location = new System.Drawing.Point(95, 20);
            this.txtUploadSize.Name = "txtUploadSize";
            this.txtUploadSize.Size = new System.Drawing.Size(80, 21);
            this.txtUploadSize.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "上传大小:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(222, 217);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(57, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(305, 217);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(57, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // WebServerConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 250);
            this.Controls.Add(this.grpServer);
            this.Controls.Add(this.grpPhp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebServerConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "站点高级设置";
            this.Load += new System.EventHandler(this.WebServerConfig_Load);
            this.grpServer.ResumeLayout(false);
            this.grpServer.PerformLayout();
            this.grpPhp.ResumeLayout(false);
            this.grpPhp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpServer;
        private System.Windows.Forms.TextBox txtDefDoc;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpPhp;
        private System.Windows.Forms.Button btnExtendClose;
        private System.Windows.Forms.Button btnExtendOpen;
        private System.Windows.Forms.ComboBox cboPhpExtend;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkFileUpload;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtUploadSize;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
