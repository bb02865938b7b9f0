/*
 * Provides a Thai on-screen text entry dialog built on DialogTextEntryBaseXL. The constructor
 * loads four character layers into the base. Each static Do...TextDialog entry point builds an
 * instance through createDialogTextEntry, sets the line count and options, shows it with
 * setAndDisplayTextDialog, then disposes it before returning the result. setAlphaKeysText writes
 * key captions from the current layer and pads certain standard-layer keys with a leading space,
 * which keyButton_click drops again when such a key is pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Keyboards
{
	public class ThaiTextEntryDialogXL : Velneto.PM.Views.Keyboards.DialogTextEntryBaseXL
	{

		public ThaiTextEntryDialogXL() :
			base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// AltGr is hidden, so this dialog loads only the Std and Ext layers below, each as a
			// lower and an upper string.
			setShowAltGr( false );

			//
			// Layout for Thai 5 x 13 keys on Thai Alt (Shift/AltGr) can be used for both Std and Ext...
			//
			setStdLower   ( " ๅ/-ภถุึคตจขช ๆไำพะัีรนยบลฃ ฟหกดเ้่าสวง  ผปแอิืทมใฝ ");
			// setAlphaKeysText reads each layer string by key index from 0 to 50, so a character's
			// position in the string decides which key shows it.
			setStdUpper   ( " +๑๒๓๔ู฿๕๖๗๘๙ ๐\"ฎฑธํ๊ณฯญฐ,ฅ ฤฆฏโฌ็๋ษศซ.  ()ฉฮฺ์?ฒฬฦ ");
			setExtLower   ( " 1234567890-= qwertyuiop[]\\@asdfghjkl;'  zxcvbnm,./");
			setExtUpper   ( " !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");
			setFocusLine(1);

		}// ThaiTextEntryDialogXL()


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 630);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ThaiTextEntryDialogXL";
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

		/// <summary>
		/// Returns null instead of throwing when construction fails, after logging the exception
		/// message; each caller below turns that null into DialogResult.Abort.
		/// </summary>
		private static ThaiTextEntryDialogXL createDialogTextEntry()
		{
			try
			{
				return new ThaiTextEntryDialogXL();
			}
			catch (Exception e)
			{
				DialogTextEntryBaseXL.logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, e.Message);
				return null;
			}
		}

		public static System.Windows.Forms.DialogResult DoPasswordTextDialog(System.Windows.Forms.Form owner, System.Text.StringBuilder line1, int maxlen, string crypt)
		{
			// Display the Virtual Keyboard
			System.Windows.Forms.DialogResult result;
			ThaiTextEntryDialogXL txtEntry = createDialogTextEntry();

			if (txtEntry == null)
			{
				return System.Windows.Forms.DialogResult.Abort;
			}

			// Display only one line.
			txtEntry.setNumberOfLines(1);

			txtEntry.setCryptString(crypt);
			// The caller's line1 goes in the second slot, with new builders in the first and
			// third, so the caller only ever sees the text of line1.
			result = txtEntry.setAndDisplayTextDialog(owner, new System.Text.StringBuilder(),
				line1, new System.Text.StringBuilder(), maxlen);
			// Disposed as soon as the modal call returns, because every entry point creates a
			// fresh dialog per use.
			txtEntry.Dispose();
			txtEntry = null;
			return result;
		} // DoPasswordTextDialog()

		// overload to accept line one only

		public static System.Windows.Forms.DialogResult DoSingleLineTextDialog(System.Windows.Forms.Form owner, System.Text.StringBuilder line1, int maxlen)
		{
			// Display the Virtual Keyboard
			System.Windows.Forms.DialogResult result;
			ThaiTextEntryDialogXL txtEntry = createDialogTextEntry();

			if (txtEntry == null)
			{
				return System.Windows.Forms.DialogResult.Abort;
			}

			// Display only one line.
			txtEntry.setNumberOfLines(1);

			result = txtEntry.setAndDisplayTextDialog(owner, new System.Text.StringBuilder(),
				line1, new System.Text.StringBuilder(), maxlen);
			txtEntry.Dispose();
			txtEntry = null;
			return result;
		} // DoSingleLineTextDialog()

		public static System.Windows.Forms.DialogResult DoThreeLineTextDialog(System.Windows.Forms.Form owner, System.Text.StringBuilder line1, System.Text.StringBuilder line2, System.Text.StringBuilder line3
			, int maxlen)
		{
			// Display the Virtual Keyboard
			System.Windows.Forms.DialogResult result;
			ThaiTextEntryDialogXL txtEntry = createDialogTextEntry();

			if (txtEntry == null)
			{
				return System.Windows.Forms.DialogResult.Abort;
			}

			txtEntry.setNumberOfLines(3);
			// This three-line entry point is the only one that turns text-required off.
			txtEntry.setTextRequired(false);
			result = txtEntry.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			txtEntry.Dispose();
			txtEntry = null;
			return result;
		} // DoThreeLineTextDialog()
		/// <summary>
		/// For the standard layer (charsCurrent 0), keys 6, 19, 20, 33, 34, 45 and 46 get a leading
		/// space before their character, and keys 16 and 7 get one only in lower case (caseCurrent
		/// 0). For example, with caseCurrent 0, key 20 shows " " plus character 20 of charsets[0],
		/// while key 21 shows character 21 alone. Other layers are never padded.
		/// </summary>
		protected override void setAlphaKeysText()
		{
			for (int i = 0; i < 51; i++)
			{
				KeyButton currentButton = (KeyButton)keys[i];
				if (currentButton != null)
				{
					if (charsCurrent == 0)
					{
						int[] assignedKeys = new int[] { 6, 19, 20, 33, 34, 45, 46 };
						bool textset = false;
						for (int j = 0; j < 7; j++)
						{
							if (i == assignedKeys[j])
							{
								currentButton.Text = " " + ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
								textset = true;
								break;
							}
						}
						// Reached only for keys 16 and 7 that were not matched above.
						if (textset == false && (i == 16 | i == 7))
						{
							// white space only for default keyboard
							if (caseCurrent == 0)
							{
								currentButton.Text = " " + ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
							}
							else
							{
								currentButton.Text = ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
							}
						}
						else if (textset == false)
						{
							currentButton.Text = ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
						}

					}
					else
					{
						// Non-standard layers use the raw character at index i with no padding.
						currentButton.Text = ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
					}
				}
			}
		} // setAlphaKeysText();

		// overridden for character key behavior
		protected override void keyButton_click(object sender, EventArgs e)
		{
			string keyText = ((KeyButton)sender).getString();


			// A key whose whole text is one space has nothing to enter, so it only beeps.
			if (keyText.Equals(" "))
			{
				playIgnoredBeep();
				return;
			}

			// A two-character string such as " x", built by the padding in setAlphaKeysText,
			// appends "x", so the leading space never reaches the text.
			if (keyText.Length > 1)
			{	// append second character if present
				appendText(keyText.Substring(1));
			}
			else appendText(keyText);

		} // keyButton_click

	}// class ThaiTextEntryDialogXL

}  // namespace Velneto.PM.Views.Keyboards
