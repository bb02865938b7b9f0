using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public class ScreenPositionHelperWpf
    {
        public static bool SetScreenPosition(System.Windows.Window form)
        {
            bool flag = false;

            bool screenPositionConfigured = Cfg.GetBool(
                "Startup", "ScreenPositionEnabled", false);

            int screenIndex = Cfg.GetInt(
                "Startup", "ScreenPositionIndex", 0);

            System.Windows.Forms.Screen[] allScreens = System.Windows.Forms.Screen.AllScreens;

            if (screenPositionConfigured
                && allScreens != null
                && (allScreens.Length > 1 && screenIndex > -1 && screenIndex < allScreens.Length))
            {
                form.Left = allScreens[screenIndex].Bounds.Left;
                form.Top = allScreens[screenIndex].Bounds.Top;

                flag = true;
            }
            return flag;
        }

        public static bool ReallyCenterToScreen(System.Windows.Window window)
        {
            bool flag = false;

            bool screenPositionConfigured = Cfg.GetBool(
                "Startup", "ScreenPositionEnabled", false);

            int screenIndex = Cfg.GetInt(
                "Startup", "ScreenPositionIndex", 0);

            var screens = System.Windows.Forms.Screen.AllScreens;

            if (screenPositionConfigured
                && screens != null
                && (screens.Length > 1 && screenIndex > -1 && screenIndex < screens.Length))
            {
                var targetScreen = screens[screenIndex].WorkingArea;

                window.Left = Math.Max(targetScreen.X, targetScreen.X + ((targetScreen.Width - window.Width) / 2));
                window.Top = Math.Max(targetScreen.Y, targetScreen.Y + ((targetScreen.Height - window.Height) / 2));

                flag = true;
            }
            return flag;
        }

    }
}
