/*
 * Runs MySQL administration through the Database base class and MySqlClientFactory. The tasks are
 * creating, renaming, optimizing, backing up, restoring, attaching and dropping databases, and
 * managing accounts. Each method opens its own connection, and the helper methods reuse that
 * connection for several statements. Identifiers go into SQL inside backticks through QuoteName,
 * and account and host names go in as escaped literals through QuoteValue. Passwords are passed as
 * parameters. DataBaseBak writes a plain SQL script, and DataBaseRecover replays that script
 * through ExecSqlStr. Most public methods catch, log through Logs and return false;
 * ModifyDBPassword and ExistUser let their exceptions propagate.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using MySql.Data.MySqlClient;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MySQL数据库管理
    /// </summary>
    public class MySql : Database
    {
        /// <summary>
        /// This is the Windows service name that DatabaseStatus checks, starts and stops through
        /// SystemService.
        /// </summary>
        internal static readonly string MYSQLSVR = "MySQL";

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        public MySql(string connectionString)
            : base(connectionString, MySqlClientFactory.Instance)
        {
        }

        /// <summary>
        /// 按Knight配置的MySQL连接创建实例
        /// </summary>
        public static MySql instance
        {
            // Each read builds a new instance with the connection string from a new KnightConfig,
            // so configuration changes are picked up and nothing is cached.
            get { return new MySql(new KnightConfig.KnightConfig().GetDBStr()); }
        }

        private static string QuoteName(string name)
        {
            // Doubling backticks lets a name sit inside `...`; for example a`b is written as
            // `a``b`. Null passes through unchanged.
            return name == null ? name : name.Replace("`", "``");
        }

        private static string QuoteValue(string value)
        {
            // This escapes a value for use inside a single-quoted MySQL literal. Null passes
            // through unchanged.
            return value == null ? value : MySqlHelper.EscapeString(value);
        }

        private void WriteError(Exception err)
        {
            Logs l = new Logs();
            l.WriteLog(LogFile.Error, err.Message);
        }

        /// <summary>
        /// The statement runs on the caller's already-open connection, so several statements in one
        /// method share it. Calls without parameters add an empty array.
        /// </summary>
        private int ExecNonQuery(DbConnection con, string sql, params MySqlParameter[] values)
        {
            DbCommand cmd = PrepareCommand(GetSqlStringCommand(sql), con);
            cmd.Parameters.AddRange(values);
            return DoExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 库中的数据表
        /// </summary>
        private ArrayList Tables(DbConnection con, string dbName)
        {
            ArrayList list = new ArrayList();
            // SHOW FULL TABLES returns the name in column 0 and the type in column 1. The WHERE
            // clause keeps base tables only, so views are not listed.
            DbCommand cmd = PrepareCommand(GetSqlStringCommand(string.Format("SHOW FULL TABLES FROM `{0}` WHERE Table_type='BASE TABLE'", QuoteName(dbName))), con);
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    list.Add(dr.GetString(0));
                }
            }
            return list;
        }

        /// <summary>
        /// 账号所在的主机
        /// </summary>
        private ArrayList UserHosts(DbConnection con, string userName)
        {
            ArrayList list = new ArrayList();
            // An account has one mysql.user row per host. For example, bob at localhost and bob at
            // % give two entries.
            DbCommand cmd = PrepareCommand(GetSqlStringCommand("SELECT Host FROM mysql.user WHERE User=@User"), con);
            cmd.Parameters.Add(new MySqlParameter("@User", userName));
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    list.Add(dr.GetString(0));
                }
            }
            return list;
        }

        /// <summary>
        /// 修改账号密码（该账号的所有主机）
        /// </summary>
        public override bool ModifyDBPassword(string userName, string password)
        {
            // The password is set for every host the account has. If the account has no rows,
            // nothing runs and the method returns false.
            using (DbConnection con = this.GetOpenConnection())
            {
                ArrayList hosts = UserHosts(con, userName);
                foreach (string host in hosts)
                {
                    // User and host go into the statement as escaped literals, and only the
                    // password is bound as @Pwd.
                    ExecNonQuery(con, string.Format("SET PASSWORD FOR '{0}'@'{1}' = PASSWORD(@Pwd)", QuoteValue(userName), QuoteValue(host)), new MySqlParameter("@Pwd", password));
                }
                return hosts.Count > 0;
            }
        }

        /// <summary>
        /// 创建数据库（MySQL不限定大小和位置）
        /// </summary>
        public override bool DataBaseCrt(string DbName, int DbSize, string DbPath, int DbLogSize)
        {
            // MySQL has no size or file settings for a database, so DbSize, DbPath and DbLogSize
            // are ignored.
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    ExecNonQuery(con, string.Format("CREATE DATABASE `{0}`", QuoteName(DbName)));
                    return true;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 编辑数据库：改名时把数据表移到新库
        /// </summary>
        public override bool DataBaseEdt(string DbName, string DbOldName, int DbSize, string DbPath, int DbLogSize)
        {
            // The comparison is case-sensitive, so "Shop" and "shop" count as a rename.
            if (DbName.Equals(DbOldName))
            {
                return true;
            }
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    // The new database is created first. If it already exists, CREATE throws and
                    // the method returns false before any table is moved.
                    ExecNonQuery(con, string.Format("CREATE DATABASE `{0}`", QuoteName(DbName)));
                    foreach (string table in Tables(con, DbOldName))
                    {
                        // RENAME TABLE moves a table across databases; for example `old`.`t`
                        // becomes `new`.`t`, keeping the table name.
                        ExecNonQuery(con, string.Format("RENAME TABLE `{0}`.`{1}` TO `{2}`.`{1}`", QuoteName(DbOldName), QuoteName(table), QuoteName(DbName)));
                    }
                    // Anything Tables did not list, such as views, is still in the old database
                    // when it is dropped here.
                    ExecNonQuery(con, string.Format("DROP DATABASE `{0}`", QuoteName(DbOldName)));
                    return true;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 压缩数据库：整理各数据表
        /// </summary>
        public override bool DataBaseZip(string DbName)
        {
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    foreach (string table in Tables(con, DbName))
                    {
                        DbCommand cmd = PrepareCommand(GetSqlStringCommand(string.Format("OPTIMIZE TABLE `{0}`.`{1}`", QuoteName(DbName), QuoteName(table))), con);
                        // OPTIMIZE TABLE returns a result set, so it runs as a reader. The reader
                        // is closed right away so the shared connection is free for the next
                        // table.
                        cmd.ExecuteReader().Close();
                    }
                    return true;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 备份数据库为SQL文件
        /// </summary>
        /// <param name="DbName">库名</param>
        /// <param name="BakPath">reName为true时是备份文件，否则是备份目录（文件名按日期生成）</param>
        /// <param name="reName"></param>
        public override bool DataBaseBak(string DbName, string BakPath, bool reName)
        {
            // When reName is false, BakPath is treated as a folder. The file name comes from
            // dbNameCrtByDate(DbName) plus ".sql".
            if (!reName)
            {
                BakPath = Common.StringUtility.StringEndWith(BakPath, "\\") + dbNameCrtByDate(DbName) + ".sql";
            }
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                using (StreamWriter sw = new StreamWriter(BakPath, false, new UTF8Encoding(false)))
                {
                    sw.WriteLine("-- Knight MySQL backup: `{0}` {1}", DbName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    // Turning off foreign key checks lets the script drop, create and fill tables
                    // in any order when it is run again. The last line of the script turns them
                    // back on.
                    sw.WriteLine("SET FOREIGN_KEY_CHECKS=0;");
                    foreach (string table in Tables(con, DbName))
                    {
                        string name = string.Format("`{0}`.`{1}`", QuoteName(DbName), QuoteName(table));
                        // The script names tables without their database. This lets ExecSqlStr
                        // replay it into whatever database it sets on the connection.
                        sw.WriteLine("DROP TABLE IF EXISTS `{0}`;", QuoteName(table));
                        DbCommand cmd = PrepareCommand(GetSqlStringCommand("SHOW CREATE TABLE " + name), con);
                        using (DbDataReader dr = cmd.ExecuteReader())
                        {
                            // SHOW CREATE TABLE returns the name in column 0 and the full CREATE
                            // statement in column 1.
                            dr.Read();
                            sw.WriteLine(dr.GetString(1) + ";");
                        }
                        cmd = PrepareCommand(GetSqlStringCommand("SELECT * FROM " + name), con);
                        using (DbDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string[] values = new string[dr.FieldCount];
                                for (int i = 0; i < dr.FieldCount; i++)
                                {
                                    // Each row becomes one INSERT with every column in table
                                    // order. Column names are left out, so the restored table must
                                    // have the same column order.
                                    values[i] = SqlValue(dr.GetValue(i));
                                }
                                sw.WriteLine("INSERT INTO `{0}` VALUES ({1});", QuoteName(table), string.Join(",", values));
                            }
                        }
                    }
                    sw.WriteLine("SET FOREIGN_KEY_CHECKS=1;");
                    return true;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 字段值写成SQL常量
        /// </summary>
        private static string SqlValue(object value)
        {
            // Null and DBNull become the SQL keyword NULL, without quotes.
            if (value == null || value is DBNull)
            {
                return "NULL";
            }
            if (value is byte[])
            {
                byte[] bytes = (byte[])value;
                // BitConverter gives "01-AB" for {0x01, 0xAB}; removing the dashes gives the hex
                // literal 0x01AB. An empty array becomes '' because "0x" alone is not a valid
                // literal.
                return bytes.Length == 0 ? "''" : "0x" + BitConverter.ToString(bytes).Replace("-", "");
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            if (value is DateTime)
            {
                // Microseconds and the invariant culture keep DATETIME(6) values exact, and the
                // format does not change with the machine locale.
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'";
            }
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                // The invariant culture always writes "." as the decimal point; for example 1.5 is
                // written 1.5 and never 1,5.
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            // Any other type, including strings, is written as text, escaped by QuoteValue and
            // wrapped in single quotes.
            return "'" + QuoteValue(Convert.ToString(value, CultureInfo.InvariantCulture)) + "'";
        }

        /// <summary>
        /// 附加数据库：把库目录复制到MySQL的数据目录
        /// </summary>
        /// <param name="dbPath">库目录</param>
        /// <param name="dbName">库名</param>
        public override bool AttachDatabase(string dbPath, string dbName)
        {
            try
            {
                // The server reports its data directory, and the files are copied there using the
                // local file system.
                string dataDir = DoExecSql("SELECT @@datadir").Tables[0].Rows[0][0].ToString();
                string target = Path.Combine(dataDir, dbName);
                if (Directory.Exists(target))
                {
                    // If a directory with that name already exists, the method returns false
                    // before copying anything, so no existing files are overwritten.
                    return false;
                }
                Directory.CreateDirectory(target);
                // Only files directly inside dbPath are copied; subfolders are not.
                foreach (string file in Directory.GetFiles(dbPath))
                {
                    File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
                }
                // Success means the server now lists the database, not just that the copy
                // finished.
                return DataBaseExists(dbName);
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 用SQL备份文件恢复数据库
        /// </summary>
        public override bool DataBaseRecover(string DbName, string BakPath)
        {
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    // IF NOT EXISTS lets the method restore into an existing database. The
                    // script's DROP TABLE IF EXISTS lines then replace the tables in it.
                    ExecNonQuery(con, string.Format("CREATE DATABASE IF NOT EXISTS `{0}`", QuoteName(DbName)));
                }
                // ExecSqlStr logs its own errors and returns -1, so 1 is the only success value.
                return ExecSqlStr(BakPath, DbName) == 1;
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 在指定库中执行SQL文件
        /// </summary>
        /// <param name="SqlFile">SQL文件</param>
        /// <param name="dbName">库名</param>
        /// <returns>1成功，-1失败</returns>
        public int ExecSqlStr(string SqlFile, string dbName)
        {
            try
            {
                string sql = File.ReadAllText(SqlFile);
                // 脚本里可能有用户变量（@var）
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(ConnectionString);
                // Setting Database means the script's unqualified table names refer to dbName.
                builder.Database = dbName;
                builder.AllowUserVariables = true;
                using (MySqlConnection con = new MySqlConnection(builder.ConnectionString))
                {
                    con.Open();
                    // MySqlScript runs the statements one after another. The first error throws,
                    // which returns -1, and statements that already ran stay applied.
                    new MySqlScript(con, sql).Execute();
                }
                return 1;
            }
            catch (Exception err)
            {
                WriteError(err);
                return -1;
            }
        }

        /// <summary>
        /// 删除数据库
        /// </summary>
        public override bool DataBaseDel(string DbName)
        {
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    ExecNonQuery(con, string.Format("DROP DATABASE `{0}`", QuoteName(DbName)));
                    return true;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        public override bool DataBaseExists(string DbName)
        {
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    // The name is bound as a parameter, and the match counts rows in
                    // information_schema.SCHEMATA.
                    DbCommand cmd = PrepareCommand(GetSqlStringCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME=@DbName"), con);
                    cmd.Parameters.Add(new MySqlParameter("@DbName", DbName));
                    return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 创建本机账号并授予该库的全部权限
        /// </summary>
        public override bool DataBaseUserCrt(string User, string Pwd, string dbName)
        {
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    // The account is created for localhost only, so it can log in from this
                    // machine only.
                    string account = string.Format("'{0}'@'localhost'", QuoteValue(User));
                    ExecNonQuery(con, "CREATE USER " + account + " IDENTIFIED BY @Pwd", new MySqlParameter("@Pwd", Pwd));
                    // If CREATE USER fails, for example because the account already exists, the
                    // grant is never run. FLUSH PRIVILEGES reloads the grant tables after the
                    // change.
                    ExecNonQuery(con, string.Format("GRANT ALL PRIVILEGES ON `{0}`.* TO {1}", QuoteName(dbName), account));
                    ExecNonQuery(con, "FLUSH PRIVILEGES");
                    return true;
                }
            }
            catch (Exception err)
            {
                WriteError(err);
                return false;
            }
        }

        /// <summary>
        /// 账号是否存在
        /// </summary>
        public bool ExistUser(string userName)
        {
            // This method has no try/catch, so a failed connection throws to the caller instead of
            // returning false.
            using (DbConnection con = this.GetOpenConnection())
            {
                return UserHosts(con, userName).Count > 0;
            }
        }

        /// <summary>
        /// 按配置能否登录MySQL
        /// </summary>
        public bool MySqlLogin()
        {
            try
            {
                // Opening the connection is the whole test, and disposing the connection closes it
                // again.
                using (DbConnection con = this.GetOpenConnection())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool DatabaseStatus(bool IsRun)
        {
            // false means stop and true means start. Either way, if the service is not installed
            // the method returns false without doing anything.
            if (!SystemService.ExistService(MYSQLSVR))
            {
                return false;
            }
            if (!IsRun)
            {
                return SystemService.StopService(MYSQLSVR);
            }
            else
            {
                return SystemService.StartService(MYSQLSVR);
            }
        }

        //获取所有的数据库名称
        public override DataSet Databases()
        {
            // The result holds every schema the login can see, which can include MySQL's own
            // system schemas.
            return DoExecSql("SHOW DATABASES");
        }
    }
}
