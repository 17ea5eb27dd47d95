using System;
using System.Windows.Forms;

namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    /// <summary>
    /// 环境扫描结果中的一行：软件名称、版本、安装状态，以及安装/卸载/自定义安装按钮
    /// </summary>
    public partial class ucCheckConfigItem : UserControl
    {
        /// <summary>
        /// 安装按钮事件
        /// </summary>
        public EventHandler InstallFun;

        /// <summary>
        /// 卸载按钮事件
        /// </summary>
        public EventHandler UNInstallFun;

        /// <summary>
        /// 自定义安装按钮事件
        /// </summary>
        public EventHandler CustomInstall;

        public ucCheckConfigItem()
        {
            InitializeComponent();
        }

        // 扫描在后台线程中设置各属性，由控件所在线程执行
        private void Run(MethodInvoker fun)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(fun);
            }
            else
            {
                fun();
            }
        }

        /// <summary>
        /// 软件名称
        /// </summary>
        public string SetSoftName
        {
            set { Run(delegate { chkSoft.Text = value; }); }
        }

        /// <summary>
        /// 软件版本，多个版本以逗号分隔，供选择
        /// </summary>
        public string SetSoftVersion
        {
            set
            {
                Run(delegate
                {
                    cboVersion.Items.Clear();
                    if (!string.IsNullOrEmpty(value))
                    {
                        cboVersion.Items.AddRange(value.Split(','));
                        cboVersion.SelectedIndex = 0;
                    }
                    cboVersion.Enabled = cboVersion.Items.Count > 1;
                });
            }
        }

        /// <summary>
        /// 选中的版本
        /// </summary>
        public string GetSoftVersion
        {
            get
            {
                string version = string.Empty;
                Run(delegate { version = cboVersion.Text; });
                return version;
            }
        }

        /// <summary>
        /// 是否已安装
        /// </summary>
        public bool SetSoftStatus
        {
            set
            {
                Run(delegate
                {
                    labStatus.Text = value ? "已安装" : "未安装";
                    labStatus.ForeColor = value ? System.Drawing.Color.Green : System.Drawing.Color.Red;
                    btnInstall.Visible = !value;
                    btnUNInstall.Visible = value;
                    // 已安装的软件不参与一键安装
                    chkSoft.Checked = false;
                    chkSoft.Enabled = !value;
                });
            }
        }

        /// <summary>
        /// 是否显示自定义安装
        /// </summary>
        public bool SetCustomInstall
        {
            set { Run(delegate { btnCustomInstall.Visible = value; }); }
        }

        /// <summary>
        /// 是否选中（一键安装）
        /// </summary>
        public bool Checked
        {
            get
            {
                bool check = false;
                Run(delegate { check = chkSoft.Checked; });
                return check;
            }
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            if (InstallFun != null)
            {
                InstallFun(this, e);
            }
        }

        private void btnUNInstall_Click(object sender, EventArgs e)
        {
            if (UNInstallFun != null)
            {
                UNInstallFun(this, e);
            }
        }

        private void btnCustomInstall_Click(object sender, EventArgs e)
        {
            if (CustomInstall != null)
            {
                CustomInstall(this, e);
            }
        }
    }
}
