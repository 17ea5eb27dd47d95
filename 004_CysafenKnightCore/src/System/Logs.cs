using System;
using System.IO;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 日志文件
    /// </summary>
    public enum LogFile
    {
        Error,
        KnightError
    }

    /// <summary>
    /// 错误日志：每种LogFile写到程序目录下的 Log\{LogFile}.log
    /// </summary>
    public class Logs
    {
        /// <summary>
        /// The lock is static, so all Logs instances share it and lines from concurrent callers are
        /// never interleaved in the same file.
        /// </summary>
        private static readonly object _lock = new object();

        public void WriteLog(LogFile logFile, string msg)
        {
            string dir = Path.Combine(StringUtility.GetAppRoot(), "Log");
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(dir);
                    // The file is named after the enum member: LogFile.KnightError writes
                    // Log\KnightError.log. CreateDirectory does nothing if the directory already
                    // exists.
                    File.AppendAllText(Path.Combine(dir, logFile + ".log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
                }
                catch (IOException)
                {
                    // 写日志失败不影响调用方
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
