namespace Velneto.RetailPlatform.WebApp
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// The web http methods.
    /// </summary>
    public interface IHttpMethods
    {
        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse Get(UriBuilder url);

        /// <summary>
        /// The post.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse Post(UriBuilder url, string data);

        /// <summary>
        /// The post.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="file">The file.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        [Obsolete("Replaced with the use of IUploadItems.")]
        ApiResponse Post(UriBuilder url, FileInfo file);

        /// <summary>
        /// The post.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="file">The file.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        [Obsolete("Replaced with the use of IUploadItems.")]
        ApiResponse Post(UriBuilder url, FileInfo file, Action<FileInfo, UploadProgressChangedEventArgs> progressCallback);

        /// <summary>
        /// The post.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="item">The file item to post.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <returns>The <see cref="ApiResponse" />.</returns>
        ApiResponse Post(UriBuilder url, IUploadItem item, Action<IUploadItem, UploadProgressChangedEventArgs> progressCallback);

        /// <summary>
        /// The put.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse Put(UriBuilder url, string data);

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse Delete(UriBuilder url);
    }
}
