/*
 * Installs a .msu update package by running wusa.exe from the Windows system folder. The product's
 * install arguments, after ReplaceEnvironmentVariables, are wrapped in double quotes as a single
 * argument, and the exit code decides the result.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// Do msu install
    /// </summary>
    internal class MsuInstallCommand : InstallCommand
    {
        internal MsuInstallCommand(Installer installer)
            : base(installer)
        {
        }
        /// <summary>
        /// Run msu install command
        /// </summary>
        /// <param name="installManager"></param>
        /// <param name="installerContext"></param>
        /// <returns></returns>
        internal override bool Run(InstallManager installManager, InstallerContext installerContext)
        {
            using (Process process = new Process())
            {
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardError = true;

                process.StartInfo.FileName = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.System),
                    "wusa.exe");

                //get location of installer of the product
                string sMsiArgs = ReplaceEnvironmentVariables(installerContext.Installer.Product.InstallArguments, installerContext.Installer.Product.InstallDir, false);

                process.StartInfo.Arguments = "\"" + sMsiArgs + "\"";
                
                process.Start();
                // Standard error is read to the end before WaitForExit, so a full pipe buffer
                // cannot leave the child blocked while this thread waits for it to exit.
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                int exitCode = process.ExitCode;

                process.Close();

                
                // On failure Done is left as it was rather than set false, unlike the msi and exe
                // commands.
                if (!InstallSucceeded(exitCode))
                {
                    return false;
                }

                Done = true;
                return true;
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
