/*
 * Builds an on-screen Arabic keyboard by loading eight character tables (standard, extended and
 * shifted variants, each lower and upper) into the base keyboard and relabelling its keys from
 * them. The constructor sets every table, hides the AltGr and extra buttons, calls
 * setCapslockToUpper(false) and only then Initialize; setAlphaKeysText writes each key's glyphs
 * from the tables, giving three keys fixed labels in one mode.
 */
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for ArabicKeyboardControl.
	/// </summary>
	public class ArabicKeyboardControl : Velneto.PM.Views.Keyboards.KeyboardControlBase
	{
		#region Default Constructors 
		public ArabicKeyboardControl()
		{
			InitializeComponent();
			AltGrVisible = false;
			ExtraButtonVisible = false;


			setStdLower( 
				"               qwertyuiop    asdfghjkl    zxcvbnm         " );
			setStdUpper( 
				"               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         " );
			setExtLower( 
				"               ضصثقفغعهخحج   شسيبلاتنمكط  ئءؤرﻻىةوزظ         " );
			setExtUpper( 
				"                ًٌَُ إ‘÷×؛    ٍِ][ أـ،/:\"  ~ْ}{ آ’         " );

			setShiftLower( 
				" 1234567890-=            []\\          ;'         ,./      " );
			setShiftUpper( 
				" !@#$%^&*()_+            {}|          :\"         <>?      " );

			setShiftExtLower( 
				" 1234567890-=             دذ                               " );
			setShiftExtUpper( 
				" !@#$%^&*()_+                                              " );

			setCapslockToUpper( false );
			Initialize();
		}
		#endregion

		protected override void setAlphaKeysText()
		{
			// Each of the 58 key slots reads character i from the selected tables, so every table
			// string must hold at least 58 characters; null slots are skipped.
			for (int i = 0; i < 58; i++)
			{
				KeyButton b = (KeyButton)keys[i];
				if (b != null)
				{
					// A charsCurrent of -2 is remapped to 4 before indexing, so the lookups below
					// then read charsets 4+caseCurrent, 11 and 10.
					if (charsCurrent == -2)
						charsCurrent = 4;
					// In set 2 with upper case, keys 18, 32 and 45 get fixed glyphs instead of
					// table characters; only their Glyph changes, leaving Glyph2, Glyph3 and Case
					// as they were.
					if (charsCurrent == 2 && caseCurrent == 1)
					{
						switch (i)
						{
							case 18:
								b.Glyph = "لإ" ;
								break;
							case 32:
								b.Glyph = "لأ" ;
								break;
							case 45:
								b.Glyph = "ﻵ" ;
								break;
							default: 
								// Glyph comes from charsets[charsCurrent + caseCurrent], Glyph2
								// and Glyph3 from the fixed offsets 7 and 6; for example set 2 in
								// upper case reads charsets 3, 9 and 8.
								b.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
								b.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
								b.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
								b.Case = caseCurrent;
								break;
						}
					}
					else
					{
						b.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
						b.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
						b.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
						b.Case = caseCurrent;
					}
				}
			}
		}

		private void InitializeComponent() 
		{
			this.SuspendLayout();
			// 
			// ArabicKeyboardControl
			// 
			this.Name = "ArabicKeyboardControl";
			this.Size = new System.Drawing.Size(1024, 355);
			this.ResumeLayout(false);
		}
	}
}
