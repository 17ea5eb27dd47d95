/*
 * Holds one scheduled backup job as strings, with no checks on any value. DataBackup.CreateTask
 * reads DbSort only to choose which task file gets the job: "mssql" and "mysql" pick their own
 * files, and any other value, null included, picks the file-backup task file. Every other property
 * is passed in declared order, from Name through Mark, to XMlManager.AddPlan. So the meaning of
 * Cycle, Detail, DayDetail and the time fields depends on the values of CycSort and DayCycSort.
 */
namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库自动备份任务
    /// </summary>
    public class DBBackupInfo
    {
        private string _Name;
        /// <summary>
        /// 作业名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Only the exact lower-case strings "mssql" and "mysql" are told apart by CreateTask, so
        /// "MSSQL" is filed as a file backup.
        /// </summary>
        private string _DbSort;
        /// <summary>
        /// 备份类型：mssql、mysql、file
        /// </summary>
        public string DbSort
        {
            get { return _DbSort; }
            set { _DbSort = value; }
        }

        private string _CycSort;
        /// <summary>
        /// 周期：day、week、month
        /// </summary>
        public string CycSort
        {
            get { return _CycSort; }
            set { _CycSort = value; }
        }

        /// <summary>
        /// The meaning of this value depends on CycSort, so the two must be set together.
        /// </summary>
        private string _Cycle;
        /// <summary>
        /// 每几天/每几周循环，按月时为月份列表
        /// </summary>
        public string Cycle
        {
            get { return _Cycle; }
            set { _Cycle = value; }
        }

        private string _Detail;
        /// <summary>
        /// 按周时为星期，按月时为日期
        /// </summary>
        public string Detail
        {
            get { return _Detail; }
            set { _Detail = value; }
        }

        private string _DayCycSort;
        /// <summary>
        /// 当日执行：one一次、more多次
        /// </summary>
        public string DayCycSort
        {
            get { return _DayCycSort; }
            set { _DayCycSort = value; }
        }

        /// <summary>
        /// The meaning of this value depends on DayCycSort. StartTime and EndTime apply only to the
        /// "more" case.
        /// </summary>
        private string _DayDetail;
        /// <summary>
        /// one时为执行时间，more时为间隔小时
        /// </summary>
        public string DayDetail
        {
            get { return _DayDetail; }
            set { _DayDetail = value; }
        }

        private string _StartTime;
        /// <summary>
        /// 当日多次的开始时间
        /// </summary>
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        private string _EndTime;
        /// <summary>
        /// 当日多次的结束时间
        /// </summary>
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        private string _Start;
        /// <summary>
        /// 开始日期
        /// </summary>
        public string Start
        {
            get { return _Start; }
            set { _Start = value; }
        }

        /// <summary>
        /// The value is passed to AddPlan unchanged, so null means no end date.
        /// </summary>
        private string _End;
        /// <summary>
        /// 结束日期，null为无结束日期
        /// </summary>
        public string End
        {
            get { return _End; }
            set { _End = value; }
        }

        private string _Command;
        /// <summary>
        /// 执行命令
        /// </summary>
        public string Command
        {
            get { return _Command; }
            set { _Command = value; }
        }

        private string _Mark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Mark
        {
            get { return _Mark; }
            set { _Mark = value; }
        }
    }
}
