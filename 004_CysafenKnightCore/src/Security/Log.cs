/*
 * Writes and reads security-strategy log entries, creating a new KnightConfig for every call.
 * Append stamps each entry with the current local time converted to a string. GetLogs turns the
 * stored entries into a single line, each written as "time 操作 content,", and returns an empty
 * string when there are none.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cysafen.Knight.Core.KnightConfig;

namespace Cysafen.Knight.Core.Security
{
    /// <summary>
    ///类Log(系统日志操作)
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 把当前日志记录到数据库
        /// </summary>
        /// <param name="strlog">日志内容</param>
        public static void Append(string str)
        {
            KnightConfig.KnightConfig knightConfig = new KnightConfig.KnightConfig();
            knightConfig.InsertLog(new KnightConfig.SecurityStrategyLogs() { DateTime = DateTime.Now.ToString(), Content = str });
        }
        /// <summary>
        /// 得到当前进的的所有日志
        /// </summary>
        /// <returns>日志字符串</returns>
        public static string GetLogs()
        {
            KnightConfig.KnightConfig knightConfig = new KnightConfig.KnightConfig();
            IList<SecurityStrategyLogs> ls = knightConfig.GetLogs();
            StringBuilder builder = new StringBuilder();
            if (ls != null && ls.Count > 0)
            {
                // Walks from the last element to the first, reversing the order returned by
                // GetLogs; stored entries A then B give "B… ,A… ,".
                for (int i = ls.Count; i > 0 ; i--)
                {
                    SecurityStrategyLogs s = ls[i - 1];
                    builder.Append(s.DateTime);
                    builder.Append(" 操作 ");
                    builder.Append(s.Content);
                    builder.Append(",");
                }
            }
            return builder.ToString();
        }
    }
}
