namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// TnType enum describes the type of the thumbnail
    /// </summary>
    public enum TnType
    {
        /// <summary>
        /// A thumbnail we don't know yet
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// a product thubnail
        /// </summary>
        PRODUCT,

        /// <summary>
        /// A video thumbnail
        /// </summary>
        VIDEO,

        /// <summary>
        /// A folder thumbnail
        /// </summary>
        FOLDER,

        Product = PRODUCT,
        Video = VIDEO
    }
}
