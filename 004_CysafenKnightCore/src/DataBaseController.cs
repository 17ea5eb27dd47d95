/*
 * Maps a DatabaseType to a ready Database object, and to the directory that holds that engine's
 * data files. For SQL Server the connection uses Windows integrated security against the instance
 * name from DataBaseUtility. For MySQL the connection string comes from KnightConfig. GetDbPath
 * reuses GetInstance to query the server.
 */
using System;
using System.Data;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core
{
    public class DataBaseController
    {
        public static Database.Database GetInstance(DatabaseType type)
        {
          
           Database.Database db = null;
           // Any type other than MsSQL or MySQL falls through, and null is returned.
           switch (type)
            {
                case DatabaseType.MsSQL:
                    db = new Database.MsSql(string.Format("Data Source={0};Integrated Security=True", DataBaseUtility.GetMSSQLSVREXPInstanceName()));
                    break;
                case DatabaseType.MySQL:
                    db = new Database.MySql(new KnightConfig.KnightConfig().GetDBStr());
                    break;
            }
            return db;
         
        }

        public static string GetDbPath(DatabaseType type)
        {
            string dbpath = string.Empty;
            
            switch (type)
            {
                case DatabaseType.MySQL:
                    // Forward slashes in the MySQL directory become backslashes, to match Windows
                    // path style.
                    dbpath = MySqlManager.Instance.GetDbDirectory().Replace("/", "\\");
                    return dbpath;
                case DatabaseType.MsSQL:
                    DataSet ds = GetInstance(type).DoExecSql("select physical_name from sys.master_files where name=N'master'");
                    dbpath = ds.Tables[0].Rows[0][0].ToString();
                    // Cuts the file name off the master data file path, e.g. C:\Data\master.mdf
                    // becomes C:\Data.
                    return dbpath.Substring(0, dbpath.LastIndexOf("\\"));
                default:
                    return string.Empty;
            }
               
        }

    }
}
