namespace Velneto.RetailPlatform.WebApp
{
    using System.Collections.Specialized;

    /// <summary>
    /// Base class used to describe file upload.
    /// </summary>
    public interface IUploadItem
    {
        /// <summary>
        /// Gets headers to include within the upload.
        /// </summary>
        /// <value>The headers.</value>
        NameValueCollection Headers { get; }

        /// <summary>
        /// Gets additional parameters to include in the upload url.
        /// </summary>
        NameValueCollection UrlParameters { get; }
    }
}
