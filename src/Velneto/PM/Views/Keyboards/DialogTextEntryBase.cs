namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The text entry dialog of the classic (non-XL) screens: the XL dialog's lines, keys and behaviour
	/// (DialogTextEntryBaseXL), under the name the classic language dialogs derive from.
	/// </summary>
	public class DialogTextEntryBase : DialogTextEntryBaseXL
	{
		/// <summary>
		/// The XL dialog's keys (1920x720 with the space bar; not the classic dialogs' designer size, maxLengthUpper x 578)
		/// at the classic 1024x768 screen's 990x335 under (17, 433), where the XL dialog opens.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			ClientSize = new System.Drawing.Size(1920, 720);
			Scale(new System.Drawing.SizeF(990f / 1920, 335f / 720));
			base.OnLoad(e);
		}
	}
}
