/*
 * Shows one automatically laid out collage page in a composition editor and lets the customer
 * resize, swap, relayout, edit and decorate its pictures. All page data goes through IController:
 * activation subscribes to three controller events and calls LayoutPages, progress events drive a
 * progress bar, layout completion requests the current preview page, and each PreviewPageReady
 * rebuilds every editor layer from a PageInfo. Most buttons call the controller, request the
 * preview page again and push UndoStackInfo entries that undoBtn_Click replays, while edits with
 * no undo entry empty the stack. Floating panels call back through the panel interfaces this form
 * implements, and DisposeEditPanels saves which panels were open in the controller so
 * ShowAnyPanels can reopen them after the next layout. Controller events are marshalled to the UI
 * thread with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Lets the customer edit an automatically laid out collage page.
	/// </summary>
	public class FormAutoCollageComposition : KpkFormBase,
		IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings,
       	IDragWindowTarget,
		IEditPicturePanel, IEffectsPanel, IEditPagePanel, IChangeBackgroundPanel, IMorePicturesPanel
	{
		/// <summary>
		/// Static, so one lock is shared by every instance of this form and layer rebuilds from any
		/// of them never overlap.
		/// </summary>
		private static object _renderLock = new object();
		/// <summary>
		/// Index of the selected editor layer. The code treats layer 0 as the background and 1 as
		/// the first picture, so 1 is the default and the value every reset goes back to.
		/// </summary>
		private int _selectedLayerIndex = 1;
		/// <summary>
		/// Page whose layers are shown; DoPreviewPageReady ignores pages with any other index, and
		/// every controller call in this form passes this value.
		/// </summary>
		private int _currentPreviewPage;
		/// <summary>
		/// Kept for the IEffectsPanel ApplyToPage property; nothing else in this form reads it.
		/// </summary>
		private bool _applyEffectsToPage = true;
		private bool _applyEffectsToBook = false;
		/// <summary>
		/// Cleared while a rotate request is in flight and set again when the next preview page has
		/// been built, so the edit panel can read it through rotateEnabled.
		/// </summary>
		private bool _rotateEnabled = true;
		/// <summary>
		/// PictureInfo of the selected layer, taken from the layer tag; null until a selection
		/// event, and dragging in MouseDown needs it to be set.
		/// </summary>
		private PictureInfo _selectedPictureInfo;
		/// <summary>
		/// Outlives layer rebuilds, so after RemoveAllLayers the layer whose picture has the same
		/// ItemID can be selected again.
		/// </summary>
		private ProductItemIdentifier _selectedProductItemID;
        private DragWindow _dragWindow;
		/// <summary>
		/// Last pointer position reported by the drag window through Position, in screen
		/// coordinates; reset to (0,0) after each drop.
		/// </summary>
		private Point _dropPosition = new Point(0, 0);
		private FormEditPicturePanel _editPanel;
		private FormEffectsPanel _effectsPanel;
		private FormEditPagePanel _editPagePanel = null;
		private FormChangeBackgroundPanel _changeBackgroundPanel;
		private FormMorePicturesPanel _morePicturesPanel;
		/// <summary>
		/// Non-null while the render error dialog exists; ShowProblemWithImagesDialog checks it to
		/// show only one dialog, and activation disposes and clears it.
		/// </summary>
		private KioskMessageBox _renderErrorDialog;
		private IMediaSupport _media;
		/// <summary>
		/// Passed as is to each new FormEditPagePanel.
		/// </summary>
		private Dictionary<PictureInfo, int> _clipboardPictures;
	    protected LoggingHelper _logger;
		/// <summary>
		/// Created anew on each activation; entries are pushed by resize, layout change and drag
		/// swap, popped by undo, and cleared by every edit that has no undo entry.
		/// </summary>
		protected Stack<UndoStackInfo> _undoStack;
		/// <summary>
		/// The base Controller cast to this form's own interface; the cast yields null when the
		/// controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Standard designer disposal: managed components are released only when disposing is true,
		/// and the base class always runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout code. The closing SetChildIndex(…, 0) calls each move a control to the
		/// top of the z-order, so the last one called, pagePreviewComposition, ends up above all
		/// others and imageBox1, the first one called, ends up lowest of that group.
		/// </summary>
		private void InitializeComponent()
		{
			this.pagePreviewComposition = new ImaCompositionEditor();
			this.makeBiggerBtn = new ImageButton();
			this.transparentLabel1 = new TransparentLabel();
			this.makeSmallerLbl = new TransparentLabel();
			this.makeSmallerBtn = new ImageButton();
			this.undoLbl = new TransparentLabel();
			this.undoBtn = new ImageButton();
			this.changeLayoutLbl = new TransparentLabel();
			this.changeLayoutBtn = new ImageButton();
			this.editPictureLbl = new TransparentLabel();
			this.editPictureBtn = new ImageButton();
			this.addTextLbl = new TransparentLabel();
			this.addPageTextBtn = new ImageButton();
			this.effectsLbl = new TransparentLabel();
			this.effectsBtn = new ImageButton();
			this.editPageLbl = new TransparentLabel();
			this.editPageBtn = new ImageButton();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.pageLayoutLbl = new TransparentLabel();
			this.imageBox1 = new ImageBox();
			this.SuspendLayout();
			// 
			// pagePreviewComposition
			// 
			this.pagePreviewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
			this.pagePreviewComposition.BackColor = System.Drawing.Color.White;
			this.pagePreviewComposition.DefaultDropShadowAngle = 135F;
			this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01F;
			this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
			this.pagePreviewComposition.DefaultDropShadowOffset = 0.01F;
			this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5F;
			this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.None;
			this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.RefitOnly;
			this.pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Roi;
			this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.ContentBounds;
			this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
			this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
			this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
			this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
			this.pagePreviewComposition.ForeColor = System.Drawing.Color.White;
			this.pagePreviewComposition.HighlightWidth = 3F;
			this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
			this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Geometric;
			this.pagePreviewComposition.Location = new System.Drawing.Point(28, 98);
			this.pagePreviewComposition.MinimumContentRoiWH = 0F;
			this.pagePreviewComposition.MinimumLayerRoiWH = 0.5F;
			this.pagePreviewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.ZoomRoi;
			this.pagePreviewComposition.MouseWheelRotateSnaps = false;
			this.pagePreviewComposition.Name = "pagePreviewComposition";
			this.pagePreviewComposition.RoiPanFactor = 0.1F;
			this.pagePreviewComposition.RotateSnapDegrees = 0F;
			this.pagePreviewComposition.Selectable = true;
			this.pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Always;
			this.pagePreviewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
			this.pagePreviewComposition.ShiftFactor = 0.01F;
			this.pagePreviewComposition.Size = new System.Drawing.Size(652, 652);
			this.pagePreviewComposition.SizeHandleDimension = 25;
			this.pagePreviewComposition.TabIndex = 8;
			this.pagePreviewComposition.Text = "pagePreviewComposition";
			this.pagePreviewComposition.ZoomFactor = 1.05F;
			this.pagePreviewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
			this.pagePreviewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
			// 
			// makeBiggerBtn
			// 
			this.makeBiggerBtn.DatabaseKey = "FormCollageComposition.PictureBigger";
			this.makeBiggerBtn.FontCategory = TextCategory.ButtonLabel;
			this.makeBiggerBtn.Hilighted = false;
			this.makeBiggerBtn.IdentifierForControl = null;
			this.makeBiggerBtn.Location = new System.Drawing.Point(756, 376);
			this.makeBiggerBtn.Name = "makeBiggerBtn";
			this.makeBiggerBtn.Size = new System.Drawing.Size(79, 79);
			this.makeBiggerBtn.StaticContentControl = true;
			this.makeBiggerBtn.TabIndex = 11;
			this.makeBiggerBtn.Text = "makeBiggerBtn";
			this.makeBiggerBtn.TextAlignLocked = false;
			this.makeBiggerBtn.TextColorKey = null;
			this.makeBiggerBtn.TextDatabaseKey = null;
			this.makeBiggerBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.makeBiggerBtn.TextMargin = 0;
			this.makeBiggerBtn.TextOpacity = 255;
			this.makeBiggerBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.makeBiggerBtn.TextUseParentText = false;
			this.makeBiggerBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.makeBiggerBtn.UseVisualStyleBackColor = true;
			this.makeBiggerBtn.Click += new System.EventHandler(this.makeBiggerBtn_Click);
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "Collage.BiggerPicture";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel1.FontCategory = TextCategory.SmallText;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.Location = new System.Drawing.Point(724, 458);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(144, 43);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 12;
			this.transparentLabel1.Text = "makeBiggerLbl";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "Collage.BiggerPicture";
			this.transparentLabel1.TextFontCategory = TextCategory.SmallText;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// makeSmallerLbl
			// 
			this.makeSmallerLbl.DatabaseKey = "Collage.SmallerPicture";
			this.makeSmallerLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.makeSmallerLbl.FontCategory = TextCategory.SmallText;
			this.makeSmallerLbl.ForeColor = System.Drawing.Color.White;
			this.makeSmallerLbl.IdentifierForControl = null;
			this.makeSmallerLbl.Location = new System.Drawing.Point(869, 458);
			this.makeSmallerLbl.Name = "makeSmallerLbl";
			this.makeSmallerLbl.Size = new System.Drawing.Size(144, 43);
			this.makeSmallerLbl.StaticContentControl = true;
			this.makeSmallerLbl.TabIndex = 14;
			this.makeSmallerLbl.Text = "makeSmallerLbl";
			this.makeSmallerLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.makeSmallerLbl.TextAlignLocked = false;
			this.makeSmallerLbl.TextColorKey = null;
			this.makeSmallerLbl.TextDatabaseKey = "Collage.SmallerPicture";
			this.makeSmallerLbl.TextFontCategory = TextCategory.SmallText;
			this.makeSmallerLbl.TextMargin = 0;
			this.makeSmallerLbl.TextOpacity = 255;
			this.makeSmallerLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.makeSmallerLbl.TextUseParentText = true;
			this.makeSmallerLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// makeSmallerBtn
			// 
			this.makeSmallerBtn.DatabaseKey = "FormBorderCompositionEditPanel2.PictureSmaller";
			this.makeSmallerBtn.FontCategory = TextCategory.ButtonLabel;
			this.makeSmallerBtn.Hilighted = false;
			this.makeSmallerBtn.IdentifierForControl = null;
			this.makeSmallerBtn.Location = new System.Drawing.Point(901, 376);
			this.makeSmallerBtn.Name = "makeSmallerBtn";
			this.makeSmallerBtn.Size = new System.Drawing.Size(79, 79);
			this.makeSmallerBtn.StaticContentControl = true;
			this.makeSmallerBtn.TabIndex = 13;
			this.makeSmallerBtn.Text = "makeSmallerBtn";
			this.makeSmallerBtn.TextAlignLocked = false;
			this.makeSmallerBtn.TextColorKey = null;
			this.makeSmallerBtn.TextDatabaseKey = null;
			this.makeSmallerBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.makeSmallerBtn.TextMargin = 0;
			this.makeSmallerBtn.TextOpacity = 255;
			this.makeSmallerBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.makeSmallerBtn.TextUseParentText = false;
			this.makeSmallerBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.makeSmallerBtn.UseVisualStyleBackColor = true;
			this.makeSmallerBtn.Click += new System.EventHandler(this.makeSmallerBtn_Click);
			// 
			// undoLbl
			// 
			this.undoLbl.DatabaseKey = "ICE_BTN_UNDO";
			this.undoLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.undoLbl.FontCategory = TextCategory.SmallText;
			this.undoLbl.ForeColor = System.Drawing.Color.White;
			this.undoLbl.IdentifierForControl = null;
			this.undoLbl.Location = new System.Drawing.Point(869, 330);
			this.undoLbl.Name = "undoLbl";
			this.undoLbl.Size = new System.Drawing.Size(144, 43);
			this.undoLbl.StaticContentControl = true;
			this.undoLbl.TabIndex = 18;
			this.undoLbl.Text = "undoLbl";
			this.undoLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.undoLbl.TextAlignLocked = false;
			this.undoLbl.TextColorKey = null;
			this.undoLbl.TextDatabaseKey = "ICE_BTN_UNDO";
			this.undoLbl.TextFontCategory = TextCategory.SmallText;
			this.undoLbl.TextMargin = 0;
			this.undoLbl.TextOpacity = 255;
			this.undoLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.undoLbl.TextUseParentText = true;
			this.undoLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// undoBtn
			// 
			this.undoBtn.DatabaseKey = "Common.Undo";
			this.undoBtn.FontCategory = TextCategory.ButtonLabel;
			this.undoBtn.Hilighted = false;
			this.undoBtn.IdentifierForControl = null;
			this.undoBtn.Location = new System.Drawing.Point(901, 248);
			this.undoBtn.Name = "undoBtn";
			this.undoBtn.Size = new System.Drawing.Size(79, 79);
			this.undoBtn.StaticContentControl = true;
			this.undoBtn.TabIndex = 17;
			this.undoBtn.Text = "undoBtn";
			this.undoBtn.TextAlignLocked = false;
			this.undoBtn.TextColorKey = null;
			this.undoBtn.TextDatabaseKey = null;
			this.undoBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.undoBtn.TextMargin = 0;
			this.undoBtn.TextOpacity = 255;
			this.undoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.undoBtn.TextUseParentText = false;
			this.undoBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.undoBtn.UseVisualStyleBackColor = true;
			this.undoBtn.Click += new System.EventHandler(this.undoBtn_Click);
			// 
			// changeLayoutLbl
			// 
			this.changeLayoutLbl.DatabaseKey = "FormComboLayout.ChangeLayout";
			this.changeLayoutLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.changeLayoutLbl.FontCategory = TextCategory.SmallText;
			this.changeLayoutLbl.ForeColor = System.Drawing.Color.White;
			this.changeLayoutLbl.IdentifierForControl = null;
			this.changeLayoutLbl.Location = new System.Drawing.Point(724, 330);
			this.changeLayoutLbl.Name = "changeLayoutLbl";
			this.changeLayoutLbl.Size = new System.Drawing.Size(144, 43);
			this.changeLayoutLbl.StaticContentControl = true;
			this.changeLayoutLbl.TabIndex = 16;
			this.changeLayoutLbl.Text = "changeLayoutLbl";
			this.changeLayoutLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.changeLayoutLbl.TextAlignLocked = false;
			this.changeLayoutLbl.TextColorKey = null;
			this.changeLayoutLbl.TextDatabaseKey = "FormComboLayout.ChangeLayout";
			this.changeLayoutLbl.TextFontCategory = TextCategory.SmallText;
			this.changeLayoutLbl.TextMargin = 0;
			this.changeLayoutLbl.TextOpacity = 255;
			this.changeLayoutLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeLayoutLbl.TextUseParentText = true;
			this.changeLayoutLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// changeLayoutBtn
			// 
			this.changeLayoutBtn.DatabaseKey = "FormComboLayout.changeLayout";
			this.changeLayoutBtn.FontCategory = TextCategory.ButtonLabel;
			this.changeLayoutBtn.Hilighted = false;
			this.changeLayoutBtn.IdentifierForControl = null;
			this.changeLayoutBtn.Location = new System.Drawing.Point(756, 248);
			this.changeLayoutBtn.Name = "changeLayoutBtn";
			this.changeLayoutBtn.Size = new System.Drawing.Size(79, 79);
			this.changeLayoutBtn.StaticContentControl = true;
			this.changeLayoutBtn.TabIndex = 15;
			this.changeLayoutBtn.Text = "changeLayoutBtn";
			this.changeLayoutBtn.TextAlignLocked = false;
			this.changeLayoutBtn.TextColorKey = null;
			this.changeLayoutBtn.TextDatabaseKey = null;
			this.changeLayoutBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.changeLayoutBtn.TextMargin = 0;
			this.changeLayoutBtn.TextOpacity = 255;
			this.changeLayoutBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeLayoutBtn.TextUseParentText = false;
			this.changeLayoutBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.changeLayoutBtn.UseVisualStyleBackColor = true;
			this.changeLayoutBtn.Click += new System.EventHandler(this.changeLayoutBtn_Click);
			// 
			// editPictureLbl
			// 
			this.editPictureLbl.DatabaseKey = "Edit.EditPicture";
			this.editPictureLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.editPictureLbl.FontCategory = TextCategory.SmallText;
			this.editPictureLbl.ForeColor = System.Drawing.Color.White;
			this.editPictureLbl.IdentifierForControl = null;
			this.editPictureLbl.Location = new System.Drawing.Point(869, 586);
			this.editPictureLbl.Name = "editPictureLbl";
			this.editPictureLbl.Size = new System.Drawing.Size(144, 43);
			this.editPictureLbl.StaticContentControl = true;
			this.editPictureLbl.TabIndex = 22;
			this.editPictureLbl.Text = "editPictureLbl";
			this.editPictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.editPictureLbl.TextAlignLocked = false;
			this.editPictureLbl.TextColorKey = null;
			this.editPictureLbl.TextDatabaseKey = "Edit.EditPicture";
			this.editPictureLbl.TextFontCategory = TextCategory.SmallText;
			this.editPictureLbl.TextMargin = 0;
			this.editPictureLbl.TextOpacity = 255;
			this.editPictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.editPictureLbl.TextUseParentText = true;
			this.editPictureLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// editPictureBtn
			// 
			this.editPictureBtn.DatabaseKey = "PhotoBook.EditPicture";
			this.editPictureBtn.FontCategory = TextCategory.ButtonLabel;
			this.editPictureBtn.Hilighted = false;
			this.editPictureBtn.IdentifierForControl = null;
			this.editPictureBtn.Location = new System.Drawing.Point(901, 504);
			this.editPictureBtn.Name = "editPictureBtn";
			this.editPictureBtn.Size = new System.Drawing.Size(79, 79);
			this.editPictureBtn.StaticContentControl = true;
			this.editPictureBtn.TabIndex = 21;
			this.editPictureBtn.Text = "editPictureBtn";
			this.editPictureBtn.TextAlignLocked = false;
			this.editPictureBtn.TextColorKey = null;
			this.editPictureBtn.TextDatabaseKey = null;
			this.editPictureBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.editPictureBtn.TextMargin = 0;
			this.editPictureBtn.TextOpacity = 255;
			this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.editPictureBtn.TextUseParentText = false;
			this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.editPictureBtn.UseVisualStyleBackColor = true;
			this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
			// 
			// addTextLbl
			// 
			this.addTextLbl.DatabaseKey = "PhotoBook.AddTextToPage";
			this.addTextLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.addTextLbl.FontCategory = TextCategory.SmallText;
			this.addTextLbl.ForeColor = System.Drawing.Color.White;
			this.addTextLbl.IdentifierForControl = null;
			this.addTextLbl.Location = new System.Drawing.Point(724, 586);
			this.addTextLbl.Name = "addTextLbl";
			this.addTextLbl.Size = new System.Drawing.Size(144, 43);
			this.addTextLbl.StaticContentControl = true;
			this.addTextLbl.TabIndex = 20;
			this.addTextLbl.Text = "addTextLbl";
			this.addTextLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.addTextLbl.TextAlignLocked = false;
			this.addTextLbl.TextColorKey = null;
			this.addTextLbl.TextDatabaseKey = "PhotoBook.AddTextToPage";
			this.addTextLbl.TextFontCategory = TextCategory.SmallText;
			this.addTextLbl.TextMargin = 0;
			this.addTextLbl.TextOpacity = 255;
			this.addTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.addTextLbl.TextUseParentText = true;
			this.addTextLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// addPageTextBtn
			// 
			this.addPageTextBtn.DatabaseKey = "Edit.AddText";
			this.addPageTextBtn.FontCategory = TextCategory.ButtonLabel;
			this.addPageTextBtn.Hilighted = false;
			this.addPageTextBtn.IdentifierForControl = null;
			this.addPageTextBtn.Location = new System.Drawing.Point(756, 504);
			this.addPageTextBtn.Name = "addPageTextBtn";
			this.addPageTextBtn.Size = new System.Drawing.Size(79, 79);
			this.addPageTextBtn.StaticContentControl = true;
			this.addPageTextBtn.TabIndex = 19;
			this.addPageTextBtn.Text = "addPageTextBtn";
			this.addPageTextBtn.TextAlignLocked = false;
			this.addPageTextBtn.TextColorKey = null;
			this.addPageTextBtn.TextDatabaseKey = null;
			this.addPageTextBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.addPageTextBtn.TextMargin = 0;
			this.addPageTextBtn.TextOpacity = 255;
			this.addPageTextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.addPageTextBtn.TextUseParentText = false;
			this.addPageTextBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.addPageTextBtn.UseVisualStyleBackColor = true;
			this.addPageTextBtn.Click += new System.EventHandler(this.addPageTextBtn_Click);
			// 
			// effectsLbl
			// 
			this.effectsLbl.DatabaseKey = "PhotoBook.Effects";
			this.effectsLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.effectsLbl.FontCategory = TextCategory.SmallText;
			this.effectsLbl.ForeColor = System.Drawing.Color.White;
			this.effectsLbl.IdentifierForControl = null;
			this.effectsLbl.Location = new System.Drawing.Point(869, 714);
			this.effectsLbl.Name = "effectsLbl";
			this.effectsLbl.Size = new System.Drawing.Size(144, 43);
			this.effectsLbl.StaticContentControl = true;
			this.effectsLbl.TabIndex = 26;
			this.effectsLbl.Text = "effectsLbl";
			this.effectsLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.effectsLbl.TextAlignLocked = false;
			this.effectsLbl.TextColorKey = null;
			this.effectsLbl.TextDatabaseKey = "PhotoBook.Effects";
			this.effectsLbl.TextFontCategory = TextCategory.SmallText;
			this.effectsLbl.TextMargin = 0;
			this.effectsLbl.TextOpacity = 255;
			this.effectsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.effectsLbl.TextUseParentText = true;
			this.effectsLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// effectsBtn
			// 
			this.effectsBtn.DatabaseKey = "PhotoBook.EditPicture";
			this.effectsBtn.FontCategory = TextCategory.ButtonLabel;
			this.effectsBtn.Hilighted = false;
			this.effectsBtn.IdentifierForControl = null;
			this.effectsBtn.Location = new System.Drawing.Point(901, 632);
			this.effectsBtn.Name = "effectsBtn";
			this.effectsBtn.Size = new System.Drawing.Size(79, 79);
			this.effectsBtn.StaticContentControl = true;
			this.effectsBtn.TabIndex = 25;
			this.effectsBtn.Text = "effectsBtn";
			this.effectsBtn.TextAlignLocked = false;
			this.effectsBtn.TextColorKey = null;
			this.effectsBtn.TextDatabaseKey = null;
			this.effectsBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.effectsBtn.TextMargin = 0;
			this.effectsBtn.TextOpacity = 255;
			this.effectsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.effectsBtn.TextUseParentText = false;
			this.effectsBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.effectsBtn.UseVisualStyleBackColor = true;
			this.effectsBtn.Click += new System.EventHandler(this.effectsBtn_Click);
			// 
			// editPageLbl
			// 
			this.editPageLbl.DatabaseKey = "PhotoBook.EditPage";
			this.editPageLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.editPageLbl.FontCategory = TextCategory.SmallText;
			this.editPageLbl.ForeColor = System.Drawing.Color.White;
			this.editPageLbl.IdentifierForControl = null;
			this.editPageLbl.Location = new System.Drawing.Point(724, 714);
			this.editPageLbl.Name = "editPageLbl";
			this.editPageLbl.Size = new System.Drawing.Size(144, 43);
			this.editPageLbl.StaticContentControl = true;
			this.editPageLbl.TabIndex = 24;
			this.editPageLbl.Text = "editPageLbl";
			this.editPageLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.editPageLbl.TextAlignLocked = false;
			this.editPageLbl.TextColorKey = null;
			this.editPageLbl.TextDatabaseKey = "PhotoBook.EditPage";
			this.editPageLbl.TextFontCategory = TextCategory.SmallText;
			this.editPageLbl.TextMargin = 0;
			this.editPageLbl.TextOpacity = 255;
			this.editPageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.editPageLbl.TextUseParentText = true;
			this.editPageLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// editPageBtn
			// 
			this.editPageBtn.DatabaseKey = "PhotoBook.EditPicture";
			this.editPageBtn.FontCategory = TextCategory.ButtonLabel;
			this.editPageBtn.Hilighted = false;
			this.editPageBtn.IdentifierForControl = null;
			this.editPageBtn.Location = new System.Drawing.Point(756, 632);
			this.editPageBtn.Name = "editPageBtn";
			this.editPageBtn.Size = new System.Drawing.Size(79, 79);
			this.editPageBtn.StaticContentControl = true;
			this.editPageBtn.TabIndex = 23;
			this.editPageBtn.Text = "editPageBtn";
			this.editPageBtn.TextAlignLocked = false;
			this.editPageBtn.TextColorKey = null;
			this.editPageBtn.TextDatabaseKey = null;
			this.editPageBtn.TextFontCategory = TextCategory.ButtonLabel;
			this.editPageBtn.TextMargin = 0;
			this.editPageBtn.TextOpacity = 255;
			this.editPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.editPageBtn.TextUseParentText = false;
			this.editPageBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.editPageBtn.UseVisualStyleBackColor = true;
			this.editPageBtn.Click += new System.EventHandler(this.editPageBtn_Click);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(54, 340);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(604, 33);
			this.progressBar.TabIndex = 27;
			// 
			// pageLayoutLbl
			// 
			this.pageLayoutLbl.DatabaseKey = "PhotoBook.CreatingPageLayouts";
			this.pageLayoutLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.pageLayoutLbl.FontCategory = TextCategory.MediumText;
			this.pageLayoutLbl.ForeColor = System.Drawing.Color.White;
			this.pageLayoutLbl.IdentifierForControl = null;
			this.pageLayoutLbl.Location = new System.Drawing.Point(54, 380);
			this.pageLayoutLbl.Name = "pageLayoutLbl";
			this.pageLayoutLbl.Size = new System.Drawing.Size(604, 27);
			this.pageLayoutLbl.StaticContentControl = true;
			this.pageLayoutLbl.TabIndex = 28;
			this.pageLayoutLbl.Text = "pageLayoutLbl";
			this.pageLayoutLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.pageLayoutLbl.TextAlignLocked = false;
			this.pageLayoutLbl.TextColorKey = null;
			this.pageLayoutLbl.TextDatabaseKey = "PhotoBook.CreatingPageLayouts";
			this.pageLayoutLbl.TextFontCategory = TextCategory.MediumText;
			this.pageLayoutLbl.TextMargin = 0;
			this.pageLayoutLbl.TextOpacity = 255;
			this.pageLayoutLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.pageLayoutLbl.TextUseParentText = true;
			this.pageLayoutLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Common.LongButtonPlatform";
			this.imageBox1.Location = new System.Drawing.Point(704, 248);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(320, 520);
			this.imageBox1.TabIndex = 94;
			// 
			// FormAutoCollageComposition
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.pagePreviewComposition);
			this.Controls.Add(this.pageLayoutLbl);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.effectsLbl);
			this.Controls.Add(this.effectsBtn);
			this.Controls.Add(this.editPageLbl);
			this.Controls.Add(this.editPageBtn);
			this.Controls.Add(this.editPictureLbl);
			this.Controls.Add(this.editPictureBtn);
			this.Controls.Add(this.addTextLbl);
			this.Controls.Add(this.addPageTextBtn);
			this.Controls.Add(this.undoLbl);
			this.Controls.Add(this.undoBtn);
			this.Controls.Add(this.changeLayoutLbl);
			this.Controls.Add(this.changeLayoutBtn);
			this.Controls.Add(this.makeSmallerLbl);
			this.Controls.Add(this.makeSmallerBtn);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.makeBiggerBtn);
			this.Controls.Add(this.imageBox1);
			this.Name = "FormAutoCollageComposition";
			this.Text = "FormAutoCollageComposition";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.makeBiggerBtn, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.Controls.SetChildIndex(this.makeSmallerBtn, 0);
			this.Controls.SetChildIndex(this.makeSmallerLbl, 0);
			this.Controls.SetChildIndex(this.changeLayoutBtn, 0);
			this.Controls.SetChildIndex(this.changeLayoutLbl, 0);
			this.Controls.SetChildIndex(this.undoBtn, 0);
			this.Controls.SetChildIndex(this.undoLbl, 0);
			this.Controls.SetChildIndex(this.addPageTextBtn, 0);
			this.Controls.SetChildIndex(this.addTextLbl, 0);
			this.Controls.SetChildIndex(this.editPictureBtn, 0);
			this.Controls.SetChildIndex(this.editPictureLbl, 0);
			this.Controls.SetChildIndex(this.editPageBtn, 0);
			this.Controls.SetChildIndex(this.editPageLbl, 0);
			this.Controls.SetChildIndex(this.effectsBtn, 0);
			this.Controls.SetChildIndex(this.effectsLbl, 0);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.pageLayoutLbl, 0);
			this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Set by the change-input choice and cleared by change theme; when ShowAnyPanels recreates
        /// the background panel, a true value makes it list input sources instead of themed
        /// backgrounds.
        /// </summary>
        private bool _wasOnPicturesState = false;
		/// <summary>
		/// Lets HandlePrevious and VerifyPrevious go back without the visibility check and without
		/// the discard warning; set only by the render error path and cleared on activation.
		/// </summary>
		private bool _forcePrevious = false;
		
		#region Components
		private ImaCompositionEditor pagePreviewComposition;
		private ImageButton makeBiggerBtn;
		private TransparentLabel transparentLabel1;
		private TransparentLabel makeSmallerLbl;
		private ImageButton makeSmallerBtn;
		private TransparentLabel undoLbl;
		private ImageButton undoBtn;
		private TransparentLabel changeLayoutLbl;
		private ImageButton changeLayoutBtn;
		private TransparentLabel editPictureLbl;
		private ImageButton editPictureBtn;
		private TransparentLabel addTextLbl;
		private ImageButton addPageTextBtn;
		private TransparentLabel effectsLbl;
		private ImageButton effectsBtn;
		private TransparentLabel editPageLbl;
		private ImageButton editPageBtn;
		private System.Windows.Forms.ProgressBar progressBar;
		private TransparentLabel pageLayoutLbl;
		/// <summary>
		/// Fixed answers for interface members this form has to provide: no selectable thumbnails
		/// and no video sources.
		/// </summary>
		public int InitialDisplayImageIndex { get { return 0; } }
		public int NumberOfSelectableThumbnails { get { return 0; } }
		public bool IsVideoSource(int index) { return false; }
		public bool IsVideoFrameExtractionSupported(int index) { return false; }
		public bool IsVideoSelectable { get { return false; } }
		public string VideoTime(int index) { return ""; }
        public void ExtractVideoThumbnailClicked(int index) { }
		private ImageBox imageBox1;
        #endregion

        #region Constructors/Destructor
        // Initializes a new instance of the FormAutoCollageComposition class.
        public FormAutoCollageComposition()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Repeats three editor settings already set in InitializeComponent; these lines run later,
        /// so they win if the two ever differ. Logger and media support are created only in this
        /// constructor.
        /// </summary>
        public FormAutoCollageComposition(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Roi;
            pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Geometric;
            pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.RefitOnly;
            _logger = new LoggingHelper(typeof(FormAutoCollageComposition).Name);

            _media = MediaSupport.Instance;
        }
        #endregion

        /// <summary>
        /// Entry point each time the view comes to the front: resets state, subscribes to
        /// controller events and starts a new layout, with all buttons disabled and the editor
        /// hidden until a preview page arrives.
        /// </summary>
        public override void KioskViewActivated()
		{
			_logger.LogInfo("KioskViewActivated - Entering");
			// Sets the base form's Interval to 3000 right before the media-gone check starts.
			Interval = 3000;
			base.StartCheckingForMediaGone();
			// Clears the forced-back flag so a render error from an earlier visit does not skip
			// the discard warning now.
			_forcePrevious = false;

			// A leftover render error dialog would stop ShowProblemWithImagesDialog from showing a
			// new one, so it is disposed and cleared here.
			if (_renderErrorDialog != null)
			{
				_renderErrorDialog.Dispose();
				_renderErrorDialog = null;
			}

			// initialize settings
			MyController.EnteringForm();

			// Each event is unsubscribed before subscribing. Removing a delegate that is not
			// attached does nothing, and without the removal a repeated activation would attach a
			// second handler, so each event would be handled twice.
			MyController.PageLayoutProgress -= new PageLayoutProgressHandler(MyController_PageLayoutProgress);
			MyController.PageLayoutProgress += new PageLayoutProgressHandler(MyController_PageLayoutProgress);
			MyController.PageLayoutComplete -= new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			MyController.PageLayoutComplete += new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
			MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);

			GuiUtils.SetProgressBarColors(progressBar,
                _media.GetColor("ProgressBar.Background", Color.White),
                MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

			// The bar restarts at 0 and the editor is hidden; DoPreviewPageReady shows the editor
			// again once the current page is built.
			progressBar.Value = 0;
			pagePreviewComposition.Hide();

			pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.ImageSelection;
			_selectedPictureInfo = null;
			_media.GetMetricOrEnglishKey(MyController.PhotoBookName);

			// A fresh stack per activation, so undo never reaches edits made during an earlier
			// visit.
			_undoStack = new Stack<UndoStackInfo>();

			// Buttons stay disabled until DoPreviewPageReady enables them; effectsBtn_Click and
			// others read the page from the editor Tag, which is only set there.
			EnableAllButtons(false);

			// Starts the layout; progress, completion and page-ready results come back through the
			// three events subscribed above.
			MyController.LayoutPages();
		}
        /// <summary>
        /// Stops the media-gone check started on activation; event handlers stay attached until one
        /// of the exit paths removes them.
        /// </summary>
        public override void KioskViewRemoved ()
		{
			// turn off media check
			StopCheckingForMediaGone();
		}

		/// <summary>
		/// Panels are disposed before the base timeout handling so none stays open over whatever
		/// view comes next.
		/// </summary>
		public override void HandleTimeout()
 		{
            DisposeEditPanels();
            base.HandleTimeout();
		}

		// the right navigation button is clicked
		public override void HandleAction()
		{
			// Ignored while the editor is hidden, that is, while a layout is still running or
			// after a render error.
			if (!pagePreviewComposition.Visible)
				return;

			// A confirmation is needed when the edit page panel holds clipboard pictures or the
			// controller reports blank pages; if the customer cancels, the form stays.
			if ( (_editPagePanel != null && !(_editPagePanel.isClipboardEmpty())) || MyController.BlankPagesExist())
			{
				string strMsg = "";
				// Picks the message from the two conditions: both true gives
				// DeletePictureAndPageWarning, only blank pages gives DeletePageWarning, only
				// clipboard pictures gives DeletePictureWarning.
				if (_editPagePanel != null && !(_editPagePanel.isClipboardEmpty()) && MyController.BlankPagesExist())
					strMsg = "PhotoBook.DeletePictureAndPageWarning";
				else if (MyController.BlankPagesExist())
					strMsg = "PhotoBook.DeletePageWarning";
				else
					strMsg = "PhotoBook.DeletePictureWarning";

				// Returns without leaving if the customer does not press the first button; on
				// continue the clipboard pictures are dropped before moving on.
				if (!ShowDeleteImageorBlankPageWarning(strMsg))
					return;
				if (_editPagePanel != null)
					_editPagePanel.removeAllPicturesFromClipboard();
			}
            // Handlers are detached before the base class moves on, so layout events arriving
            // later do not reach this form.
            RemoveEventHandlers();
            DisposeEditPanels();
            _undoStack.Clear();

            base.HandleAction();
		}

        // the start over button is clicked
        public override bool HandleStartOver()
        {
            // Start over is refused while no page is shown; VerifyStartOver then decides whether
            // to clear everything.
            if (!pagePreviewComposition.Visible)
                return false;

            return base.HandleStartOver();
        }

		/// <summary>
		/// A forced start over clears controller data, handlers, panels and undo history without
		/// asking; otherwise the same cleanup runs only if the editor is visible and the base
		/// confirmation is accepted.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			if (ForceStartOver)
			{
				MyController.ClearOutEverything();
                RemoveEventHandlers();
                DisposeEditPanels();
                _undoStack.Clear();
				return true;
			}
			else
			{
                // The visibility test comes first, so the base confirmation is not shown while a
                // layout is still running.
                if (pagePreviewComposition.Visible && base.VerifyStartOver())
                {
					MyController.ClearOutEverything();
                    RemoveEventHandlers();
                    DisposeEditPanels();
                    _undoStack.Clear();
					return true;
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Asks whether to discard changes; returns true only when the first button (OK) is
		/// pressed.
		/// </summary>
		protected bool ShowDiscardChangesWarning()
		{
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
			messageBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 0;
			messageBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

			messageBox.Owner = this;

			messageBox.ShowDialog();

			return (messageBox.ButtonPressed == 0) ? true : false;
		}

        // the left navigation button is clicked.
		public override void HandlePrevious()
		{
			if (pagePreviewComposition.Visible || _forcePrevious)
			{
				base.HandlePrevious();
			}
		}

        /// <summary>
        /// A forced previous cleans up without asking; otherwise the discard warning must be
        /// accepted first. Both paths stop the media check, clear controller data, detach handlers,
        /// dispose panels and empty the undo stack.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool returnVal = false;
            if (_forcePrevious)
            {
                // the media is gone so stop checking
                base.StopCheckingForMediaGone();
				MyController.ClearOutEverything();
			    RemoveEventHandlers();
                DisposeEditPanels();
                _undoStack.Clear();
                returnVal = true;
            }
            else
            {
                // When the customer cancels, nothing is cleaned up and false keeps the form open
                // with its state intact.
                returnVal = ShowDiscardChangesWarning();

                if (returnVal)
                {
                    // the media is gone so stop checking
                    base.StopCheckingForMediaGone();
					MyController.ClearOutEverything();
               		RemoveEventHandlers();
                    DisposeEditPanels();
                    _undoStack.Clear();
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Action button settings read by the base form: always visible, with fixed graphic and
        /// text keys, and the queue manager button hidden.
        /// </summary>
        public bool ActionVisible { get { return true; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "Common.Continue"; } }
        public override bool QueueManagerButtonVisible { get { return false; } }

		/// <summary>
		/// Index of the last page, derived from the controller's page count: three pages give 2.
		/// </summary>
		private int LastPage { get { return MyController.NumberOfPages - 1; } }

		/// <summary>
		/// Detaches the three controller events; every exit path and MediaRemovedRetry call it.
		/// </summary>
		private void RemoveEventHandlers()
		{
			MyController.PageLayoutProgress -= new PageLayoutProgressHandler(MyController_PageLayoutProgress);
			MyController.PageLayoutComplete -= new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
		}

        /// <summary>
        /// Same two-button dialog as the discard warning but with the message key given by the
        /// caller; true only for the first button.
        /// </summary>
        protected bool ShowDeleteImageorBlankPageWarning(string textKey)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            messageBox.LabelDatabaseKeys = "Common.Continue,Common.Cancel";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = textKey;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

            messageBox.Owner = this;

            messageBox.ShowDialog();

            return (messageBox.ButtonPressed == 0) ? true : false;
        }
		/// <summary>
		/// One-button alert. With messageArgs the text is built by substituting the arguments into
		/// the keyed string; without them the key is shown directly. The box is placed by hand at
		/// (10, 121) over the given owner.
		/// </summary>
		protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, Form owner)
		{
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 0;

			if (messageArgs == null)
				messageBox.MessageDatabaseKey = textKey;
			else
				messageBox.MessageText = _media.GetTextStringSubst(textKey, messageArgs);

			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

			messageBox.Owner = owner;
			messageBox.StartPosition = FormStartPosition.Manual;
			messageBox.Location = new Point(10, 121);

			messageBox.ShowDialog();
		}

		/// <summary>
		/// Deleting is allowed only while the page holds more than one picture, so a page can never
		/// be emptied from this panel.
		/// </summary>
		private void UpdatePagingButtons()
		{
			// Buttons associated with the edit page panel
			if (_editPagePanel != null) {
				_editPagePanel.SetDeletePictureButtonEnabled((MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) > 1));
			}
		}

		/// <summary>
		/// Recomputes resize, layout and undo buttons from controller state; call it after any
		/// change to the page or the undo stack.
		/// </summary>
		private void UpdateLayoutButtons()
		{
			// With cutout on, page 0 allows neither a layout change nor making a picture bigger,
			// whatever the controller would otherwise say.
			if(_currentPreviewPage == 0 && MyController.IsCutoutOn)
			{
				changeLayoutBtn.Enabled = false;
				makeBiggerBtn.Enabled = false;
			}
			else
			{
				changeLayoutBtn.Enabled = MyController.CanGetNextLayout(_currentPreviewPage);
				makeBiggerBtn.Enabled = MyController.CanMakeBigger(_currentPreviewPage, _selectedPictureInfo);
			}
			// Making smaller needs at least two pictures: a page with one picture has this
			// disabled.
			makeSmallerBtn.Enabled = MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) > 1;
			// Undo is enabled exactly when the stack has an entry; undoBtn_Click depends on this
			// because Stack.Pop throws on an empty stack.
			undoBtn.Enabled = (_undoStack.Count > 0);
		}
		
		// Dispose of all the panels if they are present
		private void DisposeEditPanels()
		{
			// _editPanel
			if (_editPanel != null)
			{
				// Before disposing, the edit picture panel's state is saved in the controller: its
				// page if it was visible, or -1 if not. ShowAnyPanels reopens it only for values
				// of 0 or more.
				if (_editPanel.Visible)
				{
					MyController.EditPicturePanelPage = _editPanel.CurrentPagePanel;
					_editPanel.Hide();
				}
				else
					MyController.EditPicturePanelPage = -1;
				// Disposed and set to null so the next button click or ShowAnyPanels creates a new
				// one.
				_editPanel.Dispose();
				_editPanel = null;
			}

			// _editPagePanel
			if (_editPagePanel != null)
			{
				// The edit page and effects panels are closed without saving any state, so they do
				// not come back after a relayout.
				_editPagePanel.Hide();
				_editPagePanel.Dispose();
				_editPagePanel = null;
			}

			// _effectsPanel
			if (_effectsPanel != null)
			{
				_effectsPanel.Hide();
				_effectsPanel.Dispose();
				_effectsPanel = null;
			}

			// _edit change background panel
			if (_changeBackgroundPanel != null)
			{
				// Saves whether the background panel was on screen; ShowAnyPanels reads this flag
				// after the next layout completes.
				if ((_changeBackgroundPanel.Visible))
					MyController.ChangeBackgroundPanelVisible = true;
				else
					MyController.ChangeBackgroundPanelVisible = false;

				_changeBackgroundPanel.Hide();
				_changeBackgroundPanel.Dispose();
				_changeBackgroundPanel = null;
			}

			// my pictures dialog
			if (_morePicturesPanel != null)
			{
				// Same save-and-dispose for the more pictures panel, read back by ShowAnyPanels.
				if (_morePicturesPanel.Visible)
					MyController.MorePicturesPanelVisible = true;
				else
					MyController.MorePicturesPanelVisible = false;

				_morePicturesPanel.Hide();
				_morePicturesPanel.Dispose();
				_morePicturesPanel = null;
			}
		}

		/// <summary>
		/// Sets all eight action buttons at once; UpdateLayoutButtons then narrows the layout and
		/// resize buttons to what the page allows.
		/// </summary>
		private void EnableAllButtons(bool enabled)
		{
			changeLayoutBtn.Enabled = enabled;
			makeSmallerBtn.Enabled = enabled;
			makeBiggerBtn.Enabled = enabled;
			undoBtn.Enabled = enabled;
			editPictureBtn.Enabled = enabled;
			editPageBtn.Enabled = enabled;
			effectsBtn.Enabled = enabled;
			addPageTextBtn.Enabled = enabled;
		}

		/// <summary>
		/// Builds the add page question dialog and returns the index of the pressed button, 0
		/// meaning OK.
		/// </summary>
		private int ShowAddPageDialog()
		{
			Velneto.PM.Views.Preview.FormAddPageDialog missingPicsDialog = new Velneto.PM.Views.Preview.FormAddPageDialog();
			missingPicsDialog.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallCancelYellow";
			missingPicsDialog.LabelDatabaseKeys = "Common.OK,PhotoBook.AddPageCancel";
			missingPicsDialog.AutoDismissButtonIndex = 0;
			missingPicsDialog.AutoDismissSeconds = 0;
			missingPicsDialog.MessageDatabaseKey ="PhotoBook.AddPageMsg";
			missingPicsDialog.BackgroundDatabaseKey = "Dialog.Background.Question";	

			missingPicsDialog.Owner = this;

			missingPicsDialog.ShowDialog();

			return missingPicsDialog.ButtonPressed;
		}

		// event to update the progress bar
		private void MyController_PageLayoutProgress(int percentComplete)
		{
			// Controller events may be raised on a worker thread; BeginInvoke queues the work on
			// the UI thread without waiting, so the controller is not blocked.
			if (InvokeRequired)
			{
				BeginInvoke(new PageLayoutProgressHandler(DoLayoutProgress),new object[] { percentComplete });
				return;
			}

			DoLayoutProgress(percentComplete);
		}

		/// <summary>
		/// Negative percentages are ignored. ProgressBar.Value accepts only values within its
		/// range, 0 to 100 unless Minimum or Maximum are changed.
		/// </summary>
		private void DoLayoutProgress(int percentComplete)
		{
			// Nothing is redrawn while the media removed dialog is up.
			if (MediaRemovedDialogUp)
				return;

			if (percentComplete >= 0)
			{
				if (pagePreviewComposition.Visible)
					pagePreviewComposition.Hide();

				if (!progressBar.Visible)
					progressBar.Show();

				// Forces a repaint before the value changes so the bar is visible even while the
				// UI thread is busy.
				Update();
				progressBar.Value = percentComplete;
			}
		}

		// event for when the layout process is complete
		private void MyController_PageLayoutComplete()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new PageLayoutCompleteHandler(DoLayoutComplete));
				return;
			}

			DoLayoutComplete();
		}

		/// <summary>
		/// Runs on the UI thread after layout ends; it is skipped when this form is not the active
		/// one or the media removed dialog is showing.
		/// </summary>
		private void DoLayoutComplete()
		{
			if (IsActiveForm == false)
				return;

			if (MediaRemovedDialogUp)
				return;

			// The bar is hidden, but the editor is shown only by DoPreviewPageReady, so nothing is
			// visible until a page-ready event for the current page arrives.
			progressBar.Hide();			

			// The page being displayed may not be page 0. Go get the current page.
			MyController.GetPreviewPage(_currentPreviewPage);

			this.PlayAudio();

			// Refreshes the delete picture button of an open edit page panel for the new picture
			// count.
			UpdatePagingButtons();

			// call the show any panels that should be up function when the layout is complete
			ShowAnyPanels();
		}

		// show any edit picture panels that block the screen.
		private void ShowAnyPanels()
		{
			// _editPanel panel visible
			if (MyController.EditPicturePanelPage >= 0)
			{
				// Reopens panels whose state DisposeEditPanels saved. The edit picture panel is
				// reused if it still exists and put on the saved page.
				if (_editPanel == null)
				{
					_editPanel = new FormEditPicturePanel(this);
				}
				// The edit picture panel needs Normal mouse mode; in ImageSelection mode a press
				// on the editor starts a drag instead.
				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Normal;
				_editPanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
				_editPanel.Owner = this;				
				_editPanel.Show();
			}

			// change background panel visible
			if (MyController.ChangeBackgroundPanelVisible)
			{
				// my pictures theme photo book theme or graphic theme
				if (_changeBackgroundPanel == null)
				{
					// Background source: input sources for a my-pictures theme or after a change
					// of input, photobook backgrounds for a non-plain photobook theme, graphic
					// backgrounds otherwise. editPageButtonClick uses the same order but without
					// the input flag.
					if (MyController.MyPicturesTheme || _wasOnPicturesState)
                    {
						_changeBackgroundPanel = new FormChangeBackgroundPanel(this, MyController.InputSources());
					}
					else if (MyController.MyPhotoBookTheme)
					{
						if (MyController.IsPlainTheme())
						{
							_changeBackgroundPanel = new FormChangeBackgroundPanel(this, MyController.GetGraphicBackgrounds());
						}
						else
						{
							_changeBackgroundPanel = new FormChangeBackgroundPanel(this, MyController.GetPhotobookBackgrounds());
						}
					}
					else
					{
						_changeBackgroundPanel = new FormChangeBackgroundPanel(this, MyController.GetGraphicBackgrounds());
					}
				}
				_changeBackgroundPanel.Owner = this;
				_changeBackgroundPanel.Show();
			}

			// more picture panel visible
			if (MyController.MorePicturesPanelVisible)
			{
				// The more pictures panel is built from the controller's current product items.
				if (_morePicturesPanel == null)
				{
					_morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems);
				}
				_morePicturesPanel.Owner = this;
				_morePicturesPanel.Show();

			}
		}

		// event for when a page in the layout process is complete.
		// Only the page currently being previewed is displayed.
		private void MyController_PreviewPageReady(int pageIndex, PageInfo page, Dictionary<string, Image> renderedImages)
		{
			// so that we can update the UI on the right thread
			if (InvokeRequired)
			{
				// The three arguments are packed into an object array for BeginInvoke and handed
				// to DoPreviewPageReady in the same order.
				BeginInvoke(new PreviewPageReadyHandler(DoPreviewPageReady), new object[] { pageIndex, page, renderedImages });
				return;
			}

			DoPreviewPageReady(pageIndex, page, renderedImages);
		}

		/// <summary>
		/// Rebuilds every editor layer for the current page: background with an aspect-correcting
		/// ROI, one floating layer per picture, and an optional text overlay on top. A null
		/// renderedImages, as passed by ApplyEffects, skips the completeness check.
		/// </summary>
		private void DoPreviewPageReady(int pageIndex, PageInfo page, Dictionary<string, Image> renderedImages = null)
		{
			try
			{
				//Bug 16128 : All images may not have been rendered at the time the PreviewPageReady event is sent, only the images that were in the layout during the refresh.
				//			  The event is called again after all images have been rendered and the layout is done.  Until then, we won't update the ImaCompositionEditor.
				bool bAllImagesRendered = true;
				// With a dictionary, the page counts as ready only when the rendered count equals
				// the number of pictures; a page with 4 pictures and 3 rendered is skipped here
				// and handled on the next event.
				if (renderedImages != null)
				{
					//Check that the number of rendered images is the same as the number of items in the page.
					bAllImagesRendered = (page.NumberPicturesRendered(renderedImages) == page._pictures.Count);
				}
				// Returns without touching the editor, so the previously shown page stays until a
				// complete event comes in.
				if (!bAllImagesRendered)
				{
					_logger.LogWarn("PreviewPageReady was called with all images rendered but while handeling the event this is no longer true. Lets wait until that image get rendered.");
					return;
				}

				//It is possible to get the 'page ready' event before the background image is created, so if there isn't a background image, just return.
				if (page._background == null)
				{
					return;
				}

				// Events for other pages only pass the checks above; only the current page is
				// drawn.
				if (pageIndex == _currentPreviewPage)
				{
					// Visual synchronization is suspended around the rebuild so the editor does
					// not repaint between removing and adding layers.
					lock (_renderLock)
					{
						// first set up references from ImaComposition to local objects.
						pagePreviewComposition.Tag = page; // so that we can use the settings in the PageInfo object

						// in an ideal world we would only add and remove layers as needed.

						pagePreviewComposition.SuspendVisualSynchronization();

						// All layers are removed and new ones are added based on what was passed in to this function.
						pagePreviewComposition.RemoveAllLayers(false);

						// The background is added frozen with zIndex 0; it can be selected and
						// rotated only collaterally and cannot be moved or resized.
						int bkLayer = pagePreviewComposition.AddLayer(
							page._background,
							"background",
							0,0,  // X and Y 
							1, 
							0,
							0,  // zIndex (-1..+1): 0=middle
							Selectability.Collateral,
							Rotatability.Collateral,
							Movability.Frozen,
							Sizeability.Frozen);

						// the background keeps its aspect ratio, so some of it may need to be cropped off
						// to match the aspect ratio of the product page.
						double targetHeight = MyController.ProductPageHeightInches;
						double targetWidth = MyController.ProductPageWidthInches;

						double backGroundWidthInPixelsInRect = (double)page._background.Width, backGroundheightInPixelsInRect = (double)page._background.Height;
						double xRoiPixels = 0, yRoiPixels = 0;
						double roiWidthPixels = 0, roiHeightPixels = 0;

						double targetAspectRatio = 0;

						// Compute the background ROI that preserves the target aspect ratio.

						targetAspectRatio = targetWidth / targetHeight;

						// first start with our maximal equal width, and assume that we can find an equally high height too
						roiWidthPixels = backGroundWidthInPixelsInRect;
						// Fits the largest centered box of the page aspect ratio. Example: page
						// 8.5 x 11 gives ratio 0.7727; on a 1000 x 1000 background a full width
						// needs height 1294.1, too tall, so the height becomes 1000 and the width
						// 772.7.
						roiHeightPixels = roiWidthPixels / targetAspectRatio;

						// we need to crop the width if our assumption was wrong
						if (roiHeightPixels > backGroundheightInPixelsInRect)
						{
							roiHeightPixels = backGroundheightInPixelsInRect;
							// Only reached when the full-width box is taller than the image; the
							// height is then the limit and the width follows from the ratio.
							roiWidthPixels = backGroundheightInPixelsInRect * targetAspectRatio;
						}

						// compute the roi X and Y coords that will center the roi within the background image
						xRoiPixels = (backGroundWidthInPixelsInRect - roiWidthPixels) / 2.0;
						// Centers the box; in the example x = (1000 - 772.7) / 2 = 113.6 and y =
						// 0.
						yRoiPixels = (backGroundheightInPixelsInRect - roiHeightPixels) / 2.0;

						// convert our pixel coordinates in terms of percentages of the roi we are visualizing.
						RectangleF bkgroundLayerRoi = new RectangleF();
						bkgroundLayerRoi.X = 0;
						bkgroundLayerRoi.Y = 0;
						bkgroundLayerRoi.Width = 1;
						bkgroundLayerRoi.Height = 1;

						// Converts pixels to fractions of the background, as SetLayerRoi expects;
						// the example gives X 0.1136, Y 0, Width 0.7727, Height 1.
						bkgroundLayerRoi.X += (float)(xRoiPixels / backGroundWidthInPixelsInRect * bkgroundLayerRoi.Width);
						bkgroundLayerRoi.Y += (float)(yRoiPixels / backGroundheightInPixelsInRect * bkgroundLayerRoi.Height);
						bkgroundLayerRoi.Width = (float)(roiWidthPixels / backGroundWidthInPixelsInRect * bkgroundLayerRoi.Width);
						bkgroundLayerRoi.Height = (float)(roiHeightPixels / backGroundheightInPixelsInRect * bkgroundLayerRoi.Height);

						pagePreviewComposition.SetLayerRoi(bkLayer, bkgroundLayerRoi);

						// Add the picture layers (no overlayed text for BSAP)
						foreach (PictureInfo pictInfo in page._pictures)
						{
							// xPercent is the layer's width relative to the page width
							double xPercent = pictInfo._pictureWidthInInches / page._pageWidthInInches;
							// Picture location as fractions of the page size: a 4 inch wide
							// picture at x = 2 inches on a 10 inch page gives width 0.4 and X 0.2.
							double layerwidthXPercent = pictInfo._pictureLocXInInches / page._pageWidthInInches;
							double layerwidthYPercent = pictInfo._pictureLocYInInches / page._pageHeightInInches;

							// The PictureInfo becomes the layer tag, which LayerChanged, the
							// resize buttons and drag and drop read back.
							int tempIndex = pagePreviewComposition.AddFloatingLayer(pictInfo._picture, pictInfo, layerwidthXPercent, layerwidthYPercent, xPercent, 0, 1);
							// Reapplies the ROI stored in the PictureInfo, so pan and zoom written
							// back by LayerChanged survive the rebuild.
							pagePreviewComposition.SetLayerRoi(tempIndex, pictInfo.Roi);
							// Pictures can be moved and sized only collaterally; the two nulls
							// leave the remaining properties at their defaults.
							pagePreviewComposition.SetLayerProperties(tempIndex,
								Movability.Collateral,
								Sizeability.Collateral,
								null, null);

							// Margin and drop shadow follow the page flags that ApplyEffects
							// toggles; the nulls keep the editor defaults set in
							// InitializeComponent.
							if (page._bordersEnabled)
							{
								pagePreviewComposition.SetLayerSolidMarginSettings(tempIndex, true, null, null, null);
							}

							if (page._dropShadowsEnabled)
							{
								pagePreviewComposition.SetLayerDropShadowSettings(tempIndex, true, null, null, null, null, null);
							}

							//The picture maybe did not get the selected flag set until we added all the items from the page.
							if (pictInfo.TheProductItemIdentifier != null && _selectedProductItemID != null)
							{
								// Matches by ItemID rather than by object, because the PictureInfo
								// instances can differ between rebuilds.
								if (pictInfo.TheProductItemIdentifier.ItemID == _selectedProductItemID.ItemID)
								{
									pagePreviewComposition.SelectedLayerIndex = tempIndex;
								}
							}

						}

						// If no picture layer was matched, SelectImage falls back to layer 1.
						SelectImage();

						// get a picture representing the text on the page and put it in the composition
						Image pagetextImage = MyController.GetPageTextImage(pageIndex, Math.Max(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height));

						if (pagetextImage != null)
						{
							// Page text goes on as its own frozen layer with zIndex 2, above the
							// pictures; addPageTextBtn_Click finds it by the name "text".
							pagePreviewComposition.AddLayer(
								pagetextImage,
								"text",
								0,0,  // X and Y 
								1, 
								0,
								2,
								Selectability.Collateral,
								Rotatability.Collateral,
								Movability.Frozen,
								Sizeability.Frozen);
						}

						// Must pair with the suspend above; the editor shows the new layers only
						// after this call.
						pagePreviewComposition.ResumeVisualSynchronization();

						// Show the composition if not shown already
						if (!pagePreviewComposition.Visible)
						{
							pagePreviewComposition.Show();
						}
					} // lock

					// make sure the buttons are enabled
					EnableAllButtons(true);
					// Buttons are first all enabled, then the layout and resize buttons are
					// narrowed to what this page allows.
					UpdateLayoutButtons();
					// A new page has been built, so a pending rotate is over and rotation is
					// allowed again.
					_rotateEnabled = true;

					if (_editPanel != null)
					{
						_editPanel.UpdateButtons();
					}
				} // if (pageIndex == _currentPreviewPage...)
			}
			catch(Exception e)
			{
				// Any failure while building layers is logged and ends in the error dialog, which
				// forces the form back.
				_logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
				ShowProblemWithImagesDialog();
			}
		} // DoPreviewPageReady

		// event that an interaction with the composition has taken place
		private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{
			// Selection changes update the stored selection; ROI or aspect fill changes copy the
			// new ROI into the picture's PictureInfo.
			switch (whatChanged)
			{
				case ImaCompositionEditor.LayerChangeMode.Selection:
					// The Selection case expects a PictureInfo tag, since it reads its product
					// item identifier right away.
					_selectedLayerIndex = layerIndex;
					_selectedPictureInfo = tag as PictureInfo;
					// Stored so DoPreviewPageReady can find this picture again after the layers
					// are rebuilt.
					_selectedProductItemID = _selectedPictureInfo.TheProductItemIdentifier;
					makeBiggerBtn.Enabled = MyController.CanMakeBigger(_currentPreviewPage, _selectedPictureInfo);
					if (_editPanel != null)
						_editPanel.UpdateButtons();
					break;
				case ImaCompositionEditor.LayerChangeMode.Roi:
				case ImaCompositionEditor.LayerChangeMode.AspectFill:
					PictureInfo pictInfo = tag as PictureInfo;
					if (pictInfo != null)
					{
						// Written back into the PictureInfo so the next rebuild uses the
						// customer's pan and zoom.
						pictInfo.Roi = pagePreviewComposition.GetLayerRoi(pagePreviewComposition.SelectedLayerIndex);
						if (_editPanel != null)
							_editPanel.UpdateButtons();
					}
					break;
			}
		}

		private void ShowProblemWithImagesDialog()
		{
			// Shown at most once while _renderErrorDialog is set; after OK the form forces a
			// previous so the customer leaves the page that could not be shown.
			if (_renderErrorDialog == null)
			{
				_renderErrorDialog = new KioskMessageBox();
				_renderErrorDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
				_renderErrorDialog.LabelDatabaseKeys = "Common.OK";
				_renderErrorDialog.AutoDismissButtonIndex = 0;
				_renderErrorDialog.AutoDismissSeconds = 0;
				_renderErrorDialog.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
				_renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";

				_renderErrorDialog.Owner = this;

				_renderErrorDialog.ShowDialog();

				// force a previous, we are not actually doing a previous since we haven't finished this form.
				_forcePrevious = true;
				// HandlePrevious passes because _forcePrevious is true, and VerifyPrevious then
				// cleans up without the discard warning.
				HandlePrevious();
			}
		}

		private void makeBiggerBtn_Click(object sender, System.EventArgs e)
		{
			//first get rid of any open edit panels
			DisposeEditPanels();

			// Reads the selected picture and the layout title before and after the resize; whether
			// the title changed decides which undo entry is recorded.
			PictureInfo currPictureInfo = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
			string prevTitle = this.MyController.GetCurrentLayoutTitle(this._currentPreviewPage);
			this.MyController.MakePictureBigger(this._currentPreviewPage, currPictureInfo);
			string newTitle = this.MyController.GetCurrentLayoutTitle(this._currentPreviewPage);
			PictureInfo newBiggerPicInfo = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
			ArrayList undoInfo = null;
			if (prevTitle.Equals(newTitle))
			{
				// Same layout: the pictures swapped places, so copies of both are kept; undo swaps
				// them back with SwapPicturesInPage.
				undoInfo = new ArrayList{this._currentPreviewPage, currPictureInfo.Copy(), newBiggerPicInfo.Copy()};
				this._undoStack.Push(new UndoStackInfo(UndoAction.SwapPictures, undoInfo));
			}
			else
			{
				// New layout: the previous title is kept so undo can ask for that layout again
				// with GetSpecificLayout.
				undoInfo = new ArrayList{this._currentPreviewPage, prevTitle};
				this._undoStack.Push(new UndoStackInfo(UndoAction.MakeBigger, undoInfo));
			}

			UpdateLayoutButtons();
		}

		private void makeSmallerBtn_Click(object sender, System.EventArgs e)
		{
			// Records the layout index and title before shrinking, so a layout change can be
			// undone.
			PictureInfo goSmall = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
			int prevLayoutIndex = this.MyController.GetCurrentLayoutIndex(this._currentPreviewPage);
			string prevTitle = this.MyController.GetCurrentLayoutTitle(this._currentPreviewPage);
			this.MyController.MakePictureSmaller(this._currentPreviewPage, prevLayoutIndex, goSmall);
			int newLayoutIndex = this.MyController.GetCurrentLayoutIndex(this._currentPreviewPage);
			// The page is requested again before reading the selected layer tag, which is then
			// copied into the undo entry.
			this.MyController.GetPreviewPage(this._currentPreviewPage);
			PictureInfo newSmallerPicInfo = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
			ArrayList undoInfo = null;
			// An unchanged layout index means a swap; otherwise the entry holds page, old index
			// and old title, and undo uses the title at position 2.
			if (prevLayoutIndex == newLayoutIndex)
			{
				undoInfo = new ArrayList{this._currentPreviewPage, goSmall.Copy(), newSmallerPicInfo.Copy()};
				this._undoStack.Push(new UndoStackInfo(UndoAction.SwapPictures, undoInfo));
			}
			else
			{
				// The old index is stored as well, but undo restores by title.
				undoInfo = new ArrayList{this._currentPreviewPage, prevLayoutIndex, prevTitle};
				this._undoStack.Push(new UndoStackInfo(UndoAction.MakeSmaller, undoInfo));
			}

			UpdateLayoutButtons();
		}

		private void changeLayoutBtn_Click(object sender, System.EventArgs e)
		{
			this.MyController.GetNextLayout(this._currentPreviewPage);
			this.MyController.GetPreviewPage(this._currentPreviewPage);
			// No data is needed: undo moves back one layout with GetPreviousLayout.
			this._undoStack.Push(new UndoStackInfo(UndoAction.ChangeLayout, null));

			UpdateLayoutButtons();
		}

		private void undoBtn_Click(object sender, System.EventArgs e)
		{
			// Precondition: the stack is not empty, which the disabled undo button ensures.
			UndoStackInfo undo = this._undoStack.Pop();

			switch (undo._undoAction)
			{
				case UndoAction.ChangeLayout:
					this.MyController.GetPreviousLayout(this._currentPreviewPage);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;
				case UndoAction.Shuffle:
					this.MyController.UnShuffleLayout(this._currentPreviewPage);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;
				case UndoAction.SwapPictures:
					// Swap entries hold page, original copy and current copy in that order;
					// swapping them restores the earlier arrangement.
					int pageIndex = (int) undo._undoInfo[0];
					PictureInfo origPictureInfo = undo._undoInfo[1] as PictureInfo;
					PictureInfo currPictureInfo = undo._undoInfo[2] as PictureInfo;
					this.MyController.SwapPicturesInPage(pageIndex, origPictureInfo, currPictureInfo);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;
				case UndoAction.MovePicture:
					int sourcePagIndex = (int) undo._undoInfo[0];
                    PictureInfo sourcePictInfo = undo._undoInfo[1] as PictureInfo;
					int destPageIndex = (int) undo._undoInfo[2];
					this.MyController.MovePictureToPage(sourcePagIndex, sourcePictInfo, destPageIndex);
					// After a move the selection goes back to the first picture layer.
					_selectedLayerIndex = 1;
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;
				case UndoAction.MakeBigger:
					int biggerPageIndex = (int) undo._undoInfo[0];
					string prevTitle = (string) undo._undoInfo[1];
					this.MyController.GetSpecificLayout(biggerPageIndex, prevTitle);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;

				case UndoAction.MakeSmaller:
					// Restores the layout by its stored title: page at index 0, title at index 2.
					this.MyController.GetSpecificLayout((int) undo._undoInfo[0], (string) undo._undoInfo[2]);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;
			}

			this.UpdateLayoutButtons();
		}

		/// <summary>
		/// Sends the controller a snapshot of the page without its text, so text can be edited over
		/// a clean page.
		/// </summary>
		private void addPageTextBtn_Click(object sender, System.EventArgs e)
		{
			DisposeEditPanels();

			// temporarily remove the page text since we want to grab the page without it
			int pageTextImageLayer = pagePreviewComposition.GetLayerIndex("text");
			if (pageTextImageLayer >= 0)
				pagePreviewComposition.SetLayerVisibility(pageTextImageLayer, false);
			
			// Freeze captures what the editor shows; the text layer is hidden around this call and
			// shown again right after.
			Image displayedImage = pagePreviewComposition.Freeze();
			
			// put the page text back in
			if (pageTextImageLayer >= 0)
				pagePreviewComposition.SetLayerVisibility(pageTextImageLayer, true);
			
			// The snapshot and page index go to the controller, which carries on with the text
			// editing.
			MyController.AddPageTextButtonClicked(_currentPreviewPage, displayedImage);
		}

		private void editPictureBtn_Click(object sender, System.EventArgs e)
		{
			// Normal mode stops MouseDown from starting drags while the edit panel is up;
			// editPanelClosed switches back to ImageSelection.
			pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Normal;

			if(_editPanel == null)
			{
				_editPanel = new FormEditPicturePanel(this);
			}

			_editPanel.Owner = this;
			_editPanel.Show();
		}

		/// <summary>
		/// Reuses the panel if it exists and refreshes its buttons each time it is opened.
		/// </summary>
		private void editPageBtn_Click(object sender, System.EventArgs e)
		{
			if(_editPagePanel == null)
			{
				_editPagePanel = new FormEditPagePanel(this, _clipboardPictures);
			}
 
			// Add page is disabled once the page count reaches the maximum.
			_editPagePanel.SetAddPageButtonEnabled(!(MyController.NumberOfPages == MyController.MaxNumberOfPages));
			_editPagePanel.SetDeletePictureButtonEnabled((MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) > 1));
			// This form hides the add page button and the clipboard in the shared edit page panel.
			_editPagePanel.showAddPageButton = false;
			_editPagePanel.showClipboard = false;

			_editPagePanel.Owner = this;
			_editPagePanel.Show();
		}
		
		/// <summary>
		/// Loads the current page's drop shadow and border flags into the panel before showing it;
		/// the editor Tag must hold a PageInfo, so a page must have been built.
		/// </summary>
		private void effectsBtn_Click(object sender, System.EventArgs e)
		{
			if(_effectsPanel == null)
			{
				_effectsPanel = new FormEffectsPanel(this);
			}
			PageInfo thisPage = null;
			thisPage = this.pagePreviewComposition.Tag as PageInfo;
			_effectsPanel.Effects["Effect.DropShadow"] = thisPage._dropShadowsEnabled;
			_effectsPanel.Effects["Effect.Border"] = thisPage._bordersEnabled;
			_effectsPanel.showApplyToPageBook = false;
			_effectsPanel.UpdateButtons();

			_effectsPanel.Owner = this;
			_effectsPanel.Show();
		}

		private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
		{
     		// A drag starts only in ImageSelection mode, with a selected picture, and when the
     		// press hits at least one layer.
     		if (this.pagePreviewComposition.MouseMode == ImaCompositionEditor.EditMode.ImageSelection &&
				this._selectedPictureInfo != null)
			{
				int[] layersAtPoint = this.pagePreviewComposition.GetLayersAtPoint(e.Location);

				if (layersAtPoint != null && layersAtPoint.Length > 0)
				{
					this._dragWindow = new DragWindow();
					this._dragWindow.Opacity = 0.5;
					MouseEventArgs adjustedMouse = e;
					// The drag window is a quarter of the picture size and offset by an eighth,
					// which puts the pointer at its center: an 800 x 600 picture gives a 200 x 150
					// window offset by 100 and 75.
					this._dragWindow.Location = this.PointToScreen(new Point(this.pagePreviewComposition.Location.X + adjustedMouse.X - this._selectedPictureInfo._picture.Width / 8, this.pagePreviewComposition.Location.Y + adjustedMouse.Y - this._selectedPictureInfo._picture.Height / 8));
					this._dragWindow.Image = this._selectedPictureInfo._picture;
					this._dragWindow.TopMost = true;
					this._dragWindow.Show();
					// The size is set after Show.
					this._dragWindow.Width = this._selectedPictureInfo._picture.Width / 4;
					this._dragWindow.Height = this._selectedPictureInfo._picture.Height / 4;
					this._dragWindow.BringToFront();
					// From here the drag window reports pointer positions through Position and
					// calls WasLetGo on release.
					_dragWindow.StartDragging(this);
				}
			}
		}
		
		#region IDragWindowTarget Members
		///////////////////////////////////////////////////////////////////////
		//
		/// <summary>
		/// Current position of the mouse   
		/// </summary>
		public Point Position { set { this._dropPosition = value; } }
		
		/// <summary>
		/// Handles the drop: inside the editor it swaps the dragged picture with the one under the
		/// pointer; outside, with the edit page panel open, it offers the picture to that panel's
		/// clipboard.
		/// </summary>
		public void WasLetGo(Velneto.PM.GUIComponents.DragWindow dw)
		{
			bool tooManyImages = false;
					
			// _dropPosition is in screen coordinates and is converted to client coordinates for
			// the bounds test.
			if(this.pagePreviewComposition.Bounds.Contains(this.PointToClient(this._dropPosition)))
			{
				int[] layersAtDropPoint = this.pagePreviewComposition.GetLayersAtScreenPoint(this._dropPosition);				
				// No swap when nothing is hit, when the selection is layer 0, or when the picture
				// is dropped on itself.
				if (layersAtDropPoint != null && layersAtDropPoint.Length > 0 && this._selectedLayerIndex != 0 && layersAtDropPoint[0] != this._selectedLayerIndex)
				{
					PictureInfo sourcePictureInfo = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
					PictureInfo destPictureInfo = this.pagePreviewComposition.GetLayerTag(layersAtDropPoint[0]) as PictureInfo;
					// The undo entry stores the destination copy before the source copy; undo
					// passes them to SwapPicturesInPage in that order.
					ArrayList undoInfo = new ArrayList{this._currentPreviewPage, destPictureInfo.Copy(), sourcePictureInfo.Copy()};
					this.MyController.SwapPicturesInPage(this._currentPreviewPage, sourcePictureInfo, destPictureInfo);
					this._undoStack.Push(new UndoStackInfo(UndoAction.SwapPictures, undoInfo));
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					this.UpdateLayoutButtons();
				}
			}
			else if (_editPagePanel != null)
			{
				// Outside the editor the picture leaves the page only if the panel accepts it on
				// its clipboard.
				PictureInfo picInfo = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
				bool success = _editPagePanel.dropPicOnClipboard(picInfo, _dropPosition);
				if (success)
				{
					this.MyController.DeletePictureFromPage(this._currentPreviewPage, picInfo);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
				}
			}
			
			// Drop state is reset and the drag window disposed on every path, whether or not
			// anything changed.
			this._dropPosition = new Point(0, 0);
			if (this._dragWindow != null)
			{
				this._dragWindow.Dispose();
				this._dragWindow = null;
			}
			if (tooManyImages)
				ShowMessageBoxWarning("FormPhotoBookComposition.MaxPicturesPerPageReached", new string[] {MyController.MaxPicturesPerPage.ToString()}, this);
		}
		
		#endregion
		///////////////////////////////////////////////////////////////////////
		#region IEditPicturePanel Members
		///////////////////////////////////////////////////////////////////////
		//
		public void anyButtonClick(string buttonTag)
		{
			// Buttons act only while a picture is selected; nothing happens otherwise.
			if (this._selectedPictureInfo != null)
			{
				// Any picture edit empties the undo history, and the refresh that follows disables
				// undo.
				this._undoStack.Clear();
				UpdateLayoutButtons();
				switch(buttonTag)
				{
					case "ZoomIn":
						this.pagePreviewComposition.ZoomLayerIn(this._selectedLayerIndex);
						break;
					
					case "ZoomOut":
						this.pagePreviewComposition.ZoomLayerOut(this._selectedLayerIndex);
						break;
					
					case "moveLeft":
						this.pagePreviewComposition.PanLayerRoi(this._selectedLayerIndex,  ImaCompositionEditor.RoiPanDirection.Left);
						break;
					
					case "moveRight":
						this.pagePreviewComposition.PanLayerRoi(this._selectedLayerIndex, ImaCompositionEditor.RoiPanDirection.Right);
						break;
					
					case "moveUp":
						this.pagePreviewComposition.PanLayerRoi(this._selectedLayerIndex,  ImaCompositionEditor.RoiPanDirection.Up);
						break;
					
					case "moveDown":
						this.pagePreviewComposition.PanLayerRoi(this._selectedLayerIndex, ImaCompositionEditor.RoiPanDirection.Down);
						break;
					
					case "Rotate":
						// Rotate is blocked until DoPreviewPageReady builds the rotated page and
						// sets it again.
						this._rotateEnabled = false;
						this.MyController.RotatePicture(this._currentPreviewPage, _selectedPictureInfo);
						this.MyController.GetPreviewPage(this._currentPreviewPage);
						break;
					
					case "Enhancement":
						// The full edit tools close all panels first and hand the selected picture
						// to the controller.
						this.DisposeEditPanels();
						this.MyController.EnhancePictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
					
					
					case "RetouchEditButton":
						this.DisposeEditPanels();
						this.MyController.RetouchPictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
					
					case "PetEyeEditButton":
						this.DisposeEditPanels();
						this.MyController.PetEyePictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
					
					
					case "RedEyeEditButton":
						this.DisposeEditPanels();
						this.MyController.RedEyePictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
				
					
					case "BritContEditButton":
						this.DisposeEditPanels();
						this.MyController.BritContPictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
				
					
					case "SepiaEditButton":
						this.DisposeEditPanels();
						this.MyController.SepiaPictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
				
					
					case "ColorAdjustEditButton":
						this.DisposeEditPanels();
						this.MyController.ColorAdjustPictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
				
					
					case "VibrancyEditButton":
						this.DisposeEditPanels();
						this.MyController.ColorRestoreEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;
					
					
					case "ZoomCropEditButton":
						this.DisposeEditPanels();
						this.MyController.ZoomCropPictureEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;

					case "AddTextEditButton":
						this.DisposeEditPanels();
						this.MyController.AddPictureTextEdit(this._currentPreviewPage, _selectedPictureInfo);
						break;

				}
			}
		}
		
		public bool moveDownEnabled
		{
			get
			{
				// CanPanLayerRoi returns a flag set; each move property tests its own bit. The
				// setters of these properties do nothing.
				ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex); 
				return ((directions & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
			}
			set
			{}
		}
		
		public bool moveLeftEnabled
		{
			get
			{
				ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex); 
				return ((directions & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
			}
			set
			{}
		}
		
		public bool moveRightEnabled
		{
			get
			{
				ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex); 
				return ((directions & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
			}
			set
			{}
		}
		
		public bool moveUpEnabled
		{
			get
			{
				ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex); 
				return ((directions & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
			}
			set
			{}
		}
		
		public bool zoomInEnabled
		{
			get
			{
				return this.pagePreviewComposition.CanZoomLayerIn(this._selectedLayerIndex);
			}
			set
			{}
		}
		
		public bool zoomOutEnabled
		{
			get
			{
				return this.pagePreviewComposition.CanZoomLayerOut(this._selectedLayerIndex);
			}
			set
			{}
		}
		
		public bool editPanelClosed
		{
			get
			{
				return false;
			}
			set
			{
				// Closing the edit panel puts the editor back in ImageSelection mode so drags work
				// again; the getter always returns false.
				this.pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.ImageSelection;
			}
		}
		
		#endregion
		///////////////////////////////////////////////////////////////////////
		#region IEffectsPanel Members
		///////////////////////////////////////////////////////////////////////
		//
		public void ApplyEffects(string effectClicked)
		{
			// Effects have no undo entry, so the stack is emptied first.
			this._undoStack.Clear();
			UpdateLayoutButtons();
			PageInfo thisPage = null;
			switch(effectClicked)
			{
				  case "Effect.DropShadow" :
					bool dropShadowValue = _effectsPanel.Effects[effectClicked];
					thisPage = this.pagePreviewComposition.Tag as PageInfo;
					thisPage._dropShadowsEnabled = dropShadowValue;
					// Sets the page flag on the PageInfo in the editor Tag and rebuilds at once,
					// without a renderedImages dictionary, so the completeness check is skipped.
					this.DoPreviewPageReady(this._currentPreviewPage, thisPage);
					break;
					
				  case "Effect.Border" :
					
					bool borderValue = _effectsPanel.Effects[effectClicked];
					thisPage = this.pagePreviewComposition.Tag as PageInfo;
					thisPage._bordersEnabled = borderValue;
					this.DoPreviewPageReady(this._currentPreviewPage, thisPage);
					break;
					
			}
			
		}
		
		/// <summary>
		/// Only stored for the effects panel; ApplyEffects changes the current page alone.
		/// </summary>
		public bool ApplyToPage
		{
			get
			{
				return _applyEffectsToPage;
			}
			set
			{
				_applyEffectsToPage = value;
			}
		}
		
		public bool ApplyToBook
		{
			get
			{
				return _applyEffectsToBook;
			}
			set
			{
				_applyEffectsToBook = value;
			}
		}
		
		/// <summary>
		/// Always reports open, and assignments are ignored.
		/// </summary>
		public bool EffectsPanelClosed
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		
		#endregion
		///////////////////////////////////////////////////////////////////////
		#region IMorePicuresPanel Members
		///////////////////////////////////////////////////////////////////////
		//
		/////////////////////////////////
		// Add picture
		/////////////////////////////////
		//
		public bool AddPictureToPageLargePreview(PictureInfo picInfo, System.Drawing.Point dropPoint, out int page)
		{
			// Adding pictures has no undo entry, so the history is cleared before the attempt.
			this._undoStack.Clear();
			UpdateLayoutButtons();
			// page is always 0 on return.
			page = 0;
			
			try
			{
				// Adds only on page 0 and only while the page holds fewer pictures than
				// MaxPicturesPerPage; otherwise false.
				if(this._currentPreviewPage == 0 && this.MyController.GetNumberOfPicturesOnPage(this._currentPreviewPage) < this.MyController.MaxPicturesPerPage)
				{
					PictureInfo newPicInfo = picInfo;
					this.MyController.AddPictureToPage(newPicInfo, this._currentPreviewPage);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					return true;
				}
			}
			catch(Exception e)
			{
				_logger.LogErr("FormAutoCollageComposition: Error adding the image to the page:"+e+e.StackTrace); 
				return false;
			}
			
			return false;
		}
		
		public bool AddPictureToPageOnSmoothScroller(PictureInfo picInfo, System.Drawing.Point dropPoint, out int page)
		{
			// Since BSAP only supports one page for now not much to do here.
			page = 0;
			// Always refuses, with page set to 0.
			return false;
		}
				
		/////////////////////////////////
		// Message box for too many images
		/////////////////////////////////
		//
		public void ShowMaxPicturesPerPageWarning(Form owner)
		{
			// Shows the max pictures warning over the given owner, with the controller's limit
			// substituted into the message.
			ShowMessageBoxWarning("FormPhotoBookComposition.MaxPicturesPerPageReached", new string[] {MyController.MaxPicturesPerPage.ToString()}, owner);
		}
		
		#endregion
		///////////////////////////////////////////////////////////////////////
		#region IEditPagePanel Members
		///////////////////////////////////////////////////////////////////////
		//
		public void editPageButtonClick(string buttonTag)
		{
			switch(buttonTag)
			{
				case "getMorePictures":
					// All panels, the edit page panel included, are closed before the more
					// pictures panel is opened.
					this.DisposeEditPanels();
					this._morePicturesPanel = new FormMorePicturesPanel(this, this.MyController.CurrentProductItems);
					this._morePicturesPanel.Owner = this;
					this._morePicturesPanel.Show();
					break;

				case "deletePicture":
					this._undoStack.Clear();
					UpdateLayoutButtons();
					PictureInfo pictureInfo = this.pagePreviewComposition.GetLayerTag(this._selectedLayerIndex) as PictureInfo;
					this.MyController.DeletePictureFromPage(this._currentPreviewPage, pictureInfo);
					// After a delete the selection goes back to the first picture layer and the
					// page is requested again.
					this._selectedLayerIndex = 1;
					this.MyController.GetPreviewPage(this._currentPreviewPage);
					break;

				case "changeBackground":
					// Picks the background source by theme in the same order ShowAnyPanels uses,
					// but without checking _wasOnPicturesState.
					if (this.MyController.MyPicturesTheme)
					{
						DisposeEditPanels();
						this._changeBackgroundPanel = new FormChangeBackgroundPanel(this, this.MyController.InputSources());
						this._changeBackgroundPanel.Owner = this;
						this._changeBackgroundPanel.Show();
					}
					else if (MyController.MyPhotoBookTheme)
					{
						DisposeEditPanels();
						if (this.MyController.IsPlainTheme())
						{
							_changeBackgroundPanel = new FormChangeBackgroundPanel(this, MyController.GetGraphicBackgrounds());
						}
						else
						{
							this._changeBackgroundPanel = new FormChangeBackgroundPanel(this, this.MyController.GetPhotobookBackgrounds());
						}
						_changeBackgroundPanel.Owner = this;
						_changeBackgroundPanel.Show();
					}
					else
					{
						DisposeEditPanels();
						this._changeBackgroundPanel = new FormChangeBackgroundPanel(this, this.MyController.GetGraphicBackgrounds());
						this._changeBackgroundPanel.Owner = this;
						this._changeBackgroundPanel.Show();
					}
					break;

				// Accepted but does nothing in this form.
				case "movePicture":
					break;
			}//switch(buttonTag)
		}
		
		
		/////////////////////////////////
		// Clipboard methods
		/////////////////////////////////
		//
		public void clipboardImageClick(object sender, EventArgs e)
		{}
		
		public void clipboardImageMouseMove(object sender, MouseEventArgs m)
		{}
		
		public void clipboardImageMouseUp(object sender, MouseEventArgs m)
		{}
		
		public void clipboardImageMouseDown(object sender, MouseEventArgs m)
		{}
		
		
		/////////////////////////////////
		// Movable methods
		/////////////////////////////////
		//
		public bool EditPagePanelClosed
		{
			get
			{
				// Always reports closed; assignments are ignored.
				return true;
			}
			set
			{
			}
		}
		
		#endregion
		
		#region IPictureSelect Members
		///////////////////////////////////////////////////////////////////////
		#region IPictureSelect Members
		///////////////////////////////////////////////////////////////////////
		//
		public void UnSelectImage()
		{
			// -1 clears the editor selection.
			pagePreviewComposition.SelectedLayerIndex = -1;
		}
		
		public void SelectImage()
		{
			PageInfo thisPage = null;
			thisPage = this.pagePreviewComposition.Tag as PageInfo;
			
			// Selects layer 1, the first picture, when the page has pictures and nothing above the
			// background is selected.
			if (thisPage._pictures.Count > 0 && pagePreviewComposition.SelectedLayerIndex <= 0)
			{
				pagePreviewComposition.SelectedLayerIndex = 1;
			}
		}
		
		public int CurrentPreviewPage
		{
			get
			{
				return this._currentPreviewPage;
			}
		}
		
		/// <summary>
		/// Both bounds are the editor's, since this form shows a single page with no scroller.
		/// </summary>
		public Rectangle previewerBounds
		{
			get
			{
				return pagePreviewComposition.Bounds;
			}
		}
		
		public Rectangle scrollerBounds
		{
			get
			{
				return pagePreviewComposition.Bounds;
			}
		}
		
		#endregion
		#endregion
		
		#region IChangeBackgroundPanel Members
		///////////////////////////////////////////////////////////////////////
		#region IChangeBackgroundPanel Members
		///////////////////////////////////////////////////////////////////////
		//
		//////////////////////////////
		// Change background methods
		//////////////////////////////
		//
		public void backgroundPanelImaViewer_MouseMove(object sender, MouseEventArgs m)
		{}
		
		public void backgroundPanelImaViewer_MouseDown(object sender, MouseEventArgs m)
		{}
		
		public void backgroundPanelImaViewer_MouseUp(object sender, MouseEventArgs m)
		{}
		
		public void backgroundPanelImaViewer_Click(object sender, EventArgs e)
		{
		}

		/////////////////////////////
		// Background application methods
		/////////////////////////////
		//
		public void ApplyBackgroundToLargePreview(int backgroundIndex)
		{
			// Background changes have no undo entry; the history is cleared and the page requested
			// again after the controller applies the change.
			_undoStack.Clear();
			UpdateLayoutButtons();

			MyController.ApplyBackground(backgroundIndex);
			MyController.GetPreviewPage(_currentPreviewPage);
		}

		public void ApplyGraphicBackgroundToLargePreview(int backgroundIndex)
		{
			_undoStack.Clear();
			UpdateLayoutButtons();

			MyController.ApplyGraphicBackground(backgroundIndex);
			MyController.GetPreviewPage(_currentPreviewPage);
		}

		//This is not used at all for auto collage	
		public void ApplyBackgroundToSmoothScroller(int backgroundIndex, System.Drawing.Point _dropPosition)
		{
		}
		
		/// <summary>
		/// Exceptions are logged and not rethrown, so a failed picture background leaves the page
		/// as it was.
		/// </summary>
		public void ApplyPictureBackgroundToLargePreview(int imageIndex)
		{
			try
			{
				_undoStack.Clear();
				UpdateLayoutButtons();

				MyController.ApplyPictureToBackground(imageIndex);
				MyController.GetPreviewPage(_currentPreviewPage);
			}
			catch (Exception e1)
			{
				_logger.LogErr("Exception in ApplyPictureBackgroundToLargePreview(): " + e1.ToString());
			}
		}
		
		public void ApplyPictureBackgroundToSmoothScroller(int imageIndex, System.Drawing.Point _dropPosition)
		{
		}
		
		public void changeBackgroundButtonClick(string buttonTag)
		{
			switch(buttonTag)
			{
				case "changeTheme" :
					DisposeEditPanels();
					// A theme change clears the input flag, so a recreated background panel shows
					// themed backgrounds again.
					_wasOnPicturesState = false;
					MyController.ChangeBackground();
					break;
				
				case "useMyPicture" :
					DisposeEditPanels();
					this._changeBackgroundPanel = new FormChangeBackgroundPanel(this, this.MyController.InputSources());
					this._changeBackgroundPanel.Owner = this;
					this._changeBackgroundPanel.Show();
					break;
				
				case "changeInput" :
					DisposeEditPanels();
					// Changing input sets the flag, so a recreated background panel lists input
					// sources.
					_wasOnPicturesState = true;
					this.MyController.ChangeInput();
					break;
			}//switch(buttonTag)
		}
		
		#endregion
		#endregion

		#region IMorePicturesPanel Members
		///////////////////////////////////////////////////////////////////////
		#region IMorePicturesPanel Members
		///////////////////////////////////////////////////////////////////////
		//
		public bool AddNewPictureToPageLargePreview(int imageIndex, System.Drawing.Point dropPoint)
		{
			// Same rules as AddPictureToPageLargePreview, but the picture is given by image index;
			// errors are logged and give false.
			this._undoStack.Clear();
			UpdateLayoutButtons();
			try
			{
				if(this._currentPreviewPage == 0 && this.MyController.GetNumberOfPicturesOnPage(this._currentPreviewPage) < this.MyController.MaxPicturesPerPage)
				{
					this.MyController.AddNewPictureToPage(imageIndex, this._currentPreviewPage);
					this.MyController.GetPreviewPage(this._currentPreviewPage);
				return true;
			}
			}
			catch(Exception e)
			{
				_logger.LogErr("FormAutoCollageComposition: Error adding the image to the page:"+e+e.StackTrace); 
			}
			
			return false;
		}
		
		public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, System.Drawing.Point dropPoint)
		{
			return false;
		}

		/// <summary>
		/// Only the "changeInput" tag does something: panels close and the controller changes
		/// input.
		/// </summary>
		public void morePicturesButtonClick(string buttonTag)
		{
			switch(buttonTag)
			{			
				case "changeInput" :
					this.DisposeEditPanels();
					this.MyController.ChangeInput();
					break;
			}//switch(buttonTag)
		}
		
		/// <summary>
		/// Write-only pass-through to the controller flags that ShowAnyPanels reads.
		/// </summary>
		public bool MorePicturesPanelVisible
		{
			set
			{this.MyController.MorePicturesPanelVisible = value;}
		}
		
		public bool ChangeBackgroundPanelVisible
		{
			set
			{this.MyController.ChangeBackgroundPanelVisible = value;}
		}

		/// <summary>
		/// Every known panel name is accepted and ignored.
		/// </summary>
		public void editPanelClosedNamed(string name)
		{
			switch(name)
			{
				case "FormMorePicturesPanel":
					 break;
				case "TextOptionsPanel":
					 break;
				case "ColorSelectionPanel2":
					 break;
				case "PositionDialog":
					 break;
				case "AlignmentDialog":
					 break;
				case "ColorSelectionDialog2":
					 break;
				case "FontSelectionPanel2":
					 break;
			}	
		}
		
		#endregion

		#endregion
		#region IKioskViewTransition3 Members
		public void KioskViewReActivated()
		{
		}

        /// <summary>
        /// Panels are dropped whenever another form comes to the front; their saved visibility lets
        /// ShowAnyPanels bring them back later.
        /// </summary>
        public void KioskViewSuspended()
        {
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            DisposeEditPanels();
        }
        #endregion
        
        /// <summary>
        /// Read by the edit panel to enable its rotate button; cleared during a rotate and set
        /// again when the page is rebuilt.
        /// </summary>
        public bool rotateEnabled
		{
			get
			{
				return _rotateEnabled;
			}
			set
			{
				_rotateEnabled = value;
			}
		}

		/// <summary>
		/// Retry after media removal: detaches handlers, clears controller data, enters the form
		/// again and starts a new layout.
		/// </summary>
		protected override bool MediaRemovedRetry()
		{
			RemoveEventHandlers();

			MyController.ClearOutEverything();
			MyController.EnteringForm();

			// Handlers were removed just above, so adding here gives exactly one subscription
			// each.
			MyController.PageLayoutProgress += new PageLayoutProgressHandler(MyController_PageLayoutProgress);
			MyController.PageLayoutComplete += new PageLayoutCompleteHandler(MyController_PageLayoutComplete);
			MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);

			MyController.LayoutPages();

			return true;
		}

		#region Controller interface
		/// <summary>
		/// What this form needs from its controller: layout and page rendering, picture and
		/// background changes, limits, theme flags, saved panel state and the three layout events.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void LayoutPages();
			void GetPreviewPage(int pageIndex);
			void AddPictureToPage(PictureInfo sourcePicture, int destPage);
			void AddNewPictureToPage(int imageIndex, int pageIndex);
			int GetNumberOfPicturesOnPage(int pageIndex);
			void GetNextLayout(int pageIndex);
			void GetPreviousLayout(int pageIndex);
			void ShuffleLayout(int pageIndex);
			void UnShuffleLayout(int pageIndex);
			void SwapPicturesInPage(int pageIndex, PictureInfo sourcePicture, PictureInfo destPicture);
			void MovePictureToPage(int sourcePage, PictureInfo sourcePicture, int destPage);
			void DeletePictureFromPage(int sourcePage, PictureInfo sourcePicture);
			void AddBlankPage(int sourcePage);
			void ChangeBackground();
			void ChangeInput();
			bool BlankPagesExist();
			bool CanMakeBigger(int pageIndex, PictureInfo pictureInfo);
			int MakePictureBigger(int pageIndex, PictureInfo sourcePicture);
			void MakePictureSmaller(int pageIndex, int layoutIndex, PictureInfo sourcePicture);
			void RotatePicture(int pageIndex, PictureInfo pictureInfo);
			void EnhancePictureEdit(int pageIndex, PictureInfo pictureInfo);
			void RetouchPictureEdit(int pageIndex, PictureInfo pictureInfo);
			void PetEyePictureEdit(int pageIndex, PictureInfo pictureInfo);
			void RedEyePictureEdit(int pageIndex, PictureInfo pictureInfo);
			void BritContPictureEdit(int pageIndex, PictureInfo pictureInfo);
			void SepiaPictureEdit(int pageIndex, PictureInfo pictureInfo);
			void ColorAdjustPictureEdit(int pageIndex, PictureInfo pictureInfo);
			void ColorRestoreEdit(int pageIndex, PictureInfo pictureInfo);
			void ZoomCropPictureEdit(int pageIndex, PictureInfo pictureInfo);
			void AddPictureTextEdit(int pageIndex, PictureInfo pictureInfo);
			void AddPageTextButtonClicked(int pageIndex, Image renderedPage);
			bool CanGetNextLayout(int pageIndex);
			bool CanGetPreviousLayout(int pageIndex);
			Image GetPageTextImage(int pageIndex, int maxDimension);
			IInputSource[] InputSources();
			ProductSelectionList GetPhotobookBackgrounds();
			int NumberOfPages { get; }
			int MaxNumberOfPages { get; }
			int MaxPicturesPerPage { get; }
			/// <summary>
			/// -1 means the edit picture panel was closed; 0 or more is the page it showed, as
			/// written by DisposeEditPanels.
			/// </summary>
			int EditPicturePanelPage { get; set; }
			bool MorePicturesPanelVisible { get; set; }
			bool ChangeBackgroundPanelVisible { get; set; }
			bool IsDuplex { get; }
			string PhotoBookName { get; }
			bool MyPicturesTheme { get; }
			bool IsCutoutOn { get; }
			/// <summary>
			/// These may be raised off the UI thread; the handlers in this form marshal them with
			/// BeginInvoke.
			/// </summary>
			event PageLayoutProgressHandler PageLayoutProgress;
			event PageLayoutCompleteHandler PageLayoutComplete;
			event PreviewPageReadyHandler PreviewPageReady;
			void ApplyBackground(int imageIndex);
			void ApplyBackground(int imageIndex, int pageIndex);
			void ApplyPictureToBackground(int imageIndex);
			void ApplyPictureToBackground(int imageIndex, int pageIndex);
			ArrayList GetGraphicBackgrounds();
			double ProductPageHeightInches { get; }
			double ProductPageWidthInches { get; }
			bool MyPhotoBookTheme { get; }
			void ApplyGraphicBackground(int imageIndex);
			void ClearOutEverything();
			List<IProductItem> CurrentProductItems { get; }
			IInputSource[] InputSourcesUnused();
			bool IsPlainTheme();
			int GetCurrentLayoutIndex(int pageIndex);
			void GetSpecificLayout(int pageIndex, int layoutIndex);
			void GetSpecificLayout(int pageIndex, string layoutTitle);
			string GetCurrentLayoutTitle(int pageIndex);
		}

		/// <summary>
		/// Signatures for the three controller events; the form's handlers also use them as
		/// BeginInvoke targets.
		/// </summary>
		public delegate void PageLayoutCompleteHandler();
		public delegate void PageLayoutProgressHandler(int percentComplete);
		public delegate void PreviewPageReadyHandler(int pageIndex, PageInfo page, Dictionary<string, Image> renderedImages);
		#endregion
	}

}
