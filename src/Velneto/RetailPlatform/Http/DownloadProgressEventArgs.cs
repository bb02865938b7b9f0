namespace Velneto.RetailPlatform.Http
{
    using System;

    /// <summary>
    /// Provides data for download progress events.
    /// </summary>
    public class DownloadProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadProgressEventArgs" /> class.
        /// </summary>
        /// <param name="remoteFile">Lastest file added to downloaded files collection.</param>
        /// <param name="queueProgress">Our estimate of how far we are in downloading all files.</param>
        /// <param name="queueTotal">The total count of files to download.</param>
        public DownloadProgressEventArgs(IRemoteFile remoteFile, int queueProgress, int queueTotal)
        {
            RemoteFile = remoteFile;
            QueueProgress = queueProgress;
            QueueTotal = queueTotal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadProgressEventArgs" /> class.
        /// </summary>
        /// <param name="remoteFile">Lastest file added to downloaded files collection.</param>
        /// <param name="queueProgress">Our estimate of how far we are in downloading all files.</param>
        /// <param name="queueTotal">The total count of files to download.</param>
        /// <param name="error">Exception that was raised during the download.</param>
        public DownloadProgressEventArgs(IRemoteFile remoteFile, int queueProgress, int queueTotal, Exception error)
        {
            RemoteFile = remoteFile;
            QueueProgress = queueProgress;
            QueueTotal = queueTotal;
            Error = error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadProgressEventArgs" /> class.
        /// </summary>
        /// <param name="remoteFile">Lastest file added to downloaded files collection.</param>
        /// <param name="queueProgress">Our estimate of how far we are in downloading all files.</param>
        /// <param name="queueTotal">The total count of files to download.</param>
        /// <param name="fileProgress">Our estimate of how far we are in downloading the file.</param>
        /// <param name="fileTotal">The maximum possible value of the FileProgress property.</param>
        /// <param name="error">Exception that was raised during the download.</param>
        public DownloadProgressEventArgs(IRemoteFile remoteFile, int queueProgress, int queueTotal, int? fileProgress, int? fileTotal, Exception error)
        {
            RemoteFile = remoteFile;
            QueueProgress = queueProgress;
            QueueTotal = queueTotal;
            FileProgress = fileProgress;
            FileTotal = fileTotal;
            Error = error;
        }

        /// <summary>
        /// Gets the remote file.
        /// </summary>
        /// <value>The remote file.</value>
        public IRemoteFile RemoteFile { get; private set; }

        /// <summary>
        /// Gets the queue progress.
        /// </summary>
        /// <value>The queue progress.</value>
        public int QueueProgress { get; private set; }

        /// <summary>
        /// Gets the queue total.
        /// </summary>
        /// <value>The queue total.</value>
        public int QueueTotal { get; private set; }

        /// <summary>
        /// Gets the file progress.
        /// </summary>
        /// <value>The file progress.</value>
        public int? FileProgress { get; private set; }

        /// <summary>
        /// Gets the file total.
        /// </summary>
        /// <value>The file total.</value>
        public int? FileTotal { get; private set; }

        /// <summary>
        /// Gets the file download error exception.
        /// </summary>
        /// <value>The error exception.</value>
        public Exception Error { get; private set; }
    }
}
