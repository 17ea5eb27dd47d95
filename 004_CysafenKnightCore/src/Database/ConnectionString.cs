namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库连接串执行类
    /// </summary>
    public class ConnectionString
    {
        private readonly string connectionString;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="userIdTokens">账号的键名（逗号分隔）</param>
        /// <param name="passwordTokens">密码的键名（逗号分隔）</param>
        /// <param name="serverTokens">服务器的键名（逗号分隔）</param>
        public ConnectionString(string connectionString, string userIdTokens, string passwordTokens, string serverTokens)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// 返回连接字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return connectionString;
        }
    }
}
