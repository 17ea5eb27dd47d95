namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    partial class UpdateSitesInfo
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
            this.colFile = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.lstFiles = new System.Windows.Forms.ListView();
            this.labCount = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // colFile
            // 
            this.colFile.Text = "文件";
            this.colFile.Width = 380;
            // 
            // colTime
            // 
            this.colTime.Text = "修改时间";
            this.colTime.Width = 130;
            // 
            // lstFiles
            // 
            this.lstFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFile,
            this.colTime});
            this.lstFiles.Location = new System.Drawing.Point(9, 8);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.FullRowSelect = true;
            this.lstFiles.GridLines = true;
            this.lstFiles.Size = new System.Drawing.Size(528, 309);
            this.lstFiles.TabIndex = 2;
            this.lstFiles.UseCompatibleStateImageBehavior = false;
            this.lstFiles.View = System.Windows.Forms.View.Details;
            // 
            // labCount
            // 
            this.labCount.Location = new System.Drawing.Point(9, 330);
            this.labCount.Name = "labCount";
            this.labCount.AutoSize = true;
            this.labCount.Size = new System.Drawing.Size(300, 12);
            this.labCount.TabIndex = 3;
            this.labCount.Text = "";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(462, 325);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // UpdateSitesInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(545, 360);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labCount);
            this.Controls.Add(this.lstFiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateSitesInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "当天修改的网站文件";
            this.Load += new System.EventHandler(this.UpdateSitesInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ColumnHeader colFile;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.ListView lstFiles;
        private System.Windows.Forms.Label labCount;
        private System.Windows.Forms.Button btnClose;
    }
}
