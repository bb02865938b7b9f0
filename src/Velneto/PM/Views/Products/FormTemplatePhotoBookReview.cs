/*
 * A kiosk review screen shows photo book creatives either twelve to a page or one at a time, with
 * arrows to page through them, and lets the user choose how many sets to print. On activation it
 * passes the media state, page size and review mode to its controller, works out the quantity
 * limit, subscribes to ThumbnailReady and redraws the current page. ShowPage resets the cells and
 * reports the page to the controller, and pictures arrive later through ThumbnailReady, which
 * places each one by its absolute creative index. Each way of leaving the form (Done, Previous,
 * Start Over, the timeouts, touching a creative) unsubscribes from ThumbnailReady, and all but the
 * creative touch also clear _formActive so that late thumbnails are ignored. When there is no
 * controller and DebugMode is set, MyController returns a DummyController.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
    public class FormTemplatePhotoBookReview : KioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        //desktop locals
        private System.ComponentModel.Container components = null;

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        private ImageButton arrowPrev;
        private ImageButton arrowNext;
        private ImageButton arrowUp;
        private ImageButton arrowDown;
        private Velneto.RetailPlatform.Gui.WinForm.TextField calendarQty;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel calendarQtyLabel;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel bigButtonPlatform;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel smallButtonPlatform;
        private Velneto.PM.GUIComponents.OrderInformationFields orderFields;

        private CreativeThumb imageCellBig;
        private CreativeThumb imageCell1;
        private CreativeThumb imageCell2;
        private CreativeThumb imageCell3;
        private CreativeThumb imageCell4;
        private CreativeThumb imageCell5;
        private CreativeThumb imageCell6;
        private CreativeThumb imageCell7;
        private CreativeThumb imageCell8;
        private CreativeThumb imageCell9;
        private CreativeThumb imageCell10;
        private CreativeThumb imageCell11;
        private CreativeThumb imageCell12;
        #region desire

        /// <summary>
        /// Clears preview mode so that KioskViewActivated shows the quantity controls, collects the
        /// twelve small cells into _imageCells, and reads MediaState from a navigator attribute,
        /// using an empty string when the attribute is absent.
        /// </summary>
        public FormTemplatePhotoBookReview(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            int i;
            String tempText;

            InitializeComponent();

            _logger = new LoggingHelper("FormTemplatePhotoBookReview");

            String mode = viewSettings.Navigator.GetAttribute("viewMode", "");

            _modePreview = false;

            MessageTextKey = "FormTemplatePhotoBookReview.ReviewMessage";

            orderFields.OrderTotalVisible = true;
            viewLabel.DatabaseKey = "FormTemplatePhotoBookReview.viewLabel";

            calendarQtyLabel.DatabaseKey = "PhotoBook.Product";

            _imageCells = new CreativeThumb[] { imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6, imageCell7, imageCell8, imageCell9, imageCell10, imageCell11, imageCell12 };
            _MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");

            // The cell number is zero-padded to two digits, so cell 7 gets
            // "FormViewMonths.cellBackground07" and cell 12 gets "...12". This loop also overrides
            // the ViewSize and ViewLocation that the designer set on each cell.
            for (i = 1; i <= _imageCells.Length; i++)
            {
                tempText = i.ToString();
                if (tempText.Length == 1)
                {
                    tempText = "0" + tempText;
                }
                _imageCells[i - 1].BackgroundDBKey = "FormViewMonths.cellBackground" + tempText;
                _imageCells[i - 1].ViewSize = new System.Drawing.Size(130, 162);
                _imageCells[i - 1].ViewLocation = new System.Drawing.Point(15, 17);
                _imageCells[i - 1].Text = "";
            }
        }
        #endregion desire

        #region Flag
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The quantity arrows, quantity field and label start hidden until activation shows them,
        /// and imageCellBig starts hidden until 1-up view. Every cell shares
        /// imageCell_ImageCellTouched. Because each SetChildIndex(…, 0) call moves that control to
        /// the front, the control handled last (viewLabel) ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.arrowPrev = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.calendarQty = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.calendarQtyLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageCellBig = new CreativeThumb();
            this.imageCell1 = new CreativeThumb();
            this.imageCell2 = new CreativeThumb();
            this.imageCell3 = new CreativeThumb();
            this.imageCell4 = new CreativeThumb();
            this.imageCell5 = new CreativeThumb();
            this.imageCell6 = new CreativeThumb();
            this.imageCell7 = new CreativeThumb();
            this.imageCell8 = new CreativeThumb();
            this.imageCell9 = new CreativeThumb();
            this.imageCell10 = new CreativeThumb();
            this.imageCell11 = new CreativeThumb();
            this.imageCell12 = new CreativeThumb();
            this.bigButtonPlatform = new BorderPanel();
            this.smallButtonPlatform = new BorderPanel();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.viewLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.view12Btn = new ImageButton();
            this.view1Btn = new ImageButton();
            this.SuspendLayout();
            // 
            // arrowPrev
            // 
            this.arrowPrev.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.arrowPrev.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowPrev.Hilighted = false;
            this.arrowPrev.IdentifierForControl = null;
            this.arrowPrev.Location = new System.Drawing.Point(1, 687);
            this.arrowPrev.Name = "arrowPrev";
            this.arrowPrev.Size = new System.Drawing.Size(53, 76);
            this.arrowPrev.StaticContentControl = true;
            this.arrowPrev.TabIndex = 8;
            this.arrowPrev.Text = "imageButton1";
            this.arrowPrev.TextAlignLocked = false;
            this.arrowPrev.TextColorKey = null;
            this.arrowPrev.TextDatabaseKey = null;
            this.arrowPrev.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowPrev.TextMargin = 0;
            this.arrowPrev.TextOpacity = ((byte)(255));
            this.arrowPrev.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowPrev.TextUseParentText = false;
            this.arrowPrev.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowPrev.Click += new System.EventHandler(this.arrowPrev_Click);
            // 
            // arrowNext
            // 
            this.arrowNext.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.arrowNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowNext.Hilighted = false;
            this.arrowNext.IdentifierForControl = null;
            this.arrowNext.Location = new System.Drawing.Point(700, 687);
            this.arrowNext.Name = "arrowNext";
            this.arrowNext.Size = new System.Drawing.Size(53, 76);
            this.arrowNext.StaticContentControl = true;
            this.arrowNext.TabIndex = 9;
            this.arrowNext.Text = "imageButton1";
            this.arrowNext.TextAlignLocked = false;
            this.arrowNext.TextColorKey = null;
            this.arrowNext.TextDatabaseKey = null;
            this.arrowNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowNext.TextMargin = 0;
            this.arrowNext.TextOpacity = ((byte)(255));
            this.arrowNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowNext.TextUseParentText = false;
            this.arrowNext.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowNext.Click += new System.EventHandler(this.arrowNext_Click);
            // 
            // arrowUp
            // 
            this.arrowUp.DatabaseKey = "TN6ImageCell.QuantityUp";
            this.arrowUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowUp.Hilighted = false;
            this.arrowUp.IdentifierForControl = null;
            this.arrowUp.Location = new System.Drawing.Point(737, 248);
            this.arrowUp.Name = "arrowUp";
            this.arrowUp.Size = new System.Drawing.Size(75, 43);
            this.arrowUp.StaticContentControl = true;
            this.arrowUp.TabIndex = 13;
            this.arrowUp.Text = "arrowUp";
            this.arrowUp.TextAlignLocked = false;
            this.arrowUp.TextColorKey = null;
            this.arrowUp.TextDatabaseKey = null;
            this.arrowUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowUp.TextMargin = 0;
            this.arrowUp.TextOpacity = ((byte)(255));
            this.arrowUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowUp.TextUseParentText = false;
            this.arrowUp.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowUp.Visible = false;
            this.arrowUp.Click += new System.EventHandler(this.arrowUp_Click);
            // 
            // arrowDown
            // 
            this.arrowDown.DatabaseKey = "TN6ImageCell.QuantityDown";
            this.arrowDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowDown.Hilighted = false;
            this.arrowDown.IdentifierForControl = null;
            this.arrowDown.Location = new System.Drawing.Point(737, 328);
            this.arrowDown.Name = "arrowDown";
            this.arrowDown.Size = new System.Drawing.Size(75, 43);
            this.arrowDown.StaticContentControl = true;
            this.arrowDown.TabIndex = 12;
            this.arrowDown.Text = "arrowDown";
            this.arrowDown.TextAlignLocked = false;
            this.arrowDown.TextColorKey = null;
            this.arrowDown.TextDatabaseKey = null;
            this.arrowDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.arrowDown.TextMargin = 0;
            this.arrowDown.TextOpacity = ((byte)(255));
            this.arrowDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowDown.TextUseParentText = false;
            this.arrowDown.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowDown.Visible = false;
            this.arrowDown.Click += new System.EventHandler(this.arrowDown_Click);
            // 
            // calendarQty
            // 
            this.calendarQty.DatabaseKey = "TN6ImageCell.QuantityFieldBackground";
            this.calendarQty.ForeColor = System.Drawing.Color.White;
            this.calendarQty.Location = new System.Drawing.Point(742, 293);
            this.calendarQty.Name = "calendarQty";
            this.calendarQty.Size = new System.Drawing.Size(63, 34);
            this.calendarQty.TabIndex = 15;
            this.calendarQty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.calendarQty.TextAlignLocked = false;
            this.calendarQty.TextColorKey = null;
            this.calendarQty.TextDatabaseKey = null;
            this.calendarQty.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle_Txt_Blk;
            this.calendarQty.TextMargin = 5;
            this.calendarQty.TextOpacity = ((byte)(255));
            this.calendarQty.TextTrimming = System.Drawing.StringTrimming.Word;
            this.calendarQty.TextUseParentText = true;
            this.calendarQty.Visible = false;
            // 
            // calendarQtyLabel
            // 
            this.calendarQtyLabel.DatabaseKey = null;
            this.calendarQtyLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.calendarQtyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle_Txt_Wht;
            this.calendarQtyLabel.ForeColor = System.Drawing.Color.White;
            this.calendarQtyLabel.IdentifierForControl = null;
            this.calendarQtyLabel.Location = new System.Drawing.Point(821, 293);
            this.calendarQtyLabel.Name = "calendarQtyLabel";
            this.calendarQtyLabel.Size = new System.Drawing.Size(180, 34);
            this.calendarQtyLabel.StaticContentControl = true;
            this.calendarQtyLabel.TabIndex = 19;
            this.calendarQtyLabel.Text = "Photo Book";
            this.calendarQtyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.calendarQtyLabel.TextAlignLocked = false;
            this.calendarQtyLabel.TextColorKey = null;
            this.calendarQtyLabel.TextDatabaseKey = null;
            this.calendarQtyLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle_Txt_Wht;
            this.calendarQtyLabel.TextMargin = 0;
            this.calendarQtyLabel.TextOpacity = ((byte)(255));
            this.calendarQtyLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.calendarQtyLabel.TextUseParentText = true;
            this.calendarQtyLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.calendarQtyLabel.Visible = false;
            // 
            // imageCellBig
            // 
            this.imageCellBig.AdditionalInfoText = "label";
            this.imageCellBig.AdditionalInfoVisible = true;
            this.imageCellBig.BackgroundDBKey = "TN1ImageCell.RegularBackground";
            this.imageCellBig.CellSize = new System.Drawing.Size(648, 609);
            this.imageCellBig.CreativeLabelColorKey = null;
            this.imageCellBig.CreativeLabelDatabaseKey = null;
            this.imageCellBig.ExtraCreativeDBKey = null;
            this.imageCellBig.IdentifierForControl = "";
            this.imageCellBig.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCellBig.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCellBig.LocalizedCoordsLanguage = "";
            this.imageCellBig.Location = new System.Drawing.Point(54, 84);
            this.imageCellBig.Name = "imageCellBig";
            this.imageCellBig.Size = new System.Drawing.Size(648, 609);
            this.imageCellBig.StaticContentControl = false;
            this.imageCellBig.TabIndex = 18;
            this.imageCellBig.ViewLocation = new System.Drawing.Point(15, 10);
            this.imageCellBig.ViewSize = new System.Drawing.Size(616, 581);
            this.imageCellBig.Visible = false;
            this.imageCellBig.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell1
            // 
            this.imageCell1.AdditionalInfoText = "label";
            this.imageCell1.AdditionalInfoVisible = true;
            this.imageCell1.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell1.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell1.CreativeLabelColorKey = null;
            this.imageCell1.CreativeLabelDatabaseKey = null;
            this.imageCell1.ExtraCreativeDBKey = null;
            this.imageCell1.IdentifierForControl = "";
            this.imageCell1.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell1.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(55, 83);
            this.imageCell1.Name = "imageCell1";
            this.imageCell1.Size = new System.Drawing.Size(161, 194);
            this.imageCell1.StaticContentControl = false;
            this.imageCell1.TabIndex = 18;
            this.imageCell1.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell1.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell1.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell2
            // 
            this.imageCell2.AdditionalInfoText = "label";
            this.imageCell2.AdditionalInfoVisible = true;
            this.imageCell2.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell2.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell2.CreativeLabelColorKey = null;
            this.imageCell2.CreativeLabelDatabaseKey = null;
            this.imageCell2.ExtraCreativeDBKey = null;
            this.imageCell2.IdentifierForControl = "";
            this.imageCell2.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell2.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(216, 83);
            this.imageCell2.Name = "imageCell2";
            this.imageCell2.Size = new System.Drawing.Size(161, 194);
            this.imageCell2.StaticContentControl = false;
            this.imageCell2.TabIndex = 18;
            this.imageCell2.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell2.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell2.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell3
            // 
            this.imageCell3.AdditionalInfoText = "label";
            this.imageCell3.AdditionalInfoVisible = true;
            this.imageCell3.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell3.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell3.CreativeLabelColorKey = null;
            this.imageCell3.CreativeLabelDatabaseKey = null;
            this.imageCell3.ExtraCreativeDBKey = null;
            this.imageCell3.IdentifierForControl = "";
            this.imageCell3.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell3.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(377, 83);
            this.imageCell3.Name = "imageCell3";
            this.imageCell3.Size = new System.Drawing.Size(161, 194);
            this.imageCell3.StaticContentControl = false;
            this.imageCell3.TabIndex = 18;
            this.imageCell3.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell3.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell3.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell4
            // 
            this.imageCell4.AdditionalInfoText = "label";
            this.imageCell4.AdditionalInfoVisible = true;
            this.imageCell4.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell4.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell4.CreativeLabelColorKey = null;
            this.imageCell4.CreativeLabelDatabaseKey = null;
            this.imageCell4.ExtraCreativeDBKey = null;
            this.imageCell4.IdentifierForControl = "";
            this.imageCell4.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell4.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(538, 83);
            this.imageCell4.Name = "imageCell4";
            this.imageCell4.Size = new System.Drawing.Size(161, 194);
            this.imageCell4.StaticContentControl = false;
            this.imageCell4.TabIndex = 18;
            this.imageCell4.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell4.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell4.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell5
            // 
            this.imageCell5.AdditionalInfoText = "label";
            this.imageCell5.AdditionalInfoVisible = true;
            this.imageCell5.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell5.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell5.CreativeLabelColorKey = null;
            this.imageCell5.CreativeLabelDatabaseKey = null;
            this.imageCell5.ExtraCreativeDBKey = null;
            this.imageCell5.IdentifierForControl = "";
            this.imageCell5.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell5.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(55, 278);
            this.imageCell5.Name = "imageCell5";
            this.imageCell5.Size = new System.Drawing.Size(161, 194);
            this.imageCell5.StaticContentControl = false;
            this.imageCell5.TabIndex = 18;
            this.imageCell5.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell5.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell5.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell6
            // 
            this.imageCell6.AdditionalInfoText = "label";
            this.imageCell6.AdditionalInfoVisible = true;
            this.imageCell6.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell6.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell6.CreativeLabelColorKey = null;
            this.imageCell6.CreativeLabelDatabaseKey = null;
            this.imageCell6.ExtraCreativeDBKey = null;
            this.imageCell6.IdentifierForControl = "";
            this.imageCell6.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell6.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(216, 278);
            this.imageCell6.Name = "imageCell6";
            this.imageCell6.Size = new System.Drawing.Size(161, 194);
            this.imageCell6.StaticContentControl = false;
            this.imageCell6.TabIndex = 18;
            this.imageCell6.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell6.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell6.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell7
            // 
            this.imageCell7.AdditionalInfoText = "label";
            this.imageCell7.AdditionalInfoVisible = true;
            this.imageCell7.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell7.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell7.CreativeLabelColorKey = null;
            this.imageCell7.CreativeLabelDatabaseKey = null;
            this.imageCell7.ExtraCreativeDBKey = null;
            this.imageCell7.IdentifierForControl = "";
            this.imageCell7.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell7.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell7.LocalizedCoordsLanguage = "";
            this.imageCell7.Location = new System.Drawing.Point(377, 278);
            this.imageCell7.Name = "imageCell7";
            this.imageCell7.Size = new System.Drawing.Size(161, 194);
            this.imageCell7.StaticContentControl = false;
            this.imageCell7.TabIndex = 18;
            this.imageCell7.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell7.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell7.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell8
            // 
            this.imageCell8.AdditionalInfoText = "label";
            this.imageCell8.AdditionalInfoVisible = true;
            this.imageCell8.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell8.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell8.CreativeLabelColorKey = null;
            this.imageCell8.CreativeLabelDatabaseKey = null;
            this.imageCell8.ExtraCreativeDBKey = null;
            this.imageCell8.IdentifierForControl = "";
            this.imageCell8.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell8.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell8.LocalizedCoordsLanguage = "";
            this.imageCell8.Location = new System.Drawing.Point(538, 278);
            this.imageCell8.Name = "imageCell8";
            this.imageCell8.Size = new System.Drawing.Size(161, 194);
            this.imageCell8.StaticContentControl = false;
            this.imageCell8.TabIndex = 18;
            this.imageCell8.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell8.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell8.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell9
            // 
            this.imageCell9.AdditionalInfoText = "label";
            this.imageCell9.AdditionalInfoVisible = true;
            this.imageCell9.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell9.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell9.CreativeLabelColorKey = null;
            this.imageCell9.CreativeLabelDatabaseKey = null;
            this.imageCell9.ExtraCreativeDBKey = null;
            this.imageCell9.IdentifierForControl = "";
            this.imageCell9.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell9.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell9.LocalizedCoordsLanguage = "";
            this.imageCell9.Location = new System.Drawing.Point(55, 473);
            this.imageCell9.Name = "imageCell9";
            this.imageCell9.Size = new System.Drawing.Size(161, 194);
            this.imageCell9.StaticContentControl = false;
            this.imageCell9.TabIndex = 18;
            this.imageCell9.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell9.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell9.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell10
            // 
            this.imageCell10.AdditionalInfoText = "label";
            this.imageCell10.AdditionalInfoVisible = true;
            this.imageCell10.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell10.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell10.CreativeLabelColorKey = null;
            this.imageCell10.CreativeLabelDatabaseKey = null;
            this.imageCell10.ExtraCreativeDBKey = null;
            this.imageCell10.IdentifierForControl = "";
            this.imageCell10.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell10.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell10.LocalizedCoordsLanguage = "";
            this.imageCell10.Location = new System.Drawing.Point(216, 473);
            this.imageCell10.Name = "imageCell10";
            this.imageCell10.Size = new System.Drawing.Size(161, 194);
            this.imageCell10.StaticContentControl = false;
            this.imageCell10.TabIndex = 18;
            this.imageCell10.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell10.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell10.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell11
            // 
            this.imageCell11.AdditionalInfoText = "label";
            this.imageCell11.AdditionalInfoVisible = true;
            this.imageCell11.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell11.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell11.CreativeLabelColorKey = null;
            this.imageCell11.CreativeLabelDatabaseKey = null;
            this.imageCell11.ExtraCreativeDBKey = null;
            this.imageCell11.IdentifierForControl = "";
            this.imageCell11.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell11.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell11.LocalizedCoordsLanguage = "";
            this.imageCell11.Location = new System.Drawing.Point(377, 473);
            this.imageCell11.Name = "imageCell11";
            this.imageCell11.Size = new System.Drawing.Size(161, 194);
            this.imageCell11.StaticContentControl = false;
            this.imageCell11.TabIndex = 18;
            this.imageCell11.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell11.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell11.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell12
            // 
            this.imageCell12.AdditionalInfoText = "label";
            this.imageCell12.AdditionalInfoVisible = true;
            this.imageCell12.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell12.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell12.CreativeLabelColorKey = null;
            this.imageCell12.CreativeLabelDatabaseKey = null;
            this.imageCell12.ExtraCreativeDBKey = null;
            this.imageCell12.IdentifierForControl = "";
            this.imageCell12.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell12.LabelSize = new System.Drawing.Size(190, 12);
            this.imageCell12.LocalizedCoordsLanguage = "";
            this.imageCell12.Location = new System.Drawing.Point(538, 473);
            this.imageCell12.Name = "imageCell12";
            this.imageCell12.Size = new System.Drawing.Size(161, 194);
            this.imageCell12.StaticContentControl = false;
            this.imageCell12.TabIndex = 18;
            this.imageCell12.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell12.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell12.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // bigButtonPlatform
            // 
            this.bigButtonPlatform.DatabaseKey = "Setup.OneButtonPlatform2";
            this.bigButtonPlatform.ForeColor = System.Drawing.Color.White;
            this.bigButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.bigButtonPlatform.Name = "bigButtonPlatform";
            this.bigButtonPlatform.Size = new System.Drawing.Size(320, 310);
            this.bigButtonPlatform.TabIndex = 21;
            // 
            // smallButtonPlatform
            // 
            this.smallButtonPlatform.DatabaseKey = "FormPrintScannerInstructions.buttonBackground2";
            this.smallButtonPlatform.ForeColor = System.Drawing.Color.White;
            this.smallButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.smallButtonPlatform.Name = "smallButtonPlatform";
            this.smallButtonPlatform.Size = new System.Drawing.Size(320, 147);
            this.smallButtonPlatform.TabIndex = 20;
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = false;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = false;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = false;
            // 
            // errorLabel
            // 
            this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Wht_Ita;
            this.errorLabel.ForeColor = System.Drawing.Color.White;
            this.errorLabel.IdentifierForControl = null;
            this.errorLabel.Location = new System.Drawing.Point(64, 264);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(536, 80);
            this.errorLabel.StaticContentControl = true;
            this.errorLabel.TabIndex = 9;
            this.errorLabel.Text = "There are no borders available.";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.errorLabel.TextAlignLocked = false;
            this.errorLabel.TextColorKey = null;
            this.errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Wht_Ita;
            this.errorLabel.TextMargin = 0;
            this.errorLabel.TextOpacity = ((byte)(255));
            this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.errorLabel.TextUseParentText = true;
            this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // viewLabel
            // 
            this.viewLabel.DatabaseKey = null;
            this.viewLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.viewLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic_Txt_Wht_Cond;
            this.viewLabel.ForeColor = System.Drawing.Color.White;
            this.viewLabel.IdentifierForControl = null;
            this.viewLabel.Location = new System.Drawing.Point(728, 396);
            this.viewLabel.Name = "viewLabel";
            this.viewLabel.Size = new System.Drawing.Size(285, 18);
            this.viewLabel.StaticContentControl = true;
            this.viewLabel.TabIndex = 8;
            this.viewLabel.Text = "label";
            this.viewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.viewLabel.TextAlignLocked = false;
            this.viewLabel.TextColorKey = null;
            this.viewLabel.TextDatabaseKey = null;
            this.viewLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic_Txt_Wht_Cond;
            this.viewLabel.TextMargin = 0;
            this.viewLabel.TextOpacity = ((byte)(255));
            this.viewLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.viewLabel.TextUseParentText = true;
            this.viewLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // view12Btn
            // 
            this.view12Btn.DatabaseKey = "FormViewMonths.12View";
            this.view12Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.view12Btn.Hilighted = true;
            this.view12Btn.IdentifierForControl = null;
            this.view12Btn.Location = new System.Drawing.Point(762, 421);
            this.view12Btn.Name = "view12Btn";
            this.view12Btn.Size = new System.Drawing.Size(79, 79);
            this.view12Btn.StaticContentControl = true;
            this.view12Btn.TabIndex = 9;
            this.view12Btn.Text = "previewBtn";
            this.view12Btn.TextAlignLocked = false;
            this.view12Btn.TextColorKey = null;
            this.view12Btn.TextDatabaseKey = null;
            this.view12Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.view12Btn.TextMargin = 0;
            this.view12Btn.TextOpacity = ((byte)(255));
            this.view12Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.view12Btn.TextUseParentText = false;
            this.view12Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.view12Btn.Click += new System.EventHandler(this.view12Btn_Click);
            // 
            // view1Btn
            // 
            this.view1Btn.DatabaseKey = "FormViewMonths.1View";
            this.view1Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.view1Btn.Hilighted = false;
            this.view1Btn.IdentifierForControl = null;
            this.view1Btn.Location = new System.Drawing.Point(896, 421);
            this.view1Btn.Name = "view1Btn";
            this.view1Btn.Size = new System.Drawing.Size(77, 77);
            this.view1Btn.StaticContentControl = true;
            this.view1Btn.TabIndex = 9;
            this.view1Btn.Text = "previewBtn";
            this.view1Btn.TextAlignLocked = false;
            this.view1Btn.TextColorKey = null;
            this.view1Btn.TextDatabaseKey = null;
            this.view1Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnLg_Txt_Blk_Ita;
            this.view1Btn.TextMargin = 0;
            this.view1Btn.TextOpacity = ((byte)(255));
            this.view1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.view1Btn.TextUseParentText = false;
            this.view1Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.view1Btn.Click += new System.EventHandler(this.view1Btn_Click);
            // 
            // FormTemplatePhotoBookReview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.viewLabel);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.imageCell12);
            this.Controls.Add(this.imageCell11);
            this.Controls.Add(this.imageCell10);
            this.Controls.Add(this.imageCell9);
            this.Controls.Add(this.imageCell8);
            this.Controls.Add(this.imageCell7);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.imageCellBig);
            this.Controls.Add(this.arrowNext);
            this.Controls.Add(this.arrowPrev);
            this.Controls.Add(this.calendarQty);
            this.Controls.Add(this.calendarQtyLabel);
            this.Controls.Add(this.arrowUp);
            this.Controls.Add(this.arrowDown);
            this.Controls.Add(this.view12Btn);
            this.Controls.Add(this.view1Btn);
            this.Controls.Add(this.smallButtonPlatform);
            this.Controls.Add(this.bigButtonPlatform);
            this.Controls.Add(this.orderFields);
            this.MessageText = "This is a preview of your Photo Book.  Touch the up or down arrows to change the n" +
                "umber of Photo Book sets to print.  When you are finished, touch “Done”.";
            this.MessageTextKey = "FormTemplatePhotoBookReview.ReviewMessage";
            this.Name = "FormTemplatePhotoBookReview";
            this.ShowInTaskbar = false;
            this.Text = "This is a preview of your Photo Book.  Touch the up or down arrows to change the n" +
                "umber of Photo Book sets to print.  When you are finished, touch “Done”.";
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.bigButtonPlatform, 0);
            this.Controls.SetChildIndex(this.smallButtonPlatform, 0);
            this.Controls.SetChildIndex(this.view1Btn, 0);
            this.Controls.SetChildIndex(this.view12Btn, 0);
            this.Controls.SetChildIndex(this.arrowDown, 0);
            this.Controls.SetChildIndex(this.arrowUp, 0);
            this.Controls.SetChildIndex(this.calendarQtyLabel, 0);
            this.Controls.SetChildIndex(this.calendarQty, 0);
            this.Controls.SetChildIndex(this.arrowPrev, 0);
            this.Controls.SetChildIndex(this.arrowNext, 0);
            this.Controls.SetChildIndex(this.imageCellBig, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.imageCell7, 0);
            this.Controls.SetChildIndex(this.imageCell8, 0);
            this.Controls.SetChildIndex(this.imageCell9, 0);
            this.Controls.SetChildIndex(this.imageCell10, 0);
            this.Controls.SetChildIndex(this.imageCell11, 0);
            this.Controls.SetChildIndex(this.imageCell12, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.viewLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region desire

        private DummyController _dummy;

        /// <summary>
        /// The controller for this particular form
        /// </summary>
        private IController MyController
        {
            // With no controller and DebugMode set, this creates one DummyController on first use
            // and reuses it. Otherwise it casts Controller, which gives null if that controller
            // does not implement IController.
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

        private CreativeThumb[] _imageCells;
        private bool m_PageWrappingEnabled = false;
        /// <summary>
        /// -1 means no page is shown yet, so ShowPage's same-page check cannot skip the first draw.
        /// </summary>
        private int _page = -1;
        private int _initialImage;
        private string _MediaState;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel errorLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel viewLabel;
        private ImageButton view12Btn;
        private ImageButton view1Btn;
        private int _CreativeCount;
        private int _maxQty;
        /// <summary>
        /// Page size: 12 in grid view and 1 in single view, kept in step with the view buttons and
        /// the controller's ThumbsPerPage.
        /// </summary>
        private int ImageCellCount = 12;

        /// <summary>
        /// Show this form to the user
        /// </summary>
        public void KioskViewActivated()
        {
            // _formActive is set before the handler is subscribed below, so thumbnails that arrive
            // afterwards are not dropped. ThumbsPerPage follows whichever view button is
            // highlighted, so the chosen view survives reactivation.
            _formActive = true;
            MyController.MediaState = _MediaState;

            if (view12Btn.Hilighted)
            {
                MyController.ThumbsPerPage(12);
            }
            else
                MyController.ThumbsPerPage(1);

            MyController.ReviewMode();

            MyController.EnteringForm();

            if (!_modePreview)
            {
                // A negative maximum means no limit, and the quantity is then capped at 99.
                // Otherwise the remaining prints are split across the creatives in a set. For
                // example, a maximum of 50 with 10 already ordered and 4 creatives gives (50-10)/4
                // = 10. With no creatives, or a result of 0 or less, the limit becomes 1.
                _maxQty = MyController.MaximumPrintCount;
                if (_maxQty < 0)
                    _maxQty = 99;
                else
                {
                    int creatives = MyController.NumberOfCreatives(0);
                    _maxQty = creatives > 0 ? (_maxQty - MyController.PrintsOrdered) / creatives : 1;
                    if (_maxQty <= 0) _maxQty = 1;
                }

                ((Control)arrowUp).Visible = true;
                ((Control)arrowDown).Visible = true;
                ((Control)calendarQty).Visible = true;
                ((Control)arrowUp).BringToFront();
                ((Control)arrowDown).BringToFront();
                ((Control)calendarQty).BringToFront();

                ((Control)calendarQtyLabel).Visible = true;

                calendarQtyLabel.Text = "Photo Book";
                ((Control)calendarQtyLabel).BringToFront();

                UpdateQuantityControl();
            }

            PlayAudio();

            // Removing the handler before adding it keeps exactly one subscription when the form
            // is activated more than once.
            MyController.ThumbnailReady -= new FSSThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new FSSThumbNailReadyHandler(MyController_ThumbnailReady);

            // The page is remembered and _page is reset, so the redraw always happens. On the
            // first activation, page 0 is shown.
            int oldPage = _page == -1 ? 0 : _page;
            _page = -1;
            ForceShowPage(oldPage);
        }

        public override bool PreviousVisible
        {
            get { return true; }
        }

        public override bool StartOverVisible
        {
            get { return true; }
        }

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
                return "FormBatchSelectTN.ActionLabel";
            }
        }

        #endregion

        /// <summary>
        /// Occurs when the user presses the action button
        /// </summary>
        public override void HandleAction()
        {
            // The Done button passes -1 to the controller. A creative touch passes an index of 0
            // or more instead.
            if (MyController != null)
            {
                _formActive = false;
                Unhook();

                MyController.HandleAction(-1);
            }
        }

        public override void HandlePrevious()
        {
            _formActive = false;
            Unhook();

            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            // Stop processing and cleanup  
            _formActive = false;
            Unhook();

            return base.HandleStartOver();
        }

        #region Timeout Dialog Methods

        public override void TimeoutDialogTimedOut()
        {
            // cleanup and stop processing 
            _formActive = false;
            Unhook();
            base.TimeoutDialogTimedOut();
        }

        public override void TimeoutDialogStartOver()
        {
            // cleanup and stop processing 
            _formActive = false;
            Unhook();
            base.TimeoutDialogStartOver();
        }

        #endregion

        /// <summary>
        /// Finishes an asynchronous EventHandler call. The caller must pass the invoked delegate as
        /// the async state, because EndInvoke has to be called on that same delegate instance.
        /// </summary>
        private void RenderSubmitsFinished(IAsyncResult result)
        {
            EventHandler del = (EventHandler)result.AsyncState;
            del.EndInvoke(result);
        }

        /// <summary>
        /// Ignored in preview mode. CellIndex is the absolute creative index, not the cell's
        /// position on the page, so the controller receives which creative was touched.
        /// </summary>
        private void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            if (!(sender is CreativeThumb))
            { return; }
            if (_modePreview) { return; }

            CreativeThumb imgCell = (CreativeThumb)sender;

            RetailPlatform.Media.AudioHelper.ActiveAudiosStopAll();
            Unhook();
            MyController.HandleAction(imgCell.CellIndex);
        }

        /// <summary>
        /// Page count rounded up, minus one. For example, 25 creatives at 12 per page gives 25/12 =
        /// 2, and 25 &gt; 24 raises that to 3 pages, so LastPage is 2. With no creatives the result
        /// is -1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int createives = MyController.NumberOfCreatives(0);
                int pages = createives / ImageCellCount;
                if (createives > pages * ImageCellCount)
                    pages++;
                return pages - 1;
            }
        }

        /// <summary>
        /// Show the specified page
        /// </summary>
        /// <param name="page">0 based index</param>
        private void ForceShowPage(int page)
        {
            // Resetting _page makes ShowPage redraw even when asked for the page already shown.
            // The page arrows appear only when there is at least one full page of creatives, so
            // 1-up view with a single creative still shows them.
            _page = -1;
            _CreativeCount = MyController.NumberOfCreatives(0);

            //Wrapping is allowed only when there are more thumbnails than page size.
            //Hence had to add this check..
            if (_CreativeCount >= ImageCellCount)
                m_PageWrappingEnabled = true;
            else
                m_PageWrappingEnabled = false;

            arrowPrev.Visible = m_PageWrappingEnabled;
            arrowNext.Visible = m_PageWrappingEnabled;

            ShowPage(page);
        }

        private void ShowPage(int page)
        {
            if (_page == page)
                return;

            _page = page;
            _initialImage = _page * ImageCellCount;

            // The enabled flags follow the page bounds, independent of the wrapping in the click
            // handlers.
            arrowNext.Enabled = (_page < LastPage);
            arrowPrev.Enabled = (_page > 0);

            // Show page images
            int count = MyController.NumberOfCreatives(0); // list = 0
            for (int i = 0; i < ImageCellCount; i++)
            {

                CreativeThumb imgCell;
                // In single view every iteration targets imageCellBig, but ImageCellCount is 1
                // there, so the loop runs only once.
                if (view1Btn.Hilighted)
                    imgCell = imageCellBig;
                else
                    imgCell = _imageCells[i];

                imgCell.AdditionalInfoVisible = false;
                imgCell.PleaseWaitVisible = false;
                // Absolute creative index: page 2 in grid view, position 3, gives 2*12+3 = 27.
                imgCell.CellIndex = _page * ImageCellCount + i;

                // Cells past the last creative are hidden. Visible cells have their picture and
                // label cleared until ThumbnailReady fills them.
                imgCell.Visible = imgCell.CellIndex < count;
                if (imgCell.Visible)
                {
                    imgCell.PictureVisible = false;
                    imgCell.CreativeLabelText = String.Empty;
                }
                imgCell.Update(); // Force a draw of the cell so that a partial image doesn't stay
            }

            if (count == 0)
                errorLabel.Visible = true;
            else
                errorLabel.Visible = false;

            // The controller is told about the new page only after every cell has been reset.
            MyController.PageChanged(page);
            this.Update(); // Force a draw of the form
        }

        private void arrowPrev_Click(object sender, EventArgs e)
        {
            int goToPage;

            // Going back from the first page wraps to the last page.
            if (_page == 0)
                goToPage = LastPage;
            else
                goToPage = _page - 1;

            ShowPage(goToPage);
        }

        private void arrowNext_Click(object sender, EventArgs e)
        {
            int goToPage;

            // Going forward from the last page wraps to page 0.
            if (_page == LastPage)
                goToPage = 0;
            else
                goToPage = _page + 1;

            ShowPage(goToPage);
        }

        bool _modePreview = true;

        int _calQty = 1;
        bool _formActive = false;

        private void arrowUp_Click(object sender, EventArgs e)
        {
            // There is no bounds check here. The limits 1 and _maxQty are kept by
            // UpdateQuantityControl, which disables the arrow that would cross them.
            _calQty++;
            UpdateQuantityControl();
        }

        private void arrowDown_Click(object sender, EventArgs e)
        {
            _calQty--;
            UpdateQuantityControl();
        }

        private void view12Btn_Click(object sender, EventArgs e)
        {
            // Switching from single view turns the creative index into the page that contains it.
            // For example, creative 27 gives 27/12 = page 2. The thumbnail size of 190 matches the
            // small cells' ViewSize.
            if (view12Btn.Hilighted)
                return;

            view1Btn.Hilighted = false;
            view12Btn.Hilighted = true;

            MyController.ThumbnailSize = 190;
            MyController.ThumbsPerPage(12);

            ImageCellCount = 12;
            imageCellBig.Visible = false;
            for (int i = 0; i < 12; i++)
            {
                _imageCells[i].Visible = true;
            }
            _page = (_page / 12);
            ForceShowPage(_page);
        }

        private void view1Btn_Click(object sender, EventArgs e)
        {
            // Switching to single view shows the first creative of the current grid page, so page
            // 2 becomes creative 24.
            if (view1Btn.Hilighted)
                return;

            view1Btn.Hilighted = true;
            view12Btn.Hilighted = false;

            MyController.ThumbnailSize = 600;
            MyController.ThumbsPerPage(1);

            ImageCellCount = 1;
            for (int i = 0; i < 12; i++)
            {
                _imageCells[i].Visible = false;
            }
            imageCellBig.Visible = true;
            imageCellBig.BringToFront();
            _page = (_page * 12);
            ForceShowPage(_page);
        }

        private void MyController_ThumbnailReady(int index, System.Drawing.Image img)
        {
            // Thumbnails that arrive after the form has been left are dropped.
            if (!_formActive) return;

            // The event may be raised on another thread, so the call is re-posted to the UI thread
            // with the same arguments.
            if (InvokeRequired)
            {
                BeginInvoke(new FSSThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
                return;
            }

            // Turns the absolute index into a position on the current page. For example, in grid
            // view on page 1, index 15 becomes cell 3, while index 30 falls outside the page and
            // is ignored.
            int cellIndex = index - _page * ImageCellCount;
            if (cellIndex < 0 || cellIndex >= ImageCellCount)
                return;

            CreativeThumb imgCell;

            if (view1Btn.Hilighted)
                imgCell = imageCellBig;
            else
                imgCell = _imageCells[cellIndex];

            imgCell.Picture = img;
            imgCell.PictureVisible = true;
            imgCell.PleaseWaitVisible = false;
        }

        private void UpdateQuantityControl()
        {
            calendarQty.Text = _calQty.ToString();

            // Up is disabled at the limit and Down at 1, which keeps the arrow handlers within
            // range.
            if (_calQty >= _maxQty)
            {
                ((Control)arrowUp).Enabled = false;
            }
            else
            {
                ((Control)arrowUp).Enabled = true;
            }

            if (_calQty <= 1)
            {
                ((Control)arrowDown).Enabled = false;
            }
            else
            {
                ((Control)arrowDown).Enabled = true;
            }

            // The quantity must reach the controller before the total is read back, so that the
            // displayed total reflects it.
            MyController.UpdateQuantity(_calQty);
            orderFields.OrderTotal = MyController.FormattedOrderTotal;
        }

        private void Unhook()
        {
            MyController.ThumbnailReady -= new FSSThumbNailReadyHandler(MyController_ThumbnailReady);
        }

        #region Inner Types

        /// <summary>
        /// Contract the form needs from its controller. Every creative count here uses list 0, and
        /// HandleAction receives either -1 for Done or an absolute creative index.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void PageChanged(int page);
            void UpdateQuantity(int qty);
            string MediaState { set; }
            string FormattedOrderTotal { get; }
            int MaximumPrintCount { get; }
            int PrintsOrdered { get; }
            event FSSThumbNailReadyHandler ThumbnailReady;
            void HandleAction(int index);
            void ReviewMode();
            void ThumbsPerPage(int num);
            int ThumbnailSize { get; set; }
            int NumberOfCreatives(int whichList);
        }

        /// <summary>
        /// A controller that we can use while debugging
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            /// <summary>
            /// Returns fixed values: one creative, an empty total, and a MaximumPrintCount of -1,
            /// which makes the form allow quantities up to 99.
            /// </summary>
            public DummyController(Navigator navigator) : base(navigator) { }

            #region IController Members

            public void EnteringForm()
            {
                //do nothing
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.Permitted;
            }

            public void PageChanged(int newPageNumber)
            {
                //do nothing
            }

            public void UpdateQuantity(int qty)
            {
                //do nothing
            }

            public int NumberOfCreatives(int whichList)
            { return 1; }

            public string MediaState { set { } }

            public string FormattedOrderTotal
            {
                get { return ""; }
            }

            public int MaximumPrintCount { get { return -1; } }

            public int PrintsOrdered { get { return 1; } }

            public event FSSThumbNailReadyHandler ThumbnailReady;

            public void HandleAction(int index)
            {
                //do nothing
            }

            public void ReviewMode()
            {
                //do nothing

            }

            public void ThumbsPerPage(int num)
            {
                //do nothing
            }

            public int ThumbnailSize { get { return 0; } set { } }

            #endregion
        }

        #endregion

        #endregion desire
    }
}
