using System;
using System.Windows.Forms;
using Cysafen.Knight.Core.ResourcesCenter;

namespace Cysafen.Knight.Main4.KnightUserControls.ResourceCenter
{
    /// <summary>
    /// 下载设置：保存路径、安装模式、安装后是否删除安装文件（Config\DownloadSettings.xml）
    /// </summary>
    public partial class ConfigSettings : Form
    {
        private Downloads _Down = new Downloads();

        public ConfigSettings()
        {
            InitializeComponent();
        }

        private void ConfigSettings_Load(object sender, EventArgs e)
        {
            txtSavePath.Text = DownloadConfigSet.GetDefaultPath();
            rdoInstallNow.Checked = DownloadConfigSet.GetInstallMode() == "1";
            rdoInstallManual.Checked = !rdoInstallNow.Checked;
            chkDelete.Checked = DownloadConfigSet.GetDelsoftWareMode() == "1";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = txtSavePath.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtSavePath.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtSavePath.Text.Trim().Length == 0)
            {
                MessageBox.Show("请选择保存路径", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSavePath.Focus();
                return;
            }
            // 保存路径不存在时创建
            _Down.SetDownloadSettings(txtSavePath.Text.Trim(), rdoInstallNow.Checked ? "1" : "0", chkDelete.Checked ? "1" : "0");
            this.DialogResult = DialogResult.OK;
        }
    }
}
