namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    partial class PHPPattern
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
            this.rdoZendServerCE = new System.Windows.Forms.RadioButton();
            this.rdoPHP = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoZendServerCE);
            this.groupBox1.Controls.Add(this.rdoPHP);
            this.groupBox1.Location = new System.Drawing.Point(10, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(252, 78);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "PHP安装方式";
            // 
            // rdoZendServerCE
            // 
            this.rdoZendServerCE.AutoSize = true;
            this.rdoZendServerCE.Location = new System.Drawing.Point(20, 48);
            this.rdoZendServerCE.Name = "rdoZendServerCE";
            this.rdoZendServerCE.Size = new System.Drawing.Size(173, 16);
            this.rdoZendServerCE.TabIndex = 1;
            this.rdoZendServerCE.Text = "ZendServerCE (FastCGI方式)";
            this.rdoZendServerCE.UseVisualStyleBackColor = true;
            // 
            // rdoPHP
            // 
            this.rdoPHP.AutoSize = true;
            this.rdoPHP.Checked = true;
            this.rdoPHP.Location = new System.Drawing.Point(20, 22);
            this.rdoPHP.Name = "rdoPHP";
            this.rdoPHP.Size = new System.Drawing.Size(113, 16);
            this.rdoPHP.TabIndex = 0;
            this.rdoPHP.TabStop = true;
            this.rdoPHP.Text = "PHP (ISAPI方式)";
            this.rdoPHP.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(205, 93);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(57, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PHPPattern
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 126);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PHPPattern";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择PHP安装方式";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoZendServerCE;
        private System.Windows.Forms.RadioButton rdoPHP;
        private System.Windows.Forms.Button btnOK;
    }
}
