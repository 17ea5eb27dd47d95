using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core.Ftp;
using Cysafen.Knight.InnerService;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 修改Serv-U的Ftp用户：用户名、密码、磁盘配额和主目录
    /// </summary>
    public partial class FtpUpdate : Form
    {
        private IS service = new IS();

        private FtpUser _User;

        public FtpUpdate(FtpUser user)
        {
            _User = user;
            InitializeComponent();
        }

        private void FtpUpdate_Load(object sender, EventArgs e)
        {
            txtUser.Text = _User.UserName;
            txtQuota.Text = _User.DiskQuota.ToString();
            txtDir.Text = _User.HomeDir;
        }

        private void btnDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtDir.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int quota;
            // 密码保存的是散列，不能读出，修改时须重新输入
            if (txtUser.Text.Trim() == "" || txtPwd.Text == "")
            {
                MessageBox.Show("请输入用户名和密码！");
                return;
            }
            if (!int.TryParse(txtQuota.Text.Trim(), out quota) || quota < 0)
            {
                MessageBox.Show("请输入正确的磁盘配额！");
                return;
            }
            if (!Directory.Exists(txtDir.Text.Trim()))
            {
                MessageBox.Show("请选择存在的主目录！");
                return;
            }
            if (txtUser.Text.Trim() != _User.UserName && ((InService)service).ExistFtpUser(txtUser.Text.Trim()))
            {
                MessageBox.Show("该ftp用户已存在！");
                return;
            }
            if (((InService)service).UpdateFtpUser(_User.UserName, txtUser.Text.Trim(), txtPwd.Text, quota, txtDir.Text.Trim()))
            {
                MessageBox.Show("修改成功");
                this.Close();
            }
            else
            {
                MessageBox.Show("修改失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
