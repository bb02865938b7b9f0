namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>
    /// Class used to describe file upload operations.
    /// </summary>
    public interface IUploadFileItem : IUploadItem
    {
        /// <summary>
        /// Gets an idientification for the item being uploaded.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets the fully qualified name of the item to upload.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Gets or sets the name of the upload file. This is the named used when Uploaded to remote 
        /// destination.
        /// </summary>
        string UploadFullName { get; set; }
    }
}
