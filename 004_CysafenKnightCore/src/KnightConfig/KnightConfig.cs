/*
 * Reads and writes the application's settings in a local SQLite database through the static
 * SqliteHelper, turning table rows into model objects and model objects into statements.
 * KnightConfig groups the work by table: environment software and key/value settings, the MySQL
 * connection record, timed backup jobs, remote backup jobs, and security strategy logs. Each write
 * returns true only when SqliteHelper.ExecSql gives a result above zero, so an update or delete
 * that matches no row reads as false. Lookups return null, not an empty list or object, when no
 * row matches. The class holds no fields, so every call goes to the database, and GetDBStr builds
 * a MySQL connection string from the record that GetDbConfigInfo loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Cysafen.Knight.Core.KnightConfig
{
    /// <summary>
    /// Knight配置访问类
    /// </summary>
    public class KnightConfig
    {

        #region 网站生成

        /// <summary>
        /// Looks up the first EnvironmentSoftList row whose SoftName equals softName exactly and
        /// maps it to a model. Returns null when the query yields no table or no row, so callers
        /// must check before use.
        /// </summary>
        public EnvironmentSoftListInfo GetEnvironmentSoft(string softName)
        {
            // Stays null unless a row is found; that null is the only not-found signal the caller
            // gets.
            EnvironmentSoftListInfo model = null;
            // The name is embedded as a quoted literal after EscapeSql, so a name like it's
            // becomes 'it''s' in the WHERE clause, and LIMIT 1 keeps only the first match.
            DataTable dt = SqliteHelper.GetTable(@"SELECT Id,SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments FROM EnvironmentSoftList WHERE SoftName='" + EscapeSql(softName) + "' LIMIT 1");
            if (dt != null && dt.Rows.Count > 0)
            {
                model = new EnvironmentSoftListInfo();
                DataRow dr = dt.Rows[0];
                // Id is parsed from the column's text; -1 is used only when the indexer itself
                // returns null.
                model.Id = dr["Id"] != null ? Int32.Parse(dr["Id"].ToString()) : -1;
                model.SoftName = dr["SoftName"] != null ? dr["SoftName"].ToString() : string.Empty;
                model.SoftUrl = dr["SoftUrl"] != null ? dr["SoftUrl"].ToString() : string.Empty;
                model.SoftVersion = dr["SoftVersion"] != null ? dr["SoftVersion"].ToString() : string.Empty;
                model.SoftInstallType = dr["SoftInstallType"] != null ? dr["SoftInstallType"].ToString() : string.Empty;
                model.SoftInstallArguments = dr["SoftInstallArguments"] != null ? dr["SoftInstallArguments"].ToString() : string.Empty;
            }
            return model;
        }

        /// <summary>
        /// Adds one EnvironmentSoftList row from the model, storing null strings as empty text, and
        /// returns false on a non-positive ExecSql result.
        /// </summary>
        public bool InsertEnvironmentSoft(EnvironmentSoftListInfo model)
        {
            // SoftInstallArguments is written as an empty literal whatever the model carries, so a
            // value set on model.SoftInstallArguments is not stored by this insert.
            string sqlstr = "INSERT INTO EnvironmentSoftList(SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments) VALUES(@SoftName,@SoftUrl,@SoftVersion,@SoftInstallType,'')";

            // Id is not in the column list, so the model's Id is ignored here.
            SQLiteParameter[] parameters = {
                    new SQLiteParameter("@SoftName", model.SoftName ?? string.Empty),
                    new SQLiteParameter("@SoftUrl", model.SoftUrl ?? string.Empty),
                    new SQLiteParameter("@SoftVersion", model.SoftVersion ?? string.Empty),
                    new SQLiteParameter("@SoftInstallType", model.SoftInstallType ?? string.Empty)
                    };
            if (SqliteHelper.ExecSql(sqlstr, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

         /// <summary>
         /// Same lookup and mapping as the one-argument overload, but SoftVersion must also match,
         /// which picks one version when rows for the same name differ only by SoftVersion. Both
         /// values pass through EscapeSql before being quoted into the query.
         /// </summary>
         public EnvironmentSoftListInfo GetEnvironmentSoft(string softName,string version)
        {
            EnvironmentSoftListInfo model = null;
            DataTable dt = SqliteHelper.GetTable(@"SELECT Id,SoftName,SoftUrl,SoftVersion,SoftInstallType,SoftInstallArguments FROM EnvironmentSoftList WHERE SoftName='" + EscapeSql(softName) + "' AND SoftVersion='" + EscapeSql(version) + "' LIMIT 1");
            if (dt != null && dt.Rows.Count > 0)
            {
                model = new EnvironmentSoftListInfo();
                DataRow dr = dt.Rows[0];
                model.Id = dr["Id"] != null ? Int32.Parse(dr["Id"].ToString()) : -1;
                model.SoftName = dr["SoftName"] != null ? dr["SoftName"].ToString() : string.Empty;
                model.SoftUrl = dr["SoftUrl"] != null ? dr["SoftUrl"].ToString() : string.Empty;
                model.SoftVersion = dr["SoftVersion"] != null ? dr["SoftVersion"].ToString() : string.Empty;
                model.SoftInstallType = dr["SoftInstallType"] != null ? dr["SoftInstallType"].ToString() : string.Empty;
                model.SoftInstallArguments = dr["SoftInstallArguments"] != null ? dr["SoftInstallArguments"].ToString() : string.Empty;
            }
            return model;
        }

        /// <summary>
        /// Returns the Value of the first EnvironmentConfig row matching type and key, or null when
        /// there is none. Example: ("site", "root") builds WHERE Type='site' AND Key ='root' LIMIT
        /// 1. A null argument becomes null from EscapeSql, which string.Format renders as empty, so
        /// it matches an empty column value.
        /// </summary>
        public string GetEnvironmentConfig(string type, string key)
        {
            string sql = string.Format("SELECT Value FROM EnvironmentConfig WHERE Type='{0}' AND Key ='{1}' LIMIT 1", EscapeSql(type), EscapeSql(key));
            DataTable dt = SqliteHelper.GetTable(sql);
            string value = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                // The Value column text is returned as is; a database NULL comes back through
                // ToString as an empty string rather than null, so null here only means no row.
                value = dt.Rows[0]["Value"] != null ? dt.Rows[0]["Value"].ToString() : null;
            }
            return value;
        }

        /// <summary>
        /// 修改环境配置字段 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool EditEnvironmentConfig(string type, string key, string value)
        {
            // Values are bound as parameters, so no quoting is needed, and every row sharing the
            // type and key is updated at once.
            string sql = "UPDATE EnvironmentConfig SET Value=@Value WHERE Type=@Type AND Key =@Key";
            SQLiteParameter[] parameters = {
                    new SQLiteParameter("@Value", value ?? string.Empty),
                    new SQLiteParameter("@Type", type ?? string.Empty),
                    new SQLiteParameter("@Key", key ?? string.Empty)
                    };
            // A non-positive ExecSql result returns false; this method does not create a missing
            // pair, InsertEnvironmentConfig does.
            if (SqliteHelper.ExecSql(sql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 新增环境配置字段 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool InsertEnvironmentConfig(string type, string key, string value)
        {
            // Adds a row without first looking for an existing one with the same type and key;
            // with two such rows, GetEnvironmentConfig returns whichever the LIMIT 1 query meets
            // first.
            string sql = "INSERT INTO EnvironmentConfig(Type,Key,Value) VALUES(@Type,@Key,@Value)";
            SQLiteParameter[] parameters = {
                    new SQLiteParameter("@Type", type ?? string.Empty),
                    new SQLiteParameter("@Key", key ?? string.Empty),
                    new SQLiteParameter("@Value", value ?? string.Empty)
                    };
            if (SqliteHelper.ExecSql(sql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Doubles every single quote so a value stays inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null passes through as null. It is used only by the string-built queries
        /// of the environment region.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region DBset
        //获取数据库配置实体
        public DbConfigInfo GetDbConfigInfo(DatabaseType type)
        {
            // Loads the MysqlConfig row whose DbType text equals the enum member name, e.g.
            // DatabaseType.MySQL filters on DbType='MySQL'. Returns null when no row exists, and
            // only the first row is used if several match.
            DbConfigInfo dbModel = null;
            DataTable dt = SqliteHelper.GetTable("SELECT DbType,DbName,User,Pwd,Server,NickName,Port FROM MysqlConfig WHERE DbType='" + type.ToString() + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                dbModel = new DbConfigInfo();
                DataRow dr = dt.Rows[0];
                // DbType comes from the argument, not the row, since the row was selected by that
                // same value.
                dbModel.DbType = type;
                dbModel.DbName = dr["DbName"] != null ? dr["DbName"].ToString() : string.Empty;
                dbModel.User = dr["User"] != null ? dr["User"].ToString() : string.Empty;
                dbModel.Pwd = dr["Pwd"] != null ? dr["Pwd"].ToString() : string.Empty;
                dbModel.Server = dr["Server"] != null ? dr["Server"].ToString() : string.Empty;
                dbModel.NickName = dr["NickName"] != null ? dr["NickName"].ToString() : string.Empty;
                // 3306 applies only when the indexer returns null; otherwise the stored Port text
                // must parse as an int.
                dbModel.Port = dr["Port"] != null ? int.Parse(dr["Port"].ToString()) : 3306;
            }
            return dbModel;
        }

        /// <summary>
        /// Overwrites every column of the MysqlConfig rows keyed by model.DbType. Because the key
        /// is also the filter, this cannot change a row's type, and when no row has that type
        /// nothing is written and false comes back; the private MysqlConfigInsert is the method
        /// that adds rows.
        /// </summary>
        public bool UpdateDb(DbConfigInfo model)
        {
            string strsql = "UPDATE MysqlConfig SET DbType=@DbType,DbName=@DbName,User=@User,Pwd=@Pwd,Server=@Server,NickName=@NickName,Port=@Port WHERE DbType= @DbType";
            // Strings are bound as given, null included, unlike the environment methods that swap
            // null for empty text.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@DbType", model.DbType.ToString()),
					new SQLiteParameter("@DbName", model.DbName),
					new SQLiteParameter("@User", model.User),
					new SQLiteParameter("@Pwd", model.Pwd),		
					new SQLiteParameter("@Server", model.Server),
					new SQLiteParameter("@NickName", model.NickName),
                    new SQLiteParameter("@Port", model.Port)
                                          
					};
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

          //修改数据库连接实体
        public bool UpdateConfigDBUserName(string type, string userName,string password)
        {
            // Changes only the credentials of rows whose DbType text equals type, so the caller
            // must pass the enum name as UpdateDb and MysqlConfigInsert store it, e.g. "MySQL", or
            // nothing matches and false is returned.
            string strsql = "UPDATE MysqlConfig SET User=@User,Pwd=@Pwd WHERE DbType= @DbType";

            SQLiteParameter[] parameters = {
        		            new SQLiteParameter("@DbType", type),
                            new SQLiteParameter("@User", userName),
                            new SQLiteParameter("@Pwd", password)
             };
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        //向数据库添加数据
        private bool MysqlConfigInsert(DbConfigInfo model)
        {
            // Inserts a full MysqlConfig row with DbType stored as the enum name, the form
            // GetDbConfigInfo later filters on.
            string strsql = "INSERT INTO MysqlConfig(DbType,DbName,User,Pwd,Server,NickName,Port) VALUES(@DbType,@DbName,@User,@Pwd,@Server,@NickName,@Port);";
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@DbType", model.DbType.ToString()),
					new SQLiteParameter("@DbName", model.DbName),
					new SQLiteParameter("@User", model.User),
					new SQLiteParameter("@Pwd", model.Pwd),		
					new SQLiteParameter("@Server", model.Server),
					new SQLiteParameter("@NickName", model.NickName),
                    new SQLiteParameter("@Port", model.Port)               
					};
            new SqliteHelper();
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }
        //获取数据的连接字符串
        public string GetDBStr()
        {
            // Builds the connection string from the MySQL record only; returns null when
            // GetDbConfigInfo finds none.
            DbConfigInfo db = this.GetDbConfigInfo(DatabaseType.MySQL);
            if (db != null)
            {
                // Example: Server db1, User u, Pwd p, Port 3306 and DbName site give
                // "Server=db1;User ID=u;Password=p;Port=3306;Database=site;". Values are placed
                // into the text unchanged.
                return string.Format("Server={0};User ID={1};Password={2};Port={3};Database={4};", db.Server, db.User, db.Pwd, db.Port, db.DbName);
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region TimingBackup
       //插入备份
        public bool InsertTimingBack(TimingBackupInfo model)
        {
            // Adds one TimingBackup row without writing the model's Id. Parameter names differ
            // from the column names (@BackName feeds Name, @BackDBName feeds DBName) and only have
            // to match the VALUES list and the array below.
            string strsql = "INSERT INTO TimingBackup(Name,State,StartTime,EndTime,IsBackUp,DBName,ExecTime,BackUpType,Command,DbType,LocalBackup) VALUES(@BackName,@BackState,@BackStartTime,@BackEndTime,@IsBackUp,@BackDBName,@BackExecTime,@BackUpType,@Command,@DbType,@localBackup);";
            SQLiteParameter[] para = {
                                          new SQLiteParameter("@BackName",model.Name),
                                          new SQLiteParameter("@BackState",model.State),
						                  new SQLiteParameter("@BackStartTime",model.StartTime),
						                  new SQLiteParameter("@BackEndTime",model.EndTime),
						                  new SQLiteParameter("@IsBackUp",model.IsBackUp),
						                  new SQLiteParameter("@BackDBName",model.DBName),
						                  new SQLiteParameter("@BackExecTime",model.ExecTime),
                                          new SQLiteParameter("@BackUpType",model.BackUpType),
                                          new SQLiteParameter("@Command",model.Command),
                                          new SQLiteParameter("@DbType",model.DbType),
                                          new SQLiteParameter("@localBackup",model.LocalBackup)
                                      };
            if (SqliteHelper.ExecSql(strsql, para) <= 0)
            {
                return false;
            }
            return true;
        }
        //获取备份列表
        public IList<TimingBackupInfo> GetBackUpList()
        {
            // Each shorter overload passes -1 for the filters it lacks and ends in the
            // four-argument version, where any negative value means that column is not filtered.
            return GetBackUpList(-1, -1, -1);
        }
        //获取备份列表
        public IList<TimingBackupInfo> GetBackUpList(int state)
        {
            return GetBackUpList(state, -1, -1);
        }

        //获取备份列表
        public IList<TimingBackupInfo> GetBackUpList(int state,int isBackUp)
        {
            return GetBackUpList(state,isBackUp,-1);
        }

        //获取备份列表
        public IList<TimingBackupInfo> GetBackUpList(int state, int isBackUp,int backUpType)
        {
            return GetBackUpList(state, isBackUp, backUpType,-1);
        }

        //获取备份列表
        public IList<TimingBackupInfo> GetBackUpList(int state, int isBackUp, int backUpType,int localBackup)
        {
            // WHERE 1=1 lets each optional filter be appended the same way as " AND ...". Example:
            // GetBackUpList(0, 2) appends " AND State=0" and " AND IsBackUp=2"; GetBackUpList()
            // adds nothing and reads every row.
            StringBuilder sb = new StringBuilder("SELECT Id,Name,State,StartTime,EndTime,IsBackUp,DBName,ExecTime,BackUpType,Command,DbType,LocalBackup FROM TimingBackup WHERE 1=1 ");
            if (state >= 0)
            {
                sb.Append(" AND State=");
                sb.Append(state);
            }

            if (isBackUp >= 0)
            {
                sb.Append(" AND IsBackUp=");
                sb.Append(isBackUp);
            }

            if (backUpType >= 0)
            {
                sb.Append(" AND BackUpType=");
                sb.Append(backUpType);
            }

            if (localBackup >= 0)
            {
                sb.Append(" AND LocalBackup=");
                sb.Append(localBackup);
            }

            DataTable dt = SqliteHelper.GetTable(sb.ToString());
            // Returns null, not an empty list, when nothing matches, so callers must null-check
            // before iterating.
            if (dt != null && dt.Rows.Count > 0)
            {
                IList<TimingBackupInfo> list = new List<TimingBackupInfo> ();
                TimingBackupInfo model = null;
                foreach (DataRow dr in dt.Rows)
                {
                    model = new TimingBackupInfo();
                    // Each numeric column is parsed from its text form; the 0 or empty-string
                    // fallback is used only when the indexer returns null.
                    model.Id = (dr["Id"] != null) ? Int32.Parse(dr["Id"].ToString()) : 0;
                    model.BackUpType = (dr["BackUpType"] != null) ? Int32.Parse(dr["BackUpType"].ToString()) : 0;
                    model.Command = (dr["Command"] != null) ? dr["Command"].ToString() : string.Empty;
                    model.Name = (dr["Name"] != null) ? dr["Name"].ToString() : string.Empty;
                    model.State = (dr["State"] != null) ? Int32.Parse(dr["State"].ToString()) : 0;
                    model.StartTime = (dr["StartTime"] != null) ? dr["StartTime"].ToString() : string.Empty;
                    model.EndTime = (dr["EndTime"] != null) ? dr["EndTime"].ToString() : string.Empty;
                    model.IsBackUp = (dr["IsBackUp"] != null) ? Int32.Parse(dr["IsBackUp"].ToString()) : 0;
                    model.DBName = (dr["DBName"] != null) ? dr["DBName"].ToString() : string.Empty;
                    model.ExecTime = (dr["ExecTime"] != null) ? dr["ExecTime"].ToString() : string.Empty;
                    model.DbType = (dr["DbType"] != null) ? Int32.Parse(dr["DbType"].ToString()) : 0;
                    model.LocalBackup = (dr["LocalBackup"] != null) ? Int32.Parse(dr["LocalBackup"].ToString()) : 0;
                    list.Add(model);
                }
                return list;
            }
            return null;
        }

        //设置备份状态
        public bool UpdateBackupState(int id)
        {
            // Sets State to 1 for the row with this Id and returns false on a non-positive ExecSql
            // result.
            string strsql = "UPDATE TimingBackup SET State=@BackState WHERE Id=@Id";
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@BackState",1),
                    new SQLiteParameter("@Id",id)
					};
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        //清除备份状态
        public bool UpdateBackupIsBakup(int id)
        {
            // Sets IsBackUp to 2 for this Id; UpdateIsBakup later turns 2 back into 0 for jobs
            // that meet its conditions.
            string strsql = "UPDATE TimingBackup SET IsBackUp=@IsBackUp WHERE Id=@Id";
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@IsBackUp",2),
                    new SQLiteParameter("@Id",id)
					};
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        //清除定时执行和扫描型执行的本地备份状态
        public bool UpdateIsBakup()
        {
            // Bulk reset: rows with State 0, IsBackUp 2 and BackUpType 0 or 1 get IsBackUp 0,
            // while other backup types keep 2. A false result can simply mean no row was in that
            // state.
            string strsql = "UPDATE TimingBackup SET IsBackUp=0 WHERE State=0 AND IsBackUp=2 AND BackUpType in (0,1)";
            if (SqliteHelper.ExecSql(strsql) <= 0)
            {
                return false;
            }
            return true;
        }

        //定时备份修改
        public bool UpdateBackupInfo(TimingBackupInfo model)
        {
            // Rewrites every column of the row with model.Id from the model, so a partly filled
            // model overwrites stored values with its own defaults.
            string strsql = "UPDATE  TimingBackup SET Name=@BackName,State=@BackState,StartTime=@BackStartTime,EndTime=@BackEndTime,IsBackUp=@IsBackUp,DBName=@BackDBName,ExecTime=@BackExecTime,BackUpType=@BackUpType,Command=@Command,DbType=@DbType,LocalBackup=@Localbackup WHERE Id=@Id;";
            SQLiteParameter[] para = {
                                          new SQLiteParameter("@Id",model.Id),
                                          new SQLiteParameter("@BackName",model.Name),
                                          new SQLiteParameter("@BackState",model.State),
						                  new SQLiteParameter("@BackStartTime",model.StartTime),
						                  new SQLiteParameter("@BackEndTime",model.EndTime),
						                  new SQLiteParameter("@IsBackUp",model.IsBackUp),
						                  new SQLiteParameter("@BackDBName",model.DBName),
						                  new SQLiteParameter("@BackExecTime",model.ExecTime),
                                          new SQLiteParameter("@BackUpType",model.BackUpType),
                                          new SQLiteParameter("@Command",model.Command),
                                          new SQLiteParameter("@DbType",model.DbType),
                                          new SQLiteParameter("@Localbackup",model.LocalBackup)
                                      };
            if (SqliteHelper.ExecSql(strsql, para) <= 0)
            {
                return false;
            }
            return true;
        }

        //定时备份删除
        public bool DeleteBackup(int id)
        {
            // Removes the row by Id, returning false on a non-positive ExecSql result.
            string strsql = "DELETE FROM TimingBackup WHERE Id=@Id";
            SQLiteParameter[] parameters = {
                                               new SQLiteParameter("@Id", id)
						                   };
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        //更改为本地备份
        public bool UpdateLocalBakup(int id)
        {
             // Sets LocalBackup to 3 for this Id; since GetSingleInfo only matches LocalBackup=1,
             // a row changed here no longer appears there.
             string strsql = "UPDATE TimingBackup SET LocalBackup=@Localbackup WHERE Id=@Id";
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Localbackup",3),
                    new SQLiteParameter("@Id",id)
					};
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        //获取单个备份列表
        public IList<TimingBackupInfo> GetSingleInfo(int id)
        {
            // Returns, as a list, the row with this Id only when LocalBackup is 1 and IsBackUp is
            // 2, otherwise null. The int id is concatenated into the text, e.g. 7 gives WHERE Id=7
            // AND LocalBackup=1 AND IsBackUp=2.
            StringBuilder sb = new StringBuilder("SELECT Id,Name,State,StartTime,EndTime,IsBackUp,DBName,ExecTime,BackUpType,Command,DbType,LocalBackup FROM TimingBackup WHERE Id=" + id+" AND LocalBackup=1 AND IsBackUp=2");
            DataTable dt = SqliteHelper.GetTable(sb.ToString());

            if (dt != null && dt.Rows.Count > 0)
            {
                IList<TimingBackupInfo> list = new List<TimingBackupInfo>();
                TimingBackupInfo model = null;
                foreach (DataRow dr in dt.Rows)
                {
                    model = new TimingBackupInfo();
                    model.Id = (dr["Id"] != null) ? Int32.Parse(dr["Id"].ToString()) : 0;
                    model.BackUpType = (dr["BackUpType"] != null) ? Int32.Parse(dr["BackUpType"].ToString()) : 0;
                    model.Command = (dr["Command"] != null) ? dr["Command"].ToString() : string.Empty;
                    model.Name = (dr["Name"] != null) ? dr["Name"].ToString() : string.Empty;
                    model.State = (dr["State"] != null) ? Int32.Parse(dr["State"].ToString()) : 0;
                    model.StartTime = (dr["StartTime"] != null) ? dr["StartTime"].ToString() : string.Empty;
                    model.EndTime = (dr["EndTime"] != null) ? dr["EndTime"].ToString() : string.Empty;
                    model.IsBackUp = (dr["IsBackUp"] != null) ? Int32.Parse(dr["IsBackUp"].ToString()) : 0;
                    model.DBName = (dr["DBName"] != null) ? dr["DBName"].ToString() : string.Empty;
                    model.ExecTime = (dr["ExecTime"] != null) ? dr["ExecTime"].ToString() : string.Empty;
                    model.DbType = (dr["DbType"] != null) ? Int32.Parse(dr["DbType"].ToString()) : 0;
                    model.LocalBackup = (dr["LocalBackup"] != null) ? Int32.Parse(dr["LocalBackup"].ToString()) : 0;
                    list.Add(model);
                }
                return list;
            }
            return null;
        }

        //根据ID获取备份信息
        public TimingBackupInfo GetSingle(int id)
        {
            // Returns the row with this Id as one model, or null when none exists.
            StringBuilder sb = new StringBuilder("SELECT Id,Name,State,StartTime,EndTime,IsBackUp,DBName,ExecTime,BackUpType,Command,DbType,LocalBackup FROM TimingBackup WHERE Id=" + id);
            DataTable dt = SqliteHelper.GetTable(sb.ToString());
            if (dt != null && dt.Rows.Count > 0)
            {
                TimingBackupInfo model = null;
                // If several rows came back, each pass replaces model, so the last row is the one
                // returned.
                foreach (DataRow dr in dt.Rows)
                {
                    model = new TimingBackupInfo();
                    model.Id = (dr["Id"] != null) ? Int32.Parse(dr["Id"].ToString()) : 0;
                    model.BackUpType = (dr["BackUpType"] != null) ? Int32.Parse(dr["BackUpType"].ToString()) : 0;
                    model.Command = (dr["Command"] != null) ? dr["Command"].ToString() : string.Empty;
                    model.Name = (dr["Name"] != null) ? dr["Name"].ToString() : string.Empty;
                    model.State = (dr["State"] != null) ? Int32.Parse(dr["State"].ToString()) : 0;
                    model.StartTime = (dr["StartTime"] != null) ? dr["StartTime"].ToString() : string.Empty;
                    model.EndTime = (dr["EndTime"] != null) ? dr["EndTime"].ToString() : string.Empty;
                    model.IsBackUp = (dr["IsBackUp"] != null) ? Int32.Parse(dr["IsBackUp"].ToString()) : 0;
                    model.DBName = (dr["DBName"] != null) ? dr["DBName"].ToString() : string.Empty;
                    model.ExecTime = (dr["ExecTime"] != null) ? dr["ExecTime"].ToString() : string.Empty;
                    model.DbType = (dr["DbType"] != null) ? Int32.Parse(dr["DbType"].ToString()) : 0;
                    model.LocalBackup = (dr["LocalBackup"] != null) ? Int32.Parse(dr["LocalBackup"].ToString()) : 0;
                }
                return model;
            }
            return null;
        }
        #endregion

        #region MutualBackup
        //插入远程备份
        public bool InsertMutualBack(MutualBackupInfo model)
        {
            // Adds one MutualBackup row; @BackState, @BackUserName, @BackPassword, @BackPort and
            // @BackExecTime feed State, UserName, Password, Port and ExecTime.
            string strsql = "INSERT INTO MutualBackup(Name,BackupType,BackupAIP,BackupBIP,BackupTime,UploadEndTime,State,UserName,Password,Port,ExecTime) VALUES(@BackName,@BackupType,@BackupAIP,@BackupBIP,@BackupTime,@UploadEndTime,@BackState,@BackUserName,@BackPassword,@BackPort,@BackExecTime);";
            SQLiteParameter[] para = {
                                          new SQLiteParameter("@BackName",model.Name),
                                          new SQLiteParameter("@BackupType",model.BackupType),
                                          new SQLiteParameter("@BackupAIP",model.BackupAIP),
						                  new SQLiteParameter("@BackupBIP",model.BackupBIP),
						                  new SQLiteParameter("@BackupTime",model.BackupTime),
						                  new SQLiteParameter("@UploadEndTime",model.UploadEndTime),
						                  new SQLiteParameter("@BackState",model.State),
						                  new SQLiteParameter("@BackUserName",model.UserName),
                                          new SQLiteParameter("@BackPassword",model.Password),
                                          new SQLiteParameter("@BackPort",model.Port),
                                          new SQLiteParameter("@BackExecTime",model.ExecTime)
                                      };
            if (SqliteHelper.ExecSql(strsql, para) <= 0)
            {
                return false;
            }
            return true;
        }

        //根据状态查询异地备份
        public IList<MutualBackupInfo> GetBackTabel(int states, bool isBack)
        {
            // The list allocated here is returned only when rows exist; with no rows the method
            // returns null.
            IList<MutualBackupInfo> list = new List<MutualBackupInfo>();
            MutualBackupInfo modle = null;
            DataTable dt = null;         
            // With isBack true only rows whose State equals states are read; with false, states is
            // ignored and every row is read.
            if (isBack)
            {
                 // The query leaves out UploadEndTime, so models built here keep that property at
                 // its default.
                 dt = SqliteHelper.GetTable(@"SELECT Id,Name,UserName,Password,Port,BackupBIP,BackupTime,State,BackupType,ExecTime,BackupAIP FROM MutualBackup WHERE State=" + states);
            }
            else
            {
                 dt = SqliteHelper.GetTable(@"SELECT Id,Name,UserName,Password,Port,BackupBIP,BackupTime,State,BackupType,ExecTime,BackupAIP FROM MutualBackup");
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    modle = new MutualBackupInfo();
                    modle.Id = dr["Id"] != null ? Int32.Parse(dr["Id"].ToString()) : 0;
                    modle.State = dr["State"] != null ? Int32.Parse(dr["State"].ToString()) : 0;
                    modle.Name = dr["Name"] != null ? dr["Name"].ToString() : string.Empty;
                    modle.UserName = dr["UserName"] != null ? dr["UserName"].ToString() : string.Empty;
                    modle.Password = dr["Password"] != null ? dr["Password"].ToString() : string.Empty;
                    modle.BackupAIP = dr["BackupAIP"] != null ? dr["BackupAIP"].ToString() : string.Empty;
                    modle.BackupBIP = dr["BackupBIP"] != null ? dr["BackupBIP"].ToString() : string.Empty;
                    modle.BackupTime = dr["BackupTime"] != null ? dr["BackupTime"].ToString() : string.Empty;
                    modle.BackupType = dr["BackupType"] != null ? Int32.Parse(dr["BackupType"].ToString()) : 0;
                    modle.ExecTime = dr["ExecTime"] != null ? dr["ExecTime"].ToString() : string.Empty;
                    modle.Port = dr["Port"] != null ? Int32.Parse(dr["Port"].ToString()) : 0;
                    list.Add(modle);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Returns the largest MutualBackup Id, or 0 for an empty table; e.g. Ids 3 and 8 give 8.
        /// </summary>
        public int GetMaxId()
        {
            int id=0;
            DataTable dt = null;
            dt = SqliteHelper.GetTable(@"SELECT MAX(Id) FROM MutualBackup");

            if (dt != null && dt.Rows.Count > 0)
            {
                // MAX over an empty table still yields one row whose value is NULL, and its text
                // is empty, which the next check turns into 0.
                string maxId = dt.Rows[0][0].ToString();
                if (string.IsNullOrEmpty(maxId))
                {
                    return 0;
                }
                id = Convert.ToInt32(maxId);
                return id;
            }
            return 0;
        }

        //设置备份状态
        public bool UpdateState(int id, int success)
        {
            // Writes success straight into State for this Id without checking its value.
            string strsql = "UPDATE MutualBackup SET State=@State WHERE Id=@Id";
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@State",success),
                    new SQLiteParameter("@Id",id)
					};
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

         //异地备份删除
        public bool DeleteMutualBackup(int id)
        {
            // Deletes the MutualBackup row with this Id, the int being part of the statement text;
            // false on a non-positive ExecSql result.
            string strsql = "DELETE FROM MutualBackup WHERE Id="+id;
            SQLiteParameter[] parameters = {
                                               new SQLiteParameter("@Id", id)
						                   };
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        //设置上传完成时间
        public bool UpdateUploadTime(int id, string datetime)
        {
            // Stores datetime as given in UploadEndTime for this Id, with no format check on the
            // string.
            string strsql = "UPDATE MutualBackup SET UploadEndTime=@time WHERE Id="+id;
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@time",datetime),
                    new SQLiteParameter("@Id",id)
					};
            if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region SecurityStrategy
         /// <summary>
         /// A null model returns false with no database call; null DateTime or Content values are
         /// stored as empty text.
         /// </summary>
         public bool InsertLog(SecurityStrategyLogs model)
        {
            if (model != null)
            {
                string strsql = @"INSERT INTO SecurityStrategyLogs(DateTime,Content) VALUES(@DateTime,@Content)";
                SQLiteParameter[] parameters = {
                        new SQLiteParameter("@DateTime", model.DateTime ?? string.Empty),
                        new SQLiteParameter("@Content", model.Content ?? string.Empty)
                        };

                if (SqliteHelper.ExecSql(strsql, parameters) <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns every log row in the order the query yields them, since there is no ORDER BY, or
        /// null when the table is empty.
        /// </summary>
        public IList<SecurityStrategyLogs> GetLogs()
        {
            DataTable dt = SqliteHelper.GetTable("SELECT Id,DateTime,Content FROM SecurityStrategyLogs");
            IList<SecurityStrategyLogs> modelList = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                modelList = new List<SecurityStrategyLogs>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    SecurityStrategyLogs model = new SecurityStrategyLogs();
                    model.Id = dr["Id"] != null ? Int32.Parse(dr["Id"].ToString()) : 0;
                    model.DateTime = dr["DateTime"] != null ? dr["DateTime"].ToString() : string.Empty;
                    model.Content = dr["Content"] != null ? dr["Content"].ToString() : string.Empty;
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #endregion
    }

    /// <summary>
    /// 数据库配置实体类
    /// </summary>
    public class DbConfigInfo
    {
        /// <summary>
        /// Backing fields for the properties below; a new instance has null strings, Port 0 and
        /// DbType at the enum's default value until GetDbConfigInfo fills them from a MysqlConfig
        /// row.
        /// </summary>
        private DatabaseType _DbType;
        private string _NickName;
        private string _Server;
        private string _User;
        private string _Pwd;
        private string _DbName;
        private int _Port;

        /// <summary>
        /// Stored in MysqlConfig as its enum name text, which is also the key UpdateDb and
        /// UpdateConfigDBUserName filter on.
        /// </summary>
        public DatabaseType DbType
        {
            set
            {
                _DbType = value;
            }
            get
            {
                return _DbType;
            }
        }

        public string NickName
        {
            set
            {
                _NickName = value;
            }
            get
            {
                return _NickName;
            }
        }

        public string Server
        {
            set
            {
                _Server = value;
            }
            get
            {
                return _Server;
            }
        }

        public string User
        {
            set
            {
                _User = value;
            }
            get
            {
                return _User;
            }
        }

        /// <summary>
        /// Held as plain text and placed unchanged into the connection string by GetDBStr.
        /// </summary>
        public string Pwd
        {
            set
            {
                _Pwd = value;
            }
            get
            {
                return _Pwd;
            }
        }

        public string DbName
        {
            set
            {
                _DbName = value;
            }
            get
            {
                return _DbName;
            }
        }

        /// <summary>
        /// GetDbConfigInfo puts 3306 here only when the Port column indexer returns null; a fresh
        /// instance holds 0.
        /// </summary>
        public int Port
        {
            set
            {
                _Port = value;
            }
            get
            {
                return _Port;
            }
        }
    }
}
