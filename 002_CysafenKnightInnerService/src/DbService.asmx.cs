/*
 * Exposes database administration, file backup, FTP account and backup-schedule operations as SOAP
 * web methods on an ASMX service. Each web method is a thin wrapper that passes its arguments to a
 * core helper, singleton or configuration object, adding at most an empty-argument guard and a log
 * line. Every web method reads the incoming UserHeader into _Uh and carries KnightSoapExtension,
 * so header handling and the extension run around each call before the wrapper body matters. MSSQL
 * calls through SqlManager share its static DBName, which a method must assign before using
 * SqlManager.Instance. Scheduled backups are stored with InsertBackInfo or CreateTask, started
 * with StartBackup, and can be run once on demand with ExecBackup.
 */
using Cysafen.Knight.Core;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Timers;
using System.Web.Services;
using System.Web.Services.Protocols;
using Cysafen.Knight.InnerService.SoapHandler;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.Ftp;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 数据库服务
    /// </summary>
    [System.Web.Services.WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
    [System.ComponentModel.ToolboxItem(false)]
    public class DbService : System.Web.Services.WebService
    {
        /// <summary>
        /// One logger for the whole class, keyed by the declaring type found through reflection;
        /// only a few methods write an entry before delegating.
        /// </summary>
        private log4net.ILog log4 = Log.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled from the SOAP request header named by every SoapHeader("_Uh") attribute below;
        /// the methods themselves never read it, so any use happens in the SOAP extension or header
        /// handler.
        /// </summary>
        public UserHeader _Uh;
        /// <summary>
        /// Each web method repeats this pair of attributes: an inbound header bound to _Uh, and the
        /// WebMethod description shown in the service's help page.
        /// </summary>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "数据库编辑")]
        [KnightSoapExtension]
        public bool DataBaseEdt(DatabaseType type, string DbName, string DbOldName, int DbSize, string DbPath, int DbLogSize)
        {
            log4.Info("数据库编辑");
            // GetInstance chooses the controller from the DatabaseType, so one operation serves
            // both engines; the boolean from the controller is returned unchanged.
            return DataBaseController.GetInstance(type).DataBaseEdt(DbName, DbOldName, DbSize, DbPath, DbLogSize);
        }
        /// <summary>
        /// 文件备份
        /// </summary>
        /// <param name="strname">文件名</param>
        /// <param name="frompath">来源路径</param>
        /// <param name="topath">目标路径</param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "文件备份")]
        [KnightSoapExtension]
        public bool fileBak(string strname, string frompath, string topath)
        {
            log4.Info("文件备份");
            // A static helper does the copy; strname, frompath and topath are passed on in the
            // same order they arrive.
            return FileBak.fileBak(strname, frompath, topath);
        }

        /// <summary>
        /// 创建站点时创建默认的数据库
        /// </summary>
        /// <param name="dbType">数据库类型--1：MSSQL；2：MYSQL</param>
        /// <param name="SiteName">站点名称</param>
        /// <param name="dbName">数据库名称</param>
        /// <param name="dbUser">用户名</param>
        /// <param name="dbPwd">密码</param>
        /// <returns>是否创建成功</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "创建站点时创建默认的数据库")]
        [KnightSoapExtension]
        public bool AutoDbCrt(DatabaseType dbType, string SiteName, string dbName, string dbUser, string dbPwd)
        {
            log4.Info("创建站点时创建默认的数据库");
            // Both engine types go through MsSql here, with dbType passed on so the helper can
            // branch; the XML comment gives 1 for MSSQL and 2 for MySQL.
            return MsSql.AutoDbCrt(dbType, SiteName, dbName, dbUser, dbPwd);
        }
        /// <summary>
        /// 点击站点时获取默认创建的数据库信息
        /// </summary>
        /// <param name="type">数据库类型</param>
        /// <param name="SiteName">站点名称</param>
        /// <returns>是否获取成功</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "点击站点时获取默认创建的数据库信息")]
        [KnightSoapExtension]
        public bool GetDbInfo(DatabaseType type, string SiteName)
        {
            log4.Info("点击站点时获取默认创建的数据库信息");
            // Returns only a success flag; any details the helper gathers are not handed back
            // through this method.
            return MsSql.GetDbInfo(type, SiteName);
        }
        /// <summary>
        /// 获取某一MySql数据库下的表
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取某一MySql数据库下的表")]
        [KnightSoapExtension]
        public ArrayList getTableList(string dbName)
        {
            // MySQL-only operations use the MysqlManager singleton and take no DatabaseType, so
            // they never reach MSSQL.
            return MysqlManager.Instance.getTableList(dbName);
        }
        /// <summary>
        /// 获取所有MySql数据库的data路径
        /// </summary>
        /// <returns>data路径</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取所有MySql数据库的data路径")]
        [KnightSoapExtension]
        public string getDbPath()
        {
            // Returns the MySQL data directory as a single string, taken straight from the
            // manager.
            return MysqlManager.Instance.getDbPath();
        }
        /// <summary>
        /// 获取mysql的大小
        /// </summary>
        /// <param name="dirPath">目录路径</param>
        /// <returns>目录大小</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取mysql的大小")]
        [KnightSoapExtension]
        public long GetDirectoryLength(string dirPath)
        {
            // The size comes back as a long, so directories larger than int range are still
            // reported.
            return MysqlManager.Instance.GetDirectoryLength(dirPath);
        }
        /// <summary>
        /// 获取可操作mysql的用户
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <returns>可操作的用户列表</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取可操作mysql的用户")]
        [KnightSoapExtension]
        public ArrayList GetDbUser(string dbName)
        {
            return MysqlManager.Instance.GetDbUser(dbName);
        }
        /// <summary>
        /// 获取可操作mysql的用户
        /// </summary>
        /// <param name="userName">mysql用户名</param>
        /// <returns>是否存在可操作的mysql的用户</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取可操作mysql的用户")]
        [KnightSoapExtension]
        public bool ExistMysqlUser(string userName)
        {
            // An empty or null name is answered false at once, so the MySQL instance is never
            // queried for it.
            if (string.IsNullOrEmpty(userName))
            {
                return false;
            }
            // The full namespace is written out to reach the MySql type's static instance field.
            return Cysafen.Knight.Core.Database.MySql.instance.ExistUser(userName);
        }
        /// <summary>
        /// 返回dataTable
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "返回dataTable")]
        [KnightSoapExtension]
        public DataTable GetDataTable(string dbName, string safeSql)
        {
            // A missing database name or query gives null rather than an empty table, so callers
            // must check for null.
            if (string.IsNullOrEmpty(dbName) || string.IsNullOrEmpty(safeSql))
            {
                return null;
            }
            // DBName is a static member of SqlManager, so this assignment is shared and stays set
            // after the request; it has to come before the Instance call so that call targets the
            // requested database.
            SqlManager.DBName = dbName;
            // The query text is passed through unchanged to the manager.
            return SqlManager.Instance.GetDataTable(safeSql);
        }
        /// <summary>
        /// 判断mssql用户是否存在
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "返回dataTable")]
        [KnightSoapExtension]
        public bool MssqlUserExist(string UserName)
        {
            if (string.IsNullOrEmpty(UserName))
            {
                return false;
            }
            // Logins are looked up against the master database, so the shared database name is
            // switched to master before the check.
            SqlManager.DBName = "master";
            return SqlManager.Instance.MssqlUserExist(UserName);
        }
        /// <summary>
        /// 执行sql文件
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "执行sql文件")]
        [KnightSoapExtension]
        public bool ExecSqlFile(DatabaseType type, string dbName, string file)
        {
            if (string.IsNullOrEmpty(dbName) || string.IsNullOrEmpty(file))
            {
                return false;
            }
            // Only MySQL takes its own branch; every other DatabaseType value falls through to the
            // SqlManager path.
            if (type == DatabaseType.MySQL)
            {
                // The MySQL helper takes the text first and the database name second, the reverse
                // of this method's parameters; any result other than -1 counts as success.
                return Cysafen.Knight.Core.Database.MySql.instance.ExecSqlStr(file, dbName) != -1;
            }
            // Same ordering rule as GetDataTable: set the static database name, then execute. For
            // example, a call returning 0 is reported as true, and a call returning -1 as false.
            SqlManager.DBName = dbName;
            return SqlManager.Instance.ExecSqlStr(file) != -1;
        }
        /// <summary>
        /// 获取mssql连接情况
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取mssql的连接情况")]
        [KnightSoapExtension]
        public bool GetSqlConn()
        {
            log4.Info("获取mssql的连接情况");
            // Reports whether a connection to MSSQL can be opened, as a plain boolean.
            return SqlConn.ConnSql();
        }


        /// <summary>
        /// 获取MYSQL的配置信息
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取MYSQL的配置信息")]
        [KnightSoapExtension]
        public MySqlDBInfo GetMySqlConnectionStr()
        {
            // GetDBInfo is read as a property, so the current MySQL settings object is returned as
            // the helper holds it.
            return MysqlHelper.GetDBInfo;
        }
        /// <summary>
        /// 获取MSSQL的配置信息
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取MSSQL的配置信息")]
        [KnightSoapExtension]
        public MsSqlDBInfo GetMsSqlConnectionStr()
        {
            // Same as the MySQL getter, for the MSSQL settings.
            return SqlHelper.GetDBInfo;
        }
        /// <summary>
        /// 设置MSSQL的配置信息
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "设置MYSQL的配置信息")]
        [KnightSoapExtension]
        public void SetMsSqlConnectionStr(MsSqlDBInfo model)
        {
            // Hands the model to SqlHelper and returns nothing, so the caller gets no sign of
            // whether the settings were stored.
            SqlHelper.SetDBInfo(model);
        }
        /// <summary>
        /// 设置MYSQL的配置信息
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "设置MSSQL的配置信息")]
        [KnightSoapExtension]
        public void SetMySqlConnectionStr(MySqlDBInfo model)
        {
            // The MySQL counterpart of SetMsSqlConnectionStr, also returning nothing.
            MysqlHelper.SetDBInfo(model);
        }
        /// <summary>
        /// 创建自动备份任务
        /// </summary>
        /// <param name="model">DbBackupInfo对象</param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "创建自动备份任务")]
        [KnightSoapExtension]
        public bool CreateTask(DBBackupInfo model)
        {
            // Registers a DBBackupInfo backup task through DataBackup; InsertBackInfo below
            // records a TimingBackupInfo entry instead.
            return DataBackup.CreateTask(model);
        }
        /// <summary>
        /// 创建自动备份信息
        /// </summary>
        /// <param name="model">TimingBackupInfo对象</param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "创建自动备份信息")]
        [KnightSoapExtension]
        public bool InsertBackInfo(TimingBackupInfo model)
        {
            // A new Backup object is made for each call, so no state is kept between inserts in
            // this class.
            return new Backup().InsertBackup(model);
        }
        /// <summary>
        /// 开启自动备
        /// </summary>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "开启自动备")]
        [KnightSoapExtension]
        public void StartBackup()
        {
            // Starts the shared timer that drives scheduled backups; nothing here stops it.
            KnightTimer.Start();
        }
        /// <summary>
        /// 调用执行计划备份方法
        /// </summary>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "调用执行计划备份方法")]
        [KnightSoapExtension]
        public void ExecBackup()
        {
            // Calls the timer's elapsed handler directly with null sender and arguments, running
            // one backup pass now without waiting for KnightTimer.
            Backup.time_Elapsed(null, null);
        }

        /// <summary>
        /// 获取MyConfig的节点值
        /// </summary>
        /// <param name="nodeName">节点名称</param>
        /// <returns>节点值</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取MyConfig的节点值")]
        [KnightSoapExtension]
        public string GetMyConfigNodeText(string nodeName)
        {
            // Reads a single named value from the configuration through SqlHelper.
            return SqlHelper.getAppSetting(nodeName);
        }
        /// <summary>
        /// 获取MyConfig的文件夹路径
        /// </summary>
        /// <returns>文件夹路径</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取MyConfig的文件夹路径")]
        [KnightSoapExtension]
        public string GetConfigPath()
        {
            // cfgPath is read as a member of SqlHelper, not computed here.
            return SqlHelper.cfgPath;
        }
        /// <summary>
        /// 生成xml(创建数据库)
        /// </summary>
        /// <param name="type">数据库类型</param>
        /// <param name="dbName">数据库名称</param>
        /// <param name="dbUser">用户名</param>
        /// <param name="dbPwd">密码</param>
        /// <returns>是否生成成功</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "生成xml(创建数据库)")]
        [KnightSoapExtension]
        public bool CreXmlDoc(DatabaseType type, string dbName, string dbUser, string dbPwd)
        {
            // Passes the database type, name, user and password to xmlDoc, which writes the XML
            // document and returns whether it succeeded.
            return xmlDoc.CreXmlDoc(type, dbName, dbUser, dbPwd);
        }
        /// <summary>
        ///  初始化mssql数据库服务器，创建备份和恢复的存储过程
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = " 初始化mssql数据库服务器，创建备份和恢复的存储过程")]
        [KnightSoapExtension]
        public bool MssqlInitDb()
        {
            // Sets up the MSSQL server with the stored procedures used for backup and restore;
            // meant to run before backup features are used.
            return SqlHelper.initDb();
        }
        /// <summary>
        ///  初始化mysql数据库服务器，创建备份和恢复的存储过程
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = " 初始化mysql数据库服务器，创建备份和恢复的存储过程")]
        [KnightSoapExtension]
        public bool MysqlIniDb()
        {
            // The MySQL counterpart of MssqlInitDb.
            return MysqlHelper.IniDb();
        }
        /// <summary>
        /// 添加ftp用户
        /// </summary>
        /// <param name="ftpUser">FTP用户名</param>
        /// <param name="ftpPwd">FTP密码</param>
        /// <param name="DiskQuota">FTP磁盘容量</param>
        /// <param name="documentroot">目标路径</param>
        /// <returns>是否添加成功</returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "添加ftp用户")]
        [KnightSoapExtension]
        public bool AddFTPUser(string ftpUser, string ftpPwd, int DiskQuota, string documentroot)
        {
            // The quota and root directory go to the FTP manager singleton with the credentials;
            // its boolean is returned unchanged.
            return FtpManager.Instance.AddFTPUser(ftpUser, ftpPwd, DiskQuota, documentroot);
        }
        /// <summary>
        /// 获取自动备份列表
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取自动备份列表")]
        [KnightSoapExtension]
        public List<TimingBackupInfo> GetBackupList()
        {
            // The as-cast gives null when GetBackUpList returns a collection that is not a
            // List<TimingBackupInfo>, so callers can receive null instead of an exception.
            return new KnightConfig().GetBackUpList() as List<TimingBackupInfo>;
        }
        /// <summary>
        /// 根据Id更新IsBackup字段为2
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据Id更新IsBackup字段为2")]
        [KnightSoapExtension]
        public bool UpdateBackupIsBakup(int id)
        {
            // Each KnightConfig method here gets a new KnightConfig object; according to the
            // summary, this one sets the IsBackup field of the matching record to 2.
            return new KnightConfig().UpdateBackupIsBakup(id);
        }
        /// <summary>
        /// 根据Id更新State字段为1
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据Id更新State字段为1")]
        [KnightSoapExtension]
        public bool UpdateBackupState(int id)
        {
            // According to the summary, this sets the State field of the matching record to 1.
            return new KnightConfig().UpdateBackupState(id);
        }
        /// <summary>
        /// 根据Id更新Model类
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据Id更新Model类")]
        [KnightSoapExtension]
        public bool UpdateBackupModel(TimingBackupInfo model)
        {
            // The whole model is written back, with the record chosen by the Id inside it.
            return new KnightConfig().UpdateBackupInfo(model);
        }
        /// <summary>
        /// 根据Id删除备份类
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据Id删除备份类")]
        [KnightSoapExtension]
        public bool DeleteBackup(int id)
        {
            // Returns whether KnightConfig reported the record with this id as deleted.
            return new KnightConfig().DeleteBackup(id);
        }
        /// <summary>
        /// 获取备份文件
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取备份文件")]
        [KnightSoapExtension]
        public List<TimingBackupInfo> GetBackupInfo(int id)
        {
            KnightConfig knightConfig = new KnightConfig();
            if (string.IsNullOrEmpty(id.ToString()))
            {
                return null;
            }
            // Same as-cast rule as GetBackupList: a result that is not a List<TimingBackupInfo>
            // comes back as null.
            return knightConfig.GetSingleInfo(id) as List<TimingBackupInfo>;
        }
        /// <summary>
        /// 获取单个备份文件信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取单个备份文件信息")]
        [KnightSoapExtension]
        public TimingBackupInfo GetSingle(int id)
        {
            // Returns one record for the id as KnightConfig gives it, with no cast.
            return new KnightConfig().GetSingle(id);
        }        
        /// <summary>
        /// 修改数据库密码
        /// </summary>
        /// <returns></returns>
        public bool ModifyDBPassword(DatabaseType type, string userName, string password)
        {
            // This method and GetLocalBackupList have no WebMethod or SoapHeader attribute, so
            // ASMX does not publish them as operations; they can only be called in code.
            bool success = DataBaseController.GetInstance(type).ModifyDBPassword(userName, password);
            // The comparison is exact and case-sensitive, so only the name "root" triggers the
            // config update.
            if ("root".Equals(userName))
            {
                // The stored credentials under the "MySQL" key are rewritten whenever the name is
                // root, whichever DatabaseType was passed and whatever the password change
                // returned.
                new KnightConfig().UpdateConfigDBUserName("MySQL", userName, password);
            }
            return success;
        }
        /// <summary>
        /// 获取本地备份文件列表
        /// </summary>
        /// <returns></returns>
        public IList<TimingBackupInfo> GetLocalBackupList()
        {
           // Returns the IList directly, so there is no cast and no null from a failed conversion,
           // unlike GetBackupList.
           return new KnightConfig().GetBackUpList(-1,2,-1,1);
        }
        /// <summary>
        /// 创建双机备份任务信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "创建双机备份任务信息")]
        [KnightSoapExtension]
        public bool InsertMutualBack(MutualBackupInfo model)
        {
            // InsterBackManger below calls the same KnightConfig method, so both operations store
            // a MutualBackupInfo the same way.
            return new KnightConfig().InsertMutualBack(model);
        }

        /// <summary>
        /// 根据ID删除双机备份任务
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据ID删除双机备份任务")]
        [KnightSoapExtension]
        public bool DeleteMutualBackup(int id)
        {
            return new KnightConfig().DeleteMutualBackup(id);
        }
        /// <summary>
        /// 根据ID更新state字段
        /// </summary>
        /// <param name="id"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据ID更新state字段")]
        [KnightSoapExtension]
        public bool UpdateState(int id, int state)
        {
            // Unlike UpdateBackupState, the new state value is chosen by the caller.
            return new KnightConfig().UpdateState(id, state);
        }
        /// <summary>
        /// 根据ID更新上次完成时间字段
        /// </summary>
        /// <param name="id"></param>
        /// <param name="datetime"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "根据ID更新上次完成时间字段")]
        [KnightSoapExtension]
        public bool UpdateUploadTime(int id, string datetime)
        {
            // The completion time is passed as a string and stored as given, with no parsing here.
            return new KnightConfig().UpdateUploadTime(id, datetime);
        }
        /// <summary>
        /// 双机备份信息插入数据库
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "双机备份信息插入数据库")]
        [KnightSoapExtension]
        public bool InsterBackManger(MutualBackupInfo info)
        {
            return new KnightConfig().InsertMutualBack(info);
        }
        /// <summary>
        /// 双机备份信息查询
        /// </summary>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "双机备份信息查询")]
        [KnightSoapExtension]
        public List<MutualBackupInfo> GetBackTb(int states, bool isBack)
        {
            // Filters by state and backup flag; like the other list getters, a non-List result is
            // returned as null.
            return new KnightConfig().GetBackTabel(states, isBack) as List<MutualBackupInfo>;
        }

        /// <summary>
        /// 获取最新一条数据ID
        /// </summary>
        /// <returns></returns>
        [SoapHeader("_Uh", Direction = SoapHeaderDirection.In), WebMethod(Description = "获取最新一条数据ID")]
        [KnightSoapExtension]
        public int GetMaxId()
        {
            // Lets a caller find the id of the record it just inserted, since the insert methods
            // return only a boolean.
            return new KnightConfig().GetMaxId();
        }

    }
}
