namespace Cysafen.Knight.Main4.KnightUserControls.ResourceCenter
{
    partial class ConfigSettings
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
            this.grpPath = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.grpInstall = new System.Windows.Forms.GroupBox();
            this.chkDelete = new System.Windows.Forms.CheckBox();
            this.rdoInstallManual = new System.Windows.Forms.RadioButton();
            this.rdoInstallNow = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpPath.SuspendLayout();
            this.grpInstall.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPath
            // 
            this.grpPath.Controls.Add(this.btnBrowse);
            this.grpPath.Controls.Add(this.txtSavePath);
            this.grpPath.Location = new System.Drawing.Point(12, 12);
            this.grpPath.Name = "grpPath";
            this.grpPath.Size = new System.Drawing.Size(360, 56);
            this.grpPath.TabIndex = 0;
            this.grpPath.TabStop = false;
            this.grpPath.Text = "保存路径";
            // 
            // txtSavePath
            // 
            this.txtSavePath.Location = new System.Drawing.Point(12, 22);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.Size = new System.Drawing.Size(255, 21);
            this.txtSavePath.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(273, 20);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // grpInstall
            // 
            this.grpInstall.Controls.Add(this.chkDelete);
            this.grpInstall.Controls.Add(this.rdoInstallManual);
            this.grpInstall.Controls.Add(this.rdoInstallNow);
            this.grpInstall.Location = new System.Drawing.Point(12, 78);
            this.grpInstall.Name = "grpInstall";
            this.grpInstall.Size = new System.Drawing.Size(360, 80);
            this.grpInstall.TabIndex = 1;
            this.grpInstall.TabStop = false;
            this.grpInstall.Text = "安装模式";
            // 
            // rdoInstallNow
            // 
            this.rdoInstallNow.AutoSize = true;
            this.rdoInstallNow.Location = new System.Drawing.Point(12, 22);
            this.rdoInstallNow.Name = "rdoInstallNow";
            this.rdoInstallNow.Size = new System.Drawing.Size(131, 16);
            this.rdoInstallNow.TabIndex = 0;
            this.rdoInstallNow.TabStop = true;
            this.rdoInstallNow.Text = "下载完成后立即安装";
            this.rdoInstallNow.UseVisualStyleBackColor = true;
            // 
            // rdoInstallManual
            // 
            this.rdoInstallManual.AutoSize = true;
            this.rdoInstallManual.Location = new System.Drawing.Point(180, 22);
            this.rdoInstallManual.Name = "rdoInstallManual";
            this.rdoInstallManual.Size = new System.Drawing.Size(71, 16);
            this.rdoInstallManual.TabIndex = 1;
            this.rdoInstallManual.TabStop = true;
            this.rdoInstallManual.Text = "手动安装";
            this.rdoInstallManual.UseVisualStyleBackColor = true;
            // 
            // chkDelete
            // 
            this.chkDelete.AutoSize = true;
            this.chkDelete.Location = new System.Drawing.Point(12, 50);
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.Size = new System.Drawing.Size(132, 16);
            this.chkDelete.TabIndex = 2;
            this.chkDelete.Text = "安装后删除安装文件";
            this.chkDelete.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(216, 170);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ConfigSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 205);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpInstall);
            this.Controls.Add(this.grpPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "资源中心--下载设置";
            this.Load += new System.EventHandler(this.ConfigSettings_Load);
            this.grpPath.ResumeLayout(false);
            this.grpPath.PerformLayout();
            this.grpInstall.ResumeLayout(false);
            this.grpInstall.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.GroupBox grpInstall;
        private System.Windows.Forms.CheckBox chkDelete;
        private System.Windows.Forms.RadioButton rdoInstallManual;
        private System.Windows.Forms.RadioButton rdoInstallNow;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
