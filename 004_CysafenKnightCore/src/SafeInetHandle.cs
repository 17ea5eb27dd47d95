/*
 * Owning SafeHandle for a WinINet handle, in which 0 and -1 count as invalid. Release closes the
 * handle with InternetCloseHandle and returns its success flag, so the runtime learns of a failed
 * close.
 */
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Cysafen.Knight.Core
{
    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    internal class SafeInetHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        internal SafeInetHandle()
            : base(true)
        {
            
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            bool ok = NativeMethods.InternetCloseHandle(handle);
            if (!ok)
            {
                Marshal.GetLastWin32Error();
            }
            return ok;
        }
    }
}
