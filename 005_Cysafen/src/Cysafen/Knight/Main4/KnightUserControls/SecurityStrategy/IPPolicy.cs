/*
 * A dialog that lists two sets of IPsec filters, a white list and a black list, and lets the user
 * add, delete, assign and unassign them through the single `service` instance. Loading fills both
 * list views from ReloadFilterList and stores each filter object in its row's Tag, where the
 * delete handlers read it back. The two radio buttons assign one list each. A disabled radio marks
 * the assigned list, and btnNoAppoint reads that Enabled state to decide which policy to stop.
 * After a delete is confirmed, the optional GetLogs callback runs.
 */
#pragma warning disable 108
namespace Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy
{
    using Cysafen.Knight.WebServicesHelp;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class IPPolicy : Form
    {
        private IContainer components = null;
        private GroupBox grpWhite;
        private ListView lvwWhite;
        private ColumnHeader colSrcAddr;
        private ColumnHeader colDstIP;
        private ColumnHeader colSrcPort;
        private ColumnHeader colDstPort;
        private ColumnHeader colProtocal;
        private ColumnHeader colDescription;
        private GroupBox grpBlack;
        private GroupBox grpOper;
        private ListView lvwBlack;
        private ColumnHeader colSrcIPB;
        private ColumnHeader colDstIPB;
        private ColumnHeader colSrcPortB;
        private ColumnHeader colDstPortB;
        private ColumnHeader colProtocalB;
        private ColumnHeader colDescriptionB;
        private RadioButton rdoAppointBlack;
        private RadioButton rdoAppointWhite;
        private Button btnAddBlack;
        private Button btnAddWhite;
        private SS _Sec = new SS();
        private ContextMenuStrip ctmWhite;
        private ToolStripMenuItem toolStripMenuItem2;
        private ContextMenuStrip ctmBlack;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private Button btnNoAppoint;
        /// <summary>
        /// Holds the filter of the row most recently chosen for deletion. It is written only by the
        /// two delete handlers, right before DeleteFilter reads it.
        /// </summary>
        private Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter policy = null;
        /// <summary>
        /// Every list read, assignment, deletion and stop in this form goes through this one
        /// instance.
        /// </summary>
        private Cysafen.Knight.WebServicesHelp.IS service = new Cysafen.Knight.WebServicesHelp.IS();
        /// <summary>
        /// This stays null when the parameterless constructor is used, so both delete handlers
        /// check it before invoking.
        /// </summary>
        private SecurityStrategyUI.GetLogsHandler GetLogs;

        public IPPolicy()
        {
            this.InitializeComponent();
        }
        
        public IPPolicy(SecurityStrategyUI.GetLogsHandler getLogs)
        {
            InitializeComponent();
            this.GetLogs = getLogs;
        }


        /// <summary>
        /// White is filled before black. Each fill also sets its radio and group caption from
        /// PolicyIsActivated, so both lists' assignment state is known after load.
        /// </summary>
        private void IPPolicy_Load(object sender, EventArgs e)
        {
            this.GetWhiteInfo();
            this.GetBlackInfo();
        }

        /// <summary>
        /// 获取白名单数据
        /// </summary>
        public void GetWhiteInfo()
        {
            // The view is cleared first because this method also reruns after adds and deletes;
            // without the clear, rows would duplicate.
            lvwWhite.Items.Clear();
            // The flag is false for the white list; GetBlackInfo passes true for the black list. A
            // null or empty result leaves the view empty while the assignment state below is still
            // refreshed.
            List<Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter> filterList = service.ReloadFilterList(false);
            if (filterList != null && filterList.Count > 0)
            {
                foreach (Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter filter in filterList)
                {

                    // The six values follow the order of the six column headers: source IP,
                    // destination IP, source port, destination port, protocol, description.
                    ListViewItem item = new ListViewItem(new string[] { filter.SrcAddr.ToString(), filter.DstAddr.ToString(), filter.Srcport.ToString(), filter.Dstport.ToString(), filter.Protocol.ToString(), filter.FilterDescription.ToString() });
                    // The delete handler casts this Tag back to an IpsecFilter, so every row must
                    // carry its filter here.
                    item.Tag = filter;
                    this.lvwWhite.Items.Add(item);
                }
            }
            // A disabled radio means assigned. Disabling it also stops the user from re-assigning
            // a list that is already active.
            if (service.PolicyIsActivated(false))
            {
                this.rdoAppointWhite.Enabled = false;
                this.grpWhite.Text = "白名单--(已指派)";
            }
            else
            {
                this.rdoAppointWhite.Enabled = true;
                this.grpWhite.Text = "白名单--(未指派)";
            }
        }

        /// <summary>
        /// 获取黑名单列表数据
        /// </summary>
        public void GetBlackInfo()
        {
            lvwBlack.Items.Clear();
            List<Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter> filterList = this.service.ReloadFilterList(true);
            if (filterList != null && filterList.Count > 0)
            {
                foreach (Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter filter in filterList)
                {
                    ListViewItem item = new ListViewItem(new string[] { filter.SrcAddr.ToString(), filter.DstAddr.ToString(), filter.Srcport.ToString(), filter.Dstport.ToString(), filter.Protocol.ToString(), filter.FilterDescription.ToString() });
                    item.Tag = filter;
                    this.lvwBlack.Items.Add(item);
                }
            }
            if (this.service.PolicyIsActivated(true))
            {
                this.rdoAppointBlack.Enabled = false;
                this.grpBlack.Text = "黑名单--(已指派)";
            }
            else
            {
                this.rdoAppointBlack.Enabled = true;
                this.grpBlack.Text = "黑名单--(未指派)";
            }

        }

        /// <summary>
        /// 指派黑名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void rdoAppointBlack_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on uncheck, when the other radio is picked or btnNoAppoint
            // clears Checked, so only the checked transition does any work.
            if (rdoAppointBlack.Checked)
            {
                // The string returned by usedPolicy is shown as is. The controls below switch to
                // the black list whatever that text says.
                MessageBox.Show(service.usedPolicy("b"));
                this.rdoAppointBlack.Enabled = false;
                this.rdoAppointWhite.Enabled = true;
                this.grpBlack.Text = "黑名单--(已指派)";
                this.grpWhite.Text = "白名单--(未指派)";
                // The unassign button's caption now names the black list as the one it will stop.
                this.btnNoAppoint.Text = "不指派黑名单";
            }
        }
        /// <summary>
        /// 指派白名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoAppointWhite_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoAppointWhite.Checked)
            {
                MessageBox.Show(service.usedPolicy("w"));             
                this.rdoAppointWhite.Enabled = false;
                this.rdoAppointBlack.Enabled = true;
                this.grpWhite.Text = "白名单--(已指派)";
                this.grpBlack.Text = "黑名单--(未指派)";
                this.btnNoAppoint.Text = "不指派白名单";
            }
        }

        /// <summary>
        /// 删除白名单安全规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected. Opening the menu on empty space
            // does nothing.
            if (this.lvwWhite.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show("是否要删除此IP安全规则", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                // The deletion is keyed by list name, source address, destination port and
                // destination address, all taken from the row's stored filter.
                policy = (Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter)this.lvwWhite.SelectedItems[0].Tag;
                _Sec.AppendLog("删除IP安全策略");
                if (service.DeleteFilter("whiteFilterList",policy.SrcAddr,policy.Dstport,policy.DstAddr))
                {
                    MessageBox.Show("删除成功");
                    // The view is reloaded only on success; on failure the rows stay as they were.
                    this.GetWhiteInfo();
                }
                else
                    MessageBox.Show("删除失败");
                // The callback runs after any confirmed attempt, whether the deletion succeeded or
                // failed.
                if (GetLogs != null)
                    GetLogs();
            }
        }
        /// <summary>
        /// 删除黑名单安全规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.lvwBlack.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show("是否要删除此IP安全规则", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                this._Sec.AppendLog("删除IP安全策略");
                policy = (Cysafen.Knight.Core.Common.Utility.IPsec.IpsecFilter)this.lvwBlack.SelectedItems[0].Tag;
                if (service.DeleteFilter("blackFilterList", policy.SrcAddr, policy.Dstport, policy.DstAddr))
                {
                    MessageBox.Show("删除成功");
                    this.GetBlackInfo();
                }
                else
                    MessageBox.Show("删除失败");
                if (GetLogs != null)
                    GetLogs();
            }
        }
        /// <summary>
        /// 添加白名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddWhite_Click(object sender, EventArgs e)
        {
            // The caption of the clicked button is handed to AddPolicy. ShowDialog blocks, so the
            // reload runs only after that dialog closes, whatever its result.
            AddPolicy policy = new AddPolicy(btnAddWhite.Text);
            policy.ShowDialog();
            this.GetWhiteInfo();
        }
        /// <summary>
        /// 添加黑名单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddBlack_Click(object sender, EventArgs e)
        {
            AddPolicy policy = new AddPolicy(btnAddBlack.Text);
            policy.ShowDialog();
            this.GetBlackInfo();
        }
        /// <summary>
        /// 不指派
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNoAppoint_Click(object sender, EventArgs e)
        {
            // The black block is checked before the white block, and both run if both radios are
            // disabled. After the black block runs, its radio is enabled again, so the white check
            // does not see the black state.
            if (rdoAppointBlack.Enabled == false)
            {
                // This caption is replaced a few lines later; after the block the button names the
                // white list.
                this.btnNoAppoint.Text = "不指派黑名单";
                service.StopPolicy("myBlackPolicy");
                MessageBox.Show("操作成功");
                this.btnNoAppoint.Text = "不指派白名单";
                this.grpBlack.Text = "黑名单--(未指派)";
                this.rdoAppointBlack.Enabled = true;
                // Clearing Checked fires rdoAppointBlack_CheckedChanged, but its Checked guard
                // makes that call do nothing.
                this.rdoAppointBlack.Checked = false;
            }
            if (rdoAppointWhite.Enabled == false)
            {
                this.btnNoAppoint.Text = "不指派白名单";
                // The message below is shown once StopPolicy returns; its return value is not
                // read.
                service.StopPolicy("myWhitePolicy");
                MessageBox.Show("操作成功");
                this.btnNoAppoint.Text = "不指派黑名单";
                this.grpWhite.Text = "白名单--(未指派)";
                this.rdoAppointWhite.Enabled = true;
                this.rdoAppointWhite.Checked = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the two context menus, so disposing it releases them along with the
            // form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPPolicy));
            this.grpWhite = new System.Windows.Forms.GroupBox();
            this.lvwWhite = new System.Windows.Forms.ListView();
            this.colSrcAddr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDstIP = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colSrcPort = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDstPort = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colProtocal = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDescription = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ctmWhite = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = ((System.Windows.Forms.ToolStripMenuItem)(new System.Windows.Forms.ToolStripMenuItem()));
            this.grpBlack = new System.Windows.Forms.GroupBox();
            this.lvwBlack = new System.Windows.Forms.ListView();
            this.colSrcIPB = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDstIPB = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colSrcPortB = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDstPortB = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colProtocalB = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDescriptionB = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ctmBlack = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = ((System.Windows.Forms.ToolStripMenuItem)(new System.Windows.Forms.ToolStripMenuItem()));
            this.grpOper = new System.Windows.Forms.GroupBox();
            this.rdoAppointBlack = new System.Windows.Forms.RadioButton();
            this.rdoAppointWhite = new System.Windows.Forms.RadioButton();
            this.btnAddBlack = new System.Windows.Forms.Button();
            this.btnAddWhite = new System.Windows.Forms.Button();
            this.btnNoAppoint = new System.Windows.Forms.Button();
            this.grpWhite.SuspendLayout();
            this.ctmWhite.SuspendLayout();
            this.grpBlack.SuspendLayout();
            this.ctmBlack.SuspendLayout();
            this.grpOper.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpWhite
            // 
            this.grpWhite.Controls.Add(this.lvwWhite);
            this.grpWhite.Location = new System.Drawing.Point(10, 10);
            this.grpWhite.Name = "grpWhite";
            this.grpWhite.Size = new System.Drawing.Size(473, 159);
            this.grpWhite.TabIndex = 0;
            this.grpWhite.TabStop = false;
            this.grpWhite.Text = "白名单";
            // 
            // lvwWhite
            // 
            this.lvwWhite.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSrcAddr,
            this.colDstIP,
            this.colSrcPort,
            this.colDstPort,
            this.colProtocal,
            this.colDescription});
            this.lvwWhite.ContextMenuStrip = this.ctmWhite;
            this.lvwWhite.FullRowSelect = true;
            this.lvwWhite.GridLines = true;
            this.lvwWhite.Location = new System.Drawing.Point(9, 18);
            this.lvwWhite.MultiSelect = false;
            this.lvwWhite.Name = "lvwWhite";
            this.lvwWhite.Size = new System.Drawing.Size(458, 135);
            this.lvwWhite.TabIndex = 0;
            this.lvwWhite.UseCompatibleStateImageBehavior = false;
            this.lvwWhite.View = System.Windows.Forms.View.Details;
            // 
            // colSrcAddr
            // 
            this.colSrcAddr.Text = "源IP";
            this.colSrcAddr.Width = 70;
            // 
            // colDstIP
            // 
            this.colDstIP.Text = "目标IP";
            this.colDstIP.Width = 79;
            // 
            // colSrcPort
            // 
            this.colSrcPort.Text = "源端口";
            this.colSrcPort.Width = 66;
            // 
            // colDstPort
            // 
            this.colDstPort.Text = "目标端口";
            this.colDstPort.Width = 66;
            // 
            // colProtocal
            // 
            this.colProtocal.Text = "协议";
            this.colProtocal.Width = 67;
            // 
            // colDescription
            // 
            this.colDescription.Text = "描述";
            this.colDescription.Width = 90;
            // 
            // ctmWhite
            // 
            this.ctmWhite.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2});
            this.ctmWhite.Name = "ctmWhite";
            this.ctmWhite.Size = new System.Drawing.Size(95, 26);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(94, 22);
            this.toolStripMenuItem2.Text = "删除";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // grpBlack
            // 
            this.grpBlack.Controls.Add(this.lvwBlack);
            this.grpBlack.Location = new System.Drawing.Point(10, 185);
            this.grpBlack.Name = "grpBlack";
            this.grpBlack.Size = new System.Drawing.Size(473, 158);
            this.grpBlack.TabIndex = 1;
            this.grpBlack.TabStop = false;
            this.grpBlack.Text = "黑名单";
            // 
            // lvwBlack
            // 
            this.lvwBlack.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSrcIPB,
            this.colDstIPB,
            this.colSrcPortB,
            this.colDstPortB,
            this.colProtocalB,
            this.colDescriptionB});
            this.lvwBlack.ContextMenuStrip = this.ctmBlack;
            this.lvwBlack.FullRowSelect = true;
            this.lvwBlack.GridLines = true;
            this.lvwBlack.Location = new System.Drawing.Point(8, 17);
            this.lvwBlack.MultiSelect = false;
            this.lvwBlack.Name = "lvwBlack";
            this.lvwBlack.Size = new System.Drawing.Size(459, 135);
            this.lvwBlack.TabIndex = 1;
            this.lvwBlack.UseCompatibleStateImageBehavior = false;
            this.lvwBlack.View = System.Windows.Forms.View.Details;
            // 
            // colSrcIPB
            // 
            this.colSrcIPB.Text = "源IP";
            this.colSrcIPB.Width = 70;
            // 
            // colDstIPB
            // 
            this.colDstIPB.Text = "目标IP";
            this.colDstIPB.Width = 79;
            // 
            // colSrcPortB
            // 
            this.colSrcPortB.Text = "源端口";
            this.colSrcPortB.Width = 66;
            // 
            // colDstPortB
            // 
            this.colDstPortB.Text = "目标端口";
            this.colDstPortB.Width = 66;
            // 
            // colProtocalB
            // 
            this.colProtocalB.Text = "协议";
            this.colProtocalB.Width = 67;
            // 
            // colDescriptionB
            // 
            this.colDescriptionB.Text = "描述";
            this.colDescriptionB.Width = 90;
            // 
            // ctmBlack
            // 
            this.ctmBlack.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除ToolStripMenuItem});
            this.ctmBlack.Name = "ctmBlack";
            this.ctmBlack.Size = new System.Drawing.Size(95, 26);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // grpOper
            // 
            this.grpOper.Controls.Add(this.btnNoAppoint);
            this.grpOper.Controls.Add(this.rdoAppointBlack);
            this.grpOper.Controls.Add(this.rdoAppointWhite);
            this.grpOper.Controls.Add(this.btnAddBlack);
            this.grpOper.Controls.Add(this.btnAddWhite);
            this.grpOper.Location = new System.Drawing.Point(10, 357);
            this.grpOper.Name = "grpOper";
            this.grpOper.Size = new System.Drawing.Size(473, 71);
            this.grpOper.TabIndex = 2;
            this.grpOper.TabStop = false;
            this.grpOper.Text = "操作";
            // 
            // rdoAppointBlack
            // 
            this.rdoAppointBlack.AutoSize = true;
            this.rdoAppointBlack.Location = new System.Drawing.Point(276, 34);
            this.rdoAppointBlack.Name = "rdoAppointBlack";
            this.rdoAppointBlack.Size = new System.Drawing.Size(83, 16);
            this.rdoAppointBlack.TabIndex = 3;
            this.rdoAppointBlack.TabStop = true;
            this.rdoAppointBlack.Text = "指派黑名单";
            this.rdoAppointBlack.UseVisualStyleBackColor = true;
            this.rdoAppointBlack.CheckedChanged += new System.EventHandler(this.rdoAppointBlack_CheckedChanged);
            // 
            // rdoAppointWhite
            // 
            this.rdoAppointWhite.AutoSize = true;
            this.rdoAppointWhite.Location = new System.Drawing.Point(182, 34);
            this.rdoAppointWhite.Name = "rdoAppointWhite";
            this.rdoAppointWhite.Size = new System.Drawing.Size(83, 16);
            this.rdoAppointWhite.TabIndex = 2;
            this.rdoAppointWhite.TabStop = true;
            this.rdoAppointWhite.Text = "指派白名单";
            this.rdoAppointWhite.UseVisualStyleBackColor = true;
            this.rdoAppointWhite.CheckedChanged += new System.EventHandler(this.rdoAppointWhite_CheckedChanged);
            // 
            // btnAddBlack
            // 
            this.btnAddBlack.Location = new System.Drawing.Point(97, 31);
            this.btnAddBlack.Name = "btnAddBlack";
            this.btnAddBlack.Size = new System.Drawing.Size(75, 23);
            this.btnAddBlack.TabIndex = 1;
            this.btnAddBlack.Text = "添加黑名单";
            this.btnAddBlack.UseVisualStyleBackColor = true;
            this.btnAddBlack.Click += new System.EventHandler(this.btnAddBlack_Click);
            // 
            // btnAddWhite
            // 
            this.btnAddWhite.Location = new System.Drawing.Point(11, 31);
            this.btnAddWhite.Name = "btnAddWhite";
            this.btnAddWhite.Size = new System.Drawing.Size(75, 23);
            this.btnAddWhite.TabIndex = 0;
            this.btnAddWhite.Text = "添加白名单";
            this.btnAddWhite.UseVisualStyleBackColor = true;
            this.btnAddWhite.Click += new System.EventHandler(this.btnAddWhite_Click);
            // 
            // btnNoAppoint
            // 
            this.btnNoAppoint.Location = new System.Drawing.Point(370, 31);
            this.btnNoAppoint.Name = "btnNoAppoint";
            this.btnNoAppoint.Size = new System.Drawing.Size(97, 23);
            this.btnNoAppoint.TabIndex = 5;
            this.btnNoAppoint.Text = "不指派";
            this.btnNoAppoint.UseVisualStyleBackColor = true;
            this.btnNoAppoint.Click += new System.EventHandler(this.btnNoAppoint_Click);
            // 
            // IPPolicy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(489, 440);
            this.Controls.Add(this.grpOper);
            this.Controls.Add(this.grpBlack);
            this.Controls.Add(this.grpWhite);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPPolicy";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "安全策略--IP安全策略";
            this.Load += new System.EventHandler(this.IPPolicy_Load);
            this.grpWhite.ResumeLayout(false);
            this.ctmWhite.ResumeLayout(false);
            this.grpBlack.ResumeLayout(false);
            this.ctmBlack.ResumeLayout(false);
            this.grpOper.ResumeLayout(false);
            this.grpOper.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
