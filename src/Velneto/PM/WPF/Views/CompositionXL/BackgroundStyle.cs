namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The kind of background of a photo book or calendar page: a design of the theme, a texture (with its tint),
    /// or one of the customer's pictures.
    /// </summary>
    public enum BackgroundStyle
    {
        Design,
        Texture,
        Picture,

        // the tray's name of the designs style
        Designs = Design
    }
}
