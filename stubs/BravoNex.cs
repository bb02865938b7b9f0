// Stand-in for the BravoNex retail crib manager interop types missing from 048_BravoNex: setup and manager interfaces that answer empty.
namespace BravoNex
{
    public class EKCRetailCribManagerSetupClass : global::BravoNex.IEKCRetailCribManagerSetup, global::BravoNex.IEKCRetailCribManagerSetup2
    {
        public int AutoholdThresholdPrints { get; set; }
        public object PrinterDestination { get; set; }
        public object ReleaseStatus { get; set; }
        public bool SystemIsPCMEnabled { get; set; }
    }
    public interface IEKCRetailCribManager2
    {
        void DeleteRequest(string strRequestID);
        string GetCOSFileName(string strRequestID);
        string GetDateTime(string strRequestID);
        object GetFiles(string strRequestID);
        string GetImagePath(string strRequestID);
        global::BravoNex.CribState GetOrderState(string strRequestID, ref int nTransitionCode, ref string strTransitionMessage);
        global::BravoNex.CribMedia GetRequestedMedia(string request);
        object GetRequests(object cribFilterActiveAndPending, object p1);
        void ReleaseRequest(string p0);
        void ReleaseRequestWithAttributes(string requestId, string[] aAttributeKeys, object[] aAttributeValues);
        string get_ConsumerDayPhone(string strRequestID);
        string get_ConsumerEmail(string strRequestID);
        string get_ConsumerFirstName(string strRequestID);
        string get_ConsumerID(string request);
        string get_ConsumerLastName(string strRequestID);
        int get_ProductCount(string strRequestID, string strCribProd);
        object get_ProductList(string strRequestID);
        int get_RPOrderId(string strRequestID);
        string get_VendorOrder(string strRequestID);
    }
    public interface IEKCRetailCribManagerSetup
    {
        int AutoholdThresholdPrints { get; set; }
        object PrinterDestination { get; set; }
        object ReleaseStatus { get; set; }
    }
    public interface IEKCRetailCribManagerSetup2
    {
        bool SystemIsPCMEnabled { get; set; }
    }
    public delegate void _IEKCRetailCribGuardianEvents_CribServiceBeginEventHandler(string id);
    public delegate void _IEKCRetailCribGuardianEvents_CribServiceDoneEventHandler(string id);
    public delegate void _IEKCRetailCribGuardianEvents_CribServiceErrorEventHandler(string id, object error);
    public delegate void _IEKCRetailCribGuardianEvents_CribServiceProgressEventHandler(string id, int progress);
    public delegate void _IEKCRetailCribGuardianEvents_CribServiceStateChangeEventHandler(string id, CribState state, int code);
    public delegate void _IEKCRetailCribGuardianEvents_RequestAbortedEventHandler(string id);
    public delegate void _IEKCRetailCribGuardianEvents_RequestAddedEventHandler(string id);
    public delegate void _IEKCRetailCribGuardianEvents_RequestDeletedEventHandler(string id);
    public delegate void _IEKCRetailCribManagerEvents_CribServiceBeginEventHandler(string id);
    public delegate void _IEKCRetailCribManagerEvents_CribServiceDoneEventHandler(string id);
    public delegate void _IEKCRetailCribManagerEvents_CribServiceErrorEventHandler(string id, object error);
    public delegate void _IEKCRetailCribManagerEvents_CribServiceProgressEventHandler(string id, int progress);
    public delegate void _IEKCRetailCribManagerEvents_CribServiceStateChangeEventHandler(string id, CribState state, int code);
    public delegate void _IEKCRetailCribManagerEvents_RequestAbortedEventHandler(string id);
    public delegate void _IEKCRetailCribManagerEvents_RequestAddedEventHandler(string id);
    public delegate void _IEKCRetailCribManagerEvents_RequestDeletedEventHandler(string id);
    public delegate void _IEKCRetailCribManagerEvents_StartupCompleteEventHandler();
    public interface _IEKCRetailCribGuardianEvents
    {
    }
    public interface _IEKCRetailCribGuardianEvents_Event
    {
    }
    public interface _IEKCRetailCribManagerEvents
    {
    }
    public interface GARTELIORetailCribGuardian
    {
    }
    public interface IEKCRetailCribGuardian
    {
    }
}
