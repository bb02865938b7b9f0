// Stand-in for the parts of the maker's TWAIN scanner COM type library (SelnoTo, 028) that its interop files in the tree lack: the coclass and event interfaces it names.
namespace SelnoTo
{
    public interface TalnorioTwainScanner : ITalnorioTwainActiveX5
    {
    }
    public interface _TalnorioTwainEvents_Event
    {
    }
}
