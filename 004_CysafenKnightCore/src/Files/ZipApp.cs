/*
 * Compresses a file or folder through one shared SevenZipClass instance and logs each distinct
 * archive path in the filebackuplog table. FileOpt hands out one object per path string and
 * serializes reads and writes made through that object by locking it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.Files
{
    public class ZipApp
    {
        static SevenZipClass myzip=new SevenZipClass();

        public static bool Zip(string FileToZip, string ZipedFile, string Password)
        {
            // The Directory attribute decides whether the path is checked as a folder or as a
            // file.
            if ((File.GetAttributes(FileToZip) & FileAttributes.Directory) == FileAttributes.Directory)
            {
                if (!Directory.Exists(FileToZip))
                {
                    throw new Exception("不存在该文件夹!");
                }
            }
            else
            {
                if (!File.Exists(FileToZip))
                {
                    throw new Exception("不存在该文件!");                
                }
            }            
            // The insert text is built before compression runs, with quotes doubled by EscapeSql.
            // The logged filename is the part after the last backslash, so "D:\bak\a.7z" logs
            // "a.7z".
            string sql = "insert into filebackuplog(filename,frompath,thepath) values('" + EscapeSql(getTheFileName(ZipedFile)) + "','"+EscapeSql(FileToZip)+"','"+EscapeSql(ZipedFile)+"')";
            bool result = false;
            try
            {
                myzip.Compress(FileToZip.ToString(), ZipedFile.ToString());
                // The row is inserted only when no row has the same thepath, so zipping again to
                // one archive adds no duplicate. The count is compared as the string "0".
                if (SqlHelper.executeAccessSqlReValue("select count(id) from filebackuplog where thepath='" + EscapeSql(ZipedFile) + "'") == "0")
                {
                    SqlHelper.executeAccessSql(sql);
                }
                // The result is true only after both compression and logging complete. Any
                // exception from either step propagates to the caller.
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;

        }
        private static string getTheFileName(string filedictory)
        {
            string the = "";
            // For "D:\bak\a.7z" the last backslash is at 6, so i is 7 and "a.7z" is returned. With
            // no backslash, i is 0 and the whole string comes back.
            int i = filedictory.LastIndexOf("\\")+1;
            the = filedictory.Substring(i, filedictory.Length - i);
            return the;
        }

        private static string EscapeSql(string value)
        {
            // Null passes through unchanged. Each single quote is doubled, so "it's" becomes
            // "it''s".
            return value == null ? value : value.Replace("'", "''");
        }
    }

    public class FileOpt
    {
        /// <summary>
        /// Keyed by the exact path string, so two spellings of the same file get separate instances
        /// and separate locks.
        /// </summary>
        private static Dictionary<string, FileOpt> fileInstances = new Dictionary<string, FileOpt>();
        private string FileName = string.Empty;

        /// <summary>
        /// The constructor is public, so instances made here bypass the registry and do not share
        /// its locks.
        /// </summary>
        public FileOpt(string file)
        {
            FileName = file;
        }

        public static FileOpt GetInstance(string file)
        {
            if (fileInstances.ContainsKey(file))
            {
                return fileInstances[file];
            }
            else
            {
                FileOpt fileOpt = new FileOpt(file);
                fileInstances.Add(file, fileOpt);
                return fileOpt;
            }
        }

        public string ReadAll()
        {
            string result = string.Empty;
            // Locking the instance serializes this read against writes made through the same
            // FileOpt.
            lock (this)
            {
                StreamReader sr = new StreamReader(FileName);
                result = sr.ReadToEnd();
                sr.Close();
            }
            return result;
        }

        public void WriteFile(string fileText)
        {
            lock (this)
            {
                // Overwrites the file using the system default ANSI encoding. The other two
                // overloads use StreamWriter's default encoding.
                StreamWriter sw = new StreamWriter(FileName, false, global::System.Text.Encoding.Default);
                sw.Write(fileText);
                sw.Close();
            }
        }

        /// <summary>
        /// Writes to target rather than FileName, yet still takes this instance's lock.
        /// </summary>
        public void WriteFile(string fileText,string target)
        {
            lock (this)
            {
                StreamWriter sw = new StreamWriter(target, false);
                sw.Write(fileText);
                sw.Close();
            }
        }

        public void WriteFile(string fileText, bool isAppend)
        {
            lock (this)
            {
                // isAppend true adds to the end of the file; false truncates it first.
                StreamWriter sw = new StreamWriter(FileName, isAppend);
                sw.Write(fileText);
                sw.Close();
            }
        }

        public string GetVersion()
        {
            string result = string.Empty;
            if (File.Exists(FileName))
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(FileName);
                if (string.IsNullOrEmpty(info.ProductVersion))
                {
                    if (!string.IsNullOrEmpty(info.FileVersion))
                    {
                        result = string.Format("{0}.{1}.{2}", info.FileMajorPart, info.FileMinorPart, info.FileBuildPart);
                    }
                }
                else
                {
                    result = string.Format("{0}.{1}.{2}", info.ProductMajorPart, info.ProductMinorPart, info.ProductBuildPart);
                }
            }
            return result;
        }
    }   
}
