namespace Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy
{
    partial class SecurityStrategyUI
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
            this.grpOper = new System.Windows.Forms.GroupBox();
            this.btnIPPolicy = new System.Windows.Forms.Button();
            this.grpLogs = new System.Windows.Forms.GroupBox();
            this.lstLogs = new System.Windows.Forms.ListBox();
            this.grpOper.SuspendLayout();
            this.grpLogs.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpOper
            // 
            this.grpOper.Controls.Add(this.btnIPPolicy);
            this.grpOper.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpOper.Location = new System.Drawing.Point(0, 0);
            this.grpOper.Name = "grpOper";
            this.grpOper.Size = new System.Drawing.Size(784, 60);
            this.grpOper.TabIndex = 0;
            this.grpOper.TabStop = false;
            this.grpOper.Text = "安全策略";
            // 
            // btnIPPolicy
            // 
            this.btnIPPolicy.Location = new System.Drawing.Point(12, 22);
            this.btnIPPolicy.Name = "btnIPPolicy";
            this.btnIPPolicy.Size = new System.Drawing.Size(97, 23);
            this.btnIPPolicy.TabIndex = 0;
            this.btnIPPolicy.Text = "IP安全策略";
            this.btnIPPolicy.UseVisualStyleBackColor = true;
            this.btnIPPolicy.Click += new System.EventHandler(this.btnIPPolicy_Click);
            // 
            // grpLogs
            // 
            this.grpLogs.Controls.Add(this.lstLogs);
            this.grpLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLogs.Location = new System.Drawing.Point(0, 60);
            this.grpLogs.Name = "grpLogs";
            this.grpLogs.Size = new System.Drawing.Size(784, 437);
            this.grpLogs.TabIndex = 1;
            this.grpLogs.TabStop = false;
            this.grpLogs.Text = "操作日志";
            // 
            // lstLogs
            // 
            this.lstLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLogs.FormattingEnabled = true;
            this.lstLogs.ItemHeight = 12;
            this.lstLogs.Location = new System.Drawing.Point(3, 17);
            this.lstLogs.Name = "lstLogs";
            this.lstLogs.Size = new System.Drawing.Size(778, 417);
            this.lstLogs.TabIndex = 0;
            // 
            // SecurityStrategyUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpLogs);
            this.Controls.Add(this.grpOper);
            this.Name = "SecurityStrategyUI";
            this.Size = new System.Drawing.Size(784, 497);
            this.Load += new System.EventHandler(this.SecurityStrategyUI_Load);
            this.grpOper.ResumeLayout(false);
            this.grpLogs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpOper;
        private System.Windows.Forms.Button btnIPPolicy;
        private System.Windows.Forms.GroupBox grpLogs;
        private System.Windows.Forms.ListBox lstLogs;
    }
}
