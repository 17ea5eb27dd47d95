using System;
using System.Windows.Forms;
using Cysafen.Knight.Core.Common.Utility.IPsec;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy
{
    /// <summary>
    /// 添加白名单或黑名单规则（源IP、目标端口、协议、描述），成功后以OK关闭
    /// </summary>
    public partial class AddPolicy : Form
    {
        private IS service = new IS();
        private SS _Sec = new SS();
        /// <summary>
        /// 规则加入的筛选器列表，IPPolicy按同名列表重新加载
        /// </summary>
        private string _FilterList;

        /// <param name="kind">IPPolicy添加按钮的文字：添加白名单 / 添加黑名单</param>
        public AddPolicy(string kind)
        {
            InitializeComponent();
            this.Text = "安全策略--" + kind;
            this._FilterList = kind == "添加黑名单" ? "blackFilterList" : "whiteFilterList";
            this.cboProtocol.SelectedIndex = 0;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtSrcIP.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入源IP", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSrcIP.Focus();
                return;
            }
            IpsecFilter filter = new IpsecFilter();
            filter.OwnerFilterList = _FilterList;
            filter.SrcAddr = txtSrcIP.Text.Trim();
            filter.DstAddr = "me";
            // 端口0表示任意端口
            filter.Srcport = "0";
            filter.Dstport = txtDstPort.Text.Trim().Length == 0 ? "0" : txtDstPort.Text.Trim();
            filter.Protocol = cboProtocol.Text;
            filter.FilterDescription = txtDescription.Text.Trim();
            // 与IPPolicy的删除一样，先记日志
            _Sec.AppendLog("添加IP安全策略");
            if (service.AddFilter(filter))
            {
                MessageBox.Show("添加成功");
                this.DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show("添加失败");
        }
    }
}
