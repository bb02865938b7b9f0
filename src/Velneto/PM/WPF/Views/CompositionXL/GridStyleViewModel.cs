namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A style of the calendar grid in the calendar composition page's grid style tray (FormCalendarComposition.IController.GridStyleTapped).
    /// The page only hands it on; it gets members when a caller uses them.
    /// </summary>
    public class GridStyleViewModel
    {
    }
}
