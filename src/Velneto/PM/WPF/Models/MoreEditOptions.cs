namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// IDs for all of the available more edit options.
    /// </summary>
    public enum MoreEditOptions
    {
        /// <summary>
        /// Edit Option for Zoom Crop
        /// </summary>
        ZoomCrop,

        /// <summary>
        /// Edit Option for Add Text.
        /// </summary>
        AddText,

        /// <summary>
        /// Edit Option for Color Restore.
        /// </summary>
        ColorRestore,

        /// <summary>
        /// Edit Option for Redeye Reduction.
        /// </summary>
        Redeye,

        /// <summary>
        /// Edit Option for Brightness Contrast.
        /// </summary>
        BrightnessContrast,

        /// <summary>
        /// Edit Option for Adjust Color.
        /// </summary>
        AdjustColor,

        /// <summary>
        /// Edit Option for Removing Red From People Eyes (Peteye Deluxe).
        /// </summary>
        Peteye,

        /// <summary>
        /// Edit Option for Retouch Blemish Removal.
        /// </summary>
        Retouch,
        /// <summary>
        /// Edit Option for Photo Decoration Add Border.
        /// </summary>
        AddBorder
    }
}
