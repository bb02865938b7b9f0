// Stand-in for the parts of the maker's MiroZo COM type library that its interop files in the tree lack: the coclass and event interfaces and the event delegates they name.
namespace MiroZo
{
    public interface _IEKCIrdaServerEvents_Event
    {
    }
    public interface GARTELIOIrdaServer
    {
    }
}
