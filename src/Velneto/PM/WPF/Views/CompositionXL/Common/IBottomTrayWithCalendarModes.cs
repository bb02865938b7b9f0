namespace Velneto.PM.WPF.Views.CompositionXL.Common
{
    /// <summary>
    /// Marks a composition controller whose bottom tray offers the calendar's modes (the calendar composition's
    /// pages and pictures trays, and its grid background and grid style trays) besides the modes of
    /// IBottomTrayWithModesContent; the tray hands the tapped mode to the controller's own view interface
    /// (FormCalendarComposition.IController).
    /// </summary>
    public interface IBottomTrayWithCalendarModes
    {
    }
}
