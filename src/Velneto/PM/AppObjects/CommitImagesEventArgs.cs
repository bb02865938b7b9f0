/*
 * Carries the state of an image commit to event handlers: the event type marks the stage, with
 * file counts and error text as public fields.
 */
using System;

namespace Velneto.PM.AppObjects
{
    public class CommitImagesEventArgs : EventArgs
    {
        public enum CommitImagesEventType
        {
            CommitImagesStart,
            CommitImagesProgress,
            CommitImagesError,
            CommitImagesComplete
        }

        public CommitImagesEventArgs.CommitImagesEventType mCommitImagesEventType;

        public int mFilesProcessed;

        public int mFilesToProcess;

        public string mError;
    }
}
