/*
 * Starts a file through the Windows shell, with the file's own directory as the working directory,
 * and returns without waiting for the process to end.
 */
using System.Diagnostics;
using System.IO;

namespace Cysafen.Knight.Core.Common
{
    /// <summary>
    /// 启动进程
    /// </summary>
    public static class ProcessStat
    {
        /// <summary>
        /// 用系统外壳打开文件（安装程序、msi等），在文件所在目录运行，不等待结束
        /// </summary>
        public static void Start2(string fileName)
        {
            ProcessStartInfo psi = new ProcessStartInfo(fileName);
            psi.UseShellExecute = true;
            psi.WorkingDirectory = Path.GetDirectoryName(fileName);
            Process.Start(psi);
        }
    }
}
