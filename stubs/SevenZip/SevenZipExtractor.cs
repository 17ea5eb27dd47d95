// Stand-in for SevenZipSharp that hands the work to the `7z` command: unpacks an archive.
using System;

namespace SevenZip
{
    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly string _archiveFullName;

        public SevenZipExtractor(string archiveFullName)
        {
            _archiveFullName = archiveFullName;
        }

        public event EventHandler<ProgressEventArgs> Extracting;

        /// <summary>
        /// Unpacks the whole archive into directory, keeping its folders and overwriting files there.
        /// </summary>
        public void ExtractArchive(string directory)
        {
            Run7z("x -aoa " + Quote("-o" + ToLocalPath(directory)) + " -- " + Quote(ToLocalPath(_archiveFullName)), null,
                percent =>
                {
                    if (Extracting != null)
                        Extracting(this, new ProgressEventArgs(percent));
                });
        }

        /// <summary>
        /// The 7z command holds nothing open between calls.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
