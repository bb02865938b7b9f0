/*
 * Runs a kiosk screen that previews a finished photo book one page at a time and lets the customer
 * choose how many copies to order. The view asks its controller for page images through
 * IController, and the controller answers by raising PreviewPageReady and ThumbnailPageReady,
 * which may arrive off the GUI thread and are posted back with BeginInvoke. Activation subscribes
 * to those events and posts PopulateControls, which requests the current preview. The first
 * preview that arrives builds the thumbnail strip and requests every thumbnail.
 * _currentPreviewPage ties together the large preview, the paging buttons and the highlighted
 * thumbnail. Leaving through Done, Previous, Start Over or media removal unsubscribes the
 * handlers.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormFinishPhotoBook : Velneto.PM.GUIComponents.KpkFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
    {       
        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both thumbnail-strip arrows start hidden; when clicked they move the strip's top row by
        /// the scroller's ScrollingAmount.
        /// </summary>
        private ImageButton nextThumbsBtn;
        private ImageButton previousThumbsBtn;
        /// <summary>
        /// Holds one row per page, or in duplex mode one row for page 0, one per facing pair and
        /// possibly one for the last page; the row numbers must match the mapping in
        /// ToggleSelectedThumbnail and DoThumbnailPageReady.
        /// </summary>
        private SmoothScrollBox smoothScroller;
        /// <summary>
        /// Shows the current page as a locked background layer, plus an optional "margin" overlay;
        /// it stays hidden until the first preview image arrives.
        /// </summary>
        private ImaCompositionEditor pagePreviewComposition;
        private ImageButton nextPageBtn;
        private ImageButton previousPageBtn;
        /// <summary>
        /// Its DatabaseKey is switched between the singular and plural keys by
        /// UpdateQuantityControl.
        /// </summary>
        private TransparentLabel quantityLabel;
        /// <summary>
        /// Shows _curQuantity; UpdateQuantityControl overwrites the text on every populate and
        /// quantity click.
        /// </summary>
        private TransparentLabel quantityValue;
        private ImageButton quantityDownBtn;
        private ImageButton quantityUpBtn;
        /// <summary>
        /// OrderTotalVisible is set from the controller's IsPricingEnabled each time the view is
        /// activated.
        /// </summary>
        protected Velneto.PM.GUIComponents.OrderInformationFields orderFields;
        private TransparentLabel bookNameSize;
        /// <summary>
        /// Filled by UpdatePagingButtons with a substituted string holding the 1-based page number
        /// and the page count.
        /// </summary>
        protected TransparentLabel pageNofX;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every child control on a 1024x768 client area and hooks up the click handlers;
        /// each SetChildIndex(..., 0) moves a control to the front, so the last one moved,
        /// bookNameSize, ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextThumbsBtn = new ImageButton();
            this.previousThumbsBtn = new ImageButton();
            this.smoothScroller = new SmoothScrollBox();
            this.pagePreviewComposition = new ImaCompositionEditor();
            this.nextPageBtn = new ImageButton();
            this.previousPageBtn = new ImageButton();
            this.quantityLabel = new TransparentLabel();
            this.quantityValue = new TransparentLabel();
            this.quantityDownBtn = new ImageButton();
            this.quantityUpBtn = new ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.bookNameSize = new TransparentLabel();
            this.pageNofX = new TransparentLabel();
            this.SuspendLayout();
            // 
            // nextThumbsBtn
            // 
            this.nextThumbsBtn.DatabaseKey = "Common.TallArrowNext";
            this.nextThumbsBtn.FontCategory = TextCategory.None;
            this.nextThumbsBtn.Hilighted = false;
            this.nextThumbsBtn.IdentifierForControl = null;
            this.nextThumbsBtn.Location = new System.Drawing.Point(664, 647);
            this.nextThumbsBtn.Name = "nextThumbsBtn";
            this.nextThumbsBtn.Size = new System.Drawing.Size(38, 64);
            this.nextThumbsBtn.StaticContentControl = true;
            this.nextThumbsBtn.TabIndex = 37;
            this.nextThumbsBtn.Text = "nextThumbsBtn";
            this.nextThumbsBtn.TextAlignLocked = false;
            this.nextThumbsBtn.TextColorKey = null;
            this.nextThumbsBtn.TextDatabaseKey = null;
            this.nextThumbsBtn.TextFontCategory = TextCategory.None;
            this.nextThumbsBtn.TextMargin = 0;
            this.nextThumbsBtn.TextOpacity = 255;
            this.nextThumbsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextThumbsBtn.TextUseParentText = false;
            this.nextThumbsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextThumbsBtn.UseVisualStyleBackColor = true;
            this.nextThumbsBtn.Visible = false;
            this.nextThumbsBtn.Click += new System.EventHandler(this.nextThumbsBtn_Click);
            // 
            // previousThumbsBtn
            // 
            this.previousThumbsBtn.DatabaseKey = "Common.TallArrowPrevious";
            this.previousThumbsBtn.FontCategory = TextCategory.None;
            this.previousThumbsBtn.Hilighted = false;
            this.previousThumbsBtn.IdentifierForControl = null;
            this.previousThumbsBtn.Location = new System.Drawing.Point(10, 647);
            this.previousThumbsBtn.Name = "previousThumbsBtn";
            this.previousThumbsBtn.Size = new System.Drawing.Size(38, 64);
            this.previousThumbsBtn.StaticContentControl = true;
            this.previousThumbsBtn.TabIndex = 36;
            this.previousThumbsBtn.Text = "previousThumbsBtn";
            this.previousThumbsBtn.TextAlignLocked = false;
            this.previousThumbsBtn.TextColorKey = null;
            this.previousThumbsBtn.TextDatabaseKey = null;
            this.previousThumbsBtn.TextFontCategory = TextCategory.None;
            this.previousThumbsBtn.TextMargin = 0;
            this.previousThumbsBtn.TextOpacity = 255;
            this.previousThumbsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousThumbsBtn.TextUseParentText = false;
            this.previousThumbsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousThumbsBtn.UseVisualStyleBackColor = true;
            this.previousThumbsBtn.Visible = false;
            this.previousThumbsBtn.Click += new System.EventHandler(this.previousThumbsBtn_Click);
            // 
            // smoothScroller
            // 
            this.smoothScroller.AllowDeselection = false;
            this.smoothScroller.AllowScrollWrap = false;
            this.smoothScroller.AllowSlideScrolling = false;
            this.smoothScroller.BackgroundImageKey = "Photobook.PageScrollerBackground";
            this.smoothScroller.BorderAroundScrollList = 0;
            this.smoothScroller.BorderBetweenControls = 0;
            this.smoothScroller.BorderBetweenRows = 0;
            this.smoothScroller.BorderSize = 0;
            this.smoothScroller.DownButtonImageKey = "Common.TallArrowNext";
            this.smoothScroller.EnhanceSlideScrollingControl = 0;
            this.smoothScroller.HideScrollBar = false;
            this.smoothScroller.HorizontalBuffer = 0;
            this.smoothScroller.ImageKeyBackground = "Photobook.PageScrollerBackground";
            this.smoothScroller.ImageKeyDivider = "";
            this.smoothScroller.ImageKeyDownButton = "Common.TallArrowNext";
            this.smoothScroller.ImageKeyScrollBar = "";
            this.smoothScroller.ImageKeyScrollKnob = "";
            this.smoothScroller.ImageKeySelectionBox = "";
            this.smoothScroller.ImageKeyUpButton = "Common.TallArrowPrevious";
            this.smoothScroller.LeftMargin = 0;
            this.smoothScroller.Location = new System.Drawing.Point(12, 608);
            this.smoothScroller.Name = "smoothScroller";
            this.smoothScroller.NumberOfSelectedRow = -1;
            this.smoothScroller.PauseLayoutRedrawing = false;
            this.smoothScroller.PauseUpdating = false;
            this.smoothScroller.ScrollBarAppearance = ScrollBarType.Buttons;
            this.smoothScroller.ScrollBarImageKey = "";
            this.smoothScroller.ScrollingAmount = 4;
            this.smoothScroller.ScrollingAppearance = ScrollBarType.Buttons;
            this.smoothScroller.ScrollingDirection = default(ScrollDirection);
            this.smoothScroller.ScrollingSpeed = 10;
            this.smoothScroller.ScrollingSteps = 10;
            this.smoothScroller.ScrollKnobImageKey = "";
            this.smoothScroller.SelectedRow = -1;
            this.smoothScroller.SelectionAlwaysVisible = false;
            this.smoothScroller.ShowSelectedRow = false;
            this.smoothScroller.Size = new System.Drawing.Size(690, 152);
            this.smoothScroller.TabIndex = 35;
            this.smoothScroller.TopMargin = 0;
            this.smoothScroller.TopRowAlwaysSelected = false;
            this.smoothScroller.UpButtonImageKey = "Common.TallArrowPrevious";
            this.smoothScroller.UseDeselection = false;
            this.smoothScroller.UseDividers = false;
            this.smoothScroller.UseScrollWrap = false;
            this.smoothScroller.UseSelectedRow = false;
            this.smoothScroller.UseSelectionAlwaysVisible = false;
            this.smoothScroller.UseSlideScrolling = false;
            this.smoothScroller.UseSnapToGrid = true;
            this.smoothScroller.UseTopRowAlwaysSelected = false;
            this.smoothScroller.UseVerticalDivider = false;
            this.smoothScroller.VerticalBuffer = 0;
            this.smoothScroller.VerticalDividerImageKey = "";
            this.smoothScroller.ClickEvent += new ClickEventHandler(this.smoothScroller_ClickEvent);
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
            this.pagePreviewComposition.DefaultLocationLimitMode = default(ImaCompositionEditor.LocationLimitMode);
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.ContentPlacement;
            this.pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.LetterBox;
            this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.None;
            this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
            this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            this.pagePreviewComposition.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pagePreviewComposition.HighlightWidth = 3F;
            this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
            this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Complex;
            this.pagePreviewComposition.Location = new System.Drawing.Point(51, 113);
            this.pagePreviewComposition.MinimumContentRoiWH = 0F;
            this.pagePreviewComposition.MinimumLayerRoiWH = 0F;
            this.pagePreviewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.None;
            this.pagePreviewComposition.MouseWheelRotateSnaps = false;
            this.pagePreviewComposition.Name = "pagePreviewComposition";
            this.pagePreviewComposition.RoiPanFactor = 0.1F;
            this.pagePreviewComposition.RotateSnapDegrees = 0F;
            this.pagePreviewComposition.Selectable = true;
            this.pagePreviewComposition.SelectionHilightVisibility = default(ImaCompositionEditor.HilightVisibility);
            this.pagePreviewComposition.SelectNextLayerOnClick = default(ImaCompositionEditor.SelectNextLayerOnClickMode);
            this.pagePreviewComposition.ShiftFactor = 0.01F;
            this.pagePreviewComposition.Size = new System.Drawing.Size(610, 489);
            this.pagePreviewComposition.SizeHandleDimension = 25;
            this.pagePreviewComposition.TabIndex = 32;
            this.pagePreviewComposition.Text = "pagePreviewComposition";
            this.pagePreviewComposition.ZoomFactor = 1.05F;
            // 
            // nextPageBtn
            // 
            this.nextPageBtn.DatabaseKey = "Common.TallArrowNext";
            this.nextPageBtn.FontCategory = TextCategory.None;
            this.nextPageBtn.Hilighted = false;
            this.nextPageBtn.IdentifierForControl = null;
            this.nextPageBtn.Location = new System.Drawing.Point(664, 327);
            this.nextPageBtn.Name = "nextPageBtn";
            this.nextPageBtn.Size = new System.Drawing.Size(38, 64);
            this.nextPageBtn.StaticContentControl = true;
            this.nextPageBtn.TabIndex = 34;
            this.nextPageBtn.Text = "nextPageBtn";
            this.nextPageBtn.TextAlignLocked = false;
            this.nextPageBtn.TextColorKey = null;
            this.nextPageBtn.TextDatabaseKey = null;
            this.nextPageBtn.TextFontCategory = TextCategory.None;
            this.nextPageBtn.TextMargin = 0;
            this.nextPageBtn.TextOpacity = 255;
            this.nextPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextPageBtn.TextUseParentText = false;
            this.nextPageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextPageBtn.UseVisualStyleBackColor = true;
            this.nextPageBtn.Click += new System.EventHandler(this.nextPageBtn_Click);
            // 
            // previousPageBtn
            // 
            this.previousPageBtn.DatabaseKey = "Common.TallArrowPrevious";
            this.previousPageBtn.FontCategory = TextCategory.None;
            this.previousPageBtn.Hilighted = false;
            this.previousPageBtn.IdentifierForControl = null;
            this.previousPageBtn.Location = new System.Drawing.Point(10, 327);
            this.previousPageBtn.Name = "previousPageBtn";
            this.previousPageBtn.Size = new System.Drawing.Size(38, 64);
            this.previousPageBtn.StaticContentControl = true;
            this.previousPageBtn.TabIndex = 33;
            this.previousPageBtn.Text = "previousPageBtn";
            this.previousPageBtn.TextAlignLocked = false;
            this.previousPageBtn.TextColorKey = null;
            this.previousPageBtn.TextDatabaseKey = null;
            this.previousPageBtn.TextFontCategory = TextCategory.None;
            this.previousPageBtn.TextMargin = 0;
            this.previousPageBtn.TextOpacity = 255;
            this.previousPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousPageBtn.TextUseParentText = false;
            this.previousPageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousPageBtn.UseVisualStyleBackColor = true;
            this.previousPageBtn.Click += new System.EventHandler(this.previousPageBtn_Click);
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "PhotoBook.Products";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = TextCategory.Panel;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(822, 297);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(194, 123);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 53;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "PhotoBook.Products";
            this.quantityLabel.TextFontCategory = TextCategory.Panel;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = TextCategory.Panel;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.IdentifierForControl = null;
            this.quantityValue.Location = new System.Drawing.Point(747, 342);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(58, 34);
            this.quantityValue.StaticContentControl = true;
            this.quantityValue.TabIndex = 52;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = TextCategory.Panel;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
            this.quantityDownBtn.FontCategory = TextCategory.None;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(738, 377);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 51;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = TextCategory.None;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = TextCategory.None;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(738, 297);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 50;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = TextCategory.None;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(746, 503);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = false;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 54;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = false;
            // 
            // bookNameSize
            // 
            this.bookNameSize.DatabaseKey = "";
            this.bookNameSize.Font = new System.Drawing.Font("Arial", 10F);
            this.bookNameSize.FontCategory = TextCategory.None;
            this.bookNameSize.ForeColor = System.Drawing.Color.White;
            this.bookNameSize.IdentifierForControl = null;
            this.bookNameSize.Location = new System.Drawing.Point(48, 87);
            this.bookNameSize.Name = "bookNameSize";
            this.bookNameSize.Size = new System.Drawing.Size(413, 23);
            this.bookNameSize.StaticContentControl = true;
            this.bookNameSize.TabIndex = 86;
            this.bookNameSize.Text = "bookNameSize";
            this.bookNameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bookNameSize.TextAlignLocked = false;
            this.bookNameSize.TextColorKey = null;
            this.bookNameSize.TextDatabaseKey = "";
            this.bookNameSize.TextFontCategory = TextCategory.None;
            this.bookNameSize.TextMargin = 0;
            this.bookNameSize.TextOpacity = 255;
            this.bookNameSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bookNameSize.TextUseParentText = true;
            this.bookNameSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pageNofX
            // 
            this.pageNofX.DatabaseKey = "";
            this.pageNofX.Font = new System.Drawing.Font("Arial", 10F);
            this.pageNofX.FontCategory = TextCategory.None;
            this.pageNofX.ForeColor = System.Drawing.Color.White;
            this.pageNofX.IdentifierForControl = null;
            this.pageNofX.Location = new System.Drawing.Point(467, 87);
            this.pageNofX.Name = "pageNofX";
            this.pageNofX.Size = new System.Drawing.Size(194, 23);
            this.pageNofX.StaticContentControl = true;
            this.pageNofX.TabIndex = 85;
            this.pageNofX.Text = "pageNofX";
            this.pageNofX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pageNofX.TextAlignLocked = false;
            this.pageNofX.TextColorKey = null;
            this.pageNofX.TextDatabaseKey = "";
            this.pageNofX.TextFontCategory = TextCategory.None;
            this.pageNofX.TextMargin = 0;
            this.pageNofX.TextOpacity = 255;
            this.pageNofX.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pageNofX.TextUseParentText = true;
            this.pageNofX.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormFinishPhotoBook
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.bookNameSize);
            this.Controls.Add(this.pageNofX);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.nextThumbsBtn);
            this.Controls.Add(this.previousThumbsBtn);
            this.Controls.Add(this.smoothScroller);
            this.Controls.Add(this.pagePreviewComposition);
            this.Controls.Add(this.nextPageBtn);
            this.Controls.Add(this.previousPageBtn);
            this.MessageTextKey = "FormFinishPhotoBook.Instructions";
            this.Name = "FormFinishPhotoBook";
            this.Text = "FormFinishPhotoBook";
            this.Controls.SetChildIndex(this.previousPageBtn, 0);
            this.Controls.SetChildIndex(this.nextPageBtn, 0);
            this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
            this.Controls.SetChildIndex(this.smoothScroller, 0);
            this.Controls.SetChildIndex(this.previousThumbsBtn, 0);
            this.Controls.SetChildIndex(this.nextThumbsBtn, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.pageNofX, 0);
            this.Controls.SetChildIndex(this.bookNameSize, 0);
            this.ResumeLayout(false);
        }

        #endregion Designer Members

        /// <summary>
        /// Builds the controls only; the composition-editor settings and the _logger created by the
        /// ViewSettings constructor are not applied on this path.
        /// </summary>
        public FormFinishPhotoBook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the base Controller cast to IController, which is null if it does not implement
        /// that interface; when no controller is set and DebugMode is on, it creates one
        /// DummyController on first use and reuses it.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (null == Controller && DebugMode)
                {
                    if (null == _dummy)
                    {
                        _dummy = new DummyController(null);
                    }

                    return _dummy as IController;
                }

                return (Controller as IController);
            }
        }

        /// <summary>
        /// Reapplies the preview's scale mode, hit-test mode and ROI treatment after
        /// InitializeComponent, and creates the logger used by the catch blocks of the two
        /// Do...Ready handlers.
        /// </summary>
        public FormFinishPhotoBook(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            this.pagePreviewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.LetterBox;
            this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Complex;
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.ContentPlacement;
            _logger = new LoggingHelper("FormFinishPhotoBook");
        }

        #region IKioskViewTransition interface

        public override void KioskViewActivated()
        {
            // Clears the start-over flag that ShowProblemWithImagesDialog may have left set on a
            // previous visit.
            _forceStartOver = false;
            _formActive = true;
            MyController.EnteringForm();        // gets the default product's preview and thumbs

            // Removing before adding keeps exactly one subscription when the view is activated
            // again, because removing a handler that is not attached does nothing.
            MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
            MyController.PreviewPageReady += new PreviewPageReadyHandler(MyController_PreviewPageReady);

            this.MyController.ThumbnailPageReady -= new PreviewPageReadyHandler(MyController_ThumbnailPageReady);
            this.MyController.ThumbnailPageReady += new PreviewPageReadyHandler(MyController_ThumbnailPageReady);


            // _media must be set before PopulateControls runs, since that method and
            // UpdatePagingButtons use it for text lookups.
            _media = MediaSupport.Instance;

            StartCheckingForMediaGone();

            // The preview stays hidden until DoPreviewPageReady shows it, and EditMode.None makes
            // it display-only.
            this.pagePreviewComposition.Hide();
            this.pagePreviewComposition.MouseMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.EditMode.None;
            orderFields.OrderTotalVisible = MyController.IsPricingEnabled;

            this.PlayAudio();

            // BeginInvoke defers PopulateControls until this activation call has returned and the
            // message loop processes the posted call.
            this.BeginInvoke(new MethodInvoker(this.PopulateControls));
        }

        /// <summary>
        /// Marks the form inactive so error dialogs and media retries no longer act; the controller
        /// events are unsubscribed separately by RemoveEventHandlers.
        /// </summary>
        public virtual void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }

        #endregion

        #region IKioskActionSettings interface

        /// <summary>
        /// The Done action is always shown; its text and graphic come from the two key properties
        /// below.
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

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }

        /// <summary>
        /// Ignored until PopulateControls has set _allowToNavigate. A controller that also
        /// implements IController2 can ask for the page index to be reset to 0; otherwise the
        /// current page is kept for the next visit. The thumbnail rows are removed before the base
        /// class navigates.
        /// </summary>
        public override void HandleAction()
        {
            if (_allowToNavigate)
            {
                IController2 controller = this.MyController as IController2;
                if (controller != null)
                {
                    if (controller.resetPageIndex)
                    {
                        _currentPreviewPage = 0;
                    }
                }
                this.RemoveEventHandlers();
                this.smoothScroller.RemoveAllRows(true);
                base.HandleAction();
            }
        }

        /// <summary>
        /// Always returns to page 0 on the next visit and unsubscribes; the thumbnail strip is
        /// cleared later, when PopulatePageScroller or PopulatePageScrollerDuplex rebuilds it.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_allowToNavigate)
            {
                _currentPreviewPage = 0;                    
                this.RemoveEventHandlers();
                
                base.HandlePrevious();
            }
        }

        /// <summary>
        /// A start over forced by the render error dialog skips both the _allowToNavigate gate and
        /// the base confirmation; otherwise the page index and handlers are reset only when the
        /// base returns true.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            if (_forceStartOver)
            {
                _currentPreviewPage = 0;
                this.RemoveEventHandlers();
                return true;
            }

            bool result = false;
            if (_allowToNavigate)
            {
                result = base.VerifyStartOver();
                if (result)
                {
                    _currentPreviewPage = 0;
                    this.RemoveEventHandlers();
                }
            }

            return result;
        }


        #endregion

        #region Skinable Screen
        /// <summary>
        /// Runs through BeginInvoke, so it can execute after the user has already left; the
        /// IsActiveForm check drops it in that case.
        /// </summary>
        protected virtual void PopulateControls()
        {
            if (!this.IsActiveForm)
            {
                return;
            }

            // Tells the next preview arrival to rebuild the thumbnail strip and request all
            // thumbnails.
            _needPageThumbnails = true;

            this.UpdatePagingButtons();

            _curQuantity = MyController.ProductQuantity;  // after printing another order, or looking at another product, we need to reset to 1.  Also copy is > 1.
            UpdateQuantityControl();

            // Resolves the book name to its metric or English key before looking up the display
            // text.
            string resolvedKey = _media.GetMetricOrEnglishKey(MyController.PhotoBookName);
            this.bookNameSize.Text = _media.GetTextString(resolvedKey);

            // The request is asynchronous; the image comes back through PreviewPageReady.
            MyController.GetPreviewPage(_currentPreviewPage);

            // From here on, Done, Previous and Start Over are honoured.
            this._allowToNavigate = true;
        }

        /// <summary>
        /// Zero-based index of the final page; with a page count of 0 it is -1, so the next-page
        /// button stays disabled.
        /// </summary>
        private int LastPage
        {
            get
            {
                return (MyController.NumberOfPages - 1);
            }
        }

        /// <summary>
        /// For example, page index 0 of a 20-page book disables Previous, enables Next and fills
        /// pageNofX with "1" and "20".
        /// </summary>
        private void UpdatePagingButtons()
        {
            previousPageBtn.Enabled = _currentPreviewPage > 0;
            nextPageBtn.Enabled = _currentPreviewPage < LastPage;

            int desktopNumber = _currentPreviewPage + 1;
            this.pageNofX.Text = _media.GetTextStringSubst("PhotoBook.PageNofX"
                                                        , new string[] { desktopNumber.ToString()
                                                                       , MyController.NumberOfPages.ToString() });

        }

        private void UpdatePageScrollingButtons()
        {
        }

        /// <summary>
        /// Maps a page to its strip row. Without duplex, the row is the page index. In duplex mode
        /// page 0 is row 0 and later pages pair up as row 1 + (page - 1) / 2, so pages 1 and 2 are
        /// row 1, and page 5 is 1 + 4 / 2 = row 3. It returns quietly if that row has not been
        /// built yet, as happens before the first preview arrives.
        /// </summary>
        private void ToggleSelectedThumbnail(int pageIndex, bool isSelected)
        {
            int rowNumber = pageIndex;
            if (MyController.IsDuplex && pageIndex > 0)
            {
                rowNumber = 1 + (pageIndex - 1) / 2;
            }

            List<System.Windows.Forms.Control> row = this.smoothScroller.GetControlsInRow(rowNumber);
            if (row == null || row.Count == 0)
            {
                return;
            }
            // In a facing pair the odd page is on the left and the even page on the right, so page
            // 3 selects the left cell and page 4 the right one.
            if (row[0] is GUIComponents.PhotoBookPagePreview)
            {
                GUIComponents.PhotoBookPagePreview bkPreview = row[0] as GUIComponents.PhotoBookPagePreview;
                GUIComponents.CompositionCell cell;
                if (pageIndex % 2 == 0)
                {
                    cell = bkPreview.CompositionCellRight;
                }
                else
                {
                    cell = bkPreview.CompositionCellLeft;
                }
                cell.Selected = isSelected;
            }
            else if (row[0] != null)
            {
                GUIComponents.CompositionCell cell = row[0] as GUIComponents.CompositionCell;
                cell.Selected = isSelected;
            }

            this.smoothScroller.NumberOfSelectedRow = rowNumber;
        }

        /// <summary>
        /// Creates the scroller based on thumbnails for each page
        /// </summary>
        private void PopulatePageScroller()
        {
            // Clearing first makes repopulation replace the strip rather than append to it.
            this.smoothScroller.RemoveAllRows(true);

            // Each cell's Tag holds the zero-based page index that smoothScroller_ClickEvent reads
            // back, while its label is 1-based; the composition stays hidden until its thumbnail
            // arrives.
            for (int i = 0; i < MyController.NumberOfPages; i++)
            {
                ArrayList row = new ArrayList(1);

                GUIComponents.CompositionCell itemControl = new GUIComponents.CompositionCell();
                itemControl.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                itemControl.Selected = (i == _currentPreviewPage);
                itemControl.CellLabelText = (i + 1).ToString();
                itemControl.Tag = i;
                itemControl.CompositionVisible = false;
                itemControl.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.LetterBox;

                row.Add(itemControl);

                this.smoothScroller.AddControls(row);
            }
        }


        /// <summary>
        /// Lays out a duplex book as a lone page 0, then facing pairs, then a lone last page when
        /// the page count is even. With 20 pages: row 0 is page 0, the loop builds pairs (1,2)
        /// through (17,18) in rows 1 to 9, and row 10 holds page 19, which matches 1 + (19 - 1) / 2
        /// = 10. With 21 pages the pairs run through (19,20) and no lone row is added.
        /// </summary>
        private void PopulatePageScrollerDuplex()
        {
            this.smoothScroller.RemoveAllRows(true);
            this.smoothScroller.ImageKeyBackground = "Photobook.PageScrollerBackground";
            // Every branch scrolls one row at a time; only portrait books use no gap between
            // controls, the others use 14.
            if (MyController.isPortrait)
            {
                this.smoothScroller.ScrollingAmount = 1;
                this.smoothScroller.BorderBetweenControls = 0;
            }
            else if (MyController.isSquare)
            {
                this.smoothScroller.ScrollingAmount = 1;
                this.smoothScroller.BorderBetweenControls = 14;
            }
            else
            {
                this.smoothScroller.ScrollingAmount = 1;
                this.smoothScroller.BorderBetweenControls = 14;
            }

            // first time is one cell
            ArrayList row = new ArrayList(1);

            GUIComponents.CompositionCell itemControl1 = new GUIComponents.CompositionCell();
            itemControl1.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
            itemControl1.Selected = (0 == _currentPreviewPage);
            itemControl1.CellLabelText = (1).ToString();
            itemControl1.Name = "Page" + 0;
            itemControl1.Tag = 0;
            itemControl1.Size = new System.Drawing.Size(152, 152);
            itemControl1.CompositionVisible = false;
            itemControl1.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.LetterBox;
            // setPortrait receives true for portrait books and false for square ones; landscape
            // cells are left unchanged.
            if (MyController.isPortrait || MyController.isSquare)
            {
                itemControl1.setPortrait(!MyController.isSquare);
            }
            row.Add(itemControl1);
            this.smoothScroller.AddControls(row);

            GUIComponents.PhotoBookPagePreview bkPreview;
            GUIComponents.CompositionCell itemControl2;

            // remaining are in pairs
            bool isEven = (MyController.NumberOfPages % 2) == 0;
            // The bound NumberOfPages - 1 stops before the final page, so that for an even count
            // the final page is left to the lone cell below.
            for (int j = 1; j < MyController.NumberOfPages - 1; j += 2)
            {
                bkPreview = new GUIComponents.PhotoBookPagePreview();
                row = new ArrayList(1);

                itemControl1 = bkPreview.CompositionCellLeft;
                itemControl2 = bkPreview.CompositionCellRight;

                itemControl1.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                itemControl1.Selected = (j == _currentPreviewPage);
                itemControl1.CellLabelText = (j + 1).ToString();
                itemControl1.Name = "Page" + j;
                itemControl1.Tag = j;
                itemControl1.Size = new System.Drawing.Size(152, 152);
                itemControl1.CompositionVisible = false;
                itemControl1.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.LetterBox;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    itemControl1.setPortrait(!MyController.isSquare);
                }

                itemControl2.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                itemControl2.Selected = (j + 1 == _currentPreviewPage);
                itemControl2.CellLabelText = ((j + 1) + 1).ToString();
                // This is string concatenation, so for j = 3 the name is "Page31".
                itemControl2.Name = "Page" + j + "1";
                itemControl2.Tag = j + 1;
                itemControl2.Size = new System.Drawing.Size(152, 152);
                itemControl2.CompositionVisible = false;
                itemControl2.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.LetterBox;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    itemControl2.setPortrait(!MyController.isSquare);
                }

                bkPreview.CompositionCellLeft = itemControl1;
                bkPreview.CompositionCellRight = itemControl2;

                bkPreview.Size = new System.Drawing.Size(292, 152);
                if (MyController.isPortrait || MyController.isSquare)
                {
                    bkPreview.setPortrait(!MyController.isSquare);
                }

                row.Add(bkPreview);

                this.smoothScroller.AddControls(row);
            }

            // last is cover
            if (isEven)
            {
                row = new ArrayList(1);

                itemControl1 = new GUIComponents.CompositionCell();
                itemControl1.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                itemControl1.Selected = (MyController.NumberOfPages - 1 == _currentPreviewPage);
                itemControl1.CellLabelText = (MyController.NumberOfPages).ToString();
                itemControl1.Name = "Page" + MyController.NumberOfPages;
                itemControl1.Tag = MyController.NumberOfPages - 1;
                itemControl1.CompositionVisible = false;
                itemControl1.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.LetterBox;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    itemControl1.setPortrait(!MyController.isSquare);
                }
                row.Add(itemControl1);

                this.smoothScroller.AddControls(row);
            }
        }

        /// <summary>
        /// The down button is disabled at 1, so the buttons cannot take the quantity below 1. The
        /// up button is disabled once the quantity reaches MaxBooksPerOrder or PrintsOrdered
        /// reaches MaximumPrintCount; for example, with a maximum of 5 and a quantity of 5, only
        /// Down stays enabled.
        /// </summary>
        private void UpdateQuantityControl()
        {
            this.quantityValue.Text = _curQuantity.ToString();
            if (_curQuantity == 1)
            {
                this.quantityLabel.DatabaseKey = "PhotoBook.Product";
            }
            else
            {
                this.quantityLabel.DatabaseKey = "PhotoBook.Products";
            }

            if (_curQuantity == 1)
            {
                this.quantityDownBtn.Enabled = false;
            }
            else
            {
                this.quantityDownBtn.Enabled = true;
            }

            if ((_curQuantity >= MyController.MaxBooksPerOrder) || (MyController.PrintsOrdered >= MyController.MaximumPrintCount))
            {
                this.quantityUpBtn.Enabled = false;
            }
            else
            {
                this.quantityUpBtn.Enabled = true;
            }

            // The displayed total is refreshed only when pricing is on, matching
            // OrderTotalVisible.
            if (MyController.IsPricingEnabled)
            {
                this.orderFields.OrderTotal = MyController.OrderTotal;
            }
        }

        /// <summary>
        /// Opens at most once, since _renderErrorDialog is set and not cleared here, and only while
        /// the form is active. After the modal dialog closes, it sets _forceStartOver so that
        /// VerifyStartOver accepts without asking, then starts over.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            if ((null == _renderErrorDialog) && this._formActive)
            {
                KioskMessageBox dialog = new KioskMessageBox();

                _renderErrorDialog = dialog;

                dialog.ButtonDatabaseKeys = "Navigate.StartOver";
                dialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                dialog.AutoDismissButtonIndex = 0;
                dialog.AutoDismissSeconds = 0;
                dialog.MessageDatabaseKey = "PhotoBook.ProblemPreparingImages";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dialog.Owner = this;
                dialog.ShowDialog();
                _forceStartOver = true;
                this.HandleStartOver();
            }
        }
        #endregion
        #region Methods dealing with events

        #region EventHandlers
        /// <summary>
        /// The controller may raise this on another thread; there the event is dropped if the form
        /// is inactive, and otherwise posted to the GUI thread with the same delegate type.
        /// </summary>
        private void MyController_PreviewPageReady(int pageIndex, Image page)
        {
            // Delegate to GUI thread, if we're not on it.
            if (this.InvokeRequired)
            {
                if (!this.IsActiveForm)
                {
                    return;
                }
                this.BeginInvoke(new PreviewPageReadyHandler(DoPreviewPageReady),
                                  new object[] { pageIndex, page });
                return;
            }

            DoPreviewPageReady(pageIndex, page);
        }

        /// <summary>
        /// Images for pages other than the current one are ignored, because the user may have moved
        /// on since the request. The named "margin" and "text" layers are removed before the rest,
        /// and the page image is added as a single locked background layer. Any exception is logged
        /// and swallowed, which leaves the previous preview on screen.
        /// </summary>
        private void DoPreviewPageReady(int pageIndex, Image img)
        {
            try
            {
                if (!IsActiveForm)          // user could have touched screen before datacomplete event
                {
                    return;
                }

                if (pageIndex == _currentPreviewPage)
                {
                    this.pagePreviewComposition.SuspendVisualSynchronization();
                    
                    int iMargin = pagePreviewComposition.GetLayerIndex("margin");
                    if (iMargin >= 0)
                    {
                        pagePreviewComposition.RemoveLayer(iMargin, true, true, false);
                    }
                    int iText = pagePreviewComposition.GetLayerIndex("text");
                    if (iText >= 0)
                    {
                        pagePreviewComposition.RemoveLayer(iText, true, true, false);
                    }
                    pagePreviewComposition.RemoveAllLayers(false);      //true - again no need to remove width/height

                    pagePreviewComposition.AddLayer(img
                                                  , "background"
                                                  , 0, 0, 1, 0d
                                                  , 0
                                                  , Selectability.Deselectable
                                                  , Rotatability.RotateLocked
                                                  , Movability.Locked
                                                  , Sizeability.Locked);

                    this.pagePreviewComposition.ResumeVisualSynchronization();

                    // The margin image is rendered at the preview's size for the current page and
                    // laid over the background when binding margins or page numbers are enabled.
                    if (this.MyController.ShowBindingMargin || this.MyController.PrintPageNumbers)
                    {
                        Bitmap pageTextImage = this.MyController.GetBindingMarginImage(this.pagePreviewComposition.Size.Width,
                                                                                       this.pagePreviewComposition.Size.Height,
                                                                                       _currentPreviewPage);
                        this.pagePreviewComposition.AddLayer(pageTextImage
                                                     , "margin"
                                                     , 0
                                                     , 0
                                                     , 1
                                                     , 0
                                                     , 3 // Left|Bottom = 1|2
                                                     , Selectability.Deselectable      // make pnum deselectable
                                                     , Rotatability.RotateLocked
                                                     , Movability.Locked
                                                     , Sizeability.Locked);
                    }

                    if (!this.pagePreviewComposition.Visible)     // updatecontrols will make this one visible for the first time
                    {
                        this.pagePreviewComposition.Show();
                    }
                }

                // This runs on the first preview after PopulateControls even if the image was for
                // another page; clearing the flag first stops later previews from rebuilding the
                // strip.
                if (_needPageThumbnails)
                {
                    _needPageThumbnails = false;
                    if (MyController.IsDuplex)
                    {
                        PopulatePageScrollerDuplex();
                    }
                    else
                    {
                        PopulatePageScroller();
                    }
                    this.UpdatePageScrollingButtons();
                    for (int x = 0; x < MyController.NumberOfPages; x++)
                    {
                        MyController.GetThumbnailPage(x);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
            }
        }

        /// <summary>
        /// Same thread hand-off as MyController_PreviewPageReady, but for thumbnails.
        /// </summary>
        private void MyController_ThumbnailPageReady(int pageIndex, Image page)
        {
            // Delegate to GUI thread, if we're not on it.
            if (this.InvokeRequired)
            {
                if (!this.IsActiveForm)
                {
                    return;
                }
                this.BeginInvoke(new PreviewPageReadyHandler(DoThumbnailPageReady),
                                  new object[] { pageIndex, page });
                return;
            }

            DoThumbnailPageReady(pageIndex, page);
        }

        /// <summary>
        /// Uses the same page-to-row and left/right mapping as ToggleSelectedThumbnail. The cell's
        /// editor is cleared and tagged with the page index. The image is added only when the page
        /// has a theme background or a user background image, so otherwise the cell is shown with
        /// no layers.
        /// </summary>
        private void DoThumbnailPageReady(int pageIndex, Image img)
        {
            try
            {
                if (!IsActiveForm)          // user could have touched screen before datacomplete event
                {
                    return;
                }

                int rowNumber = pageIndex;
                if (MyController.IsDuplex && pageIndex > 0)
                {
                    rowNumber = 1 + (pageIndex - 1) / 2;
                }

                List<System.Windows.Forms.Control> row = this.smoothScroller.GetControlsInRow(rowNumber);
                GUIComponents.CompositionCell itemControl = null;
                GUIComponents.PhotoBookPagePreview bkPreview = null;
                ImaCompositionEditor editor = null;
                if (row[0] is GUIComponents.PhotoBookPagePreview)
                {
                    bkPreview = row[0] as GUIComponents.PhotoBookPagePreview;
                    if (pageIndex % 2 == 0)
                    {
                        itemControl = bkPreview.CompositionCellRight;
                        editor = bkPreview.CompositionCellRightCompositionEditor;
                    }
                    else
                    {
                        itemControl = bkPreview.CompositionCellLeft;
                        editor = bkPreview.CompositionCellLeftCompositionEditor;
                    }
                }
                else
                {
                    itemControl = row[0] as GUIComponents.CompositionCell;
                    editor = itemControl.CompositionControl;
                }

                editor.Tag = pageIndex;
                editor.SuspendVisualSynchronization();

                int iText = editor.GetLayerIndex("text");
                if (iText >= 0)
                {
                    editor.RemoveLayer(iText, true, true, false);
                }
                editor.RemoveAllLayers(false);      //true - again no need to remove width/height

                if ((MyController.GetPhotoBookPage(pageIndex) as IThemeableProductPart).Background != null ||
                    this.MyController.GetPhotoBookPage(pageIndex).BackgroundUserImage != null)
                {
                    editor.AddLayer(img
                                                  , "background"
                                                  , 0, 0, 1, 0d
                                                  , 0
                                                  , Selectability.ForbidPropertyChanges
                                                  , Rotatability.RotateLocked
                                                  , Movability.Locked
                                                  , Sizeability.Locked);
                }

                
                editor.ResumeVisualSynchronization();

                // In a duplex portrait book, the pair is switched back to non-portrait once one of
                // its thumbnails arrives.
                if (MyController.IsDuplex && MyController.isPortrait && bkPreview != null)
                {
                    bkPreview.setPortrait(false);
                }

                if (!itemControl.CompositionVisible)
                {
                    itemControl.CompositionVisible = true;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("DoThumbnailPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
            }
        }
        #endregion EventHandlers

        #region Event Handling Helper Methods

        /// <summary>
        /// Also marks the form inactive, so the error dialog and media retry stop acting until the
        /// next activation.
        /// </summary>
        private void RemoveEventHandlers()
        {
            _formActive = false;
            this.MyController.PreviewPageReady -= new PreviewPageReadyHandler(MyController_PreviewPageReady);
            this.MyController.ThumbnailPageReady -= new PreviewPageReadyHandler(MyController_ThumbnailPageReady);
        }
        #endregion  Event Handling Helper Methods

        #region UIEventHandlers
        /// <summary>
        /// The order matters: deselect the old thumbnail, move the index, request the preview, then
        /// update the buttons and select the new thumbnail. The preview arrives later and
        /// DoPreviewPageReady compares it against the new index.
        /// </summary>
        private void previousPageBtn_Click(object sender, EventArgs e)
        {
            if (_currentPreviewPage >= 1)
            {
                ToggleSelectedThumbnail(_currentPreviewPage, false);

                _currentPreviewPage--;
                MyController.GetPreviewPage(_currentPreviewPage);
                UpdatePagingButtons();

                ToggleSelectedThumbnail(_currentPreviewPage, true);
            }
        }

        private void nextPageBtn_Click(object sender, EventArgs e)
        {
            if (_currentPreviewPage < LastPage)
            {
                ToggleSelectedThumbnail(_currentPreviewPage, false);

                _currentPreviewPage++;
                MyController.GetPreviewPage(_currentPreviewPage);
                UpdatePagingButtons();

                ToggleSelectedThumbnail(_currentPreviewPage, true);
            }
        }

        /// <summary>
        /// Clamps at row 0 so the strip never scrolls above the first row.
        /// </summary>
        private void previousThumbsBtn_Click(object sender, EventArgs e)
        {
            int topRow = this.smoothScroller.NumberOfTopRow;
            topRow = topRow - this.smoothScroller.ScrollingAmount;
            if (topRow < 0)
            {
                topRow = 0;
            }
            this.smoothScroller.ScrollUntilRowAtTop(topRow);
            UpdatePageScrollingButtons();
        }

        /// <summary>
        /// Clamps to NumberOfPages - 1, a page count rather than a row count.
        /// </summary>
        private void nextThumbsBtn_Click(object sender, EventArgs e)
        {
            int topRow = this.smoothScroller.NumberOfTopRow;
            topRow = topRow + this.smoothScroller.ScrollingAmount;
            if (topRow >= MyController.NumberOfPages)
            {
                topRow = MyController.NumberOfPages - 1;
            }
            this.smoothScroller.ScrollUntilRowAtTop(topRow);
            UpdatePageScrollingButtons();
        }

        /// <summary>
        /// In a pair row, LeftCompTouched picks the side. The Tag is read as int?, so a missing or
        /// non-integer Tag does nothing, and clicking the current page does nothing.
        /// </summary>
        private void smoothScroller_ClickEvent(int rownum)
        {
            List<System.Windows.Forms.Control> row = this.smoothScroller.GetControlsInRow(rownum);
            if (row == null || row.Count == 0)
            {
                return;
            }

            GUIComponents.CompositionCell itemControl;
            if (row[0] is GUIComponents.PhotoBookPagePreview)
            {
                GUIComponents.PhotoBookPagePreview bkPreview = row[0] as GUIComponents.PhotoBookPagePreview;
                if (bkPreview.LeftCompTouched)
                {
                    itemControl = bkPreview.CompositionCellLeft;
                }
                else
                {
                    itemControl = bkPreview.CompositionCellRight;
                }
            }
            else
            {
                itemControl = row[0] as GUIComponents.CompositionCell;
            }

            int? selectedPage = itemControl.Tag as int?;

            if (selectedPage.HasValue && selectedPage.Value != _currentPreviewPage)
            {
                ToggleSelectedThumbnail(_currentPreviewPage, false);

                _currentPreviewPage = selectedPage.Value;
                MyController.GetPreviewPage(_currentPreviewPage);
                UpdatePagingButtons();

                ToggleSelectedThumbnail(_currentPreviewPage, true);
            }
        }

        /// <summary>
        /// Returns false when the form is already inactive; otherwise it unsubscribes from the
        /// controller and returns true.
        /// </summary>
        protected override bool MediaRemovedRetry()
        {
            if (!_formActive)
            {
                return false;
            }
            this.RemoveEventHandlers();
            return true;
        }

        /// <summary>
        /// There is no bounds check here; the limit relies on UpdateQuantityControl having disabled
        /// the button. The new value is pushed to the controller before the refresh, so the refresh
        /// reads updated limits and totals.
        /// </summary>
        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            _curQuantity++;
            MyController.ProductQuantity = _curQuantity;
            UpdateQuantityControl();
        }

        /// <summary>
        /// Relies on the down button being disabled at 1 to keep the quantity from reaching 0.
        /// </summary>
        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            _curQuantity--;
            MyController.ProductQuantity = _curQuantity;
            UpdateQuantityControl();
        }
        #endregion UIEventHandlers
        #endregion Methods dealing with events

        #region LocalVariables

        /// <summary>
        /// Created lazily by MyController only in DebugMode when no controller is set.
        /// </summary>
        private DummyController _dummy = null;
        protected LoggingHelper _logger;
        /// <summary>
        /// Zero-based index of the page shown in the large preview; it survives across visits
        /// unless Previous, Start Over or IController2.resetPageIndex resets it.
        /// </summary>
        private int _currentPreviewPage = 0;
        private bool _needPageThumbnails = true;
        /// <summary>
        /// Set only after the render error dialog, so that VerifyStartOver proceeds without
        /// confirmation.
        /// </summary>
        private bool _forceStartOver = false;
        /// <summary>
        /// Cleared by KioskViewRemoved and RemoveEventHandlers, set again on activation; it gates
        /// the error dialog and MediaRemovedRetry.
        /// </summary>
        private bool _formActive = true;

        /// <summary>
        /// Stays false until the first PopulateControls, which keeps HandleAction, HandlePrevious
        /// and VerifyStartOver inert during loading.
        /// </summary>
        private bool _allowToNavigate = false;

        /// <summary>
        /// Loaded from the controller's ProductQuantity in PopulateControls, then changed only by
        /// the quantity buttons.
        /// </summary>
        private int _curQuantity = 1;

        private IMediaSupport _media;

        /// <summary>
        /// Holds the error dialog once it has been shown, which keeps ShowProblemWithImagesDialog
        /// from opening a second one.
        /// </summary>
        private KioskMessageBox _renderErrorDialog;

        #endregion LocalVariables

#region IControlledView interface
        //Flag to reset page index;
        public interface IController2
        {
            /// <summary>
            /// Read by HandleAction only, when the controller also implements this interface.
            /// </summary>
            bool resetPageIndex { get; }
        }
#endregion IControlledView interface

        #region public members, delegates and Controller members

        /// <summary>
        /// Used as the signature of both controller events and as the delegate passed to
        /// BeginInvoke.
        /// </summary>
        public delegate void PreviewPageReadyHandler(int pageIndex, System.Drawing.Image page);

        // must provide this interface to the controller
        public interface IController
        {
            // These "interface" methods can tell the controller to cause sent events back to the view
            void EnteringForm();
            /// <summary>
            /// Answered asynchronously through PreviewPageReady with the same page index.
            /// </summary>
            void GetPreviewPage(int page);
            /// <summary>
            /// Answered asynchronously through ThumbnailPageReady; the view requests every page
            /// once per populate.
            /// </summary>
            void GetThumbnailPage(int page);

            // used for page text dialog display
            Image GetPageTextImage(int page, int maxDimension);

            // used for margin image display option 
            Bitmap GetBindingMarginImage(int previewWidth, int previewHeight, int pageIndex);

            /// <summary>
            /// Read when the view is populated and written on each quantity click.
            /// </summary>
            int ProductQuantity { get; set; }
            int MaxBooksPerOrder { get; }
            int MaximumPrintCount { get; }
            /// <summary>
            /// Drives the strip layout, the paging limits and the page counter.
            /// </summary>
            int NumberOfPages { get; }
            int PrintsOrdered { get; }

            /// <summary>
            /// Switches the thumbnail strip between one row per page and the paired layout.
            /// </summary>
            bool IsDuplex { get; }
            bool IsPricingEnabled { get; }
            bool PrintPageNumbers { get; }
            bool ShowBindingMargin { get; }


            string PhotoBookName { get; }
            string OrderTotal { get; }


            event PreviewPageReadyHandler PreviewPageReady;
            event PreviewPageReadyHandler ThumbnailPageReady;
            /// <summary>
            /// Portrait and square choose the cell orientation and spacing in the duplex strip.
            /// </summary>
            bool isPortrait { get; }
            bool isSquare { get; }

            Image GetImage(uint width, uint heigth);
            Image GetImage(int pageIndex, uint width, uint heigth);
            Image GetRenderedImage(string identifier);

            /// <summary>
            /// The returned page is checked for a theme background or a user background image
            /// before a thumbnail layer is added.
            /// </summary>
            IPhotoBookPage GetPhotoBookPage(int pageIndex);
            bool IsCoverPage(int pageIndex);
            string GetPhotoBookPageLabelText(int pageIndex);
        }
        #endregion
    }
}
