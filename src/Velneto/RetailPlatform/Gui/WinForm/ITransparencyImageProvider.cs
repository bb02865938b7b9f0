using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A control whose painted image its transparent children take their background from.
	/// </summary>
	public interface ITransparencyImageProvider
	{
		Image Image { get; }
		event EventHandler ImageChanged;
	}
}
