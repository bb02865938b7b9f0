namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The multi-panel composition controller asks its page to scroll the layout tray back to its first layout.
    /// </summary>
    public delegate void ScrollLayoutTrayToBeginningHandler();
}
