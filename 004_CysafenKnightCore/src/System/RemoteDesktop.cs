/*
 * Reads and changes two Windows Remote Desktop settings in the local machine registry through the
 * Register helper: whether connections are allowed, and which TCP port is used. The public Enabled
 * and Port properties forward to private getters and setters. Each getter and setter opens a new
 * LocalMachine Register on every call, so no registry state is kept between calls.
 */
using System;

using Microsoft.Win32;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 远程桌面
    /// </summary>
    public static class RemoteDesktop
    {
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE, because every access here uses
        /// RegisterType.LocalMachine.
        /// </summary>
        static readonly string TSSvrKeyPath = "SYSTEM\\CurrentControlSet\\Control\\Terminal Server";
        /// <summary>
        /// A deny flag: 0 means connections are allowed, so the stored value is the inverse of
        /// Enabled.
        /// </summary>
        static readonly string TSSvrKey = "fDenyTSConnections";

        /// <summary>
        /// The port is kept under two keys. SetPort writes the same PortNumber value here and under
        /// the WinStations RDP-Tcp key, while GetPort reads only this one.
        /// </summary>
        static readonly string TSSvrPortKeyPath = @"SYSTEM\CurrentControlSet\Control\Terminal Server\Wds\rdpwd\Tds\tcp";
        static readonly string TSSvrPortKey = "PortNumber";
        // 终端服务端口,该端口用于登录远程桌面
        static readonly string TSSvrPortKeyPathEx = @"SYSTEM\CurrentControlSet\Control\Terminal Server\WinStations\RDP-Tcp";


        /// <summary>
        /// 启用或禁用远程桌面功能
        /// </summary>
        public static bool Enabled
        {
            get
            {
                return GetEnabled();
            }
            set
            {
                SetEnabled(value);
            }
        }

        /// <summary>
        /// 远程桌面端口
        /// </summary>
        public static int Port
        {
            get
            {
                return GetPort();
            }
            set
            {
                SetPort(value);
            }
        }

        /// <summary>
        /// 获取远程桌面用户名集合
        /// </summary>
        /// <returns>远程桌面用户名集合</returns>
        public static string[]  GetRemoteAccounts()
        {
            string[] lists=new string[0];
            return lists;
        }

        /// <summary>
        /// 增加远程桌面用户
        /// </summary>
        /// <param name="account">远程桌面用户名</param>
        /// <param name="password">远程桌面密码</param>
        /// <returns>true/false</returns>
        public static bool AddRemoteAccount(string account,string password)
        {
            return true;
        }

        /// <summary>
        /// 删除远程桌面用户
        /// </summary>
        /// <param name="account">远程桌面用户名</param>
        /// <returns>true/false</returns>
        public static bool DelRemoteAccount(string account)
        {
            return true;
        }

        /// <summary>
        /// 重置远程桌面密码
        /// </summary>
        /// <param name="account">远程桌面用户名</param>
        ///  <param name="newPwd">远程桌面新密码</param>
        /// <returns>true/false</returns>
        public static bool ResetRemotePassword(string account,string newPwd)
        {
            return true;
        }

        /// <summary>
        /// 修改远程桌面用户名
        /// </summary>
        /// <param name="oldAccountName">远程桌面旧用户名</param>
        ///  <param name="newAccountName">远程桌面新用户名</param>
        /// <returns>true/false</returns>
        public static bool UpdateRemoteAccount(string oldAccountName,string newAccountName)
        {
            return true;
        }

        /// <summary>
        /// 获取黑名单IP集合
        /// </summary>
        /// <returns>黑名单IP集合</returns>
        public static string[] GetLimitList()
        {
            string[] lists=new string[0];
            return lists;
        }

        /// <summary>
        /// 增加黑名单IP
        /// </summary>
        /// <param name="ip">IP地址</param>
        /// <returns>true/false</returns>
        public static bool AddIpLimit(string ip)
        {
            return true;
        }

        private static bool  GetEnabled()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            // A missing value defaults to "1", so Remote Desktop then reads as disabled; only the
            // exact text "0" counts as enabled.
            return reg.GetRegVal(TSSvrKeyPath, TSSvrKey, "1").Equals("0");
        }

        private static void  SetEnabled(bool enabled)
        {
            Register reg = new Register(RegisterType.LocalMachine);
            // Stored as a DWord: Enabled = true writes 0, false writes 1.
            reg.SetRegVal(TSSvrKeyPath, TSSvrKey, enabled ? 0 : 1, RegistryValueKind.DWord);
        }

        private static int GetPort()
        {
            Register reg = new Register(RegisterType.LocalMachine);
            // Falls back to 3389 when the value is absent; stored text that is not a whole number
            // makes int.Parse throw.
            return int.Parse(reg.GetRegVal(TSSvrPortKeyPath, TSSvrPortKey, "3389"));
        }

        private static void SetPort(int port)
        {
            Register reg = new Register(RegisterType.LocalMachine);
            // The port is not range-checked, and the two writes are separate calls, so if the
            // second one throws, the first key already holds the new port.
            reg.SetRegVal(TSSvrPortKeyPath, TSSvrPortKey, port, RegistryValueKind.DWord);
            reg.SetRegVal(TSSvrPortKeyPathEx, TSSvrPortKey, port, RegistryValueKind.DWord);
        }
    }
}
