namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface provides the externally visible functionality of the cache data
    /// control.
    /// </summary>
    public interface ICachedDataControl
    {
        #region Default Values
        
        /// <summary>
        /// Gets or sets the maximum number of bitmaps we should have released at once.
        /// </summary>
        /// <value>The maximum images with cached data.</value>
        int MaximumImagesWithCachedData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the images in the collection.
        /// </summary>
        /// <value>The images in the collection.</value>
        int ImagesInTheCollection
        {
            get;
            set;            
        }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        int PageSize
        {
            get;
            set;            
        }

        /// <summary>
        /// Gets or sets the initial pages to prep.
        /// </summary>
        /// <value>The initial pages to prep.</value>
        int InitialPagesToPrep
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the page buffer.
        /// </summary>
        /// <value>The page buffer.</value>
        int PageBuffer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the release frequency.
        /// </summary>
        /// <value>The release frequency.</value>
        int ReleaseFrequency
        {
            get;
            set;
        }
        #endregion
    }
}
