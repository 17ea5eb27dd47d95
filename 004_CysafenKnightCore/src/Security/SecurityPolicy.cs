/*
 * Walks the system drive from its root, applies an administrator ACL to each directory through
 * FileSecurityOper, and reports each directory through GlobalEvent. SetSysDir resets the static
 * counter, registers the current thread in HashCache, finds the drive root and starts the
 * recursion in SetSystemDir. Its closing message carries the number of directories visited.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.DirectoryServices;
using System.ServiceProcess;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Files;

namespace Cysafen.Knight.Core.Security
{
    public class SecurityPolicy
    {
        public static string SetSysDir()
        {
            i = 0;

            HashCache.Add(Thread.CurrentThread.Name + ":TH", Thread.CurrentThread);

            string result = string.Empty;
            // If the System folder is C:\Windows\System32, IndexOf(":") is 1, so Substring(0, 3)
            // yields C:\ as the start of the walk.
            try
            {
                //System
                string s1 = Environment.GetFolderPath(Environment.SpecialFolder.System);

                //系统盘根目录
                string stmp = s1.Substring(0, s1.IndexOf(":") + 2);
                //Set SystemDir
                SetSystemDir(stmp);
                GlobalEvent.SetMsg("complete," + i);
            }
            catch (Exception)
            {
                GlobalEvent.SetMsg("error," + i);

            }
            // result is never reassigned, so the caller always gets an empty string; success or
            // failure shows only in the message.
            return result;
        }

        private static int i = 0;
        /// <summary>
        /// 假定 任意一个文件为管理员后 ，其上级目录亦对管理员开启
        /// 其它指定文件系统目录设定
        /// </summary>
        /// <param name="dirPath"></param>
        private static void SetSystemDir(string dirPath)
        {
            Application.DoEvents();
            try
            {
                //文件目录更改
                if (Directory.Exists(dirPath))
                {
                    i++;

                    DirectoryInfo d = new DirectoryInfo(dirPath);
                    //子目录
                    DirectoryInfo[] tmpDir = d.GetDirectories();

                    // Subdirectories are listed before the ACL is set. If either call throws, the
                    // empty catch below skips this directory's whole subtree, but its siblings are
                    // still visited.
                    FileSecurityOper.setAdminACLByPath(dirPath);

                    GlobalEvent.SetMsg(dirPath + "," + i);

                    //递归遍历更改目录，将权限收回to admin
                    if (tmpDir != null && tmpDir.Length > 0)
                    {
                        foreach (DirectoryInfo _tmpD in tmpDir)
                        {

                            SetSystemDir(_tmpD.FullName);
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
