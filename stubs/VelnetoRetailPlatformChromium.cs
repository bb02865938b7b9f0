// Stand-in for the maker's Chromium browser library (Velneto.RetailPlatform.Chromium: the CefSharp browser panel of
// the kiosk's web screens, its settings and navigation events). There is no browser engine
// here: the panel takes the address it is told to load, shows it as plain text and loads nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Chromium
{
    // a web control: the browser the web screens' controllers drive
    public interface IWebControl
    {
        string Address { get; }
        double ZoomLevel { get; set; }
        void Initialize(BrowserPanelSettings settings);
        void Load(string url);
        void Reload();
    }

    // what a browser panel starts with
    public class BrowserPanelSettings
    {
        public string Address { get; set; }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class AuthenticationEventArgs : EventArgs
    {
    }
}

namespace Velneto.RetailPlatform.Chromium.Winform
{
    // the WinForms browser panel: shows the address it was asked to load
    public class BrowserPanel : UserControl, IWebControl
    {
        public string Address { get; private set; }

        public double ZoomLevel { get; set; }

        public void Initialize(BrowserPanelSettings settings)
        {
            Address = settings == null ? null : settings.Address;
        }

        public void Load(string url)
        {
            Address = url;
            Invalidate();
        }

        public void Reload()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(Address))
            {
                TextRenderer.DrawText(e.Graphics, Address, Font, ClientRectangle, Color.Black, TextFormatFlags.WordBreak);
            }
        }
    }
}
