using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 站点列表定时备份：在定时备份表里加一个任务，到时把该服务器的站点列表写入备份目录；
    /// AutoBakFtp用它备份Serv-U的配置文件
    /// </summary>
    public partial class AutoBackSite : Form
    {
        private DB db = new DB();

        /// <summary>
        /// "IIS"、"Apache" 或 "Nginx"（AutoBakFtp为"Ftp"）
        /// </summary>
        protected string _Enode;

        public AutoBackSite(string enode)
        {
            _Enode = enode;
            InitializeComponent();
        }

        private void AutoBackSite_Load(object sender, EventArgs e)
        {
            this.Text = Subject + "定时备份";
            txtName.Text = Subject + "备份";
        }

        /// <summary>
        /// 备份的对象，标题和默认任务名由它组成
        /// </summary>
        protected virtual string Subject
        {
            get { return _Enode + "站点列表"; }
        }

        /// <summary>
        /// 定时备份的对象类型：7 IIS站点，8 Apache站点，9 Nginx站点；-1 无效
        /// </summary>
        protected virtual int DbType
        {
            get
            {
                switch (_Enode)
                {
                    case "IIS":
                        return 7;
                    case "Apache":
                        return 8;
                    case "Nginx":
                        return 9;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// 备份文件名：站点列表备份直接写到这个文件，每次执行覆盖上一次
        /// </summary>
        protected virtual string BackFile
        {
            get { return _Enode + "WebListBak.db"; }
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
            int dbType = DbType;
            if (dbType < 0)
            {
                MessageBox.Show("请选择有效的服务器！");
                return;
            }
            if (txtName.Text.Trim() == "" || !Directory.Exists(txtPath.Text.Trim()))
            {
                MessageBox.Show("请填写任务名称并选择备份目录！");
                return;
            }

            TimingBackupInfo model = new TimingBackupInfo();
            model.Name = txtName.Text.Trim();
            model.DBName = _Enode;
            model.DbType = dbType;
            model.Command = txtPath.Text.Trim().TrimEnd('\\') + "\\" + BackFile;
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
