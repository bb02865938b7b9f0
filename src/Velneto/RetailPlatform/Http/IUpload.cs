/*
 * Declares upload contracts: progress and end events, byte counts and headers for any upload, and
 * a MIME type, content ID and start call for file uploads. Chunk settings stand apart in an
 * interface that does not extend IUpload.
 */
using System;
using System.Collections.Specialized;

namespace Velneto.RetailPlatform.Http
{
    public interface IUpload
    {
        event Action<object, long, long> UploadProgress;
        event Action<object, HttpFileUploader.UploadStatus, Exception> UploadedEnded;

        long StreamBytesUploaded { get; }
        long TotalStreamBytes { get; }
        NameValueCollection Headers { get; }
    }

    public interface IUploadFile : IUpload
    {
        string MimeType { get; set; }
        string ContentID { get; set; }
        void BeginUploadFile(Uri url, string fileName);
    }

    public interface IUploadChunks
    {
        int ChunkSizeBytes { get; set; }
        int ChunksUploaded { get; }
    }
}
