using System;
using System.DirectoryServices;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.Security
{
    /// <summary>
    /// 安全优化(基本)：Guest帐户、网络凭证存储、匿名共享和命名管道、可远程访问的注册表路径；
    /// 成功返回 "true"
    /// </summary>
    public class SecurityOptions
    {
        public static readonly SecurityOptions instance = new SecurityOptions();

        private static readonly string LsaPath = @"SYSTEM\CurrentControlSet\Control\Lsa";
        private static readonly string LanmanServerPath = @"SYSTEM\CurrentControlSet\Services\LanmanServer\Parameters";
        private static readonly string ExactPathsPath = @"SYSTEM\CurrentControlSet\Control\SecurePipeServers\winreg\AllowedExactPaths";
        private static readonly string PathsPath = @"SYSTEM\CurrentControlSet\Control\SecurePipeServers\winreg\AllowedPaths";

        // Windows 默认的可远程访问的注册表路径
        private static readonly string[] DefaultExactPaths = new string[]
        {
            @"System\CurrentControlSet\Control\ProductOptions",
            @"System\CurrentControlSet\Control\Server Applications",
            @"Software\Microsoft\Windows NT\CurrentVersion"
        };

        // Windows 默认的可远程访问的注册表路径和子路径
        private static readonly string[] DefaultPaths = new string[]
        {
            @"System\CurrentControlSet\Control\Print\Printers",
            @"System\CurrentControlSet\Services\Eventlog",
            @"Software\Microsoft\OLAP Server",
            @"Software\Microsoft\Windows NT\CurrentVersion\Print",
            @"Software\Microsoft\Windows NT\CurrentVersion\Windows",
            @"System\CurrentControlSet\Control\ContentIndex",
            @"System\CurrentControlSet\Control\Terminal Server",
            @"System\CurrentControlSet\Control\Terminal Server\UserConfig",
            @"System\CurrentControlSet\Control\Terminal Server\DefaultUserConfiguration",
            @"Software\Microsoft\Windows NT\CurrentVersion\Perflib",
            @"System\CurrentControlSet\Services\SysmonLog"
        };

        // ADS_UF_ACCOUNTDISABLE
        private const int AccountDisable = 0x0002;

        /// <summary>
        /// 启用Guest
        /// </summary>
        public string AllowGuest()
        {
            SetGuestDisabled(false);
            return "true";
        }

        /// <summary>
        /// 禁用Guest
        /// </summary>
        public string ForbidGuest()
        {
            SetGuestDisabled(true);
            return "true";
        }

        /// <summary>
        /// 启用“不允许为网络身份验证储存凭证”
        /// </summary>
        public string AllowPZ()
        {
            SetValue(LsaPath, "disabledomaincreds", 1, RegistryValueKind.DWord);
            return "true";
        }

        /// <summary>
        /// 禁用“不允许为网络身份验证储存凭证”
        /// </summary>
        public string ForbidPZ()
        {
            SetValue(LsaPath, "disabledomaincreds", 0, RegistryValueKind.DWord);
            return "true";
        }

        /// <summary>
        /// 可匿名访问的共享(全部删除)
        /// </summary>
        public string DelGX()
        {
            SetValue(LanmanServerPath, "NullSessionShares", new string[0], RegistryValueKind.MultiString);
            return "true";
        }

        /// <summary>
        /// 可匿名访问的命名管道(全部删除)
        /// </summary>
        public string DelMMGD()
        {
            SetValue(LanmanServerPath, "NullSessionPipes", new string[0], RegistryValueKind.MultiString);
            return "true";
        }

        /// <summary>
        /// 可远程访问的注册表路径(一键设置：清空)
        /// </summary>
        public string SetPath()
        {
            SetValue(ExactPathsPath, "Machine", new string[0], RegistryValueKind.MultiString);
            return "true";
        }

        /// <summary>
        /// 可远程访问的注册表路径(一键还原：Windows默认值)
        /// </summary>
        public string RestorePath()
        {
            SetValue(ExactPathsPath, "Machine", DefaultExactPaths, RegistryValueKind.MultiString);
            return "true";
        }

        /// <summary>
        /// 可远程访问的注册表路径和子路径(一键设置：清空)
        /// </summary>
        public string SetChildPath()
        {
            SetValue(PathsPath, "Machine", new string[0], RegistryValueKind.MultiString);
            return "true";
        }

        /// <summary>
        /// 可远程访问的注册表路径和子路径(一键还原：Windows默认值)
        /// </summary>
        public string RestoreChildPath()
        {
            SetValue(PathsPath, "Machine", DefaultPaths, RegistryValueKind.MultiString);
            return "true";
        }

        private static void SetGuestDisabled(bool disabled)
        {
            using (DirectoryEntry guest = new DirectoryEntry("WinNT://" + Environment.MachineName + "/Guest,user"))
            {
                int flags = (int)guest.Properties["UserFlags"].Value;
                flags = disabled ? flags | AccountDisable : flags & ~AccountDisable;
                guest.Invoke("Put", new object[] { "UserFlags", flags });
                guest.CommitChanges();
            }
        }

        private static void SetValue(string path, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                key.SetValue(name, value, kind);
            }
        }
    }
}
