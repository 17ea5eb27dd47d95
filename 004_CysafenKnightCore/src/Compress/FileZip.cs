/*
 * Wraps the SevenZip compressor and extractor to unpack an archive into a folder and to pack a
 * file or folder into a 7z archive. Their progress is re-raised as this class's own Extracting and
 * Compressing events. The constructor sets the native library path for both types, choosing the
 * 64-bit or 32-bit DLL under the application's Lib folder, before either method runs. The FileName
 * field, set by each operation, is reported with every progress event.
 */
using SevenZip;
using System;
using System.IO;
using Cysafen.Knight.Core.System;
namespace Cysafen.Knight.Core.Compress
{
    public class FileZip
    {
        public FileZip()
        {
            if (SystemManager.Is64BitOperatingSystem)
            {
                // SetLibraryPath is called on the type itself, so the chosen DLL applies to every
                // compressor and extractor, not just this instance.
                SevenZipCompressor.SetLibraryPath(Path.Combine(Common.StringUtility.GetAppRoot(), "Lib\\7z64.dll"));
                SevenZipExtractor.SetLibraryPath(Path.Combine(Common.StringUtility.GetAppRoot(), "Lib\\7z64.dll"));
            }
            else
            {
                SevenZipCompressor.SetLibraryPath(Path.Combine(Common.StringUtility.GetAppRoot(), "Lib\\7z.dll"));
                SevenZipExtractor.SetLibraryPath(Path.Combine(Common.StringUtility.GetAppRoot(), "Lib\\7z.dll"));
            }

        }

        #region  外部调用事件

        /// <summary>
        /// 解压缩进度
        /// </summary>
        public event EventHandler<ProgressEventArgs> Extracting;
        /// <summary>
        /// 压缩进度
        /// </summary>
        public event EventHandler<ProgressEventArgs> Compressing;

        #endregion

        #region  变量定义

        /// <summary>
        /// Holds the name sent with progress events. UnZip stores only the archive's file name, and
        /// Compress stores the full target path.
        /// </summary>
        private string FileName = string.Empty;

        #endregion

        #region  UnZip - 解压zip文件
        /// <summary>
        /// 解压zip文件
        /// </summary>
        /// <param name="zipFile">需要解压的zip文件路径及名称</param>
        /// <param name="destDirectory">解压后的目标文件夹</param>
        public bool UnZip(string zipFile, string destDirectory)
        {
            try
            {
                // Keeps the text after the last backslash, so "d\a.zip" gives "a.zip". With no
                // backslash, LastIndexOf returns -1 and the whole string is kept.
                FileName = zipFile.Substring(zipFile.LastIndexOf("\\") + 1);
                using (SevenZipExtractor extractor = new SevenZipExtractor(zipFile))
                {
                    // The forwarding handler is attached only if Extracting has listeners when
                    // UnZip starts, because that handler raises Extracting without a null check.
                    if (Extracting != null)
                    {
                        extractor.Extracting += new EventHandler<SevenZip.ProgressEventArgs>(extractor_Extracting);
                    }
                    // A null or empty destination falls back to the current directory, and a
                    // missing destination folder is created before extraction.
                    if (string.IsNullOrEmpty(destDirectory))
                        destDirectory = Environment.CurrentDirectory;
                    if (!Directory.Exists(destDirectory))
                        Directory.CreateDirectory(destDirectory);
                    extractor.ExtractArchive(destDirectory);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged as an error with its message and reported to the caller
                // as false.
                Logs logs = new Logs();
                logs.WriteLog(LogFile.Error, "On unzip error:" + ex.Message);
                return false;
            }
        }

        private void extractor_Extracting(object sender, SevenZip.ProgressEventArgs e)
        {
            // PercentDone is truncated to an int and paired with FileName in the event arguments.
            Extracting(sender, new ProgressEventArgs((int)e.PercentDone, FileName));
        }

        #endregion


        #region  Compress - 压缩目录
        /// <summary>
        /// 压缩目录
        /// </summary>
        /// <param name="Source">文件或目录</param>
        /// <param name="Target">需生成的压缩文件全名包括路径</param>
        public void Compress(string Source,string Target)
        {
            FileName = Target;

            SevenZip.SevenZipCompressor comp = new SevenZipCompressor();
            comp.CompressionLevel = CompressionLevel.Ultra;
            comp.ArchiveFormat = OutArchiveFormat.SevenZip;
            // Ultra compression with 7z output. PreserveDirectoryRoot keeps the source folder
            // itself as the top entry in the archive.
            comp.PreserveDirectoryRoot = true;
            if (Compressing != null)
            {
                comp.Compressing += new EventHandler<SevenZip.ProgressEventArgs>(compressor_Compressing);
            }
            // An existing file is packed alone, and any other path is treated as a directory.
            // Unlike UnZip, this method lets exceptions reach the caller.
            if (File.Exists(Source))
                comp.CompressFiles(Target, Source);
            else
                comp.CompressDirectory(Source, Target);

        }

        private void compressor_Compressing(object sender, SevenZip.ProgressEventArgs e)
        {
            Compressing(sender, new ProgressEventArgs((int)e.PercentDone, FileName));
        } 
        #endregion
    }
}
