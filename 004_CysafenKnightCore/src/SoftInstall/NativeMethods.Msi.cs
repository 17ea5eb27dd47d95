/*
 * Declares the msi.dll import that registers a callback for Windows Installer messages selected by
 * an InstallLogMode filter.
 */
using System;
using System.Runtime.InteropServices;
using Cysafen.Knight.Core.SoftInstall;

namespace Cysafen.Knight.Core
{
    /// <summary>
    /// 用到 SoftInstall.MsiInstallUIHandler 的 msi.dll 调用，随 SoftInstall 一起编译
    /// </summary>
    internal static partial class NativeMethods
    {
        /// <summary>
        /// Returns the handler that was registered before this call.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern MsiInstallUIHandler MsiSetExternalUI(MsiInstallUIHandler puiHandler, InstallLogMode dwMessageFilter, IntPtr pvContext);
    }
}
