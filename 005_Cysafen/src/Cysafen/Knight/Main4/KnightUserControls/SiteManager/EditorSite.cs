using System;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Entity;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 站点编辑：修改所选站点的名称、目录、端口、日志目录、域名和默认文档
    /// </summary>
    public partial class EditorSite : Form
    {
        private IS rs = new IS();

        private readonly OperControl _Oper = new OperControl();

        /// <summary>
        /// 站点所在的服务器（"IIS"、"Apache"、"Nginx"）
        /// </summary>
        public string NodeFather = null;

        /// <summary>
        /// 所选站点；加载时按它的名称重新读取站点信息
        /// </summary>
        public WebSiteInfo siteManger = null;

        public EditorSite()
        {
            InitializeComponent();
        }

        private WebSvrType SvrType
        {
            get { return (WebSvrType)Enum.Parse(typeof(WebSvrType), NodeFather); }
        }

        private void EditorSite_Load(object sender, EventArgs e)
        {
            if (siteManger == null || NodeFather == null)
            {
                MessageBox.Show("请选择有效的站点！");
                this.Close();
                return;
            }
            siteManger = rs.SiteInfo(SvrType, siteManger.Name);
            txtName.Text = siteManger.Name;
            txtSiteDir.Text = siteManger.SiteDir;
            txtPort.Text = siteManger.Port.ToString();
            txtLogDir.Text = siteManger.SiteLogDir;
            _Oper.siteStringToArrayEditorSite(lstDomain, siteManger.Domain ?? "", null);
            _Oper.siteStringToArrayEditorSite(lstDefDoc, siteManger.DefDoc ?? "", null);
        }

        private void AddItem(ListBox list, TextBox text)
        {
            string item = text.Text.Trim();
            if (item != "" && !list.Items.Contains(item))
            {
                list.Items.Add(item);
            }
            text.Text = "";
        }

        private void btnAddDomain_Click(object sender, EventArgs e)
        {
            AddItem(lstDomain, txtDomain);
        }

        private void btnDelDomain_Click(object sender, EventArgs e)
        {
            if (lstDomain.SelectedIndex >= 0)
            {
                lstDomain.Items.RemoveAt(lstDomain.SelectedIndex);
            }
        }

        private void btnAddDefDoc_Click(object sender, EventArgs e)
        {
            AddItem(lstDefDoc, txtDefDoc);
        }

        private void btnDelDefDoc_Click(object sender, EventArgs e)
        {
            if (lstDefDoc.SelectedIndex >= 0)
            {
                lstDefDoc.Items.RemoveAt(lstDefDoc.SelectedIndex);
            }
        }

        /// <summary>
        /// 列表项用空格连起来，与站点信息里的写法一致
        /// </summary>
        private static string Join(ListBox list)
        {
            string[] items = new string[list.Items.Count];
            list.Items.CopyTo(items, 0);
            return string.Join(" ", items);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int port;
            if (txtName.Text.Trim() == "" || txtSiteDir.Text.Trim() == "")
            {
                MessageBox.Show("站点名称和站点目录不能为空！");
                return;
            }
            if (!int.TryParse(txtPort.Text.Trim(), out port) || port <= 0 || port > 65535)
            {
                MessageBox.Show("请输入正确的端口！");
                return;
            }
            if (lstDomain.Items.Count == 0 || lstDefDoc.Items.Count == 0)
            {
                MessageBox.Show("请至少添加一个域名和一个默认文档！");
                return;
            }

            string oldName = siteManger.Name;
            siteManger.Name = txtName.Text.Trim();
            siteManger.SiteDir = txtSiteDir.Text.Trim();
            siteManger.Port = port;
            siteManger.SiteLogDir = txtLogDir.Text.Trim();
            siteManger.Domain = Join(lstDomain);
            siteManger.DefDoc = Join(lstDefDoc);
            try
            {
                if (rs.SiteEdt(SvrType, oldName, siteManger))
                {
                    MessageBox.Show("修改成功！");
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    siteManger.Name = oldName;
                    MessageBox.Show("修改失败！");
                }
            }
            catch (Exception ex)
            {
                siteManger.Name = oldName;
                MessageBox.Show("修改失败，错误信息为:" + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
