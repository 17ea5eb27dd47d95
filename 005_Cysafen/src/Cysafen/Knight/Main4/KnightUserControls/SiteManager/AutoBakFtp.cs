namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// Ftp定时备份：在定时备份表里加一个任务，到时把Serv-U的配置文件复制到备份目录
    /// </summary>
    public class AutoBakFtp : AutoBackSite
    {
        public AutoBakFtp() : base("Ftp")
        {
        }

        protected override string Subject
        {
            get { return "Ftp"; }
        }

        /// <summary>
        /// 5：备份Ftp，Command为备份文件
        /// </summary>
        protected override int DbType
        {
            get { return 5; }
        }

        protected override string BackFile
        {
            get { return "FtpBack.fkdb"; }
        }
    }
}
