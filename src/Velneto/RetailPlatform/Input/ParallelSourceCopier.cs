/*
 * Copies an array of sources to disk on several worker threads that drain one shared queue,
 * reporting through three events. BeginSourceCopy fills the queue, raises CopyStart and starts the
 * threads, each running CopyFilesParallel. Each thread dequeues under a lock, skips sources that
 * already have a copied file name, writes the rest and raises CopyProgress with a running count. A
 * thread leaves when the queue is empty or copying is cancelled; it nulls the queue and decrements
 * the active-thread count. The thread that brings that count to zero raises CopyEnd and signals
 * the wait handle that SourceCopy blocks on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Input
{
    ///<summary>
    /// Instances of this class copy sources in parallel. Typically, there is an
    /// instance per copy (since each copy requires its own source list).
    ///</summary>
    public class ParallelSourceCopier : IParallelSourceCopier
    {
        private const string _SOURCE_STRING = "ParallelSourceCopier";
        /// <summary>
        /// Static counter shared by all instances; its value at construction becomes _instanceId,
        /// which only tags log lines.
        /// </summary>
        private static int _instanceCount = 0;

        private int _instanceId;
        private ILoggingHelper _log;
        private int _totalSourcesToCopy;
        private int _sourcesCopiedCount;
        private int _orderId = -1;
        private bool _isCopyEndRaised = false;
        private bool _isCopying = false;
        private Queue<ISource> _sourceQueue = new Queue<ISource>();
        private object _lockSourceQueue = new object();
        private object _lockSourcesCopiedCount = new object();
        private bool _continueCopying = true;
        private object _lockRaiseCopyEnd = new object();
        private object _lockActiveCopyThreadCount = new object();
        /// <summary>
        /// Created only by SourceCopy; it stays null when callers use BeginSourceCopy directly, and
        /// the last exiting thread sets it.
        /// </summary>
        private AutoResetEvent _waitCopyEnd;
        /// <summary>
        /// Set to the requested thread count before any thread starts and decremented once by each
        /// thread as it exits.
        /// </summary>
        private int _activeCopyThreadCount = 0;
        /// <summary>
        /// Starts true and is only ever cleared, by a write exception or an exception escaping a
        /// thread's loop; CopyEnd and SourceCopy report it.
        /// </summary>
        private bool _allFilesCopiedSuccessfully = true;
        public ParallelSourceCopier()
        {
            _instanceId = _instanceCount;
            _instanceCount++;
        }

        /// <summary>
        /// Created on first use from SourceString, so a subclass overriding SourceString logs under
        /// its own name.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper(SourceString);
                }

                return _log;
            }
        }

        /// <summary>
        /// AsyncState holds the single handler passed as the last BeginInvoke argument; its
        /// EndInvoke completes the call and rethrows any exception the handler threw, which the
        /// catch below logs instead of letting it escape the callback.
        /// </summary>
        private void EventEndInvoke(IAsyncResult ar)
        {
            try
            {
                if (ar.AsyncState is EventHandler)
                {
                    ((EventHandler)ar.AsyncState).EndInvoke(ar);
                }
                else if (ar.AsyncState is EventHandler<SourceCopyProgressEventArgs>)
                {
                    ((EventHandler<SourceCopyProgressEventArgs>)ar.AsyncState).EndInvoke(ar);
                }
                else if (ar.AsyncState is EventHandler<SourceCopyEventArgs>)
                {
                    ((EventHandler<SourceCopyEventArgs>)ar.AsyncState).EndInvoke(ar);
                }
                else
                {
                    Log.LogErr("EventEndInvoke - no case for event handler of type '{0}'.", ar.AsyncState.GetType());
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("EventEndInvoke - exception.{0}{1}", Environment.NewLine, ex);
            }
        }

        private void RaiseCopyStart()
        {
            Log.LogInfo("RaiseCopyStart[{0}]", _instanceId);

            if (this.CopyStart != null)
            {
                EventArgs e = new EventArgs();
                // Handlers are started one by one because BeginInvoke works only on a delegate
                // with a single target; an exception starting one is logged and the rest still
                // run.
                foreach (EventHandler ev in CopyStart.GetInvocationList())
                {
                    try
                    {
                        ev.BeginInvoke(this, e, new AsyncCallback(EventEndInvoke), ev);
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("RaiseCopyStart - exception raising event.{0}{1}", Environment.NewLine, ex);
                    }
                }
            }
        }

        private void RaiseCopyProgress(SourceCopyProgressEventArgs args)
        {
            if (this.CopyProgress != null)
            {
                foreach (EventHandler<SourceCopyProgressEventArgs> ev in CopyProgress.GetInvocationList())
                {
                    try
                    {
                        ev.BeginInvoke(this, args, new AsyncCallback(EventEndInvoke), ev);
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("RaiseCopyProgress - exception raising event.{0}{1}", Environment.NewLine, ex);
                    }
                }
            }
        }

        private void RaiseCopyEnd(bool success)
        {
            if (this.CopyEnd == null)
            {
                return;
            }

            Log.LogInfo("RaiseCopyEnd[{0}] - before lock.", _instanceId);
            // The lock and _isCopyEndRaised together let CopyEnd be raised at most once per
            // instance when handlers are attached; with no handlers the method returns before the
            // flag is set.
            lock (_lockRaiseCopyEnd)
            {
                Log.LogInfo("RaiseCopyEnd[{0}] - inside lock.", _instanceId);
                try
                {
                    if (_isCopyEndRaised)
                    {
                        return;
                    }

                    Log.LogDebug("RaiseCopyEnd - raising copy complete event.");
                    SourceCopyEventArgs args = new SourceCopyEventArgs();
                    // Read without _lockSourcesCopiedCount; this runs in the last thread to exit,
                    // after every other thread has left its counting loop.
                    args.SourcesCopied = _sourcesCopiedCount;
                    args.TotalSources = _totalSourcesToCopy;
                    args.Success = success;

                    foreach (EventHandler<SourceCopyEventArgs> ev in CopyEnd.GetInvocationList())
                    {
                        try
                        {
                            ev.BeginInvoke(this, args, new AsyncCallback(EventEndInvoke), ev);
                        }
                        catch (Exception ex)
                        {
                            Log.LogErr("RaiseCopyEnd - exception raising event.{0}{1}", Environment.NewLine, ex);
                        }
                    }

                    _isCopyEndRaised = true;
                }
                catch (Exception ex)
                {
                    Log.LogErr("RaiseCopyEnd - exception.{0}{1}", Environment.NewLine, ex);
                }
            }
        }

        protected virtual string SourceString
        {
            get { return _SOURCE_STRING; }
        }

        protected virtual void CopyFilesParallel()
        {
            try
            {
                Log.LogInfo("CopyFilesParallel[{0}] - enter.", _instanceId);
                ISource source = null;
                int queueSize = 0;
                while (_continueCopying)
                {
                    // Get the source from the queue.
                    lock (_lockSourceQueue)
                    {
                        // The queue is null once any thread has exited, so the other threads leave
                        // on their next pass instead of dequeuing.
                        if (_sourceQueue == null || _sourceQueue.Count < 1)
                        {
                            break;
                        }
                        else
                        {
                            source = _sourceQueue.Dequeue();
                            queueSize = _sourceQueue.Count;
                        }
                    }

                    // Null entries, and sources that already have a copied file name, are skipped
                    // without counting, so SourcesCopied can finish below TotalSources.
                    if (source == null) { continue; }

                    if (!String.IsNullOrEmpty(source.CopiedFileName))
                    {
                        continue;
                    }

                    Log.LogInfo(
                        "CopyFilesParallel[{0}] - thread named '{1}'. Writing file. Sources copied (not including the current one): {2}, sources remaining: '{3}'.",
                        _instanceId, Thread.CurrentThread.Name, _sourcesCopiedCount, queueSize);
                    try
                    {
                        // An exception here does not stop the thread; it is logged, the run is
                        // marked failed and a progress event is still raised for this source.
                        source.WriteDataToFile(_orderId, false);
                        Log.LogDebug("CopyFilesParallel - copied source '{0}' to file '{1}'.", source.OriginalFileName, source.CopiedFileName);
                    }
                    catch (Exception e)
                    {
                        _allFilesCopiedSuccessfully = false;
                        Log.LogErr("CopyFilesParallel - exception copying source '{0}'.{1}{2}", source.OriginalFileName, Environment.NewLine, e);
                    }

                    SourceCopyProgressEventArgs args = new SourceCopyProgressEventArgs();
                    args.DestinationFileName = source.CopiedFileName;
                    args.Source = source.OriginalFileName;
                    args.TotalSources = _totalSourcesToCopy;
                    args.Success = true;
                    // Success comes from whether the destination file exists, not from whether the
                    // write threw; a null or empty CopiedFileName makes File.Exists return false.
                    if (!File.Exists(source.CopiedFileName))
                    {
                        args.Success = false;
                    }
                    // Incrementing and raising inside one lock gives each progress event its own
                    // count; with 5 sources and none skipped the events carry 1 to 5, but handlers
                    // run asynchronously and may see them out of order.
                    lock (_lockSourcesCopiedCount)
                    {
                        _sourcesCopiedCount++;
                        args.SourcesCopied = _sourcesCopiedCount;
                        RaiseCopyProgress(args);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception here ends this thread's loop, yet the thread still runs the exit
                // steps below, so the active count still falls.
                _allFilesCopiedSuccessfully = false;
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("CopyFilesParallel[{0}] - thread '{1}' exception.", _instanceId, Thread.CurrentThread.Name);
                sb.Append(Environment.NewLine);
                sb.Append(e.ToString());
                Log.LogErr(sb.ToString());
            }

            // Nulling the queue makes the remaining threads stop too, including when a cancel
            // leaves sources unprocessed.
            lock (_lockSourceQueue)
            {
                _sourceQueue = null;
            }

            // Example with three threads: exits bring the count to 2, 1 and 0, and only the third
            // exiting thread raises CopyEnd and sets the wait handle.
            lock (_lockActiveCopyThreadCount)
            {
                _activeCopyThreadCount--;
                if (_activeCopyThreadCount < 1)
                {
                    RaiseCopyEnd(_allFilesCopiedSuccessfully);
                    if (_waitCopyEnd != null)
                    {
                        _waitCopyEnd.Set();
                    }
                }
            }
            Log.LogInfo("CopyFilesParallel[{0}] - thread '{1}' exiting.", _instanceId, Thread.CurrentThread.Name);
        }

        #region IParallelSourceCopier Members

        #region Events

        ///<summary>
        /// Occurs when the copy begins.
        ///</summary>
        public event EventHandler CopyStart;
        ///<summary>
        /// Occurs when a source has been copied, or when copying it failed.
        ///</summary>
        public event EventHandler<SourceCopyProgressEventArgs> CopyProgress;
        ///<summary>
        /// Occurs when the copier is finished.
        ///</summary>
        public event EventHandler<SourceCopyEventArgs> CopyEnd;

        #endregion

        ///<summary>
        /// Starts copying the sources to disk.
        ///</summary>
        public void BeginSourceCopy(int copyThreads, int orderId, ISource[] sources)
        {
            // An instance that has already raised CopyEnd cannot start again.
            if (_isCopyEndRaised)
            {
                InvalidOperationException ex = new InvalidOperationException("This copier instance has already been used. Please create a new instance for each copy operation.");
                ex.Source = SourceString;
                throw ex;
            }

            // A second call while copying is logged and ignored, unlike SourceCopy, which throws.
            if (_isCopying)
            {
                Log.LogWarn("BeginSourceCopy[{0}] - invoked again; this ParallelSourceCopier is already active.", _instanceId);
                return;
            }

            Log.LogInfo("BeginSourceCopy[{0}] - total of '{1}' files to copy.", _instanceId, sources == null ? 0 : sources.Length);

            _isCopying = true;
            _orderId = orderId;

            if (sources != null && sources.Length > 0)
            {
                _totalSourcesToCopy = sources.Length;
            }
            else
            {
                _totalSourcesToCopy = 0;
            }

            // Set to the full thread number before any thread starts, so a thread that finds the
            // queue empty and exits at once cannot bring it to zero while others are still to
            // start.
            _activeCopyThreadCount = copyThreads;

            // Make all of the sources available to the sourceQueue.
            if (sources != null)
            {
                foreach (ISource s in sources)
                {
                    _sourceQueue.Enqueue(s);
                }
            }

            // Raised before any thread starts, though its handlers run asynchronously and may
            // still be running once copying begins.
            RaiseCopyStart();

            for (int i = 0; i < copyThreads; i++)
            {
                Thread copyThread = new Thread(new ThreadStart(CopyFilesParallel));
                copyThread.Name = _SOURCE_STRING + "_" + i;
                // Each worker is an STA background thread at below-normal priority; being
                // background, it does not keep the process alive.
                copyThread.SetApartmentState(ApartmentState.STA);
                copyThread.IsBackground = true;
                copyThread.Priority = ThreadPriority.BelowNormal;

                Log.LogInfo("BeginSourceCopy[{0}] - starting thread '{1}'.", _instanceId, copyThread.Name);
                copyThread.Start();
            }
        }

        ///<summary>
        /// Copies the sources to disk and blocks until they are copied.
        ///</summary>
        public void SourceCopy(int copyThreads, int orderId, ISource[] sources)
        {
            if (_isCopying)
            {
                throw new InvalidOperationException("Copy operation already in progress.");
            }

            // Created before the threads start so the last exiting thread can signal it; if that
            // happens before WaitOne, the event stays set and WaitOne returns at once.
            _waitCopyEnd = new AutoResetEvent(false);

            try
            {
                BeginSourceCopy(copyThreads, orderId, sources);
            }
            catch
            {
                // Clearing the flag stops any threads already started and makes the finally block
                // skip the wait.
                _continueCopying = false;
                throw;
            }
            finally
            {
                // CancelSourceCopy also clears this flag; if a cancel lands before this check, the
                // method returns without waiting for the threads.
                if (_continueCopying)
                {
                    _waitCopyEnd.WaitOne();
                }

                if (!_allFilesCopiedSuccessfully)
                {
                    // Thrown from finally, this replaces any exception rethrown by the catch
                    // above.
                    throw new ApplicationException("Not all files were copied successfully.");
                }
            }
        }

        ///<summary>
        /// Cancels the current copy operation.
        ///</summary>
        public void CancelSourceCopy()
        {
            // Cancelling only stops threads before their next dequeue; a source being written
            // finishes, the threads exit normally, and CopyEnd is still raised with the current
            // success flag.
            if (_isCopying)
            {
                _continueCopying = false;
            }
        }

        #endregion
    }
}
