/*
 * Lets a kiosk user place and style caption text on an image preview with on-screen buttons
 * instead of a keyboard. Each button handler calls one IController method, sets _changesMade,
 * redraws the preview through RenderImage, and then reads the controller's bounds again to decide
 * which buttons stay enabled. The _rendering flag is shared by RenderImage and most handlers, so
 * presses that arrive while a preview is being built are ignored. KioskViewActivated must run when
 * the view is shown: it resets the flags, passes the view settings to the controller and sets the
 * first button states. The ITextEditPanel and enable-state members pass through to the same
 * controller, so the modal color and font panels work on the same state as the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit {
    /// <summary>
    /// Kiosk form for adjusting the size, position, rotation, justification, color and font of
    /// caption text, with a live preview. It keeps almost no text state of its own: size, location,
    /// bounds, justification, color and font all belong to the IController that MyController
    /// returns.
    /// </summary>
    public class FormEditAddTextNoKeyboard : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition, ITextEditPanel {

        private const int MaxCharacters = 40;

        private IMediaSupport _mm = MediaSupport.Instance;

        private ImageBox previewBackground;
        private ImaViewer previewViewer;
        private ImageButton mBtnLeft;
        private ImageButton mBtnRight;
        private ImageButton mBtnUp;
        private ImageButton mBtnDown;
        private ImageButton mBtnRotateText;
        private TransparentLabel mLblRotate;
        private TransparentLabel mLblAddText;
        private TransparentLabel mLblBigger;
        private TransparentLabel mLblSmaller;
        private ImageButton mBtnLarger;
        private ImageButton mBtnSmaller;
        private TransparentLabel mLblNextFont;
        private ImageButton mBtnNextFont;
        private ImageButton mBtnNextColor;
        private TransparentLabel mLblNextColor;
        private ImageBox editPlatform;
        private TransparentLabel textSizeLabel;
        private ImageButton mBtnChangeText;
        private System.ComponentModel.Container components = null;
        private ImageButton saveButton;
        private ImageBox navigationBackground;
        private ImageBox yellowReflect;
        private TransparentLabel previousLabel;
        private ImageButton previousButton;
        private ImageBox blueReflection1;
        private TransparentLabel saveLabel;
        private DummyController _dummy;

        LoggingHelper _logger;

        private ColorSelectionPanel _colorPanel;
        private TransparentLabel transparentLabel1;
        private ImageButton previousJustifyBtn;
        private ImageButton nextJustifyBtn;
        private TextField justificationValue;
        /// <summary>
        /// True while RenderImage is building a preview; handlers check it first so auto-repeating
        /// buttons cannot start a second render on top of one in progress.
        /// </summary>
        private bool _rendering;
        /// <summary>
        /// Suffixes for the justification resource keys, in display order left, center, right;
        /// UpdateJustificationButtons picks one by the controller's justification value.
        /// </summary>
        private string[] _justficationValues;

        /// <summary>
        /// Kept from the constructor so KioskViewActivated can pass it to the controller each time
        /// the view is shown.
        /// </summary>
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings;

        public FormEditAddTextNoKeyboard(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings) {
            InitializeComponent();
            _logger = new LoggingHelper("FormEditAddTextNoKeyboard");
            _justficationValues = new string[] { "left", "center", "right" };
            _viewSettings = viewSettings;
        }

        /// <summary>
        /// In debug mode with no controller attached, one DummyController is created lazily and
        /// reused on later calls. Otherwise base.Controller is cast with as, so a controller that
        /// does not implement IController comes back as null. A null controller outside debug mode
        /// is also returned as null.
        /// </summary>
        private IController MyController {
            get {
                if ((this.Controller == null) && base.DebugMode) {
                    if (_dummy == null) {
                        _dummy = new DummyController(null);
                    }
                    return _dummy as IController;
                }
                else {
                    return base.Controller as IController;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The save button's Click runs mBtnChangeText_Click, so it finishes the
        /// edit through HandleAction. The preview's MouseMove is wired to the MouseUp handler, so
        /// dragging with the left button held moves the text continuously. The pan and size buttons
        /// auto-click 10 times a second through their Click handlers, so holding one repeats the
        /// step. Each SetChildIndex(…, 0) brings that control to the front, so the later calls win:
        /// nextJustifyBtn ends up frontmost and navigationBackground furthest back, and each
        /// background sits behind the controls drawn on it.
        /// </summary>
        private void InitializeComponent() {
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.mBtnLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnRotateText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mLblRotate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mLblAddText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnChangeText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mLblBigger = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mLblSmaller = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnLarger = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnSmaller = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mLblNextFont = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnNextFont = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnNextColor = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mLblNextColor = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.textSizeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousJustifyBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.nextJustifyBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.justificationValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(745, 84);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 24;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 255;
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.mBtnChangeText_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ItemText;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.Location = new System.Drawing.Point(746, 191);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.TabIndex = 25;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ItemText;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormEditAddText.NavPanelShort";
            this.navigationBackground.Location = new System.Drawing.Point(429, 149);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 294);
            this.navigationBackground.TabIndex = 32;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(750, 186);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 33;
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "Common.Cancel";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.Location = new System.Drawing.Point(884, 178);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.TabIndex = 35;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "Common.Cancel";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = 255;
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.previousButton.DatabaseKey = "Common.SmallRedCancel";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(901, 100);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 34;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = 255;
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.mBtnPrevious_Click);
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallYellowReflection";
            this.blueReflection1.Location = new System.Drawing.Point(905, 173);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 36;
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.TabIndex = 4;
            // 
            // previewViewer
            // 
            this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(36, 98);
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Size = new System.Drawing.Size(644, 644);
            this.previewViewer.TabIndex = 5;
            this.previewViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            // 
            // mBtnLeft
            // 
            this.mBtnLeft.AutoClickEnabled = true;
            this.mBtnLeft.AutoClicksPerSecond = 10F;
            this.mBtnLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
            this.mBtnLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnLeft.Hilighted = false;
            this.mBtnLeft.IdentifierForControl = null;
            this.mBtnLeft.Location = new System.Drawing.Point(720, 582);
            this.mBtnLeft.Name = "mBtnLeft";
            this.mBtnLeft.Size = new System.Drawing.Size(53, 76);
            this.mBtnLeft.StaticContentControl = true;
            this.mBtnLeft.TabIndex = 6;
            this.mBtnLeft.Text = null;
            this.mBtnLeft.TextAlignLocked = false;
            this.mBtnLeft.TextColorKey = null;
            this.mBtnLeft.TextDatabaseKey = null;
            this.mBtnLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnLeft.TextMargin = 0;
            this.mBtnLeft.TextOpacity = 255;
            this.mBtnLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnLeft.TextUseParentText = false;
            this.mBtnLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnLeft.Click += new System.EventHandler(this.mBtnLeft_Click);
            this.mBtnLeft.AutoClick += new System.EventHandler(this.mBtnLeft_Click);
            // 
            // mBtnRight
            // 
            this.mBtnRight.AutoClickEnabled = true;
            this.mBtnRight.AutoClicksPerSecond = 10F;
            this.mBtnRight.DatabaseKey = "FormEditZoomCrop.PanRight";
            this.mBtnRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnRight.Hilighted = false;
            this.mBtnRight.IdentifierForControl = null;
            this.mBtnRight.Location = new System.Drawing.Point(847, 582);
            this.mBtnRight.Name = "mBtnRight";
            this.mBtnRight.Size = new System.Drawing.Size(53, 76);
            this.mBtnRight.StaticContentControl = true;
            this.mBtnRight.TabIndex = 7;
            this.mBtnRight.Text = null;
            this.mBtnRight.TextAlignLocked = false;
            this.mBtnRight.TextColorKey = null;
            this.mBtnRight.TextDatabaseKey = null;
            this.mBtnRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnRight.TextMargin = 0;
            this.mBtnRight.TextOpacity = 255;
            this.mBtnRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnRight.TextUseParentText = false;
            this.mBtnRight.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnRight.Click += new System.EventHandler(this.mBtnRight_Click);
            this.mBtnRight.AutoClick += new System.EventHandler(this.mBtnRight_Click);
            // 
            // mBtnUp
            // 
            this.mBtnUp.AutoClickEnabled = true;
            this.mBtnUp.AutoClicksPerSecond = 10F;
            this.mBtnUp.DatabaseKey = "FormEditZoomCrop.PanUp";
            this.mBtnUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnUp.Hilighted = false;
            this.mBtnUp.IdentifierForControl = null;
            this.mBtnUp.Location = new System.Drawing.Point(772, 530);
            this.mBtnUp.Name = "mBtnUp";
            this.mBtnUp.Size = new System.Drawing.Size(76, 53);
            this.mBtnUp.StaticContentControl = true;
            this.mBtnUp.TabIndex = 8;
            this.mBtnUp.Text = null;
            this.mBtnUp.TextAlignLocked = false;
            this.mBtnUp.TextColorKey = null;
            this.mBtnUp.TextDatabaseKey = null;
            this.mBtnUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnUp.TextMargin = 0;
            this.mBtnUp.TextOpacity = 255;
            this.mBtnUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnUp.TextUseParentText = false;
            this.mBtnUp.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnUp.Click += new System.EventHandler(this.mBtnUp_Click);
            this.mBtnUp.AutoClick += new System.EventHandler(this.mBtnUp_Click);
            // 
            // mBtnDown
            // 
            this.mBtnDown.AutoClickEnabled = true;
            this.mBtnDown.AutoClicksPerSecond = 10F;
            this.mBtnDown.DatabaseKey = "FormEditZoomCrop.PanDown";
            this.mBtnDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnDown.Hilighted = false;
            this.mBtnDown.IdentifierForControl = null;
            this.mBtnDown.Location = new System.Drawing.Point(772, 657);
            this.mBtnDown.Name = "mBtnDown";
            this.mBtnDown.Size = new System.Drawing.Size(76, 53);
            this.mBtnDown.StaticContentControl = true;
            this.mBtnDown.TabIndex = 9;
            this.mBtnDown.Text = null;
            this.mBtnDown.TextAlignLocked = false;
            this.mBtnDown.TextColorKey = null;
            this.mBtnDown.TextDatabaseKey = null;
            this.mBtnDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnDown.TextMargin = 0;
            this.mBtnDown.TextOpacity = 255;
            this.mBtnDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnDown.TextUseParentText = false;
            this.mBtnDown.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnDown.Click += new System.EventHandler(this.mBtnDown_Click);
            this.mBtnDown.AutoClick += new System.EventHandler(this.mBtnDown_Click);
            // 
            // mBtnRotateText
            // 
            this.mBtnRotateText.DatabaseKey = "Edit.RotateText";
            this.mBtnRotateText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnRotateText.Hilighted = false;
            this.mBtnRotateText.IdentifierForControl = null;
            this.mBtnRotateText.Location = new System.Drawing.Point(915, 498);
            this.mBtnRotateText.Name = "mBtnRotateText";
            this.mBtnRotateText.Size = new System.Drawing.Size(75, 75);
            this.mBtnRotateText.StaticContentControl = true;
            this.mBtnRotateText.TabIndex = 11;
            this.mBtnRotateText.Text = null;
            this.mBtnRotateText.TextAlignLocked = false;
            this.mBtnRotateText.TextColorKey = null;
            this.mBtnRotateText.TextDatabaseKey = null;
            this.mBtnRotateText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnRotateText.TextMargin = 0;
            this.mBtnRotateText.TextOpacity = 255;
            this.mBtnRotateText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnRotateText.TextUseParentText = false;
            this.mBtnRotateText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnRotateText.Click += new System.EventHandler(this.mBtnRotateText_Click);
            // 
            // mLblRotate
            // 
            this.mLblRotate.DatabaseKey = "Edit.RotateText";
            this.mLblRotate.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblRotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblRotate.ForeColor = System.Drawing.Color.White;
            this.mLblRotate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblRotate.Location = new System.Drawing.Point(904, 576);
            this.mLblRotate.Name = "mLblRotate";
            this.mLblRotate.Size = new System.Drawing.Size(96, 48);
            this.mLblRotate.TabIndex = 12;
            this.mLblRotate.Text = "label";
            this.mLblRotate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblRotate.TextAlignLocked = false;
            this.mLblRotate.TextColorKey = null;
            this.mLblRotate.TextDatabaseKey = "Edit.RotateText";
            this.mLblRotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblRotate.TextMargin = 0;
            this.mLblRotate.TextOpacity = 255;
            this.mLblRotate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblRotate.TextUseParentText = true;
            this.mLblRotate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mLblAddText
            // 
            this.mLblAddText.DatabaseKey = "Edit.ChangeText";
            this.mLblAddText.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblAddText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblAddText.ForeColor = System.Drawing.Color.White;
            this.mLblAddText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblAddText.Location = new System.Drawing.Point(888, 704);
            this.mLblAddText.Name = "mLblAddText";
            this.mLblAddText.Size = new System.Drawing.Size(127, 48);
            this.mLblAddText.TabIndex = 13;
            this.mLblAddText.Text = "label";
            this.mLblAddText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblAddText.TextAlignLocked = false;
            this.mLblAddText.TextColorKey = null;
            this.mLblAddText.TextDatabaseKey = "Edit.ChangeText";
            this.mLblAddText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblAddText.TextMargin = 0;
            this.mLblAddText.TextOpacity = 255;
            this.mLblAddText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblAddText.TextUseParentText = true;
            this.mLblAddText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnChangeText
            // 
            this.mBtnChangeText.DatabaseKey = "Edit.ChangeText";
            this.mBtnChangeText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnChangeText.Hilighted = false;
            this.mBtnChangeText.IdentifierForControl = null;
            this.mBtnChangeText.Location = new System.Drawing.Point(915, 626);
            this.mBtnChangeText.Name = "mBtnChangeText";
            this.mBtnChangeText.Size = new System.Drawing.Size(75, 75);
            this.mBtnChangeText.StaticContentControl = true;
            this.mBtnChangeText.TabIndex = 10;
            this.mBtnChangeText.Text = null;
            this.mBtnChangeText.TextAlignLocked = false;
            this.mBtnChangeText.TextColorKey = null;
            this.mBtnChangeText.TextDatabaseKey = null;
            this.mBtnChangeText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnChangeText.TextMargin = 0;
            this.mBtnChangeText.TextOpacity = 255;
            this.mBtnChangeText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnChangeText.TextUseParentText = false;
            this.mBtnChangeText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnChangeText.Click += new System.EventHandler(this.mBtnChangeText_Click);
            // 
            // mLblBigger
            // 
            this.mLblBigger.DatabaseKey = "Edit.TextLarger";
            this.mLblBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblBigger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblBigger.ForeColor = System.Drawing.Color.White;
            this.mLblBigger.Location = new System.Drawing.Point(800, 272);
            this.mLblBigger.Name = "mLblBigger";
            this.mLblBigger.Size = new System.Drawing.Size(191, 24);
            this.mLblBigger.TabIndex = 17;
            this.mLblBigger.Text = "label";
            this.mLblBigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblBigger.TextAlignLocked = false;
            this.mLblBigger.TextColorKey = null;
            this.mLblBigger.TextDatabaseKey = "Edit.TextLarger";
            this.mLblBigger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblBigger.TextMargin = 0;
            this.mLblBigger.TextOpacity = 255;
            this.mLblBigger.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblBigger.TextUseParentText = true;
            this.mLblBigger.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mLblSmaller
            // 
            this.mLblSmaller.DatabaseKey = "Edit.TextSmaller";
            this.mLblSmaller.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblSmaller.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblSmaller.ForeColor = System.Drawing.Color.White;
            this.mLblSmaller.Location = new System.Drawing.Point(800, 321);
            this.mLblSmaller.Name = "mLblSmaller";
            this.mLblSmaller.Size = new System.Drawing.Size(192, 24);
            this.mLblSmaller.TabIndex = 18;
            this.mLblSmaller.Text = "label";
            this.mLblSmaller.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblSmaller.TextAlignLocked = false;
            this.mLblSmaller.TextColorKey = null;
            this.mLblSmaller.TextDatabaseKey = "Edit.TextSmaller";
            this.mLblSmaller.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblSmaller.TextMargin = 0;
            this.mLblSmaller.TextOpacity = 255;
            this.mLblSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblSmaller.TextUseParentText = true;
            this.mLblSmaller.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnLarger
            // 
            this.mBtnLarger.AutoClickEnabled = true;
            this.mBtnLarger.AutoClicksPerSecond = 10F;
            this.mBtnLarger.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnLarger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnLarger.Hilighted = false;
            this.mBtnLarger.IdentifierForControl = null;
            this.mBtnLarger.Location = new System.Drawing.Point(722, 264);
            this.mBtnLarger.Name = "mBtnLarger";
            this.mBtnLarger.Size = new System.Drawing.Size(75, 43);
            this.mBtnLarger.StaticContentControl = true;
            this.mBtnLarger.TabIndex = 19;
            this.mBtnLarger.Text = null;
            this.mBtnLarger.TextAlignLocked = false;
            this.mBtnLarger.TextColorKey = null;
            this.mBtnLarger.TextDatabaseKey = null;
            this.mBtnLarger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnLarger.TextMargin = 0;
            this.mBtnLarger.TextOpacity = 255;
            this.mBtnLarger.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnLarger.TextUseParentText = false;
            this.mBtnLarger.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnLarger.Click += new System.EventHandler(this.mBtnLarger_Click);
            this.mBtnLarger.AutoClick += new System.EventHandler(this.mBtnLarger_Click);
            // 
            // mBtnSmaller
            // 
            this.mBtnSmaller.AutoClickEnabled = true;
            this.mBtnSmaller.AutoClicksPerSecond = 10F;
            this.mBtnSmaller.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnSmaller.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnSmaller.Hilighted = false;
            this.mBtnSmaller.IdentifierForControl = null;
            this.mBtnSmaller.Location = new System.Drawing.Point(722, 310);
            this.mBtnSmaller.Name = "mBtnSmaller";
            this.mBtnSmaller.Size = new System.Drawing.Size(75, 43);
            this.mBtnSmaller.StaticContentControl = true;
            this.mBtnSmaller.TabIndex = 20;
            this.mBtnSmaller.Text = null;
            this.mBtnSmaller.TextAlignLocked = false;
            this.mBtnSmaller.TextColorKey = null;
            this.mBtnSmaller.TextDatabaseKey = null;
            this.mBtnSmaller.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnSmaller.TextMargin = 0;
            this.mBtnSmaller.TextOpacity = 255;
            this.mBtnSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.TextUseParentText = false;
            this.mBtnSmaller.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.Click += new System.EventHandler(this.mBtnSmaller_Click);
            this.mBtnSmaller.AutoClick += new System.EventHandler(this.mBtnSmaller_Click);
            // 
            // mLblNextFont
            // 
            this.mLblNextFont.DatabaseKey = "Edit.SelectStyle";
            this.mLblNextFont.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblNextFont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblNextFont.ForeColor = System.Drawing.Color.White;
            this.mLblNextFont.Location = new System.Drawing.Point(872, 456);
            this.mLblNextFont.Name = "mLblNextFont";
            this.mLblNextFont.Size = new System.Drawing.Size(136, 44);
            this.mLblNextFont.TabIndex = 21;
            this.mLblNextFont.Text = "label";
            this.mLblNextFont.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblNextFont.TextAlignLocked = false;
            this.mLblNextFont.TextColorKey = null;
            this.mLblNextFont.TextDatabaseKey = "Edit.SelectStyle";
            this.mLblNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblNextFont.TextMargin = 0;
            this.mLblNextFont.TextOpacity = 255;
            this.mLblNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblNextFont.TextUseParentText = true;
            this.mLblNextFont.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnNextFont
            // 
            this.mBtnNextFont.DatabaseKey = "Edit.SelectTextStyle";
            this.mBtnNextFont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnNextFont.Hilighted = false;
            this.mBtnNextFont.IdentifierForControl = null;
            this.mBtnNextFont.Location = new System.Drawing.Point(901, 376);
            this.mBtnNextFont.Name = "mBtnNextFont";
            this.mBtnNextFont.Size = new System.Drawing.Size(79, 79);
            this.mBtnNextFont.StaticContentControl = true;
            this.mBtnNextFont.TabIndex = 25;
            this.mBtnNextFont.Text = null;
            this.mBtnNextFont.TextAlignLocked = false;
            this.mBtnNextFont.TextColorKey = null;
            this.mBtnNextFont.TextDatabaseKey = null;
            this.mBtnNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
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
            this.mBtnNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnNextColor.Hilighted = false;
            this.mBtnNextColor.IdentifierForControl = null;
            this.mBtnNextColor.Location = new System.Drawing.Point(756, 376);
            this.mBtnNextColor.Name = "mBtnNextColor";
            this.mBtnNextColor.Size = new System.Drawing.Size(79, 79);
            this.mBtnNextColor.StaticContentControl = true;
            this.mBtnNextColor.TabIndex = 27;
            this.mBtnNextColor.Text = null;
            this.mBtnNextColor.TextAlignLocked = false;
            this.mBtnNextColor.TextColorKey = null;
            this.mBtnNextColor.TextDatabaseKey = null;
            this.mBtnNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.mBtnNextColor.TextMargin = 0;
            this.mBtnNextColor.TextOpacity = 255;
            this.mBtnNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.TextUseParentText = false;
            this.mBtnNextColor.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.Click += new System.EventHandler(this.mBtnNextColor_Click);
            // 
            // mLblNextColor
            // 
            this.mLblNextColor.DatabaseKey = "Edit.SelectColor";
            this.mLblNextColor.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblNextColor.ForeColor = System.Drawing.Color.White;
            this.mLblNextColor.Location = new System.Drawing.Point(728, 456);
            this.mLblNextColor.Name = "mLblNextColor";
            this.mLblNextColor.Size = new System.Drawing.Size(136, 44);
            this.mLblNextColor.TabIndex = 29;
            this.mLblNextColor.Text = "label";
            this.mLblNextColor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.mLblNextColor.TextAlignLocked = false;
            this.mLblNextColor.TextColorKey = null;
            this.mLblNextColor.TextDatabaseKey = "Edit.SelectColor";
            this.mLblNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.mLblNextColor.TextMargin = 0;
            this.mLblNextColor.TextOpacity = 255;
            this.mLblNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblNextColor.TextUseParentText = true;
            this.mLblNextColor.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // editPlatform
            // 
            this.editPlatform.DatabaseKey = "FormEditAddText.EditPlatform";
            this.editPlatform.Location = new System.Drawing.Point(704, 241);
            this.editPlatform.Name = "editPlatform";
            this.editPlatform.Size = new System.Drawing.Size(320, 520);
            this.editPlatform.TabIndex = 30;
            // 
            // textSizeLabel
            // 
            this.textSizeLabel.DatabaseKey = "Edit.TextSize";
            this.textSizeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.textSizeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.textSizeLabel.ForeColor = System.Drawing.Color.White;
            this.textSizeLabel.Location = new System.Drawing.Point(712, 248);
            this.textSizeLabel.Name = "textSizeLabel";
            this.textSizeLabel.Size = new System.Drawing.Size(144, 24);
            this.textSizeLabel.TabIndex = 31;
            this.textSizeLabel.Text = "textSizeLabel";
            this.textSizeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.textSizeLabel.TextAlignLocked = false;
            this.textSizeLabel.TextColorKey = null;
            this.textSizeLabel.TextDatabaseKey = "Edit.TextSize";
            this.textSizeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.textSizeLabel.TextMargin = 0;
            this.textSizeLabel.TextOpacity = 255;
            this.textSizeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textSizeLabel.TextUseParentText = true;
            this.textSizeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousJustifyBtn
            // 
            this.previousJustifyBtn.DatabaseKey = "Common.SmallArrowUp";
            this.previousJustifyBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.previousJustifyBtn.Hilighted = false;
            this.previousJustifyBtn.IdentifierForControl = null;
            this.previousJustifyBtn.Location = new System.Drawing.Point(912, 264);
            this.previousJustifyBtn.Name = "previousJustifyBtn";
            this.previousJustifyBtn.Size = new System.Drawing.Size(75, 43);
            this.previousJustifyBtn.StaticContentControl = true;
            this.previousJustifyBtn.TabIndex = 32;
            this.previousJustifyBtn.Text = null;
            this.previousJustifyBtn.TextAlignLocked = false;
            this.previousJustifyBtn.TextColorKey = null;
            this.previousJustifyBtn.TextDatabaseKey = null;
            this.previousJustifyBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.previousJustifyBtn.TextMargin = 0;
            this.previousJustifyBtn.TextOpacity = 255;
            this.previousJustifyBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousJustifyBtn.TextUseParentText = false;
            this.previousJustifyBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousJustifyBtn.Click += new System.EventHandler(this.previousJustifyBtn_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Edit.TextJustification";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.Location = new System.Drawing.Point(888, 248);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(120, 24);
            this.transparentLabel1.TabIndex = 34;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "Edit.TextJustification";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextJustifyBtn
            // 
            this.nextJustifyBtn.DatabaseKey = "Common.SmallArrowDown";
            this.nextJustifyBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.nextJustifyBtn.Hilighted = false;
            this.nextJustifyBtn.IdentifierForControl = null;
            this.nextJustifyBtn.Location = new System.Drawing.Point(912, 328);
            this.nextJustifyBtn.Name = "nextJustifyBtn";
            this.nextJustifyBtn.Size = new System.Drawing.Size(75, 43);
            this.nextJustifyBtn.StaticContentControl = true;
            this.nextJustifyBtn.TabIndex = 33;
            this.nextJustifyBtn.Text = null;
            this.nextJustifyBtn.TextAlignLocked = false;
            this.nextJustifyBtn.TextColorKey = null;
            this.nextJustifyBtn.TextDatabaseKey = null;
            this.nextJustifyBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.nextJustifyBtn.TextMargin = 0;
            this.nextJustifyBtn.TextOpacity = 255;
            this.nextJustifyBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextJustifyBtn.TextUseParentText = false;
            this.nextJustifyBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextJustifyBtn.Click += new System.EventHandler(this.nextJustifyBtn_Click);
            // 
            // justificationValue
            // 
            this.justificationValue.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.justificationValue.ForeColor = System.Drawing.Color.White;
            this.justificationValue.Location = new System.Drawing.Point(891, 306);
            this.justificationValue.Name = "justificationValue";
            this.justificationValue.Size = new System.Drawing.Size(120, 24);
            this.justificationValue.TabIndex = 55;
            this.justificationValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.justificationValue.TextAlignLocked = false;
            this.justificationValue.TextColorKey = null;
            this.justificationValue.TextDatabaseKey = "";
            this.justificationValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldHeader;
            this.justificationValue.TextMargin = 5;
            this.justificationValue.TextOpacity = 255;
            this.justificationValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.justificationValue.TextUseParentText = true;
            // 
            // FormEditAddTextNoKeyboard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.nextJustifyBtn);
            this.Controls.Add(this.previousJustifyBtn);
            this.Controls.Add(this.justificationValue);
            this.Controls.Add(this.mBtnRotateText);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.mBtnLarger);
            this.Controls.Add(this.textSizeLabel);
            this.Controls.Add(this.mLblAddText);
            this.Controls.Add(this.mLblRotate);
            this.Controls.Add(this.mBtnLeft);
            this.Controls.Add(this.mBtnChangeText);
            this.Controls.Add(this.mBtnDown);
            this.Controls.Add(this.mBtnRight);
            this.Controls.Add(this.mBtnUp);
            this.Controls.Add(this.mBtnNextFont);
            this.Controls.Add(this.mLblNextFont);
            this.Controls.Add(this.mLblNextColor);
            this.Controls.Add(this.mBtnNextColor);
            this.Controls.Add(this.mLblSmaller);
            this.Controls.Add(this.mLblBigger);
            this.Controls.Add(this.mBtnSmaller);
            this.Controls.Add(this.editPlatform);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.previewBackground);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.MessageTextKey = "FormEditAddText.TedMessage";
            this.Name = "FormEditAddTextNoKeyboard";
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this.editPlatform, 0);
            this.Controls.SetChildIndex(this.mBtnSmaller, 0);
            this.Controls.SetChildIndex(this.mLblBigger, 0);
            this.Controls.SetChildIndex(this.mLblSmaller, 0);
            this.Controls.SetChildIndex(this.mBtnNextColor, 0);
            this.Controls.SetChildIndex(this.mLblNextColor, 0);
            this.Controls.SetChildIndex(this.mLblNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnUp, 0);
            this.Controls.SetChildIndex(this.mBtnRight, 0);
            this.Controls.SetChildIndex(this.mBtnDown, 0);
            this.Controls.SetChildIndex(this.mBtnChangeText, 0);
            this.Controls.SetChildIndex(this.mBtnLeft, 0);
            this.Controls.SetChildIndex(this.mLblRotate, 0);
            this.Controls.SetChildIndex(this.mLblAddText, 0);
            this.Controls.SetChildIndex(this.textSizeLabel, 0);
            this.Controls.SetChildIndex(this.mBtnLarger, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.mBtnRotateText, 0);
            this.Controls.SetChildIndex(this.justificationValue, 0);
            this.Controls.SetChildIndex(this.previousJustifyBtn, 0);
            this.Controls.SetChildIndex(this.nextJustifyBtn, 0);
            this.ResumeLayout(false);

        }

        #region IKioskActionSettings Members

        /// <summary>
        /// The queue manager button is always hidden on this screen.
        /// </summary>
        public override Boolean QueueManagerButtonVisible {
            get { return false; }
        }

        public Boolean ActionVisible {
            get { return true; }
        }

        public override Boolean PreviousVisible {
            get { return true; }
        }

        public override Boolean StartOverVisible {
            get { return true; }
        }

        /// <summary>
        /// Same resource key as the save button's graphic, so the action graphic and the on-form
        /// save button look the same.
        /// </summary>
        public String ActionGraphicKey {
            get { return "Navigate.Action.Done"; }
        }

        public String ActionTextKey {
            get { return "Common.Done"; }
        }

        #endregion IKioskActionSettings Members

        #region IKioskViewTransition Members

        /// <summary>
        /// Runs each time the view is shown and sets up the controller before anything reads from
        /// it.
        /// </summary>
        public void KioskViewActivated() {
            // Clears both flags so a render or change left over from an earlier visit neither
            // blocks input nor counts as an edit.
            _rendering = false;
            _changesMade = false;
            // Must come before the font bounds are read and before the first render, because both
            // depend on the controller having these settings.
            MyController.SetViewSettings(_viewSettings);
            // The font choice appears only when more than one font exists; for example, Min 0 and
            // Max 0 give 0, so the button and its label are hidden.
            bool fonts = (MyController.MaxFontNum - MyController.MinFontNum) > 0;
            mBtnNextFont.Visible = fonts;
            mLblNextFont.Visible = fonts;
            RenderImage();

            // Button states are set after the first render so they match the text as it was just
            // drawn.
            UpdateMoveButtons();
            UpdateJustificationButtons();
            UpdateSizeButtons();
        }

        public virtual void KioskViewRemoved() {
        }
        #endregion IKioskViewTransition Members

        /// <summary>
        /// Finishes the edit. It is ignored mid-render so navigation never happens while a preview
        /// is half built.
        /// </summary>
        public override void HandleAction() {
            if (_rendering) {
                return;
            }
            // Cleared before navigating so the next screen continues this text edit instead of
            // starting a new one.
            MyController.StartNewTextEdit = false;
            Navigator.Navigate("continue");
        }

        /// <summary>
        /// Cancels the edit. Only after VerifyPrevious agrees does it roll the controller back to
        /// its last checkpoint and then run the cleanup for a caption left without text, in that
        /// order.
        /// </summary>
        public override void HandlePrevious() {
            if (!VerifyPrevious())
                return;

            MyController.RollbackToLastCheckpoint();
            MyController.NoTextCleanUpPrevious();
        }

        /// <summary>
        /// Makes the text one size step larger. The wait cursor is restored in finally even if the
        /// controller throws.
        /// </summary>
        private void mBtnLarger_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.IncrementSize();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                // The exception is dropped here; the finally block still restores the cursor and
                // rereads the button states from the controller.
                error.ToString();
            } finally {
                // Both groups are refreshed because the size limits and the controller's movement
                // bounds are read again after the size change.
                UpdateSizeButtons();
                UpdateMoveButtons();
                Cursor.Current = PreviousCursor;
            }
        }

        public void mBtnPrevious_Click(object sender, System.EventArgs e) {
            HandlePrevious();
        }

        /// <summary>
        /// Mirror of mBtnLarger_Click that makes the text one size step smaller.
        /// </summary>
        private void mBtnSmaller_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.DecrementSize();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                UpdateSizeButtons();
                UpdateMoveButtons();
                Cursor.Current = PreviousCursor;
            }
        }

        /// <summary>
        /// Shows the modal color panel with this form as its ITextEditPanel, so the panel works on
        /// color through the pass-through members below. The preview is redrawn once the dialog
        /// closes. _changesMade is set even if no color was picked. There is no _rendering check
        /// here, but RenderImage still ignores a call made during a render.
        /// </summary>
        private void mBtnNextColor_Click(object sender, System.EventArgs e) {
            try {
                _colorPanel = new ColorSelectionPanel(this, MyController.Caption, MyController.SlidingPanels);
                _colorPanel.ShowDialog();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            }
        }

        /// <summary>
        /// Same pattern as the color picker for fonts. Size and move buttons are refreshed
        /// afterward because another font can change the size limits and bounds the controller
        /// reports.
        /// </summary>
        private void mBtnNextFont_Click(object sender, System.EventArgs e) {
            try {
                FontSelectionPanel thisPanel = new FontSelectionPanel(this, MyController.Caption, MyController.SlidingPanels);
                thisPanel.ShowDialog();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                UpdateSizeButtons();
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Handles both MouseUp and MouseMove; only left-button events act, so plain hovering does
        /// nothing.
        /// </summary>
        private void previewViewer_MouseUp(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            try {
                ImaViewer previewViewer = (ImaViewer)sender;
                Size viewerSize = previewViewer.Size;
                // Converts pixels to fractions of the viewer; on the 644 by 644 viewer a press at
                // (322, 161) gives (0.5, 0.25), which is passed to MoveTo.
                double xLocation = ((double)e.X) / viewerSize.Width;
                double yLocation = ((double)e.Y) / viewerSize.Height;

                MyController.MoveTo(xLocation, yLocation);
                _changesMade = true;
                RenderImage();
                // Update paints any pending invalid region now; Invalidate then queues a full
                // repaint with the new image.
                previewViewer.Update();
                previewViewer.Invalidate();
            } catch (Exception error) {
                error.ToString();
            } finally {
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Pans the text one step left. While held, AutoClick calls this repeatedly, and the
        /// _rendering check drops ticks that arrive during a render.
        /// </summary>
        private void mBtnLeft_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.MoveLeft();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                Cursor.Current = PreviousCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Also the save button's Click handler; both finish the edit through HandleAction.
        /// </summary>
        private void mBtnChangeText_Click(object sender, System.EventArgs e) {
            HandleAction();
        }

        private void mBtnUp_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.MoveUp();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                Cursor.Current = PreviousCursor;
                UpdateMoveButtons();
            }
        }

        private void mBtnRight_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.MoveRight();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                Cursor.Current = PreviousCursor;
                UpdateMoveButtons();
            }
        }

        private void mBtnDown_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.MoveDown();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                Cursor.Current = PreviousCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Rotates the text once per press. This button has no auto-repeat.
        /// </summary>
        private void mBtnRotateText_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor PreviousCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                MyController.RotateText();
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                error.ToString();
            } finally {
                Cursor.Current = PreviousCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Steps justification backward through left (1), center (3), right (2): center becomes
        /// left and right becomes center. At left nothing changes, but the preview is still redrawn
        /// and _changesMade is still set. If Justification is not a TextJustification, the Value
        /// read throws inside the try and the exception is swallowed.
        /// </summary>
        private void previousJustifyBtn_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }
            Cursor previousCursor = Cursor.Current;
            TextJustification thisJust = MyController.Justification as TextJustification;
            try {
                Cursor.Current = Cursors.WaitCursor;
                if (thisJust.Value == 3) {  // center was current
                    TextJustification newJustification = new TextJustification(1);
                    MyController.Justification = newJustification;
                }
                else if (thisJust.Value == 2) {  // right was current
                    TextJustification newJustification = new TextJustification(3);
                    MyController.Justification = newJustification;
                }
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                // The exception is discarded; finally still restores the cursor and resets the
                // justification buttons.
                _ = error.Message;
            } finally {
                Cursor.Current = previousCursor;
                UpdateJustificationButtons();
            }
        }

        /// <summary>
        /// Steps justification forward: left (1) becomes center (3) and center becomes right (2).
        /// At right nothing changes, but the preview is still redrawn.
        /// </summary>
        private void nextJustifyBtn_Click(object sender, System.EventArgs e) {
            if (_rendering) {
                return;
            }

            Cursor previousCursor = Cursor.Current;
            TextJustification thisJust = MyController.Justification as TextJustification;
            try {
                Cursor.Current = Cursors.WaitCursor;
                if (thisJust.Value == 1) {  // left was current
                    TextJustification newJustification =
                        new TextJustification(3);
                    MyController.Justification = newJustification;
                }
                else if (thisJust.Value == 3) {  // center was current
                    TextJustification newJustification =
                        new TextJustification(2);
                    MyController.Justification = newJustification;
                }
                _changesMade = true;
                RenderImage();
            } catch (Exception error) {
                _ = error.Message;
            } finally {
                Cursor.Current = previousCursor;
                UpdateJustificationButtons();
            }
        }

        /// <summary>
        /// Shows or hides the preview, its background, the down button, the change-text label and
        /// the edit platform all together.
        /// </summary>
        private void DisplayGraphicsBelowKeyboard(Boolean isVisible) {
            previewViewer.Visible = isVisible;
            previewBackground.Visible = isVisible;
            mBtnDown.Visible = isVisible;
            mLblAddText.Visible = isVisible;
            editPlatform.Visible = isVisible;
        }

        /// <summary>
        /// Greater-or-equal and less-or-equal comparisons disable a button once the limit is
        /// reached. If MinSizeNum equals MaxSizeNum, both buttons are disabled.
        /// </summary>
        private void UpdateSizeButtons() {
            if (MyController.CurrentSizeNum >= MyController.MaxSizeNum) {
                mBtnLarger.Enabled = false;
            } else {
                mBtnLarger.Enabled = true;
            }
            if (MyController.CurrentSizeNum <= MyController.MinSizeNum) {
                mBtnSmaller.Enabled = false;
            } else {
                mBtnSmaller.Enabled = true;
            }
        }

        /// <summary>
        /// Value 1 is shown as left and 3 as center; any other value falls to the right branch. For
        /// 3 the label key becomes "Edit.TextJustify_center" and both arrows stay enabled.
        /// </summary>
        private void UpdateJustificationButtons() {
            TextJustification thisJust = MyController.Justification as TextJustification;
            if (thisJust.Value == 1) {
                previousJustifyBtn.Enabled = false;
                nextJustifyBtn.Enabled = true;
                justificationValue.TextDatabaseKey = "Edit.TextJustify_" + _justficationValues[0];
            }
            else if (thisJust.Value == 3) {
                previousJustifyBtn.Enabled = true;
                nextJustifyBtn.Enabled = true;
                justificationValue.TextDatabaseKey = "Edit.TextJustify_" + _justficationValues[1];
            }
            else {
                previousJustifyBtn.Enabled = true;
                nextJustifyBtn.Enabled = false;
                justificationValue.TextDatabaseKey = "Edit.TextJustify_" + _justficationValues[2];
            }
        }

        /// <summary>
        /// A direction is disabled when one more pan step would reach or pass its bound. For
        /// example, XLoc 0.9, PanAmt 0.1 and MaxX 1.0 give 1.0 &gt;= 1.0, so Right is disabled
        /// while Left stays on.
        /// </summary>
        private void UpdateMoveButtons() {
            if ((MyController.XLoc + MyController.PanAmt) >= MyController.MaxX) {
                mBtnRight.Enabled = false;
            } else {
                mBtnRight.Enabled = true;
            }
            if ((MyController.XLoc - MyController.PanAmt) <= MyController.MinX) {
                mBtnLeft.Enabled = false;
            } else {
                mBtnLeft.Enabled = true;
            }
            if ((MyController.YLoc + MyController.PanAmt) >= MyController.MaxY) {
                mBtnDown.Enabled = false;
            } else {
                mBtnDown.Enabled = true;
            }
            if ((MyController.YLoc - MyController.PanAmt) <= MyController.MinY) {
                mBtnUp.Enabled = false;
            } else {
                mBtnUp.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a fresh preview from the controller and hands it to the viewer. A call made while
        /// another render runs returns at once without queuing a redraw.
        /// </summary>
        public void RenderImage() {
            if (_rendering) {
                return;
            }
            try {
                _rendering = true;
                // The larger viewer side is requested, so a 644 by 644 viewer asks for a 644-pixel
                // preview.
                int maxDimension = (previewViewer.Width > previewViewer.Height) ? previewViewer.Width : previewViewer.Height;
                Image previewImage = MyController.GetPreviewImage(maxDimension);
                previewViewer.PreRenderedImageSource = previewImage;
                // The image is disposed right after assignment; this method keeps no reference to
                // it.
                if (previewImage != null) {
                    previewImage.Dispose();
                    previewImage = null;
                }
            } catch (Exception error) {
                // Unlike the button handlers, render failures are logged with the exception
                // message.
                _logger.LogErr("Exception occurred in FormEditAddText.RenderImage() : {0}.", error.Message);
            }
            // Reset after the catch; every exception is caught, so a failed render still clears
            // the flag and the next render can run.
            _rendering = false;
        }


        /// <summary>
        /// Controller contract the form and its selection panels drive: checkpoints for rollback,
        /// editing lifecycle, size, rotation and movement steps, preview rendering, and the current
        /// text settings with their numeric ranges.
        /// </summary>
        public interface IController {
            void NoTextCleanUpPrevious();
            void CreateCheckpoint();
            void DeleteCheckpoint(int i);
            void DeleteAllCheckpoints();
            int NumberOfCheckpoints { get; }
            void RollbackToLastCheckpoint();
            void RollbackToCheckpoint(int i);

            void BeginEditing();
            void EndEditing(Boolean commit);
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
            void MoveTo(double x, double y);
            Image GetPreviewImage(int maxDimension);
            String Caption { get; set; }
            String CurrentFont { get; }
            IEditParameter Justification { get; set; }
            int CurrentFontNum { get; set; }
            int CurrentSizeNum { get; set; }
            int CurrentColorNum { get; set; }
            int MinSizeNum { get; }
            int MaxSizeNum { get; }
            int MinColorNum { get; }
            int MaxColorNum { get; }
            int MinFontNum { get; }
            int MaxFontNum { get; }
            /// <summary>
            /// Two coordinate sets: xLocation and yLocation with the min/max…Loc bounds, and the
            /// read-only XLoc and YLoc with MinX through MaxY. The move…Enabled properties choose
            /// between them depending on whether Caption is null.
            /// </summary>
            double xLocation { get; set; }
            double yLocation { get; set; }
            double maxXLoc { get; set; }
            double maxYLoc { get; set; }
            double minXLoc { get; set; }
            double minYLoc { get; set; }
            double XLoc { get; }
            double YLoc { get; }
            double PanAmt { get; }
            double MaxX { get; }
            double MaxY { get; }
            double MinX { get; }
            double MinY { get; }
            Boolean StartNewTextEdit { get; set; }

            Color CurrentColor { get; }
            void SetViewSettings(ViewSettings settings);
            /// <summary>
            /// Renders the string p onto the given bitmap and returns the resulting image.
            /// </summary>
            Image PreviewString(string p, Bitmap bitmap);
            string CaptionSoFar { get; set; }
            Boolean SlidingPanels { get; }
        }
        #region ITextEditPanel Members

        /// <summary>
        /// Always reports the panel as closed; assignments are ignored.
        /// </summary>
        public Boolean editPanelClosed {
            get { return true; }
            set { }
        }

        public void anybuttonclicked(string tag) {
        }

        public virtual void editPanelClosedNamed(string tag) {
        }

        /// <summary>
        /// Always true no matter what the controller reports, and writes are ignored. The form's
        /// own size buttons use UpdateSizeButtons instead.
        /// </summary>
        public virtual Boolean sizeUpEnabled {
            get { return true; }
            set { }
        }

        public virtual Boolean sizeDownEnabled {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Read-only in effect: the getter returns the controller's value and the setter drops the
        /// assignment.
        /// </summary>
        public IEditParameter Justification {
            get {
                return MyController.Justification;
            }
            set { }
        }

        public int MaxColorNum {
            get {
                return MyController.MaxColorNum;
            }
        }

        public int MinColorNum {
            get {
                return MyController.MinColorNum;
            }
        }

        /// <summary>
        /// Returns the controller's color; writes are ignored, and color is changed through
        /// CurrentColorNum instead.
        /// </summary>
        public Color CurrentColor {
            get {
                return MyController.CurrentColor;
            }
            set { }
        }

        /// <summary>
        /// Passes both reads and writes to the controller, so a selection panel that sets this
        /// changes the color used by the next RenderImage.
        /// </summary>
        public int CurrentColorNum {
            get {
                return MyController.CurrentColorNum;
            }
            set {
                MyController.CurrentColorNum = value;
            }
        }

        public int MaxFontNum {
            get {
                return MyController.MaxFontNum;
            }
        }

        public int MinFontNum {
            get {
                return MyController.MinFontNum;
            }
        }

        public String CurrentFont {
            get {
                return MyController.CurrentFont;
            }
            set { }
        }

        /// <summary>
        /// Passes both reads and writes to the controller, like CurrentColorNum, for the font
        /// panel.
        /// </summary>
        public int CurrentFontNum {
            get {
                return MyController.CurrentFontNum;
            }
            set {
                MyController.CurrentFontNum = value;
            }
        }

        /// <summary>
        /// Only the getter reaches the controller; XLoc, YLoc, the Min/Max bounds and PanAmt ignore
        /// assignments.
        /// </summary>
        public double XLoc {
            get {
                return MyController.XLoc;
            }
            set { }
        }

        /// <summary>
        /// Unlike XLoc, this coordinate pair writes through to the controller.
        /// </summary>
        public double xLocation {
            get {
                return MyController.xLocation;
            }
            set {
                MyController.xLocation = value;
            }
        }

        public double yLocation {
            get {
                return MyController.yLocation;
            }
            set {
                MyController.yLocation = value;
            }
        }

        public double YLoc {
            get {
                return MyController.YLoc;
            }
            set { }
        }

        public double MaxX {
            get {
                return MyController.MaxX;
            }
            set { }
        }

        public double MinX {
            get {
                return MyController.MinX;
            }
            set { }
        }

        public double MaxY {
            get {
                return MyController.MaxY;
            }
            set { }
        }

        public double MinY {
            get {
                return MyController.MinY;
            }
            set { }
        }

        public double PanAmt {
            get {
                return MyController.PanAmt;
            }
            set { }
        }

        /// <summary>
        /// The four …Loc bounds are writable and pass values straight to the controller.
        /// </summary>
        public double maxXLoc {
            get {
                return MyController.maxXLoc;
            }
            set {
                MyController.maxXLoc = value;
            }
        }

        public double minXLoc {
            get {
                return MyController.minXLoc;
            }
            set {
                MyController.minXLoc = value;
            }
        }

        public double maxYLoc {
            get {
                return MyController.maxYLoc;
            }
            set {
                MyController.maxYLoc = value;
            }
        }

        public double minYLoc {
            get {
                return MyController.minYLoc;
            }
            set {
                MyController.minYLoc = value;
            }
        }

        /// <summary>
        /// Caption is passed both ways; its null state also picks the coordinate set in the
        /// move…Enabled properties.
        /// </summary>
        public String Caption {
            get {
                return MyController.Caption;
            }
            set {
                MyController.Caption = value;
            }
        }

        /// <summary>
        /// Moves the text without redrawing or refreshing buttons, unlike mBtnDown_Click; the
        /// caller must redraw afterward.
        /// </summary>
        public void MoveDown() {
            MyController.MoveDown();
        }

        public void MoveUp() {
            MyController.MoveUp();
        }

        public void MoveRight() {
            MyController.MoveRight();
        }

        public void MoveLeft() {
            MyController.MoveLeft();
        }
        public String CaptionSoFar {
            get {
                return MyController.CaptionSoFar;
            }
            set {
                MyController.CaptionSoFar = value;
            }
        }
        public void RotateText() {
            MyController.RotateText();
        }

        public TextJustification Justification2 { get; set; }
        #endregion ITextEditPanel Members

        #region IEnableableButton Members

        /// <summary>
        /// With a caption it applies the same rule as UpdateMoveButtons to YLoc and MinY. Without a
        /// caption it applies the rule to yLocation and minYLoc. Writes are ignored.
        /// </summary>
        public virtual Boolean moveUpEnabled {
            get {
                if (MyController.Caption != null) {
                    if ((MyController.YLoc - MyController.PanAmt) <= MyController.MinY) {
                        return false;
                    }
                    return true;
                }
                else {
                    if ((MyController.yLocation - MyController.PanAmt) <= MyController.minYLoc) {
                        return false;
                    }
                    return true;
                }
            }
            set { }
        }

        /// <summary>
        /// Same rule as moveUpEnabled for the downward direction: disabled once one more step would
        /// reach or pass the maximum Y bound for the chosen coordinate set.
        /// </summary>
        public virtual Boolean moveDownEnabled {
            get {
                if (MyController.Caption != null) {
                    if ((MyController.YLoc + MyController.PanAmt) >= MyController.MaxY) {
                        return false;
                    }
                    return true;
                }
                else {
                    if ((MyController.yLocation + MyController.PanAmt) >= MyController.maxYLoc) {
                        return false;
                    }
                    return true;
                }
            }
            set { }
        }

        /// <summary>
        /// Horizontal version of moveUpEnabled, checking the left step against MinX or minXLoc.
        /// </summary>
        public virtual Boolean moveLeftEnabled {
            get {
                if (MyController.Caption != null) {
                    if ((MyController.XLoc - MyController.PanAmt) <= MyController.MinX) {
                        return false;
                    }
                    return true;
                }
                else {
                    if ((MyController.xLocation - MyController.PanAmt) <= MyController.minXLoc) {
                        return false;
                    }
                    return true;
                }
            }
            set { }
        }

        /// <summary>
        /// Horizontal version of moveDownEnabled, checking the right step against MaxX or maxXLoc.
        /// </summary>
        public virtual Boolean moveRightEnabled {
            get {
                if (MyController.Caption != null) {
                    if ((MyController.XLoc + MyController.PanAmt) >= MyController.MaxX) {
                        return false;
                    }
                    return true;
                }
                else {
                    if ((MyController.xLocation + MyController.PanAmt) >= MyController.maxXLoc) {
                        return false;
                    }
                    return true;
                }
            }
            set { }
        }

        /// <summary>
        /// Plain stored flags that start as false; unlike the move properties, they do not consult
        /// the controller.
        /// </summary>
        public Boolean zoomInEnabled {
            get;
            set;
        }

        public Boolean zoomOutEnabled {
            get;
            set;
        }

        public Boolean colorEnabled {
            get;
            set;
        }

        public Boolean fontEnabled {
            get;
            set;
        }

        public Boolean alignmentEnabled {
            get;
            set;
        }

        public Boolean positionEnabled {
            get;
            set;
        }

        public Boolean addTextEnabled {
            get;
            set;
        }

        public Boolean editTextEnabled {
            get;
            set;
        }

        public Boolean deleteTextEnabled {
            get;
            set;
        }
        #endregion
    }
}
