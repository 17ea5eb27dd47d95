/*
 * Manages FTP user accounts by editing the server's ini configuration file, which sits in the same
 * directory as the daemon executable. That executable is located through the installed service's
 * registry path or, failing that, the running process. All work happens inside one domain, the
 * Domain1 entry of the [DOMAINS] section, which is created on demand. Users are listed as
 * contiguous User1..UserN keys in the domain's own section, and each user's details live in a
 * [USER=name|domainID] section. Edits and deletes rewrite the whole file as text before any
 * further ini writes. Backup and restore copy the file whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Common.Utility;

namespace Cysafen.Knight.Core.Ftp
{
    /// <summary>
    /// Serv-u 9.0.0.5 FTP服务管理
    /// </summary>
    public class FtpManager
    {
        /// <summary>
        /// Private so that instances come only from Instance.
        /// </summary>
        private FtpManager() { }

        private static readonly object SyncRoot = new object();
        private static FtpManager _instance;

        public static FtpManager Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    // Lazy singleton: the lock makes sure concurrent first calls still create only
                    // one instance.
                    _instance = _instance ?? new FtpManager();
                }
                return _instance;
            }
        }

        private const string ServiceName = "Serv-U";
        private const string ProcessName = "ServUDaemon";
        private const string DomainName = "MyFtpServer";

        /// <summary>
        /// Computed once, when the instance is built. If neither the service nor the process is
        /// found, GetPath returns an empty string and this becomes just "\ServUDaemon.ini" until
        /// Exist refreshes it.
        /// </summary>
        private string _iniFilePath = GetPath() + "\\ServUDaemon.ini";

        #region public
        /// <summary>
        /// 服务或应用是否存在
        /// </summary>
        /// <returns></returns>
        public bool Exist()
        {
            bool flag = false;
            // The service is checked first and the process only as a fallback, the same order
            // GetExePath uses to find the path.
            flag = ServiceHelper.ExistService(ServiceName);                                  //服务存在
            if (!flag)
                flag = Core.System.SystemProcess.ExistProcess(ProcessName);                    //应用程序存在
            if (flag)
                _iniFilePath = GetPath() + "\\ServUDaemon.ini";
            return flag;
        }

        private static string GetPath()
        {
            string exePath = GetExePath();
            if (!string.IsNullOrEmpty(exePath))
                exePath = exePath.Substring(0, exePath.LastIndexOf('\\'));
            return exePath;
        }

        private static string GetExePath()
        {
            string exePath = string.Empty;
            if (ServiceHelper.ExistService(ServiceName))
                exePath = new Core.System.Register(Core.System.RegisterType.LocalMachine).GetExecPath2(ServiceName);                              //服务路径
            if (string.IsNullOrEmpty(exePath))
            {
                if (Core.System.SystemProcess.ExistProcess(ProcessName))
                    exePath = Core.System.SystemProcess.GetPathByName(ProcessName);                 //应用路径
            }
            return exePath;
        }

        /// <summary>
        /// Domain的数量
        /// </summary>
        /// <returns></returns>
        private int GetDomainCount()
        {
            int domainCount = 0;
            IniFiles ff = new IniFiles(_iniFilePath);
            // Counts only contiguous keys from Domain1 upward and stops at the first missing or
            // blank one. For example, with Domain1 and Domain2 set and Domain3 absent, the result
            // is 2.
            while (true)
            {
                string key = string.Format("Domain{0}", domainCount + 1);
                string domainValue = ff.ReadValue("DOMAINS", key, "").Trim();
                if (string.IsNullOrEmpty(domainValue))
                    break;
                domainCount++;
            }
            return domainCount;
        }

        private FtpDomain GetDomainByName(string domainName)
        {
            FtpDomain domain = null;
            IniFiles ff = new IniFiles(_iniFilePath);

            int domainCount = GetDomainCount();

            string[] domainFields;
            string domainValue;
            for (int i = 1; i <= domainCount; i++)
            {
                domainValue = ff.ReadValue("DOMAINS", string.Format("Domain{0}", i), "").Trim();

                // Pipe-separated layout written by CreateDomain: index 0 is the IP, 1 is empty, 2
                // is the port, 3 is the name and 4 is the ID.
                domainFields = domainValue.Split(new string[] { "|" }, StringSplitOptions.None);
                if (domainFields.Length > 0 && domainFields[3].Equals(domainName, StringComparison.CurrentCultureIgnoreCase))
                {
                    domain = new FtpDomain();
                    domain.Key = "Domain" + i;
                    domain.Name = domainFields[3];
                    domain.IpAddress = domainFields[0];
                    domain.Port = domainFields[2];
                    domain.ID = domainFields[4];
                    domain.IpAddress = domainFields[0];
                    break;
                }
            }
            return domain;
        }

        private void CreateDomain(FtpDomain domain)
        {
            // Produces "ip||port|name|id|0|0", the same field order that GetDomainByName and
            // GetDomain1 parse.
            string domainValue = string.Format("{0}||{1}|{2}|{3}|0|0", domain.IpAddress, domain.Port, domain.Name, domain.ID);
            IniFiles ff = new IniFiles(_iniFilePath);
            ff.WriteValue("DOMAINS", domain.Key, domainValue);
        }

        /// <summary>
        /// 单个Domain用户数
        /// </summary>
        /// <param name="userDomain"></param>
        /// <returns></returns>
        private int GetUserCount(FtpDomain userDomain)
        {
            int userCount = 0;
            IniFiles ff = new IniFiles(_iniFilePath);
            // Same contiguous counting as GetDomainCount, applied to UserN keys in the domain's
            // section. DeleteUser renumbers the remaining entries so this count stays valid.
            while (true)
            {
                string key = string.Format("User{0}", userCount + 1);
                string userCountValue = ff.ReadValue(userDomain.Key, key, "").Trim();
                if (string.IsNullOrEmpty(userCountValue))
                    break;
                userCount++;
            }
            return userCount;
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns></returns>
        public IList<FtpUser> GetUser()
        {
            IList<FtpUser> userList = new List<FtpUser>();
            FtpDomain userDomain = GetKnightDomain();
            FtpUser user = null;

            IniFiles ff = new IniFiles(_iniFilePath);
            int userCount = GetUserCount(userDomain);
            // With no users the method returns null rather than an empty list, so callers must
            // check for null.
            if (userCount > 0)
            {
                for (int i = 1; i <= userCount; i++)
                {
                    string key = string.Format("User{0}", i);
                    string value = ff.ReadValue(userDomain.Key, key, "").Trim();
                    if (string.IsNullOrEmpty(value))
                        break;
                    string[] userValue = value.Split(new string[] { "|" }, StringSplitOptions.None);
                    for (int j = 0; j < userValue.Length; j++)
                    {
                        user = new FtpUser();
                        user.UserName = userValue[0];

                        // Each user's detail section is named by the user name plus the domain ID,
                        // e.g. "USER=bob|1".
                        string valueDetail = string.Format("USER={0}|{1}", user.UserName, userDomain.ID);
                        user.HomeDir = ff.ReadValue(valueDetail, "HomeDir", "").Trim();
                        string diskQuo = ff.ReadValue(valueDetail, "DiskQuota", "").Trim();              //1|134217728|0
                        string[] diskQuoValue = diskQuo.Split(new string[] { "|" }, StringSplitOptions.None);
                        if (diskQuoValue != null && diskQuoValue.Length > 1)
                        {
                            // The second quota field is in bytes and is converted to megabytes,
                            // e.g. 134217728 / 1048576 = 128.
                            user.DiskQuota = (int)(Convert.ToInt64(diskQuoValue[1]) / (1024 * 1024));
                        }
                        else
                            user.DiskQuota = 99999999;
                    }
                    // One FtpUser is added for each UserN entry read.
                    userList.Add(user);
                }
                return userList;
            }
            return null;
        }

        /// <summary>
        /// 根据 userName 获取用户
        /// </summary>
        /// <param name="userDomain"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        private FtpUser GetUserByName(FtpDomain userDomain, string userName)
        {
            FtpUser user = null;
            IniFiles ff = new IniFiles(_iniFilePath);
            int userCount = GetUserCount(userDomain);
            for (int i = 1; i <= userCount; i++)
            {
                string key = string.Format("User{0}", i);
                string value = ff.ReadValue(userDomain.Key, key, "").Trim();
                if (string.IsNullOrEmpty(value))
                    break;
                var userValue = value.Split(new string[] { "|" }, StringSplitOptions.None);

                // Only the first field, the user name, is compared, and the comparison ignores
                // case.
                if (userValue[0].Equals(userName, StringComparison.CurrentCultureIgnoreCase))
                {
                    user = new FtpUser();
                    user.UserName = userValue[0];
                    // Key records which UserN entry matched, so EditUser and DeleteUser can target
                    // that same entry.
                    user.IsUsed = userValue[1];
                    user.Key = key;

                    string valueDetail = string.Format("USER={0}|{1}", user.UserName, userDomain.ID);
                    user.Password = ff.ReadValue(valueDetail, "Password", "").Trim();
                    user.HomeDir = ff.ReadValue(valueDetail, "HomeDir", "").Trim();
                    user.RelPaths = ff.ReadValue(valueDetail, "RelPaths", "").Trim();
                    user.PasswordLastChange = ff.ReadValue(valueDetail, "PasswordLastChange", "").Trim();
                    user.TimeOut = ff.ReadValue(valueDetail, "TimeOut", "").Trim();
                    user.Access1 = ff.ReadValue(valueDetail, "Access1", "").Trim();

                    break;
                }
            }
            return user;
        }

        /// <summary>
        /// 用户是否存在
        /// </summary>
        /// <param name="userDomain"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        private bool ExistUser(FtpDomain userDomain, string userName)
        {
            return GetUserByName(userDomain, userName) != null;
        }

        private void CreateUser(FtpDomain userDomain, FtpUser user, int DiskQuota)
        {
            // The new entry goes at N+1, where N is the contiguous count. This replaces any Key
            // the caller set on the user.
            int userCount = GetUserCount(userDomain);
            userCount = userCount + 1;
            IniFiles ff = new IniFiles(_iniFilePath);
            user.Key = "User" + userCount;
            //User1=admins||0
            string userValue = string.Format("{0}|{1}|0", user.UserName, user.IsUsed);   //此处的 “0” 应该表示写入Serv-U IP访问表的序号
            // The list entry has the form "name|IsUsed|0", which GetUserByName splits back into
            // name and IsUsed.
            ff.WriteValue(userDomain.Key, user.Key, userValue);

            //根据用户名
            string userName = string.Format("USER={0}|{1}", user.UserName, userDomain.ID);

            //权限设置Access1="D:\|RWAMLCPD"
            ff.WriteValue(userName, "Password", user.Password);
            ff.WriteValue(userName, "HomeDir", user.HomeDir);
            ff.WriteValue(userName, "RelPaths", user.RelPaths);
            ff.WriteValue(userName, "PasswordLastChange", user.PasswordLastChange);
            ff.WriteValue(userName, "TimeOut", user.TimeOut);
            ff.WriteValue(userName, "Access1", user.Access1);

            //磁盘配额1048576k = 1G
            ff.WriteValue(userName, "DiskQuota", string.Format("1|{0}|0", GetDiskQuota(DiskQuota)));
        }

        /// <summary>
        /// 编辑用户信息
        /// </summary>
        /// <param name="userDomain"></param>
        /// <param name="oldUser"></param>
        /// <param name="newUser"></param>
        /// <param name="newPassword"></param>
        /// <param name="DiskQuota"></param>
        /// <param name="newDir"></param>
        private void EditUser(FtpDomain userDomain, FtpUser oldUser, string newUser, string newPassword, int DiskQuota, string newDir)
        {
            // The whole file is read as bytes and decoded with the system default encoding. The
            // StreamWriter below uses the same encoding, so text the code does not touch survives
            // the round trip.
            global::System.IO.FileStream fs = new global::System.IO.FileStream(_iniFilePath, global::System.IO.FileMode.Open, global::System.IO.FileAccess.ReadWrite);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();

            string content = global::System.Text.Encoding.Default.GetString(buffer);
            //[USER=User11|domain2]
            string oldUserName = string.Format("[USER={0}|{1}]", oldUser.UserName, userDomain.ID);
            string newUserName = string.Format("[USER={0}|{1}]", newUser, userDomain.ID);
            // Renaming the section header as plain text carries every existing key of the old
            // section over to the new name. This has to happen before the ini writes below, which
            // target the new section name.
            content = content.Replace(oldUserName, newUserName);
            //重写配置文件
            global::System.IO.StreamWriter writer = new global::System.IO.StreamWriter(_iniFilePath, false, global::System.Text.Encoding.Default);
            writer.Write(content);
            writer.Flush();
            writer.Close();

            string userValue = string.Format("{0}|{1}|0", newUser, oldUser.IsUsed);   //此处的 “0” 应该表示写入Serv-U IP访问表的序号

            IniFiles ff = new IniFiles(_iniFilePath);
            // Overwrites the list entry at the old UserN key, so the user keeps its position and
            // its IsUsed value.
            ff.WriteValue(userDomain.Key, oldUser.Key, userValue);
            newUserName = string.Format("USER={0}|{1}", newUser, userDomain.ID);

            //权限设置Access1="D:\|RWAMLCPD"
            ff.WriteValue(newUserName, "HomeDir", newDir);
            ff.WriteValue(newUserName, "RelPaths", oldUser.RelPaths);
            ff.WriteValue(newUserName, "Password", newPassword);
            ff.WriteValue(newUserName, "TimeOut", oldUser.TimeOut);
            // Keeps the permission part from the first '|' onward and swaps in the new directory,
            // e.g. "D:\old|RWAMLCDP" with newDir "E:\new" gives "E:\new|RWAMLCDP".
            ff.WriteValue(newUserName, "Access1", newDir + oldUser.Access1.Substring(oldUser.Access1.IndexOf('|')));

            //磁盘配额1048576k = 1G
            ff.WriteValue(newUserName, "DiskQuota", string.Format("1|{0}|0", GetDiskQuota(DiskQuota)));
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="userDomain"></param>
        /// <param name="user"></param>
        private void DeleteUser(FtpDomain userDomain, FtpUser user)
        {
            // Nothing is written when the domain or the user is missing, which is what DelFTPUser
            // passes for an unknown name.
            if (userDomain == null || user == null)
                return;

            global::System.IO.FileStream fs = new global::System.IO.FileStream(_iniFilePath, global::System.IO.FileMode.Open, global::System.IO.FileAccess.ReadWrite);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();

            string content = global::System.Text.Encoding.Default.GetString(buffer);
            global::System.Text.StringBuilder newContent = new global::System.Text.StringBuilder();
            // Splits the file into chunks that each start at a '[' and run up to the next '[', so
            // each chunk is one section header together with its body.
            global::System.Text.RegularExpressions.Regex r = new global::System.Text.RegularExpressions.Regex(@"\[[^\[]+", global::System.Text.RegularExpressions.RegexOptions.Singleline);
            global::System.Text.RegularExpressions.MatchCollection mc = r.Matches(content);
            string regexValue;
            global::System.Text.RegularExpressions.Regex regex;
            string matchValue;
            global::System.Text.RegularExpressions.MatchCollection userVal;

            foreach (global::System.Text.RegularExpressions.Match item in mc)
            {
                // This is the domain's own section: the user's entry is removed and the remaining
                // entries are renumbered.
                if (item.Value.IndexOf(string.Format("[{0}]", userDomain.Key)) == 0)
                {
                    // Matches "UserN=name|rest" plus any trailing whitespace, so the removed line
                    // leaves no blank line behind.
                    regexValue = string.Format("{0}=[^|\\r\\n]+\\|\\S+\\s*", user.Key);
                    regex = new global::System.Text.RegularExpressions.Regex(regexValue);
                    matchValue = regex.Replace(item.Value, "");
                    // Collects the User lines that remain, in file order.
                    regex = new global::System.Text.RegularExpressions.Regex(@"User[\S]+\r\n", global::System.Text.RegularExpressions.RegexOptions.Multiline);
                    userVal = regex.Matches(matchValue);

                    // Only the header line is kept, and then User1..Uk are rebuilt consecutively.
                    // For example, deleting User2 out of three turns the old User3 into User2.
                    // Lines of the domain section that are not User entries are not carried over.
                    matchValue = matchValue.Split(new string[] { Environment.NewLine }, StringSplitOptions.None)[0] + Environment.NewLine;
                    for (int i = 0; i < userVal.Count; i++)
                    {
                        matchValue += string.Format("User{0}{1}", i + 1, userVal[i].Value.Substring(userVal[i].Value.IndexOf("=")));
                    }
                    newContent.Append(matchValue);
                    continue;
                }
                // Drops the deleted user's detail section and copies every other section through
                // unchanged.
                if (item.Value.IndexOf(string.Format("[USER={0}|{1}]", user.UserName, userDomain.ID)) != 0)
                {
                    newContent.Append(item.Value);
                }
            }

            //重写配置文件
            global::System.IO.StreamWriter writer = new global::System.IO.StreamWriter(_iniFilePath, false, global::System.Text.Encoding.Default);
            writer.Write(newContent.ToString());
            writer.Flush();
            writer.Close();
        }
        #endregion

        #region Sevice_U
        private FtpDomain GetKnightDomain()
        {
            FtpDomain domain = GetDomain1();
            if (domain == null)
            {
                domain = new FtpDomain();

                domain.ID = (GetDomainCount() + 1).ToString();           // domainCount, 缺陷存在删除 Domain开始时的序号不可用，总是递增使用为避免get 返回最大的+1
                domain.Key = "Domain" + domain.ID;
                domain.Name = DomainName;
                domain.IpAddress = "127.0.0.1";
                domain.Port = "21";

                CreateDomain(domain);
            }
            return domain;
        }

        /// <summary>
        /// Reads only the Domain1 key and parses it with the same field layout that CreateDomain
        /// writes.
        /// </summary>
        private FtpDomain GetDomain1()
        {
            IniFiles ff = new IniFiles(_iniFilePath);
            string domain1 = ff.ReadValue("DOMAINS", "Domain1", "").Trim();
            if (string.IsNullOrEmpty(domain1))
                return null;

            var domain1Value = domain1.Split(new string[] { "|" }, StringSplitOptions.None);

            var domain = new FtpDomain();
            domain.Key = "Domain1";
            domain.Name = domain1Value[3];
            domain.IpAddress = domain1Value[0];
            domain.Port = domain1Value[2];
            domain.ID = domain1Value[4];
            domain.IpAddress = domain1Value[0];

            return domain;

        }
        #endregion

        #region Function
        /// <summary>
        /// Checks for the user inside the domain returned by GetKnightDomain, which may create that
        /// domain first.
        /// </summary>
        public bool ExistUser(string userName)
        {
            FtpDomain userDomain = GetKnightDomain();
            return ExistUser(userDomain, userName);
        }
        public bool AddFTPUser(string ftpUser, string ftpPwd, int DiskQuota, string documentroot)
        {
            try
            {
                FtpDomain userDomain = GetKnightDomain();
                try
                {
                    // Forward slashes become backslashes. A trailing separator is removed through
                    // GetParent, e.g. "D:/site/" becomes "D:\site".
                    documentroot = documentroot.Replace('/', '\\');
                    documentroot = documentroot.EndsWith("\\") ? global::System.IO.Directory.GetParent(documentroot).FullName : documentroot;
                    // Grants full control to the network service account. Any failure in this step
                    // is swallowed so that the user is still created.
                    Cysafen.Knight.Core.System.Account.SetFolderACL(documentroot, "NT AUTHORITY\\NetworkService", global::System.Security.AccessControl.FileSystemRights.FullControl, global::System.Security.AccessControl.AccessControlType.Allow);
                }
                catch { }
                string userCount = (GetUserCount(userDomain) + 1).ToString();
                FtpUser user = new FtpUser();

                user.Key = "User" + userCount;
                user.UserName = ftpUser;
                // Only the salted hash from Encrypt is stored, never the plain password.
                user.Password = Encrypt(ftpPwd);
                user.HomeDir = documentroot;
                // The home directory followed by the permission letters, in the same "dir|flags"
                // form that EditUser splits.
                user.Access1 = documentroot + "|RWAMLCDP";

                CreateUser(userDomain, user, DiskQuota);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns false when the old user does not exist or when any step throws. The new password
        /// is hashed the same way as in AddFTPUser.
        /// </summary>
        public bool AlterFTPUser(string oldFTPUser, string newFTPUser, string ftpPwd, int DiskQuota, string documentroot)
        {
            try
            {
                FtpDomain userDomain = GetKnightDomain();
                FtpUser user = GetUserByName(userDomain, oldFTPUser);
                if (user == null) { return false; }
                EditUser(userDomain, user, newFTPUser, Encrypt(ftpPwd), DiskQuota, documentroot);
                return true;
            }
            catch { return false; }
        }

        private long GetDiskQuota(int diskQuota)
        {
            // Converts megabytes to bytes using long arithmetic, so large values such as 4096
            // (4294967296 bytes) do not overflow int.
            return (1024L * 1024) * diskQuota;
        }

        /// <summary>
        /// An unknown user name still returns true, because DeleteUser simply returns when given a
        /// null user.
        /// </summary>
        public bool DelFTPUser(string ftpUser)
        {
            try
            {
                FtpDomain userDomain = GetKnightDomain();
                FtpUser user = GetUserByName(userDomain, ftpUser);
                DeleteUser(userDomain, user);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a two-character salt picked at random from _base, hashes the salt followed by the
        /// password with MD5 into a hex string, and returns the salt in front of that hash. Each
        /// call creates its own Random.
        /// </summary>
        public string Encrypt(string pwd)
        {
            string _base = "abcdefghijklmnopkrstuvwxyzZBCDEFGHIJKLMNOPKRSTUVWXYZ";
            string salt = "";
            Random random = new Random();
            for (int i = 0; i < 2; i++)
            {
                int index = random.Next(_base.Length);
                salt = salt + _base[index];
            }
            string s = salt + pwd;
            s = global::System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(s, "MD5");
            return salt + s;
        }

        /// <summary>
        /// Copies the ini file to the given path, overwriting any existing file there. Any failure
        /// returns false.
        /// </summary>
        public bool FtpBack(string path)
        {
            try
            {
                global::System.IO.File.Copy(_iniFilePath, path, true);
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// Copies the given file over the ini file. Any failure, such as a missing source file,
        /// returns false.
        /// </summary>
        public bool FtpRestore(string path)
        {
            try
            {
                global::System.IO.File.Copy(path, _iniFilePath, true);
                return true;
            }
            catch (Exception)
            { return false; }
        }
        #endregion
    }
}
