using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.InnerService;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 添加Serv-U的Ftp用户
    /// </summary>
    public partial class FtpAdd : Form
    {
        private IS service = new IS();

        public FtpAdd()
        {
            InitializeComponent();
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
            if (((InService)service).ExistFtpUser(txtUser.Text.Trim()))
            {
                MessageBox.Show("该ftp用户已存在！");
                return;
            }
            if (((InService)service).AddFTPUser(txtUser.Text.Trim(), txtPwd.Text, quota, txtDir.Text.Trim()))
            {
                MessageBox.Show("添加成功");
                this.Close();
            }
            else
            {
                MessageBox.Show("添加失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
