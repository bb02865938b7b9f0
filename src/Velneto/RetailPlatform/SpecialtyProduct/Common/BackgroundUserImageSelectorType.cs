namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// This enum defines ways to select where to look for background user image.
    /// The behavior also depends on settings in the part
    /// </summary>
    public enum BackgroundUserImageSelectorType
    {
        /// <summary>
        /// Disable background user image
        /// </summary>
        None,


        /// <summary>
        /// As far as this part is concerned, use user supplied image
        /// </summary>
        User,

        /// <summary>
        /// As far as this part is concerned, select one of the part images, using some scheme
        /// </summary>
        Part,

        /// <summary>
        /// As far as this part is concerned, select one of the product images, using some scheme
        /// </summary>
        Product
    }
}
