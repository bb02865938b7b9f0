// Stand-in for the parts of the maker's NorteTo COM type library that its interop file in the tree lacks: the coclass and event interfaces it names.
namespace NorteTo
{
    public interface _ICalbelorCDAutoLoaderSupportEvents
    {
    }
    public interface _ICalbelorCDAutoLoaderSupportEvents_Event
    {
    }
    public interface CalbelorCDAutoLoaderSupport
    {
    }
    public interface ICalbelorCDAutoLoaderSupport
    {
    }
}
