/*
 * Saves website settings into a SQLite file, one row per site in a table named WebSite, and reads
 * them back as a DataTable. An Init method must create the file and table first. The matching
 * backSiteInfo or backApacheSiteInfo call then adds rows using the same column list. The IIS and
 * Apache/Nginx layouts differ only in how many columns they have. Write errors are logged through
 * Logs and reported as false, while RestoreSiteInfo lets its exceptions propagate.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 站点信息备份：每个站点一行，存放在备份文件（SQLite库）的WebSite表
    /// </summary>
    public class BackSiteInfo
    {
        /// <summary>
        /// Each column is created as TEXT, so numbers and flags such as Port or BandLimit are
        /// stored as text. This order must match the order of values passed to InsertSite.
        /// </summary>
        private static readonly string[] IISColumns = { "Name", "SiteDir", "SiteLogDir", "Domain", "Port", "SiteStatus", "DefDoc", "BandLimit", "ConnLimit", "IsSingleAppPool", "NetVer" };

        /// <summary>
        /// These are the first seven IIS columns. Apache and Nginx sites have no bandwidth,
        /// connection, app-pool or .NET version fields.
        /// </summary>
        private static readonly string[] ApacheColumns = { "Name", "SiteDir", "SiteLogDir", "Domain", "Port", "SiteStatus", "DefDoc" };

        /// <summary>
        /// The builder sets only Data Source, so the file path is the one setting in the connection
        /// string.
        /// </summary>
        private static string ConnStr(string path)
        {
            SQLiteConnectionStringBuilder con = new SQLiteConnectionStringBuilder();
            con.DataSource = path;
            return con.ToString();
        }

        private static void WriteError(Exception err)
        {
            Logs l = new Logs();
            l.WriteLog(LogFile.Error, err.Message);
        }

        /// <summary>
        /// 新建备份文件和WebSite表
        /// </summary>
        private static bool InitBack(string path, string[] columns)
        {
            try
            {
                // The file is created before it is opened. The table is then built from the column
                // names; for example {"Name","Port"} gives "CREATE TABLE WebSite(Name TEXT,Port
                // TEXT)".
                SQLiteConnection.CreateFile(path);
                using (SQLiteConnection conn = new SQLiteConnection(ConnStr(path)))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand("CREATE TABLE WebSite(" + string.Join(" TEXT,", columns) + " TEXT)", conn);
                    comm.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 写入一个站点
        /// </summary>
        private static bool InsertSite(string path, string[] columns, params string[] values)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnStr(path)))
                {
                    conn.Open();
                    // For {"Name","Port"} the text is "INSERT INTO WebSite(Name,Port)
                    // VALUES(@Name,@Port)". Each values[i] binds to the parameter named after
                    // columns[i]. If fewer values than columns are passed, the index fails, the
                    // error is logged and the method returns false.
                    SQLiteCommand comm = new SQLiteCommand("INSERT INTO WebSite(" + string.Join(",", columns) + ") VALUES(@" + string.Join(",@", columns) + ")", conn);
                    for (int i = 0; i < columns.Length; i++)
                    {
                        comm.Parameters.AddWithValue("@" + columns[i], values[i]);
                    }
                    // The insert adds one row, so a count above zero means it succeeded.
                    return comm.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// IIS备份站点初始化
        /// </summary>
        public static bool InitWebSiteBack(string path)
        {
            return InitBack(path, IISColumns);
        }

        /// <summary>
        /// Apache（Nginx）备份站点初始化
        /// </summary>
        public static bool InitApacheBack(string path)
        {
            return InitBack(path, ApacheColumns);
        }

        /// <summary>
        /// 备份IIS站点信息
        /// </summary>
        public static bool backSiteInfo(string path, string Name, string SiteDir, string SiteLogDir,
                                string Domain, string Port, string SiteStatus,
                                 string DefDoc, string BandLimit, string ConnLimit,
                                 string isSingleAppPool, string NetVer)
        {
            // The values are listed in IISColumns order; moving one here would store it under a
            // different column.
            return InsertSite(path, IISColumns, Name, SiteDir, SiteLogDir, Domain, Port, SiteStatus, DefDoc, BandLimit, ConnLimit, isSingleAppPool, NetVer);
        }

        /// <summary>
        /// 备份Apache（Nginx）站点信息
        /// </summary>
        public static bool backApacheSiteInfo(string path, string Name, string SiteDir, string SiteLogDir, string Domain, string Port, string SiteStatus, string DefDoc)
        {
            return InsertSite(path, ApacheColumns, Name, SiteDir, SiteLogDir, Domain, Port, SiteStatus, DefDoc);
        }

        /// <summary>
        /// 读出备份文件中的站点信息
        /// </summary>
        public static DataTable RestoreSiteInfo(string path)
        {
            // Fill adds whatever columns the file's WebSite table has, so the same method reads
            // both the IIS and the Apache layout.
            DataTable dt = new DataTable("WebSite");
            using (SQLiteConnection conn = new SQLiteConnection(ConnStr(path)))
            {
                conn.Open();
                new SQLiteDataAdapter("SELECT * FROM WebSite", conn).Fill(dt);
            }
            return dt;
        }
    }
}
