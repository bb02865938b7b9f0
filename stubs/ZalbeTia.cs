// Stand-in for the parts of the maker's ZalbeTia COM type library that its interop files in the tree lack: the event interfaces and event delegates they name.
namespace ZalbeTia
{
    public delegate void IEKCKioskFulfillmentServiceEvents_ErrorForProductEventHandler(string CorrelationID, string OrderLineID, short Stage, string Category, int ErrNumber, string ErrSource, string ErrDesc, int ErrHelpContext);
    public delegate void IEKCKioskFulfillmentServiceEvents_ErrorForRequestEventHandler(string CorrelationID, short Stage, string Category, int ErrNumber, string ErrSource, string ErrDesc, int ErrHelpContext);
    public delegate void IEKCKioskFulfillmentServiceEvents_OutputCompleteForProductEventHandler(string CorrelationID, string OrderLineID, gartelioFulfillmentCode Code);
    public delegate void IEKCKioskFulfillmentServiceEvents_OutputCompleteForRequestEventHandler(string CorrelationID, gartelioFulfillmentCode Code);
    public delegate void IEKCKioskFulfillmentServiceEvents_OutputProgressForProductEventHandler(string CorrelationID, string OrderLineID, short Progress);
    public delegate void IEKCKioskFulfillmentServiceEvents_OutputStartForProductEventHandler(string CorrelationID, string OrderLineID);
    public delegate void IEKCKioskFulfillmentServiceEvents_OutputStartForRequestEventHandler(string CorrelationID);
    public delegate void IEKCKioskFulfillmentServiceEvents_PrepCompleteForProductEventHandler(string CorrelationID, string OrderLineID, gartelioFulfillmentCode Code);
    public delegate void IEKCKioskFulfillmentServiceEvents_PrepCompleteForRequestEventHandler(string CorrelationID, gartelioFulfillmentCode Code);
    public delegate void IEKCKioskFulfillmentServiceEvents_PrepProgressForProductEventHandler(string CorrelationID, string OrderLineID, short Progress);
    public delegate void IEKCKioskFulfillmentServiceEvents_PrepStartForProductEventHandler(string CorrelationID, string OrderLineID);
    public delegate void IEKCKioskFulfillmentServiceEvents_PrepStartForRequestEventHandler(string CorrelationID);
    public delegate void IEKCKioskFulfillmentServiceEvents2_ErrorForProductEventHandler(string requestId, string productId, short severity, string source, int errorCode, string message, string details, int data);
    public delegate void IEKCKioskFulfillmentServiceEvents2_ErrorForRequestEventHandler(string requestId, short severity, string source, int errorCode, string message, string details, int data);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputCompleteForProductEventHandler(string requestId, string productId, gartelioFulfillmentCode code);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputCompleteForRequestEventHandler(string requestId, gartelioFulfillmentCode code);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputProgressDetailedEventForProductEventHandler(string requestId, string productId, int value1, int value2, int value3, int value4, short progress);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputProgressEventForProductEventHandler(string requestId, string productId, IEKCOutputRenditionEventCodes eventCode);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputProgressForProductEventHandler(string requestId, string productId, short progress);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputStartForProductEventHandler(string requestId, string productId);
    public delegate void IEKCKioskFulfillmentServiceEvents2_OutputStartForRequestEventHandler(string requestId);
    public delegate void IEKCKioskFulfillmentServiceEvents2_PrepCompleteForProductEventHandler(string requestId, string productId, gartelioFulfillmentCode code);
    public delegate void IEKCKioskFulfillmentServiceEvents2_PrepCompleteForRequestEventHandler(string requestId, gartelioFulfillmentCode code);
    public delegate void IEKCKioskFulfillmentServiceEvents2_PrepProgressEventForProductEventHandler(string requestId, string productId, IEKCOutputRenditionEventCodes eventCode);
    public delegate void IEKCKioskFulfillmentServiceEvents2_PrepProgressForProductEventHandler(string requestId, string productId, short progress);
    public delegate void IEKCKioskFulfillmentServiceEvents2_PrepStartForProductEventHandler(string requestId, string productId);
    public delegate void IEKCKioskFulfillmentServiceEvents2_PrepStartForRequestEventHandler(string requestId);
    public delegate void IEKCKioskFulfillmentServiceEvents3_ErrorForProductEventHandler(string a, string b, short c, string d, int e, string f, string g, int h);
    public delegate void IEKCKioskFulfillmentServiceEvents3_ErrorForRequestEventHandler(string a, short b, string c, int d, string e, string f, int g);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputCompleteForProductEventHandler(string a, string b, gartelioFulfillmentCode c);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputCompleteForRequestEventHandler(string a, gartelioFulfillmentCode b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputProgressDetailedEventForProductEventHandler(string a, string b, int c, int d, int e, int f, short g);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputProgressEventForProductEventHandler(string a, string b, IEKCOutputRenditionEventCodes c);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputProgressForProductEventHandler(string a, string b, short c);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputStartForProductEventHandler(string a, string b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_OutputStartForRequestEventHandler(string a);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PrepCompleteForProductEventHandler(string a, string b, gartelioFulfillmentCode c);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PrepCompleteForRequestEventHandler(string a, gartelioFulfillmentCode b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PrepProgressEventForProductEventHandler(string a, string b, IEKCOutputRenditionEventCodes c);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PrepProgressForProductEventHandler(string a, string b, short c);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PrepStartForProductEventHandler(string a, string b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PrepStartForRequestEventHandler(string a);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PriorityChangedForProductEventHandler(string a, string b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_PriorityChangedForRequestEventHandler(string a);
    public delegate void IEKCKioskFulfillmentServiceEvents3_ProductCanceledEventHandler(string a, string b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_RemovedProductEventHandler(string a, string b);
    public delegate void IEKCKioskFulfillmentServiceEvents3_RemovedRequestEventHandler(string a);
    public delegate void IEKCKioskFulfillmentServiceEvents3_RequestCanceledEventHandler(string a);
    public delegate void IEKCKioskFulfillmentServiceEvents3_RequestEndedEventHandler(string a);
    public interface FSDummy : IFSDummy
    {
    }
    public interface GartelioRenditionRIO
    {
    }
    public interface IEKCKioskFulfillmentServiceEvents
    {
    }
    public interface IEKCKioskFulfillmentServiceEvents2
    {
    }
    public interface IEKCKioskFulfillmentServiceEvents3
    {
    }
    // the OLE storage statistics record that the interop's stream interface names
    public struct tagSTATSTG
    {
        public string pwcsName;
        public uint type;
        public ulong cbSize;
        public System.Runtime.InteropServices.ComTypes.FILETIME mtime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ctime;
        public System.Runtime.InteropServices.ComTypes.FILETIME atime;
        public uint grfMode;
        public uint grfLocksSupported;
        public System.Guid clsid;
        public uint grfStateBits;
        public uint reserved;
    }
}
