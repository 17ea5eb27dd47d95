/*
 * Manages Windows IPsec static policies, filter actions, rules and filters by running netsh and
 * judging the text it prints. RunNetsh starts netsh with redirected output, returns that output
 * and also stores it in the shared static Message field. The other helpers build a netsh command
 * line and inspect the reply in one of two ways: a lone "\r\n" counts as success, and regex
 * matches on the Chinese-language not-found or assigned lines decide existence or activation.
 * UsedPolicy and AddRule first call AddDenyAndAllowAction, because the rules they add refer to
 * those filter actions by name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Cysafen.Knight.Core.Common.Utility.IPsec
{
    public class IPS
    {
        #region define

        /// <summary>
        /// Holds the output of the last RunNetsh call whose process started. Every call overwrites
        /// it, so it reflects only the most recent command.
        /// </summary>
        public static String Message;

        #endregion define

        #region 外部通用方法

        /// <summary>
        /// Starts cmd.exe from the SystemRoot folder and writes the command, then exit, to its
        /// standard input. It returns everything the shell wrote to standard output, so the result
        /// is the whole console transcript rather than only the command's own output.
        /// </summary>
        public static String RunDosCmd(String cmd)
        {
            String str = "";

            String systemRoot = Environment.GetEnvironmentVariable("SystemRoot");
            String cmdPath = systemRoot + @"\system32\cmd.exe";

            // 实例化执行类为myprocess
            global::System.Diagnostics.Process myprocess = new global::System.Diagnostics.Process();
            // 给产生实例指定应用进程
            myprocess.StartInfo.FileName = cmdPath;
            // 是否使用操作系统外壳程序来启动进程
            myprocess.StartInfo.UseShellExecute = false;
            // 启用输入重定向
            myprocess.StartInfo.RedirectStandardInput = true;
            // 启用输出重定向
            myprocess.StartInfo.RedirectStandardOutput = true;
            // 不显示程序运行窗口
            myprocess.StartInfo.CreateNoWindow = true;
            // 不显示程序运行窗口
            myprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // 启动程序开始执行
            myprocess.Start();

            myprocess.StandardInput.WriteLine(cmd);

            // Sending exit lets cmd end after the command finishes. Without it, ReadToEnd below
            // would block forever, because the output stream only closes when the process exits.
            myprocess.StandardInput.WriteLine("exit");
            //使用IO重定向获取返回信息
            var stmReader = myprocess.StandardOutput;
            // Output is read to the end before WaitForExit, so the child can't stall on a full
            // output pipe while this thread waits for it.
            str = stmReader.ReadToEnd();

            stmReader.Close();

            myprocess.WaitForExit();
            myprocess.Close();

            return str;
        }

        /// <summary>
        /// Runs netsh with the given argument string and returns its standard output. If Start
        /// reports false, it returns an empty string and leaves Message unchanged.
        /// </summary>
        public static String RunNetsh(String args)
        {
            String result = String.Empty;
            Process netshProcess = new Process();
            netshProcess.StartInfo.FileName = @"c:\WINDOWS\system32\netsh.exe";
            netshProcess.StartInfo.Arguments = args;
            netshProcess.StartInfo.UseShellExecute = false;
            netshProcess.StartInfo.RedirectStandardOutput = true;
            netshProcess.StartInfo.RedirectStandardInput = true;
            netshProcess.StartInfo.CreateNoWindow = true;
            if (netshProcess.Start())
            {
                StreamReader reader = netshProcess.StandardOutput;
                if (reader != null)
                {
                    result = reader.ReadToEnd();
                    // The reply is published through the shared Message field as well as being
                    // returned.
                    Message = result;
                    reader.Close();
                    netshProcess.WaitForExit();
                    netshProcess.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Makes sure the owning list's policy exists, then adds one filter to that list. It
        /// returns true only when netsh replies with a bare line break. Any OwnerFilterList other
        /// than blackFilterList, null included, takes the white-policy branch.
        /// </summary>
        public static bool AddFilterToFilterList(IpsecFilter filter)
        {
            var flag = false;
            if (filter.OwnerFilterList == "blackFilterList")
            {
                // isHaveFilter receives the policy listing command, the policy name and the word
                // the listing uses for policy. When it reports no match, initFilter(false) runs
                // for the black list; at 97, initFilter(true) runs for any other list.
                if (!IpAndPortSec.isHaveFilter("netsh ipsec static show policy all", "myBlackPolicy", "策略"))
                {
                    //初始化策略
                    IpAndPortSec.initFilter(false);
                }
            }
            else
            {
                if (!IpAndPortSec.isHaveFilter("netsh ipsec static show policy all", "myWhitePolicy", "策略"))
                {
                    IpAndPortSec.initFilter(true);
                }
            }
            var ret =
                RunNetsh("ipsec static add filter " + "filterlist=" + QuoteArgument(filter.OwnerFilterList) + " " + "srcaddr=" +
                         QuoteArgument(filter.SrcAddr) + " " + "dstaddr=" + QuoteArgument(filter.DstAddr) + " " + "description=" +
                         QuoteArgument(filter.FilterDescription) + " " + "mirrored=" + QuoteArgument(filter.Mirrored) + " " + "srcport="
                         + QuoteArgument(filter.Srcport) + " " + "dstport=" + QuoteArgument(filter.Dstport) + " " + "protocol=" + QuoteArgument(filter.Protocol));
            // Any other reply, including the empty string returned when netsh didn't start, leaves
            // the result false.
            if (ret == "\r\n")
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Turns a value into one Windows command-line token. Null becomes an empty string, and
        /// values without whitespace or quotes come back unchanged, so an empty value is sent as
        /// nothing rather than as "". Other values are wrapped in quotes, with backslashes doubled
        /// only where they precede a quote or the closing quote.
        /// </summary>
        private static String QuoteArgument(Object arg)
        {
            String value = arg == null ? String.Empty : arg.ToString();
            if (value.IndexOfAny(new[] { ' ', '\t', '\n', '\v', '\r', '"' }) < 0)
            {
                return value;
            }
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                // Backslashes are counted rather than copied straight away, because their escaping
                // depends on the character that follows them.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Before a quote, each pending backslash is doubled and one more escapes the
                    // quote. For example, a\"b becomes a\\\"b inside the surrounding quotes.
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    // Backslashes followed by anything other than a quote are literal and are
                    // copied as counted.
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they don't escape the closing quote: c:\my dir\
            // becomes "c:\my dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        //编码转换
        public static String GB2312ToUTF8(String str)
        {
            // Encodes the text as GB2312 bytes, converts those bytes to code page 65001 (UTF-8)
            // and decodes them back. The result is the same text, except that characters GB2312
            // can't hold are replaced by the encoder's fallback. Any exception, such as a null str
            // or an unavailable encoding, makes the method return null.
            try
            {
                //目标编码
                var gb = Encoding.GetEncoding(65001);
                //源编码
                var utf8 = Encoding.GetEncoding("gb2312");

                var utf8Bytes = utf8.GetBytes(str);
                var utf16Bytes = Encoding.Convert(utf8, gb, utf8Bytes);
                var msg = gb.GetString(utf16Bytes);
                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion 外部通用方法

        #region 内部实现相关方法

        //检查策略和规则+策略+规则是否存在
        public static bool CheckExists()
        {
            var flag = false;

            return flag;
        }

        //检查策略是否存在
        public static bool PolicyExists(bool isblackPolicy)
        {
            // Shows the chosen policy and reports it as existing unless the reply matches the
            // not-found error pattern. Any other reply, including an empty string from a netsh
            // that didn't start, counts as existing.
            var flag = false;
            if (isblackPolicy)
            {
                var ret = RunNetsh("ipsec static show policy name=myBlackPolicy");
                // The match depends on netsh printing this exact Chinese-language wording. Output
                // in any other wording is treated as the policy being present.
                var r = @"ERR IPSec\[05060\]\s*:\s*没有名为.*";
                var z = new Regex(r);
                if (z.Match(ret).Success)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                var ret = RunNetsh("ipsec static show policy name=myWhitePolicy");
                var r = @"ERR IPSec\[05060\]\s*:\s*没有名为.*"; //ERR IPSec[05060]   :   没有名为myBlackPolicy的文件。

                var z = new Regex(r);
                if (z.Match(ret).Success)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
            }
            return flag;
        }

        //只要策略没有问题，规则总可以按照(第一步创建策略，第二步添加规则)的方式添加
        //创建一个策略 isblackPolicy代表是否是黑名单策略，如果不是则是白名单策略
        public static bool AddPolicy(bool isblackPolicy)
        {
            // Creates the black or white policy with master-key perfect forward secrecy on and the
            // default response rule off. It returns true whatever netsh prints.
            var flag = false;
            if (isblackPolicy)
            {
                RunNetsh(
                    @"ipsec static add policy name=myBlackPolicy mmpfs=yes activatedefaultrule=no");
                flag = true;
            }
            else //白名单
            {
                RunNetsh(
                    @"ipsec static add policy name=myWhitePolicy mmpfs=yes activatedefaultrule=no");
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Creates the DenyAction-knight block action and the AllowAction-knight permit action,
        /// each only when FilterActionMissing reports it absent, so repeated calls add only what
        /// the check reports missing.
        /// </summary>
        public static void AddDenyAndAllowAction()
        {
            if (FilterActionMissing(true))
            {
                RunNetsh("ipsec static add filteraction name=DenyAction-knight description=拒绝访问操作-小骑士创建 inpass=no action=block");
            }
            if (FilterActionMissing(false))
            {
                RunNetsh("ipsec static add filteraction name=AllowAction-knight description=允许访问操作-小骑士创建 inpass=no action=permit");
            }
        }

        //检查筛选器操作是否缺少，true是黑名单的动作，false是白名单的动作
        public static bool FilterActionMissing(bool isDenyAction)
        {
            // Returns true only when the reply matches the not-found pattern. Unlike PolicyExists,
            // an empty or unrecognised reply means the action counts as present, so nothing gets
            // created.
            var flag = false;
            var r = @"ERR IPSec\[05053\]\s*:\s*没有名为.*";
            var z = new Regex(r);
            if (isDenyAction)
            {
                var ret = RunNetsh(@"ipsec static show filteraction name=DenyAction-knight");
                if (z.Match(ret).Success)
                {
                    flag = true;
                }
            }
            else
            {
                var ret = RunNetsh(@"ipsec static show filteraction name=AllowAction-knight");
                if (z.Match(ret).Success)
                {
                    flag = true;
                }
            }
            return flag;
        }


        //启动 策略
        public static void UsedPolicy(bool isblack)
        {
            // The filter actions are ensured first because the rule added below names
            // DenyAction-knight or AllowAction-knight.
            AddDenyAndAllowAction();
            //第一步创建策略，第二步开启策略
            if (isblack)
            {
                //黑名单策略|白名单策略
                if (!PolicyExists(isblack))
                {
                    RunNetsh(
                        @"ipsec static add policy name=myBlackPolicy activatedefaultrule=no mmpfs=yes description=网络安全黑名单策略-小骑士创建");
                }
                else
                {
                    // Reached only when the policy already exists. A call that had to create the
                    // policy adds no rule, so binding the filter list to the action takes a second
                    // call.
                    RunNetsh(
                        @"ipsec static add rule name=网络黑名单 policy=myBlackPolicy filterlist=blackFilterList description=网络黑名单策略-小骑士添加 filteraction=DenyAction-knight");
                }
            }
            else
            {
                if (!PolicyExists(isblack))
                {
                    RunNetsh(
                        @"ipsec static add policy name=myWhitePolicy activatedefaultrule=no mmpfs=yes description=网络安全白名单策略-小骑士创建");
                }
                else
                {
                    RunNetsh(
                        @"ipsec static add rule name=网络黑名单 policy=myWhitePolicy filterlist=whiteFilterList description=网络白名单策略-小骑士添加 filteraction=AllowAction-knight");
                }
            }
        }


        /// <summary>
        /// Shows the chosen policy and reads one character after the assigned label. It returns
        /// true only when that character is 是. For example, 已分配 : 是 matches, the text after the
        /// colon trims to 是, and the result is true. If the label is missing, or the colon is
        /// followed by two spaces (the dot then captures a space that trims to empty), the result
        /// is false.
        /// </summary>
        public static bool PolicyIsActivated(bool isblack)
        {
            var flag = false;
            var r = @"已分配\s*:\s.";

            var z = new Regex(r);
            String ret = null;
            if (isblack)
            {
                ret = RunNetsh("ipsec static show policy name=myBlackPolicy");
            }
            else
            {
                ret = RunNetsh("ipsec static show policy name=myWhitePolicy");
            }
            if (z.Match(ret).Success)
            {
                var value = z.Match(ret).Value.Substring(z.Match(ret).Value.IndexOf(":") + 1).Trim();
                //已分配:是|已分配:否
                if (value.Equals("是"))
                    flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Ensures both filter actions, then adds an activated rule to an existing policy:
        /// blackFilterList with DenyAction-knight in myBlackPolicy, or whiteFilterList with
        /// AllowAction-knight in myWhitePolicy. It does not create the policy, and it returns true
        /// only when netsh replies with a lone CRLF.
        /// </summary>
        public static bool AddRule(bool isDeny)
        {
            var flag = false;
            AddDenyAndAllowAction();
            //参数1是黑名单/白名单 参数2是拒绝与允许动作
            if (isDeny) //黑名单,拒绝
            {
                var rel = RunNetsh(
                    @"ipsec static add rule name=新建拒绝规则-knight filterlist=blackFilterList filteraction=DenyAction-knight activate=yes description=小骑士添加 kerberos=yes policy=myBlackPolicy");
                if (rel == "\r\n")
                {
                    flag = true;
                }
            }
            else //白名单，允许
            {
                var rel = RunNetsh(
                    @"ipsec static add rule name=新建策略规则-knight filterlist=whiteFilterList filteraction=AllowAction-knight activate=yes description=小骑士添加 kerberos=yes policy=myWhitePolicy");
                if (rel == "\r\n")
                {
                    flag = true;
                }
            }

            return flag;
        }

        #endregion 内部实现相关方法
    }
}
