/*
 * Runs a kiosk screen where the customer fills the picture holes of a composite product: a
 * composed preview sits above a paged strip of thumbnail cells. KioskViewActivated calls the
 * controller's EnteringForm, lays the form out for the product's orientation, subscribes to the
 * controller's events and shows the first page. The controller then sends ThumbnailReady for each
 * cell, and PreviewStart and PreviewReady around each re-render of the composite. Touching a hole
 * in the preview makes it the active hole and offers edit or replace; touching a thumbnail fills
 * or replaces the active hole. State shared across handlers includes _page, _visibleImageCells,
 * _formActive, _editing and the flashing hole list, which is guarded by its SyncRoot. LeavingForm
 * must run before navigating away, because it clears _formActive and unhooks the controller events
 * so that late callbacks are ignored.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Message = Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormBorderCompositionPictureBorder.
	/// </summary>
	[CLSCompliant(false)]
	public class FormBorderCompositionPictureBorder : KioskEditFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings
	{
		#region " IController "
		/// <summary>
		/// Contract the form's controller must meet; it is reached through MyController, which
		/// casts the base Controller on every access. Thumbnail indices are absolute across all
		/// pages, and image hole indices also index _imageHolePleaseWaitLabels.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			int NumberOfThumbnails { get; }
			void PageChanged(int newPageNumber);
			int PageSize { set; }
			int ThumbnailSize { get; set; }
			string GetThumbnailID(int index);
			int GetThumbnailQuantity(int index);
			/// <summary>
			/// The form passes the raw MouseUp coordinates together with the viewer's current size
			/// and does no hit-testing of its own. The viewer is 635x451 in landscape and 541x634
			/// in portrait.
			/// </summary>
			void ImageHoleSelected(double xloc, double yloc, double imageWidth, 
				double imageHeight);

			OrientationEnum ProductOrientation { get; }
			int ActiveImageHole { get; }
			bool ActiveImageHoleEmpty { get; }
			void ImageSelected(int imageIndex);
			void RemoveActiveImage();
			Size PreviewSize { set; }
			void NeedPreviewImage();
			void NeedPreviewImage2(bool refresh);
			bool HasCreativeSet { get; }
			bool AllImageHolesFilled { get; }
			bool PreviousProduct();
			bool NextProduct();
			int NumberOfProducts { get; }
			int ActiveProductIndex { get; }
			void SetNextEmptyHole();
			int NumberOfImageHoles { get; }
			void ChangeDevice();
			/// <summary>
			/// The rectangle is relative to the viewer, and PositionPleaseWaitLabel offsets it by
			/// the viewer's location before placing a label.
			/// </summary>
			Rectangle GetHoleRectangle(int holeIndex);
			int CurrentPage { get; }

			bool ShouldPlayAudio { get; }
			bool ShouldPlayEditPanelAudio { get; set; }

			/// <summary>
			/// These events can arrive on a worker thread, so each handler below checks
			/// InvokeRequired and marshals to the UI thread before touching controls.
			/// </summary>
			event ThumbNailReadyHandler ThumbnailReady;
			event PreviewStartHandler PreviewStart;
			event PreviewReadyHandler PreviewReady;
			event EditingDoneHandler EditingDoneEvent;
            event NavigatingToEditHandler NavigatingToEditEvent;
			void EditingDone();

			int NumberOfSources { get; }
			void HandlePrevious();

			bool NeedText { get; }
			bool textEditInChain { get; }
		}
		/// <summary>
		/// Optional interface that the form probes with "as". The result of PauseThumbnailCaching
		/// is stored, so ResumeThumbnailCaching is called only when the pause reported true.
		/// </summary>
		public interface IController2
		{
			bool PauseThumbnailCaching();
			bool ResumeThumbnailCaching();
		}
		/// <summary>
		/// KioskViewActivated and MyController_ThumbnailReady dereference MyController3 without a
		/// check, so the controller is expected to implement this interface as well; only
		/// SetVideoMode tests for it first.
		/// </summary>
		public interface IController3
		{
			bool IsVideoSource( int index );
			bool IsVideoSelectable { get; }
			void ExtractVideoThumbnailClicked( int index );
			int NumberOfSelectableThumbnails { get; }
			string VideoTime( int index );
			int InitialDisplayImageIndex { get; }
			bool IsVideoFrameExtractionSupported( int index );
		}
		#endregion

		#region " ThumbNailReadyHandler "
		public delegate void ThumbNailReadyHandler(int index, Image img);
		public delegate void PreviewStartHandler(int[] imageHoles);
		public delegate void PreviewReadyHandler(Image img);
		public delegate void EditingDoneHandler();
		public delegate void NavigatingToEditHandler();
		/// <summary>
		/// Used with BeginInvoke so that NoImagesFound runs on the message loop after
		/// KioskViewActivated has returned, rather than inside it.
		/// </summary>
		private delegate void NoImagesFoundDelegate();
		#endregion

		#region " Members "

		private LoggingHelper _logger;
		/// <summary>
		/// Absolute index of the first image to show. ShowPage sets it to the page start, and
		/// KioskViewActivated then overwrites it with the exact initial index.
		/// </summary>
		protected int _initialImage;
		protected bool _formActive;
		/// <summary>
		/// Holds -1 when no page is shown. ShowPage skips the work when asked for the current page,
		/// so ForceShowPage resets this value to make a redraw happen.
		/// </summary>
		private int _page = -1;
		private OrientationEnum _currentFormOrientation = OrientationEnum.Landscape;
		/// <summary>
		/// Holds 7 in landscape and 5 in portrait, and is sent to the controller as PageSize.
		/// ImageCellCount cells exist regardless, and in portrait the cells beyond this count are
		/// hidden.
		/// </summary>
		private int _visibleImageCells = 7;
		/// <summary>
		/// Hole indices whose please-wait labels are currently flashing. PreviewStart,
		/// PreviewReady, the flash timer and LeavingForm all touch the list under its SyncRoot.
		/// </summary>
		private ArrayList _activePleaseWaitLabels = new ArrayList();
		/// <summary>
		/// Hole that was active when the edit panel was last opened; holds -1 before that.
		/// </summary>
		private int _editActiveImageHole = -1;
		/// <summary>
		/// Format string for the track bar position text, loaded on first use.
		/// </summary>
		private string _positionText;
		private FormBorderCompositionEditPanel _editPanelDlg;
		/// <summary>
		/// Both flash timers are created lazily by their properties; assigning null to a property
		/// stops and disposes its timer.
		/// </summary>
		private Timer _pleaseWaitFlashTimer;
		private Timer _imageHolePleaseWaitFlashTimer;
		/// <summary>
		/// Holds one label per image hole. CreatePleaseWaitLabels creates the labels on each
		/// activation, and LeavingForm disposes them and nulls the array.
		/// </summary>
		private TransparentLabel[] _imageHolePleaseWaitLabels;
		/// <summary>
		/// Flash phase shared by every active hole label, so that they blink together.
		/// </summary>
		private bool _imageHolePleaseWaitVisible = false;
		private ViewSettings _viewSettings;
		/// <summary>
		/// Set while an edit is in progress; most GUI handlers return early while it is true.
		/// </summary>
		private bool _editing;
        /// <summary>
        /// One-shot timer created on each activation and disposed by its own first Tick.
        /// </summary>
        private Timer _delayActivateTimer;
		private PleaseWaitDialog _pleaseWaitDlg;
		/// <summary>
		/// Created once in the constructor and reused for every page; each cell's CellIndex is
		/// reassigned by ShowPage.
		/// </summary>
		private IBatchSelectionImageCell3[] _imageCells;



		/// <summary>
		/// Used to turn on and off the check box option on the image cell.  True = on.
		/// </summary>
		private bool _toggleMode;

		#endregion

		//Member Objects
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
		private TransparentLabel XofYLabel;
		private ImaViewer _imaViewer;
		private ImageButton buttonPagePrevious;
		private TransparentLabel pleaseWaitLbl;
		private ImageButton editButton;
		private TransparentLabel editLabel;
		private ImageButton buttonPageNext;
		private Container components = null;

        /// <summary>
        /// Set from PauseThumbnailCaching when a thumbnail is placed, and cleared by
        /// MyController_PreviewReady when it resumes caching.
        /// </summary>
        private bool _mustResumeThumbnailCaching = false;

		/// <summary>
		/// Set while the active product is being changed, in order to avoid
		/// re-entrancy problems in the product navigation handlers.
		/// </summary>
		private bool _isChangingProduct;

		/// <summary>
		/// Returns null when the controller does not implement IController. Most members use it
		/// without a null check, so a compatible controller is a precondition.
		/// </summary>
		private IController MyController
		{
			get
			{
				return this.Controller as IController;
			}
		}

		private IController2 MyController2
		{
			get
			{
				return this.Controller as IController2;
			}
		}

		private IController3 MyController3
		{
			get
			{
				return this.Controller as IController3;
			}
		}



		#region " Constructors & Destructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="FormBorderCompositionPictureBorder"/> class.
		/// </summary>
		/// <param name="viewSettings">The view settings.</param>
		public FormBorderCompositionPictureBorder(ViewSettings viewSettings) : base(viewSettings) 
		{
            _viewSettings = viewSettings;
			InitializeComponent();

			// Forwards ImageChanged from the track bar to both page buttons and from the viewer to
			// XofYLabel. Dispose removes these same three subscriptions.
			_trackBar.ImageChanged += new EventHandler(buttonPagePrevious.UnderlyingImageChangedHandler);
			_trackBar.ImageChanged += new EventHandler(buttonPageNext.UnderlyingImageChangedHandler);
			_imaViewer.ImageChanged += new EventHandler(this.XofYLabel.UnderlyingImageChangedHandler);

			_logger = new LoggingHelper("FormBorderCompositionPictureBorder");
			// The cells are added to Controls here, before any activation, so the orientation
			// layout methods can reposition cells that already exist.
			_imageCells = CreateImageCells();

			// Created eagerly here. KioskViewActivated recreates the dialog if it is null, and
			// Dispose nulls it.
			_pleaseWaitDlg = new PleaseWaitDialog();
			if( _pleaseWaitDlg != null ) 
			{
				_pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
				_pleaseWaitDlg.SetLabelFontCategory( TextCategory.DialogMessageText );
			}
		}
		/// <summary>
		/// releases resources
		/// </summary>
		/// <param name="disposing">Release managed and unmanaged resources?</param>
		protected override void Dispose( bool disposing ) 
		{
			// UnHookAllEventHandlers dereferences MyController, so a controller must still be
			// attached when the form is disposed. The handlers that InitializeComponent wired are
			// removed one by one after it.
			if( disposing ) 
			{
				//  Unhook handlers
				UnHookAllEventHandlers();
				_trackBar.ImageChanged -= new EventHandler(buttonPagePrevious.UnderlyingImageChangedHandler);
				_trackBar.ImageChanged -= new EventHandler(buttonPageNext.UnderlyingImageChangedHandler);
				_imaViewer.ImageChanged -= new EventHandler(this.XofYLabel.UnderlyingImageChangedHandler);
				_trackBar.ValueModified -= new EventHandler(this.trackBar_ValueModified);
				_trackBar.PositionTextNeeded -= new KioskTrackBarEx.StringRequest(this.trackBar_PositionTextNeeded);
				buttonPagePrevious.Click -= new EventHandler(this.buttonPageLeft_Click);
				buttonPagePrevious.AutoClick -= new EventHandler(this.buttonPageLeft_Click);
				buttonPageNext.Click -= new EventHandler(this.buttonPageRight_Click);
				buttonPageNext.AutoClick -= new EventHandler(this.buttonPageRight_Click);
				_imaViewer.MouseUp -= new MouseEventHandler(this.imaViewer_MouseUp);
				startOverButton.Click -= new EventHandler(this.startOverButton_Click);
				previousButton.Click -= new EventHandler(this.previousButton_Click);
				saveButton.Click -= new EventHandler(this.saveButton_Click);
				previousProductButton.Click -= new EventHandler(this.previousProductButton_Click);
				nextProductButton.Click -= new EventHandler(this.nextProductButton_Click);
				newSourceButton.Click -= new EventHandler(this.newSourceButton_Click);
				editButton.Click -= new EventHandler(this.buttonEdit_Click);

				if( _pleaseWaitDlg != null ) 
				{
					_pleaseWaitDlg.Visible = false;
					_pleaseWaitDlg.Dispose();
					_pleaseWaitDlg = null;
				}

				if( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Visual Studio generated code

		// required method for Designer support -- do not modify
		// the contents of this method with the code editor
		/// <summary>
		/// initialize the designer components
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
			this._trackBar.FireMouseEvents = false;
			this._trackBar.HideKnob = false;
			this._trackBar.KnobKey = "FormBorderComposition.HorizTrackKnob";
			this._trackBar.LocalizedCoordsLanguage = "";
			this._trackBar.Location = new System.Drawing.Point(60, 688);
			this._trackBar.Maximum = 100;
			this._trackBar.Minimum = 0;
			this._trackBar.Name = "_trackBar";
			this._trackBar.OverlapsPeers = true;
			this._trackBar.PositionTextBackgroundVisible = true;
			this._trackBar.PositionTextBorderVisible = true;
			this._trackBar.Size = new System.Drawing.Size(773, 65);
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
			this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
			this.buttonPageNext.Hilighted = false;
			this.buttonPageNext.IdentifierForControl = null;
			this.buttonPageNext.Location = new System.Drawing.Point(834, 687);
			this.buttonPageNext.Name = "buttonPageNext";
			this.buttonPageNext.Size = new System.Drawing.Size(53, 76);
			this.buttonPageNext.StaticContentControl = true;
			this.buttonPageNext.TabIndex = 16;
			this.buttonPageNext.Text = "buttonPageNext";
			this.buttonPageNext.TextAlignLocked = false;
			this.buttonPageNext.TextColorKey = null;
			this.buttonPageNext.TextDatabaseKey = null;
			this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this._imaViewer.BackColor = System.Drawing.Color.SteelBlue;
			this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imaViewer.ForeColor = System.Drawing.Color.White;
			this._imaViewer.Location = new System.Drawing.Point(77, 92);
			this._imaViewer.Name = "_imaViewer";
			this._imaViewer.Size = new System.Drawing.Size(635, 451);
			this._imaViewer.TabIndex = 17;
			this._imaViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
			// 
			// XofYLabel
			// 
			this.XofYLabel.DatabaseKey = null;
			this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonFeedback;
			this.startOverButton.DatabaseKey = "Navigate.StartOver";
			this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
			this.startOverLabel.TextMargin = 0;
			this.startOverLabel.TextOpacity = ((byte)(255));
			this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.startOverLabel.TextUseParentText = true;
			this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previousButton
			// 
			this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonFeedback;
			this.previousButton.DatabaseKey = "Navigate.Previous";
			this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
			this.previousLabel.TextMargin = 0;
			this.previousLabel.TextOpacity = ((byte)(255));
			this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousLabel.TextUseParentText = true;
			this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// saveButton
			// 
			this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonFeedback;
			this.saveButton.DatabaseKey = "Navigate.Action.Done";
			this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskInformationText;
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
			this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskInformationText;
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
			this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.newSourceButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonFeedback;
			this.newSourceButton.DatabaseKey = "Common.ChangeDevice";
			this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.newSourceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.newSourceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.previousProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.previousProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.nextProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.nextProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPleaseWait;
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
			this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPleaseWait;
			this.pleaseWaitLbl.TextMargin = 0;
			this.pleaseWaitLbl.TextOpacity = ((byte)(255));
			this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.pleaseWaitLbl.TextUseParentText = true;
			this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
			this.pleaseWaitLbl.Visible = false;
			// 
			// editButton
			// 
			this.editButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonFeedback;
			this.editButton.DatabaseKey = "TN6ImageCell.EditsEnlargements";
			this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
			this.editButton.Hilighted = false;
			this.editButton.IdentifierForControl = null;
			this.editButton.Enabled = false;
			this.editButton.Location = new System.Drawing.Point(918, 516);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(79, 79);
			this.editButton.StaticContentControl = true;
			this.editButton.TabIndex = 87;
			this.editButton.Text = null;
			this.editButton.TextAlignLocked = false;
			this.editButton.TextColorKey = null;
			this.editButton.TextDatabaseKey = null;
			this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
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
			this.editLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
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
			this.editLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSmallText;
			this.editLabel.TextMargin = 0;
			this.editLabel.TextOpacity = ((byte)(255));
			this.editLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.editLabel.TextUseParentText = true;
			this.editLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormBorderCompositionPictureBorder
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
			this.Name = "FormBorderCompositionPictureBorder";
			this.ShowInTaskbar = false;
			this.Text = "FormBorderCompositionPictureBorder";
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

        #endregion

		#region " Event Methods "
		/// <summary>
		/// Runs the activation sequence in a fixed order: show the wait dialog, initialise the
		/// controller, bail out if there is no media, lay out for orientation and product set, push
		/// the sizes to the controller, subscribe, show the page, build the hole labels, then defer
		/// the preview request to a timer.
		/// </summary>
		public void KioskViewActivated()
		{
			_logger.LogInfo("KioskViewActivated - Entering");
			Interval = 3000;
			// Paired with StopCheckingForMediaGone in KioskViewRemoved and VerifyPrevious.
			StartCheckingForMediaGone();

			//Bring up the please wait dialog while we collect the information.
			if( _pleaseWaitDlg == null ) 
			{
				_pleaseWaitDlg = new PleaseWaitDialog();
			}
			if( _pleaseWaitDlg != null ) 
			{
				_pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
				_pleaseWaitDlg.SetLabelFontCategory( TextCategory.DialogMessageText );
				// Owned by whichever form is active at this moment. The dialog stays up until
				// _delayActivateTimer_Tick hides it, or until the no-images branch below hides it.
				_pleaseWaitDlg.Owner = Form.ActiveForm;
				_pleaseWaitDlg.Visible = true;
				_pleaseWaitDlg.BringToFront();
				_pleaseWaitDlg.Update();
			}

			// Set before the controller events are hooked below, so any callback that arrives once
			// they are subscribed passes the _formActive checks.
			_formActive = true;
			SetEditingStatus(false);
			_imaViewer.Visible = false;

			MyController.EnteringForm();
			// No sources and no thumbnails: show the alert, then leave through NoImagesFound. The
			// method returns before any layout or subscription happens.
			if ( MyController.NumberOfSources < 1 && MyController.NumberOfThumbnails < 1 ) 
			{
				//Hide the please wait dialog.
				if( _pleaseWaitDlg != null ) 
				{
					_pleaseWaitDlg.Visible = false;
				}

				_logger.LogWarn("BatchInformation contains no valid images - backing up");
				//Tell the user the connection just went away.
				//Instantiate a KioskMessageBox instance and set some properties
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				//Show the dialog box-intercepted keyboard should be modal.
				messageBox.ShowDialog();

				BeginInvoke(new NoImagesFoundDelegate(this.NoImagesFound));
				return;
			}

            // The save label follows ActionTextKey, which switches to the add-text key when text
            // is still needed and no text edit is chained.
            saveLabel.DatabaseKey = ActionTextKey;

			if( MyController.NeedText && !MyController.textEditInChain ) 
			{
				MessageTextKey = "FormBorderComposition.AddTextMessage";
			}
			else 
			{
				MessageTextKey = "FormBorderComposition.Message";
			}

			// The cell count must be set before the layout methods run, because
			// SetupFormForPortraitProduct hides the cells at or beyond _visibleImageCells.
			if (MyController.ProductOrientation == OrientationEnum.Landscape)
			{
				_visibleImageCells = 7;
				SetupFormForLandscapeProduct();
			}
			else
			{
				_visibleImageCells = 5;
				SetupFormForPortraitProduct();
			}

			if(MyController.HasCreativeSet)
			{
				SetupFormForProductsSet();
			}
			else
			{
				SetupFormForSingleCreative();
			}

			UpdateProductNavigationGUI();

			// These are sent after the orientation layout, because PreviewSize reads the viewer
			// size that the layout just changed.
			MyController.ThumbnailSize = MaximumImageDimension;
			MyController.PageSize = _visibleImageCells;
			MyController.PreviewSize = new Size(this._imaViewer.Width, this._imaViewer.Height);

			// Removing each handler before adding it keeps repeated activations from stacking
			// duplicate subscriptions; removing a delegate that is not subscribed has no effect.
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
			MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
			MyController.PreviewStart -= new PreviewStartHandler(MyController_PreviewStart);
			MyController.PreviewStart += new PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new EditingDoneHandler(MyController_EditingDone);
            MyController.EditingDoneEvent += new EditingDoneHandler(MyController_EditingDone);
		    MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(this.MyController_NavigatingToEditEvent);
			MyController.NavigatingToEditEvent += new NavigatingToEditHandler(this.MyController_NavigatingToEditEvent);
			UnHookImageCellEvents();
			HookUpImageCellEvents();
			// The page comes from integer division. For example, with index 16 and 7 cells the
			// form shows page 2, which holds cells 14 to 20.
			int firstNewImage = MyController3.InitialDisplayImageIndex;
			ForceShowPage(firstNewImage/_visibleImageCells);
			_initialImage = firstNewImage;
			
			

			// Created once and reused on later activations; the controller must also implement the
			// edit panel's IController for this cast to succeed.
			if( _editPanelDlg == null ) 
			{
				_editPanelDlg = new FormBorderCompositionEditPanel((FormBorderCompositionEditPanel.IController)MyController);
			}

			// The getter creates and enables the timer if needed. The old labels were disposed by
			// LeavingForm, so fresh ones are built from the current NumberOfImageHoles.
			this.ImageHolePleaseWaitFlashTimer.Start();
			this._activePleaseWaitLabels.Clear();
			CreatePleaseWaitLabels();

			// Resumes the edit state recorded by the edit panel, so _delayActivateTimer_Tick can
			// reopen the panel.
			SetEditingStatus(_editPanelDlg.IsEditing);

            // Runs after a 100 ms delay on the message loop. The tick hides the wait dialog,
            // requests the preview, and either reopens the edit panel or plays audio.
            _delayActivateTimer = new Timer();
            _delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
		}
		private void ForceShowPage(int page)
		{
			_page = -1;
			ShowPage(page);
		}
		/// <summary>
		/// Does nothing when page already equals _page. Otherwise it configures every visible cell
		/// for the page, tells the controller, and points the wait indicator at the first cell that
		/// still lacks a picture.
		/// </summary>
		private void ShowPage( int page )
		{
			if( _page == page )
				return;
			_page = page;
			_initialImage = _page * _visibleImageCells;

			// Paging controls are enabled only when there is more than one page. A LastPage of 0
			// means one page and -1 means no thumbnails; with 16 thumbnails LastPage is 2, so the
			// track bar runs from 0 to 2.
			bool enableControls = (LastPage != 0 && LastPage != -1);
			buttonPageNext.Enabled = enableControls;
			buttonPagePrevious.Enabled = enableControls;
			if( enableControls ) 
			{
				_trackBar.Minimum = 0;
				_trackBar.Maximum = LastPage;
				// _page is already assigned at this point. If setting Value raises ValueModified,
				// the re-entrant ShowPage call returns at once.
				_trackBar.Value = page;
				_trackBar.Enabled = true;
			}
			else 
			{
				_trackBar.Enabled = false;
			}
			int numCells = MyController.NumberOfThumbnails;
			for (int c = 0; c < _visibleImageCells; c++)
			{
				IBatchSelectionImageCell3 p = this.ImageCell[c];

				p.ShowProductLabel = false;

				//hide them all for now
				p.PleaseWaitVisible = false;
				p.Selectable = true;
				// The absolute thumbnail index; for example, page 2, cell 3 with 7 cells gives 17.
				p.CellIndex = _page * _visibleImageCells + c;
				p.ImageID = MyController.GetThumbnailID(p.CellIndex);
				// Cells past the end stay hidden. With 16 thumbnails, page 2 shows cells 0 and 1
				// only (indices 14 and 15).
				p.Visible = p.CellIndex < numCells;
				p.Expanded = false;
				p.PictureVisible = false;
				if( p.Visible ) 
				{
					p.Quantity = MyController.GetThumbnailQuantity(p.CellIndex);
				}
				this.SetVideoMode(p);
				p.Update();
			}
			// Called after _page and the cells are updated, so ThumbnailReady callbacks for this
			// page map onto the right cells.
			MyController.PageChanged(page);
			this.Update();
			this.PleaseWaitNextCell();
		}
		/// <summary>
		/// Ceiling of count divided by page size, minus one. For example, 14/7 gives 1, 15/7 gives
		/// 2, and 0 gives -1.
		/// </summary>
		private int LastPage
		{
			get
			{
				int imageCount = MyController.NumberOfThumbnails;
				int result = imageCount / _visibleImageCells;
				if (imageCount > (result * _visibleImageCells))
				{
					result++;
				}
				return result-1;
			}
		}
		/// <summary>
		/// Clearing _formActive makes the controller handlers drop any callbacks that arrive after
		/// the view has been removed.
		/// </summary>
		public override void KioskViewRemoved()
		{
			_formActive = false;
			this.StopCheckingForMediaGone();
		}
		#endregion


		#region " IKioskViewTransitions "
		public bool ActionVisible
		{
			get
			{
				// Reports the base navigation action as hidden; this form's own saveButton calls
				// HandleAction instead.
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

		/// <summary>
		/// Returns the add-text key only when text is needed and no text edit is already in the
		/// chain; otherwise it returns the done key.
		/// </summary>
		public string ActionTextKey
		{
            get
            {
                String result = "Common.Done";
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    result = "Edit.AddText";
                }
                return result;
            }
		}

		/// <summary>
		/// Gets a value indicating whether [previous visible].
		/// </summary>
		/// <value><c>true</c> if [previous visible]; otherwise, <c>false</c>.</value>
		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether [start over visible].
		/// </summary>
		/// <value><c>true</c> if [start over visible]; otherwise, <c>false</c>.</value>
		public override bool StartOverVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Verifies the start over.
		/// </summary>
		/// <returns>flag if start over is verified</returns>
		protected override bool VerifyStartOver()
		{
			// LeavingForm runs only if the base class confirms the start-over, so a cancelled
			// start-over leaves the form's subscriptions intact.
			bool res = base.VerifyStartOver();
			if (res)
				LeavingForm();
			return res;
		}

		/// <summary>
		/// Verifies the previous.
		/// </summary>
		/// <returns>flag if previous is verified</returns>
		protected override bool VerifyPrevious()
		{
			// Proceeds only when the user presses Continue (button index 1). It then stops the
			// media polling and tears down before the base navigates back.
			bool res = this.ShowDiscardChangesWarning();
			if (res)
			{
				base.StopCheckingForMediaGone();
				LeavingForm();
			}
			return res;
		}

		/// <summary>
		/// Gets a value indicating whether [queue manager button visible].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [queue manager button visible]; otherwise, <c>false</c>.
		/// </value>
		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region " GUI Events "
		/// <summary>
		/// When every hole is filled, LeavingForm runs before HandleAction, so events are unhooked
		/// before navigation. Otherwise the user is told to fill the holes, the controller moves to
		/// the next empty hole, and the preview and product navigation are refreshed.
		/// </summary>
		private void saveButton_Click(object sender, EventArgs e)
		{
            // Don't allow edits to happen if the edit panel is active.
            if (_editing || _editPanelDlg.IsEditing)
                return;

            if (MyController.AllImageHolesFilled)
            {
                LeavingForm();
                HandleAction();
            }
            else
            {
                ShowFillHolesDialog();
                MyController.SetNextEmptyHole();
                MyController.NeedPreviewImage();
                UpdateProductNavigationGUI();
            }
		}

		private void previousButton_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing || _editPanelDlg.IsEditing )
				return;

			// Calls the base HandlePrevious, which goes through VerifyPrevious and its discard
			// warning.
			HandlePrevious();
		}

		private void startOverButton_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing || _editPanelDlg.IsEditing )
				return;
			HandleStartOver();
		}

		private void newSourceButton_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing || _editPanelDlg.IsEditing )
				return;

			// Hides all ImageCellCount cells, not just the visible ones, before handing control to
			// the controller's device change.
			for (int i = 0; i < this.ImageCellCount; i++)
			{
				IBatchSelectionImageCell p = this.ImageCell[i];
				p.Visible = false;
				p.PictureVisible = false;
				p.Update();
			}
            LeavingForm();
            this.MyController.ChangeDevice();
        }

		private void previousProductButton_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing || _editPanelDlg.IsEditing )
				return;

			// _isChangingProduct blocks a second click while the controller is switching. It is
			// reset on every path, including when PreviousProduct reports that nothing changed
			// (for example, already on the first product).
			if( _isChangingProduct )
				return;
			_isChangingProduct = true;

			bool productChanged = MyController.PreviousProduct();
			if (productChanged == false)
			{
				_isChangingProduct = false;
				return;
			}
			using( Graphics g = this.CreateGraphics() )
			{
				// Only hole 0's please-wait label is repositioned for the new product; the other
				// labels keep their positions.
				this.PositionPleaseWaitLabel(g, 0);
			}
			MyController.NeedPreviewImage();
			UpdateProductNavigationGUI();
			_isChangingProduct = false;
		}

		private void nextProductButton_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing || _editPanelDlg.IsEditing )
				return;

			// Mirrors previousProductButton_Click. NextProduct returns false when there is no
			// product to move to, and the flag is reset before returning.
			if( _isChangingProduct )
				return;
			_isChangingProduct = true;

			bool productChanged = MyController.NextProduct();
			if (productChanged == false)
			{
				_isChangingProduct = false;
				return;
			}
			using( Graphics g = this.CreateGraphics() )
			{
				this.PositionPleaseWaitLabel(g, 0);
			}
			MyController.NeedPreviewImage();
			UpdateProductNavigationGUI();
			_isChangingProduct = false;
		}

		private void imaViewer_MouseUp(object sender, MouseEventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing )
				return;

			// The click selects the hole under the pointer and refreshes the preview. If the
			// selected hole already holds an image, the user then chooses Edit (0), Replace (1) or
			// Cancel (2).
			double xloc = e.X;
			double yloc = e.Y;
			int preSelectedImageIndex = MyController.ActiveImageHole;
			MyController.ImageHoleSelected( xloc, yloc, _imaViewer.Width, _imaViewer.Height );
			MyController.NeedPreviewImage();

			if( MyController.ActiveImageHoleEmpty == false ) 
			{
				int nResponse = ShowEditReplaceDialog();
				if( nResponse == 0 )
				{
					// Edit: _editing is set before the modal panel opens, and ShowEditPanel clears
					// it again after the panel closes.
					SetEditingStatus(true);
					if (!MyController.HasCreativeSet)
					{
						MyController.NeedPreviewImage2(true);
					}
					ShowEditPanel();
				}
				else if( nResponse == 1 ) 
				{
					// Replace: the image is removed so that the hole becomes empty, and the next
					// thumbnail touch then takes the fill branch of imageCell_ImageCellTouched.
					MyController.RemoveActiveImage();
					UpdateThumbnailSelectedStatus();
					this.Invalidate(true);
					this.Update();
					MyController.NeedPreviewImage();
				}

			}
		}

		/// <summary>
		/// A non-video cell fills the active hole when it is empty, or replaces its image after
		/// confirmation. A video cell instead toggles between expanded and collapsed: the first
		/// touch expands it and the second touch collapses all cells.
		/// </summary>
		protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing )
				return;

			IBatchSelectionImageCell3 p = sender as IBatchSelectionImageCell3;
			if( p == null )
				return;

			if( !p.VideoMode ) 
			{
				this.CollapseAllCells(p);

				if (this.MyController.ActiveImageHoleEmpty)
				{
					// fill the empty hole
					// Pause the caching of thumbnails until after this image has finished rendering
					IController2 controller = this.MyController as IController2;
					if( controller != null ) 
					{
						// Caching stays paused until MyController_PreviewReady, which resumes it
						// only if this call returned true.
						_mustResumeThumbnailCaching = controller.PauseThumbnailCaching();
					}
					// Set to 1 for an immediate redraw; UpdateThumbnailSelectedStatus then
					// overwrites it with the controller's quantity.
					p.Quantity = 1;
					this.Invalidate(true);
					this.Update();
					MyController.ImageSelected(p.CellIndex);
					UpdateThumbnailSelectedStatus();
					this.MyController.NeedPreviewImage2(true);
					this.MyController.EditingDone();
				}
				else
				{
					// Index 0 is the Replace button in ShowReplaceDialog; Cancel (1) leaves the
					// hole unchanged.
					if (ShowReplaceDialog() == 0)
					{
						// Pause the caching of thumbnails until after this image has finished rendering
						IController2 controller = this.MyController as IController2;
						if( controller != null ) 
						{
							_mustResumeThumbnailCaching = controller.PauseThumbnailCaching();
						}

						this.MyController.RemoveActiveImage();
						this.MyController.ImageSelected(p.CellIndex);
						UpdateThumbnailSelectedStatus();
						this.Invalidate(true);
						this.Update();
						MyController.NeedPreviewImage2(true);
					}
				}
			}
			else
			{
				if( !p.Expanded )
				{
					this.CollapseAllCells(p);
					p.Expanded = true;
					return;
				}
				this.CollapseAllCells(null);
			}
		}

		/// <summary>
		/// Collapses all cells.
		/// </summary>
		/// <param name="cell">Cell to go last, null for none.</param>
		protected void CollapseAllCells( IBatchSelectionImageCell3 cell )
		{
			// Compares by reference so that the passed cell keeps its state; passing null
			// collapses every cell. The loop covers all ImageCellCount cells, including hidden
			// ones.
			for( int n = 0; n < this.ImageCellCount; n++ ) 
			{
				if( !object.ReferenceEquals(this.ImageCell[n],cell) ) 
				{
					ImageCell[n].Expanded = false;
				}
			}
		}

		protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 bsic3 = sender as IBatchSelectionImageCell3;
			if (bsic3 != null)
			{
				// CellIndex is the absolute thumbnail index, so the controller receives the same
				// index it used for ThumbnailReady.
				MyController3.ExtractVideoThumbnailClicked(bsic3.CellIndex);
			}
		}

		private void buttonEdit_Click(object sender, EventArgs e)
		{
			// The edit button starts disabled, and MyController_PreviewReady enables it only when
			// the active hole is filled; this check covers a click that comes before the next
			// preview.
			if (this.MyController.ActiveImageHoleEmpty)
			{
				//Tell user to fill the holes
                ShowFillHolesDialog();
				return;
			}
			ShowEditPanel();
		}

		private void buttonPageLeft_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing )
				return;

			// Wraps around: previous from page 0 goes to LastPage. For example, with 3 pages, 0
			// goes to 2.
			int newPage;
			if (_page == 0)
			{
				newPage = LastPage;
			}
			else
			{
				newPage = _page - 1;
			}
			ShowPage(newPage);
		}

		private void buttonPageRight_Click(object sender, EventArgs e)
		{
			// Don't allow edits to happen if the edit panel is active.
			if( _editing )
				return;

			// Wraps around: next from LastPage goes back to page 0.
			int newPage;
			if (_page == LastPage)
			{
				newPage = 0;
			}
			else
			{
				newPage = _page + 1;
			}
			ShowPage(newPage);
		}
		#endregion

		#region " MyController Event Handlers "
		private void MyController_PreviewStart(int[] imageHoles)
		{
			try {
				// Holes are flagged with Invoke, which waits for the UI thread, and ViewBusy stays
				// true until MyController_PreviewReady clears it. Exceptions are logged and not
				// rethrown, so a render that ends while the form is closing cannot break the
				// controller.
				if( imageHoles == null ) 
				{
					return;
				}
				if (!_formActive)
					return;
				if (this.InvokeRequired)
				{
					Invoke(new PreviewStartHandler(MyController_PreviewStart), new object[] { imageHoles });
					return;
				}
				this.ViewBusy = true;
				for( int n = 0; n < imageHoles.Length; n++ ) 
				{
					this.ActivateImageHolePleaseWait(imageHoles[n]);
				}
			}
			catch( Exception ex) {
				_logger.LogWarn("Exception caught in MyController_PreviewStart, may be rendering a file as we leave form.\n" + ex.ToString());			
			}


		}

		private void MyController_PreviewReady(Image img)
		{
			try {
				if (!_formActive)
					return;
				if (this.InvokeRequired)
				{
					Invoke(new PreviewReadyHandler(MyController_PreviewReady), new object[] { img });
					return;
				}
				// Assigning null stops and disposes the main flash timer. The hole labels are
				// hidden and the list is cleared under the same lock that the timer tick uses.
				this.PleaseWaitFlashTimer = null;
				this.pleaseWaitLbl.Hide();
				lock (_activePleaseWaitLabels.SyncRoot)
				{
					this._imageHolePleaseWaitVisible = false;
					foreach (int i in this._activePleaseWaitLabels)
					{
						this._imageHolePleaseWaitLabels[i].Visible = false;
					}
					this._activePleaseWaitLabels.Clear();
				}
				this._imaViewer.PreRenderedImageSource = img;
				if( img != null ) 
				{
					img.Dispose();
					img = null;
				}
				this._imaViewer.Visible = true;
				this.ViewBusy = false;
                
				// The flag is cleared before resuming, so each pause is matched by at most one
				// resume.
				if( _mustResumeThumbnailCaching ) 
				{
					this._mustResumeThumbnailCaching = false;
					IController2 controller = this.MyController as IController2;
					if( controller != null ) 
					{
						controller.ResumeThumbnailCaching();
					}
				}
				// The edit button tracks whether the active hole holds an image after each render.
				if (MyController.ActiveImageHoleEmpty)
				{
					//Tell user to fill the holes
					this.editButton.Enabled = false;
				}
				else
				{
					this.editButton.Enabled = true;
				}
			}
			catch( Exception ex) {
				_logger.LogWarn("Exception caught in MyController_PreviewReady, may be rendering a file as we leave form.\n" + ex.ToString());			
			}
		}

		private void MyController_ThumbnailReady(int index, Image img)
		{
			try {
				if (!_formActive)
					return;
				if (this.InvokeRequired)
				{
					// Uses BeginInvoke rather than Invoke, so the controller's thread does not
					// wait for each thumbnail to be drawn.
					this.BeginInvoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
					return;
				}
				// Maps the absolute index onto the current page. For example, index 17 on page 2
				// with 7 cells gives cell 3; thumbnails for any other page fall outside 0 to 6 and
				// are dropped.
				int i = index - (_page * _visibleImageCells);
				if (i < 0 || i >= _visibleImageCells) return;
				IBatchSelectionImageCell3 p = this.ImageCell[i];
				p.PleaseWaitVisible = false;
				p.Picture = img;
				p.PictureVisible = true;
				// A cell whose image failed (null) is shown without a picture and cannot be
				// selected.
				p.Selectable = (img != null);
				if( MyController3.IsVideoSource(p.CellIndex) ) 
				{
					p.VideoTime = MyController3.VideoTime(p.CellIndex);
				}
				int i2 = i+1;
				// The wait indicator advances only while the following cell is visible.
				// PleaseWaitNextCell scans from cell 0, so it lands on the first cell still
				// lacking a picture.
				if (i2 < _visibleImageCells && this.ImageCell[i2].Visible) this.PleaseWaitNextCell();
			}
			catch( Exception ex) {
				_logger.LogWarn("Exception caught in MyController_ThumbnailReady, may be rendering a file as we leave form.\n" + ex.ToString());			

			}
		}

		private IBatchSelectionImageCell3[] CreateImageCells() 
		{
			IBatchSelectionImageCell3[] res = new IBatchSelectionImageCell3[this.ImageCellCount];
			for ( int n = 0; n < this.ImageCellCount; n++ ) 
			{
				res[n] = this.CreateImageCell(n);
				this.Controls.Add( (System.Windows.Forms.Control)res[n] );
				// Child index 1 puts each cell just behind the frontmost control in the z-order.
				this.Controls.SetChildIndex( (System.Windows.Forms.Control)res[n], 1);
			}
			return res;
		}

		private IBatchSelectionImageCell3 CreateImageCell(int index)
		{
			IBatchSelectionImageCell3 result = this.InstantiateImageCell();
			result.CellIndex = 0;
			result.EditsButtonVisible = false;
			result.Expanded = false;
			// Cells that implement IBatchSelectionImageCell4 clear Title; other cells clear
			// Filename instead.
			if( result is IBatchSelectionImageCell4 ) 
			{
				((IBatchSelectionImageCell4)result).Title = "";
			}
			else 
			{
				result.Filename = "";
			}
			result.ImageID = "";
			result.MaximumQuantity = -1;
			result.PictureVisible = false;
			result.ProductInfo = "";
			result.Quantity = 0;
			result.Selectable = true;
			result.ToggleMode = true;
			result.WarningVisible = false;
			System.Windows.Forms.Control c = (System.Windows.Forms.Control)result;
			// InitializeImageCell casts to TNCollageCell, so an override of InstantiateImageCell
			// must return that type or override InitializeImageCell as well.
			this.InitializeImageCell(result,index);
			// Always starts in the landscape row; SetupFormForPortraitProduct moves the cells into
			// a column when needed.
			c.Location = this.HorizontalImageCellLocation(index, c);
			return result;
		}

		/// <summary>
		/// Adds both cell handlers to every cell. Callers unhook first, as KioskViewActivated does,
		/// so that the handlers are not added twice.
		/// </summary>
		private void HookUpImageCellEvents()
		{
			if ((_imageCells != null) || (ImageCell.Length>0))
			{
				for (int cnt = 0; cnt < ImageCell.Length; cnt++)
				{
					ImageCell[cnt].ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
					ImageCell[cnt].ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
				}
			}
		}
		private void UnHookImageCellEvents()
		{
			if ((_imageCells != null) || (ImageCell.Length > 0))
			{
				for (int cnt = 0; cnt < ImageCell.Length; cnt++)
				{
					this._imageCells[cnt].ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
					this._imageCells[cnt].ExtractVideoButtonClicked -= new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
				}
			}
		}

		protected IBatchSelectionImageCell3[] ImageCell
		{
			get
			{
				return this._imageCells;
			}
		}
		/// <summary>
		/// Must be at least _visibleImageCells, because ShowPage indexes ImageCell[0] to
		/// ImageCell[_visibleImageCells - 1].
		/// </summary>
		protected virtual int ImageCellCount
		{
			get
			{
				return 7;
			}
		}
		protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
		{
			return new Velneto.PM.GUIComponents.TNCollageCell();
		}
		/// <summary>
		/// Lays the cells out 7 to a row at y 552, each one cell width apart. For example, index 3
		/// with width w gives (2 + 3w, 552). Index 7 and above would start a new row 100 + height
		/// lower.
		/// </summary>
		protected virtual Point HorizontalImageCellLocation(int index, Control cell)
		{
			int numInRow = 7;
			int x = cell.Width;
			int y = 100 + cell.Height; 
			int row = index / numInRow;
			int col = index % numInRow;
			return new Point(2+col * x, 552+(row * y));
		}
		/// <summary>
		/// Lays the cells out 7 to a column at x 686, with a one-pixel gap. For example, index 2
		/// with height h gives (686, 83 + 2(h + 1)).
		/// </summary>
		protected virtual Point VerticalImageCellLocation(int index, Control cell)
		{
			int numInCol = 7;
			int x = cell.Width;
			int y = 1 + cell.Height;
			int row = index / numInCol;
			int col = index % numInCol;
			return new Point(686+(row * x), 83+(col * y));
		}
		protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
		{
			TNCollageCell c = (TNCollageCell)cell;

			c.EditsButtonVisible = false;
			c.EditsButtonDatabaseKey = this.CellEditsAndEnlargementsButtonKey;
			// Background keys are numbered from 1, so cell 0 uses the key ending in 1.
			c.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellLandscapeBackground" + (index+1).ToString(System.Globalization.CultureInfo.InvariantCulture);
			c.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
			c.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
			c.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
			
			
			c.Name = "imageCell" + index.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		protected virtual string CellEditsAndEnlargementsButtonKey
		{
			get
			{
				return "TN6ImageCell.EditsEnlargements";
			}
		}

		#endregion

		#region " Miscellaneous Private Methods "
		/// <summary>
		/// Shows the wait indicator on the first cell, within the visible count, that has no
		/// picture yet, and on that cell only. As thumbnails arrive, the indicator moves along the
		/// strip.
		/// </summary>
		private void PleaseWaitNextCell()
		{
			for (int c = 0; c < _visibleImageCells; c++)
			{
				IBatchSelectionImageCell3 p = this.ImageCell[c];
				if( !p.PictureVisible )
				{
					p.PleaseWaitVisible = true;
					break;
				}
			}		
		}
		private void SetVideoMode(IBatchSelectionImageCell3 cell)
		{
			// When the controller does not implement IController3, the cell's video settings are
			// left as they are.
			if( this.Controller is IController3 ) 
			{
				if( this.MyController3.IsVideoSource(cell.CellIndex) ) 
				{
                    Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting setting = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    // When the user-mode setting for video extraction is hidden or disabled, the
                    // cell is put into minimized selection.
                    if ((setting.Hidden) || (!setting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED")))
                    {
                        cell.MinimizedSelection = true;
                    }
					cell.ShowVideoTimeLabel = true;
					cell.VideoMode = true;
					cell.ToggleMode = true;
					cell.VideoSelectable = this.MyController3.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);

				}
				else
				{
					cell.ShowVideoTimeLabel = false;
					cell.VideoMode = false;
					// Non-video cells take _toggleMode and have their video fields cleared,
					// because a cell can switch between video and still images when it is reused
					// on another page.
					cell.ToggleMode = _toggleMode;
					cell.VideoSelectable = true;
					cell.VideoTime = "";
					cell.ShowVideoGlyph = false;
				}
			}
		}
		/// <summary>
		/// Sent to the controller as ThumbnailSize during activation.
		/// </summary>
		protected virtual int MaximumImageDimension
		{
			get
			{
				return 105;
			}
		}
		private void SetEditingStatus(bool newStatus)
		{
			_editing = newStatus;
		}
		#endregion

        /// <summary>
        /// Marshals to the UI thread, then tears down so the form ignores any events raised while
        /// the controller navigates to the edit screen.
        /// </summary>
        private void MyController_NavigatingToEditEvent()
        {
            if (this.InvokeRequired)
            {
                Invoke(new NavigatingToEditHandler(this.MyController_NavigatingToEditEvent), new object[] { });
                return;
            }
            this.LeavingForm();
        }


		private void MyController_EditingDone()
		{
			if (this.InvokeRequired)
			{
				Invoke(new EditingDoneHandler(MyController_EditingDone), new object[] { });
				return;
			}
		    // Refreshes the product arrows and the X-of-Y text after the controller reports that
		    // an edit is finished.
		    UpdateProductNavigationGUI();
        }

		#region " Button handlers, etc. "
		private void trackBar_Click(object sender, EventArgs e) 
		{
			//Always enable the track bar knob
			_trackBar.KnobLocked = false;
		}
		private void trackBar_ValueModified(object sender, EventArgs e) 
		{
			// Track bar values run from 0 to LastPage and map directly to page numbers.
			ShowPage(_trackBar.Value);
		}
		/// <summary>
		/// Builds the label from the IDs of the first and last thumbnails on the page shown by the
		/// track bar's current Value, not from the position argument. For example, with 16
		/// thumbnails, page 1 covers indices 7 to 13 and page 2 covers 14 to 15. When both IDs are
		/// equal, only that ID is shown.
		/// </summary>
		private string trackBar_PositionTextNeeded( object sender, int position ) 
		{
			int currentTrackPosition = _trackBar.Value;
			string first = MyController.GetThumbnailID(currentTrackPosition*_visibleImageCells);
			String second;
			if (currentTrackPosition < LastPage)
			{
				second = MyController.GetThumbnailID((currentTrackPosition+1)*_visibleImageCells - 1);
			}
			else
			{
				second = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
			}
			if (second.Equals(first))
				return second;
			if( _positionText == null ) 
			{
				_positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
			}
			return string.Format( _positionText, first, second );
		}

		/// <summary>
		/// Opens the edit panel modally. IsEditing is cleared before showing, the panel's audio
		/// plays only while ShouldPlayEditPanelAudio is true, and the header message is restored
		/// after the panel closes.
		/// </summary>
		private void ShowEditPanel() 
		{
			SetEditingStatus(true);
			_editActiveImageHole = MyController.ActiveImageHole;
			this._editPanelDlg.IsEditing = false;
			if( MyController.ShouldPlayEditPanelAudio ) 
			{
				MyController.ShouldPlayEditPanelAudio = false;
				MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.ApplicationResponse);
			}
			this.MessageTextKey = "FormBorderCompositionEditPanel.Message";
			this._editPanelDlg.ShowDialog();
			if( MyController.NeedText ) 
			{
				this.MessageTextKey = "FormBorderComposition.AddTextMessage";
			}
			else 
			{
				this.MessageTextKey = "FormBorderComposition.Message";
			}
			SetEditingStatus(false);
        }


		/// <summary>
		/// Returns the index of the pressed button: 0 is Replace and 1 is Cancel.
		/// </summary>
		private int ShowReplaceDialog()
		{
			//Instantiate a KioskMessageBox instance and set some properties
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			messageBox.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
			messageBox.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 0;
			messageBox.MessageDatabaseKey= "FormBorderComposition.ReplacePicture";
			messageBox.Owner = this;


			//Show the dialog box-intercepted keyboard should be modal.
			messageBox.ShowDialog();

			return messageBox.ButtonPressed;

		}
		/// <summary>
		/// Returns the index of the pressed button: 0 is Edit, 1 is Replace and 2 is Cancel,
		/// matching the order in ButtonDatabaseKeys.
		/// </summary>
		private int ShowEditReplaceDialog()
		{
			//Instantiate a KioskMessageBox instance and set some properties
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			messageBox.ButtonDatabaseKeys = "FormBorderComposition.EditPicture,FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
			messageBox.LabelDatabaseKeys = "FormBorderComposition.Edit,FormBorderComposition.Replace,FormBorderComposition.Cancel";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 0;
			messageBox.MessageDatabaseKey= "FormBorderComposition.EditReplacePicture";
			messageBox.Owner = this;


			//Show the dialog box-intercepted keyboard should be modal.
			messageBox.ShowDialog();

			return messageBox.ButtonPressed;

		}


		/// <summary>
		/// A single-button notice whose result is not read.
		/// </summary>
		private void ShowFillHolesDialog()
		{
			//Instantiate a KioskMessageBox instance and set some properties
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			messageBox.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 0;
			messageBox.MessageDatabaseKey= "FormBorderComposition.LayoutNeedToFillHoles";
			messageBox.Owner = this;


			//Show the dialog box-intercepted keyboard should be modal.
			messageBox.ShowDialog();
		}
		private void UpdateThumbnailSelectedStatus()
		{
			// Only visible cells are refreshed; hidden cells may carry CellIndex values past the
			// end of the thumbnail list.
			int iCount = _imageCells.Length;
			for (int cnt = 0; cnt < iCount; cnt++)
			{
				if (_imageCells[cnt].Visible)
					_imageCells[cnt].Quantity = MyController.GetThumbnailQuantity(_imageCells[cnt].CellIndex);
			}
		}
		private void SetupFormForLandscapeProduct()
		{
			// The field starts as Landscape and the designer layout is already landscape, so the
			// first landscape activation skips this method.
			if (_currentFormOrientation == OrientationEnum.Landscape)
				return;
			SuspendLayout();

			collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
			collageArea.Location = new Point(0, 79);
			collageArea.Size = new Size(889, 480);

			//for some reason the top got chopped off the collage area
			//this fixes that
			this._imaViewer.UnlockSize();
			this._imaViewer.Location = new Point(77, 92);
			this._imaViewer.Size = new Size(635, 451);
			previousProductButton.Location = new Point(22, 282);
			previousProductButton.Size = new Size(53, 76);
			nextProductButton.Location = new Point(822, 282);
			nextProductButton.Size = new Size(53, 76);
			previousProductLabel.Location = new Point(18, 359);
			nextProductLabel.Location = new Point(818, 359);

			this.XofYLabel.Location = new Point(748, 527);
			this.XofYLabel.TextAlign = ContentAlignment.TopRight;
			buttonPagePrevious.DatabaseKey = "FormBatchSelectTN.PageLeft";
			buttonPagePrevious.Location = new Point(6, 687);
			buttonPagePrevious.Size = new Size(53, 76);
			buttonPageNext.DatabaseKey = "FormBatchSelectTN.PageRight";
			buttonPageNext.Location = new Point(834, 687);
			buttonPageNext.Size = new Size(53, 76);
			_trackBar.Size = new Size(773, 65);
			_trackBar.BarKey = "FormBorderComposition.LandscapeTrackbar";
			_trackBar.KnobKey = "FormBorderComposition.HorizTrackKnob";
			_trackBar.Location = new Point(60, 688);

			// Moves all cells back into the horizontal row and shows them all, undoing portrait
			// mode's hiding of cells 5 and 6.
			for( int n = 0; n < _imageCells.Length; n++ ) 
			{
				TNCollageCell c = (TNCollageCell)_imageCells[n];
				c.Location = this.HorizontalImageCellLocation(n,c);
				c.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellLandscapeBackground" + (n+1).ToString(System.Globalization.CultureInfo.InvariantCulture);
				c.Visible = true;
			}
			pleaseWaitLbl.Location = new Point(80, 96);
			pleaseWaitLbl.Size = new Size(728, 440);
			ResumeLayout();

			_currentFormOrientation = OrientationEnum.Landscape;
		}
		private void SetupFormForPortraitProduct()
		{
			// Returns early when the form is already in portrait, so the relayout happens only on
			// an orientation change.
			if (_currentFormOrientation == OrientationEnum.Portrait)
				return;
			SuspendLayout();
			collageArea.DatabaseKey = "FormBorderComposition.PortraitCollageArea";
			collageArea.Location = new Point(0, 79);
			collageArea.Size = new Size(691, 682);

			//for some reason the top got chopped off the collage area
			//this fixes that
			this._imaViewer.UnlockSize();
			this._imaViewer.Location = new Point(79, 94);
			this._imaViewer.Size = new Size(541, 634);
			previousProductButton.Location = new Point(22, 385);
			nextProductButton.Location = new Point(627, 385);
			previousProductLabel.Location = new Point(18, 463);
			nextProductLabel.Location = new Point(623, 463);

			this.XofYLabel.Location = new Point(288, 725);
			this.XofYLabel.TextAlign = ContentAlignment.MiddleCenter;
			buttonPagePrevious.DatabaseKey = "Common.ScrollArrowUp";
			buttonPagePrevious.Location = new Point(814, 84);
			buttonPagePrevious.Size = new Size(76, 53);
			buttonPageNext.DatabaseKey = "Common.ScrollArrowDown";
			buttonPageNext.Location = new Point(814, 711);
			buttonPageNext.Size = new Size(76, 53);
			_trackBar.Size = new Size(65, 574);
			_trackBar.BarKey = "FormBorderComposition.PortraitTrackbar";
			_trackBar.KnobKey = "FormBorderComposition.VertTrackKnob";
			_trackBar.Location = new Point(814, 137);
			for( int n = 0; n < _imageCells.Length; n++ ) 
			{
				TNCollageCell c = (TNCollageCell)_imageCells[n];
				c.Location = this.VerticalImageCellLocation(n,c);
				c.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellPortraitBackground" + (n+1).ToString(System.Globalization.CultureInfo.InvariantCulture);
				c.Visible = true;
				// Cells at or beyond _visibleImageCells (5 in portrait) are hidden; with 7 cells,
				// cells 5 and 6 disappear.
				if (n < _visibleImageCells)
					c.Visible = true;
				else
					c.Visible = false;
			}
			pleaseWaitLbl.Location = new Point(79, 94);
			pleaseWaitLbl.Size = new Size(541, 634);
			ResumeLayout();
			_currentFormOrientation = OrientationEnum.Portrait;
		}

		/// <summary>
		/// The product labels stay hidden in both modes; only the arrows and XofYLabel change.
		/// </summary>
		private void SetupFormForProductsSet()
		{
			previousProductButton.Visible = true;
			nextProductButton.Visible = true;
			previousProductLabel.Visible = false;
			nextProductLabel.Visible = false;
			this.XofYLabel.Visible = true;
		}

		private void SetupFormForSingleCreative()
		{
			previousProductButton.Visible = false;
			nextProductButton.Visible = false;
			previousProductLabel.Visible = false;
			nextProductLabel.Visible = false;
			this.XofYLabel.Visible = false;
		}

		private void UpdateProductNavigationGUI()
		{
			// Applies only to product sets. The first product disables the previous arrow and the
			// last product disables the next arrow. With a single product both arrows are
			// disabled, so the navigation is hidden; it is shown again only by
			// SetupFormForProductsSet on the next activation.
			if( MyController.HasCreativeSet )
			{
				previousProductButton.Enabled = true;
				nextProductButton.Enabled = true;
				if (MyController.ActiveProductIndex == 0)
					previousProductButton.Enabled = false;
				if (MyController.ActiveProductIndex == MyController.NumberOfProducts - 1)
					nextProductButton.Enabled = false;

				if (previousProductButton.Enabled == false && nextProductButton.Enabled == false)
				{
					//Hide both navigation buttons.
					previousProductButton.Visible = false;
					previousProductLabel.Visible = false;
					nextProductLabel.Visible = false;
					nextProductButton.Visible = false;
					nextProductButton.Visible = false;
					this.XofYLabel.Visible = false;
				}
				else
				{
					// Numbers are shown from 1. For example, ActiveProductIndex 2 of 5 products
					// becomes the arguments "3" and "5".
					string normalProductOf = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY", new string[] { (MyController.ActiveProductIndex+1).ToString(), MyController.NumberOfProducts.ToString()});
					this.XofYLabel.Text = normalProductOf;
				}


			}
		}

		/// <summary>
		/// Returns true only when Continue, the second button (index 1), is pressed; Cancel returns
		/// false.
		/// </summary>
		protected bool ShowDiscardChangesWarning()
		{
			//Instantiate a KioskMessageBox instance and set some properties
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.ButtonDatabaseKeys   = "Dialog.Button.Cancel,Dialog.Button.Continue";
			messageBox.LabelDatabaseKeys    = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds   = 0;
			messageBox.MessageDatabaseKey   = "FormBatchSelectTN.BackupMessage";
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			messageBox.Owner = this;

			//Show the dialog box-modal.
			messageBox.ShowDialog();
			return (messageBox.ButtonPressed == 1);
		}
		#endregion
		#region " Please Wait Methods "
		private void LeavingForm()
		{
			// _formActive is cleared first, so controller callbacks already queued are dropped
			// before the timers and labels they would use are disposed.
			_formActive = false;
			UnHookAllEventHandlers();
			for (int cnt=0; cnt < ImageCellCount; cnt++)
				ImageCell[cnt].PleaseWaitVisible = false;
			this._imaViewer.Visible = false;
			lock (this._activePleaseWaitLabels.SyncRoot)
			{
				this._activePleaseWaitLabels.Clear();
			}
			this.ImageHolePleaseWaitFlashTimer = null;
			this.PleaseWaitFlashTimer = null;
			// The hole labels are disposed and removed from Controls, and the array is nulled; the
			// next activation rebuilds them.
			if( this._imageHolePleaseWaitLabels != null ) 
			{
				for( int n = 0; n < this._imageHolePleaseWaitLabels.Length; n++ ) 
				{
					this._imageHolePleaseWaitLabels[n].Visible = false;
					this._imageHolePleaseWaitLabels[n].Dispose();
					this.Controls.Remove(this._imageHolePleaseWaitLabels[n]);
					this._imageHolePleaseWaitLabels[n] = null;
				}
				this._imageHolePleaseWaitLabels = null;
			}

		}
		private void UnHookAllEventHandlers()
		{
			// Removes every controller subscription that KioskViewActivated adds, plus the cell
			// handlers. LeavingForm and Dispose both call it.
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
			MyController.PreviewStart -= new PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new EditingDoneHandler(MyController_EditingDone);
			MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(MyController_NavigatingToEditEvent);
			UnHookImageCellEvents();
		}
		/// <summary>
		/// Toggles the main please-wait label on each 500 ms tick.
		/// </summary>
		private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
		{
			if (this.pleaseWaitLbl.Visible)
			{
				this.pleaseWaitLbl.Hide();
			}
			else
			{
				this.pleaseWaitLbl.Show();
			}
		}
		/// <summary>
		/// The getter creates, enables and caches the timer on first use. The setter acts only on
		/// null, which stops, unhooks and disposes the timer; any other value is ignored.
		/// </summary>
		private Timer PleaseWaitFlashTimer
		{
			get
			{
				lock( this )
				{
					if ( _pleaseWaitFlashTimer == null)
					{
						_pleaseWaitFlashTimer = new Timer();
						_pleaseWaitFlashTimer.Interval = 500;
						_pleaseWaitFlashTimer.Tick +=new EventHandler(_pleaseWaitFlashTimer_Tick);
						_pleaseWaitFlashTimer.Enabled = true;
					}
					return _pleaseWaitFlashTimer;
				}
			}
			set
			{
				lock( this )
				{
					if (value == null && _pleaseWaitFlashTimer != null)
					{
						this._pleaseWaitFlashTimer.Stop();
						this._pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
						this._pleaseWaitFlashTimer.Dispose();
						this._pleaseWaitFlashTimer = null;
					}
				}
			}
		}
		/// <summary>
		/// Copies the list under the lock and then iterates the copy, so PreviewStart can add holes
		/// while the tick runs. All active labels take the same toggled phase.
		/// </summary>
		private void ImageHolePleaseWaitFlashTimer_Tick(object sender, EventArgs e)
		{
			ArrayList waitingLabels;
			lock (_activePleaseWaitLabels.SyncRoot)
			{
				waitingLabels = (ArrayList)this._activePleaseWaitLabels.Clone();
			}
			this._imageHolePleaseWaitVisible = !this._imageHolePleaseWaitVisible;
			foreach (int i in waitingLabels)
			{
				if( this._imageHolePleaseWaitLabels[i] != null ) 
				{
					this._imageHolePleaseWaitLabels[i].Visible = this._imageHolePleaseWaitVisible;
				}
			}
		}
		/// <summary>
		/// Same lazy pattern as PleaseWaitFlashTimer: the getter creates an enabled 500 ms timer,
		/// and assigning null disposes it.
		/// </summary>
		private Timer ImageHolePleaseWaitFlashTimer
		{
			get
			{
				lock( this )
				{
					if (_imageHolePleaseWaitFlashTimer == null)
					{
						_imageHolePleaseWaitFlashTimer = new Timer();
						_imageHolePleaseWaitFlashTimer.Interval = 500;
						_imageHolePleaseWaitFlashTimer.Tick +=new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
						_imageHolePleaseWaitFlashTimer.Enabled = true;
					}
					return _imageHolePleaseWaitFlashTimer;
				}
			}
			set
			{
				lock( this )
				{
					if (value == null && this._imageHolePleaseWaitFlashTimer != null)
					{
						this._imageHolePleaseWaitFlashTimer.Stop();
						this._imageHolePleaseWaitFlashTimer.Tick -= new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
						this._imageHolePleaseWaitFlashTimer.Dispose();
						this._imageHolePleaseWaitFlashTimer = null;
					}
				}
			}
		}
		/// <summary>
		/// Builds one label per image hole. Each label is made visible, positioned and brought to
		/// the front, then hidden until ActivateImageHolePleaseWait shows it. The Graphics object
		/// is used only to measure text.
		/// </summary>
		private void CreatePleaseWaitLabels()
		{
			Graphics g = this.CreateGraphics();
			_imageHolePleaseWaitLabels = new TransparentLabel[MyController.NumberOfImageHoles];
			for (int i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
			{
				_imageHolePleaseWaitLabels[i] = new TransparentLabel();
				this.Controls.Add( this._imageHolePleaseWaitLabels[i]);
				_imageHolePleaseWaitLabels[i].DatabaseKey = "Dialog.PleaseWait";
				_imageHolePleaseWaitLabels[i].Font = new System.Drawing.Font("Arial", 10F);
				_imageHolePleaseWaitLabels[i].FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskCollagePleaseWait;
				_imageHolePleaseWaitLabels[i].ForeColor = System.Drawing.Color.White;
				_imageHolePleaseWaitLabels[i].Name = "pleaseWaitLbl";
				_imageHolePleaseWaitLabels[i].TabIndex = 86;
				_imageHolePleaseWaitLabels[i].Text = "transparentLabel1";
				_imageHolePleaseWaitLabels[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				_imageHolePleaseWaitLabels[i].TextAlignLocked = false;
				_imageHolePleaseWaitLabels[i].TextColorKey = "TextEntry.Key";
				_imageHolePleaseWaitLabels[i].TextDatabaseKey = "Dialog.PleaseWait";
				_imageHolePleaseWaitLabels[i].TextMargin = 0;
				_imageHolePleaseWaitLabels[i].TextOpacity = ((byte)(255));
				_imageHolePleaseWaitLabels[i].TextTrimming = System.Drawing.StringTrimming.Word;
				_imageHolePleaseWaitLabels[i].TextUseParentText = true;
				_imageHolePleaseWaitLabels[i].Trimming = System.Drawing.StringTrimming.Word;
				_imageHolePleaseWaitLabels[i].Visible = true;
				PositionPleaseWaitLabel(g, i);
				this._imageHolePleaseWaitLabels[i].BringToFront();
				this._imageHolePleaseWaitLabels[i].Visible = false;
			}
			g.Dispose();
		}
		/// <summary>
		/// Offsets the hole rectangle by the viewer's location. For example, hole (10,20) in the
		/// landscape viewer at (77,92) gives a label at (87,112). When the loaded text is wider
		/// than the label, the label switches to the KioskButtonText category; nothing here
		/// switches it back.
		/// </summary>
		private void PositionPleaseWaitLabel(Graphics g, int i)
		{
			Rectangle r = MyController.GetHoleRectangle(i);
			r.X += _imaViewer.Location.X;
			r.Y += _imaViewer.Location.Y;
			this._imageHolePleaseWaitLabels[i].Location = new Point(r.X, r.Y);
			this._imageHolePleaseWaitLabels[i].Size = new Size(r.Width, r.Height);
			string textToMeasure = this._imageHolePleaseWaitLabels[i].TextLoaded;
			SizeF textDimensions = g.MeasureString(textToMeasure, this._imageHolePleaseWaitLabels[i].TextFont);
			if (textDimensions.Width > this._imageHolePleaseWaitLabels[i].Width)
			{
				this._imageHolePleaseWaitLabels[i].FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonText;
			}
		}
		private void ActivateImageHolePleaseWait(int imageHole)
		{
			// The background is refreshed before the label is shown, and the forced repaint
			// displays the label before the hole is added to the flashing list.
			this._imageHolePleaseWaitLabels[imageHole].RefreshBackground();
			this._imageHolePleaseWaitLabels[imageHole].Visible = true;
			this.Invalidate(true);
			this.Update();
			lock (this._activePleaseWaitLabels.SyncRoot)
			{
				this._activePleaseWaitLabels.Add(imageHole);
			}
		}
	
		/// <summary>
		/// Disposes any running main flash timer, hides the label, then reads the property, which
		/// creates a new enabled timer before it is started.
		/// </summary>
		private void StartPreviewPleaseWaitMsg()
		{
			PleaseWaitFlashTimer = null;
			this.pleaseWaitLbl.Hide();
			this.pleaseWaitLbl.RefreshBackground();
			this.PleaseWaitFlashTimer.Start();
		}
		#endregion 

		#region " Retail Platform Gateway Methods "
		/// <summary>
		/// Reached through BeginInvoke from KioskViewActivated when there are no sources and no
		/// thumbnails; it tears down and asks the controller for a device change.
		/// </summary>
		protected void NoImagesFound()
		{
			LeavingForm();
			MyController.ChangeDevice();
		}
		#endregion

        #region " IKioskViewTransition3 Members "

        private void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            // The wait dialog is hidden before the null check, so a late tick still hides it.
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.Visible = false;
            }

            // Guards against a second tick after the timer has been released; the timer is stopped
            // and disposed so that it fires once only.
            if (_delayActivateTimer == null) return;

            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;

            // While the edit panel is resuming, the preview is requested with
            // NeedPreviewImage2(true) before the panel reopens; otherwise the plain request is
            // used, followed by the screen's audio when the controller allows it.
            if (_editPanelDlg.IsEditing)
            {
                MyController.NeedPreviewImage2(true);
            }
            else
            {

                MyController.NeedPreviewImage();
            }

            if (_editPanelDlg.IsEditing)
            {
                ShowEditPanel();
            }
            else
            {
                if( MyController.ShouldPlayAudio ) 
                {
                    if( MyController.NeedText && !MyController.textEditInChain ) 
                    {
                        MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.ApplicationResponse);
                    }
                    else 
                    {
                        this.PlayAudio();
                    }
                }
            }
        }

#endregion
	} 
}
