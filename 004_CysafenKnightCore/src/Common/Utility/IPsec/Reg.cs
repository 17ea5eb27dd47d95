/*
 * Turns the text of a verbose netsh ipsec filter-list listing into IpsecFilter objects.
 * ReadFilters splits the text into one label-to-value dictionary per filter and maps Chinese
 * labels, or English labels in any letter case, to the English keys of Labels.
 * readFilterEntityList then copies those values into IpsecFilter. On the way it normalises
 * Mirrored to yes or no, addresses to any or me, and "any" ports to 0.
 */
using System;
using System.Collections.Generic;

namespace Cysafen.Knight.Core.Common.Utility.IPsec
{
    /// <summary>
    /// 读取 netsh ipsec static show filterlist ... level=verbose 的输出(中文或英文)
    /// </summary>
    public class Reg
    {
        // 输出中的标签(去掉空格) -> 英文标签
        private static readonly Dictionary<string, string> Labels = new Dictionary<string, string>
        {
            { "描述", "Description" },
            { "镜像", "Mirrored" },
            { "源IP地址", "SourceIPAddress" },
            { "源掩码", "SourceMask" },
            { "源DNS名称", "SourceDNSName" },
            { "目标IP地址", "DestinationIPAddress" },
            { "目标掩码", "DestinationMask" },
            { "目标DNS名称", "DestinationDNSName" },
            { "协议", "Protocol" },
            { "源端口", "SourcePort" },
            { "目标端口", "DestinationPort" }
        };

        /// <summary>
        /// 筛选器列表中的筛选器
        /// </summary>
        /// <param name="netshOutput">netsh 的输出</param>
        /// <returns></returns>
        public List<IpsecFilter> readFilterEntityList(string netshOutput)
        {
            // Every filter in the result gets the same OwnerFilterList, the last list name that
            // ReadFilters found in the text.
            List<IpsecFilter> list = new List<IpsecFilter>();
            string listName = null;
            foreach (Dictionary<string, string> item in ReadFilters(netshOutput, out listName))
            {
                IpsecFilter filter = new IpsecFilter();
                filter.OwnerFilterList = listName;
                filter.FilterDescription = Value(item, "Description");
                // A missing Mirrored value becomes an empty string and so ends up "no". Only a
                // value equal to yes (any case) or the Chinese yes becomes "yes".
                filter.Mirrored = Value(item, "Mirrored").ToLower() == "yes" || Value(item, "Mirrored") == "是" ? "yes" : "no";
                filter.SrcAddr = Address(Value(item, "SourceIPAddress"));
                filter.Srcmask = Value(item, "SourceMask");
                filter.DstAddr = Address(Value(item, "DestinationIPAddress"));
                filter.DstMask = Value(item, "DestinationMask");
                filter.Protocol = Value(item, "Protocol");
                // Port maps an "any" value to "0" and leaves numeric ports unchanged.
                filter.Srcport = Port(Value(item, "SourcePort"));
                filter.Dstport = Port(Value(item, "DestinationPort"));
                list.Add(filter);
            }
            return list;
        }

        /// <summary>
        /// 把输出分成筛选器：第一个“描述”属于筛选器列表本身，其后每个“描述”开始一个筛选器
        /// </summary>
        internal static List<Dictionary<string, string>> ReadFilters(string netshOutput, out string listName)
        {
            List<Dictionary<string, string>> filters = new List<Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            bool listDescription = true;
            listName = null;
            // Both separators are used with RemoveEmptyEntries, so CRLF output does not produce
            // empty lines between entries.
            foreach (string line in netshOutput.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                // Lines with no colon, or with a colon as the first character, cannot be "label:
                // value" lines and are skipped.
                if (colon <= 0)
                {
                    continue;
                }
                string label = line.Substring(0, colon).Replace(" ", "").Trim();
                string value = line.Substring(colon + 1).Trim();
                // The list name line is handled before the label lookup because its label is not
                // in Labels.
                if (label == "筛选器列表名称" || label.Equals("FilterListName", StringComparison.OrdinalIgnoreCase))
                {
                    listName = value;
                    continue;
                }
                string key;
                // Chinese labels are found directly in the dictionary. English labels are looked
                // up case-insensitively among the dictionary's values, so "SOURCEPORT" maps to
                // "SourcePort".
                if (!Labels.TryGetValue(label, out key))
                {
                    key = null;
                    foreach (string english in Labels.Values)
                    {
                        if (english.Equals(label, StringComparison.OrdinalIgnoreCase))
                        {
                            key = english;
                            break;
                        }
                    }
                    if (key == null)
                    {
                        continue;
                    }
                }
                if (key == "Description")
                {
                    // The first Description in the listing describes the filter list itself and is
                    // dropped. Each later Description opens a new dictionary, so lines in the
                    // order "list desc, f1, f2" produce two filters.
                    if (listDescription)
                    {
                        listDescription = false;
                        continue;
                    }
                    current = new Dictionary<string, string>();
                    filters.Add(current);
                }
                // Values that come before the first filter's Description have no dictionary to go
                // into and are ignored. A repeated key inside one filter overwrites the earlier
                // value.
                if (current != null)
                {
                    current[key] = value;
                }
            }
            return filters;
        }

        internal static string Value(Dictionary<string, string> item, string key)
        {
            string value;
            // A missing key gives an empty string instead of null, so callers can call ToLower or
            // IndexOf on the result without a null check.
            return item.TryGetValue(key, out value) ? value : string.Empty;
        }

        // “任何”/ANY 的地址为 any，“我的 IP 地址”为 me
        private static string Address(string value)
        {
            // The match is on a substring, case-insensitive for the English words. So any value
            // that contains "any" becomes "any", and one that contains "my ip" becomes "me".
            if (value.IndexOf("任何") > -1 || value.ToLower().IndexOf("any") > -1)
            {
                return "any";
            }
            if (value.IndexOf("我的") > -1 || value.ToLower().IndexOf("my ip") > -1)
            {
                return "me";
            }
            return value;
        }

        // “任何”/ANY 的端口为 0
        private static string Port(string value)
        {
            return value.IndexOf("任何") > -1 || value.ToLower().IndexOf("any") > -1 ? "0" : value;
        }
    }
}
