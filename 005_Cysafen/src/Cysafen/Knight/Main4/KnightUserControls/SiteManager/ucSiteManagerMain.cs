/*
 * A WinForms panel that lists the sites of IIS, Apache and Nginx in a two-level tree, shows the
 * details of the clicked site, and runs site, site-list, FTP-list and rewrite/anti-leech actions
 * against it. On Load, backgroundWorker2 hides the panels, rebuilds the tree through
 * TreeViewUpDate and installs the bundled rewrite package if it is absent; its completion shows
 * everything again. A left click on a site node stores WebName, nodecolor, eNodeParent and
 * _WebType, then backgroundWorker1 calls selectSite to fill the labels. A right click attaches a
 * context menu. Every action reads the fields that the last click or selection left behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Collections;
using System.Web;
using Cysafen.Knight.InnerService;
using Cysafen.Knight.WebServicesHelp;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    public partial class ucSiteManagerMain : BasePanel
    {
        /// <summary>
        /// One instance reused by every call in this class, including calls made on worker threads:
        /// TreeViewUpDate from backgroundWorker2, selectSite from backgroundWorker1, and BackSite
        /// on its own Thread. backgroundWorker2_DoWork also creates a second, local instance for
        /// its server probes.
        /// </summary>
        IS rs = new IS();

        WebSiteInfo rr = new WebSiteInfo();

        /// <summary>
        /// Starts true and is set to false by TreeViewUpDate when the IIS check fails or throws.
        /// TreeViewUpDate never sets it back to true. When it is false, the right-click handler
        /// queries the server again before it attaches the create menu.
        /// </summary>
        public bool IsNoIisSever = true;

        /// <summary>
        /// Same rule as IsNoIisSever, for the Apache root node. It is set to false by a failed or
        /// throwing check in TreeViewUpDate.
        /// </summary>
        public bool IsNoApacheSever = true;

        /// <summary>
        /// Same rule for the Nginx root node. The right-click handler also writes the result of its
        /// server re-checks into this field, in the IIS and Apache branches as well as the Nginx
        /// branch.
        /// </summary>
        public bool IsNoNginxSever = true;

        /// <summary>
        /// 操作控件
        /// </summary>
        public readonly OperControl _Oper = new OperControl();


        /// <summary>
        /// 站点配置其共享变量
        /// </summary>
        public string WebName = null;

        /// <summary>
        /// Text of the parent of the site last right-clicked, or the case taken by selectSite:
        /// "IIS", "Apache" or "Nginx". Delete, the modified-files query, the editor dialog and the
        /// anti-leech switch all branch on it. A value outside those three makes those switches do
        /// nothing.
        /// </summary>
        public string NodeFather = null;

        public string defDoc = null;

        public string bandingInfo = null;

        /// <summary>
        /// Text of the root node last right-clicked. It picks the server type for site creation,
        /// site-list backup and restore, and scheduled backup. It stays null until a root node has
        /// been right-clicked.
        /// </summary>
        public string enode = null;

        string AppRoot = string.Empty;

        /// <summary>
        /// Copied from labSiteName after selectSite fills it, so it matches the displayed name. The
        /// anti-leech handlers treat "" as "no site selected". ClearManger clears the label but
        /// leaves this field unchanged.
        /// </summary>
        public string sitename = "";

        /// <summary>
        /// Copied from labSitePath after display, so Nginx paths already use backslashes here. The
        /// anti-leech code appends "\\fangdao.gif" and similar names to it, and button1_Click
        /// returns early when it is "".
        /// </summary>
        public string sitepath = "";

        public string logpath = "";

        public string logPath = "";

        /// <summary>
        /// Details of the site last fetched. selectSite, the modified-files query and every loop
        /// pass of BackSite overwrite it, so after a backup it holds the last site in the list. The
        /// create and edit dialogs receive it through their siteManger property.
        /// </summary>
        public WebSiteInfo info = null;

        /// <summary>
        /// ForeColor.ToString() of the node last left-clicked. selectSite compares it with "Color
        /// [Red]", which is the string Color.Red.ToString() returns. TreeViewUpDate colours a root
        /// node that way when its server is unavailable.
        /// </summary>
        public string nodecolor = "";

        /// <summary>
        /// Parent text of the node last left-clicked. selectSite receives it as nodePaent and
        /// switches on it. It stays "" until a site node has been clicked.
        /// </summary>
        public string eNodeParent = "";

        string dbPath = string.Empty;

        public string[] sitedefault;

        /// <summary>
        /// Passed as the array argument of _Oper.fillGroup together with info.Domain when groupBox2
        /// is filled. No code in this class assigns it.
        /// </summary>
        public string[] domain;

        /// <summary>
        /// Passed to _Oper.fillGroup for the default-document group. selectSite then copies the
        /// same reference into sitedefault.
        /// </summary>
        public string[] detildefault;

        public ucSiteManagerMain()
        {

            // Creates every control and wires the handlers. The Load handler, which starts the
            // first tree build, can run only after this.
            InitializeComponent();

        }

        /// <summary>
        /// 加载TreeView
        /// </summary>
        /// <returns></returns>
        public void TreeViewUpDate()
        {
            // Runs on the backgroundWorker2 thread during load and reload, and on the UI thread
            // from the refresh, start, stop, pause and delete handlers. The tree is cleared first
            // so that repeated calls do not stack duplicate nodes.
            _Oper.TreeClear(SiteListTreeView);

            #region 节点
            //一级节点
            TreeNode tNode1 = new TreeNode();
            // These three root texts are the keys the whole class matches on. The child loops
            // below find their parent by them, MouseDown picks menus by them, and NodeFather,
            // enode and eNodeParent carry them, so they must stay identical everywhere.
            tNode1.Text = "IIS";
            _Oper.AddNodeFun(SiteListTreeView, tNode1);

            TreeNode tNode2 = new TreeNode();
            tNode2.Text = "Apache";
            _Oper.AddNodeFun(SiteListTreeView, tNode2);

            TreeNode tNode3 = new TreeNode();
            tNode3.Text = "Nginx";
            _Oper.AddNodeFun(SiteListTreeView, tNode3);
        #endregion

            #region 遍历

            try
            {
                // IIS is probed with ExistIIS, while Apache and Nginx use WebSvrExist. For each
                // site name, the inner loop scans the root nodes and appends a child only under
                // the one whose text is "IIS". For example, three names give three SiteInfo calls
                // and three children.
                if (rs.ExistIIS())
                {
                    ArrayList List = rs.Sites(WebSvrType.IIS);
                    //二级节点
                    for (int i = 0; i < List.Count; i++)
                    {

                        foreach (TreeNode node in SiteListTreeView.Nodes)
                        {
                            if (node.Text == "IIS")
                            {
                                // bool.ToString() yields "True" or "False", so this string test
                                // matches SiteStatus == true.
                                string status = rs.SiteInfo(WebSvrType.IIS, List[i].ToString()).SiteStatus.ToString();
                                if (status == "True")
                                {
                                    // A running site gets image index 1 with selected image 0, and
                                    // a stopped site gets 2 with selected image 3. The indexes
                                    // point into imageList1, so reordering that list changes how
                                    // the status appears.
                                    _Oper.AddNodesFun(SiteListTreeView, node, new TreeNode(List[i].ToString(), 1, 0));
                                }
                                else
                                {
                                    _Oper.AddNodesFun(SiteListTreeView, node, new TreeNode(List[i].ToString(), 2, 3));
                                }

                            }
                        }


                    }
                }
                else
                {
                    // An unavailable server keeps its root node, shown in red with a tooltip.
                    // selectSite later recognises it by the "Color [Red]" string. Clearing
                    // IsNoIisSever makes the right-click handler probe again before it offers the
                    // create menu.
                    tNode1.ForeColor = System.Drawing.Color.Red;
                    tNode1.ToolTipText = "IIS服务器不可用";
                    _Oper.NodesImg(SiteListTreeView, tNode1);
                    IsNoIisSever = false;
                }
            }
            catch
            {
                // An exception anywhere in the enumeration, including a SiteInfo call on one site,
                // marks the whole server unavailable. Children already added before the throw
                // remain under the red node.
                tNode1.ForeColor = System.Drawing.Color.Red;
                tNode1.ToolTipText = "IIS服务器不可用";
                _Oper.NodesImg(SiteListTreeView, tNode1);
                IsNoIisSever = false;
            }
 
            try
            {
                // Same pattern as the IIS block, but keyed on the "Apache" root. Site names come
                // from Sites(WebSvrType.Apache).
                if (rs.WebSvrExist(WebSvrType.Apache))
                {
                    ArrayList ListApache = rs.Sites(WebSvrType.Apache);
                    //二级节点
                    for (int i = 0; i < ListApache.Count; i++)
                    {

                        foreach (TreeNode node in SiteListTreeView.Nodes)
                        {
                            if (node.Text == "Apache")
                            {

                                string status = rs.SiteInfo(WebSvrType.Apache, ListApache[i].ToString()).SiteStatus.ToString();
                                if (status == "True")
                                {
                                    _Oper.AddNodesFun(SiteListTreeView, node, new TreeNode(ListApache[i].ToString(), 1, 0));
                                }
                                else
                                {
                                    _Oper.AddNodesFun(SiteListTreeView, node, new TreeNode(ListApache[i].ToString(), 2, 3));
                                }
                         
                            }

                        }


                    }
                }
                else
                {
                    // A failed Apache check gives the same red-node treatment and sets
                    // IsNoApacheSever to false. The catch below does the same when an exception is
                    // thrown.
                    tNode2.ForeColor = System.Drawing.Color.Red;
                    tNode2.ToolTipText = "Apache服务器不可用";
                    _Oper.NodesImg(SiteListTreeView, tNode2);
                    IsNoApacheSever=false;
                }
            }
            catch
            {
                tNode2.ForeColor = System.Drawing.Color.Red;
                tNode2.ToolTipText = "Apache服务器不可用";
                _Oper.NodesImg(SiteListTreeView, tNode2);
                IsNoApacheSever = false;
            }
 
            try
            {
                // Same pattern for the "Nginx" root. Each site still costs one SiteInfo call to
                // choose its icon.
                if (rs.WebSvrExist(WebSvrType.Nginx))
                {
                    ArrayList ListNginx = rs.Sites(WebSvrType.Nginx);
                    //二级节点
                    for (int i = 0; i < ListNginx.Count; i++)
                    {

                        foreach (TreeNode node in SiteListTreeView.Nodes)
                        {
                            if (node.Text == "Nginx")
                            {

                                string status = rs.SiteInfo(WebSvrType.Nginx, ListNginx[i].ToString()).SiteStatus.ToString();
                                if (status == "True")
                                {
                                    _Oper.AddNodesFun(SiteListTreeView, node, new TreeNode(ListNginx[i].ToString(), 1, 0));
                                }
                                else
                                {
                                    _Oper.AddNodesFun(SiteListTreeView, node, new TreeNode(ListNginx[i].ToString(), 2, 3));
                                }
         
                            }

                        }


                    }
                }
                else
                {
                    // A failed Nginx check turns the root red and sets IsNoNginxSever to false.
                    // The right-click handler later reads that flag.
                    tNode3.ForeColor = System.Drawing.Color.Red;
                    tNode3.ToolTipText = "Nginx服务器不可用";
                    _Oper.NodesImg(SiteListTreeView, tNode3);
                    IsNoNginxSever = false;
                }
            }
            catch
            {
                tNode3.ForeColor = System.Drawing.Color.Red;
                tNode3.ToolTipText = "Nginx服务器不可用";
                _Oper.NodesImg(SiteListTreeView, tNode3);
                IsNoNginxSever = false;
            }
            #endregion

            // Re-enables the tree as the last step. BtnEnableStop disables it after a start or
            // stop, and this call in the follow-up rebuild undoes that.
            _Oper.Enable(SiteListTreeView, true);

        }

        /// <summary>
        /// Set only by a left click on a site node, from its parent text. Start, stop and pause
        /// switch on this field, not on NodeFather, so they act on the server type of the last
        /// left-clicked site. Before the first left click it holds the enum's default value.
        /// </summary>
        WebSvrType _WebType;
        public WebSvrType WebType
        {

            get { return _WebType; }
            set { _WebType = value; }
        }

        private System.Data.DbType dbType;
        public System.Data.DbType DbType
        {
            get { return dbType; }
            set { dbType = value; }
        }

        /// <summary>
        /// Left empty. All selection handling is in SiteListTreeView_MouseDown, so moving through
        /// the tree with the keyboard loads no site details.
        /// </summary>
        public void SiteListTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }



        /// <summary>
        /// Runs on the backgroundWorker1 thread. Lookups use the WebName field, and the only caller
        /// passes that same field as webName. Control changes go through _Oper, and sitename,
        /// sitepath and logpath are read back from the labels once the labels are set.
        /// </summary>
        public void selectSite(string webName, string nodeColor, string nodePaent)
        {
            try
            {
                // Clears the detail labels before anything is shown when the colour string is
                // "Red" or WebName is one of the root texts. Otherwise, values from the previous
                // site stay in place until they are overwritten.
                if (nodeColor == "Red" || WebName == "IIS" || WebName == "Apache" || WebName == "Nginx")
                {
                    ClearManger();
                }

                // A root node flagged red by TreeViewUpDate reports "Color [Red]" here. The user
                // gets a message and nothing is loaded.
                if (nodeColor == "Color [Red]")
                {
                    MessageBox.Show("请确认服务的正确安装，目前状态为：不可用");
                }
                else
                {

                    #region 选中

                    // A null parent means a root node was chosen, and then nothing is loaded. The
                    // left-click handler already returns before that happens for roots.
                    if (nodePaent != null)
                    {

                        // The tree stays disabled while the details load. It is enabled again at
                        // the end of every case, after the switch, and in the catch, so an
                        // exception cannot leave it locked.
                        _Oper.Enable(SiteListTreeView, false);
                        _Oper.Enable(button1, true);
                        _Oper.Enable(btnSiteStart, true);
                        _Oper.Enable(btnBackFtp, true);
                        _Oper.Enable(btnRestoreFtp, true);

                        // All three cases fill the same labels and groups. IIS labels the security
                        // group and the first radio button for anti-leech and enables all three
                        // options. Apache and Nginx relabel it as rewrite and disable the
                        // single-site and cancel options.
                        switch (nodePaent)
                        {
                            case "IIS":

                                NodeFather = "IIS";

                                // IIS keeps its paths as returned. The Nginx case converts forward
                                // slashes to backslashes before display.
                                info = rs.SiteInfo(WebSvrType.IIS, WebName);
                                _Oper.SelectSiteManger(labSiteName, info.Name);
                                _Oper.SelectSiteManger(labSitePath, info.SiteDir);

                                #region 防盗设置

                                _Oper.SelectSiteManger(groupBox8, "防盗");
                                _Oper.SelectSiteManger(radbtn_AllSite, "全站防盗/伪静态");
                                _Oper.Enable(radbtn_OneSite, true);
                                _Oper.Enable(radbtn_Ext, true);

                                #endregion

                                // Start was enabled above and is disabled again only for a running
                                // site. Stop and Edit are enabled only when the site runs. For a
                                // stopped site only Stop is disabled, and btnSiteEditor keeps the
                                // state it had before.
                                if (info.SiteStatus == true)
                                {
                                    _Oper.SelectSiteManger(labSiteStatus, "已启用");
                                    _Oper.Enable(btnSiteStart, false);
                                }
                                else
                                {
                                    _Oper.SelectSiteManger(labSiteStatus, "未启用");
                                }

                                // Taken from the labels after they are filled, so these fields
                                // always match what the user sees.
                                sitename = labSiteName.Text;

                                sitepath = labSitePath.Text;
                                _Oper.SelectSiteManger(lab_SitePort, info.Port.ToString());

                                _Oper.SelectSiteManger(labLog, info.SiteLogDir);

                                logpath = labLog.Text;

                                // Fills the domain group from the info.Domain string and the
                                // default-document group from info.DefDoc. Each group gets the
                                // array field that goes with it.
                                _Oper.fillGroup(groupBox2, domain, info.Domain);
                                _Oper.fillGroup(groupBox4, detildefault, info.DefDoc);
                                sitedefault = detildefault;

                                _Oper.SelectSiteManger(labMax, info.ConnLimit.ToString());
                                _Oper.SelectSiteManger(labBand, info.BandLimit.ToString());

                                string[] netverList = rs.DotNetVer();
                                string defaultNetVer = rs.DotNetDefVer();
                                // The IIS and Apache branches assign logPath, which KnightLog
                                // passes to the log analyser (Core has no log path for Nginx).
                                // logpath holds the displayed log folder and is not passed there.
                                logPath = rs.GetSiteLogPath(info.Name, WebSvrType.IIS);
                                
                                if (info.SiteStatus == true)
                                {
                                    _Oper.Enable(btnSiteStop, true);
                                    _Oper.Enable(btnSiteEditor, true);
                                }
                                else
                                {
                                    _Oper.Enable(btnSiteStop, false);
                                }

                                _Oper.Enable(SiteListTreeView, true);
                                break;

                            case "Apache":

                                NodeFather = "Apache";

                                // Same sequence as IIS, except for the security captions and the
                                // disabled options. logPath is taken from GetSiteLogPath for
                                // Apache.
                                info = rs.SiteInfo(WebSvrType.Apache, WebName);

                                #region 防盗设置
                                _Oper.SelectSiteManger(labSiteName, info.Name);
                                _Oper.SelectSiteManger(labSitePath, info.SiteDir);

                                _Oper.SelectSiteManger(groupBox8, "伪静态");
                                _Oper.SelectSiteManger(radbtn_AllSite, "伪静态");
                                _Oper.Enable(radbtn_OneSite, false);
                                _Oper.Enable(radbtn_Ext, false);

                                #endregion

                                if (info.SiteStatus == false)
                                {
                                    _Oper.SelectSiteManger(labSiteStatus, "未启用");
                                }
                                else
                                {
                                    _Oper.SelectSiteManger(labSiteStatus, "已启用");
                                    _Oper.Enable(btnSiteStart, false);

                                }

                                sitename = labSiteName.Text;

                                sitepath = labSitePath.Text;
                                _Oper.SelectSiteManger(lab_SitePort, info.Port.ToString());

                                _Oper.SelectSiteManger(labLog, info.SiteLogDir);
                                logpath = labLog.Text;
                                logPath = rs.GetSiteLogPath(info.Name, WebSvrType.Apache);

                                _Oper.fillGroup(groupBox2, domain, info.Domain);
                                _Oper.fillGroup(groupBox4, detildefault, info.DefDoc);
                                sitedefault = detildefault;

                                _Oper.SelectSiteManger(labMax, info.ConnLimit.ToString());
                                _Oper.SelectSiteManger(labBand, info.BandLimit.ToString());

                                string[] netvers = rs.DotNetVer();

                                if (info.SiteStatus == true)
                                {
                                    _Oper.Enable(btnSiteStop, true);
                                    _Oper.Enable(btnSiteEditor, true);
                                }
                                else
                                {
                                    _Oper.Enable(btnSiteStop, false);
                                }
                                // The tree is enabled and then disabled again here, but the
                                // Enable(true) after the switch decides its final state.
                                _Oper.Enable(SiteListTreeView, true);
                                _Oper.Enable(SiteListTreeView, false);
                                break;

                            case "Nginx":

                                NodeFather = "Nginx";

                                // Nginx returns paths with forward slashes. For example,
                                // "D:/www/site" is shown as "D:\www\site". sitepath picks up the
                                // converted form, so appending "\\fangdao.gif" later gives a
                                // uniform Windows path.
                                info = rs.SiteInfo(WebSvrType.Nginx, WebName);
                                _Oper.SelectSiteManger(labSiteName, info.Name);
                                _Oper.SelectSiteManger(labSitePath, info.SiteDir.Replace("/", "\\"));


                                #region 防盗设置
                                _Oper.SelectSiteManger(groupBox8, "伪静态");
                                _Oper.SelectSiteManger(radbtn_AllSite, "伪静态");
                                _Oper.Enable(radbtn_OneSite, false);
                                _Oper.Enable(radbtn_Ext, false);
                                #endregion

                                if (info.SiteStatus == false)
                                {
                                    _Oper.SelectSiteManger(labSiteStatus, "未启用");
                                }
                                else
                                {
                                    _Oper.SelectSiteManger(labSiteStatus, "已启用");
                                    _Oper.Enable(btnSiteStart, false);
                                }

                                sitename = labSiteName.Text;

                                sitepath = labSitePath.Text;
                                _Oper.SelectSiteManger(lab_SitePort, info.Port.ToString());

                                // The log folder is converted in the same way before it is shown
                                // and copied into logpath.
                                _Oper.SelectSiteManger(labLog, info.SiteLogDir.Replace("/", "\\"));
                                logpath = labLog.Text;

                                _Oper.fillGroup(groupBox2, domain, info.Domain);
                                _Oper.fillGroup(groupBox4, detildefault, info.DefDoc);
                                sitedefault = detildefault;

                                _Oper.SelectSiteManger(labMax, info.ConnLimit.ToString());
                                _Oper.SelectSiteManger(labBand, info.BandLimit.ToString());

                                string[] Nginxs = rs.DotNetVer();

                                if (info.SiteStatus == true)
                                {
                                    _Oper.Enable(btnSiteStop, true);
                                    _Oper.Enable(btnSiteEditor, true);
                                }
                                else
                                {
                                    _Oper.Enable(btnSiteStop, false);
                                }

                                // As in the Apache case, the net state of the tree is set by the
                                // Enable(true) that follows the switch.
                                _Oper.Enable(SiteListTreeView, true);
                                _Oper.Enable(SiteListTreeView, false);
                                break;
                        }

                        _Oper.Enable(SiteListTreeView, true);
                    }
                    #endregion
                }

            }
            catch (Exception)
            {
                // Any failure, such as SiteInfo throwing for a site that no longer exists, only
                // re-enables the tree. Labels filled before the throw keep their new values.
                _Oper.Enable(SiteListTreeView, true);
            }

        }

        /// <summary>
        /// Resets the detail labels and empties the domain and default-document groups. It does not
        /// touch sitename, sitepath, info or the button states.
        /// </summary>
        public void ClearManger()
        {
            _Oper.ClearFroms(labSiteName);
            _Oper.ClearFroms(labSitePath);
            _Oper.ClearFroms(labLog);
            _Oper.ClearFroms(labMax);
            _Oper.ClearFroms(labBand);
            _Oper.clearGroup(groupBox2);
            _Oper.clearGroup(groupBox4);
            _Oper.ClearFroms(labSiteStatus);
            _Oper.ClearFroms(lab_SitePort);
        }

        private void SiteManagerMain_Load(object sender, EventArgs e)
        {
            // Panel2 holds the loading picture and text. It is docked to fill while
            // backgroundWorker2 runs, and the worker's completion hides it again.
            panel2.Dock = DockStyle.Fill;
            backgroundWorker2.RunWorkerAsync();
        }

        #region 右键菜单操作

        private void SiteListTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // GetNodeAt returns null for a click on empty space, and the handler then does
            // nothing. Otherwise, the node is selected first so that either mouse button acts on
            // it.
            TreeNode t = this.SiteListTreeView.GetNodeAt(e.Location);
            if (t == null) return;
            this.SiteListTreeView.SelectedNode = t;

            #region 右键出菜单
            if (e.Button == MouseButtons.Right)
            {
                //双击二级节点可以弹出添加菜单
                if (t != null && t.Parent != null)//父节点不为空，选择的是二级节点
                {
                    // On a site node, the right click records WebName and NodeFather, and
                    // contextMenuStrip1 acts on them. Start, stop and pause in that menu still use
                    // _WebType, which only a left click sets. Delete and the modified-files query
                    // use the NodeFather set here.
                    WebName = t.Text;
                    NodeFather = t.Parent.Text;
                    if (t.Parent.Text == "IIS" || t.Parent.Text == "Apache" || t.Parent.Text == "Nginx")
                    {
                        t.ContextMenuStrip = contextMenuStrip1;
                    }

                }

                //双击一级节点可以弹出添加菜单
                if (t != null)
                {

                    // On a root node, enode is set and contextMenuStrip2 is attached. The
                    // forum-creation item is shown only under IIS. If the server is still
                    // unavailable after a re-check, a message appears, and any strip attached on
                    // an earlier click stays on the node.
                    if (t.Text == "IIS" || t.Text == "Apache" || t.Text == "Nginx")
                    {
                        enode = t.Text;
                        switch (t.Text)
                        {
                            case "IIS":



                                dzbbsToolStripMenuItem.Visible = true;

                                if (IsNoIisSever)
                                {
                                    t.ContextMenuStrip = contextMenuStrip2;
                                }
                                else
                                {
                                    // When the flag from the last tree build is false, the server
                                    // is queried again, so a server that starts after the build
                                    // can still get the create menu without a refresh.
                                    IsNoNginxSever = rs.ExistIIS();

                                    if (IsNoNginxSever)
                                    {
                                        t.ContextMenuStrip = contextMenuStrip2;
                                    }
                                    else
                                    {
                                        MessageBox.Show("IIS服务不可用不能创建新站点！");
                                    }
                                }
                                break;
                            case "Apache":

                                dzbbsToolStripMenuItem.Visible = false;

                                if (IsNoApacheSever)
                                {
                                    t.ContextMenuStrip = contextMenuStrip2;
                                }
                                else
                                {
                                    IsNoNginxSever = rs.WebSvrExist(WebSvrType.Apache);

                                    if (IsNoNginxSever)
                                    {
                                        t.ContextMenuStrip = contextMenuStrip2;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Apache服务不可用不能创建新站点！");
                                    }
                                }
                                break;
                            case "Nginx":

                                dzbbsToolStripMenuItem.Visible = false;

                                if (IsNoNginxSever)
                                {
                                    t.ContextMenuStrip = contextMenuStrip2;
                                }
                                else
                                {
                                    IsNoNginxSever = rs.WebSvrExist(WebSvrType.Nginx);

                                    if (IsNoNginxSever)
                                    {
                                        t.ContextMenuStrip = contextMenuStrip2;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Nginx服务不可用不能创建新站点！");
                                    }
                                }
                                break;


                        }

                    }
                }
            }
            #endregion

            #region 左键触发显示事件
            // A left click on a root node does nothing. On a site node, the details load in
            // backgroundWorker1. A click that arrives while that worker is busy is ignored.
            if (e.Button == MouseButtons.Left)
            {

                if (t.Text == "IIS" || t.Text == "Apache" || t.Text == "Nginx")
                {

                    return;

                }
                TreeNode node = t;

                if (backgroundWorker1.IsBusy != true)
                {
                    // Panel4 is the loading overlay inside the detail panel. It is shown here and
                    // hidden in backgroundWorker1_RunWorkerCompleted.
                    panel4.Dock = DockStyle.Fill;
                    panel4.Visible = true;



                        // Stored in fields before the worker starts, because selectSite reads
                        // WebName, nodecolor and eNodeParent on the worker thread rather than
                        // taking the node itself.
                        nodecolor = node.ForeColor.ToString();

                        if (node.Parent == null)
                        {
                            groupBox6.Enabled = false;
                        }
                        else
                        {
                            groupBox6.Enabled = true;
                            eNodeParent = node.Parent.Text;

                            // Maps the parent text to the server type that start, stop and pause
                            // switch on.
                            if (node.Parent.Text == "IIS")
                            {
                                _WebType = WebSvrType.IIS;
                            }
                            if (node.Parent.Text == "Apache")
                            {
                                _WebType = WebSvrType.Apache;
                            }
                            if (node.Parent.Text == "Nginx")
                            {
                                _WebType = WebSvrType.Nginx;
                            }

                        }

                        WebName = node.Text;



                        // Only one load can run at a time, guarded by the IsBusy check above.
                        // Completion restores the overlay and panel visibility.
                        backgroundWorker1.RunWorkerAsync();

                    }



                }

                #endregion



        }



        /// <summary>
        /// 刷新树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rebuilds on the UI thread without ExpandAll, so the rebuilt roots stay collapsed,
            // unlike the root-menu refresh.
            TreeViewUpDate();
        }

        /// <summary>
        /// 启动站点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 启动ToolStripMenuItem_Click(object sender, EventArgs e)
        {


            // Each case checks first that the site still exists, then asks SiteStatus with true
            // for the start. On success the status label changes and BtnEnableStop runs. Any
            // outcome except "site missing" ends with a rebuild and ExpandAll, so the node icons
            // show the new state.
            switch (_WebType)
            {

                case WebSvrType.IIS:
                    if (rs.SiteExist(WebSvrType.IIS, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在！");
                        return;
                    }
                    else
                    {

                        try
                        {
                            bool status = rs.SiteStatus(WebSvrType.IIS, WebName, true);
                            if (status)
                            {
                                MessageBox.Show("启动成功！");
                                labSiteStatus.Text = "已启动";
                                // BtnEnableStop disables the tree and four buttons, and the
                                // rebuild that follows re-enables only the tree. button1,
                                // btnSiteStart and the FTP buttons stay disabled until the next
                                // site selection enables them.
                                BtnEnableStop();
                            }
                            else
                            {
                                MessageBox.Show("启动失败！");
                            }

                            #region 树状图根节点展开
                            // Rebuilding replaces the node, so its icon pair switches between 1/0
                            // and 2/3. Fresh TreeNodes start collapsed, which is why ExpandAll
                            // follows.
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();
                            #endregion

                        }
                        catch (Exception ex)
                        {
                            // Exception text is shown and the tree is still rebuilt, so the icons
                            // reflect whatever state the server ended in.
                            MessageBox.Show("启动失败，错误信息为:" + ex.Message.ToString());
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();
                            #endregion

                        }

                    }
                    break;
                case WebSvrType.Apache:
                    if (rs.SiteExist(WebSvrType.Apache, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在！");
                        return;
                    }
                    else
                    {
                        try
                        {


                            bool status = rs.SiteStatus(WebSvrType.Apache, WebName, true);
                            if (status)
                            {
                                MessageBox.Show("启动成功！");
                                labSiteStatus.Text = "已启动";

                                BtnEnableStop();
                            }
                            else
                            {
                                MessageBox.Show("启动失败！");
                            }
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("启动失败，错误信息为:" + ex.Message.ToString());
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();
                            #endregion
                        }
                    }
                    break;
                case WebSvrType.Nginx:
                    if (rs.SiteExist(WebSvrType.Nginx, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在！");
                        return;
                    }
                    else
                    {
                        try
                        {
                            bool status = rs.SiteStatus(WebSvrType.Nginx, WebName, true);
                            if (status)
                            {
                                MessageBox.Show("启动成功！");
                                labSiteStatus.Text = "已启动";

                                BtnEnableStop();
                            }
                            else
                            {
                                MessageBox.Show("启动失败！");
                            }
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("启动失败，错误信息为:" + ex.Message.ToString());
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// 停止站点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 停止ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mirror of the start handler with false passed to SiteStatus. The same BtnEnableStop,
            // rebuild and ExpandAll sequence follows each attempt.
            switch (_WebType)
            {

                case WebSvrType.IIS:
                    if (rs.SiteExist(WebSvrType.IIS, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在！");
                        return;
                    }
                    else
                    {
                        try
                        {
                            bool status = rs.SiteStatus(WebSvrType.IIS, WebName, false);
                            if (status)
                            {
                                MessageBox.Show("停止成功！");
                                labSiteStatus.Text = "已停止";

                                BtnEnableStop();
                            }
                            else
                            {
                                MessageBox.Show("停止失败！");
                            }
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("停止失败，错误信息为:" + ex.Message.ToString());
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                    }
                    break;
                case WebSvrType.Apache:
                    if (rs.SiteExist(WebSvrType.Apache, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在！");
                        return;
                    }
                    else
                    {
                        try
                        {
                            bool status = rs.SiteStatus(WebSvrType.Apache, WebName, false);
                            if (status)
                            {
                                MessageBox.Show("停止成功！");
                                labSiteStatus.Text = "已停止";

                                BtnEnableStop();
                            }
                            else
                            {
                                MessageBox.Show("停止失败！");
                            }
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("停止失败，错误信息为:" + ex.Message.ToString());
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                    }
                    break;
                case WebSvrType.Nginx:
                    if (rs.SiteExist(WebSvrType.Nginx, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在！");
                        return;
                    }
                    else
                    {
                        try
                        {

                            bool status = rs.SiteStatus(WebSvrType.Nginx, WebName, false);

                            if (status)
                            {
                                MessageBox.Show("停止成功！");
                                labSiteStatus.Text = "已停止";

                                BtnEnableStop();
                            }
                            else
                            {
                                MessageBox.Show("停止失败！");
                            }
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("停止失败，错误信息为:" + ex.Message.ToString());
                            #region 树状图根节点展开
                            this.TreeViewUpDate();
                            this.SiteListTreeView.ExpandAll();

                            #endregion
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Sets the properties directly, so it must run on the UI thread. Its callers are the start
        /// and stop click handlers.
        /// </summary>
        public void BtnEnableStop()
        {

            this.SiteListTreeView.Enabled = false;
            this.button1.Enabled = false;
            this.btnSiteStart.Enabled = false;
            this.btnBackFtp.Enabled = false;
            this.btnRestoreFtp.Enabled = false;
          
        }


        /// <summary>
        /// 暂停站点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 暂停ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only IIS can pause, through SitePause. Apache and Nginx just show a message. The IIS
            // path rebuilds the tree without ExpandAll, and an exception skips the rebuild
            // altogether.
            switch (_WebType)
            {

                case WebSvrType.IIS:
                    if (rs.SiteExist(WebSvrType.IIS, WebName) == false)
                    {
                        MessageBox.Show("此站点不存在!");
                        return;
                    }
                    else
                    {
                        try
                        {
                            bool status = rs.SitePause(WebSvrType.IIS, WebName);
                            if (status)
                            {
                                MessageBox.Show("暂停成功！");
                                labSiteStatus.Text = "已暂停";
                            }
                            else
                            {
                                MessageBox.Show("暂停失败！");
                            }
                            #region 树状图根节点展开
                            this.TreeViewUpDate();

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("暂停失败,错误信息为:" + ex.Message.ToString());
                        }
                    }
                    break;
                case WebSvrType.Apache:
                    MessageBox.Show("Apache不支持站点暂停！");
                    break;
                case WebSvrType.Nginx:
                    MessageBox.Show("Nginx不支持站点暂停！");
                    break;
            }

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Nothing happens unless the user confirms. Every action button is disabled before the
            // deletion and stays disabled until another site is selected. The switch uses
            // NodeFather, and on success the tree is rebuilt and the details are cleared.
            DialogResult result = MessageBox.Show("真的要删除该站点？", "删除", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                _Oper.Enable(btnSiteStop, false);
                _Oper.Enable(btnSiteEditor, false);
                _Oper.Enable(button1, false);
                _Oper.Enable(btnSiteStart, false);
                _Oper.Enable(btnBackFtp, false);
                _Oper.Enable(btnRestoreFtp, false);
                bool b;
                switch (NodeFather)
                {
                    case "IIS":
                        b = rs.SiteDel(WebSvrType.IIS, WebName);
                        if (b)
                        {
                            MessageBox.Show("删除成功");
                            this.TreeViewUpDate();
                            SiteListTreeView.ExpandAll();
                            ClearManger();
                        }
                        else
                        {
                            MessageBox.Show("删除失败");
                        }
                        break;
                    case "Apache":
                        bool bool1 = rs.SiteDel(WebSvrType.Apache, WebName);
                        if (bool1)
                        {
                            MessageBox.Show("删除成功");

                            this.TreeViewUpDate();
                            SiteListTreeView.ExpandAll();
                            ClearManger();
                        }
                        else
                        {
                            MessageBox.Show("删除失败");
                        }

                        break;
                    case "Nginx":
                        bool bool2 = rs.SiteDel(WebSvrType.Nginx, WebName);
                        if (bool2)
                        {
                            MessageBox.Show("删除成功");

                            this.TreeViewUpDate();
                            SiteListTreeView.ExpandAll();
                            ClearManger();
                        }
                        else
                        {
                            MessageBox.Show("删除失败");
                        }
                        break;
                }

                // Runs whatever the deletion result, so the tree is expanded even after a failure.
                SiteListTreeView.ExpandAll();

            }
        }

        /// <summary>
        /// 新建站点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The dialog receives the root type from the last right click and the details of the
            // last shown site. The tree is reloaded through backgroundWorker2 only when the
            // dialog's _IsCreate is false.
            AddSite s = new AddSite();
            s.CreateEnode = enode;
            s.siteManger = info;
            s.ShowDialog();
            if (!s._IsCreate)
            {
                backgroundWorker2.RunWorkerAsync();
                SiteListTreeView.ExpandAll();
            }


        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

            // Same rebuild as the site-menu refresh, followed by ExpandAll so the rebuilt roots
            // are open.
            this.TreeViewUpDate();
            SiteListTreeView.ExpandAll();
        }

        /// <summary>
        /// 查询当天修改过的网站文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 查询当天修改的网站文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fetches fresh details instead of trusting the labels and overwrites info in the
            // process. When NodeFather matches none of the three cases, the dialog receives an
            // empty path.
            string strSitepath = string.Empty;
            switch (NodeFather)
            {
                case "IIS":
                    info = rs.SiteInfo(WebSvrType.IIS, WebName);
                    strSitepath = info.SiteDir;
                    break;
                case "Apache":
                    info = rs.SiteInfo(WebSvrType.Apache, WebName);
                    strSitepath = info.SiteDir;
                    break;
                case "Nginx":
                    info = rs.SiteInfo(WebSvrType.Nginx, WebName);
                    strSitepath = info.SiteDir;
                    break;
               
            }
            UpdateSitesInfo f = new UpdateSitesInfo(strSitepath);
            f.ShowDialog();

        }

        /// <summary>
        /// 站点列表备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 站点备份ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The backup file name is the chosen folder, a timestamp in the "yyyy-MM-dd HH时mm分ss秒"
            // format and a suffix per server type. A separator is added only when the folder does
            // not already end in '\'. A drive root such as "D:\" does end in one and gets no
            // second separator.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = folderBrowserDialog.SelectedPath;
                if (enode == "IIS")
                {
                    if (filePath.EndsWith(@"\"))
                        dbPath = filePath + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_IISWebListBak.db";
                    else
                        dbPath = filePath + '\\' + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_IISWebListBak.db";

                }

                if (enode == "Apache")
                {
                    if (filePath.EndsWith(@"\"))
                        dbPath = filePath + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_ApacheWebListBak.db";
                    else
                        dbPath = filePath + '\\' + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_ApacheWebListBak.db";
                }

                if (enode == "Nginx")
                {
                    if (filePath.EndsWith(@"\"))
                        dbPath = filePath + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_NginxWebListBak.db";
                    else
                        dbPath = filePath + '\\' + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_NginxWebListBak.db";
                }
                // The backup runs on a plain Thread so the UI stays responsive. For that reason
                // BackSite touches controls only through SetControlVisibleFun and
                // SetControlTextFun. When enode is none of the three types, dbPath keeps the value
                // from the previous backup.
                Thread th = new Thread(new ThreadStart(BackSite));
                th.Start();
            }
        }
        /// <summary>
        /// 站点备份
        /// </summary>
        public void BackSite()
        {
            // Shows progress in label12, then creates the backup store and writes one row per site
            // returned by Sites. Any exception stops the loop and reports failure, and rows
            // written before the throw stay in the file.
            try
            {

                 SetControlVisibleFun(pictureBox1,true);
                 SetControlVisibleFun(label12, true);
                 SetControlTextFun(label12,"正在进行站点备份...");
                ArrayList sitelist = null;
                switch (enode)
                {
                    case "IIS":

                        // IIS rows carry more columns than the Apache and Nginx rows: connection
                        // limit, band limit, the app-pool flag and the .NET version.
                        rs.InitWebSiteBack(dbPath); 
                        sitelist = rs.Sites(WebSvrType.IIS);
                        for (int i = 0; i < sitelist.Count; i++)
                        {
                            SetControlTextFun(label12, "正在备份站点:" + sitelist[i].ToString());
                             info = rs.SiteInfo(WebSvrType.IIS, sitelist[i].ToString());

                             string name = info.Name;
                             string sitedir = info.SiteDir;
                             string sitelog = info.SiteLogDir;
                             string domain = info.Domain;
                             string port = info.Port.ToString();
                             string sitestatus = info.SiteStatus.ToString();
                             string defdoc = info.DefDoc;

                             // The local names do not match their sources. maxWorkers holds
                             // ConnLimit and connectionTimeout holds BandLimit, and the call below
                             // passes connectionTimeout ahead of maxWorkers.
                             string maxWorkers = info.ConnLimit.ToString();
                             string connectionTimeout = info.BandLimit.ToString();
                             string isSingleAppPool = info.IsSingleAppPool.ToString();

                             string netVer = info.NetVer;

                             rs.backSiteInfo(dbPath, name, sitedir, sitelog, domain, port, sitestatus, defdoc, connectionTimeout, maxWorkers, isSingleAppPool, netVer);

                        }
                        

                        break;
                    case "Apache":

                        rs.InitApacheSiteBack(dbPath);
                        sitelist = rs.Sites(WebSvrType.Apache);
                        //添加
                        for (int i = 0; i < sitelist.Count; i++)
                        {
                            SetControlTextFun(label12, "正在备份站点:" + sitelist[i].ToString());
                             info = rs.SiteInfo(WebSvrType.Apache, sitelist[i].ToString());
                             string name = info.Name;
                             string sitedir = info.SiteDir;
                             string sitelog = info.SiteLogDir;
                             string domain = info.Domain;
                             string port = info.Port.ToString();
                             string sitestatus = info.SiteStatus.ToString();
                             string defdoc = info.DefDoc;

                           
                             rs.backApacheSiteInfo(dbPath, name, sitedir, sitelog, domain, port, sitestatus, defdoc);
                        }
                        break;

                    case "Nginx":
                        // Nginx lists are created and written with the Apache routines. The
                        // restore handler likewise opens the Apache restore dialog with "Nginx" as
                        // its argument.
                        rs.InitApacheSiteBack(dbPath);
                        sitelist = rs.Sites(WebSvrType.Nginx);
                        //添加
                        for (int i = 0; i < sitelist.Count; i++)
                        {
                            SetControlTextFun(label12, "正在备份站点:" + sitelist[i].ToString());
                            info = rs.SiteInfo(WebSvrType.Nginx, sitelist[i].ToString());
                            string name = info.Name;
                            string sitedir = info.SiteDir;
                            // Only a directory with a trailing slash is trimmed and converted. For
                            // example, "D:/www/site/" becomes "D:/www/site" and then
                            // "D:\www\site". A path without the trailing slash is stored
                            // unchanged, forward slashes included.
                            if (sitedir.EndsWith(@"/"))
                            {
                                sitedir = sitedir.Substring(0, sitedir.LastIndexOf(@"/"));
                                sitedir = sitedir.Replace("/", "\\");
                            }
                            string sitelog = info.SiteLogDir;
                            // The log directory is converted on every pass, independent of the
                            // trailing-slash test above.
                            sitelog = sitelog.Replace("/", "\\");
                            string domain = info.Domain;
                            string port = info.Port.ToString();
                            string sitestatus = info.SiteStatus.ToString();
                            string defdoc = info.DefDoc;


                            rs.backApacheSiteInfo(dbPath, name, sitedir, sitelog, domain, port, sitestatus, defdoc);
                        }
                        break;
                }

                        // The picture is shown and then hidden again, so it ends hidden, while
                        // label12 keeps the final message.
                        SetControlVisibleFun(pictureBox1,true);
                        SetControlVisibleFun(label12, true);
                        SetControlTextFun(label12, "站点备份成功!");
                        SetControlVisibleFun(pictureBox1, false);
                    }
                    catch (Exception)
                    {
                        // A failure on any site ends the whole backup with this message. No
                        // information about which site failed is kept.
                        SetControlVisibleFun(pictureBox1, true);
                        SetControlVisibleFun(label12, true);
                        SetControlTextFun(label12, "站点备份失败!");
                        SetControlVisibleFun(pictureBox1, false);
                    }
                }

        public delegate void SetControlVisibleDel(Control control, bool visible);
        /// <summary>
        /// When called from a worker thread, it re-invokes itself on the UI thread with the
        /// blocking Invoke, so the caller waits until the change is applied. A null control is
        /// ignored.
        /// </summary>
        public void SetControlVisibleFun(Control control, bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetControlVisibleDel(SetControlVisibleFun), new object[] { control, visible });
            }
            else
            {
                if (control != null)
                    control.Visible = visible;
            }
        }

        /// <summary>
        /// 设置文本
        /// </summary>
        /// <param name="text"></param>
        public delegate void SetControlTextDel(Control control, string text);
        /// <summary>
        /// Null and empty text both set string.Empty, so a control never receives a null Text. Like
        /// the visibility helper, it marshals through this.InvokeRequired and Invoke.
        /// </summary>
        public void SetControlTextFun(Control control, string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetControlTextDel(SetControlTextFun), new object[] { control, text });
            }
            else
            {
                if (control != null)
                {
                    if (!string.IsNullOrEmpty(text))
                        control.Text = text;
                    else
                        control.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// 日志分析存放的路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 日志分析ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            // Starts the external log analyser for the path that the last selectSite stored in
            // logPath.
            KnightLog();
        }

         public void KnightLog()
        {
          // BaseDirectory normally ends with a separator, so the executable name is appended
          // directly. When the file is missing, the method returns without a message.
          string filePath  =  System.AppDomain.CurrentDomain.BaseDirectory;
            string exePath = filePath + "KnightLog.exe";
            if (!File.Exists(exePath))
            {
                return;
            }

            // With Windows command-line parsing, a backslash right before a closing quote escapes
            // that quote, so a trailing backslash is doubled. For example, "C:\logs\" becomes
            // -path "C:\logs\\", which the target reads as C:\logs\.
            string argPath = logPath ?? string.Empty;
            if (argPath.EndsWith("\\"))
            {
                argPath += "\\";
            }

            Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = exePath;
            p.StartInfo.Arguments = "-path \"" + argPath + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // Close only releases this Process object's handle. The started analyser keeps
            // running.
            p.Close();
        }
        /// <summary>
        /// 防盗链
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button8_Click(object sender, EventArgs e)
        {
            // Copies the bundled image into the site root unless it is already there. It then
            // replaces the rewrite configuration with the bundled httpd.ini. File.Copy without
            // overwrite throws when the target exists, which is why the old file is deleted first.
            string filePathRewrite = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\httpd.ini";//fiter路径
            string filePathApp = AppDomain.CurrentDomain.BaseDirectory;
            bool flag = File.Exists(sitepath + "\\fangdao.gif");
            if (flag)
            {
                MessageBox.Show("防盗链已配置！");
            }
            else
            {
                File.Copy(filePathApp + "fangdao.gif", sitepath + "\\fangdao.gif");
                MessageBox.Show("防盗链配置完成！");
            }

            if (File.Exists(filePathRewrite))
            {
                File.Delete(filePathRewrite);
                File.Copy(filePathApp + "httpd.ini", filePathRewrite);
            }
            else
            {
                File.Copy(filePathApp + "httpd.ini", filePathRewrite);
            }
        }

        private void 站点还原ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the restore dialog that matches the root type of the last right click. Nginx
            // reuses the Apache restore dialog with "Nginx" as its argument, matching how BackSite
            // writes Nginx lists.
            switch (enode)
            {
                case "IIS":


                    IISSiteRestore iissiterestore = new IISSiteRestore();
                    iissiterestore.ShowDialog();
                    break;
                case "Apache":
                    ApacheSiteRestore apachesiterestore = new ApacheSiteRestore("Apache");
                    apachesiterestore.ShowDialog();
                    break;
                case "Nginx":
                    ApacheSiteRestore nginxRestore = new ApacheSiteRestore("Nginx");
                    nginxRestore.ShowDialog();
                    break;
            }

        }
        #endregion

        /// <summary>
        /// 站点编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSiteEditor_Click(object sender, EventArgs e)
        {
            // The dialog receives the server type and the last shown site details. The tree is
            // reloaded through backgroundWorker2 only after OK.
            EditorSite _EditorSite = new EditorSite();
            _EditorSite.NodeFather = this.NodeFather;
            _EditorSite.siteManger = info;
            DialogResult dr = _EditorSite.ShowDialog();
            if (dr == DialogResult.OK)
            {
                backgroundWorker2.RunWorkerAsync();
            }

        }


        /// <summary>
        /// 技术点 1:显示 加载。2：异步执行情况 。3：异步执行完毕 4：面板加载   5：更新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

            // Runs on a pool thread, so visibility changes go through SetControlVisibleFun.
            // selectSite then runs on this same thread and loads the details for the fields the
            // click stored.
            SetControlVisibleFun(SiteListTreeView, true);
            SetControlVisibleFun(panel2, false);
            SetControlVisibleFun(panel1, true);
            SetControlVisibleFun(panel4, true);
            selectSite(WebName, nodecolor, eNodeParent);//双击事件点击左键执行
        }



        private void SetControlEnabledFun(Control con, bool b)
        {
            // Uses the target control's own InvokeRequired. On the UI thread it also moves panel2
            // to groupBox5's location before it sets Enabled.
            if (con.InvokeRequired)
            {
                con.Invoke(new SetControlEnabledHandler(SetControlEnabledFun), new object[] { con, b });
            }
            else
            {
                panel2.Location = groupBox5.Location;
                con.Enabled = b;
            }
        }
        private delegate void SetControlEnabledHandler(Control con, bool b);

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Hides the FTP link, the site list and the detail panel, and shows the loading panel
            // while the tree is rebuilt on this worker thread.
            SetControlVisibleFun(linklblFtpList, false);
            SetControlVisibleFun(panel2, true);

            SetControlVisibleFun(SiteListGroupBox, false);
            SetControlVisibleFun(panel1, false);
            // Probes all three servers with a fresh local instance. TreeViewUpDate then does its
            // own checks through the shared field.
            IS rs1 = new IS();
            bool b = rs1.WebSvrExist(WebSvrType.IIS);
            bool b1 = rs1.WebSvrExist(WebSvrType.Apache);
            bool b2 = rs1.WebSvrExist(WebSvrType.Nginx);
            this.TreeViewUpDate();
            // The bundled installer runs only when the rewrite filter DLL is missing from its
            // install folder. When the DLL is present, the empty branch does nothing.
            if (File.Exists(@"C:\Program Files\Helicon\ISAPI_Rewrite\ISAPI_Rewrite.dll"))
            {

            }
            else
            {
                Process process = new System.Diagnostics.Process();

                process.StartInfo.FileName = "msiexec.exe";//设定需要执行的命令 

                // The /i switch installs the MSI from the application directory, and /qn runs it
                // with no user interface. The arguments are quoted so the command still works when
                // the base directory contains spaces.
                process.StartInfo.Arguments = "/i \"" + AppDomain.CurrentDomain.BaseDirectory + "isapi_rwl_x86_0078.msi\" /qn";


                process.StartInfo.UseShellExecute = false;//不使用系统外壳程序启动 


                process.StartInfo.RedirectStandardInput = true;//重定向输入 


                process.StartInfo.RedirectStandardOutput = true;//重定向输出


                process.StartInfo.CreateNoWindow = true;//不创建窗口


                // Standard output is read to its end before WaitForExit. Waiting first could
                // deadlock if the redirected output buffer filled. The worker thread blocks until
                // the installer exits.
                process.Start(); process.StandardInput.WriteLine("exit");

                process.StandardOutput.ReadToEnd(); process.WaitForExit();

                process.Close();
            }

            string filePathRewrite = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\httpd.ini";//fiter路径
            if (File.Exists(filePathRewrite))
            {
                // Setting FileAttributes.Normal clears a read-only flag. File.Delete throws on a
                // read-only file, and the anti-leech handlers delete this config before they copy
                // a new one.
                File.SetAttributes(filePathRewrite, FileAttributes.Normal);
            }
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Runs on the UI thread after the rebuild. It expands the new nodes, hides the loading
            // panel, and shows the list, the details and the three top links that started hidden
            // in the designer.
            SiteListTreeView.ExpandAll();
            panel2.Visible = false;

            SiteListGroupBox.Visible = true;
            panel1.Visible = true;
            linklblFtpList.Visible = true;
            this.linklblFileBak.Visible = true;
            this.link_BackNest.Visible = true;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread and hides the panel4 overlay. The explanation and security
            // groups become visible along with the details.
            groupBox3.Visible = true;
            groupBox8.Visible = true;
            panel4.Visible = false;
            panel1.Visible = true;
            SiteListTreeView.Visible = true;
        }

        private void bgwSiteEditor_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The guard tests the sitepath field, but the label text is what gets opened.
            // Process.Start on a folder path opens it in the shell, and any failure shows a "path
            // not found" message.
            try
            {
                if (sitepath == "")
                {
                    return;
                }
                else
                {
                    System.Diagnostics.Process.Start(labSitePath.Text);
                }
            }
            catch
            {
                MessageBox.Show("找不到系统路径！");
            }
           
        }

        private void 站点还原ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Always opens the IIS restore dialog, whatever enode holds.
            IISSiteRestore iissiterestore = new IISSiteRestore();
            iissiterestore.ShowDialog();
        }

        /// <summary>
        /// Ftp列表备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBackFtp_Click(object sender, EventArgs e)
        {
            // Builds a timestamped .fkdb name in the chosen folder. A cancelled dialog leaves
            // filePath empty and the handler returns. The backup runs only when FtpExist reports
            // the FTP server present.
            DataManager.DataManager dm = new DataManager.DataManager();
            string filePath = string.Empty;

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                filePath = folderBrowserDialog.SelectedPath;
                if (filePath.EndsWith(@"\"))
                {
                    filePath = filePath + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "_FtpBack.fkdb";
                }
                else
                {
                    filePath = filePath + '\\' + DateTime.Now.ToString("yyyy-MM-dd HH时mm分ss秒") + "__FtpBack.fkdb";
                }
            }

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (rs.FtpExist())
            {
                if (rs.FtpBack(filePath))
                {
                    MessageBox.Show("备份成功!");
                }
                else
                {
                    MessageBox.Show("备份失败!");
                }
            }
            else
            {
                MessageBox.Show("Ftp不存在!");
            }



        }

        private void btnRestoreFtp_Click(object sender, EventArgs e)
        {
            // The backup file comes from OpenDialog filtered to .fkdb, and an empty result means
            // the user cancelled. The user must confirm before FtpRestore runs, because the
            // restore cannot be undone.
            DataManager.DataManager dm = new DataManager.DataManager();
            string filePath = string.Empty;
            filePath = dm.OpenDialog("fkdb files(*.fkdb)|*.fkdb", "请选择Ftp备份文件!");
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (DialogResult.Yes == MessageBox.Show("确定要还原Ftp吗？此操作不可恢复！", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                if (rs.FtpExist())
                {
                    if (rs.FtpRestore(filePath))
                    {
                        MessageBox.Show("还原成功!");
                    }
                    else
                    {
                        MessageBox.Show("还原失败!");
                    }
                }
                else
                {
                    MessageBox.Show("Ftp不存在!");
                }
            }

        }

        private void dzbbsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // After the forum-creation dialog closes, the tree is reloaded only when its _IsCencel
            // flag is true. The loading panel is docked first, as it is on Load.
            CreateDZ creat = new CreateDZ();
            creat.ShowDialog();
            if (creat._IsCencel)
            {
                panel2.Dock = DockStyle.Fill;
                backgroundWorker2.RunWorkerAsync();
            }
        }

        private void 定时备份ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the root type from the last right click, so the schedule applies to that
            // server's site list.
            AutoBackSite auto = new AutoBackSite(enode);
            auto.ShowDialog();
        }

        private void 定时备份FtpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutoBakFtp auto = new AutoBakFtp();
            auto.ShowDialog();
        }

        /// <summary>
        /// 关闭伪静态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Rewrite_Click(object sender, EventArgs e)
        {
            // Deletes the global rewrite config when it exists. It removes the site's image too,
            // and reports cancellation only when that image was there.
            string filePathRewrite = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\httpd.ini";//fiter路径
            bool flag = File.Exists(sitepath + "\\fangdao.gif");
            if (File.Exists(filePathRewrite))
            {
                File.Delete(filePathRewrite);
            }
            if (flag)
            {
                File.Delete(sitepath + "\\fangdao.gif");
                MessageBox.Show("防盗链已取消！");
            }
        }

        private void linkSecurity_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The three radio buttons share groupBox8, so at most one is checked. That means only
            // one of the three blocks below runs per click.
            if (radbtn_AllSite.Checked == false && radbtn_OneSite.Checked == false && radbtn_Ext.Checked == false)
            {
                MessageBox.Show("请选择是否设置防盗链！");
            }
            else
            {
                
              

                if (radbtn_AllSite.Checked == true)//全站
                {

                    // NodeFather is null until a site has been right-clicked or shown, and then
                    // the user is asked to pick a site.
                    if (NodeFather != null)
                    {
                        switch (NodeFather)
                        {
            
                            case "IIS":
                                string filePathRewrite = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\httpd.ini";//fiter路径
                                string filePathApp = AppDomain.CurrentDomain.BaseDirectory;
                                // For IIS the site image is copied only when absent. The
                                // server-level rewrite support is then added when it is missing,
                                // and the global config is always replaced with the bundled
                                // httpd.ini.
                                bool flag = File.Exists(sitepath + "\\fangdao.gif");//判断目录里面是否存在fangdao.gif文件

                                if (!flag)
                                {
                                    // If the bundled image is missing from the application
                                    // directory, File.Copy throws FileNotFoundException, and
                                    // nothing in this handler catches it.
                                    File.Copy(filePathApp + "fangdao.gif", sitepath + "\\fangdao.gif");
                                }

                                if (rs.RewriteExist(WebSvrType.IIS))
                                {
                                    MessageBox.Show("防盗链已配置！");
                                }
                                else
                                {
                                    if (rs.RewriteSupport(WebSvrType.IIS))
                                    {
                                        MessageBox.Show("防盗链配置完成！");
                                    }
                                }
                                if (File.Exists(filePathRewrite))
                                {
                                    File.Delete(filePathRewrite);
                                    File.Copy(filePathApp + "httpd.ini", filePathRewrite);
                                }
                                else
                                {
                                    File.Copy(filePathApp + "httpd.ini", filePathRewrite);
                                }
                                break;
                            case "Apache":
                                // A true result reports that rewriting was set. A false result is
                                // reported as "already set".
                                if (rs.ApacheISAPI_Rewrite(true, sitepath))
                                {
                                    MessageBox.Show("Apache伪静态设置成功！");
                                }
                                else
                                {
                                    MessageBox.Show("Apache伪静态已经设置！");
                                }
                                break;
                            case "Nginx":
                                // Nginx gets gzip support enabled first. Then rewriting is set for
                                // the site by name and path, with the same true/false reporting as
                                // Apache.
                                rs.NginxGzipSupport();
                                if (rs.NginxISAPI_Rewrite(sitename, sitepath))
                                {
                                    MessageBox.Show("Nginx伪静态设置成功！");
                                }
                                else
                                {
                                    MessageBox.Show("Nginx伪静态已经设置！");
                                }
                                break;
                        }
                            }
                    else
                    {
                        MessageBox.Show("请选择有效的站点！");
                    }
                    
                   
                }



                // The single-site path needs a shown site. OneSiteFilter's result decides the
                // message, so "already set" is shown whenever AddIISFilter returns false.
                if (radbtn_OneSite.Checked == true)//单站点
                {
                    if (sitename == "")
                    {
                        MessageBox.Show("请先选中需要防盗的站点！");

                    }
                    else
                    {
                        bool bl = OneSiteFilter();
                        if (bl)
                        {
                            MessageBox.Show("单个站点防盗成功！");
                        }
                        else
                        {
                            MessageBox.Show("单个站点防盗已设置！");
                        }
                    }
                }

                if (radbtn_Ext.Checked == true)//关闭
                {

                    // When a site is shown, its local filter files are removed first. Then the
                    // filter is removed from that site and from the global filter list, and
                    // success is reported without checking either result.
                    string filePathRewrite = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\httpd.ini";//fiter路径
                    
                    if (sitename != "")
                    {
                        ClearOneSiteFilter();
                    }

                    rs.DeleteIISFilter(sitename, "ISAPI_Rewrite");
                    rs.DeleteIISFilters("ISAPI_Rewrite");
                    MessageBox.Show("防盗链已取消！");
                    
                }
            }
        }

        /// <summary>
        /// The image is toggled: deleted when present, copied when absent. A second call on the
        /// same site therefore removes the image that the first call added. After that, the global
        /// config is replaced, the filter DLL is registered for the site, and the registration
        /// result is returned.
        /// </summary>
        public bool OneSiteFilter()
        {
            string filePathRewrite = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\httpd.ini";//fiter路径
            string filePath = "C:\\Program Files\\Helicon\\ISAPI_Rewrite\\ISAPI_Rewrite.dll";
            bool imageExists = File.Exists(sitepath + "\\fangdao.gif");
            string filePathApp = AppDomain.CurrentDomain.BaseDirectory;

            if (imageExists)
            {
                File.Delete(sitepath + "\\fangdao.gif");
            }
            else
            {
                // BaseDirectory already ends with a separator, so this path gets a doubled
                // backslash, which Windows path handling accepts.
                File.Copy(filePathApp + "\\fangdao.gif", sitepath + "\\fangdao.gif");
            }

            if (File.Exists(filePathRewrite))
            {
                File.Delete(filePathRewrite);
                File.Copy(filePathApp + "httpd.ini", filePathRewrite);
            }
            else
            {
                File.Copy(filePathApp + "httpd.ini", filePathRewrite);
            }

            if (rs.AddIISFilter(sitename, "ISAPI_Rewrite", filePath))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public void ClearOneSiteFilter()
        {

            // Removes up to three files from the site root. Each one is checked separately, so
            // missing files are simply skipped.
            bool imageExists = File.Exists(sitepath + "\\fangdao.gif");
            bool filterDllExists = File.Exists(sitepath + "\\ISAPI_Rewrite.dll");
            bool filterIniExists = File.Exists(sitepath + "\\httpd.ini");

            if (imageExists)
            {
                File.Delete(sitepath + "\\fangdao.gif");
            }

            if (filterDllExists)
            {
                File.Delete(sitepath + "\\ISAPI_Rewrite.dll");
            }
            if (filterIniExists)
            {
                File.Delete(sitepath + "\\httpd.ini");
            }

        }
        private void linklblFtpList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the FTP user list only when the FTP server exists and FtpVer returns a
            // non-empty version string. Otherwise it reports the server missing or unavailable.
            if (rs.FtpExist())
            {
                if (rs.FtpVer() != "")
                {
                    FtpList ftplist = new FtpList();
                    ftplist.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Serv-U服务不可用");
                }
            }
            else
            {
                MessageBox.Show("Serv-U服务不存在");
            }

        }

        private void linklblFileBak_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the scheduled file-backup dialog modally. It depends on no site selection.
            FileBackup f = new FileBackup();
            f.ShowDialog();
        }
        private void link_BackNest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // Opens the dual-machine backup dialog modally. It depends on no site selection.
            KnightBack.ShowBack back = new KnightBack.ShowBack();
            back.ShowDialog();
        }

        private void radbtn_Ext_MouseHover(object sender, EventArgs e)
        {

        }

        private void radbtn_Ext_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the tooltip again on every mouse move over the cancel option. It explains that
            // the option removes anti-leech protection both for all sites and for single sites.
            this.toolTip1.Show("删除全站以及单个站点的防盗链", radbtn_Ext);
        }



    }

}
