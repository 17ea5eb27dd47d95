namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    partial class AddSite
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSiteDir = new System.Windows.Forms.TextBox();
            this.btnSiteDir = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDefDoc = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLogDir = new System.Windows.Forms.TextBox();
            this.btnLogDir = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Size = new System.Drawing.Size(80, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "站点名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(110, 20);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(260, 21);
            this.txtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 53);
            this.label2.Name = "label2";
            this.label2.AutoSize = true;
            this.label2.Size = new System.Drawing.Size(80, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "绑定域名：";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(110, 50);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(260, 21);
            this.txtDomain.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(20, 83);
            this.label3.Name = "label3";
            this.label3.AutoSize = true;
            this.label3.Size = new System.Drawing.Size(80, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "站点目录：";
            // 
            // txtSiteDir
            // 
            this.txtSiteDir.Location = new System.Drawing.Point(110, 80);
            this.txtSiteDir.Name = "txtSiteDir";
            this.txtSiteDir.Size = new System.Drawing.Size(200, 21);
            this.txtSiteDir.TabIndex = 5;
            // 
            // btnSiteDir
            // 
            this.btnSiteDir.Location = new System.Drawing.Point(316, 79);
            this.btnSiteDir.Name = "btnSiteDir";
            this.btnSiteDir.Size = new System.Drawing.Size(54, 23);
            this.btnSiteDir.TabIndex = 6;
            this.btnSiteDir.Text = "浏览";
            this.btnSiteDir.UseVisualStyleBackColor = true;
            this.btnSiteDir.Click += new System.EventHandler(this.btnSiteDir_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(20, 113);
            this.label4.Name = "label4";
            this.label4.AutoSize = true;
            this.label4.Size = new System.Drawing.Size(80, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "端口：";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(110, 110);
            this.txtPort.Name = "txtPort";
            this.txtPort.Text = "80";
            this.txtPort.Size = new System.Drawing.Size(80, 21);
            this.txtPort.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(20, 143);
            this.label5.Name = "label5";
            this.label5.AutoSize = true;
            this.label5.Size = new System.Drawing.Size(80, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "默认文档：";
            // 
            // txtDefDoc
            // 
            this.txtDefDoc.Location = new System.Drawing.Point(110, 140);
            this.txtDefDoc.Name = "txtDefDoc";
            this.txtDefDoc.Size = new System.Drawing.Size(260, 21);
            this.txtDefDoc.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(20, 173);
            this.label6.Name = "label6";
            this.label6.AutoSize = true;
            this.label6.Size = new System.Drawing.Size(80, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "日志目录：";
            // 
            // txtLogDir
            // 
            this.txtLogDir.Location = new System.Drawing.Point(110, 170);
            this.txtLogDir.Name = "txtLogDir";
            this.txtLogDir.Size = new System.Drawing.Size(200, 21);
            this.txtLogDir.TabIndex = 12;
            // 
            // btnLogDir
            // 
            this.btnLogDir.Location = new System.Drawing.Point(316, 169);
            this.btnLogDir.Name = "btnLogDir";
            this.btnLogDir.Size = new System.Drawing.Size(54, 23);
            this.btnLogDir.TabIndex = 13;
            this.btnLogDir.Text = "浏览";
            this.btnLogDir.UseVisualStyleBackColor = true;
            this.btnLogDir.Click += new System.EventHandler(this.btnLogDir_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(110, 200);
            this.label7.Name = "label7";
            this.label7.AutoSize = true;
            this.label7.Size = new System.Drawing.Size(200, 12);
            this.label7.TabIndex = 14;
            this.label7.Text = "多个域名或默认文档用空格分开";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(110, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "创建";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(235, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AddSite
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 275);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnLogDir);
            this.Controls.Add(this.txtLogDir);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtDefDoc);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnSiteDir);
            this.Controls.Add(this.txtSiteDir);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新建站点";
            this.Load += new System.EventHandler(this.AddSite_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSiteDir;
        private System.Windows.Forms.Button btnSiteDir;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDefDoc;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLogDir;
        private System.Windows.Forms.Button btnLogDir;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
