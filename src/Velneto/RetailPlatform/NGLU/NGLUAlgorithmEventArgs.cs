/*
 * Holds one algorithm notification: its event kind, its completion status and, optionally, total
 * and completed image counts. All values are set in a constructor and are read-only after that.
 */
using System;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLUAlgorithmEventArgs : EventArgs
    {
        public enum NGLUAlgorithmEventType
        {
            NGLUAlgorithmStarted = 0,
            NGLUAlgorithmProgress,
            NGLUAlgorithmAnalysisComplete,
            NGLUAlgorithmError,
            NGLUAlgorithmComplete,
        };

        public enum NGLUAlgorithmCompletionStatus
        {
            /// <summary>
            /// Being zero, this is also the value of a default-initialised completion status.
            /// </summary>
            NotCompletedYet = 0,
            Failed,
            CompletedSuccessfully,
            CompletedWithErrors,
            Cancelled,
        };

        NGLUAlgorithmEventType mEventType;
        NGLUAlgorithmCompletionStatus mCompletionStatus;

        /// <summary>
        /// -1 marks a count that was never supplied.
        /// </summary>
        int mTotalImages = -1;
        int mCompletedImages = -1;

        public NGLUAlgorithmEventArgs(NGLUAlgorithmEventType eventType, int TotalImages, int CompletedImages, NGLUAlgorithmCompletionStatus completionStatus)
        {
            mEventType = eventType;
            mTotalImages = TotalImages;
            mCompletedImages = CompletedImages;
            mCompletionStatus = completionStatus;
        }

        /// <summary>
        /// Leaves both image counts at their -1 defaults, so readers should treat -1 as no count
        /// given.
        /// </summary>
        public NGLUAlgorithmEventArgs(NGLUAlgorithmEventType eventType, NGLUAlgorithmCompletionStatus completionStatus)
        {
            mEventType = eventType;
            mCompletionStatus = completionStatus;
        }

        public NGLUAlgorithmEventType EventType
        {
            get { return mEventType; }
        }

        public NGLUAlgorithmCompletionStatus CompletionStatus
        {
            get { return mCompletionStatus; }
        }

        public int TotalImages
        {
            get { return mTotalImages; }
        }

        public int CompletedImages
        {
            get { return mCompletedImages; }
        }
    }
}
