/*
 * Extracts a backup archive into a target folder through one SevenZipClass instance shared by
 * every call, after checking that the archive file exists. Exceptions from the extractor are
 * rethrown to the caller.
 */
using System;
using System.IO;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Files;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    ///  解压还原数据
    /// </summary>
    public class UnZipClass
    {
        static Common.SevenZipClass myzip = new Common.SevenZipClass();
        public static void UnZip(string FileToUpZip, string ZipedFolder, string Password)
        {
            // A missing archive raises a plain Exception before the extractor is touched, so
            // callers see the same exception type for both failure paths.
            if (!File.Exists(FileToUpZip))
            {
                throw new Exception("请检查该备份文件是否存在！");
            }
            try
            {
                myzip.Extract(FileToUpZip.ToString(), ZipedFolder.ToString());
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// Builds rootpath plus the part of the file name before its first underscore; for example
        /// "C:\bak\site_full.7z" with rootpath "D:\" gives "D:\site".
        /// </summary>
        private static string getFileName(string strname, string rootpath)
        {
            string filePath = "";
            // Keeps the text after the last backslash; with no backslash LastIndexOf returns -1
            // and the whole string is kept.
            filePath = strname.Substring(strname.LastIndexOf(@"\") + 1, strname.Length - strname.LastIndexOf(@"\") - 1);
            // With no underscore IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            filePath = filePath.Substring(0, filePath.IndexOf("_"));
            return rootpath + filePath;
        }

    }
}
