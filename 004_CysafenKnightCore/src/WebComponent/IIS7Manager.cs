namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// IIS7站点管理：IIS7的元数据库兼容层应答与IIS6相同的调用
    /// </summary>
    internal class IIS7Manager : IIS6Manager
    {
    }
}
