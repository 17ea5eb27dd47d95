/*
 * Restores web sites from a site backup file. Loading reads the file into a DataTable through
 * rs.restoreSiteInfo, shows five columns for each row and keeps the whole row in the item's Tag.
 * Restoring rebuilds a WebSiteInfo from each checked row and creates the site only when no site
 * with that name exists. _Type is passed to each site call.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Entity;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// IIS站点还原：读出站点列表备份文件，把勾选的、还不存在的站点重新创建
    /// </summary>
    public partial class IISSiteRestore : Form
    {
        private IS rs = new IS();

        /// <summary>
        /// The IIS-only columns are read only while this is IIS, so rows for any other type need
        /// not contain them.
        /// </summary>
        protected WebSvrType _Type = WebSvrType.IIS;

        public IISSiteRestore()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "db files(*.db)|*.db|All files (*.*)|*.*";
            dialog.Title = "请选择站点备份文件!";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = dialog.FileName;
                // Loading runs straight after a file is picked, so the list fills without pressing
                // the load button.
                btnLoad_Click(sender, e);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // The list is cleared first, so a missing file or a failed read leaves it empty
            // instead of showing the previous file's sites.
            lstSites.Items.Clear();
            if (!File.Exists(txtPath.Text.Trim()))
            {
                MessageBox.Show("请选择站点备份文件!");
                return;
            }
            try
            {
                DataTable dt = rs.restoreSiteInfo(txtPath.Text.Trim());
                foreach (DataRow dr in dt.Rows)
                {
                    ListViewItem item = new ListViewItem(new string[] { dr["Name"].ToString(), dr["SiteDir"].ToString(), dr["Domain"].ToString(), dr["Port"].ToString(), dr["DefDoc"].ToString() });
                    // The row is kept because restoring needs columns the list does not show, such
                    // as SiteLogDir and the IIS limits. Every item starts checked.
                    item.Tag = dr;
                    item.Checked = true;
                    lstSites.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取备份文件失败，错误信息为:" + ex.Message);
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (lstSites.CheckedItems.Count == 0)
            {
                MessageBox.Show("请选择要还原的站点!");
                return;
            }
            int done = 0;
            string failed = "";
            foreach (ListViewItem item in lstSites.CheckedItems)
            {
                DataRow dr = (DataRow)item.Tag;
                WebSiteInfo site = new WebSiteInfo();
                site.Name = dr["Name"].ToString();
                site.SiteDir = dr["SiteDir"].ToString();
                site.SiteLogDir = dr["SiteLogDir"].ToString();
                site.Domain = dr["Domain"].ToString();
                site.Port = Convert.ToInt32(dr["Port"]);
                site.SiteStatus = Convert.ToBoolean(dr["SiteStatus"]);
                site.DefDoc = dr["DefDoc"].ToString();
                if (_Type == WebSvrType.IIS)
                {
                    site.BandLimit = Convert.ToInt64(dr["BandLimit"]);
                    site.ConnLimit = Convert.ToInt64(dr["ConnLimit"]);
                    site.IsSingleAppPool = Convert.ToBoolean(dr["IsSingleAppPool"]);
                    site.NetVer = dr["NetVer"].ToString();
                }
                // SiteExist is evaluated first and short-circuits, so an existing site is never
                // passed to SiteCrt2. Existing sites, a false return from SiteCrt2 and any
                // exception all end up in the failed list.
                try
                {
                    // 已存在的站点不覆盖
                    if (!rs.SiteExist(_Type, site.Name) && rs.SiteCrt2(_Type, site))
                    {
                        // A site saved with SiteStatus false gets a separate SiteStatus call with
                        // false after it is created.
                        if (!site.SiteStatus)
                        {
                            rs.SiteStatus(_Type, site.Name, false);
                        }
                        done++;
                        continue;
                    }
                }
                catch (Exception)
                {
                }
                // Failed names are joined with trailing spaces. For example, with three checked
                // sites of which one already exists, done is 2 and failed holds that one name.
                failed += site.Name + " ";
            }
            if (failed == "")
            {
                MessageBox.Show("还原成功！共还原" + done + "个站点");
            }
            else
            {
                MessageBox.Show("还原了" + done + "个站点，以下站点已存在或还原失败：" + failed);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
