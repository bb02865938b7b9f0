// Stand-in for the Windows firewall COM library: firewall policy and port types that keep what they are given and change nothing.
namespace NetFwTypeLib
{
    public interface INetFwAuthorizedApplication
    {
        bool Enabled { get; set; }
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        string RemoteAddresses { get; set; }
    }
    public interface INetFwMgr
    {
        global::NetFwTypeLib.INetFwPolicy LocalPolicy { get; set; }
    }
    public interface INetFwOpenPort
    {
        bool Enabled { get; set; }
        string Name { get; set; }
        object Port { get; set; }
        object Protocol { get; set; }
        string RemoteAddresses { get; set; }
        global::NetFwTypeLib.NET_FW_SCOPE_ Scope { get; set; }
    }
    public interface INetFwPolicy
    {
        global::NetFwTypeLib.INetFwProfile CurrentProfile { get; set; }
    }
    public interface INetFwProfile
    {
        global::System.Collections.IEnumerable AuthorizedApplications { get; set; }
        bool ExceptionsNotAllowed { get; set; }
        bool FirewallEnabled { get; set; }
        global::System.Collections.IEnumerable GloballyOpenPorts { get; set; }
        bool NotificationsDisabled { get; set; }
        global::System.Collections.IEnumerable Services { get; set; }
    }
    public interface INetFwService
    {
        bool Enabled { get; set; }
        global::System.Collections.IEnumerable GloballyOpenPorts { get; set; }
        string Name { get; set; }
        string RemoteAddresses { get; set; }
        global::NetFwTypeLib.NET_FW_SCOPE_ Scope { get; set; }
        object Type { get; set; }
    }
    public interface INetSharingConfiguration
    {
        global::NetFwTypeLib.INetSharingPortMapping AddPortMapping(object name, byte p1, object port, object port3, int p4, string p5, object p6);
        void DisableInternetFirewall();
        void EnableInternetFirewall();
        dynamic InternetFirewallEnabled { get; set; }
        object SharingConnectionType { get; set; }
        object SharingEnabled { get; set; }
        global::NetFwTypeLib.INetSharingPortMappingCollection get_EnumPortMappings(object p0);
    }
    public interface INetSharingEveryConnectionCollection
    {
        global::System.Collections.IEnumerator GetEnumerator();
    }
    public interface INetSharingManager
    {
        global::NetFwTypeLib.INetSharingEveryConnectionCollection EnumEveryConnection { get; set; }
        bool SharingInstalled { get; set; }
        global::NetFwTypeLib.INetSharingConfiguration get_INetSharingConfigurationForINetConnection(global::NETCONLib.INetConnection conn);
        global::NETCONLib.INetConnectionProps get_NetConnectionProps(global::NETCONLib.INetConnection conn);
    }
    public interface INetSharingPortMapping
    {
        void Delete();
        void Disable();
        void Enable();
        global::NetFwTypeLib.INetSharingPortMappingProps Properties { get; set; }
    }
    public interface INetSharingPortMappingCollection : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// This stub's GetEnumerator returns nothing, while the Windows port-mapping collection's
        /// GetEnumerator returns an IEnumerator over its mappings.
        /// </summary>
        void GetEnumerator();

    }
    public interface INetSharingPortMappingProps
    {
        bool Enabled { get; set; }
        object ExternalPort { get; set; }
        dynamic IPProtocol { get; set; }
        object InternalPort { get; set; }
        string Name { get; set; }
        object TargetIPAddress { get; set; }
    }
    /// <summary>
    /// Only the all-addresses scope is defined in this stub; the Windows enum also has local-subnet
    /// and custom scopes.
    /// </summary>
    public enum NET_FW_SCOPE_ { NET_FW_SCOPE_ALL }
    /// <summary>
    /// The Windows target-type enum also has an IP-address member, which this stub lacks.
    /// </summary>
    public enum tagICS_TARGETTYPE { ICSTT_NAME }
    public enum tagSHARINGCONNECTION_ENUM_FLAGS { ICSSC_DEFAULT }
}
