// Stand-in for Windows' firewall COM type library (hnetcfg.dll, NetFwTypeLib): only the interfaces and enums Core calls, no implementation.
using System.Collections;

namespace NetFwTypeLib
{
    public enum NET_FW_PROFILE_TYPE_
    {
        NET_FW_PROFILE_STANDARD = 1
    }

    /// <summary>
    /// Values are the IP protocol numbers.
    /// </summary>
    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17
    }

    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0
    }

    /// <summary>
    /// Made by Type.GetTypeFromProgID("HNetCfg.FwMgr").
    /// </summary>
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }

        INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType);
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }

        INetFwOpenPorts GloballyOpenPorts { get; }

        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    /// <summary>
    /// Enumerates INetFwOpenPort.
    /// </summary>
    public interface INetFwOpenPorts : IEnumerable
    {
        void Add(INetFwOpenPort port);

        void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    /// <summary>
    /// Made by Type.GetTypeFromProgID("HNetCfg.FwOpenPort").
    /// </summary>
    public interface INetFwOpenPort
    {
        string Name { get; set; }

        int Port { get; set; }

        NET_FW_IP_PROTOCOL_ Protocol { get; set; }

        NET_FW_SCOPE_ Scope { get; set; }

        bool Enabled { get; set; }
    }

    public interface INetFwAuthorizedApplications
    {
        void Add(INetFwAuthorizedApplication app);

        void Remove(string imageFileName);
    }

    /// <summary>
    /// Made by Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication").
    /// </summary>
    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }

        string ProcessImageFileName { get; set; }

        bool Enabled { get; set; }
    }
}
