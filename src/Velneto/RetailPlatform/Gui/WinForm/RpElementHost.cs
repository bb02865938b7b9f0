using System.Windows.Forms.Integration;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// The kiosk's host of a WPF control (its Child) on a WinForms form: the XL screens that show a WPF view
    /// (the thanks video, the mobile input buttons) put it on their form.
    /// </summary>
    public class RpElementHost : ElementHost
    {
    }
}
