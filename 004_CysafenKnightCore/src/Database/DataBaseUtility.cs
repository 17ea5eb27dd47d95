/*
 * Probes Windows services to learn which SQL Server and MySQL services are installed and what
 * state they report, and builds the SQL Server data source name from that. The default SQL Server
 * service is preferred: the host name alone is used when that service exists and reports state 1.
 * Otherwise the SQLEXPRESS named instance on the same host is used, and otherwise an empty string.
 */
using System.Data.SqlClient;
using Cysafen.Knight.Core.System;
using System.Net;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库操作类
    /// </summary>
    public class DataBaseUtility
    {
        /// <summary>
        /// 判断是否安装了MS SQL Server
        /// </summary>
        /// <returns></returns>
        static bool ChkMSSQLSvrExists()
        {
            return SystemService.ExistService(MsSql.MSSQLSVR);
        }

        static bool ChkMSSQLREXPSvrExists()
        {
            return SystemService.ExistService(MsSql.MSSQLSVREXP);
        }

        public static bool ChkMSSvrExists()
        {
            // True when either the default or the Express SQL Server service is installed.
            return ChkMSSQLSvrExists() || ChkMSSQLREXPSvrExists();
        }

        public static bool ChkMSSvrIsRun()
        {
            if (1 == SystemService.GetServiceState(MsSql.MSSQLSVR))
                return true;
            else
                return false;
        }

        public static bool ChkMSSQLREXPIsRun()
        {
            if (1 == SystemService.GetServiceState(MsSql.MSSQLSVREXP))
                return true;
            else
                return false;
        }

        public static bool ChkMYSvrIsRun()
        {
            // Unlike the SQL Server checks, any state other than 0 counts as true here.
            if (0 == SystemService.GetServiceState(MySql.MYSQLSVR))
                return false;
            else
                return true;
        }

        public static bool ChkMYSQLSvrExists()
        {
            return SystemService.ExistService(MySql.MYSQLSVR);
        }

        public static string GetMSSQLSVREXPInstanceName()
        {
            string instanceName = string.Empty;
            // ChkMSSvrExists is also true when only the Express service exists, so the state of
            // the default service decides this branch.
            if (ChkMSSvrExists() && ChkMSSvrIsRun())
            {
                instanceName = Dns.GetHostName();
            }
            else if (ChkMSSQLREXPSvrExists() && ChkMSSQLREXPIsRun())
            {
                instanceName = string.Format("{0}\\{1}", Dns.GetHostName(), "SQLEXPRESS");
            }
            return instanceName;
        }

    }
}
