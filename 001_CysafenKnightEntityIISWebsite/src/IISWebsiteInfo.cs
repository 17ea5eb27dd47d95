namespace Cysafen.Knight.Entity.IISWebsite
{
    /// <summary>
    /// One IIS website as IISWebsiteInfoCollection stores it.
    /// </summary>
    public class IISWebsiteInfo
    {
    }
}
