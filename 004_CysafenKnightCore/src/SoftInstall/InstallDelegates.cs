using System;
using System.Runtime.InteropServices;

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// 安装过程消息
    /// </summary>
    public delegate void InstallMsg(object sender, InstallArgs e);

    /// <summary>
    /// 全部安装完成
    /// </summary>
    public delegate void InstalledMsg();

    /// <summary>
    /// msi.dll 外部界面回调（INSTALLUI_HANDLER）
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Unicode)]
    public delegate int MsiInstallUIHandler(IntPtr context, uint messageType, [MarshalAs(UnmanagedType.LPWStr)] string message);
}
