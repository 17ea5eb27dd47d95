/*
 * Dialog that lists the users of one database and sets a new password for the chosen one through
 * the DB service. The constructor stores the database type and name. The Load handler fills the
 * combo box with user names, taken from GetDbUser for MySQL and otherwise from a query on
 * sys.database_principals. The change button sends the selected name and the typed password to
 * ModifyDBPassword and closes the dialog only when that call reports success.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.WebServicesHelp;
namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    public partial class frmChangePwd : Form
    {
        private DatabaseType _DBType;
        private string _DBName;
        public frmChangePwd(DatabaseType type, string name)
        {
            _DBType = type;
            _DBName = name;
            InitializeComponent();
        }
        private void btnChangePwd_Click(object sender, EventArgs e)
        {
            // Only input that is blank after trimming is rejected; the password is sent untrimmed,
            // so leading or trailing spaces are kept.
            if (txtPwd.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入一个新的密码", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPwd.Focus();
            }
            else
            {
                DB service = new DB();
                if (service.ModifyDBPassword(_DBType, cboDBName.GetItemText(cboDBName.SelectedItem), txtPwd.Text))
                {
                    System.Windows.Forms.MessageBox.Show("修改成功");
                    this.Close();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("修改失败");
                }
                // Also runs after a failure, so the password box is empty before a retry.
                txtPwd.Text = string.Empty;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmChangePwd_Load(object sender, EventArgs e)
        {
            DB service = new DB();
            if (_DBType == DatabaseType.MySQL)
            {
                ArrayList Alist = service.GetDbUser(_DBName);
                if (Alist != null)
                    cboDBName.DataSource = Alist;
            }
            else
            {
                DataTable dt=service.GetDataTable(_DBName, "select name from sys.database_principals where type in ('S','G','U','C','K')");
                cboDBName.DataSource = dt;
                cboDBName.DisplayMember = "name";
            }
            if (cboDBName.Items.Count > 0)
            {
                cboDBName.SelectedIndex = 0;
            }
        }
    }
}
