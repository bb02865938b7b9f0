namespace Velneto.RetailPlatform.Http
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Downloads remote files to local file sytem.
    /// </summary>
    public interface IDownloadFile
    {
        /// <summary>
        /// Occurs when file download progress changes.
        /// </summary>
        event System.EventHandler<DownloadProgressEventArgs> DownloadProgress;

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        bool IsActive { get; }

        /// <summary>
        /// Gets or sets the queue threads.
        /// </summary>
        /// <value>The queue threads.</value>
        int MaxDownloadThreadCount { set; }

        /// <summary>
        /// Gets downloaded files.
        /// </summary>
        /// <value>The files.</value>
        ReadOnlyCollection<IRemoteFile> Files { get; }

        /// <summary>
        /// LogMessage Delegate to invoke, int=>message severity.
        /// </summary>
        /// <value>The log message delegate.</value>
        MessageHandler Logger { set; }

        /// <summary>
        /// Adds the specified file.
        /// </summary>
        /// <param name="file">The file.</param>
        void Add(IRemoteFile file);

        /// <summary>
        /// Aborts this instance.
        /// </summary>
        void Abort();

    }
}
