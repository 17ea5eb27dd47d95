/*
 * Manages local Windows accounts and folder permissions through the WinNT directory provider and
 * the .NET access-control types. Each account method binds to a path under the local machine name,
 * changes the entry, commits and closes it, and turns any exception into false. CreatWinUserName
 * and RandomPassword build name and password strings. The folder methods add access rules that
 * subfolders and files inherit. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices;
using System.Security.AccessControl;
using System.IO;
using System.Security.Cryptography;

namespace Cysafen.Knight.Core.Common
{
    public class WinNT
    {
        /// <summary>
        /// 创建用户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool CreateAccount(string userName, string password, string description)
        {
            try
            {
                //创建DirectryEntery对象
                DirectoryEntry localMachine = new DirectoryEntry("WinNT://" + Environment.MachineName);
                // The new User child is written only by CommitChanges below, and any failure
                // before or during the commit goes to the catch and returns false.
                DirectoryEntry user = localMachine.Children.Add(userName, "User");
                user.Properties["FullName"].Add(userName);

                user.Invoke("SetPassword", new object[] { password });
                user.Invoke("Put", new object[] { "Description", description });
                // The flags are written as one combined value, 0x10000 + 0x0041 = 0x10041, through
                // Put. EditUser writes a different combination.
                user.Invoke("Put", new object[] { "UserFlags", 0x10000 + 0x0041 });

                user.CommitChanges();
                user.Close();
                localMachine.Close();

                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 修改本地用户的用户名和密码
        /// </summary>
        /// <param name="oldUser"></param>
        /// <param name="newUser"></param>
        /// <param name="newpass"></param>
        /// <returns></returns>
        public static bool EditUser(string oldUser, string newUser, string newpass)
        {
            try
            {
                // Binds straight to the user's path, so a user that does not exist makes the Name
                // read below throw, and the catch returns false.
                DirectoryEntry de = new DirectoryEntry("WinNT://" + Environment.MachineName + "/" + oldUser);
                // The match ignores case, so "Admin" passes for an existing "admin".
                if (!de.Name.Equals(oldUser, StringComparison.CurrentCultureIgnoreCase))
                    return false;
                de.Rename(newUser);
                // FullName is replaced at index 0. The rename, name, password and flags are all
                // saved together by CommitChanges.
                de.Properties["FullName"][0] = newUser;
                de.Invoke("SetPassword", new object[] { newpass });
                // 0x10000 + 0x0201 = 0x10201 replaces the whole flag value, so the 0x10041 set by
                // CreateAccount is not kept.
                de.Invoke("Put", new object[] { "UserFlags", 0x10000 + 0x0201 });
                de.CommitChanges();
                de.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除本地用户
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool DeleteAccount(string userName)
        {
            try
            {
                DirectoryEntry localMachine = new DirectoryEntry("WinNT://" + Environment.MachineName);
                // Looks at every child of the machine entry, not only users, and removes the first
                // one whose name matches, ignoring case. The loop breaks right after Remove, so it
                // does not keep enumerating the collection it just changed.
                foreach (DirectoryEntry d in localMachine.Children)
                {
                    if (d.Name.Equals(userName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        localMachine.Children.Remove(d);
                        break;
                    }
                }
                localMachine.CommitChanges();
                localMachine.Close();
                // True is returned even when no child matched, so it does not prove an account was
                // removed.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 生产用户名
        /// </summary>
        /// <param name="servername"></param>
        /// <returns></returns>
        public static string CreatWinUserName(string servername)
        {
            string ss = servername;
            global::System.Text.RegularExpressions.Regex regex = new global::System.Text.RegularExpressions.Regex(@"^www.*");
            if (regex.Match(servername).Success)
            {
                ss = ss.Substring(4);
            }

            ss = ss.Replace(".", "_");
            ss = "IUser_" + ss;
            return ss;
        }

        /// <summary>
        /// 随机密码
        /// </summary>
        /// <param name="pwdlen"></param>
        /// <returns></returns>
        public static string RandomPassword(int pwdlen)
        {
            string pwd = "";
            // The alphabet has 49 characters: 26 lowercase letters, 10 digits and 13 symbols, with
            // no uppercase.
            string strtou = "abcdefghijklmnopqrstuvwxyz0123456789~!@#$%^&*_-+=";
            int n;
            byte[] data = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                // A pwdlen of zero or below skips the loop and returns an empty string.
                for (int i = 0; i < pwdlen; i++)
                {
                    rng.GetBytes(data);
                    // Each character takes four fresh random bytes, read as an unsigned integer
                    // and reduced modulo 49. For example, 100 % 49 = 2 selects 'c'.
                    n = (int)(BitConverter.ToUInt32(data, 0) % (uint)strtou.Length);
                    pwd = pwd + strtou[n];
                }
            }
            return pwd;
        }

        /// <summary>
        /// 设置应用程序权限
        /// </summary>
        /// <param name="FoldersPath"></param>
        public static void FoldersPermissions(string FoldersPath)
        {
            // Grants the account name BATCH read-and-execute on the folder, and its subfolders and
            // files inherit it through the overload below.
            bool isAbleToAdd = SetFolderACL(FoldersPath, "BATCH", FileSystemRights.ReadAndExecute, AccessControlType.Allow);
        }

        //adds/resets/removes a  FileSystemAccessRule  to/from a folder  
        public static bool SetFolderACL(string FolderPath, string UserName, FileSystemRights Rights, AccessControlType AllowOrDeny)
        {
            // Container and object inheritance with no propagation flags make the rule cover the
            // folder, its subfolders and its files. Add merges the rule with the existing ones.
            InheritanceFlags Inherits = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            return SetFolderACL(FolderPath, UserName, Rights, AllowOrDeny, Inherits, PropagationFlags.None, AccessControlModification.Add);
        }

        //adds/resets/removes a  FileSystemAccessRule  to/from a folder  
        public static bool SetFolderACL(string FolderPath, string UserName,
                                         FileSystemRights Rights, AccessControlType AllowOrDeny,
                                         InheritanceFlags Inherits, PropagationFlags PropagateToChildren,
                                         AccessControlModification AddResetOrRemove)
        {
            bool result;
            DirectoryInfo dInfo = new DirectoryInfo(FolderPath);
            // Reads the folder's full security descriptor. This overload has no catch, so a
            // missing folder or denied access throws to the caller.
            DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.All);
            FileSystemAccessRule newRule = new FileSystemAccessRule(UserName, Rights, Inherits, PropagateToChildren, AllowOrDeny);
            // ModifyAccessRule changes only the in-memory descriptor and sets result.
            // SetAccessControl then writes the descriptor back whatever result holds.
            dSecurity.ModifyAccessRule(AddResetOrRemove, newRule, out result);
            dInfo.SetAccessControl(dSecurity);

            //returns true is operation succeeded 
            return result;
        }
    }
}
