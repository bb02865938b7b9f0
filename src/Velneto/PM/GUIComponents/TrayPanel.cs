using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A tray of the XL composition and selection screens (edits, crop, layouts, filters, the bottom trays): it
    /// holds the tray's content, which the screen sets or swaps (Content).
    /// </summary>
    public class TrayPanel : ContentControl
    {
    }
}
