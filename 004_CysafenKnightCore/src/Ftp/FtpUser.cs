/*
 * Holds one FTP account's settings as a serializable object: most values are kept as strings,
 * several with preset defaults, and the disk quota is an integer. Each property reads and writes
 * its backing field directly with no checks, so null or any text is stored as given.
 */
using System;

namespace Cysafen.Knight.Core.Ftp
{
	/// <summary>
	/// FTP user data
	/// </summary>
	[Serializable]
    public class FtpUser
    {
        /// <summary>
        /// These initializers give every new instance the same key, flag, relative-path,
        /// password-change and timeout text until a setter replaces it; the fields without an
        /// initializer start as null.
        /// </summary>
        private string _key = "User1";
        private string _userName;
        private string _isUsed = "1";
        private string _password;
        private string _homeDir;
        private string _relPaths = "1";
        private string _passwordLastChange = "1273646711";
        private string _timeOut = "600";
        private string _access1;
        /// <summary>
        /// Stays zero unless DiskQuota is set.
        /// </summary>
        private int _diskQuota;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string IsUsed
        {
            get { return _isUsed; }
            set { _isUsed = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string HomeDir
        {
            get { return _homeDir; }
            set { _homeDir = value; }
        }

        public string RelPaths
        {
            get { return _relPaths; }
            set { _relPaths = value; }
        }

        public string PasswordLastChange
        {
            get { return _passwordLastChange; }
            set { _passwordLastChange = value; }
        }

        public string TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        public string Access1
        {
            get { return _access1; }
            set { _access1 = value; }
        }

        public int DiskQuota
        {
            get { return _diskQuota; }
            set { _diskQuota = value; }
        }
    }
}
