using System;

namespace Velneto.PM.Views.InstallBorders
{
    public class BorderFilesEventArgs
    {

		#region Enumeration definitions
        public enum BorderFilesEventCompletionStatus
        {
            NotCompletedYet = 0,
            Failed = 1,
            CompletedSuccessfully = 2,
            CompletedWithErrors = 3
        }

        public enum BorderFilesEventType
        {
            BorderFilesStarted,
            BorderFilesProgress,
            BorderFilesText,
            BorderFilesDirectories,
            BorderFilesError,
			BorderFilesComplete
        }
		#endregion

		#region Member declarations

		private BorderFilesEventType _eventType;
		private Int32 _totalFilesToCopy;
		private Int32 _filesCopied;
		private String _fileNameInError;
        private BorderFilesEventCompletionStatus _completionStatus;

		#endregion
        /// <summary>
        /// Creates the border files event arguments.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="totalFilesToCopy"></param>
        /// <param name="numberOfFilesCopied"></param>
        /// <param name="fileNameInError"></param>
        /// <param name="completionStatus"></param>
        public BorderFilesEventArgs(BorderFilesEventType eventType,
                        Int32 totalFilesToCopy,
                        Int32 numberOfFilesCopied,
                        String fileNameInError,
                        BorderFilesEventCompletionStatus completionStatus)
		{
			_eventType = eventType;
            _totalFilesToCopy = totalFilesToCopy;
            _filesCopied = numberOfFilesCopied;
            _fileNameInError = fileNameInError;
			_completionStatus = completionStatus;
        }

		#region Properties
		public BorderFilesEventType EventType
		{
			get { return _eventType; }
		}

		/// <summary>
		/// Indicates the total number of files (file copy operations) to be performed
		/// This value is valid in both the Started and Finished events, as well
		/// as all the time in between.  It is only displayed in the UI in a Started
		/// event.
		/// </summary>
		public Int32 TotalFilesToCopy
		{
			get { return _totalFilesToCopy; }
		}

		/// <summary>
		/// Indicates the number of files for which copy operations have been performed 
		/// This value is valid only in a Progress event (not in Started or Finished)
		/// </summary>
		public Int32 FilesCopied
		{
			get { return _filesCopied; }
		}

		/// <summary>
		/// Indicates the name of the file(s) not copied in certain error cases, otherwise
		///  this parameter is empty
		/// This parameter is valid in both Progress and an Error events
		/// </summary>
		public String FileNameInError
		{
			get { return _fileNameInError; }
		}

		/// <summary>
		/// This property returns one of the values in the enumeration 
		/// CompletionStatus:
		/// NotCompletedYet
		/// Failed
		/// CompletedSuccessfully
		/// CompletedWithErrors
		/// 
		/// The value of this property is valid only during an Completed event.
		/// In all other events, this property contains the value NotCompletedYet
		/// </summary>
		public BorderFilesEventCompletionStatus CompletionStatus
		{
			get { return _completionStatus; }
		}

		#endregion
    }
}
