using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Marks a window or control that automated testing treats as a top-level kiosk window.
	/// </summary>
	public interface ITopLevelKioskWindow
	{
	}
}
