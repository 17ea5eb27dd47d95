/*
 * Reads MySQL server metadata: table and database names, the data directory, and the accounts that
 * can reach a given database; it also sums the on-disk size of a directory tree. Each query method
 * opens its own MySqlConnection from _ConnectionString, in some methods after
 * ConnectionString(name) swaps the Database= entry, then reads through a reader or adapter and
 * closes the connection. Instance is a lazily created shared object whose _ConnectionString is
 * reset from KnightConfig on every access.
 */
using System;
using System.Collections;
using System.Data;
using MySql.Data.MySqlClient;

namespace Cysafen.Knight.Core.Database
{
    public class MysqlManager
    {
        private string server = "";
        private int port = 3306;
        private string uid = "";
        private string pwd = "";
        /// <summary>
        /// ConnectionString(name) rewrites the Database= entry of this field in place, so later
        /// methods that use the field directly connect to the last database chosen.
        /// </summary>
        private string _ConnectionString = string.Empty;

        public MysqlManager(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        private string ConnectionString(string conStr)
        {
            // The match on "Database=" is case-sensitive, and the text from it through the next
            // semicolon is replaced. Example: "Server=h;Database=a;Uid=u" with conStr b becomes
            // "Server=h;Database=b;Uid=u". A final entry with no semicolon gains one, and a string
            // without "Database=" is returned unchanged.
            if (!string.IsNullOrEmpty(_ConnectionString) && _ConnectionString.IndexOf("Database=") > -1)
            {
                string _temp = _ConnectionString.Substring(_ConnectionString.IndexOf("Database="));
                _temp = _temp.IndexOf(";") > -1 ? _temp.Substring(0, _temp.IndexOf(";") + 1) : _temp;
                _ConnectionString = _ConnectionString.Replace(_temp, "Database=" + conStr + ";");
            }
            return _ConnectionString;
        }

        public static MysqlManager Instance
        {
            get
            {
                // The double-checked lock lets only one thread create the shared object; the
                // string reset below runs on every access, outside the lock.
                if (_MySql == null)
                {
                    lock (_Obj)
                    {
                        if (_MySql == null)
                        {
                            _MySql = new MysqlManager(new Cysafen.Knight.Core.KnightConfig.KnightConfig().GetDBStr());
                        }
                    }
                }
                // Re-reading the configured string on every access undoes earlier Database= swaps
                // on the shared object and picks up configuration changes.
                _MySql._ConnectionString = new Cysafen.Knight.Core.KnightConfig.KnightConfig().GetDBStr();
                return _MySql;
            }
        }

        /// <summary>
        /// 获取移动的数据表名
        /// </summary>
        /// <param name="dbName">数据库名</param>
        public ArrayList getTableList(string dbName)
        {
            int _port = Convert.ToInt32(port);
            ArrayList list = new ArrayList();
            DataSet ds = new DataSet();
            // Connects to dbName. SHOW TABLES lists that current database's tables, one name per
            // row in column 0.
            MySqlConnection conn = new MySqlConnection(ConnectionString(dbName));
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand("show tables", conn);
                MySqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    list.Add(dr.GetString(0));
                }
                dr.Close();
                conn.Close();
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// 返回数据库名
        /// </summary>
        /// <returns></returns>
        public ArrayList getDbList()
        {
            int _port = Convert.ToInt32(port);
            ArrayList list = new ArrayList();
            DataSet ds = new DataSet();
            MySqlConnection conn = new MySqlConnection(_ConnectionString);
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand("show databases", conn);
                MySqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // Only these two system schemas are skipped, matched by exact case-sensitive
                    // name; every other database name is listed.
                    if (dr.GetString(0) != "information_schema" && dr.GetString(0) != "mysql")
                    {
                        list.Add(dr.GetString(0));
                    }
                }
                dr.Close();
                conn.Close();
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// 获取Db存储地址
        /// </summary>
        public string getDbPath()
        {
            int _port = Convert.ToInt32(port);

            string db_path = string.Empty;

            MySqlConnection conn = new MySqlConnection(_ConnectionString);
            try
            {
                conn.Open();
                // This query yields rows with Variable_name and Value columns. The loop keeps the
                // last row's Value, and with no matching row the result stays empty.
                MySqlCommand cmd = new MySqlCommand("show variables like 'datadir'", conn);
                MySqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    db_path = dr["Value"].ToString();
                }
                dr.Close();
                conn.Close();
            }
            catch
            {
                throw;
            }
            return db_path;
        }

