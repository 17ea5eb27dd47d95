using Cysafen.Knight.Core.Files;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 文件备份
    /// </summary>
    public class FileBak
    {
        /// <summary>
        /// 把来源路径压缩到目标路径下的“文件名_日期.llk”
        /// </summary>
        /// <param name="strname">文件名</param>
        /// <param name="frompath">来源路径</param>
        /// <param name="topath">目标路径</param>
        public static bool fileBak(string strname, string frompath, string topath)
        {
            return ZipApp.Zip(frompath, topath + "\\" + strname + "_" + SqlHelper.GetTodayDateStr() + ".llk", "");
        }
    }
}
