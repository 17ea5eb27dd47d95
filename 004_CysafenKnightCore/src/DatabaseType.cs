/*
 * Database kinds that configuration lookups and controllers are selected by.
 */
namespace Cysafen.Knight.Core
{
    /// <summary>
    /// 数据库类型，按名称存入Knight.cdb（MysqlConfig.DbType：'MySQL'、'MsSQL'）
    /// </summary>
    public enum DatabaseType
    {
        MsSQL,
        MySQL,
        DBMC
    }
}
