/*
 * Lists remote file states stored in one byte; Pending, being first, is the default value.
 */
namespace Velneto.RetailPlatform.Http
{
    public enum RemoteFileStatus : byte
    {
        Pending,
        InProgress,
        Downloaded,
        Canceled,
        Error,
    }
}
