using Cysafen.Knight.InnerService;

namespace Cysafen.Knight.WebServicesHelp
{
    /// <summary>
    /// 客户端调用的数据库服务：客户端运行在被管理的服务器上，直接在本进程中调用 DbService
    /// </summary>
    public class DB : DbService
    {
    }
}
