/*
 * Shows a kiosk dialog that offers two apps and lets the user either pick one of them or confirm
 * they already have the app. When the view is activated, it asks the controller for the two app
 * keys and stores them in fields. It then builds each label's text and each icon's image key by
 * adding fixed suffixes to those keys. Clicking any control of an app entry passes that entry's
 * key to AppChosen. The OK button and the have-app text both call GotApp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Summary description for FormDualBrandedGotAppDialogXL.
    /// </summary>
    public class FormDualBrandedGotAppDialogXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        private LoggingHelper _logger;

        /// <summary>
        /// Filled by GetAppKeys on activation. It is the prefix for the first entry's text and icon
        /// keys, and the value its click handlers send.
        /// </summary>
        private string firstAppKey = "";
        private string secondAppKey = "";
        /// <summary>
        /// Shared media lookup that turns text keys into display strings.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        #region Supporting Classes
        /// <summary>
        /// Builds the controls, then clears the base message text and hides the platform button.
        /// </summary>
        public FormDualBrandedGotAppDialogXL( ViewSettings viewSettings )
            : base (viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper ("FormDualBrandedGotAppDialogXL");

            this.MessageText = "";
            this.ButtonPlatformVisible = false;
        }

    

        #endregion

        #region Properties

       
        /// <summary>
        /// The `as` cast yields null when the controller does not implement IController, so every
        /// call made through this property needs that interface.
        /// </summary>
        private FormDualBrandedGotAppDialogXL.IController MyController
        {
            get { return Controller as FormDualBrandedGotAppDialogXL.IController;}
        }

        #endregion

        #region Methods

    


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
       
        #endregion

        #region IKioskActions Members

        /// <summary>
        /// No action button is offered, so the graphic and text keys are empty.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return ""; }
        }

        public string ActionTextKey
        {
            get { return ""; }
        }
        #endregion
        #region IKioskViewTransition Implementation

        /// <summary>
        /// The keys must be fetched before SetupForm, because SetupForm builds every lookup key
        /// from them. The suspend/resume pair forces a layout pass after the texts change.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.GetAppKeys(out firstAppKey,out secondAppKey);
            SetupForm();
            ((Control)this).SuspendLayout();
            ((Control)this).ResumeLayout();
        }
        private void SetupForm()
        {
            // For a branded key "B", this looks up "B.WifiAppName" and substitutes it into the
            // HaveApp string.
            haveAppText.TextDatabaseKey = _mm.GetTextStringSubst("FormDualBrandedGotAppDialogXL.HaveApp", new string[] { _mm.GetTextString(MyController.GetBrandedKey() + ".WifiAppName") });
            SetupFirstApp();
            SetupSecondApp();
        }
        private void SetupFirstApp()
        {
          
                //Set the messaging
                downloadAppOneText.TextDatabaseKey = _mm.GetTextStringSubst("FormDualBrandedGotAppDialogXL.DownloadApp", new string[] { _mm.GetTextString(firstAppKey + ".WifiAppName") });
                // The description key is firstAppKey followed by
                // ".FormDualBrandedGotAppDialogXL.AppDescription".
                appOneDescription.TextDatabaseKey = _mm.GetTextString(firstAppKey + ".FormDualBrandedGotAppDialogXL.AppDescription");

                //setup the app icon
                appOneImage.DatabaseKey = firstAppKey + ".FormDualBrandedGotAppDialogXL.AppIcon";
                // Repaints so the icon named by the new DatabaseKey is shown.
                appOneImage.Refresh();
          
            
       
         
           
           
        }

        /// <summary>
        /// Mirrors SetupFirstApp, using secondAppKey for the lower entry's controls.
        /// </summary>
        private void SetupSecondApp()
        {
           
                //Set the messaging
                downloadAppTwoText.TextDatabaseKey = _mm.GetTextStringSubst("FormDualBrandedGotAppDialogXL.DownloadApp", new string[] { _mm.GetTextString(secondAppKey + ".WifiAppName") });
                appTwoDescription.TextDatabaseKey = _mm.GetTextString(secondAppKey + ".FormDualBrandedGotAppDialogXL.AppDescription");

                //setup the app icon
                appTwoImage.DatabaseKey = secondAppKey + ".FormDualBrandedGotAppDialogXL.AppIcon";
                appTwoImage.Refresh();
           
      
         
           
        }

     

        /// <summary>
        /// Previous and start-over navigation are both hidden on this dialog.
        /// </summary>
        public override bool PreviousVisible { get { return false; } }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        #endregion

        #region InterfaceToControllerImplementer
        /// <summary>
        /// The controller supplies the brand prefix and the two app keys, and receives either the
        /// chosen key or the already-have-app signal.
        /// </summary>
        public interface IController
        {

            string GetBrandedKey( );
       
            void AppChosen(string key);
            void GetAppKeys(out string _firstKey,out string _secondKey);
            void GotApp();

        }
        #endregion


        #region Windows Form Designer generated code
        private ImageButton gotAppButton;
        private ImageButton appOneImage;
        private ImageButton appTwoImage;
        private TransparentLabel downloadAppTwoText;
        private TransparentLabel appTwoDescription;
        private TransparentLabel downloadAppOneText;
        private TransparentLabel haveAppText;
        private TransparentLabel headingText;
        private TransparentLabel appOneDescription;
        private BorderPanel MyBkgnd;

        
        /// <summary>
        /// Places the controls on a 1920x1080 client area. Each SetChildIndex(…, 0) moves a control
        /// to the front, so MyBkgnd ends up at the back and headingText in front.
        /// </summary>
        private void InitializeComponent()
        {
            this.gotAppButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.appOneImage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.appTwoImage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downloadAppTwoText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.appTwoDescription = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.downloadAppOneText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.haveAppText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.headingText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.appOneDescription = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MyBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
          
           
            
            // 
            // gotAppButton
            // 
            this.gotAppButton.AutoClickEnabled = true;
            this.gotAppButton.DatabaseKey = "Dialog.Button.OKLarge";
            this.gotAppButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.gotAppButton.Hilighted = false;
            this.gotAppButton.IdentifierForControl = null;
            this.gotAppButton.Location = new System.Drawing.Point(570, 340);
            this.gotAppButton.Name = "gotAppButton";
            this.gotAppButton.SecureLogging = false;
            this.gotAppButton.Size = new System.Drawing.Size(70, 70);
            this.gotAppButton.StaticContentControl = true;
            this.gotAppButton.TabIndex = 22;
            this.gotAppButton.Text = "previousBtn";
            this.gotAppButton.TextAlignLocked = false;
            this.gotAppButton.TextColorKey = null;
            this.gotAppButton.TextDatabaseKey = null;
            this.gotAppButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.gotAppButton.TextMargin = 0;
            this.gotAppButton.TextOpacity = ((byte)(255));
            this.gotAppButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.gotAppButton.TextUseParentText = false;
            this.gotAppButton.Trimming = System.Drawing.StringTrimming.Word;
            this.gotAppButton.Click += new System.EventHandler(this.gotAppButton_Click);
            
            // 
            // appOneImage
            // 
            this.appOneImage.AutoClickEnabled = true;
            this.appOneImage.DatabaseKey = "ImageKey";
            this.appOneImage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.appOneImage.Hilighted = false;
            this.appOneImage.IdentifierForControl = null;
            this.appOneImage.Location = new System.Drawing.Point(552, 472);
            this.appOneImage.Name = "appOneImage";
            this.appOneImage.SecureLogging = false;
            this.appOneImage.Size = new System.Drawing.Size(111, 91);
            this.appOneImage.StaticContentControl = true;
            this.appOneImage.TabIndex = 23;
            this.appOneImage.Text = "imageButton1";
            this.appOneImage.TextAlignLocked = false;
            this.appOneImage.TextColorKey = null;
            this.appOneImage.TextDatabaseKey = null;
            this.appOneImage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.appOneImage.TextMargin = 0;
            this.appOneImage.TextOpacity = ((byte)(255));
            this.appOneImage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.appOneImage.TextUseParentText = false;
            this.appOneImage.Trimming = System.Drawing.StringTrimming.Word;
            this.appOneImage.Click += new System.EventHandler(this.appOneImage_Click);
          
            // 
            // appTwoImage
            // 
            this.appTwoImage.AutoClickEnabled = true;
            this.appTwoImage.DatabaseKey = "ImageKey";
            this.appTwoImage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.appTwoImage.Hilighted = false;
            this.appTwoImage.IdentifierForControl = null;
            this.appTwoImage.Location = new System.Drawing.Point(552, 614);
            this.appTwoImage.Name = "appTwoImage";
            this.appTwoImage.SecureLogging = false;
            this.appTwoImage.Size = new System.Drawing.Size(111, 91);
            this.appTwoImage.StaticContentControl = true;
            this.appTwoImage.TabIndex = 24;
            this.appTwoImage.Text = "imageButton2";
            this.appTwoImage.TextAlignLocked = false;
            this.appTwoImage.TextColorKey = null;
            this.appTwoImage.TextDatabaseKey = null;
            this.appTwoImage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.appTwoImage.TextMargin = 0;
            this.appTwoImage.TextOpacity = ((byte)(255));
            this.appTwoImage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.appTwoImage.TextUseParentText = false;
            this.appTwoImage.Trimming = System.Drawing.StringTrimming.Word;
            this.appTwoImage.Click += new System.EventHandler(this.appTwoImage_Click);
          
            // 
            // downloadAppTwoText
            // 
            this.downloadAppTwoText.DatabaseKey = "FormDualBrandedGotAppDialogXL.DownloadApp";
            this.downloadAppTwoText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.downloadAppTwoText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.downloadAppTwoText.ForeColor = System.Drawing.Color.White;
            this.downloadAppTwoText.IdentifierForControl = null;
            this.downloadAppTwoText.Location = new System.Drawing.Point(695, 614);
            this.downloadAppTwoText.Name = "downloadAppTwoText";
            this.downloadAppTwoText.Size = new System.Drawing.Size(681, 33);
            this.downloadAppTwoText.StaticContentControl = true;
            this.downloadAppTwoText.TabIndex = 27;
            this.downloadAppTwoText.Text = "label";
            this.downloadAppTwoText.TextAlignLocked = false;
            this.downloadAppTwoText.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.downloadAppTwoText.TextDatabaseKey = "FormDualBrandedGotAppDialogXL.DownloadApp";
            this.downloadAppTwoText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.downloadAppTwoText.TextMargin = 0;
            this.downloadAppTwoText.TextOpacity = ((byte)(255));
            this.downloadAppTwoText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downloadAppTwoText.TextUseParentText = true;
            this.downloadAppTwoText.Trimming = System.Drawing.StringTrimming.Word;
            this.downloadAppTwoText.Click += new System.EventHandler(this.downloadAppTwoText_Click);
          
            // 
            // appTwoDescription
            // 
            this.appTwoDescription.DatabaseKey = "Common.OK";
            this.appTwoDescription.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.appTwoDescription.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SelectionListEntry;
            this.appTwoDescription.ForeColor = System.Drawing.Color.White;
            this.appTwoDescription.IdentifierForControl = null;
            this.appTwoDescription.Location = new System.Drawing.Point(695, 656);
            this.appTwoDescription.Name = "appTwoDescription";
            this.appTwoDescription.Size = new System.Drawing.Size(681, 78);
            this.appTwoDescription.StaticContentControl = true;
            this.appTwoDescription.TabIndex = 28;
            this.appTwoDescription.Text = "label";
            this.appTwoDescription.TextAlignLocked = false;
            this.appTwoDescription.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.appTwoDescription.TextDatabaseKey = "Common.OK";
            this.appTwoDescription.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SelectionListEntry;
            this.appTwoDescription.TextMargin = 0;
            this.appTwoDescription.TextOpacity = ((byte)(255));
            this.appTwoDescription.TextTrimming = System.Drawing.StringTrimming.Word;
            this.appTwoDescription.TextUseParentText = true;
            this.appTwoDescription.Trimming = System.Drawing.StringTrimming.Word;
            this.appTwoDescription.Click += new System.EventHandler(this.appTwoDescription_Click);
          
            // 
            // downloadAppOneText
            // 
            this.downloadAppOneText.DatabaseKey = "FormDualBrandedGotAppDialogXL.DownloadApp";
            this.downloadAppOneText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.downloadAppOneText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.downloadAppOneText.ForeColor = System.Drawing.Color.White;
            this.downloadAppOneText.IdentifierForControl = null;
            this.downloadAppOneText.Location = new System.Drawing.Point(695, 472);
            this.downloadAppOneText.Name = "downloadAppOneText";
            this.downloadAppOneText.Size = new System.Drawing.Size(681, 42);
            this.downloadAppOneText.StaticContentControl = true;
            this.downloadAppOneText.TabIndex = 29;
            this.downloadAppOneText.Text = "label";
            this.downloadAppOneText.TextAlignLocked = false;
            this.downloadAppOneText.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.downloadAppOneText.TextDatabaseKey = "FormDualBrandedGotAppDialogXL.DownloadApp";
            this.downloadAppOneText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.downloadAppOneText.TextMargin = 0;
            this.downloadAppOneText.TextOpacity = ((byte)(255));
            this.downloadAppOneText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downloadAppOneText.TextUseParentText = true;
            this.downloadAppOneText.Trimming = System.Drawing.StringTrimming.Word;
            this.downloadAppOneText.Click += new System.EventHandler(this.downloadAppOneText_Click);
            
            // 
            // haveAppText
            // 
            this.haveAppText.DatabaseKey = "FormDualBrandedGotAppDialogXL.HaveApp";
            this.haveAppText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.haveAppText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.haveAppText.ForeColor = System.Drawing.Color.White;
            this.haveAppText.IdentifierForControl = null;
            this.haveAppText.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.haveAppText.Location = new System.Drawing.Point(695, 340);
            this.haveAppText.Name = "haveAppText";
            this.haveAppText.Size = new System.Drawing.Size(681, 118);
            this.haveAppText.StaticContentControl = true;
            this.haveAppText.TabIndex = 31;
            this.haveAppText.Text = "label";
            this.haveAppText.TextAlignLocked = false;
            this.haveAppText.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.haveAppText.TextDatabaseKey = "FormDualBrandedGotAppDialogXL.HaveApp";
            this.haveAppText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.haveAppText.TextMargin = 0;
            this.haveAppText.TextOpacity = ((byte)(255));
            this.haveAppText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.haveAppText.TextUseParentText = true;
            this.haveAppText.Trimming = System.Drawing.StringTrimming.Word;
            this.haveAppText.Click += new System.EventHandler(this.haveAppText_Click);
            
            // 
            // headingText
            // 
            this.headingText.DatabaseKey = "FormDualBrandedGotAppDialogXL.TransferOption";
            this.headingText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.headingText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.headingText.ForeColor = System.Drawing.Color.White;
            this.headingText.IdentifierForControl = null;
            this.headingText.Location = new System.Drawing.Point(499, 277);
            this.headingText.Name = "headingText";
            this.headingText.Size = new System.Drawing.Size(877, 33);
            this.headingText.StaticContentControl = true;
            this.headingText.TabIndex = 33;
            this.headingText.Text = "label";
            this.headingText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.headingText.TextAlignLocked = false;
            this.headingText.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.headingText.TextDatabaseKey = "FormDualBrandedGotAppDialogXL.TransferOption";
            this.headingText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PresentationTextBox;
            this.headingText.TextMargin = 0;
            this.headingText.TextOpacity = ((byte)(255));
            this.headingText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.headingText.TextUseParentText = true;
            this.headingText.Trimming = System.Drawing.StringTrimming.Word;
            //
            // appOneDescription
            //
            this.appOneDescription.DatabaseKey = "Common.OK";
            this.appOneDescription.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.appOneDescription.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SelectionListEntry;
            this.appOneDescription.ForeColor = System.Drawing.Color.White;
            this.appOneDescription.IdentifierForControl = null;
            this.appOneDescription.Location = new System.Drawing.Point(695, 514);
            this.appOneDescription.Name = "appOneDescription";
            this.appOneDescription.Size = new System.Drawing.Size(681, 78);
            this.appOneDescription.StaticContentControl = true;
            this.appOneDescription.TabIndex = 30;
            this.appOneDescription.Text = "label";
            this.appOneDescription.TextAlignLocked = false;
            this.appOneDescription.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.appOneDescription.TextDatabaseKey = "Common.OK";
            this.appOneDescription.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SelectionListEntry;
            this.appOneDescription.TextMargin = 0;
            this.appOneDescription.TextOpacity = ((byte)(255));
            this.appOneDescription.TextTrimming = System.Drawing.StringTrimming.Word;
            this.appOneDescription.TextUseParentText = true;
            this.appOneDescription.Trimming = System.Drawing.StringTrimming.Word;
            this.appOneDescription.Click += new System.EventHandler(this.appOneDescription_Click);

            
           
            
            // 
            // MyBkgnd
            //
            this.MyBkgnd.DatabaseKey = "Dialog.Background.Alert";
            this.MyBkgnd.Location = new System.Drawing.Point(321, 227);
            this.MyBkgnd.Name = "MyBkgnd";
            this.MyBkgnd.Size = new System.Drawing.Size(1248, 526);
            this.MyBkgnd.TabIndex = 21;

            // 
            // FormDualBrandedGotAppDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
           
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            
            this.Controls.Add(this.headingText);
            this.Controls.Add(this.haveAppText);
            this.Controls.Add(this.appOneDescription);
            
            this.Controls.Add(this.downloadAppOneText);
            this.Controls.Add(this.appTwoDescription);
            this.Controls.Add(this.downloadAppTwoText);
            this.Controls.Add(this.appTwoImage);
            this.Controls.Add(this.appOneImage);
            this.Controls.Add(this.gotAppButton);
            this.Controls.Add(this.MyBkgnd);
            this.Name = "FormDualBrandedGotAppDialogXL";
            
            this.ShowInTaskbar = false;
            this.Text = "FormDualBrandedGotAppDialogXL";
            this.Controls.SetChildIndex(this.MyBkgnd, 0);
            this.Controls.SetChildIndex(this.gotAppButton, 0);
            this.Controls.SetChildIndex(this.appOneImage, 0);
            this.Controls.SetChildIndex(this.appTwoImage, 0);
            this.Controls.SetChildIndex(this.downloadAppTwoText, 0);
            this.Controls.SetChildIndex(this.appTwoDescription, 0);
            this.Controls.SetChildIndex(this.downloadAppOneText, 0);
            this.Controls.SetChildIndex(this.appOneDescription, 0);
            this.Controls.SetChildIndex(this.haveAppText, 0);
       
            this.Controls.SetChildIndex(this.headingText, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The first entry's icon, download text and description all send firstAppKey.
        /// </summary>
        private void appOneImage_Click(object sender, EventArgs e)
        {
            MyController.AppChosen(firstAppKey);
        }

        private void appTwoImage_Click(object sender, EventArgs e)
        {
            MyController.AppChosen(secondAppKey);
        }

        /// <summary>
        /// Confirms the user already has the app; the have-app text does the same.
        /// </summary>
        private void gotAppButton_Click(object sender, EventArgs e)
        {
            MyController.GotApp();
        }

        private void downloadAppOneText_Click(object sender, EventArgs e)
        {
            MyController.AppChosen(firstAppKey);
        }

        private void appOneDescription_Click(object sender, EventArgs e)
        {
            MyController.AppChosen(firstAppKey);
        }

        private void downloadAppTwoText_Click(object sender, EventArgs e)
        {
            MyController.AppChosen(secondAppKey);
        }

        private void appTwoDescription_Click(object sender, EventArgs e)
        {
            MyController.AppChosen(secondAppKey);
        }

        /// <summary>
        /// Makes the have-app message act like the OK button.
        /// </summary>
        private void haveAppText_Click(object sender, EventArgs e)
        {
            MyController.GotApp();
        }
    }
}
