using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;

namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// Upload a file via an HTTP form-data stream.
    /// </summary>
    public class HttpFileUploader : IUploadFile, IUpload, IUploadChunks
    {
        #region Inner Classes
        /// <summary>
        /// Representation of the status of an upload.
        /// </summary>
        public enum UploadStatus
        {
            /// <summary>
            /// Upload is in progress.
            /// </summary>
            UploadInProgress,

            /// <summary>
            /// File has been uploaded successfully.
            /// </summary>
            UploadSuccessful,

            /// <summary>
            /// File upload failed with an exception.
            /// </summary>
            UploadFailedWithException,

            /// <summary>
            /// Specified file to upload was not found.
            /// </summary>
            FileToUploadNotFound
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public HttpFileUploader()
        {
            Headers = new NameValueCollection();
            ChunkSizeBytes = -1;
        }
        #endregion

        #region Events
        /// <summary>
        /// Track the upload progress, basically an update text box as the file gets uploaded
        /// </summary>
        public event Action<object, long, long> UploadProgress
        {
            add
            {
                Action<object, long, long> comparand,
                    target,
                    start = _uploadProgress;
                do
                {
                    comparand = start;
                    target = (Action<object, long, long>)Delegate.Combine(comparand, value);
                    start = Interlocked.CompareExchange(ref _uploadProgress, target, comparand);
                }
                while (start != comparand);
            }
            remove
            {
                Action<object, long, long> comparand,
                    target,
                    start = _uploadProgress;
                do
                {
                    comparand = start;
                    target = (Action<object, long, long>)Delegate.Remove(comparand, value);
                    start = Interlocked.CompareExchange(ref _uploadProgress, target, comparand);
                }
                while (start != comparand);
            }
        }

        /// <summary>
        /// Track the end of the upload, use this to let the user know what happened in the
        /// upload/did it complete
        /// </summary>
        public event Action<object, HttpFileUploader.UploadStatus, Exception> UploadedEnded
        {
            add
            {
                Action<object, HttpFileUploader.UploadStatus, Exception> comparand,
                    target,
                    start = _uploadEnded;
                do
                {
                    comparand = start;
                    target = (Action<object, HttpFileUploader.UploadStatus, Exception>)Delegate.Combine(comparand, value);
                    start = Interlocked.CompareExchange(ref _uploadEnded, target, comparand);
                }
                while (start != comparand);
            }
            remove
            {
                Action<object, HttpFileUploader.UploadStatus, Exception> comparand,
                    target,
                    start = _uploadEnded;
                do
                {
                    comparand = start;
                    target = (Action<object, HttpFileUploader.UploadStatus, Exception>)Delegate.Remove(comparand, value);
                    start = Interlocked.CompareExchange(ref _uploadEnded, target, comparand);
                }
                while (start != comparand);
            }
        }
        #endregion

        #region Variables
        private string _fileName;
        private long _bytesUploaded;
        private bool _isUploadEndedRaised;
        private Action<object, long, long> _uploadProgress;
        private Action<object, HttpFileUploader.UploadStatus, Exception> _uploadEnded;
        private object _lock = new object();
        #endregion

        #region Properties
        /// <summary>
        /// Keeps track of the number of bytes uploaded.
        /// </summary>
        public long StreamBytesUploaded
        {
            get
            {
                lock (_lock)
                {
                    return _bytesUploaded;
                }
            }
            private set
            {
                lock (_lock)
                {
                    _bytesUploaded = value;
                }
            }
        }

        /// <summary>
        /// Tracks the total bytes to be uploaded.
        /// </summary>
        public long TotalStreamBytes { get; private set; }

        /// <summary>
        /// Possible headers to send with the file upload.
        /// </summary>
        public NameValueCollection Headers { get; protected set; }

        /// <summary>
        /// MIME type of the file being uploaded.
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Custom Content ID needed for some server providers
        /// </summary>
        public string ContentID { get; set; }
        #endregion

        #region IUploadFile Methods
        /// <summary>
        /// Upload a file via an HTTP form-data stream.
        /// </summary>
        /// <param name="url">Where the file is being sent to.</param>
        /// <param name="fileName">File to upload.</param>
        public void BeginUploadFile(Uri url, string fileName)
        {
            ThreadPool.QueueUserWorkItem((notUsed) =>
                {
                    _fileName = fileName;

                    if (false == File.Exists(fileName))
                    {
                        RaiseUploadEnded(this, UploadStatus.FileToUploadNotFound, null);
                        return;
                    }

                    FileInfo fileInfo = new FileInfo(fileName);
                    FileStream fileStream = null;

                    try
                    {
                        fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
                        Upload(url, fileStream, fileInfo.Length);
                    }
                    catch (Exception e)
                    {
                        RaiseUploadEnded(this, UploadStatus.UploadFailedWithException, e);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            try
                            {
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                            catch (Exception) { /* ignore */ }
                        }
                    }
                }
            );
        }
        #endregion

        #region IUpload Methods
        /// <summary>
        /// Upload an input stream by HTTP.
        /// </summary>
        /// <param name="destination">The URL of where to upload the file or stream.</param>
        /// <param name="source">Content to upload.</param>
        /// <param name="sourceStreamLength">The length of the input stream being uploaded.</param>
        protected void Upload(Uri destination, Stream source, long sourceStreamLength)
        {
            TotalStreamBytes = sourceStreamLength;

            if (1 > ChunkSizeBytes)
            {
                FormData form = new FormData();
                Exception processException = null;

                try
                {
                    // add the user's headers
                    for (int i = 0; i < Headers.AllKeys.Length; ++i)
                    {
                        var key = Headers.AllKeys[i];
                        var val = Headers[i];
                        form.RequestHeaders[key] = val;
                    }

                    var fileContent = new FileFormDataContent(MimeType, "file", _fileName, false)
                    {
                        ContentID = ContentID
                    };
                    fileContent.ProgressCallback = (contentBytesUploaded, totalContentBytes, streamBytesUploaded, totalStreamBytes) => 
                        RaiseUploadProgress(fileContent, streamBytesUploaded.GetValueOrDefault(), totalStreamBytes.GetValueOrDefault());

                    form.Contents.Add(fileContent);

                    form.Upload(destination);
                }
                catch (Exception e)
                {
                    processException = e;
                }

                RaiseUploadEnded(form, ((processException == null) ? UploadStatus.UploadSuccessful : UploadStatus.UploadFailedWithException), processException);
            }
            else // upload in chunks
            {
                // calculate the number of chunks we have to upload
                long tempStreamLength = 0;
                int totalChunks = 0;
                while (tempStreamLength < sourceStreamLength)
                {
                    tempStreamLength += ChunkSizeBytes;
                    ++totalChunks;
                }

                // track the total bytes uploaded across all chunks
                long bytesUploaded = 0;

                for (int i = 0; i < totalChunks; ++i)
                {
                    // keep track of the bytes uploaded for all chunk uploads
                    Action<object, long, long> trackBytesProgress = (sender, chunkStreamBytesUploaded, chunkTotalStreamBytes) =>
                    {
                        bytesUploaded += chunkStreamBytesUploaded;
                        RaiseUploadProgress(sender, bytesUploaded, TotalStreamBytes);
                    };

                    UploadChunk(destination, source, i, totalChunks, trackBytesProgress);
                }
            }
        }

        /// <summary>
        /// Upload a chunk of a file to the server.
        /// </summary>
        /// <param name="url">The URL of where to upload the chunk to.</param>
        /// <param name="data">Chunk data of the file.</param>
        /// <param name="chunkIndex">The index of the chunk in the file.</param>
        /// <param name="totalChunks">The total number of chunks in the file that will be uploaded (used by chunk servers).</param>
        protected virtual void UploadChunk(Uri url, Stream data, int chunkIndex, int totalChunks, Action<object, long, long> progressCallback)
        {
            FormData fd = new FormData();
            Exception err = null;

            try
            {
                // add the user's headers
                for (int i = 0; i < Headers.AllKeys.Length; ++i)
                {
                    var key = Headers.AllKeys[i];
                    var val = Headers[i];
                    fd.RequestHeaders[key] = val;
                }

                var uploadName = new FormDataContent("name", Path.GetFileName(_fileName));
                var chunkKeyValue = new FormDataContent("chunk", chunkIndex.ToString());
                var chunksKeyValue = new FormDataContent("chunks", totalChunks.ToString());

                var fileContent = new FileChunkFormDataContent(MimeType, "file", _fileName, (FileStream)data, false)
                {
                    ContentID = ContentID,
                    ChunkStartIndex = (long)chunkIndex * ChunkSizeBytes,
                    MaximumChunkSizeBytes = ChunkSizeBytes
                };
                fileContent.ProgressCallback = (contentBytesUploaded, totalContentBytes, streamBytesUploaded, totalStreamBytes) => 
                {
                    try
                    {
                        // track the number of bytes uploaded
                        StreamBytesUploaded = (StreamBytesUploaded + streamBytesUploaded).GetValueOrDefault();
                        if (progressCallback != null && streamBytesUploaded.HasValue && totalStreamBytes.HasValue)
                        {
                            progressCallback(fileContent, streamBytesUploaded.GetValueOrDefault(-1), totalStreamBytes.GetValueOrDefault(-1));
                        }
                    }
                    catch { /* Ignore */ }
                };

                fd.Contents.Add(uploadName);
                fd.Contents.Add(chunkKeyValue);
                fd.Contents.Add(chunksKeyValue);
                fd.Contents.Add(fileContent);

                fd.Upload(url);

                // if this is the last chunk uploaded, let the system know the upload ended
                if (chunkIndex == totalChunks - 1)
                {
                    RaiseUploadEnded(fd, ((err == null) ? UploadStatus.UploadSuccessful : UploadStatus.UploadFailedWithException), err);
                }
            }
            catch (Exception e)
            {
                err = e;
                throw;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Called to raise the UploadProgress event.
        /// </summary>
        /// <param name="sender">Who's raising the event, typically 'this'</param>
        /// <param name="bytesUploaded">How many bytes have been uploaded so far.</param>
        /// <param name="totalBytes">How many total bytes are there to upload.</param>
        protected void RaiseUploadProgress(object sender, long bytesUploaded, long totalBytes)
        {
            if (_uploadProgress == null)
                return;

            var items = _uploadProgress.GetInvocationList();
            foreach (Action<object, long, long> item in items)
            {
                try
                {
                    item.Invoke(sender, bytesUploaded, totalBytes);
                }
                catch (Exception) { /*ignore */}
            }
        }

        /// <summary>
        /// This method raises the UploadEnded event and is used externally or internally.
        /// </summary>
        /// <param name="sender">Who's raising the event, typically 'this'</param>
        /// <param name="status">Indication to the user of the ending condition.</param>
        /// <param name="err">Exception information if Status is FileUploadFailedWithException.</param>
        protected void RaiseUploadEnded(object sender, HttpFileUploader.UploadStatus status, Exception err)
        {
            if (true == _isUploadEndedRaised)
                return;
            _isUploadEndedRaised = true;

            if (_uploadEnded == null)
                return;

            var items = _uploadEnded.GetInvocationList();
            foreach (Action<object, HttpFileUploader.UploadStatus, Exception> item in items)
            {
                try
                {
                    item.Invoke(sender, status, err);
                }
                catch (Exception) { /*ignore */}
            }
        }
        #endregion

        #region Chunk Uploader
        /// <summary>
        /// Specifies the size of each file chunk to upload in bytes
        /// </summary>
        public int ChunkSizeBytes { get; set; }

        /// <summary>
        /// Stores the total chunks uploaded for this upload operation
        /// </summary>
        public int ChunksUploaded { get; private set; }
        #endregion
    }
}
