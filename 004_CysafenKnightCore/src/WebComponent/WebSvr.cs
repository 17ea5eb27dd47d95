/*
 * Declares the operations that each Web server controller, such as NginxController, must
 * implement: service existence, control and status, installation, PHP, rewrite, phpMyAdmin and Web
 * service extensions. Every member is abstract except InstallZendServerCE, which returns false
 * unless a subclass overrides it.
 */
namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Web服务器基类（IIS、Apache、Nginx）
    /// </summary>
    public abstract class WebSvr
    {
        /// <summary>
        /// 服务是否存在
        /// </summary>
        public abstract bool Exist();

        /// <summary>
        /// 服务是否可用
        /// </summary>
        public abstract bool CanUse();

        /// <summary>
        /// 版本号
        /// </summary>
        public abstract string Version();

        /// <summary>
        /// 安装目录
        /// </summary>
        public abstract string GetRootPath();

        public abstract bool Start();

        public abstract bool Stop();

        /// <summary>
        /// NginxController implements this as Stop then Start, and skips Start when Stop fails.
        /// </summary>
        public abstract bool Restart();

        /// <summary>
        /// 是否运行中
        /// </summary>
        public abstract bool Status();

        /// <summary>
        /// Path is the server directory and Port its listening port; NginxController edits the
        /// configuration only when Port is not 80.
        /// </summary>
        public abstract bool InstallServer(string Path, int Port);

        public abstract void UnInstallServer();

        public abstract bool PhpExist();

        public abstract string PhpVersion();

        public abstract string PhpRootPath();

        public abstract bool PhpSupport(string PhpDir);

        public abstract bool DisabledPhp();

        public abstract bool RewriteExist();

        public abstract bool RewriteEnable();

        public abstract bool DisabledRewrite();

        public abstract bool PhpMyAdminExist();

        public abstract string PhpMyAdminPath();

        public abstract bool InstallPhpAdmin(string PhpAdminPath);

        public abstract bool EnableWebSvcExt(string webExtName, bool isEnable);

        public abstract bool WebSvcExtExist(string webExtName);

        /// <summary>
        /// 安装ZendServerCE（只有IIS支持）
        /// </summary>
        /// <param name="installPath">软件安装目录</param>
        public virtual bool InstallZendServerCE(string installPath)
        {
            return false;
        }
    }
}
