namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A background of the calendar grid in the calendar composition page's grid background tray
    /// (FormCalendarComposition.IController.GridBackgroundTapped). The page only hands it on; it gets members when a caller uses them.
    /// </summary>
    public class GridBackgroundViewModel
    {
    }
}
