using System.Drawing;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The Polish keyboard control (the Polish programmer layout of pl_PLLocale): the standard keys, and
	/// the Polish letters ą ć ę ł ń ó ś ź ż under the alt (AltGr) key on their Latin letters.
	/// </summary>
	public class PolishKeyboardControlXL : KeyboardControlBaseXL
	{
		public PolishKeyboardControlXL()
		{
			InitializeComponent();
			AltGrVisible = true;
			ExtraButtonVisible = true;
			setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
			setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
			setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß         ");
			setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß         ");
			setAltLower("                 ę     ó     ąś      ł    żźć  ń          ");
			setAltUpper("                 Ę     Ó     ĄŚ      Ł    ŻŹĆ  Ń          ");
			setShiftLower(" 1234567890-=            []\\          ;'         ,./    ° ");
			setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
			setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æªº      ð ");
			setShiftExtUpper(" ©®µ¶€ð¹²³Ð §            ŸŠÞ          ÖØ         Æ±Ž      Ð ");
			setShiftAltLower(" 1234567890-=            []\\          ;'         ,./    ° ");
			setShiftAltUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
			setCapslockToUpper(false);
			Initialize();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			Name = "PolishKeyboardControlXL";
			Size = new Size(1880, 449);
			ResumeLayout(false);
		}
	}
}
