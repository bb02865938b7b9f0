using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The busy indicator of the XL screens: a progress bar that runs while the screen is busy (shown by the
    /// screen while its controller's ViewBusy is set).
    /// </summary>
    public class KioskProgressControl : ProgressBar
    {
        public KioskProgressControl()
        {
            IsIndeterminate = true;
            Height = 20;
        }
    }
}
