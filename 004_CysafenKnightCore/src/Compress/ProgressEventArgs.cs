/*
 * Event payload carrying a completion percentage and a file name; the parameterless constructor
 * leaves Percent at 0 and FileName empty, and neither value can change after construction.
 */
using System;

namespace Cysafen.Knight.Core.Compress
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs()
        {
        }
        public ProgressEventArgs(int percent, string filename)
        {
            _percent = percent;
            _fileName = filename;
        }
        private int _percent;
        public int Percent
        {
            get { return _percent; }
        }
        public string FileName
        {
            get { return _fileName; }
        }
        private string _fileName = string.Empty;
    }
}
