/*
 * Shows a kiosk setup screen of lab-manager option toggles and keeps a controller in step with
 * them. On activation the form disables Save, clears the pickup-toggled flag, calls the
 * controller's EnteringForm, copies each controller flag into its toggle button, and hides the
 * film drop and film processing controls when the controller says not to display them. Each toggle
 * click writes that button's Checked value to the controller and enables Save. Save is refused
 * with a message box while active orders exist, or when the pickup option was clicked and pickup
 * orders exist; otherwise the controller saves. Cancel goes straight to the controller.
 */
#region Namespace Inclusions
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
#endregion

namespace Velneto.DPS.Admin.LabManager
{
    #region LabManagerSetup - FormSetupBase Code Behind class
    /// <summary>
    /// Holds no option values itself; every setting lives in the controller reached through
    /// MyController.
    /// </summary>
    public class FormLabManagerSetup : FormSetupBase, IKioskViewTransition
    {
        #region IFormLabManagerSetupController interface
        /// <summary>
        /// Contract the base Controller must satisfy for this form; the form reads and writes the
        /// Enable flags, queries the order checks before saving, and reads the Display flags only
        /// on activation.
        /// </summary>
        public interface IFormLabManagerSetupController
        {
            void Save();
            void Cancel();
            void EnteringForm();
            bool EnablePackaging { get; set; }
            bool EnableReadyForPickup { get; set; }
            bool EnableTrackingLabelBarcode { get; set; }
            bool EnablePickupTime { get; set; }
            bool EnableFilmDrop { get; set; }
            bool EnableFilmProcessing { get; set; }
            bool AnyActiveOrders { get; }
            bool AnyPickupOrders();
            bool DisplayFilmDrop { get; }
            bool DisplayFilmProcessing { get; }
        }
        #endregion


        #region Class member declerations

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPackaging;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnPackaging;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPickup;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnablePickup;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgBoxBtnBg;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPickupTime;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnablePickupTime;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnableBarcode;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnableBarcode;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilmDrop;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnFilmDrop;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilmProcessing;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnFilmProcessing;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set only by the pickup toggle's click and reset on each activation, so clicking it twice
        /// still counts as toggled and triggers the pickup-order check on Save.
        /// </summary>
        private bool _readyForPickupToggled; //track whether we should save the pickup flag
        
        //_tagFilmDrop/_tagFilmProc must match the control tags set in InitializeComponent
        private string _tagFilmDrop = "FilmDrop";
        /// <summary>
        /// toggleControlState matches these by substring, so a tag only has to contain this text to
        /// be affected.
        /// </summary>
        private string _tagFilmProc = "FilmProcessing";

        #endregion

        #region Constructor and Load handler
        //--------------------------------------------------------------------------------
        //   Constructor, Called when object created
        //--------------------------------------------------------------------------------
        public FormLabManagerSetup(ViewSettings vs) : base(vs)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public IFormLabManagerSetupController MyController
        {
            // Explicit cast, so a base Controller that does not implement the interface throws
            // InvalidCastException on first use.
            get { return (IFormLabManagerSetupController)base.Controller; }
        }
        #endregion

        #region Form Events/Click events

        /// <summary>
        /// event that is fired when the form gets focus with code in controller
        /// </summary>
        public void KioskViewActivated()
        {
            // Save stays disabled until a toggle click calls hasChanged.
            btnSave.Enabled = false;
            _readyForPickupToggled = false;

            // Called before the flags are read, so the values copied into the buttons reflect
            // whatever EnteringForm sets up.
            MyController.EnteringForm();
            btnEnablePickup.Checked = MyController.EnableReadyForPickup;
            btnPackaging.Checked = MyController.EnablePackaging; 
            btnEnableBarcode.Checked = MyController.EnableTrackingLabelBarcode;
            btnEnablePickupTime.Checked = MyController.EnablePickupTime;
            btnFilmProcessing.Checked = MyController.EnableFilmProcessing;
            btnFilmDrop.Checked = MyController.EnableFilmDrop;

            // Passing false, false both disables and hides every direct child tagged for that
            // feature, which here is a label and its button.
            if (!MyController.DisplayFilmDrop) 
                toggleControlState(_tagFilmDrop, false, false);
            if (!MyController.DisplayFilmProcessing)
                toggleControlState(_tagFilmProc, false, false);
        }
    

