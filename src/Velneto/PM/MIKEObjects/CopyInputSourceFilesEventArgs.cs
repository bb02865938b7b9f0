namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Event data class used when the StartCopyingInputSourceFiles and GetAllPartialCopyJobStatuses methods are being called.  Those methods are asynchoronous
    /// and the CopyInputSourceFilesEventHandler is invoked throughout the copy process with instances of this class being used to relay status information to
    /// the event handler.
    /// </summary>
    public class CopyInputSourceFilesEventArgs
    {
        private CopyInputSourceFilesEventType _eventType;
        private int _totalFilesToCopy = 0;
        private int _filesCopied = 0;
        private string _fileNameInError;
        private CopyInputSourceFilesCompletionStatus _completionStatus;

        public enum CopyInputSourceFilesEventType { CopyInputSourceFilesStarted, CopyInputSourceFilesProgress, CopyInputSourceFilesError, CopyInputSourceFilesComplete, CopyInputSourceFilesBegin = CopyInputSourceFilesStarted,
            CopyInputSourceFileStart = CopyInputSourceFilesStarted, CopyInputSourceFileFailToFind = CopyInputSourceFilesError };
        public enum CopyInputSourceFilesCompletionStatus { NotCompletedYet, Failed, CompletedSuccessfully, CompletedWithErrors };

        public CopyInputSourceFilesEventArgs(
            CopyInputSourceFilesEventType eventType,
            int totalFilesToCopy,
            int numberOfFilesCopied,
            string fileNameInError,
            CopyInputSourceFilesCompletionStatus completionStatus)
        {
            _eventType = eventType;
            _totalFilesToCopy = totalFilesToCopy;
            _filesCopied = numberOfFilesCopied;
            _fileNameInError = fileNameInError;
            _completionStatus = completionStatus;
        }

        public CopyInputSourceFilesEventType EventType
        {
            get { return _eventType; }
        }

        public int TotalFilesToCopy
        {
            get { return _totalFilesToCopy; }
        }

        public int FilesCopied
        {
            get { return _filesCopied; }
        }

        /// <summary>
        /// Returns the name of the file in error, or null if no error.
        /// </summary>
        public string FileNameInError
        {
            get { return _fileNameInError; }
        }

        /// <summary>
        /// Returns the identifier of the source whose file could not be copied, or null.
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Returns the completion status when the event type is CopyInputSourceFilesComplete...  returns NotCompletedYet in all other cases.
        /// </summary>
        public CopyInputSourceFilesCompletionStatus CompletionStatus
        {
            get { return _completionStatus; }
        }
    }
}
