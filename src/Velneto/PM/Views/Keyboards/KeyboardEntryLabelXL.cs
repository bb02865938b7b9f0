namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// A text line of the XL text entry dialogs: the KeyboardEntryLabel, drawn bright while it is the line typed into.
	/// </summary>
	public class KeyboardEntryLabelXL : KeyboardEntryLabel
	{
	}
}
