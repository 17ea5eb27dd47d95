namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    partial class AutoBakFtp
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
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnPath = new System.Windows.Forms.Button();
            this.grpType = new System.Windows.Forms.GroupBox();
            this.radDay = new System.Windows.Forms.RadioButton();
            this.radWeek = new System.Windows.Forms.RadioButton();
            this.radTime = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.dtpExecTime = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpType.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Size = new System.Drawing.Size(80, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "任务名称：";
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
            this.label2.Text = "备份目录：";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(110, 50);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(200, 21);
            this.txtPath.TabIndex = 3;
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(316, 49);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(54, 23);
            this.btnPath.TabIndex = 4;
            this.btnPath.Text = "浏览";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // grpType
            // 
            this.grpType.Controls.Add(this.radDay);
            this.grpType.Controls.Add(this.radWeek);
            this.grpType.Controls.Add(this.radTime);
            this.grpType.Location = new System.Drawing.Point(20, 80);
            this.grpType.Name = "grpType";
            this.grpType.Size = new System.Drawing.Size(350, 50);
            this.grpType.TabIndex = 5;
            this.grpType.TabStop = false;
            this.grpType.Text = "备份周期";
            // 
            // radDay
            // 
            this.radDay.Location = new System.Drawing.Point(15, 22);
            this.radDay.Name = "radDay";
            this.radDay.AutoSize = true;
            this.radDay.Checked = true;
            this.radDay.TabStop = true;
            this.radDay.Size = new System.Drawing.Size(50, 16);
            this.radDay.TabIndex = 6;
            this.radDay.Text = "按天";
            this.radDay.UseVisualStyleBackColor = true;
            // 
            // radWeek
            // 
            this.radWeek.Location = new System.Drawing.Point(90, 22);
            this.radWeek.Name = "radWeek";
            this.radWeek.AutoSize = true;
            this.radWeek.Size = new System.Drawing.Size(60, 16);
            this.radWeek.TabIndex = 7;
            this.radWeek.Text = "按星期";
            this.radWeek.UseVisualStyleBackColor = true;
            // 
            // radTime
            // 
            this.radTime.Location = new System.Drawing.Point(180, 22);
            this.radTime.Name = "radTime";
            this.radTime.AutoSize = true;
            this.radTime.Size = new System.Drawing.Size(70, 16);
            this.radTime.TabIndex = 8;
            this.radTime.Text = "指定时间";
            this.radTime.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(20, 148);
            this.label9.Name = "label9";
            this.label9.AutoSize = true;
            this.label9.Size = new System.Drawing.Size(80, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "执行时间：";
            // 
            // dtpExecTime
            // 
            this.dtpExecTime.Location = new System.Drawing.Point(110, 145);
            this.dtpExecTime.Name = "dtpExecTime";
            this.dtpExecTime.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpExecTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExecTime.Size = new System.Drawing.Size(180, 21);
            this.dtpExecTime.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(110, 185);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(235, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AutoBakFtp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 225);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dtpExecTime);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.grpType);
            this.Controls.Add(this.btnPath);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoBakFtp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ftp定时备份";
            this.grpType.ResumeLayout(false);
            this.grpType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.GroupBox grpType;
        private System.Windows.Forms.RadioButton radDay;
        private System.Windows.Forms.RadioButton radWeek;
        private System.Windows.Forms.RadioButton radTime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DateTimePicker dtpExecTime;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
