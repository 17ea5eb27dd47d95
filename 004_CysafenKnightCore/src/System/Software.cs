/*
 * Builds a list of installed programs from the uninstall entries under LocalMachine, walking both
 * the native location and the Wow6432Node location. Each subkey with a non-empty DisplayName
 * becomes one SoftwareInfo. The result is an untyped ArrayList holding only SoftwareInfo items.
 */
using System.Collections;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 已安装软件：读取注册表的卸载项
    /// </summary>
    public static class Software
    {
        /// <summary>
        /// Native entries come first in the list, then the Wow6432Node ones; no duplicates are
        /// removed, so a program registered under both can appear twice.
        /// </summary>
        private static readonly string[] UninstallPaths = new string[]
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
        };

        /// <summary>
        /// 软件列表(没有显示名称的卸载项不列出)
        /// </summary>
        /// <returns>SoftwareInfo 列表</returns>
        public static ArrayList GetSoftwareList()
        {
            ArrayList list = new ArrayList();
            foreach (string path in UninstallPaths)
            {
                using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(path))
                {
                    // A root that does not exist opens as null and is skipped.
                    if (uninstall == null)
                    {
                        continue;
                    }
                    foreach (string name in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey item = uninstall.OpenSubKey(name))
                        {
                            // The as cast turns a missing or non-string value into null, so such
                            // entries are dropped; the other fields below stay null when their
                            // values are absent.
                            string displayName = item.GetValue("DisplayName") as string;
                            if (string.IsNullOrEmpty(displayName))
                            {
                                continue;
                            }
                            SoftwareInfo info = new SoftwareInfo();
                            info.Name = displayName;
                            info.Version = item.GetValue("DisplayVersion") as string;
                            info.Publisher = item.GetValue("Publisher") as string;
                            info.InstallDate = item.GetValue("InstallDate") as string;
                            info.InstallLocation = item.GetValue("InstallLocation") as string;
                            list.Add(info);
                        }
                    }
                }
            }
            return list;
        }
    }
}
