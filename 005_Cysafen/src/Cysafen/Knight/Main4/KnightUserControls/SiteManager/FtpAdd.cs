/*
 * Adds an FTP user, or edits one when the form is built through the protected constructor with an
 * existing user. _User sets the mode: null means add, and otherwise the form is prefilled and OK
 * sends the old name along with the new values. btnOK_Click checks, in order, the name and
 * password, the quota, the home folder and a name clash. It then makes one add or update call and
 * closes only on success.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core.Ftp;
using Cysafen.Knight.InnerService;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 添加Serv-U的Ftp用户；FtpUpdate用它修改用户：用户名、密码、磁盘配额和主目录
    /// </summary>
    public partial class FtpAdd : Form
    {
        private IS service = new IS();

        /// <summary>
        /// 修改时为所改的用户，添加时为null
        /// </summary>
        private FtpUser _User;

        public FtpAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 修改用户：显示其用户名、配额和主目录；密码保存的是散列，不能读出，修改时须重新输入
        /// </summary>
        protected FtpAdd(FtpUser user) : this()
        {
            // this() has already run InitializeComponent, so the boxes exist before they are
            // filled. The password box stays empty and has to be retyped, because OK rejects an
            // empty password.
            _User = user;
            this.Text = "修改Ftp用户";
            txtUser.Text = user.UserName;
            txtQuota.Text = user.DiskQuota.ToString();
            txtDir.Text = user.HomeDir;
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
            // The quota must parse as a non-negative integer: 100 and 0 pass, while -1, 12.5 and
            // an empty box are rejected.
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
            // The clash check is skipped when an edit keeps the same name, so a user can be saved
            // under its own name. Renaming onto another existing user is still refused.
            if ((_User == null || txtUser.Text.Trim() != _User.UserName) && ((InService)service).ExistFtpUser(txtUser.Text.Trim()))
            {
                MessageBox.Show("该ftp用户已存在！");
                return;
            }
            string verb = _User == null ? "添加" : "修改";
            bool done = _User == null
                ? ((InService)service).AddFTPUser(txtUser.Text.Trim(), txtPwd.Text, quota, txtDir.Text.Trim())
                : ((InService)service).UpdateFtpUser(_User.UserName, txtUser.Text.Trim(), txtPwd.Text, quota, txtDir.Text.Trim());
            if (done)
            {
                MessageBox.Show(verb + "成功");
                this.Close();
            }
            else
            {
                MessageBox.Show(verb + "失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
