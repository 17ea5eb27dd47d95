namespace Cysafen.Knight.Core.SoftInstall
{
    /// <summary>
    /// 安装状态
    /// </summary>
    public enum InstallationState
    {
        Downloading,
        Downloaded,
        Installing,
        InstallCompleted,
        DependencyFailed
    }
}
