/*
 * Scans the machine for IIS, PHP, MySql, Serv-U and PHPMyAdmin, shows one ucCheckConfigItem row
 * per product, and lets the user install, uninstall or configure those products and start or stop
 * IIS. Each long action runs on its own BackgroundWorker. Button and row callbacks first set
 * shared fields (_InstallSoft, _BtnServerStatus, _Path) and then start a worker whose DoWork reads
 * them, so a field must be set before RunWorkerAsync is called. Install, uninstall, one-click
 * install and PHP custom install all end by starting bgwCheckConfig again, so the rows show the
 * new state. A one-second timer copies _Ins.GlobalMsg into labStatus while any worker is busy.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Cysafen.Knight.Core;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig
{
    /// <summary>
    /// IIS环境配置
    /// </summary>
    public partial class ucIISEnvironmentConfig : UserControl
    {
        /// <summary>
        /// 站点下拉列表
        /// </summary>
        private ComboBox _Cbo;
        /// <summary>
        /// 操作类
        /// </summary>
        private OperControl _Oper = new OperControl();
        /// <summary>
        /// 环境配置类
        /// </summary>
        private IS _Ins = new IS();
        /// <summary>
        /// IIS检测控件
        /// </summary>
        private ucCheckConfigItem _CheckIIS = null;
        /// <summary>
        /// PHP检测控件
        /// </summary>
        private ucCheckConfigItem _CheckPHP = null;
        /// <summary>
        /// MySql检测控件
        /// </summary>
        private ucCheckConfigItem _CheckMySql = null;
        /// <summary>
        /// Serv-U检测控件
        /// </summary>
        private ucCheckConfigItem _CheckFtp = null;
        /// <summary>
        /// PhpMyAdmin检测控件
        /// </summary>
        private ucCheckConfigItem _CheckPHPMyadmin = null;
        /// <summary>
        /// 检测控件坐标
        /// </summary>
        private Point _Point = new Point(40, 40);
        /// <summary>
        /// 是否已安装IIS
        /// </summary>
        private bool _IisIsInstall = false;

        /// <summary>
        /// 启动或停止或重启
        /// </summary>
        private int _BtnServerStatus = 0;
        /// <summary>
        /// 安装路径
        /// </summary>
        private string _Path = string.Empty;

        /// <summary>
        /// 文件夹浏览对象
        /// </summary>
        private FolderBrowserDialog browser = new FolderBrowserDialog();

        /// <summary>
        /// 安装软件
        /// </summary>
        private int _InstallSoft = 0;


        /// <summary>
        /// 构造函数
        /// </summary>
        public ucIISEnvironmentConfig()
        {
            InitializeComponent();
            // The designer gives labStatus the text "IIS" and labWebServerOperStatus the text
            // "label3". Both are blanked so nothing shows before the first scan or server-status
            // query.
            labStatus.Text = "";
            labWebServerOperStatus.Text = "";
            // The timer runs from construction. Its Tick only shows progress while a worker is
            // busy and otherwise clears labStatus. SetTimerStatus can stop or restart it.
            timer1.Start();
        }

        /// <summary>
        /// 站点下拉列表
        /// </summary>
        public ComboBox Cbo
        {
            // The getter is private and the setter public, so the owner hands the site ComboBox in
            // and only this control reads it. The scan and the one-click install use it to disable
            // and re-enable the list.
            private get { return _Cbo; }
            set { _Cbo = value; }
        }

        #region 事件、方法

        #region 扫描当前环境配置

        /// <summary>
        /// 扫描当前环境配置
        /// </summary>
        private void bgwCheckConfig_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. It first clears the previous result rows, hides every
            // follow-up control, disables the site list and shows the loading image, so nothing
            // else can be clicked while detection runs.
            _Oper.ClearControlFun(pnlCheckResult);
            _Oper.SetControlVisibleFun(label1, false);
            _Oper.SetControlVisibleFun(btnReCkeckConfig, false);
            _Oper.SetControlVisibleFun(btnOneInstall, false);
            _Oper.SetControlVisibleFun(groupBox2, false);
            _Oper.SetControlVisibleFun(llbPHPMyAdmin, false);
            _Oper.SetControlVisibleFun(llbSiteConfig, false);
            _Oper.SetControlEnabledFun(Cbo, false);
            _Oper.SetControlVisibleFun(picLoading, true);
            _Oper.SetControlVisibleFun(link_Gzip, false);

            // Products are checked in a fixed order: IIS, PHP, MySql, Serv-U, PHPMyAdmin.
            // labStatus names the current step.
            _Oper.SetControlTextFun(labStatus, "正在检测IIS是否安装...");
            // _IisIsInstall is shared state. InstallPHP, InstallPHPMyAdmin and PHPCustomInstall
            // refuse to run while it is false, so its value reflects the most recent scan that
            // reached this line.
            _IisIsInstall = _Ins.ExistIIS();
            // Each row is created only on the first scan and reused afterwards, so its location
            // and callbacks are set once. Later scans only refresh the version and status and add
            // the row again to the cleared panel.
            if (_CheckIIS == null)
            {
                _CheckIIS = new ucCheckConfigItem();
                _CheckIIS.SetSoftName = "IIS";
                _CheckIIS.Location = new Point(40, 0);
                _CheckIIS.InstallFun = new EventHandler(InstallIIS);
                // The install and uninstall callbacks of the IIS row both point to InstallIIS,
                // which only shows a message.
                _CheckIIS.UNInstallFun = new EventHandler(InstallIIS);
            }
            // Only an installed IIS gets a version on its row. A missing IIS keeps the server
            // group and the site-settings link hidden at this point.
            if (_IisIsInstall)
            {
                _CheckIIS.SetSoftVersion = _Ins.GetIISVersion();
            }
            else
            {
                _Oper.SetControlVisibleFun(groupBox2, false);
                _Oper.SetControlVisibleFun(llbSiteConfig, false);
            }
            _CheckIIS.SetSoftStatus = _IisIsInstall;
            _Oper.AddControlFun(pnlCheckResult, _CheckIIS);
            // The IIS service status is read on a thread-pool thread, so the scan moves on to the
            // next products without waiting. GetWebServerStatus sets the start, stop and restart
            // buttons to match.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetWebServerStatus));

            _Oper.SetControlTextFun(labStatus, "正在检测PHP是否安装...");
            bool isExist = _Ins.PhpExist(WebSvrType.IIS);
            if (_CheckPHP == null)
            {
                _CheckPHP = new ucCheckConfigItem();
                _CheckPHP.SetSoftName = "PHP";
                // Rows are stacked 51 pixels apart below the IIS row at Y=0, using the shared
                // _Point with X=40. PHP lands at 51, MySql at 102, Serv-U at 153 and PHPMyAdmin at
                // 204. Point is a struct, so each row gets its own copy of _Point.
                _Point.Y = _CheckIIS.Location.Y + 51;
                _CheckPHP.Location = _Point;
                _CheckPHP.InstallFun = new EventHandler(InstallPHP);
                _CheckPHP.UNInstallFun = new EventHandler(UNInstallPHP);
                // Only the PHP row gets a custom-install callback. It lets the user point at an
                // existing PHP folder instead of installing PHP.
                _CheckPHP.CustomInstall = new EventHandler(PHPCustomInstall);
            }
            _CheckPHP.SetSoftStatus = isExist;
            _Oper.AddControlFun(pnlCheckResult, _CheckPHP);
            // When PHP is missing, the row shows a default version and custom install is enabled.
            // When PHP is present, the row shows the detected version and custom install is turned
            // off.
            if (isExist)
            {
                _CheckPHP.SetSoftVersion = _Ins.PhpVersion(WebSvrType.IIS);
                _CheckPHP.SetCustomInstall = false;
            }
            else
            {
                _CheckPHP.SetSoftVersion = "5.2.17";
                _CheckPHP.SetCustomInstall = true;
            }


            _Oper.SetControlTextFun(labStatus, "正在检测MySql是否安装...");
            bool IsExist1 = _Ins.MySQLExist();
            if (_CheckMySql == null)
            {
                _CheckMySql = new ucCheckConfigItem();
                _CheckMySql.SetSoftName = "MySql";
                _Point.Y = _CheckPHP.Location.Y + 51;
                _CheckMySql.Location = _Point;
                _CheckMySql.InstallFun = new EventHandler(InstallMySql);
                _CheckMySql.UNInstallFun = new EventHandler(UNInstallMySql);
            }
            if (IsExist1)
            {
                _CheckMySql.SetSoftVersion = _Ins.MySqlVer();
            }
            else
            {
                // The MySql default lists two versions in one comma-separated string. The install
                // paths read the row's version through GetSoftVersion and pass it to SoftsInstall
                // as one array element.
                _CheckMySql.SetSoftVersion = "5.1.55,5.1.48";
            }
            _CheckMySql.SetSoftStatus = IsExist1;
            _Oper.AddControlFun(pnlCheckResult, _CheckMySql);


            _Oper.SetControlTextFun(labStatus, "正在检测Serv-U是否安装...");
            bool isExist2 = _Ins.FtpExist();
            if (_CheckFtp == null)
            {
                _CheckFtp = new ucCheckConfigItem();
                _CheckFtp.SetSoftName = "Serv-U";
                _Point.Y = _CheckMySql.Location.Y + 51;
                _CheckFtp.Location = _Point;
                _CheckFtp.InstallFun = new EventHandler(InstallFTP);
                _CheckFtp.UNInstallFun = new EventHandler(UNInstallFTP);
            }
            if (isExist2)
            {
                _CheckFtp.SetSoftVersion = _Ins.FtpVer();
            }
            else
            {
                _CheckFtp.SetSoftVersion = "6.4";
            }
            _CheckFtp.SetSoftStatus = isExist2;
            _Oper.AddControlFun(pnlCheckResult, _CheckFtp);

            _Oper.SetControlTextFun(labStatus, "正在检测PHPMyAdmin是否安装...");
            bool isExist3 = false;
            // PHPMyAdmin is only looked for when IIS is present. Without IIS it is reported as not
            // installed and its link stays hidden.
            if (_IisIsInstall)
            {
                isExist3 = _Ins.PhpMyAdminExist(WebSvrType.IIS);
            }
            if (_CheckPHPMyadmin == null)
            {
                _CheckPHPMyadmin = new ucCheckConfigItem();
                _CheckPHPMyadmin.SetSoftName = "PHPMyAdmin";
                _Point.Y = _CheckFtp.Location.Y + 51;
                _CheckPHPMyadmin.Location = _Point;
                _CheckPHPMyadmin.InstallFun = new EventHandler(InstallPHPMyAdmin);
                _CheckPHPMyadmin.UNInstallFun = new EventHandler(UNInstallPHPMyAdmin);
            }
            if (isExist3)
            {
                _CheckPHPMyadmin.SetSoftVersion = _Ins.PhpMyAdminVer();
                // The PHPMyAdmin link is shown only when PHPMyAdmin was found.
                _Oper.SetControlVisibleFun(llbPHPMyAdmin, true);
            }
            else
            {
                _CheckPHPMyadmin.SetSoftVersion = "3.3.10";
                _Oper.SetControlVisibleFun(llbPHPMyAdmin, false);
            }
            _CheckPHPMyadmin.SetSoftStatus = isExist3;
            _Oper.AddControlFun(pnlCheckResult, _CheckPHPMyadmin);


            // Detection is done: the step text is cleared, the follow-up controls are shown, the
            // site list is re-enabled and the loading image is hidden.
            _Oper.SetControlTextFun(labStatus, "");
            _Oper.SetControlVisibleFun(groupBox2, true);
            _Oper.SetControlVisibleFun(llbSiteConfig, true);
            _Oper.SetControlVisibleFun(btnReCkeckConfig, true);
            _Oper.SetControlVisibleFun(btnOneInstall, true);
            _Oper.SetControlEnabledFun(Cbo, true);
            _Oper.SetControlVisibleFun(picLoading, false);
            _Oper.SetControlVisibleFun(label1, true);
            // The Gzip link appears only when IIS was found.
            if (_IisIsInstall)
            {
                _Oper.SetControlVisibleFun(link_Gzip, true);
                _Oper.SetControlVisibleFun(llbSiteConfig, true);
                _Oper.SetControlVisibleFun(groupBox2, true);
            }
        }
        #endregion

        #region 一键安装

        /// <summary>
        /// 一键安装
        /// </summary>
        private void bgwOneInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            // Installs every checked product in turn on the worker thread, into the folder chosen
            // in btnOneInstall_Click (_Path). Controls that could start another job are disabled
            // first.
            _Oper.SetControlVisibleFun(picLoading, true);
            _Oper.SetControlEnabledFun(Cbo, false);
            _Oper.SetControlEnabledFun(pnlCheckResult, false);
            _Oper.SetControlEnabledFun(llbSiteConfig, false);
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            _Oper.SetControlEnabledFun(btnOneInstall, false);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, false);

            // IIS cannot be installed from here. A checked IIS row only produces a message, and
            // the other checked products still proceed.
            if (_CheckIIS.Checked)
            {
                MessageBox.Show("小骑士暂不支持IIS的安装和卸载");
            }

            if (_CheckPHP.Checked)
            {
                ArrayList dispNames = new ArrayList();
                // For PHP, the name passed to SoftsInstall comes from the PHPPattern dialog rather
                // than from a fixed string.
                dispNames.Add(GetPHPPattern());
                _Oper.SetControlTextFun(labStatus, "正在安装PHP...");
                // Each SoftsInstall call passes the IIS server type, a one-item name list, the
                // chosen folder, 0, and the row's version as a single-element array.
                _Ins.SoftsInstall(WebSvrType.IIS, dispNames, _Path, 0, new string[] { _CheckPHP.GetSoftVersion });
            }

            if (_CheckMySql.Checked)
            {
                ArrayList dispNames = new ArrayList();
                dispNames.Add("MySQL");
                _Oper.SetControlTextFun(labStatus, "正在安装MySql...");
                _Ins.SoftsInstall(WebSvrType.IIS, dispNames, _Path, 0, new string[] { _CheckMySql.GetSoftVersion });
            }

            if (_CheckFtp.Checked)
            {
                ArrayList dispNames = new ArrayList();
                dispNames.Add("Serv-U");
                _Oper.SetControlTextFun(labStatus, "正在安装Serv-U...");
                _Ins.SoftsInstall(WebSvrType.IIS, dispNames, _Path, 0, new string[] { _CheckFtp.GetSoftVersion });
            }

            if (_CheckPHPMyadmin.Checked)
            {
                ArrayList dispNames = new ArrayList();
                dispNames.Add("PhpMyAdmin");
                _Oper.SetControlTextFun(labStatus, "正在安装PHPMyAdmin...");
                _Ins.SoftsInstall(WebSvrType.IIS, dispNames, _Path, 0, new string[] { _CheckPHPMyadmin.GetSoftVersion });
                // After PHPMyAdmin is installed, FirewallPortRuleConfig is called with 1314 and
                // true. 1314 is the same number the PHPMyAdmin link uses as its local port.
                _Ins.FirewallPortRuleConfig(1314, true);
            }

            // Re-enables the controls disabled at the start. Cbo and picLoading are reset by the
            // rescan that RunWorkerCompleted starts.
            _Oper.SetControlEnabledFun(llbSiteConfig, true);
            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
            _Oper.SetControlEnabledFun(btnOneInstall, true);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, true);
            _Oper.SetControlEnabledFun(pnlCheckResult, true);
        }
        private void bgwOneInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the install. A rescan refreshes every row, so newly
            // installed products show their versions.
            bgwCheckConfig.RunWorkerAsync();
            labStatus.Text = "";
        }
        #endregion

        #region Web服务器操作
        /// <summary>
        /// Web服务器操作
        /// </summary>
        private void bgwWebServerOper_DoWork(object sender, DoWorkEventArgs e)
        {
            // _BtnServerStatus is set by the clicked button before the worker starts, and it picks
            // the action: 0 start, 1 stop, 2 restart. Any other value runs no action, but the
            // panel is still disabled and then re-enabled.
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            if (_BtnServerStatus == 0)
            {
                _Oper.SetControlTextFun(labWebServerOperStatus, "正在启动IIS服务器,请稍等...");
                // Button states change only when the call reports success. On failure the buttons
                // keep their previous state and no message is shown.
                if (_Ins.WebSvrStart(WebSvrType.IIS))
                {
                    _Oper.SetControlEnabledFun(btnStart, false);
                    _Oper.SetControlEnabledFun(btnStop, true);
                    _Oper.SetControlEnabledFun(btnReset, true);
                    MessageBox.Show("启动IIS服务器成功");
                }
            }
            else if (_BtnServerStatus == 1)
            {
                _Oper.SetControlTextFun(labWebServerOperStatus, "正在停止IIS服务器,请稍等...");
                if (_Ins.WebSvrStop(WebSvrType.IIS))
                {
                    _Oper.SetControlEnabledFun(btnStart, true);
                    _Oper.SetControlEnabledFun(btnStop, false);
                    _Oper.SetControlEnabledFun(btnReset, false);
                    MessageBox.Show("停止IIS服务器成功");
                }
            }
            else if (_BtnServerStatus == 2)
            {
                _Oper.SetControlTextFun(labWebServerOperStatus, "正在重启IIS服务器,请稍等...");
                // A restart leaves the enabled state of the start, stop and restart buttons as it
                // was.
                if (_Ins.WebSvrRestart(WebSvrType.IIS))
                {
                    MessageBox.Show("重启IIS服务器成功");
                }
            }
            // Whatever the outcome, the status text is cleared and the panel is re-enabled.
            _Oper.SetControlTextFun(labWebServerOperStatus, "");
            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
        }
        #endregion

        #region 扫描配置
        /// <summary>
        /// 扫描配置
        /// </summary>
        private void btnCheckConfig_Click(object sender, EventArgs e)
        {
            // The IsBusy check keeps a second click from calling RunWorkerAsync on a worker that
            // is already running, which BackgroundWorker rejects with an
            // InvalidOperationException.
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }

        /// <summary>
        /// This is the rescan button shown after a scan. It starts the same worker behind the same
        /// busy check.
        /// </summary>
        private void btnReCkeckConfig_Click(object sender, EventArgs e)
        {
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }
        #endregion

        #region 一键安装
        /// <summary>
        /// 一键安装
        /// </summary>
        private void btnOneInstall_Click(object sender, EventArgs e)
        {
            // The chosen folder is stored in _Path for bgwOneInstall_DoWork. Cancelling the dialog
            // starts nothing.
            browser.Description = "请选择一个文件夹一键安装环境";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                _Path = browser.SelectedPath;
                bgwOneInstall.RunWorkerAsync();
            }
        }
        #endregion

        #region 启动、停止、重启 WEB服务

        /// <summary>
        /// 启动IIS
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The click is ignored while a start, stop or restart is still running. Otherwise the
            // action code is stored before the worker starts, because DoWork reads it.
            if (bgwWebServerOper.IsBusy) return;
            _BtnServerStatus = 0;
            bgwWebServerOper.RunWorkerAsync();
        }
        /// <summary>
        /// 停止IIS
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (bgwWebServerOper.IsBusy) return;
            _BtnServerStatus = 1;
            bgwWebServerOper.RunWorkerAsync();
        }
        /// <summary>
        /// 重启IIS
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            if (bgwWebServerOper.IsBusy) return;
            _BtnServerStatus = 2;
            bgwWebServerOper.RunWorkerAsync();
        }

        #endregion

        #region 获取IIS启动状态
        /// <summary>
        /// 获取IIS启动状态
        /// </summary>
        private void GetWebServerStatus(object state)
        {
            // Runs on a thread-pool thread queued by the scan. The whole button panel is disabled
            // while the status is read. Afterwards a running server enables stop and restart, and
            // a stopped one enables only start.
            _Oper.SetControlTextFun(this.labWebServerOperStatus, "正在获取IIS服务状态...");
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            bool status = _Ins.WebSvrStatus(WebSvrType.IIS);
            if (status)
            {
                _Oper.SetControlEnabledFun(btnStart, false);
                _Oper.SetControlEnabledFun(btnStop, true);
                _Oper.SetControlEnabledFun(btnReset, true);
            }
            else
            {
                _Oper.SetControlEnabledFun(btnStart, true);
                _Oper.SetControlEnabledFun(btnStop, false);
                _Oper.SetControlEnabledFun(btnReset, false);
            }
            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
            _Oper.SetControlTextFun(labWebServerOperStatus, "");
        }
        #endregion

        #region 软件安装操作

        #region 安装PHP
        /// <summary>
        /// 安装PHP
        /// </summary>
        private void InstallPHP(object sender, EventArgs e)
        {
            // PHP needs IIS, so the last scan's _IisIsInstall gates this path. _InstallSoft=0
            // tells bgwInstallSoft_DoWork to install PHP.
            if (!_IisIsInstall)
            {
                MessageBox.Show("请首先安装IIS服务器");
                return;
            }
            _InstallSoft = 0;
            browser.Description = "请选择一个文件夹安装PHP";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                _Path = browser.SelectedPath;
                picLoading.Visible = true;
                labStatus.Text = "正在安装PHP...";
                // The chosen folder goes to _Path. picLoading and labStatus are set here on the UI
                // thread before the worker starts.
                bgwInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        #region 安装Mysql
        /// <summary>
        /// 安装Mysql
        /// </summary>
        private void InstallMySql(object sender, EventArgs e)
        {
            // The _InstallSoft codes are shared by the install and uninstall workers: 0 PHP, 1
            // MySql, 2 Serv-U, 3 PHPMyAdmin. MySql installs without an IIS check.
            _InstallSoft = 1;
            browser.Description = "请选择一个文件夹安装MySql";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                _Path = browser.SelectedPath;
                picLoading.Visible = true;
                labStatus.Text = "正在安装MySql...";
                bgwInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        #region 安装FTP
        /// <summary>
        /// 安装FTP
        /// </summary>
        private void InstallFTP(object sender, EventArgs e)
        {
            // Serv-U also installs without checking for IIS.
            _InstallSoft = 2;
            browser.Description = "请选择一个文件夹安装Serv-U";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                _Path = browser.SelectedPath;
                picLoading.Visible = true;
                labStatus.Text = "正在安装Serv-U...";
                bgwInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        #region 安装PhpMyAdmin
        /// <summary>
        /// 安装PhpMyAdmin
        /// </summary>
        private void InstallPHPMyAdmin(object sender, EventArgs e)
        {
            // PHPMyAdmin, like PHP, requires that the last scan found IIS.
            if (!_IisIsInstall)
            {
                MessageBox.Show("请首先安装IIS服务器");
                return;
            }
            _InstallSoft = 3;
            browser.Description = "请选择一个文件夹安装PHPMyAdmin";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                _Path = browser.SelectedPath;
                picLoading.Visible = true;
                labStatus.Text = "正在安装PHPMyAdmin...";
                bgwInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        private void bgwInstallSoft_DoWork(object sender, DoWorkEventArgs e)
        {
            // Maps _InstallSoft to the name and version passed to SoftsInstall. For code 0 the
            // PHPPattern dialog picks the name. Any code outside 0 to 3 leaves both strings empty.
            string SoftName = string.Empty;
            string SoftVersion = string.Empty;
            switch (_InstallSoft)
            {
                case 0:
                    SoftName = GetPHPPattern();
                    SoftVersion = _CheckPHP.GetSoftVersion;
                    break;
                case 1:
                    SoftName = "MySQL";
                    SoftVersion = _CheckMySql.GetSoftVersion;
                    break;
                case 2:
                    SoftName = "Serv-U";
                    SoftVersion = _CheckFtp.GetSoftVersion;
                    break;
                case 3:
                    SoftName = "PhpMyAdmin";
                    SoftVersion = _CheckPHPMyadmin.GetSoftVersion;
                    break;
            }
            // Controls that could start another job stay disabled for the whole install.
            _Oper.SetControlEnabledFun(pnlCheckResult, false);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, false);
            _Oper.SetControlEnabledFun(btnOneInstall, false);
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            _Oper.SetControlEnabledFun(llbSiteConfig, false);
            ArrayList dispNames = new ArrayList();
            dispNames.Add(SoftName);
            // The finally block re-enables those controls even when SoftsInstall throws. The
            // exception still propagates and arrives in RunWorkerCompleted as e.Error.
            try
            {
                _Ins.SoftsInstall(WebSvrType.IIS, dispNames, _Path, 0, new string[] { SoftVersion });
            }
            finally
            {
                _Oper.SetControlEnabledFun(pnlWebServerOper, true);
                _Oper.SetControlEnabledFun(pnlCheckResult, true);
                _Oper.SetControlEnabledFun(llbSiteConfig, true);
                _Oper.SetControlEnabledFun(btnReCkeckConfig, true);
                _Oper.SetControlEnabledFun(btnOneInstall, true);
            }
        }
        private void bgwInstallSoft_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed install shows the exception message. Either way a rescan starts if none is
            // running, and the step text is cleared.
            if (e.Error != null)
                MessageBox.Show("安装失败：" + e.Error.Message);
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
            labStatus.Text = "";
        }



        #region 卸载PHP
        /// <summary>
        /// 卸载PHP
        /// </summary>
        private void UNInstallPHP(object sender, EventArgs e)
        {
            // The code is set before the confirmation, so it changes even when the user cancels.
            // The worker only starts on OK.
            _InstallSoft = 0;
            if (MessageBox.Show("确定要卸载PHP吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                labStatus.Text = "正在卸载PHP...";
                picLoading.Visible = true;
                bgwUNInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        #region 卸载Mysql
        /// <summary>
        /// 卸载Mysql
        /// </summary>
        private void UNInstallMySql(object sender, EventArgs e)
        {
            _InstallSoft = 1;
            if (MessageBox.Show("确定要卸载MySql吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                // MySql asks twice. The second prompt warns that uninstalling deletes the MySql
                // folder and asks whether the data has been backed up.
                if (MessageBox.Show("卸载MySql将会删除MySql文件夹，您的数据是否备份了？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    labStatus.Text = "正在卸载MySql...";
                    picLoading.Visible = true;
                    bgwUNInstallSoft.RunWorkerAsync();
                }
            }
        }
        #endregion

        #region 卸载FTP
        /// <summary>
        /// 卸载FTP
        /// </summary>
        private void UNInstallFTP(object sender, EventArgs e)
        {
            _InstallSoft = 2;
            if (MessageBox.Show("确定要卸载Serv-U吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                _Path = browser.SelectedPath;
                labStatus.Text = "正在卸载Serv-U...";
                picLoading.Visible = true;
                bgwUNInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        #region 卸载PhpMyAdmin
        /// <summary>
        /// 卸载PhpMyAdmin
        /// </summary>
        private void UNInstallPHPMyAdmin(object sender, EventArgs e)
        {
            _InstallSoft = 3;
            if (MessageBox.Show("确定要卸载PHPMyAdmin吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                labStatus.Text = "正在卸载PHPMyAdmin...";
                picLoading.Visible = true;
                bgwUNInstallSoft.RunWorkerAsync();
            }
        }
        #endregion

        private void bgwUNInstallSoft_DoWork(object sender, DoWorkEventArgs e)
        {
            string SoftName = string.Empty;
            // For PHP the uninstall name differs from the install name: code 0 removes
            // "ZendServerCE" rather than the PHPPattern choice. An unknown code passes an empty
            // name.
            switch (_InstallSoft)
            {
                case 0:
                    SoftName = "ZendServerCE";
                    break;
                case 1:
                    SoftName = "MySQL";
                    break;
                case 2:
                    SoftName = "Serv-U";
                    break;
                case 3:
                    SoftName = "PhpMyAdmin";
                    break;
            }
            _Oper.SetControlEnabledFun(pnlCheckResult, false);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, false);
            _Oper.SetControlEnabledFun(btnOneInstall, false);
            _Oper.SetControlEnabledFun(pnlWebServerOper, false);
            _Oper.SetControlEnabledFun(llbSiteConfig, false);
            // Any exception from SoftsUnInstall is caught and dropped, so RunWorkerCompleted sees
            // no error and the rows are simply rescanned. The controls are re-enabled in every
            // case.
            try
            {
                ArrayList dispNames = new ArrayList();
                dispNames.Add(SoftName);
                _Ins.SoftsUnInstall(WebSvrType.IIS, dispNames, false);
            }
            catch
            {
            }
            _Oper.SetControlEnabledFun(pnlWebServerOper, true);
            _Oper.SetControlEnabledFun(pnlCheckResult, true);
            _Oper.SetControlEnabledFun(llbSiteConfig, true);
            _Oper.SetControlEnabledFun(btnReCkeckConfig, true);
            _Oper.SetControlEnabledFun(btnOneInstall, true);
        }
        private void bgwUNInstallSoft_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Rescans to show what is still installed.
            bgwCheckConfig.RunWorkerAsync();
        }


        #region 安装、卸载IIS
        /// <summary>
        /// 安装、卸载IIS
        /// </summary>
        private void InstallIIS(object sender, EventArgs e)
        {
            // Backs both the install and uninstall callbacks of the IIS row. The IIS branch of the
            // one-click install shows the same text.
            MessageBox.Show("小骑士暂不支持IIS的安装和卸载");
        }
        #endregion

        #endregion

        #region 网站属性配置
        private void llbSiteConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the site settings window modally. Nothing here reads its result.
            WebServerConfig winWebServerConfig = new WebServerConfig();
            winWebServerConfig.ShowDialog();
        }
        #endregion

        #region 打开phpMyAdmin
        private void llbPHPMyAdmin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the PHPMyAdmin page through the shell, which hands the URL to the system's
            // default handler.
            System.Diagnostics.Process.Start("http://localhost:1314/index.php");
        }
        #endregion

        #region 设置定时启动
        private void btnAutoStart_Click(object sender, EventArgs e)
        {
            // Opens the scheduled-start dialog for IIS. On OK the start button is disabled and
            // stop is enabled, while restart is left as it was.
            AutoStartWebService _AutoStartIIS = new AutoStartWebService("IIS");
            _AutoStartIIS.ShowDialog();
            if (_AutoStartIIS.DialogResult == DialogResult.OK)
            {
                btnStart.Enabled = false;
                btnStop.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// 获取PHP安装类型
        /// </summary>
        /// <returns></returns>
        public string GetPHPPattern()
        {
            // Shows the PHPPattern window modally and on top, then returns its _PHPPattern field.
            // That value becomes the PHP name passed to SoftsInstall.
            PHPPattern winPattern = new PHPPattern();
            winPattern.TopMost = true;
            winPattern.ShowDialog();
            return winPattern._PHPPattern;
        }

        #region PHP自定义安装配置
        public void PHPCustomInstall(object sender, EventArgs e)
        {
            // Custom install also requires that the last scan found IIS.
            if (!_IisIsInstall)
            {
                MessageBox.Show("请首先安装IIS服务器");
                return;
            }
            // Uses a local FolderBrowserDialog, so the shared browser and _Path are left
            // untouched.
            FolderBrowserDialog browser = new FolderBrowserDialog();
            browser.Description = "请选择PHP目录";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                string php_path = browser.SelectedPath;
                // The folder must contain php.ini, php5isapi.dll and php-cgi.exe. The first
                // missing file is reported and nothing else happens.
                if (!System.IO.File.Exists(php_path + "\\php.ini"))
                {
                    MessageBox.Show("没有检测PHP.ini文件");
                    return;
                }
                if (!System.IO.File.Exists(php_path + "\\php5isapi.dll"))
                {
                    MessageBox.Show("没有检测php5isapi.dll文件");
                    return;
                }
                if (!System.IO.File.Exists(php_path + "\\php-cgi.exe"))
                {
                    MessageBox.Show("没有检测php-cgi.exe文件");
                    return;
                }
                // pnlCheckResult is disabled before the busy check. If the worker is already
                // running the panel is re-enabled at once; otherwise RunWorkerCompleted re-enables
                // it.
                this.pnlCheckResult.Enabled = false;
                if (!bgwPHPCustomInstall.IsBusy)
                {
                    picLoading.Visible = true;
                    labStatus.Visible = true;
                    labStatus.Text = "正在配置PHP...";
                    // The folder path is passed as the worker argument rather than through a
                    // field.
                    bgwPHPCustomInstall.RunWorkerAsync(browser.SelectedPath);
                }
                else
                {
                    pnlCheckResult.Enabled = true;
                }
            }

        }

        private void bgwPHPCustomInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            // e.Argument is the folder path that PHPCustomInstall passed to RunWorkerAsync.
            _Ins.PHPCustomInstall(e.Argument.ToString(), WebSvrType.IIS);
        }

        private void bgwPHPCustomInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enables the result panel disabled in PHPCustomInstall, then rescans if no scan is
            // running.
            pnlCheckResult.Enabled = true;
            if (!bgwCheckConfig.IsBusy)
            {
                bgwCheckConfig.RunWorkerAsync();
            }
        }
        #endregion

        #region 取得后台操作进度
        /// <summary>
        /// 取得后台操作进度
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Ticks every second (Interval 1000). While any of the six workers is busy, a
            // non-empty GlobalMsg replaces labStatus and an empty one keeps the last text. Once
            // all are idle, a non-empty labStatus is cleared.
            if (bgwCheckConfig.IsBusy || bgwWebServerOper.IsBusy || bgwOneInstall.IsBusy || bgwInstallSoft.IsBusy || bgwUNInstallSoft.IsBusy || bgwPHPCustomInstall.IsBusy)
            {
                string msg = _Ins.GlobalMsg();
                if (!string.IsNullOrEmpty(msg))
                {
                    _Oper.SetControlTextFun(labStatus, msg);
                }
            }
            else if (!string.IsNullOrEmpty(labStatus.Text))
            {
                _Oper.SetControlTextFun(labStatus, "");
            }
        }

        /// <summary>
        /// 设置时间状态
        /// </summary>
        /// <param name="status"></param>
        public void SetTimerStatus(bool status)
        {
            // Stopping the timer also clears labStatus, because the tick that would clear it no
            // longer runs.
            if (status)
            {
                timer1.Start();
            }
            else
            {
                timer1.Stop();
                labStatus.Text = "";
            }
        }
        #endregion

        #region Gzip支持
        private void link_Gzip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A true result is reported as Gzip support having been switched on. False is shown as
            // Gzip already being supported.
            if (_Ins.IISGzipSupport())
            {
                MessageBox.Show("Gzip支持成功！");
            }
            else
            {
                MessageBox.Show("Gzip已支持！");
            }
        }
        #endregion

        #endregion
    }
}
