using System;
using System.IO;
using System.Windows.Forms;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 查询当天修改的网站文件：列出站点目录下今天修改过的文件
    /// </summary>
    public partial class UpdateSitesInfo : Form
    {
        private string _SitePath;

        public UpdateSitesInfo(string path)
        {
            _SitePath = path;
            InitializeComponent();
        }

        private void UpdateSitesInfo_Load(object sender, EventArgs e)
        {
            lstFiles.Items.Clear();
            if (string.IsNullOrEmpty(_SitePath) || !Directory.Exists(_SitePath))
            {
                labCount.Text = "站点目录不存在！";
                return;
            }
            foreach (string file in Directory.GetFiles(_SitePath, "*", SearchOption.AllDirectories))
            {
                DateTime time = File.GetLastWriteTime(file);
                if (time.Date == DateTime.Today)
                {
                    ListViewItem item = new ListViewItem(new string[] { file, time.ToString("yyyy-MM-dd HH:mm:ss") });
                    lstFiles.Items.Add(item);
                }
            }
            labCount.Text = "当天修改的文件：" + lstFiles.Items.Count + "个";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
