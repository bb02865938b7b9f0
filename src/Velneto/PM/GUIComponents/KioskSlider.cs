using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The kiosk's slider (the video frame slider of the frame extraction popup): a touch on its track moves the
    /// thumb to that point at once instead of stepping towards it.
    /// </summary>
    public class KioskSlider : Slider
    {
        public KioskSlider()
        {
            IsMoveToPointEnabled = true;
        }
    }
}
