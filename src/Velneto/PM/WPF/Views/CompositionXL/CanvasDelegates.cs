namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The canvas composition controller asks its page to turn the canvas crop editor a quarter.
    /// </summary>
    public delegate void RotateCanvasHandler();

    /// <summary>
    /// The canvas composition controller asks its page for the canvas picture and the brushes of its top and left
    /// sides (FrameBitmap, TopWrapBrush, LeftWrapBrush), which the page sets on it from the crop editor.
    /// </summary>
    public delegate void GetCanvasBrushesHandler();
}
