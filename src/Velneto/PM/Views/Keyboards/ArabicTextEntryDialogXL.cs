/*
 * Builds a text-entry dialog whose keys switch between Latin and Arabic character sets and whose
 * entry lines run right to left. The constructor loads four positional character strings, and
 * setAlphaKeysText writes the character for the current set and case onto each key's Text. The
 * static Do* methods each create a fresh dialog through createDialogTextEntry, set the line count
 * and options, show it with three StringBuilder buffers, and dispose it once it returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for ArabicTextEntryDialogXL.
	/// </summary>
	public class ArabicTextEntryDialogXL : DialogTextEntryBaseXL
	{
		public ArabicTextEntryDialogXL()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            // Configure the default keyboard character set and control sequences
            setShowAltGr(false);
            setStdLower(" 1234567890-= qwertyuiop[]\\@asdfghjkl;‘  zxcvbnm,./");
           setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:“ ~ZXCVBNM<>?");
            setExtLower(" 1234567890-= ضصثقفغعهخحجد\\ شسيبلاتنمكط  ئءؤرﻻىةوزظ");
            setExtUpper(" !@#$%^&*()_+ ًٌَُ إ‘÷×؛<>| ٍِ][ أـ،/:\"  ~ْ}{ آ’,.؟ ");
            for (int i = 1; i <= 3; i++)
			{
				((System.Windows.Forms.Control)lines[i]).RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			}
			setFocusLine(1);
		}

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyNextChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyPrevChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownChoices)).BeginInit();
            this.SuspendLayout();
            // 
            // ArabicTextEntryDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 630);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ArabicTextEntryDialogXL";
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyNextChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyPrevChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownChoices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		#region Overridden protected methods 

		//Caveat: for now, we assume, those extra characters are on the below special keys only
		protected override void setAlphaKeysText()
		{
			// This sets Text rather than glyphs on keys 0 to 50. For example, charsCurrent 2,
			// caseCurrent 0 and i 5 gives character 5 of charsets[2], so each string read here
			// needs at least 51 characters.
			for (int i = 0; i < 51; i++)
			{
				KeyButton kb = (KeyButton)keys[i];
				if (kb != null)
				{
					if (charsCurrent == 2 && caseCurrent == 1)
					{
						// When the lookup would use charsets[3] (charsCurrent 2 plus caseCurrent
						// 1), keys 18, 32 and 45 show fixed text instead.
						switch (i)
						{
							case 18:
								((Control)kb).Text = "لإ";
								break;
							case 32:
								((Control)kb).Text = "لأ";
								break;
							case 45:
								((Control)kb).Text = "ﻵ";
								break;
							default:
								((Control)kb).Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
								break;
						}
					}
					else
					{
						((Control)kb).Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
					}
				}
			}
		}

		#endregion

		#region Public methods 

		//
		// Dialog
		//
		/// <summary>
		/// Create an instance of THIS Dialog
		/// </summary>
		/// <returns>the created instance, null on error</returns>
		private static ArabicTextEntryDialogXL createDialogTextEntry()
		{
			// An exception thrown while constructing the dialog is logged at Error severity and
			// becomes null, which each Do* method turns into DialogResult.Abort without showing
			// anything.
			try
			{
				return new ArabicTextEntryDialogXL();
			}
			catch (Exception exp)
			{
				logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, exp.Message);
				return null;
			}
		}

		public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1,
			int maxlen, string crypt)
		{
			DialogResult dlgResult;

			ArabicTextEntryDialogXL dlg = createDialogTextEntry();
			if (dlg == null)
				return DialogResult.Abort;

			dlg.setNumberOfLines(1);
			dlg.setCryptString(crypt);
			// In single-line mode, line1 is passed as the middle of the three buffers, and the
			// other two slots get new empty builders.
			dlgResult = dlg.setAndDisplayTextDialog(owner, 
				new StringBuilder(), 
				line1,
				new StringBuilder(),
				maxlen);
			// The dialog is disposed as soon as it returns, so every call works on a new instance.
			dlg.Dispose();
			dlg = null;
			return dlgResult;
		}

		/// <summary>  Handles displaying a single line text dialog, and returning the value 
		/// entered by the user.</summary>
		public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
		{
			DialogResult dlgResult;

			ArabicTextEntryDialogXL dlg = createDialogTextEntry();
			if (dlg == null)
				return DialogResult.Abort;

			dlg.setNumberOfLines(1);
			dlgResult = dlg.setAndDisplayTextDialog(owner, 
				new StringBuilder(), 
				line1,
				new StringBuilder(),
				maxlen);
			dlg.Dispose();
			dlg = null;
			return dlgResult;
		}

		/// <summary>  Handles displaying a three line text dialog, and returning the values 
		/// entered by the user.</summary>
		public new static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, 
			StringBuilder line2, StringBuilder line3, int maxlen)
		{
			DialogResult dlgResult;

			ArabicTextEntryDialogXL dlg = createDialogTextEntry();
			if (dlg == null)
				return DialogResult.Abort;

			dlg.setNumberOfLines(3);
			// if you make text not required, the dialog CANCEL button is NOT dimmed
			dlg.setTextRequired(false);
			dlgResult = dlg.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			dlg.Dispose();
			dlg = null;
			return dlgResult;
		}
		#endregion
	}
}
