/*
 * Holds one product's installation plan. An Installer built from a Product picks one install
 * command from the product's InstallType, while one built from an InstallerContext sets only the
 * context and leaves the product and command list empty. The command list is exposed read-only,
 * and RetryCount pushes its value into every command. CheckForCachedInstaller looks for an earlier
 * download under the application's DownloadTemp folder.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// Installer related
    /// </summary>
    public class Installer
    {
        #region Private Fields

        private InstallerContext _context = null;
        private Product _product;
        private List<InstallCommand> _installCommands = null;
        private int _retryCount = 5;

        #endregion

        #region Constructor and Related Methods

        internal Installer(InstallerContext context)
        {
            _context = context;
        }

        internal Installer(Product product)
        {
            _product = product;
            LoadInstallerCommands(_product);
        }

        /// <summary>
        /// InstallType is matched case-insensitively against cmdline, msiInstall, msuInstall or
        /// unzip. Any other value leaves newInstallerCommand null, and that null is still added, so
        /// the list always has exactly one entry.
        /// </summary>
        private void LoadInstallerCommands(Product product)
        {
            _installCommands = new List<InstallCommand>();
            InstallCommand newInstallerCommand = null;

            if (string.Equals(product.InstallType, "cmdline", StringComparison.OrdinalIgnoreCase))
			{
                newInstallerCommand = new ExeInstallCommand(this);
            }
            else if (string.Equals(product.InstallType, "msiInstall", StringComparison.OrdinalIgnoreCase))
            {
                newInstallerCommand = new MsiInstallCommand(this);
            }
            else if (string.Equals(product.InstallType, "msuInstall", StringComparison.OrdinalIgnoreCase))
            {
                newInstallerCommand = new MsuInstallCommand(this);
            }
            else if (string.Equals(product.InstallType, "unzip", StringComparison.OrdinalIgnoreCase))
            {
                newInstallerCommand = new UnzipCommand(this);
            }
            _installCommands.Add(newInstallerCommand);
        }

        #endregion

        #region Internal Properties

        internal int RetryCount
        {
            get
            {
                return _retryCount;
            }
            // The stored value is also copied into each current command, so the installer and its
            // commands agree.
            set
            {
                _retryCount = value;
                foreach (InstallCommand installerCommand in InstallCommands)
                {
                    installerCommand.RetryCount = value;
                }
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Get InstallCommand list
        /// </summary>
        public ReadOnlyCollection<InstallCommand> InstallCommands
        {
            get
            {
                // Installers built from a context have no list yet, so an empty one is created on
                // first read; the ReadOnlyCollection wraps the live list rather than copying it.
                if (_installCommands == null)
                {
                    _installCommands = new List<InstallCommand>();
                }
                return new ReadOnlyCollection<InstallCommand>(_installCommands);
            }
        }
        /// <summary>
        /// Get installer context
        /// </summary>
        internal InstallerContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }
        /// <summary>
        /// Get product
        /// </summary>
        public Product Product
        {
            get
            {
                return _product;
            }
        }

        #endregion
        /// <summary>
        /// Check if installer is cached
        /// </summary>
        /// <param name="dirName"></param>
        /// <param name="fileName"></param>
        /// <param name="fileLocation"></param>
        /// <returns></returns>
        internal bool CheckForCachedInstaller(string dirName, string fileName, out string fileLocation)
        {
            string strTemp = string.Empty;
            fileLocation = null;

            // Without a product, as after the context constructor, the method returns false and
            // fileLocation stays null.
            if (this.Product != null)
            {
                string pluginDir = "";
                pluginDir = StringUtility.GetAppRoot();
                strTemp = Path.Combine(pluginDir, string.Format("DownloadTemp\\{0}", dirName));
                if (Directory.Exists(strTemp))
                {
                    // Only the part after the last '/' is kept, so "pkg/tools/setup.exe" becomes
                    // "setup.exe"; a name with no '/' is used whole, since -1 + 1 is 0.
                    fileLocation = strTemp + "\\" + fileName.Substring(fileName.LastIndexOf("/") + 1);

                    if (File.Exists(fileLocation))
                        return true;
                }
            }

            return false;
        }
    }
}
