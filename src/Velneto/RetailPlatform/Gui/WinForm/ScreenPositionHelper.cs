using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Places a window on the kiosk's configured screen (Cfg Startup ScreenPositionEnabled / ScreenPositionIndex)
	/// when the kiosk has more than one: the WinForms side of ScreenPositionHelperWpf.
	/// </summary>
	public class ScreenPositionHelper
	{
		private static Screen ConfiguredScreen()
		{
			bool screenPositionConfigured = Cfg.GetBool("Startup", "ScreenPositionEnabled", false);
			int screenIndex = Cfg.GetInt("Startup", "ScreenPositionIndex", 0);
			Screen[] allScreens = Screen.AllScreens;

			if (screenPositionConfigured && allScreens != null
				&& allScreens.Length > 1 && screenIndex > -1 && screenIndex < allScreens.Length)
			{
				return allScreens[screenIndex];
			}
			return null;
		}

		/// <summary>
		/// True when the kiosk shows its windows on a configured screen of several.
		/// </summary>
		public static bool IsDualScreen()
		{
			return ConfiguredScreen() != null;
		}

		/// <summary>
		/// Moves the form, placed for the primary screen, by the offset of the configured screen.
		/// </summary>
		public static bool ShiftScreenPosition(Form form)
		{
			Screen screen = ConfiguredScreen();
			if (screen == null)
				return false;

			form.StartPosition = FormStartPosition.Manual;
			form.Left += screen.Bounds.Left - Screen.PrimaryScreen.Bounds.Left;
			form.Top += screen.Bounds.Top - Screen.PrimaryScreen.Bounds.Top;
			return true;
		}

		/// <summary>
		/// Centers the form on the configured screen.
		/// </summary>
		public static bool ReallyCenterToScreen(Form form)
		{
			Screen screen = ConfiguredScreen();
			if (screen == null)
				return false;

			System.Drawing.Rectangle area = screen.WorkingArea;
			form.StartPosition = FormStartPosition.Manual;
			form.Left = Math.Max(area.X, area.X + (area.Width - form.Width) / 2);
			form.Top = Math.Max(area.Y, area.Y + (area.Height - form.Height) / 2);
			return true;
		}
	}
}
