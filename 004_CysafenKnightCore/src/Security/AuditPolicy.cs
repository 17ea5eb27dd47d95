using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Cysafen.Knight.Core.Security
{
    /// <summary>
    /// 本地审核策略：用 secedit 导入常用的审核选项
    /// </summary>
    public class AuditPolicy
    {
        // 0 无审核，1 成功，2 失败，3 成功和失败
        private static readonly string AuditTemplate =
            "[Unicode]\r\nUnicode=yes\r\n" +
            "[Version]\r\nsignature=\"$CHICAGO$\"\r\nRevision=1\r\n" +
            "[Event Audit]\r\n" +
            "AuditSystemEvents = 3\r\n" +
            "AuditLogonEvents = 3\r\n" +
            "AuditObjectAccess = 2\r\n" +
            "AuditPrivilegeUse = 2\r\n" +
            "AuditPolicyChange = 3\r\n" +
            "AuditAccountManage = 3\r\n" +
            "AuditProcessTracking = 0\r\n" +
            "AuditDSAccess = 0\r\n" +
            "AuditAccountLogon = 3\r\n";

        /// <summary>
        /// 设置本地审核策略常用选项
        /// </summary>
        /// <returns>secedit 成功返回 true</returns>
        public bool SetAuditPolicy()
        {
            string dir = Path.Combine(Path.GetTempPath(), "KnightAudit");
            Directory.CreateDirectory(dir);
            string inf = Path.Combine(dir, "audit.inf");
            string sdb = Path.Combine(dir, "audit.sdb");
            File.WriteAllText(inf, AuditTemplate, Encoding.Unicode);
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(Environment.SystemDirectory, "secedit.exe");
                p.StartInfo.Arguments = "/configure /db \"" + sdb + "\" /cfg \"" + inf + "\" /areas SECURITYPOLICY /quiet";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                p.WaitForExit();
                int code = p.ExitCode;
                p.Close();
                return code == 0;
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
