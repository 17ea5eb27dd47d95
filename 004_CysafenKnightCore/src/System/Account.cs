using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 本地账户与目录权限，工作由 Common.WinNT 完成（SetFolderACL 等）
    /// </summary>
    public class Account : WinNT
    {
    }
}
