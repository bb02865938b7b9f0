/*
 * Builds an on-screen text-entry keyboard dialog by loading the base dialog's character tables in
 * the constructor. Static helpers create a dialog, set its line count and options, show it with
 * the caller's StringBuilders, dispose it and return the DialogResult. A failure while
 * constructing the dialog is logged and reported as DialogResult.Abort.
 */
using System;
using System.Windows.Forms;
using Velneto.PM.Views;
using System.ComponentModel;
using System.Text;

namespace Velneto.PM.Views.Keyboards
{
	public class HungarianTextEntryDialogXL : DialogTextEntryBaseXL
	{
		public HungarianTextEntryDialogXL()
		{
			InitializeComponent();

			setShowAltGr(true);

			// The tables come in lower and upper pairs for the standard, extended and alt modes.
			// The strings are verbatim, so the doubled quote in the standard upper table is a
			// single quote character.
			setStdLower(@" 0123456789öü qwertzuiopóőúasdfghjkléáű íyxcvbnm,.-");
			setStdUpper(@" §'""+!%/=()ÖÜ QWERTZUIOPÓŐÚASDFGHJKLÉÁŰ ÍYXCVBNM?:_");
			setExtLower(@" ¡¢£¤¥¿¼½¾ÿšž àáâãäåèéêë«»þìíîïñòóôõöøð ùúûüýçßæª°º");
			setExtUpper(@" ©®µ¶€ ¹²³  § ÀÁÂÃÄÅÈÉÊËŸŠÞÌÍÎÏÑÒÓÔÕÖØÐ ÙÚÛÜÝÇßÆ±Ž ");
			setAltLower(@" ~ˇ^˘°˛`˙´˝¨¸ \|Ä   €Í  ÷×äđĐ[] íłŁ$ß¤  <>#&@{}<;>* ");
			setAltUpper(@"                                                   ");

			setFocusLine(1);
		}

