/*
 * A kiosk admin screen for choosing one imaging effects profile from up to five radio-style toggle
 * buttons, then saving or cancelling the choice. All data and actions go through the nested
 * controller interface. When the view transition finishes, the form tells the controller it is
 * entering, then asks it for the selectable profiles and the current selection and shows matching
 * buttons and labels. Each click stores the new index on the controller and enables Save only when
 * it differs from the index read at the last refresh. Save asks the controller to apply the
 * change, shows an alert if that fails, and then reports the click either way.
 */
namespace Velneto.DPS.Admin.SystemConfig
{
    using Velneto.DPS.AppObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class FormSetupImagingPreferences : FormSetupBase, IKioskViewTransition
    {
        private readonly LoggingHelper _logger;
        // Private extensible type variables.
        private readonly ImageToggleButton[] _effectsButtons;
        /// <summary>
        /// Parallel to _effectsButtons: slot i of both arrays is the same on-screen choice, so both
        /// must keep the same length and order.
        /// </summary>
        private readonly TransparentLabel[] _effectsLabels;
        /// <summary>
        /// Holds the controller's selection as read by RefreshControls and stays -1 until then. The
        /// click handler compares against it to decide whether Save is enabled.
        /// </summary>
        private int _originalSelectedEffectsProfileIndex = -1;

        private BorderPanel borderPanelEffectProfile;
        private TransparentLabel lblEffectHeader;
        private TransparentLabel lblColorEffectChoice1;
        private ImageToggleButton imageToggleButton1;
        private ImageToggleButton imageToggleButton2;
        private ImageToggleButton imageToggleButton3;
        private ImageToggleButton imageToggleButton4;
        private ImageToggleButton imageToggleButton5;
        private TransparentLabel lblColorEffectChoice2;
        private TransparentLabel lblColorEffectChoice3;
        private TransparentLabel lblColorEffectChoice4;
        private TransparentLabel lblColorEffectChoice5;
        // Private data members.
        private System.ComponentModel.IContainer components;
        private TransparentLabel lblEffectMsg;

        #region FormSetupImagingPreferences Constructor
        /// <summary>
        /// Constructor for FormSetupImagingPreferences.
        /// </summary>
        /// <param name="viewSettings">Current ViewSettings</param>
        public FormSetupImagingPreferences(ViewSettings viewSettings)
                : base(viewSettings)
        {
            // this call is for the forms designer in VS.NET, and is required.
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupImagingPreferences");
            // Built only after InitializeComponent, because the designer fields are null until
            // then.
            _effectsButtons = new ImageToggleButton[] { imageToggleButton1, imageToggleButton2, imageToggleButton3, imageToggleButton4, imageToggleButton5 };
            _effectsLabels = new TransparentLabel[] { lblColorEffectChoice1, lblColorEffectChoice2, lblColorEffectChoice3, lblColorEffectChoice4, lblColorEffectChoice5 };
        }
        #endregion

        #region MyController property
        /// <summary>
        /// Reference to Controller instance.
        /// </summary>
        private IController MyController
        {
            get
            {
                // The as cast yields null if the base Controller does not implement this
                // interface, so every MyController call would then throw a NullReferenceException.
                return Controller as IController;
            }
        }
        #endregion

        #region IKioskViewTransition
        /// <summary>
        /// The view transition has been completed and the form is being shown.
        /// Invokes the page on the controller and causing the flow of the page 
        /// to continue as a result.
        /// </summary>
        public void KioskViewActivated()
        {
            // The controller is told first, so the profile list and selected index that
            // RefreshControls reads are taken after it has handled entry.
            MyController.EnteringForm();

            RefreshControls();
        }

        #endregion

        #region Button Event Handler
        /// <summary>
        /// Click event handler for the Save button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // Inform Controller of button action.
            // Call the interface directly. This allow the JITed method to be called
            // no matter what Controller implements the interface.
            // It also allow the compiler to detect any issues.
            if (!MyController.ApplyEffectsProfileChanges())
            {
                // Applying effects profile update failed. Display error message.
                KioskMessageBox msg = new KioskMessageBox();
                msg.LabelDatabaseKeys = "Common.OK";
                msg.ButtonDatabaseKeys = "Dialog.Button.OK";
                msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msg.MessageDatabaseKey = "FormSetupImagingPreferences.ApplyingEffectsProfileChangesFailed";
                msg.ShowDialog();
            }
            // Runs whether or not applying succeeded, and only after the modal alert (if shown)
            // has been closed.
            MyController.SaveBtnClicked();
        }

