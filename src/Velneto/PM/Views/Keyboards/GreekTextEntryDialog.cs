using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Velneto.PM.Views.Keyboards
{
	public class GreekTextEntryDialog : DialogTextEntryBase
	{
		public GreekTextEntryDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			setShowAltGr(false);

			// Standard and extended tables are laid out position for position, so one key index
			// maps to a Latin character and the Greek character at the same place.
			setStdLower(" 1234567890-= qwertyuiop[]\\@asdfghjkl;'  zxcvbnm,./");
			setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");
            
			setExtLower(" 1234567890-= ήςερτυθιοπάέόασδφγηξκλίϊΐ ώζχψωβνμύϋΰ");
			setExtUpper(" !@#$%^&*()_+ Ί€ΕΡΤΥΘΙΟΠΪΎΫ ΑΣΔΦΓΗΞΚΛΏΉ  ΖΧΨΩΒΝΜΆΈΌ");

			setFocusLine(1);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(maxLengthUpper, 578);
			this.Name = "GreekTextEntryDialog";
		}
		#endregion

		/// <summary>
		/// Returns null instead of throwing when construction fails, after logging the message;
		/// each Do method checks for it and returns Abort.
		/// </summary>
		private static GreekTextEntryDialog createDialogTextEntry()
		{
			try
			{
				return new GreekTextEntryDialog();
			}
			catch (Exception e)
			{
				logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, e.Message);

				return null;
			}
		}

		/// <summary>
		/// Shows one line: line1 goes in the middle slot with fresh empty builders for the other
		/// two, and crypt is handed to setCryptString before display.
		/// </summary>
		public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
		{
			DialogResult result;

			GreekTextEntryDialog form = createDialogTextEntry();

			if (form == null)
			{
				return DialogResult.Abort;
			}

			form.setNumberOfLines(1);
            form.setCryptString(crypt);


            result = form.setAndDisplayTextDialog
                (owner,
                new StringBuilder(),
                line1,
				new StringBuilder(),
                maxlen);

			// The form is disposed after display and the local reference cleared before the result
			// is returned.
			form.Dispose();
            form = null;

			return result;
		}

        /// <summary>
        /// Same flow as the password dialog without a crypt string.
        /// </summary>
        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult result;

            GreekTextEntryDialog form = createDialogTextEntry();

            if (form == null)
            {
                return DialogResult.Abort;
            }

            form.setNumberOfLines(1);

            result = form.setAndDisplayTextDialog
                                (owner,
                                new StringBuilder(),
                                line1,
                                new StringBuilder(),
                                maxlen);

            form.Dispose();
            form = null;

            return result;
        }

        public static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult result;

            GreekTextEntryDialog form = createDialogTextEntry();

            if (form == null)
            {
                return DialogResult.Abort;
            }
			
			form.setNumberOfLines(3);
			// Three-line mode calls setTextRequired(false) before display, which the one-line
			// methods do not.
			form.setTextRequired(false);

			result = form.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);

			form.Dispose();
            form = null;

            return result;
		}
	}
}
