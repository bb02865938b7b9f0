/*
 * Pairs a remote file with a caller-supplied State object of type T.
 */
namespace Velneto.RetailPlatform.Http
{
    public class RemoteFile<T> : RemoteFile, IRemoteFile<T>
    {
        public T State { get; set; }
    }
}
