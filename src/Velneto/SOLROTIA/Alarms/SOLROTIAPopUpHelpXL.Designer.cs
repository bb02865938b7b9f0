using System.Windows.Forms;
using Velneto.PM.Views.OnlineHelp;
using System.Drawing;
using Velneto.SOLROTIA.GUIComponents;

namespace Velneto.SOLROTIA.Alarms
{
    /// <summary>
    /// Large-format help dialog for pop-ups. The help text for a pop-up is looked up by its text ID,
    /// with optional arguments substituted into the text.
    /// </summary>
    public class SOLROTIAPopUpHelpXL : PopUpHelp
    {
        private new SOLROTIAHelpMediaSupport helpmedia;

        private new SOLROTIAHelpMediaSupport Helpmedia
        {
            get
            {
                if (this.helpmedia == null)
                {
                    this.helpmedia = new SOLROTIAHelpMediaSupport();
                }
                return this.helpmedia;
            }
        }

        public SOLROTIAPopUpHelpXL(string device, int errorCode, params string[] args):base (device, errorCode, args)
        {
            this.InitializeComponent();            
        }

        /// <summary>
        /// Create the Controls and add it to Controls of the Help window
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundPanel.BeginInit();
            this.picPlatform.BeginInit();
            this.SuspendLayout();
            //
            // backgroundPanel
            //
            this.backgroundPanel.DatabaseKey = "DialogXL.PopUpHelpDialog";
            this.backgroundPanel.Location = new System.Drawing.Point( -1, -1 );
            //
            // previousBtn
            //
            this.previousBtn.DatabaseKey = "Common.Previous";
            this.previousBtn.Location = new System.Drawing.Point( 260, 540 );
            this.previousBtn.Size = new System.Drawing.Size( 56, 56 );
            //
            // okButton
            //
            this.okButton.DatabaseKey = "FormPreviewOrderXL.btnAccept";
            this.okButton.Location = new System.Drawing.Point( 757, 544 );
            this.okButton.Size = new System.Drawing.Size( 48, 48 );
            //
            // nextButton
            //
            this.nextButton.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.nextButton.Location = new System.Drawing.Point( 568, 544 );
            this.nextButton.Size = new System.Drawing.Size( 48, 48 );
            //
            // picPlatform
            //
            this.picPlatform.Location = new System.Drawing.Point( 139, 46 );
            //
            // pageInfoLabel
            //
            this.pageInfoLabel.Location = new System.Drawing.Point( 397, 553 );
            this.pageInfoLabel.Text = "0 of 0";
            this.pageInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // borderPanel1
            //
            this.borderPanel1.AutoSize = true;
            this.borderPanel1.DatabaseKey = "DialogXL.PopUpHelpDialog.Line";
            this.borderPanel1.Location = new System.Drawing.Point( 115, 518 );
            this.borderPanel1.Size = new System.Drawing.Size( 650, 3 );
            //
            // transparentLabel1
            //
            this.transparentLabel1.Location = new System.Drawing.Point( 713, 609 );
            //
            // transparentLabel2
            //
            this.transparentLabel2.DatabaseKey = "CommonForm.Previous";
            this.transparentLabel2.Location = new System.Drawing.Point( 235, 609 );
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextDatabaseKey = "CommonForm.Previous";
            //
            // transparentLabel3
            //
            this.transparentLabel3.DatabaseKey = "FormCalibrateFilmProcessor.btnNext";
            this.transparentLabel3.Location = new System.Drawing.Point( 539, 609 );
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextDatabaseKey = "FormCalibrateFilmProcessor.btnNext";
            //
            // cancelLabel
            //
            this.cancelLabel.Location = new System.Drawing.Point( 32, 609 );
            //
            // cancelButton
            //
            this.cancelButton.DatabaseKey = "CommonFormXL.CancelSmallGold";
            this.cancelButton.Location = new System.Drawing.Point( 75, 544 );
            this.cancelButton.Size = new System.Drawing.Size( 48, 48 );
            //
            // SOLROTIAPopUpHelpXL
            //
            this.ClientSize = new System.Drawing.Size( 878, 654 );
            this.Name = "SOLROTIAPopUpHelpXL";
            this.backgroundPanel.EndInit();
            this.picPlatform.EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        /// <summary>
        /// Display the specified associated help text for the pop-up in the help text label.
        /// </summary>
        /// <param name="textID">ID for the help text</param>
        protected override void DisplayHelpTextLabel(string textID, params string[] args)
        {
            if ((textID != null) && (textID.Length > 0))
            {
                if (args != null && args.Length > 0)
                {
                    this.helpTextLabel.Text = this.Helpmedia.GetTextStringSubst(textID, args);
                }
                else
                {
                    this.helpTextLabel.Text = this.Helpmedia.GetTextString(textID);
                }
                this.helpTextLabel.Invalidate();
            }
        }
    }
}
