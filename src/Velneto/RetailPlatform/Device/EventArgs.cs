/*
 * Carries a check-for-sources notification: the event kind, progress, error text, image count, and
 * scan size and resolution. The three scan fields start at -1, and a handler sees that value
 * whenever the sender leaves them unassigned.
 */
namespace Velneto.RetailPlatform.Device
{
    using System;

    public class CheckForSourcesEventArgs : EventArgs
    {
        public CheckForSourcesEventType _checkForSourcesEventType;
        public int _progress;
        public string _error;
        public int _dNumberOfImages;
        public float ScanWidth = -1f;
        public float ScanHeight = -1f;
        public int ScanResolution = -1;

        public CheckForSourcesEventArgs()
        {
        }

        /// <summary>
        /// Each alias shares the value of one of the first four members, so comparisons treat them
        /// as equal (Done == CheckForSourcesComplete, both 3) and ToString may return either name.
        /// </summary>
        public enum CheckForSourcesEventType
        {
            CheckForSourcesStart,
            CheckForSourcesProgress,
            CheckForSourcesError,
            CheckForSourcesComplete,
            // the spellings the devices and their screens use
            Driving = CheckForSourcesStart, STARTED = CheckForSourcesStart,
            Progress = CheckForSourcesProgress, PROGRESS = CheckForSourcesProgress,
            Failed = CheckForSourcesError, FAILED = CheckForSourcesError, ERROR = CheckForSourcesError, error = CheckForSourcesError,
            /// <summary>
            /// Cancelled carries the error value, so by this field it cannot be told apart from a
            /// failure.
            /// </summary>
            Cancelled = CheckForSourcesError, CHECK_FOR_SOURCES_ERROR = CheckForSourcesError,
            Done = CheckForSourcesComplete, Complete = CheckForSourcesComplete, COMPLETE = CheckForSourcesComplete, COMPLETED = CheckForSourcesComplete,
            Completed = CheckForSourcesComplete, SUCCESSFUL = CheckForSourcesComplete, CheckSucceeded = CheckForSourcesComplete,
            location = CheckForSourcesComplete, CHECK_FOR_SOURCES_COMPLETE = CheckForSourcesComplete
        }
    }
}
