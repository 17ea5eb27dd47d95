// Stand-in for SevenZipSharp that hands the work to the `7z` command: progress of a packing or unpacking.
using System;

namespace SevenZip
{
    public class ProgressEventArgs : EventArgs
    {
        private readonly byte _percentDone;

        internal ProgressEventArgs(byte percentDone)
        {
            _percentDone = percentDone;
        }

        /// <summary>
        /// Percent of the work done, 0 to 100.
        /// </summary>
        public byte PercentDone
        {
            get { return _percentDone; }
        }
    }
}
