/*
 * Installs a product by extracting its downloaded archive with FileZip.UnZip into a folder named
 * after the product inside the install directory. It logs and returns false if extraction throws.
 */
using System;
using System.IO;

namespace Cysafen.Knight.Core.SoftInstall
{

    /// <summary>
    /// Do copy
    /// </summary>
    internal class UnzipCommand : InstallCommand
    {
        internal UnzipCommand(Installer installer)
            : base(installer)
        {
        }
        /// <summary>
        /// Run copy file command
        /// </summary>
        /// <param name="installManager"></param>
        /// <param name="installerContext"></param>
        /// <returns></returns>
        internal override bool Run(InstallManager installManager, InstallerContext installerContext)
        {

            Cysafen.Knight.Core.System.Logs mylog;
            try
            {
                Cysafen.Knight.Core.Compress.FileZip mycopy = new Knight.Core.Compress.FileZip();
                // Done is set true before extraction runs, so it stays true when UnZip returns
                // false; only an exception resets it.
                this.Done = true;
                return mycopy.UnZip(installerContext.Installer.Product.DownloadedLocation,
                                    Path.Combine(installerContext.Installer.Product.InstallDir, installerContext.ProductName));
            }
            catch (Exception ex)
            {
                // The logger is created only on the error path, and its message carries the
                // exception text.
                mylog = new Cysafen.Knight.Core.System.Logs();
                mylog.WriteLog(System.LogFile.Error, "On unzip error:" + ex.Message);
                this.Done = false;
                return false;
            }
        }
        /// <summary>
        /// Get install time
        /// </summary>
        internal override int InstallTime
        {
            get { return 0; }
        }
    }
}
