/*
 * Runs a kiosk screen where the customer composes one cover page: a preview editor shows the page,
 * a horizontal scroller shows one thumbnail per product item, and buttons open picture edits, add
 * text, rotate the picture or change the input. All work goes through the IController behind the
 * view. On activation the form subscribes to the controller's PageLayoutComplete and
 * PreviewPageReady events and calls LayoutPages. Layout completion asks for preview page 0, and
 * the ready preview rebuilds the editor's layers under a shared render lock. Tapping or dropping a
 * thumbnail sets addingPicture, puts that picture on the page and lays out again, and the next
 * preview clears the flag. Leaving the form writes the edited layered composite back to the
 * product under the same lock; FormActive gates nearly every handler.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.PM.Views.ImageEdit
{
	public class FormRuckZuckCoverPageComposition : KpkFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IProvideIRenderables2, IProvideIRenderables, IProvideScrollingControls, IEditPicturePanel, IDragWindowTarget
	{
		#region Member Variables
		/// <summary>
		/// Only one page is ever previewed, so every page index passed to the controller is 0, and
		/// previews that arrive for any other index are ignored.
		/// </summary>
		private const int _currentPreviewPage = 0;
		#endregion

		/// <summary>
		/// Used both for the controller's layout event and to marshal that event onto the UI thread
		/// with BeginInvoke.
		/// </summary>
		public delegate void PageLayoutCompleteHandler();
		/// <summary>
		/// Carries a rendered preview for one page index; also used as the BeginInvoke delegate for
		/// marshaling.
		/// </summary>
		public delegate void PreviewPageReadyHandler(int pageIndex, Image img);

		/// <summary>
		/// The contract the view's controller must meet; MyController casts Controller to it with
		/// "as", so a controller that does not implement it gives null.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void LayoutPages();
			///<summary>
			/// This property informs the Form controller that we sort by date.
			///</summary>
			bool SortByDate { get; set; }
			///<summary>
			/// This returns a boolean.  It is set to true if the first sort on this form succeeds.  
			/// False if the sort fails.
			///</summary>
			bool SortingSucceeded { get; }
			Size GetProductPageSize();
			int NumberOfThumbnails { get; }
			IInputSource[] InputSources();
			/// <summary>
			/// Returns nothing; the form calls it after layout and receives the rendered page later
			/// through PreviewPageReady.
			/// </summary>
			void GetPreviewPage(int page);
			int NumberOfPages { get; }
			Image GetPageTextImage(int page, int maxDimension);
			void AddTextButtonClicked(int pageIndex, Image renderedPage);
			event PreviewPageReadyHandler PreviewPageReady;
			event PageLayoutCompleteHandler PageLayoutComplete;
			/// <summary>
			/// pictureIndex is the zero-based thumbnail index, the same index used into
			/// CurrentProductItems.
			/// </summary>
			void PutPictureOnPage(int pictureIndex);
			void RotatePicture(int pageIndex);
			void EnhancePictureEdit(int pageIndex);
			void RetouchPictureEdit(int pageIndex);
			void PetEyePictureEdit(int pageIndex);
			void RedEyePictureEdit(int pageIndex);
			void BritContPictureEdit(int pageIndex);
			void SepiaPictureEdit(int pageIndex);
			void ColorAdjustPictureEdit(int pageIndex);
			void ColorRestoreEdit(int pageIndex);
			void ZoomCropPictureEdit(int pageIndex);
			void AddPageTextButtonClicked(int pageIndex, Image renderedPage);
			void ChangeInput();
			void HandlePrevious();
			void HandleAction();
			void ClearOutEverything();
			string PhotoBookName { get; }
			void HandleTimeout();
			List<IProductItem> CurrentProductItems { get; }
			bool firstTimeSort { get; }

			//Cover Page Add-Ins
			Image GetImageInCover();
			Double CreativeWidth { get; }
			Double CreativeHeight { get; }
			Roi CreativeImageHoleRoi { get; }
			IProductInfo18 CurrentProductInfo { get; }
			/// <summary>
			/// The form only ever asks for hole 0, together with the GetImageHole rectangle at the
			/// same index.
			/// </summary>
			double GetImageHoleAngle(int holeIndex);
			RectangleF GetImageHole(int holeIndex);
			ArrayList GetGraphicBackgrounds();

			/// <summary>
			/// Called on activation only while _applyBackground is true, so the background is
			/// applied once per fresh entry.
			/// </summary>
			void ApplyGraphicBackground();

			/// <summary>
			/// Read on every preview rebuild and passed as the content ROI of the image layer.
			/// </summary>
			RectangleF ActiveImageROI { get; set; }
		}

		#region Member variables.
		/// <summary>
		/// The single preview editor; its layers are rebuilt in DoPreviewPageReady and cleared by
		/// suspendRendering.
		/// </summary>
		private ImaCompositionEditor pagePreviewComposition;
		private SmoothScrollBox smoothScrollBox1;
		protected TransparentLabel titlePageLbl;
		private TransparentLabel bookNameSize;
		private TransparentLabel editPictureLbl;
		private ImageButton editPictureBtn;
		private TransparentLabel addTextLbl;
		private ImageButton addTextBtn;
		private TransparentLabel changeLayoutLbl;
		private ImageButton changeLayoutBtn;
		private TransparentLabel shuffleLbl;
		private ImageButton rotateBtn;
		private ImageBox imageBox1;
		private TransparentLabel transparentLabel1;
		protected KioskMessageBox pleaseWaitBox;

		private System.ComponentModel.Container components;
		private LoggingHelper _logger;
		/// <summary>
		/// Sized to NumberOfThumbnails in SetupThumbnails and filled by GetControl, so it must be
		/// allocated before any cell is created.
		/// </summary>
		private TNScrollImageCell[] _TNScrollImageCells;
		/// <summary>
		/// Created on a thumbnail MouseDown and disposed in WasLetGo or Dispose.
		/// </summary>
		private DragWindow _dragWindow;
		/// <summary>
		/// Set by the drag window through Position in screen coordinates; WasLetGo converts it with
		/// PointToClient before hit testing.
		/// </summary>
		private Point _dropPosition;
		private FormEditPicturePanel _editPicturePanel;
		/// <summary>
		/// Layer index of the page picture; set when the border layer is added and updated when the
		/// editor reports a selection change.
		/// </summary>
		private int _currentSelectedImageLayer;
		/// <summary>
		/// True from the moment a picture is requested until the next preview arrives; while set,
		/// buttons, taps and new drags are ignored.
		/// </summary>
		private bool addingPicture;
		private bool _isEditPanelClosed;
		IMediaSupport _media;
		/// <summary>
		/// Starts true and is reset by HandlePrevious and an accepted start over, so the graphic
		/// background is applied again on the next activation.
		/// </summary>
		private bool _applyBackground = true;
		#endregion

		/// <summary>
		/// Read from the editor helper on each preview rebuild and written back through the same
		/// helper in LeavingForm.
		/// </summary>
		private ILayeredComposite LayeredComposite { get; set; }

		/// <summary>
		/// Stays null until the first preview arrives; LeavingForm commits only when it is set.
		/// </summary>
		private IEditImage Editor { get; set; }

		#region "Constructors"
		/// <summary>
		/// The settings made after InitializeComponent override the designer values, for example
		/// selection hilight goes from Always to DependsOnUserInput.
		/// </summary>
		public FormRuckZuckCoverPageComposition(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Default;
			pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerOutlineIsCritical;
			pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.LeaveUntouched;
			pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.DependsOnUserInput;

			_logger = new LoggingHelper("FormRuckZuckCoverPageComposition");
			_media = MediaSupport.Instance;
			this.Editor = null;
			InitPleaseWait();

		}
		#endregion

		/// <summary>
		/// Hides the panel before disposing it and clears the field, so later null checks treat the
		/// panel as gone.
		/// </summary>
		private void DisposeEditPanels()
		{
			if (_editPicturePanel != null)
			{
				_editPicturePanel.Hide();
				_editPicturePanel.Dispose();
				_editPicturePanel = null;
			}
		}
		/// <summary>
		/// Detaches controller handlers and every thumbnail cell's handlers before the rows are
		/// removed, then drops the preview layers and disposes owned windows; failures in these
		/// steps are logged or ignored so base.Dispose still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				RemoveEventHandlers();
				if (smoothScrollBox1 != null)
				{
					// Walks the scroller row by row, unhooking each cell so removed cells no
					// longer call back into this form.
					for (int i = 0; i < smoothScrollBox1.NumberOfRows; i++)
					{
						foreach (Control c in smoothScrollBox1.GetControlsInRow(i))
						{
							try
							{
								TNScrollImageCell cell = c as TNScrollImageCell;
								if (cell != null)
								{
									cell.ImageCellTouched -= new EventHandler(_TNScrollImageCell_ImageCellTouched);
									cell.MouseDown -= new MouseEventHandler(_TNScrollImageCell_MouseDown);
								}
							}
							catch (Exception ex)
							{
								_logger.LogErr("Error {0}", ex.ToString());
							}
						}
					}
					smoothScrollBox1.RemoveAllRows();
				}
				_TNScrollImageCells = null;
				try
				{
					// Clears the preview layers; a failure here is swallowed because the form is
					// being torn down anyway.
					suspendRendering();
				}
				catch (Exception)
				{
					//meh.
				}
				if (pleaseWaitBox != null)
				{
					pleaseWaitBox.Dispose();
					pleaseWaitBox = null;
				}
				if (_editPicturePanel != null)
				{
					_editPicturePanel.Dispose();
					_editPicturePanel = null;
				}
				if (_dragWindow != null)
				{
					_dragWindow.Dispose();
					_dragWindow = null;
				}
				if (components != null)
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style setup of all controls; the thumbnail arrow buttons and the sort label
		/// start hidden. Each SetChildIndex(…, 0) call moves its control to the front, so controls
		/// later in that list end up above earlier ones and the preview editor ends up behind the
		/// rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.smoothScrollBox1 = new SmoothScrollBox();
			this.pagePreviewComposition = new ImaCompositionEditor();
			this.titlePageLbl = new TransparentLabel();
			this.bookNameSize = new TransparentLabel();
			this.editPictureLbl = new TransparentLabel();
			this.editPictureBtn = new ImageButton();
			this.addTextLbl = new TransparentLabel();
			this.addTextBtn = new ImageButton();
			this.changeLayoutLbl = new TransparentLabel();
			this.changeLayoutBtn = new ImageButton();
			this.shuffleLbl = new TransparentLabel();
			this.rotateBtn = new ImageButton();
			this.imageBox1 = new ImageBox();
			this.nextThumbsBtn = new ImageButton();
			this.previousThumbsBtn = new ImageButton();
			this.transparentLabel1 = new TransparentLabel();
			this.SuspendLayout();
			// 
			// smoothScrollBox1
			// 
			this.smoothScrollBox1.AllowDeselection = true;
			this.smoothScrollBox1.AllowScrollWrap = true;
			this.smoothScrollBox1.AllowSlideScrolling = false;
			this.smoothScrollBox1.BackgroundImageKey = "Photobook.PageScrollerBackground";
			this.smoothScrollBox1.BorderAroundScrollList = 1;
			this.smoothScrollBox1.BorderBetweenControls = 21;
			this.smoothScrollBox1.BorderBetweenRows = 5;
			this.smoothScrollBox1.BorderSize = 1;
			this.smoothScrollBox1.DownButtonImageKey = "Common.TallArrowNext";
			this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
			this.smoothScrollBox1.HideScrollBar = false;
			this.smoothScrollBox1.HorizontalBuffer = 21;
			this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
			this.smoothScrollBox1.ImageKeyDivider = "";
			this.smoothScrollBox1.ImageKeyDownButton = "Common.TallArrowNext";
			this.smoothScrollBox1.ImageKeyScrollBar = "EditPanel.ScrollerBackground";
			this.smoothScrollBox1.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
			this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
			this.smoothScrollBox1.ImageKeyUpButton = "Common.TallArrowPrevious";
			this.smoothScrollBox1.LeftMargin = 0;
			this.smoothScrollBox1.Location = new System.Drawing.Point(10, 608);
			this.smoothScrollBox1.Name = "smoothScrollBox1";
			this.smoothScrollBox1.NumberOfSelectedRow = -1;
			this.smoothScrollBox1.PauseLayoutRedrawing = false;
			this.smoothScrollBox1.PauseUpdating = false;
			this.smoothScrollBox1.ScrollBarAppearance = ScrollBarType.Graphic;
			this.smoothScrollBox1.ScrollBarImageKey = "EditPanel.ScrollerBackground";
			this.smoothScrollBox1.ScrollingAmount = 4;
			this.smoothScrollBox1.ScrollingAppearance = ScrollBarType.Graphic;
			this.smoothScrollBox1.ScrollingDirection = ScrollDirection.Horizontal;
			this.smoothScrollBox1.ScrollingSpeed = 10;
			this.smoothScrollBox1.ScrollingSteps = 15;
			this.smoothScrollBox1.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
			this.smoothScrollBox1.SelectedRow = -1;
			this.smoothScrollBox1.SelectionAlwaysVisible = false;
			this.smoothScrollBox1.ShowSelectedRow = false;
			this.smoothScrollBox1.Size = new System.Drawing.Size(692, 152);
			this.smoothScrollBox1.TabIndex = 11;
			this.smoothScrollBox1.TopMargin = 0;
			this.smoothScrollBox1.TopRowAlwaysSelected = false;
			this.smoothScrollBox1.UpButtonImageKey = "Common.TallArrowPrevious";
			this.smoothScrollBox1.UseDeselection = true;
			this.smoothScrollBox1.UseDividers = false;
			this.smoothScrollBox1.UseScrollWrap = true;
			this.smoothScrollBox1.UseSelectedRow = false;
			this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
			this.smoothScrollBox1.UseSlideScrolling = false;
			this.smoothScrollBox1.UseSnapToGrid = true;
			this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
			this.smoothScrollBox1.UseVerticalDivider = false;
			this.smoothScrollBox1.VerticalBuffer = 5;
			this.smoothScrollBox1.VerticalDividerImageKey = "";
			this.smoothScrollBox1.ClickEvent += new ClickEventHandler(this.smoothScrollBox1_ClickEvent);
			// 
			// pagePreviewComposition
			// 
			this.pagePreviewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
			this.pagePreviewComposition.BackColor = Color.FromArgb(224, 224, 224);
			this.pagePreviewComposition.DefaultDropShadowAngle = 135f;
			this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01f;
			this.pagePreviewComposition.DefaultDropShadowColor = Color.Black;
			this.pagePreviewComposition.DefaultDropShadowOffset = 0.01f;
			this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5f;
			this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.None;
			this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.LeaveUntouched;
			this.pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Default;
			this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.None;
			this.pagePreviewComposition.DefaultSolidMarginColor = Color.White;
			this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2f;
			this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005f;
			this.pagePreviewComposition.DisabledColor = Color.FromArgb(128, 128, 128, 128);
			this.pagePreviewComposition.ForeColor = Color.FromArgb(224, 224, 224);
			this.pagePreviewComposition.HighlightWidth = 3f;
			this.pagePreviewComposition.HilightColor = Color.Red;
			this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerOutlineIsCritical;
			this.pagePreviewComposition.Location = new System.Drawing.Point(51, 113);
			this.pagePreviewComposition.MinimumContentRoiWH = 0f;
			this.pagePreviewComposition.MinimumLayerRoiWH = 0.5f;
			this.pagePreviewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.None;
			this.pagePreviewComposition.MouseWheelRotateSnaps = false;
			this.pagePreviewComposition.Name = "pagePreviewComposition";
			this.pagePreviewComposition.RoiPanFactor = 0.1f;
			this.pagePreviewComposition.RotateSnapDegrees = 0f;
			this.pagePreviewComposition.Selectable = true;
			this.pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Always;
			this.pagePreviewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
			this.pagePreviewComposition.ShiftFactor = 0.01f;
			this.pagePreviewComposition.Size = new System.Drawing.Size(615, 410);
			this.pagePreviewComposition.SizeHandleDimension = 25;
			this.pagePreviewComposition.TabIndex = 8;
			this.pagePreviewComposition.Text = "pagePreviewComposition";
			this.pagePreviewComposition.ZoomFactor = 1.05f;
			this.pagePreviewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
			this.pagePreviewComposition.Click += new EventHandler(this.pagePreviewComposition_Click);
			this.pagePreviewComposition.MouseDown += new MouseEventHandler(this.pagePreviewComposition_MouseDown);
			// 
			// titlePageLbl
			// 
			this.titlePageLbl.DatabaseKey = "FormBorderComposition.DuplexCalendar.Cover";
			this.titlePageLbl.Font = new Font("Arial", 10f);
			this.titlePageLbl.FontCategory = TextCategory.Default;
			this.titlePageLbl.ForeColor = Color.White;
			this.titlePageLbl.IdentifierForControl = null;
			this.titlePageLbl.Location = new System.Drawing.Point(492, 87);
			this.titlePageLbl.Name = "titlePageLbl";
			this.titlePageLbl.Size = new System.Drawing.Size(169, 20);
			this.titlePageLbl.StaticContentControl = true;
			this.titlePageLbl.TabIndex = 81;
			this.titlePageLbl.Text = "Cover Page";
			this.titlePageLbl.TextAlign = ContentAlignment.BottomRight;
			this.titlePageLbl.TextAlignLocked = false;
			this.titlePageLbl.TextColorKey = null;
			this.titlePageLbl.TextDatabaseKey = "FormBorderComposition.DuplexCalendar.Cover";
			this.titlePageLbl.TextFontCategory = TextCategory.Default;
			this.titlePageLbl.TextMargin = 0;
			this.titlePageLbl.TextOpacity = 255;
			this.titlePageLbl.TextTrimming = StringTrimming.Word;
			this.titlePageLbl.TextUseParentText = true;
			this.titlePageLbl.Trimming = StringTrimming.Word;
			// 
			// bookNameSize
			// 
			this.bookNameSize.DatabaseKey = null;
			this.bookNameSize.Font = new Font("Arial", 10f);
			this.bookNameSize.FontCategory = TextCategory.Default;
			this.bookNameSize.ForeColor = Color.White;
			this.bookNameSize.IdentifierForControl = null;
			this.bookNameSize.Location = new System.Drawing.Point(48, 87);
			this.bookNameSize.Name = "bookNameSize";
			this.bookNameSize.Size = new System.Drawing.Size(438, 23);
			this.bookNameSize.StaticContentControl = true;
			this.bookNameSize.TabIndex = 82;
			this.bookNameSize.Text = "bookNameSize";
			this.bookNameSize.TextAlign = ContentAlignment.MiddleLeft;
			this.bookNameSize.TextAlignLocked = false;
			this.bookNameSize.TextColorKey = null;
			this.bookNameSize.TextDatabaseKey = null;
			this.bookNameSize.TextFontCategory = TextCategory.Default;
			this.bookNameSize.TextMargin = 0;
			this.bookNameSize.TextOpacity = 255;
			this.bookNameSize.TextTrimming = StringTrimming.Word;
			this.bookNameSize.TextUseParentText = true;
			this.bookNameSize.Trimming = StringTrimming.Word;
			// 
			// editPictureLbl
			// 
			this.editPictureLbl.DatabaseKey = "Edit.EditPicture";
			this.editPictureLbl.Font = new Font("Arial", 10f);
			this.editPictureLbl.FontCategory = TextCategory.ButtonLabel;
			this.editPictureLbl.ForeColor = Color.White;
			this.editPictureLbl.IdentifierForControl = null;
			this.editPictureLbl.Location = new System.Drawing.Point(880, 436);
			this.editPictureLbl.Name = "editPictureLbl";
			this.editPictureLbl.Size = new System.Drawing.Size(144, 43);
			this.editPictureLbl.StaticContentControl = true;
			this.editPictureLbl.TabIndex = 91;
			this.editPictureLbl.Text = "editPictureLbl";
			this.editPictureLbl.TextAlign = ContentAlignment.TopCenter;
			this.editPictureLbl.TextAlignLocked = false;
			this.editPictureLbl.TextColorKey = null;
			this.editPictureLbl.TextDatabaseKey = "Edit.EditPicture";
			this.editPictureLbl.TextFontCategory = TextCategory.ButtonLabel;
			this.editPictureLbl.TextMargin = 0;
			this.editPictureLbl.TextOpacity = 255;
			this.editPictureLbl.TextTrimming = StringTrimming.Word;
			this.editPictureLbl.TextUseParentText = true;
			this.editPictureLbl.Trimming = StringTrimming.Word;
			// 
			// editPictureBtn
			// 
			this.editPictureBtn.DatabaseKey = "PhotoBook.EditPicture";
			this.editPictureBtn.FontCategory = TextCategory.Default;
			this.editPictureBtn.Hilighted = false;
			this.editPictureBtn.IdentifierForControl = null;
			this.editPictureBtn.Location = new System.Drawing.Point(912, 354);
			this.editPictureBtn.Name = "editPictureBtn";
			this.editPictureBtn.SecureLogging = false;
			this.editPictureBtn.Size = new System.Drawing.Size(79, 79);
			this.editPictureBtn.StaticContentControl = true;
			this.editPictureBtn.TabIndex = 90;
			this.editPictureBtn.Text = "editPictureBtn";
			this.editPictureBtn.TextAlignLocked = false;
			this.editPictureBtn.TextColorKey = null;
			this.editPictureBtn.TextDatabaseKey = null;
			this.editPictureBtn.TextFontCategory = TextCategory.Default;
			this.editPictureBtn.TextMargin = 0;
			this.editPictureBtn.TextOpacity = 255;
			this.editPictureBtn.TextTrimming = StringTrimming.Word;
			this.editPictureBtn.TextUseParentText = false;
			this.editPictureBtn.Trimming = StringTrimming.Word;
			this.editPictureBtn.UseVisualStyleBackColor = true;
			this.editPictureBtn.Click += new EventHandler(this.editPictureBtn_Click);
			// 
			// addTextLbl
			// 
			this.addTextLbl.DatabaseKey = "Edit.AddText";
			this.addTextLbl.Font = new Font("Arial", 10f);
			this.addTextLbl.FontCategory = TextCategory.ButtonLabel;
			this.addTextLbl.ForeColor = Color.White;
			this.addTextLbl.IdentifierForControl = null;
			this.addTextLbl.Location = new System.Drawing.Point(880, 309);
			this.addTextLbl.Name = "addTextLbl";
			this.addTextLbl.Size = new System.Drawing.Size(144, 43);
			this.addTextLbl.StaticContentControl = true;
			this.addTextLbl.TabIndex = 89;
			this.addTextLbl.Text = "addTextLbl";
			this.addTextLbl.TextAlign = ContentAlignment.TopCenter;
			this.addTextLbl.TextAlignLocked = false;
			this.addTextLbl.TextColorKey = null;
			this.addTextLbl.TextDatabaseKey = "Edit.AddText";
			this.addTextLbl.TextFontCategory = TextCategory.ButtonLabel;
			this.addTextLbl.TextMargin = 0;
			this.addTextLbl.TextOpacity = 255;
			this.addTextLbl.TextTrimming = StringTrimming.Word;
			this.addTextLbl.TextUseParentText = true;
			this.addTextLbl.Trimming = StringTrimming.Word;
			// 
			// addTextBtn
			// 
			this.addTextBtn.DatabaseKey = "Edit.AddText";
			this.addTextBtn.FontCategory = TextCategory.Default;
			this.addTextBtn.Hilighted = false;
			this.addTextBtn.IdentifierForControl = null;
			this.addTextBtn.Location = new System.Drawing.Point(912, 227);
			this.addTextBtn.Name = "addTextBtn";
			this.addTextBtn.SecureLogging = false;
			this.addTextBtn.Size = new System.Drawing.Size(79, 79);
			this.addTextBtn.StaticContentControl = true;
			this.addTextBtn.TabIndex = 88;
			this.addTextBtn.Text = "addTextBtn";
			this.addTextBtn.TextAlignLocked = false;
			this.addTextBtn.TextColorKey = null;
			this.addTextBtn.TextDatabaseKey = null;
			this.addTextBtn.TextFontCategory = TextCategory.Default;
			this.addTextBtn.TextMargin = 0;
			this.addTextBtn.TextOpacity = 255;
			this.addTextBtn.TextTrimming = StringTrimming.Word;
			this.addTextBtn.TextUseParentText = false;
			this.addTextBtn.Trimming = StringTrimming.Word;
			this.addTextBtn.UseVisualStyleBackColor = true;
			this.addTextBtn.Click += new EventHandler(this.addTextBtn_Click);
			// 
			// changeLayoutLbl
			// 
			this.changeLayoutLbl.DatabaseKey = "FormBorderComposition.ChangeInput";
			this.changeLayoutLbl.Font = new Font("Arial", 10f);
			this.changeLayoutLbl.FontCategory = TextCategory.ButtonLabel;
			this.changeLayoutLbl.ForeColor = Color.White;
			this.changeLayoutLbl.IdentifierForControl = null;
			this.changeLayoutLbl.Location = new System.Drawing.Point(747, 437);
			this.changeLayoutLbl.Name = "changeLayoutLbl";
			this.changeLayoutLbl.Size = new System.Drawing.Size(144, 43);
			this.changeLayoutLbl.StaticContentControl = true;
			this.changeLayoutLbl.TabIndex = 87;
			this.changeLayoutLbl.Text = "changeLayoutLbl";
			this.changeLayoutLbl.TextAlign = ContentAlignment.TopCenter;
			this.changeLayoutLbl.TextAlignLocked = false;
			this.changeLayoutLbl.TextColorKey = null;
			this.changeLayoutLbl.TextDatabaseKey = "FormBorderComposition.ChangeInput";
			this.changeLayoutLbl.TextFontCategory = TextCategory.ButtonLabel;
			this.changeLayoutLbl.TextMargin = 0;
			this.changeLayoutLbl.TextOpacity = 255;
			this.changeLayoutLbl.TextTrimming = StringTrimming.Word;
			this.changeLayoutLbl.TextUseParentText = true;
			this.changeLayoutLbl.Trimming = StringTrimming.Word;
			// 
			// changeLayoutBtn
			// 
			this.changeLayoutBtn.DatabaseKey = "Common.ChangeLocation";
			this.changeLayoutBtn.FontCategory = TextCategory.Default;
			this.changeLayoutBtn.Hilighted = false;
			this.changeLayoutBtn.IdentifierForControl = null;
			this.changeLayoutBtn.Location = new System.Drawing.Point(779, 355);
			this.changeLayoutBtn.Name = "changeLayoutBtn";
			this.changeLayoutBtn.SecureLogging = false;
			this.changeLayoutBtn.Size = new System.Drawing.Size(79, 79);
			this.changeLayoutBtn.StaticContentControl = true;
			this.changeLayoutBtn.TabIndex = 86;
			this.changeLayoutBtn.Text = "changeLayoutBtn";
			this.changeLayoutBtn.TextAlignLocked = false;
			this.changeLayoutBtn.TextColorKey = null;
			this.changeLayoutBtn.TextDatabaseKey = null;
			this.changeLayoutBtn.TextFontCategory = TextCategory.Default;
			this.changeLayoutBtn.TextMargin = 0;
			this.changeLayoutBtn.TextOpacity = 255;
			this.changeLayoutBtn.TextTrimming = StringTrimming.Word;
			this.changeLayoutBtn.TextUseParentText = false;
			this.changeLayoutBtn.Trimming = StringTrimming.Word;
			this.changeLayoutBtn.UseVisualStyleBackColor = true;
			this.changeLayoutBtn.Click += new EventHandler(this.changeLayoutBtn_Click);
			// 
			// shuffleLbl
			// 
			this.shuffleLbl.DatabaseKey = "FormComboLayout.Rotate";
			this.shuffleLbl.Font = new Font("Arial", 10f);
			this.shuffleLbl.FontCategory = TextCategory.ButtonLabel;
			this.shuffleLbl.ForeColor = Color.White;
			this.shuffleLbl.IdentifierForControl = null;
			this.shuffleLbl.Location = new System.Drawing.Point(747, 309);
			this.shuffleLbl.Name = "shuffleLbl";
			this.shuffleLbl.Size = new System.Drawing.Size(144, 43);
			this.shuffleLbl.StaticContentControl = true;
			this.shuffleLbl.TabIndex = 85;
			this.shuffleLbl.Text = "shuffleLbl";
			this.shuffleLbl.TextAlign = ContentAlignment.TopCenter;
			this.shuffleLbl.TextAlignLocked = false;
			this.shuffleLbl.TextColorKey = null;
			this.shuffleLbl.TextDatabaseKey = "FormComboLayout.Rotate";
			this.shuffleLbl.TextFontCategory = TextCategory.ButtonLabel;
			this.shuffleLbl.TextMargin = 0;
			this.shuffleLbl.TextOpacity = 255;
			this.shuffleLbl.TextTrimming = StringTrimming.Word;
			this.shuffleLbl.TextUseParentText = true;
			this.shuffleLbl.Trimming = StringTrimming.Word;
			// 
			// rotateBtn
			// 
			this.rotateBtn.DatabaseKey = "Edit.Rotate";
			this.rotateBtn.FontCategory = TextCategory.Default;
			this.rotateBtn.Hilighted = false;
			this.rotateBtn.IdentifierForControl = null;
			this.rotateBtn.Location = new System.Drawing.Point(779, 227);
			this.rotateBtn.Name = "rotateBtn";
			this.rotateBtn.SecureLogging = false;
			this.rotateBtn.Size = new System.Drawing.Size(79, 79);
			this.rotateBtn.StaticContentControl = true;
			this.rotateBtn.TabIndex = 84;
			this.rotateBtn.Text = "rotateBtn";
			this.rotateBtn.TextAlignLocked = false;
			this.rotateBtn.TextColorKey = null;
			this.rotateBtn.TextDatabaseKey = null;
			this.rotateBtn.TextFontCategory = TextCategory.Default;
			this.rotateBtn.TextMargin = 0;
			this.rotateBtn.TextOpacity = 255;
			this.rotateBtn.TextTrimming = StringTrimming.Word;
			this.rotateBtn.TextUseParentText = false;
			this.rotateBtn.Trimming = StringTrimming.Word;
			this.rotateBtn.UseVisualStyleBackColor = true;
			this.rotateBtn.Click += new EventHandler(this.rotateBtn_Click);
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Common.LongButtonPlatform";
			this.imageBox1.Location = new System.Drawing.Point(704, 248);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(320, 520);
			this.imageBox1.TabIndex = 92;
			// 
			// nextThumbsBtn
			// 
			this.nextThumbsBtn.DatabaseKey = "Common.TallArrowNext";
			this.nextThumbsBtn.FontCategory = TextCategory.Default;
			this.nextThumbsBtn.Hilighted = false;
			this.nextThumbsBtn.IdentifierForControl = null;
			this.nextThumbsBtn.Location = new System.Drawing.Point(664, 647);
			this.nextThumbsBtn.Name = "nextThumbsBtn";
			this.nextThumbsBtn.SecureLogging = false;
			this.nextThumbsBtn.Size = new System.Drawing.Size(38, 64);
			this.nextThumbsBtn.StaticContentControl = true;
			this.nextThumbsBtn.TabIndex = 94;
			this.nextThumbsBtn.Text = "nextThumbsBtn";
			this.nextThumbsBtn.TextAlignLocked = false;
			this.nextThumbsBtn.TextColorKey = null;
			this.nextThumbsBtn.TextDatabaseKey = null;
			this.nextThumbsBtn.TextFontCategory = TextCategory.Default;
			this.nextThumbsBtn.TextMargin = 0;
			this.nextThumbsBtn.TextOpacity = 255;
			this.nextThumbsBtn.TextTrimming = StringTrimming.Word;
			this.nextThumbsBtn.TextUseParentText = false;
			this.nextThumbsBtn.Trimming = StringTrimming.Word;
			this.nextThumbsBtn.UseVisualStyleBackColor = true;
			this.nextThumbsBtn.Visible = false;
			this.nextThumbsBtn.Click += new EventHandler(this.nextThumbsBtn_Click);
			// 
			// previousThumbsBtn
			// 
			this.previousThumbsBtn.DatabaseKey = "Common.TallArrowPrevious";
			this.previousThumbsBtn.FontCategory = TextCategory.Default;
			this.previousThumbsBtn.Hilighted = false;
			this.previousThumbsBtn.IdentifierForControl = null;
			this.previousThumbsBtn.Location = new System.Drawing.Point(10, 647);
			this.previousThumbsBtn.Name = "previousThumbsBtn";
			this.previousThumbsBtn.SecureLogging = false;
			this.previousThumbsBtn.Size = new System.Drawing.Size(38, 64);
			this.previousThumbsBtn.StaticContentControl = true;
			this.previousThumbsBtn.TabIndex = 93;
			this.previousThumbsBtn.Text = "previousThumbsBtn";
			this.previousThumbsBtn.TextAlignLocked = false;
			this.previousThumbsBtn.TextColorKey = null;
			this.previousThumbsBtn.TextDatabaseKey = null;
			this.previousThumbsBtn.TextFontCategory = TextCategory.Default;
			this.previousThumbsBtn.TextMargin = 0;
			this.previousThumbsBtn.TextOpacity = 255;
			this.previousThumbsBtn.TextTrimming = StringTrimming.Word;
			this.previousThumbsBtn.TextUseParentText = false;
			this.previousThumbsBtn.Trimming = StringTrimming.Word;
			this.previousThumbsBtn.UseVisualStyleBackColor = true;
			this.previousThumbsBtn.Visible = false;
			this.previousThumbsBtn.Click += new EventHandler(this.previousThumbsBtn_Click);
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "Common.Sort";
			this.transparentLabel1.Font = new Font("Arial", 10f);
			this.transparentLabel1.FontCategory = TextCategory.ButtonLabel;
			this.transparentLabel1.ForeColor = Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.Location = new System.Drawing.Point(747, 565);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(144, 43);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 96;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = ContentAlignment.TopCenter;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "Common.Sort";
			this.transparentLabel1.TextFontCategory = TextCategory.ButtonLabel;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = StringTrimming.Word;
			this.transparentLabel1.Visible = false;
			// 
			// FormRuckZuckCoverPageComposition
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.nextThumbsBtn);
			this.Controls.Add(this.previousThumbsBtn);
			this.Controls.Add(this.editPictureLbl);
			this.Controls.Add(this.editPictureBtn);
			this.Controls.Add(this.addTextLbl);
			this.Controls.Add(this.addTextBtn);
			this.Controls.Add(this.changeLayoutLbl);
			this.Controls.Add(this.changeLayoutBtn);
			this.Controls.Add(this.shuffleLbl);
			this.Controls.Add(this.rotateBtn);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.bookNameSize);
			this.Controls.Add(this.titlePageLbl);
			this.Controls.Add(this.smoothScrollBox1);
			this.Controls.Add(this.pagePreviewComposition);
			this.MessageTextKey = "FormRuckZuckCoverPageComposition.Message";
			this.Name = "FormRuckZuckCoverPageComposition";
			this.ShowInTaskbar = false;
			this.Text = "FormRuckZuckCoverPageComposition";
			this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
			this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
			this.Controls.SetChildIndex(this.titlePageLbl, 0);
			this.Controls.SetChildIndex(this.bookNameSize, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.rotateBtn, 0);
			this.Controls.SetChildIndex(this.shuffleLbl, 0);
			this.Controls.SetChildIndex(this.changeLayoutBtn, 0);
			this.Controls.SetChildIndex(this.changeLayoutLbl, 0);
			this.Controls.SetChildIndex(this.addTextBtn, 0);
			this.Controls.SetChildIndex(this.addTextLbl, 0);
			this.Controls.SetChildIndex(this.editPictureBtn, 0);
			this.Controls.SetChildIndex(this.editPictureLbl, 0);
			this.Controls.SetChildIndex(this.previousThumbsBtn, 0);
			this.Controls.SetChildIndex(this.nextThumbsBtn, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// May be raised off the UI thread; it is marshaled with BeginInvoke only while the form is
		/// active, and dropped otherwise.
		/// </summary>
		void MyController_PageLayoutComplete()
		{
			if (this.InvokeRequired)
			{
				//thread exception, do not call begin invoke on a handle we don't have
				if (!this.IsActiveForm)
					return;
				// We're about to call Invoke...
				BeginInvoke(new PageLayoutCompleteHandler(DoLayoutComplete));
				return;
			}
			DoLayoutComplete();
		}

		/// <summary>
		/// Requests the preview image only when the form is active and no media-removed dialog is
		/// showing; the image then comes back through PreviewPageReady.
		/// </summary>
		private void DoLayoutComplete()
		{
			if (this.IsActiveForm && !MediaRemovedDialogUp)
			{
				MyController.GetPreviewPage(_currentPreviewPage);
				UpdatePageScrollingButtons();
			}
		}

		/// <summary>
		/// Shows a modal two-button alert and returns true only when button index 0 is pressed; the
		/// box is disposed before returning.
		/// </summary>
		protected bool ShowDiscardChangesWarning()
		{
			KioskMessageBox discardYesNo = new KioskMessageBox();
			discardYesNo.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
			discardYesNo.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
			discardYesNo.AutoDismissButtonIndex = 0;
			discardYesNo.AutoDismissSeconds = 0;
			discardYesNo.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
			discardYesNo.BackgroundDatabaseKey = "Dialog.Background.Alert";
			discardYesNo.Owner = this;
			discardYesNo.ShowDialog();
			int buttonressed = discardYesNo.ButtonPressed;
			discardYesNo.Dispose();
			discardYesNo = null;
			return (buttonressed == 0);
		}

		/// <summary>
		/// LeavingForm runs first so the composite is committed and the panels are closed before
		/// the controller moves on.
		/// </summary>
		public override void HandleAction()
		{
			if (!FormActive)
				return;
			LeavingForm();
			MyController.HandleAction();
		}

		/// <summary>
		/// Static, so one lock is shared by every instance of this form; it keeps editor commits
		/// and preview rebuilds from overlapping.
		/// </summary>
		private static Object _renderLock = new Object();

		/// <summary>
		/// Marks the form inactive first, so previews or events that arrive while leaving return
		/// early instead of touching the editor being committed.
		/// </summary>
		private void LeavingForm()
		{
			//do this before anything else
			FormActive = false;

			if (Editor != null)
			{
				bool mustUnlockR = false;
				//do not cause a render while we are disposing this editor -- it leaves objects that will become disposed
				//or already are still trying to do operations on them.
				try
				{
					// This Monitor.Enter overload sets the flag only once the lock is taken, so
					// the finally block releases it only when it was actually acquired.
					Monitor.Enter(_renderLock,ref mustUnlockR);
					// Writes the form's copy of the layered composite into the product's editor,
					// and EndEdit(true) commits it.
					LayeredCompositeHelper layeredCompositeHelper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
					layeredCompositeHelper.LayeredComposite = LayeredComposite;
					Editor.EndEdit(true);                   // commit changes
				}
				finally
				{
					if (mustUnlockR)
						Monitor.Exit(_renderLock);
				}
			}
			DisposeEditPanels();
			pagePreviewComposition.Visible = false;
		}

		/// <summary>
		/// Hides the edit panel without disposing it and stops the media check before the
		/// controller goes back.
		/// </summary>
		public override void HandlePrevious()
		{
			if (!FormActive)
				return;
			_applyBackground = true;
			StopCheckingForMediaGone();
			if (_editPicturePanel != null)
			{
				_editPicturePanel.Hide();
			}

			MyController.HandlePrevious();
		}

		/// <summary>
		/// Returns false while inactive, true without asking when ForceStartOver is set, and
		/// otherwise lets the base decide; only an accepted start over hides the panel and re-arms
		/// the background.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			Boolean startingOver = false;

			if (!FormActive)
				return false;

			if (ForceStartOver)
				return true;

			startingOver = base.VerifyStartOver();
			if (startingOver)
			{
				if (_editPicturePanel != null)
				{
					_editPicturePanel.Hide();

				}
				_applyBackground = true;
			}
			return startingOver;
		}

		public override void HandleTimeout()
		{
			base.HandleTimeout();
		}

		/// <summary>
		/// Same marshaling rule as layout completion: off-thread previews reach the UI thread only
		/// while the form is active.
		/// </summary>
		void MyController_PreviewPageReady(int pageIndex, Image img)
		{
			if (this.InvokeRequired)
			{
				//thread exception, do not call begin invoke on a handle we don't have
				if (!this.IsActiveForm)
					return;
				// We're about to call Invoke...
				BeginInvoke(new PreviewPageReadyHandler(DoPreviewPageReady), new object[] { pageIndex, img });
				return;
			}
			DoPreviewPageReady(pageIndex, img);
		}

		/// <summary>
		/// Rebuilds the preview for page 0: it clears the layers, reloads the editor and composite
		/// from the controller, adds or refreshes the border image layer, then puts the text layer
		/// back. Any exception is logged in the catch at the bottom and the method returns.
		/// </summary>
		private void DoPreviewPageReady(int pageIndex, Image img)
		{
			try
			{
				if (!FormActive)
					return;
				// Only page 0 is displayed, but the flag reset and button updates below still run
				// for any page index.
				if (pageIndex == _currentPreviewPage)
				{

					bool mustUnlockR = false;
					//do not cause a render while we are disposing this editor -- it leaves objects that will become disposed
					//or already are still trying to do operations on them.
					try
					{
						Monitor.Enter(_renderLock, ref mustUnlockR);
						// Only allow changes to be pushed for this page.

						// remove any existing layers (see: editors).
						pagePreviewComposition.SuspendVisualSynchronization();

						// If we have a text layer, it's sitting on top of either the last image we added or the page1.bepx.  
						// Remove the text in order to remove the last image, otherwise just keep the text and add the new image underneath.
						int existingTextLayerIndex = pagePreviewComposition.GetLayerIndex("text");
						if (existingTextLayerIndex >= 0)
						{
							pagePreviewComposition.RemoveLayer(existingTextLayerIndex, true, true, false);

						}
						// Removes all remaining layers so the page is built again from scratch.
						pagePreviewComposition.RemoveAllLayers(false);

						pagePreviewComposition.ForeColor = pagePreviewComposition.BackColor;

						//assign the bordercomposition editor
						Editor = MyController.CurrentProductInfo as IEditImage;
						LayeredCompositeHelper layeredCompositeHelper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
						// LayeredComposite becomes null when BeginEdit does not return a
						// LayeredCompositeHelper.
						LayeredComposite = (layeredCompositeHelper != null)
							? layeredCompositeHelper.LayeredComposite
							: null;

						Editor.EndEdit(true);

						Image existingPage = null;

						Image image = img;
						RectangleF activeContentRoi = MyController.ActiveImageROI;

						// The cover has a single image hole: only hole 0 and its angle are passed
						// to the border layer.
						List<RectangleF> holes = new List<RectangleF>();
						holes.Add(MyController.GetImageHole(0));
						List<double> holeAngles = new List<double>();
						holeAngles.Add(MyController.GetImageHoleAngle(0));
						existingPage = MyController.GetImageInCover();

						// The border layer is added when the editor holds no layers, and its
						// returned index becomes the selected image layer with content hole 0
						// selected.
						if (pagePreviewComposition.LayerCount == 0)
						{
							_currentSelectedImageLayer = pagePreviewComposition.AddBorderLayer(
								image,
								holes.ToArray(),
								holeAngles.ToArray(),
								LayeredComposite.Background,

								0,
								existingPage,
								activeContentRoi
								);

							pagePreviewComposition.SelectLayerContentHole(_currentSelectedImageLayer, 0);

						}

						// Refreshes the picture, the existing page and the content ROI every time,
						// then locks the layer to PreservePrimaryLayerSize scaling.
						pagePreviewComposition.SetLayerImageAndContent(_currentSelectedImageLayer, img, true, existingPage, true, activeContentRoi);
						pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
						pagePreviewComposition.SetLayerScaleApplicationMode(_currentSelectedImageLayer, ScaleApplicationMode.PreservePrimaryLayerSize);
						// Switch off bounds hilight.
						pagePreviewComposition.DisableLayerBoundsHilight(_currentSelectedImageLayer);

						// Add the text back in.

						Image textImage = MyController.GetPageTextImage(pageIndex, Math.Max(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height));
						if (textImage != null)
						{
							// Named "text" so GetLayerIndex can find it later; it is fixed in
							// place so the customer cannot select, move, rotate or resize it.
							pagePreviewComposition.AddLayer(textImage,
								 "text",
								 0.0, 0.0,
								 1.0, 0.0,
								 2,
								 Selectability.Unselectable,
								 Rotatability.Unrotatable,
								 Movability.Unmovable,
								 Sizeability.Unsizeable
								 );
						}

						pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.DependsOnUserInput;
						pagePreviewComposition.ResumeVisualSynchronization();
						if (!pagePreviewComposition.Visible)
							pagePreviewComposition.Show();
					}
					finally
					{
						if (mustUnlockR)
							Monitor.Exit(_renderLock);
					}
				}
				// Clearing the flag here re-enables taps, drags and buttons once any preview has
				// arrived.
				addingPicture = false;
				if (_editPicturePanel != null)
					_editPicturePanel.UpdateButtons();
				SetupButtons();
			}
			catch (Exception ex)
			{
				_logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + ex.ToString());
			}

		}

		/// <summary>
		/// Looks up the metric or English text key for the book name and shows that text in the
		/// header label.
		/// </summary>
		protected void setNameSizeLabel()
		{

			String templateKey = _media.GetMetricOrEnglishKey(MyController.PhotoBookName);
			bookNameSize.Text = _media.GetTextString(templateKey);
		}

		/// <summary>
		/// Entry sequence: mark active, let the controller enter, apply the background once, show
		/// the wait box, subscribe to events, lay out pages, build thumbnails and buttons, then
		/// restore an open edit panel.
		/// </summary>
		public override void KioskViewActivated()
		{
			FormActive = true;
			ForceStartOver = false;
			MyController.EnteringForm();

			if (_applyBackground)
			{
				MyController.ApplyGraphicBackground();
				_applyBackground = false;
			}

			showPleaseWait();

			// Removing before adding keeps a handler from an earlier activation from being added a
			// second time.
			MyController.PageLayoutComplete -= new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			MyController.PageLayoutComplete += new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			string[] replacementStrings = { "" };

			base.MessageText = MediaSupport.Instance.GetTextStringSubst("FormRuckZuckCoverPageComposition.Message", replacementStrings);
			base.MessageTextKey = "";


			base.Interval = 3000;
			StartCheckingForMediaGone();


			MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
			MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);
			// Starts the layout whose completion event leads to the preview request and then the
			// preview rebuild.
			MyController.LayoutPages();
			SetupThumbnails();
			SetupButtons();
			UpdatePageScrollingButtons();

			// Lets the customer resize and move layers; this is switched to NoEdits while the edit
			// panel is up.
			pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.LayerResize;
			try
			{
				Image zoomCornerButtonGraphic = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Normal);
				pagePreviewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.TopRight, zoomCornerButtonGraphic);
			}
			catch (Exception)
			{
				//meh.
			}

			// Re-shows an edit panel that was open when the form was left and was not closed by
			// the customer.
			if (!editPanelClosed && _editPicturePanel != null)
			{
				// Stop being able to twist layers around while the edit panel is up.
				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.NoEdits;

				pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
				_editPicturePanel.Owner = this;
				_editPicturePanel.Show();
			}

			setNameSizeLabel();
			addingPicture = false;

			this.PlayAudio();

			// A fully transparent colour (alpha 0), so the selected layer's hilight is not
			// visible.
			pagePreviewComposition.HilightColor = Color.FromArgb(0, 0, 0, 0);
			hidePleaseWait();

		}



#region IKioskViewBinder

		/// <summary>
		/// Marks the form inactive so late callbacks return early, and stops the media check.
		/// </summary>
		public virtual void KioskViewRemoved()
		{
			FormActive = false;
			StopCheckingForMediaGone();
		}
		#endregion
		protected void showPleaseWait()
		{
			if (this.pleaseWaitBox != null)
			{
				this.pleaseWaitBox.BringToFront();
				this.pleaseWaitBox.Visible = true;
				this.pleaseWaitBox.Update();
			}
		}

		/// <summary>
		/// Creates the wait box once, shown but hidden and sent to back, so showPleaseWait and
		/// hidePleaseWait only toggle its visibility and z-order.
		/// </summary>
		protected void InitPleaseWait()
		{
			this.pleaseWaitBox = new KioskMessageBox();
			this.pleaseWaitBox.TextColor = Color.White;
			this.pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
			this.pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			this.pleaseWaitBox.SendToBack();
			this.pleaseWaitBox.Visible = false;
			this.pleaseWaitBox.Show();
			this.pleaseWaitBox.Update();
		}

		/// <summary>
		/// Also re-enables the form, but only when the wait box exists.
		/// </summary>
		protected void hidePleaseWait()
		{
			if (this.pleaseWaitBox != null)
			{
				this.pleaseWaitBox.SendToBack();
				this.pleaseWaitBox.Visible = false;
				this.Enabled = true;
			}
		}

		#region IProvideIRenderables2 Members

		#region IKioskActionSettings Members

		/// <summary>Set this to false if a LayeredComposite form will have an
		/// Action button.  If false, all actions must be acted on with commit().</summary>
		public bool ActionVisible
		{
			get { return true; }
		}

		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}
		public string ActionTextKey
		{
			get { return "Common.Continue"; }
		}
		#endregion


		/// <summary>
		/// The scroller hands back cells it no longer needs; each is disposed here.
		/// </summary>
		public void DoneWithControl(Control control, int controlnum)
		{
			control.Dispose();
		}

		/// <summary>
		/// Builds the thumbnail cell for one product item: Name uses the zero-based index, ImageID
		/// is the one-based string and Tag holds the zero-based int. For controlnum 2 that gives
		/// "imageCell2", ImageID "3" and Tag 2. The cell is also stored in _TNScrollImageCells.
		/// </summary>
		public Control GetControl(int controlnum)
		{
			TNScrollImageCell tnscroll = new TNScrollImageCell();
			tnscroll.Name = string.Format("imageCell{0}", controlnum);
			tnscroll.Size = new System.Drawing.Size(130, 148);
			tnscroll.Filename = MyController.CurrentProductItems[controlnum].InputSource.Source.OriginalFileName;
			tnscroll.ImageID = string.Format("{0}", controlnum + 1);
			tnscroll.ImageCellTouched += new EventHandler(_TNScrollImageCell_ImageCellTouched);
			tnscroll.MouseDown += new MouseEventHandler(_TNScrollImageCell_MouseDown);
			tnscroll.Tag = controlnum;
			_TNScrollImageCells[controlnum] = tnscroll;
			return tnscroll;
		}

		/// <summary>
		/// Starts a drag with a half-transparent copy of the thumbnail, provided the cell has a
		/// picture and no picture is being added.
		/// </summary>
		private void _TNScrollImageCell_MouseDown(object sender, MouseEventArgs e)
		{
			if (!((TNScrollImageCell)sender).Selectable)
				return;
			if (addingPicture)
				return;
			_dragWindow = new DragWindow();
			_dragWindow.Opacity = .50;
			_dragWindow.Image = ((TNScrollImageCell)sender).Picture;
			Point p = new Point();
			// Reads the cursor in screen coordinates so the window can be centred on it: a
			// 130-pixel-wide image with the cursor at x 500 gives a left edge of 435.
			GetCursorPos(ref p);
			_dragWindow.Location = new Point(p.X - _dragWindow.Image.Width / 2, p.Y - _dragWindow.Image.Height / 2);
			// The cell's zero-based index travels with the drag window so WasLetGo knows which
			// picture was dropped.
			_dragWindow.Tag = ((TNScrollImageCell)sender).Tag;
			_dragWindow.TopMost = true;
			_dragWindow.Show();
			_dragWindow.Width = _dragWindow.Image.Width;
			_dragWindow.Height = _dragWindow.Image.Height;
			_dragWindow.BringToFront();
			_dragWindow.StartDragging(this);
		}

		/// <summary>
		/// Used during disposal; it freezes drawing and drops every layer and does nothing when the
		/// editor is already null.
		/// </summary>
		public void suspendRendering()
		{
			if (pagePreviewComposition != null)
			{
				pagePreviewComposition.SuspendVisualSynchronization();
				pagePreviewComposition.RemoveAllLayers(false);
			}
		}

		/// <summary>
		/// Restore rendering on the ImaCompositionEditor.
		/// </summary>
		public void resumeRendering()
		{
			pagePreviewComposition.ResumeVisualSynchronization();
			if (!pagePreviewComposition.Visible)
				pagePreviewComposition.Show();
		}

		/// <summary>
		/// A tap puts that thumbnail's picture on the page: it sets addingPicture, tells the
		/// controller and lays out again, and the next preview shows the result.
		/// </summary>
		public void _TNScrollImageCell_ImageCellTouched(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!((TNScrollImageCell)sender).Selectable)
				return;
			if (addingPicture)
				return;
			//disable page nav buttons
			addingPicture = true;
			// Turns the one-based ImageID back into the zero-based index, for example "3" becomes
			// 2.
			int controlnum = int.Parse(((TNScrollImageCell)sender).ImageID) - 1;
			MyController.PutPictureOnPage(controlnum);
			MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
			MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);
			MyController.LayoutPages();

		}

		/// <summary>basically just sets the image to the control.</summary>
		public void ImageReady(Image img, Control control, int controlnum, int imagenum)
		{
			if (this.InvokeRequired)
			{
				if (!this.IsActiveForm)
					return;
				BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
				return;
			}
			try
			{
				TNScrollImageCell tnCell = control as TNScrollImageCell;
				if (tnCell != null)
				{
					tnCell.Picture = img;
				}
				tnCell.Selectable = (img != null);
			}
			catch (Exception ex)
			{
				_logger.LogErr("Image Ready threw an error. " + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Each thumbnail renders its own product item, indexed by the cell's zero-based number.
		/// </summary>
		public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
		{
			return MyController.CurrentProductItems[controlnum].RenderProductItem();
		}

		/// <summary>
		/// Matches the cell height of 148 set in GetControl.
		/// </summary>
		public int MaxDimension(Control control, int controlnum, int imagenum)
		{
			return 148;
		}

		public int NumberofRenders(Control control, int controlnum)
		{
			return 1;
		}
		#endregion

		#region Edit picture related
		/// <summary>
		/// Opens a fresh edit panel with the tool tags that anyButtonClick handles; any old panel
		/// is disposed first, and editing the layers with the mouse is blocked while the panel is
		/// up.
		/// </summary>
		private void editPictureBtn_Click(object sender, System.EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				ArrayList validTools = new ArrayList();
				string[] buttonTags = {"ZoomIn", "ZoomOut", "Rotate", "Enhancement", "ZoomCropEditButton","RetouchEditButton",
			  "PetEyeEditButton", "RedEyeEditButton", "SepiaEditButton", "BritContEditButton",
			  "VibrancyEditButton", "ColorAdjustEditButton"};
				for (int i = 0; i < buttonTags.Length; i++)
				{
					validTools.Add(buttonTags[i]);
				}
				DisposeEditPanels();
				_editPicturePanel = new FormEditPicturePanel(this, validTools);
				editPanelClosed = false;

				// Stop being able to twist layers around while the edit panel is up.
				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.NoEdits;


				_editPicturePanel.Owner = this;
				_editPicturePanel.Show();
			}
		}

		/// <summary>
		/// Hides the existing text layer for the Freeze snapshot, so the controller gets the page
		/// without its current text, then shows it again.
		/// </summary>
		private void addTextBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				pagePreviewComposition.SuspendVisualSynchronization();
				int existingTextLayerIndex = pagePreviewComposition.GetLayerIndex("text");
				if (existingTextLayerIndex >= 0)
				{
					pagePreviewComposition.SetLayerVisibility(existingTextLayerIndex, false);
				}
				pagePreviewComposition.ResumeVisualSynchronization();
				Image renderedPage = pagePreviewComposition.Freeze();
				if (existingTextLayerIndex >= 0)
				{
					pagePreviewComposition.SetLayerVisibility(existingTextLayerIndex, true);
				}
				MyController.AddPageTextButtonClicked(_currentPreviewPage, renderedPage);
			}
		}

		/// <summary>
		/// Rotates the picture in the product data and rotates the selected layer's content by the
		/// same step, so the preview matches without a rebuild.
		/// </summary>
		private void rotateBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				MyController.RotatePicture(_currentPreviewPage);
				pagePreviewComposition.RotateFlipLayerContentImage(pagePreviewComposition.SelectedLayerIndex, System.Drawing.RotateFlipType.Rotate270FlipNone);
			}
		}

		private void changeLayoutBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				MyController.ChangeInput();
			}
		}

		/// <summary>
		/// Handles edit-panel buttons by tag; unknown tags are ignored. The moves shift the content
		/// ROI by ZoomFactor - 1 in normalized units, so 0.05 with the designer factor 1.05. The
		/// picture-edit tools close the panel before the controller opens the tool.
		/// </summary>
		public void anyButtonClick(string buttonTag)
		{
			if (!FormActive)
				return;
			switch (buttonTag)
			{
				case "moveUp":
					int handle2;
					RectangleF imageHole;

					handle2 = 0;
					// handle2 receives the image item index from the editor; it is not used
					// further here.
					imageHole = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref handle2);
					// Moving up adds the step to Y and clamps so the ROI stays inside 0..1: with Y
					// 0.9 and height 0.2, Y becomes 0.95, and 1.15 > 1 pulls it back to 0.8.
					imageHole.Y += pagePreviewComposition.ZoomFactor - 1;
					if (imageHole.Y + imageHole.Height > 1.0)
					{
						imageHole.Y = 1.0f - imageHole.Height;
					}

					pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imageHole);
					// Reports a ContentPanned change directly so the new ROI is stored in the
					// product item, just as after a pan with the mouse.
					pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, LayeredComposite, ImaCompositionEditor.LayerChangeMode.ContentPanned, imageHole.X, imageHole.Y);
					break;

				case "moveDown":
					handle2 = 0;
					imageHole = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref handle2);
					imageHole.Y -= pagePreviewComposition.ZoomFactor - 1;
					if (imageHole.Y < 0)
					{
						imageHole.Y = 0.0f;
					}
					pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imageHole);
					pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, LayeredComposite, ImaCompositionEditor.LayerChangeMode.ContentPanned, imageHole.X, imageHole.Y);
					break;

				case "moveLeft":
					handle2 = 0;
					imageHole = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref handle2);
					imageHole.X += pagePreviewComposition.ZoomFactor - 1;
					if (imageHole.X + imageHole.Width > 1.0)
					{
						imageHole.X = 1.0f - imageHole.Width;
					}


					pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imageHole);
					pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, LayeredComposite, ImaCompositionEditor.LayerChangeMode.ContentPanned, imageHole.X, imageHole.Y);
					break;

				case "moveRight":
					handle2 = 0;
					imageHole = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref handle2);
					imageHole.X -= pagePreviewComposition.ZoomFactor - 1;
					if (imageHole.X < 0)
					{
						imageHole.X = 0.0f;
					}
					pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imageHole);
					pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, LayeredComposite, ImaCompositionEditor.LayerChangeMode.ContentPanned, imageHole.X, imageHole.Y);
					break;

				// Zooming acts on _currentSelectedImageLayer, while the move cases act on the
				// editor's SelectedLayerIndex.
				case "ZoomIn":
					pagePreviewComposition.ZoomLayerContentIn(_currentSelectedImageLayer);
					break;

				case "ZoomOut":
					pagePreviewComposition.ZoomLayerContentOut(_currentSelectedImageLayer);
					break;

				case "Enhancement":
					DisposeEditPanels();
					MyController.EnhancePictureEdit(_currentPreviewPage);
					break;

				case "RetouchEditButton":
					DisposeEditPanels();
					MyController.RetouchPictureEdit(_currentPreviewPage);
					break;

				case "PetEyeEditButton":
					DisposeEditPanels();
					MyController.PetEyePictureEdit(_currentPreviewPage);
					break;

				case "RedEyeEditButton":
					DisposeEditPanels();
					MyController.RedEyePictureEdit(_currentPreviewPage);
					break;

				case "BritContEditButton":
					DisposeEditPanels();
					MyController.BritContPictureEdit(_currentPreviewPage);
					break;

				case "SepiaEditButton":
					DisposeEditPanels();
					MyController.SepiaPictureEdit(_currentPreviewPage);
					break;

				case "ColorAdjustEditButton":
					DisposeEditPanels();
					MyController.ColorAdjustPictureEdit(_currentPreviewPage);
					break;
				case "VibrancyEditButton":
					DisposeEditPanels();
					MyController.ColorRestoreEdit(_currentPreviewPage);
					break;
				case "ZoomCropEditButton":
					DisposeEditPanels();
					MyController.ZoomCropPictureEdit(_currentPreviewPage);
					break;

				case "Rotate":
					MyController.RotatePicture(_currentPreviewPage);
					pagePreviewComposition.RotateFlipLayerContentImage(_currentSelectedImageLayer, System.Drawing.RotateFlipType.Rotate270FlipNone);

					break;
				default:
					//unhandled events fall through...
					break;
			}
		}

		/// <summary>
		/// The setter is empty; this getter also returns false when no layer is selected, and the
		/// other move flags just test their direction bit in CanPanLayerContentRoi.
		/// </summary>
		public bool moveDownEnabled
		{
			get
			{
				bool anyButtonEnabled = false;

				if (pagePreviewComposition.SelectedLayerIndex == -1)
				{
					return anyButtonEnabled;
				}

				ImaCompositionEditor.RoiPanDirection panDirection = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);

				anyButtonEnabled = (panDirection & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down;
				return anyButtonEnabled;
			}
			set { }
		}

		public bool moveLeftEnabled
		{
			get
			{
				ImaCompositionEditor.RoiPanDirection panDirection = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);

				bool anyButtonEnabled = (panDirection & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left;

				return anyButtonEnabled;
			}
			set { }
		}

		public bool moveRightEnabled
		{
			get
			{
				ImaCompositionEditor.RoiPanDirection panDirection = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);

				bool anyButtonEnabled = (panDirection & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right;

				return anyButtonEnabled;
			}
			set { }
		}

		public bool moveUpEnabled
		{
			get
			{
				ImaCompositionEditor.RoiPanDirection panDirection = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);

				bool anyButtonEnabled = (panDirection & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up;

				return anyButtonEnabled;
			}
			set { }
		}

		public bool zoomInEnabled
		{
			get { return pagePreviewComposition.CanZoomContentIn(_currentSelectedImageLayer); }
			set { }
		}

		public bool zoomOutEnabled
		{
			get { return pagePreviewComposition.CanZoomContentOut(_currentSelectedImageLayer); }
			set { }
		}
		#endregion

		#region IDragWindowTarget Members

		public bool editPanelClosed
		{
			get { return _isEditPanelClosed; }
			set { _isEditPanelClosed = value; }
		}
		public Point Position
		{
			set { this._dropPosition = value; }
		}

		/// <summary>
		/// A drop inside the preview adds the dragged picture; a drop back onto the same thumbnail
		/// it came from counts as a tap. Any error in the thumbnail hit test is ignored, and both
		/// the stored drag window and the passed one are always disposed.
		/// </summary>
		public void WasLetGo(DragWindow dw)
		{
			if (FormActive && !addingPicture)
			{
				if (pagePreviewComposition.Bounds.Contains(PointToClient(this._dropPosition)))
				{
					addingPicture = true;
					int controlnumber = int.Parse(this._dragWindow.Tag.ToString());
					MyController.PutPictureOnPage(controlnumber);
					MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
					MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);
					MyController.LayoutPages();
				}
				else
				{
					try
					{
						Point dp = smoothScrollBox1.PointToClient(this._dropPosition);
						Control c = smoothScrollBox1.GetControlAtPoint(dp);
						if (c != null && c is TNScrollImageCell)
						{
							// The cell's Tag holds its zero-based index; it must equal the index
							// carried by the drag window.
							int? controlnum = c.Tag as int?;
							if (controlnum.Value == int.Parse(((Control)dw).Tag.ToString()))
							{
								addingPicture = true;
								int icontrolnumber = int.Parse(((Control)dw).Tag.ToString());
								MyController.PutPictureOnPage(icontrolnumber);
								MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
								MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);
								MyController.LayoutPages();
							}
						}
					}
					catch (Exception)
					{
						//pssst...not here. no problem.
					}
				}
			}
			if (_dragWindow != null)
			{
				_dragWindow.Dispose();
				_dragWindow = null;
			}
			if (dw != null)
			{
				dw.Dispose();
				dw = null;
			}
		}

#endregion

		#region TextWizard packaging Members
		public ImageSize ImageSize(Control control, int controlnum, int imagenum)
		{
			return global::Velneto.RetailPlatform.Imaging.Common.ImageSize.ImageSizePreview;
		}

#endregion

		/// <summary>
		/// Null whenever the base Controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}

		private ImageButton nextThumbsBtn;
		private ImageButton previousThumbsBtn;


		/// <summary>
		/// Scrolls forward by ScrollingAmount and clamps to the last thumbnail: with top row 8,
		/// amount 4 and 10 thumbnails, 12 becomes 9.
		/// </summary>
		private void nextThumbsBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			int topRow = smoothScrollBox1.NumberOfTopRow;
			topRow += smoothScrollBox1.ScrollingAmount;
			if (topRow >= MyController.NumberOfThumbnails)
			{
				topRow = MyController.NumberOfThumbnails - 1;
			}
			smoothScrollBox1.ScrollUntilRowAtTop(topRow);
			UpdatePageScrollingButtons();
		}

		/// <summary>
		/// Scrolls back by ScrollingAmount and does not go below row 0.
		/// </summary>
		private void previousThumbsBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			int topRow = smoothScrollBox1.NumberOfTopRow;
			topRow -= smoothScrollBox1.ScrollingAmount;
			if (topRow < 0)
			{
				topRow = 0;
			}
			smoothScrollBox1.ScrollUntilRowAtTop(topRow);
			UpdatePageScrollingButtons();
		}

		/// <summary>
		/// Next stays enabled while top row plus amount is at most the count; with top 0, amount 4
		/// and 4 thumbnails it is still enabled.
		/// </summary>
		private void UpdatePageScrollingButtons()
		{
			previousThumbsBtn.Enabled = (smoothScrollBox1.NumberOfTopRow > 0);
			nextThumbsBtn.Enabled = (smoothScrollBox1.NumberOfTopRow + smoothScrollBox1.ScrollingAmount <= MyController.NumberOfThumbnails);
		}


		private void SetupButtons()
		{

			editPictureBtn.Enabled = true;
			rotateBtn.Enabled = true;
			addTextBtn.Enabled = true;

		}

		/// <summary>
		/// The array must exist before GetControl(0) fills its first slot; this form is passed as
		/// the control provider, so the scroller obtains the other cells through GetControl.
		/// Failures are logged and the scroller may stay empty.
		/// </summary>
		private void SetupThumbnails()
		{
			try
			{
				smoothScrollBox1.RemoveAllRows(true);
				_TNScrollImageCells = new TNScrollImageCell[MyController.NumberOfThumbnails];
				smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);

			}
			catch (Exception ex)
			{
				_logger.LogErr("Problem setting up the form's smooth scroller.", ex);
			}
		}

	

#region IKioskViewTransition3 Members

		/// <summary>
		/// Set on activation and cleared on leaving or removal; nearly every handler returns early
		/// while it is false.
		/// </summary>
		public bool FormActive { get; set; }

		public void KioskViewReActivated()
		{
		}

		/// <summary>
		/// Edit panels are disposed so they do not stay above other forms while this one is
		/// suspended.
		/// </summary>
		public void KioskViewSuspended()
		{
			_logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
			DisposeEditPanels();

		}
#endregion

		public bool rotateEnabled
		{
			get { return true;}
			set { }
		}
		/// <summary>
		/// After lost media comes back, this redoes the activation setup on a clean controller: it
		/// detaches handlers, clears the controller and the scroller's renders, then subscribes
		/// again, lays out, and rebuilds thumbnails, buttons and any open edit panel.
		/// </summary>
		protected override bool MediaRemovedRetry()
		{
			if (!FormActive)
				return false;
			//cleanup. we know we are in focus and not disposing when this happens.
			RemoveEventHandlers();

			//Now re-do what has already been done for us at least once before

			this.MyController.ClearOutEverything();
			this.smoothScrollBox1.FlushAllRenders();
			MyController.EnteringForm();
			MyController.PageLayoutComplete += new PageLayoutCompleteHandler(MyController_PageLayoutComplete);

			MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);
			MyController.LayoutPages();
			SetupThumbnails();
			SetupButtons();
			UpdatePageScrollingButtons();

			pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.LayerResize;

			try
			{
				Image zoomCornerButtonGraphic = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Normal);
				pagePreviewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.TopRight, zoomCornerButtonGraphic);
			}
			catch (Exception)
			{
				//meh.
			}

			if (!editPanelClosed && _editPicturePanel != null)
			{
				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.NoEdits;
				pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
				_editPicturePanel.Owner = this;
				_editPicturePanel.Show();
			}
			return true;
		}

		/// <summary>
		/// Used before re-subscribing in MediaRemovedRetry and on Dispose, so handlers do not pile
		/// up.
		/// </summary>
		private void RemoveEventHandlers()
		{
			MyController.PageLayoutComplete -= new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
		}

		public void editPanelClosedNamed(string tag)
		{
		}

		/// <summary>
		/// Selection changes update the tracked image layer; pans and zooms copy the layer's
		/// content ROI into the product item whose index the editor returns through imageItemIndex,
		/// but only when Editor is a ProductInfo.
		/// </summary>
		private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{

			switch (whatChanged)
			{
				case ImaCompositionEditor.LayerChangeMode.SelectionStatus:
					_currentSelectedImageLayer = pagePreviewComposition.SelectedLayerIndex;
					break;
				case ImaCompositionEditor.LayerChangeMode.ContentPanned:
				case ImaCompositionEditor.LayerChangeMode.ContentZoomed:
					if (Editor is ProductInfo)
					{
						int imageItemIndex = 0;
						{
							Roi newRoi = new Roi(pagePreviewComposition.GetLayerContentRoi(layerIndex, ref imageItemIndex));
							((IImageDataSupplier)((ProductInfo)Editor)[imageItemIndex]).RegionOfInterest = newRoi;
							if (_editPicturePanel != null)
							{
								_editPicturePanel.UpdateButtons();
							}
						}
					}
					break;
			}
		}
		

		void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
		{

		}

		/// <summary>
		/// Win32 call that fills the point with the cursor position in screen coordinates; the
		/// returned bool is not checked.
		/// </summary>
		[DllImport("user32.dll")]
		static extern bool GetCursorPos(ref Point lpPoint);

		private void smoothScrollBox1_ClickEvent(int rownum)
		{

		}

		private void pagePreviewComposition_Click(object sender, EventArgs e)
		{
		}
	}
}
