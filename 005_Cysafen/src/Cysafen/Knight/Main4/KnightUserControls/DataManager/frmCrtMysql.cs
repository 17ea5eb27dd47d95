/*
 * Dialog that checks a database name and an optional user, creates the MySQL database through IS,
 * and then creates that user for the new database when a user name was typed. Only the database
 * step decides the OK result; a failed user step just changes the message.
 */
using System;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.WebServicesHelp;
namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    /// <summary>
    /// 创建MySQL数据库（填了用户名时同时创建该库的用户）。库建好后 btnMysqlCrt.DialogResult 为 OK，
    /// DataManager 据此刷新列表。
    /// </summary>
    public partial class frmCrtMysql : Form
    {
        public frmCrtMysql()
        {
            InitializeComponent();
        }

        private void btnMysqlCrt_Click(object sender, EventArgs e)
        {
            string dbName = txtDbName.Text.Trim();
            string dbUser = txtDbUser.Text.Trim();
            if (dbName.Length == 0)
            {
                MessageBox.Show("请输入数据库名", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDbName.Focus();
                return;
            }
            // A password is required only when a user name is given, and the password is not
            // trimmed, so spaces count.
            if (dbUser.Length > 0 && txtDbPwd.Text.Length == 0)
            {
                MessageBox.Show("请输入用户密码", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtDbPwd.Focus();
                return;
            }
            IS service = new IS();
            if (!service.DataBaseCrt(DatabaseType.MySQL, dbName, 0, string.Empty, 0))
            {
                MessageBox.Show("创建失败");
                return;
            }
            btnMysqlCrt.DialogResult = DialogResult.OK;
            if (dbUser.Length > 0 && !service.DataBaseUserCrt(DatabaseType.MySQL, dbUser, txtDbPwd.Text, dbName))
            {
                MessageBox.Show("数据库创建成功，用户创建失败");
            }
            else
            {
                MessageBox.Show("创建成功");
            }
            // Setting the form's DialogResult closes the modal dialog with OK even when the user
            // step failed, because the database now exists.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
