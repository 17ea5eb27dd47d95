/*
 * Drives a WinForms panel that scans the machine for Nginx, PHP, MySQL, Serv-U and PHPMyAdmin,
 * shows one ucCheckConfigItem row per package, and runs installs, uninstalls and Nginx start, stop
 * and restart. Each long action runs in its own BackgroundWorker. A button or row callback first
 * stores its choice in a shared field (_InstallSoft, _BtnServerStatus, _Path) and then starts the
 * worker that reads that field. Install, uninstall and custom PHP setup each finish by starting
 * bgwCheckConfig again, so the rows are rebuilt from a fresh scan. A one-second timer copies
 * _Ins.GlobalMsg into labStatus while any of the six workers is busy, and clears the label once
 * all of them are idle.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysafen.Knight.WebServicesHelp;
using System.Threading;
using Cysafen.Knight.Core;
using System.IO;


namespace Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig {
	public partial class ucNginxEnvironmentConfig : UserControl {
		#region 变量
		/// <summary>
		/// Worker DoWork handlers run off the UI thread and route every control change through
		/// _Oper. The UI-thread handlers further down set control properties directly.
		/// </summary>
		OperControl _Oper = new OperControl();
		IS _Ins = new IS();
		/// <summary>
		/// Each row is created on the first scan and reused by every later scan, so the fields stay
		/// null until a scan has run. btnOneInstall stays hidden until the end of a scan, which
		/// keeps the one-click worker from reading null rows.
		/// </summary>
		ucCheckConfigItem _CheckNginx = null;//检测当前环境
		ucCheckConfigItem _CheckPHP = null;
		ucCheckConfigItem _CheckMySql = null;
		ucCheckConfigItem _CheckFtp = null;
		ucCheckConfigItem _CheckPHPMyadmin = null;
		/// <summary>
		/// Shared position for the PHP, MySql, Serv-U and PHPMyAdmin rows. X stays 40 and only Y is
		/// rewritten before each assignment. Point is a value type, so each row's Location gets its
		/// own copy.
		/// </summary>
		private Point _Point = new Point(40, 40);//当前控件的坐标
		/// <summary>
		/// Written by each scan and read as a precondition by InstallPHP, InstallPHPMyAdmin and
		/// PHPCustomInstall. It stays false until the first scan has probed Nginx.
		/// </summary>
		private bool _NginxIsInstall = false;//Nginx是否安装
		/// <summary>
		/// Selects the bgwWebServerOper action: 0 is start, 1 is stop and 2 is restart. The button
		/// handlers write it only while that worker is idle.
		/// </summary>
		private int _BtnServerStatus = 0;
		/// <summary>
		/// One dialog is reused for every install prompt, so its SelectedPath keeps the last folder
		/// chosen. UNInstallFTP reads it from there.
		/// </summary>
		FolderBrowserDialog browser = new FolderBrowserDialog();//打开文件夹浏览器
		/// <summary>
		/// Target folder taken from the dialog just before an install worker starts. That worker
		/// reads it while it runs.
		/// </summary>
		private string _Path = string.Empty;
		/// <summary>
		/// 0=PHP,1=MySql 2=FTP, 3=PhpMyAdmin，4=Nginx
		/// </summary>
		private int _InstallSoft = 0;
		#endregion

		public ucNginxEnvironmentConfig() {
			InitializeComponent();
			// Clears the placeholder text that the designer sets, so both labels start empty.
			labStatus.Text = "";
			labWebServerOperStatus.Text = "";
			// The timer runs from construction onward. SetTimerStatus can stop it and start it
			// again.
			timer1.Start();
		}

		/// <summary>
		/// Set by the owner. The scan and the one-click install disable it while they run, and the
		/// scan enables it again at the end. The getter is private, so only this control reads it.
		/// </summary>
		public ComboBox Cbo { private get; set; }

		#region Nginx服务器
		/// <summary>
		/// 检查当前环境配置
		/// </summary>
		private void btnCheckConfig_Click(object sender, EventArgs e) {
			// RunWorkerAsync throws InvalidOperationException on a busy worker, so a click during
			// a running scan is ignored.
			if(!bgwCheckConfig.IsBusy) {
				bgwCheckConfig.RunWorkerAsync();
			}
		}

		/// <summary>
		/// 安装
		/// </summary>
		private void bgwOneInstall_DoWork(object sender, DoWorkEventArgs e) {
			// Runs off the UI thread. Each ticked row goes to SoftsInstall on its own, in the
			// fixed order Nginx, PHP, MySQL, Serv-U, PHPMyAdmin. Each call gets a new one-element
			// name list, the version text of that row and the same value 82.
			_Oper.SetControlVisibleFun(picLoading, true);
			_Oper.SetControlEnabledFun(Cbo, false);
			_Oper.SetControlEnabledFun(pnlCheckResult, false);
			_Oper.SetControlEnabledFun(llbSiteConfig, false);
			_Oper.SetControlEnabledFun(pnlWebServerOper, false);
			_Oper.SetControlEnabledFun(btnOneInstall, false);
			_Oper.SetControlEnabledFun(btnReCkeckConfig, false);
			ArrayList arySoftNames;
			if(_CheckNginx.Checked) {
				arySoftNames = new ArrayList();
				arySoftNames.Add("Nginx");
				_Oper.SetControlTextFun(labStatus, "正在安装Nginx...");
				_Ins.SoftsInstall(WebSvrType.Nginx, arySoftNames, _Path, 82, new string[] { _CheckNginx.GetSoftVersion });
			}
			if(_CheckPHP.Checked) {
				arySoftNames = new ArrayList();
				arySoftNames.Add("PHP");
				_Oper.SetControlTextFun(labStatus, "正在安装PHP...");
				_Ins.SoftsInstall(WebSvrType.Nginx, arySoftNames, _Path, 82, new string[] { _CheckPHP.GetSoftVersion });
			}
			if(_CheckMySql.Checked) {
				arySoftNames = new ArrayList();
				arySoftNames.Add("MySQL");
				_Oper.SetControlTextFun(labStatus, "正在安装MySql...");
				_Ins.SoftsInstall(WebSvrType.Nginx, arySoftNames, _Path, 82, new string[] { _CheckMySql.GetSoftVersion });
			}
			if(_CheckFtp.Checked) {
				arySoftNames = new ArrayList();
				arySoftNames.Add("Serv-U");
				_Oper.SetControlTextFun(labStatus, "正在安装Serv-U...");
				_Ins.SoftsInstall(WebSvrType.Nginx, arySoftNames, _Path, 82, new string[] { _CheckFtp.GetSoftVersion });
			}
			if(_CheckPHPMyadmin.Checked) {
				arySoftNames = new ArrayList();
				arySoftNames.Add("PhpMyAdmin");
				_Oper.SetControlTextFun(labStatus, "正在安装PHPMyAdmin...");
				_Ins.SoftsInstall(WebSvrType.Nginx, arySoftNames, _Path, 82, new string[] { _CheckPHPMyadmin.GetSoftVersion });
			}
			// Re-enables the controls disabled above. bgwOneInstall_RunWorkerCompleted then starts
			// a new scan.
			_Oper.SetControlEnabledFun(llbSiteConfig, true);
			_Oper.SetControlEnabledFun(pnlWebServerOper, true);
			_Oper.SetControlEnabledFun(btnOneInstall, true);
			_Oper.SetControlEnabledFun(btnReCkeckConfig, true);
			_Oper.SetControlEnabledFun(pnlCheckResult, true);
		}

		/// <summary>
		/// 后台获取Nginx服务器操作状态
		/// </summary>
		public void GetWebServerStatus(object state) {
			// The scan queues this to the thread pool, so it runs alongside the remaining probes.
			// The panel stays disabled while WebSvrStatus runs. A true result enables Stop and
			// Restart and disables Start; a false result does the reverse.
			_Oper.SetControlTextFun(labWebServerOperStatus, "正在获取Nginx服务状态...");
			_Oper.SetControlEnabledFun(pnlWebServerOper, false);
			bool b = _Ins.WebSvrStatus(WebSvrType.Nginx);
			if(b) {
				_Oper.SetControlEnabledFun(btnStart, false);
				_Oper.SetControlEnabledFun(btnStop, true);
				_Oper.SetControlEnabledFun(btnReset, true);
			} else {
				_Oper.SetControlEnabledFun(btnStart, true);
				_Oper.SetControlEnabledFun(btnStop, false);
				_Oper.SetControlEnabledFun(btnReset, false);
			}
			_Oper.SetControlEnabledFun(pnlWebServerOper, true);
			_Oper.SetControlTextFun(labWebServerOperStatus, "");
		}

		/// <summary>
		/// 后台进行Nginx服务器操作
		/// </summary>
		private void bgwWebServerOper_DoWork(object sender, DoWorkEventArgs e) {
			// _BtnServerStatus was set by the clicked button before this worker started. The
			// button states change only when the call returns true. On false the panel is
			// re-enabled with its earlier states.
			_Oper.SetControlEnabledFun(pnlWebServerOper, false);
			if(_BtnServerStatus == 0) {
				_Oper.SetControlTextFun(labWebServerOperStatus, "正在启动Nginx服务器,请稍等...");
				if(_Ins.WebSvrStart(WebSvrType.Nginx)) {
					_Oper.SetControlEnabledFun(btnStart, false);
					_Oper.SetControlEnabledFun(btnStop, true);
					_Oper.SetControlEnabledFun(btnReset, true);
					MessageBox.Show("启动Nginx服务器成功");
				}
			} else if(_BtnServerStatus == 1) {
				_Oper.SetControlTextFun(labWebServerOperStatus, "正在停止Nginx服务器,请稍等...");
				if(_Ins.WebSvrStop(WebSvrType.Nginx)) {
					_Oper.SetControlEnabledFun(btnStart, true);
					_Oper.SetControlEnabledFun(btnStop, false);
					_Oper.SetControlEnabledFun(btnReset, false);
					MessageBox.Show("停止Nginx服务器成功");
				}
			} else if(_BtnServerStatus == 2) {
				_Oper.SetControlTextFun(labWebServerOperStatus, "正在重启Nginx服务器,请稍等...");
				// A successful restart leaves the Start, Stop and Restart states unchanged.
				if(_Ins.WebSvrRestart(WebSvrType.Nginx)) {
					MessageBox.Show("重启Nginx服务器成功");
				}
			}
			_Oper.SetControlTextFun(labWebServerOperStatus, "");
			_Oper.SetControlEnabledFun(pnlWebServerOper, true);
		}
		#endregion

		#region 检测当前环境
		private void bgwCheckConfig_DoWork(object sender, DoWorkEventArgs e) {
			// Rebuilds the result panel from scratch. It clears the panel and hides every action
			// control. It then probes each package and adds its row back, in the order Nginx, PHP,
			// MySql, Serv-U, PHPMyAdmin.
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
			_Oper.SetControlTextFun(labStatus, "正在检测Nginx是否安装...");
			_NginxIsInstall = _Ins.WebSvrExist(WebSvrType.Nginx);
			// The Nginx row sits at (40,0), and each later row goes 51 pixels below the previous
			// one. So PHP lands at Y 51, MySql at 102, Serv-U at 153 and PHPMyAdmin at 204.
			if(_CheckNginx == null) {
				_CheckNginx = new ucCheckConfigItem();
				_CheckNginx.Location = new Point(40, 0);
				_CheckNginx.SetSoftName = "Nginx";
				_CheckNginx.InstallFun = InstallNginx;
				_CheckNginx.UNInstallFun = UNInstallNginx;
			}
			string sVer;
			if(_NginxIsInstall) {
				sVer = _Ins.WebSvrVer(WebSvrType.Nginx);
				_CheckNginx.SetSoftVersion = sVer;
			} else {
				_Oper.SetControlVisibleFun(groupBox2, false);
				_Oper.SetControlVisibleFun(llbSiteConfig, false);
				// When Nginx is absent, the row gets the fixed version string 1.0.0 instead of a
				// probed one.
				_CheckNginx.SetSoftVersion = "1.0.0";
			}
			_CheckNginx.SetSoftStatus = _NginxIsInstall;
			_Oper.AddControlFun(pnlCheckResult, _CheckNginx);
			//获取服务器
			ThreadPool.QueueUserWorkItem(GetWebServerStatus);
			_Oper.SetControlTextFun(labStatus, "正在检测PHP是否安装...");
			bool bPHP = _Ins.PhpExist(WebSvrType.Nginx);
			if(_CheckPHP == null) {
				_CheckPHP = new ucCheckConfigItem();
				_CheckPHP.SetSoftName = "PHP";
				_Point.Y = _CheckNginx.Location.Y + 51;
				_CheckPHP.Location = _Point;
				_CheckPHP.InstallFun = InstallPHP;
				_CheckPHP.UNInstallFun = UNInstallPHP;
				_CheckPHP.CustomInstall = PHPCustomInstall;
			}
			_CheckPHP.SetSoftStatus = bPHP;
			_Oper.AddControlFun(pnlCheckResult, _CheckPHP);
			if(bPHP) {
				_CheckPHP.SetSoftVersion = _Ins.PhpVersion(WebSvrType.Nginx);
				_CheckPHP.SetCustomInstall = false;
			} else {
				// When PHP is missing, the row gets a comma-separated pair of versions and custom
				// install is turned on. That row's CustomInstall callback is PHPCustomInstall.
				_CheckPHP.SetSoftVersion = "5.2.17,5.3.6";
				_CheckPHP.SetCustomInstall = true;
			}
			_Oper.SetControlTextFun(labStatus, "正在检测MySql是否安装...");
			bool bMySql = _Ins.MySQLExist();
			if(_CheckMySql == null) {
				_CheckMySql = new ucCheckConfigItem();
				_CheckMySql.SetSoftName = "MySql";
				_Point.Y = _CheckPHP.Location.Y + 51;
				_CheckMySql.Location = _Point;
				_CheckMySql.InstallFun = InstallMySql;
				_CheckMySql.UNInstallFun = UNInstallMySql;
			}
			if(bMySql) {
				_CheckMySql.SetSoftVersion = _Ins.MySqlVer();
			} else {
				_CheckMySql.SetSoftVersion = "5.1.55,5.1.48";
			}
			_CheckMySql.SetSoftStatus = bMySql;
			_Oper.AddControlFun(pnlCheckResult, _CheckMySql);
			_Oper.SetControlTextFun(labStatus, "正在检测Serv-U是否安装...");
			bool bFtp = _Ins.FtpExist();
			if(_CheckFtp == null) {
				_CheckFtp = new ucCheckConfigItem();
				_CheckFtp.SetSoftName = "Serv-U";
				_Point.Y = _CheckMySql.Location.Y + 51;
				_CheckFtp.Location = _Point;
				_CheckFtp.InstallFun = InstallFTP;
				_CheckFtp.UNInstallFun = UNInstallFTP;
			}
			if(bFtp) {
				_CheckFtp.SetSoftVersion = _Ins.FtpVer();
			} else {
				_CheckFtp.SetSoftVersion = "6.4";
			}
			_CheckFtp.SetSoftStatus = bFtp;
			_Oper.AddControlFun(pnlCheckResult, _CheckFtp);
			_Oper.SetControlTextFun(labStatus, "正在检测PHPMyAdmin是否安装...");
			bool bPHPMyadmin = false;
			// PHPMyAdmin is probed only when Nginx was found. Otherwise it is reported as absent
			// and its link stays hidden.
			if(_NginxIsInstall) {
				bPHPMyadmin = _Ins.PhpMyAdminExist(WebSvrType.Nginx);
			}
			if(_CheckPHPMyadmin == null) {
				_CheckPHPMyadmin = new ucCheckConfigItem();
				_CheckPHPMyadmin.SetSoftName = "PHPMyAdmin";
				_Point.Y = _CheckFtp.Location.Y + 51;
				_CheckPHPMyadmin.Location = _Point;
				_CheckPHPMyadmin.InstallFun = InstallPHPMyAdmin;
				_CheckPHPMyadmin.UNInstallFun = UNInstallPHPMyAdmin;
			}
			if(bPHPMyadmin) {
				_CheckPHPMyadmin.SetSoftVersion = _Ins.PhpMyAdminVer();
				_Oper.SetControlVisibleFun(llbPHPMyAdmin, true);
			} else {
				_CheckPHPMyadmin.SetSoftVersion = "3.3.10";
				_Oper.SetControlVisibleFun(llbPHPMyAdmin, false);
			}
			_CheckPHPMyadmin.SetSoftStatus = bPHPMyadmin;
			_Oper.AddControlFun(pnlCheckResult, _CheckPHPMyadmin);
			_Oper.SetControlTextFun(labStatus, "");
			_Oper.SetControlVisibleFun(btnReCkeckConfig, true);
			_Oper.SetControlVisibleFun(btnOneInstall, true);
			_Oper.SetControlVisibleFun(groupBox2, true);
			_Oper.SetControlEnabledFun(Cbo, true);
			_Oper.SetControlVisibleFun(picLoading, false);
			_Oper.SetControlVisibleFun(label1, true);
			// The Gzip and site-settings links appear only when Nginx is installed. groupBox2 is
			// already shown in both cases by the lines above.
			if(_NginxIsInstall) {
				_Oper.SetControlVisibleFun(link_Gzip, true);
				_Oper.SetControlVisibleFun(groupBox2, true);
				_Oper.SetControlVisibleFun(llbSiteConfig, true);
			}
		}
		#endregion

		#region 界面事件
		/// <summary>
		/// 一键安装
		/// </summary>
		private void btnOneInstall_Click(object sender, EventArgs e) {
			// The chosen folder becomes _Path for every package that the one-click worker
			// installs.
			browser.Description = "请选择一个文件夹安装环境";
			if(browser.ShowDialog() == DialogResult.OK) {
				_Path = browser.SelectedPath;
				bgwOneInstall.RunWorkerAsync();
			}
		}

		/// <summary>
		/// 重新检测环境状态
		/// </summary>
		private void btnReCkeckConfig_Click(object sender, EventArgs e) {
			if(!bgwCheckConfig.IsBusy) {
				bgwCheckConfig.RunWorkerAsync();
			}
		}

		/// <summary>
		/// 启动Nginx
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e) {
			// Returning while the worker is busy keeps _BtnServerStatus from changing under a
			// running operation.
			if(bgwWebServerOper.IsBusy) return;
			_BtnServerStatus = 0;
			bgwWebServerOper.RunWorkerAsync();
		}

		/// <summary>
		/// 停止Nginx
		/// </summary>
		private void btnStop_Click(object sender, EventArgs e) {
			if(bgwWebServerOper.IsBusy) return;
			_BtnServerStatus = 1;
			bgwWebServerOper.RunWorkerAsync();
		}

		/// <summary>
		/// 重启Nginx
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e) {
			if(bgwWebServerOper.IsBusy) return;
			_BtnServerStatus = 2;
			bgwWebServerOper.RunWorkerAsync();
		}
		#endregion

		#region 操作结束
		/// <summary>
		/// 一键安装结束
		/// </summary>
		private void bgwOneInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Rescans so the rows reflect what was just installed.
			bgwCheckConfig.RunWorkerAsync();
		}
		#endregion

		#region 安装各个组件
		//安装PHP
		private void InstallPHP(object sender, EventArgs e) {
			// PHP and PHPMyAdmin installs need Nginx to be installed, as found by the last scan.
			if(!_NginxIsInstall) {
				MessageBox.Show("请首先安装Nginx服务器");
				return;
			}
			// _InstallSoft codes shared by the install and uninstall workers: 0 is PHP, 1 MySql, 2
			// Serv-U, 3 PHPMyAdmin and 4 Nginx.
			_InstallSoft = 0;
			browser.Description = "请选择一个文件夹安装PHP";
			if(browser.ShowDialog() == DialogResult.OK) {
				_Path = browser.SelectedPath;
				// This runs on the UI thread, so the loading image and status text are set
				// directly before the worker starts.
				picLoading.Visible = true;
				labStatus.Text = "正在安装PHP...";
				bgwInstallSoft.RunWorkerAsync();
			}
		}

		//安装MySql
		private void InstallMySql(object sender, EventArgs e) {
			_InstallSoft = 1;
			browser.Description = "请选择一个文件夹安装MySql";
			if(browser.ShowDialog() == DialogResult.OK) {
				_Path = browser.SelectedPath;
				picLoading.Visible = true;
				labStatus.Text = "正在安装MySql...";
				bgwInstallSoft.RunWorkerAsync();
			}
		}

		//安装Serv-U
		private void InstallFTP(object sender, EventArgs e) {
			_InstallSoft = 2;
			browser.Description = "请选择一个文件夹安装Serv-U";
			if(browser.ShowDialog() == DialogResult.OK) {
				_Path = browser.SelectedPath;
				picLoading.Visible = true;
				labStatus.Text = "正在安装Serv-U...";
				bgwInstallSoft.RunWorkerAsync();
			}
		}

		//安装PHPMyAdmin
		private void InstallPHPMyAdmin(object sender, EventArgs e) {
			if(!_NginxIsInstall) {
				MessageBox.Show("请首先安装Nginx服务器");
				return;
			}
			_InstallSoft = 3;
			browser.Description = "请选择一个文件夹安装PHPMyAdmin";
			if(browser.ShowDialog() == DialogResult.OK) {
				_Path = browser.SelectedPath;
				picLoading.Visible = true;
				labStatus.Text = "正在安装PHPMyAdmin...";
				bgwInstallSoft.RunWorkerAsync();
			}
		}
		//安装Nginx
		private void InstallNginx(object sender, EventArgs e) {
			_InstallSoft = 4;
			browser.Description = "请选择一个文件夹安装Nginx";
			if(browser.ShowDialog() == DialogResult.OK) {
				_Path = browser.SelectedPath;
				picLoading.Visible = true;
				labStatus.Text = "正在安装Nginx...";
				bgwInstallSoft.RunWorkerAsync();
			}
		}

		//安装后台操作
		private void bgwInstallSoft_DoWork(object sender, DoWorkEventArgs e) {
			string sSoftName = string.Empty;
			string sVersion = string.Empty;
				// Maps _InstallSoft to the package name and to the version text held by that
				// package's row. A code outside 0 to 4 leaves both strings empty.
				switch(_InstallSoft) {
					case 0:
						sSoftName = "PHP";
						sVersion = _CheckPHP.GetSoftVersion;
						break;
					case 1:
						sSoftName = "MySQL";
						sVersion = _CheckMySql.GetSoftVersion;
						break;
					case 2:
						sSoftName = "Serv-U";
						sVersion = _CheckFtp.GetSoftVersion;
						break;
					case 3:
						sSoftName = "PhpMyAdmin";
						sVersion = _CheckPHPMyadmin.GetSoftVersion;
						break;
					case 4:
						sSoftName = "Nginx";
						sVersion = _CheckNginx.GetSoftVersion;
						break;
				}
			_Oper.SetControlEnabledFun(pnlCheckResult, false);
			_Oper.SetControlEnabledFun(btnReCkeckConfig, false);
			_Oper.SetControlEnabledFun(btnOneInstall, false);
			_Oper.SetControlEnabledFun(pnlWebServerOper, false);
			_Oper.SetControlEnabledFun(llbSiteConfig, false);
			ArrayList ai = new ArrayList();
			ai.Add(sSoftName);
			// The finally block re-enables the controls even when SoftsInstall throws. The
			// exception then reaches bgwInstallSoft_RunWorkerCompleted as e.Error.
			try {
				_Ins.SoftsInstall(WebSvrType.Nginx, ai, _Path, 82, new string[] { sVersion });
			} finally {
				_Oper.SetControlEnabledFun(pnlWebServerOper, true);
				_Oper.SetControlEnabledFun(pnlCheckResult, true);
				_Oper.SetControlEnabledFun(llbSiteConfig, true);
				_Oper.SetControlEnabledFun(btnReCkeckConfig, true);
				_Oper.SetControlEnabledFun(btnOneInstall, true);
			}
		}

		//安装后台操作结束
		private void bgwInstallSoft_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Shows the error message, then rescans unless a scan is already running.
			if(e.Error != null)
				MessageBox.Show("安装失败：" + e.Error.Message);
			if(!bgwCheckConfig.IsBusy) {
				bgwCheckConfig.RunWorkerAsync();
			}
		}
		#endregion

		#region  卸载各个组件
		//卸载PHP
		private void UNInstallPHP(object sender, EventArgs e) {
			// _InstallSoft is set before the confirmation, so cancelling still changes it. Each
			// uninstall entry point sets it again before starting the worker, so the worker reads
			// the value of the click that started it.
			_InstallSoft = 0;
			if(MessageBox.Show("确定要卸载PHP吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
				labStatus.Text = "正在卸载PHP...";
				picLoading.Visible = true;
				bgwUNInstallSoft.RunWorkerAsync();
			}
		}

		//卸载MySql
		private void UNInstallMySql(object sender, EventArgs e) {
			_InstallSoft = 1;
			if(MessageBox.Show("确定要卸载MySql吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
				// Removing MySql, like Nginx, asks a second confirmation about backups, and both
				// dialogs must return OK.
				if(MessageBox.Show("卸载MySql将会删除MySql文件夹，您的数据是否备份了？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
					labStatus.Text = "正在卸载MySql...";
					picLoading.Visible = true;
					bgwUNInstallSoft.RunWorkerAsync();
				}
			}
		}

		//卸载Serv-U
		private void UNInstallFTP(object sender, EventArgs e) {
			_InstallSoft = 2;
			if(MessageBox.Show("确定要卸载Serv-U吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
				// Copies the shared dialog's last folder into _Path. The uninstall worker itself
				// does not read _Path.
				_Path = browser.SelectedPath;
				labStatus.Text = "正在卸载Serv-U...";
				picLoading.Visible = true;
				bgwUNInstallSoft.RunWorkerAsync();
			}
		}

		//卸载PHPMyAdmin
		private void UNInstallPHPMyAdmin(object sender, EventArgs e) {
			_InstallSoft = 3;
			if(MessageBox.Show("确定要卸载PHPMyAdmin吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
				labStatus.Text = "正在卸载PHPMyAdmin...";
				picLoading.Visible = true;
				bgwUNInstallSoft.RunWorkerAsync();
			}
		}

		//卸载Nginx
		private void UNInstallNginx(object sender, EventArgs e) {
			_InstallSoft = 4;
			if(MessageBox.Show("确定要卸载Nginx吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
				if(MessageBox.Show("卸载Nginx将会删除Nginx文件夹，Nginx站点目录备份了吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
					labStatus.Text = "正在卸载Nginx...";
					picLoading.Visible = true;
					bgwUNInstallSoft.RunWorkerAsync();
				}
			}
		}

		//卸载后台操作
		private void bgwUNInstallSoft_DoWork(object sender, DoWorkEventArgs e) {
			string sSoftName = string.Empty;
			// Only the Nginx case sets bIsWebserver, which is passed as the third argument of
			// SoftsUnInstall.
			bool bIsWebserver = false;
				switch(_InstallSoft) {
					case 0:
						sSoftName = "PHP";
						break;
					case 1:
						sSoftName = "MySQL";
						break;
					case 2:
						sSoftName = "Serv-U";
						break;
					case 3:
						sSoftName = "PhpMyAdmin";
						break;
					case 4:
						sSoftName = "Nginx";
						bIsWebserver = true;
						break;
				}
			_Oper.SetControlEnabledFun(pnlCheckResult, false);
			_Oper.SetControlEnabledFun(btnReCkeckConfig, false);
			_Oper.SetControlEnabledFun(btnOneInstall, false);
			_Oper.SetControlEnabledFun(pnlWebServerOper, false);
			_Oper.SetControlEnabledFun(llbSiteConfig, false);
			ArrayList ai = new ArrayList();
			ai.Add(sSoftName);
			_Ins.SoftsUnInstall(WebSvrType.Nginx, ai, bIsWebserver);
			_Oper.SetControlEnabledFun(pnlWebServerOper, true);
			_Oper.SetControlEnabledFun(pnlCheckResult, true);
			_Oper.SetControlEnabledFun(llbSiteConfig, true);
			_Oper.SetControlEnabledFun(btnReCkeckConfig, true);
			_Oper.SetControlEnabledFun(btnOneInstall, true);
		}

		//卸载后台操作结束
		private void bgwUNInstallSoft_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Rescans so the rows show the package as removed.
			bgwCheckConfig.RunWorkerAsync();
		}
		#endregion

		#region 直接更改整合包中文件方式增加组件
		/// <summary>
		/// 打开PHPMyAdmin
		/// </summary>
		private void llbPHPMyAdmin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Opens the PhpMyAdmin page through the shell's default handler for the URL.
			System.Diagnostics.Process.Start("http://localhost:1315/index.php");
		}

		/// <summary>
		/// 站点高级设置
		/// </summary>
		private void llbSiteConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Opens WebServerConfig as a modal dialog. The constructor argument 3 is passed
			// through as given.
			WebServerConfig form = new WebServerConfig(3);
			form.ShowDialog();
		}
		#endregion

		#region 定时启动
		/// <summary>
		/// 定时启动
		/// </summary>
		private void btnAutoStart_Click(object sender, EventArgs e) {
			// On OK, Start is disabled and Stop enabled directly, matching the running state that
			// GetWebServerStatus would set, without querying the server.
			AutoStartWebService form = new AutoStartWebService("Nginx");
			form.ShowDialog();
			if(form.DialogResult == DialogResult.OK) {
				btnStart.Enabled = false;
				btnStop.Enabled = true;
			}
		}
		#endregion

		#region PHP自定义配置
		/// <summary>
		/// PHP自定义配置
		/// </summary>
		public void PHPCustomInstall(object sender, EventArgs e) {
			// Custom PHP setup needs Nginx to be installed, as found by the last scan.
			if(!_NginxIsInstall) {
				MessageBox.Show("请首先安装Nginx服务器");
				return;
			}
			FolderBrowserDialog folder = new FolderBrowserDialog();
			folder.Description = "请选择PHP目录";
			if(folder.ShowDialog() == DialogResult.OK) {
				string sPath = folder.SelectedPath;
				// The folder must hold php.ini and then php-cgi.exe, checked in that order. A
				// missing file shows its own message and stops here.
				if(!System.IO.File.Exists(sPath + "\\php.ini")) {
					MessageBox.Show("没有检测PHP.ini文件");
				} else {
					if(!System.IO.File.Exists(sPath + "\\php-cgi.exe")) {
						MessageBox.Show("没有检测php-cgi.exe文件");
					} else {
						// The panel is disabled before the IsBusy test and enabled again at once
						// if the worker is busy. So it stays disabled only while a configuration
						// actually runs, until bgwPHPCustomInstall_RunWorkerCompleted enables it.
						this.pnlCheckResult.Enabled = false;
						if(!this.bgwPHPCustomInstall.IsBusy) {
							this.picLoading.Visible = true;
							this.labStatus.Visible = true;
							this.labStatus.Text = "正在配置PHP...";
							this.bgwPHPCustomInstall.RunWorkerAsync(folder.SelectedPath);
						} else {
							this.pnlCheckResult.Enabled = true;
						}
					}
				}
			}
		}

		private void bgwPHPCustomInstall_DoWork(object sender, DoWorkEventArgs e) {
			// The selected folder path arrives as the worker argument from RunWorkerAsync.
			_Ins.PHPCustomInstall(e.Argument.ToString(), WebSvrType.Nginx);

		}

		private void bgwPHPCustomInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Re-enables the panel, then rescans so the PHP row reflects the new setup.
			this.pnlCheckResult.Enabled = true;
			if(!this.bgwCheckConfig.IsBusy) {
				this.bgwCheckConfig.RunWorkerAsync();
			}
		}
		#endregion

		/// <summary>
		/// 进度显示
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e) {
			// Ticks every 1000 ms. While any worker is busy, a non-empty GlobalMsg replaces
			// labStatus, and an empty one leaves the last text in place. Once all workers are idle
			// the label is cleared, which also removes text set by the Install and Uninstall
			// handlers within about a second after their worker ends.
			if(bgwCheckConfig.IsBusy || bgwWebServerOper.IsBusy ||
				bgwOneInstall.IsBusy || bgwInstallSoft.IsBusy || bgwUNInstallSoft.IsBusy ||
				bgwPHPCustomInstall.IsBusy) {
				string sStatus = _Ins.GlobalMsg();
				if(!string.IsNullOrEmpty(sStatus)) {
					_Oper.SetControlTextFun(labStatus, sStatus);
				}
			} else {
				if(!string.IsNullOrEmpty(labStatus.Text))
					_Oper.SetControlTextFun(labStatus, "");
			}
		}

		//是否要开启或关闭定时器
		public void SetTimerStatus(bool status) {
			if(status)
				timer1.Start();
			else {
				// Stopping the timer also clears labStatus, because the clearing done on idle
				// ticks no longer runs.
				timer1.Stop();
				labStatus.Text = "";
			}
		}

		private void link_Gzip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// A true result shows the success message; false shows the message that Gzip is
			// already supported.
			if(_Ins.NginxGzipSupport()) {
				MessageBox.Show("Gzip支持成功！");
			} else {
				MessageBox.Show("Gzip已支持！");
			}
		}
	}
}
