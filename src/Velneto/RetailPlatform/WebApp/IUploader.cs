namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>
    /// Interface that defines methods required for a class that uploads a list of files.
    /// </summary>
    public interface IUploader
    {
        /// <summary>
        /// Uploads the specified files.
        /// </summary>
        /// <param name="sdk">The web http methods (Get, Post, etc).</param>
        /// <param name="uploadUrl">The upload URL.</param>
        /// <param name="callback">The callback to call for status of the uploads.</param>
        void Upload(IHttpMethods sdk, string uploadUrl, ProgressCallback callback);

        /// <summary>
        /// Stops the upload.
        /// </summary>
        void StopUpload();
    }
}
