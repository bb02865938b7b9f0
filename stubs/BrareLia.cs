// Stand-in for the parts of the maker's BrareLia COM type library that its interop file in the tree lacks: the coclass and event interfaces it names.
namespace BrareLia
{
    public interface _ICalbelorIndexSpecGenWorkerEvents
    {
    }
    public interface _ICalbelorIndexSpecGenWorkerEvents_Event
    {
    }
    public interface CalbelorIndexSpecGenWorker : ICalbelorIndexSpecGenWorker
    {
    }
}
