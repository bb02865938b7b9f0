// Stand-in for the parts of the maker's TalvoBex COM type library that its interop file in the tree lacks: the coclass and event interfaces it names.
namespace TalvoBex
{
    public interface _ICalbelorCDOutputDefaultSupportEvents
    {
    }
    public interface _ICalbelorCDOutputDefaultSupportEvents_Event
    {
    }
    public interface CalbelorCDOutputDefaultSupport
    {
    }
    public interface ICalbelorCDOutputDefaultSupport
    {
    }
}
