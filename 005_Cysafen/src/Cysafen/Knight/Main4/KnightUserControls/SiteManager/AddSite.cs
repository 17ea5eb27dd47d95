using System;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Entity;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 新建站点：在右键的服务器（IIS、Apache、Nginx）上创建站点
    /// </summary>
    public partial class AddSite : Form
    {
        private IS rs = new IS();

        /// <summary>
        /// 右键的根节点（"IIS"、"Apache"、"Nginx"），即新站点所在的服务器
        /// </summary>
        public string CreateEnode = null;

        /// <summary>
        /// 最后加载的站点，用它的默认文档和端口预填；为null时用默认值
        /// </summary>
        public WebSiteInfo siteManger = null;

        /// <summary>
        /// 站点创建成功前为true；为false时调用方重新加载站点树
        /// </summary>
        public bool _IsCreate = true;

        public AddSite()
        {
            InitializeComponent();
        }

        private WebSvrType SvrType
        {
            get { return (WebSvrType)Enum.Parse(typeof(WebSvrType), CreateEnode); }
        }

        private void AddSite_Load(object sender, EventArgs e)
        {
            this.Text = "新建" + CreateEnode + "站点";
            if (siteManger != null)
            {
                txtDefDoc.Text = siteManger.DefDoc;
                txtPort.Text = siteManger.Port.ToString();
            }
            else
            {
                txtDefDoc.Text = "index.html index.htm index.php default.aspx";
            }
        }

        /// <summary>
        /// 站点名称改变时，站点目录取环境配置里设置的默认创建路径加站点名
        /// </summary>
        private string DefaultSiteDir(string name)
        {
            string path = rs.GetSiteDefaultPath(SvrType);
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            return path.TrimEnd('\\') + "\\" + name;
        }

        private void btnSiteDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtSiteDir.Text = dialog.SelectedPath;
            }
        }

        private void btnLogDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtLogDir.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            int port;
            if (name == "")
            {
                MessageBox.Show("请输入站点名称！");
                return;
            }
            if (!int.TryParse(txtPort.Text.Trim(), out port) || port <= 0 || port > 65535)
            {
                MessageBox.Show("请输入正确的端口！");
                return;
            }
            if (txtSiteDir.Text.Trim() == "")
            {
                txtSiteDir.Text = DefaultSiteDir(name);
                if (txtSiteDir.Text == "")
                {
                    MessageBox.Show("请选择站点目录！");
                    return;
                }
            }
            WebSiteInfo site = new WebSiteInfo();
            site.Name = name;
            site.Domain = txtDomain.Text.Trim() == "" ? name : txtDomain.Text.Trim();
            site.SiteDir = txtSiteDir.Text.Trim();
            // 没有指定日志目录时，日志放在站点目录
            site.SiteLogDir = txtLogDir.Text.Trim() == "" ? site.SiteDir : txtLogDir.Text.Trim();
            site.DefDoc = txtDefDoc.Text.Trim();
            site.Port = port;
            site.SiteStatus = true;

            try
            {
                if (rs.SiteExist(SvrType, name))
                {
                    MessageBox.Show("此站点已存在！");
                    return;
                }
                if (!Directory.Exists(site.SiteDir))
                {
                    Directory.CreateDirectory(site.SiteDir);
                }
                if (!Directory.Exists(site.SiteLogDir))
                {
                    Directory.CreateDirectory(site.SiteLogDir);
                }
                if (rs.SiteCrt2(SvrType, site))
                {
                    rs.WriteSiteManger(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), site.Name, "http://" + site.Domain.Split(' ')[0] + (port == 80 ? "" : ":" + port));
                    _IsCreate = false;
                    MessageBox.Show("站点创建成功！");
                    this.DialogResult = DialogResult.OK;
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
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
