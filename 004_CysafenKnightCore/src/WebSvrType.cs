/*
 * Lists the three Web server kinds: IIS, Apache and Nginx.
 */
namespace Cysafen.Knight.Core
{
    /// <summary>
    /// Web服务器类型，WebSvrController按名称创建{type}Controller
    /// </summary>
    public enum WebSvrType
    {
        IIS,
        Apache,
        Nginx
    }
}
