/*
 * Places a WPF window on a screen chosen in the Startup configuration section, either at that
 * screen's top-left corner or centered in its working area. Each method acts only when
 * ScreenPositionEnabled is true, more than one screen exists and ScreenPositionIndex is in range.
 * It returns whether it moved the window. Screen coordinates in pixels are converted to WPF units
 * with GetDipScale.
 */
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
                double scale = GetDipScale();
                // Bounds are in pixels; at 144 DPI the scale is 96/144, so a screen starting at
                // pixel 1920 gives Left 1280.
                form.Left = allScreens[screenIndex].Bounds.Left * scale;
                form.Top = allScreens[screenIndex].Bounds.Top * scale;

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
                // WorkingArea leaves out taskbars and docked toolbars, unlike Bounds.
                var targetScreen = screens[screenIndex].WorkingArea;

                double scale = GetDipScale();
                // An auto-sized window has a Width of NaN, so its rendered ActualWidth is used
                // instead.
                double width = double.IsNaN(window.Width) ? window.ActualWidth : window.Width;
                double height = double.IsNaN(window.Height) ? window.ActualHeight : window.Height;

                // Math.Max keeps a window larger than the working area aligned to its left or top
                // edge. At scale 1, an 800-wide window on an area at X 1920 that is 1920 wide gets
                // Left 2480.
                window.Left = Math.Max(targetScreen.X * scale, targetScreen.X * scale + ((targetScreen.Width * scale - width) / 2));
                window.Top = Math.Max(targetScreen.Y * scale, targetScreen.Y * scale + ((targetScreen.Height * scale - height) / 2));

                flag = true;
            }
            return flag;
        }

        private static double GetDipScale()
        {
            using (var g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                // A DpiX of 120 gives a scale of 0.8; the same horizontal scale is used for both
                // axes.
                return 96.0 / g.DpiX;
            }
        }

    }
}
