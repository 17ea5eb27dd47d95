/*
 * Plain data holder for one remote-backup row. It has get/set properties with no checks, and times
 * are kept as strings.
 */
namespace Cysafen.Knight.Core.KnightConfig
{
    /// <summary>
    /// 异地备份（表MutualBackup）
    /// </summary>
    public class MutualBackupInfo
    {
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// 名称（备份文件）
        /// </summary>
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// 备份类型
        /// </summary>
        private int _BackupType;
        /// <summary>
        /// A bare int whose codes are not defined in this class, so writers and readers must agree
        /// on them.
        /// </summary>
        public int BackupType
        {
            get { return _BackupType; }
            set { _BackupType = value; }
        }

        /// <summary>
        /// 本机（A机）IP
        /// </summary>
        private string _BackupAIP;
        public string BackupAIP
        {
            get { return _BackupAIP; }
            set { _BackupAIP = value; }
        }

        /// <summary>
        /// 备份服务器（B机）IP
        /// </summary>
        private string _BackupBIP;
        public string BackupBIP
        {
            get { return _BackupBIP; }
            set { _BackupBIP = value; }
        }

        /// <summary>
        /// 备份时间
        /// </summary>
        private string _BackupTime;
        /// <summary>
        /// Times are strings, so sorting or comparing them depends on the format the writer used.
        /// </summary>
        public string BackupTime
        {
            get { return _BackupTime; }
            set { _BackupTime = value; }
        }

        /// <summary>
        /// 上传完成时间
        /// </summary>
        private string _UploadEndTime;
        public string UploadEndTime
        {
            get { return _UploadEndTime; }
            set { _UploadEndTime = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        private int _State;
        /// <summary>
        /// Like BackupType, the meaning of each code is not defined here.
        /// </summary>
        public int State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// 备份服务器用户名
        /// </summary>
        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// 备份服务器密码
        /// </summary>
        private string _Password;
        /// <summary>
        /// The value is kept and returned exactly as set; this class does no encoding.
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        /// <summary>
        /// 备份服务器端口
        /// </summary>
        private int _Port;
        /// <summary>
        /// If never set, this is 0, as are the other int fields; the string fields are null.
        /// </summary>
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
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
    }
}
