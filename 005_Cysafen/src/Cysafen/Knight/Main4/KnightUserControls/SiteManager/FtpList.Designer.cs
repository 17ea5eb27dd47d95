namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    partial class FtpList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FtpList));
            this.lstFtpList = new System.Windows.Forms.ListView();
            this.Name = new System.Windows.Forms.ColumnHeader();
            this.HomeDir = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUpdateFtp = new System.Windows.Forms.Button();
            this.btnDelFtp = new System.Windows.Forms.Button();
            this.btnAddFtp = new System.Windows.Forms.Button();
            this.DiskQuota = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstFtpList
            // 
            this.lstFtpList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Name,
            this.HomeDir,
            this.DiskQuota});
            this.lstFtpList.FullRowSelect = true;
            this.lstFtpList.GridLines = true;
            this.lstFtpList.Location = new System.Drawing.Point(9, 8);
            this.lstFtpList.MultiSelect = false;
            this.lstFtpList.Name = "lstFtpList";
            this.lstFtpList.Size = new System.Drawing.Size(528, 309);
            this.lstFtpList.TabIndex = 0;
            this.lstFtpList.UseCompatibleStateImageBehavior = false;
            this.lstFtpList.View = System.Windows.Forms.View.Details;
            this.lstFtpList.SelectedIndexChanged += new System.EventHandler(this.lstFtpList_SelectedIndexChanged);
            // 
            // Name
            // 
            this.Name.Text = "用户名";
            this.Name.Width = 182;
            // 
            // HomeDir
            // 
            this.HomeDir.Text = "主目录";
            this.HomeDir.Width = 240;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnUpdateFtp);
            this.groupBox1.Controls.Add(this.btnDelFtp);
            this.groupBox1.Controls.Add(this.btnAddFtp);
            this.groupBox1.Location = new System.Drawing.Point(9, 327);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 57);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "操作";
            // 
            // btnUpdateFtp
            // 
            this.btnUpdateFtp.Location = new System.Drawing.Point(320, 23);
            this.btnUpdateFtp.Name = "btnUpdateFtp";
            this.btnUpdateFtp.Size = new System.Drawing.Size(75, 23);
            this.btnUpdateFtp.TabIndex = 2;
            this.btnUpdateFtp.Text = "修改用户";
            this.btnUpdateFtp.UseVisualStyleBackColor = true;
            this.btnUpdateFtp.Click += new System.EventHandler(this.btnUpdateFtp_Click);
            // 
            // btnDelFtp
            // 
            this.btnDelFtp.Location = new System.Drawing.Point(186, 23);
            this.btnDelFtp.Name = "btnDelFtp";
            this.btnDelFtp.Size = new System.Drawing.Size(75, 23);
            this.btnDelFtp.TabIndex = 1;
            this.btnDelFtp.Text = "删除用户";
            this.btnDelFtp.UseVisualStyleBackColor = true;
            this.btnDelFtp.Click += new System.EventHandler(this.btnDelFtp_Click);
            // 
            // btnAddFtp
            // 
            this.btnAddFtp.Location = new System.Drawing.Point(52, 23);
            this.btnAddFtp.Name = "btnAddFtp";
            this.btnAddFtp.Size = new System.Drawing.Size(75, 23);
            this.btnAddFtp.TabIndex = 0;
            this.btnAddFtp.Text = "添加用户";
            this.btnAddFtp.UseVisualStyleBackColor = true;
            this.btnAddFtp.Click += new System.EventHandler(this.btnAddFtp_Click);
            // 
            // DiskQuota
            // 
            this.DiskQuota.Text = "磁盘配额(M)";
            this.DiskQuota.Width = 99;
            // 
            // FtpList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(545, 396);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lstFtpList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ftp用户列表";
            this.Load += new System.EventHandler(this.FtpList_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView lstFtpList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnUpdateFtp;
        private System.Windows.Forms.Button btnDelFtp;
        private System.Windows.Forms.Button btnAddFtp;
        private new System.Windows.Forms.ColumnHeader Name;
        private System.Windows.Forms.ColumnHeader HomeDir;
        private System.Windows.Forms.ColumnHeader DiskQuota;
    }
}
