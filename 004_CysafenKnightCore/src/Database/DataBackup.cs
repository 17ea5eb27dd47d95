/*
 * Saves a DBBackupInfo job into a task-plan XML file. The file is chosen by DbSort, and its name
 * comes from an app setting added to SqlHelper.cfgPath. A failure is logged and returned as false.
 */
using System;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库自动备份任务
    /// </summary>
    public class DataBackup
    {
        /// <summary>
        /// 把任务写入对应的任务计划文件（myconfig.xml中配置的文件）
        /// </summary>
        public static bool CreateTask(DBBackupInfo model)
        {
            // The file-backup key is the default, so "file", null or an unknown DbSort all write
            // to the file-backup task file.
            string key = "autoFileTaskFile";
            if (model.DbSort == "mssql")
            {
                key = "autoDbBackupTaskFile";
            }
            else if (model.DbSort == "mysql")
            {
                key = "autoMysqlBackupTaskFile";
            }
            try
            {
                // The path is a plain string join of cfgPath and the setting value, so any
                // separator must come from one of the two. Errors from reading the setting,
                // loading the file or AddPlan all reach the catch.
                new XMlManager(SqlHelper.cfgPath + SqlHelper.getAppSetting(key)).AddPlan(model.Name, model.CycSort, model.Cycle, model.Detail,
                    model.DayCycSort, model.DayDetail, model.StartTime, model.EndTime, model.Start, model.End, model.Command, model.Mark);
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
}
