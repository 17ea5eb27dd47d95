/*
 * Tests whether an MSSQL connection can be opened through DataBaseController, turning any
 * exception into false and disposing the connection before returning.
 */
using System;
using System.Data.Common;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MSSQL连接检测
    /// </summary>
    public class SqlConn
    {
        /// <summary>
        /// 能否连接本机的MSSQL服务
        /// </summary>
        public static bool ConnSql()
        {
            try
            {
                using (DbConnection conn = DataBaseController.GetInstance(DatabaseType.MsSQL).GetOpenConnection())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
