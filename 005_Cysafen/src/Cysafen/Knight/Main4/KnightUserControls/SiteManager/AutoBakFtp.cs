using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// Ftp定时备份：在定时备份表里加一个任务，到时把Serv-U的配置文件复制到备份目录
    /// </summary>
    public partial class AutoBakFtp : Form
    {
        private DB db = new DB();

        public AutoBakFtp()
        {
            InitializeComponent();
            txtName.Text = "Ftp备份";
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim() == "" || !Directory.Exists(txtPath.Text.Trim()))
            {
                MessageBox.Show("请填写任务名称并选择备份目录！");
                return;
            }

            TimingBackupInfo model = new TimingBackupInfo();
            model.Name = txtName.Text.Trim();
            model.DBName = "Ftp";
            // 5：备份Ftp，Command为备份文件
            model.DbType = 5;
            model.Command = txtPath.Text.Trim().TrimEnd('\\') + "\\FtpBack.fkdb";
            model.BackUpType = radDay.Checked ? 0 : (radWeek.Checked ? 1 : 2);
            model.ExecTime = dtpExecTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
            model.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            model.EndTime = "";
            model.State = 0;
            model.IsBackUp = 0;
            model.LocalBackup = 0;
            if (db.InsertBackInfo(model))
            {
                MessageBox.Show("定时备份任务添加成功！");
                this.Close();
            }
            else
            {
                MessageBox.Show("定时备份任务添加失败！");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
