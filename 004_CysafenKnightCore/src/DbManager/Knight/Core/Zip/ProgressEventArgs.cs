/*
 * Event data holding a progress percentage and a file name, both read-only and fixed at
 * construction. The parameterless constructor leaves Percent at 0 and FileName empty.
 */
using System;
using SevenZip;

namespace DbManager.Knight.Core.Zip
{
    #region 事件声明

    public class ProgressEventArgs : EventArgs
    {
        private string _fileName = string.Empty;
        private int _percent;

        public int Percent
        {
            get { return _percent; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public ProgressEventArgs()
        {
        }

        public ProgressEventArgs(int percent, string filename)
        {
            _percent = percent;
            _fileName = filename;
        }
    }

    #endregion
}
