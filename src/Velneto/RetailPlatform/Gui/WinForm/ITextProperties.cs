using System;
using System.Drawing;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// The text properties a kiosk control draws its text with (see GuiUtils.DrawText).
	/// </summary>
	public interface ITextProperties
	{
		string TextDatabaseKey { get; set; }
		TextCategory TextFontCategory { get; set; }
		int TextOpacity { get; set; }
		StringTrimming TextTrimming { get; set; }
		bool TextUseParentText { get; set; }
		int TextMargin { get; set; }
		bool TextAlignLocked { get; set; }
		string TextColorKey { get; set; }
		string TextLangLoaded { get; set; }
		string TextLoaded { get; set; }
		Font TextFont { get; set; }
		ContentAlignment TextAlign { get; set; }
	}
}