        /// <summary>
        /// Click event handler for the Cancel button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Inform Controller of button action.
            // Call the interface directly. This allow the JITed method to be called
            // no matter what Controller implements the interface.
            // It also allow the compiler to detect any issues.
            MyController.CancelBtnClicked();
        }
        #endregion

        #region Controller's IView interface implementation
        /// <summary>
        /// Refresh controls to match data source.
        /// </summary>
        private void RefreshControls()
        {
            // Configure toggle buttons and options text.
            btnSave.Enabled = false;
            // Save starts disabled because nothing has changed since the selection was loaded.
            btnCancel.Enabled = true;

            // Reset all controls.
            int index;
            // Every slot is unchecked and hidden first, so slots past the end of the profile list
            // stay hidden.
            for (index = 0; index < _effectsButtons.Length; index++)
            {
                _effectsButtons[index].Checked = false;
                _effectsButtons[index].Visible = false;
            }
            for (index = 0; index < _effectsLabels.Length; index++)
            {
                _effectsLabels[index].Visible = false;
            }

            // The list is used by position, so it may hold at most five entries; a sixth would
            // index past the arrays and throw. An empty list leaves every slot hidden.
            List<EffectsProfileData> effectsToDisplay = MyController.GetEffectsListToDisplay();
            // Display only those effects that user can select.
            for (int profileIndex = 0; profileIndex < effectsToDisplay.Count; profileIndex++)
            {
                _effectsLabels[profileIndex].TextDatabaseKey = effectsToDisplay[profileIndex].EffectsProfileNameTextDBKey;
                _effectsLabels[profileIndex].Visible = true;
                // The Tag holds the slot index boxed as an int, which the click handler unboxes to
                // learn which choice was pressed.
                _effectsButtons[profileIndex].Tag = profileIndex;
                _effectsButtons[profileIndex].Visible = true;
            }

            // Set selected effect profile.
            _originalSelectedEffectsProfileIndex = MyController.SelectedEffectsProfileIndex;
            // The selected index must lie between 0 and 4, or this throws. For example, with three
            // profiles and a selected index of 1, buttons 0 to 2 are shown and button 1 is
            // checked.
            _effectsButtons[_originalSelectedEffectsProfileIndex].Checked = true;
        }
        
        /// <summary>
        /// Occurs when the checked state of a ImageToggleButton is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageToggleButton_Click(object sender, EventArgs e)
        {
            try
            {
                ImageToggleButton cbrg = (ImageToggleButton)sender;
                // Only slots filled by RefreshControls carry a Tag. A null Tag would make this
                // unboxing throw, and the catch below would log it.
                int indexChecked = (int)cbrg.Tag;

                // Uncheck all other radio buttons.
                for (int index = 0; index < _effectsButtons.Length; index++)
                {
                    // The buttons do not exclude each other by themselves, so this loop enforces
                    // single selection by checking only the pressed slot.
                    if (indexChecked == index)
                    {
                        _effectsButtons[index].Checked = true;
                    }
                    else
                    {
                        _effectsButtons[index].Checked = false;
                    }
                }
                // The controller holds the pending choice. It is applied only when Save calls
                // ApplyEffectsProfileChanges.
                MyController.SelectedEffectsProfileIndex = indexChecked;

                // For example, if the original index is 2, clicking slot 0 enables Save, and
                // clicking slot 2 again disables it.
                if (indexChecked != _originalSelectedEffectsProfileIndex)
                {
                    btnSave.Enabled = true;
                }
                else
                {
                    btnSave.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. If it occurs before the index is
                // stored on the controller, the controller keeps its previous selection.
                _logger.LogErr("imageToggleButton_Click - exception during processing, message = " + ex.ToString());
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the managed container is disposed, and only on an explicit Dispose; the base
            // class handles its own part afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.borderPanelEffectProfile = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lblEffectHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblColorEffectChoice1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageToggleButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imageToggleButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imageToggleButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imageToggleButton4 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imageToggleButton5 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblColorEffectChoice2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblColorEffectChoice3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblColorEffectChoice4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblColorEffectChoice5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEffectMsg = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.ImagingPrefs.Title";
            this.lblTitle.TextDatabaseKey = "Setup.ImagingPrefs.Title";
            // 
            // borderPanelEffectProfile
            // 
            this.borderPanelEffectProfile.DatabaseKey = "CommonAdminForm.SetupPlatform1";
            this.borderPanelEffectProfile.Location = new System.Drawing.Point(41, 79);
            this.borderPanelEffectProfile.Name = "borderPanelEffectProfile";
            this.borderPanelEffectProfile.Size = new System.Drawing.Size(458, 352);
            this.borderPanelEffectProfile.TabIndex = 209;
            this.borderPanelEffectProfile.TabStop = false;
            // 
            // lblEffectHeader
            // 
            this.lblEffectHeader.DatabaseKey = "Setup.ImagingPrefs.lblSelectEffect";
            this.lblEffectHeader.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEffectHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblEffectHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEffectHeader.IdentifierForControl = null;
            this.lblEffectHeader.Location = new System.Drawing.Point(43, 49);
            this.lblEffectHeader.Name = "lblEffectHeader";
            this.lblEffectHeader.Size = new System.Drawing.Size(456, 29);
            this.lblEffectHeader.StaticContentControl = true;
            this.lblEffectHeader.TabIndex = 210;
            this.lblEffectHeader.Text = "label";
            this.lblEffectHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblEffectHeader.TextAlignLocked = false;
            this.lblEffectHeader.TextColorKey = null;
            this.lblEffectHeader.TextDatabaseKey = "Setup.ImagingPrefs.lblSelectEffect";
            this.lblEffectHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblEffectHeader.TextMargin = 3;
            this.lblEffectHeader.TextOpacity = ((byte)(255));
            this.lblEffectHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEffectHeader.TextUseParentText = true;
            this.lblEffectHeader.Trimming = System.Drawing.StringTrimming.Word;
            //
            // lblColorEffectChoice1
            //
            this.lblColorEffectChoice1.DatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorEffectChoice1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblColorEffectChoice1.IdentifierForControl = null;
            this.lblColorEffectChoice1.Location = new System.Drawing.Point(114, 100);
            this.lblColorEffectChoice1.Name = "lblColorEffectChoice1";
            this.lblColorEffectChoice1.Size = new System.Drawing.Size(368, 40);
            this.lblColorEffectChoice1.StaticContentControl = true;
            this.lblColorEffectChoice1.TabIndex = 214;
            this.lblColorEffectChoice1.Text = "label";
            this.lblColorEffectChoice1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorEffectChoice1.TextAlignLocked = false;
            this.lblColorEffectChoice1.TextColorKey = null;
            this.lblColorEffectChoice1.TextDatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice1.TextMargin = 3;
            this.lblColorEffectChoice1.TextOpacity = ((byte)(255));
            this.lblColorEffectChoice1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColorEffectChoice1.TextUseParentText = true;
            this.lblColorEffectChoice1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageToggleButton1
            // 
            this.imageToggleButton1.Checked = false;
            this.imageToggleButton1.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imageToggleButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton1.Hilighted = false;
            this.imageToggleButton1.IdentifierForControl = null;
            this.imageToggleButton1.Location = new System.Drawing.Point(63, 100);
            this.imageToggleButton1.Name = "imageToggleButton1";
            this.imageToggleButton1.Size = new System.Drawing.Size(40, 40);
            this.imageToggleButton1.StaticContentControl = true;
            this.imageToggleButton1.TabIndex = 213;
            this.imageToggleButton1.Text = null;
            this.imageToggleButton1.TextAlignLocked = false;
            this.imageToggleButton1.TextColorKey = null;
            this.imageToggleButton1.TextDatabaseKey = null;
            this.imageToggleButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton1.TextMargin = 0;
            this.imageToggleButton1.TextOpacity = ((byte)(255));
            this.imageToggleButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton1.TextUseParentText = false;
            this.imageToggleButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton1.Click += new System.EventHandler(this.imageToggleButton_Click);
            // 
            // imageToggleButton2
            // 
            this.imageToggleButton2.Checked = false;
            this.imageToggleButton2.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imageToggleButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton2.Hilighted = false;
            this.imageToggleButton2.IdentifierForControl = null;
            this.imageToggleButton2.Location = new System.Drawing.Point(63, 160);
            this.imageToggleButton2.Name = "imageToggleButton2";
            this.imageToggleButton2.Size = new System.Drawing.Size(40, 40);
            this.imageToggleButton2.StaticContentControl = true;
            this.imageToggleButton2.TabIndex = 215;
            this.imageToggleButton2.Text = null;
            this.imageToggleButton2.TextAlignLocked = false;
            this.imageToggleButton2.TextColorKey = null;
            this.imageToggleButton2.TextDatabaseKey = null;
            this.imageToggleButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton2.TextMargin = 0;
            this.imageToggleButton2.TextOpacity = ((byte)(255));
            this.imageToggleButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton2.TextUseParentText = false;
            this.imageToggleButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton2.Click += new System.EventHandler(this.imageToggleButton_Click);
            // 
            // imageToggleButton3
            // 
            this.imageToggleButton3.Checked = false;
            this.imageToggleButton3.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imageToggleButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton3.Hilighted = false;
            this.imageToggleButton3.IdentifierForControl = null;
            this.imageToggleButton3.Location = new System.Drawing.Point(63, 220);
            this.imageToggleButton3.Name = "imageToggleButton3";
            this.imageToggleButton3.Size = new System.Drawing.Size(40, 40);
            this.imageToggleButton3.StaticContentControl = true;
            this.imageToggleButton3.TabIndex = 216;
            this.imageToggleButton3.Text = null;
            this.imageToggleButton3.TextAlignLocked = false;
            this.imageToggleButton3.TextColorKey = null;
            this.imageToggleButton3.TextDatabaseKey = null;
            this.imageToggleButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton3.TextMargin = 0;
            this.imageToggleButton3.TextOpacity = ((byte)(255));
            this.imageToggleButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton3.TextUseParentText = false;
            this.imageToggleButton3.Trimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton3.Click += new System.EventHandler(this.imageToggleButton_Click);
            // 
            // imageToggleButton4
            // 
            this.imageToggleButton4.Checked = false;
            this.imageToggleButton4.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imageToggleButton4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton4.Hilighted = false;
            this.imageToggleButton4.IdentifierForControl = null;
            this.imageToggleButton4.Location = new System.Drawing.Point(63, 280);
            this.imageToggleButton4.Name = "imageToggleButton4";
            this.imageToggleButton4.Size = new System.Drawing.Size(40, 40);
            this.imageToggleButton4.StaticContentControl = true;
            this.imageToggleButton4.TabIndex = 217;
            this.imageToggleButton4.Text = null;
            this.imageToggleButton4.TextAlignLocked = false;
            this.imageToggleButton4.TextColorKey = null;
            this.imageToggleButton4.TextDatabaseKey = null;
            this.imageToggleButton4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton4.TextMargin = 0;
            this.imageToggleButton4.TextOpacity = ((byte)(255));
            this.imageToggleButton4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton4.TextUseParentText = false;
            this.imageToggleButton4.Trimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton4.Click += new System.EventHandler(this.imageToggleButton_Click);
            // 
            // imageToggleButton5
            // 
            this.imageToggleButton5.Checked = false;
            this.imageToggleButton5.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imageToggleButton5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton5.Hilighted = false;
            this.imageToggleButton5.IdentifierForControl = null;
            this.imageToggleButton5.Location = new System.Drawing.Point(63, 340);
            this.imageToggleButton5.Name = "imageToggleButton5";
            this.imageToggleButton5.Size = new System.Drawing.Size(40, 40);
            this.imageToggleButton5.StaticContentControl = true;
            this.imageToggleButton5.TabIndex = 218;
            this.imageToggleButton5.Text = null;
            this.imageToggleButton5.TextAlignLocked = false;
            this.imageToggleButton5.TextColorKey = null;
            this.imageToggleButton5.TextDatabaseKey = null;
            this.imageToggleButton5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DISABLED;
            this.imageToggleButton5.TextMargin = 0;
            this.imageToggleButton5.TextOpacity = ((byte)(255));
            this.imageToggleButton5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton5.TextUseParentText = false;
            this.imageToggleButton5.Trimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton5.Click += new System.EventHandler(this.imageToggleButton_Click);
            //
            // lblColorEffectChoice2
            //
            this.lblColorEffectChoice2.DatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice2.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorEffectChoice2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblColorEffectChoice2.IdentifierForControl = null;
            this.lblColorEffectChoice2.Location = new System.Drawing.Point(114, 160);
            this.lblColorEffectChoice2.Name = "lblColorEffectChoice2";
            this.lblColorEffectChoice2.Size = new System.Drawing.Size(368, 40);
            this.lblColorEffectChoice2.StaticContentControl = true;
            this.lblColorEffectChoice2.TabIndex = 219;
            this.lblColorEffectChoice2.Text = "label";
            this.lblColorEffectChoice2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorEffectChoice2.TextAlignLocked = false;
            this.lblColorEffectChoice2.TextColorKey = null;
            this.lblColorEffectChoice2.TextDatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice2.TextMargin = 3;
            this.lblColorEffectChoice2.TextOpacity = ((byte)(255));
            this.lblColorEffectChoice2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColorEffectChoice2.TextUseParentText = true;
            this.lblColorEffectChoice2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblColorEffectChoice3
            // 
            this.lblColorEffectChoice3.DatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorEffectChoice3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblColorEffectChoice3.IdentifierForControl = null;
            this.lblColorEffectChoice3.Location = new System.Drawing.Point(114, 220);
            this.lblColorEffectChoice3.Name = "lblColorEffectChoice3";
            this.lblColorEffectChoice3.Size = new System.Drawing.Size(368, 40);
            this.lblColorEffectChoice3.StaticContentControl = true;
            this.lblColorEffectChoice3.TabIndex = 220;
            this.lblColorEffectChoice3.Text = "label";
            this.lblColorEffectChoice3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorEffectChoice3.TextAlignLocked = false;
            this.lblColorEffectChoice3.TextColorKey = null;
            this.lblColorEffectChoice3.TextDatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice3.TextMargin = 3;
            this.lblColorEffectChoice3.TextOpacity = ((byte)(255));
            this.lblColorEffectChoice3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColorEffectChoice3.TextUseParentText = true;
            this.lblColorEffectChoice3.Trimming = System.Drawing.StringTrimming.Word;
            //
            // lblColorEffectChoice4
            //
            this.lblColorEffectChoice4.DatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice4.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorEffectChoice4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblColorEffectChoice4.IdentifierForControl = null;
            this.lblColorEffectChoice4.Location = new System.Drawing.Point(111, 280);
            this.lblColorEffectChoice4.Name = "lblColorEffectChoice4";
            this.lblColorEffectChoice4.Size = new System.Drawing.Size(368, 40);
            this.lblColorEffectChoice4.StaticContentControl = true;
            this.lblColorEffectChoice4.TabIndex = 221;
            this.lblColorEffectChoice4.Text = "label";
            this.lblColorEffectChoice4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorEffectChoice4.TextAlignLocked = false;
            this.lblColorEffectChoice4.TextColorKey = null;
            this.lblColorEffectChoice4.TextDatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice4.TextMargin = 3;
            this.lblColorEffectChoice4.TextOpacity = ((byte)(255));
            this.lblColorEffectChoice4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColorEffectChoice4.TextUseParentText = true;
            this.lblColorEffectChoice4.Trimming = System.Drawing.StringTrimming.Word;
            //
            // lblColorEffectChoice5
            //
            this.lblColorEffectChoice5.DatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice5.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColorEffectChoice5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblColorEffectChoice5.IdentifierForControl = null;
            this.lblColorEffectChoice5.Location = new System.Drawing.Point(111, 340);
            this.lblColorEffectChoice5.Name = "lblColorEffectChoice5";
            this.lblColorEffectChoice5.Size = new System.Drawing.Size(368, 40);
            this.lblColorEffectChoice5.StaticContentControl = true;
            this.lblColorEffectChoice5.TabIndex = 222;
            this.lblColorEffectChoice5.Text = "label";
            this.lblColorEffectChoice5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorEffectChoice5.TextAlignLocked = false;
            this.lblColorEffectChoice5.TextColorKey = null;
            this.lblColorEffectChoice5.TextDatabaseKey = "Setup.ImagingPrefs.lblDefault";
            this.lblColorEffectChoice5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblColorEffectChoice5.TextMargin = 3;
            this.lblColorEffectChoice5.TextOpacity = ((byte)(255));
            this.lblColorEffectChoice5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColorEffectChoice5.TextUseParentText = true;
            this.lblColorEffectChoice5.Trimming = System.Drawing.StringTrimming.Word;
            //
            // lblEffectMsg
            //
            this.lblEffectMsg.DatabaseKey = "Setup.ImagingPrefs.lblEffectMessage";
            this.lblEffectMsg.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEffectMsg.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblEffectMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEffectMsg.IdentifierForControl = null;
            this.lblEffectMsg.Location = new System.Drawing.Point(67, 444);
            this.lblEffectMsg.Name = "lblEffectMsg";
            this.lblEffectMsg.Size = new System.Drawing.Size(412, 66);
            this.lblEffectMsg.StaticContentControl = true;
            this.lblEffectMsg.TabIndex = 223;
            this.lblEffectMsg.Text = "label";
            this.lblEffectMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEffectMsg.TextAlignLocked = false;
            this.lblEffectMsg.TextColorKey = null;
            this.lblEffectMsg.TextDatabaseKey = "Setup.ImagingPrefs.lblEffectMessage";
            this.lblEffectMsg.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TITLE_TEXT;
            this.lblEffectMsg.TextMargin = 3;
            this.lblEffectMsg.TextOpacity = ((byte)(255));
            this.lblEffectMsg.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEffectMsg.TextUseParentText = true;
            this.lblEffectMsg.Trimming = System.Drawing.StringTrimming.Word;
            //
            // FormSetupImagingPreferences
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblEffectMsg);
            this.Controls.Add(this.lblColorEffectChoice5);
            this.Controls.Add(this.lblColorEffectChoice4);
            this.Controls.Add(this.lblColorEffectChoice3);
            this.Controls.Add(this.lblColorEffectChoice2);
            this.Controls.Add(this.imageToggleButton5);
            this.Controls.Add(this.imageToggleButton4);
            this.Controls.Add(this.imageToggleButton3);
            this.Controls.Add(this.imageToggleButton2);
            this.Controls.Add(this.lblColorEffectChoice1);
            this.Controls.Add(this.imageToggleButton1);
            this.Controls.Add(this.lblEffectHeader);
            this.Controls.Add(this.borderPanelEffectProfile);
            this.Name = "FormSetupImagingPreferences";
            this.Text = "FormSetupImagingPreferences";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.borderPanelEffectProfile, 0);
            this.Controls.SetChildIndex(this.lblEffectHeader, 0);
            this.Controls.SetChildIndex(this.imageToggleButton1, 0);
            this.Controls.SetChildIndex(this.lblColorEffectChoice1, 0);
            this.Controls.SetChildIndex(this.imageToggleButton2, 0);
            this.Controls.SetChildIndex(this.imageToggleButton3, 0);
            this.Controls.SetChildIndex(this.imageToggleButton4, 0);
            this.Controls.SetChildIndex(this.imageToggleButton5, 0);
            this.Controls.SetChildIndex(this.lblColorEffectChoice2, 0);
            this.Controls.SetChildIndex(this.lblColorEffectChoice3, 0);
            this.Controls.SetChildIndex(this.lblColorEffectChoice4, 0);
            this.Controls.SetChildIndex(this.lblColorEffectChoice5, 0);
            this.Controls.SetChildIndex(this.lblEffectMsg, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region IController Interface
        /// <summary>
        /// This interface is used by the View to find out what functions
        /// the Controller has implemented.
        /// Since it is private to the View the Controller is free to
        /// change anything and just needs to modify this interface to
        /// match the changes in the implementation.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called when the view becomes active, before the form reads any profile data.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Returns false when the selected profile could not be applied; the form then shows an
            /// alert but still goes on to SaveBtnClicked.
            /// </summary>
            bool ApplyEffectsProfileChanges();

            void SaveBtnClicked();

            void CancelBtnClicked();

            /// <summary>
            /// The order of the entries sets which button slot each profile uses, and at most five
            /// are supported.
            /// </summary>
            List<EffectsProfileData> GetEffectsListToDisplay();

            /// <summary>
            /// An index into the displayed list. RefreshControls reads it to check the initial
            /// button, and each click writes it.
            /// </summary>
            int SelectedEffectsProfileIndex { get; set; }
        }
        #endregion
    }
}
