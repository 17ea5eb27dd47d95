/*
 * Backs up a folder from a dialog, either at once or as a stored timed task. Both paths first pass
 * CheckPath, which requires the source and target folders to exist. The immediate path hands the
 * folder's last name, the source path and the target path to db.fileBak and shows its result. The
 * timed path fills a TimingBackupInfo, saves it with db.InsertBackInfo and closes the form only
 * when that returns true.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 文件备份：把一个文件夹压缩到存放目录，立即执行或加为定时备份任务
    /// </summary>
    public partial class FileBackup : Form
    {
        private DB db = new DB();

        public FileBackup()
        {
            InitializeComponent();
            // A default task name is filled in, so the empty-name check in btnOK_Click passes
            // unless the user clears the box.
            txtName.Text = "文件夹备份";
        }

        private void btnFrom_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtFrom.Text = dialog.SelectedPath;
            }
        }

        private void btnTo_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtTo.Text = dialog.SelectedPath;
            }
        }

        private bool CheckPath()
        {
            // Both boxes are trimmed before the check, and a missing source or target folder gives
            // the same message and makes the caller stop.
            if (!Directory.Exists(txtFrom.Text.Trim()) || !Directory.Exists(txtTo.Text.Trim()))
            {
                MessageBox.Show("请选择要备份的文件夹和存放目录！");
                return false;
            }
            return true;
        }

        private void btnBakNow_Click(object sender, EventArgs e)
        {
            if (!CheckPath())
            {
                return;
            }
            // Trailing backslashes are stripped so that the last segment is the folder name. For
            // example, D:\www\site\ becomes D:\www\site and the name is site. A drive root D:\
            // becomes D:, LastIndexOf returns -1, and the name is D: itself.
            string from = txtFrom.Text.Trim().TrimEnd('\\');
            // 备份文件以文件夹名命名
            string name = from.Substring(from.LastIndexOf('\\') + 1);
            try
            {
                if (db.fileBak(name, from, txtTo.Text.Trim().TrimEnd('\\')))
                {
                    MessageBox.Show("备份成功！");
                }
                else
                {
                    MessageBox.Show("备份失败！");
                }
            }
            catch (Exception ex)
            {
                // An exception from the backup call is shown with its message rather than escaping
                // the click handler.
                MessageBox.Show("备份失败，错误信息为:" + ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty task name returns without any message, while a bad path shows one through
            // CheckPath.
            if (txtName.Text.Trim() == "" || !CheckPath())
            {
                return;
            }

            TimingBackupInfo model = new TimingBackupInfo();
            model.Name = txtName.Text.Trim();
            // 10：文件夹备份，DBName为要备份的文件夹，Command为存放目录
            model.DbType = 10;
            model.DBName = txtFrom.Text.Trim().TrimEnd('\\');
            model.Command = txtTo.Text.Trim();
            // Day maps to 0 and week to 1; any other case, including neither button being checked,
            // maps to 2.
            model.BackUpType = radDay.Checked ? 0 : (radWeek.Checked ? 1 : 2);
            model.ExecTime = dtpExecTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
            // StartTime records the moment the task is added, and EndTime is left empty.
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
