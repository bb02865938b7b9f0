/*
 * Runs one kiosk screen that previews a composed product with image holes. It shows the preview in
 * a viewer, a horizontal scroll box of thumbnail cells for the chosen pictures, next and previous
 * product arrows, and optional edit panels. KioskViewActivated subscribes to the controller's
 * events, builds the scroller cells on demand through the scrolling-control and renderable
 * callbacks, and starts a short one-shot timer that asks for the first preview and reopens any
 * panels left open earlier. Touching a thumbnail or the viewer calls controller methods that pick
 * the active hole and insert or replace images; the controller then raises PreviewReady, which
 * updates the viewer on the UI thread. LeavingForm must run before the screen is left, because it
 * detaches every controller subscription, drops the cell array and disposes the timer.
 * DisposeEditPanels stores each panel's state in the controller, so ShowAnyPanels can restore it
 * on a later visit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Implements the scrolling-control and renderable provider interfaces so the scroll box calls
    /// back into this form to create each thumbnail cell, ask what to render for it and hand back
    /// the finished image; it also serves as the host that both edit panels call through their
    /// interfaces.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormBorderComposition2XL : KioskEditFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IProvideIRenderables4, IProvideScrollingControls, IEditPicturePanel, IEditLayoutPanel
    {
        /// <summary>
        /// Declared readonly but assigned in the constructors; the null checks there always pass at
        /// that point, so every instance gets a logger, named differently by the two constructors.
        /// </summary>
        private readonly Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        
        /// <summary>
        /// True between KioskViewActivated and LeavingForm or KioskViewRemoved; the controller
        /// preview callbacks return at once when it is false, so late callbacks after leaving are
        /// dropped.
        /// </summary>
        protected bool _formActive;
        /// <summary>
        /// Created lazily by ShowEditPanel or ShowAnyPanels and released by DisposeEditPanels;
        /// while it is visible, viewer clicks and product navigation do nothing.
        /// </summary>
        private FormEditPicturePanelXL _editPanel1;
        /// <summary>
        /// Layout panel used instead of the picture edit panel when the controller asks for it;
        /// created lazily and released with the other panel in DisposeEditPanels.
        /// </summary>
        private FormEditLayoutPanelXL _editLayoutPanel;
        /// <summary>
        /// Kept only by the constructor that takes settings; the parameterless constructor leaves
        /// it null.
        /// </summary>
        ViewSettings _viewSettings;
        /// <summary>
        /// Guard flag: while set, the navigation handlers, button handlers and viewer click handler
        /// all return without acting; activation clears it.
        /// </summary>
        private bool _launchingEditPanel;
        /// <summary>
        /// Resolved with an 'as' cast on every access, so it is null if the controller lacks this
        /// interface; nearly all code dereferences it directly, so the controller must implement
        /// it.
        /// </summary>
        protected FormBorderComposition2.IController MyController
        {
            get { return base.Controller as FormBorderComposition2.IController; }
        }

        /// <summary>
        /// Used without a null check when thumbnails are touched or video extraction is requested;
        /// SetVideoMode tests the controller's type before using it.
        /// </summary>
        private FormBorderComposition2.IController5 MyController5
        {
            get { return base.Controller as FormBorderComposition2.IController5; }
        }

        /// <summary>
        /// Read only inside UpdateLayoutPanelButtons, whose try block logs any failure from it.
        /// </summary>
        private FormBorderComposition2.IController6 MyController6
        {
            get { return base.Controller as FormBorderComposition2.IController6; }
        }
        protected OrientationEnum _currentFormOrientation = OrientationEnum.OrientationLandscape;
        /// <summary>
        /// Button tags passed to the picture edit panel; each one matches a case in anyButtonClick,
        /// so adding a tag here needs a matching case there.
        /// </summary>
        protected static string[] _buttonArray = { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "MoreEdits" };
        /// <summary>
        /// One-shot timer made on each activation; its tick handler stops and disposes it, and
        /// LeavingForm disposes it if it has not fired yet.
        /// </summary>
        System.Windows.Forms.Timer _delayActivateTimer;
        /// <summary>
        /// Reentrancy guard for the product arrows; set for the span of one PreviousProduct or
        /// NextProduct call and cleared on both the failure and the success path.
        /// </summary>
        private bool _isChangingProduct;
        /// <summary>
        /// Mirrors the controller's busy and ready events; while true, navigation and most clicks
        /// are ignored.
        /// </summary>
        private bool _isControllerBusy;
        /// <summary>
        /// Set during activation when the controller chooses the add-text role for the new-source
        /// button; the click handler branches on it.
        /// </summary>
        private bool _newSourceButtonIsReallyAddTextButton;
        /// <summary>
        /// Upper bound used by PleaseWaitNextCell when looking for the first cell that has no
        /// picture yet.
        /// </summary>
        private int _visibleImageCells = 10;
        /// <summary>
        /// Modal-looking wait dialog shown during activation and hidden by the first timer tick;
        /// recreated on activation if it has been disposed.
        /// </summary>
        private PleaseWaitDialogXL _pleaseWaitDlg = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer _imaViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPagePrevious;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel pleaseWaitLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox resolutionWarnIcon;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel newSourceButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel editButton;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBox1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel XofYLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageNext;
        /// <summary>
        /// Sized to the controller's thumbnail count in SetupSmoothScroller and filled slot by slot
        /// as the scroll box calls GetControl; DoneWithControl clears slots, and LeavingForm drops
        /// the whole array so the next activation rebuilds it.
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells = null;
        /// <summary>
        /// Toggle value given to non-video cells by SetVideoMode; video cells always get true.
        /// </summary>
        private bool _toggleMode = false;
        private System.ComponentModel.Container components = null;

        #region Construction and Disposal

        /// <summary>
        /// Parameterless constructor; builds the controls, links the position label to the viewer
        /// and prepares the wait dialog with its text key and font.
        /// </summary>
        public FormBorderComposition2XL()
        {
            InitializeComponent();
			
            // Lets the position label react whenever the viewer's image changes; Dispose removes
            // the same handler.
            this._imaViewer.ImageChanged += XofYLabel.UnderlyingImageChangedHandler;

            if (_logger == null)
                _logger = new LoggingHelper("FormBorderComposition2XL");
            // The label text and font are set again in KioskViewActivated because that method may
            // replace a disposed dialog with a new one.
            if (_pleaseWaitDlg == null || _pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg = new PleaseWaitDialogXL();
            }
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.PmuXLMedium);
            }
        }

        /// <summary>
        /// Passes the settings to the base form before the controls are built, then performs the
        /// same setup as the parameterless constructor.
        /// </summary>
        public FormBorderComposition2XL(ViewSettings viewSettings) : base(viewSettings)
        {
            _viewSettings = viewSettings;

            InitializeComponent();

            this._imaViewer.ImageChanged += XofYLabel.UnderlyingImageChangedHandler;

            if (_logger == null)
                _logger = new LoggingHelper("FormBorderComposition2");
            if (_pleaseWaitDlg == null || _pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg = new PleaseWaitDialogXL();
            }
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.PmuXLMedium);
            }
        }

        /// <summary>
        /// Hides and disposes the wait dialog, then unhooks each handler wired in the constructor
        /// and in InitializeComponent, before the container and base form are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_pleaseWaitDlg != null)
                {
                    _pleaseWaitDlg.Visible = false;
                    _pleaseWaitDlg.Dispose();
                    _pleaseWaitDlg = null;
                }

                this._imaViewer.ImageChanged -= XofYLabel.UnderlyingImageChangedHandler;
                this._imaViewer.MouseUp -= new System.Windows.Forms.MouseEventHandler(imaViewer_MouseUp);
                this.previousProductButton.Click -= new System.EventHandler(this.previousProductButton_Click);
                this.nextProductButton.Click -= new System.EventHandler(this.nextProductButton_Click);
                this.newSourceButton.Click -= new System.EventHandler(this.newSourceButton_Click);
                this.editButton.Click -= new System.EventHandler(this.buttonEdit_Click);

                // LeavingForm sets _imageCells to null and DoneWithControl can null single slots,
                // so the loop can throw; the exception is logged instead of rethrown so the
                // container and base form still get disposed.
                try
                {
                    for (int i = 0; i < _imageCells.Length; i++)
                    {
                        _imageCells[i].ImageCellTouched -= new System.EventHandler(imageCell_ImageCellTouched);
                        _imageCells[i].ExtractVideoButtonClicked -= new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
                    }
                }
                catch (Exception exp)
                {
                    _logger.LogErr("Error unregistering from the ImageCellTouched or Extract Video Button Clicked events {0}", exp.ToString());
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer Controls

        /// <summary>
        /// Creates and positions the controls for a 1920 by 1080 client area, with a 716 by 716
        /// viewer, two 44 by 44 product arrows on either side of it and the thumbnail scroller
        /// below. Each SetChildIndex call with 0 moves that control to the front, so the last one
        /// called, the wait label, ends up on top and the viewer lowest of these controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPagePrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resolutionWarnIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.newSourceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.editButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.XofYLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.DatabaseKey = "";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = null;
            this.buttonPagePrevious.Location = new System.Drawing.Point(0, 0);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.SecureLogging = false;
            this.buttonPagePrevious.Size = new System.Drawing.Size(75, 23);
            this.buttonPagePrevious.StaticContentControl = true;
            this.buttonPagePrevious.TabIndex = 0;
            this.buttonPagePrevious.Text = null;
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = 255;
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
 
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.DatabaseKey = "";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = null;
            this.buttonPageNext.Location = new System.Drawing.Point(0, 0);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.SecureLogging = false;
            this.buttonPageNext.Size = new System.Drawing.Size(75, 23);
            this.buttonPageNext.StaticContentControl = true;
            this.buttonPageNext.TabIndex = 0;
            this.buttonPageNext.Text = null;
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = 255;
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _imaViewer
            // 
            this._imaViewer.BackColor = System.Drawing.Color.Black;
            this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._imaViewer.ForeColor = System.Drawing.Color.Black;
            this._imaViewer.Location = new System.Drawing.Point(382, 134);
            this._imaViewer.Name = "_imaViewer";
            this._imaViewer.Size = new System.Drawing.Size(716, 716);
            this._imaViewer.TabIndex = 17;
            this._imaViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(imaViewer_MouseUp);
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Common.PreparingPreview";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common16;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(441, 288);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(607, 392);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Common.PreparingPreview";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common16;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = 255;
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            // 
            // resolutionWarnIcon
            // 
            this.resolutionWarnIcon.DatabaseKey = "TN8ImageCellXL.WarningGlyph";
            this.resolutionWarnIcon.IdentifierForControl = "TN8ImageCellXL.WarningGlyph";
            this.resolutionWarnIcon.Location = new System.Drawing.Point(1073, 105);
            this.resolutionWarnIcon.Name = "resolutionWarnIcon";
            this.resolutionWarnIcon.Size = new System.Drawing.Size(25, 23);
            this.resolutionWarnIcon.StaticContentControl = false;
            this.resolutionWarnIcon.TabIndex = 97;
            // 
            // newSourceButton
            // 
            this.newSourceButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.newSourceButton.Checked = false;
            this.newSourceButton.DatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common15;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new System.Drawing.Point(1706, 260);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.SecureLogging = false;
            this.newSourceButton.Size = new System.Drawing.Size(186, 159);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 99;
            this.newSourceButton.Text = "newSourceButton";
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = "Form.SmallButtonLabel";
            this.newSourceButton.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common15;
            this.newSourceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = 255;
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.UseVisualStyleBackColor = true;
            this.newSourceButton.Click += new System.EventHandler(this.newSourceButton_Click);
            // 
            // editButton
            // 
            this.editButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.editButton.Checked = false;
            this.editButton.DatabaseKey = "Edit.EditPicture";
            this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common15;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new System.Drawing.Point(1512, 260);
            this.editButton.Name = "editButton";
            this.editButton.SecureLogging = false;
            this.editButton.Size = new System.Drawing.Size(186, 159);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 98;
            this.editButton.Text = "editButton";
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = "Form.SmallButtonLabel";
            this.editButton.TextDatabaseKey = "FormBorderComposition.edit";
            this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common15;
            this.editButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = 255;
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = false;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBox1.BackgroundImageKey = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 5;
            this.smoothScrollBox1.BorderBetweenRows = 5;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "Common.LongArrowNext";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 5;
            this.smoothScrollBox1.ImageKeyBackground = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.LongArrowNext";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.LongArrowPrev";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(49, 860);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hidden;
            this.smoothScrollBox1.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ScrollingAmount = 10;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hidden;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Left;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(1382, 187);
            this.smoothScrollBox1.TabIndex = 100;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.LongArrowPrev";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 5;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.LongArrowNext";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(1387, 452);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.SecureLogging = false;
            this.nextProductButton.Size = new System.Drawing.Size(44, 44);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 102;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = 255;
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.LongArrowPrev";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(49, 452);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.SecureLogging = false;
            this.previousProductButton.Size = new System.Drawing.Size(44, 44);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 101;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PmuXLSmall;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = 255;
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // XofYLabel
            // 
            this.XofYLabel.DatabaseKey = null;
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common15;
            this.XofYLabel.ForeColor = System.Drawing.Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new System.Drawing.Point(444, 97);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new System.Drawing.Size(604, 31);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 103;
            this.XofYLabel.Text = "X of Y ";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = null;
            this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common15;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = 255;
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormBorderComposition2XL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.resolutionWarnIcon);
            this.Controls.Add(this._imaViewer);
            this.MessageTextKey = "FormBorderComposition.Message";
            this.Name = "FormBorderComposition2XL";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderComposition2XL";
            this.Controls.SetChildIndex(this._imaViewer, 0);
            this.Controls.SetChildIndex(this.resolutionWarnIcon, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region IKioskForm Members

        /// <summary>
        /// Steps run in a fixed order: the wait dialog is shown and painted first, EnteringForm
        /// runs before the scroller is built because SetupSmoothScroller reads the controller's
        /// thumbnail count and saved top row, and the first preview request is deferred to the
        /// timer tick.
        /// </summary>
        public void KioskViewActivated()
        {
            // This function gets called when the form first comes into view

            _logger.LogInfo("KioskViewActivated - Entering");
            // Set before the base class starts its media check.
            this.Interval = 3000;
            StartCheckingForMediaGone();

            if (_pleaseWaitDlg == null || _pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg = new PleaseWaitDialogXL();
            }
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.PmuXLMedium);
                // Owned by whichever form is active at this moment; Update forces an immediate
                // paint, since the rest of this method runs synchronously on the UI thread before
                // any message is processed.
                _pleaseWaitDlg.Owner = Form.ActiveForm;
                _pleaseWaitDlg.Visible = true;
                _pleaseWaitDlg.BringToFront();
                _pleaseWaitDlg.Update();
            }

            _formActive = true;
            _launchingEditPanel = false;

            // Kept hidden until MyController_PreviewReady supplies the first preview.
            _imaViewer.Visible = false;
            _isControllerBusy = false;
            MyController.EnteringForm();

            // Rebuilds the cells only when _imageCells is null, that is on the first activation or
            // after LeavingForm.
            this.SetupSmoothScroller();
            if (MyController.HasCreativeSet)
            {
                SetupFormForProductsSet();
            }
            else
            {
                SetupFormForSingleCreative();
            }
            UpdateProductNavigationGUI();

            UpdateThumbnailSelectedStatus();
            ResetMessageText();

            // Chooses the role of the new-source button: no extended controller, or one that
            // offers a change-input button, gives the change-input role; otherwise the add-text
            // role if offered; otherwise the button is hidden.
            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
            if (controller3 == null || controller3.ProvideChangeInputButton)
            {
                _newSourceButtonIsReallyAddTextButton = false;
                newSourceButton.DatabaseKey = "EditPanel.GetMorePictures";
                newSourceButton.TextDatabaseKey = "EditPanel.GetMorePictures";
                newSourceButton.Visible = true;
            }
            else if (controller3.ProvideAddTextButton)
            {
                _newSourceButtonIsReallyAddTextButton = true;
                newSourceButton.DatabaseKey = "FormBorderComposition.AddText";
                newSourceButton.TextDatabaseKey = "Edit.AddText";
                newSourceButton.Visible = true;
            }
            else
            {
                newSourceButton.Visible = false;
            }

            resolutionWarnIcon.Visible = MyController.ShowResolutionWarning();
            // Tells the controller the viewer's pixel size, 716 by 716 as laid out, so previews
            // are rendered to fit it.
            MyController.PreviewSize = new System.Drawing.Size(_imaViewer.Width, _imaViewer.Height);

            // Removing before adding keeps exactly one subscription across repeated activations;
            // removing a delegate that was never added does nothing, and delegates for the same
            // target and method compare equal.
            MyController.PreviewReady -= new FormBorderComposition2.PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewReady += new FormBorderComposition2.PreviewReadyHandler(MyController_PreviewReady);

            MyController.PreviewStart -= new FormBorderComposition2.PreviewStartHandler(MyController_PreviewStart);
            MyController.PreviewStart += new FormBorderComposition2.PreviewStartHandler(MyController_PreviewStart);

            MyController.EditingDoneEvent -= new FormBorderComposition2.EditingDoneHandler(this.MyController_EditingDone);
            MyController.EditingDoneEvent += new FormBorderComposition2.EditingDoneHandler(this.MyController_EditingDone);

            MyController.NavigatingToEditEvent -= new FormBorderComposition2.NavigatingToEditHandler(this.MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new FormBorderComposition2.NavigatingToEditHandler(this.MyController_NavigatingToEditEvent);
            
            this.smoothScrollBox1.ScrollEvent -= new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            if (controller3 != null)
            {
                controller3.ControllerIsBusy -= new EventHandler(this.MyController_ControllerIsBusy);
                controller3.ControllerIsBusy += new EventHandler(this.MyController_ControllerIsBusy);
                controller3.ControllerReady -= new EventHandler(this.MyController_ControllerReady);
                controller3.ControllerReady += new EventHandler(this.MyController_ControllerReady);
            }

            // Fires after 100 milliseconds, once the UI thread is back in its message loop; the
            // tick hides the wait dialog, asks for the preview and restores panels.
            _delayActivateTimer = new System.Windows.Forms.Timer();
            _delayActivateTimer.Tick += _delayActivateTimer_Tick;
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
        }

        /// <summary>
        /// Only clears the active flag and stops the media check; the controller subscriptions are
        /// detached by LeavingForm, not here.
        /// </summary>
        public override void KioskViewRemoved()
        {
            // This function gets called when the form is removed from view

            this._formActive = false;
            this.StopCheckingForMediaGone();
        }

        /// <summary>
        /// Detaches from the controller only when the base class confirms the start-over.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool continuing = base.VerifyStartOver();
            if (continuing)
            {
                LeavingForm();
            }
            return continuing;
        }

        /// <summary>
        /// Proceeds only when the taker picks the continue button in the discard-changes dialog;
        /// the media check is stopped and the form detached before returning true.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            // Used to warn taker retouch changes will be discarded on image return to input screen
            bool continuing = ShowDiscardChangesWarning();
            if (continuing)
            {
                base.StopCheckingForMediaGone();
                LeavingForm();
            }
            return continuing;
        }
        #endregion

        #region IKioskViewTransition3 Members
        
        /// <summary>
        /// Keeps the queue manager button hidden on this screen.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Blocked while an edit panel is launching or the controller is busy. A pending resolution
        /// warning must be accepted first. With every hole filled, LeavingForm runs before the base
        /// class moves on so no further controller callbacks reach this form; otherwise the taker
        /// is told to add pictures and the next empty hole is made active and previewed.
        /// </summary>
        public override void HandleAction()
        {
            // This function is called when the taker wants to move forward in the sequence of forms
            //  and delegates to other methods to handle certain cases if necessary

            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            if (MyController.ShowResolutionWarning() && !ContinueWithResolution())
                return;
            
            if (MyController.AllImageHolesFilled)
            {
                LeavingForm();
                base.HandleAction();
            }
            else
            {
                FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
                if (controller3 != null)
                {
                    string dialogMessageKey = controller3.NeedImagesDialogMessageKey;
                    // A null key means the controller wants no dialog, but the next empty hole is
                    // still selected below.
                    if (dialogMessageKey != null)
                        ShowNeedImagesDialog(dialogMessageKey);
                }
                else
                    ShowFillHolesDialog();
                
                MyController.SetNextEmptyHole();
                MyController.NeedPreviewImage();
                UpdateProductNavigationGUI();
            }
        }

        /// <summary>
        /// Closing the edit panels here saves their open state in the controller before the base
        /// class moves back.
        /// </summary>
        public override void HandlePrevious()
        {
            // This function is called when the taker wants to move back in the sequence of forms

            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            DisposeEditPanels();

            base.HandlePrevious();
        }

        /// <summary>
        /// Returns false, refusing the start-over, while an edit panel is launching or the
        /// controller is busy.
        /// </summary>
        public override bool HandleStartOver()
        {
            // This function is called when the taker wants to move back to the first form

            if (_launchingEditPanel)
                return false;

            if (_isControllerBusy)
                return false;

            return base.HandleStartOver();
        }
        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Serves two roles set during activation: asking the controller to add text, or hiding the
        /// thumbnails and handing control to the controller to change the input device.
        /// </summary>
        private void newSourceButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            if (!newSourceButton.Visible)
                return;

            if (_newSourceButtonIsReallyAddTextButton)
            {
                // The add-text role is chosen only when the controller implements the extended
                // interface, so this cast holds; panels are closed and the form detached only if
                // the controller accepts.
                if (((FormBorderComposition2.IController3)MyController).QueryAddText())
                {
                    DisposeEditPanels();
                    LeavingForm();
                    ((FormBorderComposition2.IController3)MyController).AddText();
                }
            }
            else
            {
                // Cells are hidden and repainted at once so they vanish before the controller
                // navigates away.
                for (int i = 0; i < _imageCells.Length; i++)
                {
                    IBatchSelectionImageCell3 bsic = _imageCells[i];
                    if (bsic != null)
                    {
                        bsic.Visible = false;
                        bsic.PictureVisible = false;
                        bsic.Update();
                    }
                }
                DisposeEditPanels();
                LeavingForm();
                MyController.ChangeDevice();
            }
        }

        /// <summary>
        /// Ignored while busy, while a product change is in progress or while the picture edit
        /// panel is open. When PreviousProduct returns false nothing is refreshed; otherwise the
        /// preview, arrows and layout buttons are updated for the new product.
        /// </summary>
        private void previousProductButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            if (_isChangingProduct)
                return;

            // If the edit panel is up, don't do anything
            if (_editPanel1 != null && _editPanel1.Visible)
                return;

            _isChangingProduct = true;

            if (!MyController.PreviousProduct())
            {
                _isChangingProduct = false;
                return;
            }

            MyController.NeedPreviewImage();
            UpdateProductNavigationGUI();
            UpdateLayoutPanelButtons();
            _isChangingProduct = false;
        }

        /// <summary>
        /// Mirrors the previous-product handler. For example, moving from index 1 to 2 of 3
        /// products makes UpdateProductNavigationGUI disable this arrow, since 2 equals 3 minus 1.
        /// </summary>
        private void nextProductButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            // If the edit panel is up, don't do anything
            if (_editPanel1 != null && _editPanel1.Visible)
                return;

            if (_isChangingProduct)
                return;

            _isChangingProduct = true;

            if (!MyController.NextProduct())
            {
                _isChangingProduct = false;
                return;
            }

            MyController.NeedPreviewImage();
            UpdateProductNavigationGUI();
            UpdateLayoutPanelButtons();
            _isChangingProduct = false;
        }

        protected virtual bool PageHasImage
        {
            get { return true; }
        }

        /// <summary>
        /// Coordinates arrive in the viewer's own pixels. An extended controller first decides
        /// whether the point hits an image hole; if not, it handles the click itself and the form
        /// detaches and navigates only when the dialog result asks to quit.
        /// </summary>
        protected virtual void imaViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            // If the edit panel is up, ignore the newly selected image
            if (_editPanel1 != null && _editPanel1.Visible)
                return;

            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
            if (controller3 != null && !controller3.IsImageHoleClick(e.X, e.Y))
            {
                bool dialogQuit;
                controller3.HandleNonImageHoleClick(e.X, e.Y, out dialogQuit);
                if (dialogQuit)
                {
                    LeavingForm();
                    controller3.NavigateAfterNonImageHoleClick(e.X, e.Y);
                }
                return;
            }

            // The viewer size is passed with the point so the controller can relate the click to
            // the viewer's dimensions; a click at 358, 358 on the 716 by 716 viewer is its centre.
            double inx = (double)e.X;
            double iny = (double)e.Y;
            int prevHole = MyController.ActiveImageHole; // from before the click
            MyController.ImageHoleSelected(inx, iny, (double)this._imaViewer.Width, (double)this._imaViewer.Height);

            // If the edit panel is up and we're showing one of the items from the edit panel
            if (_editPanel1 != null && _editPanel1.Visible)
                MyController.NeedPreviewImage2(false);
            else
                MyController.NeedPreviewImage();

            // Clicking an empty hole only makes it active; the preview request above is all that
            // follows.
            if (MyController.ActiveImageHoleEmpty) // if empty frame was clicked, there's no more to do
                return;

            // If the edit panel is up 
            if (_editPanel1 != null && _editPanel1.Visible)
                return;

            int ftype = 2;
            switch (ftype)
            {
                case 0:
                    {
                        _launchingEditPanel = true;
                        if (!MyController.HasCreativeSet)
                            MyController.NeedPreviewImage2(true);

                        ShowEditPanel();
                        break;
                    }
                case 1:
                    {
                        MyController.RemoveActiveImage();
                        UpdateThumbnailSelectedStatus();
                        System.Windows.Forms.Application.DoEvents();// needed to flush out the queue 
                                      // and swallow up the mouse clicks that can get here too fast after you pick your selection
                        MyController.NeedPreviewImage();
                        break;
                    }
            }
        }
        /// <summary>
        /// Ignored while an edit panel is launching and for senders that are not cells. The
        /// scroller's top row is saved in the controller first so a later rebuild returns to the
        /// same place. Still images are inserted into the active hole, after asking to replace if
        /// one is already there; video cells only expand or collapse.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
              if (_launchingEditPanel)
                 return;
            
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell == null)
                return;

            MyController.ScrollerTopRow = smoothScrollBox1.NumberOfTopRow;

            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;

            if (!cell.VideoMode)
            {
                // a still image from inputselect was clicked
                CollapseAllCells(cell);

                // With an extended controller the decision is whether inserting would replace an
                // image; otherwise it is whether the active hole is empty.
                bool okayToAutoSelect;
                if (controller3 != null)
                    okayToAutoSelect = !controller3.InsertingAnImageWouldReplaceAnExistingImage;
                else
                    okayToAutoSelect = MyController.ActiveImageHoleEmpty;
                if (okayToAutoSelect)
                {
                    // Marks the cell, inserts its image, records it as the first image to display,
                    // refreshes every visible cell's quantity, requests a preview and tells the
                    // controller editing is done.
                    cell.Quantity = 1;
                    MyController.ImageSelected(cell.CellIndex);
                    MyController5.InitialDisplayImageIndex = cell.CellIndex;
                    UpdateThumbnailSelectedStatus();
                    MyController.NeedPreviewImage2(true);
                    MyController.EditingDone();
                }
                else
                {
                    // The busy check sits only on the replace path, which opens a dialog and
                    // removes an image.
                    if (_isControllerBusy)
                        return;

                    int dlgres = ShowReplaceDialog();

                    // Zero is the first button of the replace dialog, the replace button; any
                    // other index leaves the hole as it was.
                    if (dlgres == 0)
                    {
                        // The active image is removed before the new one is selected unless the
                        // extended controller says this step is not needed.
                        if (controller3 == null || controller3.NeedToCallRemoveActiveImageBeforeCallingImageSelected)
                            MyController.RemoveActiveImage();

                        MyController.ImageSelected(cell.CellIndex);
                        MyController5.InitialDisplayImageIndex = cell.CellIndex;
                        UpdateThumbnailSelectedStatus();
                        System.Windows.Forms.Application.DoEvents(); // needed to flush out the queue 
                                      // and swallow up the mouse clicks that can get here too fast after you pick your selection

                        MyController.NeedPreviewImage2(true);
                        if (_editPanel1 != null)
                            _editPanel1.UpdateButtons();
                    }
                }
                // Layout buttons depend on the active image, so they are refreshed whenever the
                // layout panel is showing.
                if (_editLayoutPanel != null && _editLayoutPanel.Visible)
                    UpdateLayoutPanelButtons();
            }
            else
            {
                // a video item from input select was clicked
                if (!cell.Expanded)
                {
                    CollapseAllCells(cell);
                    cell.Expanded = true;
                }
                else
                    CollapseAllCells(null);

            }
        }

        /// <summary>
        /// Collapses every visible, non-null cell; callers that want one cell open set it expanded
        /// afterwards, as the video branch does.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            int len = _imageCells.Length;
            for (int i = 0; i < len; i++)
            {
                IBatchSelectionImageCell3 bsic = _imageCells[i];
                if (bsic != null && bsic.Visible)
                {
                    bsic.Expanded = false;
                }
            }
        }

        /// <summary>
        /// Passes the cell's index to the controller both as the scroller position to restore and
        /// as the video to extract from.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;

            if (cell != null)
            {
                MyController.ScrollerTopRow = cell.CellIndex;
                MyController5.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }
        
        /// <summary>
        /// With an extended controller, the controller alone decides whether the panel may open;
        /// otherwise an empty active hole shows the fill-holes dialog instead of the panel.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
                return;

            if (_isControllerBusy)
                return;

            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
            if (controller3 != null)
            {
                if (controller3.OkayToShowEditPanelNow)
                    ShowEditPanel();
            }
            else
            {
                if (MyController.ActiveImageHoleEmpty)
                    ShowFillHolesDialog();
                else
                    ShowEditPanel();
            }
            
        }
        #endregion

        #region MyController event handlers
        /// <summary>
        /// Ignored for a null hole list or an inactive form; calls from another thread are re-run
        /// synchronously on the UI thread through Invoke.
        /// </summary>
        private void MyController_PreviewStart(int[] imageHoles)
        {
            if (imageHoles == null)
                return;
            if (!_formActive)
                return;

            if (this.InvokeRequired == true)
            {
                FormBorderComposition2.PreviewStartHandler d = new FormBorderComposition2.PreviewStartHandler(this.MyController_PreviewStart);
                this.Invoke(d, new object[] { imageHoles });
                return;
            }

            bool hasCreativeSet = MyController.HasCreativeSet;
        }

        /// <summary>
        /// Re-runs itself synchronously on the UI thread through Invoke, so the calling thread
        /// waits until the viewer is updated; ignored once the form is inactive.
        /// </summary>
        private void MyController_PreviewReady(System.Drawing.Image img)
        {
            if (!_formActive)
                return;

            if (this.InvokeRequired == true)
            {
                FormBorderComposition2.PreviewReadyHandler d = new FormBorderComposition2.PreviewReadyHandler(this.MyController_PreviewReady);
                this.Invoke(d, new object[] { img });
                return;
            }

            pleaseWaitLbl.Hide(); 
            // The form keeps no reference to the preview: after being handed to the viewer it is
            // disposed here.
            _imaViewer.PreRenderedImageSource = img;
            if (img != null)
            {
                img.Dispose();
                img = null;
            }

            _imaViewer.Visible = true;
            resolutionWarnIcon.Visible = MyController.ShowResolutionWarning();

            // Editing is enabled only when the active hole holds an image.
            if (MyController.ActiveImageHoleEmpty)
            {
                editButton.Enabled = false;
            }
            else
            {
                editButton.Enabled = true;
            }
        }

        /// <summary>
        /// Raised by the extended controller; sets the guard checked by navigation and click
        /// handlers.
        /// </summary>
        private void MyController_ControllerIsBusy(object sender, EventArgs e)
        {
            _isControllerBusy = true;
        }

        /// <summary>
        /// Clears the guard so navigation and clicks are handled again.
        /// </summary>
        private void MyController_ControllerReady(object sender, EventArgs e)
        {
            _isControllerBusy = false;
        }

        #endregion
        #region imageCells event handlers

        /// <summary>
        /// Resets every display field of a new cell to an empty default, then applies the per-index
        /// setup and horizontal position. CellIndex stays 0 here; GetControl assigns the real index
        /// after this returns.
        /// </summary>
        IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            IBatchSelectionImageCell3 cell = InstantiateImageCell();

            cell.CellIndex = 0;
            cell.EditsButtonVisible = false;
            cell.Expanded = false;
            if (cell is IBatchSelectionImageCell4)
            {
                ((IBatchSelectionImageCell4)cell).Title = "";
            }
            else
            {
                cell.Filename = "";
            }
            cell.ImageID = "";
            cell.MaximumQuantity = -1;
            cell.PictureVisible = false;
            cell.ProductInfo = "";
            cell.Quantity = 0;
            cell.Selectable = true;
            cell.ToggleMode = true;
            cell.WarningVisible = false;

            Control cellControl = cell as Control;
            InitializeImageCell(cell, index);
            // For example index 9 with seven cells per row gives row 1 and column 2, so a cell of
            // width w and height h lands at x 2 plus 2w and y 552 plus 100 plus h.
            cellControl.Location = HorizontalImageCellLocation(index, cell as Control);
            return cell;
        }

        //for cell3 interface 
        protected IBatchSelectionImageCell3[] ImageCell
        {
            get { return _imageCells; }
        }
        /// <summary>
        /// InitializeImageCell and GetControl cast the result to TNCollageCellXL, so an override
        /// must return that type or a subclass of it, or those casts throw.
        /// </summary>
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TNCollageCellXL();
        }

        protected virtual System.Drawing.Point HorizontalImageCellLocation(int index, Control cell)
        {
            int imageCellsPerRow = 7;
            int imageCellWidth = cell.Width;
            int imageCellHeight = 100 + cell.Height;//100 is for the button bar

            int row = index / imageCellsPerRow;
            int col = index % imageCellsPerRow;

            return new System.Drawing.Point(2 + (col * imageCellWidth), 552 + (row * imageCellHeight));
        }

        /// <summary>
        /// Column-first layout with seven cells per column; index 8 gives column 1 and row 1,
        /// placing a cell of width w and height h at x 686 plus w and y 83 plus 1 plus h.
        /// </summary>
        protected virtual System.Drawing.Point VerticalImageCellLocation(int index, Control cell)
        {


            int imageCellsPerColumn = 7;
            int imageCellWidth = cell.Width;
            int imageCellHeight = 1 + cell.Height; //for divider

            int column = index / imageCellsPerColumn;
            int row = index % imageCellsPerColumn;

            return new System.Drawing.Point(686 + (column * imageCellWidth), 83 + (row * imageCellHeight));
        }

        /// <summary>
        /// Names the cell after its index and loads its selected quantity from the controller using
        /// that index, since CellIndex has not been set yet.
        /// </summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {

            TNCollageCellXL ic = (TNCollageCellXL)cell;
                        
            ic.EditsButtonVisible = false;
            ic.Name = "imageCell" + index.ToString();
            ic.Quantity = MyController.GetThumbnailQuantity(index);
            ic.Update();
        }

        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsEnlargements";
            }
        }

        /// <summary>
        /// Shows the waiting indicator on the first cell, among the first _visibleImageCells, that
        /// has no picture yet; it expects those slots to hold cells.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            for (int i = 0; i < _visibleImageCells; i++)
            {
                IBatchSelectionImageCell3 cell = this.ImageCell[i];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }


        /// <summary>
        /// Acts only when the controller supports video sources. A video cell gets its time label,
        /// toggle mode, selectability and glyph from the controller; a still cell is set back to
        /// still-image values with the form's toggle mode.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (base.Controller is FormBorderComposition2.IController5)
            {
                if (MyController5.IsVideoSource(cell.CellIndex))
                {
                    // When the user mode setting is hidden or not enabled, the video cell is shown
                    // with minimized selection.
                    Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting disableExtractOption = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");

                    if (disableExtractOption.Hidden || !disableExtractOption.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }
                    cell.VideoTime = MyController5.VideoTime(cell.CellIndex);
                    cell.ShowVideoTimeLabel = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController5.IsVideoSelectable;

                    cell.ShowVideoGlyph = MyController5.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else
                {
                    cell.ShowVideoTimeLabel = false;
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }

        /// <summary>
        /// Holds the same value that MaxDimension returns, but the two are separate literals, so
        /// changing one does not change the other.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get { return 105; }

        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Re-runs itself on the UI thread; its parameterless signature lets it be wrapped in
        /// EditingDoneHandler. Detaching here means that once the controller heads to editing, no
        /// preview callbacks reach this form.
        /// </summary>
        private void MyController_NavigatingToEditEvent()
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new FormBorderComposition2.EditingDoneHandler(this.MyController_NavigatingToEditEvent));
            }
            else
            {
                this.LeavingForm();
            }
        }

        /// <summary>
        /// Re-runs itself on the UI thread, then refreshes the product arrows and position label
        /// after the controller finishes an edit.
        /// </summary>
        private void MyController_EditingDone()
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new FormBorderComposition2.EditingDoneHandler(this.MyController_EditingDone));
            }
            else
            {
                UpdateProductNavigationGUI();
            }
        }
        #endregion

        #region Local Functions

        /// <summary>
        /// The extended controller can choose the layout panel; otherwise the picture edit panel is
        /// used. Both are created once, reused until DisposeEditPanels, placed at the same point to
        /// the right of the viewer and shown modelessly.
        /// </summary>
        private void ShowEditPanel()
        {
            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
            if (controller3 != null && controller3.UseFormBorderCompositionEditPanel2)
            {
                if (_editLayoutPanel == null)
                {
                    _editLayoutPanel = new FormEditLayoutPanelXL(this);
                }
                _editLayoutPanel.Owner = this;
                UpdateLayoutPanelButtons();
                _editLayoutPanel.Location = new System.Drawing.Point(1480, 89);
                _editLayoutPanel.Show();
            }
            else
            {
                if (_editPanel1 == null)
                {
                    // The panel takes an ArrayList, so the static tags are copied into a new one,
                    // leaving the shared array unchanged.
                    ArrayList buttonArray = new ArrayList(_buttonArray.Length);
                    foreach (string s in _buttonArray)
                        buttonArray.Add(s);
                    _editPanel1 = new FormEditPicturePanelXL(this, buttonArray);
                }

                _editPanel1.Owner = this;
                _editPanel1.Location = new System.Drawing.Point(1480, 89);
                _editPanel1.Show();
            }
        }
        private void OnEditPanelDone(object editPanel, EventArgs dummyArgs)
        {
            ResetMessageText();
        }

        /// <summary>
        /// Uses the extended controller's message key when it supplies one, otherwise the screen's
        /// default message key.
        /// </summary>
        private void ResetMessageText()
        {
            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
            if (controller3 != null)
            {
                string messageKey = controller3.MessageTextKey;
                if (messageKey != null)
                    MessageTextKey = messageKey;
                else
                    MessageTextKey = "FormBorderComposition.Message";
            }
            else
                MessageTextKey = "FormBorderComposition.Message";
        }

        /// <summary>
        /// Modal; returns the index of the pressed button, where 0 is the replace button listed
        /// first and 1 is cancel.
        /// </summary>
        private int ShowReplaceDialog()
        {
            KioskMessageBoxXL replaceDialog = new KioskMessageBoxXL();
            replaceDialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            replaceDialog.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Dialog.Button.CancelPopUp";
            replaceDialog.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
            replaceDialog.AutoDismissButtonIndex = 0;
            replaceDialog.AutoDismissSeconds = 0;
            replaceDialog.MessageDatabaseKey = "FormBorderComposition.ReplacePicture";
            replaceDialog.Owner = this;
            replaceDialog.ShowDialog();
            return replaceDialog.ButtonPressed;
        }
        
        /// <summary>
        /// Returns true only for button 0, the continue button; cancel returns false and
        /// HandleAction stops.
        /// </summary>
        private bool ContinueWithResolution()
        {
            string resolutionMessageKey = "FormBorderComposition.ResolutionWarningMessage";
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.LabelDatabaseKeys = "Common.Continue,Common.Cancel";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.CancelPopUp";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.MessageDatabaseKey = resolutionMessageKey;
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.ShowDialog();
            return dialog.ButtonPressed == 0;
        }

        /// <summary>
        /// The message differs for a product set and a single creative, chosen by HasCreativeSet.
        /// </summary>
        private void ShowFillHolesDialog()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            if (MyController.HasCreativeSet)
                dialog.MessageDatabaseKey = "FormBorderComposition.CalendarNeedToFillHoles";
            else
                dialog.MessageDatabaseKey = "FormBorderComposition.CollageNeedToFillHoles";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Overridable alert showing the message key supplied by the controller, with a single OK
        /// button.
        /// </summary>
        protected virtual void ShowNeedImagesDialog(string messageKey)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.MessageDatabaseKey = messageKey;
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.Owner = this;
            dialog.ShowDialog();
        }
        
        /// <summary>
        /// Copies each visible cell's selected quantity from the controller using the cell's own
        /// index; null slots, released by the scroll box, are skipped.
        /// </summary>
        private void UpdateThumbnailSelectedStatus()
        {
            int len = _imageCells.Length;
            for (int i = 0; i < len; i++)
            {
                if (_imageCells[i] != null && _imageCells[i].Visible)
                {
                    _imageCells[i].Quantity = MyController.GetThumbnailQuantity(this._imageCells[i].CellIndex);
                    _imageCells[i].Update();
                }
            }
        }

        /// <summary>
        /// Cells that scroll into view get their quantities refreshed.
        /// </summary>
        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            UpdateThumbnailSelectedStatus();
        }

        /// <summary>
        /// Arrows and position label are shown only for a product set; UpdateProductNavigationGUI
        /// decides whether each arrow is enabled.
        /// </summary>
        private void SetupFormForProductsSet()
        {
            this.previousProductButton.Visible = true;
            this.nextProductButton.Visible = true;
            this.XofYLabel.Visible = true;
        }

        private void SetupFormForSingleCreative()
        {
            this.previousProductButton.Visible = false;
            this.nextProductButton.Visible = false;
            this.XofYLabel.Visible = false;
        }

        /// <summary>
        /// Runs only for a product set. Each arrow is disabled at its end of the range: with one
        /// product at index 0 both are disabled. The label text comes from the controller if it
        /// supplies one, else from the localized pattern with a 1-based index, for example 1 and 3
        /// for index 0 of 3, else empty.
        /// </summary>
        private void UpdateProductNavigationGUI()
        {
            if (MyController.HasCreativeSet)
            {
                this.previousProductButton.Enabled = true;
                this.nextProductButton.Enabled = true;

                if (MyController.ActiveProductIndex == 0)
                {
                    this.previousProductButton.Enabled = false;
                }
                if (MyController.ActiveProductIndex == MyController.NumberOfProducts - 1)
                {
                    this.nextProductButton.Enabled = false;
                }

                string XofYString = null;
                FormBorderComposition2.IController4 controller4 = MyController as FormBorderComposition2.IController4;
                if (controller4 != null)
                {
                    XofYString = controller4.GetXofYLabel(MyController.ActiveProductIndex);
                }

                if (controller4 != null)
                {
                    // The controller is told the active product index on every refresh, not only
                    // when the label text comes from it.
                    controller4.SetCTSFileName(MyController.ActiveProductIndex);
                }

                if (XofYString == null)
                {
                    XofYString = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY",
                                                                  new string[] { (MyController.ActiveProductIndex + 1).ToString(),
                                                                  MyController.NumberOfProducts.ToString() });
                }
                if (XofYString == null)
                {
                    XofYString = "";
                }

                this.XofYLabel.Text = XofYString;
            }
        }

        /// <summary>
        /// Buttons are cancel then continue; only index 1, continue, returns true, and the dialog's
        /// auto-dismiss index is 0, the cancel button.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            return (dialog.ButtonPressed == 1);
        }

        /// <summary>
        /// Reverses what KioskViewActivated set up: clears the active flag, detaches every
        /// controller and scroller subscription, clears cell indicators, drops the cell array and
        /// scroller rows, hides the viewer and disposes a pending timer. Afterwards _imageCells is
        /// null until SetupSmoothScroller builds it again.
        /// </summary>
        private void LeavingForm()
        {
            _formActive = false;
            MyController.PreviewReady -= new FormBorderComposition2.PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewStart -= new FormBorderComposition2.PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new FormBorderComposition2.EditingDoneHandler(this.MyController_EditingDone);
            MyController.NavigatingToEditEvent -= new FormBorderComposition2.NavigatingToEditHandler(this.MyController_NavigatingToEditEvent);
            this.smoothScrollBox1.ScrollEvent -= new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            FormBorderComposition2.IController3 controller3 = MyController as FormBorderComposition2.IController3;
            if (controller3 != null)
            {
                controller3.ControllerIsBusy -= new EventHandler(this.MyController_ControllerIsBusy);
                controller3.ControllerReady -= new EventHandler(this.MyController_ControllerReady);
            }

            for (int i = 0; i < _imageCells.Length; i++)
            {
                if (ImageCell[i] != null)
                {
                    ImageCell[i].PleaseWaitVisible = false;
                }
            }
            for (int i = 0; i < _imageCells.Length; i++)
            {
                if (_imageCells[i] != null)
                {
                    _imageCells[i] = null;
                }
            }
            _imageCells = null;

            // The scroll box clears all rows so the next activation starts from an empty scroller.
            this.smoothScrollBox1.RemoveAllRows(true);

            _imaViewer.Visible = false;

            if (_delayActivateTimer != null)
            {
                _delayActivateTimer.Stop();
                _delayActivateTimer.Tick -= _delayActivateTimer_Tick;
                _delayActivateTimer.Dispose();
                _delayActivateTimer = null;
            }
        }


        /// <summary>
        /// Hides the wait dialog, then returns if LeavingForm already released the timer. Otherwise
        /// it disposes the timer so it fires only once, asks for the preview, restores any panels,
        /// and plays audio if the controller asks.
        /// </summary>
        void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            if (_pleaseWaitDlg != null && !_pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg.Visible = false;
            }
            if (_delayActivateTimer == null)
                return;

            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= _delayActivateTimer_Tick;
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;
            if (_editPanel1 != null && _editPanel1.Visible)
                MyController.NeedPreviewImage2(true);
            else
                MyController.NeedPreviewImage();

            // ShowAnyPanels may open the picture panel modally, so the audio check below waits
            // until that panel is closed.
            ShowAnyPanels(); // from earlier visit to this form

            if (MyController.ShouldPlayAudio)
                this.PlayAudio();
           }
        #endregion

        #region IDropableDragItem Members

        /// <summary>
        /// Written by the Position setter.
        /// </summary>
        private System.Drawing.Point _dropPosition;
        private DragWindow _dragWindow;
        public System.Drawing.Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        public void WasLetGo(DragWindow dw)
        {
        }

        #endregion

        #region IProvideIRenderablesReadyHandler Members

        /// <summary>
        /// Runs only when no cell array exists. The top row is read before RemoveAllRows, the array
        /// is sized to the thumbnail count, and the scroll box is given this form as control and
        /// image provider. GetControl(0) runs as an argument, so cell 0 is built and stored before
        /// the scroll box is called; the saved row is restored last.
        /// </summary>
        protected virtual void SetupSmoothScroller()
        {
            if (_imageCells == null)
            {
                int tr = MyController.ScrollerTopRow;        //save here since next line gets rid of any info

                this.smoothScrollBox1.RemoveAllRows();
                _imageCells = new IBatchSelectionImageCell3[MyController.NumberOfThumbnails];
                this.smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1,
                        this.GetControl(0), this as IProvideScrollingControls, this as IProvideIRenderables);
                smoothScrollBox1.ScrollUntilRowAtTop(tr);    //now, go to where we saved
            }
        }

        protected virtual void imageCell_MouseIsDown(object sender, EventArgs e)
        {
        }

        #endregion

        #region IProvideScrollingControls Members

        /// <summary>
        /// Called by the scroll box for each row it needs. The cell shows its 1-based number, so
        /// control 4 shows 5, and gets its touch, mouse-down and extract handlers and its video
        /// settings before being stored in its slot. The mouse-down hookup casts to
        /// TNCollageCellXL.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            IBatchSelectionImageCell3 cell = CreateImageCell(controlnum);
            cell.CellIndex = controlnum;
            cell.AlternateProductText = (controlnum + 1).ToString();
            cell.UseAlternateProductText = true;
            cell.ShowProductLabel = true;
            cell.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
            ((TNCollageCellXL)(cell as TNCollageCellXL)).MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            cell.ExtractVideoButtonClicked += new EventHandler(imageCell_ExtractVideoButtonClicked);
            SetVideoMode(cell);
            _imageCells[controlnum] = cell;
            return (Control)cell;
        }
        #endregion

        #region IProvideIRenderables Members

        /// <summary>
        /// Tells the scroll box that rendering is done per control.
        /// </summary>
        public bool RenderImagesByControl(Control control ,int controlnum)
        {
            return true;
        }

        /// <summary>
        /// Each thumbnail uses the same image size.
        /// </summary>
        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.PLAY_SCREEN;
        }

        /// <summary>
        /// May be called from a rendering thread; BeginInvoke queues the update on the UI thread
        /// without waiting for it. A null image leaves the cell unselectable, and any error, for
        /// example a control that is not a cell, is logged.
        /// </summary>
        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            if (this.InvokeRequired)
            {
                IProvideIRenderablesReadyHandler d = new IProvideIRenderablesReadyHandler(this.ImageReady);
                this.BeginInvoke(d, new object[] { img, control, controlnum, imagenum });
            }
            else
            {
                try
                {
                    IBatchSelectionImageCell3 cell = control as IBatchSelectionImageCell3;
                    cell.PleaseWaitVisible = false;
                    cell.Picture = img;
                    cell.PictureVisible = true;
                    cell.Selectable = (img != null);
                }
                catch (Exception ex)
                {
                    this._logger.LogErr("Image Ready threw an error. " + ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Uses the product item at the same index as the control, so thumbnail order must match
        /// the controller's current product items. The item's product ID is overwritten before
        /// rendering. If rendering yields nothing, the item's input source is returned when it is
        /// renderable, otherwise null.
        /// </summary>
        public IRenderable ImageRenderable(System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            //FOR A SENSE OF ELEGANCE - THIS IS A GRANDFATHERED APPROACH:
            Velneto.PM.MIKEObjects.IProductItem thePI = MyController.CurrentProductItems[controlnum];
            thePI.ProductID = "Write1ToDisk";
            IRenderable retval = thePI.RenderProductItem();
            thePI = null;

            if (retval != null)
            {
                return retval;
            }

            //IF WE GOT HERE - LETS JUST FIND THE SDKIMAGEIO AND RETURN IT
            retval = MyController.CurrentProductItems[controlnum].InputSource.Source as IRenderable;

            return retval;
        }

        /// <summary>
        /// Largest thumbnail side requested from the renderer for every cell.
        /// </summary>
        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            return 105;
        }

        /// <summary>
        /// Each cell needs a single render.
        /// </summary>
        public int NumberofRenders(Control control, int controlnum)
        {
            return 1;
        }

        /// <summary>
        /// At most ten renders are queued at once.
        /// </summary>
        public int NumOutstandingRendersToQueue()
        {
            return 10;
        }

        /// <summary>
        /// Called when the scroll box releases a control. The slot is cleared only when the index
        /// is in range: with 12 slots, index 11 passes because 12 is not above 12, and index 12
        /// does not. The control is disposed either way.
        /// </summary>
        public void DoneWithControl(Control control, int controlnum)
        {
            //if we have our collection of abstract cells - we can lose one
            if (_imageCells != null && controlnum + 1 <= _imageCells.Length)
            {
                _imageCells[controlnum] = null;
            }

            if (control != null)
            {
                control.Dispose();
            }
        }

        #endregion

        #region IEditPicturePanel Members

        /// <summary>
        /// The move and zoom flags below report the controller's current limits; their setters
        /// deliberately ignore the value.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                return MyController.CanMoveUp;
            }
            set
            {
                // No set to implement
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                return MyController.CanMoveDown;
            }
            set
            {
                // No set to implement
            }
        }

        public bool moveLeftEnabled
        {
            get
            {
                return MyController.CanMoveLeft;
            }
            set
            {
                // No set to implement
            }
        }

        public bool moveRightEnabled
        {
            get
            {
                return MyController.CanMoveRight;
            }
            set
            {
                // No set to implement
            }
        }

        public bool zoomInEnabled
        {
            get
            {
                return MyController.CanZoomIn;
            }
            set
            {
                // No set to implement
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                return MyController.CanZoomOut;
            }
            set
            {
                // No set to implement
            }
        }

        /// <summary>
        /// Rotation is always offered.
        /// </summary>
        public bool rotateEnabled
        {
            get
            {
                return true;
            }
            set
            {
                // No set to implement
            }
        }

        /// <summary>
        /// Zoom, move and rotate act on the controller and leave the panel open. Tool tags close
        /// the panels first so their state is saved before the controller leaves the screen;
        /// Enhancement and MoreEdits then call the controller. Unknown tags are ignored.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "ZoomIn":
                    MyController.ZoomIn();
                    break;
                case "ZoomOut":
                    MyController.ZoomOut();
                    break;
                case "moveLeft":
                    MyController.MoveLeft();
                    break;
                case "moveRight":
                    MyController.MoveRight();
                    break;
                case "moveUp":
                    MyController.MoveUp();
                    break;
                case "moveDown":
                    MyController.MoveDown();
                    break;
                case "Rotate":
                    MyController.RotateActiveImage();
                    break;
                case "Enhancement":
                    DisposeEditPanels();
                    MyController.AutoEnhanceButtonClicked();
                    break;
                case "RetouchEditButton":
                    DisposeEditPanels();
                    break;
                case "PetEyeEditButton":
                    DisposeEditPanels();
                    break;
                case "RedEyeEditButton":
                    DisposeEditPanels();
                    break;
                case "BritContEditButton":
                    DisposeEditPanels();
                    break;
                case "SepiaEditButton":
                    DisposeEditPanels();
                    break;
                case "ColorAdjustEditButton":
                    DisposeEditPanels();
                    break;
                case "VibrancyEditButton":
                    DisposeEditPanels();
                    break;
                case "ZoomCropEditButton":
                    DisposeEditPanels();
                    break;
                case "AddTextEditButton":
                    DisposeEditPanels();
                    break;
                case "MoreEdits":
                    DisposeEditPanels();
                    MyController.EditButtonClicked();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both the getter and the setter bring this form back to the front; the getter always
        /// returns true.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                this.Activate();
                return true;
            }
            set
            {
                this.Activate();
            }
        }

        /// <summary>
        /// Reopens panels saved by DisposeEditPanels. A page of 0 or more reopens the picture panel
        /// on that page, modally, so this call blocks until the panel closes; then the layout panel
        /// is shown modelessly if it was visible.
        /// </summary>
        private void ShowAnyPanels()
        {
            if (MyController.EditPicturePanelPage >= 0)
            {
                if (_editPanel1 == null)
                {
                    ArrayList buttonArray = new ArrayList(_buttonArray.Length);
                    foreach (string s in _buttonArray)
                        buttonArray.Add(s);
                    _editPanel1 = new FormEditPicturePanelXL(this, buttonArray);
                }

                _editPanel1.setCurrentPagePanel(MyController.EditPicturePanelPage);
                _editPanel1.Owner = this;
                _editPanel1.UpdateButtons();
                _editPanel1.Location = new System.Drawing.Point(1480, 89);
                _editPanel1.ShowDialog();
            }
            if (MyController.EditLayoutPanelVisible)
            {
                if (_editLayoutPanel == null)
                {
                    _editLayoutPanel = new FormEditLayoutPanelXL(this);
                }
                _editLayoutPanel.Owner = this;
                UpdateLayoutPanelButtons();
                _editLayoutPanel.Location = new System.Drawing.Point(1480, 89);
                _editLayoutPanel.Show();
            }
        }
        /// <summary>
        /// Saves each panel's state in the controller before disposing it: a visible picture panel
        /// on page 2 stores 2, a hidden one stores -1, and the layout panel stores its visibility.
        /// Both fields are null afterwards.
        /// </summary>
        private void DisposeEditPanels()
        {
            if (_editLayoutPanel != null)
            {
                if (_editLayoutPanel.Visible)
                {
                    MyController.EditLayoutPanelVisible = true;
                }
                else
                {
                    MyController.EditLayoutPanelVisible = false;
                }
                _editLayoutPanel.Hide();
                _editLayoutPanel.Dispose();
                _editLayoutPanel = null;
            }
            if (_editPanel1 != null)
            {
                if (_editPanel1.Visible)
                {
                    MyController.EditPicturePanelPage = _editPanel1.CurrentPagePanel;
                }
                else
                {
                    MyController.EditPicturePanelPage = -1;
                }
                _editPanel1.Hide();
                _editPanel1.Dispose();
                _editPanel1 = null;
            }
        }
        #endregion //IEditPicturePanel

        #region IEditLayoutPanel Members

        /// <summary>
        /// Does nothing without a layout panel. With an image on the page, the resize buttons
        /// follow the controller's limits for the active hole; otherwise picture editing buttons
        /// are disabled. Errors are logged, not thrown.
        /// </summary>
        public void UpdateLayoutPanelButtons()
        {
            if (_editLayoutPanel == null)
                return;

            try
            {
                if (MyController.PageHasImage)
                {
                    _editLayoutPanel.SetMakePictureBiggerEnabled(MyController6.CanMakeImageBigger(MyController.ActiveImageHole));
                    _editLayoutPanel.SetMakePictureSmallerEnabled(MyController6.CanMakeImageSmaller(MyController.ActiveImageHole));
                    _editLayoutPanel.SetEditPictureButtonsEnabled(true);
                }
                else
                {
                    _editLayoutPanel.SetEditPictureButtonsEnabled(false);
                }
            }
            catch (Exception exp)
            {
                _logger.LogErr("Error in UpdateLayoutPanelButtons() enabling and/or disabling buttons. {0}", exp.ToString());
            }
        }


        /// <summary>
        /// Layout changes refresh the layout buttons afterwards; edit-picture and add-text close
        /// the panels first so their state is saved before the controller leaves the screen.
        /// Unknown tags are ignored.
        /// </summary>
        public void editLayoutButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "ShufflePictures":
                    MyController.Shuffle();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception exp)
                    {
                        _logger.LogWarn("exception in editLayoutButtonClick: {0}", exp.ToString());
                    }
                    break;
                case "UnShufflePictures":
                    MyController.Unshuffle();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception exp)
                    {
                        _logger.LogWarn("exception in editLayoutButtonClick: {0}", exp.ToString());
                    }
                    break;
                case "MakePictureBigger":
                    MyController.MakeImageBigger();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception exp)
                    {
                        _logger.LogWarn("exception in editLayoutButtonClick: {0}", exp.ToString());
                    }
                    break;
                case "MakePictureSmaller":
                    MyController.MakeImageSmaller();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception exp)
                    {
                        _logger.LogWarn("exception in editLayoutButtonClick: {0}", exp.ToString());
                    }
                    break;
                case "Rotate":
                    MyController.RotateImage();
                    break;
                case "EditPicture":
                    DisposeEditPanels();
                    MyController.EditImage();
                    break;
                case "AddText":
                    DisposeEditPanels();
                    MyController.AddText();
                    break;
                case "DeletePicture":
                    MyController.RemoveImage();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception exp)
                    {
                        _logger.LogWarn("exception in editLayoutButtonClick: {0}", exp.ToString());
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both accessors use the layout panel, so they need it to exist: the getter reports its
        /// visibility, and the setter copies that visibility into the controller and reactivates
        /// this form.
        /// </summary>
        public bool EditLayoutPanelClosed
        {
            get
            {
                return _editLayoutPanel.Visible;
            }
            set
            {
                MyController.EditLayoutPanelVisible = _editLayoutPanel.Visible;
                this.Activate();
            }
        }
        #endregion //IEditLayoutPanel

        #region IKioskActionHandler Members

        /// <summary>
        /// The action button is always shown on this screen.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Graphic key for the action button.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// Text key for the action button.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }
        #endregion
    }
}
