using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Cysafen.Knight.Core
{
    /// <summary>
    /// Windows DLL 调用（wininet.dll、msi.dll）
    /// </summary>
    internal static partial class NativeMethods
    {
        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool InternetCloseHandle(IntPtr hInternet);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiEnableLog(InstallLogMode dwLogMode, string szLogFile, uint dwLogAttributes);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern int MsiSetInternalUI(int dwUILevel, IntPtr phWnd);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiInstallProduct(string szPackagePath, string szCommandLine);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiGetPatchInfo(string szPatch, string szAttribute, StringBuilder lpValueBuf, IntPtr pcchValueBuf);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiGetProductInfo(string szProduct, string szProperty, StringBuilder lpValueBuf, IntPtr pcchValueBuf);

        /// <summary>
        /// INSTALLLOGMODE：每种消息一位，即 1 &lt;&lt; (MsiUtil.InstallMessage 的值 &gt;&gt; 24)
        /// </summary>
        [Flags]
        internal enum InstallLogMode : uint
        {
            None = 0,
            Initialize = 1 << 12,
            // 外部UI接收的消息：FatalExit、Error、Warning、User、Info、ActionStart、ActionData、Progress、CommonData
            ExternalUI = (1 << 0) | (1 << 1) | (1 << 2) | (1 << 3) | (1 << 4) | (1 << 8) | (1 << 9) | (1 << 10) | (1 << 11)
        }
    }
}
