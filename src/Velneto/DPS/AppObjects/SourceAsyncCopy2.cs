using System;
using System.IO;
using System.Threading;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// This class implements asynchronous copy methods and events.
    /// </summary>
    public class SourceAsyncCopy2 : ISourceAsyncCopy2
    {
        /// <summary>
        /// Event which is raised every time the copy of a file completes, whether it
        /// fails or succeeds.
        /// </summary>
        public event OnFileCopiedEventHandler OnFileCopied = null;

        /// <summary>
        /// Event which is raised whenever a file copy fails because the source file
        /// could not be copied.
        /// </summary>
        public event OnFileCopyFailedHandler OnFileCopyFailed = null;

        //////////////////////////////////////////////////////////////////////////
        // Data Members
        //////////////////////////////////////////////////////////////////////////

        #region Data Members

        private const string _LOGGING_SOURCE = "DPSAsyncCopy2";
        private const string _LOGGING_CLASS = "SourceAsyncCopy2";

        //holds a value used to get thread synchronization
        private Object _lockDataMembers = new Object();

		// This is used for parameters to the thread.
        private int _orderId = -1;
        private bool _copyInProgress = false;
        private LoggingHelper _log;
        private bool _stopCopying = false;

        private ISource[] _sources;
        #endregion Data Members

        //////////////////////////////////////////////////////////////////////////
        // Constructors
        //////////////////////////////////////////////////////////////////////////
        #region Constructors

        public SourceAsyncCopy2()
        {
            EventSeverity logLevel = EventSeverity.Debug;
            if (Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
            {
                string level = Cfg.GetString("DPSLogLevels", _LOGGING_SOURCE);
                logLevel = (EventSeverity)Enum.Parse(typeof(EventSeverity), level, true);
            }

            _log = new LoggingHelper(_LOGGING_SOURCE, logLevel);
        }
        #endregion Constructors

        //////////////////////////////////////////////////////////////////////////
        // Interface Methods
        //////////////////////////////////////////////////////////////////////////
        #region Interface Methods

        /// <summary>
        /// Initiate a background thread to copy the file to disk.
        /// </summary>
        /// <param name="orderId">ID of the current order.</param>
        /// <param name="sourcesToCopy">Array of ISources to copy to disk.</param>
        /// <param name="priority">Thread priority to run the copy thread at.</param>
        public void Start(int orderId, ISource[] sourcesToCopy, System.Threading.ThreadPriority priority)
        {
            _log.LogDebug(_LOGGING_CLASS + " . Start --> " + String.Format("Copying files for order ID {0}.", orderId.ToString()));
            Stop();
            lock (_lockDataMembers)
            {
                _stopCopying = false;
                _copyInProgress = true;
            }
            _orderId = orderId;
            _sources = sourcesToCopy;

			// Parameters are passed as data members.
            Thread copyThread = new Thread(new ThreadStart(this.CopyFiles));

            //initialize the thread
            copyThread.Name = "ISourceAsyncCopy2 Copy Thread";
            copyThread.Priority = priority;

            //start copying
            copyThread.Start();
        }

        /// <summary>
        /// If there is a copy in progress, this method will request it stop
        /// copying and then wait for this to occur.
        /// </summary>
        public void Stop()
        {
            lock (_lockDataMembers)
            {
                if (_copyInProgress)
                {
                    _stopCopying = true;
                }
            }

            while (_copyInProgress)
            {
                _log.LogDebug(_LOGGING_CLASS + " . Stop --> " + "Thread sleeping.");
                Thread.Sleep(100);
            }

            _log.LogDebug(_LOGGING_CLASS + " . Stop --> " + "File copying stopped.");
        }

        /// <summary>
        /// Stops any copy in progress and deletes the copied files of the given sources.
        /// </summary>
        /// <param name="sourcesToRemove"></param>
        public void RemoveSources(ISource[] sourcesToRemove)
        {
            _log.LogDebug(_LOGGING_CLASS + " . RemoveSources --> " + "Enter.");
            //stop copying
            Stop();

            try
            {
                foreach (ISource source in sourcesToRemove)
                {
                    _log.LogDebug(_LOGGING_CLASS + " . CopyFiles --> " + String.Format("Removing file {0}.", source.OriginalFileName));
                    source.DeleteCopiedFile();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr(_LOGGING_CLASS + " . RemoveSources --> " + String.Format("Caught an exception removing file.\n" +
                    "Message: {0}", ex.Message));
            }
        }
        #endregion Interface Methods

        //////////////////////////////////////////////////////////////////////////
        // Private Interface Methods
        //////////////////////////////////////////////////////////////////////////
        #region Private Interface Methods

        private void CopyFiles()
        {
            lock (_lockDataMembers)
            {
                _copyInProgress = true;
            }

            for (int ctr = 0; (ctr < _sources.Length); ctr++)
            {
                _log.LogDebug(_LOGGING_CLASS + " . CopyFiles --> " + String.Format("Copying file {0} of {1}.",
                    Convert.ToString(ctr + 1), _sources.Length.ToString()));
                if (_stopCopying) break;
                try
                {
                    //copy data to the file
                    _sources[ctr].WriteDataToFile(_orderId, false);
                }
                catch (Exception ex)
                {
                    if (ex.Message.StartsWith("System.IO.File.Copy"))
                    {
                        _log.LogErr(_LOGGING_CLASS + " . CopyFiles --> " + String.Format("Source file not found while writing data to customer-assets file.\n" +
                            "Message: {0}", ex.Message));
                        //raise OnFileCopyFailed event
                        RaiseOnFileCopyFailedEvent(FileCopyFailedEventArgs.FailureReason.FileNotFoundException);
                        break;
                    }
                    else
                    {
                        _log.LogErr(_LOGGING_CLASS + " . CopyFiles --> " + String.Format("Caught an exception writing data to file.\n" +
                            "Message: {0}", ex.Message));
                    }
                }

                // Raise the event saying we completed, either way.
                RaiseOnFileCopiedEvent(ctr + 1, _sources.Length);
            }

            lock (_lockDataMembers)
            {
                _copyInProgress = false;
            }
        }

        /// <summary>
        /// Callback function
        /// </summary>
        /// <param name="result"></param>
        private void OnFileCopiedAsyncCallback(IAsyncResult result)
        {
            try
            {
                OnFileCopiedEventHandler d = (OnFileCopiedEventHandler) result.AsyncState;
                d.EndInvoke(result);
            }
            catch (Exception ex)
            {
                _log.LogErr(_LOGGING_CLASS + " . OnFileCopiedAsyncCallback --> " + String.Format("Caught an exception in the callback. This exception may not " +
                    "necessarily be related to this callback.\n" +
                    "Message: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Callback function for OnFileCopyFailed event.
        /// </summary>
        /// <param name="result"></param>
        private void OnFileCopyFailedAsyncCallback(IAsyncResult result)
        {
            try
            {
                OnFileCopyFailedHandler d = (OnFileCopyFailedHandler)result.AsyncState;
                d.EndInvoke(result);
            }
            catch (Exception ex)
            {
                _log.LogErr(_LOGGING_CLASS + " . OnFileCopyFailedAsyncCallback --> " + String.Format("Caught an exception in the callback. This exception may not " +
                    "necessarily be related to this callback.\n" +
                    "Message: {0}", ex.Message));
            }
        }
        
        /// <summary>
        /// Raise the OnFileCopied event.
        /// </summary>
        /// <param name="filesCopiedCount">The number of files of the current batch handled so far.</param>
        /// <param name="totalFilesCount">The number of files in the current batch.</param>
        private void RaiseOnFileCopiedEvent(int filesCopiedCount, int totalFilesCount)
        {
            _log.LogDebug(_LOGGING_CLASS + " . RaiseOnFileCopiedEvent --> " + "Enter");
            // Raise the event asynchronously.
            try
            {
                if (OnFileCopied != null)
                {
                    FileCopiedEventArgs fileCopiedEventArgs = new FileCopiedEventArgs(filesCopiedCount, totalFilesCount);
                    foreach (OnFileCopiedEventHandler d in OnFileCopied.GetInvocationList())
                    {
                        //call it asynchronously
                        d.BeginInvoke(this, fileCopiedEventArgs, new AsyncCallback(this.OnFileCopiedAsyncCallback), d);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr(_LOGGING_CLASS + " . RaiseOnFileCopiedEvent --> " + String.Format("Caught an exception raising OnFileCopied.\n" +
                    "Message: {0}", ex.Message));
            }
        }

        private bool RaiseOnFileCopyFailedEvent(FileCopyFailedEventArgs.FailureReason reason)
        {
            try
            {
                if (OnFileCopyFailed != null)
                {
                    FileCopyFailedEventArgs fileCopyFailedEventArgs = new FileCopyFailedEventArgs(reason);
                    foreach (OnFileCopyFailedHandler d in OnFileCopyFailed.GetInvocationList())
                    {
                        _log.LogDebug(_LOGGING_CLASS + " . RaiseOnFileCopyFailedEvent --> " + "Raising");
                        d.BeginInvoke(this, fileCopyFailedEventArgs, new AsyncCallback(this.OnFileCopyFailedAsyncCallback), d);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr(_LOGGING_CLASS + " . RaiseOnFileCopyFailedEvent --> " + String.Format("Caught an exception raising OnFileCopyFailed.\n" +
                    "Message: {0}", ex.Message));
            }
            return false;
        }
        #endregion Private Interface Methods
    }
}
