/*
 * Carries one row of the TimingBackup table as a plain object, with one property for each column
 * and property names that match the column names. Each property only reads or writes its backing
 * field, with no checks. The integer codes described in the field comments (state, backup type,
 * database type, local flag) are therefore not range-checked. Times are kept as the strings stored
 * in the table.
 */
namespace Cysafen.Knight.Core.KnightConfig
{
    /// <summary>
    /// 定时备份
    /// </summary>
    public class TimingBackupInfo
    {
        /// <summary>
        /// id
        /// </summary>
        private int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        private string _Name;

        /// <summary>
        /// Name, DBName and ExecTime map to columns declared NOT NULL, so a row saved from this
        /// object needs all three set.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 状态 0 为未启用 1启用
        /// </summary>
        private int _State;

        public int State
        {
            get { return _State; }
            set { _State = value; }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        private string _StartTime;

        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        /// <summary>
        /// 结束时间 
        /// </summary>
        private string _EndTime;

        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        /// <summary>
        /// 是否期满后备份 0否1是
        /// </summary>
        private int _IsBackUp;

        /// <summary>
        /// Like State and LocalBackup, this flag is an int because the matching column is an
        /// INTEGER.
        /// </summary>
        public int IsBackUp
        {
            get { return _IsBackUp; }
            set { _IsBackUp = value; }
        }
        /// <summary>
        /// 备份库名
        /// </summary>
        private string _DBName;

        public string DBName
        {
            get { return _DBName; }
            set { _DBName = value; }
        }
        /// <summary>
        /// 执行时间
        /// </summary>
        private string _ExecTime;

        public string ExecTime
        {
            get { return _ExecTime; }
            set { _ExecTime = value; }
        }
        /// <summary>
        /// 备份方式 1为全部 2自定义
        /// </summary>
        private int _BackUpType;

        public int BackUpType
        {
            get { return _BackUpType; }
            set { _BackUpType = value; }
        }
        /// <summary>
        /// 数据库命令
        /// </summary>
        private string _Command;

        public string Command
        {
            get { return _Command; }
            set { _Command = value; }
        }
        /// <summary>
        /// 数据库类型 1MYSQL 2SQLSERVER
        /// </summary>
        private int _DbType;

        /// <summary>
        /// This is a numeric code, while MysqlConfig stores its DbType as text such as MySQL.
        /// </summary>
        public int DbType
        {
            get { return _DbType; }
            set { _DbType = value; }
        }
        /// <summary>
        /// 是否本地备份 0本地
        /// </summary>
        private int _LocalBackup;

        public int LocalBackup
        {
            get { return _LocalBackup; }
            set { _LocalBackup = value; }
        }
    }
}
