/*
 * Builds an on-screen German keyboard on top of KeyboardControlBase, with a QWERTZ letter row and
 * umlauts in the standard layer. The constructor sets the visibility flags and twelve layout
 * strings, calls Initialize(), and then changes three keys' font category and several keys'
 * database keys. Clicking the Ext toggle runs the base handler first and then flips those same
 * three keys between horizontal and vertical German text categories. The two Capslock properties
 * return the same key that the constructor assigns to keyCapsLock.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for GermanKeyboardControl.
	/// </summary>
	public class GermanKeyboardControl : KeyboardControlBase
	{
		public GermanKeyboardControl()
		{
			InitializeComponent();

			AltGrVisible = true;
			ExtraButtonVisible = true;
			ExtraSecondButtonVisible = true;
			setStdLower("               qwertzuiopü   asdfghjklöä  yxcvbnm          ");
			setStdUpper("               QWERTZUIOPÜ   ASDFGHJKLÖÄ  YXCVBNM          ");
			setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
			setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
			setAltLower("               @ €                        |      µ         ");
			setAltUpper("               @ €                        |      µ         ");
			setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æª°    ?ü ");
			setShiftExtUpper(" ©®µ¶€ ¹²³º §            ŸŠÞ          ÖØ         Æ±Ž    ?Ü ");
			setShiftLower(" ^1234567890ß             +´                     ,.-    <# ");
			setShiftUpper(" °!\"§$%&/()=?             *`                     ;:_    >' ");
			setShiftAltLower("   ²³   {[]}\\              ~                               ");
			setShiftAltUpper("                                                           ");

			Initialize();

            // These three keys start in the horizontal German category, which keyExtToggle_click
            // reads to decide which way to switch them. Setting them after Initialize() means
            // Initialize runs before they are assigned.
            keyButton25.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German;
            keyButton38.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German;
            keyButton39.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German;

			// Six keys get "_notext" database keys here, after Initialize(), and five have their
			// TextDatabaseKey overwritten with an empty string. The lists differ: keyBackSpace and
			// keyReturn get only a new DatabaseKey, and keySpaceBar only a new TextDatabaseKey.
			keyBackSpace.DatabaseKey = "TED.Backspace2_notext";
			keyLeftShift.DatabaseKey = "TED.LeftShift_notext";
			keyRightShift.DatabaseKey = "TED.RightShift_notext";
			keyTab.DatabaseKey = "TED.Tab_notext";
			keyCapsLock.DatabaseKey = "TED.CapsLock_notext";
			keyReturn.DatabaseKey = "TED.CarriageReturn_notext";
			keyLeftShift.TextDatabaseKey = "";
			keyRightShift.TextDatabaseKey = "";
			keyTab.TextDatabaseKey = "";
			keyCapsLock.TextDatabaseKey = "";
			keySpaceBar.TextDatabaseKey = "";
		}

		/// <summary>
		/// Returns the same string as CapslockLowerButtonKey and as keyCapsLock.DatabaseKey, so
		/// this property yields the same key whichever caps-lock state it is asked for.
		/// </summary>
		public override String CapslockUpperButtonKey 
		{
			get 
			{
				return "TED.CapsLock_notext";
			}
		}

		public override String CapslockLowerButtonKey 
		{
			get 
			{
				return "TED.CapsLock_notext";
			}
		}

		/// <summary>
		/// The base handler runs before the font swap, so the font categories change only after it
		/// has finished its own work.
		/// </summary>
		protected override void keyExtToggle_click(object sender, System.EventArgs e)
		{
			base.keyExtToggle_click(sender, e);

			// Only keyButton25 is checked, so the three keys stay in step as long as they are
			// always set together. Since the constructor sets them horizontal, the first click
			// makes them vertical and the second makes them horizontal again.
			if (keyButton25.TextFontCategory == Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German) 
			{
				//Switch these 3 keys to the vertical text category when extToggle clicked
				keyButton25.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VerticalText_German;                
                keyButton38.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VerticalText_German;                
                keyButton39.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VerticalText_German;
			}
			else
			{
				//Otherwise change the 3 keys back.
				keyButton25.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German;
				keyButton38.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German;
				keyButton39.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HorizontalText_German;                
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.SuspendLayout();
		    this.Name = "GermanKeyboardControl";
		    this.ResumeLayout(false);
		}
		#endregion
	}
}
