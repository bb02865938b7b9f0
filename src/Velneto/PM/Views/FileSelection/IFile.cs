namespace Velneto.PM.Views.FileSelection
{
    /// <summary>The state of the copy of a chosen file at full resolution (where the upload takes it from).</summary>
    public enum DownloadStatus
    {
        NotStarted,
        InProgress,
        Success,
        Failure
    }

    /// <summary>A file the customer can choose on the file selection screen.</summary>
    public interface IFile
    {
        /// <summary>The file's path on its drive (or its name at its online source).</summary>
        string FullName { get; }

        /// <summary>The name shown under the file's thumbnail.</summary>
        string DisplayText { get; }

        /// <summary>Where the full-resolution copy of the file is (what is uploaded).</summary>
        string HighResolutionFileName { get; }

        DownloadStatus HighResolutionDownloadStatus { get; }
    }
}
