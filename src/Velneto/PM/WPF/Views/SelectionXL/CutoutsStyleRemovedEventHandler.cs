namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Raised by a collage background style popup (IBackgroundStyle.CutoutsStyleRemoved) when the clear style is chosen.
    /// </summary>
    public delegate void CutoutsStyleRemovedEventHandler();
}
