using System;
using System.Windows.Forms;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SecurityStrategy
{
    /// <summary>
    /// 安全策略：操作日志，及打开IP安全策略（黑白名单）
    /// </summary>
    public partial class SecurityStrategyUI : BasePanel
    {
        /// <summary>
        /// 刷新操作日志，IPPolicy删除规则后调用
        /// </summary>
        public delegate void GetLogsHandler();

        private SS _Sec = new SS();

        public SecurityStrategyUI()
        {
            InitializeComponent();
        }

        private void SecurityStrategyUI_Load(object sender, EventArgs e)
        {
            this.GetLogs();
        }

        /// <summary>
        /// 获取操作日志：SS.GetLogs按最新在前返回，每条以逗号结束
        /// </summary>
        private void GetLogs()
        {
            lstLogs.Items.Clear();
            foreach (string log in _Sec.GetLogs().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                lstLogs.Items.Add(log);
            }
        }

        /// <summary>
        /// IP安全策略
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIPPolicy_Click(object sender, EventArgs e)
        {
            IPPolicy policy = new IPPolicy(new GetLogsHandler(this.GetLogs));
            policy.ShowDialog();
            // 添加规则也记日志，关闭后再刷新一次
            this.GetLogs();
        }
    }
}
