/*
 * Runs a kiosk screen where a customer types a caption on an on-screen or IME keyboard and sees it
 * drawn over an image in a live preview. Keystrokes arrive through KeyboardKeystroke, which hands
 * the text box's lines and caret to the IController for editing, writes the returned lines back
 * into _field and calls RenderImage. RenderImage builds the caption with SetNewCaption, asks the
 * controller for a preview bitmap with the caption drawn on it, and shows it in previewViewer, and
 * in exploding-viewer mode also in the larger explodeViewer. Buttons open color, font, alignment
 * and position panels that call back through ITextEditPanel; in exploding-viewer mode each opening
 * zooms explodeViewer over a greyed screen capture held in the box control. KioskViewActivated
 * must run before editing, since it loads or clears the caption, creates the explosion control
 * list and renders the first preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Text entry form with a live preview of the caption.
	/// </summary>
	public class FormEditAddTextWithPreview : KioskEditFormBase,
        Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings,
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition,
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2,
        Velneto.PM.Views.ImageEdit.ITextEditPanel
    {
        /// <summary>
        /// Windows virtual-key codes. The arrow buttons and the IME accept and more-choices keys
        /// pass the protected arrow and return codes to MyController.simulateKeyPress when the IME
        /// path is active.
        /// </summary>
        protected const byte VK_BACK = 8;
        protected const byte VK_RIGHT1 = 39;
        protected const byte VK_LEFT1 = 37;
        protected const byte VK_DOWN1 = 40;
        protected const byte VK_UP1 = 38;
        protected const byte VK_RETURN1 = 13;
        protected const byte VK_SPACE = 32;
        protected const byte VK_TAB = 9;
        protected const byte VK_LSHIFT = 160;
        protected const byte VK_RSHIFT = 161;
        private const byte VK_LEFT = 37;
        private const byte VK_RIGHT = 39;
        private const byte VK_DOWN = 40;
        private const byte VK_UP = 38;

        /// <summary>
        /// The caption text box. It is read-only outside IME mode, so the text it holds is whatever
        /// KeyboardKeystroke writes back from the controller.
        /// </summary>
        protected CompositionAwareTextBox _field;
        /// <summary>
        /// Small preview that RenderImage fills; its larger side sets the size of the preview
        /// bitmap requested from the controller.
        /// </summary>
        protected ImaViewer previewViewer;
        protected ImageButton mBtnAlignment;
        protected ImageButton mBtnPosition;
        protected TransparentLabel mLblPosition;
        protected TransparentLabel mLblAlignment;
        protected MockImageButtonEx mBtnLarger;
        protected MockImageButtonEx mBtnSmaller;
        protected TransparentLabel mLblNextFont;
        protected ImageButton mBtnNextFont;
        protected ImageButton mBtnNextColor;
        protected TransparentLabel mLblNextColor;
        protected TransparentLabel arrowLabel;
        protected BorderPanel textField;
        /// <summary>
        /// The IME "more choices" and "accept" keys. Their Visible state, copied from the keyboard
        /// in ConfigureIMEControls, is also the flag that chooses between the IME path and the
        /// controller-driven path in SetNewCaption, KeyboardKeystroke and the arrow buttons.
        /// </summary>
        protected KeyButton keyMoreChoices;
        protected KeyButton keyEnterAccept;
        private System.ComponentModel.IContainer components;
        private ImageButton saveButton;
        private BorderPanel navigationBackground;
        private ImageBox yellowReflect;
        protected TransparentLabel previousLabel;
        protected ImageButton previousButton;
        private ImageBox blueReflection1;
        private TransparentLabel saveLabel;
        /// <summary>
        /// Option panels are kept so DisposePanels can hide and dispose them, and so a mouse move
        /// on the preview can refresh the position panel's buttons.
        /// </summary>
        private PositionDialog _positionPanel;
        private ColorSelectionPanel _colorPanel;
        private FontSelectionPanel _fontPanel;
        private AlignmentPanel _alignmentPanel;
        /// <summary>
        /// Keyboard from KeyboardControlHelper; its Keystroke event feeds KeyboardKeystroke.
        /// </summary>
        protected IKeyboardControl _keyboard;
        private bool _capsLockUpper;
        protected ImageButton largePreviewButton;
        protected TransparentLabel largePreviewLabel;
        private DummyController _dummy;
        private LoggingHelper _logger;
        /// <summary>
        /// Re-entry guard: set while RenderImage is drawing, and checked by the size buttons,
        /// HandleAction and the large preview button so they do nothing mid-render.
        /// </summary>
        private bool _rendering;
        protected MockImageButtonEx mBtnUp;
        protected MockImageButtonEx mBtnRight;
        protected MockImageButtonEx mBtnLeft;
        protected MockImageButtonEx mBtnDown;
        protected BorderPanel borderPanel1;
        protected TransparentLabel transparentLabel1;
        protected ViewSettings _viewSettings;
        protected KioskMessageBox pleaseWaitBox;
        /// <summary>
        /// The explosion animator and the 644x644 viewer it zooms. box is a full-screen image
        /// control that shows a greyed copy of the screen underneath the zoomed viewer.
        /// </summary>
        public ExplosiveControlViewer _explosiveViewer;
        public ImaViewer explodeViewer;
        /// <summary>
        /// Controls handed to the explosion animator. It is created in KioskViewActivated and
        /// cleared and refilled by each showExplosionViewer call.
        /// </summary>
        public List<ExplosiveControls> list;
        public ImageBox box;
        /// <summary>
        /// Screen captures and their greyed copies, cached so the pixel-by-pixel greying runs once
        /// per capture. They are disposed when the view leaves through HandleAction, HandlePrevious
        /// or start over.
        /// </summary>
        public Bitmap newBackgroundImage;
        public Bitmap newBackgroundImage2;
        public Bitmap newGreyBackgroundImage;
        public Bitmap newGreyBackgroundImage2;
        public ImageButton closeButton;
        public bool _explodingViewerExploded;
        private IMediaSupport _mm = MediaSupport.Instance;

		#region Construction / Destruction
		/// <summary>
		/// Builds the form and wires the keyboard into it. The keyboard is fetched and placed at
		/// y=413, below the editing area, before InitializeComponent runs. Everything that touches
		/// _field has to wait until afterwards, because _field is created there.
		/// </summary>
		public FormEditAddTextWithPreview(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{
            _keyboard = KeyboardControlHelper.GetKeyboardControl();
            _keyboard.Location = new Point(0, 413);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The designer leaves the field disabled; it is enabled here so the keyboard can focus
            // it and type into it.
            _field.Enabled = true;																	//Make this always enabled
            _keyboard.FocusControl = _field;																//Keyboard get a point to the field to type in.
            _keyboard.setCapslockToUpper(_capsLockUpper);													//Upper or lower case??
            _keyboard.Keystroke += new KeyboardControlEvent(KeyboardKeystroke);								//Listen the keys from the keyboard

            // SetChildIndex(…, 0) moves a control to the top of the z-order. After these three
            // calls the explosion viewer is on top, the full-screen box sits just below it, and
            // the keyboard sits below the box, so the greyed backdrop covers the keyboard while a
            // panel is open.
            Controls.Add((Control)_keyboard);
            Controls.SetChildIndex((Control)_keyboard, 0);
            Controls.SetChildIndex(box, 0);
            Controls.SetChildIndex(_explosiveViewer, 0);
            // Both handlers are removed again in Dispose.
            _explosiveViewer.ExplodeFinishedEvent += new ExplodeFinishedEventHandler(_explosiveViewer_ExplodeFinishedEvent);
            _explosiveViewer.ImplodeFinishedEvent += new ImplodeFinishedEventHandler(_explosiveViewer_ImplodeFinishedEvent);
            _field.ForeColor = MediaSupport.Instance.GetColor("TextEntry.Key");
            _viewSettings = viewSettings;
            this._logger = new LoggingHelper("FormEditAddTextWithPreview");
            // Set after InitializeComponent, so this message key replaces the one the designer
            // assigns.
            this.MessageTextKey = "FormEditAddText.Message2";
            // The please-wait box has to exist before KioskViewActivated calls showPleaseWait, or
            // that call does nothing.
            InitPleaseWait();
        }

        /// <summary>
        /// The animator raises this when the zoomed viewer has shrunk back; the flag is set true
        /// here and false when exploding finishes.
        /// </summary>
        public virtual void _explosiveViewer_ImplodeFinishedEvent()
        {
            this._explodingViewerExploded = true;
        }

        public virtual void _explosiveViewer_ExplodeFinishedEvent()
        {
            this._explodingViewerExploded = false;
            
        }

        /// <summary>
        /// Parameterless constructor. It creates no controls and no keyboard, so only the
        /// ViewSettings constructor gives a working form.
        /// </summary>
        public FormEditAddTextWithPreview()
        {
        }

        /// <summary>
        /// The controller used throughout the form. In DebugMode with no Controller attached, it
        /// creates one DummyController on first use and then reuses it. Otherwise it returns
        /// Controller through an as-cast, which gives null when that object does not implement
        /// IController.
        /// </summary>
        IController MyController
        {
            get
            {
                if (Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy as IController;
                }
                return Controller as IController;
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Handlers are detached before each control is disposed, so the controls no longer
			// hold references to this form.
			if( disposing )
			{
                this.Load -= new EventHandler(KeyboardDialog_Load);
                if (_field != null)
                {
                    _field.TextChanged -= new EventHandler(field_textChanged);

                    // The field's font is disposed along with the field, since this form creates
                    // it in the designer code or in KeyboardDialog_Load.
                    _field.Font.Dispose();
                    _field.Dispose();
                    _field = null;
                }

                if (closeButton != null)
                {
                    this.closeButton.Click -= new EventHandler(this.closeButton_Click);
                    this.closeButton.Dispose();
                    this.closeButton = null;
                }

				// The keyboard is only unhooked and released here. It was added to Controls in the
				// constructor, and base.Dispose disposes child controls.
				if (_keyboard != null)
				{
					_keyboard.Keystroke -= new KeyboardControlEvent(KeyboardKeystroke);
					_keyboard = null;
				}

                if (_explosiveViewer != null)
                {
                    _explosiveViewer.ExplodeFinishedEvent -= new ExplodeFinishedEventHandler(_explosiveViewer_ExplodeFinishedEvent);
                    _explosiveViewer.ImplodeFinishedEvent -= new ImplodeFinishedEventHandler(_explosiveViewer_ImplodeFinishedEvent);
                    _explosiveViewer.Dispose(); _explosiveViewer = null;
                }

                // The explode viewer's mouse handlers all point at previewViewer_MouseUp, the same
                // handler the small preview uses.
                if (explodeViewer != null)
                {
                    explodeViewer.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                    explodeViewer.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                    explodeViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);

                    explodeViewer.Dispose();
                    explodeViewer = null;
                }

                if (previewViewer != null)
                {
                    previewViewer.MouseDown -= new MouseEventHandler(this.previewViewer_MouseUp);
                    previewViewer.MouseMove -= new MouseEventHandler(this.previewViewer_MouseUp);
                    previewViewer.MouseUp -= new MouseEventHandler(this.previewViewer_MouseUp);
                    previewViewer.Dispose(); previewViewer = null;
                }

                if (components != null) 
				{
					components.Dispose();

                    // DisposePanels hides and disposes whichever position, alignment, color and
                    // font panels are open.
                    this.DisposePanels();
                }

                // The screen capture and its greyed copy are bitmaps this form created, so the
                // form disposes them.
                if (newBackgroundImage != null)
                {
                    newBackgroundImage.Dispose();
                }

                if (newGreyBackgroundImage != null)
                {
                    newGreyBackgroundImage.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#endregion

        /// <summary>
        /// Asks the controller whether this view should be shown.
        /// </summary>
        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            // Defaults to ViewChange.None. Only a controller that also implements IController2 is
            // asked whether the form should be shown.
            ViewChange toReturn = ViewChange.None;

            if (MyController is IController2)
            {
                toReturn = ((IController2)MyController).ShouldShowForm();
            }

            return toReturn;
        }

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._explosiveViewer = new Velneto.RetailPlatform.Gui.WinForm.ExplosiveControlViewer();
            this.explodeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.mBtnAlignment = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnPosition = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mLblPosition = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mLblAlignment = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnLarger = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnSmaller = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mLblNextFont = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnNextFont = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnNextColor = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mLblNextColor = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.arrowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textField = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.largePreviewButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.largePreviewLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnUp = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnRight = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnLeft = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnDown = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._field = new Velneto.PM.Views.Keyboards.CompositionAwareTextBox();
            this.keyMoreChoices = new Velneto.PM.Views.Keyboards.KeyButton();
            this.keyEnterAccept = new Velneto.PM.Views.Keyboards.KeyButton();
            this.box = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.closeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnLarger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnSmaller)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).BeginInit();
            this.SuspendLayout();
            // 
            // _explosiveViewer
            // 
            this._explosiveViewer.ControlList = null;
            this._explosiveViewer.FinalLocation = new System.Drawing.Point(0, 0);
            this._explosiveViewer.FinalSize = new System.Drawing.Size(1024, 768);
            this._explosiveViewer.Location = new System.Drawing.Point(285, 435);
            this._explosiveViewer.Name = "_explosiveViewer";
            this._explosiveViewer.Size = new System.Drawing.Size(197, 150);
            this._explosiveViewer.Speed = 10;
            this._explosiveViewer.StartingLocation = new System.Drawing.Point(0, 0);
            this._explosiveViewer.Steps = 10;
            this._explosiveViewer.TabIndex = 49;
            this._explosiveViewer.Visible = false;
            // 
            // explodeViewer
            // 
            this.explodeViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(198)))), ((int)(((byte)(198)))));
            this.explodeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.explodeViewer.ForeColor = System.Drawing.Color.White;
            this.explodeViewer.Location = new System.Drawing.Point(0, 0);
            this.explodeViewer.Name = "explodeViewer";
            this.explodeViewer.Size = new System.Drawing.Size(644, 644);
            this.explodeViewer.TabIndex = 0;
            this.explodeViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.explodeViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GenericAction;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 91);
            this.saveButton.Name = "saveButton";
            this.saveButton.SecureLogging = false;
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 24;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 255;
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallKeypadStandard;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 194);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 25;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallKeypadStandard;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormEditAddText.NavPanelShort";
            this.navigationBackground.Enabled = false;
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 294);
            this.navigationBackground.TabIndex = 32;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 190);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 33;
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "Common.Cancel";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(901, 321);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 35;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "Common.Cancel";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = 255;
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GenericAction;
            this.previousButton.DatabaseKey = "Common.CancelBlue";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 245);
            this.previousButton.Name = "previousButton";
            this.previousButton.SecureLogging = false;
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 34;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = 255;
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 315);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 36;
            // 
            // previewViewer
            // 
            this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(354, 85);
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Size = new System.Drawing.Size(190, 190);
            this.previewViewer.TabIndex = 5;
            this.previewViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            // 
            // mBtnAlignment
            // 
            this.mBtnAlignment.DatabaseKey = "TED.Alignment";
            this.mBtnAlignment.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnAlignment.Hilighted = false;
            this.mBtnAlignment.IdentifierForControl = null;
            this.mBtnAlignment.Location = new System.Drawing.Point(138, 257);
            this.mBtnAlignment.Name = "mBtnAlignment";
            this.mBtnAlignment.SecureLogging = false;
            this.mBtnAlignment.Size = new System.Drawing.Size(75, 75);
            this.mBtnAlignment.StaticContentControl = true;
            this.mBtnAlignment.TabIndex = 10;
            this.mBtnAlignment.Text = null;
            this.mBtnAlignment.TextAlignLocked = false;
            this.mBtnAlignment.TextColorKey = null;
            this.mBtnAlignment.TextDatabaseKey = null;
            this.mBtnAlignment.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnAlignment.TextMargin = 0;
            this.mBtnAlignment.TextOpacity = 255;
            this.mBtnAlignment.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnAlignment.TextUseParentText = false;
            this.mBtnAlignment.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnAlignment.Click += new System.EventHandler(this.mBtnAlignment_Click);
            // 
            // mBtnPosition
            // 
            this.mBtnPosition.DatabaseKey = "TED.Position";
            this.mBtnPosition.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnPosition.Hilighted = false;
            this.mBtnPosition.IdentifierForControl = null;
            this.mBtnPosition.Location = new System.Drawing.Point(26, 257);
            this.mBtnPosition.Name = "mBtnPosition";
            this.mBtnPosition.SecureLogging = false;
            this.mBtnPosition.Size = new System.Drawing.Size(75, 75);
            this.mBtnPosition.StaticContentControl = true;
            this.mBtnPosition.TabIndex = 11;
            this.mBtnPosition.Text = null;
            this.mBtnPosition.TextAlignLocked = false;
            this.mBtnPosition.TextColorKey = null;
            this.mBtnPosition.TextDatabaseKey = null;
            this.mBtnPosition.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnPosition.TextMargin = 0;
            this.mBtnPosition.TextOpacity = 255;
            this.mBtnPosition.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnPosition.TextUseParentText = false;
            this.mBtnPosition.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnPosition.Click += new System.EventHandler(this.mBtnPosition_Click);
            // 
            // mLblPosition
            // 
            this.mLblPosition.DatabaseKey = "Edit.PositionLabel";
            this.mLblPosition.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblPosition.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblPosition.ForeColor = System.Drawing.Color.White;
            this.mLblPosition.IdentifierForControl = null;
            this.mLblPosition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblPosition.Location = new System.Drawing.Point(20, 335);
            this.mLblPosition.Name = "mLblPosition";
            this.mLblPosition.Size = new System.Drawing.Size(91, 59);
            this.mLblPosition.StaticContentControl = true;
            this.mLblPosition.TabIndex = 12;
            this.mLblPosition.Text = "label";
            this.mLblPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblPosition.TextAlignLocked = false;
            this.mLblPosition.TextColorKey = null;
            this.mLblPosition.TextDatabaseKey = "Edit.PositionLabel";
            this.mLblPosition.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblPosition.TextMargin = 0;
            this.mLblPosition.TextOpacity = 255;
            this.mLblPosition.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblPosition.TextUseParentText = true;
            this.mLblPosition.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mLblAlignment
            // 
            this.mLblAlignment.DatabaseKey = "Edit.AlignmentLabel";
            this.mLblAlignment.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblAlignment.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblAlignment.ForeColor = System.Drawing.Color.White;
            this.mLblAlignment.IdentifierForControl = null;
            this.mLblAlignment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblAlignment.Location = new System.Drawing.Point(127, 335);
            this.mLblAlignment.Name = "mLblAlignment";
            this.mLblAlignment.Size = new System.Drawing.Size(102, 60);
            this.mLblAlignment.StaticContentControl = true;
            this.mLblAlignment.TabIndex = 13;
            this.mLblAlignment.Text = "label";
            this.mLblAlignment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblAlignment.TextAlignLocked = false;
            this.mLblAlignment.TextColorKey = null;
            this.mLblAlignment.TextDatabaseKey = "Edit.AlignmentLabel";
            this.mLblAlignment.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblAlignment.TextMargin = 0;
            this.mLblAlignment.TextOpacity = 255;
            this.mLblAlignment.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblAlignment.TextUseParentText = true;
            this.mLblAlignment.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnLarger
            // 
            this.mBtnLarger.AutoClickEnabled = true;
            this.mBtnLarger.AutoClicksPerSecond = 10F;
            this.mBtnLarger.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnLarger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnLarger.Hilighted = false;
            this.mBtnLarger.IdentifierForControl = null;
            this.mBtnLarger.Location = new System.Drawing.Point(258, 124);
            this.mBtnLarger.Name = "mBtnLarger";
            this.mBtnLarger.SecureLogging = false;
            this.mBtnLarger.Size = new System.Drawing.Size(75, 43);
            this.mBtnLarger.StaticContentControl = true;
            this.mBtnLarger.TabIndex = 19;
            this.mBtnLarger.TabStop = false;
            this.mBtnLarger.Text = null;
            this.mBtnLarger.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnLarger.TextAlignLocked = false;
            this.mBtnLarger.TextColorKey = null;
            this.mBtnLarger.TextDatabaseKey = null;
            this.mBtnLarger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnLarger.TextMargin = 0;
            this.mBtnLarger.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnLarger.TextOpacity = 255;
            this.mBtnLarger.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnLarger.TextUseParentText = false;
            this.mBtnLarger.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnLarger.AutoClick += new System.EventHandler(this.mBtnLarger_Click);
            this.mBtnLarger.Click += new System.EventHandler(this.mBtnLarger_Click);
            // 
            // mBtnSmaller
            // 
            this.mBtnSmaller.AutoClickEnabled = true;
            this.mBtnSmaller.AutoClicksPerSecond = 10F;
            this.mBtnSmaller.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnSmaller.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnSmaller.Hilighted = false;
            this.mBtnSmaller.IdentifierForControl = null;
            this.mBtnSmaller.Location = new System.Drawing.Point(258, 173);
            this.mBtnSmaller.Name = "mBtnSmaller";
            this.mBtnSmaller.SecureLogging = false;
            this.mBtnSmaller.Size = new System.Drawing.Size(75, 43);
            this.mBtnSmaller.StaticContentControl = true;
            this.mBtnSmaller.TabIndex = 20;
            this.mBtnSmaller.TabStop = false;
            this.mBtnSmaller.Text = null;
            this.mBtnSmaller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnSmaller.TextAlignLocked = false;
            this.mBtnSmaller.TextColorKey = null;
            this.mBtnSmaller.TextDatabaseKey = null;
            this.mBtnSmaller.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnSmaller.TextMargin = 0;
            this.mBtnSmaller.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnSmaller.TextOpacity = 255;
            this.mBtnSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.TextUseParentText = false;
            this.mBtnSmaller.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.AutoClick += new System.EventHandler(this.mBtnSmaller_Click);
            this.mBtnSmaller.Click += new System.EventHandler(this.mBtnSmaller_Click);
            // 
            // mLblNextFont
            // 
            this.mLblNextFont.DatabaseKey = "Edit.StyleLabel";
            this.mLblNextFont.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblNextFont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblNextFont.ForeColor = System.Drawing.Color.White;
            this.mLblNextFont.IdentifierForControl = null;
            this.mLblNextFont.Location = new System.Drawing.Point(125, 195);
            this.mLblNextFont.Name = "mLblNextFont";
            this.mLblNextFont.Size = new System.Drawing.Size(102, 58);
            this.mLblNextFont.StaticContentControl = true;
            this.mLblNextFont.TabIndex = 21;
            this.mLblNextFont.Text = "label";
            this.mLblNextFont.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblNextFont.TextAlignLocked = false;
            this.mLblNextFont.TextColorKey = null;
            this.mLblNextFont.TextDatabaseKey = "Edit.StyleLabel";
            this.mLblNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblNextFont.TextMargin = 0;
            this.mLblNextFont.TextOpacity = 255;
            this.mLblNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblNextFont.TextUseParentText = true;
            this.mLblNextFont.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnNextFont
            // 
            this.mBtnNextFont.DatabaseKey = "Edit.SelectTextStyle";
            this.mBtnNextFont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnNextFont.Hilighted = false;
            this.mBtnNextFont.IdentifierForControl = null;
            this.mBtnNextFont.Location = new System.Drawing.Point(138, 117);
            this.mBtnNextFont.Name = "mBtnNextFont";
            this.mBtnNextFont.SecureLogging = false;
            this.mBtnNextFont.Size = new System.Drawing.Size(79, 79);
            this.mBtnNextFont.StaticContentControl = true;
            this.mBtnNextFont.TabIndex = 25;
            this.mBtnNextFont.Text = null;
            this.mBtnNextFont.TextAlignLocked = false;
            this.mBtnNextFont.TextColorKey = null;
            this.mBtnNextFont.TextDatabaseKey = null;
            this.mBtnNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnNextFont.TextMargin = 0;
            this.mBtnNextFont.TextOpacity = 255;
            this.mBtnNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextFont.TextUseParentText = false;
            this.mBtnNextFont.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextFont.Click += new System.EventHandler(this.mBtnNextFont_Click);
            // 
            // mBtnNextColor
            // 
            this.mBtnNextColor.DatabaseKey = "Edit.SelectTextColor";
            this.mBtnNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnNextColor.Hilighted = false;
            this.mBtnNextColor.IdentifierForControl = null;
            this.mBtnNextColor.Location = new System.Drawing.Point(26, 117);
            this.mBtnNextColor.Name = "mBtnNextColor";
            this.mBtnNextColor.SecureLogging = false;
            this.mBtnNextColor.Size = new System.Drawing.Size(79, 79);
            this.mBtnNextColor.StaticContentControl = true;
            this.mBtnNextColor.TabIndex = 27;
            this.mBtnNextColor.Text = null;
            this.mBtnNextColor.TextAlignLocked = false;
            this.mBtnNextColor.TextColorKey = null;
            this.mBtnNextColor.TextDatabaseKey = null;
            this.mBtnNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnNextColor.TextMargin = 0;
            this.mBtnNextColor.TextOpacity = 255;
            this.mBtnNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.TextUseParentText = false;
            this.mBtnNextColor.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.Click += new System.EventHandler(this.mBtnNextColor_Click);
            // 
            // mLblNextColor
            // 
            this.mLblNextColor.DatabaseKey = "Edit.ColorLabel";
            this.mLblNextColor.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblNextColor.ForeColor = System.Drawing.Color.White;
            this.mLblNextColor.IdentifierForControl = null;
            this.mLblNextColor.Location = new System.Drawing.Point(19, 195);
            this.mLblNextColor.Name = "mLblNextColor";
            this.mLblNextColor.Size = new System.Drawing.Size(95, 58);
            this.mLblNextColor.StaticContentControl = true;
            this.mLblNextColor.TabIndex = 29;
            this.mLblNextColor.Text = "label";
            this.mLblNextColor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblNextColor.TextAlignLocked = false;
            this.mLblNextColor.TextColorKey = null;
            this.mLblNextColor.TextDatabaseKey = "Edit.ColorLabel";
            this.mLblNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.mLblNextColor.TextMargin = 0;
            this.mLblNextColor.TextOpacity = 255;
            this.mLblNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblNextColor.TextUseParentText = true;
            this.mLblNextColor.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // arrowLabel
            // 
            this.arrowLabel.DatabaseKey = "Edit.TextSize";
            this.arrowLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.arrowLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.arrowLabel.ForeColor = System.Drawing.Color.White;
            this.arrowLabel.IdentifierForControl = null;
            this.arrowLabel.Location = new System.Drawing.Point(253, 216);
            this.arrowLabel.Name = "arrowLabel";
            this.arrowLabel.Size = new System.Drawing.Size(85, 48);
            this.arrowLabel.StaticContentControl = true;
            this.arrowLabel.TabIndex = 31;
            this.arrowLabel.Text = "textSizeLabel";
            this.arrowLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.arrowLabel.TextAlignLocked = false;
            this.arrowLabel.TextColorKey = null;
            this.arrowLabel.TextDatabaseKey = "Edit.TextSize";
            this.arrowLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.arrowLabel.TextMargin = 0;
            this.arrowLabel.TextOpacity = 255;
            this.arrowLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowLabel.TextUseParentText = true;
            this.arrowLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // textField
            // 
            this.textField.DatabaseKey = "FormEditAddText.EnterText";
            this.textField.Enabled = false;
            this.textField.Location = new System.Drawing.Point(241, 278);
            this.textField.Name = "textField";
            this.textField.Size = new System.Drawing.Size(403, 138);
            this.textField.TabIndex = 58;
            this.textField.TabStop = false;
            // 
            // largePreviewButton
            // 
            this.largePreviewButton.DatabaseKey = "TED.LargePreview";
            this.largePreviewButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.largePreviewButton.Hilighted = false;
            this.largePreviewButton.IdentifierForControl = null;
            this.largePreviewButton.Location = new System.Drawing.Point(578, 141);
            this.largePreviewButton.Name = "largePreviewButton";
            this.largePreviewButton.SecureLogging = false;
            this.largePreviewButton.Size = new System.Drawing.Size(75, 75);
            this.largePreviewButton.StaticContentControl = true;
            this.largePreviewButton.TabIndex = 73;
            this.largePreviewButton.Text = null;
            this.largePreviewButton.TextAlignLocked = false;
            this.largePreviewButton.TextColorKey = null;
            this.largePreviewButton.TextDatabaseKey = null;
            this.largePreviewButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.largePreviewButton.TextMargin = 0;
            this.largePreviewButton.TextOpacity = 255;
            this.largePreviewButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.largePreviewButton.TextUseParentText = false;
            this.largePreviewButton.Trimming = System.Drawing.StringTrimming.Word;
            this.largePreviewButton.Click += new System.EventHandler(this.largePreviewButton_Click);
            // 
            // largePreviewLabel
            // 
            this.largePreviewLabel.DatabaseKey = "Edit.LargePreviewLabel";
            this.largePreviewLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.largePreviewLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.largePreviewLabel.ForeColor = System.Drawing.Color.White;
            this.largePreviewLabel.IdentifierForControl = null;
            this.largePreviewLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.largePreviewLabel.Location = new System.Drawing.Point(566, 223);
            this.largePreviewLabel.Name = "largePreviewLabel";
            this.largePreviewLabel.Size = new System.Drawing.Size(103, 48);
            this.largePreviewLabel.StaticContentControl = true;
            this.largePreviewLabel.TabIndex = 74;
            this.largePreviewLabel.Text = "label";
            this.largePreviewLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.largePreviewLabel.TextAlignLocked = false;
            this.largePreviewLabel.TextColorKey = null;
            this.largePreviewLabel.TextDatabaseKey = "Edit.LargePreviewLabel";
            this.largePreviewLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.largePreviewLabel.TextMargin = 0;
            this.largePreviewLabel.TextOpacity = 255;
            this.largePreviewLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.largePreviewLabel.TextUseParentText = true;
            this.largePreviewLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnUp
            // 
            this.mBtnUp.AutoClickEnabled = true;
            this.mBtnUp.AutoClicksPerSecond = 10F;
            this.mBtnUp.BackColor = System.Drawing.Color.Transparent;
            this.mBtnUp.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnUp.Hilighted = false;
            this.mBtnUp.IdentifierForControl = null;
            this.mBtnUp.Location = new System.Drawing.Point(713, 301);
            this.mBtnUp.Name = "mBtnUp";
            this.mBtnUp.SecureLogging = false;
            this.mBtnUp.Size = new System.Drawing.Size(75, 43);
            this.mBtnUp.StaticContentControl = true;
            this.mBtnUp.TabIndex = 77;
            this.mBtnUp.TabStop = false;
            this.mBtnUp.Text = null;
            this.mBtnUp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnUp.TextAlignLocked = false;
            this.mBtnUp.TextColorKey = null;
            this.mBtnUp.TextDatabaseKey = null;
            this.mBtnUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnUp.TextMargin = 0;
            this.mBtnUp.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnUp.TextOpacity = 255;
            this.mBtnUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnUp.TextUseParentText = false;
            this.mBtnUp.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnUp.AutoClick += new System.EventHandler(this.mBtnUp_click);
            this.mBtnUp.Click += new System.EventHandler(this.mBtnUp_click);
            this.mBtnUp.DoubleClick += new System.EventHandler(this.mBtnUp_click);
            // 
            // mBtnRight
            // 
            this.mBtnRight.AutoClickEnabled = true;
            this.mBtnRight.AutoClicksPerSecond = 10F;
            this.mBtnRight.BackColor = System.Drawing.Color.Transparent;
            this.mBtnRight.DatabaseKey = "Common.SmallArrowNext";
            this.mBtnRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnRight.Hilighted = false;
            this.mBtnRight.IdentifierForControl = null;
            this.mBtnRight.Location = new System.Drawing.Point(788, 306);
            this.mBtnRight.Name = "mBtnRight";
            this.mBtnRight.SecureLogging = false;
            this.mBtnRight.Size = new System.Drawing.Size(43, 75);
            this.mBtnRight.StaticContentControl = true;
            this.mBtnRight.TabIndex = 76;
            this.mBtnRight.TabStop = false;
            this.mBtnRight.Text = null;
            this.mBtnRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnRight.TextAlignLocked = false;
            this.mBtnRight.TextColorKey = null;
            this.mBtnRight.TextDatabaseKey = null;
            this.mBtnRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnRight.TextMargin = 0;
            this.mBtnRight.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnRight.TextOpacity = 255;
            this.mBtnRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnRight.TextUseParentText = false;
            this.mBtnRight.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnRight.AutoClick += new System.EventHandler(this.mBtnRight_click);
            this.mBtnRight.Click += new System.EventHandler(this.mBtnRight_click);
            this.mBtnRight.DoubleClick += new System.EventHandler(this.mBtnRight_click);
            // 
            // mBtnLeft
            // 
            this.mBtnLeft.AutoClickEnabled = true;
            this.mBtnLeft.AutoClicksPerSecond = 10F;
            this.mBtnLeft.BackColor = System.Drawing.Color.Transparent;
            this.mBtnLeft.DatabaseKey = "Common.SmallArrowPrev";
            this.mBtnLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnLeft.Hilighted = false;
            this.mBtnLeft.IdentifierForControl = null;
            this.mBtnLeft.Location = new System.Drawing.Point(668, 306);
            this.mBtnLeft.Name = "mBtnLeft";
            this.mBtnLeft.SecureLogging = false;
            this.mBtnLeft.Size = new System.Drawing.Size(43, 75);
            this.mBtnLeft.StaticContentControl = true;
            this.mBtnLeft.TabIndex = 75;
            this.mBtnLeft.TabStop = false;
            this.mBtnLeft.Text = null;
            this.mBtnLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnLeft.TextAlignLocked = false;
            this.mBtnLeft.TextColorKey = null;
            this.mBtnLeft.TextDatabaseKey = null;
            this.mBtnLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnLeft.TextMargin = 0;
            this.mBtnLeft.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnLeft.TextOpacity = 255;
            this.mBtnLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnLeft.TextUseParentText = false;
            this.mBtnLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnLeft.AutoClick += new System.EventHandler(this.mBtnLeft_click);
            this.mBtnLeft.Click += new System.EventHandler(this.mBtnLeft_click);
            this.mBtnLeft.DoubleClick += new System.EventHandler(this.mBtnLeft_click);
            // 
            // mBtnDown
            // 
            this.mBtnDown.AutoClickEnabled = true;
            this.mBtnDown.AutoClicksPerSecond = 10F;
            this.mBtnDown.BackColor = System.Drawing.Color.Transparent;
            this.mBtnDown.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnDown.Hilighted = false;
            this.mBtnDown.IdentifierForControl = null;
            this.mBtnDown.Location = new System.Drawing.Point(713, 343);
            this.mBtnDown.Name = "mBtnDown";
            this.mBtnDown.SecureLogging = false;
            this.mBtnDown.Size = new System.Drawing.Size(75, 43);
            this.mBtnDown.StaticContentControl = true;
            this.mBtnDown.TabIndex = 78;
            this.mBtnDown.TabStop = false;
            this.mBtnDown.Text = null;
            this.mBtnDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnDown.TextAlignLocked = false;
            this.mBtnDown.TextColorKey = null;
            this.mBtnDown.TextDatabaseKey = null;
            this.mBtnDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.mBtnDown.TextMargin = 0;
            this.mBtnDown.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnDown.TextOpacity = 255;
            this.mBtnDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnDown.TextUseParentText = false;
            this.mBtnDown.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnDown.AutoClick += new System.EventHandler(this.mBtnDown_click);
            this.mBtnDown.Click += new System.EventHandler(this.mBtnDown_click);
            this.mBtnDown.DoubleClick += new System.EventHandler(this.mBtnDown_click);
            // 
            // borderPanel1
            // 
            this.borderPanel1.BackColor = System.Drawing.Color.Transparent;
            this.borderPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.borderPanel1.DatabaseKey = "FormEditAddText.EditPreviewArea2";
            this.borderPanel1.Enabled = false;
            this.borderPanel1.ForeColor = System.Drawing.Color.Transparent;
            this.borderPanel1.Location = new System.Drawing.Point(0, 79);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(878, 331);
            this.borderPanel1.TabIndex = 79;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Common.Cursor";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.Location = new System.Drawing.Point(650, 384);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(196, 35);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 80;
            this.transparentLabel1.Text = "label";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = "";
            this.transparentLabel1.TextDatabaseKey = "Common.Cursor";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardTailBoldText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _field
            // 
            this._field.BackColor = System.Drawing.Color.White;
            this._field.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._field.Cursor = System.Windows.Forms.Cursors.Default;
            this._field.Enabled = false;
            this._field.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._field.ForeColor = System.Drawing.Color.Black;
            this._field.Location = new System.Drawing.Point(271, 298);
            this._field.Multiline = true;
            this._field.Name = "_field";
            this._field.Size = new System.Drawing.Size(346, 99);
            this._field.TabIndex = 72;
            this._field.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._field.WordWrap = false;
            // 
            // keyMoreChoices
            // 
            this.keyMoreChoices.BackColor = System.Drawing.Color.Transparent;
            this.keyMoreChoices.Case = Velneto.PM.Views.Keyboards.KeyCase.LowerCase;
            this.keyMoreChoices.DatabaseKey = "TED.144x65";
            this.keyMoreChoices.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallKeypadStandard;
            this.keyMoreChoices.Glyph = "";
            this.keyMoreChoices.Glyph2 = "";
            this.keyMoreChoices.Glyph3 = "";
            this.keyMoreChoices.Hilighted = false;
            this.keyMoreChoices.IdentifierForControl = null;
            this.keyMoreChoices.IMEKeyText = "";
            this.keyMoreChoices.IMEKeyText1 = "";
            this.keyMoreChoices.IMEKeyText2 = "";
            this.keyMoreChoices.IMEKeyText3 = "";
            this.keyMoreChoices.IMEShiftKeyText = "";
            this.keyMoreChoices.KeyCode = ((byte)(0));
            this.keyMoreChoices.KeyCode2 = ((byte)(0));
            this.keyMoreChoices.KeyCode3 = ((byte)(0));
            this.keyMoreChoices.Location = new System.Drawing.Point(687, 188);
            this.keyMoreChoices.MyKey = System.Windows.Forms.Keys.None;
            this.keyMoreChoices.Name = "keyMoreChoices";
            this.keyMoreChoices.noShift = true;
            this.keyMoreChoices.SecureLogging = false;
            this.keyMoreChoices.Size = new System.Drawing.Size(144, 65);
            this.keyMoreChoices.StaticContentControl = true;
            this.keyMoreChoices.TabIndex = 70;
            this.keyMoreChoices.TabStop = false;
            this.keyMoreChoices.Text2 = "";
            this.keyMoreChoices.Text3 = "";
            this.keyMoreChoices.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.keyMoreChoices.TextAlignLocked = false;
            this.keyMoreChoices.TextColorKey = "Keypad.Button";
            this.keyMoreChoices.TextDatabaseKey = "SCTED_MORE_CHOICES";
            this.keyMoreChoices.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallKeypadStandard;
            this.keyMoreChoices.TextMargin = 0;
            this.keyMoreChoices.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.keyMoreChoices.TextOpacity = 255;
            this.keyMoreChoices.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyMoreChoices.TextUseParentText = false;
            this.keyMoreChoices.Trimming = System.Drawing.StringTrimming.Word;
            this.keyMoreChoices.Visible = true;
            this.keyMoreChoices.Click += new System.EventHandler(this.keyMoreChoices_Click);
            // 
            // keyEnterAccept
            // 
            this.keyEnterAccept.BackColor = System.Drawing.Color.Transparent;
            this.keyEnterAccept.Case = Velneto.PM.Views.Keyboards.KeyCase.LowerCase;
            this.keyEnterAccept.DatabaseKey = "TED.144x65";
            this.keyEnterAccept.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallKeypadStandard;
            this.keyEnterAccept.Glyph = "";
            this.keyEnterAccept.Glyph2 = "";
            this.keyEnterAccept.Glyph3 = "";
            this.keyEnterAccept.Hilighted = false;
            this.keyEnterAccept.IdentifierForControl = null;
            this.keyEnterAccept.IMEKeyText = "";
            this.keyEnterAccept.IMEKeyText1 = "";
            this.keyEnterAccept.IMEKeyText2 = "";
            this.keyEnterAccept.IMEKeyText3 = "";
            this.keyEnterAccept.IMEShiftKeyText = "";
            this.keyEnterAccept.KeyCode = ((byte)(0));
            this.keyEnterAccept.KeyCode2 = ((byte)(0));
            this.keyEnterAccept.KeyCode3 = ((byte)(0));
            this.keyEnterAccept.Location = new System.Drawing.Point(687, 119);
            this.keyEnterAccept.MyKey = System.Windows.Forms.Keys.None;
            this.keyEnterAccept.Name = "keyEnterAccept";
            this.keyEnterAccept.noShift = true;
            this.keyEnterAccept.SecureLogging = false;
            this.keyEnterAccept.Size = new System.Drawing.Size(144, 65);
            this.keyEnterAccept.StaticContentControl = true;
            this.keyEnterAccept.TabIndex = 71;
            this.keyEnterAccept.TabStop = false;
            this.keyEnterAccept.Text2 = "";
            this.keyEnterAccept.Text3 = "";
            this.keyEnterAccept.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.keyEnterAccept.TextAlignLocked = false;
            this.keyEnterAccept.TextColorKey = "Keypad.Button";
            this.keyEnterAccept.TextDatabaseKey = "SCTED_ACCEPT";
            this.keyEnterAccept.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallKeypadStandard;
            this.keyEnterAccept.TextMargin = 0;
            this.keyEnterAccept.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.keyEnterAccept.TextOpacity = 255;
            this.keyEnterAccept.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyEnterAccept.TextUseParentText = false;
            this.keyEnterAccept.Trimming = System.Drawing.StringTrimming.Word;
            this.keyEnterAccept.Visible = true;
            this.keyEnterAccept.Click += new System.EventHandler(this.keyEnterAccept_Click);
            // 
            // box
            // 
            this.box.DatabaseKey = null;
            this.box.Location = new System.Drawing.Point(0, 0);
            this.box.Name = "box";
            this.box.Size = new System.Drawing.Size(1024, 768);
            this.box.TabIndex = 50;
            this.box.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.DatabaseKey = "";
            this.closeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.closeButton.Hilighted = false;
            this.closeButton.IdentifierForControl = null;
            this.closeButton.Location = new System.Drawing.Point(0, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.SecureLogging = false;
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.StaticContentControl = true;
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = null;
            this.closeButton.TextAlignLocked = false;
            this.closeButton.TextColorKey = null;
            this.closeButton.TextDatabaseKey = null;
            this.closeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TouchupButtonSelected;
            this.closeButton.TextMargin = 0;
            this.closeButton.TextOpacity = 255;
            this.closeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.closeButton.TextUseParentText = false;
            this.closeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.closeButton.Click += new System.EventHandler(this.closebutton_Click);
            // 
            // FormEditAddTextWithPreview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.mBtnUp);
            this.Controls.Add(this.mBtnRight);
            this.Controls.Add(this.mBtnLeft);
            this.Controls.Add(this.mBtnDown);
            this.Controls.Add(this.largePreviewLabel);
            this.Controls.Add(this.largePreviewButton);
            this.Controls.Add(this._field);
            this.Controls.Add(this.textField);
            this.Controls.Add(this.keyMoreChoices);
            this.Controls.Add(this.keyEnterAccept);
            this.Controls.Add(this.mBtnPosition);
            this.Controls.Add(this.mBtnLarger);
            this.Controls.Add(this.arrowLabel);
            this.Controls.Add(this.mLblAlignment);
            this.Controls.Add(this.mLblPosition);
            this.Controls.Add(this.mBtnAlignment);
            this.Controls.Add(this.mBtnNextFont);
            this.Controls.Add(this.mLblNextFont);
            this.Controls.Add(this.mLblNextColor);
            this.Controls.Add(this.mBtnNextColor);
            this.Controls.Add(this.mBtnSmaller);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this._explosiveViewer);
            this.Controls.Add(this.box);
            this.MessageTextKey = "FormEditAddText.TedMessage";
            this.Name = "FormEditAddTextWithPreview";
            this.Load += new System.EventHandler(this.KeyboardDialog_Load);
            this.Controls.SetChildIndex(this.box, 0);
            this.Controls.SetChildIndex(this._explosiveViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.mBtnSmaller, 0);
            this.Controls.SetChildIndex(this.mBtnNextColor, 0);
            this.Controls.SetChildIndex(this.mLblNextColor, 0);
            this.Controls.SetChildIndex(this.mLblNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnAlignment, 0);
            this.Controls.SetChildIndex(this.mLblPosition, 0);
            this.Controls.SetChildIndex(this.mLblAlignment, 0);
            this.Controls.SetChildIndex(this.arrowLabel, 0);
            this.Controls.SetChildIndex(this.mBtnLarger, 0);
            this.Controls.SetChildIndex(this.mBtnPosition, 0);
            this.Controls.SetChildIndex(this.keyEnterAccept, 0);
            this.Controls.SetChildIndex(this.keyMoreChoices, 0);
            this.Controls.SetChildIndex(this.textField, 0);
            this.Controls.SetChildIndex(this._field, 0);
            this.Controls.SetChildIndex(this.largePreviewButton, 0);
            this.Controls.SetChildIndex(this.largePreviewLabel, 0);
            this.Controls.SetChildIndex(this.mBtnDown, 0);
            this.Controls.SetChildIndex(this.mBtnLeft, 0);
            this.Controls.SetChildIndex(this.mBtnRight, 0);
            this.Controls.SetChildIndex(this.mBtnUp, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mBtnLarger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnSmaller)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// False hides the framework's action button. This form has its own save button, which uses
        /// the same graphic and text keys as the two properties below.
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
                return "Common.Done";
            }
        }

		/// <summary>
		/// Sets up every entry into the view. It does the language-specific keyboard setup first,
		/// then shows the please-wait box, resets the render and change flags, loads or clears the
		/// caption, refreshes the buttons and layout, and renders once before hiding the box.
		/// </summary>
		public virtual void KioskViewActivated()
		{
            MyController.EnteringForm();
            // For Chinese and Korean, text typed through the IME reaches the box directly, so
            // TextChanged is routed into KeyboardKeystroke. The handler is removed before it is
            // added so repeated activations attach it exactly once.
            if (Languages.Current == "Chinese - Traditional" || Languages.Current == "Chinese - Simplified" || Languages.Current == "Korean" )
            {
                this._field.TextChanged -= new System.EventHandler(this.field_textChanged);
                this._field.TextChanged += new EventHandler(this.field_textChanged);
                KeyboardDialog_Load(this, null);
            }
            showPleaseWait();
            _rendering = false;

            _changesMade = false;

            // Without an IME accept key (and not Korean), the box is read-only. Text then changes
            // only when KeyboardKeystroke writes the controller's result back.
            if (!_keyboard.IMEAcceptVisible && Languages.Current != "Korean")
            {
                _field.ReadOnly = true;
            }
            // The controller gets the view settings before it parses or begins editing a caption.
            MyController.SetViewSettings(this._viewSettings);
            //Join the caption
            setupTextField();
            // For an existing caption, ParseTextLines splits it into the box and restores the
            // caret. A new edit calls BeginEditing and starts with an empty box and the caret at
            // 0.
            if (!MyController.StartNewTextEdit)
            {
                ParseTextLines();
            }
            else {
                MyController.BeginEditing();
                this._field.Text = "";
                this._field.SelectionStart = 0;
            }

            this.PlayAudio();

            UpdateAlignment();
            UpdateSizeButtons();
            ConfigureIMEControls();
            ConfigurePreview();

            // showExplosionViewer clears and refills this list, so it has to exist before any
            // panel button is pressed.
            list = new List<ExplosiveControls>();

            RenderImage();

            hidePleaseWait();
		}

        /// <summary>
        /// Hook for subclasses to adjust the text box before the caption is loaded; the base
        /// version does nothing.
        /// </summary>
        protected virtual void setupTextField() { 
        }

        /// <summary>
        /// Set the visible state of the preview UI per the specific application.
        /// </summary>
        protected virtual void ConfigurePreview()
        {
            /// Default settings
            this.previewViewer.Visible = true;
            this.arrowLabel.Visible = true;
            this.mBtnSmaller.Visible = true;
            this.mBtnLarger.Visible = true;
            this.mBtnPosition.Visible = true;
            this.mLblPosition.Visible = true;
            this.mBtnAlignment.Visible = true;
            this.mLblAlignment.Visible = true;
            this.mBtnNextColor.Visible = true;
            this.mLblNextColor.Visible = true;
            this.largePreviewButton.Visible = true;
            this.largePreviewLabel.Visible = true;

            // The font button is shown only when there is more than one font. For example,
            // MaxFontNum 10 and MinFontNum 1 give 9 > 0, so it is shown; equal values hide it.
            bool fontPanelVisible = MyController.MaxFontNum - MyController.MinFontNum > 0;
            this.mBtnNextFont.Visible = fontPanelVisible;
            this.mLblNextFont.Visible = fontPanelVisible;

            // In exploding-viewer mode, the enlarged explode viewer takes the place of the large
            // preview button, and the small preview is widened to 298x190. Otherwise the preview
            // is a 190x190 square with the large preview button beside it.
            if (MyController.ExplodingViewer)
            {
                this.largePreviewButton.Visible = false;
                this.largePreviewLabel.Visible = false;
                this.previewViewer.Location = new System.Drawing.Point(354, 85);
                this.previewViewer.Size = new System.Drawing.Size(298, 190);
            }
            else
            {
                this.largePreviewButton.Visible = true;
                this.largePreviewLabel.Visible = true;
                this.previewViewer.Location = new System.Drawing.Point(339, 86);
                this.previewViewer.Size = new System.Drawing.Size(190, 190);
            }
        }

        public virtual void KioskViewRemoved()
        {

        }

		public override bool QueueManagerButtonVisible
		{
			get { return false; }
		}

		public override bool PreviousVisible
		{
			get { return false;	}
		}

		public override bool StartOverVisible
		{
			get {return false; }
		}

		/// <summary>
		/// Done or commit path. It does nothing while a render is running. For Chinese and Korean
		/// it ends the IME session first, then frees the please-wait box, the cached captures and
		/// the open panels before the base action runs.
		/// </summary>
		public override void HandleAction()
		{
            
			if (_rendering)
			{
				return;
			}

			if (Languages.Current == "Chinese - Simplified" || Languages.Current == "Chinese - Traditional" || Languages.Current == "Korean")
			{
				if (_keyboard != null)
				{
					_keyboard.DoIMEAction(IMEActionType.EndIME);
				}
			}

            if (pleaseWaitBox != null)
            { pleaseWaitBox.Dispose(); pleaseWaitBox = null; }

            if (newBackgroundImage != null){
                newBackgroundImage.Dispose();
                newBackgroundImage = null;
            }
            if (newGreyBackgroundImage != null)
            {
                newGreyBackgroundImage.Dispose();
                newGreyBackgroundImage = null;
            }

            // The backdrop's image reference is cleared so the box no longer points at the greyed
            // bitmap disposed just above.
            this.box.BackgroundImage = null;
            DisposePanels();

			base.HandleAction();
        }

		/// <summary>
		/// Leaves the view backwards. It frees the same resources as HandleAction, but has no
		/// render guard and no IME step; previousButton_Click ends the IME itself before calling
		/// this.
		/// </summary>
		public override void HandlePrevious()
		{
            if (pleaseWaitBox != null)
            { pleaseWaitBox.Dispose(); pleaseWaitBox = null; }

            if (newBackgroundImage != null)
            {
                newBackgroundImage.Dispose(); 
                newBackgroundImage = null;
            }
            if (newGreyBackgroundImage != null)
            {
                newGreyBackgroundImage.Dispose();
                newGreyBackgroundImage = null;
            }

            this.box.BackgroundImage = null;
            DisposePanels();

			base.HandlePrevious();
		}

		/// <summary>
		/// When the base check passes, the caption is set to null. On the next activation
		/// ParseTextLines then turns it into an empty caption instead of restoring the old text.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			bool okay = base.VerifyPrevious();

			//If User taps on the Reset Button, then reset to gaining a new caption 
			if (okay)
			{
				MyController.Caption = null;
			}

			return okay;
		}

		#region Event Handlers

        /// <summary>
        /// Wired to both Click and AutoClick, so holding the button repeats about 10 times a
        /// second. Each step enlarges the text, re-renders, and then updates the size buttons so
        /// the larger button turns off at the maximum. Any exception is caught and dropped.
        /// </summary>
        public virtual void mBtnLarger_Click(Object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            Cursor temp = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MyController.IncrementSize();
                _changesMade = true;
                RenderImage();
                UpdateSizeButtons();
            }
            catch (Exception ee)
            {
                string cool = ee.Message;
            } 
        }

        /// <summary>
        /// Mirror of mBtnLarger_Click. It shrinks the text, and the smaller button turns off once
        /// CurrentSizeNum reaches MinSizeNum.
        /// </summary>
        public virtual void mBtnSmaller_Click(Object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            Cursor temp = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MyController.DecrementSize();
                _changesMade = true;
                RenderImage();
                UpdateSizeButtons();
            }
            catch (Exception ee)
            {
                string cool = ee.Message;
            } 
        }

        /// <summary>
        /// Opens a new color panel each time, passing this form as its ITextEditPanel and the
        /// current caption. With sliding panels the panel starts at the screen's bottom-right
        /// corner. In exploding-viewer mode the zoom starts before the panel is shown, using the
        /// panel's size and starting point.
        /// </summary>
        private void mBtnNextColor_Click(object sender, EventArgs e)
        {
            try
            {
                _colorPanel = new ColorSelectionPanel((ITextEditPanel)this, MyController.Caption, MyController.SlidingPanels);
                if (MyController.SlidingPanels)
                {
                    _colorPanel.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                }
                _colorPanel.Owner = this;
                if (MyController.ExplodingViewer) {
                    showExplosionViewer(_colorPanel.Size, _colorPanel.Location);
                } 
                _colorPanel.Show();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception ee)
            {
                string cool = ee.Message;
            }
        }

        public void explodeViewer_Click(Object sender, EventArgs e)
        { 
        }

        /// <summary>
        /// Shrinks the explode viewer back and hides the greyed backdrop, then re-renders the small
        /// preview. Move and up handlers are detached first, so dragging no longer repositions the
        /// text while the viewer shrinks.
        /// </summary>
        public virtual void closebutton_Click(object sender, EventArgs e)
        {
            if (_explosiveViewer != null)
            {
                explodeViewer.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                _explosiveViewer.StartImploding();
                this.box.Visible = false;
            }

            RenderImage();
        }

        /// <summary>
        /// The font panel is given the text box's current text, whereas the color panel is given
        /// the controller's caption.
        /// </summary>
        private void mBtnNextFont_Click(object sender, EventArgs e)
        {
            try
            {
              _fontPanel = new FontSelectionPanel(this, this._field.Text, MyController.SlidingPanels);
              if (MyController.SlidingPanels)
              {
                  _fontPanel.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
              }
              _fontPanel.Owner = this;
              if (MyController.ExplodingViewer)
              {
                  showExplosionViewer(_fontPanel.Size, _fontPanel.Location);
              } 
              _fontPanel.Show();
              _changesMade = true;
              RenderImage();
            }
            catch (Exception ee)
            {
                string cool = ee.Message;
            }
        }

        /// <summary>
        /// Handles down, move and up events from both previews. Only events with the left button
        /// held get through, so plain mouse moves are ignored. The point becomes a fraction of the
        /// viewer: a touch at (95, 57) in a 190x190 viewer gives x = 0.5 and y = 0.3 for MoveTo,
        /// and the same fraction works on the 644x644 viewer.
        /// </summary>
        public void previewViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            try
            {
                ImaViewer iv = (ImaViewer)sender;
                Size viewerSize = iv.Size;

                double x = (double)e.X / (double)viewerSize.Width;
                double y = (double)e.Y / (double)viewerSize.Height;

                // Each accepted event moves the caption and re-renders, so dragging re-renders on
                // every move event.
                MyController.MoveTo(x, y);

                _changesMade = true;
                RenderImage();

                this.previewViewer.Invalidate();
                ((ImaViewer)sender).Update();
                ((ImaViewer)sender).Invalidate();

                // An open position panel refreshes its arrow buttons, because the drag may have
                // reached or left an edge.
                if (_positionPanel != null)
                {
                    _positionPanel.UpdateButtons();
                }
            }
            catch (Exception eee)
            {
                string cool = eee.Message;
            } 
        }

        public virtual void ResetExplodingViewer()
        {
            // After a showExplosionViewer call ControlList and the form's list are the same
            // object, so this Clear empties that list too.
            if (_explosiveViewer.ControlList != null)
            {
                _explosiveViewer.ControlList.Clear(); _explosiveViewer.ControlList = null;
            }
        }
        /// <summary>
        /// Zooms explodeViewer from the screen centre over a greyed capture of the screen, next to
        /// an option panel. panelSize moves the viewer left of the panel, and panelPoint limits
        /// which columns get greyed. The capture and its grey copy are built only on the first call
        /// and reused until the view is left.
        /// </summary>
        public virtual void showExplosionViewer(Size panelSize, Point panelPoint)
        {
            ResetExplodingViewer();
            if (this.closeButton != null) { this.closeButton.Visible = false; }
            _explosiveViewer.FinalSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            _explosiveViewer.FinalLocation = new Point(0, 0);

            if (newBackgroundImage == null)
            {
                newBackgroundImage = _explosiveViewer.CreateNewScreenCapture();
            }

            
            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription of each.
            explodeViewer.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            explodeViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);

            

                explodeViewer.MouseDown -= new MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseDown += new MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                list.Clear();
                list.Add(new ExplosiveControls(explodeViewer, new Point(0, 0)));
            

            _explosiveViewer.ControlList = list;
            _explosiveViewer.FinalSize = new Size(explodeViewer.Width, explodeViewer.Height);

            // This places the viewer. With a 1024x768 screen, a 380-wide panel and the 644x644
            // viewer, the viewer is not wider than tall, so x = ((1024 − 380) − 644) / 2 = 0 and y
            // = 81. A viewer wider than tall is also centred vertically, 40 pixels lower.
            if (explodeViewer.Width > explodeViewer.Height)
            {
                _explosiveViewer.FinalLocation = new Point(((Screen.PrimaryScreen.Bounds.Width - panelSize.Width) - _explosiveViewer.FinalSize.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - _explosiveViewer.FinalSize.Height) / 2 + 40);
            }
            else
            {
                _explosiveViewer.FinalLocation = new Point(((Screen.PrimaryScreen.Bounds.Width - panelSize.Width) - _explosiveViewer.FinalSize.Width) / 2,81);
            }

            if (newGreyBackgroundImage == null)
            {
                newGreyBackgroundImage = ConvertToGrayscale(newBackgroundImage, panelPoint);
            }

            

            // The greyed capture is shown in the full-screen box, and the animator is brought
            // above it, so the zooming viewer is drawn over the dimmed screen.
            this.box.BackgroundImage = (System.Drawing.Image)newGreyBackgroundImage;
            box.Visible = true;
            Controls.SetChildIndex(box, 0);
            Controls.SetChildIndex(_explosiveViewer, 0);
            // This speed and step count are used for every zoom; the designer's values of 10 and
            // 10 are replaced here.
            _explosiveViewer.Speed = 1;
            _explosiveViewer.Steps = 20;
            _explosiveViewer.StartingLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
            _explosiveViewer.StartExploding();
        }

        /// <summary>
        /// Put a close button on the explode in order to close.
        /// Works a little differently.
        /// </summary>
        /// <param name="panelSize"></param>
        /// <param name="panelPoint"></param>
        public virtual void showExplosionViewerCloseButton(Size panelSize, Point panelPoint)
        {
            // Variant that also zooms in a 24x24 close button at the viewer's top-right corner, at
            // x = 644 − 24 = 620 for the 644-wide viewer. It uses its own capture cache,
            // newBackgroundImage2, so its backdrop is separate from the panel-driven one.
            ResetExplodingViewer();
             
            _explosiveViewer.FinalSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            _explosiveViewer.FinalLocation = new Point(0, 0);

            if (newBackgroundImage2 == null)
            {
                newBackgroundImage2 = _explosiveViewer.CreateNewScreenCapture();
            }


            explodeViewer.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            explodeViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);

                explodeViewer.MouseDown -= new MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseDown += new MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                list.Clear();
                this.closeButton.DatabaseKey = "Corner.Zoom";
                this.closeButton.Name = "closeButton";
                this.closeButton.Size = new System.Drawing.Size(24, 24);
                this.closeButton.Visible = true;
                this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
                list.Add(new ExplosiveControls(this.closeButton, new Point(explodeViewer.Width - this.closeButton.Width, 0)));
                list.Add(new ExplosiveControls(explodeViewer, new Point(0, 0)));
                

            _explosiveViewer.ControlList = list;
            _explosiveViewer.FinalSize = new Size(explodeViewer.Width, explodeViewer.Height);

            // A viewer wider than tall is centred on the full screen here, with no room kept for a
            // panel; a square or tall viewer uses the same panel-aware x as showExplosionViewer.
            if (explodeViewer.Width > explodeViewer.Height)
            {
                _explosiveViewer.FinalLocation = new Point((Screen.PrimaryScreen.Bounds.Width - _explosiveViewer.FinalSize.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - _explosiveViewer.FinalSize.Height) / 2 + 40);
            }
            else
            {
                _explosiveViewer.FinalLocation = new Point(((Screen.PrimaryScreen.Bounds.Width - panelSize.Width) - _explosiveViewer.FinalSize.Width) / 2, 81);
            }
            
            if (newGreyBackgroundImage2 == null)
            {
                newGreyBackgroundImage2 = ConvertToGrayscale(newBackgroundImage2, panelPoint);
            }

            

            this.box.BackgroundImage = (System.Drawing.Image)newGreyBackgroundImage2;
            box.Visible = true;
            Controls.SetChildIndex(box, 0);
            Controls.SetChildIndex(_explosiveViewer, 0);
            _explosiveViewer.Speed = 1;
            _explosiveViewer.Steps = 20;
            _explosiveViewer.StartingLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
            _explosiveViewer.StartExploding();
        }

        /// <summary>
        /// Shrinks the viewer only in exploding-viewer mode, and re-renders the small preview in
        /// either case.
        /// </summary>
        public virtual void closeButton_Click(object sender, EventArgs e)
        {
            if (MyController.ExplodingViewer)
            {
                _explosiveViewer.StartImploding();
            }

            RenderImage();
        }

        /// <summary>
        /// Function to convert colored image to gray scale image
        /// </summary>
        /// <param name="source">Source image</param>
        /// <returns>Image converted to gray scale</returns>
        public Bitmap ConvertToGrayscale(Bitmap source, Point panelLocation)
        {
            // Returns a new bitmap the size of the source. Only columns left of panelLocation.X
            // are written, so everything from the panel's x onward keeps the new bitmap's initial
            // transparent pixels.
            Bitmap gray = new Bitmap(source.Width, source.Height);

            for (int y = 0; y < gray.Height; y++)
            {
                for (int x = 0; x < panelLocation.X; x++)
                {
                    // Rows 0 to 81 are copied unchanged, so the top bar keeps its colour. Lower
                    // rows become a dark grey with weights 0.1, 0.25 and 0.05. For example, (200,
                    // 100, 50) gives 20 + 25 + 2.5 = 47.5, which is truncated to 47, so the pixel
                    // becomes (47, 47, 47).
                    if (y > 81)
                    {
                        Color cc = source.GetPixel(x, y);
                        int valg = (int)((cc.R * 0.1) + (cc.G * 0.25) + (cc.B * 0.05));
                        if (valg > 255) { valg = 255; }

                        gray.SetPixel(x, y, Color.FromArgb(valg, valg, valg));

                    }
                    else {
                        Color cc = source.GetPixel(x, y);
                        gray.SetPixel(x, y, cc);
                    }
                }
            }

            return gray;
        }

        /// <summary>
        /// Function to convert colored image to gray scale image
        /// </summary>
        /// <param name="source">Source image</param>
        /// <returns>Image converted to gray scale</returns>
        public Bitmap ConvertToGrayscale(Bitmap source, Bitmap grayScale, Size previewSize, Point previewLocation, Point panelLocation)
        {
            // Writes into the bitmap passed in and returns that same object; rows above 81 are
            // never visited.
            Bitmap gray = grayScale;

            for (int y = 81; y < gray.Height; y++)
            {
                for (int x = 0; x < gray.Width; x++)
                {
                    if (x < panelLocation.X && x < previewLocation.X && x > previewLocation.X + previewSize.Width && y > previewLocation.Y && y < previewLocation.Y + previewSize.Height)
                    {
                        Color cc = source.GetPixel(x, y);
                        int valg = (int)((cc.R * 0.1) + (cc.G * 0.25) + (cc.B * 0.05));


                        gray.SetPixel(x, y, Color.FromArgb(valg, valg, valg));
                    }
                }
            }

            return gray;
        }


        /// <summary>
        /// Opens the large preview. It does nothing during a render. Otherwise it gives the current
        /// lines to the controller, records a checkpoint, and ends any Chinese or Korean IME
        /// session before navigating.
        /// </summary>
        public virtual void largePreviewButton_Click(Object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            
            MyController.AssignTextLines();
            MyController.CreateCheckpoint();
            if (Languages.Current == "Chinese - Simplified" || Languages.Current == "Chinese - Traditional" || Languages.Current == "Korean")
            {
                if (_keyboard != null)
                {
                    _keyboard.DoIMEAction(IMEActionType.EndIME);
                }
            }
            
            Navigator.Navigate("LargePreview");
        }

		#endregion


		#region Private Methods

        /// <summary>
        /// Copies the controller's justification to the text box by its ToString name; names other
        /// than Left, Center and Right leave the box as it was. A null Justification, as with
        /// DummyController, throws in ToString, and the exception is logged. _changesMade is set
        /// even when nothing changed.
        /// </summary>
        protected virtual void UpdateAlignment()
        {
            try
            {
                switch (MyController.Justification.ToString())
                {
                    case "Left":
                        this._field.TextAlign = HorizontalAlignment.Left;
                        break;
                    case "Center":
                        this._field.TextAlign = HorizontalAlignment.Center;
                        break;
                    case "Right":
                        this._field.TextAlign = HorizontalAlignment.Right;
                        break;
                    default:
                        break;
                }
                _changesMade = true;
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Error Updating Alignment" + e + e.StackTrace);
            }
        }

        private void mBtnAlignment_Click(object sender, EventArgs e)
        {
            try
            {
                // The as-cast passes null to the panel when the controller's justification is not
                // a TextJustification.
                _alignmentPanel = new AlignmentPanel(this, MyController.Justification as TextJustification, MyController.SlidingPanels);
                if (MyController.SlidingPanels)
                {
                    _alignmentPanel.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                }
                _alignmentPanel.Owner = this;
                if (MyController.ExplodingViewer)
                {
                    showExplosionViewer(_alignmentPanel.Size, _alignmentPanel.Location);
                } 
                _alignmentPanel.Show();
                // Show does not wait for the panel, so this only reapplies the current value.
                // Later choices arrive through the Justification setter or through
                // editPanelClosedNamed("AlignmentDialog").
                UpdateAlignment();
            }
            catch (Exception ee)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Problem displaying the alignment dialog" + ee + ee.StackTrace);
            }
        }

        private void mBtnPosition_Click(object sender, EventArgs e)
        {
            try
            {
                // The reference is kept so previewViewer_MouseUp can refresh the panel's arrow
                // buttons while the text is dragged.
                _positionPanel = new PositionDialog(this, MyController.SlidingPanels);
                if (MyController.SlidingPanels)
                {
                    _positionPanel.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                }
                _positionPanel.Owner = this;
                if (MyController.ExplodingViewer)
                {
                    showExplosionViewer(_positionPanel.Size, _positionPanel.Location);
                } 
                _positionPanel.Show();
                this._changesMade = true;
            }
            catch (Exception ee)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Problem displaying the Position dialog" + ee + ee.StackTrace);
            }
        }

        /// <summary>
        /// Enable/disable the IME buttons based upon the language.
        /// </summary>
        protected void ConfigureIMEControls()
        {
            // Copies the keyboard's IME button state onto the accept and more-choices keys. Their
            // Visible flags then choose the IME path throughout this form.
            this.keyEnterAccept.Visible = _keyboard.IMEAcceptVisible;
            this.keyEnterAccept.ImeMode = ImeMode.NoControl;
            this.keyMoreChoices.Visible = _keyboard.IMEMoreChoicesVisible;
            this.keyMoreChoices.ImeMode = ImeMode.NoControl;
        }

        /// <summary>
        /// Pull in the first six lines from fieldcaption.
        /// </summary>
        public virtual void ParseTextLines()
        {
            // A null caption is replaced by an empty one and the box is left as it is. Otherwise
            // the controller splits the caption into text, lines and a caret index. The caret is
            // stored both in the box and in the controller so the two agree before the first
            // keystroke.
            string fieldCaption = MyController.Caption;

            if (fieldCaption == null)
            {
                MyController.Caption = "";
                fieldCaption = "";
                return;
            }

            string[] fieldLines;
            string fieldText;
            int textBoxSelectionStart;

            MyController.ParseTextLines(out fieldText, out fieldLines, out textBoxSelectionStart);

            this._field.Text = fieldText;
            this._field.Lines = fieldLines;
            this._field.SelectionStart = textBoxSelectionStart;
            MyController.textBoxSelectionStart = textBoxSelectionStart;
            this._field.Focus();
        }

        /// <summary>
        /// Attached only for Chinese and Korean. It turns direct IME edits into an IMEChangedText
        /// keystroke so the preview follows them.
        /// </summary>
        private void field_textChanged(object sender, EventArgs e)
        {            
            KeyboardKeystroke(this, KeyboardControlEventType.IMEChangedText, "");
        }

        /// <summary>
        /// The size buttons turn off at the ends of the range. For example, with MinSizeNum 1,
        /// MaxSizeNum 10 and CurrentSizeNum 10, the larger button is disabled and the smaller one
        /// enabled.
        /// </summary>
        protected virtual void UpdateSizeButtons()
        {
            // the '+'/larger button
            if (MyController.CurrentSizeNum >= MyController.MaxSizeNum)
            {
                this.mBtnLarger.Enabled = false;
            }
            else
            {
                this.mBtnLarger.Enabled = true;
            }

            // the '-'/smaller button
            if (MyController.CurrentSizeNum <= MyController.MinSizeNum)
            {
                this.mBtnSmaller.Enabled = false;
            }
            else
            {
                this.mBtnSmaller.Enabled = true;
            }
        }

        /// <summary>
        /// Save. For Chinese and Korean it ends the IME and hands the box's own lines to the
        /// controller. Otherwise the controller assigns lines from the text it already tracks.
        /// </summary>
        private void saveButton_Click(Object sender, System.EventArgs e)
        {
            if (Languages.Current == "Chinese - Simplified" || Languages.Current == "Chinese - Traditional" || Languages.Current == "Korean")
            {
                if (_keyboard != null)
                {
                    _keyboard.DoIMEAction(IMEActionType.EndIME);
                }
                MyController.AssignTextLines2(this._field.Lines);
            }
            else
            {
                MyController.AssignTextLines();
            }

            // A non-null caption finishes through HandleAction; a caption of only spaces is first
            // reduced to "". A null caption skips HandleAction and leaves through NavigateTwo.
            if (MyController.Caption != null)
            {
                if (!MyController.AllSpaces(MyController.Caption))
                {
                    //Its not empty, treat like a Done button click
                    HandleAction();
                }
                else
                {
                    MyController.Caption = "";
                    //its empty, treat like a Cancel button click
                    HandleAction();
                }
            }
            else
            {
                NavigateTwo();
            }
        }

        /// <summary>
        /// Ends editing with false passed to EndEditing, and marks the next activation as a new
        /// edit so the box starts empty.
        /// </summary>
        protected virtual void NavigateOne()
        {
            MyController.EndEditing(false);
            MyController.StartNewTextEdit = true;

            Navigator.Navigate("continue");
        }

        protected virtual void NavigateTwo()
        {
            MyController.EndEditing(false);
            MyController.StartNewTextEdit = true;

            Navigator.Navigate("continue");
        }

        private void previousButton_Click(Object sender, System.EventArgs e)
        {
            if (Languages.Current == "Chinese - Simplified" || Languages.Current == "Chinese - Traditional" || Languages.Current == "Korean")
            {
                if (_keyboard != null)
                {
                    _keyboard.DoIMEAction(IMEActionType.EndIME);
                }
            }
            HandlePrevious();
        }

        /// <summary>
        /// Start over. It runs only after VerifyStartOver agrees, and frees all four cached
        /// bitmaps, the please-wait box and the open panels before the base handling runs.
        /// </summary>
        private void startOverButton_Click(Object sender, System.EventArgs e)
        {
            if (VerifyStartOver())
            {
                
                if (pleaseWaitBox != null)
                { pleaseWaitBox.Dispose(); pleaseWaitBox = null; }

                if (newBackgroundImage != null)
                {
                    newBackgroundImage.Dispose();
                    newBackgroundImage = null;
                }

                if (newBackgroundImage2 != null)
                {
                    newBackgroundImage2.Dispose();
                    newBackgroundImage2 = null;
                }
                if (newGreyBackgroundImage != null)
                {
                    newGreyBackgroundImage.Dispose();
                    newGreyBackgroundImage = null;
                }

                if (newGreyBackgroundImage2 != null)
                {
                    newGreyBackgroundImage2.Dispose();
                    newGreyBackgroundImage2 = null;
                }

                this.box.BackgroundImage = null;
                DisposePanels();

                HandleStartOver();
            }
        }

        /// <summary>
        /// Each panel is hidden before it is disposed, and its reference is nulled so the next
        /// button press builds a fresh one.
        /// </summary>
        private void DisposePanels() {
            if (_positionPanel != null) { _positionPanel.Hide(); _positionPanel.Dispose(); _positionPanel = null; }
            if (_alignmentPanel != null) { _alignmentPanel.Hide(); _alignmentPanel.Dispose(); _alignmentPanel = null; }
            if (_colorPanel != null) { _colorPanel.Hide(); _colorPanel.Dispose(); _colorPanel = null; }
            if (_fontPanel != null) { _fontPanel.Hide(); _fontPanel.Dispose(); _fontPanel = null; }
        }
        /// <summary>
        /// Get the actual text to render in the preview
        /// </summary>
        /// <returns></returns>
        public virtual string SetNewCaption() 
        {
            // Joins at most MaxLines lines with "\n" and skips null entries. For example, box
            // lines "Hi" and "there" with MaxLines 6 give "Hi\nthere". The controller's Caption is
            // set to "" on both paths.
            string newCaption = "";
            // IME path: the lines come straight from the box. With six or more lines, only the
            // first MaxLines are kept and written back, and the caret goes to the end. For
            // example, seven lines with MaxLines 6 drop the seventh from the box.
            if (keyEnterAccept.Visible || Languages.Current == "Korean")
            {
                if (_field.Lines.Length < 6) { MyController.TempArray1 = _field.Lines; }
                else
                {
                    MyController.TempArray1 = new string[MyController.MaxLines];
                    for (int i = 0; i < MyController.MaxLines; i++)
                    {
                        MyController.TempArray1[i] = _field.Lines[i];
                    }

                    _field.Lines = MyController.TempArray1;
                    _field.SelectionLength = 0;
                    _field.SelectionStart = _field.Text.Length;
                }

                if (MyController.TempArray1.Length < MyController.MaxLines)
                {
                    for (int i = 0; i < MyController.TempArray1.Length; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0) { newCaption = newCaption + "\n" + MyController.TempArray1[i].ToString(); }
                            else { newCaption = newCaption + MyController.TempArray1[i].ToString(); }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < MyController.MaxLines; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0) { newCaption = newCaption + "\n" + MyController.TempArray1[i].ToString(); }
                            else { newCaption = newCaption + MyController.TempArray1[i].ToString(); }
                        }
                    }
                }
                MyController.Caption = "";
            }
            else
            {
                // Controller path: the lines come from TempArray1, which the controller maintains
                // as keystrokes are applied.
                if (MyController.TempArray1.Length < MyController.MaxLines)
                {
                    for (int i = 0; i < MyController.TempArray1.Length; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0) { newCaption = newCaption + "\n" + MyController.TempArray1[i].ToString(); }
                            else { newCaption = newCaption + MyController.TempArray1[i].ToString(); }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < MyController.MaxLines; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0) { newCaption = newCaption + "\n" + MyController.TempArray1[i].ToString(); }
                            else { newCaption = newCaption + MyController.TempArray1[i].ToString(); }
                        }
                    }
                }
                MyController.Caption = "";
            }

            return newCaption;

        }
        /// <summary>
        /// Redraws the previews. SetNewCaption runs before the re-entry check, so even a skipped
        /// render trims the box and clears Caption. The larger viewer side sets the bitmap size: a
        /// 298x190 preview requests 298. The controller draws the caption onto that image and
        /// predicts coordinates from its size.
        /// </summary>
        public virtual void RenderImage()
        {
            string fieldCaption = SetNewCaption();

            if (_rendering) { return; }

            try
            {
                _rendering = true;

                int maxDimension = previewViewer.Width > previewViewer.Height ? previewViewer.Width : previewViewer.Height;

                Image img2 = MyController.GetPreviewImage(maxDimension);


                if (MyController.Caption != null) { MyController.CaptionSoFar = fieldCaption; }
                Image img = MyController.PreviewString(fieldCaption, (Bitmap)img2);

                MyController.PredictCoordinates(fieldCaption, img2.Width, img2.Height);

                SetRenderedImageInViewer(img);

                // In exploding-viewer mode the caption is drawn a second time at 644, the size of
                // explodeViewer. Any failure in this step is dropped, so the small preview still
                // updates.
                if (MyController.ExplodingViewer)
                {
                    try
                    {
                         
                        img2 = MyController.GetPreviewImage(644);
                        if (MyController.Caption != null) { MyController.CaptionSoFar = fieldCaption; }
                        img = MyController.PreviewString(fieldCaption, (Bitmap)img2);

                        MyController.PredictCoordinates(fieldCaption, img2.Width, img2.Height);
                        explodeViewer.PreRenderedImageSource = img;
                        explodeViewer.Location = new Point(0, 0);
                        explodeViewer.Invalidate();
                    }
                    catch (Exception)
                    {
                        
                    } 
                }

                if (img != null) { img.Dispose(); img = null; }
                if (img2 != null) { img2.Dispose(); img2 = null; }

            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in FormEditAddTextNoKeyboard.RenderImage() : {0}.", e.ToString() + e.StackTrace);
            }
            // Cleared after the catch, so a failed render does not block later renders.
            _rendering = false;
        }

        /// <summary>
        /// Assigns null before the new image, so the viewer drops its previous source before taking
        /// the new one.
        /// </summary>
        public virtual void SetRenderedImageInViewer(Image img) {
            previewViewer.PreRenderedImageSource = null;
            previewViewer.PreRenderedImageSource = img;
        }

        /// <summary>
        /// Runs on Load and again from KioskViewActivated (for Chinese and Korean) and from
        /// KioskViewReActivated. The constructor already sets _keyboard, so the setup block runs
        /// only when _keyboard is null. SetButtonStates runs on every call and focuses the text
        /// box.
        /// </summary>
        private void KeyboardDialog_Load(object sender, System.EventArgs e)
        {
            if (_keyboard == null)	// lazily load controls it only if we get this view
            {
                _keyboard = KeyboardControlHelper.GetKeyboardControl();	// get the keyboard (will be an IME if necessary)
                GuiUtils.PreloadTransparentControlGraphics((Control)_keyboard);	// warm up bitmap cache so keyboard can appear painted immediately
                _keyboard.ImeMode = ImeMode.NoControl;
                // keyboard positioning:
                _keyboard.Location = new Point(0, 413);
                _field.Enabled = true;
                _keyboard.FocusControl = _field;
                _keyboard.setCapslockToUpper(_capsLockUpper);
                _keyboard.Keystroke -= new KeyboardControlEvent(KeyboardKeystroke);
                _keyboard.Keystroke += new KeyboardControlEvent(KeyboardKeystroke);

                // Chinese and Korean get a 9-point font in the matching script; every other
                // language gets 9-point bold Microsoft Sans Serif.
                switch (Languages.Current) {
                    case "Korean":
                        this._field.Font = new System.Drawing.Font("gulim", 9f);
                        break;
                    case "Chinese - Simplified":
                        this._field.Font = new System.Drawing.Font("simsun", 9f);
                        break;
                    case "Chinese - Traditional":
                        this._field.Font = new System.Drawing.Font("mingliu", 9f);
                        break;
                    default:
                        this._field.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        break;
                }
               
            }
            SetButtonStates();
        }

        /// <summary>
        /// Applies one keyboard event. Outside the IME path, the controller first recomputes the
        /// text length and caret and rebuilds OldData from the box. Each case then has the
        /// controller edit the lines, and the result is written back to the box. Afterwards the
        /// caret is synchronised, the box is scrolled and focused, and the preview is re-rendered.
        /// An event type not listed throws.
        /// </summary>
        public virtual void KeyboardKeystroke(Object sender, KeyboardControlEventType eventType, string data)
        {
            // The three shared edit buffers are cleared before every event, so nothing carries
            // over from the previous keystroke.
            MyController.OldData = "";
            MyController.FirstHalf = "";
            MyController.LastHalf = "";
            // Snapshot of the lines before this event; the arrow cases pass it to the controller.
            string[] fieldLines = _field.Lines;
            if ((!keyEnterAccept.Visible) && Languages.Current != "Korean")
            {
                MyController.ComputeLength(_field.Text, _field.Lines);
                MyController.CaratLocation(_field.Lines, _field.SelectionStart, _field.Text);
                if (_field.Text.Length > 0)
                {
                    // OldData is the first line, plus a NewLine and the box line for each later
                    // index whose TempArray1 entry is non-null.
                    MyController.OldData = _field.Lines[0];
                    for (int i = 1; i < MyController.TempArray1.Length; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        { MyController.OldData += System.Environment.NewLine + _field.Lines[i]; }
                    }
                }
                SetButtonStates();
            }

            switch (eventType)
            {
               
                case KeyboardControlEventType.ArrowLeft:
                    try
                    {
                        if (!ImeMode.Equals(true))
                        {
                            MyController.ArrowLeft();
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowLeft" + e.Message + e.StackTrace);
                    }

                    break;

                case KeyboardControlEventType.ArrowRight:
                    try
                    {
                        MyController.ArrowRight(_field.Text, fieldLines);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowRight" + e.Message + e.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.ArrowUp:
                    try
                    {
                        MyController.ArrowUp(fieldLines);

                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowUp" + e.Message + e.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.ArrowDown:
                    try
                    {
                        MyController.ArrowDown(fieldLines);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowDown" + e.Message + e.StackTrace);
                    }
                    break;


                // The keyboard changed its IME buttons, so the accept and more-choices keys are
                // updated, which also switches the path this method takes next time.
                case KeyboardControlEventType.IMEAcceptVisibleChanged:
                    ConfigureIMEControls();
                    break;

                case KeyboardControlEventType.IMEChangedText:
                    try
                    {
                        // Outside Korean the preview is rendered again once CaptionSoFar holds the
                        // box's text, and once more after the switch.
                        RenderImage();

                        if (Languages.Current != "Korean")
                        {
                            MyController.CaptionSoFar = this._field.Text;
                            if (MyController.CaptionSoFar != "")
                            { RenderImage(); }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.IMEChangedText" + e.Message + e.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.Shift:
                    break;

                case KeyboardControlEventType.Backspace:
                    try
                    {
                        // The controller returns the lines after the deletion. The box is emptied
                        // before the joined result is assigned.
                        MyController.BackSpace(_field.Text, _field.Lines, out fieldLines, _field.SelectionStart, data);
                        _field.Text = "";
                        _field.Text = String.Join(Environment.NewLine, fieldLines);
                        _field.Invalidate();

                    }
                    catch (Exception ee)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Backspace" + ee.Message + ee.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.Key:
                    try
                    {
                        int moveCarat;
                        // The controller reports a new caret position through moveCarat; −1 leaves
                        // the caret where it is.
                        MyController.Key(_field.Text, _field.Lines, out fieldLines, _field.SelectionStart, keyEnterAccept.Visible, out moveCarat, data);

                        if (moveCarat != -1) { _field.SelectionStart = moveCarat; }
                        _field.Text = String.Join(Environment.NewLine, fieldLines);   // the lines as .NET's Lines joins them (an unused line, null, is empty; Mono's Lines throws on it)

                    }
                    catch (Exception eeeee)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Key" + eeeee.Message + eeeee.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.Space:
                    try
                    {
                        MyController.Space(_field.Text, _field.Lines, out fieldLines, _field.SelectionStart, data);
                        _field.Text = String.Join(Environment.NewLine, fieldLines);
                    }
                    catch (Exception ee)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Space" + ee.Message + ee.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.Tab:
                    try
                    {
                        MyController.Tab(_field.Text, _field.Lines, out fieldLines, _field.SelectionStart, data);
                        // Tab and Return write the controller's lines through Lines instead of
                        // joining them into Text.
                        _field.Lines = fieldLines;
                    }
                    catch (Exception ee)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Space" + ee.Message + ee.StackTrace);
                    }
                    break;


                case KeyboardControlEventType.Return:
                    try
                    {
                        MyController.Return(_field.Text, _field.Lines, out fieldLines);
                        _field.Lines = fieldLines;
                    }
                    catch (Exception ee)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Return" + ee.Message + ee.StackTrace);
                    }
                    break;

                default:
                    throw (new Exception("Unknown KeyboardControlEventType: " + eventType.ToString()));
            }

            // Controller path: the caret position the controller computed is pushed into the box.
            // IME path: the box's own caret is copied into the controller.
            if ((!keyEnterAccept.Visible) && Languages.Current != "Korean")
            {
                _field.SelectionStart = MyController.textBoxSelectionStart;
            }
            else
            {
                MyController.textBoxSelectionStart = _field.SelectionStart;
            }
            _field.ScrollToCaret();
            SetButtonStates();
            RenderImage();
        }

        /// <summary>
        /// Outside the IME path, the up button becomes an ArrowUp event handled by the controller.
        /// On the IME path, a real up-arrow key press is simulated so the IME moves the caret. The
        /// other three arrow buttons follow the same pattern.
        /// </summary>
        private void mBtnUp_click(object sender, EventArgs e)
        {
            if (!keyEnterAccept.Visible && Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowUp, "");
            }
            else {
                MyController.simulateKeyPress(VK_UP1);
            }
            _field.ScrollToCaret();
        }

        private void mBtnDown_click(object sender, EventArgs e)
        {
            if (!keyEnterAccept.Visible && Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowDown, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_DOWN1);
            }
            _field.ScrollToCaret();
        }

        private void mBtnLeft_click(object sender, EventArgs e)
        {
            if (!keyEnterAccept.Visible && Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowLeft, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_LEFT1);
            }
            _field.ScrollToCaret();
        }

        private void mBtnRight_click(object sender, EventArgs e)
        {
            if (!keyEnterAccept.Visible && Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowRight, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_RIGHT1);
            }
            _field.ScrollToCaret();
        }

        /// <summary>
        /// Accept. It first renders the IME text as an IMEChangedText event, then, except for
        /// Korean, simulates Return.
        /// </summary>
        private void keyEnterAccept_Click(object sender, EventArgs e)
        {
            KeyboardKeystroke(this, KeyboardControlEventType.IMEChangedText, "");
            if (Languages.Current != "Korean")
            {
                MyController.simulateKeyPress(VK_RETURN1);
            }
        }

        /// <summary>
        /// More choices sends a right arrow for Simplified Chinese and a down arrow for every other
        /// language.
        /// </summary>
        private void keyMoreChoices_Click(object sender, EventArgs e)
        {
            if (Languages.Current == "Chinese - Simplified")
            {
                MyController.simulateKeyPress(VK_RIGHT1);
            }
            else
            {
                MyController.simulateKeyPress(VK_DOWN1);
            }
        }

        /// <summary>
        /// Read only when the keyboard is configured, in the constructor and in
        /// KeyboardDialog_Load; changing it afterwards does not reach a keyboard that is already
        /// set up.
        /// </summary>
        public bool CapslockUpper
		{
			get { return _capsLockUpper; }
			set { _capsLockUpper = value; }
		}

		/// <summary>
		/// Focuses the box, so the next on-screen keystroke targets it.
		/// </summary>
		private void SetButtonStates()
		{
            _field.Focus();
		}

        /// <summary>
        /// Update paints the box immediately, so it appears before the blocking activation work
        /// that follows on the UI thread.
        /// </summary>
        protected void showPleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.BringToFront();
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            }
        }

        /// <summary>
        /// Creates the message box once per form, sent to the back with Visible false. The show and
        /// hide methods only toggle it, and HandleAction and HandlePrevious dispose it.
        /// </summary>
        protected void InitPleaseWait()
        {
            pleaseWaitBox = new KioskMessageBox();
            pleaseWaitBox.TextColor = Color.White;
            pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
            pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            pleaseWaitBox.SendToBack();
            pleaseWaitBox.Visible = false;
            pleaseWaitBox.Show();
            pleaseWaitBox.Update();
        }

        /// <summary>
        /// Besides hiding the box, this re-enables the form.
        /// </summary>
        protected void hidePleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
                this.Enabled = true;
            }
        }
		#endregion

        #region ITextEditPanel Members

		/// <summary>
		/// Panels signal that they closed by assigning this property. The value is ignored, and in
		/// exploding-viewer mode the viewer shrinks back; the getter always returns false.
		/// </summary>
		public virtual bool editPanelClosed
		{
                get { return false;}
            set {
            if (MyController.ExplodingViewer)
            {
                ExplodingViewerImploding();
            }
            }
}

        /// <summary>
        /// Same shrink as closebutton_Click, but without re-rendering the preview.
        /// </summary>
        public virtual void ExplodingViewerImploding() {
            if (_explosiveViewer != null)
            {
                explodeViewer.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                explodeViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                _explosiveViewer.StartImploding();
                this.box.Visible = false;
            }
        }

        public virtual void anybuttonclicked(string tag)
        {
        }

        /// <summary>
        /// Only the "AlignmentDialog" tag triggers work, copying the chosen justification to the
        /// box. A null tag throws in Equals, and the exception is logged.
        /// </summary>
        public virtual void editPanelClosedNamed(string tag)
        {
            try { if (tag.Equals("AlignmentDialog")) { UpdateAlignment(); } }
            catch (Exception ee) { _logger.LogErr("Error when closing the panel and updating alignment {0}", ee.ToString()); }
        }

		/// <summary>
		/// Both size flags always read true and ignore writes; the form's own size buttons are
		/// enabled by UpdateSizeButtons instead.
		/// </summary>
		public virtual bool sizeUpEnabled
		{
                get { return true;}
            set { }
		}

		public virtual bool sizeDownEnabled
		{
                get { return true;}
            set { }
		}

		public virtual IEditParameter Justification
		{
			get { return MyController.Justification; }
            // Setting the justification from a panel immediately realigns the text box.
            set { MyController.Justification = value; UpdateAlignment();}
		}

		public virtual int MaxColorNum
		{
			get { return MyController.MaxColorNum; }
		}

		public virtual int MinColorNum
		{
			get { return MyController.MinColorNum; }
		}

		public virtual Color CurrentColor
		{
			get { return MyController.CurrentColor; }
            set { MyController.CurrentColor = value; }
		}

		public virtual int CurrentColorNum
		{
			get { return MyController.CurrentColorNum; }
            set { MyController.CurrentColorNum = value;}
		}

		public virtual int MaxFontNum
		{
			get { return MyController.MaxFontNum; }
		}

		public virtual int MinFontNum
		{
			get { return MyController.MinFontNum; }
		}

		/// <summary>
		/// Several properties from here on are read-only in effect. The getter passes through to
		/// the controller, and the empty setter drops any value a panel writes.
		/// </summary>
		public virtual string CurrentFont
		{
			get { return MyController.CurrentFont; }
            set { }
		}

		public virtual int CurrentFontNum
		{
			get { return MyController.CurrentFontNum; }
            set { MyController.CurrentFontNum = value; }
		}

		/// <summary>
		/// The position and range values below are read from the controller only. Panels change the
		/// position through MoveUp, MoveDown, MoveLeft and MoveRight.
		/// </summary>
		public virtual double XLoc
		{
			get { return MyController.XLoc; }
            set {}
		}

		public virtual double YLoc
		{
			get { return MyController.YLoc; }
            set { }
		}

		public virtual double MaxX
		{
			get { return MyController.MaxX; }
            set { }
		}

		public virtual double MinX
		{
			get { return MyController.MinX; }
            set {}
		}

		public virtual double MaxY
		{
			get { return MyController.MaxY; }
            set{}
		}

		public virtual double MinY
		{
			get { return MyController.MinY; }
            set{}
		}

		public virtual double PanAmt
		{
			get { return MyController.PanAmt; }
            set {}
		}

        /// <summary>
        /// Unlike XLoc and YLoc, these location values are read and written through to the
        /// controller.
        /// </summary>
        public virtual double xLocation
        {
            get { return MyController.xLocation; }
            set { MyController.xLocation = value; }
        }

        public virtual double yLocation
        {
            get { return MyController.yLocation; }
            set { MyController.yLocation = value; }
        }

        public virtual double maxXLoc
        {
            get { return MyController.maxXLoc; }
            set { MyController.maxXLoc = value; }
        }

        public virtual double minXLoc
        {
            get { return MyController.minXLoc; }
            set { MyController.minXLoc = value; }
        }

        public virtual double maxYLoc
        {
            get { return MyController.maxYLoc; }
            set { MyController.maxYLoc = value; }
        }

        public virtual double minYLoc
        {
            get { return MyController.minYLoc; }
            set { MyController.minYLoc = value; }
        }
        public virtual string Caption
        {
            get { return MyController.Caption; }
            set { MyController.Caption = value; }
        }
        public virtual void MoveDown()
        {
            MyController.MoveDown();
        }

        public virtual void MoveUp()
        {
            MyController.MoveUp();
        }

        public virtual void MoveRight()
        {
            MyController.MoveRight();
        }

        public virtual void MoveLeft()
        {
            MyController.MoveLeft();
        }

        public string CaptionSoFar
        {
            get { return MyController.CaptionSoFar; }
            set { MyController.CaptionSoFar = value; }
        }

        public virtual void RotateText()
        {
            MyController.RotateText();
        }

        /// <summary>
        /// Stored on this form only; it is not linked to the controller's Justification.
        /// </summary>
        public virtual Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2
        {
            get;
            set;
        }
        #endregion

        #region ITextEditPanel Buttons to Enable/Disable

        /// <summary>
        /// Enabled while one more pan step stays above the top limit. With a caption, YLoc, MinY
        /// and PanAmt are used: YLoc 0.3 and PanAmt 0.2 give 0.1 &gt; 0, so it is enabled, while
        /// YLoc 0.2 gives 0 &gt; 0, so it is disabled. With a null caption, yLocation and minYLoc
        /// are used instead. Writes are ignored.
        /// </summary>
        public virtual bool moveUpEnabled
        {
            get {
                if (MyController.Caption != null)
                {
                    if (MyController.YLoc - MyController.PanAmt > MyController.MinY) { return true; }
                    else { return false; }
                }
                else
                {
                    if (MyController.yLocation - MyController.PanAmt > MyController.minYLoc) { return true; }
                    else { return false; }
                }
            }
            set
            {

            }
        }

        /// <summary>
        /// Same test downward. With a caption, YLoc 0.8 and PanAmt 0.2 give 1.0 &lt; 1.0, so it is
        /// disabled at MaxY 1.0.
        /// </summary>
        public virtual bool moveDownEnabled
        {
            get
            {
                if (MyController.Caption != null)
                {
                    if (MyController.YLoc + MyController.PanAmt < MyController.MaxY) { return true; }
                    else { return false; }
                }
                else
                {
                    if (MyController.yLocation + MyController.PanAmt < MyController.maxYLoc) { return true; }
                    else { return false; }
                }
            }
            set { }
        }

        /// <summary>
        /// Same test leftward, using XLoc and MinX, or xLocation and minXLoc when the caption is
        /// null.
        /// </summary>
        public virtual bool moveLeftEnabled
        {
            get
            {
                if (MyController.Caption != null)
                {
                    if (MyController.XLoc - MyController.PanAmt > MyController.MinX) { return true; }
                    else { return false; }
                }
                else
                {
                    if (MyController.xLocation - MyController.PanAmt > MyController.minXLoc) { return true; }
                    else { return false; }
                }
            }
            set { }
        }

        /// <summary>
        /// Same test rightward, using XLoc and MaxX, or xLocation and maxXLoc when the caption is
        /// null.
        /// </summary>
        public virtual bool moveRightEnabled
        {
            get {
                if (MyController.Caption != null)
                {
                    if (MyController.XLoc + MyController.PanAmt < MyController.MaxX) { return true; }
                    else { return false; }
                }
                else
                {
                    if (MyController.xLocation + MyController.PanAmt < MyController.maxXLoc) { return true; }
                    else { return false; }
                }
            }
            set
            {

            }
        }

        /// <summary>
        /// Plain stored flags for the panel interface; they read false until a caller sets them.
        /// </summary>
        public virtual bool zoomInEnabled
        {
            get;
            set;
        }

        public virtual bool zoomOutEnabled
        {
            get;
            set;
        }

        public virtual bool colorEnabled
        {
            get;
            set;
        }

        public virtual bool fontEnabled
        {
            get;
            set;
        }

        public virtual bool alignmentEnabled
        {
            get;
            set;
        }

        public virtual bool positionEnabled
        {
            get;
            set;
        }

        public virtual bool addTextEnabled
        {
            get;
            set;
        }

        public virtual bool editTextEnabled
        {
            get;
            set;
        }

        public virtual bool deleteTextEnabled
        {
            get;
            set;
        }
        
        #endregion

        #region IKioskViewTransition2 Members

        /// <summary>
        /// Return to a suspended view. It re-applies the read-only rule and reruns
        /// KeyboardDialog_Load, which focuses the box, but it does not reparse the caption or
        /// re-render the preview.
        /// </summary>
        public void KioskViewReActivated()
        {
            if (!_keyboard.IMEAcceptVisible && Languages.Current != "Korean")
            {
                _field.ReadOnly = true;
            }
            KeyboardDialog_Load(this, null);
        }

        public void KioskViewSuspended()
        {            
        }
        #endregion

        /// <summary>
		/// Dummy controller implementation used when designing the UI in
		/// the forms editor
		/// </summary>
		public class DummyController : KioskFormController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

            public int MaxLines
            {
                get
                {
                    return 6;
                }
				// Needed this code to make VS2010 happy after converting project
                set
				{
				}
            }

			public int MaxCharacters
			{
				get { return 40; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}

			public void BeginEditing() { }
			public void EndEditing(bool commit) { }
			public void Cancel() { }
			public void Next() { }

            public void DeleteAllText() { }
            public void IncrementSize() { }
            public void DecrementSize() { }
            public void RotateText() { }
            public void MoveLeft() { }
            public void MoveRight() { }
            public void MoveUp() { }
            public void MoveDown() { }
            public void MoveTo(double x, double y) { }
            public bool previewVisible
            {
                get
                {
                    return true;
                }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            public void PredictCoordinates(string caption, double x, double y) { }
            public void ConstraintLocation() { }

			/// <summary>
			/// Returns a blank square bitmap of the requested size, so RenderImage has something to
			/// draw on.
			/// </summary>
			public System.Drawing.Image GetPreviewImage(int maxDimension)
			{
				return new System.Drawing.Bitmap(maxDimension, maxDimension);
			}

			public string Caption
			{
				get { return "hello"; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}

			public string CurrentFont
			{
				get { return "Arial"; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}

			public IEditParameter Justification
			{
				get { return null; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}

            public virtual int CurrentFontNum
            {
                get { return 5; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            public int CurrentSizeNum
			{
				get { return 5; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}

			public int CurrentColorNum
			{
				get { return 5; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}



			public int MinSizeNum
			{
				get { return 1; }
			}

			public int MaxSizeNum
			{
				get { return 10; }
			}

			public int MinColorNum
			{
				get { return 1; }
			}

			public int MaxColorNum
			{
				get { return 10; }
			}

			public int MinFontNum
			{
				get { return 1; }
			}

			public int MaxFontNum
			{
				get { return 10; }
			}

			public double XLoc
			{
				get { return 0.0; }
			}

			public double YLoc
			{
				get { return 0.0; }
			}

			public double PanAmt
			{
				get { return 0.2; }
			}

			public double MaxX
			{
				get { return 1.0; }
			}

			public double MaxY
			{
				get { return 1.0; }
			}

			public double MinX
			{
				get { return 0.0; }
			}

			public double MinY
			{
				get { return 0.0; }
			}

            public bool StartNewTextEdit
			{
				get { return true; }
				// Needed this code to make VS2010 happy after converting project
				set
				{
				}
			}

            public Color CurrentColor
			{
				get { return Color.Red; }
			}

            public int CurrentLine
            {
                get { return 1; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            public bool BegField
            {
                get { return false; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            public bool EndField
            {
                get { return false; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            public bool BegLine
            {
                get { return false; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            public bool EndLine
            {
                get { return false; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }


			public void SetViewSettings(ViewSettings settings)
			{
			}

            public string CaptionSoFar
            {
                get{ return " ";}
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private double xLocation
            {
                get { return 0; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private double yLocation
            {
                get { return 0; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private double maxXLoc
            {
                get { return 0; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private double maxYLoc
            {
                get { return 0; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private double minXLoc
            {
                get { return 0; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private double minYLoc
            {
                get { return 0; }
                // Needed this code to make VS2010 happy after converting project
                set
                {
                }
            }

            private void simulateKeyPress(byte keyCode) { }

            private void simulateKeyPress(char c) { }
        }

        /// <summary>
        /// Everything the form asks of its controller: caption storage, line-editing operations for
        /// each key type, size, color, font and justification state, caption position and its
        /// limits, checkpoints, and the two display-mode flags SlidingPanels and ExplodingViewer.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Line buffer shared with the form. SetNewCaption fills it from the box on the IME
            /// path and joins it into the preview caption; KeyboardKeystroke uses its non-null
            /// entries to build OldData.
            /// </summary>
            string[] TempArray1 { get; set; }
			void AssignTextLines();
			void AssignTextLines2(string[] fieldLines);
            int MaxCharacters
            {
                get;
                set;
            }
            void CreateCheckpoint();
            void DeleteCheckpoint(int i);
            void DeleteAllCheckpoints();
            int NumberOfCheckpoints
            {
                get;
            }
            void RollbackToLastCheckpoint();
            void RollbackToCheckpoint(int i);
			void BeginEditing();
			void EndEditing(bool commit);
			void Cancel();
			void Next();

            void DeleteAllText();
            void IncrementSize();
            void DecrementSize();
            void RotateText();
            void MoveLeft();
            void MoveRight();
            void MoveUp();
            void MoveDown();

            /// <summary>
            /// x and y are fractions of the preview's width and height, computed by
            /// previewViewer_MouseUp.
            /// </summary>
            void MoveTo(double x, double y);
            /// <summary>
            /// maxDimension is the larger side of the viewer being filled: 190 or 298 for the small
            /// preview, 644 for the explode viewer.
            /// </summary>
            Image GetPreviewImage(int maxDimension);

			// I need the following for the uid to communicate
			string Caption
			{
				get;
				set;
			}

            int MaxLineLength
            {
                get;
                set;
            }

			string CurrentFont
			{
				get;
				set;
			}

			IEditParameter Justification
			{
				get;
				set;
			}

			int CurrentFontNum
			{
				get;
				set;
			}
			int CurrentSizeNum
			{
				get;
				set;
			}

			int CurrentColorNum
			{
				get;
				set;
			}

            int CurrentLine
            {
                get;
                set;
            }

			/// <summary>
			/// Caret index kept in step with the box: the controller sets it on the controller
			/// path, and the form copies it in on the IME path.
			/// </summary>
			int textBoxSelectionStart
			{
				get;
				set;
			}

            int MinSizeNum
            {
                get;
            }

			int MaxSizeNum
			{
				get;
			}

			int MinColorNum
			{
				get;
			}

			int MaxColorNum
			{
				get;
			}

			int MinFontNum
			{
				get;
			}

			int MaxFontNum
			{
				get;
			}

            int MaxLines 
            {
                get;
                set;
            }

			double XLoc
			{
				get;
			}
			double YLoc
			{
				get;
			}

			double PanAmt
			{
				get;
			}
			// Need the below to compute panning width.
			double MaxX
			{
				get;
			}

			double MaxY
			{
				get;
			}

			double MinX
			{
				get;
			}

			double MinY
			{
				get;
			}

			bool BegField
			{
				get;
				set;
			}

			bool EndField
			{
				get;
				set;
			}

			bool BegLine
			{
				get;
				set;
			}

			bool EndLine
			{
				get;
				set;
			}

			/// <summary>
			/// When true, the next KioskViewActivated calls BeginEditing with an empty box instead
			/// of parsing Caption; the navigate methods set it before leaving.
			/// </summary>
			bool StartNewTextEdit
			{
				get;
				set;
			}

            void PredictCoordinates(string caption, double x, double y);
            void ConstraintLocation();

            double xLocation
            {
                get;
                set;
            }

            double yLocation
            {
                get;
                set;
            }

            double maxXLoc
            {
                get;
                set;
            }

            double maxYLoc
            {
                get;
                set;
            }

            double minXLoc
            {
                get;
                set;
            }

            double minYLoc
            {
                get;
                set;
            }

		    Color CurrentColor
			{
				get;
				set;
			}

			void SetViewSettings(ViewSettings settings);

            IEditFormHelper mHelp
            {
                get;
            }

            /// <summary>
            /// Caption text used for drawing. RenderImage sets it from the joined lines whenever
            /// Caption is non-null, and IMEChangedText sets it from the box outside Korean.
            /// </summary>
            string CaptionSoFar
            {
                get;
                set;
            }

            /// <summary>
            /// Draws the caption onto the given preview bitmap and returns the image that
            /// RenderImage shows.
            /// </summary>
            Image PreviewString(string p, Bitmap bitmap);

            void LoadDefaults();

            void simulateKeyPress(byte keyCode);
            void simulateKeyPress(char c);

            /// <summary>
            /// SlidingPanels makes option panels start at the screen's bottom-right corner;
            /// ExplodingViewer turns on the zoomed 644x644 viewer and its greyed backdrop.
            /// </summary>
            bool SlidingPanels
            {
                get;
            }

            bool ExplodingViewer
            {
                get;
            }

            void EnteringForm();

            string OldData
            {
                get;
                set;
            }

            string FirstHalf
            {
                get;
                set;
            }

            string LastHalf
            {
                get;
                set;
            }

            void ComputeLength(string fieldText, string[] fieldLines);
            void CaratLocation(string[] fieldLines, int fieldSelectionStart, string fieldText);
            bool AllSpaces(string text);
            void ArrowLeft();
            void ArrowRight(string fieldText, string[] fieldLines);
            void ArrowUp(string[] fieldLines);
            void ArrowDown(string[] fieldLines);
            void Tab(string fieldText, string[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, string data);
            void Return(string fieldTextout, string[] fieldLines, out string[] fieldLinesOut);
            void BackSpace(string fieldText, string[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, string data);
            /// <summary>
            /// fieldSelectionStartOut returns the new caret index, or −1 to leave the caret
            /// unchanged.
            /// </summary>
            void Key(string fieldText, string[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, bool keyEnterAcceptVisible, out int fieldSelectionStartOut, string data);
            void Space(string fieldText, string[] fieldLines, out string[] fieldLinesOut, int fieldSelectionStart, string data);
            /// <summary>
            /// Splits Caption into the box's text, its lines and a caret index; ParseTextLines on
            /// the form calls it only for a non-null caption.
            /// </summary>
            void ParseTextLines(out string fieldText, out string[] fieldLInes, out int textBoxSelectionStart);
		}
		
        #region IKioskViewTransitioning Members

        /// <summary>
        /// Optional second controller interface. When the controller implements it,
        /// InitializeKioskFormView asks it whether the form should be shown; otherwise the answer
        /// is ViewChange.None.
        /// </summary>
        public interface IController2
        {
            /// <summary>
            /// Determine if the assocaited view should be shown or not
            /// </summary>
            /// <returns></returns>
            ViewChange ShouldShowForm();
        }

        #endregion IKioskViewTransitioning Members
    }

}
