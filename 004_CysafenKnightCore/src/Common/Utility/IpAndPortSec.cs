/*
 * Manages IP blacklist and whitelist filters through the netsh ipsec static commands, run via
 * cmd.exe. There are two fixed policies: myBlackPolicy with blackFilterList, and myWhitePolicy
 * with whiteFilterList. initFilter builds them when a policy is missing, addFilter and
 * deleteFilter change their filters, and UsePolicy assigns one policy while unassigning the other.
 * Existing state is learned by running netsh show commands, matching output lines in Chinese or
 * English with getIpSecInfo, and comparing the parsed source address, destination port and
 * protocol. Arguments spliced into command lines are first screened by isSafeArg.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Cysafen.Knight.Core.Common.Utility
{
    public class IpAndPortSec
    {
        

        /// <summary>
        /// 添加黑白名单
        /// </summary>
        /// <param name="filterlistname"></param>
        /// <param name="srcip"></param>
        /// <param name="dstport"></param>
        /// <param name="descript"></param>
        /// <returns></returns>
        public static  string addFilter(string filterlistname,string srcip, string dstport,string protocol,string descript)
        {
            string restr = "";
            StringBuilder sb = new StringBuilder();           

            // Every argument is placed in a cmd line, so one shell metacharacter in any of them
            // rejects the whole request before netsh runs.
            if (!isSafeArg(filterlistname) || !isSafeArg(srcip) || !isSafeArg(dstport) || !isSafeArg(protocol) || !isSafeArg(descript))
            {
                restr = "参数非法";
                return restr;
            }
           
            // Any list name other than blackFilterList is handled as the whitelist, and the white
            // policy is built if it is missing.
            if (filterlistname == "blackFilterList")
            {
                if (!isHaveFilter("netsh ipsec static show policy all", "myBlackPolicy",  "策略"))
                {
                    initFilter(false);
                }                
            }
            else
            {
                if (!isHaveFilter("netsh ipsec static show policy all", "myWhitePolicy", "策略"))
                {
                    initFilter(true);
                }
            }

            // The duplicate test compares source address, port and protocol, but not the
            // description. A listed ANY port is parsed as 0, so a caller must pass 0 to detect it.
            if (isHaveFilter(filterlistname, dstport, srcip, protocol))
            {
                restr = "已存在该策略";
                return restr;
            }

            string cmdsql = "netsh ipsec static add filter filterlist=" + filterlistname + " srcaddr=" + srcip + " dstaddr=me protocol=" + protocol + " dstport=" + dstport + " description=" + descript+"";
            sb.Append(cmdsql + "\r\n");
            
            if (filterlistname == "blackFilterList")
            {
               
                // The rule is added on every call; netsh reporting that it already exists is
                // tolerated because other output counts as success once the filter is listed.
                sb.Append("netsh ipsec static add rule name=拒绝操作黑名单 policy=myBlackPolicy filterlist=blackFilterList filteraction=拒绝操作\r\n");
                
            }
            else
            {                
                // Pairs the whitelist filters with the permit action inside myWhitePolicy.
                sb.Append("netsh ipsec static add rule name=允许操作白名单 policy=myWhitePolicy filterlist=whiteFilterList filteraction=允许操作\r\n");
            }

            // Both commands are sent in one batch. The method returns an empty string for success,
            // so restr stays empty when netsh prints nothing.
            string t = Security.RunDosCmd(sb.ToString());

            //错误信息判断
            if (t != "")
            {
                // This error code is returned to the caller; other output counts as success only
                // when the filter is then found in the list, otherwise the output is returned.
                int Secindex = t.IndexOf("ERR IPSec[05085]");
                if (Secindex > -1)
                {
                    // The error text is cut at the next carriage return, so only that one line is
                    // returned.
                    int endindex = t.IndexOf("\r", Secindex);
                    restr = t.Substring(Secindex, endindex - Secindex);
                }
                else if (!isHaveFilter(filterlistname, dstport, srcip, protocol))
                {
                    restr = t.Trim();
                }
            }
            return restr;            
        }

        /// <summary>
        /// 判断命令参数中是否不含命令行特殊字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static bool isSafeArg(string value)
        {
            return value == null || value.IndexOfAny(new char[] { '&', '|', '<', '>', '^', '"', '%', '\r', '\n' }) < 0;
        }

        /// <summary>
        /// 判断过滤器或策略是否已经存在
        /// </summary>
        /// <param name="filterlistname"></param>
        /// <param name="port"></param>
        /// <param name="ip"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        private static bool isHaveFilter(string filterlistname, string port, string ip, string protocol)
        {
            bool isHave = false;
            string cmdsql = "netsh ipsec static show filterlist " + filterlistname + " level=verbose";
            // Runs a verbose listing of one filter list and reads three field lists from it. These
            // are read in parallel: the i-th source-address, port and protocol lines are treated
            // as one filter, so the three lists must have the same length.
            string filterInfo = RunDosCmdAndGetReturn(cmdsql);
            List<string> srcipList = getIpSecInfo(filterInfo, "^((源 IP 地址)|(Source IP Address)).*\\r$");
            List<string> dstportList = getIpSecInfo(filterInfo, "^((目标端口)|(Destination Port)).*\\r$");
            List<string> protocolList = getIpSecInfo(filterInfo, "^((协议)|(Protocol)).*\\r$");

            string dstport = "";
            string srcip = "";
            string prot = "";
            for (int i = 0; i < srcipList.Count; i++)
            {

                // A Chinese 任何 or English any becomes any for addresses and 0 for ports, so a
                // caller's any address and 0 port compare equal to these values.
                srcip = (srcipList[i].ToString().IndexOf("任何") > -1 || srcipList[i].ToLower().IndexOf("any")>-1)?"any":srcipList[i].ToString();
                dstport = (dstportList[i].ToString().IndexOf("任何") > -1 || dstportList[i].ToLower().IndexOf("any") > -1) ? "0" : dstportList[i].ToString();
                prot = protocolList[i].ToLower();

                // Address and port must match exactly, while the protocol is compared
                // case-insensitively, so TCP matches tcp.
                if (srcip == ip && dstport == port && protocol.ToLower() == prot)
                {
                    isHave = true;
                    break;
                }

            }


            return isHave;
        }


        /// <summary>
        /// 初始化黑白名单策略
        /// </summary>
        /// <param name="isWhite"></param>
        internal static void initFilter(bool isWhite)
        {

            StringBuilder sb = new StringBuilder();

            // The policy and its filter list are deleted first and then rebuilt, so any filters
            // already in that list are dropped. addFilter calls this only when the policy is
            // missing.
            if (isWhite)
            {
                sb.Append("netsh ipsec static delete policy name=myWhitePolicy\r\n");
                sb.Append("netsh ipsec static delete filterlist name=whiteFilterList\r\n");

                // Both filter actions are defined in the white branch because the RefuseAll rule
                // below needs the block action.
                sb.Append("netsh ipsec static add filteraction name=允许操作 action=permit\r\n");
                sb.Append("netsh ipsec static add filteraction name=拒绝操作 action=block\r\n");

                sb.Append("netsh ipsec static add policy name=myWhitePolicy\r\n");

                

#region "默认不允许一切通信(适应白名单)"
         // RefuseAll is not deleted on a rebuild. Its two filters, one in each direction between
         // this host and any address, are added only when the list is absent.
         if(!isHaveFilter("netsh ipsec static show filterlist all","RefuseAll","筛选器列表"))
        {
                sb.Append("netsh ipsec static add filter filterlist=RefuseAll dstaddr=any srcaddr=me protocol=any description=我到别人\r\n");
                sb.Append("netsh ipsec static add filter filterlist=RefuseAll dstaddr=me srcaddr=any protocol=any description=别人到我\r\n");
        }
                // Pairs RefuseAll with the block action inside myWhitePolicy. The whitelist's own
                // permit rule is added separately by addFilter and UsePolicy.
                sb.Append("netsh ipsec static add rule name=白名单拒绝所有 policy=myWhitePolicy filterlist=RefuseAll filteraction=拒绝操作\r\n");
#endregion


            }
            else
            {

                // The black branch leaves RefuseAll and the permit action untouched and defines
                // only the block action.
                sb.Append("netsh ipsec static delete policy name=myBlackPolicy\r\n");
                sb.Append("netsh ipsec static delete filterlist name=blackFilterList\r\n");



                sb.Append("netsh ipsec static add filteraction name=拒绝操作 action=block\r\n");

                sb.Append("netsh ipsec static add policy name=myBlackPolicy\r\n");



            }


            Security.RunDosCmd(sb.ToString());
        }


        /// <summary>
        ///  判断过滤器列表是否已经存在
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static bool isHaveFilter(string cmd,string name,string type)
        {

            string regstr = "";
            if (type == "策略")
            {
                // Here \r is a literal carriage return. netsh output has CRLF line ends and
                // Multiline $ matches only before \n, so the pattern must consume the \r. The name
                // is inserted as regex text and may be followed by anything, so it also matches
                // names that merely start with it.
                regstr = "^((策略名称)|(Policy Name))\\s*:\\s*"+name+".*\r$";
            }
            else if (type == "筛选器列表")
            {
                regstr = "^((筛选器列表名称)|(FilterList Name))\\s*:\\s*" + name + ".*\r$";
            }

            string filterInfo = RunDosCmdAndGetReturn(cmd);
            List<string> flist = getIpSecInfo(filterInfo, regstr);
            if (flist.Count>0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        internal static List<string> getIpSecInfo(string text,string reg)
        {
            List<string> rList=new List<string>();

            // Multiline lets ^ and $ anchor at every line of the captured output, so cmd's banner
            // and echoed prompt lines are skipped.
            Regex r = new Regex(reg, RegexOptions.Multiline);
            MatchCollection mc = r.Matches(text);
            string value = "";
            foreach (Match m in mc)
            {
                value = m.Value.Substring(m.Value.IndexOf(':') + 1).Trim();
                rList.Add(value);
            }

            return rList;
        }


        /// <summary>
        /// 运行cmd命令并获取返回值
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static string RunDosCmdAndGetReturn(string cmd)
        {
            string returnstr = "";
            // 获取cmd.exe的路径
            string cmdPath = Environment.GetEnvironmentVariable("SystemRoot");
            // 最终得到如"C:\Windows\system32\cmd.exe"的结果
            string cmdExe = cmdPath + "\\system32\\cmd.exe";

            // 以下用.Net中Process类调用外部程序cmd.exe并加上命令参数执行它
            Process p = new Process();

            // cmd.exe is located from the SystemRoot variable rather than the search path.
            p.StartInfo.FileName = cmdExe;
            p.StartInfo.UseShellExecute = false;        //是否使用操作系统shell启动
            p.StartInfo.RedirectStandardInput = true;   //接受来自调用程序的输入信息
            p.StartInfo.RedirectStandardOutput = true;  //由调用程序获取输出信息
            p.StartInfo.CreateNoWindow = true;          //不显示程序窗口
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;//隐藏窗口
            p.Start();

            // The command is fed to an interactive cmd on standard input, followed by exit so the
            // shell ends and its output stream closes.
            p.StandardInput.WriteLine(cmd);
            p.StandardInput.WriteLine("exit");

            StreamReader output = p.StandardOutput;

            // All output is read before WaitForExit, because waiting first could stall if cmd
            // filled the output pipe.
            returnstr = output.ReadToEnd();
            
            output.Close();
            p.WaitForExit();
            p.Close();
            
            return returnstr;

        }

        

        /// <summary>
        /// 应用黑白名单策略
        /// </summary>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static string UsePolicy(string sort)
        {
            StringBuilder sb = new StringBuilder();

            string filterlistname = "";

            // Only "b" selects the blacklist; any other value, null included, selects the
            // whitelist.
            if (sort == "b")
            {
                filterlistname = "blackFilterList";
            }
            else
            {
                filterlistname = "whiteFilterList";
            }

            // The variable is reused to hold the XML of the list's filters. The commands below run
            // only if that XML has at least one filter element.
            filterlistname = ipSecinfoToXml("netsh ipsec static show filterlist name=" + filterlistname + " level=verbose");
            if (sort == "b")
            {
                
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(filterlistname);
                
                if (doc.DocumentElement.ChildNodes.Count > 0)
                {
                    // The rule is added again, and the other policy is unassigned in the same
                    // batch.
                    sb.Append("netsh ipsec static add rule name=拒绝操作黑名单 policy=myBlackPolicy filterlist=blackFilterList filteraction=拒绝操作\r\n");

                    sb.Append("netsh ipsec static set policy name=myBlackPolicy assign=y\r\n");

                    sb.Append("netsh ipsec static set policy name=myWhitePolicy assign=n\r\n");

                    Security.RunDosCmd(sb.ToString());
                }
                else
                {
                    return "请添加黑名单筛选器";
                }
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(filterlistname);
                if (doc.DocumentElement.ChildNodes.Count > 0)
                {
                    sb.Append("netsh ipsec static add rule name=允许操作白名单 policy=myWhitePolicy filterlist=whiteFilterList filteraction=允许操作\r\n");

                    sb.Append("netsh ipsec static set policy name=myBlackPolicy assign=n\r\n");

                    sb.Append("netsh ipsec static set policy name=myWhitePolicy assign=y\r\n");

                    Security.RunDosCmd(sb.ToString());
                }
                else
                {
                    return "请添加白名单筛选器";
                }

            }

            // This is reached once the commands are sent, and their output is not checked.
            return "操作成功！";
        }

        /// <summary>
        /// 把黑白名单策略信息转化为xml
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static string ipSecinfoToXml(string cmd)
        {
            // Example: one filter from any address to port 80 over TCP yields <root><filter id="0"
            // dstip="me" srcip="any" dstport="80" protocol="TCP" descript="web"/></root>.
            string returnstr = "<root>";
            string filterInfo = RunDosCmdAndGetReturn(cmd);
            List<string> srcipList = getIpSecInfo(filterInfo, "^((源 IP 地址)|(Source IP Address)).*\\r$");
            List<string> dstportList = getIpSecInfo(filterInfo, "^((目标端口)|(Destination Port)).*\\r$");
            List<string> protocolList = getIpSecInfo(filterInfo, "^((协议)|(Protocol)).*\\r$");
            List<string> descriptionList = getIpSecInfo(filterInfo, "^((描述)|(Description)).*\\r$");
            for (int i = 0; i < srcipList.Count; i++)
            {
                // descriptionList is read at i + 1, so its first match is skipped and n filters
                // need at least n + 1 Description lines.
                returnstr = returnstr + "<filter id=\"" + i.ToString() + "\" dstip=\"me\" srcip=\"" + (srcipList[i].ToString().IndexOf("任何") > -1 || srcipList[i].ToLower().IndexOf("any") > -1 ? "any" : srcipList[i].ToString()) + "\" dstport=\"" + (dstportList[i].ToString().IndexOf("任何") > -1 || dstportList[i].ToLower().IndexOf("any") > -1 ? "0" : dstportList[i].ToString()) + "\" protocol=\"" + protocolList[i].ToString() + "\" descript=\"" + descriptionList[i + 1].ToString() + "\"/>";

            }

            returnstr = returnstr + "</root>";
            return returnstr;
        }


        /// <summary>
        /// 删除黑白名单
        /// </summary>
        /// <param name="filterlistname"></param>
        /// <param name="srcip"></param>
        /// <param name="dstport"></param>
        /// <returns></returns>
        public static bool deleteFilter(string filterlistname, string srcip, string dstport)
        {

            bool succ = false;
            // An unsafe argument returns false before netsh runs. No protocol is passed, so the
            // filter is named by list, source address, destination me and port.
            if (!isSafeArg(filterlistname) || !isSafeArg(srcip) || !isSafeArg(dstport))
            {
                return succ;
            }
            try
            {
                // netsh reports a filter it could not find (none with that spec, or one added with
                // another protocol) as an "ERR IPsec[...]" line, as it does for a failed add.
                string cmdsql = "netsh ipsec static delete filter filterlist=" + filterlistname + " dstaddr=me srcaddr=" + srcip + " dstport=" + dstport + "";
                // Success means the output contains no ERR IPsec text, in any letter case.
                succ = Security.RunDosCmd(cmdsql).IndexOf("ERR IPsec", StringComparison.OrdinalIgnoreCase) < 0;
            }
            catch (Exception ex)
            {
                succ = false;
            }
            return succ;
        }

    }
}
