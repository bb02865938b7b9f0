/*
 * Static events let any code announce that a kiosk message window is showing or has closed; each
 * raise method checks for subscribers first and passes a null sender.
 */
using System;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public static class KioskMessageWindowEvents
    {
        public static event EventHandler ShowingMessage;
        public static event EventHandler MessageClosed;

        public static void ShowingWindow()
        {
            if (ShowingMessage!=null)
                ShowingMessage(null, EventArgs.Empty);
        }

        public static void ClosedWindow()
        {
            if (MessageClosed!= null)
                MessageClosed(null, EventArgs.Empty);
        }
    }
}
