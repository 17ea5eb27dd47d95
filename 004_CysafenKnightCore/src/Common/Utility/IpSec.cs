/*
 * Runs netsh ipsec commands to read and change the black-list and white-list filter lists, with
 * most of the command running and output parsing done by the IpAndPortSec base. Reads either pull
 * labelled lines out of netsh's text output with regular expressions or turn the verbose filter
 * listing into SecInfo records. Commands that change state first pass every argument through
 * isSafeArg, because each one is pasted straight into the netsh command line.
 */
using System;
using System.Collections.Generic;
using Cysafen.Knight.Core.Common.Utility.IPsec;

namespace Cysafen.Knight.Core.Common.Utility
{
    /// <summary>
    /// 黑白名单(IPsec)的查询和策略操作，工作由 IpAndPortSec 完成
    /// </summary>
    public class IpSec : IpAndPortSec
    {
        /// <summary>
        /// 筛选器列表中的源IP(type为"ip")或目标端口(type为"port")，以逗号分隔；列表不存在时为空字符串
        /// </summary>
        /// <param name="cmd">netsh show filterlist 命令</param>
        /// <param name="filterlistname">筛选器列表名称</param>
        /// <param name="type">ip 或 port</param>
        /// <returns></returns>
        public static string getIpsecInfoToSelect(string cmd, string filterlistname, string type)
        {
            // The list's existence is checked first, so a missing list gives an empty string
            // without running cmd.
            if (!isHaveFilter("netsh ipsec static show filterlist all", filterlistname, "筛选器列表"))
            {
                return string.Empty;
            }
            string filterInfo = RunDosCmdAndGetReturn(cmd);
            List<string> values;
            if (type == "ip")
            {
                // The pattern takes either the Chinese or the English label, so localized netsh
                // output of both kinds matches. Each matched line must still end with a carriage
                // return.
                values = getIpSecInfo(filterInfo, "^((源 IP 地址)|(Source IP Address)).*\\r$");
            }
            else
            {
                values = getIpSecInfo(filterInfo, "^((目标端口)|(Destination Port)).*\\r$");
            }
            // An empty match list joins to an empty string. Two ports "80" and "443" give
            // "80,443".
            return string.Join(",", values.ToArray());
        }

        /// <summary>
        /// 黑名单筛选器
        /// </summary>
        public static List<SecInfo> GetBlackSec()
        {
            return GetSec("blackFilterList");
        }

        /// <summary>
        /// 白名单筛选器
        /// </summary>
        public static List<SecInfo> GetWhiteSec()
        {
            return GetSec("whiteFilterList");
        }

        /// <summary>
        /// 删除一条筛选器
        /// </summary>
        /// <param name="filterlistname"></param>
        /// <param name="srcip"></param>
        /// <param name="dstport"></param>
        /// <param name="dstAddr"></param>
        /// <returns></returns>
        public static bool deleteFilter(string filterlistname, string srcip, string dstport, string dstAddr)
        {
            // If any argument is rejected, the method returns false and no command runs.
            if (!isSafeArg(filterlistname) || !isSafeArg(srcip) || !isSafeArg(dstport) || !isSafeArg(dstAddr))
            {
                return false;
            }
            try
            {
                string cmdsql = "netsh ipsec static delete filter filterlist=" + filterlistname + " dstaddr=" + dstAddr + " srcaddr=" + srcip + " dstport=" + dstport;
                // Success means the output has no "ERR IPsec" text, compared case-insensitively. A
                // thrown exception also counts as failure.
                return Security.RunDosCmd(cmdsql).IndexOf("ERR IPsec", StringComparison.OrdinalIgnoreCase) < 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 策略是否已指派(myBlackPolicy 为黑名单，其它为白名单)
        /// </summary>
        /// <param name="PolicyName"></param>
        /// <returns></returns>
        public static bool PolicyIsActivated(string PolicyName)
        {
            // Any name other than exactly "myBlackPolicy", null included, is checked as the
            // white-list policy.
            return IPS.PolicyIsActivated(PolicyName == "myBlackPolicy");
        }

        /// <summary>
        /// 取消指派策略
        /// </summary>
        /// <param name="policyName"></param>
        public static void StopPolicy(string policyName)
        {
            if (!isSafeArg(policyName))
            {
                return;
            }
            // The output is ignored, so a failed unassign is not reported.
            Security.RunDosCmd("netsh ipsec static set policy name=" + policyName + " assign=n");
        }

        private static List<SecInfo> GetSec(string filterlistname)
        {
            List<SecInfo> list = new List<SecInfo>();
            string listName;
            string filterInfo = RunDosCmdAndGetReturn("netsh ipsec static show filterlist name=" + filterlistname + " level=verbose");
            // The list name returned through listName is not used. Each dictionary is one filter,
            // keyed by the verbose output's field names.
            foreach (Dictionary<string, string> item in Reg.ReadFilters(filterInfo, out listName))
            {
                SecInfo info = new SecInfo();
                info.Description = Reg.Value(item, "Description");
                // The "Mirrored" field is stored in HasImage and "Protocol" in Agreement; the
                // property names differ from the netsh field names.
                info.HasImage = Reg.Value(item, "Mirrored");
                info.SourceIPAddress = Reg.Value(item, "SourceIPAddress");
                info.SourceMask = Reg.Value(item, "SourceMask");
                info.SourceDNSName = Reg.Value(item, "SourceDNSName");
                info.DestinationIPaddress = Reg.Value(item, "DestinationIPAddress");
                info.TargetMask = Reg.Value(item, "DestinationMask");
                info.DNSNameOfTheTarget = Reg.Value(item, "DestinationDNSName");
                info.Agreement = Reg.Value(item, "Protocol");
                info.SourcePort = Reg.Value(item, "SourcePort");
                info.DestinationPort = Reg.Value(item, "DestinationPort");
                list.Add(info);
            }
            return list;
        }
    }
}
