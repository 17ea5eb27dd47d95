/*
 * Holds MySQL connection settings. Port is stored as a string, like the other values.
 */
using System;

namespace Cysafen.Knight.Entity
{
    /// <summary>
    /// MySQL 连接设置
    /// </summary>
    [Serializable]
    public class MySqlDBInfo
    {
        public string Server { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
