using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Entity;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 创建dz X2论坛站点：解压论坛程序包到站点目录，建MySQL库和用户，再建IIS站点
    /// </summary>
    public partial class CreateDZ : Form
    {
        private IS rs = new IS();

        private DB db = new DB();

        /// <summary>
        /// 论坛站点创建完成后为true，调用方据此重新加载站点树
        /// </summary>
        public bool _IsCencel = false;

        public CreateDZ()
        {
            InitializeComponent();
        }

        private void btnZip_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "zip files(*.zip)|*.zip|All files (*.*)|*.*";
            dialog.Title = "请选择dz论坛程序包!";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtZip.Text = dialog.FileName;
            }
        }

        private void btnSiteDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtSiteDir.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int port;
            if (!File.Exists(txtZip.Text.Trim()))
            {
                MessageBox.Show("请选择dz论坛程序包！");
                return;
            }
            if (txtName.Text.Trim() == "" || txtSiteDir.Text.Trim() == "" || txtDbName.Text.Trim() == "" || txtDbUser.Text.Trim() == "" || txtDbPwd.Text == "")
            {
                MessageBox.Show("请填写站点名称、站点目录和数据库信息！");
                return;
            }
            if (!int.TryParse(txtPort.Text.Trim(), out port) || port <= 0 || port > 65535)
            {
                MessageBox.Show("请输入正确的端口！");
                return;
            }

            WebSiteInfo site = new WebSiteInfo();
            site.Name = txtName.Text.Trim();
            site.Domain = txtDomain.Text.Trim() == "" ? site.Name : txtDomain.Text.Trim();
            site.SiteDir = txtSiteDir.Text.Trim();
            site.SiteLogDir = site.SiteDir;
            site.DefDoc = "index.php index.html forum.php";
            site.Port = port;
            site.SiteStatus = true;
            try
            {
                labMsg.Text = "正在解压论坛程序...";
                labMsg.Refresh();
                if (!rs.UnZip(txtZip.Text.Trim(), site.SiteDir))
                {
                    MessageBox.Show("解压论坛程序失败！");
                    return;
                }
                labMsg.Text = "正在创建数据库...";
                labMsg.Refresh();
                if (!rs.DataBaseExists(DatabaseType.MySQL, txtDbName.Text.Trim()) && !rs.DataBaseCrt(DatabaseType.MySQL, txtDbName.Text.Trim(), 0, "", 0))
                {
                    MessageBox.Show("创建数据库失败！");
                    return;
                }
                if (!rs.DataBaseUserCrt(DatabaseType.MySQL, txtDbUser.Text.Trim(), txtDbPwd.Text, txtDbName.Text.Trim()))
                {
                    MessageBox.Show("创建数据库用户失败！");
                    return;
                }
                db.AutoDbCrt(DatabaseType.MySQL, site.Name, txtDbName.Text.Trim(), txtDbUser.Text.Trim(), txtDbPwd.Text);
                labMsg.Text = "正在创建站点...";
                labMsg.Refresh();
                if (rs.SiteCrt2(WebSvrType.IIS, site))
                {
                    _IsCencel = true;
                    MessageBox.Show("论坛站点创建成功！请访问站点完成dz论坛的安装");
                    this.Close();
                }
                else
                {
                    MessageBox.Show("站点创建失败！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("站点创建失败，错误信息为:" + ex.Message);
            }
            labMsg.Text = "";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
