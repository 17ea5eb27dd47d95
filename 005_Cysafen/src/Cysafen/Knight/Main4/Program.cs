/*
 * Opens the Knight main window after hooking a handler for unhandled UI-thread exceptions and
 * calling DB.StartBackup. The startup report and each error report run on pool threads so the UI
 * is not held up.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // 界面线程中未处理的异常：提示并发送BUG报表
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            // 报告MAC地址以及机器名到服务端
            ThreadPool.QueueUserWorkItem(delegate { WebServer.Report(); });
            // 开启定时备份和双机备份
            new DB().StartBackup();
            Application.Run(new FrmMain());
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            MessageBox.Show(ex.Message, "Knight", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // ex is held in a local so the pool delegate still has it after the handler returns;
            // the report is queued only after the user closes the message box.
            ThreadPool.QueueUserWorkItem(delegate { WebServer.SendErrorlog(ex.Message, ex.Source, ex.StackTrace); });
        }
    }
}
