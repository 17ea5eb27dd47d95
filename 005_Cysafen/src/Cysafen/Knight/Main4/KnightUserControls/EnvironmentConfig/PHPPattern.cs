/*
 * Dialog that lets the caller pick how PHP is installed on IIS and exposes the choice in the
 * public _PHPPattern field, which stays "PHP" unless ZendServerCE is selected when OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    /// <summary>
    /// IIS上PHP的安装方式
    /// </summary>
    public partial class PHPPattern : Form
    {
        /// <summary>
        /// 安装的软件名称：PHP(ISAPI) 或 ZendServerCE(FastCGI)
        /// </summary>
        public string _PHPPattern = "PHP";

        public PHPPattern()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _PHPPattern = rdoZendServerCE.Checked ? "ZendServerCE" : "PHP";
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
