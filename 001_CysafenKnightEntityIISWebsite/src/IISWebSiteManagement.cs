/*
 * Reads and writes settings on the IIS metabase root node through System.DirectoryServices, and
 * sites below that node inherit them. Every method opens its own DirectoryEntry on RootPath and
 * disposes it, so no state is shared between calls. The setters change cached properties and then
 * call CommitChanges. Most methods catch errors and return false; SetIISWebsiteRightsToDefault
 * returns the exception message instead. The two getters do not catch, so their errors reach the
 * caller.
 */
using System;
using System.DirectoryServices;

namespace Cysafen.Knight.Entity.IISWebsite
{
    /// <summary>
    /// IIS根节点(IIS://localhost/W3SVC)的访问权限、连接超时和保持HTTP连接，通过元数据库设置；
    /// 各站点继承根节点上的值
    /// </summary>
    public class IISWebSiteManagement
    {
        /// <summary>
        /// This is the ADSI path of the W3SVC node on the local machine, and every method in this
        /// class works on it.
        /// </summary>
        private const string RootPath = "IIS://localhost/W3SVC";

        /// <summary>
        /// IIS是否安装(元数据库中存在W3SVC)
        /// </summary>
        /// <returns></returns>
        public bool ExistIIS()
        {
            try
            {
                // Exists can throw, for example when the IIS provider is not registered. The catch
                // turns that into false, the same answer as an absent node.
                return DirectoryEntry.Exists(RootPath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取根节点的访问权限
        /// </summary>
        /// <returns></returns>
        public IIISAccessRightcs GetRootAccessRights()
        {
            // This method has no try/catch. A missing node, or a property without a value, makes
            // the (bool) casts below throw to the caller.
            using (DirectoryEntry root = new DirectoryEntry(RootPath))
            {
                IIISAccessRightcs rights = new IIISAccessRightcs();
                rights.AccessRead = (bool)root.Properties["AccessRead"].Value;
                rights.AccessWrite = (bool)root.Properties["AccessWrite"].Value;
                rights.AccessScript = (bool)root.Properties["AccessScript"].Value;
                rights.AccessExecute = (bool)root.Properties["AccessExecute"].Value;
                rights.AccessSource = (bool)root.Properties["AccessSource"].Value;
                rights.EnableDirBrowsing = (bool)root.Properties["EnableDirBrowsing"].Value;
                return rights;
            }
        }

        /// <summary>
        /// 按指定的权限设置根节点
        /// </summary>
        /// <param name="rights"></param>
        /// <returns></returns>
        public bool SetIISWebsiteToSpecified(IIISAccessRightcs rights)
        {
            try
            {
                // The using block disposes the entry after SetRights has committed, so the change
                // is already written when the method returns true.
                using (DirectoryEntry root = new DirectoryEntry(RootPath))
                {
                    SetRights(root, rights);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根节点权限恢复为默认(读取、脚本)
        /// </summary>
        /// <returns>"true" 或错误信息</returns>
        public string SetIISWebsiteRightsToDefault()
        {
            try
            {
                // A new IIISAccessRightcs starts with all six flags false. Only Read and Script
                // are switched on, so SetRights clears Write, Execute, Source and
                // EnableDirBrowsing on the root.
                IIISAccessRightcs rights = new IIISAccessRightcs();
                rights.AccessRead = true;
                rights.AccessScript = true;
                using (DirectoryEntry root = new DirectoryEntry(RootPath))
                {
                    SetRights(root, rights);
                }
                // The method reports success as the text "true" and failure as e.Message, so
                // callers have to compare strings rather than test a bool.
                return "true";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// 设置根节点连接超时(秒)
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool SetRootConenectionTimeOut(int timeout)
        {
            try
            {
                using (DirectoryEntry root = new DirectoryEntry(RootPath))
                {
                    root.Properties["ConnectionTimeout"].Value = timeout;
                    // Without CommitChanges the value stays only in the entry's property cache and
                    // is lost when the entry is disposed.
                    root.CommitChanges();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取根节点连接超时(秒)
        /// </summary>
        /// <returns></returns>
        public int GetConnectionTimeout()
        {
            using (DirectoryEntry root = new DirectoryEntry(RootPath))
            {
                // Convert.ToInt32 turns a null value into 0, so a root node with no
                // ConnectionTimeout reads as 0 seconds instead of throwing.
                return Convert.ToInt32(root.Properties["ConnectionTimeout"].Value);
            }
        }

        /// <summary>
        /// 设置根节点是否保持HTTP连接
        /// </summary>
        /// <param name="isalive"></param>
        /// <returns></returns>
        public bool SetRootAllowKeepAlive(bool isalive)
        {
            try
            {
                using (DirectoryEntry root = new DirectoryEntry(RootPath))
                {
                    root.Properties["AllowKeepAlive"].Value = isalive;
                    root.CommitChanges();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// All six flags are written every time, so any flag that is false in rights is cleared on
        /// the root. A single CommitChanges then saves all of them together.
        /// </summary>
        private static void SetRights(DirectoryEntry root, IIISAccessRightcs rights)
        {
            root.Properties["AccessRead"].Value = rights.AccessRead;
            root.Properties["AccessWrite"].Value = rights.AccessWrite;
            root.Properties["AccessScript"].Value = rights.AccessScript;
            root.Properties["AccessExecute"].Value = rights.AccessExecute;
            root.Properties["AccessSource"].Value = rights.AccessSource;
            root.Properties["EnableDirBrowsing"].Value = rights.EnableDirBrowsing;
            root.CommitChanges();
        }
    }
}
