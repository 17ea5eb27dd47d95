/*
 * Reads and rewrites INI files by loading every line in Encoding.Default on each call, with
 * nothing cached between calls. ReadValue walks the lines, tracking whether it is inside the
 * wanted section, and returns the first matching key. WriteValue finds the section's range of
 * lines, then removes, replaces or inserts a line and writes the whole file back. SectionName and
 * KeyName decide what counts as a header, a key or a comment for both paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Cysafen.Knight.Core
{
    /// <summary>
    /// INI文件读写，规则同Windows的GetPrivateProfileString/WritePrivateProfileString：
    /// 节名、键名不分大小写；写入null值删除该键，null键删除整个节
    /// </summary>
    public class IniFiles
    {
        private string _FileName;

        public IniFiles(string fileName)
        {
            _FileName = fileName;
        }

        /// <summary>
        /// 读取键值，没有时返回空字符串
        /// </summary>
        public string ReadValue(string section, string key)
        {
            return ReadValue(section, key, string.Empty);
        }

        /// <summary>
        /// 读取键值，没有时返回defaultValue
        /// </summary>
        public string ReadValue(string section, string key, string defaultValue)
        {
            // A missing file gives the default instead of throwing.
            if (!File.Exists(_FileName))
            {
                return defaultValue;
            }
            bool inSection = false;
            // If a section name appears twice, inSection turns on again, so keys in the later copy
            // are found as well; the first match wins.
            foreach (string line in File.ReadAllLines(_FileName, Encoding.Default))
            {
                string name = SectionName(line);
                if (name != null)
                {
                    inSection = name.Equals(section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && key.Equals(KeyName(line), StringComparison.OrdinalIgnoreCase))
                {
                    // The value is everything after the first '=', so "a=b=c" gives "b=c".
                    string value = line.Substring(line.IndexOf('=') + 1).Trim();
                    // 同GetPrivateProfileString：去掉包住整个值的一对双引号
                    if (value.Length > 1 && value[0] == '"' && value[value.Length - 1] == '"')
                        value = value.Substring(1, value.Length - 2);
                    return value;
                }
            }
            return defaultValue;
        }

        public void WriteValue(string section, string key, int value)
        {
            WriteValue(section, key, value.ToString());
        }

        /// <summary>
        /// 写入键值：键已有则改写，没有则加在节末尾，节也没有则在文件末尾新建
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            // A missing file starts as an empty list and is created by the write at the end.
            List<string> lines = File.Exists(_FileName) ? new List<string>(File.ReadAllLines(_FileName, Encoding.Default)) : new List<string>();

            // start：节标题所在行；end：下一个节标题所在行（或文件末尾）
            int start = -1;
            int end = lines.Count;
            // Only the first header with a matching name is used; later duplicates are never
            // edited.
            for (int i = 0; i < lines.Count; i++)
            {
                string name = SectionName(lines[i]);
                if (name == null)
                    continue;
                // The next header after start closes the range. Without one, end stays at
                // lines.Count. For ["[a]","x=1","[b]"] and section "a", start is 0 and end is 2.
                if (start >= 0)
                {
                    end = i;
                    break;
                }
                if (name.Equals(section, StringComparison.OrdinalIgnoreCase))
                    start = i;
            }

            if (key == null)
            {
                // This removes the header and every line up to the next header, including comments
                // and blank lines.
                if (start >= 0)
                    lines.RemoveRange(start, end - start);
            }
            else
            {
                int keyLine = -1;
                // The start >= 0 test skips the search when the section does not exist.
                for (int i = start + 1; start >= 0 && i < end; i++)
                {
                    if (key.Equals(KeyName(lines[i]), StringComparison.OrdinalIgnoreCase))
                    {
                        keyLine = i;
                        break;
                    }
                }
                // Deleting a key that is absent changes nothing, but the file is still rewritten
                // below.
                if (value == null)
                {
                    if (keyLine >= 0)
                        lines.RemoveAt(keyLine);
                }
                else if (keyLine >= 0)
                {
                    // The line is rebuilt as key=value, so the original spacing and the file's key
                    // casing are replaced by the caller's key.
                    lines[keyLine] = key + "=" + value;
                }
                else
                {
                    if (start < 0)
                    {
                        lines.Add("[" + section + "]");
                        start = lines.Count - 1;
                        end = lines.Count;
                    }
                    // 跳过节末尾的空行，新键紧跟在节的最后一行之后
                    while (end > start + 1 && lines[end - 1].Trim().Length == 0)
                        end--;
                    // For ["[a]","x=1","",""], end drops from 4 to 2, and "y=2" is inserted at 2,
                    // just before the blank lines.
                    lines.Insert(end, key + "=" + value);
                }
            }

            // Every line, the last one included, is followed by "\r\n".
            StringBuilder sb = new StringBuilder();
            foreach (string line in lines)
            {
                sb.Append(line);
                sb.Append("\r\n");
            }
            // GetBytes不写BOM，与Windows写出的INI一样
            File.WriteAllBytes(_FileName, Encoding.Default.GetBytes(sb.ToString()));
        }

        /// <summary>
        /// [name]行返回name，其它行返回null
        /// </summary>
        private static string SectionName(string line)
        {
            string s = line.Trim();
            // Inner spaces are trimmed, so "[ a ]" gives "a" and "[]" gives an empty name.
            if (s.Length > 1 && s[0] == '[' && s[s.Length - 1] == ']')
                return s.Substring(1, s.Length - 2).Trim();
            return null;
        }

        /// <summary>
        /// key=value行返回key，注释行和其它行返回null
        /// </summary>
        private static string KeyName(string line)
        {
            string s = line.Trim();
            int index = s.IndexOf('=');
            // Lines that start with '=' or ';' yield no key. A line starting with '#' is still
            // read as a key.
            if (index <= 0 || s[0] == ';')
                return null;
            return s.Substring(0, index).Trim();
        }
    }
}
