namespace Cysafen.Knight.Main4.KnightUserControls.ResourceCenter
{
    partial class ucResourceCenter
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
            this.installsoftwarewebB = new System.Windows.Forms.WebBrowser();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // installsoftwarewebB
            // 
            this.installsoftwarewebB.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.installsoftwarewebB.Location = new System.Drawing.Point(0, 12);
            this.installsoftwarewebB.MinimumSize = new System.Drawing.Size(20, 20);
            this.installsoftwarewebB.Name = "installsoftwarewebB";
            this.installsoftwarewebB.Size = new System.Drawing.Size(784, 485);
            this.installsoftwarewebB.TabIndex = 4;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // ucResourceCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.installsoftwarewebB);
            this.Name = "ucResourceCenter";
            this.Load += new System.EventHandler(this.ucResourceCenter_Load);
            this.Controls.SetChildIndex(this.installsoftwarewebB, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser installsoftwarewebB;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
