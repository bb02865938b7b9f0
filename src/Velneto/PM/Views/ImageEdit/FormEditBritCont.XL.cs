/*
 * Lets the user step a picture's brightness and contrast up or down one unit at a time, with the
 * unedited and edited previews shown side by side. The values, their limits and the preview
 * rendering all come from the controller returned by MyController. When the view is activated,
 * editing begins on the controller, the before viewer is rendered, the arrow buttons are synced,
 * and then the after viewer is rendered. Each arrow click writes the new value to the controller
 * and redraws only the after viewer. The shared _rendering flag stops clicks from starting a
 * second render while one is running, and the Done action commits the edit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System.Globalization;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using System.ComponentModel;
using Velneto.PM.MIKEObjects;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Edit view for adjusting the brightness and contrast of a picture.
    /// </summary>
    public class FormEditBritContXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        #region Member Variables

        IMediaSupport _mm = MediaSupport.Instance;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moreBright;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton lessBright;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moreCont;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton lessCont;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel brightnessLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel contrastLabel;
        private ImageBox originalBackground;
        private ImageBox editedBackground;
        private ImaViewer beforeViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer afterViewer;
        private System.ComponentModel.IContainer components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// Created on first use by MyController when no controller is attached in debug mode, then
        /// reused for every later call.
        /// </summary>
        DummyController _dummy;
        private TransparentLabel beforeLabel;
        private TransparentLabel afterLabel;
        private ImageButtonWithLabel resetButton;
        private TextField britEditValue;
        private TextField editContValue;
        /// <summary>
        /// Set only while SetViewerImage is rendering. Every click handler returns at once while it
        /// is set.
        /// </summary>
        private bool _rendering = false;

        #endregion

        #region C'Tors / D'Tors

        public FormEditBritContXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            _logger = new LoggingHelper("FormEditBritCont");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Wizard Buttons

        #endregion

        #region Private methods

        /// <summary>
        /// Each SetChildIndex(…, 0) call brings its control to the front, so the last one called
        /// ends up on top. The two backgrounds, called first, end up behind their viewers, and the
        /// value fields and reset button sit above everything.
        /// </summary>
        private void InitializeComponent()
        {
            this.moreBright = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessBright = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moreCont = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessCont = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.brightnessLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.contrastLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.britEditValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.editContValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // moreBright
            // 
            this.moreBright.DatabaseKey = "Common.SmallArrowUp";
            this.moreBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.moreBright.Hilighted = false;
            this.moreBright.IdentifierForControl = null;
            this.moreBright.Location = new System.Drawing.Point(838, 822);
            this.moreBright.Name = "moreBright";
            this.moreBright.SecureLogging = false;
            this.moreBright.Size = new System.Drawing.Size(55,46);
            this.moreBright.StaticContentControl = true;
            this.moreBright.TabIndex = 6;
            this.moreBright.Text = null;
            this.moreBright.TextAlignLocked = false;
            this.moreBright.TextColorKey = null;
            this.moreBright.TextDatabaseKey = null;
            this.moreBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.moreBright.TextMargin = 0;
            this.moreBright.TextOpacity = 255;
            this.moreBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreBright.TextUseParentText = false;
            this.moreBright.Trimming = System.Drawing.StringTrimming.Word;
            moreBright.Click += new EventHandler(moreBright_Click);
            // 
            // lessBright
            // 
            this.lessBright.DatabaseKey = "Common.SmallArrowDown";
            this.lessBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.lessBright.Hilighted = false;
            this.lessBright.IdentifierForControl = null;
            this.lessBright.Location = new System.Drawing.Point(838, 896);
            this.lessBright.Name = "lessBright";
            this.lessBright.SecureLogging = false;
            this.lessBright.Size = new System.Drawing.Size(55, 46);
            this.lessBright.StaticContentControl = true;
            this.lessBright.TabIndex = 7;
            this.lessBright.Text = null;
            this.lessBright.TextAlignLocked = false;
            this.lessBright.TextColorKey = null;
            this.lessBright.TextDatabaseKey = null;
            this.lessBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.lessBright.TextMargin = 0;
            this.lessBright.TextOpacity = 255;
            this.lessBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessBright.TextUseParentText = false;
            this.lessBright.Trimming = System.Drawing.StringTrimming.Word;
            this.lessBright.Click += new EventHandler(lessBright_Click);
            // 
            // moreCont
            // 
            this.moreCont.DatabaseKey = "Common.SmallArrowUp";
            this.moreCont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.moreCont.Hilighted = false;
            this.moreCont.IdentifierForControl = null;
            this.moreCont.Location = new System.Drawing.Point(1060, 822);
            this.moreCont.Name = "moreCont";
            this.moreCont.SecureLogging = false;
            this.moreCont.Size = new System.Drawing.Size(55, 46);
            this.moreCont.StaticContentControl = true;
            this.moreCont.TabIndex = 8;
            this.moreCont.Text = null;
            this.moreCont.TextAlignLocked = false;
            this.moreCont.TextColorKey = null;
            this.moreCont.TextDatabaseKey = null;
            this.moreCont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.moreCont.TextMargin = 0;
            this.moreCont.TextOpacity = 255;
            this.moreCont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreCont.TextUseParentText = false;
            this.moreCont.Trimming = System.Drawing.StringTrimming.Word;
            this.moreCont.Click += new EventHandler(moreCont_Click);
            // 
            // lessCont
            // 
            this.lessCont.DatabaseKey = "Common.SmallArrowDown";
            this.lessCont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.lessCont.Hilighted = false;
            this.lessCont.IdentifierForControl = null;
            this.lessCont.Location = new System.Drawing.Point(1060, 896);
            this.lessCont.Name = "lessCont";
            this.lessCont.SecureLogging = false;
            this.lessCont.Size = new System.Drawing.Size(55, 46);
            this.lessCont.StaticContentControl = true;
            this.lessCont.TabIndex = 9;
            this.lessCont.Text = null;
            this.lessCont.TextAlignLocked = false;
            this.lessCont.TextColorKey = null;
            this.lessCont.TextDatabaseKey = null;
            this.lessCont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.lessCont.TextMargin = 0;
            this.lessCont.TextOpacity = 255;
            this.lessCont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessCont.TextUseParentText = false;
            this.lessCont.Trimming = System.Drawing.StringTrimming.Word;
            this.lessCont.Click += new EventHandler(lessCont_Click);
            // 
            // brightnessLabel
            // 
            this.brightnessLabel.DatabaseKey = "Edit.Brightness";
            this.brightnessLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.brightnessLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.brightnessLabel.ForeColor = System.Drawing.Color.White;
            this.brightnessLabel.IdentifierForControl = null;
            this.brightnessLabel.Location = new System.Drawing.Point(781, 956);
            this.brightnessLabel.Name = "brightnessLabel";
            this.brightnessLabel.Size = new System.Drawing.Size(170, 80);
            this.brightnessLabel.StaticContentControl = true;
            this.brightnessLabel.TabIndex = 16;
            this.brightnessLabel.Text = "Brightness";
            this.brightnessLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.brightnessLabel.TextAlignLocked = false;
            this.brightnessLabel.TextColorKey = "Dialog.ButtonText";
            this.brightnessLabel.TextDatabaseKey = "Edit.Brightness";
            this.brightnessLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.brightnessLabel.TextMargin = 0;
            this.brightnessLabel.TextOpacity = 255;
            this.brightnessLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.brightnessLabel.TextUseParentText = true;
            this.brightnessLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // contrastLabel
            // 
            this.contrastLabel.DatabaseKey = "Edit.Contrast";
            this.contrastLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.contrastLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.contrastLabel.ForeColor = System.Drawing.Color.White;
            this.contrastLabel.IdentifierForControl = null;
            this.contrastLabel.Location = new System.Drawing.Point(1003, 956);
            this.contrastLabel.Name = "contrastLabel";
            this.contrastLabel.Size = new System.Drawing.Size(170, 80);
            this.contrastLabel.StaticContentControl = true;
            this.contrastLabel.TabIndex = 17;
            this.contrastLabel.Text = "Contrast";
            this.contrastLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.contrastLabel.TextAlignLocked = false;
            this.contrastLabel.TextColorKey = "Dialog.ButtonText";
            this.contrastLabel.TextDatabaseKey = "Edit.Contrast";
            this.contrastLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.contrastLabel.TextMargin = 0;
            this.contrastLabel.TextOpacity = 255;
            this.contrastLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.contrastLabel.TextUseParentText = true;
            this.contrastLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(92, 122);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(606, 606);
            this.beforeViewer.TabIndex = 28;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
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
            this.originalBackground.Location = new System.Drawing.Point(58, 110);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(668, 949);
            this.originalBackground.TabIndex = 30;
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "Edit.EditedBackground";
            this.editedBackground.Location = new System.Drawing.Point(754, 110);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(668, 949);
            this.editedBackground.TabIndex = 31;
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBold;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.IdentifierForControl = null;
            this.beforeLabel.Location = new System.Drawing.Point(114, 767);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(384, 33);
            this.beforeLabel.StaticContentControl = true;
            this.beforeLabel.TabIndex = 44;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBold;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = 255;
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterLabel
            // 
            this.afterLabel.DatabaseKey = "Edit.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBold;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.IdentifierForControl = null;
            this.afterLabel.Location = new System.Drawing.Point(812, 767);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(384, 33);
            this.afterLabel.StaticContentControl = true;
            this.afterLabel.TabIndex = 45;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
            this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBold;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = 255;
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resetButton
            // 
            this.resetButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.resetButton.Checked = false;
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.resetButton.Hilighted = false;
            this.resetButton.IdentifierForControl = null;
            this.resetButton.Location = new System.Drawing.Point(1213, 832);
            this.resetButton.Name = "resetButton";
            this.resetButton.SecureLogging = false;
            this.resetButton.Size = new System.Drawing.Size(191, 153);
            this.resetButton.StaticContentControl = true;
            this.resetButton.TabIndex = 47;
            this.resetButton.Text = "resetButton";
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = "Dialog.ButtonText";
            this.resetButton.TextDatabaseKey = "Edit.Reset";
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.resetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = 255;
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new EventHandler(resetButton_Click);
            // 
            // britEditValue
            // 
            this.britEditValue.DatabaseKey = "Common.QuantityBackground";
            this.britEditValue.ForeColor = System.Drawing.Color.White;
            this.britEditValue.Location = new System.Drawing.Point(839, 870);
            this.britEditValue.Name = "britEditValue";
            this.britEditValue.Size = new System.Drawing.Size(51, 24);
            this.britEditValue.TabIndex = 48;
            this.britEditValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.britEditValue.TextAlignLocked = false;
            this.britEditValue.TextColorKey = "Common.Color.Blue";
            this.britEditValue.TextDatabaseKey = null;
            this.britEditValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.britEditValue.TextMargin = 5;
            this.britEditValue.TextOpacity = 255;
            this.britEditValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.britEditValue.TextUseParentText = true;
            // 
            // editContValue
            // 
            this.editContValue.DatabaseKey = "Common.QuantityBackground";
            this.editContValue.ForeColor = System.Drawing.Color.White;
            this.editContValue.Location = new System.Drawing.Point(1062, 870);
            this.editContValue.Name = "editContValue";
            this.editContValue.Size = new System.Drawing.Size(51, 24);
            this.editContValue.TabIndex = 49;
            this.editContValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.editContValue.TextAlignLocked = false;
            this.editContValue.TextColorKey = "Common.Color.Blue";
            this.editContValue.TextDatabaseKey = null;
            this.editContValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.editContValue.TextMargin = 5;
            this.editContValue.TextOpacity = 255;
            this.editContValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editContValue.TextUseParentText = true;
            // 
            // FormEditBritContXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.editContValue);
            this.Controls.Add(this.britEditValue);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.lessCont);
            this.Controls.Add(this.moreCont);
            this.Controls.Add(this.contrastLabel);
            this.Controls.Add(this.moreBright);
            this.Controls.Add(this.lessBright);
            this.Controls.Add(this.brightnessLabel);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageTextKey = "FormEditBritCont.Message";
            this.Name = "FormEditBritContXL";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.brightnessLabel, 0);
            this.Controls.SetChildIndex(this.lessBright, 0);
            this.Controls.SetChildIndex(this.moreBright, 0);
            this.Controls.SetChildIndex(this.contrastLabel, 0);
            this.Controls.SetChildIndex(this.moreCont, 0);
            this.Controls.SetChildIndex(this.lessCont, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.britEditValue, 0);
            this.Controls.SetChildIndex(this.editContValue, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Prefers the attached controller. The debug controller is used only when there is no
        /// controller and DebugMode is on.
        /// </summary>
        private FormEditBritCont.IController MyController
        {
            get
            {
                if (this.Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else
                {
                    // Because of the as cast, this is null when the attached controller does not
                    // implement FormEditBritCont.IController.
                    return this.Controller as FormEditBritCont.IController;
                }
            }
        }

        #endregion

        #region IKioskActionSettings
        /// <summary>
        /// The action button is always shown, and it uses the Done graphic and text keys below.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }

        public override void HandleAction()
        {
            // EndEditing(true) commits the edits before the base class handles the action.
            MyController.EndEditing(true);
            base.HandleAction();
        }

        #endregion

        #region IKioskViewTransition
        public void KioskViewActivated()
        {
            // Clears both flags so a view that was left mid-edit or mid-render starts fresh.
            _changesMade = false;
            _rendering = false;
            MyController.BeginEditing();

            // The before viewer is rendered before any click can change a value, so it shows the
            // state as it is once BeginEditing has run. SetupButtons then fills the value fields,
            // and the after viewer is drawn last.
            SetViewerImage(this.beforeViewer);

            SetupButtons();

            SetViewerImage(this.afterViewer);

        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Sends the click through HandleAction, so it commits the same way the Done action does.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            this.HandleAction();
        }

        private void moreBright_Click(object sender, EventArgs e)
        {
            // Ignores the click while a preview is rendering.
            if (_rendering)
            {
                return;
            }

            // The wait cursor stays up while the preview renders and is put back at the end.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _changesMade = true;

            // Stepping up leaves room to step down again, so the down arrow is re-enabled.
            if (lessBright.Enabled == false)
            {
                lessBright.Enabled = true;
            }

            int temp = MyController.Brightness;
            temp++;
            // The up arrow is disabled as soon as the new value reaches the limit. For example,
            // with brightness 8 and maximum 9, temp is 9: moreBright is disabled, and the block
            // below still stores 9, shows "9" and redraws.
            if (temp == MyController.MaxBrightness)
                moreBright.Enabled = false;
            {
                // A value above the maximum is never written to the controller or shown.
                if (temp <= MyController.MaxBrightness)
                {
                    MyController.Brightness = temp;
                    britEditValue.Text = temp.ToString(NumberFormatInfo.InvariantInfo);
                    SetViewerImage(this.afterViewer);
                }
            }
            Cursor.Current = oldCursor;
        }

        private void moreCont_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _changesMade = true;

            if (lessCont.Enabled == false)
            {
                lessCont.Enabled = true;
            }

            int temp = MyController.Contrast;
            temp++;
            // This follows the same pattern as brightness: with contrast 8 and maximum 9, the up
            // arrow is disabled and 9 is applied.
            if (temp == MyController.MaxContrast)
                moreCont.Enabled = false;
            {
                if (temp <= MyController.MaxContrast)
                {
                    MyController.Contrast = temp;
                    editContValue.Text = temp.ToString(NumberFormatInfo.InvariantInfo);
                    SetViewerImage(this.afterViewer);
                }
            }
            Cursor.Current = oldCursor;
        }

        private void lessBright_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _changesMade = true;

            if (moreBright.Enabled == false)
            {
                moreBright.Enabled = true;
            }

            int temp = MyController.Brightness;
            temp--;
            // When the new value reaches the minimum, the down arrow is disabled. For example,
            // with brightness 1 and minimum 0, temp is 0: lessBright is disabled and 0 is still
            // applied below.
            if (temp == MyController.MinBrightness)
                lessBright.Enabled = false;
            {
                // A value below the minimum is never written to the controller or shown.
                if (temp >= MyController.MinBrightness)
                {
                    MyController.Brightness = temp;
                    britEditValue.Text = temp.ToString(NumberFormatInfo.InvariantInfo);
                    SetViewerImage(this.afterViewer);
                }
            }
            Cursor.Current = oldCursor;
        }

        private void lessCont_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _changesMade = true;

            if (moreCont.Enabled == false)
            {
                moreCont.Enabled = true;
            }

            int temp = MyController.Contrast;
            temp--;
            // Contrast mirrors the brightness down step. With contrast 1 and minimum 0, the down
            // arrow is disabled and 0 is applied.
            if (temp == MyController.MinContrast)
                lessCont.Enabled = false;
            {
                if (temp >= MyController.MinContrast)
                {
                    MyController.Contrast = temp;
                    editContValue.Text = temp.ToString(NumberFormatInfo.InvariantInfo);
                    SetViewerImage(this.afterViewer);
                }
            }
            Cursor.Current = oldCursor;
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // After a reset nothing counts as changed. The controller restores its values, and
            // SetupButtons then re-reads them so the fields and arrows match.
            _changesMade = false;

            MyController.Reset();

            SetupButtons();
            // Only the after viewer is redrawn, because the before viewer does not depend on the
            // current values.
            SetViewerImage(this.afterViewer);

            Cursor.Current = oldCursor;
        }

        private void SetViewerImage(ImaViewer viewer)
        {
            if (_rendering)
            {
                return;
            }

            try
            {
                _rendering = true;

                // The larger side of the viewer is passed as the preview size. Both viewers are
                // 606 by 606, so maxDim is 606.
                int maxDim = (viewer.Width > viewer.Height) ? viewer.Width : viewer.Height;
                Image previewImage = MyController.GetPreviewImage(maxDim);
                viewer.PreRenderedImageSource = previewImage;
                if (previewImage != null)
                {
                    // Each preview image is disposed as soon as it has been assigned, so every
                    // call releases the image it requested.
                    previewImage.Dispose();
                    previewImage = null;
                }
            }
            catch (Exception ex)
            {
                // A failed render is logged with only the exception message, and the viewer keeps
                // its previous image.
                _logger.LogErr("Exception occurred in FormEditBritCont.SetViewerImage() : {0}.", ex.Message);
            }

            // The flag is cleared after both a successful render and a caught failure, so clicks
            // work again either way.
            _rendering = false;
        }

        /// <summary>
        /// Copies both values into their fields using the invariant number format. It then enables
        /// each arrow unless its value sits exactly on that limit; for example, brightness 0 with
        /// minimum 0 disables lessBright and leaves moreBright enabled.
        /// </summary>
        private void SetupButtons()
        {
        // do brightness stuff
            britEditValue.Text = MyController.Brightness.ToString(NumberFormatInfo.InvariantInfo);
            editContValue.Text = MyController.Contrast.ToString(NumberFormatInfo.InvariantInfo);
        if (MyController.Brightness == MyController.MinBrightness)
        {
            this.lessBright.Enabled = false;
        }
        else
        {
            this.lessBright.Enabled = true;
        }
        if (MyController.Brightness == MyController.MaxBrightness)
        {
            this.moreBright.Enabled = false;
        }
        else
        {
            this.moreBright.Enabled = true;
        }
        // do contrast stuff
        if (MyController.Contrast == MyController.MinContrast)
        {
            this.lessCont.Enabled = false;
        }
        else
        {
            this.lessCont.Enabled = true;
        }
        if (MyController.Contrast == MyController.MaxContrast)
        {
            this.moreCont.Enabled = false;
        }
        else
        {
            this.moreCont.Enabled = true;
        }
            }


        #endregion

        private void previousButton_Click(object sender, EventArgs e)
        {
            HandlePrevious();
        }

        // This method starts the user over completely and brings the user to the very first form...
        private void startOverButton_Click(object sender, EventArgs e)
        {
            HandleStartOver();
        }

        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

        #region DummyController class
        /// <summary>
        /// Supplies fixed values through the controller interface: a range from 0 to 9 and a
        /// current value of 0 for both settings. Its editing methods do nothing.
        /// </summary>
        public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormEditBritCont.IController
        {
            #region C'Tors
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
            #endregion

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

            /// <summary>
            /// Returns a new blank square bitmap of the requested size, which SetViewerImage then
            /// disposes.
            /// </summary>
            public System.Drawing.Image GetPreviewImage(int maxDimension)
            {
                return new Bitmap(maxDimension, maxDimension);
            }

            public int MaxBrightness
            {
                get
                {
                    return 9;
                }
            }

            public int MinBrightness
            {
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// The setter discards the value and the getter always returns 0. As a result, every up
            /// click with this controller computes 1, and every down click computes -1, which fails
            /// the range check.
            /// </summary>
            public int Brightness
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int MaxContrast
            {
                get
                {
                    return 9;
                }
            }

            public int MinContrast
            {
                get
                {
                    return 0;
                }
            }

            public int Contrast
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }
        }
        #endregion

    }
}
