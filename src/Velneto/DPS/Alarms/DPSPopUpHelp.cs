/*
 * Pop-up help dialog for a device alarm. The base builds the form from the device, error code and
 * arguments. InitializeComponent then repositions the inherited buttons and labels and assigns
 * their text-database keys. Help text is resolved through a single help media support that is
 * created on first use.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.PM.Views.OnlineHelp;
using System.Net.NetworkInformation;

namespace Velneto.DPS.Alarms
{
    public class DPSPopUpHelp : PopUpHelp
    {
        #region Private Member Attributes 
        private DPSHelpMediaSupport helpmedia = null;
        #endregion Private Member Attributes
        /// <summary>
        /// Created on the first text lookup and reused for every later one.
        /// </summary>
        private DPSHelpMediaSupport Helpmedia
        {
            get
            {
                if (helpmedia == null)
               {
                    helpmedia = new DPSHelpMediaSupport();
                }
                return helpmedia;
            }
        }
        public DPSPopUpHelp(string device, int errorCode, params string[] args)
            : base(device, errorCode, args)
        {
           
            InitializeComponent();
        }
      
         # region Component Designer generated code
        /// <summary>
        /// Required method for Designer support. Do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlatform)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.Location = new System.Drawing.Point(-1, -1);
            // 
            // previousBtn
            // 
            this.previousBtn.DatabaseKey = "Common.Previous";
            this.previousBtn.Location = new System.Drawing.Point(260, 540);
            this.previousBtn.Size = new System.Drawing.Size(56, 56);
            // 
            // okButton
            // 
            this.okButton.DatabaseKey = "FormPreviewOrder.btnAccept";
            this.okButton.Location = new System.Drawing.Point(753, 540);
            this.okButton.Size = new System.Drawing.Size(56, 56);
            // 
            // nextButton
            // 
            this.nextButton.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.nextButton.Location = new System.Drawing.Point(564, 540);
            this.nextButton.Size = new System.Drawing.Size(56, 56);

            this.picPlatform.Location = new System.Drawing.Point(140, 46);
          
            this.pageInfoLabel.Location = new System.Drawing.Point(397, 553);
            this.pageInfoLabel.Text = "0 of 0";
            this.pageInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
           
            this.borderPanel1.AutoSize = true;
            this.borderPanel1.DatabaseKey = "Dialog.PopUpHelpDialog.Line";
            this.borderPanel1.Location = new System.Drawing.Point(115, 518);
            this.borderPanel1.Size = new System.Drawing.Size(650, 3);
            this.transparentLabel1.Location = new System.Drawing.Point(713, 609);
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "CommonForm.Previous";
            this.transparentLabel2.Location = new System.Drawing.Point(235, 609);
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextDatabaseKey = "CommonForm.Previous";
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormCalibrateFilmProcessor.btnNext";
            this.transparentLabel3.Location = new System.Drawing.Point(539, 609);
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextDatabaseKey = "FormCalibrateFilmProcessor.btnNext";
            // 
            // cancelLabel
            // 
            this.cancelLabel.Location = new System.Drawing.Point(32, 609);
            // 
            // cancelButton
            // 
            this.cancelButton.DatabaseKey = "CommonForm.CancelSmallGold";
            this.cancelButton.Location = new System.Drawing.Point(71, 540);
            this.cancelButton.Size = new System.Drawing.Size(56, 56);
            // 
            // DPSPopUpHelp
            // 
            this.ClientSize = new System.Drawing.Size(878, 654);
            this.Name = "DPSPopUpHelp";
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPlatform)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Responsible for showing the string for the given key.
        /// </summary>
        /// <param name="textID"></param>
        /// <param name="args"></param>
        protected override void DisplayHelpTextLabel(string textID, params string[] args)
        {
            // A null or empty key leaves the label's current text unchanged.
            if (textID != null && textID.Length > 0)
            {
                // When arguments are given, the substituting lookup fills them into the stored
                // text; otherwise the plain string is used.
                if (args != null && args.Length > 0)
                {
                    helpTextLabel.Text = Helpmedia.GetTextStringSubst(textID, args);

                }
                else
                {
                    helpTextLabel.Text = Helpmedia.GetTextString(textID);
                }
                // Forces a repaint so the new text shows.
                helpTextLabel.Invalidate();
            }
        }
        #endregion Protected Methods
    }
}
