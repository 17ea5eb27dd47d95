/*
 * Edits an existing FTP user by reusing FtpAdd's dialog through its protected user constructor.
 */
using Cysafen.Knight.Core.Ftp;

namespace Cysafen.Knight.Main4.KnightUserControls.SiteManager
{
    /// <summary>
    /// 修改Serv-U的Ftp用户：同添加的对话框，先显示该用户
    /// </summary>
    public class FtpUpdate : FtpAdd
    {
        public FtpUpdate(FtpUser user) : base(user)
        {
        }
    }
}
