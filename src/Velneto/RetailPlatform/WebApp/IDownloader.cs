namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>
    /// Interface that defines methods required for a class that downloads a file from a URL.
    /// </summary>
    public interface IDownloader
    {
        /// <summary>
        /// Sets the web app SDK.
        /// </summary>
        /// <value>The SDK.</value>
        IWebAppSdk Sdk { set; }

        /// <summary>
        /// Downloads the specified file.
        /// </summary>
        /// <param name="sdk">The web http methods (Get, Post, etc).</param>
        /// <param name="downloadUrl">The download URL.</param>
        /// <param name="callback">The callback to call for status of the download.</param>
        void Download(IHttpMethods sdk, string downloadUrl, ProgressCallback callback);
    }
}
