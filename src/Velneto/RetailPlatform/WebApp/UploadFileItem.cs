namespace Velneto.RetailPlatform.WebApp
{
    using System;
    using System.Collections.Specialized;

    /// <summary>
    /// Class used to describe file upload operations.
    /// </summary>
    public class UploadFileItem : IUploadFileItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadFileItem" /> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public UploadFileItem(string filePath)
        {
            this.FullName = filePath;
            this.UploadFullName = filePath;
            this.Headers = new NameValueCollection();
            this.UrlParameters = new NameValueCollection();

            // create an idientifer that can be retrieved within the uploader
            this.Headers["id"] = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Gets headers to include within the upload.
        /// </summary>
        /// <value>The headers.</value>
        public virtual NameValueCollection Headers { get; protected set; }

        /// <summary>
        /// Gets additional parameters to include in the upload url.
        /// </summary>
        public virtual NameValueCollection UrlParameters { get; protected set; }

        /// <summary>
        /// Gets an idientification for the item being uploaded.
        /// </summary>
        public virtual string ID
        {
            get
            {
                return this.Headers["id"];
            }
        }

        /// <summary>
        /// Gets the fully qualified name of the item to upload.
        /// </summary>
        public string FullName { get; protected set; }

        /// <summary>
        /// Gets or sets the name of the upload file. This is the named used when Uploaded to remote 
        /// destination.
        /// </summary>
        public string UploadFullName { get; set; }
    }
}
