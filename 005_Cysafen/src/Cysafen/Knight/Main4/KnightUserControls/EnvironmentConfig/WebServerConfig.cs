/*
 * Dialog for one web server's port and default document and, when PHP is present, its upload
 * limit, upload switch and extensions, all read and written through IS. Load keeps the values it
 * reads in fields, and OK compares the edited text with them so that only changed settings are
 * written. The extension buttons act at once, apart from OK.
 */
using System;
using System.Windows.Forms;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    /// <summary>
    /// 站点高级设置：Web服务器的端口、默认文档，PHP的上传设置与扩展
    /// </summary>
    public partial class WebServerConfig : Form
    {
        private IS _Ins = new IS();

        /// <summary>
        /// Web服务器类型
        /// </summary>
        private WebSvrType _Type;

        private int _Port;
        private string _DefDoc;
        private string _UploadSize;
        private bool _FileUpload;

        /// <summary>
        /// IIS
        /// </summary>
        public WebServerConfig()
            : this(1)
        {
        }

        /// <summary>
        /// 1：IIS 2：Apache 3：Nginx
        /// </summary>
        public WebServerConfig(int type)
        {
            InitializeComponent();
            // type is 1-based while WebSvrType is cast from 0, so 1 maps to the enum's first
            // value, and that value's name then forms the title.
            _Type = (WebSvrType)(type - 1);
            this.Text = _Type + "高级设置";
            // The list holds the PhpExtend names exactly, which lets SetPhpExtend parse the
            // selected text back into the enum.
            cboPhpExtend.Items.AddRange(Enum.GetNames(typeof(PhpExtend)));
            cboPhpExtend.SelectedIndex = 0;
        }

        private void WebServerConfig_Load(object sender, EventArgs e)
        {
            _Port = _Ins.WebSvrPort(_Type);
            _DefDoc = _Ins.DefDocument(_Type);
            txtPort.Text = _Port.ToString();
            txtDefDoc.Text = _DefDoc;

            // 没有PHP时PHP设置不可用
            grpPhp.Enabled = _Ins.PhpExist(_Type);
            if (grpPhp.Enabled)
            {
                // A trailing M is trimmed so the box shows a bare number, e.g. "8M" becomes "8",
                // and _UploadSize keeps this trimmed text for the change test.
                _UploadSize = _Ins.PhpUploadMaxSize(_Type).TrimEnd('M', 'm');
                _FileUpload = _Ins.PhpFileCanUpload(_Type);
                txtUploadSize.Text = _UploadSize;
                chkFileUpload.Checked = _FileUpload;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int port;
            if (!int.TryParse(txtPort.Text.Trim(), out port) || port < 1 || port > 65535)
            {
                MessageBox.Show("请输入正确的端口号");
                txtPort.Focus();
                return;
            }
            int size = 0;
            // size is parsed only when the PHP group is enabled; otherwise it stays 0 and is never
            // used.
            if (grpPhp.Enabled && !int.TryParse(txtUploadSize.Text.Trim(), out size))
            {
                MessageBox.Show("请输入正确的上传文件大小");
                txtUploadSize.Focus();
                return;
            }

            // ok &= evaluates each call even after an earlier failure, so every changed setting is
            // tried, and any one failure makes the whole save report failure.
            bool ok = true;
            if (port != _Port)
            {
                ok &= _Ins.WebSvrPortEdt(_Type, port);
            }
            if (txtDefDoc.Text.Trim() != _DefDoc)
            {
                ok &= _Ins.DefDocumentEdt(_Type, txtDefDoc.Text.Trim());
            }
            if (grpPhp.Enabled)
            {
                // The change test compares text, so "08" against a stored "8" still writes the
                // value.
                if (txtUploadSize.Text.Trim() != _UploadSize)
                {
                    ok &= _Ins.PhpUploadMaxSizeSetting(_Type, size);
                }
                if (chkFileUpload.Checked != _FileUpload)
                {
                    ok &= _Ins.PhpFileUploadSetting(_Type, chkFileUpload.Checked);
                }
            }

            if (ok)
            {
                MessageBox.Show("设置成功，重启" + _Type + "服务器后生效");
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("设置失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 开启PHP扩展
        /// </summary>
        private void btnExtendOpen_Click(object sender, EventArgs e)
        {
            SetPhpExtend(true);
        }

        /// <summary>
        /// 关闭PHP扩展
        /// </summary>
        private void btnExtendClose_Click(object sender, EventArgs e)
        {
            SetPhpExtend(false);
        }

        /// <summary>
        /// Runs immediately through IS, apart from OK and Cancel, and a false result is reported as
        /// the extension being absent from php.ini.
        /// </summary>
        private void SetPhpExtend(bool open)
        {
            PhpExtend extend = (PhpExtend)Enum.Parse(typeof(PhpExtend), cboPhpExtend.Text);
            if (_Ins.PhpExtend(_Type, open, extend))
            {
                MessageBox.Show((open ? "开启" : "关闭") + cboPhpExtend.Text + "扩展成功");
            }
            else
            {
                MessageBox.Show("php.ini中没有" + cboPhpExtend.Text + "扩展");
            }
        }
    }
}
