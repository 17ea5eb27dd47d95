using System;

namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// 安装命令基类（exe、msi、msu、解压）
    /// </summary>
    public abstract class InstallCommand
    {
        private Installer _installer;
        private bool _done;
        private int _retryCount;

        internal InstallCommand(Installer installer)
        {
            _installer = installer;
            _retryCount = installer.RetryCount;
        }

        /// <summary>
        /// 所属的安装器
        /// </summary>
        internal Installer Installer
        {
            get { return _installer; }
        }

        /// <summary>
        /// 命令是否已完成
        /// </summary>
        internal bool Done
        {
            get { return _done; }
            set { _done = value; }
        }

        /// <summary>
        /// 剩余重试次数
        /// </summary>
        internal int RetryCount
        {
            get { return _retryCount; }
            set { _retryCount = value; }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        internal abstract bool Run(InstallManager installManager, InstallerContext installerContext);

        /// <summary>
        /// 预计安装时间（秒）
        /// </summary>
        internal abstract int InstallTime { get; }

        /// <summary>
        /// 安装程序的退出码是否表示成功：0，或 3010（ERROR_SUCCESS_REBOOT_REQUIRED，需重启）
        /// </summary>
        internal static bool InstallSucceeded(long exitCode)
        {
            return exitCode == 0 || exitCode == 3010;
        }

        /// <summary>
        /// 替换安装参数中的 %InstallDir% 与系统环境变量
        /// </summary>
        /// <param name="arguments">安装参数</param>
        /// <param name="installDir">安装目录</param>
        /// <param name="quoteInstallDir">安装目录是否加引号</param>
        protected string ReplaceEnvironmentVariables(string arguments, string installDir, bool quoteInstallDir)
        {
            if (string.IsNullOrEmpty(arguments)) return arguments;

            string dir = quoteInstallDir ? "\"" + installDir + "\"" : installDir;
            int index;
            while ((index = arguments.IndexOf("%InstallDir%", StringComparison.OrdinalIgnoreCase)) > -1)
            {
                arguments = arguments.Substring(0, index) + dir + arguments.Substring(index + "%InstallDir%".Length);
            }
            return Environment.ExpandEnvironmentVariables(arguments);
        }
    }
}
