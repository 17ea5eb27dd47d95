/*
 * Builds per-day crawler hit counts from the W3C extended log files in one folder and shows them
 * in FormDraw. ReadLogs lazily turns each data line into a LogInfo using the latest #Fields header
 * of its file. CreateForm counts, for each parsable date, the lines whose user agent contains each
 * spider name. It then hands the form one single-table DataSet per spider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace KnightLog
{
    public static class Program
    {
        /// <summary>
        /// 各搜索引擎蜘蛛在 cs(User-Agent) 中的名称，顺序同 FormDraw 的八个数据集
        /// </summary>
        private static readonly string[] Spiders = { "Baiduspider", "Googlebot", "Yahoo! Slurp", "iaskspider", "Sogou", "YodaoBot", "msnbot", "Sosospider" };

        /// <summary>
        /// 应用程序的主入口点。参数：-path "日志目录"
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string path = string.Empty;
            // i + 1 < args.Length skips a trailing -path with no value; if -path appears more than
            // once, the last one wins.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "-path")
                {
                    path = args[i + 1];
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateForm(path));
        }

        /// <summary>
        /// 读取目录下的 W3C 扩展日志，按天统计各蜘蛛的访问量并填入 FormDraw
        /// </summary>
        public static FormDraw CreateForm(string path)
        {
            // SortedDictionary keeps days ascending, so every table's rows come out in date order.
            SortedDictionary<DateTime, int[]> days = new SortedDictionary<DateTime, int[]>();
            foreach (LogInfo info in ReadLogs(path))
            {
                DateTime day;
                if (info.CsUserAgent == null || !DateTime.TryParse(info.Date, out day))
                {
                    continue;
                }
                // Logs write spaces in the user agent as '+', so without this Yahoo! Slurp, which
                // contains a space, would never match.
                string agent = info.CsUserAgent.Replace('+', ' ');
                for (int i = 0; i < Spiders.Length; i++)
                {
                    // No break: an agent naming two spiders counts for both.
                    if (agent.IndexOf(Spiders[i], StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // A day gets an entry only after its first spider hit, so days without any
                        // hits are absent from all eight tables.
                        if (!days.ContainsKey(day))
                        {
                            days[day] = new int[Spiders.Length];
                        }
                        days[day][i]++;
                    }
                }
            }

            DataSet[] sets = new DataSet[Spiders.Length];
            for (int i = 0; i < Spiders.Length; i++)
            {
                DataTable table = new DataTable();
                table.Columns.Add("count", typeof(int));
                table.Columns.Add("day", typeof(DateTime));
                foreach (KeyValuePair<DateTime, int[]> day in days)
                {
                    // Every table gets the same days, with 0 where that spider had no hits that
                    // day.
                    table.Rows.Add(day.Value[i], day.Key);
                }
                sets[i] = new DataSet();
                sets[i].Tables.Add(table);
            }

            FormDraw form = new FormDraw();
            form.dsBaidu1 = sets[0];
            form.dsGoogle1 = sets[1];
            form.dsYahu1 = sets[2];
            form.dsXinlang1 = sets[3];
            form.dsSougou1 = sets[4];
            form.dsWangyi1 = sets[5];
            form.dsMSN1 = sets[6];
            form.dsSoso1 = sets[7];
            return form;
        }

        /// <summary>
        /// 按 #Fields: 行给出的列名把每行日志读入 LogInfo，"-" 为空
        /// </summary>
        private static IEnumerable<LogInfo> ReadLogs(string path)
        {
            if (!Directory.Exists(path))
            {
                yield break;
            }
            foreach (string file in Directory.GetFiles(path, "*.log"))
            {
                // Reset for each file; lines before the file's first #Fields header have no
                // mapping, so their LogInfo gets no values set.
                PropertyInfo[] fields = new PropertyInfo[0];
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.StartsWith("#Fields:"))
                    {
                        // "#Fields:" is eight characters; for example, #Fields: date time
                        // cs(User-Agent) gives three names.
                        string[] names = line.Substring(8).Trim().Split(' ');
                        fields = new PropertyInfo[names.Length];
                        for (int i = 0; i < names.Length; i++)
                        {
                            // cs(User-Agent) becomes csUserAgent and matches CsUserAgent ignoring
                            // case; a name with no such property leaves null, and its column is
                            // skipped.
                            string name = names[i].Replace("-", "").Replace("(", "").Replace(")", "");
                            fields[i] = typeof(LogInfo).GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        }
                    }
                    else if (line.Length > 0 && !line.StartsWith("#"))
                    {
                        string[] values = line.Split(' ');
                        LogInfo info = new LogInfo();
                        for (int i = 0; i < values.Length && i < fields.Length; i++)
                        {
                            if (fields[i] != null && values[i] != "-")
                            {
                                // SetValue passes the raw string, so each mapped property has to
                                // be of type string.
                                fields[i].SetValue(info, values[i], null);
                            }
                        }
                        yield return info;
                    }
                }
            }
        }
    }
}
