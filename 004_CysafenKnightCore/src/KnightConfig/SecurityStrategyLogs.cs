/*
 * Plain data holder for one security-strategy log row.
 */
namespace Cysafen.Knight.Core.KnightConfig
{
    /// <summary>
    /// 安全策略日志（表SecurityStrategyLogs）
    /// </summary>
    public class SecurityStrategyLogs
    {
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// 时间
        /// </summary>
        private string _DateTime;
        /// <summary>
        /// Inside this class the name DateTime means this property, so the System.DateTime type
        /// would have to be written out in full here.
        /// </summary>
        public string DateTime
        {
            get { return _DateTime; }
            set { _DateTime = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        private string _Content;
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
    }
}
