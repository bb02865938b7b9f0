namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The text entry dialog of the classic (non-XL) screens: the XL dialog's lines, keys and behaviour
	/// (DialogTextEntryBaseXL), under the name the classic language dialogs derive from.
	/// </summary>
	public class DialogTextEntryBase : DialogTextEntryBaseXL
	{
	}
}
