namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// used by a hole to keep track of images that are meaningfully important
    /// to a project.
    /// </summary>
    public interface IProductInputImage : IEditImage
    {
        /// <summary>
        /// get the value of an attribute 
        /// </summary>
        /// <param name="keyname">the key used to save the attribute</param>
        /// <returns>the saved object.</returns>
        object GetAttribute(string keyname);

        /// <summary>
        /// Each time a layout out is made the createuniqueid call should be made
        /// before making the first call of the output. the id should be already
        /// unique but this will allow caches to flush data they are not using.
        /// </summary>
        string UniqueID { get; }

    }
}
