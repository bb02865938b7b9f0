/*
 * Provides a Czech text-entry dialog and static helpers that show it. The constructor turns AltGr
 * on, gives the base six layout strings and sets the focus line to 1. Each Do...TextDialog helper
 * builds a dialog through createDialogTextEntry and returns Abort if that fails. Otherwise it sets
 * the line count and options, runs setAndDisplayTextDialog with the caller's StringBuilders,
 * disposes the dialog and returns its result.
 */
using System;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
 
namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Czech text entry dialog.
	/// </summary>
	public class CzechTextEntryDialogXL : DialogTextEntryBaseXL
	{
		public CzechTextEntryDialogXL(): base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			setShowAltGr(true);

			setStdLower(		" 1234567890-= qwertyuiop[]\\@asdfghjkl;'  zxcvbnm,./");
			setStdUpper(		" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");
			setExtLower(		" ¡¢£¤¥¿¼½¾ÿšž àáâãäåèéêë«»þìíîïñòóôõöøð ùúûüýçßæª°º");
			setExtUpper(		" ©®µ¶€ ¹²³  § ÀÁÂÃÄÅÈÉÊËŸŠÞÌÍÎÏÑÒÓÔÕÖØÐ ÙÚÛÜÝÇßÆ±Ž ");
			setAltLower(		" +ěščřžýáíé=´   €       ú)           ů§         ?:-");
			setAltUpper(		"           %            /(                      ×÷_");

			// Runs after the layouts are set; each static helper then sets the number of lines on
			// the dialog it gets.
			setFocusLine(1);
		}
		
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
			// 
			// CzechTextEntryDialogXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 630);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "CzechTextEntryDialogXL";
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

		/// <summary>
		/// Create the text dialog base but handle any exception that could occur
		/// and return a null keyboard if it fails.
		/// </summary>
		private static CzechTextEntryDialogXL createDialogTextEntry()
		{
			// Any exception during construction is logged with its message and turned into a null
			// return, which every Do...TextDialog helper maps to DialogResult.Abort.
			try
			{
				return new CzechTextEntryDialogXL();
			}
			catch (Exception e)
			{
				logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
				return null;
			}
		}

		// DoPasswordTextDialog
		public static System.Windows.Forms.DialogResult DoPasswordTextDialog(System.Windows.Forms.Form owner,
															 StringBuilder line1,
															 int maxlen,
															 string crypt)
		{
			System.Windows.Forms.DialogResult results;
			CzechTextEntryDialogXL keyboard = createDialogTextEntry();

			if(null == keyboard)
			{
				return System.Windows.Forms.DialogResult.Abort;
			}
			
			keyboard.setNumberOfLines(1);
			// Password entry differs from DoSingleLineTextDialog only by this call, which passes
			// crypt to the dialog.
			keyboard.setCryptString(crypt);

			// Both single-line helpers put the caller's builder in the middle of the three line
			// arguments, with new empty builders on either side.
			results = keyboard.setAndDisplayTextDialog(owner,
													   new StringBuilder(),
													   line1,
													   new StringBuilder(),
													   maxlen
													   );

			// The result is stored before Dispose so it can still be returned afterwards.
			keyboard.Dispose();
			keyboard = null;
			return results;
		
		}

		// DoSingleLineTextDialog
		public static System.Windows.Forms.DialogResult DoSingleLineTextDialog(System.Windows.Forms.Form owner,
															 StringBuilder line1,
															 int maxlen)
		{
			System.Windows.Forms.DialogResult results;
			CzechTextEntryDialogXL keyboard = createDialogTextEntry();
			
			if(null == keyboard)
			{
				return System.Windows.Forms.DialogResult.Abort;
			}

			keyboard.setNumberOfLines(1);
			
			results = keyboard.setAndDisplayTextDialog(owner,
													   new StringBuilder(),
													   line1,
													   new StringBuilder(),
													   maxlen
													   );

			keyboard.Dispose();
			keyboard = null;
			return results;
		}

		public static System.Windows.Forms.DialogResult DoThreeLineTextDialog(System.Windows.Forms.Form owner,
															 StringBuilder line1,
															 StringBuilder line2,
															 StringBuilder line3,
															 int maxlen)
		{
			System.Windows.Forms.DialogResult results;
			CzechTextEntryDialogXL keyboard = createDialogTextEntry();

			if(null == keyboard)
			{
				return System.Windows.Forms.DialogResult.Abort;
			}

			keyboard.setNumberOfLines(3);
			// Only the three-line helper calls setTextRequired, and it passes false.
			keyboard.setTextRequired(false);

			// All three of the caller's builders are passed in order, along with a single maxlen.
			results = keyboard.setAndDisplayTextDialog(owner,
													   line1,
													   line2,
													   line3,
													   maxlen
													   );

			keyboard.Dispose();
			keyboard = null;
			return results;

		}
		
    }
}