        /// <summary>
        /// 返回目录文件的大小
        /// </summary>
        /// <param name="dirPath">目录</param>
        /// <returns></returns>
        public long GetDirectoryLength(string dirPath)
        {
            // A missing path counts as 0 bytes; this also covers a subfolder that disappears
            // between listing and recursion.
            if (!global::System.IO.Directory.Exists(dirPath))
            {
                return 0;
            }
            long len = 0;
            global::System.IO.DirectoryInfo di = new global::System.IO.DirectoryInfo(dirPath);
            //获取文件大小
            foreach (global::System.IO.FileInfo fi in di.GetFiles())
            {
                len += fi.Length;
            }
            global::System.IO.DirectoryInfo[] dis = di.GetDirectories();
            //循环获取小空间大小
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    // Recursion is depth-first, and each subfolder adds its files plus its own
                    // subfolders. Example: a folder with a 10-byte file and one subfolder holding
                    // 5 bytes returns 15. A folder that cannot be read throws from GetFiles or
                    // GetDirectories.
                    len += GetDirectoryLength(dis[i].FullName);
                }
            }
            return len;
        }


        /// <summary>
        /// 返回用户访问数据库名集合
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns></returns>
        public ArrayList GetDbUser(string dbName)
        {
            ArrayList list = new ArrayList();
            int _port = Convert.ToInt32(port);
            string db_path = string.Empty;
            // Switches to the mysql system database, whose user, db and tables_priv grant tables
            // are read below; this also rewrites _ConnectionString.
            MySqlConnection conn = new MySqlConnection(ConnectionString("mysql"));
            try
            {
                conn.Open();
                //获取数据库全部者账户
                MySqlCommand cmd = new MySqlCommand("select * from user", conn);
                MySqlDataReader dr = null;
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                foreach (DataRow dr_user in dt.Rows)
                {
                    //是否含有管理员权限
                    bool isAdmin = false;
                    if (dr_user != null)
                    {
                        foreach (var item in dr_user.ItemArray)
                        {
                            // A user counts as privileged when any column of its mysql.user row
                            // reads exactly "Y", so Select_priv = Y alone is enough; NULL columns
                            // read as empty text.
                            if ("Y".Equals(item.ToString()))
                            {
                                isAdmin = true;
                                break;
                            }
                        }
                    }
                    if (isAdmin)
                    {
                        // No duplicate check is made here, so a user name defined for several
                        // hosts is added once per host row.
                        list.Add(dr_user["User"].ToString());
                    }
                }

                //获取指定的库的持有者账户
                cmd = new MySqlCommand("select * from db where Db=@db", conn);
                cmd.Parameters.AddWithValue("@db", dbName);
                // Users with grants for dbName in mysql.db are appended, skipping names already in
                // the list; the host column is ignored.
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    if (!list.Contains(dr["User"].ToString()))
                    {
                        list.Add(dr["User"]);
                    }
                }
                dr.Close();

                //获取指定库里全部的表的持有者账户
                cmd = new MySqlCommand("select * from tables_priv where Db=@db", conn);
                cmd.Parameters.AddWithValue("@db", dbName);
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    if (!list.Contains(dr["User"].ToString()))
                    {
                        list.Add(dr["User"]);
                    }
                }
                dr.Close();
                conn.Close();
            }
            catch (Exception)
            {
                throw;
            }
            return list;
        }

        private static MysqlManager _MySql = null;
        private static object _Obj = new object();
    }
}
