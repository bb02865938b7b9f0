// Stand-in for the maker's EKCGENERICUPLOADSERVICELib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EKCGENERICUPLOADSERVICELib
{
    public enum EKCFlowControllerStateEventIDs { ektIOServicePrintFatalError, ektTestPatternError, ektIOServicePrintCanceled, ektIOServicePrintCompleted, ektTestPatternCompleted, ektTestPatternCancelled, ektIOServicePrintFailed }
    public class EKCOutputServiceEventType
    {
    }
    public enum EKCOutputServiceSeverity { OUTPUT_SERVICE_SEVERITY_BAD_REQUEST, eERROR }
    public enum EKCUploadOutputServicesWorkflowIDs { ektIOServiceUploading = 0x100 }
    public enum EkcRequestFilter { ektRequestsByQueuedState, ektRequestsByState }
    public enum EkcRequestUploadScheduleType { E_SCHEDULE_RELEASE_IMMEDIATELY, E_SCHEDULE_RELEASE_DAILY, E_SCHEDULE_HOLD_FOR_RELEASE, ektByReleaseDate, ektOnHold, ektImmediate }
    public class EkcUploadServiceClass : global::EKCGENERICUPLOADSERVICELib.IEkcUploadService
    {
        public void CancelRequest(string jobID) { }
        public object GetInfoObject(string request) { return default; }
        public void GetRequestUploadSchedule(string request, ref global::EKCGENERICUPLOADSERVICELib.EkcRequestUploadScheduleType r, ref object o1) { }
        public object GetRequests(object ektRequestsByQueuedState, object o) { return default; }
        public object GetStatus(string request) { return default; }
        public void SetRequestUploadSchedule(string jobID, object ektOnHold, object releaseDate) { }
    }
    public enum EkcUploadState { ektCancelling, ektQueued, ektUploading, ektFailed }
    public interface IEKCSyncUpload
    {
        void BeginBatch(int p0);
        void EndBatch();
        void UploadRequest(string mSourceFolder, global::EKCGENERICINFOLib.IEKCGenericInfo gi, object p2, object p3, string p4);
    }
    public interface IEkcUploadConfig5
    {
        void set_DefaultPerRequestScheduleDateTime(string outputType, string time);
        void set_DefaultPerRequestScheduleType(string outputType, global::EKCGENERICUPLOADSERVICELib.EkcRequestUploadScheduleType schedType);
    }
    public interface IEkcUploadService
    {
        void CancelRequest(string jobID);
        object GetInfoObject(string request);
        void GetRequestUploadSchedule(string request, ref global::EKCGENERICUPLOADSERVICELib.EkcRequestUploadScheduleType r, ref object o1);
        object GetRequests(object ektRequestsByQueuedState, object o);
        object GetStatus(string request);
        void SetRequestUploadSchedule(string jobID, object ektOnHold, object releaseDate);
    }
    public interface _IEKCOutputServiceEvents
    {
    }
}
