using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A form or control whose children are placed by the coordinates of the current language (see CoordHelper).
	/// </summary>
	public interface ICoordinateLocalizerParent
	{
		string LocalizedCoordsLanguage { get; set; }
		string CoordinateLocalizationName { get; }
	}
}
