/*
 * Extends remote content with a settable local path, which RemoteFile generates when left blank.
 */
namespace Velneto.RetailPlatform.Http
{
    public interface IRemoteFile : IRemoteContent
    {
        string FileName { get; set; }
    }
}
