/*
 * Sorts a list of sources off the caller's thread: Sort stores the list, starts InternalSort on a
 * new thread and returns at once, and results reach the caller only through SortEvent.
 * InternalSort reads one key per source through the subclass's GetSortKey, sorts keys and sources
 * together, then writes the sorted sources back into the same list object. CancelSorting sets a
 * flag that is checked only while keys are read.
 */
using System;
using System.Collections;
using System.Threading;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>
    /// Base class for sorting algorithms: reads each source's sort key on a thread (telling of its progress every
    /// SortProgressChunkSize sources), then sorts the list in place by the keys.
    /// </summary>
    public abstract class SortAlgBase : GroupSortAlgBase, ISort
    {
        public event SortEventHandler SortEvent;

        protected bool _sortingCancelled;
        private Thread _sortThread;
        private ArrayList _sources;
        private readonly int _progressChunkSize;

        protected SortAlgBase(string sortConfigSubKey) : base(SORTERS_FULL_KEY, sortConfigSubKey)
        {
            // Math.Max keeps the chunk at least 1, so the modulo in InternalSort never divides by
            // zero.
            _progressChunkSize = Math.Max(1, Cfg.GetInt(GROUP_SORT_ALG_PRIVATE, SORT_PROGRESS_CHUNK_SIZE, 20));
        }

        /// <summary>The key a source sorts by.</summary>
        protected abstract IComparable GetSortKey(ISource source);

        /// <summary>Whether the keys sort from the largest down.</summary>
        protected virtual bool Descending
        {
            get { return false; }
        }

        public bool Sort(ref ArrayList sources)
        {
            try
            {
                _sortingCancelled = false;
                _sources = sources;
                _sortThread = new Thread(new ThreadStart(InternalSort));
                _sortThread.Name = "InternalSortThread";
                _sortThread.Start();
                // True only means the thread started; a null list fails later on that thread and
                // is reported as SortingError.
                return true;
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("Exception caught in SortAlgBase.Sort(): {0}", ex.ToString());
                return false;
            }
        }

        public void CancelSorting()
        {
            _sortingCancelled = true;
        }

        private void InternalSort()
        {
            try
            {
                SendSortEvent(SortEventArgs.SortEventType.SortingStart, 0, null);
                int count = _sources.Count;
                IComparable[] keys = new IComparable[count];
                object[] items = new object[count];
                for (int i = 0; i < count; i++)
                {
                    // Once Array.Sort has started, cancelling has no effect.
                    if (_sortingCancelled)
                    {
                        SendSortEvent(SortEventArgs.SortEventType.SortingCancelled, 0, null);
                        // Returning still runs the finally block, so SortingComplete follows
                        // SortingCancelled.
                        return;
                    }
                    items[i] = _sources[i];
                    keys[i] = GetSortKey(items[i] as ISource);
                    // With 50 sources and a chunk of 20, progress is sent after the 20th and 40th
                    // source as 40 and 80 percent.
                    if ((i + 1) % _progressChunkSize == 0)
                        SendSortEvent(SortEventArgs.SortEventType.SortingProgress, (i + 1) * 100 / count, null);
                }
                // Keys whose types cannot compare with each other throw here and end as
                // SortingError; Array.Sort is not stable, so sources with equal keys may change
                // order.
                Array.Sort(keys, items, new KeyComparer(Descending));
                for (int i = 0; i < count; i++)
                    _sources[i] = items[i];
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("Exception caught in SortAlgBase.InternalSort(): {0}", ex.ToString());
                SendSortEvent(SortEventArgs.SortEventType.SortingError, 0, ex.Message);
            }
            finally
            {
                _sortThread = null;
                // Sent after success, error and cancellation alike, so a listener must watch for
                // an earlier SortingError or SortingCancelled.
                SendSortEvent(SortEventArgs.SortEventType.SortingComplete, 100, null);
            }
        }

        private void SendSortEvent(SortEventArgs.SortEventType type, int progress, string error)
        {
            // Copying the handler first keeps an unsubscribe between the check and the call from
            // invoking null.
            SortEventHandler handler = SortEvent;
            if (handler == null)
                return;
            try
            {
                SortEventArgs args = new SortEventArgs();
                args._sortEventType = type;
                args._progress = progress;
                args._error = error;
                handler(this, args);
            }
            catch (Exception ex)
            {
                // Listener exceptions are logged and dropped, so a failing listener neither aborts
                // the sort nor escapes the thread.
                _eventLogger.LogErr("SortAlgBase.SendSortEvent - Exception caught sending SortEvent of type " + type + " : " + ex);
            }
        }

        private class KeyComparer : IComparer
        {
            private readonly bool _descending;

            public KeyComparer(bool descending)
            {
                _descending = descending;
            }

            public int Compare(object x, object y)
            {
                // A null key sorts first when ascending and last when descending; two nulls
                // compare equal.
                int result = x == null ? (y == null ? 0 : -1) : ((IComparable)x).CompareTo(y);
                return _descending ? -result : result;
            }
        }
    }
}
