// Stand-in for the parts of the maker's KDS i1220 document-scanner TWAIN COM type library (KDSTWAINLib, 033_part) that
// its interop file lacks: the coclass interface, the events interface and the coclass's events. No scanner is driven.
using System.Runtime.InteropServices;

namespace KDSTWAINLib
{
    [ComVisible(false), ComEventInterface(typeof(_IKDSi1220Events), typeof(_IKDSi1220Events_SinkHelper))]
    public interface _IKDSi1220Events_Event
    {
        event _IKDSi1220Events_TaskStartedEventHandler TaskStarted;
        event _IKDSi1220Events_TaskEndedEventHandler TaskEnded;
        event _IKDSi1220Events_TaskErrorEventHandler TaskError;
        event _IKDSi1220Events_PageEndedEventHandler PageEnded;
    }

    [ComImport, Guid("7C9C5E44-1D2B-4C1B-9E1E-2D3C1A5B6F01"), CoClass(typeof(KDSi1220Class))]
    public interface KDSi1220 : IKDSi1220, _IKDSi1220Events_Event
    {
    }

    public partial class KDSi1220Class
    {
        public virtual extern event _IKDSi1220Events_TaskStartedEventHandler TaskStarted;
        public virtual extern event _IKDSi1220Events_TaskEndedEventHandler TaskEnded;
        public virtual extern event _IKDSi1220Events_TaskErrorEventHandler TaskError;
        public virtual extern event _IKDSi1220Events_PageEndedEventHandler PageEnded;
    }
}
