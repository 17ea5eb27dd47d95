/*
 * Reads and rewrites the access control lists of Windows folders. AddMiniDirectoryPower creates
 * the folder if needed and cuts it off from inheritance. It then removes entries of accounts other
 * than Users, CREATOR OWNER, SYSTEM and Administrators, and grants SYSTEM and Administrators
 * inheritable full control; setAdminACLByPath forwards to it. GetACL and onlyAdminUser split a
 * folder's rules into non-admin and admin entries, and SetDirectorySecurity applies one
 * modification for one account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

namespace Cysafen.Knight.Core.Security
{
    public class FileSecurityOper
    {
        /// <summary>
        /// C# 修改文件的权限
        /// </summary>
       /*
            ACL 表示访问控制列表中的条目。 每个条目包含有关的信息：
　　                  1.      访问该对象的人员
　　                  2.      此人可以执行的操作（访问保护）
　　                  3.      以何种方式在其他对象之间传播访问保护
　　            
                    INHERIT_ONLY   :    指示访问保护应该仅用于子对象。它不会应用到该命名的对象。
　　                 NO_PROPAGATE_INHERIT  :    这暂时免除子级 （或子孙级，如果使用 SE_DACL_AUTO_INHERITED）。不是来自较高层级的继承，但是子级仍应在以下指定的条件下从该级别继承任何访问保护
　　                 SUB_CONTAINERS_AND_OBJECTS_INHERIT  :    通过继承从父对象到子容器和子对象传递任何访问保护
　　                 SUB_CONTAINERS_ONLY_INHERIT  ：          通过继承从父对象到子容器传递任何访问保护
　　                 SUB_OBJECTS_ONLY_INHERIT        :         通过继承将任何访问保护从父对象传递给子对象
            */
        public static FileSystemRights FullControl
        {
            get
            {
                return FileSystemRights.FullControl;
            }
        }
        /// <summary>
        /// 给文件添加最低的专属权限
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static bool AddMiniDirectoryPower(string dir)
        {
            //添加目录的权限，1.所有B
            string GroupB = "BUILTIN\\Administrators";//管理员
            string Admin = "NT AUTHORITY\\SYSTEM";
            try
            {
                //判断文件是否存在
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                //获取文件的信息和权限
                DirectoryInfo DirInfo_First = new DirectoryInfo(dir);
                //还原文件权限
                if ((DirInfo_First.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Setting Normal replaces every attribute, not only ReadOnly, so flags such as
                    // Hidden or System are cleared too.
                    DirInfo_First.Attributes = FileAttributes.Normal;
                }

                DirectorySecurity DirSecurity = DirInfo_First.GetAccessControl();
                // Inherited entries are turned into explicit ones so the loop below can remove them.
                DirSecurity.SetAccessRuleProtection(true, true);
                DirInfo_First.SetAccessControl(DirSecurity);
                // Reading the ACL back after the protection write is what makes the copied parent
                // entries appear as explicit rules in this object.
                DirSecurity = DirInfo_First.GetAccessControl();
                //添加一条新的规则
                FileSystemAccessRule FileRule = new FileSystemAccessRule(GroupB,
                                                                        FileSystemRights.FullControl,
                                                                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                                        PropagationFlags.None,
                                                                        AccessControlType.Allow);

                FileSystemAccessRule FileRule2 = new FileSystemAccessRule(Admin,
                                                                        FileSystemRights.FullControl,
                                                                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                                        PropagationFlags.None,
                                                                        AccessControlType.Allow);
                // Identities are translated to NTAccount names and compared below as exact
                // strings, so only accounts spelled exactly as in the condition are kept.
                FileSystemAccessRule[] arr = DirSecurity.GetAccessRules(true, true, typeof(NTAccount)).Cast<FileSystemAccessRule>().ToArray();
                foreach (FileSystemAccessRule a in arr)
                {
                    // RemoveAccessRuleAll drops every entry for that identity that has the same
                    // allow-or-deny type as the visited rule; because each rule is visited, both
                    // types go.
                    if (a.IdentityReference.Value != "BUILTIN\\Users" && a.IdentityReference.Value != "CREATOR OWNER" && !a.IdentityReference.ToString().Equals("NT AUTHORITY\\SYSTEM")
                        && !a.IdentityReference.Value.Equals("BUILTIN\\Administrators")) 
                        DirSecurity.RemoveAccessRuleAll(a);
                }
                // Kept entries stay. The two new rules add full control inherited by subfolders
                // (ContainerInherit) and files (ObjectInherit), and PropagationFlags.None passes
                // it to all descendants.
                DirSecurity.AddAccessRule(FileRule);
                DirSecurity.AddAccessRule(FileRule2);
                // The rule changes reach disk only with this write, and the modified DACL replaces the
                // folder's current one as a whole.
                DirInfo_First.SetAccessControl(DirSecurity);
                return true;
            }
            catch
            {
                // Any failure returns false without detail. A failure after the first
                // SetAccessControl leaves the folder cut off from inheritance but still holding
                // its old entries.
                return false;
            }
        }

        /// <summary>
        /// 获取ACL中管理员组的权限
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        private static List<FileSystemAccessRule> onlyAdminUser(String Path)
        { 
            List<FileSystemAccessRule> result = new List<FileSystemAccessRule>();
            // Unlike GetACL, this reads every section, including the audit list, and reading the
            // audit list requires the security privilege.
            DirectorySecurity DirSecurity = Directory.GetAccessControl(Path, AccessControlSections.All);
            foreach (FileSystemAccessRule BRule in DirSecurity.GetAccessRules(true, true, typeof(NTAccount)))
            {
                if (BRule.IdentityReference.ToString().Equals("NT AUTHORITY\\SYSTEM") || BRule.IdentityReference.Value.Equals("BUILTIN\\Administrators")) 
                    result.Add(BRule);
            
            }
            return result;
        }

        public static bool setAdminACLByPath(string Path) {
            return FileSecurityOper.AddMiniDirectoryPower(Path);
        }
        /// <summary>
        /// 获取指定目录的ACL规则
        /// </summary>
        /// <param name="FolderPath">指定目录</param>
        /// <returns></returns>
        public static List<FileSystemAccessRule> GetACL(String FolderPath)
        {
            List<FileSystemAccessRule> result = new List<FileSystemAccessRule>();
            FileSystemAccessRule BRule = null;
            DirectorySecurity DirSecurity = Directory.GetAccessControl(FolderPath, AccessControlSections.Access);
            foreach (FileSystemAccessRule BRule1 in DirSecurity.GetAccessRules(true, true, typeof(NTAccount)))
            {
                BRule = BRule1;
                // Complement of onlyAdminUser: keeps the rules, inherited ones included, whose
                // account is neither SYSTEM nor Administrators.
                if (BRule.IdentityReference.ToString() != "NT AUTHORITY\\SYSTEM" && BRule.IdentityReference.Value != "BUILTIN\\Administrators")
                    result.Add(BRule);
            }
            return result;
        }

        /// <summary>
        /// 修改Directory的访问权限
        /// </summary>
        /// <param name="FileName">文件全路径名</param>
        /// <param name="Account">允许或拒绝访问的用户</param>
        /// <param name="UserRights"> 访问权限</param>
        /// <param name="type">访问控制 允许或者拒绝</param>
        /// <param name="type1">修改方式，增加，删除，清除</param>
        /// <param name="iFlags">继承标志<para>ContainerInherit     此文件夹的子文件夹继承这个 访问规则</para>
        ///                     <para>ObjectInherit        子文件继承这个访问规则。</para>
        ///                     <para>NoPropagateInherit   不传播继承标志，这意味着仅仅前两个参数子结点继承访问控制规则</para>
        ///                     <para>InheritOnly          对象实例化容器子表示 继承，一个实例T.当且前的实例是当前目录的子目录或者</para>
        ///                     <para> 帮一个对象实例只是表示对象的继承 ，一个实例设置一个目录里的文件，但它不使用 在文件夹本身（没有权限在父目录设置）</para>
        /// </param>
        /// <returns></returns>
        public static void SetDirectorySecurity(string FileName, string Account, FileSystemRights UserRights, AccessControlType type, AccessControlModification type1, InheritanceFlags iFlags)
        {
            bool isModified = false;
            DirectoryInfo dInfo = new DirectoryInfo(FileName);
            //文件安全证书
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // With PropagationFlags.None, iFlags alone decides which kinds of descendants inherit
            // the rule.
            FileSystemAccessRule FRule = new FileSystemAccessRule(Account, UserRights, iFlags, PropagationFlags.None, type);
            // type1 selects the change: for example, Add merges the rule in, Set replaces the
            // account's rules of the same allow-or-deny type, and RemoveAll drops them. The change
            // is only written to the folder by SetAccessControl afterwards.
            dSecurity.ModifyAccessRule(type1, FRule, out isModified);
            ////修改文件这行属性
            dInfo.SetAccessControl(dSecurity);

        }    
    }
}
