/*
 * Manages the mutual-backup tasks stored through KnightConfig. The list is reloaded from the store
 * after each add, delete or re-backup, and each row keeps its MutualBackupInfo in Tag, so the
 * buttons act on the stored record and not on the shown text. Download and port monitoring use the
 * selected task's server, port and credentials. The download runs on a pool thread and reports
 * back into the same row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Cysafen.Knight.Core.KnightConfig;

namespace KnightBack
{
    /// <summary>
    /// 双机备份: the MutualBackup tasks of Knight.cdb (a file or folder sent to the backup server at
    /// ExecTime), the download of a task's backup back from that server, and its port watch.
    /// </summary>
    public partial class ShowBack : Form
    {
        public ShowBack()
        {
            InitializeComponent();
            // Starting at index 0 means BackupType is never -1 when a task is added.
            cmb_Type.SelectedIndex = 0;
            BindBack();
        }

        // BackupType 0 每天, 1 每周, 2 一次, as Backup.BackupFile reads it.
        private static readonly string[] _Types = { "每天", "每周", "一次" };

        #region 绑定双机备份任务
        public void BindBack()
        {
            listV_Back.Items.Clear();
            IList<MutualBackupInfo> list = new KnightConfig().GetBackTabel(0, false);
            // A null list leaves the view empty.
            if (list == null)
                return;
            foreach (MutualBackupInfo info in list)
            {
                // Cells follow the seven column headers in order; State 0 shows 等待备份 and any other
                // value shows 已备份.
                ListViewItem item = new ListViewItem(new string[] { info.Name, _Types[info.BackupType], info.ExecTime, info.BackupBIP, info.Port.ToString(), info.UserName, info.State == 0 ? "等待备份" : "已备份" });
                item.Tag = info;
                listV_Back.Items.Add(item);
            }
        }
        #endregion

        private MutualBackupInfo SelectedBack()
        {
            // MultiSelect is off, so at most one row can be selected; when none is, the user is
            // told and callers get null.
            if (listV_Back.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择一个备份任务");
                return null;
            }
            return (MutualBackupInfo)listV_Back.SelectedItems[0].Tag;
        }

        #region 添加任务
        private void btn_Add_Click(object sender, EventArgs e)
        {
            int port;
            // Port must parse as an integer; user name and password may be left empty.
            if (string.IsNullOrEmpty(txt_Path.Text) || string.IsNullOrEmpty(txt_Ip.Text) || !int.TryParse(txt_Port.Text, out port))
            {
                MessageBox.Show("请填写备份路径、备份服务器IP和端口！");
                return;
            }
            MutualBackupInfo info = new MutualBackupInfo();
            info.Name = txt_Path.Text.Trim();
            info.BackupType = cmb_Type.SelectedIndex;
            // Backup.UPDateFile only sends a task whose BackupAIP is this machine's first address.
            info.BackupAIP = Dns.Resolve(Dns.GetHostName()).AddressList[0].ToString();
            info.BackupBIP = txt_Ip.Text.Trim();
            info.Port = port;
            info.UserName = txt_UserName.Text;
            info.Password = txt_Password.Text;
            info.BackupTime = DateTime.Now.ToString();
            info.UploadEndTime = string.Empty;
            // Formatted to the minute, matching the picker's own display format.
            info.ExecTime = dtp_ExecTime.Value.ToString("yyyy-MM-dd HH:mm");
            info.State = 0;
            // The list is reloaded only when the insert reports success.
            if (!new KnightConfig().InsertMutualBack(info))
            {
                MessageBox.Show("添加失败！");
                return;
            }
            BindBack();
        }
        #endregion

        #region 删除任务
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            MutualBackupInfo info = SelectedBack();
            if (info == null)
                return;
            new KnightConfig().DeleteMutualBackup(info.Id);
            BindBack();
        }
        #endregion

        #region 重新备份
        /// <summary>
        /// State 1 (sent) goes back to 0, so the task is sent again at its next ExecTime.
        /// </summary>
        private void btn_State_Click(object sender, EventArgs e)
        {
            MutualBackupInfo info = SelectedBack();
            if (info == null)
                return;
            // Only the stored state changes; the list is reloaded to show it.
            new KnightConfig().UpdateState(info.Id, 0);
            BindBack();
        }
        #endregion

        #region 端口监控
        private void btn_Monitor_Click(object sender, EventArgs e)
        {
            MutualBackupInfo info = SelectedBack();
            if (info == null)
                return;
            MonitoringPort monitor = new MonitoringPort();
            monitor._Ip = info.BackupBIP;
            monitor._Port = info.Port.ToString();
            monitor._UserName = info.UserName;
            monitor._Password = info.Password;
            // Modal: the backup window waits until the monitor window closes.
            monitor.ShowDialog();
        }
        #endregion

        #region 下载备份
        /// <summary>
        /// Fetches the task's file from the backup server (the name Backup.UPDateFile sent it under:
        /// a folder goes as folder.zip) on a pool thread; the row shows the result.
        /// </summary>
        private void btn_Down_Click(object sender, EventArgs e)
        {
            MutualBackupInfo info = SelectedBack();
            if (info == null)
                return;
            BackInfo back = new BackInfo();
            back.Id = info.Id;
            // Example: Name D:\web\site gives site.zip, while Name D:\web\old.zip stays old.zip.
            back.FileName = Path.GetFileName(info.Name.EndsWith(".zip") ? info.Name : info.Name + ".zip");
            back.Url = string.Format("http://{0}:{1}/ClientBackup/MutualBackup2.aspx", info.BackupBIP, info.Port);
            // The row is kept so the result lands on it even if the selection changes meanwhile.
            back.Control = listV_Back.SelectedItems[0];
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = back.FileName;
            // Cancelling the save dialog stops here, before the row's status changes.
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            back.BackPath = dialog.FileName;
            // The user:password pair goes through jiami.RsaEncryt, then UTF-8 to Base64, then URL
            // encoding. Base64 can hold '+', '/' and '=', which would break the query string.
            string ty = HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(jiami.RsaEncryt(info.UserName + ":" + info.Password))));
            ((ListViewItem)back.Control).SubItems[6].Text = "下载中";
            ThreadPool.QueueUserWorkItem(delegate
            {
                back.Status = Web.DownloadFile(back.Url, back.BackPath, "ty=" + ty + "&file=" + HttpUtility.UrlEncode(back.FileName)) ? 1 : 0;
                // BeginInvoke moves the status update back to the UI thread, which owns the
                // ListView.
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    ((ListViewItem)back.Control).SubItems[6].Text = back.Status == 1 ? "下载完成" : "下载失败";
                }));
            });
        }
        #endregion
    }
}