		private void InitializeComponent()
		{
			((ISupportInitialize)(this.backgroundPanel)).BeginInit();
			((ISupportInitialize)(this.keyButton1)).BeginInit();
			((ISupportInitialize)(this.keyButton2)).BeginInit();
			((ISupportInitialize)(this.keyButton3)).BeginInit();
			((ISupportInitialize)(this.keyButton4)).BeginInit();
			((ISupportInitialize)(this.keyButton5)).BeginInit();
			((ISupportInitialize)(this.keyButton6)).BeginInit();
			((ISupportInitialize)(this.keyButton7)).BeginInit();
			((ISupportInitialize)(this.keyButton8)).BeginInit();
			((ISupportInitialize)(this.keyButton9)).BeginInit();
			((ISupportInitialize)(this.keyButton10)).BeginInit();
			((ISupportInitialize)(this.keyButton11)).BeginInit();
			((ISupportInitialize)(this.keyButton12)).BeginInit();
			((ISupportInitialize)(this.keyBackSpace)).BeginInit();
			((ISupportInitialize)(this.keyButton14)).BeginInit();
			((ISupportInitialize)(this.keyButton15)).BeginInit();
			((ISupportInitialize)(this.keyButton16)).BeginInit();
			((ISupportInitialize)(this.keyButton17)).BeginInit();
			((ISupportInitialize)(this.keyButton18)).BeginInit();
			((ISupportInitialize)(this.keyButton19)).BeginInit();
			((ISupportInitialize)(this.keyButton20)).BeginInit();
			((ISupportInitialize)(this.keyButton21)).BeginInit();
			((ISupportInitialize)(this.keyButton22)).BeginInit();
			((ISupportInitialize)(this.keyButton23)).BeginInit();
			((ISupportInitialize)(this.keyButton24)).BeginInit();
			((ISupportInitialize)(this.keyButton25)).BeginInit();
			((ISupportInitialize)(this.keyButton26)).BeginInit();
			((ISupportInitialize)(this.keyButton27)).BeginInit();
			((ISupportInitialize)(this.keyButton28)).BeginInit();
			((ISupportInitialize)(this.keyButton29)).BeginInit();
			((ISupportInitialize)(this.keyButton30)).BeginInit();
			((ISupportInitialize)(this.keyButton31)).BeginInit();
			((ISupportInitialize)(this.keyButton32)).BeginInit();
			((ISupportInitialize)(this.keyButton33)).BeginInit();
			((ISupportInitialize)(this.keyButton34)).BeginInit();
			((ISupportInitialize)(this.keyButton35)).BeginInit();
			((ISupportInitialize)(this.keyButton36)).BeginInit();
			((ISupportInitialize)(this.keyButton37)).BeginInit();
			((ISupportInitialize)(this.keyButton38)).BeginInit();
			((ISupportInitialize)(this.keyButton40)).BeginInit();
			((ISupportInitialize)(this.keyButton41)).BeginInit();
			((ISupportInitialize)(this.keyButton42)).BeginInit();
			((ISupportInitialize)(this.keyButton43)).BeginInit();
			((ISupportInitialize)(this.keyButton44)).BeginInit();
			((ISupportInitialize)(this.keyButton45)).BeginInit();
			((ISupportInitialize)(this.keyButton46)).BeginInit();
			((ISupportInitialize)(this.keyButton47)).BeginInit();
			((ISupportInitialize)(this.keyButton48)).BeginInit();
			((ISupportInitialize)(this.keyButton49)).BeginInit();
			((ISupportInitialize)(this.keyButton50)).BeginInit();
			((ISupportInitialize)(this.keyCapsLock)).BeginInit();
			((ISupportInitialize)(this.keyExtToggle)).BeginInit();
			((ISupportInitialize)(this.keySpaceBar)).BeginInit();
			((ISupportInitialize)(this.keyAltToggle)).BeginInit();
			((ISupportInitialize)(this.keyUpButton)).BeginInit();
			((ISupportInitialize)(this.keyDownButton)).BeginInit();
			((ISupportInitialize)(this.keyNextChoices)).BeginInit();
			((ISupportInitialize)(this.keyPrevChoices)).BeginInit();
			((ISupportInitialize)(this.keyMoreChoices)).BeginInit();
			((ISupportInitialize)(this.keyEnterAccept)).BeginInit();
			((ISupportInitialize)(this.keyUpChoices)).BeginInit();
			((ISupportInitialize)(this.keyDownChoices)).BeginInit();
			this.SuspendLayout();
			// 
			// HungarianTextEntryDialogXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 630);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "HungarianTextEntryDialogXL";
			((ISupportInitialize)(this.backgroundPanel)).EndInit();
			((ISupportInitialize)(this.keyButton1)).EndInit();
			((ISupportInitialize)(this.keyButton2)).EndInit();
			((ISupportInitialize)(this.keyButton3)).EndInit();
			((ISupportInitialize)(this.keyButton4)).EndInit();
			((ISupportInitialize)(this.keyButton5)).EndInit();
			((ISupportInitialize)(this.keyButton6)).EndInit();
			((ISupportInitialize)(this.keyButton7)).EndInit();
			((ISupportInitialize)(this.keyButton8)).EndInit();
			((ISupportInitialize)(this.keyButton9)).EndInit();
			((ISupportInitialize)(this.keyButton10)).EndInit();
			((ISupportInitialize)(this.keyButton11)).EndInit();
			((ISupportInitialize)(this.keyButton12)).EndInit();
			((ISupportInitialize)(this.keyBackSpace)).EndInit();
			((ISupportInitialize)(this.keyButton14)).EndInit();
			((ISupportInitialize)(this.keyButton15)).EndInit();
			((ISupportInitialize)(this.keyButton16)).EndInit();
			((ISupportInitialize)(this.keyButton17)).EndInit();
			((ISupportInitialize)(this.keyButton18)).EndInit();
			((ISupportInitialize)(this.keyButton19)).EndInit();
			((ISupportInitialize)(this.keyButton20)).EndInit();
			((ISupportInitialize)(this.keyButton21)).EndInit();
			((ISupportInitialize)(this.keyButton22)).EndInit();
			((ISupportInitialize)(this.keyButton23)).EndInit();
			((ISupportInitialize)(this.keyButton24)).EndInit();
			((ISupportInitialize)(this.keyButton25)).EndInit();
			((ISupportInitialize)(this.keyButton26)).EndInit();
			((ISupportInitialize)(this.keyButton27)).EndInit();
			((ISupportInitialize)(this.keyButton28)).EndInit();
			((ISupportInitialize)(this.keyButton29)).EndInit();
			((ISupportInitialize)(this.keyButton30)).EndInit();
			((ISupportInitialize)(this.keyButton31)).EndInit();
			((ISupportInitialize)(this.keyButton32)).EndInit();
			((ISupportInitialize)(this.keyButton33)).EndInit();
			((ISupportInitialize)(this.keyButton34)).EndInit();
			((ISupportInitialize)(this.keyButton35)).EndInit();
			((ISupportInitialize)(this.keyButton36)).EndInit();
			((ISupportInitialize)(this.keyButton37)).EndInit();
			((ISupportInitialize)(this.keyButton38)).EndInit();
			((ISupportInitialize)(this.keyButton40)).EndInit();
			((ISupportInitialize)(this.keyButton41)).EndInit();
			((ISupportInitialize)(this.keyButton42)).EndInit();
			((ISupportInitialize)(this.keyButton43)).EndInit();
			((ISupportInitialize)(this.keyButton44)).EndInit();
			((ISupportInitialize)(this.keyButton45)).EndInit();
			((ISupportInitialize)(this.keyButton46)).EndInit();
			((ISupportInitialize)(this.keyButton47)).EndInit();
			((ISupportInitialize)(this.keyButton48)).EndInit();
			((ISupportInitialize)(this.keyButton49)).EndInit();
			((ISupportInitialize)(this.keyButton50)).EndInit();
			((ISupportInitialize)(this.keyCapsLock)).EndInit();
			((ISupportInitialize)(this.keyExtToggle)).EndInit();
			((ISupportInitialize)(this.keySpaceBar)).EndInit();
			((ISupportInitialize)(this.keyAltToggle)).EndInit();
			((ISupportInitialize)(this.keyUpButton)).EndInit();
			((ISupportInitialize)(this.keyDownButton)).EndInit();
			((ISupportInitialize)(this.keyNextChoices)).EndInit();
			((ISupportInitialize)(this.keyPrevChoices)).EndInit();
			((ISupportInitialize)(this.keyMoreChoices)).EndInit();
			((ISupportInitialize)(this.keyEnterAccept)).EndInit();
			((ISupportInitialize)(this.keyUpChoices)).EndInit();
			((ISupportInitialize)(this.keyDownChoices)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		 private static HungarianTextEntryDialogXL createDialogTextEntry()
		{
			try
			{
				return new HungarianTextEntryDialogXL();
			}
			catch(Exception exception)
			{
				logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, exception.Message);
				// Each helper checks for null here and returns DialogResult.Abort without showing
				// a dialog.
				return null;
			}
		}


		public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
		{
			HungarianTextEntryDialogXL dialog = createDialogTextEntry();
			if(dialog == null)
			{
				return DialogResult.Abort;
			}
			dialog.setNumberOfLines(1);
			dialog.setCryptString(crypt);
			// The caller's builder goes in the middle slot, so the text typed on the single line
			// ends up in line1, and the other two builders are discarded.
			DialogResult		dlret	= dialog.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			// The dialog is disposed straight after the call returns, so results are only
			// available through the StringBuilders.
			dialog.Dispose();
			dialog	= null;
			return dlret;
		}

		public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
		{
			HungarianTextEntryDialogXL dialog = createDialogTextEntry();
			if(dialog == null)
			{
				return DialogResult.Abort;
			}
			dialog.setNumberOfLines(1);
			DialogResult		dlret	= dialog.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			dialog.Dispose();
			dialog	= null;
			return dlret;
		}

		public static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
		{
			HungarianTextEntryDialogXL dialog = createDialogTextEntry();
			if(dialog == null)
			{
				return DialogResult.Abort;
			}
			dialog.setNumberOfLines(3);
			dialog.setTextRequired(false);
			DialogResult		dlret	= dialog.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			dialog.Dispose();
			dialog	= null;
			return dlret;
		}
	}
}
