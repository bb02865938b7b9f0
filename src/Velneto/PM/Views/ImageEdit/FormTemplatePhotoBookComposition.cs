/*
 * A kiosk screen for filling the image holes of a multi-image product template. A strip of
 * thumbnail cells pages through the customer's images, along the bottom for landscape products and
 * down the side for portrait ones, and a large viewer shows a preview of the product rendered by
 * the controller. All data comes from the nested IController: KioskViewActivated configures it,
 * subscribes to its events and asks for previews, and the controller answers through
 * ThumbnailReady, PreviewStart, PreviewReady, EditingDoneEvent and NavigatingToEditEvent, whose
 * handlers marshal onto the UI thread when needed. Touching a cell puts that image in the active
 * hole, clicking the preview selects a hole and offers edit or replace, and Edit opens a modal
 * edit panel. _formActive and LeavingForm bound the time when controller callbacks are acted on,
 * and each exit path shown calls LeavingForm to unsubscribe and stop the flash timers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
  /// <summary>
  /// This class is the form for the Composite Image Edit screens
  /// </summary>
  [System.CLSCompliant(false)]
  public class FormTemplatePhotoBookComposition : KioskEditFormBase, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
	{
		/// <summary>
		/// Created in the constructor under a fixed category name.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// Index of the thumbnail page now shown. -1 means no page is shown, so ShowPage's
        /// same-page early return can never match, and ForceShowPage resets it to -1 for that
        /// reason.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Global index of the first thumbnail on the current page, page × visible cells; page 2
        /// with 7 cells gives 14.
        /// </summary>
        protected int _initialImage;
        /// <summary>
        /// True from KioskViewActivated until LeavingForm or KioskViewRemoved. The preview and
        /// thumbnail handlers return at once while it is false, so callbacks that arrive after the
        /// form is left do not touch its controls.
        /// </summary>
        protected bool _formActive = false;
        /// <summary>
        /// Format string for the track bar's position text, loaded from media text the first time
        /// it is needed and then reused.
        /// </summary>
        private string _positionText;
        /// <summary>
        /// Edit panel, created on the first activation and kept across activations; its IsEditing
        /// flag is read on each activation to decide whether to reopen it.
        /// </summary>
        private FormBorderCompositionEditPanel _editPanelDlg;

        /// <summary>
        /// Timer that blinks pleaseWaitLbl; created lazily by the PleaseWaitFlashTimer property and
        /// disposed by assigning null to it.
        /// </summary>
        private Timer _pleaseWaitFlashTimer;

        /// <summary>
        /// Orientation the current layout reflects. It starts as Landscape to match the designer
        /// layout, so SetupFormForLandscapeProduct does nothing until a portrait product has been
        /// shown.
        /// </summary>
        private OrientationEnum _currentFormOrientation = OrientationEnum.Landscape;

        private System.ComponentModel.Container components;

		/// <summary>
		/// Page selector; ShowPage sets its range to 0..LastPage and its value to the shown page.
		/// </summary>
		private KioskTrackBarEx _trackBar;
		private ImageButton startOverButton;
		private TransparentLabel startOverLabel;
		private ImageButton previousButton;
		private TransparentLabel previousLabel;
		private ImageButton saveButton;
		private TransparentLabel saveLabel;
		private ImageBox navigationBackground;
		private ImageBox collageArea;
		private ImageBox yellowReflect;
		private ImageBox blueReflection1;
		private ImageBox blueReflection2;
		private ImageButton newSourceButton;
		private TransparentLabel newSourceLabel;
		private ImageButton previousProductButton;
		private ImageButton nextProductButton;
		private TransparentLabel previousProductLabel;
		private TransparentLabel nextProductLabel;
		/// <summary>
		/// Shows the product's "X of Y" position, set by UpdateProductNavigationGUI.
		/// </summary>
		private TransparentLabel XofYLabel;
		/// <summary>
		/// Shows the rendered product preview. Its size is sent to the controller as PreviewSize,
		/// and mouse-up coordinates on it are mapped to image holes.
		/// </summary>
		private ImaViewer _imaViewer;
		private ImageButton buttonPagePrevious;
        /// <summary>
        /// Please-wait overlay placed over the viewer area; it starts hidden and is hidden again
        /// when a preview arrives.
        /// </summary>
        private TransparentLabel pleaseWaitLbl;
        private ImageButton editButton;
        private TransparentLabel editLabel;
        private ImageButton buttonPageNext;

		/// <summary>
		/// Number of cells used per page: 7 for landscape products and 5 for portrait. It drives
		/// all paging arithmetic and is sent to the controller as PageSize. All ImageCellCount
		/// cells exist either way.
		/// </summary>
		private int _visibleImageCells = 7;

        // -------------------------------------------------------------------------------

        private Timer _imageHolePleaseWaitFlashTimer;
        /// <summary>
        /// Image-hole indices whose preview render has started but not finished. It is filled from
        /// PreviewStart and cleared by PreviewReady and LeavingForm, always under a lock on the
        /// list itself.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        /// <summary>
        /// Flipped on each tick of the image-hole flash timer.
        /// </summary>
        private bool _imageHolePleaseWaitVisible;

        /// <summary>
        /// Settings passed to the base form, also kept here.
        /// </summary>
        private ViewSettings _viewSettings;

        /// <summary>
        /// True while the edit panel is open or about to open. Most click handlers return at once
        /// while it is set, so input does not act on the collage mid-edit.
        /// </summary>
        private bool _editing = false;
        /// <summary>
        /// Image hole that was active when the edit panel was last opened.
        /// </summary>
        private int _editActiveImageHole = -1;
        /// <summary>
        /// One-shot timer that finishes activation shortly after KioskViewActivated returns; it
        /// disposes itself on its first tick.
        /// </summary>
        private Timer _delayActivateTimer;

        /// <summary>
        /// Set when an IController2 paused thumbnail caching for an image selection; PreviewReady
        /// resumes caching once and clears it.
        /// </summary>
        private bool _mustResumeThumbnailCaching = false;
        /// <summary>
        /// Re-entry guard for the previous/next product buttons while a product change is in
        /// progress.
        /// </summary>
        private bool _isChangingProduct = false;

        // -------------------------------------------------------------------------------

        private IController MyController      // convenience method
        {
            // Returns Controller as IController. When no controller is attached and DebugMode is
            // on, one DummyController with no navigator is created and reused instead. Otherwise a
            // missing or non-IController controller yields null.
            get 
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                return Controller as IController;
            } 
        }

		/// <summary>
		/// Builds the designer controls, wires image-change notifications, then creates the
		/// thumbnail cells and the please-wait dialog.
		/// </summary>
		public FormTemplatePhotoBookComposition( ViewSettings viewSettings ) : base( viewSettings )
		{
            _viewSettings = viewSettings;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add ValueChanged methods to force data binding immediately
			_trackBar.ImageChanged += this.buttonPagePrevious.UnderlyingImageChangedHandler;
			_trackBar.ImageChanged += this.buttonPageNext.UnderlyingImageChangedHandler;
			_imaViewer.ImageChanged += this.XofYLabel.UnderlyingImageChangedHandler;
			
			// create loginghelper first
			_logger = new LoggingHelper("FormTemplateBookComposition");
	
			// Must follow InitializeComponent, because CreateImageCells adds each cell to this
			// form's Controls and orders it against the designer controls.
			_imageCells = CreateImageCells();

            // Shown on every activation and hidden by the delayed-activation tick; disposed in
            // Dispose.
            _pleaseWaitDlg = new PleaseWaitDialog();
            _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
            _pleaseWaitDlg.SetLabelFontCategory(TextCategory.DialogMessage);
		}

        /// <summary>
        /// Hides and disposes the please-wait dialog, then the designer components, before the base
        /// dispose.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (_pleaseWaitDlg != null)
                {
                    _pleaseWaitDlg.Visible = false;
                    _pleaseWaitDlg.Dispose();
                    _pleaseWaitDlg = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
            this.buttonPagePrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.XofYLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.collageArea = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.newSourceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.newSourceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousProductLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.nextProductLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.editLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // _trackBar
            // 
            this._trackBar.BarKey = "FormBorderComposition.LandscapeTrackbar";
            this._trackBar.DrawBarToLength = true;
            this._trackBar.KnobKey = "FormBorderComposition.HorizTrackKnob";
            this._trackBar.LocalizedCoordsLanguage = "";
            this._trackBar.Location = new System.Drawing.Point(43, 691);
            this._trackBar.Maximum = 100;
            this._trackBar.Minimum = 0;
            this._trackBar.Name = "_trackBar";
            this._trackBar.PositionTextBackgroundVisible = true;
            this._trackBar.PositionTextBorderVisible = true;
            this._trackBar.Size = new System.Drawing.Size(804, 65);
            this._trackBar.TabIndex = 7;
            this._trackBar.Value = 50;
            this._trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this._trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.AutoClickEnabled = true;
            this.buttonPagePrevious.AutoClicksPerSecond = 10F;
            this.buttonPagePrevious.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = null;
            this.buttonPagePrevious.Location = new System.Drawing.Point(6, 687);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.Size = new System.Drawing.Size(53, 76);
            this.buttonPagePrevious.StaticContentControl = true;
            this.buttonPagePrevious.TabIndex = 15;
            this.buttonPagePrevious.Text = "PagePrevious";
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = ((byte)(255));
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.Click += new System.EventHandler(this.buttonPageLeft_Click);
            this.buttonPagePrevious.AutoClick += new System.EventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.AutoClickEnabled = true;
            this.buttonPageNext.AutoClicksPerSecond = 10F;
            this.buttonPageNext.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = null;
            this.buttonPageNext.Location = new System.Drawing.Point(839, 687);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.Size = new System.Drawing.Size(53, 76);
            this.buttonPageNext.StaticContentControl = true;
            this.buttonPageNext.TabIndex = 16;
            this.buttonPageNext.Text = "buttonPageNext";
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = ((byte)(255));
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.Click += new System.EventHandler(this.buttonPageRight_Click);
            this.buttonPageNext.AutoClick += new System.EventHandler(this.buttonPageRight_Click);
            // 
            // _imaViewer
            // 
            this._imaViewer.BackColor = System.Drawing.Color.Black;
            this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._imaViewer.ForeColor = System.Drawing.Color.Black;
            this._imaViewer.Location = new System.Drawing.Point(77, 92);
            this._imaViewer.Name = "_imaViewer";
            this._imaViewer.Size = new System.Drawing.Size(739, 451);
            this._imaViewer.TabIndex = 17;
            this._imaViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            // 
            // XofYLabel
            // 
            this.XofYLabel.DatabaseKey = null;
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.XofYLabel.ForeColor = System.Drawing.Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new System.Drawing.Point(748, 527);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new System.Drawing.Size(123, 16);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 85;
            this.XofYLabel.Text = "Reset";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = null;
            this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = ((byte)(255));
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormBorderComposition.EditNavigationExtra";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 682);
            this.navigationBackground.TabIndex = 61;
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.VoiceOver;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 51;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = ((byte)(255));
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(900, 453);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(116, 45);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 52;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.VoiceOver;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 49;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((byte)(255));
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(900, 318);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(116, 45);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 50;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.VoiceOver;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 46;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenHeading;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(900, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(116, 45);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 47;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenHeading;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // collageArea
            // 
            this.collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
            this.collageArea.Location = new System.Drawing.Point(0, 79);
            this.collageArea.Name = "collageArea";
            this.collageArea.Size = new System.Drawing.Size(889, 480);
            this.collageArea.TabIndex = 62;
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(22, 282);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.Size = new System.Drawing.Size(53, 76);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 63;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = ((byte)(255));
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(822, 282);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.Size = new System.Drawing.Size(53, 76);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 64;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = ((byte)(255));
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 78;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 79;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.TabIndex = 80;
            // 
            // newSourceButton
            // 
            this.newSourceButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.VoiceOver;
            this.newSourceButton.DatabaseKey = "Common.ChangeDevice";
            this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new System.Drawing.Point(918, 632);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.Size = new System.Drawing.Size(79, 79);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 81;
            this.newSourceButton.Text = null;
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = null;
            this.newSourceButton.TextDatabaseKey = null;
            this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = ((byte)(255));
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.Click += new System.EventHandler(this.newSourceButton_Click);
            // 
            // newSourceLabel
            // 
            this.newSourceLabel.DatabaseKey = "FormBorderComposition.ChangeInput";
            this.newSourceLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.newSourceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.newSourceLabel.ForeColor = System.Drawing.Color.White;
            this.newSourceLabel.IdentifierForControl = null;
            this.newSourceLabel.Location = new System.Drawing.Point(900, 712);
            this.newSourceLabel.Name = "newSourceLabel";
            this.newSourceLabel.Size = new System.Drawing.Size(116, 32);
            this.newSourceLabel.StaticContentControl = true;
            this.newSourceLabel.TabIndex = 82;
            this.newSourceLabel.Text = "Reset";
            this.newSourceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.newSourceLabel.TextAlignLocked = false;
            this.newSourceLabel.TextColorKey = null;
            this.newSourceLabel.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.newSourceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.newSourceLabel.TextMargin = 0;
            this.newSourceLabel.TextOpacity = ((byte)(255));
            this.newSourceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceLabel.TextUseParentText = true;
            this.newSourceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousProductLabel
            // 
            this.previousProductLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousProductLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.previousProductLabel.ForeColor = System.Drawing.Color.White;
            this.previousProductLabel.IdentifierForControl = null;
            this.previousProductLabel.Location = new System.Drawing.Point(18, 359);
            this.previousProductLabel.Name = "previousProductLabel";
            this.previousProductLabel.Size = new System.Drawing.Size(57, 54);
            this.previousProductLabel.StaticContentControl = true;
            this.previousProductLabel.TabIndex = 83;
            this.previousProductLabel.Text = "Reset";
            this.previousProductLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousProductLabel.TextAlignLocked = false;
            this.previousProductLabel.TextColorKey = null;
            this.previousProductLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.previousProductLabel.TextMargin = 0;
            this.previousProductLabel.TextOpacity = ((byte)(255));
            this.previousProductLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductLabel.TextUseParentText = true;
            this.previousProductLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextProductLabel
            // 
            this.nextProductLabel.DatabaseKey = "ICE_BTN_NEXT";
            this.nextProductLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.nextProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.nextProductLabel.ForeColor = System.Drawing.Color.White;
            this.nextProductLabel.IdentifierForControl = null;
            this.nextProductLabel.Location = new System.Drawing.Point(818, 359);
            this.nextProductLabel.Name = "nextProductLabel";
            this.nextProductLabel.Size = new System.Drawing.Size(57, 54);
            this.nextProductLabel.StaticContentControl = true;
            this.nextProductLabel.TabIndex = 84;
            this.nextProductLabel.Text = "Reset";
            this.nextProductLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.nextProductLabel.TextAlignLocked = false;
            this.nextProductLabel.TextColorKey = null;
            this.nextProductLabel.TextDatabaseKey = "ICE_BTN_NEXT";
            this.nextProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.nextProductLabel.TextMargin = 0;
            this.nextProductLabel.TextOpacity = ((byte)(255));
            this.nextProductLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductLabel.TextUseParentText = true;
            this.nextProductLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DocumentMessage;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(77, 92);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(739, 451);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DocumentMessage;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = ((byte)(255));
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            // 
            // editButton
            // 
            this.editButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.VoiceOver;
            this.editButton.DatabaseKey = "TN6ImageCell.EditsEnlargements";
            this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new System.Drawing.Point(918, 516);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(79, 79);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 87;
            this.editButton.Text = null;
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = null;
            this.editButton.TextDatabaseKey = null;
            this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = ((byte)(255));
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // editLabel
            // 
            this.editLabel.DatabaseKey = "FormBorderComposition.edit";
            this.editLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.editLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.editLabel.ForeColor = System.Drawing.Color.White;
            this.editLabel.IdentifierForControl = null;
            this.editLabel.Location = new System.Drawing.Point(900, 596);
            this.editLabel.Name = "editLabel";
            this.editLabel.Size = new System.Drawing.Size(116, 32);
            this.editLabel.StaticContentControl = true;
            this.editLabel.TabIndex = 88;
            this.editLabel.Text = "Reset";
            this.editLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.editLabel.TextAlignLocked = false;
            this.editLabel.TextColorKey = null;
            this.editLabel.TextDatabaseKey = "FormBorderComposition.edit";
            this.editLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InterviewScreenSubHeading;
            this.editLabel.TextMargin = 0;
            this.editLabel.TextOpacity = ((byte)(255));
            this.editLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editLabel.TextUseParentText = true;
            this.editLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormTemplatePhotoBookComposition
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.editLabel);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this.nextProductLabel);
            this.Controls.Add(this.previousProductLabel);
            this.Controls.Add(this.newSourceLabel);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.buttonPageNext);
            this.Controls.Add(this.buttonPagePrevious);
            this.Controls.Add(this._trackBar);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this._imaViewer);
            this.Controls.Add(this.collageArea);
            this.MessageTextKey = "FormBorderComposition.Message";
            this.Name = "FormTemplatePhotoBookComposition";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderComposition";
            this.Controls.SetChildIndex(this.collageArea, 0);
            this.Controls.SetChildIndex(this._imaViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this._trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPagePrevious, 0);
            this.Controls.SetChildIndex(this.buttonPageNext, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.newSourceLabel, 0);
            this.Controls.SetChildIndex(this.previousProductLabel, 0);
            this.Controls.SetChildIndex(this.nextProductLabel, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.editLabel, 0);
            this.ResumeLayout(false);

        }
		#endregion
        
        #region IKioskViewTransition Members

        /// <summary>
        /// Invoked immediately after the Kiosk Application changes the Current View to this
        /// view.
        /// </summary>
        public void KioskViewActivated()
        {
			// Owner is set to the active form so the dialog stays above it. Update paints it at
			// once, because the rest of activation runs on the UI thread before pending paint
			// messages are handled.
			_pleaseWaitDlg.Owner = Form.ActiveForm;
            _pleaseWaitDlg.Visible = true;
            _pleaseWaitDlg.BringToFront();
            _pleaseWaitDlg.Update();

		    _formActive = true;
            // Cleared here and set again from the edit panel's state later in this method.
            _editing = false;

            // The viewer stays hidden until the first PreviewReady gives it an image.
            _imaViewer.Visible = false;
            // Tells the controller the form is entering before its orientation, counts and page
            // are read.
            MyController.EnteringForm();

            // The cell count must be set before the portrait setup runs, because that setup hides
            // every cell at or beyond _visibleImageCells.
            if( MyController.ProductOrientation == OrientationEnum.Landscape )
            {
                _visibleImageCells = 7;
                SetupFormForLandscapeProduct();
            }
            else
            {
                _visibleImageCells = 5;
                SetupFormForPortraitProduct();
            }

            SetupFormForSingleCreative();

			UpdateProductNavigationGUI();

			// Thumbnail size, page size and preview size are passed before handlers are subscribed
			// and the first page is shown, so the controller renders to match this layout.
			MyController.ThumbnailSize = MaximumImageDimension;
			MyController.PageSize=_visibleImageCells;
            MyController.PreviewSize = new Size(_imaViewer.Width, _imaViewer.Height);

            // Wire up data event handlers.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            // Each handler is removed before it is added, so repeated activations leave exactly
            // one subscription; removing a delegate that is not subscribed has no effect.
            MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewStart -= new PreviewStartHandler(MyController_PreviewStart);
            MyController.PreviewStart += new PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new EditingDoneHandler(MyController_EditingDone);
            MyController.EditingDoneEvent += new EditingDoneHandler(MyController_EditingDone);
            MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new NavigatingToEditHandler(MyController_NavigatingToEditEvent);

			// Forced, because _page may still equal the controller's current page from an earlier
			// visit, and a plain ShowPage would then return without refreshing the cells.
			ForceShowPage(MyController.CurrentPage);

            // Setup the edit panel popup dialog test.
            if (_editPanelDlg == null)
                _editPanelDlg = new FormBorderCompositionEditPanel((FormBorderCompositionEditPanel.IController)MyController);

            // Reading the property creates the timer if needed, and a new timer is already
            // enabled.
            ImageHolePleaseWaitFlashTimer.Start();
            _activePleaseWaitLabels.Clear();

            CreatePleaseWaitLabels();

            // Resumes an edit that was in progress when the form was last left; the
            // delayed-activation tick reopens the panel when this is true.
            _editing = _editPanelDlg.IsEditing;

            // The rest of activation (hiding the wait dialog, audio, the first preview request,
            // reopening the edit panel) runs on this timer's first tick, 100 ms later, from the
            // message loop rather than inside this call.
            _delayActivateTimer = new Timer();
            _delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100; // milliseconds
            _delayActivateTimer.Start();
        }

		/// <summary>
		/// Resets _page so ShowPage's same-page check cannot skip the refresh.
		/// </summary>
		private void ForceShowPage( int page )
		{
			_page = -1;
			ShowPage( page );
		}

		/// <summary>
		/// Shows one page of thumbnails: sets paging controls, re-indexes every visible cell to its
		/// global thumbnail, tells the controller the new page, and starts the please-wait
		/// indicator on the first cell without a picture. Pictures arrive later through
		/// ThumbnailReady.
		/// </summary>
		private void ShowPage( int page )
		{
		    // Repeat requests for the page already shown, such as a track bar event for the same
		    // value, do nothing.
		    if( _page == page )
		    {
		        return;
		    }

		    _page = page;
		    _initialImage = _page * _visibleImageCells;

            int lastPage = LastPage;
            // Paging controls are enabled only when there is more than one page; LastPage is 0 for
            // a single page and -1 when there are no thumbnails.
            bool navigationVisible = lastPage > 0;
            buttonPageNext.Enabled              = navigationVisible;
            buttonPagePrevious.Enabled          = navigationVisible;

            // update the page tracker for multi-page

            if (navigationVisible)
            {
                _trackBar.Minimum = 0;
                _trackBar.Maximum = LastPage;
                _trackBar.Value = page;
                this._trackBar.Enabled = true;
            }
            else
            {
                this._trackBar.Enabled = false;
            }

		    int count = MyController.NumberOfThumbnails;

			for( int i=0; i < _visibleImageCells; i++ )
			{
				IBatchSelectionImageCell cell = ImageCell[i];

                cell.PleaseWaitVisible = false;
				cell.Selectable   = true;
				// Global thumbnail index for this cell; on page 1 with 7 cells, cell 3 gets index
				// 10.
				cell.CellIndex    = _page * _visibleImageCells + i;
				cell.ImageID      = MyController.GetThumbnailID( cell.CellIndex );
				// Cells past the last thumbnail are hidden; with 17 thumbnails and 7 per page,
				// page 2 shows cells 0–2 (indices 14–16) and hides cells 3–6.
				cell.Visible      = cell.CellIndex < count;
				cell.Expanded     = false;
				// The old picture is hidden until ThumbnailReady delivers this page's image.
				cell.PictureVisible = false;
				if( cell.Visible )
					cell.Quantity = MyController.GetThumbnailQuantity( cell.CellIndex );

				cell.Update();
			}

            // Tell the view that the page number has changed. This will allow other UI stuff to update.
            MyController.PageChanged(page);

            ((Control)this).Update();

           // Marks the first cell still lacking a picture as waiting.
           PleaseWaitNextCell();
		}

        /// <summary>
        /// Zero-based index of the last page, ceiling(total ÷ per page) − 1. With 17 thumbnails and
        /// 7 per page: 17/7 = 2, remainder so 3, result 2. With 14: 2, no remainder, result 1. With
        /// 0 thumbnails the result is -1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int totalThumbnails = MyController.NumberOfThumbnails;
                int lastPage = totalThumbnails / _visibleImageCells;
                if (totalThumbnails > (lastPage * _visibleImageCells))
                    lastPage++;

                return lastPage - 1;
            }
        }

        /// <summary>
        /// Only clears the active flag; unsubscribing and timer cleanup happen in LeavingForm.
        /// </summary>
        public void KioskViewRemoved()
		{
		    _formActive = false;
		}

        /// <summary>
        /// The platform action button is hidden; the form's own Done button on the right navigation
        /// panel handles saving.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "PM2K_CONTINUE_LBL"; }
        }

        /// <summary>
        /// The platform's previous and start-over buttons are hidden; the form's own buttons on the
        /// right call HandlePrevious and HandleStartOver instead.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        protected override bool VerifyStartOver()
        {
            // The base confirmation decides; only when it confirms does the form unsubscribe and
            // stop its timers.
            bool verified = base.VerifyStartOver();
            if( verified )
            {
                LeavingForm(); // verified means this is the final I am leaving this form message.
            }
            return verified;
        }

        protected override bool VerifyPrevious()
        {
            // Uses this form's discard-changes prompt; true only when the continue button is
            // pressed.
            bool verified = ShowDiscardChangesWarning();
            if( verified )
                LeavingForm(); // verified means this is the final I am leaving this form message.
            return verified;
        }

        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

		#endregion

        #region Event Handlers

        // --------------------------------------------------------------------
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // Ignored while editing, by this form's flag or by the edit panel's own IsEditing
            // flag.
            if (_editing)
                return;

            if (_editPanelDlg.IsEditing)
                return;

            // Go on or warn and stay?
            if (MyController.AllImageHolesFilled)
            {
                LeavingForm();
                base.HandleAction();
            }
            else
            {
                // Otherwise the customer is told to fill the holes, the controller moves the
                // active hole to the next empty one, and a new preview is requested to show that
                // change.
                ShowFillHolesDialog();
                MyController.SetNextEmptyHole();
                MyController.NeedPreviewImage();
                UpdateProductNavigationGUI();
            }
        }

        // --------------------------------------------------------------------
        private void previousButton_Click(object sender, System.EventArgs e)
        {
            if (_editing)
                return;

            if (_editPanelDlg.IsEditing)
                return;

            base.HandlePrevious();
        }

        // --------------------------------------------------------------------
        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            if (_editing)
                return;

            if (_editPanelDlg.IsEditing)
                return;

            base.HandleStartOver();
        }

        // -----------------------------------------------------------------------
        private void newSourceButton_Click(object sender, System.EventArgs e)
        {
            if (_editing)
                return;

            if (_editPanelDlg.IsEditing)
                return;

            // Hides every created cell, not only the visible ones, so no stale thumbnails remain
            // on screen while the input device is changed.
            for (int i = 0; i < ImageCellCount; i++)
            {
                IBatchSelectionImageCell imageCell = ImageCell[i];

                imageCell.Visible = false;
                imageCell.PictureVisible = false;
                imageCell.Update();
            }

            // Unsubscribes before ChangeDevice so controller events raised by the change are not
            // handled here.
            LeavingForm(); // so that we can start a new form.

            MyController.ChangeDevice();
        }

        // ---------------------------------------------------------------------
        private void previousProductButton_Click(object sender, System.EventArgs e)
        {
            if (_editing)
                return;

            if (_editPanelDlg.IsEditing)
                return;

            // Drops clicks that arrive while a product change is still running.
            if (_isChangingProduct)
                return;

            _isChangingProduct = true;

            // Ask the controller for the previous product.
            if (MyController.PreviousProduct() == false)
            {
                _isChangingProduct = false;
                return;
            }

            using (Graphics g = this.CreateGraphics())
            {
                // Translates the rectangle of hole 0 into form coordinates; the graphics object is
                // disposed by the using block.
                PositionPleaseWaitLabel(g, 0);
            }

            // Requests a preview of the newly active product, then refreshes the arrows and the X
            // of Y label.
            MyController.NeedPreviewImage();

            // Update the GUI
            UpdateProductNavigationGUI();

            // Cleared only after the preview request and GUI update, so the whole change counts as
            // in progress.
            _isChangingProduct = false;
        }

        // ---------------------------------------------------------------------
        private void nextProductButton_Click(object sender, System.EventArgs e)
        {
            // Same sequence as the previous-product handler, moving forward through the
            // controller's products.
            if (_editing)
                return;

            if (_editPanelDlg.IsEditing)
                return;

            if (_isChangingProduct)
                return;

            _isChangingProduct = true;

            // Ask the controller for the next product.
            if (MyController.NextProduct() == false)
            {
                _isChangingProduct = false;
                return;
            }

            using (Graphics g = this.CreateGraphics())
            {
                PositionPleaseWaitLabel(g, 0);
            }

            MyController.NeedPreviewImage();

            // Update the GUI
            UpdateProductNavigationGUI();

            _isChangingProduct = false;
        }

        // ---------------------------------------------------------------------
        private void imaViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_editing)
                return;

            // Pixel coordinates relative to the viewer; the controller receives them together with
            // the viewer's size to work out which hole was hit.
            double xloc = e.X;
            double yloc = e.Y;

            int activeImageHole = MyController.ActiveImageHole;
            MyController.ImageHoleSelected (   xloc, 
                                                yloc, 
                                                _imaViewer.Width,
                                                _imaViewer.Height);

            // Requests a preview so it reflects the newly selected hole.
            this.MyController.NeedPreviewImage();

            // An empty hole needs no dialog; it is filled by touching a thumbnail cell.
            if( MyController.ActiveImageHoleEmpty )
                return;

            int retval = 0;
            // Returns 0 for edit, 1 for replace and 2 for cancel; cancel matches neither branch
            // and does nothing.
            retval = ShowEditReplaceDialog();
            if( retval == 0 ) // EDIT
            {
                // Set before the preview request so clicks are ignored until ShowEditPanel has
                // shown and then closed the modal panel.
                _editing = true;

			    MyController.NeedPreviewImage2( true );

			    ShowEditPanel();
            }
            else if( retval == 1 ) // Replace
            {
                // Empties the active hole so the next cell touch fills it, refreshes cell
                // quantities, and lets pending messages repaint before requesting a new preview.
                MyController.RemoveActiveImage();
                UpdateThumbnailSelectedStatus();
                Application.DoEvents();
                MyController.NeedPreviewImage(); 
			}
		}

        // --------------------------------------------------------------------
        protected virtual void imageCell_ImageCellTouched(object sender, System.EventArgs e)
        {
            if (_editing)
                return;

            // Only image cells raise this event; any other sender is ignored.
            IBatchSelectionImageCell cell = sender as IBatchSelectionImageCell;
            if (cell == null)
                return;

            // Empty hole: the touched image goes straight into it. When the controller supports
            // IController2, thumbnail caching is paused, and the result is kept so PreviewReady
            // knows whether to resume it.
            if (MyController.ActiveImageHoleEmpty)
            {
                IController2 controller = MyController as IController2;
                if (controller != null)
                    _mustResumeThumbnailCaching = controller.PauseThumbnailCaching();

                // On empty spot, just select image and exit with results
                cell.Quantity = 1;

                // Lets the cell repaint with its new quantity before the controller does the
                // selection.
                Application.DoEvents();

                // Uses the cell's global thumbnail index, not its position on the page.
                MyController.ImageSelected(cell.CellIndex);
                UpdateThumbnailSelectedStatus();
                this.MyController.NeedPreviewImage2(true);

                // Signals the controller that the selection is finished; the controller may answer
                // with EditingDoneEvent.
                this.MyController.EditingDone();
            }
            else
            {
                // Occupied hole: replacement happens only if the first dialog button (0) is
                // pressed; the old image is removed before the new one is selected.
                if (ShowReplaceDialog() == 0) // yup, wants to replace.
                {
                    IController2 controller = MyController as IController2;
                    if (controller != null)
                        _mustResumeThumbnailCaching = controller.PauseThumbnailCaching();

                    MyController.RemoveActiveImage();
                    MyController.ImageSelected(cell.CellIndex);
                    UpdateThumbnailSelectedStatus();
                    Application.DoEvents();
                    this.MyController.NeedPreviewImage2(true);
                }
            }
        }

		private void buttonEdit_Click(object sender, System.EventArgs e)
		{
			// An empty hole has nothing to edit, so the fill-holes message is shown instead of the
			// panel.
			if( this.MyController.ActiveImageHoleEmpty )
			{
                // User forgot to put an image in a hole. 
                ShowFillHolesDialog();
			}
			else
			{
                ShowEditPanel();
			}
		}

		private void buttonPageLeft_Click(object sender, System.EventArgs e)
		{
            if (_editing)
                return;

            int page;
			// Wraps from the first page to the last; with 3 pages, pressing left on page 0 shows
			// page 2.
			if( _page == 0 )
				page = LastPage;
			else
				page = _page - 1;

			ShowPage( page );
		}

		private void buttonPageRight_Click(object sender, System.EventArgs e)
		{
            if (_editing)
                return;

            int page = 0;
 			// Wraps from the last page to the first; with 3 pages, pressing right on page 2 shows
 			// page 0.
 			if( _page == LastPage )
				page = 0;
			else
				page = _page + 1;

			ShowPage( page );
		}

        // --------------------------------------------------------------------
        private void MyController_PreviewStart( int[] imageHoles )
        {
            // A null hole list and events after the form was left are both ignored.
            if (imageHoles == null)
                return;

            if( _formActive == false )
                return;

            // Re-enters on the UI thread with Invoke, which blocks the raising thread until the
            // handler has run.
            if (this.InvokeRequired)
            {
                this.Invoke(new PreviewStartHandler(MyController_PreviewStart), new object[] { imageHoles });
                return;
            }

            // Records every hole whose preview has started rendering.
            for (int i=0; i<imageHoles.Length; i++)
                ActivateImageHolePleaseWait(imageHoles[i]);
           
            // Marks the view busy until PreviewReady clears it.
            this.ViewBusy = true;
        }

        // --------------------------------------------------------------------
        private void MyController_PreviewReady(System.Drawing.Image img)
        {
            if( _formActive == false )
                return;

            // Re-enters on the UI thread with Invoke, like PreviewStart.
            if (this.InvokeRequired)
            {
                this.Invoke(new PreviewReadyHandler(MyController_PreviewReady), new object[] { (Image)img });
                return;
            }

            // Assigning null stops, unhooks and disposes the blink timer; the overlay is then
            // hidden.
            this.PleaseWaitFlashTimer = null;
            this.pleaseWaitLbl.Hide();

            // The pending-hole list is cleared under the same lock used wherever it is changed.
            lock (_activePleaseWaitLabels)
            {
                _imageHolePleaseWaitVisible = false;

                foreach (int i in _activePleaseWaitLabels)
                    i.ToString();

                _activePleaseWaitLabels.Clear();
            }

            // Show the image in the image viewer.
            _imaViewer.PreRenderedImageSource = img;	
            if (img != null)
            {
                img.Dispose();
                img = null;
            }

            this._imaViewer.Visible = true;
           
            ViewBusy = false;

            // Resumes caching only if an earlier selection paused it, and only once per pause.
            if (_mustResumeThumbnailCaching)
            {
                _mustResumeThumbnailCaching = false;
                IController2 controller = MyController as IController2;
                if (controller != null)
                    controller.ResumeThumbnailCaching();
            }
        }

        // --------------------------------------------------------------------
        private void MyController_ThumbnailReady(int index, System.Drawing.Image img)
        {
            if( _formActive == false )
                return;

            // Uses BeginInvoke, so the raising thread does not wait for the UI thread while
            // thumbnails stream in.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, (Image)img });
                return;
            }

            // Find the corresponding image cell to this index.
            int cell = index - (_page * _visibleImageCells);
            if (cell < 0 || cell >= _visibleImageCells)
                return;

            IBatchSelectionImageCell imageCell = ImageCell[cell];

            imageCell.PleaseWaitVisible = false;

            imageCell.Picture = img;
            imageCell.PictureVisible = true;
            // A cell whose image failed to load (null) shows no picture and cannot be selected.
            imageCell.Selectable = (img != null);
            if (img == null)
            {
                int qty = imageCell.Quantity;
            }

            // Queue up the next cell to invoke.
            int nextIndex = cell + 1;
            // When the next cell on the page is visible, the please-wait indicator moves to the
            // first cell still without a picture.
            if (nextIndex < _visibleImageCells && ImageCell[nextIndex].Visible)
                PleaseWaitNextCell();
        }

        // --------------------------------------------------------------------
        /// <summary>
        /// This will create an array of image cells.  The type of image cell is
        /// determined by InstantiateImageCell.
        /// </summary>
        /// <returns> An array of images cells (with their proper locations default have an index being zero)</returns>
        private IBatchSelectionImageCell[] CreateImageCells()
        {
            // Creates ImageCellCount cells once; orientation changes later only move them and
            // change their backgrounds.
            IBatchSelectionImageCell[] cells = new IBatchSelectionImageCell[ImageCellCount];
            for (int i = 0; i < ImageCellCount; i++)
            {
                cells[i] = CreateImageCell(i);
                this.Controls.Add(cells[i] as Control);
                // Child index 1 puts each cell just below the topmost control in the z-order.
                this.Controls.SetChildIndex(cells[i] as Control, 1);
            }
            return cells;
        }

        // --------------------------------------------------------------------
        /// <summary>
        /// Creates and initializes an image cell.
        /// </summary>
        private IBatchSelectionImageCell CreateImageCell(int index)
        {
            // Sets neutral defaults on the new cell before InitializeImageCell, so a subclass's
            // initialisation can override them.
            IBatchSelectionImageCell imageCell = InstantiateImageCell();
            imageCell.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            imageCell.CellIndex = 0;
            imageCell.EditsButtonVisible = false;
            imageCell.Expanded = false;
            // Cells implementing IBatchSelectionImageCell4 get an empty title; any other cell gets
            // an empty file name.
            if( imageCell is IBatchSelectionImageCell4 )
                ((IBatchSelectionImageCell4)imageCell).Title = "";
            else
                imageCell.Filename = "";
            imageCell.ImageID = "";
            imageCell.MaximumQuantity = -1;
            imageCell.PictureVisible = false;
            imageCell.ProductInfo = "";
            imageCell.Quantity = 0;
            imageCell.Selectable = true;
            imageCell.ToggleMode = true;
            imageCell.WarningVisible = false;

            Control control = imageCell as Control;

            InitializeImageCell(imageCell, index);

            control.Name = "imageCell" + index;
            // Starts in the horizontal layout to match the initial Landscape orientation.
            control.Location = this.HorizontalImageCellLocation(index, control);
            return imageCell;
        }

        // --------------------------------------------------------------------
        protected IBatchSelectionImageCell[] ImageCell
        {
            get { return _imageCells; }
        }

        // --------------------------------------------------------------------
        protected virtual int ImageCellCount
        {
            // All 7 cells are created; portrait layouts use only the first _visibleImageCells of
            // them.
            get { return 7; }
        }

        // --------------------------------------------------------------------
        protected virtual IBatchSelectionImageCell InstantiateImageCell()
        {
            // InitializeImageCell and both orientation setups treat each cell as a TNCollageCell,
            // so an override must return that type or one derived from it.
            return new TNCollageCell();
        }

        // --------------------------------------------------------------------
        protected virtual System.Drawing.Point HorizontalImageCellLocation( int index, Control cell)
        {
            // Lays cells out in rows of 7: x = 2 + column × width, y = 552 + row × (height + 100).
            // A cell 120 wide at index 3 lands at (362, 552); indices 0–6 all share row 0.
            int numberOnRow = 7;
            int width = cell.Width;
            int height = 100 + cell.Height;

            int row = index / numberOnRow;
            int col = index % numberOnRow; 

            return new System.Drawing.Point(2 + col * width, 552 + row * height);
        }

        // --------------------------------------------------------------------
        protected virtual System.Drawing.Point VerticalImageCellLocation(int index, Control cell)
        {
            // Same arithmetic as the horizontal layout with the axes swapped: x = 686 + row ×
            // width, y = 83 + column × (height + 1). A cell 130 high at index 2 lands at y = 83 +
            // 2 × 131 = 345.
            int numberOnRow = 7;
            int width = cell.Width;
            int height = 1 + cell.Height;

            int row = index / numberOnRow;
            int col = index % numberOnRow; 

            return new System.Drawing.Point(686 + row * width, 83 + col * height);
        }

        // --------------------------------------------------------------------
        protected virtual void InitializeImageCell( IBatchSelectionImageCell cell, int index)
        {
            // A hard cast: a cell that is not a TNCollageCell throws here.
            TNCollageCell cell2 = (TNCollageCell)cell;

            cell2.EditsButtonVisible = false;
            cell2.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            // Background keys are numbered from 1 by cell position, so index 0 uses background 1.
            cell2.RegularBackgroundDatabaseKey = string.Format("FormBorderComposition.ImageCellLandscapeBackground{0}", index + 1);
            cell2.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            cell2.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            cell2.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
        }

        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get { return "TN6ImageCell.EditsEnlargements"; }
        }

        // --------------------------------------------------------------------
        private void PleaseWaitNextCell()
        {
            // Scans visible cells in order and marks only the first one without a picture as
            // waiting, so at most one cell is marked per call.
            for (int i = 0; i < _visibleImageCells; i++)
            {
                IBatchSelectionImageCell cell = ImageCell[i];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    return;
                }
            }
        }

        protected virtual int MaximumImageDimension
        {
            // Sent to the controller as ThumbnailSize at activation.
            get { return 105; }
        }

        // ---------------------------------------------------------------------
        private void MyController_NavigatingToEditEvent()
        {
            if (this.InvokeRequired)
            {
                // Invoke is given an EditingDoneHandler, whose parameterless signature matches
                // this method.
                this.Invoke(new EditingDoneHandler(MyController_NavigatingToEditEvent));
                return;
            }
            // The form stops handling controller callbacks while the controller moves to the edit
            // screen.
            LeavingForm();

        }

        // ---------------------------------------------------------------------
        private void MyController_EditingDone()
        {
            if (this.InvokeRequired)
            {
                // Re-enters on the UI thread, then refreshes the product arrows and the X of Y
                // label.
                this.Invoke(new EditingDoneHandler(MyController_EditingDone));
                return;
            }

            // Update the GUI
            UpdateProductNavigationGUI();
        }


        // ---------------------------------------------------------------------
        private void trackBar_ValueModified(object sender, System.EventArgs e)
        {
            // ShowPage returns early when the value is the page already shown.
            ShowPage(_trackBar.Value);
        }

        // ---------------------------------------------------------------------
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            // Works from the track bar's current value rather than the position argument.
            int pageNumber = _trackBar.Value;
            string firstID = MyController.GetThumbnailID(pageNumber * _visibleImageCells);
            string lastID;
            // The last ID is the last cell of a full page, or the last thumbnail overall on the
            // final page; with 17 thumbnails and 7 per page, page 2 spans indices 14 to 16.
            if( pageNumber < LastPage )
            {
                lastID = MyController.GetThumbnailID(((pageNumber+1) * _visibleImageCells) - 1);
            }
            else
            {
                lastID = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
            }

            // A page holding one image shows only that image's ID.
            if (lastID.Equals(firstID))
                return lastID;

            if( _positionText == null )
                _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            // Fills the cached format string with the first and last IDs of the page.
            return string.Format(_positionText, firstID, lastID);
        }
        #endregion

        private void ShowEditPanel()
        {
            // Blocks until the modal panel closes; _editing stays set for the whole time and is
            // cleared afterwards.
            _editing = true;

            _editActiveImageHole = MyController.ActiveImageHole;

            // Cleared before the panel is shown; the panel's own flag is what later activations
            // read to decide whether to reopen it.
            _editPanelDlg.IsEditing = false;

            // The edit-panel instructions play only while the controller's flag is set, and the
            // flag is cleared before they play.
            if (MyController.ShouldPlayEditPanelAudio)
            {
                MyController.ShouldPlayEditPanelAudio = false;
                MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.Instruction);
            }

            // The screen message is switched while the panel is open and put back when ShowDialog
            // returns.
            MessageTextKey = "FormBorderCompositionEditPanel.Message";
            _editPanelDlg.ShowDialog(); // this is a modal dialog
            MessageTextKey = "FormBorderComposition.Message";

            _editing = false;
        }

        private int ShowReplaceDialog()
        {
            // Two-button prompt; the result is the index of the pressed button, 0 for replace.
            KioskMessageBox msgBox = new KioskMessageBox();        

            msgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            msgBox.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
            msgBox.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormBorderComposition.ReplacePicture";

            msgBox.Owner = this; // so that this form is beneath the dialog
			msgBox.ShowDialog();

            return msgBox.ButtonPressed;		// 0 = replace, 1 = cancel
		}

        private int ShowEditReplaceDialog()
        {
            // Three-button prompt whose result selects edit (0), replace (1) or cancel (2) in
            // imaViewer_MouseUp.
            KioskMessageBox msgBox = new KioskMessageBox();        

            msgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            msgBox.ButtonDatabaseKeys = "FormBorderComposition.EditPicture,FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
            msgBox.LabelDatabaseKeys = "FormBorderComposition.Edit,FormBorderComposition.Replace,FormBorderComposition.Cancel";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormBorderComposition.EditReplacePicture";

            msgBox.Owner = this; // so that this form is beneath the dialog
			msgBox.ShowDialog();

            return msgBox.ButtonPressed;		// 0 = edit, 1 = replace, 2 = cancel
        }

        private void ShowFillHolesDialog()
        {
            // Single-button notice; which button was pressed is not read.
            KioskMessageBox msgBox = new KioskMessageBox();        

            msgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            msgBox.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormBorderComposition.CollageNeedToFillHoles";

            msgBox.Owner = this; // so that this form is beneath the dialog
            msgBox.ShowDialog();

        }

        private void UpdateThumbnailSelectedStatus()
        {
            // Refreshes quantities only for visible cells, so cells hidden in portrait layout are
            // skipped.
            int numCells = _imageCells.Length;
            for( int i=0; i<numCells; i++ )
            {
                if (_imageCells[i].Visible)
                    _imageCells[i].Quantity = MyController.GetThumbnailQuantity(_imageCells[i].CellIndex);
            }
        }

        private void SetupFormForLandscapeProduct()
        {
            // Does nothing when the layout is already landscape; otherwise puts controls back to
            // the designer positions and keys.
            if (_currentFormOrientation == OrientationEnum.Landscape)
                return;
            
            SuspendLayout();

            this.collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
            this.collageArea.Location = new System.Drawing.Point(0, 79);
            this.collageArea.Size = new System.Drawing.Size (889, 480);

            // This is required to un-lock the size; otherwise it is locked from the last time the TN changed sizes
            this._imaViewer.UnlockSize();

            this._imaViewer.Location = new System.Drawing.Point(77, 92);
            this._imaViewer.Size = new System.Drawing.Size(739, 451);

            this.previousProductButton.Location = new System.Drawing.Point(22, 282);
            this.previousProductButton.Size = new Size(53, 76);

            this.nextProductButton.Location = new System.Drawing.Point(822, 282);
            this.nextProductButton.Size = new Size(53, 76);

            this.previousProductLabel.Location = new System.Drawing.Point(18, 359);
            this.nextProductLabel.Location = new System.Drawing.Point(818, 359);

            this.XofYLabel.Location = new System.Drawing.Point(748, 527);
            this.XofYLabel.TextAlign = ContentAlignment.TopRight;

            this.buttonPagePrevious.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPagePrevious.Location = new System.Drawing.Point(6, 687);
            this.buttonPagePrevious.Size = new Size(53, 76);
            
            this.buttonPageNext.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageNext.Location = new System.Drawing.Point(839, 687);
            this.buttonPageNext.Size = new Size(53, 76);

            this._trackBar.Size = new System.Drawing.Size (804, 65);
            this._trackBar.BarKey = "FormBorderComposition.LandscapeTrackbar";
            this._trackBar.KnobKey = "FormBorderComposition.HorizTrackKnob";
            this._trackBar.Location = new System.Drawing.Point(43, 691);

            // All 7 cells are re-laid out in a row with landscape backgrounds and shown.
            for (int i=0; i<_imageCells.Length; i++)
            {
                TNCollageCell cell = _imageCells[i] as TNCollageCell;
                cell.Location = HorizontalImageCellLocation (i, cell);
                cell.RegularBackgroundDatabaseKey = string.Format ("FormBorderComposition.ImageCellLandscapeBackground{0}", i + 1);
                cell.Visible = true;
            }

            // The please-wait overlay is set slightly inside the viewer's bounds.
            pleaseWaitLbl.Location = new Point(80, 96);
            pleaseWaitLbl.Size = new Size (728, 440);

            ResumeLayout();

            _currentFormOrientation = OrientationEnum.Landscape;
        }

        private void SetupFormForPortraitProduct()
        {
            // Does nothing when the layout is already portrait; otherwise moves the viewer, arrows
            // and labels, and turns the paging controls and track bar vertical.
            if (_currentFormOrientation == OrientationEnum.Portrait)
                return;

            this.SuspendLayout();

            this.collageArea.DatabaseKey = "FormBorderComposition.PortraitCollageArea";
            this.collageArea.Location = new System.Drawing.Point(0, 79);
            this.collageArea.Size = new System.Drawing.Size (691, 682);

            this._imaViewer.UnlockSize();

            this._imaViewer.Location = new System.Drawing.Point(79, 94);
            this._imaViewer.Size = new System.Drawing.Size(541, 634);

            this.previousProductButton.Location = new System.Drawing.Point(22, 385);
            this.nextProductButton.Location = new System.Drawing.Point(627, 385);

            this.previousProductLabel.Location = new System.Drawing.Point(18, 463);
            this.nextProductLabel.Location = new System.Drawing.Point(623, 463);

            this.XofYLabel.Location = new System.Drawing.Point(288, 725);
            this.XofYLabel.TextAlign = ContentAlignment.MiddleCenter;

            this.buttonPagePrevious.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonPagePrevious.Location = new System.Drawing.Point (814, 84);
            this.buttonPagePrevious.Size = new Size(76, 53);

            this.buttonPageNext.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonPageNext.Location = new System.Drawing.Point(814, 711);
            this.buttonPageNext.Size = new Size(76, 53);

            this._trackBar.Size = new System.Drawing.Size (65, 609);
            this._trackBar.BarKey = "FormBorderComposition.PortraitTrackbar";
            this._trackBar.KnobKey = "FormBorderComposition.VertTrackKnob";
            this._trackBar.Location = new System.Drawing.Point(816, 118);

            // Cells are stacked vertically with portrait backgrounds; cells at or beyond
            // _visibleImageCells (5 for portrait) are then hidden, which overrides the Visible set
            // just before.
            for (int i=0; i<_imageCells.Length; i++)
            {
                TNCollageCell cell = _imageCells[i] as TNCollageCell;
                cell.Location = VerticalImageCellLocation (i, cell);
                cell.RegularBackgroundDatabaseKey = string.Format ("FormBorderComposition.ImageCellPortraitBackground{0}", i + 1);
                cell.Visible = true;

                if (i < _visibleImageCells)
                    cell.Visible = true;
                else
                    cell.Visible = false;
            }

            // The please-wait overlay matches the portrait viewer's bounds exactly.
            pleaseWaitLbl.Location = new Point(79, 94);
            pleaseWaitLbl.Size = new Size (541, 634);

            ResumeLayout();

            _currentFormOrientation = OrientationEnum.Portrait;
        }

        /// <summary>
        /// Shows the product arrows and the X of Y label and hides the arrow captions.
        /// </summary>
        private void SetupFormForProductsSet()
        {
            this.previousProductButton.Visible = true;
            this.nextProductButton.Visible = true;
            this.previousProductLabel.Visible = false;
            this.nextProductLabel.Visible = false;
            this.XofYLabel.Visible = true;
        }

        /// <summary>
        /// Same visibility settings as SetupFormForProductsSet: arrows and X of Y label shown,
        /// arrow captions hidden.
        /// </summary>
        private void SetupFormForSingleCreative()
        {
            this.previousProductButton.Visible = true;
            this.nextProductButton.Visible = true;
            this.previousProductLabel.Visible = false;
            this.nextProductLabel.Visible = false;
            this.XofYLabel.Visible = true;
        }



        private void UpdateProductNavigationGUI()
        {
            // Both arrows are enabled, then disabled at the ends of the product list. With 3
            // products at index 2 only next is disabled; with 1 product both are.
            previousProductButton.Enabled = true;
            nextProductButton.Enabled = true;

            if( MyController.ActiveProductIndex == 0 )
                previousProductButton.Enabled = false;
 
            if( MyController.ActiveProductIndex == (MyController.NumberOfProducts-1) )
                nextProductButton.Enabled = false;

            // The index is shown 1-based; index 0 of 3 products substitutes "1" and "3" into the
            // XofY text.
            string str = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY", new string[] {(MyController.ActiveProductIndex+1).ToString(), MyController.NumberOfProducts.ToString()});
            this.XofYLabel.Text = str;
        }

        // ---------------------------------------------------------------------
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox messageBox = new KioskMessageBox();    

            messageBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            messageBox.LabelDatabaseKeys  = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            
            messageBox.Owner = this; // so that this form is beneath the dialog
            messageBox.ShowDialog();

            // Only the second button (continue, index 1) confirms; any other result keeps the
            // customer on this form.
            return (messageBox.ButtonPressed == 1);
        }

        private void LeavingForm()
        {
            // Cleared first, so callbacks already queued through Invoke or BeginInvoke return
            // without acting once they run.
            _formActive = false;

            // Remove data event handlers.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewStart -= new PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new EditingDoneHandler(MyController_EditingDone);
            MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(MyController_NavigatingToEditEvent);

            // Clear out preview please wait.
            for (int i=0; i<ImageCellCount; i++)
               ImageCell[i].PleaseWaitVisible = false;

            this._imaViewer.Visible = false;

            lock (_activePleaseWaitLabels)
                _activePleaseWaitLabels.Clear();

            // Assigning null stops and disposes both flash timers; new ones are created lazily on
            // the next activation.
            ImageHolePleaseWaitFlashTimer = null;

            this.PleaseWaitFlashTimer = null;
        }

        // ----------------------------------------------------------------------
        private void _pleaseWaitFlashTimer_Tick(object sender, System.EventArgs e)
        {
            // Toggles the overlay on each 500 ms tick, so it blinks once a second.
            if (this.pleaseWaitLbl.Visible)
                this.pleaseWaitLbl.Hide();
            else
                this.pleaseWaitLbl.Show();
        }

        // ----------------------------------------------------------------------
        private Timer PleaseWaitFlashTimer
        {
            get
            {
                // The getter creates, hooks and enables the timer on first use, so reading the
                // property starts the blinking.
                lock (this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
                        _pleaseWaitFlashTimer = new Timer();
                        _pleaseWaitFlashTimer.Interval = 500;
                        _pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Enabled = true;
                    }
                    return _pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // Only null does anything: it stops, unhooks and disposes the timer. Assigning
                    // a non-null timer is ignored.
                    if (value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }



        // --------------------------------------------------------------------------

        private void ImageHolePleaseWaitFlashTimer_Tick(object sender, System.EventArgs e)
        {
            ArrayList activePleaseWaitLabels;
            lock (_activePleaseWaitLabels)
            {
                // Takes a snapshot of the pending holes under the lock, then flips the shared
                // visibility flag.
                activePleaseWaitLabels = (ArrayList)_activePleaseWaitLabels.Clone();
            }

            _imageHolePleaseWaitVisible = !_imageHolePleaseWaitVisible;
        }

        private Timer ImageHolePleaseWaitFlashTimer
        {
            // Same lazy create-and-start pattern as PleaseWaitFlashTimer, with the same 500 ms
            // interval.
            get
            {
                lock(this)
                {
                    if (_imageHolePleaseWaitFlashTimer == null)
                    {
                        _imageHolePleaseWaitFlashTimer = new Timer();
                        _imageHolePleaseWaitFlashTimer.Interval = 500;
                        _imageHolePleaseWaitFlashTimer.Tick += new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Enabled = true;
                    }
                    return _imageHolePleaseWaitFlashTimer;
                }
            }
            set
            {
                lock(this)
                {
                    // As with the other timer, only null has an effect: stop, unhook, dispose.
                    if (value == null && _imageHolePleaseWaitFlashTimer != null)
                    {
                        _imageHolePleaseWaitFlashTimer.Stop();
                        _imageHolePleaseWaitFlashTimer.Tick -= new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Dispose();
                        _imageHolePleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        private void CreatePleaseWaitLabels()
        {
        }

        private void PositionPleaseWaitLabel(Graphics g, int i)
        {
            // Hole rectangles are treated as relative to the viewer, so adding the viewer's
            // location gives form coordinates.
            Rectangle rect = MyController.GetHoleRectangle(i);

            rect.X = rect.X + _imaViewer.Location.X;
            rect.Y = rect.Y + _imaViewer.Location.Y;
        }

        private void ActivateImageHolePleaseWait(int imageHole)
        {
            // Pumps pending messages before recording the hole, then adds it under the list's
            // lock.
            Application.DoEvents();

            lock(_activePleaseWaitLabels)
                _activePleaseWaitLabels.Add(imageHole);
        }

        private void StartPreviewPleaseWaitMsg()
        {
        }

        // ---------------------------------------------------------------------
        private void _delayActivateTimer_Tick(object sender, System.EventArgs e)
        {
            // The wait dialog is hidden on every tick, even one arriving after the timer was
            // disposed.
            _pleaseWaitDlg.Visible = false;

            // Guards against a tick that is delivered after the timer was already torn down.
            if (_delayActivateTimer == null)
                return;

            // Stopped, unhooked and disposed, so the activation work runs once.
            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;

            if (MyController.ShouldPlayAudio)
                this.PlayAudio();

            // A resumed edit asks for a refreshed preview with NeedPreviewImage2(true) and reopens
            // the panel; otherwise the normal preview is requested.
            if (_editPanelDlg.IsEditing)
                MyController.NeedPreviewImage2(true);
            else
                MyController.NeedPreviewImage();

            if (_editPanelDlg.IsEditing)
                ShowEditPanel();
        }

        #region DummyViewController
        /// <summary>
        /// IController used by MyController in debug mode when no controller is attached. It
        /// reports no thumbnails and no products, a landscape orientation and page 0; its actions
        /// do nothing; the Raise methods fire its events with null or zero arguments.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {

            }
            public void EnteringForm()
            {
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.None;
            }

            public int NumberOfThumbnails
            {
                get { return 0; }
            }

            public void PageChanged(int newPageNumber)
            {
            }

            public int PageSize
            {
                set { ; }
            }

            public int ThumbnailSize
            {
                get { return 0; }
                set { ; }
            }

            public string GetThumbnailID(int index)
            {
                // Returns null for every index.
                return null;
            }

            public int GetThumbnailQuantity(int index)
            {
                // Returns -1 for every index.
                return -1;
            }

            public int ActiveImageHole
            {
                get { return -1; }
            }

            public void ImageHoleSelected(double xloc, double yloc, double imageWidth, double imageHeight)
            {
                ;
            }

            public bool ActiveImageHoleEmpty
            {
                get { return false; }
            }

            public void ImageSelected(int imageIndex)
            {
                ;
            }

            public void RotateActiveImage()
            {
                ;
            }

            public void RemoveActiveImage()
            {
                ;
            }

            public Size PreviewSize
            {
                set { ; }
            }

            public void NeedPreviewImage()
            {
                ;
            }

            public void NeedPreviewImage2(bool refresh)
            {
                ;
            }

            public void ZoomIn()
            {
                ;
            }

            public bool CanZoomIn 
            {
                get { return false; }
            }

            public void ZoomOut()
            {
                ;
            }

            public bool CanZoomOut 
            {
                get { return false; }
            }

            public void MoveLeft()
            {
                ;
            }
            public void MoveRight()
            {
                ;
            }
            public void MoveUp()
            {
                ;
            }
            public void MoveDown()
            {
                ;
            }
            public bool CanMoveLeft
            {
                get { return false; }
            }
            
            public bool CanMoveRight
            {
                get { return false; }
            }
            
            public bool CanMoveUp
            {
                get { return false; }
            }
            
            public bool CanMoveDown
            {
                get { return false; }
            }

            public void UpdateZoomPanProperties()
            {
                ;
            }

            public void EditButtonClicked()
            {
                ;
            }

            public void AutoEnhanceButtonClicked()
            {
                ;
            }

            public OrientationEnum ProductOrientation
            {
                get { return OrientationEnum.Landscape; }
            }

            public void EditingDone()
            {
                ;
            }

            public bool HasCreativeSet
            {
                get 
                { 
                    return false;
                }
            }

            public bool PreviousProduct()
            {
                return false;
            }

            public bool NextProduct()
            {
                return false;
            }

            public int NumberOfProducts
            {
                get 
                {
                    return 0;
                }
            }

            public int ActiveProductIndex
            {
                get
                {
                    return 0;
                }
            }

            public bool AllImageHolesFilled
            {
                get { return false; }
            }

            public void SetNextEmptyHole()
            {
            }
            
            public void ChangeDevice()
            {
                ;
            }

            public int NumberOfImageHoles
            {
                get { return 0; }
            }

            public Rectangle GetHoleRectangle(int holeIndex)
            {
                return Rectangle.Empty;
            }

            public int CurrentPage
            {
                get { return 0; }
            }

            public bool ShouldPlayAudio
            {
                get { return false; }
            }

            public bool ShouldPlayEditPanelAudio
            {
                get { return false; }
                set {; }
            }
            public event ThumbNailReadyHandler ThumbnailReady;

            public event PreviewReadyHandler PreviewReady;

            public event PreviewStartHandler PreviewStart;

            public event EditingDoneHandler EditingDoneEvent;

            public event NavigatingToEditHandler NavigatingToEditEvent;

            public void RaiseThumbnailReady()
            {
                if (ThumbnailReady != null)
                    ThumbnailReady(0, null);
            }
            public void RaisePreviewReady()
            {
                if (PreviewReady != null)
                    PreviewReady(null);
            }
            public void RaisePreviewStart()
            {
                if (PreviewStart != null)
                    PreviewStart(null);
            }
            public void RaiseEditingDoneEvent()
            {
                if (EditingDoneEvent != null)
                    EditingDoneEvent();
            }
            public void RaiseNavigatingToEditEvent()
            {
                if (NavigatingToEditEvent != null)
                    NavigatingToEditEvent();
            }
        }

        /// <summary>
        /// Created on first need by MyController and reused afterwards.
        /// </summary>
        private DummyController _dummy;
        #endregion

        /// <summary>
        /// Created in the constructor and disposed in Dispose.
        /// </summary>
        private PleaseWaitDialog _pleaseWaitDlg;
        /// <summary>
        /// Filled once in the constructor with ImageCellCount cells.
        /// </summary>
        private IBatchSelectionImageCell[] _imageCells;

        #region IController
        /// <summary>
        /// Index is the global thumbnail index; img may be null when a thumbnail could not be
        /// produced.
        /// </summary>
        public delegate void ThumbNailReadyHandler  (int index, Image img);
        /// <summary>
        /// Carries the indices of the image holes whose preview render is starting.
        /// </summary>
        public delegate void PreviewStartHandler    (int[] imageHoles);
        public delegate void PreviewReadyHandler    (Image img);
        public delegate void EditingDoneHandler     ();
        public delegate void NavigatingToEditHandler();

        /// <summary>
        /// Contract between this form and its controller. Event handlers here check InvokeRequired,
        /// so the events may be raised on any thread.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            int NumberOfThumbnails { get; }
            void PageChanged( int newPageNumber );
            /// <summary>
            /// Receives _visibleImageCells, 7 or 5.
            /// </summary>
            int PageSize { set; }
            /// <summary>
            /// Set to MaximumImageDimension at activation.
            /// </summary>
            int ThumbnailSize { get; set; }
            string GetThumbnailID(int index);
            int GetThumbnailQuantity(int index);
            /// <summary>
            /// Coordinates are viewer pixels, passed with the viewer's width and height.
            /// </summary>
            void ImageHoleSelected( double xloc, double yloc, double imageWidth, double imageHeight );
            OrientationEnum ProductOrientation { get; }
            int ActiveImageHole { get; }
            bool ActiveImageHoleEmpty { get; }
            /// <summary>
            /// Takes the global thumbnail index of the touched cell.
            /// </summary>
            void ImageSelected( int imageIndex );
            void RemoveActiveImage();

            /// <summary>
            /// Set to the viewer's size at activation.
            /// </summary>
            Size PreviewSize { set; }
            void NeedPreviewImage();
            /// <summary>
            /// Called with true when an image has just been selected or an edit is starting or
            /// resuming.
            /// </summary>
            void NeedPreviewImage2( bool refresh );

            bool AllImageHolesFilled { get; }

            bool PreviousProduct();
            bool NextProduct();
            int NumberOfProducts { get; }
            int ActiveProductIndex { get; }
            /// <summary>
            /// Called after the fill-holes message so the next preview points at an empty hole.
            /// </summary>
            void SetNextEmptyHole();

            void ChangeDevice();

            /// <summary>
            /// The rectangle is offset by the viewer's location, so it is treated as relative to
            /// the viewer.
            /// </summary>
            Rectangle GetHoleRectangle(int holeIndex);
			
			/// <summary>
			/// Read at activation to restore the page shown before.
			/// </summary>
			int CurrentPage { get; }

            event ThumbNailReadyHandler     ThumbnailReady;
            event PreviewStartHandler       PreviewStart;
            event PreviewReadyHandler       PreviewReady;
            event EditingDoneHandler        EditingDoneEvent;
            event NavigatingToEditHandler   NavigatingToEditEvent;

            void EditingDone();

            /// <summary>
            /// Checked once per activation, in the delayed-activation tick.
            /// </summary>
            bool ShouldPlayAudio { get; }
            /// <summary>
            /// Cleared by the form when it plays the edit-panel audio, so each time the flag is set
            /// the audio plays once.
            /// </summary>
            bool ShouldPlayEditPanelAudio { get; set; }
        }

        /// <summary>
        /// Optional extension found with an "as" cast; the value returned by PauseThumbnailCaching
        /// decides whether PreviewReady later calls ResumeThumbnailCaching.
        /// </summary>
        public interface IController2
        {
            bool PauseThumbnailCaching();
            bool ResumeThumbnailCaching();
        }
	    #endregion
    }
}
