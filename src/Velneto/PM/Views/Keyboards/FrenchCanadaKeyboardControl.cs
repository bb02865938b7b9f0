/*
 * Builds an on-screen keyboard for French as used in Canada on top of KeyboardControlBase. The
 * constructor turns on the AltGr key and both extra buttons, passes twelve character strings to
 * the base class (a lower and an upper one for each of the Std, Ext, Alt, ShiftAlt, Shift and
 * ShiftExt sets) and only then calls Initialize().
 */
using System.ComponentModel;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for FrenchCanadaKeyboardControl.
	/// </summary>
	public class FrenchCanadaKeyboardControl : KeyboardControlBase
	{
		public FrenchCanadaKeyboardControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		    // The visibility flags and all twelve strings are set before Initialize() runs, so
		    // Initialize sees them when it executes.
		    AltGrVisible = true;
		    ExtraButtonVisible = true;
		    ExtraSecondButtonVisible = true;
		    // In the StdLower and StdUpper strings each letter and its capital sit in the same
		    // column, e.g. q and Q, so the two rows differ only in case.
		    setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm          ");
		    setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");
		    setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
		    setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
		    setAltLower("                  €                                         ");
		    setAltUpper("                  €                                         ");
		    setShiftAltLower("                          )            §         ?:-         ");
		    setShiftAltUpper("                         /(                       ×÷_         ");
		    setShiftLower(" 1234567890-=            []\\          ;'         ,./    «»");
		    setShiftUpper(" !\"/$%?&*()_+            ^\"¨          :\"         <>?      # ");
		    setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         æª°       ");
		    setShiftExtUpper(" ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         Æ±Ž       ");

			Initialize();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
		    this.Name = "SpanishKeyboardControl";
		    this.ResumeLayout(false);
		}
		#endregion
	}
}
