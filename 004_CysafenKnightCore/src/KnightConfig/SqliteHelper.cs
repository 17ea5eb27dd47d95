/*
 * Keeps the program's settings in a password-protected SQLite file under the common application
 * data folder. The static constructor fixes the path. On first run it creates the file and fills
 * it with the default tables and rows, and on every load it calls RepairTable to add back any of
 * the six tables that are missing. Callers then use ExecSql and GetTable. Each of these opens its
 * own connection through SqlConnectionString, so no connection is shared between calls. They
 * return 0 or null on failure instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using System.Data;

namespace Cysafen.Knight.Core.KnightConfig
{
    /// <summary>
    /// 数据库帮助类
    /// </summary>
    public class SqliteHelper
    {
        /// <summary>
        /// Set once in the static constructor, before anything reads it through
        /// SqlConnectionString.
        /// </summary>
        private static string _SqlitePath;
        static SqliteHelper()
        {
            string userPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Adds a trailing separator so that appending Knight\Knight.cdb gives a valid path
            // whether or not the folder path already ends with one.
            if (!userPath.EndsWith("\\"))
            {
                userPath += "\\";
            }

            _SqlitePath = userPath + @"Knight\Knight.cdb";

            // Init and RepairTable read SQL text held in instance fields. This instance exists
            // only so that those field initializers run and the strings are ready.
            SqliteHelper self = new SqliteHelper();

            // Only a missing file leads to creation and a full Init. An existing file, even one
            // with no tables, goes straight to RepairTable.
            if (!File.Exists(_SqlitePath))
            {
                Directory.CreateDirectory(userPath + @"Knight");
                SQLiteConnection.CreateFile(_SqlitePath);
                self.Init();
            }
            //验证配置文件是否完整
            self.RepairTable();
        }

        #region 服务初始化相关方法
        /// <summary>
        /// 初始化配置文件
        /// </summary>
        private void Init()
        {
            // Joins every CREATE TABLE and default INSERT into one semicolon-separated batch and
            // runs it inside a single transaction, so the file ends up with either all of the
            // defaults or none of them.
            using (SQLiteConnection conn = new SQLiteConnection(SqlConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                SQLiteTransaction trans = conn.BeginTransaction();

                try
                {
                    SQLiteCommand comm = new SQLiteCommand();
                    // Each CREATE TABLE comes before its own INSERTs in the string. For example,
                    // EnvironmentSoftList is created before its eleven rows are added.
                    string execInitString = this.createEnvironmentSoftList + ";" +
                        string.Join(";", this.insertEnvironmentSoftList) + ";" +
                        this.mysqlConfig + ";" +
                        string.Join(";", this.insertMysqlConfig) + ";" +
                        this.SecurityStrategyLogs + ";" +
                        createEnvironmentConfig + ";" +
                        dbTimingBackup + ";" +
                        dbMutualBackup + ";" +
                        string.Join(";", this.insertEnvironmentConfig);

                    comm.Connection = conn;
                    comm.CommandText = execInitString;
                    comm.ExecuteNonQuery();
                    trans.Commit();
                }
                catch (Exception)
                {
                    // A rollback leaves the file with no tables, and the static constructor's
                    // following RepairTable call sees that.
                    trans.Rollback();
                }
            }
        }

        /// <summary>
        /// 就是配置文件里的表是否完整
        /// </summary>
        private void RepairTable()
        {
            // Builds one batch that holds, for each missing table, its CREATE statement followed
            // by its default rows. TimingBackup, MutualBackup and SecurityStrategyLogs have no
            // default rows. Example: if only MysqlConfig is missing, the batch is its CREATE plus
            // three INSERTs. Only a table's existence is checked, so a table that is present but
            // emptied is left as it is.
            StringBuilder execInitString = new StringBuilder();
            if (!this.TableExist("EnvironmentSoftList"))
            {
                execInitString.Append(createEnvironmentSoftList);
                execInitString.Append(";");
                execInitString.Append(string.Join(";", this.insertEnvironmentSoftList));
                execInitString.Append(";");
            }
            if (!this.TableExist("EnvironmentConfig"))
            {
                execInitString.Append(createEnvironmentConfig);
                execInitString.Append(";");
                execInitString.Append(string.Join(";", this.insertEnvironmentConfig));
                execInitString.Append(";");
            }
            if (!this.TableExist("MysqlConfig"))
            {
                execInitString.Append(mysqlConfig);
                execInitString.Append(";");
                execInitString.Append(string.Join(";", this.insertMysqlConfig));
                execInitString.Append(";");
            }
            if (!this.TableExist("TimingBackup"))
            {
                execInitString.Append(dbTimingBackup);
                execInitString.Append(";");
            }
            if (!this.TableExist("MutualBackup"))
            {
                execInitString.Append(dbMutualBackup);
                execInitString.Append(";");
            }
            if (!this.TableExist("SecurityStrategyLogs"))
            {
                execInitString.Append(SecurityStrategyLogs);
                execInitString.Append(";");
            }

            // An empty builder means all six tables exist, and no connection is opened.
            if (execInitString.Length > 0)
            {
                using (SQLiteConnection conn = new SQLiteConnection(SqlConnectionString))
                {
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    // Same pattern as Init: if any statement fails, every table added in this pass
                    // is rolled back.
                    SQLiteTransaction trans = conn.BeginTransaction();

                    try
                    {
                        SQLiteCommand comm = new SQLiteCommand();

                        comm.Connection = conn;
                        comm.CommandText = execInitString.ToString();
                        comm.ExecuteNonQuery();
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                    }
                }
            }

        }

        /// <summary>
        /// 检测表是否存在
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <returns></returns>
        private bool TableExist(string tableName)
        {
            // Counts the sqlite_master rows of type table with the trimmed name and returns true
            // for a count above 0. Any exception, such as a file that cannot be opened, gives
            // false, and RepairTable then tries to create that table.
            bool rlt = false;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(SqlConnectionString))
                {
                    // A newly constructed connection starts closed, so this block runs on each
                    // call.
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                        SQLiteCommand comm = new SQLiteCommand();
                        comm.CommandText = "select count(1) as c from sqlite_master where type ='table' and name =@name";
                        comm.Parameters.AddWithValue("@name", tableName.Trim());
                        comm.Connection = conn;
                        object c = comm.ExecuteScalar();
                        int i;
                        // The scalar is parsed through its string form rather than cast, so any
                        // numeric type that comes back is accepted.
                        if (c != null && int.TryParse(c.ToString(), out i) && i > 0)
                        {
                            rlt = true;
                        }
                    }
                }
            }
            catch (Exception)
            { }

            return rlt;
        }
        #endregion

        #region SQL执行相关方法
        /// <summary>
        /// 连接字符串
        /// </summary>
        private static string SqlConnectionString
        {
            get
            {
                // Built again on each access from _SqlitePath and a fixed password, so every
                // connection opens the same file with the same password.
                SQLiteConnectionStringBuilder con = new SQLiteConnectionStringBuilder();
                con.DataSource = _SqlitePath;
                con.Password = "CONFIG_DB_PASSWORD_PLACEHOLDER";
                return con.ToString();
            }
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public static int ExecSql(string sqlStr)
        {
            // Returns the affected row count from ExecuteNonQuery, or 0 when opening or running
            // the statement throws. A result of 0 therefore covers both a statement that changed
            // no rows and a failure.
            int rlt = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(SqlConnectionString))
                {
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                        SQLiteCommand comm = new SQLiteCommand();
                        comm.CommandText = sqlStr;
                        comm.Connection = conn;
                        rlt = comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            { }

            return rlt;
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public static int ExecSql(string sqlStr, params SQLiteParameter[] par)
        {
            // Works like the overload above but binds each given parameter first, so values are
            // not pasted into the SQL text.
            int rlt = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(SqlConnectionString))
                {
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                        SQLiteCommand comm = new SQLiteCommand();
                        comm.CommandText = sqlStr;
                        comm.Connection = conn;
                        // Passing null for par leaves the command without parameters.
                        if (par != null)
                        {
                            foreach (var item in par)
                            {
                                comm.Parameters.Add(item);
                            }
                        }
                        rlt = comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            { }

            return rlt;
        }

        /// <summary>
        /// 执行查询语名，并返回DataTable 
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns>返回DataTable，出错时返回null</returns>
        public static DataTable GetTable(string sqlStr)
        {
            // The adapter opens and closes its own connection during Fill. A query with no
            // matching rows gives an empty table; null comes back only on an error.
            try
            {
                DataTable table = new DataTable();
                SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlStr, SqlConnectionString);
                sda.Fill(table);
                return table;
            }
            catch (Exception )
            {
                return null;
            }
        } 
        #endregion

        #region 配置文件初始化语句
        /// <summary>
        /// SoftInstallArguments is the only column here that may be null.
        /// </summary>
        private string createEnvironmentSoftList =
           @"CREATE TABLE EnvironmentSoftList(Id INTEGER PRIMARY KEY AUTOINCREMENT, 
                                                                                  SoftName TEXT NOT NULL,                                                                                  
                                                                                  SoftUrl TEXT NOT NULL,
                                                                                  SoftVersion TEXT NOT NULL,
                                                                                  SoftInstallType TEXT NOT NULL,
                                                                                  SoftInstallArguments TEXT)";

        /// <summary>
        /// Eleven default rows, each with install type unzip and empty arguments. MySQL and PHP
        /// each appear twice with different versions, so a lookup by SoftName alone matches two
        /// rows.
        /// </summary>
        private string[] insertEnvironmentSoftList = new string[] { 
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('PHP','http://download.package.example/Knigth3/php-5.3.6-Win32-VC9-x86.7z','5.3.6','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('MySQL','http://download.package.example/Knigth3/MySQL_5.1.48.7z','5.1.48','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('Nginx','http://download.package.example/Knigth3/nginx-1.0.0.zip','1.0.0','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('Apache','http://download.package.example/Knigth3/Apache2_2.2.15.7z','2.2.15','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('PhpMyAdmin','http://download.package.example/Knigth3/phpMyAdmin-3.3.10-all-languages.7z','3.3.10','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('Serv-U','http://download.package.example/Knigth3/Serv-U_6.4.7z','6.4','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('Zend','http://download.package.example/Knigth3/Zend_3.3.0.7z','3.3.0','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('ZendServerCE','http://download.package.example/Knigth3/ZendServerCE_php5.2.17.7z','5.2.17','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('fastcgi','http://download.package.example/Knigth3/fcgisetup_1.5_rtw_x86.7z','1.5','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('MySQL','http://download.package.example/Knigth3/mysql-5.1.55-win32.7z','5.1.55','unzip','')",
               "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES('PHP','http://download.package.example/Knigth3/php-5.2.17-VC6-x86-Zend.7z','5.2.17','unzip','')"
        };

        private string createEnvironmentConfig = @"CREATE TABLE EnvironmentConfig(Id INTEGER PRIMARY KEY AUTOINCREMENT,
                                                                              Type Text NOT NULL,
                                                                              Key TEXT NOT NULL,
                                                                              Value TEXT NOT NULL)";

        /// <summary>
        /// One port entry of 80 for each of four server types, stored as text in Value and told
        /// apart by Type.
        /// </summary>
        private string[] insertEnvironmentConfig = new string[] { 
            "INSERT INTO EnvironmentConfig(Type,Key,Value) VALUES('iis6','port','80')",
            "INSERT INTO EnvironmentConfig(Type,Key,Value) VALUES('iis7','port','80')",
            "INSERT INTO EnvironmentConfig(Type,Key,Value) VALUES('nginx','port','80')",
            "INSERT INTO EnvironmentConfig(Type,Key,Value) VALUES('apache','port','80')",
        };

        /// <summary>
        /// Holds both MySQL and MsSQL connection entries, told apart by the DbType text. Port is
        /// the only column that may be null.
        /// </summary>
        private string mysqlConfig = @"CREATE TABLE MysqlConfig(Id INTEGER PRIMARY KEY AUTOINCREMENT, DbType TEXT NOT NULL,DbName TEXT NOT NULL,User TEXT NOT NULL,Pwd TEXT NOT NULL,Server TEXT NOT NULL,NickName TEXT NOT NULL,Port INTEGER)";

        /// <summary>
        /// Its columns match TimingBackupInfo's properties one for one. Name, DBName and ExecTime
        /// must be given on insert.
        /// </summary>
        private string dbTimingBackup = @"CREATE TABLE TimingBackup(Id INTEGER PRIMARY KEY AUTOINCREMENT,Name TEXT NOT NULL,State INTEGER,StartTime TEXT,EndTime TEXT,IsBackUp INTEGER,DBName TEXT NOT NULL,ExecTime TEXT NOT NULL,BackUpType INTEGER,Command TEXT,DbType INTEGER,LocalBackup INTEGER)";
        private string dbMutualBackup = @"CREATE TABLE MutualBackup(Id INTEGER PRIMARY KEY AUTOINCREMENT,Name TEXT NOT NULL,BackupType INTEGER,BackupAIP TEXT,BackupBIP TEXT,BackupTime TEXT,UploadEndTime TEXT,State INTEGER,UserName TEXT ,Password TEXT,Port INTEGER,ExecTime TEXT)";

        /// <summary>
        /// Three default rows. The MySQL row has an empty DbName, and the two MsSQL rows have the
        /// same values, so a fresh file holds two matching MsSQL entries with different Ids.
        /// </summary>
        private string[] insertMysqlConfig = new string[] { 
            "INSERT INTO MysqlConfig(DbType,DbName,User,Pwd,Server,NickName,Port) VALUES('MySQL','','root','1','127.0.0.1','nickname',3306)",
            "INSERT INTO MysqlConfig(DbType,DbName,User,Pwd,Server,NickName,Port) VALUES('MsSQL','master','sa','123456','127.0.0.1','nickname',1433)",
            "INSERT INTO MysqlConfig(DbType,DbName,User,Pwd,Server,NickName,Port) VALUES('MsSQL','master','sa','123456','127.0.0.1','nickname',1433)"
        };

        /// <summary>
        /// No default rows are inserted. DateTime is stored as text, in whatever format the writer
        /// uses.
        /// </summary>
        private string SecurityStrategyLogs = @"CREATE TABLE SecurityStrategyLogs (Id INTEGER PRIMARY KEY AUTOINCREMENT,DateTime TEXT NOT NULL,Content TEXT NOT NULL)";
        #endregion
    }
}
