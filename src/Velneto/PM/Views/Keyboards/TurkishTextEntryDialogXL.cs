using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// This is the Turkish XL size text entry dialog.
	/// </summary>
	public class TurkishTextEntryDialogXL: DialogTextEntryBaseXL
	{
		public TurkishTextEntryDialogXL()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			setShowAltGr(false);
			setStdLower(" 1234567890*- qwertyuıopğü\\,asdfghjklşi <zxcvbnmöç.");
			setStdUpper(" !‘@+%&/()=?_ QWERTYUIOPĞÜ| ASDFGHJKLŞİ >ZXCVBNMÖÇ:");
			setExtLower(" ¡¢£¤¥¿¼½¾ÿšž àáâãäåèéêë«»þìíîïñòóôõöøð ùúûüýçßæª°º");
			setExtUpper(" ©®µ¶€ ¹²³  § ÀÁÂÃÄÅÈÉÊËŸŠÞÌÍÎÏÑÒÓÔÕÖØÐ ÙÚÛÜÝÇßÆ±Ž ");
			setFocusLine(1);
		}

		private void InitializeComponent()
		{
			((ISupportInitialize)(backgroundPanel)).BeginInit();
			((ISupportInitialize)(keyButton1)).BeginInit();
			((ISupportInitialize)(keyButton2)).BeginInit();
			((ISupportInitialize)(keyButton3)).BeginInit();
			((ISupportInitialize)(keyButton4)).BeginInit();
			((ISupportInitialize)(keyButton5)).BeginInit();
			((ISupportInitialize)(keyButton6)).BeginInit();
			((ISupportInitialize)(keyButton7)).BeginInit();
			((ISupportInitialize)(keyButton8)).BeginInit();
			((ISupportInitialize)(keyButton9)).BeginInit();
			((ISupportInitialize)(keyButton10)).BeginInit();
			((ISupportInitialize)(keyButton11)).BeginInit();
			((ISupportInitialize)(keyButton12)).BeginInit();
			((ISupportInitialize)(keyBackSpace)).BeginInit();
			((ISupportInitialize)(keyButton14)).BeginInit();
			((ISupportInitialize)(keyButton15)).BeginInit();
			((ISupportInitialize)(keyButton16)).BeginInit();
			((ISupportInitialize)(keyButton17)).BeginInit();
			((ISupportInitialize)(keyButton18)).BeginInit();
			((ISupportInitialize)(keyButton19)).BeginInit();
			((ISupportInitialize)(keyButton20)).BeginInit();
			((ISupportInitialize)(keyButton21)).BeginInit();
			((ISupportInitialize)(keyButton22)).BeginInit();
			((ISupportInitialize)(keyButton23)).BeginInit();
			((ISupportInitialize)(keyButton24)).BeginInit();
			((ISupportInitialize)(keyButton25)).BeginInit();
			((ISupportInitialize)(keyButton26)).BeginInit();
			((ISupportInitialize)(keyButton27)).BeginInit();
			((ISupportInitialize)(keyButton28)).BeginInit();
			((ISupportInitialize)(keyButton29)).BeginInit();
			((ISupportInitialize)(keyButton30)).BeginInit();
			((ISupportInitialize)(keyButton31)).BeginInit();
			((ISupportInitialize)(keyButton32)).BeginInit();
			((ISupportInitialize)(keyButton33)).BeginInit();
			((ISupportInitialize)(keyButton34)).BeginInit();
			((ISupportInitialize)(keyButton35)).BeginInit();
			((ISupportInitialize)(keyButton36)).BeginInit();
			((ISupportInitialize)(keyButton37)).BeginInit();
			((ISupportInitialize)(keyButton38)).BeginInit();
			((ISupportInitialize)(keyButton40)).BeginInit();
			((ISupportInitialize)(keyButton41)).BeginInit();
			((ISupportInitialize)(keyButton42)).BeginInit();
			((ISupportInitialize)(keyButton43)).BeginInit();
			((ISupportInitialize)(keyButton44)).BeginInit();
			((ISupportInitialize)(keyButton45)).BeginInit();
			((ISupportInitialize)(keyButton46)).BeginInit();
			((ISupportInitialize)(keyButton47)).BeginInit();
			((ISupportInitialize)(keyButton48)).BeginInit();
			((ISupportInitialize)(keyButton49)).BeginInit();
			((ISupportInitialize)(keyButton50)).BeginInit();
			((ISupportInitialize)(keyCapsLock)).BeginInit();
			((ISupportInitialize)(keyExtToggle)).BeginInit();
			((ISupportInitialize)(keySpaceBar)).BeginInit();
			((ISupportInitialize)(keyAltToggle)).BeginInit();
			((ISupportInitialize)(keyUpButton)).BeginInit();
			((ISupportInitialize)(keyDownButton)).BeginInit();
			((ISupportInitialize)(keyNextChoices)).BeginInit();
			((ISupportInitialize)(keyPrevChoices)).BeginInit();
			((ISupportInitialize)(keyMoreChoices)).BeginInit();
			((ISupportInitialize)(keyEnterAccept)).BeginInit();
			((ISupportInitialize)(keyUpChoices)).BeginInit();
			((ISupportInitialize)(keyDownChoices)).BeginInit();
			this.SuspendLayout();
			// 
			// TurkishTextEntryDialogXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 630);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TurkishTextEntryDialogXL";
			((ISupportInitialize)(backgroundPanel)).EndInit();
			((ISupportInitialize)(keyButton1)).EndInit();
			((ISupportInitialize)(keyButton2)).EndInit();
			((ISupportInitialize)(keyButton3)).EndInit();
			((ISupportInitialize)(keyButton4)).EndInit();
			((ISupportInitialize)(keyButton5)).EndInit();
			((ISupportInitialize)(keyButton6)).EndInit();
			((ISupportInitialize)(keyButton7)).EndInit();
			((ISupportInitialize)(keyButton8)).EndInit();
			((ISupportInitialize)(keyButton9)).EndInit();
			((ISupportInitialize)(keyButton10)).EndInit();
			((ISupportInitialize)(keyButton11)).EndInit();
			((ISupportInitialize)(keyButton12)).EndInit();
			((ISupportInitialize)(keyBackSpace)).EndInit();
			((ISupportInitialize)(keyButton14)).EndInit();
			((ISupportInitialize)(keyButton15)).EndInit();
			((ISupportInitialize)(keyButton16)).EndInit();
			((ISupportInitialize)(keyButton17)).EndInit();
			((ISupportInitialize)(keyButton18)).EndInit();
			((ISupportInitialize)(keyButton19)).EndInit();
			((ISupportInitialize)(keyButton20)).EndInit();
			((ISupportInitialize)(keyButton21)).EndInit();
			((ISupportInitialize)(keyButton22)).EndInit();
			((ISupportInitialize)(keyButton23)).EndInit();
			((ISupportInitialize)(keyButton24)).EndInit();
			((ISupportInitialize)(keyButton25)).EndInit();
			((ISupportInitialize)(keyButton26)).EndInit();
			((ISupportInitialize)(keyButton27)).EndInit();
			((ISupportInitialize)(keyButton28)).EndInit();
			((ISupportInitialize)(keyButton29)).EndInit();
			((ISupportInitialize)(keyButton30)).EndInit();
			((ISupportInitialize)(keyButton31)).EndInit();
			((ISupportInitialize)(keyButton32)).EndInit();
			((ISupportInitialize)(keyButton33)).EndInit();
			((ISupportInitialize)(keyButton34)).EndInit();
			((ISupportInitialize)(keyButton35)).EndInit();
			((ISupportInitialize)(keyButton36)).EndInit();
			((ISupportInitialize)(keyButton37)).EndInit();
			((ISupportInitialize)(keyButton38)).EndInit();
			((ISupportInitialize)(keyButton40)).EndInit();
			((ISupportInitialize)(keyButton41)).EndInit();
			((ISupportInitialize)(keyButton42)).EndInit();
			((ISupportInitialize)(keyButton43)).EndInit();
			((ISupportInitialize)(keyButton44)).EndInit();
			((ISupportInitialize)(keyButton45)).EndInit();
			((ISupportInitialize)(keyButton46)).EndInit();
			((ISupportInitialize)(keyButton47)).EndInit();
			((ISupportInitialize)(keyButton48)).EndInit();
			((ISupportInitialize)(keyButton49)).EndInit();
			((ISupportInitialize)(keyButton50)).EndInit();
			((ISupportInitialize)(keyCapsLock)).EndInit();
			((ISupportInitialize)(keyExtToggle)).EndInit();
			((ISupportInitialize)(keySpaceBar)).EndInit();
			((ISupportInitialize)(keyAltToggle)).EndInit();
			((ISupportInitialize)(keyUpButton)).EndInit();
			((ISupportInitialize)(keyDownButton)).EndInit();
			((ISupportInitialize)(keyNextChoices)).EndInit();
			((ISupportInitialize)(keyPrevChoices)).EndInit();
			((ISupportInitialize)(keyMoreChoices)).EndInit();
			((ISupportInitialize)(keyEnterAccept)).EndInit();
			((ISupportInitialize)(keyUpChoices)).EndInit();
			((ISupportInitialize)(keyDownChoices)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Create a TextEntryDialog.
		/// </summary>
		private static TurkishTextEntryDialogXL createDialogTextEntry()
		{
			TurkishTextEntryDialogXL dlg;

			try
			{
				dlg = new TurkishTextEntryDialogXL();
			}
			catch(Exception e)
			{
				logger.LogEvent(EventSeverity.Error,
					EventCategory.ControlFlow,
					e.Message);
				dlg = null;
			}

			return (dlg);
		}

		/// <summary>
		/// Display this dialog in password mode. The text in the entry box is encrypted on screen, and in the line when the dialog closes.
		/// 
		/// If the form's owner is not null, then the owner is disabled and the modal status is enforced.
		/// </summary>
		/// <param name="owner">Owner form; may be null.</param>
		/// <param name="line1">line 1 text.</param>
		/// <param name="maxlen">Maximum string length to enter.</param>
		/// <param name="crypt">The character used to encrypt on the screen</param>
		public static DialogResult DoPasswordTextDialog(Form owner,
			StringBuilder line1,
			int maxlen, string crypt)
		{
			DialogResult dr;
			TurkishTextEntryDialogXL dte =
				createDialogTextEntry();

			if(dte == null)
				return(DialogResult.Abort);

			dte.setNumberOfLines(1);
			dte.setCryptString(crypt);
			dr = dte.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			dte.Dispose();
			dte = null;
			return (dr);
		}

		/// <summary>
		/// Display this dialog with one text input line. The dialog layout is optimized for one-line input.
		/// 
		/// If the form's owner is not null, then the owner is disabled and the modal status is enforced.
		/// </summary>
		/// <param name="owner">Owner form; may be null.</param>
		/// <param name="line1">line 1 text.</param>
		/// <param name="maxlen">Maximum string length to enter.</param>
		public static DialogResult DoSingleLineTextDialog(Form owner,
			StringBuilder line1,
			int maxlen)
		{
			DialogResult dr;
			TurkishTextEntryDialogXL dte =
				createDialogTextEntry();

			if(dte == null)
				return(DialogResult.Abort);

			dte.setNumberOfLines(1);
			dr = dte.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			dte.Dispose();
			dte = null;
			return (dr);
		}

		/// <summary>
		/// Display this dialog. The dialog can be used to input up to three lines of text.
		/// 
		/// If the form's owner is not null, then the owner is disabled and the modal status is enforced.
		/// </summary>
		/// <param name="owner">Owner form; may be null.</param>
		/// <param name="line1">Line1 text</param>
		/// <param name="line2">Line2 text</param>
		/// <param name="line3">Line3 text</param>
		/// <param name="maxlen">Maximum string length to enter.</param>
		public static DialogResult DoThreeLineTextDialog(Form owner,
			StringBuilder line1,
			StringBuilder line2,
			StringBuilder line3,
			int maxlen)
		{
			DialogResult dr;
			TurkishTextEntryDialogXL dte =
				createDialogTextEntry();

			if(dte == null)
				return(DialogResult.Abort);

			dte.setNumberOfLines(3);
			dte.setTextRequired(false);
			dr = dte.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			dte.Dispose();
			dte = null;
			return (dr);
		}

	}
}
