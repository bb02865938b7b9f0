using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.GUIComponentsXL;

namespace Velneto.PM.Views.Keyboards
{
	public class GreekTextEntryDialogXL : DialogTextEntryBaseXL
	{
        public GreekTextEntryDialogXL()
        {
            InitializeComponent();

            setShowAltGr(false);

            setStdLower(" 1234567890-=" + " qwertyuiop[]\\" + "@asdfghjkl;'" + "  zxcvbnm,./");
            setStdUpper(" !@#$%^&*()_+" + " QWERTYUIOP{}|" + " ASDFGHJKL:\"" + " ~ZXCVBNM<>?");
            setExtLower(" 1234567890-=" 
                        + " \u03ae\u03c2\u03b5\u03c1\u03c4\u03c5\u03b8\u03b9\u03bf\u03c0\u03ac\u03ad\u03cc" 
                        + "\u03b1\u03c3\u03b4\u03c6\u03b3\u03b7\u03be\u03ba\u03bb\u03af\u03ca\u0390" 
                        + " \u03ce\u03b6\u03c7\u03c8\u03c9\u03b2\u03bd\u03bc\u03cd\u03cb\u03b0");
            setExtUpper(" !@#$%^&*()_+" 
                        + " €\u0395\u03a1\u03a4\u03a5\u0398\u0399\u039f\u03a0\u038a\u03aa\u038e\u03ab" 
                        + " \u0391\u03a3\u0394\u03a6\u0393\u0397\u039e\u039a\u039b\u038f\u0389" 
                        + "  \u0396\u03a7\u03a8\u03a9\u0392\u039d\u039c\u0386\u0388\u038c");

            setFocusLine(1);
        }

        #region Component Designer generated code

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
			// GreekTextEntryDialogXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 630);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "GreekTextEntryDialogXL";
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

		#region Routines
        private static GreekTextEntryDialogXL createDialogTextEntry()
        {
            try
            {
                return new GreekTextEntryDialogXL();
            }
            catch (Exception exception)
            {
                logger.LogEvent(
                Velneto.RetailPlatform.Logging.EventSeverity.Error
                , Velneto.RetailPlatform.Logging.EventCategory.ControlFlow
                , exception.Message
                );
                return null;
            }
        }
        public static DialogResult DoPasswordTextDialog(Form owner, System.Text.StringBuilder line1, int maxlen, string crypt)
        {
            GreekTextEntryDialogXL tdp = createDialogTextEntry();
            if (tdp == null)
            {
                return DialogResult.Abort;
            }
            tdp.setNumberOfLines(1);
            tdp.setCryptString(crypt);
            DialogResult dr = tdp.setAndDisplayTextDialog(owner, new System.Text.StringBuilder(), line1, new System.Text.StringBuilder(), maxlen);
            tdp.Dispose();
            tdp = null;
            return dr;
        }
        public static DialogResult DoSingleLineTextDialog(Form owner, System.Text.StringBuilder line1, int maxlen)
		{
			
            GreekTextEntryDialogXL tdp = createDialogTextEntry();
			if(tdp == null)
				return DialogResult.Abort;
			
			tdp.setNumberOfLines(1);

			DialogResult dr = tdp.setAndDisplayTextDialog(owner, new System.Text.StringBuilder(), line1, new System.Text.StringBuilder(), maxlen);

			tdp.Dispose();
			tdp = null;

			return dr;
			
        }

		public static DialogResult DoThreeLineTextDialog(Form owner, System.Text.StringBuilder line1, System.Text.StringBuilder line2, System.Text.StringBuilder line3, int maxlen)
        {
            GreekTextEntryDialogXL tdp = createDialogTextEntry();
			if(tdp == null)
				return DialogResult.Abort;
			
			tdp.setNumberOfLines(3);

			tdp.setTextRequired(false);
			
			DialogResult dr = tdp.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			
			tdp.Dispose();
			tdp = null;

			return dr;
        }

        #endregion
    }

    
}
