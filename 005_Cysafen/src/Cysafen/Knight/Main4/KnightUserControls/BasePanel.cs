using System.Windows.Forms;

namespace Cysafen.Knight.Main4.KnightUserControls
{
    /// <summary>
    /// 主窗体中各功能面板（站点管理、数据管理、资源中心、安全策略）的基类
    /// </summary>
    public class BasePanel : UserControl
    {
    }
}
