namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The colour filters of the multi-panel composition's filter tray: the picture as it is, black and white, sepia.
    /// </summary>
    public enum MultiPanelFilters
    {
        Color,
        BlackAndWhite,
        Sepia,
    }
}
