/*
 * Shows a dialog listing FTP users from the service field, one row per user with name, home
 * directory and disk quota. GetFtpList rebuilds the rows and disables delete and update. Picking a
 * row stores its FtpUser in user and enables both buttons. Add and update open modal dialogs and
 * reload afterwards; delete asks for confirmation, sends the selected user's name, and reloads
 * only when the call reports success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cysafen.Knight.Core.Ftp;
using Cysafen.Knight.InnerService;
using Cysafen.Knight.WebServicesHelp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    public partial class FtpList : Form
    {
        private IS service = new IS();
        public FtpList()
        {
            InitializeComponent();
        }

        public void GetFtpList()
        {
            // Clearing first makes each call fully replace the rows; a null or empty result leaves
            // the list empty.
            lstFtpList.Items.Clear();
            System.Collections.Generic.IList<FtpUser> lstFtp =((InService) service).GetFtpList();
            if (lstFtp != null && lstFtp.Count > 0)
            {
                
                ListViewItem item;
                foreach (FtpUser ftp in lstFtp)
                {
                    item = new ListViewItem(new string[] { ftp.UserName.ToString(), ftp.HomeDir, ftp.DiskQuota.ToString() });
                    // The Tag keeps the FtpUser object so the selection handler can recover it
                    // without reading the cells back.
                    item.Tag = ftp;
                    lstFtpList.Items.Add(item);
                }
            }
            // Clearing the items also dropped any selection, so both buttons stay off until a new
            // row is picked and user is set again.
            btnDelFtp.Enabled = false;
            btnUpdateFtp.Enabled = false;
        }

        private void FtpList_Load(object sender, EventArgs e)
        {
            GetFtpList();

        }

        private void btnAddFtp_Click(object sender, EventArgs e)
        {
            FtpAdd ftpAdd = new FtpAdd();
            // ShowDialog blocks until the dialog closes, so the reload below sees any change it
            // made, whatever the dialog result.
            ftpAdd.ShowDialog();
            GetFtpList();
        }

        private void btnDelFtp_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定要删除该ftp用户", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                if (((InService) service).DelFtpUser(user.UserName))
                {
                    MessageBox.Show("删除成功");
                    GetFtpList();
                }
                else
                {
                    MessageBox.Show("删除失败");
                }
            }
        }

        Cysafen.Knight.Core.Ftp.FtpUser user = null;
        private void lstFtpList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstFtpList.SelectedItems != null && lstFtpList.SelectedItems.Count > 0)
            {
                user = (Cysafen.Knight.Core.Ftp.FtpUser)lstFtpList.SelectedItems[0].Tag;
                btnDelFtp.Enabled = true;
                btnUpdateFtp.Enabled = true;
            }
        }
      
        private void btnUpdateFtp_Click(object sender, EventArgs e)
        {
            FtpUpdate ftpAdd = new FtpUpdate(user);
            ftpAdd.ShowDialog();
            GetFtpList();
        }
    }
}
