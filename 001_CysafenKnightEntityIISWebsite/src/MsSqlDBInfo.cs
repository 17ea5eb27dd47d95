/*
 * Holds SQL Server connection settings as plain strings. Port is text, and WinValidate holds
 * "true" or "false" as text, not a bool.
 */
using System;

namespace Cysafen.Knight.Entity
{
    /// <summary>
    /// SQL Server 连接设置
    /// </summary>
    [Serializable]
    public class MsSqlDBInfo
    {
        public string Server { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// 是否Windows身份验证："true"或"false"
        /// </summary>
        public string WinValidate { get; set; }
    }
}
