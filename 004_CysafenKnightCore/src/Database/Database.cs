using System;
using System.Data;
using System.Data.Common;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库管理抽象类
    /// </summary>
    public abstract class Database
    {
        /// <summary>
        /// 数据库命令提供者
        /// </summary>
        protected readonly DbProviderFactory dbProviderFactory;
        /// <summary>
        /// 数据库连接串执行类
        /// </summary>
        protected readonly ConnectionString connectionString;
        /// <summary>
        /// These are comma-separated keyword lists handed to ConnectionString along with the raw
        /// text, for the server, user and password parts.
        /// </summary>
        private readonly string Server = "location=,server=,data source=";
        private readonly string UserName = "user id=,uid=";
        private readonly string Password = "password=,pwd";

        /// <summary>
        /// 重设数据库账号
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public abstract Boolean ModifyDBPassword(string userName, string password);
        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="DbName">库名</param>
        /// <param name="DbSize">大小（MB）</param>
        /// <param name="DbPath">位置</param>
        /// <param name="DbLogSize">LOG（MB）</param>
        /// <returns></returns>
        public abstract bool DataBaseCrt(string DbName, int DbSize, string DbPath, int DbLogSize);

        /// <summary>
        /// 编辑数据库
        /// </summary>
        /// <param name="DbName">库名</param>
        /// <param name="DbOldName">源库名</param>
        /// <param name="DbSize">大小（MB）</param>
        /// <param name="DbPath">位置</param>
        /// <param name="DbLogSize">LOG（MB）</param>
        /// <returns></returns>
        public abstract bool DataBaseEdt(string DbName, string DbOldName, int DbSize, string DbPath, int DbLogSize);

        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public abstract bool DataBaseZip(string DbName);

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="DbName">库名</param>
        /// <param name="BakPath">备份到哪（路径+库名）</param>
        /// <param name="reName">是否日期重命名</param>
        /// <returns></returns>
        public abstract bool DataBaseBak(string DbName, string BakPath, bool reName);

        /// <summary>
        /// 分离数据库
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public abstract bool AttachDatabase(string dbPath, string dbName);

        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BakPath">备份的数据库路径文件名</param>
        /// <returns></returns>
        public abstract bool DataBaseRecover(string DbName, string BakPath);

        /// <summary>
        /// 删除数据库
        /// </summary>
        /// <param name="DbName">库名</param>
        /// <returns></returns>
        public abstract bool DataBaseDel(string DbName);

        /// <summary>
        /// 判断数据库是否存在
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public abstract bool DataBaseExists(string DbName);

        /// <summary>
        /// 创建数据库用户
        /// </summary>
        /// <param name="User">账号</param>
        /// <param name="Pwd">密码</param>
        /// <param name="dbName">库名</param>
        /// <returns></returns>
        public abstract bool DataBaseUserCrt(string User, string Pwd, string dbName);

        /// <summary>
        /// 停转服务
        /// </summary>
        /// <param name="IsRun">停启</param>
        /// <returns></returns>
        public abstract bool DatabaseStatus(bool IsRun);

        /// <summary>
        /// 获取数据库列表
        /// </summary>
        /// <returns></returns>
        public abstract DataSet Databases();
        /// <summary>
        /// 构造函数_ 初始化数据库提供者及连接字符串
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="dbProviderFactory">数据库访问提供者</param>
        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            // An empty string is rejected as well as null, and both raise ArgumentNullException.
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }

            if (dbProviderFactory == null)
            {
                throw new ArgumentNullException("dbProviderFactory");
            }

            // The raw text is kept only inside this wrapper. Connections use its ToString result
            // through the ConnectionString property.
            this.connectionString = new ConnectionString(connectionString, UserName, Password, Server);
            this.dbProviderFactory = dbProviderFactory;
        }

        /// <summary>
        /// 获取数据库连接字符串（数据库连接串的类实例）
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString.ToString(); }
        }

        /// <summary>
        /// 根据程序命令提供者创建数据库对象
        /// </summary>
        /// <returns></returns>
        public virtual DbConnection CreateConnection()
        {
            // Each call returns a new, unopened connection, and the caller owns its disposal.
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }

        /// <summary>
        /// 创建参数对象
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="size">参数大小</param>
        /// <param name="direction">参数输入输出类型</param>
        /// <param name="nullable">参数是否允许为空</param>
        /// <param name="precision">参数有效位数</param>
        /// <param name="scale">参数小数位</param>
        /// <param name="sourceColumn">源列</param>
        /// <param name="sourceVersion">源列版本</param>
        /// <param name="value">参数值</param>
        /// <returns></returns>
        protected DbParameter CreateParameter(string name, DbType dbType, int size, ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            // The name goes through BuildParameterName, so a subclass can add a provider prefix
            // before the other settings are applied.
            DbParameter param = CreateParameter(name);
            ConfigureParameter(param, name, dbType, size, direction, nullable, precision, scale, sourceColumn, sourceVersion, value);
            return param;
        }

        /// <summary>
        /// 在命令中追加参数
        /// </summary>
        /// <param name="param"></param>
        /// <param name="name"></param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        /// <param name="direction"></param>
        /// <param name="nullable"></param>
        /// <param name="precision"></param>
        /// <param name="scale"></param>
        /// <param name="sourceColumn"></param>
        /// <param name="sourceVersion"></param>
        /// <param name="value"></param>
        protected virtual void ConfigureParameter(DbParameter param, string name, DbType dbType, int size, ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            param.DbType = dbType;
            param.Size = size;
            // A null value is sent as DBNull.Value, the ADO.NET form of SQL NULL.
            param.Value = value ?? DBNull.Value;
            param.Direction = direction;
            param.IsNullable = nullable;
            param.SourceColumn = sourceColumn;
            param.SourceVersion = sourceVersion;
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected DbParameter CreateParameter(string name)
        {
            DbParameter param = dbProviderFactory.CreateParameter();
            // Derived classes control the final parameter name through BuildParameterName.
            param.ParameterName = BuildParameterName(name);
            return param;
        }

        /// <summary>
        /// 创建命令对象
        /// </summary>
        /// <param name="commandType">命令类型</param>
        /// <param name="commandText">命令文本</param>
        private DbCommand CreateCommandByCommandType(CommandType commandType, string commandText)
        {
            DbCommand dbCommand = dbProviderFactory.CreateCommand();
            dbCommand.CommandType = commandType;
            dbCommand.CommandText = commandText;
            return dbCommand;
        }
        /// <summary>
        /// 参数名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string BuildParameterName(string name)
        {
            // The base returns the name unchanged, so "id" stays "id"; overrides may add a prefix
            // such as "@".
            return name;
        }

        /// <summary>
        /// PrepareCommand
        /// </summary>
        /// <param name="command"></param>
        /// <param name="connection"></param>
        protected static DbCommand PrepareCommand(DbCommand command, DbConnection connection)
        {
            // Both arguments are checked before anything is assigned, so a bad call leaves the
            // command untouched.
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            // The same command instance is returned, bound to the given connection.
            command.Connection = connection;
            return command;
        }

        /// <summary>
        /// 获取字符串（Sql）命令对象
        /// </summary>
        /// <param name="query">命令文本</param>
        public DbCommand GetSqlStringCommand(string query)
        {
            // An empty query is rejected as well as null.
            if (String.IsNullOrEmpty(query)) throw new ArgumentNullException("query");
            return CreateCommandByCommandType(CommandType.Text, query);
        }

        /// <summary>
        /// 获取打开连接
        /// </summary>
        internal DbConnection GetOpenConnection()
        {
            DbConnection connection = null;
            try
            {
                connection = CreateConnection();
                connection.Open();
            }
            catch
            {
                // If CreateConnection itself threw, connection is still null and there is nothing
                // to close.
                if (connection != null)
                {
                    connection.Close();
                }
                Logs MyLog = new Logs();
                MyLog.WriteLog(LogFile.Error, "Can not connect to the database service,please check your connection string for the database!");
                // The provider's exception is replaced, so callers see only this message. The
                // cause goes to the error log only as the fixed text above.
                throw new Exception("无法连接到当前的数据库服务，请检查当前的连接设置！");
            }
            // The connection is returned open, and the caller must dispose it, as the using blocks
            // below do.
            return connection;
        }

        /// <summary>
        /// 返回数据库提供者的数据访问组件
        /// </summary>
        /// <returns></returns>
        protected DbDataAdapter GetDataAdapter()
        {
            DbDataAdapter dataAdapter = dbProviderFactory.CreateDataAdapter();
            return dataAdapter;
        }

        /// <summary>
        /// 直接执行SQL语句获得一个数据集
        /// </summary>
        /// <param name="SqlQuery"></param>
        /// <returns></returns>
        public virtual DataSet DoExecSql(string SqlQuery)
        {
            DataSet ds = new DataSet();
            // The using block closes the connection even when Fill throws.
            using (DbConnection connection = GetOpenConnection())
            {
                using (DbDataAdapter dataAdapter = GetDataAdapter())
                {
                    DbCommand command = GetSqlStringCommand(SqlQuery);
                    PrepareCommand(command, connection);
                    dataAdapter.SelectCommand = command;
                    // Fill leaves an already open connection open. The enclosing using closes it.
                    dataAdapter.Fill(ds);
                    return ds;
                }
            }
        }
        /// <summary>
        /// 执行一次性SQL语句
        /// </summary>
        /// <param name="SqlQuery"></param>
        /// <returns></returns>
        public int ExecQuery(string SqlQuery)
        {
            // Any failure, including a failed connect, becomes -1. Success returns 1 whatever the
            // number of rows affected.
            try
            {
                using (DbConnection connection = GetOpenConnection())
                {
                    DbCommand command = GetSqlStringCommand(SqlQuery);
                    PrepareCommand(command, connection);
                    command.ExecuteNonQuery();
                    return 1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 直接执行SQL语句返回受影响的行数
        /// </summary>
        /// <param name="SqlQuery"></param>
        /// <returns></returns>
        public virtual int ExecSqlStr(string SqlQuery)
        {
            using (DbConnection connection = GetOpenConnection())
            {
                DbCommand command = GetSqlStringCommand(SqlQuery);
                PrepareCommand(command, connection);
                // This returns the provider's count. For statements other than INSERT, UPDATE and
                // DELETE it is usually -1.
                return DoExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 使用命令对象执行非查询方法
        /// </summary>
        /// <param name="command">命令对象</param>
        protected int DoExecuteNonQuery(DbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            DateTime timestamp = DateTime.Now;
            int result = command.ExecuteNonQuery();
            return result;
        }

        /// <summary>
        /// 返回数据库备份名称
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        protected string dbNameCrtByDate(string dbName)
        {
            // Month and day are padded to two digits, so the suffix is always eight digits in
            // year-month-day order. Month 3, day 5 give "0305" after the year.
            string dbCrtDate = Convert.ToString(DateTime.Now.Year) + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00");
            return string.Format("{0}{1}{2}", dbName, "-", dbCrtDate);
        }
    }
}
