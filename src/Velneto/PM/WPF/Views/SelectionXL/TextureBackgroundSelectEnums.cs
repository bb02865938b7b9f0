namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A styling item - picture colors, tints, patterns.
    /// </summary>
    public enum CollageBackgroundStyle
    {
        /// <summary>
        /// A textured background.
        /// </summary>
        Texture,
        /// <summary>
        /// A background with a specific theme.
        /// </summary>
        Design,
        /// <summary>
        /// A picture background.
        /// </summary>
        Picture
    };
}
