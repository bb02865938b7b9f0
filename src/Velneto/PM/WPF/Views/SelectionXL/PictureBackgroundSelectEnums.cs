namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The color treatments that can be applied to a picture background.
    /// </summary>
    public enum CollagePictureBackgroundColorType
    {
        /// <summary>
        /// Original colors.
        /// </summary>
        Original,

        /// <summary>
        /// Softened colors.
        /// </summary>
        SoftColor,

        /// <summary>
        /// Black and white.
        /// </summary>
        BW,

        /// <summary>
        /// Sepia.
        /// </summary>
        Sepia,

        /// <summary>
        /// A custom tint.
        /// </summary>
        Custom
    };
}
