using System;

namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>What ISort.SortEvent tells: start, progress (0..100), an error, completion or cancellation.</summary>
    public class SortEventArgs : EventArgs
    {
        public SortEventArgs.SortEventType _sortEventType;
        public int _progress;
        public string _error;

        public enum SortEventType
        {
            SortingStart,
            SortingProgress,
            SortingError,
            SortingComplete,
            SortingCancelled
        }
    }
}
