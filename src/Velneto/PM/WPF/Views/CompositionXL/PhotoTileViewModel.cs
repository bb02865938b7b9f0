namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A tile of the photo tile composition as its form's controller hands it on (DragSelectTile, ScrollTileIntoView).
    /// The screens only hand it on; it gets members when a caller uses them.
    /// </summary>
    public class PhotoTileViewModel
    {
    }
}
