// Stand-in for the Windows network-connection sharing COM library: a sharing manager with no connections.
namespace NETCONLib
{
    public interface INetConnection
    {
    }
    public interface INetConnectionProps
    {
        object DeviceName { get; set; }
        string Guid { get; set; }
    }
}
