/*
 * Provides a kiosk screen where the customer marks a face by tapping two eye positions on a
 * displayed image, then hands the pair to a controller that adds the face and moves on to
 * retouching. On activation the form asks the controller to begin editing, loads the controller's
 * cached image into the crop viewer, and resets a square reticle used as the tap marker. Clicks on
 * the viewer alternate between storing the first eye (drawn as a blue circle) and completing the
 * pair. Eye positions are kept as fractions of the viewer size, and a non-zero first-eye X marks a
 * pending first tap. A short one-shot timer checks the controller's render-error flag after
 * activation, and a second timer delays closing the please-wait dialog.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.CommonForms;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class FormManualFaceSelect : 
        KioskEditFormBase, 
        IKioskActionSettings, 
        IKioskViewTransition
    {
        private IMediaSupport _mm = MediaSupport.Instance;
        private bool _renderFailed;
        /// <summary>
        /// Reticle sizes as strings, each a fraction of the viewer's larger side; they are parsed
        /// with the invariant culture each time a reticle is placed, so they must use '.' as the
        /// decimal separator.
        /// </summary>
        private string[] mReticleWidths;
        /// <summary>
        /// Index into mReticleWidths used whenever the view is reset; it must be a valid index,
        /// because SetDefaultEyeLocations reads that entry with no range check.
        /// </summary>
        private int mStartingReticleWidthIndex;
        private int mReticleWidthIndex;
        /// <summary>
        /// One-shot timer created in KioskViewActivated that checks the controller's render-error
        /// flag once; it is released either in its own Tick handler or by DisposeTimer.
        /// </summary>
        private Timer mErrorCheckTimer;
        private LoggingHelper m_EventLogger = new LoggingHelper("FormManualFaceSelect");
        /// <summary>
        /// Checked by the Save, Previous and Start Over handlers, which do nothing while it is
        /// true; KioskViewActivated clears it.
        /// </summary>
        private bool _rendering;
        /// <summary>
        /// Gates DisplayInactiveEye so no circle is drawn before an image has been loaded into the
        /// viewer.
        /// </summary>
        private bool _imageRendered;
        private DummyController _dummy;
        private int _currentEye = 1;
        private bool _drawASM;
        /// <summary>
        /// Eye coordinates are fractions of the viewer's width and height. _xEye1 greater than zero
        /// is what the click, undo and save handlers test to decide that a first eye is pending.
        /// </summary>
        private double _xEye1;
        private double _yEye1;
        private double _xEye2;
        private double _yEye2;
        private PleaseWaitDialog _pleaseWaitBox;
        private Timer _pleaseWaitTimer;
        private ImageButton undoFace;
        private ImaCropViewer viewer;
        private BorderPanel viewerBorderPanel;
        private ImageButton saveButton;
        private ImageButton startOverButton;
        private TransparentLabel startOverLabel;
        private ImageButton previousButton;
        private TransparentLabel previousLabel;
        private TransparentLabel saveLabel;
        private ImageBox navigationBackground;
        private ImageBox yellowReflect;
        private ImageBox blueReflection1;
        private ImageBox blueReflection2;
        private TransparentLabel undoLabel;
        private IContainer components;

        /// <summary>
        /// Reads the reticle settings from the navigator. An empty ReticleWidths falls back to a
        /// ten-entry list, and StartReticleWidth defaults to "4", which selects the fifth entry,
        /// "0.05". int.Parse throws if the attribute is not an integer.
        /// </summary>
        public FormManualFaceSelect(ViewSettings viewSettings) : base(viewSettings)
        {
            this.InitializeComponent();
            string strAttribute = viewSettings.Navigator.GetAttribute("ReticleWidths", "");
            if ((strAttribute == null) || (strAttribute.Length == 0))
            {
                strAttribute = "0.01667,0.025,0.03333,0.05,0.06667,0.1,0.125,0.16667,0.20833,0.25";
            }
            this.mReticleWidths = strAttribute.Split(new char[] { ',' });
            strAttribute = viewSettings.Navigator.GetAttribute("StartReticleWidth", "4");
            if ((strAttribute == null) || (strAttribute.Length == 0))
            {
                strAttribute = "4";
            }
            this.mStartingReticleWidthIndex = int.Parse(strAttribute);
        }

        /// <summary>
        /// Besides the designer components, disposes the error-check timer in case the form closes
        /// before its single tick has run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                this.DisposeTimer();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every SetChildIndex(x, 0) call brings that control to the front, so the
        /// last one called (undoLabel) ends up on top and viewerBorderPanel ends up behind the
        /// viewer it frames.
        /// </summary>
        private void InitializeComponent()
        {
            this.undoFace = new ImageButton();
            this.viewer = new ImaCropViewer();
            this.viewerBorderPanel = new BorderPanel();
            this.saveButton = new ImageButton();
            this.startOverButton = new ImageButton();
            this.startOverLabel = new TransparentLabel();
            this.previousButton = new ImageButton();
            this.previousLabel = new TransparentLabel();
            this.saveLabel = new TransparentLabel();
            this.navigationBackground = new ImageBox();
            this.yellowReflect = new ImageBox();
            this.blueReflection1 = new ImageBox();
            this.blueReflection2 = new ImageBox();
            this.undoLabel = new TransparentLabel();
            base.SuspendLayout();
            this.undoFace.DatabaseKey = "FormManualFaceSelect.undoFace";
            this.undoFace.FontCategory = TextCategory.ButtonHeader;
            this.undoFace.Hilighted = false;
            this.undoFace.IdentifierForControl = null;
            this.undoFace.Location = new Point(0x396, 0x22a);
            this.undoFace.Name = "undoFace";
            this.undoFace.Size = new Size(0x4f, 0x4f);
            this.undoFace.StaticContentControl = true;
            this.undoFace.TabIndex = 11;
            this.undoFace.Text = null;
            this.undoFace.TextAlignLocked = false;
            this.undoFace.TextColorKey = null;
            this.undoFace.TextDatabaseKey = null;
            this.undoFace.TextFontCategory = TextCategory.ButtonHeader;
            this.undoFace.TextMargin = 0;
            this.undoFace.TextOpacity = 0xff;
            this.undoFace.TextTrimming = StringTrimming.Word;
            this.undoFace.TextUseParentText = false;
            this.undoFace.Trimming = StringTrimming.Word;
            this.undoFace.Click += new EventHandler(this.undo_Click);
            this.viewer.BackColor = Color.SteelBlue;
            this.viewer.CropHeight = 1.0;
            this.viewer.CropLineColor = Color.Red;
            this.viewer.CropLineWidth = 3;
            this.viewer.CropMaxHeight = 1.0;
            this.viewer.CropMaxWidth = 1.0;
            this.viewer.CropMinHeight = 0.0;
            this.viewer.CropMinWidth = 0.0;
            this.viewer.CropWidth = 1.0;
            this.viewer.CropX = 0.0;
            this.viewer.CropY = 0.0;
            this.viewer.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.viewer.ForeColor = Color.White;
            this.viewer.Location = new Point(0x19, 0x60);
            this.viewer.MaintainAspectRatio = true;
            this.viewer.Name = "viewer";
            this.viewer.ShadeAlpha = 0;
            this.viewer.ShadeColor = Color.Gray;
            this.viewer.ShowCropBox = false;
            this.viewer.Size = new Size(0x34f, 0x288);
            this.viewer.TabIndex = 0x11;
            this.viewer.ImageChanged += new EventHandler(this.viewer_ImageChanged);
            this.viewer.MouseDown += new MouseEventHandler(this.viewer_MouseDown);
            this.viewer.EventError += new EventHandler(this.viewer_EventError);
            this.viewerBorderPanel.DatabaseKey = "Edit.RedEyePicturePlatform";
            this.viewerBorderPanel.Location = new Point(9, 0x4f);
            this.viewerBorderPanel.Name = "viewerBorderPanel";
            this.viewerBorderPanel.Size = new Size(0x36f, 0x2a9);
            this.viewerBorderPanel.TabIndex = 0x12;
            this.saveButton.AudioCategory = AudioCategory.Effect;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = TextCategory.ButtonHeader;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new Point(0x389, 0x53);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(0x68, 0x68);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 0x27;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = TextCategory.ButtonHeader;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 0xff;
            this.saveButton.TextTrimming = StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = StringTrimming.Word;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            this.startOverButton.AudioCategory = AudioCategory.Effect;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = TextCategory.ButtonHeader;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new Point(0x397, 0x174);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new Size(0x4d, 0x4d);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 0x2c;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = TextCategory.ButtonHeader;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = 0xff;
            this.startOverButton.TextTrimming = StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = StringTrimming.Word;
            this.startOverButton.Click += new EventHandler(this.startOverButton_Click);
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.startOverLabel.FontCategory = TextCategory.ButtonTitle;
            this.startOverLabel.ForeColor = Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new Point(0x38a, 0x1c4);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new Size(0x68, 0x30);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 0x2d;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = TextCategory.ButtonTitle;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = 0xff;
            this.startOverLabel.TextTrimming = StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = StringTrimming.Word;
            this.previousButton.AudioCategory = AudioCategory.Effect;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = TextCategory.ButtonHeader;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new Point(0x397, 0xed);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new Size(0x4d, 0x4d);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 0x2a;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = TextCategory.ButtonHeader;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = 0xff;
            this.previousButton.TextTrimming = StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = StringTrimming.Word;
            this.previousButton.Click += new EventHandler(this.previousButton_Click);
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.previousLabel.FontCategory = TextCategory.ButtonTitle;
            this.previousLabel.ForeColor = Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new Point(902, 0x140);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new Size(0x70, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 0x2b;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = TextCategory.ButtonTitle;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = 0xff;
            this.previousLabel.TextTrimming = StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = StringTrimming.Word;
            this.saveLabel.DatabaseKey = "Common.Continue";
            this.saveLabel.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.saveLabel.FontCategory = TextCategory.ActionButtonTitle;
            this.saveLabel.ForeColor = Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new Point(0x388, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new Size(0x6a, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 40;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Continue";
            this.saveLabel.TextFontCategory = TextCategory.ActionButtonTitle;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 0xff;
            this.saveLabel.TextTrimming = StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = StringTrimming.Word;
            this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
            this.navigationBackground.Location = new Point(0x377, 0x4f);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new Size(0x89, 0x1b9);
            this.navigationBackground.TabIndex = 0x29;
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new Point(910, 0xb6);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new Size(0x5e, 0x1d);
            this.yellowReflect.TabIndex = 0x30;
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new Point(0x39c, 0x133);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new Size(0x43, 0x1d);
            this.blueReflection1.TabIndex = 0x31;
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new Point(0x39c, 0x1ba);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new Size(0x43, 0x1d);
            this.blueReflection2.TabIndex = 50;
            this.undoLabel.DatabaseKey = "ICE_BTN_UNDO";
            this.undoLabel.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.undoLabel.FontCategory = TextCategory.ButtonTitle;
            this.undoLabel.ForeColor = Color.White;
            this.undoLabel.IdentifierForControl = null;
            this.undoLabel.Location = new Point(0x382, 0x27f);
            this.undoLabel.Name = "undoLabel";
            this.undoLabel.Size = new Size(0x70, 0x30);
            this.undoLabel.StaticContentControl = true;
            this.undoLabel.TabIndex = 0x33;
            this.undoLabel.Text = "label";
            this.undoLabel.TextAlign = ContentAlignment.TopCenter;
            this.undoLabel.TextAlignLocked = false;
            this.undoLabel.TextColorKey = null;
            this.undoLabel.TextDatabaseKey = "ICE_BTN_UNDO";
            this.undoLabel.TextFontCategory = TextCategory.ButtonTitle;
            this.undoLabel.TextMargin = 0;
            this.undoLabel.TextOpacity = 0xff;
            this.undoLabel.TextTrimming = StringTrimming.Word;
            this.undoLabel.TextUseParentText = true;
            this.undoLabel.Trimming = StringTrimming.Word;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ButtonPlatformVisible = false;
            base.ClientSize = new Size(0x400, 0x300);
            base.Controls.Add(this.undoLabel);
            base.Controls.Add(this.undoFace);
            base.Controls.Add(this.startOverButton);
            base.Controls.Add(this.startOverLabel);
            base.Controls.Add(this.blueReflection2);
            base.Controls.Add(this.previousButton);
            base.Controls.Add(this.previousLabel);
            base.Controls.Add(this.blueReflection1);
            base.Controls.Add(this.saveButton);
            base.Controls.Add(this.saveLabel);
            base.Controls.Add(this.yellowReflect);
            base.Controls.Add(this.navigationBackground);
            base.Controls.Add(this.viewer);
            base.Controls.Add(this.viewerBorderPanel);
            base.MessageTextKey = "FormManualFaceSelect.Message";
            base.Name = "FormManualFaceSelect";
            base.Controls.SetChildIndex(this.viewerBorderPanel, 0);
            base.Controls.SetChildIndex(this.viewer, 0);
            base.Controls.SetChildIndex(this.navigationBackground, 0);
            base.Controls.SetChildIndex(this.yellowReflect, 0);
            base.Controls.SetChildIndex(this.saveLabel, 0);
            base.Controls.SetChildIndex(this.saveButton, 0);
            base.Controls.SetChildIndex(this.blueReflection1, 0);
            base.Controls.SetChildIndex(this.previousLabel, 0);
            base.Controls.SetChildIndex(this.previousButton, 0);
            base.Controls.SetChildIndex(this.blueReflection2, 0);
            base.Controls.SetChildIndex(this.startOverLabel, 0);
            base.Controls.SetChildIndex(this.startOverButton, 0);
            base.Controls.SetChildIndex(this.undoFace, 0);
            base.Controls.SetChildIndex(this.undoLabel, 0);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Returns a lazily created DummyController only when no controller is attached and the
        /// base form is in debug mode; otherwise it casts the base controller with 'as', which
        /// yields null if that controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((base.Controller == null) && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new DummyController(null);
                    }
                    return this._dummy;
                }
                return (base.Controller as IController);
            }
        }

        /// <summary>
        /// Setting a text key creates and shows a new PleaseWaitDialog with that label and calls
        /// Update so it paints at once; setting null hides and disposes the current dialog, if
        /// there is one.
        /// </summary>
        private string MyPleaseWaitDialog
        {
            set
            {
                if (value == null)
                {
                    if (this._pleaseWaitBox != null)
                    {
                        this._pleaseWaitBox.Visible = false;
                        this._pleaseWaitBox.Dispose();
                        this._pleaseWaitBox = null;
                    }
                }
                else
                {
                    this._pleaseWaitBox = new PleaseWaitDialog();
                    this._pleaseWaitBox.SetLabelText(value);
                    this._pleaseWaitBox.SetLabelFontCategory(TextCategory.DialogDisplay);
                    this._pleaseWaitBox.Visible = true;
                    this._pleaseWaitBox.Update();
                }
            }
        }

        /// <summary>
        /// Closes the please-wait dialog 600 ms later instead of at once. Calling this again while
        /// the timer is running stops and restarts it, so the delay counts from the latest call.
        /// </summary>
        private void StopPleaseWaitDialog()
        {
            if (this._pleaseWaitTimer == null)
            {
                this._pleaseWaitTimer = new Timer();
                this._pleaseWaitTimer.Tick += new EventHandler(this.StopThePleaseWaitDialog);
            }
            this._pleaseWaitTimer.Stop();
            this._pleaseWaitTimer.Interval = 600;
            this._pleaseWaitTimer.Start();
        }

        /// <summary>
        /// Tick handler for the please-wait timer: it unhooks and disposes the timer so it fires
        /// only once, then closes the dialog through the MyPleaseWaitDialog setter.
        /// </summary>
        private void StopThePleaseWaitDialog(object sender, EventArgs e)
        {
            if (this._pleaseWaitTimer != null)
            {
                this._pleaseWaitTimer.Stop();
                this._pleaseWaitTimer.Tick -= new EventHandler(this.StopThePleaseWaitDialog);
                this._pleaseWaitTimer.Dispose();
                this._pleaseWaitTimer = null;
            }
            this.MyPleaseWaitDialog = null;
        }

        /// <summary>
        /// The form's own Save button drives the action, so the shared action, Previous and Start
        /// Over buttons are reported hidden.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return false;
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
                return "PM2K_CONTINUE_LBL";
            }
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Runs each time the view is shown. BeginEditing must run before GetCachedImage so the
        /// controller has an image to return, and _imageRendered is set before DisplayInactiveEye
        /// so the draw is allowed. Any exception logs the error, closes the wait dialog, shows a
        /// "cannot display image" box and navigates back through the base HandlePrevious.
        /// </summary>
        public void KioskViewActivated()
        {
            this._rendering = false;
            base._changesMade = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The dialog label is a text key, not literal text.
                this.MyPleaseWaitDialog = "Dialog.PleaseWait";
                this.MyController.BeginEditing();
                Cursor.Current = Cursors.Default;
                this.viewer.PreRenderedImageSource = this.MyController.GetCachedImage();
                this.SetupFullViewer();
                this._imageRendered = true;
                this.DisplayInactiveEye();
                base.MessageTextKey = "FormManualFaceSelect.Message";
                // A fresh one-shot timer checks for a render error 200 ms after activation; its
                // Tick handler disposes it.
                this.mErrorCheckTimer = new Timer();
                this.mErrorCheckTimer.Interval = 200;
                this.mErrorCheckTimer.Tick += new EventHandler(this.mErrorCheckTimer_Tick);
                this.mErrorCheckTimer.Enabled = true;
                // The wait dialog stays up another 600 ms after the image is ready.
                this.StopPleaseWaitDialog();
                this.AudioKey = "FormManualFaceSelect.Audio";
                this.PlayAudio();
            }
            catch (Exception exception)
            {
                this._rendering = false;
                Cursor.Current = Cursors.Default;
                this.MyPleaseWaitDialog = null;
                LoggingHelper helper = new LoggingHelper("FormManualFaceSelect");
                helper.LogErr("Exception occurred in KioskViewActivated() : {0}.", new object[] { exception.ToString() });
                KioskMessageBox box = new KioskMessageBox();
                box.TextColor = Color.White;
                box.LabelDatabaseKeys = "Common.OK";
                box.ButtonDatabaseKeys = "Dialog.Button.OK";
                box.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                box.BackgroundDatabaseKey = "Dialog.Background.Alert";
                box.ShowDialog();
                box.Dispose();
                box = null;
                base.HandlePrevious();
            }
        }

        public override void HandleAction()
        {
            base.HandleAction();
        }

        /// <summary>
        /// Delegates to the controller only after the base form's VerifyPrevious check passes.
        /// </summary>
        public override void HandlePrevious()
        {
            if (base.VerifyPrevious())
            {
                this.MyController.HandlePrevious();
            }
        }

        public override bool HandleStartOver()
        {
            bool flag = base.HandleStartOver();
            return flag;
        }

        /// <summary>
        /// Restores the starting reticle size and clears both eyes, so each activation starts with
        /// no taps recorded.
        /// </summary>
        private void SetupFullViewer()
        {
            this.mReticleWidthIndex = this.mStartingReticleWidthIndex;
            this.SetDefaultEyeLocations();
        }

        /// <summary>
        /// Clears both eyes and centres the reticle at (0, 0), the top-left corner of the viewer.
        /// Undo is disabled because no first eye is pending.
        /// </summary>
        private void SetDefaultEyeLocations()
        {
            this._currentEye = 1;
            this._xEye1 = 0.0;
            this._yEye1 = 0.0;
            this._xEye2 = 0.0;
            this._yEye2 = 0.0;
            this.SetCropReticle(this._xEye1, this._yEye1, double.Parse(this.mReticleWidths[this.mReticleWidthIndex], CultureInfo.InvariantCulture));
            this.undoFace.Enabled = false;
        }

        /// <summary>
        /// Reloads the controller's cached image into the viewer; a failure is logged as a warning
        /// and recorded in _renderFailed instead of being thrown.
        /// </summary>
        private void DisplayCurrentImage()
        {
            try
            {
                this.viewer.PreRenderedImageSource = this.MyController.GetCachedImage();
            }
            catch (Exception exception)
            {
                this._renderFailed = true;
                this.m_EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ImageScience, exception.Message);
            }
        }

        /// <summary>
        /// When raised off the UI thread, the handler is also marshalled onto the UI thread with
        /// Invoke.
        /// </summary>
        private void viewer_EventError(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new EventHandler(this.viewer_EventError), new object[] { sender, e });
            }
            this._renderFailed = true;
        }

        /// <summary>
        /// Marshals to the UI thread if needed, then, after any ASM overlay is drawn, redraws the
        /// first-eye circle, because an image change replaces whatever was drawn on the old bitmap.
        /// </summary>
        private void viewer_ImageChanged(object sender, EventArgs e)
        {
            if (this.MyController != null)
            {
                if (base.InvokeRequired)
                {
                    base.Invoke(new EventHandler(this.viewer_ImageChanged), new object[] { sender, e });
                    return;
                }
                if (this._drawASM)
                {
                    this.MyController.DrawASM(this.viewer);
                }
                this.DisplayInactiveEye();
            }
        }

        /// <summary>
        /// Shows the "cannot display image" alert, then lets the controller handle the error;
        /// nothing happens when renderFailed is false.
        /// </summary>
        private void HandleRenderFailure(bool renderFailed)
        {
            if (renderFailed)
            {
                KioskMessageBox box = new KioskMessageBox();
                box.TextColor = Color.White;
                box.LabelDatabaseKeys = "Common.OK";
                box.ButtonDatabaseKeys = "Dialog.Button.OK";
                box.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                box.BackgroundDatabaseKey = "Dialog.Background.Alert";
                box.ShowDialog();
                this.MyController.HandleRenderError();
            }
        }

        /// <summary>
        /// Draws a 24-pixel blue circle straight onto the viewer's bitmap, centred on the first eye
        /// scaled to the viewer size. For example, _xEye1 = 0.5 on an 800-pixel-wide viewer gives x
        /// = 400 and a circle spanning 388 to 412.
        /// </summary>
        private void DisplayInactiveEye()
        {
            if (this._imageRendered && (this._xEye1 != 0.0))
            {
                Graphics g = Graphics.FromImage(this.viewer.Image);
                Pen pen = new Pen(Color.Blue, 3f);
                int x = (int) (this._xEye1 * this.viewer.Width);
                int y = (int) (this._yEye1 * this.viewer.Height);
                g.DrawEllipse(pen, (int) (x - 12), (int) (y - 12), 24, 24);
                g.Dispose();
            }
        }

        /// <summary>
        /// Undoes only a pending first eye. Once both eyes are taken the pair is handed off and the
        /// eyes are reset, so there is nothing left here to undo.
        /// </summary>
        private void undo_Click(object sender, EventArgs e)
        {
            if (this._xEye1 > 0.0)
            {
                this._xEye1 = 0.0;
                this._yEye1 = 0.0;
                this.SetCropReticle(this._xEye1, this._yEye1, double.Parse(this.mReticleWidths[this.mReticleWidthIndex], CultureInfo.InvariantCulture));
            }
            this.undoFace.Enabled = false;
            base.MessageTextKey = "FormManualFaceSelect.Message";
        }

        /// <summary>
        /// Sizes the crop box as a square in pixels from a fraction of the viewer's larger side,
        /// then centres it on the given point. On an 800x600 viewer with size 0.05: num = 80000 and
        /// num2 = 4000, so CropWidth = 0.05 and CropHeight ≈ 0.0667, both 40 pixels.
        /// </summary>
        private void SetCropReticle(double centerX, double centerY, double size)
        {
            int num = Math.Max(this.viewer.Width, this.viewer.Height) * 100;
            int num2 = (int) (num * size);
            // Aspect locking is turned off so width and height can be set separately, then
            // restored.
            this.viewer.MaintainAspectRatio = false;
            this.viewer.CropWidthNoRedraw = ((double) num2) / (((double) this.viewer.Width) * 100.0);
            this.viewer.CropHeightNoRedraw = ((double) num2) / (((double) this.viewer.Height) * 100.0);
            this.viewer.MaintainAspectRatio = true;
            // The NoRedraw setters defer drawing, so only the final CropY assignment repaints the
            // viewer, once, with all four values in place.
            this.viewer.CropXNoRedraw = centerX - (this.viewer.CropWidth / 2.0);
            this.viewer.CropY = centerY - (this.viewer.CropHeight / 2.0);
        }

        /// <summary>
        /// Unhooks and disposes the timer before checking, so the check runs only once per
        /// activation.
        /// </summary>
        private void mErrorCheckTimer_Tick(object sender, EventArgs e)
        {
            this.mErrorCheckTimer.Enabled = false;
            this.mErrorCheckTimer.Tick -= new EventHandler(this.mErrorCheckTimer_Tick);
            this.mErrorCheckTimer.Dispose();
            this.mErrorCheckTimer = null;
            this.HandleRenderFailure(this.MyController.RenderError);
        }

        /// <summary>
        /// Continuing with only one eye tapped is refused with a warning. With no eye pending, the
        /// base action runs.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (!this._rendering)
            {
                if (this._xEye1 > 0.0)
                {
                    KioskMessageBox box = new KioskMessageBox();
                    box.TextColor = Color.White;
                    box.LabelDatabaseKeys = "Common.OK";
                    box.ButtonDatabaseKeys = "Dialog.Button.OK";
                    box.MessageDatabaseKey = "SELECT_SECOND_EYE_WARNING";
                    box.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    box.ShowDialog();
                    box.Dispose();
                    box = null;
                }
                else
                {
                    base.HandleAction();
                }
            }
        }

        /// <summary>
        /// Calls the base HandlePrevious directly, not this class's override.
        /// </summary>
        private void previousButton_Click(object sender, EventArgs e)
        {
            if (!this._rendering)
            {
                base.HandlePrevious();
            }
        }

        private void startOverButton_Click(object sender, EventArgs e)
        {
            if (!this._rendering)
            {
                base.HandleStartOver();
            }
        }

        private void DisposeTimer()
        {
            if (this.mErrorCheckTimer != null)
            {
                this.mErrorCheckTimer.Stop();
                this.mErrorCheckTimer.Tick -= new EventHandler(this.mErrorCheckTimer_Tick);
                this.mErrorCheckTimer.Dispose();
                this.mErrorCheckTimer = null;
            }
        }

        /// <summary>
        /// The first tap stores eye 1, places the reticle and prompts for the next eye. The second
        /// tap stores eye 2 and swaps the pair if needed so eye 1 is the leftmost. A first tap
        /// exactly at x = 0 leaves _xEye1 at 0.0, so the next tap is again taken as a first eye.
        /// </summary>
        private void viewer_MouseDown(object sender, MouseEventArgs e)
        {
            this.m_EventLogger.LogEvent(EventSeverity.Debug, EventCategory.Undefined, "viewer_MouseDown");
            if (this._xEye1 > 0.0)
            {
                this._xEye2 = ((double) e.X) / ((double) this.viewer.Width);
                this._yEye2 = ((double) e.Y) / ((double) this.viewer.Height);
                // With a first tap at x = 0.6 and a second at 0.4, the swap makes eye 1 = 0.4 and
                // eye 2 = 0.6, so the controller always receives left then right.
                if (this._xEye2 < this._xEye1)
                {
                    double num = this._xEye1;
                    this._xEye1 = this._xEye2;
                    this._xEye2 = num;
                    num = this._yEye1;
                    this._yEye1 = this._yEye2;
                    this._yEye2 = num;
                }
                if (this.MyController.FaceAlreadyExists(this._xEye1, this._yEye1, this._xEye2, this._yEye2))
                {
                    KioskMessageBox box = new KioskMessageBox();
                    box.TextColor = Color.White;
                    box.LabelDatabaseKeys = "Common.OK";
                    box.ButtonDatabaseKeys = "Dialog.Button.OK";
                    box.MessageDatabaseKey = "FACE_ALREADY_RETOUCHED_WARNING";
                    box.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    box.ShowDialog();
                    box.Dispose();
                    box = null;
                }
                else
                {
                    // On success the controller drops overlapping faces, refreshes its face
                    // regions and moves to retouching; the return skips the eye reset below.
                    bool flag = this.MyController.AddFace(this._xEye1, this._yEye1, this._xEye2, this._yEye2);
                    if (flag)
                    {
                        this.MyController.RemoveOverlappingFaces(this._xEye1, this._yEye1, this._xEye2, this._yEye2);
                        this.MyController.GetFaceROIs();
                        base._changesMade = true;
                        this.MyController.HandleRetouch();
                        return;
                    }
                    else
                    {
                        KioskMessageBox box2 = new KioskMessageBox();
                        box2.TextColor = Color.White;
                        box2.LabelDatabaseKeys = "Common.OK";
                        box2.ButtonDatabaseKeys = "Dialog.Button.OK";
                        box2.MessageDatabaseKey = "PROBLEM_FACE_DIALOG";
                        box2.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        box2.ShowDialog();
                        box2.Dispose();
                        box2 = null;
                    }
                }
                // Reached after a duplicate-face or failed-add warning: the taps are cleared so
                // the user can start the pair again.
                if (this._drawASM)
                {
                    this.MyController.DrawASM(this.viewer);
                }
                this.SetDefaultEyeLocations();
                base.MessageTextKey = "FormManualFaceSelect.Message";
            }
            else
            {
                this._xEye1 = ((double) e.X) / ((double) this.viewer.Width);
                this._yEye1 = ((double) e.Y) / ((double) this.viewer.Height);
                this.SetCropReticle(this._xEye1, this._yEye1, double.Parse(this.mReticleWidths[this.mReticleWidthIndex], CultureInfo.InvariantCulture));
                this.DisplayInactiveEye();
                this.undoFace.Enabled = true;
                base.MessageTextKey = "FormManualFaceSelect.NextEye";
                this.AudioKey = "FormManualFaceSelect_NextEye.Audio";
                this.PlayAudio();
            }
        }

        /// <summary>
        /// Debug controller whose members do nothing, apart from fixed results. Because
        /// FaceAlreadyExists returns true, every completed pair in debug mode ends in the "already
        /// retouched" warning rather than AddFace.
        /// </summary>
        public class DummyController : KioskFormController, FormManualFaceSelect.IController
        {
            public DummyController(Navigator navigator) : base(navigator)
            {
            }

            public void HandleRetouch()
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

            public bool AddFace(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
            {
                return true;
            }

            public bool FaceAlreadyExists(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
            {
                return true;
            }

            public void SetRightEye(double x, double y)
            {
            }

            public void SetLeftEye(double x, double y)
            {
            }

            public void GetFaceROIs()
            {
            }

            public void RemoveFace()
            {
            }

            public void RemoveOverlappingFaces(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
            {
            }

            public void DrawASM(ImaViewer imaViewer1)
            {
            }

            /// <summary>
            /// Each call returns a new, blank 100x100 bitmap.
            /// </summary>
            public Image GetCachedImage()
            {
                return new Bitmap(100, 100);
            }

            public void HandleRenderError()
            {
            }

            public bool RenderError
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Operations the form needs from its controller. Eye arguments are fractions of the viewer
        /// size, given left eye first. RenderError is polled once after activation, and
        /// HandleRenderError is called only when it is true.
        /// </summary>
        public interface IController
        {
            void BeginEditing();
            bool AddFace(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye);
            bool FaceAlreadyExists(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye);
            void EndEditing(bool commit);
            void RemoveFace();
            void GetFaceROIs();
            void RemoveOverlappingFaces(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye);
            void DrawASM(ImaViewer imaViewer1);
            Image GetCachedImage();
            void HandleRetouch();
            void HandlePrevious();

            void HandleRenderError();

            bool RenderError { get; }
        }
    }
}
