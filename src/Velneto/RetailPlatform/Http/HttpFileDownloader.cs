/*
 * Queues remote files and downloads them at the same time through asynchronous WebClient
 * transfers, with no more running at once than a set limit. Add appends an item to the pending
 * list and calls Start. Start moves the head of the queue into the downloaded list, raises the
 * active count and schedules Download on a task. Download wires completion and progress handlers
 * that set file status, rename the file from response headers, raise progress events, lower the
 * active count and call Start again to take the next item. Shared lists and counters are changed
 * under a lock on the pending list, and Abort uses a cancel flag plus a reset event to wait for
 * active transfers to wind down.
 */
namespace Velneto.RetailPlatform.Http
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Downloads files using System.Net.WebClient object.
    /// </summary>
    public class HttpFileDownloader : IDownloadFile
    {
        /// <summary>
        /// Upper bound on transfers running at once; Start will not begin a new one while the
        /// active count is at or above it.
        /// </summary>
        private int _maxDownloadThreadCount = 2;
        /// <summary>
        /// Items taken off the queue by Start whose transfer is still counted as running; raised
        /// only in Start and lowered by Download's early-abort branch, by a cancel branch guarded
        /// by IsDownloadCanceled, or by the normal completion path.
        /// </summary>
        private int _activeDownloadThreadCount;
        /// <summary>
        /// Also serves as the 1-based QueuePosition of each added item, so the most recently added
        /// item's position always equals this count.
        /// </summary>
        private int _filesAddedCount; // estimate of how far we've gone / number of files we'll attempt to download
        /// <summary>
        /// Raised for every completion that was not handled as an abort, including transfers that
        /// ended in error or WebClient cancellation.
        /// </summary>
        private int _filesDownloadedCount; // estimated of how far we are / number of files we've downloaded
        /// <summary>
        /// Index 0 is the next item to start; this list is also the lock object for all shared
        /// state in the class.
        /// </summary>
        private List<RemoteFileItem> _pending = new List<RemoteFileItem>();
        /// <summary>
        /// Items land here as soon as Start picks them, before their transfer finishes, so the list
        /// holds in-progress, failed and finished items alike.
        /// </summary>
        private List<RemoteFileItem> _downloaded = new List<RemoteFileItem>();
        private bool _isCanceled; // *signal* to canel download queue
        /// <summary>
        /// Set by each cancel path after it lowers the active count, which wakes Abort so it can
        /// re-check the count.
        /// </summary>
        private ManualResetEventSlim _waitForCancel = new ManualResetEventSlim(false); // used to wait for all download threads to update their status
        /// <summary>
        /// Kept so Abort can call CancelAsync on each running transfer; a client is removed again
        /// in its completion handler.
        /// </summary>
        private readonly List<WebClient> _activeClients = new List<WebClient>(); // clients with a transfer in progress
        /// <summary>
        /// Exceptions thrown by the logger are swallowed, so a faulty logger cannot break the
        /// WebClient callbacks that log from inside locks.
        /// </summary>
        protected virtual void LogMessage(int severity, string message, params object[] args)
        {
            if (Logger == null) return;
            try { Logger(severity, message, args); }
            catch { }
        }

        #region IDownloadFile

        /// <summary>
        /// Occurs when download status changes.
        /// </summary>
        public event EventHandler<DownloadProgressEventArgs> DownloadProgress;

        /// <summary>
        /// Raises the download progress.
        /// </summary>
        protected void RaiseDownloadProgress(IRemoteFile file, int downloadedFileCount, int queueTotal, int? fileProgress, int? fileTotal, Exception error)
        {
            if (DownloadProgress == null) return;
            // Each subscriber is called separately with its own args instance, so one throwing
            // subscriber is logged at severity 0 and the rest still run.
            foreach (var subscriberToEvent in DownloadProgress.GetInvocationList())
            {
                var eventSubscriber = (EventHandler<DownloadProgressEventArgs>)subscriberToEvent;
                try
                {
                    eventSubscriber(this, new DownloadProgressEventArgs(file, downloadedFileCount, queueTotal, fileProgress, fileTotal, error));
                }
                catch (Exception eventEx)
                {
                    LogMessage(0, "HttpFileDownloader.RaiseDownloadProgress - subscriber threw an exception. " + eventEx.ToString());
                }
            }
        }

        public bool IsActive
        {
            get
            {
                lock (_pending)
                {
                    return 0 < _activeDownloadThreadCount;
                }
            }
        }

        /// <summary>
        /// Gets or sets the max download thread count.
        /// </summary>
        /// <value>The max download thread count.</value>
        public virtual int MaxDownloadThreadCount
        {
            get { return _maxDownloadThreadCount; }
            set
            {
                if (value < 1) throw new InvalidOperationException("MaxDownloadThreadCount value less than 1 is not allowed.");
                _maxDownloadThreadCount = value;
            }
        }

        /// <summary>
        /// Gets downloaded files.
        /// </summary>
        /// <value>The files.</value>
        public ReadOnlyCollection<IRemoteFile> Files
        {
            get
            {
                IRemoteFile[] files;
                lock (_pending)
                {
                    // Snapshot taken under the lock: pending items first in queue order, then
                    // started items in start order; with 2 pending and 3 started, indexes 0–1 are
                    // pending and 2–4 are started.
                    files = new IRemoteFile[_pending.Count + _downloaded.Count];
                    _pending.Select(x => x.RemoteFile).ToList().CopyTo(files);
                    _downloaded.Select(x => x.RemoteFile).ToList().CopyTo(files, _pending.Count);
                    return files.ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// LogMessage Delegate to invoke, int=>message severity.
        /// </summary>
        /// <value>The log message delegate.</value>
        public MessageHandler Logger { protected get; set; }

        /// <summary>
        /// Function that returns the file extension associated with the specified mime type.
        /// </summary>
        /// <value>The get mime type file extension function.</value>
        public Func<string, string> GetMimeTypeFileExtension { get; set; }


        /// <summary>
        /// Adds the file to download queue.
        /// </summary>
        /// <param name="file">The file.</param>
        public void Add(IRemoteFile file)
        {
            // The position is assigned under the lock, so concurrent Add calls get distinct
            // increasing positions; the third file added gets QueuePosition 3.
            lock (_pending)
            {
                _filesAddedCount++;
                _pending.Add(new RemoteFileItem { QueuePosition = _filesAddedCount, RemoteFile = file });

                LogMessage(2, "HttpFileDownloader.AddFile - item:{0}, active:{1}", _pending.Last().QueuePosition, _activeDownloadThreadCount);
            }

            // Called outside the lock; Start takes the lock again and begins a transfer only below
            // the limit, so adding while busy just leaves the item queued.
            Start();
        }

        public void Abort()
        {
            LogMessage(3, "HttpFileDownloader.Abort - enter.");

            // The flag is set before clients are cancelled, so handlers that fire after
            // CancelAsync see it and take their cancel branch.
            _isCanceled = true; // *signal* cancel state
            lock (_pending)
            {
                // A copy is iterated because completion handlers remove clients from this list.
                foreach (var client in _activeClients.ToList()) client.CancelAsync();
            }
            // Each cancel path lowers the count and sets the event; the loop re-checks the count
            // after every wake-up.
            while (0 < _activeDownloadThreadCount) // *wait* for all threads to stop
            {
                LogMessage(3, "HttpFileDownloader.Abort - waiting for all downloads to stop. active:{0}", _activeDownloadThreadCount);
                _waitForCancel.Wait();
            }

            LogMessage(3, "HttpFileDownloader.Abort - exit. active:{0}", _activeDownloadThreadCount);
        }

        #endregion

        #region Protected

        /// <summary>
        /// Renames the downloaded file.
        /// </summary>
        protected virtual void RenameDownloadedFile(WebClient client, IRemoteFile remoteFile)
        {
            // Status is Downloaded only when the completion handler saw neither an error nor a
            // cancellation, so failed or cancelled files are never renamed.
            if (remoteFile == null || remoteFile.Status != RemoteFileStatus.Downloaded) return; // nothing to do
            string ext = null;
            string fileName;
            // The extension comes from the Content-Disposition filename first, and only if that
            // yields nothing from a Content-Type lookup through GetMimeTypeFileExtension.
            if (client.ResponseHeaders.AllKeys.Contains("Content-Disposition") &&
                client.ResponseHeaders["Content-Disposition"].Contains("filename"))
            {
                try
                {
                    var parts = client.ResponseHeaders["Content-Disposition"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // For attachment; filename="report.pdf" the part holding filename is split on
                    // '=', giving "report.pdf" in quotes, which is trimmed to report.pdf with
                    // extension pdf; a part without '=' throws and lands in the catch with ext
                    // still null.
                    fileName = parts.FirstOrDefault(x => x.Contains("filename")).Split('=')[1];
                    fileName = fileName.Trim(new char[] { '"', '/', '\\' });
                    ext = !string.IsNullOrWhiteSpace(Path.GetExtension(fileName)) ? Path.GetExtension(fileName).TrimStart(new char[] { '.' }) : null;
                }
                catch (Exception e)
                {
                    LogMessage(1, "HttpFileDownloader.RenameDownloadedFile - failed to extract file name from Content-Disposition response header: '" + client.ResponseHeaders["Content-Disposition"] + "'. " + e.ToString());
                }
            }

            if (ext == null && GetMimeTypeFileExtension != null && client.ResponseHeaders.AllKeys.Contains("Content-Type")) // Content-Disposition failed
            {
                try
                {
                    // The media type is the text before the first ';', so text/html; charset=utf-8
                    // passes text/html to the lookup.
                    var mimeType = client.ResponseHeaders["Content-Type"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0]; // parts[0] should be mime type
                    var mimeFileExt = GetMimeTypeFileExtension(mimeType);
                    if (string.IsNullOrWhiteSpace(mimeFileExt)) { LogMessage(1, "HttpFileDownloader.RenameDownloadedFile - no file extension was returned for the mime type '"+mimeType+"'."); }
                    else { ext = mimeFileExt; }
                }
                catch (Exception e)
                {
                    LogMessage(1, "HttpFileDownloader.RenameDownloadedFile - failed to extract file name using Content-Type response header: '" + client.ResponseHeaders["Content-Type"] + "'. " + e.ToString());
                }
            }

            if (ext == null) { /* nothing left that we could possibly try so just return - file will be left without ext */ return; }

            // The extension is appended to the whole current path, so a file saved as item1 is
            // moved to item1.pdf in the same folder.
            var destName = remoteFile.FileName + "." + ext;
            try
            {
                File.Move(remoteFile.FileName, destName);

                var rf = remoteFile as RemoteFile;
                // FileName is updated only on the concrete RemoteFile type and only after
                // File.Move succeeded.
                if (rf != null) rf.FileName = destName; // if rename fails the original name is preserved
            }
            catch (Exception e) { LogMessage(0, "HttpFileDownloader.RenameDownloadedFile - failed to rename the file. " + e.ToString()); }
        }

        /// <summary>
        /// Queue entry pairing a file with its 1-based add order; IsDownloadCanceled makes the
        /// cancel bookkeeping (status, count decrement, event set) run at most once, although both
        /// the progress and completion handlers check for abort.
        /// </summary>
        protected class RemoteFileItem
        {
            public RemoteFileItem()
            {
                IsDownloadCanceled = false;
            }
            public int QueuePosition { get; set; }
            public IRemoteFile RemoteFile { get; set; }
            public bool IsDownloadCanceled { get; set; }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        protected virtual void Start()
        {
            RemoteFileItem item = null;

            lock (_pending)
            {
                // The limit check, dequeue and count increment share one lock, so concurrent Start
                // calls cannot push the active count past the maximum.
                if (MaxDownloadThreadCount <= _activeDownloadThreadCount) { LogMessage(3, "HttpFileDownloader.Start - max concurrent download limit reached. max:{0}, active:{1}", MaxDownloadThreadCount, _activeDownloadThreadCount); return; }

                if (_pending.Count < 1) { LogMessage(3, "HttpFileDownloader.Start - no more files in queue. active:{0}", _activeDownloadThreadCount); return; }

                item = _pending[0];
                _pending.RemoveAt(0);
                _downloaded.Add(item);

                var rf = item.RemoteFile as RemoteFile;
                if (rf != null) rf.Status = RemoteFileStatus.InProgress;

                _activeDownloadThreadCount++;
            }

            // The item is passed as task state and Download runs on a pool task after the lock is
            // released.
            Task.Factory.StartNew(
            (f) => Download(f as RemoteFileItem), item);
        
        }

        protected virtual void Download(RemoteFileItem item)
        {
            // If Abort ran after Start picked this item, the item is counted as finished at once
            // without creating a client.
            if (_isCanceled) { lock (_pending) { _activeDownloadThreadCount--; } LogMessage(3, "HttpFileDownloader.Download - enter abort. active:{0}", _activeDownloadThreadCount); _waitForCancel.Set(); return; }

            LogMessage(3, "HttpFileDownloader.Download - item:{0}", item.QueuePosition);

            var wc = new WebClient();
            // Registered before the transfer begins so an Abort issued meanwhile can cancel it.
            lock (_pending) { _activeClients.Add(wc); }

            // Status and file name can only be written through the concrete RemoteFile type; for
            // other IRemoteFile implementations rf is null, so status updates and renaming are
            // skipped.
            var rf = item.RemoteFile as RemoteFile; // might be a subclass that's not getting recognized since we're talking through IRemoteFile

            // The first locked block does the abort bookkeeping; an item already marked cancelled
            // returns without being counted, renamed or followed by a new Start.
            wc.DownloadFileCompleted += (sender, e) =>
            {
                lock (_pending)
                {
                    _activeClients.Remove(wc);
                    if (_isCanceled && !item.IsDownloadCanceled) { item.IsDownloadCanceled = true; if (rf != null) rf.Status = RemoteFileStatus.Canceled; _activeDownloadThreadCount--; LogMessage(2, "HttpFileDownloader.Download - file completed abort. active:{0}", _activeDownloadThreadCount); _waitForCancel.Set(); }
                }
                if (item.IsDownloadCanceled) return;
                lock (_pending)
                {
                    // The completion log message and the progress event both use the count after
                    // this increment.
                    _filesDownloadedCount++;
                    var sb = new StringBuilder();
                    sb.AppendLine("HttpFileDownloader.Download - file completed.");
                    sb.AppendLine("source: " + item.RemoteFile.Url.ToString());
                    sb.AppendLine("destination: " + item.RemoteFile.FileName);
                    sb.AppendFormat("queue count:{0}, item:{1}, downloaded:{2}, added:{3}, active:{4}", _pending.Count, item.QueuePosition, _filesDownloadedCount, _filesAddedCount, _activeDownloadThreadCount);
                    LogMessage(2, sb.ToString());

                    var status = RemoteFileStatus.Downloaded;
                    if (e.Error != null) { status = RemoteFileStatus.Error; LogMessage(0, "HttpFileDownloader.Download - exception during file download, returning Error status. WebClient exception: " + e.Error.ToString()); }
                    // When both are set, Cancelled overrides Error in the final status.
                    if (e.Cancelled) { status = RemoteFileStatus.Canceled; }
                    if (rf != null) rf.Status = status;
                    // Renaming and raising the event happen while the lock is held, so subscribers
                    // see the final status and renamed file.
                    RenameDownloadedFile(sender as WebClient, rf);
                    // Only this completion event reports 100 of 100 for the file.
                    RaiseDownloadProgress(item.RemoteFile, _filesDownloadedCount, _filesAddedCount, 100, 100, e.Error);

                    _activeDownloadThreadCount--;

                    // Stops chaining once the queue is empty and this was the last item added;
                    // otherwise Start takes the next item, or returns if the queue is empty or the
                    // limit is reached.
                    if (_pending.Count == 0 && item.QueuePosition == _filesAddedCount) { LogMessage(3, "HttpFileDownloader.Download - all files downloaded. active:{0}", _activeDownloadThreadCount); return; }
                }
                Start();
            };

            wc.DownloadProgressChanged += (sender, e) =>
            {
                LogMessage(3, "HttpFileDownloader.Download - WebClient progress. item:{0}, bytes received:{1}, bytes total:{2}, percent:{3}", e.UserState, e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage);
                lock (_pending)
                {
                    // An abort seen during progress does the bookkeeping here and then cancels the
                    // client, so the later completion handler finds IsDownloadCanceled set and
                    // returns early.
                    if (_isCanceled && !item.IsDownloadCanceled) { item.IsDownloadCanceled = true; if (rf != null) rf.Status = RemoteFileStatus.Canceled; _activeDownloadThreadCount--; LogMessage(3, "HttpFileDownloader.Download - download progress abort. active:{0}", _activeDownloadThreadCount); _waitForCancel.Set(); wc.CancelAsync(); }
                }
                if (item.IsDownloadCanceled) return;
                // Percentages are capped at 99, so a raw 100 is reported as 99 and only the
                // completion event reports 100.
                RaiseDownloadProgress(item.RemoteFile, _filesDownloadedCount, _filesAddedCount, e.ProgressPercentage < 100 ? e.ProgressPercentage : 99, 100, null);
            };

            // QueuePosition is passed as user state, which is what the progress handler logs as
            // e.UserState.
            wc.DownloadFileAsync(item.RemoteFile.Url, item.RemoteFile.FileName, item.QueuePosition);
        
        }

        #endregion

    }
}
