using System;

namespace Velneto.DPS.AppObjects
{
    public class FileCopyFailedEventArgs : EventArgs
    {
        /// <summary>
        /// The reasons a file copy can fail.
        /// </summary>
        public enum FailureReason
        {
            FileNotFoundException = 0
        };

        private FailureReason _reason;

        public FileCopyFailedEventArgs(FailureReason reason)
        {
            _reason = reason;
        }

        /// <summary>
        /// The reason the file copy failed.
        /// </summary>
        public FailureReason Reason
        {
            get { return _reason; }
        }
    }
}
