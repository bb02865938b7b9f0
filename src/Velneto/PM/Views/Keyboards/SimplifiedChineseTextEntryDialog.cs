using System.Drawing;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The Simplified Chinese (Pinyin IME) text entry dialog of the classic screens: the IME dialog with the
	/// Latin keys the Pinyin input method composes from and the Simplified Chinese IME (locale 00000804).
	/// </summary>
	public class SimplifiedChineseTextEntryDialog : IMETextEntryBase
	{
		public SimplifiedChineseTextEntryDialog()
		{
			IMEtextLine1.Font = new Font("SimSun", 10);
			IMEtextLine2.Font = new Font("SimSun", 10);
			IMEtextLine3.Font = new Font("SimSun", 10);
			setStdLower(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
			setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\"  ZXCVBNM<>?");
			setExtLower(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
			setExtUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\"  ZXCVBNM<>? ");
			setShowAltGr(false);
			setIMECode("00000804");
		}
	}
}
