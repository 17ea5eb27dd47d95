/*
 * Mutable description of a product to install: name, version, link, install type, arguments,
 * target directory and the location of the downloaded file. Every string property starts as an
 * empty string rather than null, while ProductLink starts as null. Setters store values unchecked,
 * so any checks are left to the callers.
 */
using System;

namespace Cysafen.Knight.Core.SoftInstall
{
    public class Product
    {
        private string _productName = string.Empty;

        public string InstallDir
        {
            get { return _installDir; }
            set { _installDir = value; }
        }
        public string InstallArguments
        {
            get { return _installArguments; }
            set { _installArguments = value; }
        }

        public string InstallType 
        {
            get { return _installType; }
            set { _installType = value; }
        }
        public string DownloadedLocation 
        {
            get { return _downloadedLocation; }
            set { _downloadedLocation = value; }
        }

        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }
        /// <summary>
        /// ProductLink is a Uri rather than a string, so callers must build a Uri before setting
        /// it, and reads may return null.
        /// </summary>
        private Uri _productLink;

        public Uri ProductLink
        {
            get { return _productLink; }
            set { _productLink = value; }
        }
        private string _productVer = string.Empty;
        private string _installType = string.Empty;
        private string _installArguments = string.Empty;
        private string _downloadedLocation = string.Empty;
        public string ProductVer
        {
            get { return _productVer; }
            set { _productVer = value; }
        }
        private string _installDir = string.Empty;
    }
}
