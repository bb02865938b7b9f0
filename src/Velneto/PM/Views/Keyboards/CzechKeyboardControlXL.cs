/*
 * Builds a Czech on-screen keyboard. The constructor turns on the AltGr and extra buttons and
 * gives the base class one layout string for each of twelve key modes: standard, extended, Alt and
 * Shift combinations, in lower and upper case. It then calls Initialize.
 */
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Keyboards
{
	public class CzechKeyboardControlXL : KeyboardControlBaseXL
	{
		public CzechKeyboardControlXL()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			AltGrVisible = true;
			ExtraButtonVisible = true;

			// The spaces are part of each layout string and are passed on unchanged, so inserting
			// or removing a character shifts every character after it.
			setStdLower(		"               qwertyuiop    asdfghjkl    zxcvbnm          ");
			setStdUpper(		"               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");
			setExtLower(		"               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
			setExtUpper(		"               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
			setAltLower(		"                  €ĎŤŇ           ďťň                        ");
			setAltUpper(		"                  €ĎŤŇ           ďťň                        ");
			setShiftAltLower(	" +ěščřžýáíé=´            ú)           ů§         ?:-         ");
			setShiftAltUpper(	"  ĚŠČŘŽÝÁÍÉ%             /(           Ů           ×÷_         ");
			setShiftLower(		" 1234567890-=            []\\          ;'         ,./    ö ");
			setShiftUpper(		" !@#$%^&*()_+            {}|          :\"         <>?    Ö   ");
			setShiftExtLower(	" ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         æª°    º  ");
			setShiftExtUpper(	" ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         Æ±Ž       ");

			// Initialize is the last step, called once all twelve layout strings are in place.
			Initialize();
		}

		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CzechKeyboardControlXL
			// 
			this.Name = "CzechKeyboardControlXL";
			this.ResumeLayout(false);		

		}
	}
}
