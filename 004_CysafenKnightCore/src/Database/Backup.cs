/*
 * Runs scheduled backups from a timer callback. Each tick of time_Elapsed first lets BackupFile
 * queue uploads for mutual-backup entries whose schedule matches. It then scans the timing-backup
 * list and, for each enabled entry due in the current minute, saves IsBackUp as 1 and queues
 * BackupTiming on the thread pool. BackupTiming picks its work by DbType: a database dump, a web
 * server start, an FTP backup or restore, a site settings export, or zipping a folder. It then
 * sets IsBackUp to 2 and records this through the config. Schedules compare wall-clock fields, so
 * an entry can match on any tick within its minute.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Net;
using System.Web;
using System.IO;
using System.Timers;
using System.Threading;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Core.Ftp;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.Database
{
     public class   Backup
    {
         private DateTime createTime;
         private string dbName;
         private string path = AppDomain.CurrentDomain.BaseDirectory; //默认文件存储路径  
         /// <summary>
         /// Static gate shared by all ticks: cleared when a scan starts and set again when it ends.
         /// </summary>
         private static bool _IsBackup = true;
         public string _startTime;    //开始备份时间  
         public string _backupTime;     //备份间隔  
         public string _DbType;          //备份的数据库类型  

         /// <summary>
         /// Runs on a thread-pool thread with a TimingBackupInfo as its state object; any other
         /// type makes the cast throw InvalidCastException.
         /// </summary>
         public static void BackupTiming(object backUpInfo)
         {
             WebSiteInfo siteInfo = new WebSiteInfo();
             ArrayList webSiteList =null ;
             KnightConfig.KnightConfig config = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
             Cysafen.Knight.Core.KnightConfig.TimingBackupInfo siteBackupInfo = (Cysafen.Knight.Core.KnightConfig.TimingBackupInfo)backUpInfo;
             switch (siteBackupInfo.DbType)
             {
                 case 0://备份MySql
                     // Command is used as a folder prefix ending in its separator, with
                     // MYSQL_<DBName>_<yyyy-MM-dd_HHmmss>.sql appended; the shared info object is
                     // changed, so Command afterwards names the file rather than the folder.
                     siteBackupInfo.Command = siteBackupInfo.Command + "MYSQL_" + siteBackupInfo.DBName + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".sql";
                     DataBaseController.GetInstance(DatabaseType.MySQL).DataBaseBak(siteBackupInfo.DBName, siteBackupInfo.Command, true);
                     break;
                 case 1://备份MsSql
                     siteBackupInfo.Command = siteBackupInfo.Command + "MSSQL_" + siteBackupInfo.DBName + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bak";
                     DataBaseController.GetInstance(DatabaseType.MsSQL).DataBaseBak(siteBackupInfo.DBName, siteBackupInfo.Command, true);
                     break;
                 case 2://备份iis
                     // For the three web-server types the case only starts that server through
                     // WebSvrController and writes no file itself.
                     new WebSvrController(WebSvrType.IIS).WebServer.Start();
                     break;
                 case 3://备份Apache
                     new WebSvrController(WebSvrType.Apache).WebServer.Start();
                     break;
                 case 4://备份Nginx
                     new WebSvrController(WebSvrType.Nginx).WebServer.Start();
                     break;
                 case 5://备份Ftp
                     Ftp.FtpManager.Instance.FtpBack(siteBackupInfo.Command);
                     break;
                 case 6://远程备份Ftp
                     Ftp.FtpManager.Instance.FtpRestore(siteBackupInfo.Command);
                     break;
                 case 7://备份IIS站点SITE
                     // The initialization call with Command runs before any site row is written to
                     // the same target.
                     BackSiteInfo.InitWebSiteBack(siteBackupInfo.Command);
                     webSiteList = new WebSiteController(WebSvrType.IIS).WebSite.Sites();
                     for (int j = 0; j < webSiteList.Count; j++)
                     {
                         // A new controller is built for each site, and every numeric or enum
                         // field is turned into its string form before the call.
                         siteInfo = new WebSiteController(WebSvrType.IIS).WebSite.SiteInfo(webSiteList[j].ToString());
                         string SiteName = siteInfo.Name;
                         string sitepath = siteInfo.SiteDir;
                         string logpath = siteInfo.SiteLogDir;
                         string bind = siteInfo.Domain;
                         string port = siteInfo.Port.ToString();
                         string status = siteInfo.SiteStatus.ToString();
                         string def = siteInfo.DefDoc;
                         string bandwidth = siteInfo.BandLimit.ToString();
                         string conn = siteInfo.ConnLimit.ToString();
                         string isSingle = siteInfo.IsSingleAppPool.ToString();
                         string ver = siteInfo.NetVer;
                         BackSiteInfo.backSiteInfo(siteBackupInfo.Command, SiteName, sitepath, logpath, bind, port, status, def, bandwidth, conn, isSingle, ver);
                     }
                     break;
                 case 8://备份Apache站点SITE
                     BackSiteInfo.InitApacheBack(siteBackupInfo.Command);
                     webSiteList = new WebSiteController(WebSvrType.Apache).WebSite.Sites();
                     for (int j = 0; j < webSiteList.Count; j++)
                     {
                         siteInfo = new WebSiteController(WebSvrType.Apache).WebSite.SiteInfo(webSiteList[j].ToString());
                         string SiteName = siteInfo.Name;
                         string sitepath = siteInfo.SiteDir;
                         string logpath = siteInfo.SiteLogDir;
                         string bind = siteInfo.Domain;
                         string port = siteInfo.Port.ToString();
                         string status = siteInfo.SiteStatus.ToString();
                         string def = siteInfo.DefDoc;

                         BackSiteInfo.backApacheSiteInfo(siteBackupInfo.Command, SiteName, sitepath, logpath, bind, port, status, def);
                     }
                     break;

                 case 9://备份Nginx站点SITE
                     // This case uses the same initialization and eight-value row call as the
                     // Apache case.
                     BackSiteInfo.InitApacheBack(siteBackupInfo.Command);
                     webSiteList = new WebSiteController(WebSvrType.Nginx).WebSite.Sites();
                     for (int j = 0; j < webSiteList.Count; j++)
                     {
                         siteInfo = new WebSiteController(WebSvrType.Nginx).WebSite.SiteInfo(webSiteList[j].ToString());
                         string SiteName = siteInfo.Name;
                         string sitepath = siteInfo.SiteDir;
                         // A directory ending in '/' loses that slash and has its forward slashes
                         // turned into backslashes, e.g. D:/www/a/ becomes D:\www\a; a directory
                         // without the trailing slash is passed unchanged, while the log path is
                         // always converted.
                         if (sitepath.EndsWith("/"))
                         {
                             sitepath = sitepath.Substring(0, sitepath.LastIndexOf("/"));
                             sitepath = sitepath.Replace("/", "\\");
                         }
                         string logpath = siteInfo.SiteLogDir;
                         logpath = logpath.Replace("/", "\\");
                         string bind = siteInfo.Domain;
                         string port = siteInfo.Port.ToString();
                         string status = siteInfo.SiteStatus.ToString();
                         string def = siteInfo.DefDoc;
                         BackSiteInfo.backApacheSiteInfo(siteBackupInfo.Command, SiteName, sitepath, logpath, bind, port, status, def);
                     }
                     break;
                 case 10://备份文件
                     // The zip name is the last backslash-separated segment of DBName plus a
                     // timestamp, and a separator is added only if Command lacks one: DBName
                     // D:\web\site1 with Command E:\bak gives E:\bak\site1_<stamp>.zip. A DBName
                     // with no backslash is used whole, because LastIndexOf returns -1.
                     if (siteBackupInfo.Command.EndsWith("\\"))
                     {
                         siteBackupInfo.Command += siteBackupInfo.DBName.Substring(siteBackupInfo.DBName.LastIndexOf("\\") + 1) + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".zip";
                     }
                     else
                     {
                         siteBackupInfo.Command += "\\" + siteBackupInfo.DBName.Substring(siteBackupInfo.DBName.LastIndexOf("\\") + 1) + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".zip";
                     }
                     ZipApp.Zip(siteBackupInfo.DBName, siteBackupInfo.Command, null);
                     break;
             }
             // Reached after every case, including a DbType that matches no case, so the entry is
             // marked 2 whether or not work ran; an exception thrown above skips this and leaves
             // it at 1.
             siteBackupInfo.IsBackUp = 2;
             config.UpdateBackupIsBakup(siteBackupInfo.Id);
         }

         /// <summary>  
         ///     定时备份  
         /// </summary>  
         /// <param name="sender"></param>  
         /// <param name="e"></param>  
         public static void time_Elapsed(object sender, ElapsedEventArgs e)
         {
            
             // The flag is cleared before any work in this tick and set back after the scan.
             if (_IsBackup)
             {
                 _IsBackup = false;
                 // Mutual-backup uploads are queued first, in the same tick, before the timing
                 // list is loaded.
                 BackupFile();
                     KnightConfig.KnightConfig config = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
                     IList<Cysafen.Knight.Core.KnightConfig.TimingBackupInfo> backupInfoList = config.GetBackUpList();
                     // The clock is read once, so every entry in this scan is compared against the
                     // same instant.
                     DateTime now = DateTime.Now;
                     if (backupInfoList != null)
                     foreach (Cysafen.Knight.Core.KnightConfig.TimingBackupInfo backupInfo in backupInfoList)
                     {
                         // Only State 0 entries are checked, and only those with IsBackUp 0 can be
                         // queued; saving IsBackUp as 1 before queuing stops a later tick in the
                         // same minute, or the same day for weekly entries, from queuing the entry
                         // again.
                         if (backupInfo.State == 0)
                         {
                             if (backupInfo.IsBackUp == 0)
                             {
                                 switch (backupInfo.BackUpType)
                                 {
                                     // BackUpType 0 is daily and needs the hour and minute of
                                     // ExecTime to match; ExecTime is parsed with
                                     // Convert.ToDateTime in the current culture, and an
                                     // unparsable value throws.
                                     case 0:
                                         if (now.Hour == Convert.ToDateTime(backupInfo.ExecTime).Hour && now.Minute == Convert.ToDateTime(backupInfo.ExecTime).Minute)
                                         {
                                             backupInfo.IsBackUp = 1;
                                             config.UpdateBackupInfo(backupInfo);
                                             ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), backupInfo);
                                         }
                                         break;
                                     case 1:
                                         // Type 1 compares only the weekday, so it matches every
                                         // tick of that day; the IsBackUp flag set here limits it
                                         // to a single queued run.
                                         if (now.DayOfWeek == Convert.ToDateTime(backupInfo.ExecTime).DayOfWeek)
                                         {
                                             backupInfo.IsBackUp = 1;
                                             config.UpdateBackupInfo(backupInfo);
                                             ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), backupInfo);
                                         }
                                         break;
                                     case 2:
                                         // Type 2 is a one-time run at an exact minute; it also
                                         // sets State to 1, which leaves the entry out of later
                                         // scans.
                                         DateTime execTime = Convert.ToDateTime(backupInfo.ExecTime);
                                         if (now.Year == execTime.Year)
                                         {
                                             if (now.Month == execTime.Month)
                                             {
                                                 if (now.Day == execTime.Day)
                                                 {
                                                     if (now.Hour == execTime.Hour)
                                                     {
                                                         if (now.Minute == execTime.Minute)
                                                         {
                                                             backupInfo.IsBackUp = 1;
                                                             backupInfo.State = 1;
                                                             config.UpdateBackupInfo(backupInfo);
                                                             ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), backupInfo);
                                                         }
                                                     }
                                                 }
                                             }
                                         }
                                         break;
                                 }
                             }
                             // At 00:00 a LocalBackup value of 2 is set back to 1 and saved, for
                             // each enabled entry whether or not it was queued.
                             if (now.Hour == 0 && now.Minute == 0)
                             {
                                 if (backupInfo.LocalBackup == 2)
                                 {
                                     backupInfo.LocalBackup = 1;
                                     config.UpdateBackupInfo(backupInfo);
                                 }
                             }
                         }
                     }
                     // After the loop, the midnight tick calls UpdateIsBakup once for the whole
                     // list.
                     if (now.Hour == 0 && now.Minute == 0) {
                         config.UpdateIsBakup();
                     }
             }
             
            _IsBackup = true;
         }

         /// <summary>
         /// Queues UPDateFile for each State 0 mutual-backup entry due now, using the same daily,
         /// weekly and one-time matching as the timing list; a finished upload in UPDateFile saves
         /// State as 1.
         /// </summary>
         public static void BackupFile()
         {
             IList<MutualBackupInfo> backupInfoList = new KnightConfig.KnightConfig().GetBackTabel(0, false);
             // A null or empty list returns at once, before the clock is read.
             if (backupInfoList == null || backupInfoList.Count == 0) {
                 return;
             }
             DateTime now = DateTime.Now;
             foreach (MutualBackupInfo mutualback in backupInfoList)
             {
                 if (mutualback.State == 0)
                 {
                     switch (mutualback.BackupType)
                     {
                         case 0:
                             if (now.Hour == Convert.ToDateTime(mutualback.ExecTime).Hour)
                             {
                                 if (now.Minute == Convert.ToDateTime(mutualback.ExecTime).Minute)
                                 {
                                     ThreadPool.QueueUserWorkItem(new WaitCallback(UPDateFile), mutualback);
                                 }
                             }
                             break;
                         case 1:
                             if (now.DayOfWeek == Convert.ToDateTime(mutualback.ExecTime).DayOfWeek)
                             {
                                 ThreadPool.QueueUserWorkItem(new WaitCallback(UPDateFile), mutualback);
                             }
                             break;
                         case 2:
                             DateTime execTime = Convert.ToDateTime(mutualback.ExecTime);
                             if (now.Year == execTime.Year)
                             {
                                 if (now.Month == execTime.Month)
                                 {
                                     if (now.Day == execTime.Day)
                                     {
                                         if (now.Hour == execTime.Hour)
                                         {
                                             if (now.Minute == execTime.Minute)
                                             {
                                                 ThreadPool.QueueUserWorkItem(new WaitCallback(UPDateFile), mutualback);
                                             }
                                         }
                                     }
                                 }
                             }
                             break;
                     }
                 }

                 // At 00:00, UpdateState is called with 0 for every entry, enabled or not, which
                 // is the value the State check above requires.
                 if (now.Hour == 0 && now.Minute == 0) {
                     new KnightConfig.KnightConfig().UpdateState(mutualback.Id, 0);
                 }
             }
             
         }

         /// <summary>
         /// Thread-pool worker for one MutualBackupInfo; it uploads only when BackupAIP equals the
         /// local address found below.
         /// </summary>
         public static void UPDateFile(object backInfo)
         {
             MutualBackupInfo info = (MutualBackupInfo)backInfo;
             IPHostEntry ip = Dns.Resolve(Dns.GetHostName());
             // Only the first address that the host name resolves to is compared, so on a host
             // with several addresses the match depends on resolver order.
             IPAddress address = ip.AddressList[0];
                 // A Name not ending in .zip is treated as a folder: it is zipped to Name + .zip,
                 // uploaded, and the zip is then deleted whether or not the upload ran; a non-zip
                 // Name that is not an existing folder does nothing.
                 if (!info.Name.EndsWith(".zip")) {
                     if (Directory.Exists(info.Name))
                     {
                         string bakpath2 = info.Name +".zip";
                         if (ZipApp.Zip(info.Name, bakpath2, "") && info.BackupAIP == address.ToString())
                         {
                             // user:password is passed through RsaEncryt, then UTF-8 encoded,
                             // Base64 encoded and URL encoded, and sent as the ty query value to
                             // the peer at BackupBIP and Port.
                             string str = HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(KnightBack.jiami.RsaEncryt(info.UserName + ":" + info.Password))));
                             str = "ty=" + str;
                             WebClient client = new WebClient();
                             client.UploadFile(string.Format("http://{0}:{1}/ClientBackup/MutualBackup2.aspx?" + str, info.BackupBIP.ToString(), info.Port), bakpath2);
                             KnightConfig.KnightConfig config = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
                             // After the upload returns, State becomes 1 and the upload time is
                             // stored as DateTime.Now.ToString() in the current culture.
                             config.UpdateState(info.Id, 1);
                             config.UpdateUploadTime(info.Id, DateTime.Now.ToString());
                         }
                         File.Delete(bakpath2);
                         return;
                     }
                 }
                 else if (File.Exists(info.Name) && info.BackupAIP == address.ToString()) {
                     string str = HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(KnightBack.jiami.RsaEncryt(info.UserName + ":" + info.Password))));
                     str = "ty=" + str;
                     WebClient client = new WebClient();
                     client.UploadFile(string.Format("http://{0}:{1}/ClientBackup/MutualBackup2.aspx?" + str, info.BackupBIP.ToString(),info.Port), info.Name);
                     KnightConfig.KnightConfig config = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
                     config.UpdateState(info.Id, 1);
                     config.UpdateUploadTime(info.Id, DateTime.Now.ToString());
                 }
         }
         
             /// <summary>
             /// Only forwards model to InsertTimingBack and returns its result; none of the
             /// instance's fields are read.
             /// </summary>
             public  bool InsertBackup(Cysafen.Knight.Core.KnightConfig.TimingBackupInfo model)
             {
                 KnightConfig.KnightConfig config = new Cysafen.Knight.Core.KnightConfig.KnightConfig();
                 return config.InsertTimingBack(model);
             }
    }
}
