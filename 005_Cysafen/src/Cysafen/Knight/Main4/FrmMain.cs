/*
 * Builds the main window's feature pages on demand: each tab's panel is created the first time the
 * tab is shown and then kept, so later visits reuse it. The environment tab instead keeps one
 * panel per Web server chosen in the combo box, creates each on its first choice, and shows only
 * the chosen one with its timer on. Every panel goes through AddPanel, which creates all child
 * handles on the UI thread before attaching the panel. Closing asks the resource center about
 * running downloads and may cancel.
 */
using System;
using System.Windows.Forms;
using Cysafen.Knight.Main4.KnightUserControls.DataManager;
using Cysafen.Knight.Main4.KnightUserControls.EnvironmentConfig;
using Cysafen.Knight.Main4.KnightUserControls.ResourceCenter;
using Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy;
using Cysafen.Knight.Main4.KnightUserControls.SiteManager;

namespace Cysafen.Knight.Main4
{
    /// <summary>
    /// 主窗体：站点管理、数据管理、环境配置、资源中心、安全策略，各页第一次打开时创建
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Each panel field stays null until its tab is first shown; non-null means the panel is
        /// already created and attached.
        /// </summary>
        private ucSiteManagerMain _SiteManager = null;

        private DataManager _DataManager = null;

        private ucIISEnvironmentConfig _IISConfig = null;

        private ucApacheEnvironmentConfig _ApacheConfig = null;

        private ucNginxEnvironmentConfig _NginxConfig = null;

        private ucResourceCenter _ResourceCenter = null;

        private SecurityStrategyUI _SecurityStrategy = null;

        public FrmMain()
        {
            InitializeComponent();
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Load covers the tab selected at startup, for which no SelectedIndexChanged event has
            // fired.
            ShowPage(tabMain.SelectedTab);
        }

        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPage(tabMain.SelectedTab);
        }

        /// <summary>
        /// 打开一页：第一次打开时创建其面板
        /// </summary>
        private void ShowPage(TabPage page)
        {
            // Only one branch runs, and a tab whose panel already exists fails every test, so
            // nothing happens. For the environment tab, setting the combo index to 0 raises
            // cboWebServer_SelectedIndexChanged, which creates the IIS panel; this is skipped once
            // any choice exists.
            if (page == tpSiteManager && _SiteManager == null)
            {
                _SiteManager = new ucSiteManagerMain();
                AddPanel(tpSiteManager, _SiteManager);
            }
            else if (page == tpDataManager && _DataManager == null)
            {
                _DataManager = new DataManager();
                AddPanel(tpDataManager, _DataManager);
            }
            else if (page == tpEnvironmentConfig && cboWebServer.SelectedIndex < 0)
            {
                // 选中即显示对应的Web服务器环境配置
                cboWebServer.SelectedIndex = 0;
            }
            else if (page == tpResourceCenter && _ResourceCenter == null)
            {
                _ResourceCenter = new ucResourceCenter();
                AddPanel(tpResourceCenter, _ResourceCenter);
                // Start runs after AddPanel, so the panel's handles already exist on the UI thread
                // when it begins.
                _ResourceCenter.Start();
            }
            else if (page == tpSecurityStrategy && _SecurityStrategy == null)
            {
                _SecurityStrategy = new SecurityStrategyUI();
                AddPanel(tpSecurityStrategy, _SecurityStrategy);
            }
        }

        private void AddPanel(Control parent, Control panel)
        {
            panel.Dock = DockStyle.Fill;
            // 面板的后台线程经 InvokeRequired 把界面操作交回界面线程：先在界面线程创建全部子控件的句柄
            // （Mono 下尚未创建句柄的控件 InvokeRequired 为 false，其句柄会建在后台线程上而无法绘制）
            CreateHandles(panel);
            parent.Controls.Add(panel);
        }

        private static void CreateHandles(Control control)
        {
            // Reading Handle forces the control's window handle to be created on the calling
            // thread. Parents are handled before their children, recursively, and controls added
            // later are not covered.
            IntPtr handle = control.Handle;
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }

        /// <summary>
        /// 切换Web服务器：IIS / Apache / Nginx
        /// </summary>
        private void cboWebServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices 0, 1 and 2 match the combo items IIS, Apache and Nginx. An index of -1
            // matches no case, and all created panels are then hidden below.
            switch (cboWebServer.SelectedIndex)
            {
                case 0:
                    if (_IISConfig == null)
                    {
                        _IISConfig = new ucIISEnvironmentConfig();
                        // The panel is given the combo box itself as Cbo.
                        _IISConfig.Cbo = cboWebServer;
                        AddPanel(pnlEnvironmentConfig, _IISConfig);
                    }
                    break;
                case 1:
                    if (_ApacheConfig == null)
                    {
                        _ApacheConfig = new ucApacheEnvironmentConfig();
                        _ApacheConfig.Cbo = cboWebServer;
                        AddPanel(pnlEnvironmentConfig, _ApacheConfig);
                    }
                    break;
                case 2:
                    if (_NginxConfig == null)
                    {
                        _NginxConfig = new ucNginxEnvironmentConfig();
                        _NginxConfig.Cbo = cboWebServer;
                        AddPanel(pnlEnvironmentConfig, _NginxConfig);
                    }
                    break;
            }

            // Panels are never removed: each created panel is visible only while its index is
            // chosen, and its timer is enabled only while it is visible.
            if (_IISConfig != null)
            {
                _IISConfig.Visible = cboWebServer.SelectedIndex == 0;
                _IISConfig.SetTimerStatus(_IISConfig.Visible);
            }
            if (_ApacheConfig != null)
            {
                _ApacheConfig.Visible = cboWebServer.SelectedIndex == 1;
                _ApacheConfig.SetTimerStatus(_ApacheConfig.Visible);
            }
            if (_NginxConfig != null)
            {
                _NginxConfig.Visible = cboWebServer.SelectedIndex == 2;
                _NginxConfig.SetTimerStatus(_NginxConfig.Visible);
            }
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_ResourceCenter != null)
            {
                // 关闭窗体时判断是否存在下载线程
                string errMsg = string.Empty;
                bool canExit;
                // Choosing Cancel keeps the form open. When no download is running, or after OK,
                // the resource center is closed and the form closes.
                if (_ResourceCenter.CheckTheadRunning(ref errMsg, out canExit)
                    && MessageBox.Show(errMsg + "，确定要退出吗？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                {
                    e.Cancel = true;
                    return;
                }
                _ResourceCenter.Close();
            }
        }
    }
}
