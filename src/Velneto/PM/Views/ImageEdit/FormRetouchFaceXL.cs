/*
 * Shows a photo before and after face smoothing side by side and lets the user step the smoothing
 * level between the controller's minimum and maximum. On activation the before viewer is filled
 * from GetPreviewImage, editing and retouching are started through the controller, the starting
 * level is recorded, and the after viewer is filled the same way. Each step click writes the new
 * level to the controller, shows it in the number field and renders a new preview, while a
 * _rendering flag drops clicks that arrive during a render. The measured time of the last render
 * decides whether the next click puts up a please-wait dialog, and a 600 ms timer closes that
 * dialog. Going back asks for confirmation only when the level differs from the starting one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using System.Globalization;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormRetouchFaceXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// The please-wait dialog now on screen, or null; only the MyPleaseWaitDialog setter
        /// creates, replaces and disposes it.
        /// </summary>
        Velneto.PM.CommonForms.PleaseWaitDialogXL _pleaseWaitBox = null;
        /// <summary>
        /// Created on demand by StopPleaseWaitDialog and disposed and set back to null on its first
        /// tick.
        /// </summary>
        Timer _pleaseWaitTimer = null;
        private ImageButton moreRetouch;
        private ImageButton lessRetouch;
        private ImageButtonWithLabel resetButton;
        private TransparentLabel retouchLabel;
        private TransparentLabel beforeLabel;
        private TransparentLabel afterLabel;
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Shows the current smoothing level as invariant-culture integer text.
        /// </summary>
        private TextField britEditValue;
        private ImageBox originalBackground;
        private ImageBox editedBackground;
        private ImaViewer beforeViewer;
        private ImaViewer afterViewer;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LoggingHelper _logger;
        /// <summary>
        /// Time in seconds of the last render that did not throw. The click handlers show the wait
        /// dialog only above 3, so the starting 4 means a dialog until a render has been timed.
        /// </summary>
        private float _retouchTime = 4; // seconds

        /// <summary>
        /// Constructor
        /// </summary>
        public FormRetouchFaceXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _logger = new LoggingHelper("FormRetouchFaceXL");
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Lays out the controls on a 1920x1080 client area and starts the reset button hidden.
        /// Each closing SetChildIndex call moves a control to the front, so manualFaceSelect ends
        /// frontmost and the two background boxes sit behind the viewers and labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.moreRetouch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessRetouch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.retouchLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.britEditValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.manualFaceSelect = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // moreRetouch
            // 
            this.moreRetouch.DatabaseKey = "Common.SmallArrowUp";
            this.moreRetouch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.moreRetouch.Hilighted = false;
            this.moreRetouch.IdentifierForControl = null;
            this.moreRetouch.Location = new System.Drawing.Point(954, 842);
            this.moreRetouch.Name = "moreRetouch";
            this.moreRetouch.SecureLogging = false;
            this.moreRetouch.Size = new System.Drawing.Size(75, 43);
            this.moreRetouch.StaticContentControl = true;
            this.moreRetouch.TabIndex = 6;
            this.moreRetouch.Text = null;
            this.moreRetouch.TextAlignLocked = false;
            this.moreRetouch.TextColorKey = null;
            this.moreRetouch.TextDatabaseKey = null;
            this.moreRetouch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.moreRetouch.TextMargin = 0;
            this.moreRetouch.TextOpacity = 255;
            this.moreRetouch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreRetouch.TextUseParentText = false;
            this.moreRetouch.Trimming = System.Drawing.StringTrimming.Word;
            this.moreRetouch.Click += new System.EventHandler(this.moreRetouch_Click);
            // 
            // lessRetouch
            // 
            this.lessRetouch.DatabaseKey = "Common.SmallArrowDown";
            this.lessRetouch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.lessRetouch.Hilighted = false;
            this.lessRetouch.IdentifierForControl = null;
            this.lessRetouch.Location = new System.Drawing.Point(954, 916);
            this.lessRetouch.Name = "lessRetouch";
            this.lessRetouch.SecureLogging = false;
            this.lessRetouch.Size = new System.Drawing.Size(75, 43);
            this.lessRetouch.StaticContentControl = true;
            this.lessRetouch.TabIndex = 7;
            this.lessRetouch.Text = null;
            this.lessRetouch.TextAlignLocked = false;
            this.lessRetouch.TextColorKey = null;
            this.lessRetouch.TextDatabaseKey = null;
            this.lessRetouch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.lessRetouch.TextMargin = 0;
            this.lessRetouch.TextOpacity = 255;
            this.lessRetouch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessRetouch.TextUseParentText = false;
            this.lessRetouch.Trimming = System.Drawing.StringTrimming.Word;
            this.lessRetouch.Click += new System.EventHandler(this.lessRetouch_Click);
            // 
            // resetButton
            // 
            this.resetButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.resetButton.Checked = false;
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary2;
            this.resetButton.Hilighted = false;
            this.resetButton.IdentifierForControl = null;
            this.resetButton.Location = new System.Drawing.Point(1123, 882);
            this.resetButton.Name = "resetButton";
            this.resetButton.SecureLogging = false;
            this.resetButton.Size = new System.Drawing.Size(191, 173);
            this.resetButton.StaticContentControl = true;
            this.resetButton.TabIndex = 7;
            this.resetButton.Tag = "";
            this.resetButton.Text = "reseT";
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = "Dialog.ButtonText";
            this.resetButton.TextDatabaseKey = "Edit.Reset";
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary2;
            this.resetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = 255;
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.resetButton.Visible = false;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // retouchLabel
            // 
            this.retouchLabel.DatabaseKey = "RetouchFace.Smoothing";
            this.retouchLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.retouchLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Other;
            this.retouchLabel.ForeColor = System.Drawing.Color.White;
            this.retouchLabel.IdentifierForControl = null;
            this.retouchLabel.Location = new System.Drawing.Point(882, 972);
            this.retouchLabel.Name = "retouchLabel";
            this.retouchLabel.Size = new System.Drawing.Size(200, 70);
            this.retouchLabel.StaticContentControl = true;
            this.retouchLabel.TabIndex = 16;
            this.retouchLabel.Text = "Retouch";
            this.retouchLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.retouchLabel.TextAlignLocked = false;
            this.retouchLabel.TextColorKey = "Dialog.ButtonText";
            this.retouchLabel.TextDatabaseKey = "RetouchFace.Smoothing";
            this.retouchLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Other;
            this.retouchLabel.TextMargin = 0;
            this.retouchLabel.TextOpacity = 255;
            this.retouchLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.retouchLabel.TextUseParentText = true;
            this.retouchLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.IdentifierForControl = null;
            this.beforeLabel.Location = new System.Drawing.Point(190, 747);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(384, 36);
            this.beforeLabel.StaticContentControl = true;
            this.beforeLabel.TabIndex = 19;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = 255;
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // afterLabel
            //
            this.afterLabel.DatabaseKey = "RetouchFace.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.IdentifierForControl = null;
            this.afterLabel.Location = new System.Drawing.Point(885, 747);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(384, 36);
            this.afterLabel.StaticContentControl = true;
            this.afterLabel.TabIndex = 20;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "RetouchFace.EditedPicture";
            this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = 255;
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // britEditValue
            //
            this.britEditValue.DatabaseKey = "Common.QuantityBackground";
            this.britEditValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.britEditValue.ForeColor = System.Drawing.Color.White;
            this.britEditValue.Location = new System.Drawing.Point(935, 889);
            this.britEditValue.Name = "britEditValue";
            this.britEditValue.Size = new System.Drawing.Size(90, 27);
            this.britEditValue.TabIndex = 21;
            this.britEditValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.britEditValue.TextAlignLocked = false;
            this.britEditValue.TextColorKey = "Common.Color.Blue";
            this.britEditValue.TextDatabaseKey = null;
            this.britEditValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary1Bold;
            this.britEditValue.TextMargin = 0;
            this.britEditValue.TextOpacity = 255;
            this.britEditValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.britEditValue.TextUseParentText = true;
            //
            // beforeViewer
            //
            this.beforeViewer.BackColor = Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(89, 122);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(606, 606);
            this.beforeViewer.TabIndex = 28;
            //
            // afterViewer
            //
            this.afterViewer.BackColor = Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(786, 122);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(606, 606);
            this.afterViewer.TabIndex = 29;
            // 
            // originalBackground
            // 
            this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
            this.originalBackground.IdentifierForControl = "Edit.OriginalBackground";
            this.originalBackground.Location = new System.Drawing.Point(58, 110);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(668, 949);
            this.originalBackground.StaticContentControl = false;
            this.originalBackground.TabIndex = 30;
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "Edit.EditedBackground";
            this.editedBackground.IdentifierForControl = "Edit.EditedBackground";
            this.editedBackground.Location = new System.Drawing.Point(754, 110);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(668, 949);
            this.editedBackground.StaticContentControl = false;
            this.editedBackground.TabIndex = 31;
            // 
            // manualFaceSelect
            // 
            this.manualFaceSelect.ButtonSize = new System.Drawing.Size(79, 79);
            this.manualFaceSelect.Checked = false;
            this.manualFaceSelect.DatabaseKey = "FormSelectFaces.ManualFaceSelect";
            this.manualFaceSelect.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary2;
            this.manualFaceSelect.Hilighted = false;
            this.manualFaceSelect.IdentifierForControl = null;
            this.manualFaceSelect.Location = new System.Drawing.Point(1645, 334);
            this.manualFaceSelect.Name = "manualFaceSelect";
            this.manualFaceSelect.SecureLogging = false;
            this.manualFaceSelect.Size = new System.Drawing.Size(191, 173);
            this.manualFaceSelect.StaticContentControl = true;
            this.manualFaceSelect.TabIndex = 55;
            this.manualFaceSelect.Text = null;
            this.manualFaceSelect.TextAlignLocked = false;
            this.manualFaceSelect.TextColorKey = "Dialog.ButtonText";
            this.manualFaceSelect.TextDatabaseKey = "FormRetouchFace.RedoFaceSelection";
            this.manualFaceSelect.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary2;
            this.manualFaceSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.manualFaceSelect.TextMargin = 0;
            this.manualFaceSelect.TextOpacity = 255;
            this.manualFaceSelect.TextTrimming = System.Drawing.StringTrimming.Word;
            this.manualFaceSelect.TextUseParentText = false;
            this.manualFaceSelect.Trimming = System.Drawing.StringTrimming.Word;
            this.manualFaceSelect.Click += new System.EventHandler(this.manualFaceSelect_Click);
            // 
            // FormRetouchFaceXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.manualFaceSelect);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.moreRetouch);
            this.Controls.Add(this.lessRetouch);
            this.Controls.Add(this.retouchLabel);
            this.Controls.Add(this.britEditValue);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageTextKey = "FormRetouchFace.Message";
            this.Name = "FormRetouchFaceXL";
            this.ScreenTitleTextKey = "FormRetouchFaceXL.ScreenTitle";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.britEditValue, 0);
            this.Controls.SetChildIndex(this.retouchLabel, 0);
            this.Controls.SetChildIndex(this.lessRetouch, 0);
            this.Controls.SetChildIndex(this.moreRetouch, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.manualFaceSelect, 0);
            this.ResumeLayout(false);
        }

        #region Members

        /// <summary>
        /// Returns the navigator's Controller cast to the interface, or null when it does not
        /// implement it. In DebugMode with no controller it returns one lazily created
        /// DummyController, so the form can run on its own.
        /// </summary>
        FormRetouchFace.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }

                    return _dummy;
                }
                return Controller as FormRetouchFace.IController;
            }
        }

        /// <summary>
        /// Should the action be visible.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The key to the graphic category.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// The key to the text for the database text engine. This text display over the button.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }

        /// <summary>
        /// What to do when the action key as been pressed.
        /// </summary>
        public override void HandleAction()
        {   
            // Commits the editing session before the base action runs.
            MyController.EndEditing(true);
            
            base.HandleAction();
        }

        /// <summary>
        /// Called when the view is activated.
        /// </summary>
        public void KioskViewActivated()
        {
            // Clearing _rendering here keeps a stale flag from making SetViewerImage return early.
            _changesMade = false;
            _rendering = false;

            // Assigning a text key shows the dialog and paints it at once, because the renders
            // below keep the UI thread busy.
            MyPleaseWaitDialog = "Dialog.Retouching";

            // Set the original image
            this.SetViewerImage(this.beforeViewer);

            // start retuching
            MyController.BeginEditing();
            MyController.InitializeRetouching();
            // Read after InitializeRetouching, so VerifyPrevious compares against the level the
            // controller starts with.
            _entrySmoothing = MyController.Smoothing;

            SetupButtons();

            // Set the retouch image
            this.SetViewerImage(this.afterViewer);
            // Schedules the dialog to close rather than closing it now.
            StopPleaseWaitDialog();
        }
        #endregion Members

        #region Event Handlers

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            HandleAction();
        }

        /// <summary>
        /// Raises the level by one. With Smoothing 8 and MaxSmoothing 9, smoothValue becomes 9, the
        /// up button is disabled, and level 9 is applied and rendered.
        /// </summary>
        private void moreRetouch_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
                return;

            // 4 seconds is the best guess line.  
            bool showWaitdialog = false;
            // The previous render's time stands in as the estimate for this one.
            if (_retouchTime > 3)
                showWaitdialog = true;

            // put up the wait dialog
            if (showWaitdialog)
                MyPleaseWaitDialog = "Dialog.Retouching";

            // Set the wait cursor
            Cursor oldCursor = Cursor.Current;
            // The old cursor is saved so it can be put back once the render finishes.
            Cursor.Current = Cursors.WaitCursor;

            // Changes have been made which will require a save
            // before exit
            _changesMade = true;

            // Make sure the button is turned on
            if (!lessRetouch.Enabled)
                lessRetouch.Enabled = true;

            // Increment the smoothing value until it is at max
            int smoothValue = MyController.Smoothing;
            smoothValue++;
            if (smoothValue == MyController.MaxSmoothing)
            {
                moreRetouch.Enabled = false;
            }

            // Set the retouch HMM and text value
            if (smoothValue <= MyController.MaxSmoothing)
            {
                MyController.Smoothing = smoothValue;
                britEditValue.Text = smoothValue.ToString(NumberFormatInfo.InvariantInfo);   
                this.SetViewerImage(this.afterViewer);
            }

            // Restore the cursor
            Cursor.Current = oldCursor;

            // turn off the wait dialog
            if (showWaitdialog)
                StopPleaseWaitDialog();
        }

        /// <summary>
        /// Mirrors moreRetouch_Click downward, but uses the generic please-wait text. With
        /// MinSmoothing 0 and Smoothing 1, the level drops to 0 and the down button is disabled.
        /// </summary>
        private void lessRetouch_Click(object sender, System.EventArgs e)
        {
            //Ignore all button presses while the retoucher is rendering
            if (_rendering)
                return;

            // 4 seconds is the best guess line.  
            bool showWaitdialog = false;
            if (_retouchTime > 3)
                showWaitdialog = true;

            // put up the wait dialog
            if (showWaitdialog)
                MyPleaseWaitDialog = "Dialog.PleaseWait";

            // Set the wait cursor
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Changes have been made which will require a save
            // before exit
            _changesMade = true;

            // Make sure the button is turned on
            if (!moreRetouch.Enabled)
                moreRetouch.Enabled = true;

            // Decrement the smoothing value until it is at minimum
            int smoothValue = MyController.Smoothing;
            smoothValue--;
            // Disabling at the minimum stops the next press from asking for a level below range.
            if (smoothValue == MyController.MinSmoothing)
            {
                lessRetouch.Enabled = false;
            }

            // Set the retouch HMM and text value
            if (smoothValue >= MyController.MinSmoothing)
            {
                MyController.Smoothing = smoothValue;
                britEditValue.Text = smoothValue.ToString(NumberFormatInfo.InvariantInfo);     
                this.SetViewerImage(this.afterViewer);
            }

            // Restore the cursor
            Cursor.Current = oldCursor;

            // turn off the wait dialog
            if (showWaitdialog)
                StopPleaseWaitDialog();           
        }

         /// <summary>
         /// ShowDialog blocks until the message is dismissed, so the controller is told of the
         /// click only afterwards.
         /// </summary>
         private void manualFaceSelect_Click(object sender, System.EventArgs e)
         {
            KioskMessageBoxXL alertMessage = new KioskMessageBoxXL();
            alertMessage.TextColor = System.Drawing.Color.White;
            alertMessage.LabelDatabaseKeys = "Common.OK";
            alertMessage.ButtonDatabaseKeys = "Dialog.Button.OK";
            alertMessage.MessageDatabaseKey = "ADJUST_FACE_DIALOG";
            alertMessage.BackgroundDatabaseKey = "Dialog.Background.Alert";
            alertMessage.ShowDialog();
            alertMessage.Dispose();
            alertMessage = null;

            MyController.ManualFaceSelectButtonClicked();
         }

        /// <summary>
        /// No wait dialog is shown here. SetupButtons runs after Reset so the field and arrow
        /// states read the level Reset left behind.
        /// </summary>
        private void resetButton_Click(object sender, System.EventArgs e)
        {
            //Ignore all button presses while the retoucher is rendering
            if (_rendering)
                return;

            // Set the wait cursor
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // After a reset there are no changes left to save
            _changesMade = false;

            // The controller restores its own level, which SetupButtons then reads.
            MyController.Reset();

            // Re-set-up the buttons
            SetupButtons();

            // Show the original picture
            this.SetViewerImage(this.afterViewer);

            // Restore the cursor
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Null closes and disposes any open dialog. A text key always replaces the open dialog
        /// with a new one showing that key.
        /// </summary>
        string MyPleaseWaitDialog
        {
            // Shows the "Retouching" please wait dialog while we
            // are retouching.
            set
            {
                if (value == null)
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                    }
                    _pleaseWaitBox = new Velneto.PM.CommonForms.PleaseWaitDialogXL();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.Primary1Extra);                    
                    _pleaseWaitBox.Visible = true;
                    // Forces an immediate paint, since no message pumping happens during the
                    // synchronous render that follows.
                    _pleaseWaitBox.Update();
                }
            }
        }

        /// <summary>
        /// give the please wait box a bit of time to show.
        /// </summary>
        void StopPleaseWaitDialog()
        {
            // The single timer is reused. Stop followed by Start restarts the countdown, so the
            // dialog closes 600 ms after the last call, on the UI thread.
            if (_pleaseWaitTimer == null)
            {
                _pleaseWaitTimer = new Timer();
                _pleaseWaitTimer.Tick += new EventHandler(StopThePleaseWaitDialog);
            }
            _pleaseWaitTimer.Stop();
            _pleaseWaitTimer.Interval = 600;
            _pleaseWaitTimer.Start();
        }

         private void StopThePleaseWaitDialog(object sender, EventArgs e)
        {
            if (_pleaseWaitTimer != null)
            {
                _pleaseWaitTimer.Stop();
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                _pleaseWaitTimer.Tick -= new EventHandler(this.StopThePleaseWaitDialog);
                _pleaseWaitTimer.Dispose();
                _pleaseWaitTimer = null;
            }

            // Runs after the timer is gone, so the next StopPleaseWaitDialog builds a fresh timer.
            MyPleaseWaitDialog = null;
        }

       /// <summary>
        /// Sets the pre-rendered image source on the image viewer that is passed in.
        /// </summary>
        /// <param name="viewer"></param>
        private void SetViewerImage(ImaViewer viewer)
        {
            //Ignore all button presses while the retoucher is rendering
            if (_rendering)
                return;

            try
            {
                long startTicks = System.DateTime.Now.Ticks;
                // Set before the controller call so that any call reaching here during the render
                // returns at once.
                _rendering = true;
                // Asks for an image sized to the larger viewer side; for the 606x606 viewers that
                // is 606.
                int maxDimension = (viewer.Width > viewer.Height) ? viewer.Width : viewer.Height;
                System.Drawing.Image img = MyController.GetPreviewImage(maxDimension);
                viewer.PreRenderedImageSource = img;
                if (img != null)
                {
                    // The image is disposed right after it is handed to the viewer, so this method
                    // owns what GetPreviewImage returns.
                    img.Dispose();
                    img = null;
                }

                long current = System.DateTime.Now.Ticks;
                // Converts elapsed ticks to time: for example 25,000,000 ticks is 2500 ms and sets
                // _retouchTime to 2.5, so the next click shows no dialog.
                long millisec = (current - startTicks) / TimeSpan.TicksPerMillisecond;
                _retouchTime = (float)millisec / 1000;
                _logger.LogInfo("Retouching Time in milliseconds: " + millisec.ToString());
            }
            catch (Exception ex)
            {
                // log the exception and continue.
                _logger.LogErr("Exception occurred in FormRetouchFaceXL.SetViewerImage() : {0}.", ex.Message);
            }

            // Sits outside the try, so the flag is cleared even after an exception; _retouchTime
            // then keeps its old value.
            _rendering = false;

        }

        /// <summary>
        /// Both checks use equality, so a level strictly between the minimum and maximum enables
        /// both arrows.
        /// </summary>
        private void SetupButtons()
        {
            britEditValue.Text = MyController.Smoothing.ToString(NumberFormatInfo.InvariantInfo);

            if (MyController.Smoothing == MyController.MinSmoothing)
            {
                lessRetouch.Enabled = false;
            }
            else
            {
                lessRetouch.Enabled = true;
            }

            if (MyController.Smoothing == MyController.MaxSmoothing)
            {
                moreRetouch.Enabled = false;
            }
            else
            {
                moreRetouch.Enabled = true;
            }
        }

        /// <summary>
        /// Shows a two-button alert and returns true only when the first button, index 0, was
        /// pressed.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL alertMessage = new KioskMessageBoxXL();
            alertMessage.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            alertMessage.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            alertMessage.AutoDismissButtonIndex = 0;
            alertMessage.AutoDismissSeconds = 0;
            alertMessage.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            alertMessage.BackgroundDatabaseKey = "Dialog.Background.Alert";
            alertMessage.Owner = this;
            alertMessage.ShowDialog();

            return alertMessage.ButtonPressed == 0;
        }

        private void previousButton_Click(object sender, System.EventArgs e)
        {
            HandlePrevious();
        }

        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            HandleStartOver();
        }

        /// <summary>
        /// True to make visible, false to make invisible.  Derived form must use the override keyword.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True to make visible, false to make invisible.  Derived form must use the override keyword.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

        #endregion EventHandlers

        #region Overrides
        
        /// <summary>
        /// The check short-circuits, so no prompt appears when the level is unchanged. For example,
        /// going from 3 up to 5 and back to 3 gives no warning, even though _changesMade is true.
        /// </summary>
        protected override bool VerifyPrevious()
        {
           return (MyController.Smoothing == _entrySmoothing ||
                       ShowDiscardChangesWarning());
        }

        #endregion Overrides

        #region DummyController

        public class DummyController : KioskFormController, FormRetouchFace.IController
        {
            public DummyController(Navigator navigator)
                :
                base(navigator)
            { }

            #region IController Members

            public void ManualFaceSelectButtonClicked()
            {
            }

            public void EnteringForm()
            {
            }

            public void BeginEditing()
            {
            }

            public void EndEditing(bool commit)
            {
            }

            public void Reset()
            {
            }

            public void InitializeRetouching()
            {
            }

            public System.Drawing.Image GetPreviewImage(int maxDimension)
            {
                // A blank square bitmap, for example 606x606 for these viewers.
                return new System.Drawing.Bitmap(maxDimension, maxDimension);
            }

            public int MaxSmoothing
            {
                // With MinSmoothing this gives a range of 0 to 9.
                get { return 9; }
            }

            public int MinSmoothing
            {
                get { return 0; }
            }

            public int Smoothing
            {
                get { return 0; }
                // Writes are ignored and reads stay 0, so each up click shows 1 in the field, and
                // the next click starts from 0 again.
                set { ; }
            }

            #endregion
        }

        #endregion
        
        #region Private Members
        /// <summary>
        /// True while an image is being rendered.
        /// </summary>
        private bool _rendering = false;
        /// <summary>
        /// The level captured on activation; VerifyPrevious compares against it.
        /// </summary>
        private int _entrySmoothing;
        /// <summary>
        /// Created only by MyController, in DebugMode.
        /// </summary>
        private DummyController _dummy;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel manualFaceSelect;
        #endregion Private Members
    }
}
