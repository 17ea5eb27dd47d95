/*
 * Installs .msi packages through the Windows Installer API. MsiInstallCommand.Run takes the
 * downloaded package path and the product's install arguments, rewritten by
 * ReplaceEnvironmentVariables, and passes them with the context's log file name to
 * MsiUtil.InstallProduct; the returned code decides Done and the result. MsiUtil wraps
 * NativeMethods calls: it sets up logging and the internal UI level before installing, asks
 * whether a product or patch is known, and swaps the external UI handler in and out. Every
 * InstallMessage value sits in the top byte that MessageTypeMask selects.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;


#region MSI support

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// Do msi install
    /// </summary>
    internal class MsiInstallCommand : InstallCommand
    {
        internal MsiInstallCommand(Installer installer)
            : base(installer)
        {
        }
        /// <summary>
        /// Run msi install command
        /// </summary>
        /// <param name="installManager"></param>
        /// <param name="installerContext"></param>
        /// <returns></returns>
        internal override bool Run(InstallManager installManager, InstallerContext installerContext)
        {
            // The log file name comes from this.Installer.Context, while the package and arguments
            // come from installerContext, so both must be set before Run.
            string logFile = null;
            logFile = this.Installer.Context.GetLogFileName();

            //get location of installer of the product
            string msiLocation = installerContext.Installer.Product.DownloadedLocation;
            string sMsiArgs = ReplaceEnvironmentVariables(installerContext.Installer.Product.InstallArguments, installerContext.Installer.Product.InstallDir, false);

            uint result = MsiUtil.InstallProduct(msiLocation, sMsiArgs, logFile);

            // The raw Windows Installer return code is logged before InstallSucceeded interprets
            // it.
            Logging.LogMessage(TraceEventType.Information,
                "MSI install return value for product '" +
                this.Installer.Context.ProductName + "' is " +
                result.ToString(CultureInfo.InvariantCulture));

            if (InstallSucceeded(result))
            {
                this.Done = true;
                return true;
            }
            else
            {
                this.Done = false;
                return false;
            }
        }
        /// <summary>
        /// Get install time
        /// </summary>
        internal override int InstallTime
        {
            get { return 200; }
        }
    }
}
namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// MSI utility
    /// </summary>
    internal static class MsiUtil
    {
        private const string MsiDll = "msi.dll";

        /// <summary>
        /// Every InstallMessage value uses only the top byte, so ANDing a message value with this
        /// mask keeps the message type and drops the lower bits.
        /// </summary>
        internal static uint MessageTypeMask = 0xff000000;
        
        /// <summary>
        /// Start Msi install
        /// </summary>
        /// <param name="msiLocation"></param>
        /// <param name="properties"></param>
        /// <param name="logFile"></param>
        /// <returns></returns>
        internal static uint InstallProduct(string msiLocation, string properties, string logFile)
        {
            // A failure to enable logging is only logged; the install still goes ahead.
            uint r = NativeMethods.MsiEnableLog(NativeMethods.InstallLogMode.Initialize, logFile, 0x02);
            if (r != 0)
            {
                Logging.LogMessage(TraceEventType.Error, "MsiEnableLog returned '" + r.ToString(CultureInfo.InvariantCulture) + "'");
            }

            // A return of 0 is logged as INSTALLUILEVEL_NOCHANGE and, as with logging, does not
            // stop the install.
            int oldMode = NativeMethods.MsiSetInternalUI(2, IntPtr.Zero);
            if (oldMode == 0)
            {
                Logging.LogMessage( TraceEventType.Error, "MsiSetInternalUI returned INSTALLUILEVEL_NOCHANGE");
            }

            string sProperties = properties;

            // The fixed properties are always appended, so "TARGETDIR=C:\App" becomes
            // "TARGETDIR=C:\App ACTION=INSTALL REBOOT=ReallySuppress", and empty or null input
            // yields just the fixed pair. REBOOT=ReallySuppress stops Windows Installer from
            // restarting the machine.
            if (!string.IsNullOrEmpty(sProperties))
            {
                sProperties += " ACTION=INSTALL REBOOT=ReallySuppress";
            }
            else
            {
                sProperties = "ACTION=INSTALL REBOOT=ReallySuppress";
            }

            Logging.LogMessage(TraceEventType.Information, "Starting MSI install for msi '" + msiLocation + "', commandline: '" + sProperties + "'");

            // The installer's code is returned unchanged, and the caller interprets it.
            uint result = NativeMethods.MsiInstallProduct(msiLocation, sProperties);
            return result;
        }
        /// <summary>
        /// Validate if the patch installed
        /// </summary>
        /// <param name="patchCode"></param>
        /// <returns></returns>
        internal static bool IsPatchInstalled(string patchCode)
        {
            // Asks for the patch's LocalPackage with a null buffer, so only the return code
            // matters: 0 means known, and 1605, 87 and every other code all mean not installed.
            uint result = NativeMethods.MsiGetPatchInfo(patchCode, "LocalPackage", null, IntPtr.Zero);

            switch (result)
            {
                case 0:
                    return true;

                case 1605: // ERROR_UNKNOWN_PATCH
                    return false;

                case 87: // ERROR_INVALID_PARAMETER . Shouldn't happen.
                    return false;

                default:
                    // Unknown, Shouldn't happen.
                    return false;
            }
        }
        /// <summary>
        /// Set extenal UI
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        internal static MsiInstallUIHandler MsiSetExternalUI(MsiInstallUIHandler handler)
        {
            // Returns the handler that was active before; the caller keeps it so RestoreExternalUI
            // can put it back afterwards with log mode None.
            return NativeMethods.MsiSetExternalUI(handler, NativeMethods.InstallLogMode.ExternalUI, IntPtr.Zero);
        }
        /// <summary>
        /// Validate is the product installed
        /// </summary>
        /// <param name="productCode"></param>
        /// <returns></returns>
        internal static bool ProductIsInstalled(string productCode)
        {
            // Same pattern with the product's InstallSource: only 0 counts as installed.
            uint result = NativeMethods.MsiGetProductInfo(productCode, "InstallSource", null, IntPtr.Zero);

            switch (result)
            {
                case 0:
                    return true;

                case 1605: // ERROR_UNKNOWN_PRODUCT
                    return false;

                case 87: // ERROR_INVALID_PARAMETER . Shouldn't happen.
                    return false;

                default:
                    // Unknown, Shouldn't happen.
                    return false;
            }
        }
        /// <summary>
        /// Restore original extenal UI
        /// </summary>
        /// <param name="oldHandler"></param>
        internal static void RestoreExternalUI(MsiInstallUIHandler oldHandler)
        {
            NativeMethods.MsiSetExternalUI(oldHandler, NativeMethods.InstallLogMode.None, IntPtr.Zero);
        }

        [Flags]
        internal enum InstallMessage : long
        {
            ActionData = 0x9000000L,
            ActionStart = 0x8000000L,
            CommonData = 0xb000000L,
            Error = 0x1000000L,
            FatalExit = 0L,
            FilesInUse = 0x5000000L,
            Info = 0x4000000L,
            Initialize = 0xc000000L,
            OutOfDiskSpace = 0x7000000L,
            Progress = 0xa000000L,
            ResolveSource = 0x6000000L,
            ShowDialog = 0xe000000L,
            Terminate = 0xd000000L,
            User = 0x3000000L,
            Warning = 0x2000000L
        }
    }
}
#endregion
