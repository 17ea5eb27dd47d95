using System;

namespace Cysafen.Knight.Core.Ftp
{
    /// <summary>
    /// Serializable so a site can pass through the runtime formatters. Every member is a string,
    /// Port and ID included.
    /// </summary>
    [Serializable]
    public class FtpDomain
    {

        /// <summary>
        /// ftp站点_对应FTP配置文件的key值
        /// </summary>
        public string Key
        {
            // Defaults to Domain1 and is meant to match a key in the FTP configuration file.
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// 站点名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 绑定的IP地址
        /// </summary>
        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        /// <summary>
        /// 端口
        /// </summary>
        public string Port
        {
            // Held as text with a default of "21". Nothing here checks that it is a number in the
            // port range.
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// ID,从1开始
        /// </summary>
        public string ID
        {
            // Defaults to "1", matching the 1-based numbering stated above.
            get { return _id; }
            set { _id = value; }
        }





        #region private



        /// <summary>
        /// ftp站点_对应FTP配置文件的key值
        /// </summary>
        private string _key = "Domain1";



        /// <summary>
        /// 站点名称
        /// </summary>
        private string _name = "KnightDomain";

        /// <summary>
        /// 绑定的IP地址
        /// </summary>
        private string _ipAddress = string.Empty;

        /// <summary>
        /// 端口
        /// </summary>
        private string _port = "21";

        /// <summary>
        /// ID,从1开始
        /// </summary>
        private string _id = "1";
        #endregion
    }
}
