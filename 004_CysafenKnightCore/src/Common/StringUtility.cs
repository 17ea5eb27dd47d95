/*
 * Static string and path helpers with no shared state: suffixing a string only when needed, random
 * strings over a fixed 49-character set, the executing assembly's folder taken from its code-base
 * URI, a file name that does not exist yet, and replacing several characters.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;

namespace Cysafen.Knight.Core.Common
{
    public class StringUtility
    {
        //判断一个字符串 是否以某个字符串结束 如果不是就加上
        internal static string StringEndWith(string Path, string c)
        {
            // Path must not be null; the one-argument EndsWith compares using the current culture.
            if (!Path.EndsWith(c))
            {
                return Path + c;
            }
            else
            {
                return Path;
            }
        }
        public  static string RandomStr(int pwdlen)
        {
             string cstr = "";
             string str = "abcdefghijklmnopqrstuvwxyz0123456789~!@#$%^&*_-+=";
             int strlen = str.Length;//得出字符串的长度
             int tempInt;

             using (RNGCryptoServiceProvider ran = new RNGCryptoServiceProvider())
             {
                 byte[] buffer = new byte[4];
                 // Each character uses four fresh random bytes read as an unsigned integer modulo
                 // 49, e.g. 100 % 49 = 2 picks 'c'; a pwdlen of zero or less yields an empty
                 // string.
                 for (int i = 0; i < pwdlen; i++)
                 {
                  ran.GetBytes(buffer);
                  tempInt = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)strlen);//生成一个小于密码库长度的数
                  cstr = cstr + str[tempInt];
                 }
             }
             return cstr;
        }
        public static string GetAppRoot()
        {

                string appPath = Assembly.GetExecutingAssembly().CodeBase;
                // file:///C:/dir/x.dll 去掉 file:/// ；在 / 为根的系统上 file:///dir/x.dll 保留开头的 /
                int start = Path.DirectorySeparatorChar == '/' ? 7 : 8;
                appPath = appPath.Substring(start, appPath.Length - start);
                //分割为字符串数组 
                string[] names = appPath.Split('/');
                string path = "";
                // Stopping before the last segment drops the file name and ends each kept segment
                // with a backslash, so C:/dir/x.dll becomes C:\dir\.
                for (int i = 0; i < names.Length - 1; i++)
                {
                    path += names[i] + "\\";
                }
                return path;
           
        }

        /// <summary>
        /// 获取当前文件名称，如果已存在，则自动对other_name自增1.
        /// </summary>
        /// <param name="fileName">需要生成的物理路径.</param>
        /// <returns></returns>
        public static string GetUniqueFileName(string fileName)
        {
            string newFileName = fileName;
            int num = 1;
            string directoryName = Path.GetDirectoryName(fileName);
            // Tries name1, name2 and so on in the original folder with the original extension,
            // e.g. a.txt, then a1.txt, then a2.txt, until a name is free.
            while (File.Exists(newFileName))
            {
                newFileName = Path.Combine(directoryName, Path.GetFileNameWithoutExtension(fileName)) + num.ToString(CultureInfo.InvariantCulture) + Path.GetExtension(fileName);
                num++;
            }
            return newFileName;
        }

        public static string Replace(string value, char[] chars, char replaceWith)
        {
            // value must not be null; when none of chars occurs, the loop is skipped and value is
            // returned unchanged.
            if (value.IndexOfAny(chars) != -1)
            {
                foreach (char c in chars)
                {
                    value = value.Replace(c, replaceWith);
                }
            }
            return value;
        }
    }
}
