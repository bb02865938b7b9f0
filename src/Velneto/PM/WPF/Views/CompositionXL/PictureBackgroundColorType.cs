namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The colour treatment of a picture used as a page background: none chosen, the picture's own colours, soft
    /// colour, black and white, sepia, or a custom tint of the tint palette.
    /// </summary>
    public enum PictureBackgroundColorType
    {
        None,
        Original,
        SoftColor,
        BW,
        Sepia,
        Tint,

        // the page helpers' name of the custom tint
        CustomTint = Tint
    }
}
