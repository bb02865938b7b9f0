/*
 * Event data carrying one render progress value, fixed at construction and read-only afterwards.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class RenderProgressEventArgs : EventArgs
    {
        private int mPercentComplete;

        public int PercentComplete
        {
            get { return mPercentComplete; }
        }

        public RenderProgressEventArgs(int percentComplete)
        {
            // Stored as given, with no range check.
            mPercentComplete = percentComplete;
        }
    }
}
