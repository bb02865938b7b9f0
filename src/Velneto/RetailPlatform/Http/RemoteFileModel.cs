namespace Velneto.RetailPlatform.Http
{
    using System;
    using System.IO;

    #region IRemoteFile.cs

    public class RemoteFile : IRemoteFile
    {

        public const string DefaultFileNamePrefix = "DownloadedFile";

        private string _fileName;

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteFile"/> class.
        /// </summary>
        public RemoteFile()
        {
            Status = RemoteFileStatus.Pending;
        }

        #endregion

        #region IRemoteFile

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public Uri Url { get; set; }

        /// <summary>
        /// Gets or sets the download directory.
        /// 
        /// Requried only if FileName property is not set.
        /// </summary>
        /// <value>The download directory.</value>
        public string DownloadDirectory { get; set; }

        /// <summary>
        /// Gets or sets the file name prefix.
        /// 
        /// Prefix for downloaded file name.
        /// Defaults to <see cref="Velneto.RetailPlatform.Http.RemoteFile.DefaultFileNamePrefix"/> value.
        /// </summary>
        /// <value>The file name prefix.</value>
        public virtual string FileNamePrefix { get; set; }

        /// <summary>
        /// Gets or sets the full path and file name.
        /// 
        /// If not set, the <see cref="Velneto.RetailPlatform.Http.RemoteFile.DownloadDirectory"/>
        /// and <see cref="Velneto.RetailPlatform.Http.RemoteFile.FileNamePrefix"/> properties must be set.
        /// </summary>
        /// <value>The name of the file.</value>
        public virtual string FileName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_fileName))
                {
                    string prefix = string.IsNullOrWhiteSpace(FileNamePrefix) ? DefaultFileNamePrefix : FileNamePrefix;
                    string generated = string.Format("{0}_{1}", prefix, DateTime.Now.ToString("yyyy-MM-ddThh~mm~ss.fffzzz")).Replace(':', '~');
                    _fileName = Path.Combine(DownloadDirectory, generated);
                }
                return _fileName;
            }
            set
            { _fileName = value; }
        }

        /// <summary>
        /// Gets or sets the download status.
        /// </summary>
        /// <value>The status of the file download.</value>
        public RemoteFileStatus Status { get; set; }

        #endregion
    }

    /// <summary>
    /// Status of downloaded file on local file system.
    /// </summary>
    public enum RemoteFileStatus
    {
        /// <summary>
        /// File pending download.
        /// </summary>
        Pending,

        /// <summary>
        /// File being downloaded.
        /// </summary>
        InProgress,

        /// <summary>
        /// File has been downloaded.
        /// </summary>
        Downloaded,

        /// <summary>
        /// Download was cancelled.
        /// </summary>
        Canceled,

        /// <summary>
        /// File failed to download.
        /// </summary>
        Error
    }

    #endregion
}