        protected override void  btnSave_Click(object sender, EventArgs e)
        {
            // Active orders are checked first and win: with any active order the save is blocked
            // even if pickup was never clicked.
            if (!MyController.AnyActiveOrders)
            {
                // Short-circuit means AnyPickupOrders is queried only after the pickup toggle was
                // clicked; changes to the other options save regardless of pickup orders.
                if (_readyForPickupToggled && MyController.AnyPickupOrders())
                {
                    //can't save system level changes w/ active pickup orders
                    displayMessageBox("FormSetupLabManager.lblCannotSavePickupOrders");
                }
                else
                {
                    // Save is reached only when no active orders exist and the pickup check passed
                    // or was skipped.
                    MyController.Save(); 
                }               
            }
            else
            { 
                //can't save anything w/ active orders in the prim
                displayMessageBox("FormSetupLabManager.lblCannotSaveActiveOrders"); 
            }   
        }
   
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.Cancel();
        }

        #endregion //Form Events

        #region Element Click Events
        private void btnPackaging_Click(object sender, System.EventArgs e)
        {
            // The cast assumes this handler is wired only to an ImageToggleButton; the controller
            // takes the Checked value as it stands when Click is raised.
            MyController.EnablePackaging = ((ImageToggleButton)sender).Checked;
            
            hasChanged();

        }

        private void btnEnablePickup_Click(object sender, System.EventArgs e)
        {
            MyController.EnableReadyForPickup = ((ImageToggleButton)sender).Checked;
            // Marks the pickup change so btnSave_Click runs the pickup-order check.
            _readyForPickupToggled = true;
            hasChanged();

        }

        private void btnEnablePickupTime_Click(object sender, System.EventArgs e)
        {
            MyController.EnablePickupTime = ((ImageToggleButton)sender).Checked;
            hasChanged();
        }

        private void btnEnableBarcode_Click(object sender, System.EventArgs e)
        {
            MyController.EnableTrackingLabelBarcode = ((ImageToggleButton)sender).Checked;
            hasChanged();
        }

        private void btnFilmDrop_Click(object sender, EventArgs e)
        {
            MyController.EnableFilmDrop = ((ImageToggleButton)sender).Checked;
            hasChanged();
        }

        private void btnFilmProcessing_Click(object sender, EventArgs e)
        {
            MyController.EnableFilmProcessing = ((ImageToggleButton)sender).Checked;
            hasChanged();
        }

        #endregion //Element Click Events

        #region Misc

        /// <summary>
        /// Only enables Save; the only place in this form that disables it again is
        /// KioskViewActivated.
        /// </summary>
        private void hasChanged()
        {
            btnSave.Enabled = true;
        }


        /// <summary>
        /// msgKey and the other keys are database keys for the dialog's text and images, not
        /// literal text.
        /// </summary>
        private void displayMessageBox(string msgKey)
        {
            KioskMessageBox kmb = new KioskMessageBox();
            kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kmb.MessageDatabaseKey = msgKey;
            kmb.LabelDatabaseKeys = "Common.OK";
            kmb.ButtonDatabaseKeys = "Dialog.Button.OK";

            kmb.TopMost = true;
            // Modal, so the save handler returns only after the user dismisses the dialog.
            kmb.ShowDialog();
        }

        //enable/disable and show/hide controls w/ relevent resource IDs
        private void toggleControlState(string tag, bool state, bool visible)
        {
            // Walks only the form's direct children; controls nested inside another container are
            // not searched.
            System.Windows.Forms.Control.ControlCollection ctrls = this.Controls;
            foreach (System.Windows.Forms.Control item in ctrls)
            {
                // Untagged controls are skipped, which avoids calling ToString on a null Tag.
                if (item.Tag != null && item.Tag.ToString().Contains(tag))
                {
                    item.Enabled = state;
                    item.Visible = visible;
                }
            }
        }

        #endregion //Misc
        
        #region Visual Studio Designer code

