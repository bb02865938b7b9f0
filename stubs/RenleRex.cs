// Stand-in for the parts of the maker's RenleRex COM type library that its interop file in the tree lacks: the coclass and event interfaces it names.
namespace RenleRex
{
    public interface _ICalbelorCDCollectionHelperEvents
    {
    }
    public interface _ICalbelorCDCollectionHelperEvents_Event
    {
    }
    public interface _ICalbelorCDOrderRenditionEvents
    {
    }
    public interface _ICalbelorCDOrderRenditionEvents_Event
    {
    }
    public interface _IEPXCDCollectionEvents
    {
    }
    public interface _IEPXCDCollectionEvents_Event
    {
    }
    public interface CalbelorCDCollectionHelper : ICalbelorCDCollectionHelper
    {
    }
    public interface CalbelorCDOrderRendition : ICalbelorCDOrderRendition
    {
    }
    public interface EPXCDCollection : IEPXCDCollection
    {
    }
}
