namespace Velneto.PM.WPF.Views.CompositionXL.Common
{
    /// <summary>
    /// Marks a composition controller whose bottom tray shows mode buttons (e.g. the photo book's pages or
    /// pictures, the calendar's modes) besides the picture tray of IBottomTrayContent; the tray's mode buttons
    /// hand the tapped mode to the controller's own view interface.
    /// </summary>
    public interface IBottomTrayWithModesContent
    {
    }
}
