// Stand-in for SevenZipSharp that hands the work to the `7z` command: packs files or a folder.
using System;
using System.IO;
using System.Text;

namespace SevenZip
{
    public class SevenZipCompressor : SevenZipBase
    {
        public SevenZipCompressor()
        {
            ArchiveFormat = OutArchiveFormat.SevenZip;
            CompressionLevel = CompressionLevel.Ultra;
        }

        public OutArchiveFormat ArchiveFormat { get; set; }

        public CompressionLevel CompressionLevel { get; set; }

        /// <summary>
        /// true: the archive holds the folder itself; false: it holds the folder's contents.
        /// </summary>
        public bool PreserveDirectoryRoot { get; set; }

        public event EventHandler<ProgressEventArgs> Compressing;

        /// <summary>
        /// Packs the given files, each under its own name, into a new archive.
        /// </summary>
        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            StringBuilder names = new StringBuilder();
            foreach (string file in fileFullNames)
                names.Append(' ').Append(Quote(ToLocalPath(file)));
            Compress(archiveName, names.ToString(), null);
        }

        /// <summary>
        /// Packs a folder and everything under it into a new archive.
        /// </summary>
        public void CompressDirectory(string directory, string archiveName)
        {
            string dir = ToLocalPath(directory).TrimEnd('/', '\\');
            if (!Directory.Exists(dir))
                throw new DirectoryNotFoundException(directory);
            if (PreserveDirectoryRoot)
                Compress(archiveName, " " + Quote(dir), null);
            else
                Compress(archiveName, " *", dir);
        }

        private void Compress(string archiveName, string names, string workingDirectory)
        {
            string archive = ToLocalPath(archiveName);
            // A new archive each time, as the real library's default Create mode: 7z would add to an old one.
            if (File.Exists(archive))
                File.Delete(archive);
            Run7z("a -t" + FormatName(ArchiveFormat) + " -mx" + (int)CompressionLevel + " -- " + Quote(archive) + names, workingDirectory,
                percent =>
                {
                    if (Compressing != null)
                        Compressing(this, new ProgressEventArgs(percent));
                });
        }

        private static string FormatName(OutArchiveFormat format)
        {
            switch (format)
            {
                case OutArchiveFormat.SevenZip:
                    return "7z";
                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }
    }
}
