/*
 * Wraps the SevenZip library to extract an archive into a folder, and to compress a file or folder
 * into an ultra-level 7z archive. The library's progress is re-raised through this class's own
 * Extracting and Compressing events, as a whole percent plus a name. Both operations store that
 * name in the shared FileName field, so an extraction and a compression running at once on one
 * instance would report each other's names.
 */
using System;
using System.IO;
using SevenZip;

namespace Cysafen.Knight.Core.Common
{
    /// <summary>
    /// 采用.NET原声的解压和压缩模块会由于+固条件报错，改为采用封装开源7ZIP类库
    /// </summary>
    public class SevenZipClass
    {

        ///<summary>
        ///文件解压过程的事件
        ///<remarks>当开始解压的时候触发该事件，主要用于通知外部处理该事件进度值、
        ///以及通过进度条展示进度，也可以通过这个事件获取到要解压的文件名
        ///以进行下一步处理获取解压文件解压缩进度事件</remarks>
        ///</summary>
        public event EventHandler<ProgressEventArgs> Extracting;

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="zipFile">压矮文件</param>
        /// <param name="destDirectory">目的文件夹</param>
        /// <returns></returns>
        public bool Extract(string zipFile, string destDirectory)
        {
            try
            {
                // Takes the text after the last backslash, so D:\pkg\a.7z gives a.7z. A path with
                // no backslash gives -1 + 1 = 0 and keeps the whole string.
                FileName = zipFile.Substring(zipFile.LastIndexOf(@"\") + 1);
                using (SevenZipExtractor extractor = new SevenZipExtractor(zipFile))
                {
                    // The forwarder calls Extracting without a null check, so it is hooked only
                    // when a subscriber exists at call time. A handler added after extraction
                    // starts gets no progress.
                    if (Extracting != null)
                    {
                        extractor.Extracting += new EventHandler<SevenZip.ProgressEventArgs>(extractor_Extracting);
                    }
                    // A null or empty destination means the process's current directory. A missing
                    // folder is created before extraction.
                    if (string.IsNullOrEmpty(destDirectory))
                        destDirectory = Environment.CurrentDirectory;
                    if (!Directory.Exists(destDirectory))
                        Directory.CreateDirectory(destDirectory);

                    extractor.ExtractArchive(destDirectory);
                }
                return true;
            }
            catch
            {
                // Any failure, such as a missing or unreadable archive, returns false with no
                // detail.
                return false;
            }
        }


        private string FileName = string.Empty;
        void extractor_Extracting(object sender, SevenZip.ProgressEventArgs e)
        {
                // PercentDone is narrowed to an int and sent with the archive's name, not the name
                // of the entry being extracted.
                this.Extracting(sender, new ProgressEventArgs((int)e.PercentDone,FileName));
        }




        ///<summary>
        ///文件压缩过程的事件
        ///<remarks>当开始压缩的时候触发该事件，主要用于通知外部处理该事件进度值、
        ///以及通过进度条展示进度，也可以通过这个事件获取到要压缩成功后的文件名
        ///以进行下一步处理</remarks>
        ///</summary>
        public event EventHandler<ProgressEventArgs> Compressing;
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="srcFloder">源文件夹</param>
        /// <param name="destFile">目的文件</param>
        public void Compress(string srcFloder, string destFile)
        {
            // Unlike Extract, the whole destination path is reported, and exceptions are not
            // caught here, so they reach the caller.
            FileName = destFile;
            SevenZipCompressor tmp = new SevenZipCompressor();

            tmp.CompressionLevel = CompressionLevel.Ultra;//压缩水平
            tmp.ArchiveFormat = OutArchiveFormat.SevenZip; // 压缩格式
            tmp.PreserveDirectoryRoot = true;//判断是否打包整个文件夹.如果是true打包整个文件夹,否则打包整个文件夹里面的文件
            if (Compressing != null)
            {
                tmp.Compressing += new EventHandler<SevenZip.ProgressEventArgs>(compressor_Compressing);
            }
            //判断压缩的是文件还是文件夹
            if (File.Exists(srcFloder))//文件
            {
                // The two calls take their arguments in opposite order. CompressFiles takes the
                // archive first and the file second, while CompressDirectory takes the folder
                // first and the archive second.
                tmp.CompressFiles(destFile, srcFloder);
            }
            else
            {//文件夹
                tmp.CompressDirectory(srcFloder, destFile);
            }

        }

        void compressor_Compressing(object sender, SevenZip.ProgressEventArgs e)
        {
            this.Compressing(sender, new ProgressEventArgs((int)e.PercentDone,FileName));
        }



    }
}
