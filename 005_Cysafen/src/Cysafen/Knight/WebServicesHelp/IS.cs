using Cysafen.Knight.InnerService;

namespace Cysafen.Knight.WebServicesHelp
{
    /// <summary>
    /// 客户端调用的内部服务：客户端运行在被管理的服务器上，直接在本进程中调用 InService
    /// </summary>
    public class IS : InService
    {
    }
}
