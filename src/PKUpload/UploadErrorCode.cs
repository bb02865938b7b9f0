/*
 * Outcome codes for an upload, with OK as 0 and Unknown as 99.
 */
namespace PKUpload
{
    public enum UploadErrorCode
    {
        OK = 0,
        BadInput = 1,
        ErrorConnecting = 2,
        ErrorUploading = 3,
        Unknown = 99
    }
}
