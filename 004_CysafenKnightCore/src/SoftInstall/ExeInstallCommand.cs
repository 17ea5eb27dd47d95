/*
 * Installs a product by running its downloaded executable in a hidden window. If the product has
 * install arguments, ReplaceEnvironmentVariables first rewrites them against the install
 * directory. The method then blocks until the process exits.
 */
using System.Diagnostics;


namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// Do exe install
    /// </summary>
    internal class ExeInstallCommand : InstallCommand
    {
        internal ExeInstallCommand(Installer installer)
            : base(installer)
        {
        }
        /// <summary>
        /// Run exe file install command
        /// </summary>
        /// <param name="installManager"></param>
        /// <param name="installerContext"></param>
        /// <returns></returns>
        internal override bool Run(InstallManager installManager, InstallerContext installerContext)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            string sDownloadexe = installerContext.Installer.Product.DownloadedLocation;
            startInfo.FileName = sDownloadexe;

            if (!string.IsNullOrEmpty(installerContext.Installer.Product.InstallArguments))
            {
                startInfo.Arguments = ReplaceEnvironmentVariables(installerContext.Installer.Product.InstallArguments, installerContext.Installer.Product.InstallDir, false);
            }

            // The calling thread waits for the installer to exit; the exit code alone decides
            // success, and Done mirrors the returned value.
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                bool succeeded = InstallSucceeded(process.ExitCode);
                Done = succeeded;
                return succeeded;
            }
        }
        /// <summary>
        /// Get install time
        /// </summary>
        internal override int InstallTime
        {
            // Reports 0 as its install time, as do the msu and unzip commands; only the msi
            // command reports 200.
            get { return 0; }
        }
    }
}
