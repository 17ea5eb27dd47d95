/*
 * Runs SQL against a Microsoft SQL Server database and returns affected-row counts, first-cell
 * integers, readers, tables or data sets. Instance gives each thread its own manager and rebuilds
 * its connection string on every access from the static DBName and the server name from
 * DataBaseUtility. The Connection property opens, reopens or retargets the manager's single
 * SqlConnection before each command uses it. Every query method builds its command on that same
 * connection, so calls on one manager share one open connection. ExecSqlStr splits a script file
 * at GO lines and feeds each batch through ExecuteCommand.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MSSQL数据库操作
    /// </summary>
    public class SqlManager
    {
        /// <summary>
        /// Target for new connections; Connection compares the live connection's string against it
        /// and reconnects when they differ.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Static and not thread-local, unlike instance, so setting DBName on one thread changes
        /// the catalog that every thread's next Instance access points at.
        /// </summary>
        private static string _DBName;
        /// <summary>
        /// ThreadStatic gives each thread its own cached manager, so threads reaching the database
        /// through Instance never share a SqlConnection.
        /// </summary>
        [ThreadStatic]
        private static SqlManager instance;
        /// <summary>
        /// Opened lazily by Connection and kept open between calls; within this class only
        /// Connection closes it, and only to reopen it.
        /// </summary>
        private SqlConnection connection;
        public SqlManager(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// 数据库代码连接对象
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// 连接数据库名
        /// </summary>
        public static string DBName
        {
            get { return _DBName; }
            set { _DBName = value; }
        }

        public static SqlManager Instance
        {
            get
            {
                // Each thread keeps one manager, so its connection is reused (and reopened by
                // Connection when DBName changes) instead of a new one per access. DBName is
                // spliced in as is: server srv with DBName Shop gives "Data Source=srv;Initial
                // Catalog=Shop;Integrated Security=True".
                string connectionString = string.Format("Data Source={0};Initial Catalog=" + DBName + ";Integrated Security=True", DataBaseUtility.GetMSSQLSVREXPInstanceName());
                // The first access on a thread creates the manager. Later accesses reuse it, but
                // the assignment below still overwrites ConnectionString each time, so a changed
                // DBName or server takes effect on the next Connection read.
                if (instance == null)
                {
                    instance = new SqlManager(connectionString);
                }
                instance.ConnectionString = connectionString;
                return instance;
            }
        }


        /// <summary>
        /// 数据库连接对象
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                // Cases are checked in order. A missing or closed connection is replaced by a
                // fresh SqlConnection opened on connectionString, and a broken one is closed and
                // reopened in place. Any other state passes through to the string check below.
                if (connection == null)
                {
                    connection = new SqlConnection(connectionString);
                    connection.Open();
                }
                else if (connection.State == ConnectionState.Closed)
                {
                    connection = new SqlConnection(connectionString);
                    connection.Open();
                }
                else if (connection.State == ConnectionState.Broken)
                {
                    connection.Close();
                    connection.Open();
                }
                // This check runs after the branches above, so a connection just opened with the
                // current string matches and skips it. Example: the connection is open on catalog
                // Shop and DBName becomes Logs; the next Instance read rewrites ConnectionString,
                // and this block closes the connection, switches it to Initial Catalog=Logs and
                // reopens it.
                if (!connection.ConnectionString.Equals(ConnectionString))
                {
                    connection.Close();
                    connection.ConnectionString = ConnectionString;
                    connection.Open();
                }
                return connection;
            }
        }

        /// <summary>
        /// 执行sql语句,并返回影响的行数
        /// </summary>
        /// <param name="safeSql"></param>
        /// <returns></returns>
        public int ExecuteCommand(string safeSql)
        {
            try
            {
                // Disposing the command when the block ends leaves the shared connection open for
                // later calls.
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    int result = command.ExecuteNonQuery();
                    return result;
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught and rethrown; other errors, such as an
                // InvalidOperationException raised while opening the connection, pass through
                // unchanged.
                throw ex;
            }

        }

        /// <summary>
        /// Sql语句，参数集合
        /// </summary>
        /// <param name="safeSql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public int ExecuteCommand(string safeSql, params SqlParameter[] values)
        {
            try
            {
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    // AddRange attaches the caller's own parameter objects, and disposing the
                    // command does not detach them. Passing the same SqlParameter instances to a
                    // second call therefore throws, so each call needs fresh parameters.
                    command.Parameters.AddRange(values);
                    return command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// With CommandType.StoredProcedure, safeSql is the procedure name and values are its
        /// arguments; with CommandType.Text this behaves like the overload above.
        /// </summary>
        public int ExecuteCommand(string safeSql, CommandType type, params SqlParameter[] values)
        {
            try
            {
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    command.CommandType = type;
                    command.Parameters.AddRange(values);
                    return command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        public int ExecuteCommand(string safeSql, CommandType type, int index)
        {
            try
            {
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    command.CommandType = type;
                    var p = new SqlParameter("@rid", SqlDbType.Int);
                    p.Value = index;
                    command.Parameters.Add(p);
                    return command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 返回SQL语句的首行首列
        /// </summary>
        /// <param name="safeSql"></param>
        /// <returns></returns>
        public int GetScalar(string safeSql)
        {
            try
            {
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    // ExecuteScalar returns null for an empty result set, and Convert.ToInt32 maps
                    // that to 0. A NULL first cell comes back as DBNull and throws
                    // InvalidCastException, a value outside int range throws OverflowException,
                    // and a decimal 2.5 becomes 2 by banker's rounding.
                    var result = Convert.ToInt32(command.ExecuteScalar());
                    return result;
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        public int GetScalar(string sql, params SqlParameter[] values)
        {
            try
            {
                using (var command = new SqlCommand(sql, Connection))
                {
                    command.Parameters.AddRange(values);
                    var result = Convert.ToInt32(command.ExecuteScalar());
                    return result;
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        public int GetScalar(string sql, CommandType type, params SqlParameter[] values)
        {
            try
            {
                using (var command = new SqlCommand(sql, Connection))
                {
                    command.CommandType = type;
                    command.Parameters.AddRange(values);
                    var result = Convert.ToInt32(command.ExecuteScalar());
                    return result;
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        public SqlDataReader GetReader(string safeSql)
        {
            try
            {
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    // The returned reader holds the shared connection until the caller closes it.
                    // Unless the connection string enables MARS, the caller must close the reader
                    // before sending another command through this manager.
                    var reader = command.ExecuteReader();
                    return reader;
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        public SqlDataReader GetReader(string sql, params SqlParameter[] values)
        {
            try
            {
                using (var command = new SqlCommand(sql, Connection))
                {
                    command.Parameters.AddRange(values);
                    var reader = command.ExecuteReader();
                    return reader;
                }
            }
            catch (SqlException)
            {
                throw;
            }
        }

        public SqlDataReader GetReader(string safeSql, CommandType cmdType, params SqlParameter[] values)
        {
            try
            {
                using (var command = new SqlCommand(safeSql, Connection))
                {
                    command.CommandType = cmdType;
                    command.Parameters.AddRange(values);
                    var reader = command.ExecuteReader();
                    return reader;
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        public DataTable GetDataTable(string safeSql)
        {
            var ds = new DataSet();
            var cmd = new SqlCommand(safeSql, Connection);
            var sda = new SqlDataAdapter(cmd);
            // Fill leaves an already open connection open and puts the first result set in
            // Tables[0]. A statement that returns no result set leaves the DataSet empty, and the
            // index below then throws.
            sda.Fill(ds);
            return ds.Tables[0];
        }
        public bool MssqlUserExist(string Uname)
        {
            bool result = false;
            // Loads every SQL Server login and compares names in memory with ordinal,
            // case-sensitive string equality, so "SA" does not match "sa". An empty login list
            // returns false.
            DataTable dt = GetDataTable("select * from dbo.syslogins");
            foreach (DataRow dr in dt.Rows)
            {
                if (Uname == dr["name"].ToString())
                {
                    result = true;
                    break;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        public DataTable GetDataTable(string sql, params SqlParameter[] values)
        {
            var ds = new DataSet();
            var cmd = new SqlCommand(sql, Connection);
            cmd.Parameters.AddRange(values);
            var sda = new SqlDataAdapter(cmd);
            sda.Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// Keeps every result set: a batch with two SELECT statements fills Tables[0] and
        /// Tables[1].
        /// </summary>
        public DataSet GetDataSet(string safeSql)
        {
            var ds = new DataSet();
            var cmd = new SqlCommand(safeSql, Connection);
            var sda = new SqlDataAdapter(cmd);
            sda.Fill(ds);
            return ds;
        }

        public DataSet GetDataSet(string sql, params SqlParameter[] values)
        {
            var ds = new DataSet();
            var cmd = new SqlCommand(sql, Connection);
            cmd.Parameters.AddRange(values);
            var sda = new SqlDataAdapter(cmd);
            sda.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 执行SQl脚本
        /// </summary>
        /// <param name="SqlFile">SQL文件地址</param>
        public int ExecSqlStr(string SqlFile)
        {
            // FileMode.Open requires an existing file. A missing file throws here, before the try,
            // so the error reaches the caller instead of being logged and turned into -1.
            FileStream fs = new FileStream(SqlFile, FileMode.Open);
            // Reads with the default UTF-8 decoding and byte-order-mark detection.
            StreamReader m_streamReader = new StreamReader(fs);

            //整体SQL绑定成一个字符串，带格式
            StringBuilder m_strBuild = new StringBuilder();

            //逐行读取
            string strLine = " ";

            //执行SQL语句
            string strSQLCmd = "";

            //记录GO的使用次数
            int iWhereNum = 0;
            try
            {
                while ((strLine = m_streamReader.ReadLine()) != null)
                {
                    // A separator is a line whose trimmed, upper-cased text is exactly GO. "go"
                    // and "  Go " therefore split batches, while "GO 5" or "GO -- end" stay in the
                    // batch text.
                    if (strLine.Trim().ToUpper() != "GO")
                    {
                        m_strBuild.AppendLine(strLine);
                    }
                    else
                    {
                        strSQLCmd = m_strBuild.ToString();
                        // Each batch runs as soon as its GO is read, so earlier batches stay
                        // applied if a later one fails, and the first failure ends the loop
                        // through the catch.
                        ExecuteCommand(strSQLCmd);
                        // Clearing the builder keeps batches apart; without it, the second GO
                        // would run the first batch again together with the second.
                        m_strBuild.Remove(0, m_strBuild.Length);
                        iWhereNum++;
                    }
                }
                // A file with no GO line at all runs as one single batch; text after the last GO
                // runs as a final batch.
                if (iWhereNum == 0 || m_strBuild.ToString().Trim().Length > 0)
                {
                    strSQLCmd = m_strBuild.ToString();
                    ExecuteCommand(strSQLCmd);
                }
                // Returns 1 when every batch ran. Returns -1 after logging only the exception
                // message, which does not say which batch failed.
                return 1;
            }
            catch (Exception ex)
            {
                Knight.Core.System.Logs log = new Knight.Core.System.Logs();
                log.WriteLog(Knight.Core.System.LogFile.Error, ex.Message);
                return -1;
            }
            finally
            {
                // Closing the reader also closes the FileStream under it.
                m_streamReader.Close();
            }
        }
    }
}
