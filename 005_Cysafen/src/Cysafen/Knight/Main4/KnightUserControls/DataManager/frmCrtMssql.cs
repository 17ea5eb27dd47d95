/*
 * Creates a SQL Server database through one shared IS service instance. Load fills the data-file
 * directory from the service, and btnPath lets the user pick another one. The create handler
 * checks the name, the path, and that a password comes with any user name. It then calls
 * DataBaseCrt with the sizes from the spin boxes, which allow 3 to 1048576 and default to 100.
 * Only if that succeeds does it call DataBaseUserCrt.
 */
using System;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.WebServicesHelp;
namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    /// <summary>
    /// 创建SQL Server数据库（数据文件目录、库和日志的最大大小；填了用户名时同时创建登录和用户）。
    /// 库建好后 btnDbCrt.DialogResult 为 OK，DataManager 据此刷新列表。
    /// </summary>
    public partial class frmCrtMssql : Form
    {
        private IS service = new IS();

        public frmCrtMssql()
        {
            InitializeComponent();
        }

        private void frmCrtMssql_Load(object sender, EventArgs e)
        {
            // 默认放在master库所在的目录
            try
            {
                // A failure is swallowed and leaves the path empty, so the check in btnDbCrt_Click
                // makes the user choose one.
                txtDbPath.Text = service.DataBasePath(DatabaseType.MsSQL);
            }
            catch (Exception)
            {
            }
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog {
                SelectedPath = txtDbPath.Text
            };
            if (DialogResult.OK == dialog.ShowDialog())
            {
                txtDbPath.Text = dialog.SelectedPath;
            }
        }

        private void btnDbCrt_Click(object sender, EventArgs e)
        {
            string dbName = txtDbName.Text.Trim();
            string dbUser = txtDbUser.Text.Trim();
            if (dbName.Length == 0)
            {
                MessageBox.Show("请输入数据库名", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDbName.Focus();
                return;
            }
            if (txtDbPath.Text.Trim().Length == 0)
            {
                MessageBox.Show("请选择数据库文件的存放路径", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The password is not trimmed, so spaces alone count as a password.
            if (dbUser.Length > 0 && txtDbPwd.Text.Length == 0)
            {
                MessageBox.Show("请输入用户密码", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDbPwd.Focus();
                return;
            }
            try
            {
                // The decimal values fit in int because the spin boxes cap them at 1048576; for
                // example, 100 is passed as 100.
                if (!service.DataBaseCrt(DatabaseType.MsSQL, dbName, (int)nudDbSize.Value, txtDbPath.Text.Trim(), (int)nudLogSize.Value))
                {
                    MessageBox.Show("创建失败");
                    return;
                }
                // Set once the database exists, before the user step, so the button reports OK
                // even when user creation fails.
                btnDbCrt.DialogResult = DialogResult.OK;
                // Because of short-circuit evaluation, no user is created when the user name is
                // empty.
                if (dbUser.Length > 0 && !service.DataBaseUserCrt(DatabaseType.MsSQL, dbUser, txtDbPwd.Text, dbName))
                {
                    MessageBox.Show("数据库创建成功，用户创建失败");
                }
                else
                {
                    MessageBox.Show("创建成功");
                }
                // Reached in both branches, closing the dialog with OK.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                // An exception thrown by DataBaseUserCrt also lands here, after the database was
                // created and btnDbCrt was already set to OK.
                MessageBox.Show("创建失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
