/*
 * Kiosk form at 1920 by 1080 where the customer types a caption on an on-screen keyboard and then
 * sizes, colors, aligns, styles and places it over a live preview. Every edit goes to the
 * controller reached through MyController, which owns the caption, its lines, the caret position,
 * the location and the style numbers. After each change, RenderImage rebuilds the caption from the
 * text box and has the controller draw it onto a fresh preview bitmap. KioskViewActivated defers
 * ActivateForm, which must run before editing: it starts a new edit or reloads an existing
 * caption, then syncs alignment, size buttons, IME keys and the preview. Chinese and Korean input
 * goes through the keyboard's IME, so pending IME text is applied before the form leaves. The
 * color, font, alignment and position panels are built on demand and released by DisposePanels on
 * Cancel, start over, disposal, and Done when a caption exists.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;


using Velneto.PM.Views.Keyboards;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Besides hosting the keyboard, text box, preview and style buttons, the form acts as the
    /// ITextEditPanel for its side panels. Each panel is built with this form as its first argument
    /// and as its Owner. Most ITextEditPanel members forward to MyController, so a panel reads and
    /// changes the controller's state through the form.
    /// </summary>
    public class FormEditAddTextWithPreviewXL : KioskEditFormBaseXL,
        IKioskActionSettings,
        IKioskViewTransition,
        IKioskViewTransition2,
        ITextEditPanel
    {
        #region DummyController
        /// <summary>
        /// Fixed-value controller that MyController returns only when no controller is attached and
        /// DebugMode is on. Every getter returns a constant, and every setter and action does
        /// nothing.
        /// </summary>
        public class DummyController : KioskFormController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public int MaxLines
            {
                get
                {
                    // Six lines; SetNewCaption trims longer input from the text box to MaxLines.
                    return 6;
                }
                set
                {
                }
            }

            public int MaxCharacters
            {
                get
                {
                    return 40;
                }
                set
                {
                }
            }

            public void BeginEditing()
            {
            }

            public void EndEditing(bool commit)
            {
            }

            public void Cancel()
            {
            }

            public void Next()
            {
            }

            public void DeleteAllText()
            {
            }

            public void IncrementSize()
            {
            }

            public void DecrementSize()
            {
            }

            public void RotateText()
            {
            }

            public void MoveLeft()
            {
            }

            public void MoveRight()
            {
            }

            public void MoveUp()
            {
            }

            public void MoveDown()
            {
            }

            public void MoveTo(double x, double y)
            {
            }

            public bool previewVisible
            {
                get
                {
                    return true;
                }
                set
                {
                }
            }

            public void PredictCoordinates(string caption, double x, double y)
            {

            }
            public void ConstraintLocation()
            {
            }

            public Image GetPreviewImage(int maxDimension)
            {
                // Blank square bitmap of the requested size, for example 480 by 480 for the
                // preview viewer; RenderImage disposes it after drawing.
                return new Bitmap(maxDimension, maxDimension);
            }

            public string Caption
            {
                get
                {
                    // A non-null caption makes the form's move*Enabled getters use XLoc, YLoc and
                    // the capitalised Min and Max bounds rather than the lowercase location
                    // fields.
                    return "hello";
                }
                set
                {
                }
            }

            public string CurrentFont
            {
                get
                {
                    return "Arial";
                }
                set
                {
                }
            }

            public IEditParameter Justification
            {
                get
                {
                    return null;
                }
                set
                {
                }
            }

            public virtual int CurrentFontNum
            {
                get
                {
                    return 5;
                }
                set
                {
                }
            }

            public int CurrentSizeNum
            {
                get
                {
                    // Size 5 lies inside 1 to 10, so UpdateSizeButtons leaves both size buttons
                    // enabled.
                    return 5;
                }
                set
                {
                }
            }

            public int CurrentColorNum
            {
                get
                {
                    return 5;
                }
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

            /// <summary>
            /// With XLoc 0, PanAmt 0.2 and MinX 0, moveLeftEnabled sees 0 - 0.2 &lt;= 0 and returns
            /// false, while moveRightEnabled sees 0.2 &lt; 1 and returns true.
            /// </summary>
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
                get
                {
                    return true;
                }
                set
                {
                }
            }

            public System.Drawing.Color CurrentColor
            {
                get
                {
                    return System.Drawing.Color.Red;
                }
            }

            public int CurrentLine
            {
                get
                {
                    return 1;
                }
                set
                {
                }
            }

            public bool BegField
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }
            public bool EndField
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }
            public bool BegLine
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }
            public bool EndLine
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }
            public void SetViewSettings(ViewSettings settings)
            {
            }

            public string CaptionSoFar
            {
                get
                {
                    return " ";
                }
                set
                {
                }
            }

            private double xLocation
            {
                get
                {
                    return 0.0;
                }
                set
                {
                }
            }

            private double yLocation
            {
                get
                {
                    return 0.0;
                }
                set
                {
                }
            }

            private double maxXLoc
            {
                get
                {
                    return 0.0;
                }
                set
                {
                }
            }

            private double maxYLoc
            {
                get
                {
                    return 0.0;
                }
                set
                {
                }
            }

            private double minXLoc
            {
                get
                {
                    return 0.0;
                }
                set
                {
                }
            }

            private double minYLoc
            {
                get
                {
                    return 0.0;
                }
                set
                {
                }
            }

            private void simulateKeyPress(byte keyCode)
            {
            }
            private void simulateKeyPress(Char c)
            {
            }

        }
        #endregion

        /// <summary>
        /// Windows virtual-key codes for backspace, the arrows, Enter, space, tab and the two shift
        /// keys, visible to derived forms.
        /// </summary>
        protected const byte VK_BACK = 0x08;
        protected const byte VK_RIGHT1 = 0x27;
        protected const byte VK_LEFT1 = 0x25;
        protected const byte VK_DOWN1 = 0x28;
        protected const byte VK_UP1 = 0x26;
        protected const byte VK_RETURN1 = 0x0D;
        protected const byte VK_SPACE = 0x20;
        protected const byte VK_TAB = 0x09;
        protected const byte VK_LSHIFT = 0xA0;
        protected const byte VK_RSHIFT = 0xA1;
        /// <summary>
        /// Created by MyController on first need and reused for the life of the form.
        /// </summary>
        private FormEditAddTextWithPreviewXL.DummyController _dummy;

        /// <summary>
        /// Arrow key codes passed to simulateKeyPress by the cursor buttons and the more-choices
        /// key.
        /// </summary>
        private const byte VK_LEFT = (byte)0x25;
        private const byte VK_RIGHT = (byte)0x27;
        private const byte VK_DOWN = (byte)0x28;
        private const byte VK_UP = (byte)0x26;
        /// <summary>
        /// Source of themed colors; the constructor takes the text-entry color from it.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// Resolves the controller used by every forwarding member and handler. It returns the
        /// attached Controller cast to the controller interface, or, only in DebugMode with no
        /// Controller, the shared DummyController. Outside DebugMode a missing Controller yields
        /// null, and any member call through this property then throws.
        /// </summary>
        private FormEditAddTextWithPreview.IController MyController
        {
            get
            {
                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new FormEditAddTextWithPreviewXL.DummyController(null);
                    }
                    return _dummy as FormEditAddTextWithPreview.IController;
                }
                return this.Controller as FormEditAddTextWithPreview.IController;
            }
        }

        #region Provided by Microsoft's WinForms Designer
        #region Constructors and Destructors
        /// <summary>
        /// The keyboard is created before InitializeComponent and placed at (20, 612), below the
        /// preview area. Once the designer controls exist, it is bound to _field, given the
        /// caps-lock setting and the keystroke handler, and added as the front child. The four
        /// cursor buttons are then brought in front of it.
        /// </summary>
        public FormEditAddTextWithPreviewXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _keyboard = KeyboardControlHelperXL.GetKeyboardControl();
            ((Control)_keyboard).Location = new Point(20, 612);
            
            InitializeComponent();
            
            // InitializeComponent leaves _field disabled, and it must be enabled before the
            // keyboard can focus it.
            _field.Enabled = true;
            _keyboard.FocusControl = _field;
            _keyboard.setCapslockToUpper(_capsLockUpper);
            _keyboard.Keystroke += new KeyboardControlEvent(KeyboardKeystroke);
            this.Controls.Add((Control)_keyboard);
            this.Controls.SetChildIndex((Control)_keyboard, 0);
            BringForwardCursorButtons();
            _field.ForeColor = _mm.GetColor("TextEntry.Key");

            _viewSettings = viewSettings;
            _logger = new LoggingHelper("FormEditAddTextWithPreview");
            MessageTextKey = "FormEditAddText.Message2";
        }

        /// <summary>
        /// Parameterless constructor skips InitializeComponent and keyboard setup, so every control
        /// field stays null on an instance built this way.
        /// </summary>
        public FormEditAddTextWithPreviewXL() : base()
        {
        }

        /// <summary>
        /// Detaches each handler this form attached before its controls are disposed, so no event
        /// reaches a half-disposed form. The keyboard only loses its Keystroke handler; it stays in
        /// Controls, whose children base.Dispose disposes. The side panels go last through
        /// DisposePanels.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Load -= new EventHandler(KeyboardDialog_Load);

                if (_field != null)
                {
                    _field.TextChanged -= new System.EventHandler(this.field_textChanged);
                    // Disposes whatever Font the box currently holds, which may be a
                    // language-specific one created in KeyboardDialog_Load.
                    _field.Font.Dispose();
                    ((Component)_field).Dispose();
                    _field = null;
                }

                if (_keyboard != null)
                {
                    _keyboard.Keystroke -= new KeyboardControlEvent(KeyboardKeystroke);
                    _keyboard = null;
                }

                if (previewViewer != null)
                {
                    // One handler was attached to MouseDown, MouseMove and MouseUp alike, so all
                    // three subscriptions are removed.
                    previewViewer.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                    previewViewer.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
                    previewViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);

                    ((Component)previewViewer).Dispose();
                    previewViewer = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }

                DisposePanels();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
        #region IKioskViewTransition interface

        /// <summary>
        /// Shows the form unless the controller also implements the second controller interface, in
        /// which case its ShouldShowForm decides.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            ViewChange ret = ViewChange.Show;
            FormEditAddTextWithPreview.IController2 control2 = this.MyController as FormEditAddTextWithPreview.IController2;
            if (control2 != null)
            {
                ret = control2.ShouldShowForm();
            }
            return ret;
        }

        /// <summary>
        /// Builds the 1920 by 1080 layout: a 480-square preview framed by borderPanel1, the text
        /// box framed by textField, and size, cursor, style and IME buttons. The size and cursor
        /// buttons have AutoClick at 10 per second wired to the same handler as Click, so holding
        /// one repeats it. The cursor buttons also handle DoubleClick. Every preview mouse event
        /// goes to previewViewer_MouseUp, so dragging moves the text. Each SetChildIndex(x, 0) puts
        /// x in front of the earlier ones, leaving borderPanel1 furthest back and arrowLabel at the
        /// front.
        /// </summary>
        private void InitializeComponent()
        {
            this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.mBtnLarger = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnSmaller = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.arrowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textField = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.mBtnUp = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnRight = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnLeft = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.mBtnDown = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.yourTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._field = new Velneto.PM.Views.Keyboards.CompositionAwareTextBox();
            this.keyMoreChoices = new Velneto.PM.Views.Keyboards.KeyButton();
            this.keyEnterAccept = new Velneto.PM.Views.Keyboards.KeyButton();
            this.largePreviewButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnNextColor = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnPosition = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnNextFont = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnAlignment = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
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
            // previewViewer
            //
            this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.previewViewer.Font = new Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold,
                GraphicsUnit.Point, ((byte)(0)));
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(539, 111);
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Size = new System.Drawing.Size(480, 480);
            this.previewViewer.TabIndex = 5;
            this.previewViewer.MouseDown +=   new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.MouseMove +=   new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.MouseUp +=     new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            //
            // mBtnLarger
            //
            this.mBtnLarger.AutoClickEnabled = true;
            this.mBtnLarger.AutoClicksPerSecond = 10F;
            this.mBtnLarger.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnLarger.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnLarger.Hilighted = false;
            this.mBtnLarger.IdentifierForControl = null;
            this.mBtnLarger.Location = new System.Drawing.Point(1328, 110);
            this.mBtnLarger.Name = "mBtnLarger";
            this.mBtnLarger.SecureLogging = false;
            this.mBtnLarger.Size = new System.Drawing.Size(55, 46);
            this.mBtnLarger.StaticContentControl = true;
            this.mBtnLarger.StrecthGraphicsToFit = false;
            this.mBtnLarger.TabIndex = 19;
            this.mBtnLarger.TabStop = false;
            this.mBtnLarger.Text = null;
            this.mBtnLarger.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnLarger.TextAlignLocked = false;
            this.mBtnLarger.TextColorKey = null;
            this.mBtnLarger.TextDatabaseKey = null;
            this.mBtnLarger.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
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
            this.mBtnSmaller.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnSmaller.Hilighted = false;
            this.mBtnSmaller.IdentifierForControl = null;
            this.mBtnSmaller.Location = new System.Drawing.Point(1328, 161);
            this.mBtnSmaller.Name = "mBtnSmaller";
            this.mBtnSmaller.SecureLogging = false;
            this.mBtnSmaller.Size = new System.Drawing.Size(55, 46);
            this.mBtnSmaller.StaticContentControl = true;
            this.mBtnSmaller.StrecthGraphicsToFit = false;
            this.mBtnSmaller.TabIndex = 20;
            this.mBtnSmaller.TabStop = false;
            this.mBtnSmaller.Text = null;
            this.mBtnSmaller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnSmaller.TextAlignLocked = false;
            this.mBtnSmaller.TextColorKey = null;
            this.mBtnSmaller.TextDatabaseKey = null;
            this.mBtnSmaller.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnSmaller.TextMargin = 0;
            this.mBtnSmaller.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.mBtnSmaller.TextOpacity = 255;
            this.mBtnSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.TextUseParentText = false;
            this.mBtnSmaller.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.AutoClick += new System.EventHandler(this.mBtnSmaller_Click);
            this.mBtnSmaller.Click += new System.EventHandler(this.mBtnSmaller_Click);
            //
            // arrowLabel
            //
            this.arrowLabel.DatabaseKey = "Edit.TextSize";
            this.arrowLabel.Font = new Font("Arial", 10F);
            this.arrowLabel.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.arrowLabel.ForeColor = System.Drawing.Color.White;
            this.arrowLabel.IdentifierForControl = null;
            this.arrowLabel.Location = new System.Drawing.Point(1260, 218);
            this.arrowLabel.Name = "arrowLabel";
            this.arrowLabel.Size = new System.Drawing.Size(191, 60);
            this.arrowLabel.StaticContentControl = true;
            this.arrowLabel.TabIndex = 31;
            this.arrowLabel.Text = "textSizeLabel";
            this.arrowLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.arrowLabel.TextAlignLocked = false;
            this.arrowLabel.TextColorKey = "Form.SmallButtonLabel";
            this.arrowLabel.TextDatabaseKey = "Edit.TextSize";
            this.arrowLabel.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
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
            this.textField.Location = new System.Drawing.Point(28, 398);
            this.textField.Name = "textField";
            this.textField.Size = new System.Drawing.Size(479, 136);
            this.textField.TabIndex = 58;
            this.textField.TabStop = false;
            //
            // mBtnUp
            //
            this.mBtnUp.AutoClickEnabled = true;
            this.mBtnUp.AutoClicksPerSecond = 10F;
            this.mBtnUp.BackColor = System.Drawing.Color.Transparent;
            this.mBtnUp.DatabaseKey = "TED.ArrowUp";
            this.mBtnUp.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnUp.Hilighted = false;
            this.mBtnUp.IdentifierForControl = null;
            this.mBtnUp.Location = new System.Drawing.Point(1681, 879);
            this.mBtnUp.Name = "mBtnUp";
            this.mBtnUp.SecureLogging = false;
            this.mBtnUp.Size = new System.Drawing.Size(87, 87);
            this.mBtnUp.StaticContentControl = true;
            this.mBtnUp.StrecthGraphicsToFit = false;
            this.mBtnUp.TabIndex = 77;
            this.mBtnUp.TabStop = false;
            this.mBtnUp.Text = null;
            this.mBtnUp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnUp.TextAlignLocked = false;
            this.mBtnUp.TextColorKey = null;
            this.mBtnUp.TextDatabaseKey = null;
            this.mBtnUp.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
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
            this.mBtnRight.DatabaseKey = "TED.ArrowRight";
            this.mBtnRight.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnRight.Hilighted = false;
            this.mBtnRight.IdentifierForControl = null;
            this.mBtnRight.Location = new System.Drawing.Point(1771, 969);
            this.mBtnRight.Name = "mBtnRight";
            this.mBtnRight.SecureLogging = false;
            this.mBtnRight.Size = new System.Drawing.Size(87, 87);
            this.mBtnRight.StaticContentControl = true;
            this.mBtnRight.StrecthGraphicsToFit = false;
            this.mBtnRight.TabIndex = 76;
            this.mBtnRight.TabStop = false;
            this.mBtnRight.Text = null;
            this.mBtnRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnRight.TextAlignLocked = false;
            this.mBtnRight.TextColorKey = null;
            this.mBtnRight.TextDatabaseKey = null;
            this.mBtnRight.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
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
            this.mBtnLeft.DatabaseKey = "TED.Backspace";
            this.mBtnLeft.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnLeft.Hilighted = false;
            this.mBtnLeft.IdentifierForControl = null;
            this.mBtnLeft.Location = new System.Drawing.Point(1591, 969);
            this.mBtnLeft.Name = "mBtnLeft";
            this.mBtnLeft.SecureLogging = false;
            this.mBtnLeft.Size = new System.Drawing.Size(87, 87);
            this.mBtnLeft.StaticContentControl = true;
            this.mBtnLeft.StrecthGraphicsToFit = false;
            this.mBtnLeft.TabIndex = 75;
            this.mBtnLeft.TabStop = false;
            this.mBtnLeft.Text = null;
            this.mBtnLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnLeft.TextAlignLocked = false;
            this.mBtnLeft.TextColorKey = null;
            this.mBtnLeft.TextDatabaseKey = null;
            this.mBtnLeft.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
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
            this.mBtnDown.DatabaseKey = "TED.ArrowDown";
            this.mBtnDown.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
            this.mBtnDown.Hilighted = false;
            this.mBtnDown.IdentifierForControl = null;
            this.mBtnDown.Location = new System.Drawing.Point(1681, 969);
            this.mBtnDown.Name = "mBtnDown";
            this.mBtnDown.SecureLogging = false;
            this.mBtnDown.Size = new System.Drawing.Size(87, 87);
            this.mBtnDown.StaticContentControl = true;
            this.mBtnDown.StrecthGraphicsToFit = false;
            this.mBtnDown.TabIndex = 78;
            this.mBtnDown.TabStop = false;
            this.mBtnDown.Text = null;
            this.mBtnDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnDown.TextAlignLocked = false;
            this.mBtnDown.TextColorKey = null;
            this.mBtnDown.TextDatabaseKey = null;
            this.mBtnDown.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(12)));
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
            this.borderPanel1.Location = new System.Drawing.Point(534, 111);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(491, 480);
            this.borderPanel1.TabIndex = 79;
            // 
            // yourTextLabel
            // 
            this.yourTextLabel.DatabaseKey = "MyGreetings.YourText";
            this.yourTextLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.yourTextLabel.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(10)));
            this.yourTextLabel.ForeColor = System.Drawing.Color.White;
            this.yourTextLabel.IdentifierForControl = null;
            this.yourTextLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.yourTextLabel.Location = new System.Drawing.Point(33, 365);
            this.yourTextLabel.Name = "yourTextLabel";
            this.yourTextLabel.Size = new System.Drawing.Size(469, 24);
            this.yourTextLabel.StaticContentControl = true;
            this.yourTextLabel.TabIndex = 80;
            this.yourTextLabel.Text = "label";
            this.yourTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.yourTextLabel.TextAlignLocked = false;
            this.yourTextLabel.TextColorKey = "Form.SmallButtonLabel";
            this.yourTextLabel.TextDatabaseKey = "MyGreetings.YourText";
            this.yourTextLabel.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(10)));
            this.yourTextLabel.TextMargin = 0;
            this.yourTextLabel.TextOpacity = 255;
            this.yourTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yourTextLabel.TextUseParentText = true;
            this.yourTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _field
            // 
            this._field.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(190)), ((System.Byte)(192)));
            this._field.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._field.Cursor = System.Windows.Forms.Cursors.Default;
            this._field.Enabled = false;
            this._field.Font = new System.Drawing.Font("Arial Unicode MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._field.ForeColor = System.Drawing.Color.Black;
            this._field.Location = new System.Drawing.Point(31, 412);
            this._field.Multiline = true;
            this._field.Name = "_field";
            this._field.Size = new System.Drawing.Size(472, 117);
            this._field.TabIndex = 72;
            this._field.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._field.WordWrap = false;
            // 
            // keyMoreChoices
            // 
            this.keyMoreChoices.BackColor = System.Drawing.Color.Transparent;
            this.keyMoreChoices.Case = KeyCases.original;
            this.keyMoreChoices.DatabaseKey = "Navigate.Previous";
            this.keyMoreChoices.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(25)));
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
            this.keyMoreChoices.Location = new System.Drawing.Point(88, 548);
            this.keyMoreChoices.MyKey = System.Windows.Forms.Keys.None;
            this.keyMoreChoices.Name = "keyMoreChoices";
            this.keyMoreChoices.noShift = true;
            this.keyMoreChoices.SecureLogging = false;
            this.keyMoreChoices.Size = new System.Drawing.Size(179, 55);
            this.keyMoreChoices.StaticContentControl = true;
            this.keyMoreChoices.TabIndex = 70;
            this.keyMoreChoices.TabStop = false;
            this.keyMoreChoices.Text2 = "";
            this.keyMoreChoices.Text3 = "";
            this.keyMoreChoices.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.keyMoreChoices.TextAlignLocked = false;
            this.keyMoreChoices.TextColorKey = "NavigationPanel.ButtonLabel";
            this.keyMoreChoices.TextDatabaseKey = "SCTED_MORE_CHOICES";
            this.keyMoreChoices.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(25)));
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
            this.keyEnterAccept.Case = KeyCases.original;
            this.keyEnterAccept.DatabaseKey = "Navigate.Action.Done";
            this.keyEnterAccept.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(25)));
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
            this.keyEnterAccept.Location = new System.Drawing.Point(269, 548);
            this.keyEnterAccept.MyKey = System.Windows.Forms.Keys.None;
            this.keyEnterAccept.Name = "keyEnterAccept";
            this.keyEnterAccept.noShift = true;
            this.keyEnterAccept.SecureLogging = false;
            this.keyEnterAccept.Size = new System.Drawing.Size(179, 55);
            this.keyEnterAccept.StaticContentControl = true;
            this.keyEnterAccept.TabIndex = 71;
            this.keyEnterAccept.TabStop = false;
            this.keyEnterAccept.Text2 = "";
            this.keyEnterAccept.Text3 = "";
            this.keyEnterAccept.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.keyEnterAccept.TextAlignLocked = false;
            this.keyEnterAccept.TextColorKey = "NavigationPanel.ButtonLabel";
            this.keyEnterAccept.TextDatabaseKey = "SCTED_ACCEPT";
            this.keyEnterAccept.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(25)));
            this.keyEnterAccept.TextMargin = 0;
            this.keyEnterAccept.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.keyEnterAccept.TextOpacity = 255;
            this.keyEnterAccept.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyEnterAccept.TextUseParentText = false;
            this.keyEnterAccept.Trimming = System.Drawing.StringTrimming.Word;
            this.keyEnterAccept.Visible = true;
            this.keyEnterAccept.Click += new System.EventHandler(this.keyEnterAccept_Click);
            // 
            // largePreviewButton
            // 
            this.largePreviewButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.largePreviewButton.Checked = false;
            this.largePreviewButton.DatabaseKey = "TED.LargePreview";
            this.largePreviewButton.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.largePreviewButton.Hilighted = false;
            this.largePreviewButton.IdentifierForControl = null;
            this.largePreviewButton.Location = new System.Drawing.Point(1053, 126);
            this.largePreviewButton.Name = "largePreviewButton";
            this.largePreviewButton.SecureLogging = false;
            this.largePreviewButton.Size = new System.Drawing.Size(191, 153);
            this.largePreviewButton.StaticContentControl = true;
            this.largePreviewButton.TabIndex = 81;
            this.largePreviewButton.Text = "largePreviewButton";
            this.largePreviewButton.TextAlignLocked = false;
            this.largePreviewButton.TextColorKey = "Form.SmallButtonLabel";
            this.largePreviewButton.TextDatabaseKey = "Edit.LargePreviewLabel";
            this.largePreviewButton.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.largePreviewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.largePreviewButton.TextMargin = 0;
            this.largePreviewButton.TextOpacity = 255;
            this.largePreviewButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.largePreviewButton.TextUseParentText = false;
            this.largePreviewButton.Trimming = System.Drawing.StringTrimming.Word;
            this.largePreviewButton.UseVisualStyleBackColor = true;
            this.largePreviewButton.Click += new System.EventHandler(this.largePreviewButton_Click);
            // 
            // mBtnNextColor
            // 
            this.mBtnNextColor.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnNextColor.Checked = false;
            this.mBtnNextColor.DatabaseKey = "Edit.AdjustColor";
            this.mBtnNextColor.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnNextColor.Hilighted = false;
            this.mBtnNextColor.IdentifierForControl = null;
            this.mBtnNextColor.Location = new System.Drawing.Point(1053, 283);
            this.mBtnNextColor.Name = "mBtnNextColor";
            this.mBtnNextColor.SecureLogging = false;
            this.mBtnNextColor.Size = new System.Drawing.Size(191, 153);
            this.mBtnNextColor.StaticContentControl = true;
            this.mBtnNextColor.TabIndex = 82;
            this.mBtnNextColor.Text = "mBtnNextColor";
            this.mBtnNextColor.TextAlignLocked = false;
            this.mBtnNextColor.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnNextColor.TextDatabaseKey = "Edit.ColorLabel";
            this.mBtnNextColor.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnNextColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnNextColor.TextMargin = 0;
            this.mBtnNextColor.TextOpacity = 255;
            this.mBtnNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.TextUseParentText = false;
            this.mBtnNextColor.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.UseVisualStyleBackColor = true;
            this.mBtnNextColor.Click += new System.EventHandler(this.mBtnNextColor_Click);
            // 
            // mBtnPosition
            // 
            this.mBtnPosition.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnPosition.Checked = false;
            this.mBtnPosition.DatabaseKey = "TED.Position";
            this.mBtnPosition.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnPosition.Hilighted = false;
            this.mBtnPosition.IdentifierForControl = null;
            this.mBtnPosition.Location = new System.Drawing.Point(1053, 440);
            this.mBtnPosition.Name = "mBtnPosition";
            this.mBtnPosition.SecureLogging = false;
            this.mBtnPosition.Size = new System.Drawing.Size(191, 153);
            this.mBtnPosition.StaticContentControl = true;
            this.mBtnPosition.TabIndex = 83;
            this.mBtnPosition.Text = "mBtnPosition";
            this.mBtnPosition.TextAlignLocked = false;
            this.mBtnPosition.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnPosition.TextDatabaseKey = "Edit.PositionLabel";
            this.mBtnPosition.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnPosition.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnPosition.TextMargin = 0;
            this.mBtnPosition.TextOpacity = 255;
            this.mBtnPosition.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnPosition.TextUseParentText = false;
            this.mBtnPosition.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnPosition.UseVisualStyleBackColor = true;
            this.mBtnPosition.Click += new System.EventHandler(this.mBtnPosition_Click);
            // 
            // mBtnNextFont
            // 
            this.mBtnNextFont.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnNextFont.Checked = false;
            this.mBtnNextFont.DatabaseKey = "Edit.SelectTextStyle";
            this.mBtnNextFont.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnNextFont.Hilighted = false;
            this.mBtnNextFont.IdentifierForControl = null;
            this.mBtnNextFont.Location = new System.Drawing.Point(1260, 283);
            this.mBtnNextFont.Name = "mBtnNextFont";
            this.mBtnNextFont.SecureLogging = false;
            this.mBtnNextFont.Size = new System.Drawing.Size(191, 153);
            this.mBtnNextFont.StaticContentControl = true;
            this.mBtnNextFont.TabIndex = 84;
            this.mBtnNextFont.Text = "mBtnNextFont";
            this.mBtnNextFont.TextAlignLocked = false;
            this.mBtnNextFont.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnNextFont.TextDatabaseKey = "Edit.StyleLabel";
            this.mBtnNextFont.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnNextFont.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnNextFont.TextMargin = 0;
            this.mBtnNextFont.TextOpacity = 255;
            this.mBtnNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextFont.TextUseParentText = false;
            this.mBtnNextFont.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextFont.UseVisualStyleBackColor = true;
            this.mBtnNextFont.Click += new System.EventHandler(this.mBtnNextFont_Click);
            // 
            // mBtnAlignment
            // 
            this.mBtnAlignment.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnAlignment.Checked = false;
            this.mBtnAlignment.DatabaseKey = "TED.Alignment";
            this.mBtnAlignment.FontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnAlignment.Hilighted = false;
            this.mBtnAlignment.IdentifierForControl = null;
            this.mBtnAlignment.Location = new System.Drawing.Point(1260, 440);
            this.mBtnAlignment.Name = "mBtnAlignment";
            this.mBtnAlignment.SecureLogging = false;
            this.mBtnAlignment.Size = new System.Drawing.Size(191, 153);
            this.mBtnAlignment.StaticContentControl = true;
            this.mBtnAlignment.TabIndex = 85;
            this.mBtnAlignment.Text = "mBtnAlignment";
            this.mBtnAlignment.TextAlignLocked = false;
            this.mBtnAlignment.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnAlignment.TextDatabaseKey = "Edit.AlignmentLabel";
            this.mBtnAlignment.TextFontCategory = (((Velneto.RetailPlatform.Media.TextCategory)(11)));
            this.mBtnAlignment.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnAlignment.TextMargin = 0;
            this.mBtnAlignment.TextOpacity = 255;
            this.mBtnAlignment.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnAlignment.TextUseParentText = false;
            this.mBtnAlignment.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnAlignment.UseVisualStyleBackColor = true;
            this.mBtnAlignment.Click += new System.EventHandler(this.mBtnAlignment_Click);
            // 
            // FormEditAddTextWithPreviewXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.arrowLabel);
            this.Controls.Add(this.mBtnAlignment);
            this.Controls.Add(this.mBtnNextFont);
            this.Controls.Add(this.mBtnPosition);
            this.Controls.Add(this.mBtnNextColor);
            this.Controls.Add(this.yourTextLabel);
            this.Controls.Add(this.largePreviewButton);
            this.Controls.Add(this.mBtnDown);
            this.Controls.Add(this.mBtnUp);
            this.Controls.Add(this.mBtnRight);
            this.Controls.Add(this.mBtnLeft);
            this.Controls.Add(this.keyMoreChoices);
            this.Controls.Add(this.keyEnterAccept);
            this.Controls.Add(this._field);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.textField);
            this.Controls.Add(this.mBtnLarger);
            this.Controls.Add(this.mBtnSmaller);
            this.Controls.Add(this.borderPanel1);
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MessageTextKey = "FormEditAddText.TedMessage";
            this.Name = "FormEditAddTextWithPreviewXL";
            this.Load += new EventHandler(KeyboardDialog_Load);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.mBtnSmaller, 0);
            this.Controls.SetChildIndex(this.mBtnLarger, 0);
            this.Controls.SetChildIndex(this.textField, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this._field, 0);
            this.Controls.SetChildIndex(this.keyEnterAccept, 0);
            this.Controls.SetChildIndex(this.keyMoreChoices, 0);
            this.Controls.SetChildIndex(this.mBtnLeft, 0);
            this.Controls.SetChildIndex(this.mBtnRight, 0);
            this.Controls.SetChildIndex(this.mBtnUp, 0);
            this.Controls.SetChildIndex(this.mBtnDown, 0);
            this.Controls.SetChildIndex(this.largePreviewButton, 0);
            this.Controls.SetChildIndex(this.yourTextLabel, 0);
            this.Controls.SetChildIndex(this.mBtnNextColor, 0);
            this.Controls.SetChildIndex(this.mBtnPosition, 0);
            this.Controls.SetChildIndex(this.mBtnNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnAlignment, 0);
            this.Controls.SetChildIndex(this.arrowLabel, 0);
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

        /// <summary>
        /// Empty hook for derived forms, called in ActivateForm after the view settings reach the
        /// controller and before a new edit starts or an existing caption is parsed.
        /// </summary>
        protected virtual void setupTextField() { }

        protected MockImageButtonEx mBtnUp;
        protected MockImageButtonEx mBtnRight;
        protected MockImageButtonEx mBtnLeft;
        protected MockImageButtonEx mBtnDown;
        protected BorderPanel borderPanel1;
        protected TransparentLabel yourTextLabel;
        protected ImageButtonWithLabel largePreviewButton;
        protected ImageButtonWithLabel mBtnNextColor;
        protected ImageButtonWithLabel mBtnPosition;
        protected ImageButtonWithLabel mBtnNextFont;
        protected ImageButtonWithLabel mBtnAlignment;
        /// <summary>
        /// Multi-line box the keyboard types into; its Lines feed SetNewCaption and the
        /// controller's key handlers.
        /// </summary>
        protected Velneto.PM.Views.Keyboards.CompositionAwareTextBox _field;
        /// <summary>
        /// Shows the rendered caption; clicks and drags on it move the text.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImaViewer previewViewer;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx mBtnLarger;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx mBtnSmaller;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel arrowLabel;
        /// <summary>
        /// Disabled frame drawn around _field.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.BorderPanel textField;
        protected Velneto.PM.Views.Keyboards.KeyButton keyMoreChoices;
        protected Velneto.PM.Views.Keyboards.KeyButton keyEnterAccept;

        #endregion

        /// <summary>
        /// Built once by InitPleaseWait and disposed on the way out, so a later activation builds a
        /// new one.
        /// </summary>
        protected KioskMessageBoxXL _pleaseWaitBox;

        // resources

        private System.ComponentModel.IContainer components;


        // text edit panel children
        private PositionDialogXL _positionPanel;
        /// <summary>
        /// Each side panel stays null until its button is first clicked and goes back to null in
        /// DisposePanels.
        /// </summary>
        private ColorSelectionPanelXL _colorPanel;
        private FontSelectionPanelXL _fontPanel;
        private AlignmentPanelXL _alignmentPanel;
        /// <summary>
        /// On-screen keyboard whose Keystroke events drive KeyboardKeystroke and whose IME state
        /// controls the accept and more-choices keys.
        /// </summary>
        protected IKeyboardControl _keyboard;
        /// <summary>
        /// Passed to the keyboard only where the keyboard is set up, in the constructor and in
        /// KeyboardDialog_Load. At construction it still holds its default false.
        /// </summary>
        private bool _capsLockUpper;
        protected ViewSettings _viewSettings;

        private LoggingHelper _logger;
        /// <summary>
        /// True only while RenderImage is drawing. The size buttons, Done, Cancel and large preview
        /// return early while it is set.
        /// </summary>
        private bool _rendering;

        /// <summary>
        /// Builds the please-wait box once and centers it over the form. With the form at x 0,
        /// width 1920 and a box 400 wide, x is (1920 - 400) / 2 = 760. The position is fixed at
        /// creation, so moving the form later does not recenter the box.
        /// </summary>
        protected void InitPleaseWait()
        {
            if (_pleaseWaitBox == null)
            {
                _pleaseWaitBox = new KioskMessageBoxXL();
                _pleaseWaitBox.MessageDatabaseKey = "Common.PreparingPreview";
                _pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Info";

                _pleaseWaitBox.Owner = this;
                _pleaseWaitBox.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                _pleaseWaitBox.Location = new Point(this.Location.X + (this.Width - _pleaseWaitBox.Width) / 2,
                    this.Location.Y + (this.Height - _pleaseWaitBox.Height) / 2);
            }
        }

        /// <summary>
        /// Does nothing until InitPleaseWait has built the box.
        /// </summary>
        protected void showPleaseWait()
        {
            if (_pleaseWaitBox != null)
            {
                _pleaseWaitBox.Show();
                _pleaseWaitBox.BringToFront();
            }
        }

        /// <summary>
        /// Besides hiding the box, re-enables the form; nothing happens if the box was never built.
        /// </summary>
        protected void hidePleaseWait()
        {
            if (_pleaseWaitBox != null)
            {
                _pleaseWaitBox.SendToBack();
                _pleaseWaitBox.Hide();
                this.Enabled = true;
            }
        }

        #region ITextEditPanel

        /// <summary>
        /// Always false; writes are ignored.
        /// </summary>
        public virtual bool editPanelClosed
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        /// <summary>
        /// This is a call back for TED editpanels when any of their buttons was selected
        /// </summary>
        /// <param name="tag"></param>
        public virtual void anybuttonclicked(string tag)
        {

        }

        /// <summary>
        /// Called by a side panel as it closes; only a tag containing AlignmentPanel resyncs the
        /// text box alignment. A null tag throws inside the try and is only logged.
        /// </summary>
        public virtual void editPanelClosedNamed(string tag)
        {
            try
            {
                if (tag.Contains("AlignmentPanel"))
                {
                    UpdateAlignment();
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error when closing the panel and updating alignment {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Always true regardless of the size limits; the form's own size buttons rely on
        /// UpdateSizeButtons instead.
        /// </summary>
        public virtual bool sizeUpEnabled
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        public virtual bool sizeDownEnabled
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        /// <summary>
        /// Setting the justification from a panel also realigns the text box at once.
        /// </summary>
        public virtual IEditParameter Justification
        {
            get
            {
                return this.MyController.Justification;
            }
            set
            {
                this.MyController.Justification = value;
                UpdateAlignment();
            }
        }

        /// <summary>
        /// These members forward to the controller. The setters of CurrentFont, XLoc, YLoc, MaxX,
        /// MinX, MaxY, MinY and PanAmt are empty, so writes through them have no effect.
        /// </summary>
        public virtual int MaxColorNum
        {
            get
            {
                return this.MyController.MaxColorNum;
            }
        }

        public virtual int MinColorNum
        {
            get
            {
                return this.MyController.MinColorNum;
            }
        }

        public virtual System.Drawing.Color CurrentColor
        {
            get
            {
                return this.MyController.CurrentColor;
            }
            set
            {
                this.MyController.CurrentColor = value;
            }
        }

        public virtual int CurrentColorNum
        {
            get
            {
                return this.MyController.CurrentColorNum;
            }
            set
            {
                this.MyController.CurrentColorNum = value;
            }
        }

        public virtual int MaxFontNum
        {
            get
            {
                return this.MyController.MaxFontNum;
            }
        }

        public virtual int MinFontNum
        {
            get
            {
                return this.MyController.MinFontNum;
            }
        }

        public virtual string CurrentFont
        {
            get
            {
                return this.MyController.CurrentFont;
            }
            set
            {

            }
        }

        public virtual int CurrentFontNum
        {
            get
            {
                return this.MyController.CurrentFontNum;
            }
            set
            {
                this.MyController.CurrentFontNum = value;
            }
        }

        /// <summary>
        /// Write ignored; the location changes only through MoveTo from the preview or the Move
        /// methods.
        /// </summary>
        public virtual double XLoc
        {
            get
            {
                return this.MyController.XLoc;
            }
            set
            {
 
            }
        }

        public virtual double YLoc
        {
            get
            {
                return this.MyController.YLoc;
            }
            set
            {

            }
        }

        public virtual double MaxX
        {
            get
            {
                return this.MyController.MaxX;
            }
            set
            {

            }
        }

        public virtual double MinX
        {
            get
            {
                return this.MyController.MinX;
            }
            set
            {

            }
        }

        public virtual double MaxY
        {
            get
            {
                return this.MyController.MaxY;
            }
            set
            {

            }
        }

        public virtual double MinY
        {
            get
            {
                return this.MyController.MinY;
            }
            set
            {

            }
        }

        public virtual double PanAmt
        {
            get
            {
                return this.MyController.PanAmt;
            }
            set
            {

            }
        }

        /// <summary>
        /// The lowercase location fields are the bounds the move*Enabled getters use when the
        /// controller has no caption.
        /// </summary>
        public virtual double xLocation
        {
            get
            {
                return this.MyController.xLocation;
            }
            set
            {
                this.MyController.xLocation = value;
            }
        }

        public virtual double yLocation
        {
            get
            {
                return this.MyController.yLocation;
            }
            set
            {
                this.MyController.yLocation = value;
            }
        }

        public virtual double maxXLoc
        {
            get
            {
                return this.MyController.maxXLoc;
            }
            set
            {
                this.MyController.maxXLoc = value;
            }
        }

        public virtual double minXLoc
        {
            get
            {
                return this.MyController.minXLoc;
            }
            set
            {
                this.MyController.minXLoc = value;
            }
        }

        public virtual double maxYLoc
        {
            get
            {
                return this.MyController.maxYLoc;
            }
            set
            {
                this.MyController.maxYLoc = value;
            }
        }

        public virtual double minYLoc
        {
            get
            {
                return this.MyController.minYLoc;
            }
            set
            {
                this.MyController.minYLoc = value;
            }
        }

        public virtual System.String Caption
        {
            get
            {
                return this.MyController.Caption;
            }
            set
            {
                this.MyController.Caption = value;
            }
        }

        /// <summary>
        /// Forwarded as is; bounds are checked only by the move*Enabled getters, not here.
        /// </summary>
        public virtual void MoveDown()
        {
            this.MyController.MoveDown();
        }

        public virtual void MoveUp()
        {
            this.MyController.MoveUp();
        }

        public virtual void MoveRight()
        {
            this.MyController.MoveRight();
        }

        public virtual void MoveLeft()
        {
            this.MyController.MoveLeft();
        }

        public System.String CaptionSoFar
        {
            get
            {
                return this.MyController.CaptionSoFar;
            }
            set
            {
                this.MyController.CaptionSoFar = value;
            }   
        }
        public virtual void RotateText()
        {
            this.MyController.RotateText();
        }

        /// <summary>
        /// Kept only on this form and never passed to the controller, unlike Justification.
        /// </summary>
        public virtual TextJustification Justification2
        {
            get; set;
        }

        /// <summary>
        /// Disables moving up once one more step would reach or pass the top bound. YLoc 0.3,
        /// PanAmt 0.2 and MinY 0 give 0.1 &gt; 0, so moving up stays enabled. YLoc 0.2 gives 0
        /// &lt;= 0, so it is disabled. With a null caption the same test uses yLocation and
        /// minYLoc.
        /// </summary>
        public virtual bool moveUpEnabled
        {
            get
            {
                if (MyController.Caption != null)
                {
                    if (this.MyController.YLoc - this.MyController.PanAmt <= this.MyController.MinY)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if ((this.MyController.yLocation - this.MyController.PanAmt <= this.MyController.minYLoc) )
                        return false;
                    else
                        return true;
                }
                
            }
            set
            {

            }
        }

        /// <summary>
        /// Mirror of moveUpEnabled toward the bottom. YLoc 0.7 plus PanAmt 0.2 stays below MaxY 1,
        /// so moving down is enabled; at YLoc 0.8 the sum reaches 1 and it is disabled.
        /// </summary>
        public virtual bool moveDownEnabled
        {
            get
            {
                if (MyController.Caption != null)
                {

                    if (this.MyController.YLoc + this.MyController.PanAmt >= this.MyController.MaxY)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if ((this.MyController.yLocation + this.MyController.PanAmt >= this.MyController.maxYLoc))
                        return false;
                    else
                        return true;
                }
                
            }
            set
            {

            }
        }

        /// <summary>
        /// Same step test on the horizontal axis, using XLoc and MinX, or xLocation and minXLoc
        /// when the caption is null.
        /// </summary>
        public virtual bool moveLeftEnabled
        {
            get
            {
                if (MyController.Caption != null)
                {
                    if (this.MyController.XLoc - this.MyController.PanAmt <= this.MyController.MinX)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (this.MyController.xLocation - this.MyController.PanAmt <= this.MyController.minXLoc)
                        return false;
                    else
                        return true;
                }
            }
            set
            {

            }
        }

        /// <summary>
        /// Same step test toward the right edge, using MaxX, or maxXLoc when the caption is null.
        /// </summary>
        public virtual bool moveRightEnabled
        {
            get
            {
                if (MyController.Caption != null)
                {
                    if (this.MyController.XLoc + this.MyController.PanAmt >= this.MyController.MaxX)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (this.MyController.xLocation + this.MyController.PanAmt >= this.MyController.maxXLoc)
                        return false;
                    else
                        return true;
                }
            }
            set
            {

            }
        }

        /// <summary>
        /// These flags only store what is written; nothing in this class reads them.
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

        #region IKioskActionSettings interface

        /// <summary>
        /// The action button is always shown, with the Done graphic and label.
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

        public System.String ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }
        #endregion

        #region IKioskViewTransition interface
        /// <summary>
        /// Posting ActivateForm to the message queue lets this call return before the controller
        /// work and the first render run.
        /// </summary>
        public override void KioskViewActivated()
        {
            // this makes for quickier display of KioskEdtContainerForm
            BeginInvoke(new MethodInvoker(this.ActivateForm));
        }


        /// <summary>
        /// Order matters here. The controller enters the form and receives the view settings before
        /// a new edit begins or the existing caption is parsed into the box. Alignment, size
        /// buttons, IME keys and preview follow, and RenderImage runs last because it builds the
        /// caption from _field.Lines. The please-wait box covers the whole sequence.
        /// </summary>
        protected virtual void ActivateForm()
        {
            InitPleaseWait();
            showPleaseWait();
            this.MyController.EnteringForm();
            // Only Chinese and Korean hook TextChanged, so IME composition changes re-render
            // through KeyboardKeystroke. Removing before adding keeps a repeated activation from
            // attaching the handler twice.
            if (Languages.Current == "Chinese - Traditional" || Languages.Current == "Chinese - Simplified" || Languages.Current == "Korean")
            {
                // asian languages need to detect when we have asian characters
                _field.TextChanged -= new EventHandler(this.field_textChanged);
                _field.TextChanged += new EventHandler(this.field_textChanged);
                // Calls the load handler directly so a keyboard exists, focus returns to _field
                // and the cursor buttons sit on top.
                KeyboardDialog_Load(this, null); 
            }
            // Clears any rendering flag left from a previous visit so the guarded actions work
            // again.
            _rendering = false;
            _changesMade = false;
            // Without the IME accept key, and outside Korean, the box is read-only, and every text
            // change comes through KeyboardKeystroke and the controller.
            if (!_keyboard.IMEAcceptVisible && Languages.Current != "Korean")
            {
                _field.ReadOnly = true;
            }

            this.MyController.SetViewSettings(_viewSettings);

            setupTextField();

            // A true StartNewTextEdit means a fresh caption: the controller begins editing and the
            // box starts empty with the caret at 0. Otherwise ParseTextLines reloads the existing
            // caption.
            if (this.MyController.StartNewTextEdit == true)
            {
                //We are not in edit mode so we are completely new
                this.MyController.BeginEditing();
                _field.Text = "";
                _field.SelectionStart = 0;
            }
            else
            {
                //we are in edit mode, so lets configure and redisplay TED
                ParseTextLines();
            }
            UpdateAlignment();
            UpdateSizeButtons();
            ConfigureIMEControls();
            ConfigurePreview();
            RenderImage();
            hidePleaseWait();
        }

        /// <summary>
        /// Shows every preview and style control, hides only the font button when a single font
        /// exists, and resets the viewer to its 480-square spot beside the text box.
        /// </summary>
        protected virtual void ConfigurePreview()
        {
            previewViewer.Visible = true;
            arrowLabel.Visible = true;
            mBtnSmaller.Visible = true;
            mBtnLarger.Visible = true;
            mBtnPosition.Visible = true;
            mBtnAlignment.Visible = true;
            mBtnNextColor.Visible = true;
            largePreviewButton.Visible = true;
            // The font button appears only when more than one font exists. MinFontNum 1 and
            // MaxFontNum 1 give 0 and hide it; 1 and 10 give 9 and show it.
            if (this.MyController.MaxFontNum - this.MyController.MinFontNum > 0)
            {
                mBtnNextFont.Visible = true;
            }
            else
            {
                mBtnNextFont.Visible = false;
            }
            largePreviewButton.Visible = true;

            previewViewer.Location = new Point(539, 111);
            previewViewer.Size = new Size(480, 480);
        }

        public override void KioskViewRemoved()
        {
        }

        /// <summary>
        /// On a return to this view it restores read-only mode and reruns the load handler for
        /// focus and button order, without the full ActivateForm sequence.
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

        /// <summary>
        /// The queue manager button is hidden on this form.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// The previous button is labelled as Cancel.
        /// </summary>
        public override string PreviousTextKey
        {
            get
            {
                return "Common.Cancel";
            }
        }

        #endregion

        #region IKioskAction interface

        /// <summary>
        /// Done handler, ignored while a render is in progress. The controller first takes the
        /// final lines. Then the form leaves through the base action, or, with no caption at all,
        /// through NavigateTwo, which ends editing without committing.
        /// </summary>
        public override void HandleAction()
        {
            if (_rendering)
            {
                return;
            }

            // For Chinese and Korean, pending IME text is applied first and the controller takes
            // the lines straight from the box. Other languages let the controller assign the lines
            // it already tracks.
            if ((Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Simplified" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Traditional" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Korean") && _keyboard != null)
            {
                _keyboard.DoIMEAction(IMEActionType.APPLY);
                this.MyController.AssignTextLines2(_field.Lines);
            }
            else
            {
                this.MyController.AssignTextLines();
            }


            // A caption of only spaces is stored as empty before leaving, so it is not kept as
            // visible text.
            if (this.MyController.Caption != null)
            {
                if (this.MyController.AllSpaces(this.MyController.Caption) != true)
                {
                    this.CleanupBeforeLeaving();
                }
                else
                {
                    this.MyController.Caption = "";
                    this.CleanupBeforeLeaving();
                }
            }
            else
            {
                NavigateTwo();
            }

        }

        /// <summary>
        /// Applies pending Chinese or Korean IME text, drops the please-wait box and side panels,
        /// then runs the base action, so nothing owned by this form outlives the navigation.
        /// </summary>
        protected void CleanupBeforeLeaving()
        {

            if (Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Simplified" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Traditional" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Korean")
            {
                if (_keyboard != null)
                {
                    _keyboard.DoIMEAction(IMEActionType.APPLY);
                }
            }

            if (_pleaseWaitBox != null)
            {
                _pleaseWaitBox.Dispose();
                _pleaseWaitBox = null;
            }

            DisposePanels();
            base.HandleAction();
        }

        /// <summary>
        /// Cancel handler, ignored while rendering. It applies pending IME text and releases the
        /// please-wait box and panels like CleanupBeforeLeaving, then runs the base previous
        /// action.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_rendering)
            {
                return;
            }

            if (Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Simplified" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Traditional" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Korean")
            {
                if (_keyboard != null)
                {
                    _keyboard.DoIMEAction(IMEActionType.APPLY);
                }

            }

            if (_pleaseWaitBox != null)
            {
                _pleaseWaitBox.Dispose();
                _pleaseWaitBox = null;
            }

            DisposePanels();
            base.HandlePrevious();
        }

        /// <summary>
        /// When the base confirms going back, the caption is set to null so the edit is dropped.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool ret = base.VerifyPrevious();
            if (ret)
            {
                this.MyController.Caption = null;
            }
            return ret;
        }

        #endregion

        #region Editing Button Event Handlers

        /// <summary>
        /// Ignored while rendering, which also swallows AutoClick repeats that arrive during a
        /// draw. The controller raises the size, the preview is redrawn, and UpdateSizeButtons
        /// disables this button once the maximum is reached. Errors only go to debug output.
        /// </summary>
        public virtual void mBtnLarger_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor cur = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MyController.IncrementSize();
                _changesMade = true;
                RenderImage();
                UpdateSizeButtons();
            }
            catch (Exception excep)
            {
                System.Diagnostics.Debug.WriteLine(excep.Message);
            }
        }

        /// <summary>
        /// Same flow as mBtnLarger_Click toward the minimum size; this button is disabled once the
        /// minimum is reached.
        /// </summary>
        public virtual void mBtnSmaller_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor cur = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MyController.DecrementSize();
                _changesMade = true;
                RenderImage();
                UpdateSizeButtons();
            }
            catch (Exception excep)
            {
                System.Diagnostics.Debug.WriteLine(excep.Message);
            }
        }

        /// <summary>
        /// Builds the color panel on first use at (1480, 89) with the current caption and shows
        /// that same instance on later clicks. The preview is redrawn on every click.
        /// </summary>
        private void mBtnNextColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this._colorPanel == null)
                {
                    this._colorPanel = new ColorSelectionPanelXL(this, this.MyController.Caption, false);
                    this._colorPanel.Owner = this;
                    this._colorPanel.Location = new Point(1480, 89);
                }
                this._colorPanel.Show();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception excep)
            {
                System.Diagnostics.Debug.WriteLine(excep.Message);
            }
        }

        /// <summary>
        /// Same flow as the color button, but the font panel is built from the text box's text, not
        /// the controller caption.
        /// </summary>
        private void mBtnNextFont_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this._fontPanel == null)
                {
                    this._fontPanel = new FontSelectionPanelXL(this, this._field.Text, false);
                    this._fontPanel.Owner = this;
                    this._fontPanel.Location = new Point(1480, 89);
                }
                this._fontPanel.Show();
                this._changesMade = true;
                RenderImage();
            }
            catch (Exception excep)
            {
                System.Diagnostics.Debug.WriteLine(excep.Message);
            }
        }

        /// <summary>
        /// Handles down, move and up for the left button only, so pressing or dragging keeps moving
        /// the text under the pointer. Each event redraws the preview, so a drag renders many
        /// times.
        /// </summary>
        public void previewViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            try
            {
                ImaViewer viewer = (ImaViewer)sender;
                Size size = viewer.Size;
                // The pixel position becomes a fraction of the viewer: x 240 on a 480-wide viewer
                // gives 0.5, the horizontal middle.
                double xperc = (double)e.X / (double)size.Width;
                double yperc = (double)e.Y / (double)size.Height;
                this.MyController.MoveTo(xperc, yperc);
                _changesMade = true;
                RenderImage();
                previewViewer.Invalidate();
                ((ImaViewer)sender).Update();
                ((ImaViewer)sender).Invalidate();
                // Keeps the position panel's buttons in step with the new location when that panel
                // exists.
                if (_positionPanel != null)
                {
                    _positionPanel.UpdateButtons();
                }
            }
            catch (Exception excep)
            {
                System.Diagnostics.Debug.WriteLine(excep.Message);
            }
        }
        /// <summary>
        /// Ignored while rendering. Before navigating, the controller takes the current lines and
        /// records a checkpoint, then pending Chinese or Korean IME text is applied. Unlike Done
        /// and Cancel, it leaves the please-wait box and the side panels in place.
        /// </summary>
        public virtual void largePreviewButton_Click(object sender, System.EventArgs e)
        {
            
            if (_rendering)
            {

                return;
            }
            this.MyController.AssignTextLines();
            this.MyController.CreateCheckpoint();

            if (Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Simplified" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Traditional" ||
                Velneto.RetailPlatform.Media.Languages.Current == "Korean")
            {
                if (_keyboard != null)
                {
                    _keyboard.DoIMEAction(IMEActionType.APPLY);
                }

            }


            this.Navigator.Navigate("LargePreview");
                
        }

        /// <summary>
        /// Maps the controller's justification name to the box alignment; names other than Center,
        /// Right and Left leave it unchanged. A null justification throws, which is caught and
        /// logged. _changesMade is set even when nothing changed.
        /// </summary>
        protected virtual void UpdateAlignment()
        {
            try
            {
                switch (this.MyController.Justification.ToString())
                {
                    case "Center":
                        this._field.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                        break;
                    case "Right":
                        this._field.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                        break;
                    case "Left":
                        this._field.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                        break;
                }
                _changesMade = true;
            }
            catch (Exception excep)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Error Updating Alignment" + excep + excep.StackTrace);
            }

        }

        /// <summary>
        /// Builds the alignment panel once, from the controller's justification cast to
        /// TextJustification (null if it is another type), shows it at (1480, 89) and resyncs the
        /// box alignment.
        /// </summary>
        private void mBtnAlignment_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this._alignmentPanel == null)
                {
                    TextJustification i = this.MyController.Justification as TextJustification;

                    this._alignmentPanel = new AlignmentPanelXL(this, i, false);
                    this._alignmentPanel.Owner = this;
                    this._alignmentPanel.Location = new Point(1480, 89);
                }
                this._alignmentPanel.Show();
                this._changesMade = true;
                UpdateAlignment();
            }
            catch (Exception excep)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Problem displaying the alignment dialog" + excep + excep.StackTrace);
            }
        }

        /// <summary>
        /// Builds the position panel once at (1480, 89) and shows it. No redraw happens here; moves
        /// made later through the panel or the preview trigger their own.
        /// </summary>
        private void mBtnPosition_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this._positionPanel == null)
                {
                    this._positionPanel = new PositionDialogXL(this, false);
                    this._positionPanel.Owner = this;
                    this._positionPanel.Location = new Point(1480, 89);
                }
                this._positionPanel.Show();
                this._changesMade = true;
            }
            catch (Exception excep)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Problem displaying the Position dialog" + excep + excep.StackTrace);
            }
        }

        #endregion
        #region Key Event Handlers
        /// <summary>
        /// The accept and more-choices keys follow the keyboard's IME state; with no keyboard they
        /// keep their current visibility. Both keys opt out of IME handling.
        /// </summary>
        protected void ConfigureIMEControls()
        {
            if (_keyboard != null)
            {
                keyEnterAccept.Visible = _keyboard.IMEAcceptVisible;
            }
            keyEnterAccept.ImeMode = ImeMode.NoControl;

            if (_keyboard != null)
            {
                keyMoreChoices.Visible = _keyboard.IMEMoreChoicesVisible;
            }
            keyMoreChoices.ImeMode = ImeMode.NoControl;
        }

       
        /// <summary>
        /// Loads an existing caption into the box. The controller splits it into text, lines and a
        /// caret index, which are applied to both the box and the controller.
        /// </summary>
        public virtual void ParseTextLines()
        {
            string returnedStr = this.MyController.Caption;

            // A missing caption becomes empty and the box is left as it is.
            if (returnedStr == null)
            {
                this.MyController.Caption = "";
                returnedStr = "";
                return;
            }
            else
            {
                string text;
                string[] parsed;
                int selectionStart;
                this.MyController.ParseTextLines(out text, out parsed, out selectionStart);

                _field.Text = text;
                _field.Lines = parsed;
             
                this._field.SelectionStart = selectionStart;
                // The caret index is stored in both the box and the controller so the next
                // keystroke starts from the same place.
                this.MyController.textBoxSelectionStart = selectionStart;
                this._field.Focus();
            }

        }

        // this is for just IMEs
        private void field_textChanged(object sender, EventArgs e)
        {
            // Turns each TextChanged into an IMEChangedText keystroke, which re-renders the
            // preview.
            KeyboardKeystroke(this,
                    KeyboardControlEventType.IMEChangedText, "");
        }
        #endregion
        /// <summary>
        /// Disables a size button at its limit. CurrentSizeNum 10 with MaxSizeNum 10 disables
        /// Larger. CurrentSizeNum 1 with MinSizeNum 1 disables Smaller. Anything between enables
        /// both.
        /// </summary>
        protected virtual void UpdateSizeButtons()
        {
            if (this.MyController.CurrentSizeNum >= this.MyController.MaxSizeNum)
            {
                this.mBtnLarger.Enabled = false;
            }
            else
            {
                this.mBtnLarger.Enabled = true;
            }
            if (this.MyController.CurrentSizeNum <= this.MyController.MinSizeNum)
            {
                this.mBtnSmaller.Enabled = false;
            }
            else
            {
                this.mBtnSmaller.Enabled = true;
            }
        }


        #region Navigation Methods

        /// <summary>
        /// Ends editing without committing, marks the next visit as a fresh edit and navigates on;
        /// NavigateTwo below does exactly the same.
        /// </summary>
        protected virtual void NavigateOne()
        {
            this.MyController.EndEditing(false);
            this.MyController.StartNewTextEdit = true;
            Navigator.Navigate("continue");

        }

        protected virtual void NavigateTwo()
        {
            this.MyController.EndEditing(false);
            this.MyController.StartNewTextEdit = true;
            Navigator.Navigate("continue");

        }

        /// <summary>
        /// Only when VerifyStartOver returns true: it drops the please-wait box and side panels,
        /// then hands over to the base start-over.
        /// </summary>
        private void startOverButton_Click(object sender, EventArgs e)
        {
            if (VerifyStartOver() == true)
            {
                if (_pleaseWaitBox != null)
                {
                    _pleaseWaitBox.Dispose();
                    _pleaseWaitBox = null;
                }

                DisposePanels();
                HandleStartOver();
            }
        }
        #endregion
        #region Panel Member Management

        /// <summary>
        /// Hides, disposes and nulls each panel that exists, so the next button click builds a
        /// fresh one; a second call finds nothing to do.
        /// </summary>
        private void DisposePanels()
        {
            if (_positionPanel != null)
            {
                _positionPanel.Hide();
                _positionPanel.Dispose();
                _positionPanel = null;
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.Hide();
                _alignmentPanel.Dispose();
                _alignmentPanel = null;
            }
            if (_colorPanel != null)
            {
                _colorPanel.Hide();
                _colorPanel.Dispose();
                _colorPanel = null;
            }
            if (_fontPanel != null)
            {
                _fontPanel.Hide();
                _fontPanel.Dispose();
                _fontPanel = null;
            }

        }
        #endregion

        #region Setting the newely updated object with the text and parameters
        /// <summary>
        /// Joins the lines to render into one caption separated by \n, at most MaxLines of them,
        /// then clears the controller caption. RenderImage hands the result to the controller.
        /// </summary>
        public virtual String SetNewCaption()
        {
            String takeNewCaption = "";
            // With the IME accept key shown, or in Korean, the lines come from the text box;
            // otherwise TempArray1 is used as the controller last filled it.
            if (keyEnterAccept.Visible == true || Velneto.RetailPlatform.Media.Languages.Current == "Korean")
            {
                // Special cases:
                // * paste or typing on keyboard could make more than MaxLines
                // so we limit it here
                if (_field.Lines.Length < 6)
                    MyController.TempArray1 = _field.Lines;
                else
                {
                    // Keeps only the first MaxLines lines, writes them back to the box and moves
                    // the caret to the end: seven pasted lines with MaxLines 6 leave six.
                    MyController.TempArray1 = new string[MyController.MaxLines];
                    for (int i = 0; i < MyController.MaxLines; i++)
                    {
                        MyController.TempArray1[i] = _field.Lines[i];
                    }
                    _field.Lines = MyController.TempArray1;
                    _field.SelectionLength = 0;
                    _field.SelectionStart = _field.Text.Length;
                }

                // put Append the lines together
                if (MyController.TempArray1.Length < MyController.MaxLines)
                {
                    // Joins the non-null lines with \n: lines Hi and there give Hi\nthere.
                    for (int i = 0; i < MyController.TempArray1.Length; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0)
                            {
                                takeNewCaption = takeNewCaption + "\n" + MyController.TempArray1[i].ToString();
                            }
                            else
                            {
                                takeNewCaption = takeNewCaption + MyController.TempArray1[i].ToString();
                            }
                        }
                    }
                }


                else
                {
                    for (int i = 0; i < MyController.MaxLines; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0)
                            {
                                takeNewCaption = takeNewCaption + "\n" + MyController.TempArray1[i].ToString();
                            }
                            else
                            {
                                takeNewCaption = takeNewCaption + MyController.TempArray1[i].ToString();
                            }
                        }
                    }
                }

                // The caption is cleared after every build; the joined text reaches the controller
                // through CaptionSoFar and PreviewString instead.
                this.MyController.Caption = "";
            }
            else
            {
                // Put the lines together
                if (MyController.TempArray1.Length < MyController.MaxLines)
                {
                    for (int i = 0; i < MyController.TempArray1.Length; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0)
                            {
                                takeNewCaption = takeNewCaption + "\n" + MyController.TempArray1[i].ToString();
                            }
                            else
                            {
                                takeNewCaption = takeNewCaption + MyController.TempArray1[i].ToString();
                            }
                        }
                    }
                }


                else
                {
                    for (int i = 0; i < MyController.MaxLines; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            if (i > 0)
                            {
                                takeNewCaption = takeNewCaption + "\n" + MyController.TempArray1[i].ToString();
                            }
                            else
                            {
                                takeNewCaption = takeNewCaption + MyController.TempArray1[i].ToString();
                            }
                        }
                    }
                }
                this.MyController.Caption = "";
            }

            return takeNewCaption;
        }
        #endregion

        #region Render Image Methods

        /// <summary>
        /// Redraws the preview. It rebuilds the caption, gets a blank preview sized to the viewer,
        /// draws the text on it, lets the controller predict coordinates, and shows the result. The
        /// temporary images are disposed afterwards, and errors are only logged.
        /// </summary>
        public virtual void RenderImage()
        {
            // SetNewCaption runs even when a render is already in progress, so trimming the box
            // and clearing the caption still happen on re-entry.
            String takeNewCaption = SetNewCaption(); 

            if (_rendering)
            {
                return;
            }

            try
            {
                #region preview
                _rendering = true;
                // Asks for a square preview as large as the longer viewer side: 480 by 480 asks
                // for 480.
                int maxDimension = previewViewer.Width > previewViewer.Height ? previewViewer.Width : previewViewer.Height;

                System.Drawing.Image preview = this.MyController.GetPreviewImage(maxDimension);
                // CaptionSoFar receives the joined text only when the controller's caption is
                // non-null.
                if (this.MyController.Caption != null)
                {
                    this.MyController.CaptionSoFar = takeNewCaption;
                }
               
                System.Drawing.Image renderedImage = MyController.PreviewString(takeNewCaption, (System.Drawing.Bitmap)preview);

                // Receives the same text and the preview's pixel size that PreviewString just drew
                // with.
                MyController.PredictCoordinates(takeNewCaption, preview.Width, preview.Height);
                
                SetRenderedImageInViewer(renderedImage);
                // dispose all temporary rendered images

                if (renderedImage != null)
                {
                    // Both images are disposed right after the rendered one is handed to the
                    // viewer.
                    renderedImage.Dispose();
                    renderedImage = null;
                }

                if (preview != null)
                {
                    preview.Dispose();
                    preview = null;
                }

                #endregion
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred in FormEditAddTextNoKeyboard.RenderImage() : {0}.", ex + ex.StackTrace);
            }

            // Reset after the try and catch, so a failed draw does not leave the guarded buttons
            // blocked.
            _rendering = false;

        }

        /// <summary>
        /// RenderImage disposes img as soon as this returns.
        /// </summary>
        public virtual void SetRenderedImageInViewer(Image img)
        {
            // give GC a chance to pick off all Window's references
            previewViewer.PreRenderedImageSource = null;
            previewViewer.PreRenderedImageSource = img;
        }
        #endregion

        #region Key Board Code

        /// <summary>
        /// Only builds and wires a keyboard when none exists; the normal constructor already made
        /// one, so usually only the focus and button-order steps run.
        /// </summary>
        protected virtual void KeyboardDialog_Load(object sender, EventArgs e)
        {
            if (_keyboard == null)
            {
                _keyboard = KeyboardControlHelperXL.GetKeyboardControl();
                GuiUtils.PreloadTransparentControlGraphics((Control)_keyboard);
                ((Control)_keyboard).ImeMode = ImeMode.NoControl;
                ((Control)_keyboard).Location = new Point(20, 612);
                _field.Enabled = true;
                _keyboard.FocusControl = _field;
                _keyboard.setCapslockToUpper(_capsLockUpper);
                // Removing before adding prevents a second Keystroke subscription.
                _keyboard.Keystroke -= new KeyboardControlEvent(KeyboardKeystroke);
                _keyboard.Keystroke += new KeyboardControlEvent(KeyboardKeystroke);

                // Korean and the two Chinese variants get a named 14-point font; other languages
                // get the same bold font InitializeComponent set.
                switch (Velneto.RetailPlatform.Media.Languages.Current)
                {
                    case "Korean":
                        _field.Font = new System.Drawing.Font("gulim", 14F);
                        break;
                    case "Chinese - Simplified":
                        _field.Font = new System.Drawing.Font("simsun", 14F);
                        break;
                    case "Chinese - Traditional":
                        _field.Font = new System.Drawing.Font("mingliu", 14F);
                        break;
                    default:
                        _field.Font = new System.Drawing.Font("Arial Unicode MS", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                        break;
                } //end switch
            }
            SetButtonStates();
            BringForwardCursorButtons();
        }

        /// <summary>
        /// Central keystroke handler for the keyboard, the cursor buttons and IME text changes. It
        /// routes each event type to a controller method that returns the new lines or caret. It
        /// then syncs the caret, refocuses the box and redraws the preview.
        /// </summary>
        public virtual void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, string data)
        {
            MyController.OldData = "";
            MyController.FirstHalf = "";
            MyController.LastHalf = "";
            string[] lines = _field.Lines;

            // In controller-managed mode (no IME accept key, not Korean), the controller first
            // measures the text and caret. The current lines are also joined into OldData with
            // NewLine wherever TempArray1 has an entry.
            if ((this.keyEnterAccept.Visible == false) && Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                MyController.ComputeLength(_field.Text, _field.Lines);
                MyController.CaratLocation(_field.Lines, _field.SelectionStart, _field.Text);
                if (_field.Text.Length > 0)
                {
                    MyController.OldData = _field.Lines[0];
                    for (int i = 1; i < MyController.TempArray1.Length; i++)
                    {
                        if (MyController.TempArray1[i] != null)
                        {
                            MyController.OldData = MyController.OldData + System.Environment.NewLine + _field.Lines[i];
                        }
                    }
                }
                SetButtonStates();
            }

            int newSelectionStart;
            switch (eventType)
            {
                case KeyboardControlEventType.ArrowLeft:
                    try
                    {
                        if (!this.ImeMode.Equals(true))
                        {
                            MyController.ArrowLeft();
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowLeft" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.ArrowRight:
                    try
                    {
                        MyController.ArrowRight(_field.Text, lines);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowRight" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.ArrowUp:
                    try
                    {
                        MyController.ArrowUp(lines);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowUp" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.ArrowDown:
                    try
                    {
                        MyController.ArrowDown(lines);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.ArrowDown" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.IMEStateChanged:
                    ConfigureIMEControls();
                    break;
                case KeyboardControlEventType.IMEChangedText:
                    try
                    {
                        RenderImage();
                        if (Velneto.RetailPlatform.Media.Languages.Current != "Korean")
                        {
                            MyController.CaptionSoFar = _field.Text;
                            if (MyController.CaptionSoFar != "")
                            {
                                RenderImage();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.IMEChangedText" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.Backspace:
                    try
                    {
                        // The controller returns the edited lines; clearing Text before assigning
                        // Lines replaces the whole content.
                        MyController.BackSpace(_field.Text, _field.Lines, out lines, _field.SelectionStart, data);
                        _field.Text = "";
                        _field.Lines = lines;
                        _field.Invalidate();
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Backspace" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.Key:
                    try
                    {
                        MyController.Key(_field.Text, _field.Lines, out lines, _field.SelectionStart, keyEnterAccept.Visible, out newSelectionStart, data);
                        // A value of -1 from the controller means the caret stays where it is.
                        if (newSelectionStart != -1)
                        {
                            _field.SelectionStart = newSelectionStart;
                        }
                        _field.Lines = lines;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Key" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.Space:
                    try
                    {
                        MyController.Space(_field.Text, _field.Lines, out lines, _field.SelectionStart, data);
                        _field.Lines = lines;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Space" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.Tab:
                    try
                    {
                        MyController.Tab(_field.Text, _field.Lines, out lines, _field.SelectionStart, data);
                        _field.Lines = lines;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Space" + ex.Message + ex.StackTrace);
                    }
                    break;
                case KeyboardControlEventType.Return:
                    try
                    {
                        MyController.Return(_field.Text, _field.Lines, out lines);
                        _field.Lines = lines;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormEditAddTextWithPreview: case KeyboardControlEventType.Return" + ex.Message + ex.StackTrace);
                    }
                    break;
                // Shift alone changes nothing but still goes through the caret sync and redraw
                // below.
                case KeyboardControlEventType.Shift:
                    break;
                default:
                    // Any other event type throws out of the handler, whereas errors inside each
                    // case are only logged.
                    throw new Exception("Unknown KeyboardControlEventType: " + eventType.ToString());
            }

            // In controller-managed mode the box takes its caret from the controller; in IME mode
            // the controller records the box's caret instead.
            if ((this.keyEnterAccept.Visible == false) && Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                _field.SelectionStart = MyController.textBoxSelectionStart;
            }
            else
            {
                MyController.textBoxSelectionStart = _field.SelectionStart;
            }
            // Every handled keystroke ends by scrolling to the caret, refocusing the box and
            // redrawing the preview.
            _field.ScrollToCaret();
            SetButtonStates();
            RenderImage();
        }

        /// <summary>
        /// In controller-managed mode the button goes through KeyboardKeystroke as an arrow event.
        /// With the IME accept key shown, or in Korean, the controller simulates the Up key so the
        /// IME sees it. The same split applies to the other three cursor buttons.
        /// </summary>
        private void mBtnUp_click(object sender, EventArgs e)
        {
            if ((this.keyEnterAccept.Visible == false) && Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowUp, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_UP);
            }

            
            _field.ScrollToCaret();
        }
        private void mBtnDown_click(object sender, EventArgs e)
        {
            if ((this.keyEnterAccept.Visible == false) && Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowDown, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_DOWN);
            }
            _field.ScrollToCaret();
        }
        private void mBtnLeft_click(object sender, EventArgs e)
        {
            if ((this.keyEnterAccept.Visible == false) && Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowLeft, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_LEFT);
            }
            _field.ScrollToCaret();

        }
        private void mBtnRight_click(object sender, EventArgs e)
        {
            if ((this.keyEnterAccept.Visible == false) && Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                KeyboardKeystroke(this, KeyboardControlEventType.ArrowRight, "");
            }
            else
            {
                MyController.simulateKeyPress(VK_RIGHT);
            }
            _field.ScrollToCaret();
        }
        /// <summary>
        /// Re-renders through an IMEChangedText event first, then, outside Korean, simulates Enter.
        /// </summary>
        private void keyEnterAccept_Click(object sender, EventArgs e)
        {
            KeyboardKeystroke(this, Velneto.PM.Views.Keyboards.KeyboardControlEventType.IMEChangedText, "");

            if (Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                MyController.simulateKeyPress(VK_RETURN1); //The 'Enter' key 
            }
        }

        /// <summary>
        /// Simplified Chinese takes the next candidate page with the Right key; the other IME
        /// languages use Down.
        /// </summary>
        private void keyMoreChoices_Click(object sender, EventArgs e)
        {
            if (Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Simplified")
            {
                MyController.simulateKeyPress(VK_RIGHT); 
            }
            else
            {
                MyController.simulateKeyPress(VK_DOWN);
            }
        }

        /// <summary>
        /// Only stored here; a new value reaches the keyboard the next time KeyboardDialog_Load
        /// builds one.
        /// </summary>
        public bool CapslockUpper
        {
            get
            {
                return this._capsLockUpper;
            }
            set
            {
                this._capsLockUpper = value;
            }
        }

        /// <summary>
        /// Only refocuses the text box so the keyboard keeps typing into it.
        /// </summary>
        private void SetButtonStates()
        {
             _field.Focus();      
        }

        /// <summary>
        /// Called after the keyboard is added so the cursor buttons stay above it in z-order.
        /// </summary>
        protected virtual void BringForwardCursorButtons()
        {
            mBtnUp.BringToFront();
            mBtnDown.BringToFront();
            mBtnLeft.BringToFront();
            mBtnRight.BringToFront();         
        }

        #endregion
    }
}
