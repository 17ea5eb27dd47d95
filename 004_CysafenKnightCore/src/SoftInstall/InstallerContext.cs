using System.IO;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// 一个产品的安装过程：安装器及其下载、安装状态
    /// </summary>
    public class InstallerContext
    {
        private Installer _installer;
        private InstallationState _installationState;

        public InstallerContext(Installer installer)
        {
            _installer = installer;
            installer.Context = this;
        }

        public Installer Installer
        {
            get { return _installer; }
        }

        public string ProductName
        {
            get { return _installer.Product.ProductName; }
        }

        public InstallationState InstallationState
        {
            get { return _installationState; }
            set { _installationState = value; }
        }

        /// <summary>
        /// 安装日志文件：DownloadTemp\产品名\产品名.log
        /// </summary>
        internal string GetLogFileName()
        {
            string dir = Path.Combine(StringUtility.GetAppRoot(), string.Format("DownloadTemp\\{0}", ProductName));
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return Path.Combine(dir, ProductName + ".log");
        }
    }
}
