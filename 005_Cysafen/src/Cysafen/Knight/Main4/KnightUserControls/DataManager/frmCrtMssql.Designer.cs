namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    partial class frmCrtMssql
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPath = new System.Windows.Forms.Button();
            this.nudLogSize = new System.Windows.Forms.NumericUpDown();
            this.nudDbSize = new System.Windows.Forms.NumericUpDown();
            this.txtDbPath = new System.Windows.Forms.TextBox();
            this.txtDbPwd = new System.Windows.Forms.TextBox();
            this.txtDbUser = new System.Windows.Forms.TextBox();
            this.txtDbName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDbCrt = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDbSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPath);
            this.groupBox1.Controls.Add(this.nudLogSize);
            this.groupBox1.Controls.Add(this.nudDbSize);
            this.groupBox1.Controls.Add(this.txtDbPath);
            this.groupBox1.Controls.Add(this.txtDbPwd);
            this.groupBox1.Controls.Add(this.txtDbUser);
            this.groupBox1.Controls.Add(this.txtDbName);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(10, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(332, 228);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "创建数据库";
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(270, 65);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(34, 23);
            this.btnPath.TabIndex = 4;
            this.btnPath.Text = "...";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // nudLogSize
            // 
            this.nudLogSize.Location = new System.Drawing.Point(95, 145);
            this.nudLogSize.Maximum = new decimal(new int[] {
            1048576,
            0,
            0,
            0});
            this.nudLogSize.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudLogSize.Name = "nudLogSize";
            this.nudLogSize.Size = new System.Drawing.Size(100, 21);
            this.nudLogSize.TabIndex = 8;
            this.nudLogSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // nudDbSize
            // 
            this.nudDbSize.Location = new System.Drawing.Point(95, 106);
            this.nudDbSize.Maximum = new decimal(new int[] {
            1048576,
            0,
            0,
            0});
            this.nudDbSize.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudDbSize.Name = "nudDbSize";
            this.nudDbSize.Size = new System.Drawing.Size(100, 21);
            this.nudDbSize.TabIndex = 6;
            this.nudDbSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // txtDbPath
            // 
            this.txtDbPath.Location = new System.Drawing.Point(95, 67);
            this.txtDbPath.Name = "txtDbPath";
            this.txtDbPath.Size = new System.Drawing.Size(169, 21);
            this.txtDbPath.TabIndex = 3;
            // 
            // txtDbPwd
            // 
            this.txtDbPwd.Location = new System.Drawing.Point(230, 184);
            this.txtDbPwd.Name = "txtDbPwd";
            this.txtDbPwd.PasswordChar = '*';
            this.txtDbPwd.Size = new System.Drawing.Size(74, 21);
            this.txtDbPwd.TabIndex = 12;
            // 
            // txtDbUser
            // 
            this.txtDbUser.Location = new System.Drawing.Point(95, 184);
            this.txtDbUser.Name = "txtDbUser";
            this.txtDbUser.Size = new System.Drawing.Size(88, 21);
            this.txtDbUser.TabIndex = 10;
            // 
            // txtDbName
            // 
            this.txtDbName.Location = new System.Drawing.Point(95, 28);
            this.txtDbName.Name = "txtDbName";
            this.txtDbName.Size = new System.Drawing.Size(209, 21);
            this.txtDbName.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(189, 188);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "密码:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(32, 188);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "用户名:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 149);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "日志大小(M):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "库大小(M):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "存放路径:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "数据库名:";
            // 
            // btnDbCrt
            // 
            this.btnDbCrt.Location = new System.Drawing.Point(175, 243);
            this.btnDbCrt.Name = "btnDbCrt";
            this.btnDbCrt.Size = new System.Drawing.Size(57, 23);
            this.btnDbCrt.TabIndex = 1;
            this.btnDbCrt.Text = "创建";
            this.btnDbCrt.UseVisualStyleBackColor = true;
            this.btnDbCrt.Click += new System.EventHandler(this.btnDbCrt_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(285, 243);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(57, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCrtMssql
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(352, 277);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDbCrt);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCrtMssql";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建MSSQL数据库";
            this.Load += new System.EventHandler(this.frmCrtMssql_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDbSize)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.NumericUpDown nudLogSize;
        private System.Windows.Forms.NumericUpDown nudDbSize;
        private System.Windows.Forms.TextBox txtDbPath;
        private System.Windows.Forms.TextBox txtDbPwd;
        private System.Windows.Forms.TextBox txtDbUser;
        private System.Windows.Forms.TextBox txtDbName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnDbCrt;
        private System.Windows.Forms.Button btnCancel;
    }
}
