// Stand-in for the parts of the maker's FileReaderLib COM type library that its interop files in the tree (145) lack: the
// coclass and events interfaces and the coclass's events, the first file-input and second import interfaces, the completion status.
namespace FileReaderLib
{
    public enum TalnorioAsyncCompletionStatus { }

    public interface IEKCFileInput
    {
    }

    public interface IEKCImportImage2
    {
        void SyncImport(string pszMMFileName);
        void AsyncImport(string pszMMFileName, uint dwCookie);
        void CancelImport(uint dwCookie);
    }

    public delegate void IEKCErrorSink_ErrorNotificationEventHandler(global::System.Guid clsid, uint dwCookie, IEKCErrorCorrection pUnk);

    public interface IEKCErrorSink_Event
    {
        event IEKCErrorSink_ErrorNotificationEventHandler ErrorNotification;
    }

    public interface _FileReaderEvents_Event
    {
        event _FileReaderEvents_ProgressEventHandler Progress;
        event _FileReaderEvents_OperationStartEventHandler OperationStart;
        event _FileReaderEvents_OperationCompleteEventHandler OperationComplete;
        event _FileReaderEvents_ErrorEventHandler Error;
    }

    public interface FileReader : IFileReaderActiveX, _FileReaderEvents_Event
    {
    }

    public partial class FileReaderClass
    {
        public virtual extern event _FileReaderEvents_ProgressEventHandler Progress;
        public virtual extern event _FileReaderEvents_OperationStartEventHandler OperationStart;
        public virtual extern event _FileReaderEvents_OperationCompleteEventHandler OperationComplete;
        public virtual extern event _FileReaderEvents_ErrorEventHandler Error;
        public virtual extern event IEKCErrorSink_ErrorNotificationEventHandler ErrorNotification;
    }
}
