/*
 * Dialog that reads and writes the chosen web server's Windows service start type in the
 * local-machine registry, and starts the service when auto-start is saved. The constructor maps
 * the server name to a service name, Load reads the Start value to set the check box, and OK
 * writes it back.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    /// <summary>
    /// Web服务器的服务是否随系统启动
    /// </summary>
    public partial class AutoStartWebService : Form
    {
        /// <summary>
        /// 服务的启动类型：注册表Services\服务名\Start，2：自动 3：手动
        /// </summary>
        private const string ServicesKeyPath = @"SYSTEM\CurrentControlSet\Services\";
        private const int AutoStart = 2;
        private const int DemandStart = 3;

        private IS _Ins = new IS();
        private Register _Reg = new Register(RegisterType.LocalMachine);

        /// <summary>
        /// 服务器名称
        /// </summary>
        private string _Name;

        /// <summary>
        /// 服务名称
        /// </summary>
        private string _ServiceName;

        /// <summary>
        /// name：IIS、Apache、Nginx
        /// </summary>
        public AutoStartWebService(string name)
        {
            InitializeComponent();
            _Name = name;
            // Names other than these three leave _ServiceName null.
            switch (name)
            {
                case "IIS":
                    _ServiceName = "W3SVC";
                    break;
                case "Apache":
                    _ServiceName = "Apache2.2";
                    break;
                case "Nginx":
                    _ServiceName = "nginx";
                    break;
            }
            this.Text = name + "定时启动";
            chkAutoStart.Text = "开机时自动启动" + name + "服务器";
        }

        private void AutoStartWebService_Load(object sender, EventArgs e)
        {
            // The demand-start value is passed as the default text, and the box is checked only
            // when the value read equals "2".
            chkAutoStart.Checked = _Reg.GetRegVal(ServicesKeyPath + _ServiceName, "Start", DemandStart.ToString()) == AutoStart.ToString();
        }

        /// <summary>
        /// 保存启动类型，自动启动时同时启动服务
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The start type is saved before any start attempt, so a failed start still leaves
            // auto-start set, as the failure message reports.
            _Reg.SetRegVal(ServicesKeyPath + _ServiceName, "Start", chkAutoStart.Checked ? AutoStart : DemandStart, RegistryValueKind.DWord);
            // Clearing the box only saves manual start: the running service is not stopped, and
            // the dialog closes without an OK result.
            if (!chkAutoStart.Checked)
            {
                this.Close();
                return;
            }
            if (_Ins.OsSvrStart(_ServiceName))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("已设置为自动启动，启动" + _Name + "服务失败");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
