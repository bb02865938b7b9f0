/*
 * Runs one kiosk screen that shows a large preview of the current product image, a strip of up to
 * five thumbnails, a quantity stepper, edit buttons, enlargement buttons and a passive upsell
 * animation. An IController supplies all data. The form asks it for images through
 * NeedPreviewImage and NeedThumbnailImage, and it answers through the PreviewReady and
 * ThumbnailReady events. Those events are marshalled onto the UI thread with Invoke.
 * KioskViewActivated subscribes the handlers, configures the controls and starts the lazily
 * created timers. Every exit path calls LeavingFormCleanup and then RemoveCallbackHandlers before
 * handing control back, so that no late tick or callback reaches a form that has been left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Selection
{
	public class FormBatchCustomSelect2 : KioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		#region Data Members
		/// <summary>
		/// Size of the thumbnail strip. It bounds the cell array, the thumbnail request loop, and
		/// the point at which enlargement controls give way to thumbnails.
		/// </summary>
		private const int NumThumbnails = 5;
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		private ImageCellTiny imageCellTiny2;
		private ImageCellTiny imageCellTiny3;
		private ImageCellTiny imageCellTiny4;
		private ImageCellTiny imageCellTiny5;
		private ImaViewer imaViewer1;
		private TransparentLabel imageIndexLbl;
		private ImageBox resolutionWarnIcon;
		private ImageButton quantityUpBtn;
		private ImageButton quantityDownBtn;
		private ImageBox quantityBkrd;
		private TransparentLabel quantityValue;
		private ImageButton rotateBtn;
		private ImageButton zoomCropBtn;
		private ImageButton moreEditsBtn;
		private ImageButton enhancementBtn;
		private TransparentLabel enlargementsLbl;
		private TransparentLabel rotateLbl;
		private TransparentLabel zoomCropLbl;
		private TransparentLabel moreEditsLbl;
		private TransparentLabel enhancementLbl;
		private TransparentLabel favorite2Lbl;
		private TransparentLabel favorite1Lbl;
		private ImageButton favorite2Btn;
		private ImageButton favorite1Btn;
		private TransparentLabel highlightTextLbl;
		private TransparentLabel moreSizesLbl;
		private ImageButton moreSizesBtn;
		private ImageBox viewerBkrd;
		private BorderPanel buttonPanelTop;
		private ImageBox selectedIcon;
		private TransparentLabel filenameLbl;
		private Velneto.PM.GUIComponents.OrderInformationFields orderFields;
		private ImageCellTiny imageCellTiny1;
		/// <summary>
		/// Index of the thumbnail currently shown in the viewer, or -1 when none is. UpdatePreview
		/// compares against it, so resetting it to -1 forces the next call to treat any index as a
		/// change.
		/// </summary>
		private int _curPreviewIndex = -1;
		private ImageBox quantityPlatform;
		private TransparentLabel quantityLabel;
		private AxShockwaveFlashObjects.AxShockwaveFlash highlightTextBkrd;
		private TransparentLabel pleaseWaitLbl;
		private ImageBox highlightTextPanel;
		/// <summary>
		/// Created only when no controller is attached and DebugMode is set, and then reused on
		/// later reads of MyController.
		/// </summary>
		private DummyController _dummy = null;

		private ImageBox highlightBox;

		/// <summary>
		/// Indexes 0 to 4 map to imageCellTiny1 to imageCellTiny5. Controller thumbnail indexes are
		/// used directly as positions in this array.
		/// </summary>
		private ImageCellTiny[] _thumbnailCells;
		private ImageButton[] _enlargementButtons;
		private TransparentLabel[] _enlargementLabels;
		/// <summary>
		/// Parallel to _enlargementButtons: one highlight position each for favorite1, favorite2
		/// and more sizes. The first point equals highlightBox's designer location.
		/// </summary>
		private Point[] _highlightBoxCoordinates;

		private System.Windows.Forms.Timer _renderTimer;
		private System.Windows.Forms.Timer _thumbnailRenderTimer;
		private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
		private System.Windows.Forms.Timer _upsellHighlightTimer;
		/// <summary>
		/// Quantity of the product in the viewer, as edited by the stepper. It is reloaded from the
		/// controller on activation and on every preview arrival.
		/// </summary>
		private int _curQuantity;
		/// <summary>
		/// Copied from the controller on activation. When false, MaximumPrintCountCheck never shows
		/// the warning dialog.
		/// </summary>
		private bool _notifyMaxPrints = true;
		private IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// Which of the three enlargement positions the next upsell tick highlights: 0, 1 or 2.
		/// </summary>
		private int _curHighlightIndex;
		/// <summary>
		/// Counts completed passes over all three positions. The upsell timer disposes itself once
		/// this exceeds 2.
		/// </summary>
		private int _numHighlightCycles;

		/// <summary>
		/// Set from the "NoEnlargementsAudioKey" view attribute, only when that attribute is
		/// non-empty.
		/// </summary>
		protected string _noEnlargementsAudioKey = null;

		protected string _noEnlargementsTextKey = null;

		protected string _messageTextKey = null;

		/// <summary>
		/// True between activation and LeavingFormCleanup. MyController_ThumbnailReady drops
		/// callbacks while it is false.
		/// </summary>
		bool _formActive = false;

		/// <summary>
		/// Lazily creates the 200 ms one-shot timer that requests the preview image. The other
		/// three timer properties follow the same pattern with their own intervals and handlers.
		/// </summary>
		private Timer RenderTimer
		{
			get
			{
				lock(this)
				{
					if (_renderTimer == null)
					{
						_renderTimer = new Timer();
						_renderTimer.Interval = 200;
						_renderTimer.Tick += new EventHandler(_renderTimer_Tick);
					}
					return _renderTimer;
				}
			}
			// Only a null assignment has any effect: it stops the timer, unhooks its handler,
			// disposes it and clears the field. The next read then builds a fresh timer, and
			// assigning a non-null value is ignored.
			set
			{
				lock(this)
				{
					if (value == null && _renderTimer != null)
					{
						_renderTimer.Stop();
						_renderTimer.Tick -= new EventHandler(_renderTimer_Tick);
						_renderTimer.Dispose();
						_renderTimer = null;
					}
				}
			}
		}

		private Timer ThumbnailRenderTimer
		{
			get
			{
				lock(this)
				{
					if (_thumbnailRenderTimer == null)
					{
						_thumbnailRenderTimer = new Timer();
						_thumbnailRenderTimer.Interval = 200;
						_thumbnailRenderTimer.Tick += new EventHandler(_thumbnailRenderTimer_Tick);
					}
					return _thumbnailRenderTimer;
				}
			}
			set
			{
				lock(this)
				{
					if (value == null && _thumbnailRenderTimer != null)
					{
						_thumbnailRenderTimer.Stop();
						_thumbnailRenderTimer.Tick -= new EventHandler(_thumbnailRenderTimer_Tick);
						_thumbnailRenderTimer.Dispose();
						_thumbnailRenderTimer = null;
					}
				}
			}
		}

		private Timer PleaseWaitFlashTimer
		{
			get
			{
				lock(this)
				{
					if (_pleaseWaitFlashTimer == null)
					{
						_pleaseWaitFlashTimer = new Timer();
						_pleaseWaitFlashTimer.Interval = 500;
						_pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
					}
					return _pleaseWaitFlashTimer;
				}
			}
			set
			{
				lock(this)
				{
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

		private Timer UpsellHighlightTimer
		{
			get
			{
				lock(this)
				{
					if (_upsellHighlightTimer == null)
					{
						_upsellHighlightTimer = new Timer();
						_upsellHighlightTimer.Interval = 600;
						_upsellHighlightTimer.Tick += new EventHandler(_upsellHighlightTimer_Tick);
					}
					return _upsellHighlightTimer;
				}
			}
			set
			{
				lock(this)
				{
					if (value == null && _upsellHighlightTimer != null)
					{
						_upsellHighlightTimer.Stop();
						_upsellHighlightTimer.Tick -= new EventHandler(_upsellHighlightTimer_Tick);
						_upsellHighlightTimer.Dispose();
						_upsellHighlightTimer = null;
					}
				}
			}
		}

		/// <summary>
		/// Falls back to the dummy controller only when Controller is null and DebugMode is on.
		/// Otherwise it returns Controller cast with 'as', which is null if Controller does not
		/// implement IController.
		/// </summary>
		private IController MyController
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
				return Controller as IController;
			}
		}
		#endregion

		#region Property Overrides
		/// <summary>
		/// The controller's AudioIDOverride takes priority. Next, with enlargements disabled, the
		/// NoEnlargementsAudioKey is used. Only then is the base key returned.
		/// </summary>
		protected override string AudioKey
		{
			get
			{
				if (MyController.AudioIDOverride != null)
				{
					return MyController.AudioIDOverride;
				}

				if (MyController.EnlargementsEnabled == false)
				{
					return NoEnlargementsAudioKey;
				}

				return base.AudioKey;
			}
			set
			{
				base.AudioKey = value;
			}
		}

		/// <summary>
		/// Virtual so a subclass can supply the no-enlargements audio key. By default it returns
		/// the value read from view settings, which may be null.
		/// </summary>
		protected virtual string NoEnlargementsAudioKey
		{
			get
			{
				return _noEnlargementsAudioKey;
			}
		}
		#endregion

		#region Constructor / Destructor
		/// <summary>
		/// Designer controls must exist before the arrays below capture references to them. That is
		/// why InitializeComponent runs first.
		/// </summary>
		public FormBatchCustomSelect2(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormBatchCustomSelect2");

			//
			// Override the default NoEnlargementsAudioKey, if needed.
			//
			string noEnlargementsAudioKey = viewSettings.Navigator.GetAttribute("NoEnlargementsAudioKey", "");

			// An empty or missing attribute leaves the field null. KioskViewActivated then keeps
			// the designer or base message and audio keys.
			if (noEnlargementsAudioKey != null && noEnlargementsAudioKey.Length > 0)
			{
				_noEnlargementsAudioKey = noEnlargementsAudioKey;
			}

			//
			// Override the default MessageTextKey, if needed.
			//
			string messageText = viewSettings.Navigator.GetAttribute("MessageTextKey", "");

			if (messageText != null && messageText.Length > 0)
			{
				_messageTextKey = messageText;
			}

			//
			// Override the default MessageTextKeyNoEnlargements, if needed.
			//
			string noEnlargementsTextKey = viewSettings.Navigator.GetAttribute("MessageTextKeyNoEnlargements", "");

			if (noEnlargementsTextKey != null && noEnlargementsTextKey.Length > 0)
			{
				_noEnlargementsTextKey = noEnlargementsTextKey;
			}

			//
            // Initialize array of thumbnail cells.
			//
			_thumbnailCells= new ImageCellTiny[NumThumbnails];
			// The order here fixes which cell each click handler selects, because
			// imageCellTinyN_Click passes N-1.
			_thumbnailCells[0] = imageCellTiny1;
			_thumbnailCells[1] = imageCellTiny2;
			_thumbnailCells[2] = imageCellTiny3;
			_thumbnailCells[3] = imageCellTiny4;
			_thumbnailCells[4] = imageCellTiny5;

			//
			// Initialize array of enlargement buttons and labels.
			//
			_enlargementButtons = new ImageButton[]
			{
				favorite1Btn, favorite2Btn, moreSizesBtn
			};

			// Must stay the same length and order as _enlargementButtons, because
			// RepaintEnlargementButtons walks both arrays with one index.
			_enlargementLabels = new TransparentLabel[]
			{
				favorite1Lbl, favorite2Lbl, moreSizesLbl
			};

			//
			// Initialize coordinates for upsell highlight locations.
			//
			_highlightBoxCoordinates = new Point[]
			{
				new Point(714, 512), new Point(816, 512), new Point(916, 512)
			};
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			// Only the designer container is disposed here. The timers and the Flash control are
			// released by LeavingFormCleanup instead.
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageCellTiny2 = new Velneto.RetailPlatform.Gui.WinForm.ImageCellTiny();
			this.imageCellTiny3 = new Velneto.RetailPlatform.Gui.WinForm.ImageCellTiny();
			this.imageCellTiny4 = new Velneto.RetailPlatform.Gui.WinForm.ImageCellTiny();
			this.imageCellTiny5 = new Velneto.RetailPlatform.Gui.WinForm.ImageCellTiny();
			this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.filenameLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageIndexLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.resolutionWarnIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.quantityBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.rotateBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.zoomCropBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.moreEditsBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.enhancementBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.enlargementsLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.rotateLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.zoomCropLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.moreEditsLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.enhancementLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.moreSizesLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.favorite2Lbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.favorite1Lbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.moreSizesBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.favorite2Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.favorite1Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.highlightTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.viewerBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.buttonPanelTop = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.selectedIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
			this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageCellTiny1 = new Velneto.RetailPlatform.Gui.WinForm.ImageCellTiny();
			this.quantityPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.highlightTextPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.highlightBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// imageCellTiny2
			// 
			this.imageCellTiny2.LocalizedCoordsLanguage = "";
			this.imageCellTiny2.Location = new System.Drawing.Point(313, 650);
			this.imageCellTiny2.MaxProductQuantity = 999;
			this.imageCellTiny2.Name = "imageCellTiny2";
			this.imageCellTiny2.ProductNameLabel = "";
			this.imageCellTiny2.ProductQuantity = 0;
			this.imageCellTiny2.ResWarnIconKey = "IMAGECELLTINY_RESWARN_ICON";
			this.imageCellTiny2.Selected = false;
			this.imageCellTiny2.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND2";
			this.imageCellTiny2.ShowProductName = true;
			this.imageCellTiny2.ShowResolutionWarning = true;
			this.imageCellTiny2.Size = new System.Drawing.Size(96, 111);
			this.imageCellTiny2.TabIndex = 8;
			this.imageCellTiny2.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND2";
			this.imageCellTiny2.Click += new System.EventHandler(this.imageCellTiny2_Click);
			this.imageCellTiny2.ImageCellClicked += new System.EventHandler(this.imageCellTiny2_Click);
			// 
			// imageCellTiny3
			// 
			this.imageCellTiny3.LocalizedCoordsLanguage = "";
			this.imageCellTiny3.Location = new System.Drawing.Point(410, 650);
			this.imageCellTiny3.MaxProductQuantity = 999;
			this.imageCellTiny3.Name = "imageCellTiny3";
			this.imageCellTiny3.ProductNameLabel = "";
			this.imageCellTiny3.ProductQuantity = 0;
			this.imageCellTiny3.ResWarnIconKey = "IMAGECELLTINY_RESWARN_ICON";
			this.imageCellTiny3.Selected = false;
			this.imageCellTiny3.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND3";
			this.imageCellTiny3.ShowProductName = true;
			this.imageCellTiny3.ShowResolutionWarning = true;
			this.imageCellTiny3.Size = new System.Drawing.Size(96, 111);
			this.imageCellTiny3.TabIndex = 9;
			this.imageCellTiny3.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND3";
			this.imageCellTiny3.Click += new System.EventHandler(this.imageCellTiny3_Click);
			this.imageCellTiny3.ImageCellClicked += new System.EventHandler(this.imageCellTiny3_Click);
			// 
			// imageCellTiny4
			// 
			this.imageCellTiny4.LocalizedCoordsLanguage = "";
			this.imageCellTiny4.Location = new System.Drawing.Point(507, 650);
			this.imageCellTiny4.MaxProductQuantity = 999;
			this.imageCellTiny4.Name = "imageCellTiny4";
			this.imageCellTiny4.ProductNameLabel = "";
			this.imageCellTiny4.ProductQuantity = 0;
			this.imageCellTiny4.ResWarnIconKey = "IMAGECELLTINY_RESWARN_ICON";
			this.imageCellTiny4.Selected = false;
			this.imageCellTiny4.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND4";
			this.imageCellTiny4.ShowProductName = true;
			this.imageCellTiny4.ShowResolutionWarning = true;
			this.imageCellTiny4.Size = new System.Drawing.Size(96, 111);
			this.imageCellTiny4.TabIndex = 10;
			this.imageCellTiny4.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND4";
			this.imageCellTiny4.Click += new System.EventHandler(this.imageCellTiny4_Click);
			this.imageCellTiny4.ImageCellClicked += new System.EventHandler(this.imageCellTiny4_Click);
			// 
			// imageCellTiny5
			// 
			this.imageCellTiny5.LocalizedCoordsLanguage = "";
			this.imageCellTiny5.Location = new System.Drawing.Point(604, 650);
			this.imageCellTiny5.MaxProductQuantity = 999;
			this.imageCellTiny5.Name = "imageCellTiny5";
			this.imageCellTiny5.ProductNameLabel = "";
			this.imageCellTiny5.ProductQuantity = 0;
			this.imageCellTiny5.ResWarnIconKey = "IMAGECELLTINY_RESWARN_ICON";
			this.imageCellTiny5.Selected = false;
			this.imageCellTiny5.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND5";
			this.imageCellTiny5.ShowProductName = true;
			this.imageCellTiny5.ShowResolutionWarning = true;
			this.imageCellTiny5.Size = new System.Drawing.Size(96, 111);
			this.imageCellTiny5.TabIndex = 11;
			this.imageCellTiny5.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND5";
			this.imageCellTiny5.Click += new System.EventHandler(this.imageCellTiny5_Click);
			this.imageCellTiny5.ImageCellClicked += new System.EventHandler(this.imageCellTiny5_Click);
			// 
			// imaViewer1
			// 
			this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
			this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imaViewer1.ForeColor = System.Drawing.Color.White;
			this.imaViewer1.Location = new System.Drawing.Point(90, 112);
			this.imaViewer1.Name = "imaViewer1";
			this.imaViewer1.Size = new System.Drawing.Size(532, 532);
			this.imaViewer1.TabIndex = 12;
			// 
			// filenameLbl
			// 
			this.filenameLbl.DatabaseKey = null;
			this.filenameLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.filenameLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN3CameraInfoFontSize;
			this.filenameLbl.ForeColor = System.Drawing.Color.White;
			this.filenameLbl.IdentifierForControl = null;
			this.filenameLbl.Location = new System.Drawing.Point(96, 86);
			this.filenameLbl.Name = "filenameLbl";
			this.filenameLbl.Size = new System.Drawing.Size(520, 24);
			this.filenameLbl.StaticContentControl = true;
			this.filenameLbl.TabIndex = 14;
			this.filenameLbl.Text = "filenameLbl";
			this.filenameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.filenameLbl.TextAlignLocked = false;
			this.filenameLbl.TextColorKey = "ImageCell.Filename";
			this.filenameLbl.TextDatabaseKey = null;
			this.filenameLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN3CameraInfoFontSize;
			this.filenameLbl.TextMargin = 0;
			this.filenameLbl.TextOpacity = 255;
			this.filenameLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
			this.filenameLbl.TextUseParentText = true;
			this.filenameLbl.Trimming = System.Drawing.StringTrimming.EllipsisPath;
			// 
			// imageIndexLbl
			// 
			this.imageIndexLbl.BackColor = System.Drawing.Color.White;
			this.imageIndexLbl.DatabaseKey = null;
			this.imageIndexLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.imageIndexLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN3CameraInfoFontSize;
			this.imageIndexLbl.ForeColor = System.Drawing.Color.White;
			this.imageIndexLbl.IdentifierForControl = null;
			this.imageIndexLbl.Location = new System.Drawing.Point(644, 90);
			this.imageIndexLbl.Name = "imageIndexLbl";
			this.imageIndexLbl.Size = new System.Drawing.Size(48, 16);
			this.imageIndexLbl.StaticContentControl = true;
			this.imageIndexLbl.TabIndex = 15;
			this.imageIndexLbl.Text = "888A";
			this.imageIndexLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imageIndexLbl.TextAlignLocked = false;
			this.imageIndexLbl.TextColorKey = "ImageCell.ID";
			this.imageIndexLbl.TextDatabaseKey = null;
			this.imageIndexLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN3CameraInfoFontSize;
			this.imageIndexLbl.TextMargin = 0;
			this.imageIndexLbl.TextOpacity = 255;
			this.imageIndexLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageIndexLbl.TextUseParentText = true;
			this.imageIndexLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// resolutionWarnIcon
			// 
			this.resolutionWarnIcon.DatabaseKey = "TN6ImageCell.WarningGlyph";
			this.resolutionWarnIcon.Location = new System.Drawing.Point(666, 114);
			this.resolutionWarnIcon.Name = "resolutionWarnIcon";
			this.resolutionWarnIcon.Size = new System.Drawing.Size(22, 21);
			this.resolutionWarnIcon.TabIndex = 16;
			// 
			// quantityUpBtn
			// 
			this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
			this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.quantityUpBtn.Hilighted = false;
			this.quantityUpBtn.IdentifierForControl = null;
			this.quantityUpBtn.Location = new System.Drawing.Point(30, 652);
			this.quantityUpBtn.Name = "quantityUpBtn";
			this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
			this.quantityUpBtn.StaticContentControl = true;
			this.quantityUpBtn.TabIndex = 17;
			this.quantityUpBtn.Text = "quantityUpBtn";
			this.quantityUpBtn.TextAlignLocked = false;
			this.quantityUpBtn.TextColorKey = null;
			this.quantityUpBtn.TextDatabaseKey = null;
			this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.quantityUpBtn.TextMargin = 0;
			this.quantityUpBtn.TextOpacity = 255;
			this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.TextUseParentText = false;
			this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
			// 
			// quantityDownBtn
			// 
			this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
			this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.quantityDownBtn.Hilighted = false;
			this.quantityDownBtn.IdentifierForControl = null;
			this.quantityDownBtn.Location = new System.Drawing.Point(30, 716);
			this.quantityDownBtn.Name = "quantityDownBtn";
			this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
			this.quantityDownBtn.StaticContentControl = true;
			this.quantityDownBtn.TabIndex = 18;
			this.quantityDownBtn.Text = "imageButton1";
			this.quantityDownBtn.TextAlignLocked = false;
			this.quantityDownBtn.TextColorKey = null;
			this.quantityDownBtn.TextDatabaseKey = null;
			this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.quantityDownBtn.TextMargin = 0;
			this.quantityDownBtn.TextOpacity = 255;
			this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.TextUseParentText = false;
			this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
			// 
			// quantityBkrd
			// 
			this.quantityBkrd.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
			this.quantityBkrd.Location = new System.Drawing.Point(36, 695);
			this.quantityBkrd.Name = "quantityBkrd";
			this.quantityBkrd.Size = new System.Drawing.Size(63, 22);
			this.quantityBkrd.TabIndex = 19;
			// 
			// quantityValue
			// 
			this.quantityValue.DatabaseKey = null;
			this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
			this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.quantityValue.ForeColor = System.Drawing.Color.Black;
			this.quantityValue.IdentifierForControl = null;
			this.quantityValue.Location = new System.Drawing.Point(52, 698);
			this.quantityValue.Name = "quantityValue";
			this.quantityValue.Size = new System.Drawing.Size(32, 16);
			this.quantityValue.StaticContentControl = true;
			this.quantityValue.TabIndex = 20;
			this.quantityValue.Text = "999";
			this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.quantityValue.TextAlignLocked = false;
			this.quantityValue.TextColorKey = null;
			this.quantityValue.TextDatabaseKey = null;
			this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.quantityValue.TextMargin = 0;
			this.quantityValue.TextOpacity = 255;
			this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityValue.TextUseParentText = true;
			this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// rotateBtn
			// 
			this.rotateBtn.DatabaseKey = "Edit.Rotate";
			this.rotateBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.rotateBtn.Hilighted = false;
			this.rotateBtn.IdentifierForControl = null;
			this.rotateBtn.Location = new System.Drawing.Point(756, 248);
			this.rotateBtn.Name = "rotateBtn";
			this.rotateBtn.Size = new System.Drawing.Size(79, 79);
			this.rotateBtn.StaticContentControl = true;
			this.rotateBtn.TabIndex = 23;
			this.rotateBtn.Text = "rotateBtn";
			this.rotateBtn.TextAlignLocked = false;
			this.rotateBtn.TextColorKey = null;
			this.rotateBtn.TextDatabaseKey = null;
			this.rotateBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.rotateBtn.TextMargin = 0;
			this.rotateBtn.TextOpacity = 255;
			this.rotateBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rotateBtn.TextUseParentText = false;
			this.rotateBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
			// 
			// zoomCropBtn
			// 
			this.zoomCropBtn.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.BatchEdits;
			this.zoomCropBtn.DatabaseKey = "Edit.ZoomCrop";
			this.zoomCropBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.zoomCropBtn.Hilighted = false;
			this.zoomCropBtn.IdentifierForControl = null;
			this.zoomCropBtn.Location = new System.Drawing.Point(901, 248);
			this.zoomCropBtn.Name = "zoomCropBtn";
			this.zoomCropBtn.Size = new System.Drawing.Size(79, 79);
			this.zoomCropBtn.StaticContentControl = true;
			this.zoomCropBtn.TabIndex = 24;
			this.zoomCropBtn.Text = "zoomCropBtn";
			this.zoomCropBtn.TextAlignLocked = false;
			this.zoomCropBtn.TextColorKey = null;
			this.zoomCropBtn.TextDatabaseKey = null;
			this.zoomCropBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.zoomCropBtn.TextMargin = 0;
			this.zoomCropBtn.TextOpacity = 255;
			this.zoomCropBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.zoomCropBtn.TextUseParentText = false;
			this.zoomCropBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.zoomCropBtn.Click += new System.EventHandler(this.zoomCropBtn_Click);
			// 
			// moreEditsBtn
			// 
			this.moreEditsBtn.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.BatchEdits;
			this.moreEditsBtn.DatabaseKey = "FormBatchCustomSelect2.MoreEdits";
			this.moreEditsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.moreEditsBtn.Hilighted = false;
			this.moreEditsBtn.IdentifierForControl = null;
			this.moreEditsBtn.Location = new System.Drawing.Point(901, 376);
			this.moreEditsBtn.Name = "moreEditsBtn";
			this.moreEditsBtn.Size = new System.Drawing.Size(79, 79);
			this.moreEditsBtn.StaticContentControl = true;
			this.moreEditsBtn.TabIndex = 25;
			this.moreEditsBtn.Text = "moreEditsBtn";
			this.moreEditsBtn.TextAlignLocked = false;
			this.moreEditsBtn.TextColorKey = null;
			this.moreEditsBtn.TextDatabaseKey = null;
			this.moreEditsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.moreEditsBtn.TextMargin = 0;
			this.moreEditsBtn.TextOpacity = 255;
			this.moreEditsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreEditsBtn.TextUseParentText = false;
			this.moreEditsBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.moreEditsBtn.Click += new System.EventHandler(this.moreEditsBtn_Click);
			// 
			// enhancementBtn
			// 
			this.enhancementBtn.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.BatchEdits;
			this.enhancementBtn.DatabaseKey = "Edit.Enhancement";
			this.enhancementBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.enhancementBtn.Hilighted = false;
			this.enhancementBtn.IdentifierForControl = null;
			this.enhancementBtn.Location = new System.Drawing.Point(756, 376);
			this.enhancementBtn.Name = "enhancementBtn";
			this.enhancementBtn.Size = new System.Drawing.Size(79, 79);
			this.enhancementBtn.StaticContentControl = true;
			this.enhancementBtn.TabIndex = 27;
			this.enhancementBtn.Text = "enhancementBtn";
			this.enhancementBtn.TextAlignLocked = false;
			this.enhancementBtn.TextColorKey = null;
			this.enhancementBtn.TextDatabaseKey = null;
			this.enhancementBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.enhancementBtn.TextMargin = 0;
			this.enhancementBtn.TextOpacity = 255;
			this.enhancementBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enhancementBtn.TextUseParentText = false;
			this.enhancementBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.enhancementBtn.Click += new System.EventHandler(this.enhancementBtn_Click);
			// 
			// enlargementsLbl
			// 
			this.enlargementsLbl.DatabaseKey = "FormBatchCustomSelect2.EnlargementsLabel";
			this.enlargementsLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.enlargementsLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.enlargementsLbl.ForeColor = System.Drawing.Color.White;
			this.enlargementsLbl.IdentifierForControl = null;
			this.enlargementsLbl.Location = new System.Drawing.Point(728, 510);
			this.enlargementsLbl.Name = "enlargementsLbl";
			this.enlargementsLbl.Size = new System.Drawing.Size(284, 18);
			this.enlargementsLbl.StaticContentControl = true;
			this.enlargementsLbl.TabIndex = 28;
			this.enlargementsLbl.Text = "enlargementsLbl";
			this.enlargementsLbl.TextAlignLocked = false;
			this.enlargementsLbl.TextColorKey = null;
			this.enlargementsLbl.TextDatabaseKey = "FormBatchCustomSelect2.EnlargementsLabel";
			this.enlargementsLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.enlargementsLbl.TextMargin = 0;
			this.enlargementsLbl.TextOpacity = 255;
			this.enlargementsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enlargementsLbl.TextUseParentText = true;
			this.enlargementsLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// rotateLbl
			// 
			this.rotateLbl.DatabaseKey = "FormBatchCustomSelect2.RotateButton";
			this.rotateLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.rotateLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.rotateLbl.ForeColor = System.Drawing.Color.White;
			this.rotateLbl.IdentifierForControl = null;
			this.rotateLbl.Location = new System.Drawing.Point(726, 328);
			this.rotateLbl.Name = "rotateLbl";
			this.rotateLbl.Size = new System.Drawing.Size(137, 46);
			this.rotateLbl.StaticContentControl = true;
			this.rotateLbl.TabIndex = 29;
			this.rotateLbl.Text = "rotateLbl";
			this.rotateLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rotateLbl.TextAlignLocked = false;
			this.rotateLbl.TextColorKey = null;
			this.rotateLbl.TextDatabaseKey = "FormBatchCustomSelect2.RotateButton";
			this.rotateLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.rotateLbl.TextMargin = 0;
			this.rotateLbl.TextOpacity = 255;
			this.rotateLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rotateLbl.TextUseParentText = true;
			this.rotateLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// zoomCropLbl
			// 
			this.zoomCropLbl.DatabaseKey = "FormBatchCustomSelect2.ZoomCropButton";
			this.zoomCropLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.zoomCropLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.zoomCropLbl.ForeColor = System.Drawing.Color.White;
			this.zoomCropLbl.IdentifierForControl = null;
			this.zoomCropLbl.Location = new System.Drawing.Point(872, 328);
			this.zoomCropLbl.Name = "zoomCropLbl";
			this.zoomCropLbl.Size = new System.Drawing.Size(137, 46);
			this.zoomCropLbl.StaticContentControl = true;
			this.zoomCropLbl.TabIndex = 30;
			this.zoomCropLbl.Text = "zoomCropLbl";
			this.zoomCropLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.zoomCropLbl.TextAlignLocked = false;
			this.zoomCropLbl.TextColorKey = null;
			this.zoomCropLbl.TextDatabaseKey = "FormBatchCustomSelect2.ZoomCropButton";
			this.zoomCropLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.zoomCropLbl.TextMargin = 0;
			this.zoomCropLbl.TextOpacity = 255;
			this.zoomCropLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.zoomCropLbl.TextUseParentText = true;
			this.zoomCropLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// moreEditsLbl
			// 
			this.moreEditsLbl.DatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
			this.moreEditsLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.moreEditsLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.moreEditsLbl.ForeColor = System.Drawing.Color.White;
			this.moreEditsLbl.IdentifierForControl = null;
			this.moreEditsLbl.Location = new System.Drawing.Point(872, 460);
			this.moreEditsLbl.Name = "moreEditsLbl";
			this.moreEditsLbl.Size = new System.Drawing.Size(137, 46);
			this.moreEditsLbl.StaticContentControl = true;
			this.moreEditsLbl.TabIndex = 31;
			this.moreEditsLbl.Text = "moreEditsLbl";
			this.moreEditsLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.moreEditsLbl.TextAlignLocked = false;
			this.moreEditsLbl.TextColorKey = null;
			this.moreEditsLbl.TextDatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
			this.moreEditsLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.moreEditsLbl.TextMargin = 0;
			this.moreEditsLbl.TextOpacity = 255;
			this.moreEditsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreEditsLbl.TextUseParentText = true;
			this.moreEditsLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// enhancementLbl
			// 
			this.enhancementLbl.DatabaseKey = "FormBatchCustomSelect2.EnhancementButton";
			this.enhancementLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.enhancementLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.enhancementLbl.ForeColor = System.Drawing.Color.White;
			this.enhancementLbl.IdentifierForControl = null;
			this.enhancementLbl.Location = new System.Drawing.Point(728, 460);
			this.enhancementLbl.Name = "enhancementLbl";
			this.enhancementLbl.Size = new System.Drawing.Size(137, 46);
			this.enhancementLbl.StaticContentControl = true;
			this.enhancementLbl.TabIndex = 32;
			this.enhancementLbl.Text = "enhancementLbl";
			this.enhancementLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.enhancementLbl.TextAlignLocked = false;
			this.enhancementLbl.TextColorKey = null;
			this.enhancementLbl.TextDatabaseKey = "FormBatchCustomSelect2.EnhancementButton";
			this.enhancementLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.enhancementLbl.TextMargin = 0;
			this.enhancementLbl.TextOpacity = 255;
			this.enhancementLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enhancementLbl.TextUseParentText = true;
			this.enhancementLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// moreSizesLbl
			// 
			this.moreSizesLbl.DatabaseKey = "FormBatchCustomSelect2.MoreSizesButton";
			this.moreSizesLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.moreSizesLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.moreSizesLbl.ForeColor = System.Drawing.Color.White;
			this.moreSizesLbl.IdentifierForControl = null;
			this.moreSizesLbl.Location = new System.Drawing.Point(920, 616);
			this.moreSizesLbl.Name = "moreSizesLbl";
			this.moreSizesLbl.Size = new System.Drawing.Size(102, 32);
			this.moreSizesLbl.StaticContentControl = true;
			this.moreSizesLbl.TabIndex = 38;
			this.moreSizesLbl.Text = "moreSizesLbl";
			this.moreSizesLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.moreSizesLbl.TextAlignLocked = false;
			this.moreSizesLbl.TextColorKey = null;
			this.moreSizesLbl.TextDatabaseKey = "FormBatchCustomSelect2.MoreSizesButton";
			this.moreSizesLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.moreSizesLbl.TextMargin = 0;
			this.moreSizesLbl.TextOpacity = 255;
			this.moreSizesLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreSizesLbl.TextUseParentText = true;
			this.moreSizesLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// favorite2Lbl
			// 
			this.favorite2Lbl.DatabaseKey = null;
			this.favorite2Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.favorite2Lbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.favorite2Lbl.ForeColor = System.Drawing.Color.White;
			this.favorite2Lbl.IdentifierForControl = null;
			this.favorite2Lbl.Location = new System.Drawing.Point(816, 616);
			this.favorite2Lbl.Name = "favorite2Lbl";
			this.favorite2Lbl.Size = new System.Drawing.Size(104, 32);
			this.favorite2Lbl.StaticContentControl = true;
			this.favorite2Lbl.TabIndex = 37;
			this.favorite2Lbl.Text = "favorite2Lbl";
			this.favorite2Lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.favorite2Lbl.TextAlignLocked = false;
			this.favorite2Lbl.TextColorKey = null;
			this.favorite2Lbl.TextDatabaseKey = null;
			this.favorite2Lbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.favorite2Lbl.TextMargin = 0;
			this.favorite2Lbl.TextOpacity = 255;
			this.favorite2Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.favorite2Lbl.TextUseParentText = true;
			this.favorite2Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// favorite1Lbl
			// 
			this.favorite1Lbl.DatabaseKey = null;
			this.favorite1Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.favorite1Lbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.favorite1Lbl.ForeColor = System.Drawing.Color.White;
			this.favorite1Lbl.IdentifierForControl = null;
			this.favorite1Lbl.Location = new System.Drawing.Point(711, 616);
			this.favorite1Lbl.Name = "favorite1Lbl";
			this.favorite1Lbl.Size = new System.Drawing.Size(113, 32);
			this.favorite1Lbl.StaticContentControl = true;
			this.favorite1Lbl.TabIndex = 36;
			this.favorite1Lbl.Text = "favorite1Lbl";
			this.favorite1Lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.favorite1Lbl.TextAlignLocked = false;
			this.favorite1Lbl.TextColorKey = null;
			this.favorite1Lbl.TextDatabaseKey = null;
			this.favorite1Lbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.favorite1Lbl.TextMargin = 0;
			this.favorite1Lbl.TextOpacity = 255;
			this.favorite1Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.favorite1Lbl.TextUseParentText = true;
			this.favorite1Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// moreSizesBtn
			// 
			this.moreSizesBtn.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.BatchEdits;
			this.moreSizesBtn.DatabaseKey = "FormBatchCustomSelect2.MoreSizes";
			this.moreSizesBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.moreSizesBtn.Hilighted = false;
			this.moreSizesBtn.IdentifierForControl = null;
			this.moreSizesBtn.Location = new System.Drawing.Point(930, 529);
			this.moreSizesBtn.Name = "moreSizesBtn";
			this.moreSizesBtn.Size = new System.Drawing.Size(79, 79);
			this.moreSizesBtn.StaticContentControl = true;
			this.moreSizesBtn.TabIndex = 35;
			this.moreSizesBtn.Text = "moreSizesBtn";
			this.moreSizesBtn.TextAlignLocked = false;
			this.moreSizesBtn.TextColorKey = null;
			this.moreSizesBtn.TextDatabaseKey = null;
			this.moreSizesBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.moreSizesBtn.TextMargin = 0;
			this.moreSizesBtn.TextOpacity = 255;
			this.moreSizesBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreSizesBtn.TextUseParentText = false;
			this.moreSizesBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.moreSizesBtn.Click += new System.EventHandler(this.moreSizesBtn_Click);
			// 
			// favorite2Btn
			// 
			this.favorite2Btn.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.BatchEdits;
			this.favorite2Btn.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
			this.favorite2Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.favorite2Btn.Hilighted = false;
			this.favorite2Btn.IdentifierForControl = null;
			this.favorite2Btn.Location = new System.Drawing.Point(829, 529);
			this.favorite2Btn.Name = "favorite2Btn";
			this.favorite2Btn.Size = new System.Drawing.Size(79, 79);
			this.favorite2Btn.StaticContentControl = true;
			this.favorite2Btn.TabIndex = 34;
			this.favorite2Btn.Text = "favorite2Btn";
			this.favorite2Btn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.favorite2Btn.TextAlignLocked = false;
			this.favorite2Btn.TextColorKey = null;
			this.favorite2Btn.TextDatabaseKey = null;
			this.favorite2Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.favorite2Btn.TextMargin = 0;
			this.favorite2Btn.TextOpacity = 255;
			this.favorite2Btn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.favorite2Btn.TextUseParentText = false;
			this.favorite2Btn.Trimming = System.Drawing.StringTrimming.Word;
			this.favorite2Btn.Click += new System.EventHandler(this.favorite2Btn_Click);
			// 
			// favorite1Btn
			// 
			this.favorite1Btn.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.BatchEdits;
			this.favorite1Btn.DatabaseKey = "FormBatchCustomSelect2.Favorite1";
			this.favorite1Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.favorite1Btn.Hilighted = false;
			this.favorite1Btn.IdentifierForControl = null;
			this.favorite1Btn.Location = new System.Drawing.Point(728, 529);
			this.favorite1Btn.Name = "favorite1Btn";
			this.favorite1Btn.Size = new System.Drawing.Size(79, 79);
			this.favorite1Btn.StaticContentControl = true;
			this.favorite1Btn.TabIndex = 33;
			this.favorite1Btn.Text = "favorite1Btn";
			this.favorite1Btn.TextAlignLocked = false;
			this.favorite1Btn.TextColorKey = null;
			this.favorite1Btn.TextDatabaseKey = null;
			this.favorite1Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
			this.favorite1Btn.TextMargin = 0;
			this.favorite1Btn.TextOpacity = 255;
			this.favorite1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.favorite1Btn.TextUseParentText = false;
			this.favorite1Btn.Trimming = System.Drawing.StringTrimming.Word;
			this.favorite1Btn.Click += new System.EventHandler(this.favorite1Btn_Click);
			// 
			// highlightTextLbl
			// 
			this.highlightTextLbl.DatabaseKey = "FormBatchCustomSelect2.EnlargeUpsellText";
			this.highlightTextLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.highlightTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.highlightTextLbl.ForeColor = System.Drawing.Color.White;
			this.highlightTextLbl.IdentifierForControl = null;
			this.highlightTextLbl.Location = new System.Drawing.Point(736, 652);
			this.highlightTextLbl.Name = "highlightTextLbl";
			this.highlightTextLbl.Size = new System.Drawing.Size(160, 96);
			this.highlightTextLbl.StaticContentControl = true;
			this.highlightTextLbl.TabIndex = 41;
			this.highlightTextLbl.Text = "highlightText";
			this.highlightTextLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.highlightTextLbl.TextAlignLocked = false;
			this.highlightTextLbl.TextColorKey = null;
			this.highlightTextLbl.TextDatabaseKey = "FormBatchCustomSelect2.EnlargeUpsellText";
			this.highlightTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.highlightTextLbl.TextMargin = 0;
			this.highlightTextLbl.TextOpacity = 255;
			this.highlightTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.highlightTextLbl.TextUseParentText = true;
			this.highlightTextLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// viewerBkrd
			// 
			this.viewerBkrd.DatabaseKey = "FormBatchCustomSelect2.ViewerBackround";
			this.viewerBkrd.Location = new System.Drawing.Point(5, 82);
			this.viewerBkrd.Name = "viewerBkrd";
			this.viewerBkrd.Size = new System.Drawing.Size(697, 574);
			this.viewerBkrd.TabIndex = 42;
			// 
			// buttonPanelTop
			// 
			this.buttonPanelTop.DatabaseKey = "FormBatchSelectTN.4ButtonPlatform";
			this.buttonPanelTop.Location = new System.Drawing.Point(712, 241);
			this.buttonPanelTop.Name = "buttonPanelTop";
			this.buttonPanelTop.Size = new System.Drawing.Size(312, 277);
			this.buttonPanelTop.TabIndex = 43;
			// 
			// selectedIcon
			// 
			this.selectedIcon.DatabaseKey = "TN1ImageCell.SelectedIcon";
			this.selectedIcon.Location = new System.Drawing.Point(23, 93);
			this.selectedIcon.Name = "selectedIcon";
			this.selectedIcon.Size = new System.Drawing.Size(32, 32);
			this.selectedIcon.TabIndex = 44;
			// 
			// orderFields
			// 
			this.orderFields.LocalizedCoordsLanguage = "";
			this.orderFields.Location = new System.Drawing.Point(748, 640);
			this.orderFields.MaxSelectable = "";
			this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
			this.orderFields.MaxSelectableVisible = false;
			this.orderFields.Name = "orderFields";
			this.orderFields.OrderTotal = "";
			this.orderFields.OrderTotalVisible = true;
			this.orderFields.PrintsOrdered = "";
			this.orderFields.PrintsOrderedVisible = true;
			this.orderFields.PrintsRemaining = "";
			this.orderFields.PrintsRemainingVisible = false;
			this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
			this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
			this.orderFields.Size = new System.Drawing.Size(276, 128);
			this.orderFields.TabIndex = 45;
			this.orderFields.TotalPictures = "";
			this.orderFields.TotalPicturesVisible = true;
			// 
			// pleaseWaitLbl
			// 
			this.pleaseWaitLbl.DatabaseKey = "Dialog.PleaseWait";
			this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogsFontSize;
			this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
			this.pleaseWaitLbl.IdentifierForControl = null;
			this.pleaseWaitLbl.Location = new System.Drawing.Point(160, 224);
			this.pleaseWaitLbl.Name = "pleaseWaitLbl";
			this.pleaseWaitLbl.Size = new System.Drawing.Size(400, 288);
			this.pleaseWaitLbl.StaticContentControl = true;
			this.pleaseWaitLbl.TabIndex = 46;
			this.pleaseWaitLbl.Text = "pleaseWaitLbl";
			this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.pleaseWaitLbl.TextAlignLocked = false;
			this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
			this.pleaseWaitLbl.TextDatabaseKey = "Dialog.PleaseWait";
			this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogsFontSize;
			this.pleaseWaitLbl.TextMargin = 0;
			this.pleaseWaitLbl.TextOpacity = 255;
			this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.pleaseWaitLbl.TextUseParentText = true;
			this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageCellTiny1
			// 
			this.imageCellTiny1.LocalizedCoordsLanguage = "";
			this.imageCellTiny1.Location = new System.Drawing.Point(216, 650);
			this.imageCellTiny1.MaxProductQuantity = 999;
			this.imageCellTiny1.Name = "imageCellTiny1";
			this.imageCellTiny1.ProductNameLabel = "";
			this.imageCellTiny1.ProductQuantity = 0;
			this.imageCellTiny1.ResWarnIconKey = "IMAGECELLTINY_RESWARN_ICON";
			this.imageCellTiny1.Selected = false;
			this.imageCellTiny1.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
			this.imageCellTiny1.ShowProductName = true;
			this.imageCellTiny1.ShowResolutionWarning = true;
			this.imageCellTiny1.Size = new System.Drawing.Size(96, 111);
			this.imageCellTiny1.TabIndex = 47;
			this.imageCellTiny1.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
			this.imageCellTiny1.Click += new System.EventHandler(this.imageCellTiny1_Click);
			this.imageCellTiny1.ImageCellClicked += new System.EventHandler(this.imageCellTiny1_Click);
			// 
			// quantityPlatform
			// 
			this.quantityPlatform.DatabaseKey = "FormBatchCustomSelect2.QuantityPlatform";
			this.quantityPlatform.Location = new System.Drawing.Point(16, 650);
			this.quantityPlatform.Name = "quantityPlatform";
			this.quantityPlatform.Size = new System.Drawing.Size(195, 117);
			this.quantityPlatform.TabIndex = 48;
			// 
			// quantityLabel
			// 
			this.quantityLabel.DatabaseKey = "";
			this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.quantityLabel.ForeColor = System.Drawing.Color.White;
			this.quantityLabel.IdentifierForControl = null;
			this.quantityLabel.Location = new System.Drawing.Point(112, 664);
			this.quantityLabel.Name = "quantityLabel";
			this.quantityLabel.Size = new System.Drawing.Size(76, 88);
			this.quantityLabel.StaticContentControl = true;
			this.quantityLabel.TabIndex = 49;
			this.quantityLabel.Text = "quantityLabel";
			this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.quantityLabel.TextAlignLocked = false;
			this.quantityLabel.TextColorKey = null;
			this.quantityLabel.TextDatabaseKey = "";
			this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BatchEditsFontSize;
			this.quantityLabel.TextMargin = 0;
			this.quantityLabel.TextOpacity = 255;
			this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityLabel.TextUseParentText = true;
			this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// highlightTextPanel
			// 
			this.highlightTextPanel.DatabaseKey = "FormBatchCustomSelect2.HighlightTextPanel";
			this.highlightTextPanel.Location = new System.Drawing.Point(704, 633);
			this.highlightTextPanel.Name = "highlightTextPanel";
			this.highlightTextPanel.Size = new System.Drawing.Size(320, 128);
			this.highlightTextPanel.TabIndex = 51;
			// 
			// highlightBox
			// 
			this.highlightBox.DatabaseKey = "FormBatchCustomSelect2.UpsellButtonHighlight";
			this.highlightBox.Location = new System.Drawing.Point(714, 512);
			this.highlightBox.Name = "highlightBox";
			this.highlightBox.Size = new System.Drawing.Size(108, 109);
			this.highlightBox.TabIndex = 52;
			// 
			// FormBatchCustomSelect2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.moreSizesLbl);
			this.Controls.Add(this.favorite2Lbl);
			this.Controls.Add(this.favorite1Lbl);
			this.Controls.Add(this.highlightTextLbl);
			this.Controls.Add(this.enlargementsLbl);
			this.Controls.Add(this.highlightTextPanel);
			this.Controls.Add(this.moreSizesBtn);
			this.Controls.Add(this.favorite2Btn);
			this.Controls.Add(this.favorite1Btn);
			this.Controls.Add(this.highlightBox);
			this.Controls.Add(this.imageCellTiny4);
			this.Controls.Add(this.imageCellTiny1);
			this.Controls.Add(this.imageCellTiny5);
			this.Controls.Add(this.imageCellTiny3);
			this.Controls.Add(this.imageCellTiny2);
			this.Controls.Add(this.imaViewer1);
			this.Controls.Add(this.quantityLabel);
			this.Controls.Add(this.quantityValue);
			this.Controls.Add(this.quantityBkrd);
			this.Controls.Add(this.quantityDownBtn);
			this.Controls.Add(this.quantityUpBtn);
			this.Controls.Add(this.quantityPlatform);
			this.Controls.Add(this.pleaseWaitLbl);
			this.Controls.Add(this.orderFields);
			this.Controls.Add(this.imageIndexLbl);
			this.Controls.Add(this.selectedIcon);
			this.Controls.Add(this.zoomCropLbl);
			this.Controls.Add(this.zoomCropBtn);
			this.Controls.Add(this.rotateLbl);
			this.Controls.Add(this.rotateBtn);
			this.Controls.Add(this.moreEditsLbl);
			this.Controls.Add(this.moreEditsBtn);
			this.Controls.Add(this.enhancementLbl);
			this.Controls.Add(this.enhancementBtn);
			this.Controls.Add(this.buttonPanelTop);
			this.Controls.Add(this.resolutionWarnIcon);
			this.Controls.Add(this.filenameLbl);
			this.Controls.Add(this.viewerBkrd);
			this.MessageTextKey = "FormBatchCustomSelect2.Message";
			this.Name = "FormBatchCustomSelect2";
			this.ShowInTaskbar = false;
			this.Text = "FormBatchCustomSelect2";
			this.Controls.SetChildIndex(this.viewerBkrd, 0);
			this.Controls.SetChildIndex(this.filenameLbl, 0);
			this.Controls.SetChildIndex(this.resolutionWarnIcon, 0);
			this.Controls.SetChildIndex(this.buttonPanelTop, 0);
			this.Controls.SetChildIndex(this.enhancementBtn, 0);
			this.Controls.SetChildIndex(this.enhancementLbl, 0);
			this.Controls.SetChildIndex(this.moreEditsBtn, 0);
			this.Controls.SetChildIndex(this.moreEditsLbl, 0);
			this.Controls.SetChildIndex(this.rotateBtn, 0);
			this.Controls.SetChildIndex(this.rotateLbl, 0);
			this.Controls.SetChildIndex(this.zoomCropBtn, 0);
			this.Controls.SetChildIndex(this.zoomCropLbl, 0);
			this.Controls.SetChildIndex(this.selectedIcon, 0);
			this.Controls.SetChildIndex(this.imageIndexLbl, 0);
			this.Controls.SetChildIndex(this.orderFields, 0);
			this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
			this.Controls.SetChildIndex(this.quantityPlatform, 0);
			this.Controls.SetChildIndex(this.quantityUpBtn, 0);
			this.Controls.SetChildIndex(this.quantityDownBtn, 0);
			this.Controls.SetChildIndex(this.quantityBkrd, 0);
			this.Controls.SetChildIndex(this.quantityValue, 0);
			this.Controls.SetChildIndex(this.quantityLabel, 0);
			this.Controls.SetChildIndex(this.imaViewer1, 0);
			this.Controls.SetChildIndex(this.imageCellTiny2, 0);
			this.Controls.SetChildIndex(this.imageCellTiny3, 0);
			this.Controls.SetChildIndex(this.imageCellTiny5, 0);
			this.Controls.SetChildIndex(this.imageCellTiny1, 0);
			this.Controls.SetChildIndex(this.imageCellTiny4, 0);
			this.Controls.SetChildIndex(this.highlightBox, 0);
			this.Controls.SetChildIndex(this.favorite1Btn, 0);
			this.Controls.SetChildIndex(this.favorite2Btn, 0);
			this.Controls.SetChildIndex(this.moreSizesBtn, 0);
			this.Controls.SetChildIndex(this.highlightTextPanel, 0);
			this.Controls.SetChildIndex(this.enlargementsLbl, 0);
			this.Controls.SetChildIndex(this.highlightTextLbl, 0);
			this.Controls.SetChildIndex(this.favorite1Lbl, 0);
			this.Controls.SetChildIndex(this.favorite2Lbl, 0);
			this.Controls.SetChildIndex(this.moreSizesLbl, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form event handlers
		/// <summary>
		/// Entry point each time the view is shown. Handlers are subscribed before EnteringForm, so
		/// any controller event raised during that call already reaches the form.
		/// </summary>
		public void KioskViewActivated()
		{
			_formActive = true;

			// The viewer and all cells stay hidden until their images arrive through the ready
			// events. A single-product order therefore never shows a thumbnail.
			HideViewers();

			// Clears any upsell movie, highlight timer and highlight box left from an earlier
			// visit.
			ShowPassiveUpsell(false);

			// Forces UpdatePreview below to treat InitialImageIndex as new, so it selects the cell
			// and starts both timers.
			_curPreviewIndex = -1;

			MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
			MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.ShowPassiveUpsell += new ShowPassiveUpsellHandler(MyController_ShowPassiveUpsell);

			MyController.EnteringForm();

			//Set up order totals.
			orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
			orderFields.MaxSelectableVisible = false;

			//Show/hide enlargement stuff as needed.
			bool needEnlargementSection = MyController.EnlargementsEnabled;

			enlargementsLbl.Visible = needEnlargementSection;
			moreSizesBtn.Visible = needEnlargementSection;
			moreSizesLbl.Visible = needEnlargementSection;

			//Show or hide favorite buttons.
			if (needEnlargementSection)
			{
				// Message key precedence: the view-setting key applies here, and
				// MessageTextIDOverride below replaces whatever was chosen.
				if (_messageTextKey != null)
				{
					MessageTextKey = _messageTextKey;
				}
				
				string favSize = MyController.FavoriteSize1;
				if (favSize != null)
				{
					favorite1Btn.Show();
					favorite1Lbl.Show();
					// Favorite sizes are turned into a metric or English text key before lookup,
					// so a size string such as "5x7" does not appear verbatim.
					favorite1Lbl.Text = _mm.GetTextString(_mm.GetMetricOrEnglishKey(favSize));
				}
				else
				{
					favorite1Btn.Hide();
					favorite1Lbl.Hide();
				}

				favSize = MyController.FavoriteSize2;
				if (favSize != null)
				{
					favorite2Btn.Show();
					favorite2Lbl.Show();
					favorite2Lbl.Text = _mm.GetTextString(_mm.GetMetricOrEnglishKey(favSize));
				}
				else
				{
					favorite2Btn.Hide();
					favorite2Lbl.Hide();
				}
			}
			else
			{
				if (_noEnlargementsTextKey != null)
				{
					MessageTextKey = _noEnlargementsTextKey;
				}
				favorite1Btn.Hide();
				favorite1Lbl.Hide();
				favorite2Btn.Hide();
				favorite2Lbl.Hide();
			}

			if (MyController.MessageTextIDOverride != null)
			{
				MessageTextKey = MyController.MessageTextIDOverride;
			}

			//Show or hide quantity control.
			bool needQuantitySection = MyController.ShowQuantityControl;
	
			quantityUpBtn.Visible = needQuantitySection;
			quantityDownBtn.Visible = needQuantitySection;
			quantityLabel.Visible = needQuantitySection;
			quantityValue.Visible = needQuantitySection;
			quantityBkrd.Visible = needQuantitySection;
			quantityPlatform.Visible = needQuantitySection;
				
			//Show or hide edit controls.
			bool needEditButton = MyController.ShowEditsButton;
				
			moreEditsBtn.Visible = needEditButton;
			moreEditsLbl.Visible = needEditButton;

			needEditButton = MyController.ShowZoomCropButton;
			zoomCropBtn.Visible = needEditButton;
			zoomCropLbl.Visible = needEditButton;

			needEditButton = MyController.ShowEnhancementButton;
			enhancementLbl.TextDatabaseKey = MyController.GetEnhancementText;
			enhancementBtn.Visible = needEditButton;
			enhancementLbl.Visible = needEditButton;

			_notifyMaxPrints = MyController.NotifyMaxPrints;

			//Set up initial quantity, in case we're coming from an upsell.
			_curQuantity = MyController.GetThumbnailQuantity(MyController.InitialImageIndex);

			//See if we need to hide enlargement controls due to thumbnails taking all the screen space.
			if (MyController.NumRelatedProducts >= NumThumbnails)
			{
				enlargementsLbl.Hide();
				favorite1Btn.Hide();
				favorite1Lbl.Hide();
				favorite2Btn.Hide();
				favorite2Lbl.Hide();
				moreSizesBtn.Hide();
				moreSizesLbl.Hide();
			}

			//Prevent fields from displaying values from a prior visit.
			filenameLbl.Text = "";
			imageIndexLbl.Text = "";
			quantityValue.Text = "";
			quantityLabel.Text = "";

			// UpdatePreview only schedules the request through a 200 ms timer. SetCurrentProduct
			// and the control refresh therefore run before any image is asked for.
			UpdatePreview(MyController.InitialImageIndex);

			//Make sure the controller's active index is set to the one we are initially showing.
			MyController.SetCurrentProduct(MyController.InitialImageIndex);

			UpdateControls();

			UpdateThumbnails();

			PlayAudio();
		}
		#endregion

		#region IKioskActionSettings Members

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

		#endregion

		#region IKioskNavigationControl Members

		/// <summary>
		/// Cleanup and unsubscribing come before base.HandleAction, so timers and callbacks are
		/// gone before navigation proceeds.
		/// </summary>
		public override void HandleAction()
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			base.HandleAction();
		}

		/// <summary>
		/// VerifyPrevious performs the cleanup itself when it succeeds. The controller is told only
		/// in that case.
		/// </summary>
		public override void HandlePrevious()
		{
			if (VerifyPrevious())
			{
				MyController.HandlePrevious();
			}
		}

		/// <summary>
		/// Also hides the highlight box and repaints the transparent enlargement controls, so no
		/// highlight frame remains drawn on them.
		/// </summary>
		public override bool HandleStartOver()
		{
			LeavingFormCleanup();
			RemoveCallbackHandlers();

			highlightBox.Hide();
			highlightBox.Update();
			RepaintEnlargementButtons();

			return base.HandleStartOver();
		}

		protected override bool VerifyPrevious()
		{
			bool result = base.VerifyPrevious();

			if (result)
			{
				LeavingFormCleanup();
				RemoveCallbackHandlers();
			}
			return result;
		}

		#endregion

		#region Private methods.
		/// <summary>
		/// Warns once per order. The check passes only when notification is on, the product is not
		/// wide, a limit is set (-1 means none), prints ordered exceed it, and no warning was shown
		/// yet. Example: limit 500 and 501 prints ordered shows the dialog, while 500 does not.
		/// </summary>
		private void MaximumPrintCountCheck()
		{
			if (_notifyMaxPrints == false || MyController.IsWide())
			{
				return;
			}

			int maxPrintCount = MyController.MaximumPrintCount;
			if (maxPrintCount == -1)
			{
				return;
			}

			if (MyController.PrintsOrdered <= maxPrintCount)
			{
				return;
			}

			if (MyController.PrintsExceededWarningDisplayed)
			{
				return;
			}

			ShowPrintsExceededWarning(maxPrintCount);
		}
		
		/// <summary>
		/// ShowDialog blocks until dismissed. Only then is the controller's flag set, so later
		/// quantity changes stay silent.
		/// </summary>
		private void ShowPrintsExceededWarning(int maximum)
		{
			KioskMessageBox mb = new KioskMessageBox();

			mb.ButtonDatabaseKeys = "Dialog.Button.OK";
			mb.LabelDatabaseKeys = "Common.OK";
			mb.AutoDismissButtonIndex = 0;
			mb.AutoDismissSeconds = 0;
			// The warning text substitutes the limit and the current prints-ordered count into the
			// "TooManyPictures" template.
			mb.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPictures",maximum.ToString(), MyController.PrintsOrdered.ToString());
			mb.Owner = this;

			mb.ShowDialog();

			MyController.PrintsExceededWarningDisplayed = true;
		}
		
		private void HideViewers()
		{
			imaViewer1.Hide();
			pleaseWaitLbl.Hide();
			for (int i = 0; i < NumThumbnails; i++)
			{
				_thumbnailCells[i].Hide();
			}
		}

		/// <summary>
		/// Cart totals are refreshed only if a total field is visible. TotalPictures is read
		/// without that refresh. The quantity stepper's enabled state and the print limit check
		/// follow.
		/// </summary>
		private void UpdateControls()
		{
			//Need to refresh cart totals?
			if ((orderFields.OrderTotalVisible == true) ||
				(orderFields.PrintsOrderedVisible == true))
			{
				MyController.RefreshCartTotals();
			}

			//Update text for visible controls.
			if (orderFields.OrderTotalVisible)
			{
				orderFields.OrderTotal = MyController.OrderTotal;
			}
			if (orderFields.TotalPicturesVisible)
			{
				orderFields.TotalPictures = MyController.TotalImages.ToString();
			}
			if (orderFields.PrintsOrderedVisible)
			{
				orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
			}
			UpdateQuantityControl();
		}

		/// <summary>
		/// Both timers are disposed first, so repeated clicks never leave two renders or flashes
		/// running. If index equals the current preview, nothing restarts: the method just stops
		/// the timers and hides the please-wait label.
		/// </summary>
		private void UpdatePreview(int index)
		{
			RenderTimer = null;
			PleaseWaitFlashTimer = null;
			pleaseWaitLbl.Hide();

			if (_curPreviewIndex != index)
			{
				//Update image highlight.
				imaViewer1.Hide();

				// The please-wait label toggles every 500 ms until MyController_PreviewReady
				// disposes this timer.
				PleaseWaitFlashTimer.Start();

				if (_curPreviewIndex >= 0)
				{
					_thumbnailCells[_curPreviewIndex].Selected = false;
				}
				_curPreviewIndex = index;
				_thumbnailCells[_curPreviewIndex].Selected = true;

				// The actual preview request happens 200 ms later in _renderTimer_Tick, not here.
				RenderTimer.Start();
			}
		}

		/// <summary>
		/// The thumbnail request is deferred to a timer. It is skipped when there is only one
		/// related product.
		/// </summary>
		private void UpdateThumbnails()
		{
			ThumbnailRenderTimer = null;

			//Any need to display thumbnails at all?
			if (MyController.NumRelatedProducts > 1)
			{
				ThumbnailRenderTimer.Start();
			}
		}
		#endregion

		#region Button event handlers.
		/// <summary>
		/// Each action button leaves the form this way: timers and movie stop, callbacks detach,
		/// and then the controller receives the current preview index.
		/// </summary>
		private void zoomCropBtn_Click(object sender, EventArgs e)
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			MyController.ZoomCropButtonPressed(_curPreviewIndex);
		}

		private void rotateBtn_Click(object sender, EventArgs e)
		{
			// Disabled until MyController_PreviewReady re-enables it, so one rotation completes
			// before another can be requested.
			rotateBtn.Enabled = false;

			MyController.RotateImage(_curPreviewIndex);

			// Requests the preview at the viewer's larger side, which is 532 for the designer size
			// of 532 by 532.
			MyController.NeedPreviewImage(_curPreviewIndex, imaViewer1.Height > imaViewer1.Width ? imaViewer1.Height : imaViewer1.Width );
			// The thumbnail is refreshed only when the strip is in use, matching UpdateThumbnails.
			if (MyController.NumRelatedProducts > 1)
			{
				MyController.NeedThumbnailImage(_curPreviewIndex, (int) _thumbnailCells[_curPreviewIndex].MaxImageSize);
			}
		}		

		private void moreEditsBtn_Click(object sender, EventArgs e)
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			MyController.MoreEditsButtonPressed(_curPreviewIndex);
		}

		private void enhancementBtn_Click(object sender, EventArgs e)
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			MyController.EnhancementButtonPressed(_curPreviewIndex);
		}

		private void favorite1Btn_Click(object sender, EventArgs e)
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			MyController.Favorite1ButtonPressed(_curPreviewIndex);
		}

		private void favorite2Btn_Click(object sender, EventArgs e)
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			MyController.Favorite2ButtonPressed(_curPreviewIndex);
		}

		private void moreSizesBtn_Click(object sender, EventArgs e)
		{
			LeavingFormCleanup();

			RemoveCallbackHandlers();

			MyController.MoreSizesButtonPressed(_curPreviewIndex);
		}


		//
		// Thumbnail image clicks.
		//
		private void imageCellTiny1_Click(object sender, EventArgs e)
		{
			// The preview switch goes first. The controller is then pointed at the same index, so
			// later button presses and quantity changes apply to it.
			UpdatePreview(0);
			MyController.SetCurrentProductID(0);
		}

		private void imageCellTiny2_Click(object sender, EventArgs e)
		{
			UpdatePreview(1);
			MyController.SetCurrentProductID(1);
		}

		private void imageCellTiny3_Click(object sender, EventArgs e)
		{
			UpdatePreview(2);
			MyController.SetCurrentProductID(2);
		}

		private void imageCellTiny4_Click(object sender, EventArgs e)
		{
			UpdatePreview(3);
			MyController.SetCurrentProductID(3);
		}

		private void imageCellTiny5_Click(object sender, EventArgs e)
		{
			UpdatePreview(4);
			MyController.SetCurrentProductID(4);
		}

		private void quantityUpBtn_Click(object sender, EventArgs e)
		{
			// There is no bound check here. UpdateQuantityControl disables this button once the
			// limit is reached. Example: limit 500, quantity 499 becomes 500 and the up button
			// goes disabled because 500 >= 500.
			_curQuantity++;
			quantityValue.Text = _curQuantity.ToString();
			MyController.SetThumbnailQuantity(_curPreviewIndex, _curQuantity);
			_thumbnailCells[_curPreviewIndex].ProductQuantity = _curQuantity;
			UpdateControls();
		}

		private void quantityDownBtn_Click(object sender, EventArgs e)
		{
			// Relies on UpdateQuantityControl disabling the button at 0. Going from 1 to 0 also
			// swaps the selected icon to the unselected one.
			_curQuantity--;
			quantityValue.Text = _curQuantity.ToString();
			MyController.SetThumbnailQuantity(_curPreviewIndex, _curQuantity);
			_thumbnailCells[_curPreviewIndex].ProductQuantity = _curQuantity;
			UpdateControls();
		}
		#endregion

		#region Timer event handlers
		/// <summary>
		/// One-shot: the timer disposes itself before requesting, so each UpdatePreview produces at
		/// most one preview request.
		/// </summary>
		private void _renderTimer_Tick(object sender, EventArgs e)
		{
			//Whether this works or not, we're not going to keep the timer around.
			RenderTimer = null;

			Cursor.Current = Cursors.WaitCursor;

			// The wait cursor is only meaningful if NeedPreviewImage does its work synchronously
			// on this thread. The image itself arrives through PreviewReady.
			MyController.NeedPreviewImage(_curPreviewIndex, imaViewer1.Height > imaViewer1.Width ? imaViewer1.Height : imaViewer1.Width );

			Cursor.Current = Cursors.Default;
		}

		private void _thumbnailRenderTimer_Tick(object sender, EventArgs e)
		{
			//Whether this works or not, we're not going to keep the timer around.
			ThumbnailRenderTimer = null;

			Cursor.Current = Cursors.WaitCursor;
			
			//Call service to get thumbnail images.
			for (int i = 0; i < MyController.NumRelatedProducts && i < NumThumbnails; i++)
			{
				if (i == _curPreviewIndex)
				{
					_thumbnailCells[i].Selected = true;
				}
				else
				{
					_thumbnailCells[i].Selected = false;
				}

				MyController.NeedThumbnailImage(i, (int) _thumbnailCells[i].MaxImageSize);
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Flips visibility on each 500 ms tick, producing the flashing please-wait text over the
		/// hidden viewer.
		/// </summary>
		private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
		{
			if (pleaseWaitLbl.Visible == true)
			{
				pleaseWaitLbl.Hide();
			}
			else
			{
				pleaseWaitLbl.Show();
			}
		}

		/// <summary>
		/// Runs every 600 ms and steps the highlight frame through positions 0, 1 and 2. It shows
		/// the frame only where that button is visible. After three full passes, nine highlighted
		/// steps, the next tick hides the frame and disposes the timer.
		/// </summary>
		private void _upsellHighlightTimer_Tick(object sender, EventArgs e)
		{
			highlightBox.Hide();
			highlightBox.Update();
			// The enlargement controls draw their parent's background. They are repainted after
			// the frame is hidden here and again after it is shown, so their backgrounds follow
			// its position.
			RepaintEnlargementButtons();

			if (_numHighlightCycles > 2)
			{
				UpsellHighlightTimer = null;
				return;
			}

			highlightBox.Location = _highlightBoxCoordinates[_curHighlightIndex];

			switch (_curHighlightIndex)
			{
				case 0:
					if (favorite1Btn.Visible)
					{
						highlightBox.Show();
						highlightBox.Update();
					}
					break;

				case 1:
					if (favorite2Btn.Visible)
					{
						highlightBox.Show();
						highlightBox.Update();
					}
					break;

				// Index 2 is the more-sizes position. The wrap below keeps _curHighlightIndex from
				// exceeding 2.
				default:
					if (moreSizesBtn.Visible)
					{
						highlightBox.Show();
						highlightBox.Update();
					}
					break;
			}
			RepaintEnlargementButtons();

			_curHighlightIndex++;
			if (_curHighlightIndex > 2)
			{
				_curHighlightIndex = 0;
				_numHighlightCycles ++;
			}
		}
		#endregion

		#region misc methods
		/// <summary>
		/// Refreshes every enlargement button and its label together. _enlargementLabels must be at
		/// least as long as _enlargementButtons.
		/// </summary>
		private void RepaintEnlargementButtons()
		{
			for (int i = 0; i < _enlargementButtons.Length; i++)
			{
				_enlargementButtons[i].RefreshBackground();
				_enlargementLabels[i].RefreshBackground();
				_enlargementButtons[i].Update();
				_enlargementLabels[i].Update();
			}
			enlargementsLbl.RefreshBackground();
			enlargementsLbl.Update();
		}

		#endregion

		#region Controller event handlers
		/// <summary>
		/// May be raised off the UI thread. In that case the handler calls itself through Invoke
		/// and returns, so all control updates happen on the form's thread.
		/// </summary>
		private void MyController_PreviewReady(int index, Image img)
		{
			if (this.InvokeRequired == true)
			{
				PreviewReadyHandler dlg = new PreviewReadyHandler(MyController_PreviewReady);
				this.Invoke(dlg, new object[]{index, img});
				return;
			}

			//If the image has already rendered before the first half-second flash of the
			//please-wait text, we need to stop the flashing.
			PleaseWaitFlashTimer = null;
			pleaseWaitLbl.Hide();

			imaViewer1.PreRenderedImageSource = img;
			imaViewer1.Show();

			filenameLbl.Text = MyController.GetThumbnailFilename(index);
			imageIndexLbl.Text = MyController.GetThumbnailID(index);

			quantityValue.Text = MyController.GetThumbnailQuantity(index).ToString();

			String sizeString = _mm.GetTextString(_mm.GetMetricOrEnglishKey(MyController.GetThumbnailInfo(index)));
			// The quantity caption substitutes the localized product size into the "QuantityLabel"
			// template.
			quantityLabel.Text = _mm.GetTextStringSubst("FormBatchCustomSelect2.QuantityLabel", sizeString);

			// Reloading the quantity here keeps the stepper in step with whichever thumbnail is
			// now previewed.
			_curQuantity = MyController.GetThumbnailQuantity(index);
			UpdateControls();

			if (MyController.GetThumbnailQuantity(index) > 0)
			{
				selectedIcon.DatabaseKey = "TN1ImageCell.SelectedIcon";
			}
			else
			{
				selectedIcon.DatabaseKey = "TN1ImageCell.UnselectedIcon";
			}

			resolutionWarnIcon.Visible = MyController.ShowWarningForThumbnail(index);

			//Re-enable the rotate button.
			rotateBtn.Enabled = true;
		}

		/// <summary>
		/// The _formActive check runs before marshalling, so callbacks that arrive after
		/// LeavingFormCleanup are dropped on any thread.
		/// </summary>
		private void MyController_ThumbnailReady(int index, Image img)
		{
			//If form has been exited, ignore any calls.
			if (_formActive == false)
			{
				return;
			}

			//Recursive call on form thread.
			if (this.InvokeRequired == true)
			{
				ThumbNailReadyHandler dlg = new ThumbNailReadyHandler(MyController_ThumbnailReady);
				this.Invoke(dlg, new object[]{index, img});
				return;
			}

			// The index is used directly on the five-cell array. The controller must only report
			// indexes below NumThumbnails.
			_thumbnailCells[index].PreRenderedImageSource = img;
			_thumbnailCells[index].ShowResolutionWarning = MyController.ShowWarningForThumbnail(index);
			_thumbnailCells[index].ProductNameLabel = _mm.GetTextString(_mm.GetMetricOrEnglishKey(MyController.GetThumbnailInfo(index)));
			_thumbnailCells[index].ProductQuantity = MyController.GetThumbnailQuantity(index);
			// A cell becomes visible only once its image has arrived.
			_thumbnailCells[index].Show();
		}

		/// <summary>
		/// Starts the upsell. Repeated events are ignored while the movie control exists.
		/// </summary>
		private void MyController_ShowPassiveUpsell()
		{
			ShowPassiveUpsell(true);
		}
		#endregion

		/// <summary>
		/// The up button is disabled when a limit is set (not -1) and the quantity has reached it.
		/// The down button is disabled at zero or below, which also sets the unselected icon. Ends
		/// with the once-per-order print limit warning.
		/// </summary>
		private void UpdateQuantityControl()
		{
			if (MyController.MaximumPrintCount != -1 && _curQuantity >= MyController.MaximumPrintCount)
			{
				quantityUpBtn.Enabled = false;
			}
			else
			{
				quantityUpBtn.Enabled = true;
			}

			if (_curQuantity <= 0)
			{
				quantityDownBtn.Enabled = false;
				selectedIcon.DatabaseKey = "TN1ImageCell.UnselectedIcon";
			}
			else
			{
				quantityDownBtn.Enabled = true;
				selectedIcon.DatabaseKey = "TN1ImageCell.SelectedIcon";
			}

			MaximumPrintCountCheck();
		}

		/// <summary>
		/// The Flash control is built at runtime. It is added to Controls between BeginInit and
		/// EndInit, and child index 4 places it among the front controls.
		/// </summary>
		private void StartSellupMovie()
		{
			if (highlightTextBkrd != null)
			{
				//Somebody already started it.
				return;
			}

			highlightTextBkrd = new AxShockwaveFlashObjects.AxShockwaveFlash();
			this.highlightTextBkrd.BeginInit();

			this.highlightTextBkrd.Enabled = true;
			this.highlightTextBkrd.Name = "highlightTextBkrd";
			this.highlightTextBkrd.TabIndex = 50;

			this.Controls.Add(this.highlightTextBkrd);
			this.Controls.SetChildIndex((System.Windows.Forms.Control) this.highlightTextBkrd, 4);
			this.highlightTextBkrd.EndInit();

			// The movie is loaded and positioned only after EndInit, which gives it the area of
			// the highlight text panel.
			highlightTextBkrd.Movie = _mm.GetMultiMedia("FormBatchCustomSelect2.HighlightAnimation");
			highlightTextBkrd.Size = new Size(321, 128);
			highlightTextBkrd.Location = new Point(703, 632);
			highlightTextBkrd.Visible = true;
			highlightTextBkrd.Play();
		}

		/// <summary>
		/// Clearing the field after disposal lets a later StartSellupMovie build a new control.
		/// Calling this with no movie present does nothing.
		/// </summary>
		private void StopSellupMovie()
		{
			if (highlightTextBkrd != null)
			{
				highlightTextBkrd.Stop();
				highlightTextBkrd.Movie = "";
				highlightTextBkrd.Visible = false;
				this.Controls.Remove(highlightTextBkrd);

				highlightTextBkrd.Dispose();
				highlightTextBkrd = null;
			}
		}

		/// <summary>
		/// With true, it starts the movie, shows the text, and resets the highlight counters before
		/// starting the 600 ms highlight timer. With false, it tears all of that down and repaints
		/// the three enlargement labels that the frame may have covered.
		/// </summary>
		private void ShowPassiveUpsell(bool showIt)
		{
			if (showIt)
			{
				//Don't show it twice.
				if (highlightTextBkrd != null)
				{
					return;
				}

				StartSellupMovie();

				highlightTextPanel.Show();
				highlightTextLbl.Show();

				//Start upsell highlight timer.
				_curHighlightIndex = 0;
				_numHighlightCycles = 0;
				UpsellHighlightTimer.Start();
			}
			else
			{
				StopSellupMovie();

				highlightTextLbl.Hide();
				highlightTextPanel.Hide();

				UpsellHighlightTimer = null;
				highlightBox.Hide();

				favorite1Lbl.RefreshBackground();
				favorite1Lbl.Update();

				favorite2Lbl.RefreshBackground();
				favorite2Lbl.Update();

				moreSizesLbl.RefreshBackground();
				moreSizesLbl.Update();
			}
		}

		/// <summary>
		/// Removing with new delegate instances works because delegates compare equal by target and
		/// method.
		/// </summary>
		private void RemoveCallbackHandlers()
		{
			MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.ShowPassiveUpsell -= new ShowPassiveUpsellHandler(MyController_ShowPassiveUpsell);
		}

		/// <summary>
		/// Each timer property read creates a timer if none exists. Each Stop is therefore followed
		/// by a null assignment that disposes whatever instance the read returned.
		/// </summary>
		private void LeavingFormCleanup()
		{
			_formActive = false;

			UpsellHighlightTimer.Stop();
			UpsellHighlightTimer = null;

			PleaseWaitFlashTimer.Stop();
			PleaseWaitFlashTimer = null;

			RenderTimer.Stop();
			RenderTimer = null;

			ThumbnailRenderTimer.Stop();
			ThumbnailRenderTimer = null;

			StopSellupMovie();
		}

		/// <summary>
		/// The queue manager button is hidden on this screen, both normally and when idle.
		/// </summary>
		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;
			}
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return false;
			}
		}

		#region Dummy Controller.
		public class DummyController : KioskFormController, IController
		{
			#region Data Members.
			private const int NumThumbnails = 5;
			#endregion

			#region Constructor.
			public DummyController(Navigator navigator) : base(navigator)
			{
			}
			#endregion

			#region IController members
			public void EnteringForm()
			{
			}

			public ViewChange ShouldShowForm()
			{
				return ViewChange.ShowView;
			}
		
			public void RotateImage(int index)
			{
			}

			public void ZoomCropButtonPressed(int index)
			{
			}

			public void EnhancementButtonPressed(int index)
			{
			}

			public void MoreEditsButtonPressed(int index)
			{
			}
	
			public void Favorite1ButtonPressed(int index)
			{
			}

			public void Favorite2ButtonPressed(int index)
			{
			}
	
			public void MoreSizesButtonPressed(int index)
			{
			}

			public void NeedPreviewImage(int index, int maxDimension)
			{
			}

			public void NeedThumbnailImage(int index, int maxDimension)
			{
			}

			public void RefreshCartTotals()
			{
			}
	
			public event ThumbNailReadyHandler ThumbnailReady;

			public event PreviewReadyHandler PreviewReady;

			public event ShowPassiveUpsellHandler ShowPassiveUpsell;

			public int NumRelatedProducts
			{
				get
				{
					return NumThumbnails;
				}
			}
	
			public int InitialImageIndex
			{
				get
				{
					return 0;
				}
			}
	
			public string GetThumbnailID(int index)
			{
				return "888A";
			}

			public string GetThumbnailFilename(int index)
			{
				return "TestFileName.jpg";
			}
	
			public int GetThumbnailQuantity(int index)
			{
				return 100;
			}
	
			public void SetThumbnailQuantity(int index, int quantity)
			{
			}
	
			public bool ShowWarningForThumbnail(int index)
			{
				return true;
			}
	
			public string GetThumbnailInfo(int index)
			{
				return "4x6\"";
			}
	
			public int PrintsOrdered
			{
				get
				{
					return 999;
				}
			}
	
			public int TotalImages
			{
				get
				{
					return 999;
				}
			}
	
			public bool ShowOrderTotal
			{
				get
				{
					return true;
				}
			}
	
			public string OrderTotal
			{
				get
				{
					return "$15.25";
				}
			}
	
			public int MaximumPrintCount
			{
				get
				{
					return 500;
				}
			}
	
			public bool PrintsExceededWarningDisplayed
			{
				get
				{
					return false;
				}
				set
				{
				}
			}
	
			public bool ShowEditsButton
			{
				get
				{
					return true;
				}
			}

			public bool ShowZoomCropButton
			{
				get
				{
					return true;
				}
			}

			public bool ShowEnhancementButton
			{
				get
				{
					return true;
				}
			}

			public string GetEnhancementText
			{
				get
				{
					return "Edit.Enhancement";
				}
			}

			public bool ShowQuantityControl
			{
				get
				{
					return true;
				}
			}
	
			public bool EnlargementsEnabled
			{
				get
				{
					return true;
				}
			}
	
			public bool NotifyMaxPrints
			{
				get
				{
					return true;
				}
			}
	
			public string FavoriteSize1
			{
				get
				{
					return "5x7";
				}
			}
	
			public string FavoriteSize2
			{
				get
				{
					return "8x10";
				}
			}
	
			public string MessageTextIDOverride
			{
				get
				{
					return null;
				}
			}
	
			public string AudioIDOverride
			{
				get
				{
					return null;
				}
			}

			public void SetCurrentProductID(int index)
			{
			}

			public void SetCurrentProduct(int index)
			{
			}

			public bool IsWide()
			{
				return false;
			}
			#endregion
		}
		#endregion

		#region Controller interface.
		/// <summary>
		/// Everything the form reads from or sends to its controller. Product indexes run from 0
		/// and are shared between preview, thumbnails and quantity calls.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void HandlePrevious();
			void RotateImage(int index);
			void ZoomCropButtonPressed(int index);
			void EnhancementButtonPressed(int index);
			void MoreEditsButtonPressed(int index);
			void Favorite1ButtonPressed(int index);
			void Favorite2ButtonPressed(int index);
			void MoreSizesButtonPressed(int index);
			void NeedPreviewImage(int index, int maxDimension);
			void NeedThumbnailImage(int index, int maxDimension);
			void RefreshCartTotals();

			event ThumbNailReadyHandler ThumbnailReady;

			event PreviewReadyHandler PreviewReady;

			event ShowPassiveUpsellHandler ShowPassiveUpsell;

			int NumRelatedProducts { get;}
			int InitialImageIndex { get; }

			string GetThumbnailID(int index);
			string GetThumbnailFilename(int index);
			int GetThumbnailQuantity(int index);
			void SetThumbnailQuantity(int index, int quantity);
			bool ShowWarningForThumbnail(int index);
			string GetThumbnailInfo(int index);

			int PrintsOrdered { get;}
			int TotalImages { get;}
			bool ShowOrderTotal { get;}
			string OrderTotal { get;}
			/// <summary>
			/// A value of -1 means no limit. Both MaximumPrintCountCheck and UpdateQuantityControl
			/// test for it.
			/// </summary>
			int MaximumPrintCount { get;}
			bool PrintsExceededWarningDisplayed { get; set; }

			bool ShowEditsButton { get; }
			bool ShowZoomCropButton { get; }
			bool ShowEnhancementButton { get; }
			string GetEnhancementText { get; }
			bool ShowQuantityControl { get;}
			bool EnlargementsEnabled { get; }
			bool NotifyMaxPrints { get; }
			string FavoriteSize1 { get;}
			string FavoriteSize2 { get;}

			string MessageTextIDOverride { get;}
			string AudioIDOverride { get;}

			void SetCurrentProductID(int index);
			void SetCurrentProduct(int index);
			bool IsWide();
		}
		#endregion

		#region Controller delegates.
		/// <summary>
		/// Raised by the controller with the product index and the rendered image, possibly from a
		/// non-UI thread.
		/// </summary>
		public delegate void ThumbNailReadyHandler(int index, Image img);
		public delegate void PreviewReadyHandler(int index, Image img);
		public delegate void ShowPassiveUpsellHandler();
		#endregion
	}
}
