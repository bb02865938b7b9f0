/*
 * Sets up an on-screen keyboard with Latin and Arabic character layers and redraws its key faces
 * for the active layer. The constructor passes eight positional strings to the base class and
 * calls Initialize after them. setAlphaKeysText later reads those strings back through the
 * inherited charsets list, using charsCurrent and caseCurrent as indexes, and writes three glyphs
 * onto each key.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for ArabicKeyboardControlXL.
	/// </summary>
	public class ArabicKeyboardControlXL : KeyboardControlBaseXL
	{
		#region Constructors

		public ArabicKeyboardControlXL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Configure the default keyboard character set and control sequences
			AltGrVisible = false;
			ExtraButtonVisible = false;  // This control has no such key
			// Each string maps key position i to the character shown in one layer.
			// setAlphaKeysText reads position i for i from 0 to 57, so any string read there must
			// be at least 58 characters long.
			setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
			setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
			setExtLower("               ضصثقفغعهخحج   شسيبلاتنمكط  ئءؤرﻻىةوزظ         ");
			setExtUpper("                ًٌَُ إ‘÷×؛    ٍِ][ أـ،/:\"  ~ْ}{ آ’         ");
			setShiftLower(" 1234567890-=            []\\          ;'         ,./      ");
			setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?      ");
			setShiftExtLower(" 1234567890-=             دذ                               ");
			setShiftExtUpper(" !@#$%^&*()_+                                              ");

			// Set the caps lock to affect only alpha chars
			setCapslockToUpper(false);

			// Initialize control based on inputs above. 
			Initialize();
		}

		#endregion

		#region Overridden public methods

		public override RightToLeft RightToLeft
		{
			get { return _isRightToLeft; }
			// This setter only stores the value and never calls the base setter, so the
			// assignments in setAlphaKeysText change just this field.
			set
			{
				_isRightToLeft = value;
			}
		}

		#endregion

		#region Overridden protected methods 


		//Caveat: for now, we assume, those extra characters are on the below special keys only
		protected override void setAlphaKeysText()
		{
			for (int i = 0; i < 58; i++)
			{
				KeyButton kb = (KeyButton)keys[i];
				if (kb != null)
				{
					// Change to Alpha chars
					if (charsCurrent == -2)
					{
						// A charsCurrent of -2 becomes 4 before any lookup, so with caseCurrent 0
						// the key reads charsets[4], charsets[11] and charsets[10].
						charsCurrent = 4;
					}

					// Set the key to show the char set glyph
					switch (charsCurrent)
					{
						case 0:
							RightToLeft = RightToLeft.No;
							break;

						case 2:
							RightToLeft = RightToLeft.Yes;
							break;
						default:
							break;
					}

					// With charsCurrent 2 and caseCurrent 1, keys 18, 32 and 45 get fixed glyph
					// text instead of a charset character, and the other keys use the general
					// lookup.
					if (charsCurrent == 2 && caseCurrent == 1)
					{
						switch (i)
						{
							case 18:
								kb.Glyph = "لإ";
								break;
							case 32:
								kb.Glyph = "لأ";
								break;
							case 45:
								kb.Glyph = "ﻵ";
								break;
							default:
								kb.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
								kb.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
								kb.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
								kb.Case = caseCurrent;
								break;
						}
					}
					else
					{
						// For charsCurrent 0, caseCurrent 1 and i 3, this gives Glyph from
						// character 3 of charsets[1], Glyph2 from charsets[7] and Glyph3 from
						// charsets[6].
						kb.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
						kb.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
						kb.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
						kb.Case = caseCurrent;
					}
				}
			}
		}

		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.keyButton57)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton56)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyReturn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyTab)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyLeftShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyRightShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton51)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).BeginInit();
			this.SuspendLayout();
			// 
			// ArabicKeyboardControlXL
			// 
			this.Name = "ArabicKeyboardControlXL";
			((System.ComponentModel.ISupportInitialize)(this.keyButton57)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton56)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyReturn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyTab)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyLeftShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyRightShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton51)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
