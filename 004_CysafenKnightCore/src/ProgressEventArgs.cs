using System;

namespace Cysafen.Knight.Core
{
    ///<summary>
    ///记录事件参数
    ///</summary>
    public class ProgressEventArgs : EventArgs
    {
        private int _percent;
        /// <summary>
        /// The default is empty rather than null, but a null passed to the two-argument constructor
        /// is kept as null.
        /// </summary>
        private string _fileName = string.Empty ;

        /// <summary>
        /// 进度
        /// </summary>
        public int Percent
        {
            get { return _percent; }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProgressEventArgs()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="percent"></param>
        public ProgressEventArgs(int percent,string filename)
        {
            // Both values are read-only after construction, and the parameterless constructor
            // leaves Percent at 0.
            _percent = percent;
            _fileName = filename;
        }
    }
}
