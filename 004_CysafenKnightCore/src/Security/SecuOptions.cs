using System;
using Microsoft.Win32;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.Security
{
    /// <summary>
    /// 本地安全选项：上次登录用户名、SAM匿名枚举和IPC空连接、ICMP、Workstation服务；
    /// 成功返回 "true"
    /// </summary>
    public class SecuOptions
    {
        private static readonly string PolicySystemPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";
        private static readonly string LsaPath = @"SYSTEM\CurrentControlSet\Control\Lsa";
        // 停止Workstation服务后，WinNT:// 枚举不到用户组和进程
        private static readonly string WorkstationService = "LanmanWorkstation";
        private static readonly string WorkstationPath = @"SYSTEM\CurrentControlSet\Services\LanmanWorkstation";

        public static SecuOptions Instance
        {
            get
            {
                return new SecuOptions();
            }
        }

        /// <summary>
        /// 不显示上次登录的用户名
        /// </summary>
        public string LimitLoginName()
        {
            SetDWord(PolicySystemPath, "DontDisplayLastUserName", 1);
            return "true";
        }

        /// <summary>
        /// 显示上次登录的用户名
        /// </summary>
        public string StartLoginName()
        {
            SetDWord(PolicySystemPath, "DontDisplayLastUserName", 0);
            return "true";
        }

        /// <summary>
        /// 禁止SAM帐户的匿名枚举和IPC空连接
        /// </summary>
        public string LimitSam()
        {
            SetDWord(LsaPath, "RestrictAnonymousSAM", 1);
            SetDWord(LsaPath, "RestrictAnonymous", 1);
            return "true";
        }

        /// <summary>
        /// 允许SAM帐户的匿名枚举和IPC空连接
        /// </summary>
        public string StartSam()
        {
            SetDWord(LsaPath, "RestrictAnonymousSAM", 0);
            SetDWord(LsaPath, "RestrictAnonymous", 0);
            return "true";
        }

        /// <summary>
        /// 禁用ICMP回显(ping)
        /// </summary>
        public string LimitIcmp()
        {
            Command.RunCommand("netsh firewall set icmpsetting 8 disable");
            return "true";
        }

        /// <summary>
        /// 启用ICMP回显(ping)
        /// </summary>
        public string StartIcmp()
        {
            Command.RunCommand("netsh firewall set icmpsetting 8 enable");
            return "true";
        }

        /// <summary>
        /// 禁止列出用户组和系统进程：停止并禁用Workstation服务
        /// </summary>
        public string ServiceStop()
        {
            SetDWord(WorkstationPath, "Start", 4);
            return SystemService.StopService(WorkstationService).ToString().ToLower();
        }

        /// <summary>
        /// 允许列出用户组和系统进程：Workstation服务改为自动并启动
        /// </summary>
        public string ServiceStart()
        {
            SetDWord(WorkstationPath, "Start", 2);
            return SystemService.StartService(WorkstationService).ToString().ToLower();
        }

        private static void SetDWord(string path, string name, int value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                key.SetValue(name, value, RegistryValueKind.DWord);
            }
        }
    }
}
