/*
 * Describes a remote file by its URL, download directory, file name and status; the generic form
 * also carries caller-defined state.
 */
using System;

namespace Velneto.RetailPlatform.Http
{
    public interface IRemoteFile
    {
        Uri Url { get; }
        string DownloadDirectory { get; }
        /// <summary>
        /// Set-only, so callers can assign a prefix but never read it back through this interface.
        /// </summary>
        string FileNamePrefix { set; }
        string FileName { get; }
        RemoteFileStatus Status { get; }
    }

    public interface IRemoteFile<T> : IRemoteFile
    {
        T State { get; set; }
    }
}
