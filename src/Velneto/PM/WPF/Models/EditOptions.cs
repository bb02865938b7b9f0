namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// Enum values for all of the available edit options.
    /// </summary>
    public enum EditOptions
    {
        /// <summary>
        /// Value used for an invalid edit button.
        /// </summary>
        None,
 
        /// <summary>
        /// Edit Option Enhance
        /// </summary>
        Enhance,

        /// <summary>
        /// Edit Option for Rotate Picture
        /// </summary>
        RotatePicture,

        /// <summary>
        /// Edit Option for Rotate Frame
        /// </summary>
        RotateFrame,

        /// <summary>
        /// Edit Option for Color Effects
        /// </summary>
        ColorEffects,
      
        /// <summary>
        /// Edit Option for More Edits
        /// </summary>
        MoreEdits,

        /// <summary>
        /// Edit Option for FullImageCrop
        /// </summary>
        FullImageCrop,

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
        AddBorder,
        /// <summary>
        /// Create a copy of the product.
        /// </summary>
        MakeCopy,
        /// <summary>
        /// Split a copy of the product
        /// </summary>
        DoublePrints,

        // the spellings of the XL selection screen's edit control helper (224)
        ColorEffect = ColorEffects,
        ToggleCrop = FullImageCrop,
        ClockWise = RotatePicture,
        AdjColor = AdjustColor,
        BriCon = BrightnessContrast,
        ColorRest = ColorRestore,
    }
}
