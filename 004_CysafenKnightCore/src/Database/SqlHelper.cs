/*
 * Keeps SQL Server and Access database helpers, SQL Server backup and restore, and XML-driven
 * scheduled backup tasks together as static members that share one settings file, myconfig.xml
 * under cfgPath. The connection properties do not cache anything: each get re-reads that file and
 * each set rewrites it, and getDbConnection and the execute methods build a new connection from
 * those values on every call. Backup and restore compose T-SQL and send it through executeSql,
 * either with the stored settings or with credentials passed in. Task plans are read from XML into
 * a Hashtable by myPlanInfo, checked against the clock by isRunTime, and their command strings are
 * parsed and run by runTimerCommand.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml;
using System.Collections;
using Microsoft.Win32;
using System.Web;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Files;

namespace Cysafen.Knight.Core.Database
{
	public class SqlHelper
	{
		public SqlHelper()
		{
		}
		/// <summary>
		/// Every config, task-file and Access path is built by appending to this value, and later
		/// code adds its own backslash before each file name. It must stay declared above
		/// straccesscon, because static field initializers run in textual order.
		/// </summary>
		public static string cfgPath=StringUtility.GetAppRoot()+"Config";

		#region mssql数据库操作
		/// <summary>
		/// This property and the ones below are thin wrappers over the settings file: each get
		/// calls getAppSetting and each set calls setAppSetting, which loads, edits and saves the
		/// whole file. A key missing from the file makes both throw.
		/// </summary>
		public static string strdbsort
		{  
			set
			{
				setAppSetting("dbsort",value);
			}
			get
			{
				return getAppSetting("dbsort");
			}
		}
		public static string DSN
		{
			set
			{
				setAppSetting("sqlDNS",value);
			}
			get
			{
				return getAppSetting("sqlDNS");
			}
		}
		public static string port
		{
			set
			{
				setAppSetting("sqlport",value);
			}
			get
			{
				return getAppSetting("sqlport");
			}
		}
		public static string uid
		{
			set
			{
				setAppSetting("sqluid",value);
			}
			get
			{
				return getAppSetting("sqluid");
			}
		}
		public static string psw
		{
			set
			{
				setAppSetting("sqlpsw",value);
			}
			get
			{
				return getAppSetting("sqlpsw");
			}
		}
		/// <summary>
		/// Builds a new MsSqlDBInfo on each access, which costs five separate reads of the settings
		/// file; the port is copied but getDbConnection never uses it.
		/// </summary>
		public static MsSqlDBInfo GetDBInfo
		{
			get
			{
				MsSqlDBInfo dbinfo = new MsSqlDBInfo();
				dbinfo.Password = psw;
				dbinfo.Port = port;
				dbinfo.Server = DSN;
				dbinfo.UserName = uid;
				dbinfo.WinValidate = isWinValidate;
				return dbinfo;
			}
		}
		/// <summary>
		/// Writes six keys, and each write is its own load and save of the file; dbsort is always
		/// forced to "mssql", whatever it held before.
		/// </summary>
		public static void SetDBInfo(MsSqlDBInfo model)
		{
			SqlHelper.psw=model.Password;
			SqlHelper.port=model.Port;
			SqlHelper.DSN=model.Server;
			SqlHelper.uid=model.UserName;
			SqlHelper.isWinValidate=model.WinValidate;
			SqlHelper.strdbsort="mssql";
		}
		/// <summary>
		/// Kept as a string; getDbConnection compares it with "true" exactly, so "True" or an empty
		/// value selects SQL login with uid and psw.
		/// </summary>
		public static string isWinValidate
		{
			set
			{
				setAppSetting("winValidate",value);
			}
			get
			{
				return getAppSetting("winValidate");
			}
		}
		public static  ArrayList GetServerList()
		{
			// SqlDataSourceEnumerator broadcasts on the network and returns whatever servers
			// answer in time, so the list can differ between calls; only the ServerName column is
			// copied, so instance names are not included.
			global::System.Data.Sql.SqlDataSourceEnumerator instance=global::System.Data.Sql.SqlDataSourceEnumerator.Instance;
			DataTable dt=instance.GetDataSources();
			ArrayList arr=new ArrayList();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				arr.Add(dt.Rows[i]["ServerName"].ToString());
			}
			return arr;
		}
		/// <summary>
		/// 去掉系统数据库
		/// </summary>
		/// <returns></returns>
		public static ArrayList GetDbList()
		{
			string db="";
			ArrayList arr=new ArrayList();
			// Connects to master with the stored credentials; the adapter's Fill opens and closes
			// the connection itself, so conn is never opened here.
			SqlConnection conn=new SqlConnection(getDbConnection("master",isWinValidate));
			DataTable dt=new DataTable();
			try
			{
				SqlDataAdapter myda=new SqlDataAdapter("select name from master..sysdatabases",conn);
				lock(myda)
				{
					myda.Fill(dt);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			foreach(DataRow row in dt.Rows)
			{
				db=row["name"].ToString();
				// The four system databases are dropped by exact, case-sensitive name match; every
				// other name, including user databases, is returned in server order.
				if(db!="master" && db!="tempdb" && db!="msdb" && db!="model" )
					arr.Add(db);
			}
			return arr;
		}
		public static bool checkServerExists(string servicename)
		{
			// Matches by prefix and ignores case, so "MSSQL" finds "MSSQLSERVER" as well as named
			// instances; an empty argument returns true as soon as any service exists, because
			// IndexOf of "" is 0.
			global::System.ServiceProcess.ServiceController[] svrs=global::System.ServiceProcess.ServiceController.GetServices();
			foreach(global::System.ServiceProcess.ServiceController svr in svrs)
			{
				if(svr.ServiceName.IndexOf(servicename,StringComparison.OrdinalIgnoreCase)==0)
				{
					return true;
				}
			}
			return false;
		}
		public static bool isValidDb(string dbname)
		{
			bool isvalid=false;
			// Runs a full GetDbList query against the server on every call; ArrayList.IndexOf uses
			// string equality, so the check is case-sensitive and system databases always give
			// false.
			ArrayList arr=SqlHelper.GetDbList();
			if(arr.IndexOf(dbname)>-1)
			{	
				isvalid=true;
			}
			return isvalid;
		}
		/// <summary>
		/// Example: DSN ".", strDbname "master", sec "false" gives "Data Source=.;Initial
		/// Catalog=master;User ID=&lt;uid&gt;;PWD=&lt;psw&gt;". The port setting is not included,
		/// and an empty strDbname produces "Initial Catalog=;", leaving the database choice to the
		/// login's default.
		/// </summary>
		public static string getDbConnection(string strDbname,string sec)
		{
			string strconnection="";
			strconnection="Data Source="+SqlHelper.DSN+";"+"Initial Catalog="+strDbname+";";
			if(sec=="true")
			{
				strconnection=strconnection+"Integrated Security=True";
			}
			else
			{
				strconnection=strconnection+"User ID="+SqlHelper.uid+";"+"PWD="+SqlHelper.psw;
			}
			return strconnection;
		}
		/// <summary>
		/// Always runs against master with the stored settings. Open sits outside the try, so a
		/// failed connection throws before the finally block; the method returns true or throws,
		/// and never returns false.
		/// </summary>
		public static bool executeSql(string strsql)
		{
			bool bFlag=false;
			string strconn=SqlHelper.getDbConnection("master",isWinValidate);
			SqlConnection conn=new SqlConnection(strconn);
			SqlCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
				bFlag=true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				conn.Close();
			}
			return bFlag;
		}
		/// <summary>
		/// Same as the overload above, but uses the connection string the caller gives; the backup
		/// and restore overloads that take credentials use this one.
		/// </summary>
		public static bool executeSql(string strsql,string strcon)
		{
			bool bFlag=false;
			SqlConnection conn=new SqlConnection(strcon);
			SqlCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
				bFlag=true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				conn.Close();
			}
			return bFlag;
		}
		public static string executeSqlReValue(string strsql)
		{
			string strRel="";
			string strconn=SqlHelper.getDbConnection("master",isWinValidate);
			SqlConnection conn=new SqlConnection(strconn);
			SqlCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			conn.Open();
			try
			{
				// ExecuteScalar returns null when the query yields no rows, so ToString throws
				// NullReferenceException and the caller sees that error; a DBNull result becomes
				// "".
				strRel=cmd.ExecuteScalar().ToString();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				conn.Close();
			}
			return strRel;
		}
		public static DataTable executeSqlReTable(string strsql,string dbname)
		{
			string strconn=SqlHelper.getDbConnection(dbname,isWinValidate);
			SqlConnection conn=new SqlConnection(strconn);
			SqlCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			SqlDataAdapter da=new SqlDataAdapter(cmd);
			DataSet ds=new DataSet();
			try
			{
				// The adapter opens and closes the connection itself. A statement that returns no
				// result set leaves the DataSet without tables, so Tables[0] after the finally
				// block throws.
				da.Fill(ds);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				da.Dispose();
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			return ds.Tables[0];
		}
		#endregion

		#region access数据库操作
		/// <summary>
		/// Jet OLE DB connection string for a database file kept under cfgPath\db; every Access
		/// helper below opens a new connection with it.
		/// </summary>
		private static string straccesscon="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+cfgPath+"\\db\\backupAndcomebackData.dll;";
		public static bool executeAccessSql(string strsql)
		{
			string strconn=straccesscon;
			bool bFlag=false;
			OleDbConnection conn=new OleDbConnection(strconn);
			OleDbCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
				bFlag=true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				conn.Close();
			}
			return bFlag;
		}
		public static string executeAccessSqlReValue(string strsql)
		{
			string strconn=straccesscon;
			string strRel="";
			OleDbConnection conn=new OleDbConnection(strconn);
			OleDbCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			conn.Open();
			try
			{
				// Convert.ToString turns a null or DBNull result into "", and the value is
				// lower-cased, so callers must compare against lower-case text.
				strRel=Convert.ToString(cmd.ExecuteScalar()).ToLower();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				conn.Close();
			}
			return strRel;
		}
		public static DataTable executeAccessSqlReTable(string strsql)
		{
			string strconn=straccesscon;
			OleDbConnection conn=new OleDbConnection(strconn);
			OleDbCommand cmd=conn.CreateCommand();
			cmd.CommandText=strsql;
			OleDbDataAdapter da=new OleDbDataAdapter(cmd);
			DataSet ds=new DataSet();
			try
			{
				// Same fill, dispose and Tables[0] pattern as executeSqlReTable, including the
				// exception when the statement returns no result set.
				da.Fill(ds);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				da.Dispose();
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			return ds.Tables[0];
		}
		#endregion
		#region mssql数据库备份与还原
		private static string QuoteDbName(string name)
		{
			// Wraps the name in brackets and doubles any closing bracket, so "a]b" becomes
			// "[a]]b]"; null becomes "[]".
			return "["+(name==null?"":name).Replace("]","]]")+"]";
		}
		private static string QuoteSqlText(string text)
		{
			// Doubles single quotes so the text can sit inside a literal whose quotes the caller
			// supplies: "O'Neil" becomes "O''Neil".
			return (text==null?"":text).Replace("'","''");
		}
		/// <summary>
		/// Parts are not zero-padded: month 3, day 7, 9:05:02 gives "&lt;year&gt;_3_7_9_5_2". Names
		/// therefore do not sort in time order, and two calls in the same second return the same
		/// string.
		/// </summary>
		public static string GetTodayDateStr()
		{
			string strcode="";
			DateTime ts=DateTime.Now;
			string tscode;
			tscode=ts.Year.ToString();
			strcode=tscode+"_";
			tscode=ts.Month.ToString();
			strcode=strcode+tscode+"_";
			tscode=ts.Day.ToString();
			strcode=strcode+tscode+"_";
			tscode=ts.Hour.ToString();
			strcode=strcode+tscode+"_";
			tscode=ts.Minute.ToString();
			strcode=strcode+tscode+"_";
			tscode=ts.Second.ToString();
			strcode=strcode+tscode;
			return strcode;
		}
		public static string getDropBackupProcode()
		{
			// Drop-if-exists script for p_backupdb; run it as its own batch before
			// getBackupProcCode's script, because CREATE PROC fails when the procedure already
			// exists.
			return "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[p_backupdb]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) drop procedure [dbo].[p_backupdb] \r\n";
		}
		
		
		public static string getBackupProcCode()
		{
			// When @bkfname is empty, the procedure builds it by replacing tokens with the
			// database name, the date in style 112 and the style 108 time with its colons removed.
			// @bktype 'LOG' backs up the log and 'DF' adds DIFFERENTIAL; @appendfile 1 gives
			// NOINIT. CREATE PROC has to be the first statement in its batch.
			return "Create proc p_backupdb @dbname sysname='', @bkpath nvarchar(260)='', @bkfname nvarchar(260)='', @bktype nvarchar(10)='DB', @appendfile bit=1 \r\nas \r\n"+
				@"declare @sql varchar(8000) "+
				@"if isnull(@dbname,'')='' set @dbname=db_name() "+
				@"if isnull(@bkfname,'')='' "+
				@"begin set @bkfname='\DBNAME\_\DATE\_\TIME\.BAK' "+
				@"set @bkfname=replace(replace(replace(@bkfname,'\DBNAME\',@dbname) "+
				@",'\DATE\',convert(varchar,getdate(),112)) "+
				@",'\TIME\',replace(convert(varchar,getdate(),108),':','')) end "+
				@"set @sql='backup '+case @bktype when 'LOG' then 'log ' else 'database ' end "+
				@"+@dbname "+
				@"+' to disk='''+@bkpath+@bkfname "+
				@"+''' with '+case @bktype when 'DF' then 'DIFFERENTIAL,' else '' end "+
				@"+case @appendfile when 1 then 'NOINIT' else 'INIT' end "+
				@"print @sql exec(@sql)";
		}
		public static void backupDB(string dbname,string filePath,string backupsort)
		{
			// filePath is concatenated directly, so it needs a trailing separator: "D:\bak\" plus
			// "shop_<stamp>.BAK". BACKUP TO DISK resolves the path on the SQL Server machine.
			// backupsort is not used.
			string dbbakfile=dbname+"_"+GetTodayDateStr()+".BAK";
			string strsql="backup database "+QuoteDbName(dbname)+" to disk='"+QuoteSqlText(filePath+dbbakfile)+"' with NOINIT";
			try
			{
				// NOINIT appends to an existing file of the same name instead of overwriting it,
				// which matters when GetTodayDateStr repeats within one second.
				executeSql(strsql);				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		public static void backupDB(string dbname,string filePath,string backupsort,string _uid,string _psw,string _dsn,string _iswinva)
		{
			string dbbakfile=dbname+"_"+GetTodayDateStr()+".BAK";
			string strsql="backup database "+QuoteDbName(dbname)+" to disk='"+QuoteSqlText(filePath+dbbakfile)+"' with noinit";
			string strconn;
			// Builds the same connection string shape as getDbConnection, with the catalog fixed
			// to master, from the explicit arguments instead of the settings file; runTimerCommand
			// calls this overload.
			strconn="Data Source="+_dsn+";"+"Initial Catalog=master;";
			if(_iswinva=="true" )
			{
				strconn=strconn+"Integrated Security=True";
			}
			else
			{
				strconn=strconn+"User ID="+_uid+";"+"PWD="+_psw;
			}
			try
			{
				executeSql(strsql,strconn);				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		public static string getDropRestoreDbCode()
		{
			// Drop-if-exists script for p_RestoreDb, to run as its own batch before
			// getRestoreDbCode's CREATE PROC.
			return "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[p_RestoreDb]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) drop procedure [dbo].[p_RestoreDb] ";
		}
		public static void restoreDB(string dbname,string bkfile,string restoresort)
		{
			// One batch: the RESTORE runs first, then a cursor over master..sysprocesses kills
			// each session whose dbid matches the name. WITH RECOVERY,REPLACE overwrites an
			// existing database of that name. restoresort is not used.
			string strsql="restore database "+QuoteDbName(dbname)+" from disk='"+QuoteSqlText(bkfile)+"' with RECOVERY,replace"+
				" begin declare @spid varchar(20) declare #spid cursor for "+
				"select spid=cast(spid as varchar(20)) from master..sysprocesses where dbid=db_id('"+QuoteSqlText(dbname)+"') "+
				"open #spid "+
				"fetch next from #spid into @spid "+
				"while @@fetch_status=0 "+
				"begin exec('kill '+@spid) fetch next from #spid into @spid end "+
				"close #spid "+
				"deallocate #spid end ";
			try
			{
				
				executeSql(strsql);				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Parameter order here is (_iswinva, _dsn), the reverse of the backupDB overload's (_dsn,
		/// _iswinva), so callers must not copy arguments between the two.
		/// </summary>
		public static void restoreDB(string dbname,string bkfile,string restoresort,
		 string _uid,string _psw,
		 string _iswinva,string _dsn)
		{
			string strsql="restore database "+QuoteDbName(dbname)+" from disk='"+QuoteSqlText(bkfile)+"' with RECOVERY,replace"+
				" begin declare @spid varchar(20) declare #spid cursor for "+
				"select spid=cast(spid as varchar(20)) from master..sysprocesses where dbid=db_id('"+QuoteSqlText(dbname)+"') "+
				"open #spid "+
				"fetch next from #spid into @spid "+
				"while @@fetch_status=0 "+
				"begin exec('kill '+@spid) fetch next from #spid into @spid end "+
				"close #spid "+
				"deallocate #spid end ";

			string strconn;
			strconn="Data Source="+_dsn+";"+"Initial Catalog=master;";
			if(_iswinva=="true" )
			{
				strconn=strconn+"Integrated Security=True";
			}
			else
			{
				strconn=strconn+"User ID="+_uid+";"+"PWD="+_psw;
			}
			try
			{
				executeSql(strsql,strconn);				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		public static string getRestoreDbCode()
		{
			// When @dbname is empty, it is taken from the file name: reverse the path, drop
			// everything up to the first dot, cut at the first backslash, then reverse again, so
			// "D:\bak\shop.BAK" gives "shop". 'LOG' restores a log and 'DBNOR' uses NORECOVERY.
			// Sessions are killed before exec only when both @overexist and @killuser are 1.
			return "create proc p_RestoreDb " +
				@"@bkfile nvarchar(1000), "+
				@"@dbname sysname='',"+
				@"@dbpath nvarchar(260)='',"+
				@"@retype nvarchar(10)='DB',"+
				@"@filenumber int=1,"+
				@"@overexist bit=1,"+
				@"@killuser bit=1 as "+
				@"declare @sql varchar(8000) "+
				@"if isnull(@dbname,'')='' "+
				@"select @sql=reverse(@bkfile)"+
					@" ,@sql=case when charindex('.',@sql)=0 then @sql" +
				@"    else substring(@sql,charindex('.',@sql)+1,1000) end" +
				@" ,@sql=case when charindex('\',@sql)=0 then @sql" +
				@"    else left(@sql,charindex('\',@sql)-1) end" +
				@" ,@dbname=reverse(@sql) " +
				@"set @sql='restore '" +
					@"+case @retype when 'LOG' then 'log ' else 'database ' end" +
					@"+@dbname " +
					@"+' from disk='''+@bkfile+'''' " +
					@"+' with file='+cast(@filenumber as varchar) " +
					@"+case @retype when 'DBNOR' then ',NORECOVERY' else ',RECOVERY' end " +
					@"+',replace'" +
					@"print @sql " +
					@"if @overexist=1 and @killuser=1 " +
						@"begin " +
						@"declare @spid varchar(20) " +
						@"declare #spid cursor for "+
						@"select spid=cast(spid as varchar(20)) from master..sysprocesses " +
							@"where dbid=db_id(@dbname) "+
						@"open #spid "+
						@"fetch next from #spid into @spid "+
						@"while @@fetch_status=0 "+
						@"begin "+
						@"exec('kill '+@spid) "+
							@"fetch next from #spid into @spid "+
						@"end "+
						@"close #spid "+
						@"deallocate #spid "+
					@"end "+
				@"exec(@sql) ";

		}
		/// <summary>
		/// Reads each setting and writes it back, so the file is saved once per key, then runs a
		/// zero-row query on master to prove the connection works. It returns true or throws. The
		/// port is not re-read.
		/// </summary>
		public static bool initDb()
		{
			bool isinit=false;
			try
			{
				strdbsort=getAppSetting("dbsort");
				DSN=getAppSetting("sqlDNS");
				uid=getAppSetting("sqluid");
				psw=getAppSetting("sqlpsw");
				isWinValidate=getAppSetting("winValidate");
				executeSql("select name from master..sysdatabases where 1=0");
				isinit=true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return isinit;
		}
		public static bool isRunTime(Hashtable planinfo)
		{
			// Expects a table from myPlanInfo; a missing or unparsable date throws before the try.
			// The check has two stages: the date stage decides whether today qualifies, and only
			// then does the time-of-day stage decide the result that is returned.
			DateTime timedateend=Convert.ToDateTime(planinfo["dateend"]);
			DateTime timedatestart=Convert.ToDateTime(planinfo["datestart"]);
			bool isRunTime=false,isRunTimeDay=false;
			try
			{
				// Both values are truncated to midnight, so ts.Days counts whole calendar days
				// between the start date and today, whatever the time of day.
				TimeSpan ts1=new TimeSpan(Convert.ToDateTime(timedatestart.ToString("yyyy-MM-dd")).Ticks);
				TimeSpan ts2=new TimeSpan(Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).Ticks);
				TimeSpan ts=ts2.Subtract(ts1).Duration();
				string cycsort="",cycle="",detail="";
				//xml作业计划周期判断
				if(DateTime.Now>=timedatestart && DateTime.Now<=timedateend)
				{
					cycsort=planinfo["cycsort"].ToString();
					//天
					if(cycsort=="day")
					{
						cycle=planinfo["cycle"].ToString();
						// Runs every cycle days from the start date: with cycle 3 it fires on days
						// 0, 3, 6 and so on. A cycle of 0 throws DivideByZeroException, which
						// reaches the caller.
						if(ts.Days%Convert.ToInt32(cycle)==0)
						{
							isRunTime=true;
						}
					}
					else if(cycsort=="week")//按周
					{
						cycle=planinfo["cycle"].ToString();
						detail=planinfo["detail"].ToString();
						// Integer division gives whole weeks since the start, so with cycle 2
						// weeks 0, 2, 4 qualify. detail must then contain the English DayOfWeek
						// name such as "Monday", found by substring search.
						if(ts.Days/7%Convert.ToInt32(cycle)==0)
						{
							if(detail.IndexOf(DateTime.Now.DayOfWeek.ToString())>-1)
							{
								isRunTime=true;
							}
						}
					}
					else if(cycsort=="month")//按月
					{
						// Both lists get a trailing comma and are searched for "<number>,":
						// listmonth "1,6" becomes "1,6,", and June is found by searching for "6,".
						cycle=planinfo["listmonth"].ToString()+",";
						detail=planinfo["detail"].ToString()+",";
						if(cycle.IndexOf(DateTime.Now.Month.ToString()+",")>-1)
						{
							if(detail.IndexOf(DateTime.Now.Day.ToString()+",")>-1)
							{
								isRunTime=true;
							}
						}
					}
				}
				//xml作业当日执行时间点
				if(isRunTime)
				{
					cycsort=planinfo["d_cycsort"].ToString();
					//当日一次
					if(cycsort=="one")
					{
						// Needs an exact HH:mm:ss match, so the caller has to poll at least once a
						// second or the run is missed.
						if(DateTime.Now.ToString("HH:mm:ss")==planinfo["d_detail"].ToString())
						{
							isRunTimeDay=true;
						}
					}
						//当日多次
					else if(cycsort=="more")
					{
						// Re-parsing the time-only string puts the current time on today's date,
						// the same way the start and end times are parsed, so they compare within
						// one day.
						DateTime curDate=Convert.ToDateTime(DateTime.Now.ToString("HH:mm:ss"));
						if(curDate>=Convert.ToDateTime(planinfo["d_starttime"])
							&& curDate<=Convert.ToDateTime(planinfo["d_endtime"]))
						{
							TimeSpan ts3=new TimeSpan(curDate.Ticks);
							TimeSpan ts4=new TimeSpan(Convert.ToDateTime(planinfo["d_starttime"]).Ticks);
							TimeSpan ts5=ts3.Subtract(ts4);
							// Fires when the whole hours since d_starttime divide by d_detail and
							// the minutes and seconds parts are zero: start 08:00:00 with d_detail
							// 2 fires at 08:00:00, 10:00:00 and so on, each for one second.
							if(ts5.Hours%Convert.ToInt32(planinfo["d_detail"])==0 
								&& ts5.Minutes==0 && ts5.Seconds<1)
							{
								isRunTimeDay=true;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return isRunTimeDay;
		}
		public static Hashtable myPlanInfo(XmlNode root)
		{
			string cycsort="",detail="";
			Hashtable taskinfo=new Hashtable();
			// Every element read here must exist, or InnerText throws NullReferenceException;
			// "end" is the only optional one.
			taskinfo["name"]=root.SelectSingleNode("name").InnerText;
			detail=detail+"作业名称："+root.SelectSingleNode("name").InnerText;
			cycsort=root.SelectSingleNode("frequency/cycsort").InnerText;
			taskinfo["cycsort"]=cycsort;
			// Any cycsort other than "day" or "week" is read as a month plan, so an unexpected
			// value fails on the missing month elements.
			if(cycsort=="day")
			{
				taskinfo["cycle"]=root.SelectSingleNode("frequency/day/cycle").InnerText;
				detail=detail+",作业频率：每天循环"+root.SelectSingleNode("frequency/day/cycle").InnerText+"次";
			}
			else if(cycsort=="week")
			{
				taskinfo["cycle"]=root.SelectSingleNode("frequency/week/cycle").InnerText;
				taskinfo["detail"]=root.SelectSingleNode("frequency/week/detail").InnerText;
				detail=detail+",作业频率：每"+root.SelectSingleNode("frequency/week/cycle").InnerText
					+"周循环1次，每次在："+root.SelectSingleNode("frequency/week/detail").InnerText+"运行";
			}
			else 
			{
				taskinfo["listmonth"]=root.SelectSingleNode("frequency/month/listmonth").InnerText;
				taskinfo["detail"]=root.SelectSingleNode("frequency/month/detail").InnerText;
				detail=detail+",作业频率：月份限制："+root.SelectSingleNode("frequency/month/listmonth").InnerText
					+",每月的下列日期："
					+root.SelectSingleNode("frequency/month/detail").InnerText;
			}

			taskinfo["d_cycsort"]=root.SelectSingleNode("daytime/cycsort").InnerText;
			taskinfo["d_detail"]=root.SelectSingleNode("daytime/detail").InnerText;
			// Any d_cycsort other than "one" is treated as the several-times-a-day form and needs
			// starttime and endtime.
			if(taskinfo["d_cycsort"].ToString()!="one")
			{
				taskinfo["d_starttime"]=root.SelectSingleNode("daytime/starttime").InnerText;
				taskinfo["d_endtime"]=root.SelectSingleNode("daytime/endtime").InnerText;
				detail=detail+",到期日每"+taskinfo["d_detail"].ToString()+"小时执行一次,从"
					+taskinfo["d_starttime"].ToString()+"到"
					+taskinfo["d_endtime"].ToString();
			}
			else
			{
				detail=detail+",到期日执行一次,执行时间为"+root.SelectSingleNode("daytime/detail").InnerText;
			}

			taskinfo["datestart"]=root.SelectSingleNode("start").InnerText;
			if(root.SelectSingleNode("end")!=null)
			{
				taskinfo["dateend"]=root.SelectSingleNode("end").InnerText;
				detail=detail+",结束日期："+taskinfo["dateend"].ToString();
			}
			else
			{
				// A missing end date is stored as a far-future date, so the date window in
				// isRunTime never closes for this plan.
				taskinfo["dateend"]="5555-01-01";
				detail=detail+",无结束日期";
			}

			taskinfo["runfunc"]=root.SelectSingleNode("runfunc").InnerText;
			taskinfo["mark"]=root.SelectSingleNode("mark").InnerText;
			// id comes from the ISBN attribute; allinfo holds the readable summary built up in
			// detail, which getAutoRunTaskInfo shows as a column.
			taskinfo["id"]=root.Attributes["ISBN"].Value;
			taskinfo["allinfo"]=detail;
			return taskinfo;
		}
		#endregion
		
		public static DataTable getBackupDbList(string strsql,string stritems)
		{
			// The strsql argument is always overwritten. stritems goes straight into IN(...), so
			// the caller must pass an already quoted list such as "'a','b'". Only full backups
			// (type 'D') are listed.
			if(stritems.Trim()=="")
			{
				strsql="select tb1.physical_device_name as filepath,tb2.database_name as dbname,"+
					"tb2.backup_start_date as backuptime,tb2.backup_size as backupsize,tb2.type as backuptype" +
					" from backupmediafamily tb1 left join backupset tb2" +
					" on tb1.media_set_id=tb2.media_set_id where tb2.database_name not in('msdb','master') and tb2.type='D'";
			}
			else
			{
				strsql="select tb1.physical_device_name as filepath,tb2.database_name as dbname,"+
					"tb2.backup_start_date as backuptime,tb2.backup_size as backupsize,tb2.type as backuptype"+
					" from backupmediafamily tb1 left join backupset tb2 on tb1.media_set_id=tb2.media_set_id";
				strsql=strsql+" where tb2.database_name in("+stritems+") and tb2.type='D'";
			}
			// The history tables are not qualified with a database name, and the empty catalog
			// means they resolve in the login's default database.
			return executeSqlReTable(strsql,"");
		}
		/*------------------------------------------------------------
		 * 获取当前作业信息表
		 -----------------------------------------------------------*/
		public static DataTable getAutoRunTaskInfo(string strsort)
		{
			// Builds a five-column table with one row per child of the task file's root, each
			// parsed by myPlanInfo. Any strsort other than "mssql" or "mysql" loads the file-task
			// list.
			DataTable dt=new DataTable();
			dt.Columns.Add("作业名称");
			dt.Columns.Add("周期频率");
			dt.Columns.Add("操作命令");
			dt.Columns.Add("id");
			dt.Columns.Add("详细信息");
			XmlDocument xmldoc=new XmlDocument();
			if(strsort=="mssql")
				xmldoc.Load(cfgPath+getAppSetting("autoDbBackupTaskFile"));
			else if(strsort=="mysql")
				xmldoc.Load(cfgPath+getAppSetting("autoMysqlBackupTaskFile"));
			else
				xmldoc.Load(cfgPath+getAppSetting("autoFileTaskFile"));
			XmlNode rootNode=xmldoc.DocumentElement;
			Hashtable taskinfo;
			foreach(XmlNode n in rootNode.ChildNodes)
			{
				taskinfo=SqlHelper.myPlanInfo(n);
				dt.Rows.Add(new object[5]{taskinfo["name"].ToString(),
									  taskinfo["cycsort"].ToString(),
									  taskinfo["runfunc"],
									  taskinfo["id"].ToString(),
									  taskinfo["allinfo"].ToString()});
			}
			return dt;
		}
		/*------------------------------------------------------------
		 * 获取当前作业信息表
		 -----------------------------------------------------------*/
		public static DataTable getAutoRunTaskInfo(string strsort,string sqlwhere)
		{
			DataTable dt=new DataTable();
			dt.Columns.Add("作业名称");
			dt.Columns.Add("周期频率");
			dt.Columns.Add("操作命令");
			dt.Columns.Add("id");
			dt.Columns.Add("详细信息");
			XmlDocument xmldoc=new XmlDocument();
			if(strsort=="mssql")
				xmldoc.Load(cfgPath+getAppSetting("autoDbBackupTaskFile"));
			else if(strsort=="mysql")
				xmldoc.Load(cfgPath+getAppSetting("autoMysqlBackupTaskFile"));
			else
				xmldoc.Load(cfgPath+getAppSetting("autoFileTaskFile"));
			XmlNode rootNode=xmldoc.DocumentElement;
			Hashtable taskinfo;
			foreach(XmlNode n in rootNode.ChildNodes)
			{
				// Filters by a case-sensitive substring of the task name; an empty sqlwhere
				// matches every task.
				if(n.SelectSingleNode("name").InnerText.IndexOf(sqlwhere)>-1)
				{
					taskinfo=SqlHelper.myPlanInfo(n);
					dt.Rows.Add(new object[5]{taskinfo["name"].ToString(),
										  taskinfo["cycsort"].ToString(),
										  taskinfo["runfunc"],
										  taskinfo["id"].ToString(),
										  taskinfo["allinfo"].ToString()});
				}
			}
			return dt;
		}
		public static void runTimerCommand(string strcommand,string sort)
		{
			int start=0,end=0;
			string dbname="",frompath="",topath="",filename="",uid="",upsw="";
			string dsn="",isWinVa="";
			try
			{
				if(sort=="mssql")
				{
					// The command is a dash-separated list of key-value pairs, such as
					// "dbname-shop-filepath-D:\bak\-uid-sa-...-isWinVa-false-". Each offset is the
					// key length plus one for its dash, and the value runs up to the next dash, so
					// values cannot contain "-" and a missing key gives a bad Substring.
					start=strcommand.IndexOf("dbname")+7;
					end=strcommand.IndexOf("-",start);;
					dbname=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("filepath")+9;
					end=strcommand.IndexOf("-",start);;
					frompath=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("uid")+4;
					end=strcommand.IndexOf("-",start);;
					uid=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("upsw")+5;
					end=strcommand.IndexOf("-",start);;
					upsw=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("dsn")+4;
					end=strcommand.IndexOf("-",start);;
					dsn=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("isWinVa")+8;
					end=strcommand.IndexOf("-",start);;
					isWinVa=strcommand.Substring(start,end-start);
					// The local uid hides the static uid property in this method, so these parsed
					// credentials are used and the settings file is left unchanged.
					backupDB(dbname,frompath,"",uid,upsw,dsn,isWinVa);
				}
				else if(sort=="file")
				{
					start=strcommand.IndexOf("frompath")+9;
					end=strcommand.IndexOf("-",start);;
					frompath=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("topath")+7;
					end=strcommand.IndexOf("-",start);;
					topath=strcommand.Substring(start,end-start);
					start=strcommand.IndexOf("filename")+9;
					end=strcommand.IndexOf("-",start);;
					filename=strcommand.Substring(start,end-start);
					// Zips frompath into topath with the task name, a time stamp and the .llk
					// extension; the same dash-separated format is written by editXmlPlanNode.
					ZipApp.Zip(frompath,topath+"\\"+filename+"_"+GetTodayDateStr()+".llk","");
				}
			}
			catch
			{
				// Any failure, including a failed backup, is replaced by this one generic
				// exception, so the original error is not passed on.
				throw new Exception("配置文件坏损！");
			}
		}
		#region 获取文件备份对象列表
		public static ArrayList getFileBackupObjList()
		{
			//在配置文件中获取数据
			DataTable dt=SqlHelper.executeAccessSqlReTable("select name from filebackupobj");
			ArrayList reobj=new ArrayList();
			for(int i=0;i<dt.Rows.Count;i++)
			{
				reobj.Add(dt.Rows[i][0].ToString());
			}
			return reobj;
		}
		#endregion
		#region 配置文件读写
		public static void setAppSetting(string nodename,string nodevalue)
		{
			XmlDocument docconfig=GetDoc();
			XmlNode rootNode=docconfig.DocumentElement;
			// The key is placed inside double quotes in the XPath. If no matching add element
			// exists, dbsort is null and the next line throws; the whole document is then saved
			// back.
			XmlNode dbsort=docconfig.SelectSingleNode("root/appSettings/add[@key=\""+nodename+"\"]");
			dbsort.Attributes["value"].Value=nodevalue;
			docconfig.Save(cfgPath+@"\myconfig.xml");
		}
		public static string getAppSetting(string nodename)
		{
			XmlDocument docconfig=GetDoc();
			XmlNode rootNode=docconfig.DocumentElement;
			XmlNode dbsort = docconfig.SelectSingleNode("root/appSettings/add[@key=\""+nodename+"\"]");
			// Throws NullReferenceException for an unknown key instead of returning a default.
			return dbsort.Attributes["value"].Value;
		}
		private static XmlDocument GetDoc()
		{
			XmlDocument doc=new XmlDocument();
			string path=cfgPath+@"\myconfig.xml";
			// The first access creates the file with default keys and saves it, so every later
			// read finds those keys. Separate uid/psw keys exist next to the sqluid/sqlpsw keys
			// that the properties use.
			if (global::System.IO.File.Exists(path))
				doc.Load(path);
			else
			{					
				doc.InnerXml="<?xml version=\"1.0\" encoding=\"utf-8\"?>"+
							"<root><appSettings>"+
							" <!--当前数据库类型-->"+
							"<add key=\"dbsort\" value=\"mssql\" />"+
							"    <add key=\"uid\" value=\"\" />"+
							"    <add key=\"psw\" value=\"\" />"+
							"    <add key=\"servername\" value=\".\" />"+
							"    <add key=\"port\" value=\"3306\" />"+
							"    <!--任务计划配置文件-->"+
							"    <add key=\"autoDbBackupTaskFile\" value=\"\\XMLFile1.xml\" />"+
							"    <add key=\"autoFileTaskFile\" value=\"\\XMLFile2.xml\" />"+
							"    <add key=\"autoMysqlBackupTaskFile\" value=\"\\XMLFileMysql.xml\" />"+
							"    <!--mysql数据库信息-->"+
							"    <add key=\"mysqluid\" value=\"\" />"+
							"    <add key=\"mysqlpsw\" value=\"\" />"+
							"    <add key=\"mysqlDNS\" value=\"\" />"+
							"    <add key=\"mysqlport\" value=\"\" />"+
							"    <!--mssql数据库信息-->"+
							"    <add key=\"sqluid\" value=\"sa\" />"+
							"    <add key=\"sqlpsw\" value=\"YOUR_SQL_PASSWORD\" />"+
							"    <add key=\"sqlDNS\" value=\".\" />"+
							"    <add key=\"sqlport\" value=\"\" />"+
							"    <add key=\"winValidate\" value=\"false\" />"+
							"  </appSettings></root>";

				doc.Save(path);
			}
			return doc;
		}
		#endregion
		#region 删除文件
		public static void deleteFile(string file,string strsort)
		{
			if(strsort=="file")
			{
				if(global::System.IO.File.Exists(file))
				{
					global::System.IO.File.Delete(file);
				}
			}
			else if(strsort=="directory")
			{
				if(global::System.IO.Directory.Exists(file))
				{
					// Directory.Delete without the recursive flag throws IOException when the
					// directory is not empty. Any strsort other than "file" or "directory" does
					// nothing.
					global::System.IO.Directory.Delete(file);
				}
			}
		}
		#endregion
		#region 判断节点是否存在
		public static bool isExistNodeName(string sort,string nodename)
		{
			bool bFlag=false;
			string path="";
			// Picks the task file by kind; anything other than "file" or "mysql" uses the SQL
			// Server task file.
			if(sort=="file")
				path=cfgPath+"\\"+getAppSetting("autoFileTaskFile");
			else if(sort=="mysql")
				path=cfgPath+"\\"+getAppSetting("autoMysqlBackupTaskFile");
			else
				path=cfgPath+"\\"+getAppSetting("autoDbBackupTaskFile");
			XmlDocument doc=new XmlDocument();
			doc.Load(path);
			XmlNode rootNode=doc.DocumentElement;
			for(int j=0;j<rootNode.ChildNodes.Count;j++)
			{
				// Exact, case-sensitive match on each plan's name element; the loop stops at the
				// first hit, and a plan without a name element throws.
				if(rootNode.ChildNodes[j].SelectSingleNode("name").InnerText==nodename)
				{
					bFlag=true;
					break;
				}
			}
			return bFlag;
		}
		#endregion
		#region 根据节点名称获取节点信息
		public static Hashtable getPlanInfoByNodeName(string nodename,string strsort)
		{
			string path="";
			Hashtable taskinfo=new Hashtable();
			// An unrecognised strsort leaves path empty, and doc.Load then throws; a name that is
			// not found returns an empty Hashtable rather than null.
			if(strsort=="file")
				path=cfgPath+"\\"+SqlHelper.getAppSetting("autoFileTaskFile");
			else if(strsort=="mssql")
				path=cfgPath+"\\"+SqlHelper.getAppSetting("autoDbBackupTaskFile");
			else if(strsort=="mysql")
				path=cfgPath+"\\"+SqlHelper.getAppSetting("autoMysqlBackupTaskFile");
			XmlDocument doc=new XmlDocument();
			doc.Load(path);
			XmlNode rootNode=doc.DocumentElement;
			for(int j=0;j<rootNode.ChildNodes.Count;j++)
			{
				if(rootNode.ChildNodes[j].SelectSingleNode("name").InnerText==nodename)
				{
					taskinfo=SqlHelper.myPlanInfo(rootNode.ChildNodes[j]);
					break;
				}
			}
			
			return taskinfo;
		}
		
		#endregion
		#region 以命令行获取对象相关的名称
		public static Hashtable getObjNameByRunFunc(string strcommand)
		{
			Hashtable ht=new Hashtable();
			int start=0,end=0;
			string objname="",fileaddress="";
			// The parse follows the current dbsort setting. For mysql, the object name is the text
			// after the first space following "--password=" and before "-r", and the file address
			// runs from four characters past "-r" to the last backslash, inclusive.
			if(SqlHelper.getAppSetting("dbsort")=="mysql")
			{
				start=strcommand.IndexOf("--password=");
				end=strcommand.IndexOf("-r");
				objname=strcommand.Substring(start,end-start);
				start=objname.IndexOf(" ");
				objname=objname.Substring(start,objname.Length-start).Trim();
				fileaddress=strcommand.Substring(strcommand.IndexOf("-r")+4,
					strcommand.LastIndexOf("\\")+1-strcommand.IndexOf("-r")-4).Trim();
			}
			else
			{
				// Same key-and-dash parsing as runTimerCommand's mssql branch, returning only
				// dbname and filepath.
				start=strcommand.IndexOf("dbname")+7;
				end=strcommand.IndexOf("-",start);;
				objname=strcommand.Substring(start,end-start);
				start=strcommand.IndexOf("filepath")+9;
				end=strcommand.IndexOf("-",start);;
				fileaddress=strcommand.Substring(start,end-start);
			}
			ht["filepath"]=fileaddress;
			ht["dbname"]=objname;
			return ht;
		}
		#endregion
		#region 编辑文件备份的目标路径
		public static bool editXmlPlanNode(string oldname,string newname)
		{
			string path="";
			string runfunc="";
			bool bFlag=false;
			path=cfgPath+"\\XMLFile2.xml";
			DataTable dt=SqlHelper.executeAccessSqlReTable(path);
			if(dt.Rows.Count>0)
			{
				// Rebuilds runfunc in the dash-separated form that runTimerCommand's "file" branch
				// parses, with newname as the file name.
				runfunc="frompath-"+dt.Rows[0]["frompath"].ToString()+
				"-topath-"+dt.Rows[0]["topath"].ToString()+
				"-filename-"+newname+"-";
				XmlDocument doc=new XmlDocument();
				doc.Load(path);
				XmlNode rootNode=doc.SelectSingleNode("root/myplan[@genre=\""+oldname+"\"]");
				rootNode.Attributes["genre"].InnerText=newname;
				rootNode.SelectSingleNode("myplan/runfunc").InnerText=runfunc;
				rootNode.SelectSingleNode("myplan/name").InnerText=newname;
				doc.Save(path);
				bFlag=true;
			}
			else
			{
				// This helper shows a Windows Forms message box, so it needs a UI-capable process
				// when no row is found.
				global::System.Windows.Forms.MessageBox.Show("该信息不存在！");
			}
			return bFlag;
		}
		#endregion
		#region 获取mysql数据服务器路径
		public static string myGetServicePath(string servicename)
		{
			string internalservicepath="";
			// Reads the service's ImagePath from ControlSet001. Both a missing key and a missing
			// value throw the same exception naming the service.
			RegistryKey rk=Registry.LocalMachine.OpenSubKey(@"system\controlset001\services\"+servicename);
			
			if(rk!=null)
			{
				object path=rk.GetValue("imagepath");
				if(path!=null)
				{
					internalservicepath=path.ToString();
					// Keeps everything up to and including the backslash before "\mysqld":
					// "\"C:\mysql\bin\mysqld.exe\" --opts" gives "\"C:\mysql\bin\", and the
					// leading quote is removed below. Without "\mysqld", IndexOf returns -1 and
					// the result is "".
					internalservicepath=internalservicepath.Substring(0,internalservicepath.IndexOf("\\mysqld")+1);
					if(internalservicepath.StartsWith("\""))
					{
						internalservicepath=internalservicepath.Substring(1);
					}
					return internalservicepath;
				}	
				else
					throw new Exception("本地无"+servicename+"服务！");
			}	
			else
				throw new Exception("本地无"+servicename+"服务！");
		}
		#endregion
		#region 判断目录是否存在
		public static bool isExistPath(string strpath)
		{
			if(!global::System.IO.Directory.Exists(strpath))
				return false;
			return true;
		}
		#endregion
		#region 写入文件数据
		public static void writeData(string mystr)
		{
			string dbpath=cfgPath+"\\textbook1.txt";
			// Appends to textbook1.txt under cfgPath with no newline added, so successive calls
			// run together; the writer stays open if Write throws.
			global::System.IO.StreamWriter sw=new global::System.IO.StreamWriter(dbpath,true);
			sw.Write(mystr);
			sw.Close();
		}
		#endregion
	}
}
