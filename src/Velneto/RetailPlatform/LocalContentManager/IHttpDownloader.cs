/*
 * Contract for saving a URL's content to a local path.
 */
namespace Velneto.RetailPlatform.LocalContentManager
{
    public interface IHttpDownloader
    {
        void DownloadFile(string url, string path);
    }
}
