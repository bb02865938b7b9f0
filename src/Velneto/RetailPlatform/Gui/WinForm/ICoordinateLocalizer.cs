using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A form that places its own controls by the coordinates of the current language (see CoordHelper).
	/// </summary>
	public interface ICoordinateLocalizer
	{
		string CoordinateLocalizationName { get; }
		void LocalizeCoords();
	}
}