        /// <summary>
        /// Designer components are released only on an explicit dispose; the base class is disposed
        /// in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPackaging = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnPackaging = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblPickup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnablePickup = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imgBoxBtnBg = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPickupTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnablePickupTime = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblEnableBarcode = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnableBarcode = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblFilmDrop = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFilmDrop = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblFilmProcessing = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFilmProcessing = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormSetupLabManager.lblTitle";
            this.lblTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextDarkNormal;
            this.lblTitle.Text = "";
            this.lblTitle.TextDatabaseKey = "FormSetupLabManager.lblTitle";
            this.lblTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextDarkNormal;
            // 
            // lblPackaging
            // 
            this.lblPackaging.DatabaseKey = "FormSetuplabManager.lblEnablePackaging";
            this.lblPackaging.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPackaging.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblPackaging.ForeColor = System.Drawing.Color.White;
            this.lblPackaging.IdentifierForControl = null;
            this.lblPackaging.Location = new System.Drawing.Point(123, 336);
            this.lblPackaging.Name = "lblPackaging";
            this.lblPackaging.Size = new System.Drawing.Size(360, 48);
            this.lblPackaging.StaticContentControl = true;
            this.lblPackaging.TabIndex = 203;
            this.lblPackaging.Text = "label";
            this.lblPackaging.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPackaging.TextAlignLocked = false;
            this.lblPackaging.TextColorKey = null;
            this.lblPackaging.TextDatabaseKey = "FormSetuplabManager.lblEnablePackaging";
            this.lblPackaging.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblPackaging.TextMargin = 0;
            this.lblPackaging.TextOpacity = 255;
            this.lblPackaging.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPackaging.TextUseParentText = true;
            this.lblPackaging.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnPackaging
            // 
            this.btnPackaging.Checked = false;
            this.btnPackaging.DatabaseKey = "CommonForm.checkbox";
            this.btnPackaging.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnPackaging.Hilighted = false;
            this.btnPackaging.IdentifierForControl = null;
            this.btnPackaging.Location = new System.Drawing.Point(62, 336);
            this.btnPackaging.Name = "btnPackaging";
            this.btnPackaging.Size = new System.Drawing.Size(50, 50);
            this.btnPackaging.StaticContentControl = true;
            this.btnPackaging.TabIndex = 202;
            this.btnPackaging.Text = null;
            this.btnPackaging.TextAlignLocked = false;
            this.btnPackaging.TextColorKey = null;
            this.btnPackaging.TextDatabaseKey = null;
            this.btnPackaging.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnPackaging.TextMargin = 0;
            this.btnPackaging.TextOpacity = 255;
            this.btnPackaging.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPackaging.TextUseParentText = false;
            this.btnPackaging.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPackaging.UseVisualStyleBackColor = true;
            this.btnPackaging.Click += new System.EventHandler(this.btnPackaging_Click);
            // 
            // lblPickup
            // 
            this.lblPickup.DatabaseKey = "FormSetuplabManager.lblEnablePickup";
            this.lblPickup.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblPickup.ForeColor = System.Drawing.Color.White;
            this.lblPickup.IdentifierForControl = null;
            this.lblPickup.Location = new System.Drawing.Point(123, 272);
            this.lblPickup.Name = "lblPickup";
            this.lblPickup.Size = new System.Drawing.Size(360, 48);
            this.lblPickup.StaticContentControl = true;
            this.lblPickup.TabIndex = 205;
            this.lblPickup.Text = "Enable Ready for Pickup";
            this.lblPickup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPickup.TextAlignLocked = false;
            this.lblPickup.TextColorKey = null;
            this.lblPickup.TextDatabaseKey = "FormSetuplabManager.lblEnablePickup";
            this.lblPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblPickup.TextMargin = 0;
            this.lblPickup.TextOpacity = 255;
            this.lblPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPickup.TextUseParentText = true;
            this.lblPickup.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnablePickup
            // 
            this.btnEnablePickup.Checked = false;
            this.btnEnablePickup.DatabaseKey = "CommonForm.checkbox";
            this.btnEnablePickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnEnablePickup.Hilighted = false;
            this.btnEnablePickup.IdentifierForControl = null;
            this.btnEnablePickup.Location = new System.Drawing.Point(62, 272);
            this.btnEnablePickup.Name = "btnEnablePickup";
            this.btnEnablePickup.Size = new System.Drawing.Size(50, 50);
            this.btnEnablePickup.StaticContentControl = true;
            this.btnEnablePickup.TabIndex = 204;
            this.btnEnablePickup.Text = null;
            this.btnEnablePickup.TextAlignLocked = false;
            this.btnEnablePickup.TextColorKey = null;
            this.btnEnablePickup.TextDatabaseKey = null;
            this.btnEnablePickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnEnablePickup.TextMargin = 0;
            this.btnEnablePickup.TextOpacity = 255;
            this.btnEnablePickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnablePickup.TextUseParentText = false;
            this.btnEnablePickup.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnablePickup.UseVisualStyleBackColor = true;
            this.btnEnablePickup.Click += new System.EventHandler(this.btnEnablePickup_Click);
            // 
            // imgBoxBtnBg
            // 
            this.imgBoxBtnBg.DatabaseKey = "Setup.ConfigNetwork.StatusBox";
            this.imgBoxBtnBg.Location = new System.Drawing.Point(43, 130);
            this.imgBoxBtnBg.Name = "imgBoxBtnBg";
            this.imgBoxBtnBg.Size = new System.Drawing.Size(458, 500);
            this.imgBoxBtnBg.TabIndex = 313;
            this.imgBoxBtnBg.TabStop = false;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormSetuplabManager.lblOptions";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(43, 103);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(380, 24);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 314;
            this.transparentLabel1.Text = "label";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormSetuplabManager.lblOptions";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPickupTime
            // 
            this.lblPickupTime.DatabaseKey = "FormSetupLabManager.lblEnablePickupTime";
            this.lblPickupTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPickupTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblPickupTime.ForeColor = System.Drawing.Color.White;
            this.lblPickupTime.IdentifierForControl = null;
            this.lblPickupTime.Location = new System.Drawing.Point(123, 146);
            this.lblPickupTime.Name = "lblPickupTime";
            this.lblPickupTime.Size = new System.Drawing.Size(360, 48);
            this.lblPickupTime.StaticContentControl = true;
            this.lblPickupTime.TabIndex = 316;
            this.lblPickupTime.Text = "Enable Ready for Pickup";
            this.lblPickupTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPickupTime.TextAlignLocked = false;
            this.lblPickupTime.TextColorKey = null;
            this.lblPickupTime.TextDatabaseKey = "FormSetupLabManager.lblEnablePickupTime";
            this.lblPickupTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblPickupTime.TextMargin = 0;
            this.lblPickupTime.TextOpacity = 255;
            this.lblPickupTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPickupTime.TextUseParentText = true;
            this.lblPickupTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnablePickupTime
            // 
            this.btnEnablePickupTime.Checked = false;
            this.btnEnablePickupTime.DatabaseKey = "CommonForm.checkbox";
            this.btnEnablePickupTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnEnablePickupTime.Hilighted = false;
            this.btnEnablePickupTime.IdentifierForControl = null;
            this.btnEnablePickupTime.Location = new System.Drawing.Point(62, 146);
            this.btnEnablePickupTime.Name = "btnEnablePickupTime";
            this.btnEnablePickupTime.Size = new System.Drawing.Size(50, 50);
            this.btnEnablePickupTime.StaticContentControl = true;
            this.btnEnablePickupTime.TabIndex = 315;
            this.btnEnablePickupTime.Text = null;
            this.btnEnablePickupTime.TextAlignLocked = false;
            this.btnEnablePickupTime.TextColorKey = null;
            this.btnEnablePickupTime.TextDatabaseKey = null;
            this.btnEnablePickupTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnEnablePickupTime.TextMargin = 0;
            this.btnEnablePickupTime.TextOpacity = 255;
            this.btnEnablePickupTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnablePickupTime.TextUseParentText = false;
            this.btnEnablePickupTime.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnablePickupTime.UseVisualStyleBackColor = true;
            this.btnEnablePickupTime.Click += new System.EventHandler(this.btnEnablePickupTime_Click);
            // 
            // lblEnableBarcode
            // 
            this.lblEnableBarcode.DatabaseKey = "FormSetupLabManager.lblEnableBarcode";
            this.lblEnableBarcode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEnableBarcode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblEnableBarcode.ForeColor = System.Drawing.Color.White;
            this.lblEnableBarcode.IdentifierForControl = null;
            this.lblEnableBarcode.Location = new System.Drawing.Point(123, 209);
            this.lblEnableBarcode.Name = "lblEnableBarcode";
            this.lblEnableBarcode.Size = new System.Drawing.Size(360, 48);
            this.lblEnableBarcode.StaticContentControl = true;
            this.lblEnableBarcode.TabIndex = 318;
            this.lblEnableBarcode.Text = "Enable Ready for Pickup";
            this.lblEnableBarcode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableBarcode.TextAlignLocked = false;
            this.lblEnableBarcode.TextColorKey = null;
            this.lblEnableBarcode.TextDatabaseKey = "FormSetupLabManager.lblEnableBarcode";
            this.lblEnableBarcode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblEnableBarcode.TextMargin = 0;
            this.lblEnableBarcode.TextOpacity = 255;
            this.lblEnableBarcode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableBarcode.TextUseParentText = true;
            this.lblEnableBarcode.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnableBarcode
            // 
            this.btnEnableBarcode.Checked = false;
            this.btnEnableBarcode.DatabaseKey = "CommonForm.checkbox";
            this.btnEnableBarcode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnEnableBarcode.Hilighted = false;
            this.btnEnableBarcode.IdentifierForControl = null;
            this.btnEnableBarcode.Location = new System.Drawing.Point(62, 209);
            this.btnEnableBarcode.Name = "btnEnableBarcode";
            this.btnEnableBarcode.Size = new System.Drawing.Size(50, 50);
            this.btnEnableBarcode.StaticContentControl = true;
            this.btnEnableBarcode.TabIndex = 317;
            this.btnEnableBarcode.Text = null;
            this.btnEnableBarcode.TextAlignLocked = false;
            this.btnEnableBarcode.TextColorKey = null;
            this.btnEnableBarcode.TextDatabaseKey = null;
            this.btnEnableBarcode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnEnableBarcode.TextMargin = 0;
            this.btnEnableBarcode.TextOpacity = 255;
            this.btnEnableBarcode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnableBarcode.TextUseParentText = false;
            this.btnEnableBarcode.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnableBarcode.UseVisualStyleBackColor = true;
            this.btnEnableBarcode.Click += new System.EventHandler(this.btnEnableBarcode_Click);
            // 
            // lblFilmDrop
            // 
            this.lblFilmDrop.DatabaseKey = "";
            this.lblFilmDrop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFilmDrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblFilmDrop.ForeColor = System.Drawing.Color.White;
            this.lblFilmDrop.IdentifierForControl = null;
            this.lblFilmDrop.Location = new System.Drawing.Point(123, 464);
            this.lblFilmDrop.Name = "lblFilmDrop";
            this.lblFilmDrop.Size = new System.Drawing.Size(360, 48);
            this.lblFilmDrop.StaticContentControl = true;
            this.lblFilmDrop.TabIndex = 320;
            this.lblFilmDrop.Tag = "FilmDrop";
            this.lblFilmDrop.Text = "Enable Film Drop";
            this.lblFilmDrop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilmDrop.TextAlignLocked = false;
            this.lblFilmDrop.TextColorKey = null;
            this.lblFilmDrop.TextDatabaseKey = "";
            this.lblFilmDrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblFilmDrop.TextMargin = 0;
            this.lblFilmDrop.TextOpacity = 255;
            this.lblFilmDrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilmDrop.TextUseParentText = true;
            this.lblFilmDrop.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFilmDrop
            // 
            this.btnFilmDrop.Checked = false;
            this.btnFilmDrop.DatabaseKey = "CommonForm.checkbox";
            this.btnFilmDrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnFilmDrop.Hilighted = false;
            this.btnFilmDrop.IdentifierForControl = null;
            this.btnFilmDrop.Location = new System.Drawing.Point(62, 464);
            this.btnFilmDrop.Name = "btnFilmDrop";
            this.btnFilmDrop.Size = new System.Drawing.Size(50, 50);
            this.btnFilmDrop.StaticContentControl = true;
            this.btnFilmDrop.TabIndex = 319;
            this.btnFilmDrop.Tag = "FilmDrop";
            this.btnFilmDrop.Text = null;
            this.btnFilmDrop.TextAlignLocked = false;
            this.btnFilmDrop.TextColorKey = null;
            this.btnFilmDrop.TextDatabaseKey = null;
            this.btnFilmDrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnFilmDrop.TextMargin = 0;
            this.btnFilmDrop.TextOpacity = 255;
            this.btnFilmDrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFilmDrop.TextUseParentText = false;
            this.btnFilmDrop.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFilmDrop.UseVisualStyleBackColor = true;
            this.btnFilmDrop.Click += new System.EventHandler(this.btnFilmDrop_Click);
            // 
            // lblFilmProcessing
            // 
            this.lblFilmProcessing.DatabaseKey = "";
            this.lblFilmProcessing.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFilmProcessing.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblFilmProcessing.ForeColor = System.Drawing.Color.White;
            this.lblFilmProcessing.IdentifierForControl = null;
            this.lblFilmProcessing.Location = new System.Drawing.Point(123, 402);
            this.lblFilmProcessing.Name = "lblFilmProcessing";
            this.lblFilmProcessing.Size = new System.Drawing.Size(360, 48);
            this.lblFilmProcessing.StaticContentControl = true;
            this.lblFilmProcessing.TabIndex = 322;
            this.lblFilmProcessing.Tag = "FilmProcessing";
            this.lblFilmProcessing.Text = "Enable Film Processing";
            this.lblFilmProcessing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilmProcessing.TextAlignLocked = false;
            this.lblFilmProcessing.TextColorKey = null;
            this.lblFilmProcessing.TextDatabaseKey = "";
            this.lblFilmProcessing.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblFilmProcessing.TextMargin = 0;
            this.lblFilmProcessing.TextOpacity = 255;
            this.lblFilmProcessing.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilmProcessing.TextUseParentText = true;
            this.lblFilmProcessing.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFilmProcessing
            // 
            this.btnFilmProcessing.Checked = false;
            this.btnFilmProcessing.DatabaseKey = "CommonForm.checkbox";
            this.btnFilmProcessing.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnFilmProcessing.Hilighted = false;
            this.btnFilmProcessing.IdentifierForControl = null;
            this.btnFilmProcessing.Location = new System.Drawing.Point(62, 402);
            this.btnFilmProcessing.Name = "btnFilmProcessing";
            this.btnFilmProcessing.Size = new System.Drawing.Size(50, 50);
            this.btnFilmProcessing.StaticContentControl = true;
            this.btnFilmProcessing.TabIndex = 321;
            this.btnFilmProcessing.Tag = "FilmProcessing";
            this.btnFilmProcessing.Text = null;
            this.btnFilmProcessing.TextAlignLocked = false;
            this.btnFilmProcessing.TextColorKey = null;
            this.btnFilmProcessing.TextDatabaseKey = null;
            this.btnFilmProcessing.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.btnFilmProcessing.TextMargin = 0;
            this.btnFilmProcessing.TextOpacity = 255;
            this.btnFilmProcessing.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFilmProcessing.TextUseParentText = false;
            this.btnFilmProcessing.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFilmProcessing.UseVisualStyleBackColor = true;
            this.btnFilmProcessing.Click += new System.EventHandler(this.btnFilmProcessing_Click);
            // 
            // FormLabManagerSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblFilmDrop);
            this.Controls.Add(this.btnFilmDrop);
            this.Controls.Add(this.lblEnableBarcode);
            this.Controls.Add(this.btnEnableBarcode);
            this.Controls.Add(this.lblPickupTime);
            this.Controls.Add(this.btnEnablePickupTime);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.btnPackaging);
            this.Controls.Add(this.btnFilmProcessing);
            this.Controls.Add(this.btnEnablePickup);
            this.Controls.Add(this.lblPackaging);
            this.Controls.Add(this.lblPickup);
            this.Controls.Add(this.lblFilmProcessing);
            this.Controls.Add(this.imgBoxBtnBg);
            this.Name = "FormLabManagerSetup";
            this.Text = "FormLabManagerSetup";
            this.Controls.SetChildIndex(this.imgBoxBtnBg, 0);
            this.Controls.SetChildIndex(this.lblFilmProcessing, 0);
            this.Controls.SetChildIndex(this.lblPickup, 0);
            this.Controls.SetChildIndex(this.lblPackaging, 0);
            this.Controls.SetChildIndex(this.btnEnablePickup, 0);
            this.Controls.SetChildIndex(this.btnFilmProcessing, 0);
            this.Controls.SetChildIndex(this.btnPackaging, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.btnEnablePickupTime, 0);
            this.Controls.SetChildIndex(this.lblPickupTime, 0);
            this.Controls.SetChildIndex(this.btnEnableBarcode, 0);
            this.Controls.SetChildIndex(this.lblEnableBarcode, 0);
            this.Controls.SetChildIndex(this.btnFilmDrop, 0);
            this.Controls.SetChildIndex(this.lblFilmDrop, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion //Visual Studio Designer code
    
    }
    #endregion //Code Behind class FormLabManagerSetup
}//end namespace Velneto.DPS.Admin.LabManager
