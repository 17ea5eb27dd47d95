/*
 * Implements the SQL Server side of the Database base class: creating, renaming, shrinking,
 * backing up, restoring, attaching and dropping databases, managing logins and users, and starting
 * or stopping the server's Windows service. Most operations build a T-SQL batch as text, escaping
 * identifiers with QuoteName and literals with QuoteValue. They then open a connection, bind the
 * command with PrepareCommand and run it with DoExecuteNonQuery. Most catch failures, log them
 * through Logs and return false or -1. Static helpers keep per-site database settings in Site.xml.
 */
#region using

using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text;
using System.Data.OleDb;
using System.Collections;
using System.Xml;
using Microsoft.Win32.SafeHandles;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.System;

#endregion

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// This class extends Database for Microsoft SQL Server data sources.
    /// </summary>
    public class MsSql : Database
    {
        /// <summary>
        /// Windows service names of the default SQL Server instance and of the SQLEXPRESS named
        /// instance; DataBaseUtility and the service control methods here look them up.
        /// </summary>
        internal static readonly string MSSQLSVR = "MSSQLSERVER";
        internal static readonly string MSSQLSVREXP = "MSSQL$SQLEXPRESS";

        /// <summary>
        /// Initializes a new instance of the <see cref="MsSql"/> class with a connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public MsSql(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MsSql instance
        {
            // Each read builds a new object through DataBaseController; the cast expects the MsSQL
            // branch to return an MsSql.
            get { return (MsSql)DataBaseController.GetInstance(DatabaseType.MsSQL); }
        }

        private static string QuoteName(string name)
        {
            // Doubles every closing bracket so the name can sit inside [ ] delimiters, e.g. a]b
            // becomes a]]b; null passes through unchanged.
            return name == null ? name : name.Replace("]", "]]");
        }

        private static string QuoteValue(string value)
        {
            // Doubles single quotes so the text can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil; null passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates a <see cref="SqlParameter"/> object with the parameter name, type, message size, direction, nullablility,
        /// source column, source version, and value specified.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="dbType">One of the <see cref="SqlDbType"/> values.</param>
        /// <param name="size">The maximum size of the data within the column.</param>
        /// <param name="direction">One of the <see cref="ParameterDirection"/> values.</param>
        /// <param name="nullable">One of <see langword="true" /> or <see langword="false" />.</param>
        /// <param name="precision">The maximum number of digits used to represent the Value property.</param>
        /// <param name="scale">The number of decimal places to which Value is resolved.</param>
        /// <param name="sourceColumn">The name of the source column.</param>
        /// <param name="sourceVersion">One of the <see cref="DataRowVersion"/> values.</param>
        /// <param name="value">An <see cref="Object"/> that is the value of the parameter.</param>
        /// <returns>The newly created typed <see cref="SqlParameter"/> object.</returns>
        protected DbParameter CreateParameter(string name, SqlDbType dbType, int size,
                                              ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn,
                                              DataRowVersion sourceVersion, object value)
        {
            // Builds the bare named parameter through the base class, then sets the rest in
            // ConfigureParameter, which subclasses can override.
            SqlParameter param = CreateParameter(name) as SqlParameter;

            ConfigureParameter(param, name, dbType, size, direction, nullable,
            precision, scale, sourceColumn, sourceVersion, value);

            return param;
        }

        /// <summary>
        /// Configures the specified <see cref="SqlParameter"/> object with the parameter name, type, message size, 
        /// direction, nullablility, source column, source version, and value specified.
        /// </summary>
        /// <param name="param">The specified <see cref="SqlParameter"/> object.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="dbType">One of the <see cref="SqlDbType"/> values.</param>
        /// <param name="size">The maximum size of the data within the column.</param>
        /// <param name="direction">One of the <see cref="ParameterDirection"/> values.</param>
        /// <param name="nullable">One of <see langword="true" /> or <see langword="false" />.</param>
        /// <param name="precision">The maximum number of digits used to represent the Value property.</param>
        /// <param name="scale">The number of decimal places to which Value is resolved.</param>
        /// <param name="sourceColumn">The name of the source column.</param>
        /// <param name="sourceVersion">One of the <see cref="DataRowVersion"/> values.</param>
        /// <param name="value">An <see cref="Object"/> that is the value of the parameter.</param>
        protected virtual void ConfigureParameter(SqlParameter param, string name,
                                                  SqlDbType dbType, int size, ParameterDirection direction, bool nullable, byte precision,
                                                  byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            param.SqlDbType = dbType;
            param.Size = size;
            // A null value is stored as DBNull.Value, the form ADO.NET uses to send SQL NULL.
            param.Value = ((value != null) ? value : DBNull.Value);
            param.Direction = direction;
            param.IsNullable = nullable;
            param.SourceColumn = sourceColumn;
            param.SourceVersion = sourceVersion;
        }

        private static SqlCommand CreateSqlCommandByCommandType(CommandType commandType, string commandText)
        {
            // Only text and command type are set; the caller must attach a connection.
            SqlCommand cmd = new SqlCommand(commandText);
            cmd.CommandType = commandType;
            return cmd;
        }

        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="DbSize"></param>
        /// <param name="DbPath"></param>
        /// <returns></returns>
        public override bool DataBaseCrt(string DbName, int DbSize, string DbPath, int DbLogSize)
        {
            // The target folder is created first; if that fails, false is returned before the
            // server is contacted.
            if (!Directory.Exists(DbPath))
            {
                try { Directory.CreateDirectory(DbPath); }
                catch { return false; }
            }

            // DbPath is made to end in a backslash, so file names can be appended directly, e.g.
            // D:\db plus shop gives D:\db\shop.mdf.
            DbPath = StringUtility.StringEndWith(DbPath, "\\");
            using (DbConnection con = this.GetOpenConnection())
            {
                // Data and log files both start at 3 MB and grow by 1 MB. DbSize and DbLogSize set
                // their maximum sizes in MB. Their logical names are the database name plus _mdf
                // and _ldf, which DataBaseEdt relies on.
                StringBuilder strSqlcmd = new StringBuilder("use master ");
                strSqlcmd.Append(" create database [" + QuoteName(DbName) + "]");
                strSqlcmd.Append(" on ");
                strSqlcmd.Append(" ( ");
                strSqlcmd.Append(" name = '" + QuoteValue(DbName) + "_mdf', ");
                strSqlcmd.Append(" filename = '" + QuoteValue(DbPath) + QuoteValue(DbName) + ".mdf', ");
                strSqlcmd.Append(" size = 3MB, ");
                strSqlcmd.Append(" maxsize = " + DbSize + "MB, ");
                strSqlcmd.Append(" filegrowth = 1MB ");
                strSqlcmd.Append(" ) ");
                strSqlcmd.Append(" log on ");
                strSqlcmd.Append(" ( ");
                strSqlcmd.Append(" name = '" + QuoteValue(DbName) + "_ldf', ");
                strSqlcmd.Append(" filename = '" + QuoteValue(DbPath) + QuoteValue(DbName) + ".ldf', ");
                strSqlcmd.Append(" size = 3MB, ");
                strSqlcmd.Append(" maxsize = " + DbLogSize + "MB, ");
                strSqlcmd.Append(" filegrowth = 1MB ");
                strSqlcmd.Append(" ) ");

                try
                {
                    // Any server error, such as a database of that name already existing, is
                    // logged and turned into false.
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd.ToString());
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
                catch (Exception err)
                {
                    Logs l = new Logs();
                    l.WriteLog(LogFile.Error, err.Message);
                    return false;
                }
            }
        }

        public bool mssqlInfo(string type)
        {
            string strSqlcmd = string.Empty;
            // Only name, size and table choose a query; any other type leaves the command text
            // empty. The query runs as a non-query, so the result only tells whether it executed
            // without error.
            switch (type)
            {
                case "name":
                    strSqlcmd = string.Format("Select Name From Master.dbo.SysDataBases Where DbId=(Select Dbid From Master.dbo.SysProcesses Where Spid = @@spid)");
                    break;
                case "size":
                    strSqlcmd = string.Format("select maxsize from sysfiles");
                    break;
                case "table":
                    strSqlcmd = string.Format("select name from sysobjects where xtype='U'");
                    break;
            }
            using (DbConnection con = this.GetOpenConnection())
            {
                try
                {
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
                catch (Exception err)
                {
                    Logs l = new Logs();
                    l.WriteLog(LogFile.Error, err.Message);
                    return false;
                }
            }

        }

        /// <summary>
        /// 编辑数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="DbSize"></param>
        /// <param name="DbPath"></param>
        /// <returns></returns>
        public override bool DataBaseEdt(string DbName, string DbOldName, int DbSize, string DbPath, int DbLogSize)
        {
            // Physical file paths are read by the old name before any rename, because DB_ID is
            // looked up with DbOldName.
            DbPath = StringUtility.StringEndWith(DbPath, "\\");
            string sql = string.Format("use master \r\n SELECT * FROM sys.master_files WHERE database_id = DB_ID('{0}')", QuoteValue(DbOldName));
            ArrayList DatabaseIno = new ArrayList();
            StringBuilder strSqlcmd = new StringBuilder("use master \r\n");
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(sql);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DbDataReader dataRead = cmd.ExecuteReader();
                    while (dataRead.Read())
                    {
                        DatabaseIno.Add(dataRead["physical_name"]);
                    }
                    dataRead.Close();
                    // The logical rename happens only when the name changes; the MODIFY FILE
                    // statements below then address the database by its new name.
                    if (!DbName.Equals(DbOldName))
                    {
                        strSqlcmd.Append(string.Format("alter database [{0}]\r\n MODIFY NAME=[{1}];\r\n", QuoteName(DbOldName), QuoteName(DbName)));
                    }
                    // MODIFY FILE changes each file's logical name, maximum size and path in the
                    // catalog. The old logical names must follow the name_mdf and name_ldf pattern
                    // that DataBaseCrt creates.
                    strSqlcmd.Append(string.Format("alter database [{0}]\r\n MODIFY FILE(NAME=[{1}_mdf],NEWNAME=[{2}_mdf],MAXSIZE={3}MB,FILENAME=N'{4}{5}.mdf')"
                                                 , QuoteName(DbName), QuoteName(DbOldName), QuoteName(DbName), DbSize, QuoteValue(DbPath), QuoteValue(DbName))
                                  );
                    strSqlcmd.Append(string.Format("alter database [{0}]\r\n MODIFY FILE(NAME=[{1}_ldf],NEWNAME=[{2}_ldf],MAXSIZE={3}MB,FILENAME=N'{4}{5}.ldf')"
                                                 , QuoteName(DbName), QuoteName(DbOldName), QuoteName(DbName), DbLogSize, QuoteValue(DbPath), QuoteValue(DbName))
                                  );
                    DbCommand strComm = this.GetSqlStringCommand(strSqlcmd.ToString());
                    DbCommand strFinalcmd = PrepareCommand(strComm, con);
                    DoExecuteNonQuery(strComm);
                    // If the first recorded file is not already at the new path, the physical
                    // files are moved by hand. Entry 0 is taken as the data file and entry 1 as
                    // the log file. The service is stopped so the files are not held open, and the
                    // finally block restarts it even when a move throws.
                    if (!DatabaseIno[0].ToString().StartsWith(string.Format("{0}{1}.mdf", DbPath, DbName)))
                    {
                        // The default instance is handled if its service exists, otherwise the
                        // Express one. When StopService returns false, nothing is moved and true
                        // is still returned.
                        if (SystemService.ExistService(MSSQLSVR))
                        {
                            if (SystemService.StopService(MSSQLSVR))
                            {
                                try
                                {
                                    File.Move(DatabaseIno[0].ToString(), string.Format("{0}{1}.mdf", DbPath, DbName));
                                    File.Move(DatabaseIno[1].ToString(), string.Format("{0}{1}.ldf", DbPath, DbName));
                                }
                                finally
                                {
                                    SystemService.StartService(MSSQLSVR);
                                }
                            }
                        }
                        else if (SystemService.ExistService(MSSQLSVREXP))
                        {
                            if (SystemService.StopService(MSSQLSVREXP))
                            {
                                try
                                {
                                    File.Move(DatabaseIno[0].ToString(), string.Format("{0}{1}.mdf", DbPath, DbName));
                                    File.Move(DatabaseIno[1].ToString(), string.Format("{0}{1}.ldf", DbPath, DbName));
                                }
                                finally
                                {
                                    SystemService.StartService(MSSQLSVREXP);
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        public override bool DataBaseZip(string DbName)
        {
            // DBCC SHRINKDATABASE releases unused space from the named database's files.
            string strSqlcmd = String.Format("USE MASTER DBCC SHRINKDATABASE ([{0}])", QuoteName(DbName));
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        /// <summary>
        /// 数据库备份
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BakPath"></param>
        /// <returns></returns>
        public override bool DataBaseBak(string DbName, string BakPath, bool reName)
        {
            try
            {
                // Without reName, BakPath is a folder and the file name comes from
                // dbNameCrtByDate. With reName, BakPath is the full backup file path.
                if (!reName)
                {
                    BakPath = StringUtility.StringEndWith(BakPath, "\\");
                }
                string strSqlcmd = string.Empty;
                if (!reName)
                {
                    // WITH FORMAT writes a new media header, so an existing backup file at that
                    // path is overwritten rather than appended to.
                    strSqlcmd = string.Format("use master BACKUP DATABASE [{0}] TO DISK='{1}{2}.bak' WITH FORMAT;", QuoteName(DbName), QuoteValue(BakPath), QuoteValue(dbNameCrtByDate(DbName)));
                }
                else
                {
                    strSqlcmd = string.Format("use master BACKUP DATABASE [{0}] TO DISK='{1}' WITH FORMAT;", QuoteName(DbName), QuoteValue(BakPath));
                }

                using (DbConnection con = this.GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch(Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        /// <summary>
        /// 附加数据区库
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public override bool AttachDatabase(string dbPath, string dbName)
        {
            dbPath = StringUtility.StringEndWith(dbPath, "\\");
            using (DbConnection con = this.GetOpenConnection())
            {
                StringBuilder strSqlcmd = new StringBuilder("use master \r\n");
                strSqlcmd.Append("Create Database [" + QuoteName(dbName) + "] on \r\n");
                strSqlcmd.Append("(");
                // Only the primary .mdf, named after the database, is listed in the FOR ATTACH
                // clause.
                strSqlcmd.Append("FILENAME ='" + QuoteValue(dbPath) + QuoteValue(dbName) + ".mdf'");
                strSqlcmd.Append(")FOR ATTACH");
                try
                {
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd.ToString());
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
                catch (Exception err)
                {
                    Logs l = new Logs();
                    l.WriteLog(LogFile.Error, err.Message);
                    return false;
                }
            }
        }


        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BakPath"></param>
        /// <returns></returns>
        public override bool DataBaseRecover(string DbName, string BakPath)
        {
            try
            {
                // A restore needs exclusive access. So first every session connected to the target
                // database is killed through a cursor over sysprocesses, and then RESTORE ... WITH
                // REPLACE overwrites the existing database.
                string strSqlcmd = string.Format("use master RESTORE DATABASE [{0}] FROM DISK='{1}' WITH REPLACE ", QuoteName(DbName), QuoteValue(BakPath));
                using (DbConnection con = this.GetOpenConnection())
                {
                    StringBuilder strbuilcmd = new StringBuilder("use master\r\n");
                    strbuilcmd.Append("declare @spid int\r\n");
                    strbuilcmd.Append("declare @killcmd varchar(30)\r\n");
                    strbuilcmd.Append("declare getspid SCROLL cursor for \r\n");
                    strbuilcmd.Append("select spid from sysprocesses where dbid in (select dbid from sysdatabases where name=N'" + QuoteValue(DbName) + "')\r\n");
                    strbuilcmd.Append("open getspid\r\n");
                    strbuilcmd.Append("fetch next from getspid into @spid\r\n");
                    strbuilcmd.Append("while @@fetch_status<>-1 \r\n");
                    strbuilcmd.Append("begin\r\n");
                    // Each spid becomes a dynamic KILL statement, e.g. spid 57 gives kill 57.
                    strbuilcmd.Append("set @killcmd='kill '+cast(@spid as varchar(10))\r\n");
                    strbuilcmd.Append("exec(@killcmd)\r\n");
                    strbuilcmd.Append("fetch next from getspid into @spid\r\n");
                    strbuilcmd.Append("end\r\n");
                    strbuilcmd.Append("close getspid \r\n");
                    strbuilcmd.Append("deallocate getspid");
                    DbCommand strKillspidcmd = this.GetSqlStringCommand(strbuilcmd.ToString());
                    DbCommand killExec = PrepareCommand(strKillspidcmd, con);
                    DoExecuteNonQuery(strKillspidcmd);
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd);
                    DbCommand strfinalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        /// <summary>
        /// 执行SQL文件
        /// </summary>
        /// <param name="SqlFile"></param>
        /// <returns></returns>
        public override int ExecSqlStr(string SqlFile)
        {
            // Splits the script on lines that read GO (any case, surrounding spaces ignored). Each
            // batch runs on the same command and connection, because GO is a client-side separator
            // that the server does not accept.
            FileStream fs = new FileStream(SqlFile, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            StringBuilder sb = new StringBuilder();
            string strRead = " ";
            using (sr)
            using (DbConnection con = this.GetOpenConnection())
            {
                try
                {
                    DbCommand cmd = dbProviderFactory.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    DbCommand cmdText = PrepareCommand(cmd, con);
                    int iSplitCount = 0;
                    while ((strRead = sr.ReadLine()) != null)
                    {
                        if (strRead.Trim().ToUpper() != "GO")
                        {
                            sb.AppendLine(strRead);
                        }
                        else
                        {
                            cmd.CommandText = sb.ToString();
                            DoExecuteNonQuery(cmd);
                            sb.Remove(0, sb.Length);
                            iSplitCount++;
                        }
                    }
                    // The last batch runs if text remains after the final GO, or if the file had
                    // no GO at all. Example: lines A, GO, B run A then B; lines A, GO run only A.
                    if (iSplitCount == 0 || sb.ToString().Trim().Length > 0)
                    {
                        cmd.CommandText = sb.ToString();
                        DoExecuteNonQuery(cmd);
                    }
                    // Returns 1 on success and -1 on any error; batches that ran before a failing
                    // one stay executed.
                    return 1;
                }
                catch (Exception err)
                {
                    Logs l = new Logs();
                    l.WriteLog(LogFile.Error, err.Message); ;
                    return -1;
                }
            }
        }

        /// <summary>
        /// 删除数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public override bool DataBaseDel(string DbName)
        {
            // DROP DATABASE fails while other sessions use the database; the error is logged and
            // false returned.
            string strSqlcmd = string.Format("use master DROP DATABASE [{0}] ", QuoteName(DbName));
            try
            {
                using (DbConnection con = this.GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(strSqlcmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        public override bool DataBaseExists(string DbName)
        {
            // Counts rows in sysdatabases with that name; Convert.ToBoolean turns 1 into true and
            // 0 into false.
            string sqlStr = string.Format("select count(*) from sysdatabases where name=N'{0}'", QuoteValue(DbName));
            try
            {
                using (DbConnection con = GetOpenConnection())
                {
                    DbCommand cmd = this.dbProviderFactory.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlStr;
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    return Convert.ToBoolean(cmd.ExecuteScalar());
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        /// <summary>
        /// 创建数据库用户
        /// </summary>
        /// <param name="User"></param>
        /// <param name="Pwd"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public override bool DataBaseUserCrt(string User, string Pwd, string dbName)
        {
            // The three steps run in order (login, database access, db_owner role) and stop at the
            // first failure; earlier steps are not undone.
            if (LoginUserCrt(User, Pwd, dbName))
            {
                if (execUser(dbName, User))
                {
                    if (GrantUser(dbName,User))
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }
        public bool LoginUserCrt(string User, string Pwd, string dbName)
        {
            // sp_addlogin takes login name, password and default database, in that order.
            string strCmd = string.Format("exec sp_addlogin '{0}','{1}','{2}'", QuoteValue(User), QuoteValue(Pwd), QuoteValue(dbName));
            try
            {
                using (DbConnection con = GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(strCmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        public bool UserCrt(string User)
        {
            // The database user gets the same name as its login.
            string strCmd = string.Format("create user [{0}] for login [{1}]", QuoteName(User), QuoteName(User));
            try
            {
                using (DbConnection con = GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(strCmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        public bool execUser(string dbName, string User)
        {
            // The use statement switches the batch to dbName; sp_grantdbaccess then gives the
            // login access there under the same user name.
            string strCmd = string.Format("use [{0}] exec sp_grantdbaccess '{1}'", QuoteName(dbName), QuoteValue(User));
            try
            {
                using (DbConnection con = GetOpenConnection())
                {
                    DbCommand cmd = this.GetSqlStringCommand(strCmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        public bool GrantUser(string dbName, string User)
        {
            // Membership in db_owner gives the user full rights inside that one database.
            string strCmd = string.Format("use [{0}] EXEC sp_addrolemember N'db_owner', N'{1}'", QuoteName(dbName), QuoteValue(User));
            try
            {
                using (DbConnection con = GetOpenConnection())
                {
                    DbCommand cmd = GetSqlStringCommand(strCmd);
                    DbCommand finalCommand = PrepareCommand(cmd, con);
                    DoExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception err)
            {
                Logs l = new Logs();
                l.WriteLog(LogFile.Error, err.Message);
                return false;
            }
        }

        public override bool DatabaseStatus(bool IsRun)
        {
            // IsRun true starts the service and false stops it. The default instance's service
            // takes priority, and the Express service is used only when the default does not
            // exist. False is returned when neither exists.
            if (SystemService.ExistService(MSSQLSVR))
            {
                if (!IsRun)
                {
                    return SystemService.StopService(MSSQLSVR);
                }
                else
                {
                    return SystemService.StartService(MSSQLSVR);
                }
            }
            else if (SystemService.ExistService(MSSQLSVREXP))
            {
                if (!IsRun)
                {
                    return SystemService.StopService(MSSQLSVREXP);
                }
                else
                {
                    return SystemService.StartService(MSSQLSVREXP);
                }
            }
            else
            {
                return false;
            }
        }

        //获取所有的数据库名称
        public override DataSet Databases()
        {
            // The four system databases are left out, so only user databases are listed.
            return DoExecSql("select name from sysdatabases where name not in ('master','model','msdb','tempdb')");
        }

        public static bool AutoDbCrt(DatabaseType dbType, string SiteName, string dbName, string dbUser, string dbPwd)
        {
            bool isSuccess = false;
            try
            {
                XmlDocument xmlDoc = null;
                // Site.xml is resolved against the current working directory; a missing file is
                // first created with an empty SiteConfig root.
                if (File.Exists("Site.xml"))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load("Site.xml");
                }
                else
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.InnerXml = "<SiteConfig></SiteConfig>";
                    xmlDoc.Save("Site.xml");
                }
                //定位到SiteConfig节点
                XmlNode nodeSiteConfig = xmlDoc.SelectSingleNode("/SiteConfig");
                //创建SiteDatabase节点
                XmlElement eltBufferByte = xmlDoc.CreateElement("SiteDatabase");
                // Each call appends a new SiteDatabase element, even when one with the same
                // SiteName already exists.
                eltBufferByte.SetAttribute("SiteName", SiteName);
                eltBufferByte.SetAttribute("DbType", dbType.ToString());
                eltBufferByte.SetAttribute("DbName", dbName);
                eltBufferByte.SetAttribute("DbUser", dbUser);
                eltBufferByte.SetAttribute("DbPwd", dbPwd);
                nodeSiteConfig.AppendChild(eltBufferByte);
                xmlDoc.Save("Site.xml");
                isSuccess = true;
            }
            catch
            {
                // Any file or XML error yields false.
                isSuccess = false;
            }
            return isSuccess;
        }

        public static bool GetDbInfo(DatabaseType type, string SiteName)
        {
            bool isSuccess = false;
            string dbType = string.Empty;
            string dbName = string.Empty;
            string dbUser = string.Empty;
            string dbPwd = string.Empty;
            try
            {
                XmlDocument xmlDoc = null;
                if (File.Exists("Site.xml"))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load("Site.xml");
                    // Selects the first SiteDatabase whose SiteName equals the argument. True is
                    // returned only when one is found and all four attributes exist; a missing
                    // attribute throws, which the catch turns into false.
                    XmlNode XmlTest = xmlDoc.SelectSingleNode("/SiteConfig/SiteDatabase[@SiteName='" + SiteName + "']");
                    if (XmlTest != null)
                    {
                        dbType = XmlTest.Attributes["DbType"].Value;
                        dbName = XmlTest.Attributes["DbName"].Value;
                        dbUser = XmlTest.Attributes["DbUser"].Value;
                        dbPwd = XmlTest.Attributes["DbPwd"].Value;
                        isSuccess = true;
                    }
                }
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        public override bool ModifyDBPassword(string userName, string password)
        {
            // Sets the login's password in master. The result is true when DoExecuteNonQuery
            // reports a nonzero count. Unlike the other operations, exceptions here reach the
            // caller.
            string strCmd = string.Format("use master;alter login [{0}] with password=N'{1}'", QuoteName(userName), QuoteValue(password));
            using (DbConnection con = this.GetOpenConnection())
            {
                DbCommand cmd = this.GetSqlStringCommand(strCmd);
                DbCommand finalCommand = PrepareCommand(cmd, con);
                if (DoExecuteNonQuery(cmd) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
