/*
 * Shows a photo book's pages as thumbnails in a 6 by 4 grid of image cells and lets the user page
 * through them and set a number of copies. KioskViewActivated takes the selected-image count, the
 * cached rendered images, the back cover and the quantity from the controller. It then refreshes
 * the quantity controls, the page total and the grid. ShowPage fills the grid for one page, with
 * the back cover in the first cell of page 0. The page buttons, the track bar and a one-shot
 * paging timer all go through ShowPage and share the current page in _page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiPanel;
using System.Threading;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// FormFinishRuckZuckPhotoBookXL shows the pages of the RuckZuck photo book and lets the user set the number of copies.
	/// </summary>
    public class FormFinishRuckZuckPhotoBookXL : KpkFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        #region Data members

        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        private bool _pagingForward;
        /// <summary>
        /// Index into _cachedImages of the image shown in the first cell after the back cover slot;
        /// ShowPage sets it and DisplayThumbnails derives its start page from it.
        /// </summary>
        private int _initialImage;
        private int _totalSelectedImages;
        private int _thumbnailSize;
        private System.Collections.ArrayList _cachedImages = null;
        private Image _backCover = null;
        private string _positionText = null;
        private ImageCellSimple2x3XL[] _imageCells;
        private System.Windows.Forms.Timer _pagingTimer = null;
        /// <summary>
        /// Page size used by DisplayThumbnails and the track bar's position text. ShowPage uses
        /// ImageCellCount instead; the two are equal here, but a subclass that overrides
        /// ImageCellCount leaves this constant at 24.
        /// </summary>
        private const int NUMTHUMBNAILS = 24;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell1;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell2;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell3;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell4;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell5;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell6;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell7;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell8;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell9;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell10;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell11;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell12;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell13;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell14;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell15;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell16;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell17;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell18;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell19;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell20;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell21;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell22;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell23;
        private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell24;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageRight;
        private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar trackBar;
        protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityValue;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        #endregion

        #region Region Properties

        /// <summary>
        /// Creates the timer lazily on first read, with a 1500 ms interval and the tick handler
        /// attached. Assigning null stops it, detaches the handler, disposes it and clears the
        /// field; assigning any other value is ignored.
        /// </summary>
        private System.Windows.Forms.Timer PagingTimer
        {
            get
            {
                lock (this)
                {
                    if (_pagingTimer == null)
                    {
                        _pagingTimer = new System.Windows.Forms.Timer();
                        _pagingTimer.Interval = 1500;
                        _pagingTimer.Tick += new EventHandler(this._pagingTimer_Tick);
                    }
                    return _pagingTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null && _pagingTimer != null)
                    {
                        _pagingTimer.Stop();
                        _pagingTimer.Tick -= new EventHandler(_pagingTimer_Tick);
                        _pagingTimer.Dispose();
                        _pagingTimer = null;
                    }
                }
            }
        }
        /// <summary>
        /// Null when the base Controller is not a FormFinishRuckZuckPhotoBook.IController, so every
        /// member that uses it expects that controller type.
        /// </summary>
        private FormFinishRuckZuckPhotoBook.IController MyController
        {
            get
            {
                return Controller as FormFinishRuckZuckPhotoBook.IController;
            }
        }
        #endregion

        #region Constructors

		/// <summary>
		/// Default constructor for FormFinishRuckZuckPhotoBookXL.		
		/// <param name="viewSettings">ViewSettings</param>
		/// </summary>
		public FormFinishRuckZuckPhotoBookXL(ViewSettings viewSettings) : 
			base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _logger = new LoggingHelper("FormFinishRuckZuckPhotoBookXL");
            // Array index follows the on-screen reading order. Cells 1 to 6 form the top row at y
            // 150 from x 60 to 1225, then 7 to 12 at y 355, 13 to 18 at y 560 and 19 to 24 at y
            // 765. ShowPage fills the array by index, so images appear left to right, top to
            // bottom.
            _imageCells = new ImageCellSimple2x3XL[] { 
                                                       imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6,
                                                       imageCell7, imageCell8, imageCell9, imageCell10, imageCell11, imageCell12,
                                                       imageCell13, imageCell14, imageCell15, imageCell16, imageCell17, imageCell18,
                                                       imageCell19, imageCell20, imageCell21, imageCell22, imageCell23, imageCell24
                                                     };
            _thumbnailSize = imageCell1.MaxImageSize;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageCell1 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell2 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell3 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell4 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell5 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell10 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell9 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell8 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell7 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell6 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell15 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell14 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell13 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell12 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell11 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell16 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell17 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell18 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell19 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell20 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell21 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell22 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell23 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.imageCell24 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // imageCell1
            // 
            this.imageCell1.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell1.EditsButtonLabelDatabaseKey = null;
            this.imageCell1.IdentifierForControl = null;
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(60, 150);
            this.imageCell1.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell1.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell1.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell1.Size = new System.Drawing.Size(225, 202);
            this.imageCell1.StaticContentControl = true;
            this.imageCell1.TabIndex = 8;
            this.imageCell1.Title = "";
            this.imageCell1.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell2
            // 
            this.imageCell2.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell2.EditsButtonLabelDatabaseKey = null;
            this.imageCell2.IdentifierForControl = null;
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(285, 150);
            this.imageCell2.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell2.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell2.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell2.Size = new System.Drawing.Size(225, 202);
            this.imageCell2.StaticContentControl = true;
            this.imageCell2.TabIndex = 9;
            this.imageCell2.Title = "";
            this.imageCell2.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell3
            // 
            this.imageCell3.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell3.EditsButtonLabelDatabaseKey = null;
            this.imageCell3.IdentifierForControl = null;
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(530, 150);
            this.imageCell3.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell3.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell3.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell3.Size = new System.Drawing.Size(225, 202);
            this.imageCell3.StaticContentControl = true;
            this.imageCell3.TabIndex = 10;
            this.imageCell3.Title = "";
            this.imageCell3.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell4
            // 
            this.imageCell4.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell4.EditsButtonLabelDatabaseKey = null;
            this.imageCell4.IdentifierForControl = null;
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(755, 150);
            this.imageCell4.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell4.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell4.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell4.Size = new System.Drawing.Size(225, 202);
            this.imageCell4.StaticContentControl = true;
            this.imageCell4.TabIndex = 11;
            this.imageCell4.Title = "";
            this.imageCell4.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell5
            // 
            this.imageCell5.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell5.EditsButtonLabelDatabaseKey = null;
            this.imageCell5.IdentifierForControl = null;
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(1000, 150);
            this.imageCell5.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell5.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell5.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell5.Size = new System.Drawing.Size(225, 202);
            this.imageCell5.StaticContentControl = true;
            this.imageCell5.TabIndex = 12;
            this.imageCell5.Title = "";
            this.imageCell5.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell10
            // 
            this.imageCell10.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell10.EditsButtonLabelDatabaseKey = null;
            this.imageCell10.IdentifierForControl = null;
            this.imageCell10.LocalizedCoordsLanguage = "";
            this.imageCell10.Location = new System.Drawing.Point(755, 355);
            this.imageCell10.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell10.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell10.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell10.Size = new System.Drawing.Size(225, 202);
            this.imageCell10.StaticContentControl = true;
            this.imageCell10.TabIndex = 17;
            this.imageCell10.Title = "";
            this.imageCell10.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell9
            // 
            this.imageCell9.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell9.EditsButtonLabelDatabaseKey = null;
            this.imageCell9.IdentifierForControl = null;
            this.imageCell9.LocalizedCoordsLanguage = "";
            this.imageCell9.Location = new System.Drawing.Point(530, 355);
            this.imageCell9.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell9.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell9.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell9.Size = new System.Drawing.Size(225, 202);
            this.imageCell9.StaticContentControl = true;
            this.imageCell9.TabIndex = 16;
            this.imageCell9.Title = "";
            this.imageCell9.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell8
            // 
            this.imageCell8.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell8.EditsButtonLabelDatabaseKey = null;
            this.imageCell8.IdentifierForControl = null;
            this.imageCell8.LocalizedCoordsLanguage = "";
            this.imageCell8.Location = new System.Drawing.Point(285, 355);
            this.imageCell8.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell8.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell8.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell8.Size = new System.Drawing.Size(225, 202);
            this.imageCell8.StaticContentControl = true;
            this.imageCell8.TabIndex = 15;
            this.imageCell8.Title = "";
            this.imageCell8.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell7
            // 
            this.imageCell7.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell7.EditsButtonLabelDatabaseKey = null;
            this.imageCell7.IdentifierForControl = null;
            this.imageCell7.LocalizedCoordsLanguage = "";
            this.imageCell7.Location = new System.Drawing.Point(60, 355);
            this.imageCell7.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell7.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell7.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell7.Size = new System.Drawing.Size(225, 202);
            this.imageCell7.StaticContentControl = true;
            this.imageCell7.TabIndex = 14;
            this.imageCell7.Title = "";
            this.imageCell7.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell6
            // 
            this.imageCell6.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell6.EditsButtonLabelDatabaseKey = null;
            this.imageCell6.IdentifierForControl = null;
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(1225, 150);
            this.imageCell6.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell6.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell6.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell6.Size = new System.Drawing.Size(225, 202);
            this.imageCell6.StaticContentControl = true;
            this.imageCell6.TabIndex = 13;
            this.imageCell6.Title = "";
            this.imageCell6.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell15
            // 
            this.imageCell15.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell15.EditsButtonLabelDatabaseKey = null;
            this.imageCell15.IdentifierForControl = null;
            this.imageCell15.LocalizedCoordsLanguage = "";
            this.imageCell15.Location = new System.Drawing.Point(530, 560);
            this.imageCell15.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell15.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell15.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell15.Size = new System.Drawing.Size(225, 202);
            this.imageCell15.StaticContentControl = true;
            this.imageCell15.TabIndex = 22;
            this.imageCell15.Title = "";
            this.imageCell15.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell14
            // 
            this.imageCell14.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell14.EditsButtonLabelDatabaseKey = null;
            this.imageCell14.IdentifierForControl = null;
            this.imageCell14.LocalizedCoordsLanguage = "";
            this.imageCell14.Location = new System.Drawing.Point(285, 560);
            this.imageCell14.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell14.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell14.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell14.Size = new System.Drawing.Size(225, 202);
            this.imageCell14.StaticContentControl = true;
            this.imageCell14.TabIndex = 21;
            this.imageCell14.Title = "";
            this.imageCell14.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell13
            // 
            this.imageCell13.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell13.EditsButtonLabelDatabaseKey = null;
            this.imageCell13.IdentifierForControl = null;
            this.imageCell13.LocalizedCoordsLanguage = "";
            this.imageCell13.Location = new System.Drawing.Point(60, 560);
            this.imageCell13.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell13.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell13.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell13.Size = new System.Drawing.Size(225, 202);
            this.imageCell13.StaticContentControl = true;
            this.imageCell13.TabIndex = 20;
            this.imageCell13.Title = "";
            this.imageCell13.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell12
            // 
            this.imageCell12.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell12.EditsButtonLabelDatabaseKey = null;
            this.imageCell12.IdentifierForControl = null;
            this.imageCell12.LocalizedCoordsLanguage = "";
            this.imageCell12.Location = new System.Drawing.Point(1225, 355);
            this.imageCell12.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell12.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell12.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell12.Size = new System.Drawing.Size(225, 202);
            this.imageCell12.StaticContentControl = true;
            this.imageCell12.TabIndex = 19;
            this.imageCell12.Title = "";
            this.imageCell12.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell11
            // 
            this.imageCell11.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell11.EditsButtonLabelDatabaseKey = null;
            this.imageCell11.IdentifierForControl = null;
            this.imageCell11.LocalizedCoordsLanguage = "";
            this.imageCell11.Location = new System.Drawing.Point(1000, 355);
            this.imageCell11.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell11.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell11.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell11.Size = new System.Drawing.Size(225, 202);
            this.imageCell11.StaticContentControl = true;
            this.imageCell11.TabIndex = 19;
            this.imageCell11.Title = "";
            this.imageCell11.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell16
            // 
            this.imageCell16.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell16.EditsButtonLabelDatabaseKey = null;
            this.imageCell16.IdentifierForControl = null;
            this.imageCell16.LocalizedCoordsLanguage = "";
            this.imageCell16.Location = new System.Drawing.Point(755, 560);
            this.imageCell16.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell16.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell16.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell16.Size = new System.Drawing.Size(225, 202);
            this.imageCell16.StaticContentControl = true;
            this.imageCell16.TabIndex = 23;
            this.imageCell16.Title = "";
            this.imageCell16.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell17
            // 
            this.imageCell17.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell17.EditsButtonLabelDatabaseKey = null;
            this.imageCell17.IdentifierForControl = null;
            this.imageCell17.LocalizedCoordsLanguage = "";
            this.imageCell17.Location = new System.Drawing.Point(1000, 560);
            this.imageCell17.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell17.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell17.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell17.Size = new System.Drawing.Size(225, 202);
            this.imageCell17.StaticContentControl = true;
            this.imageCell17.TabIndex = 23;
            this.imageCell17.Title = "";
            this.imageCell17.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell18
            // 
            this.imageCell18.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell18.EditsButtonLabelDatabaseKey = null;
            this.imageCell18.IdentifierForControl = null;
            this.imageCell18.LocalizedCoordsLanguage = "";
            this.imageCell18.Location = new System.Drawing.Point(1225, 560);
            this.imageCell18.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell18.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell18.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell18.Size = new System.Drawing.Size(225, 202);
            this.imageCell18.StaticContentControl = true;
            this.imageCell18.TabIndex = 21;
            this.imageCell18.Title = "";
            this.imageCell18.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell19
            // 
            this.imageCell19.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell19.EditsButtonLabelDatabaseKey = null;
            this.imageCell19.IdentifierForControl = null;
            this.imageCell19.LocalizedCoordsLanguage = "";
            this.imageCell19.Location = new System.Drawing.Point(60, 765);
            this.imageCell19.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell19.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell19.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell19.Size = new System.Drawing.Size(225, 202);
            this.imageCell19.StaticContentControl = true;
            this.imageCell19.TabIndex = 21;
            this.imageCell19.Title = "";
            this.imageCell19.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell20
            // 
            this.imageCell20.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell20.EditsButtonLabelDatabaseKey = null;
            this.imageCell20.IdentifierForControl = null;
            this.imageCell20.LocalizedCoordsLanguage = "";
            this.imageCell20.Location = new System.Drawing.Point(285, 765);
            this.imageCell20.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell20.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell20.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell20.Size = new System.Drawing.Size(225, 202);
            this.imageCell20.StaticContentControl = true;
            this.imageCell20.TabIndex = 21;
            this.imageCell20.Title = "";
            this.imageCell20.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
             // 
            // imageCell21
            // 
            this.imageCell21.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell21.EditsButtonLabelDatabaseKey = null;
            this.imageCell21.IdentifierForControl = null;
            this.imageCell21.LocalizedCoordsLanguage = "";
            this.imageCell21.Location = new System.Drawing.Point(530, 765);
            this.imageCell21.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell21.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell21.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell21.Size = new System.Drawing.Size(225, 202);
            this.imageCell21.StaticContentControl = true;
            this.imageCell21.TabIndex = 21;
            this.imageCell21.Title = "";
            this.imageCell21.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell22
            // 
            this.imageCell22.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell22.EditsButtonLabelDatabaseKey = null;
            this.imageCell22.IdentifierForControl = null;
            this.imageCell22.LocalizedCoordsLanguage = "";
            this.imageCell22.Location = new System.Drawing.Point(755, 765);
            this.imageCell22.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell22.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell22.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell22.Size = new System.Drawing.Size(225, 202);
            this.imageCell22.StaticContentControl = true;
            this.imageCell22.TabIndex = 21;
            this.imageCell22.Title = "";
            this.imageCell22.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell23
            // 
            this.imageCell23.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell23.EditsButtonLabelDatabaseKey = null;
            this.imageCell23.IdentifierForControl = null;
            this.imageCell23.LocalizedCoordsLanguage = "";
            this.imageCell23.Location = new System.Drawing.Point(1000, 765);
            this.imageCell23.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell23.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell23.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell23.Size = new System.Drawing.Size(225, 202);
            this.imageCell23.StaticContentControl = true;
            this.imageCell23.TabIndex = 21;
            this.imageCell23.Title = "";
            this.imageCell23.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // 
            // imageCell24
            // 
            this.imageCell24.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell24.EditsButtonLabelDatabaseKey = null;
            this.imageCell24.IdentifierForControl = null;
            this.imageCell24.LocalizedCoordsLanguage = "";
            this.imageCell24.Location = new System.Drawing.Point(1225, 765);
            this.imageCell24.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell24.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell24.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell24.Size = new System.Drawing.Size(225, 202);
            this.imageCell24.StaticContentControl = true;
            this.imageCell24.TabIndex = 21;
            this.imageCell24.Title = "";
            this.imageCell24.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            //
            // trackbar
            //
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.IdentifierForControl = null;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(93, 990);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(1293, 44);
            this.trackBar.StaticContentControl = true;
            this.trackBar.TabIndex = 28;
            this.trackBar.Value = 0;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            
            // 
            // buttonPageLeft
            // 
            this.buttonPageLeft.AutoClicksPerSecond = 10F;
            this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
            this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.IdentifierForControl = null;
            this.buttonPageLeft.Location = new System.Drawing.Point(49, 990);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.SecureLogging = false;
            this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
            this.buttonPageLeft.StaticContentControl = true;
            this.buttonPageLeft.TabIndex = 29;
            this.buttonPageLeft.Text = "buttonPageLeft";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = ((byte)(255));
            this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
           // 
            // buttonPageRight
            // 
            this.buttonPageRight.AutoClicksPerSecond = 10F;
            this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
            this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.buttonPageRight.Hilighted = false;
            this.buttonPageRight.IdentifierForControl = null;
            this.buttonPageRight.Location = new System.Drawing.Point(1387, 990);
            this.buttonPageRight.Name = "buttonPageRight";
            this.buttonPageRight.SecureLogging = false;
            this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
            this.buttonPageRight.StaticContentControl = true;
            this.buttonPageRight.TabIndex = 30;
            this.buttonPageRight.Text = "buttonPageRight";
            this.buttonPageRight.TextAlignLocked = false;
            this.buttonPageRight.TextColorKey = null;
            this.buttonPageRight.TextDatabaseKey = null;
            this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = ((byte)(255));
            this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.Click += new System.EventHandler(this.buttonPageRight_Click);
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = false;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = false;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "Common.TotalPages";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            this.orderFields.TotalPicturesVisible = true;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "PhotoBook.Products";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryF;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(1675, 368);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(194, 123);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 53;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "PhotoBook.Products";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryF;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = ((byte)(255));
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityValue
            // 
            this.quantityValue.BackColor = System.Drawing.Color.Transparent;
            this.quantityValue.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityValue.ForeColor = System.Drawing.Color.White;
            this.quantityValue.Location = new System.Drawing.Point(1614, 416);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(53, 26);
            this.quantityValue.TabIndex = 94;
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = "ImageCell.Quantity";
            this.quantityValue.TextDatabaseKey = "";
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryF;
            this.quantityValue.TextMargin = 5;
            this.quantityValue.TextOpacity = ((byte)(255));
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "TN8ImageCellXL.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1614, 446);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 93;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((byte)(255));
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "TN8ImageCellXL.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1614, 368);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 92;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CategoryG;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((byte)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // FormFinishRuckZuckPhotoBookXL
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.imageCell24);
            this.Controls.Add(this.imageCell23);
            this.Controls.Add(this.imageCell22);
            this.Controls.Add(this.imageCell21);
            this.Controls.Add(this.imageCell20);
            this.Controls.Add(this.imageCell19);
            this.Controls.Add(this.imageCell18);
            this.Controls.Add(this.imageCell17);
            this.Controls.Add(this.imageCell10);
            this.Controls.Add(this.imageCell9);
            this.Controls.Add(this.imageCell8);
            this.Controls.Add(this.imageCell7);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell15);
            this.Controls.Add(this.imageCell14);
            this.Controls.Add(this.imageCell13);
            this.Controls.Add(this.imageCell12);
            this.Controls.Add(this.imageCell11);
            this.Controls.Add(this.imageCell16);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.buttonPageLeft);
            this.Name = "FormFinishRuckZuckPhotoBookXL";
            this.ShowInTaskbar = false;
            this.Text = "FormFinishRuckZuckPhotoBookXL";
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell16, 0);
            this.Controls.SetChildIndex(this.imageCell11, 0);
            this.Controls.SetChildIndex(this.imageCell12, 0);
            this.Controls.SetChildIndex(this.imageCell13, 0);
            this.Controls.SetChildIndex(this.imageCell14, 0);
            this.Controls.SetChildIndex(this.imageCell15, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.imageCell7, 0);
            this.Controls.SetChildIndex(this.imageCell8, 0);
            this.Controls.SetChildIndex(this.imageCell9, 0);
            this.Controls.SetChildIndex(this.imageCell10, 0);
            this.Controls.SetChildIndex(this.imageCell17, 0);
            this.Controls.SetChildIndex(this.imageCell18, 0);
            this.Controls.SetChildIndex(this.imageCell19, 0);
            this.Controls.SetChildIndex(this.imageCell20, 0);
            this.Controls.SetChildIndex(this.imageCell21, 0);
            this.Controls.SetChildIndex(this.imageCell22, 0);
            this.Controls.SetChildIndex(this.imageCell23, 0);
            this.Controls.SetChildIndex(this.imageCell24, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#endregion

		#region Methods
		/// <summary>
		/// This method is triggered when the parent view (view) have been activated.
		/// </summary>
		public void KioskViewActivated()
		{
            // Called before the controller's values are read, so the totals, cached list and
            // quantity below are taken after the controller has handled entering the form.
            MyController.EnteringForm();

            // Get the properties from the Controller
            _totalSelectedImages = MyController.TotalSelectedImages;
            _cachedImages = MyController.CachedImageList;
            _backCover = MyController.GetBackCover();
            // Must be read before UpdateQuantityControl, which shows this value and decides which
            // quantity buttons are enabled from it.
            _curQuantity = MyController.ProductQuantity;

            UpdateQuantityControl();
            UpdateOrderTotals();
            // Runs last because it needs _cachedImages and _backCover from above.
            DisplayThumbnails();
		}


		#endregion

		#region IKioskActionSettings Interface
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
			get { return "Common.Done"; }
		}
		#endregion

		#region Overridden methods

		/// <summary>
		/// This method presents a warning message to the user, that he will lose any changes made...
		/// </summary>
		/// <returns></returns>
		protected override bool VerifyPrevious()
		{
			bool res = true; 

			// The user is asked only when the controller reports changes; otherwise leaving is
			// allowed at once.
			if (MyController.ChangesMade)
            {
				res = ShowDiscardChangesWarning();
            }

			return res;
		}

        /// <summary>
        /// Override capability - make it easier to provide different form layouts if/when we need to override both 
        /// VerifyPrevious and HideCells
        /// </summary>
        protected virtual void HideCells()
        {
            // Clears the quantity and hides every cell, so cells beyond the images of the next
            // page stay hidden after ShowPage fills the rest.
            for (int i = 0; i < _imageCells.Length; i++)
            {
                _imageCells[i].Quantity = 0;
                _imageCells[i].Hide();
            }
        }
		/// <summary>
		/// This method presents a warning message to the user, that he will lose any changes made...
		/// </summary>
		/// <returns></returns>
		protected bool ShowDiscardChangesWarning()
		{
			KioskMessageBoxXL msgDlg = new KioskMessageBoxXL();

			// Button index 0 is Cancel and 1 is Continue; the index of the pressed button is
			// compared below.
			msgDlg.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
			msgDlg.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
			msgDlg.AutoDismissButtonIndex = 0;
			msgDlg.AutoDismissSeconds = 0;

            msgDlg.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
			msgDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msgDlg.Owner = this;
			msgDlg.ShowDialog();

			// True only when Continue was pressed; any other result blocks leaving the form.
			return (msgDlg.ButtonPressed == 1);
		}
		

        /// <summary>
        /// Must not exceed the 24 entries of _imageCells, because ShowPage indexes that array up to
        /// this count minus one.
        /// </summary>
        protected virtual int ImageCellCount { get { return 24; } }

		/// <summary>
		/// This method updates the price/credit.
		/// </summary>
		protected void UpdateOrderTotals()
		{
			//Update total pictures
            if (orderFields.TotalPicturesVisible)
            {
                // Read again from the controller rather than from _totalSelectedImages.
                orderFields.TotalPictures = MyController.TotalSelectedImages.ToString();
            }
		}

        /// <summary>
        /// Zero-based index of the last page, by integer division. With 23 thumbnails it is 23 / 24
        /// = 0, a single page; with 24 it is 1; with 50 it is 2.
        /// </summary>
        private int LastPage
        {
            get
            {
                int nThumbnails = MyController.NumberOfThumbnails;
                int work = nThumbnails / ImageCellCount;
                return work;
            }
        }

        private void ForceShowPage(int page)
        {
            // Resetting _page defeats the same-page check in ShowPage, so the grid is redrawn even
            // when the page number has not changed, for example after new images came from the
            // controller.
            _page = -1;
            ShowPage(page);
        }
        int _page = -1;
        private void ShowPage(int page)
        {
            // Returning early keeps repeated track bar events for the same value from redrawing
            // the grid.
            if (_page == page)
            {
                return;
            }
            HideCells();
            _page = page;
            // Page 0 uses one slot for the back cover, so later pages are shifted back by one.
            // Page 0 gives -1, clamped to 0, and shows images 0 to 22 after the cover. Page 1
            // starts at 1 * 24 - 1 = 23 and shows images 23 to 46.
            _initialImage = _page * ImageCellCount - 1;
            if (_initialImage < 0)
                _initialImage = 0;
            bool multipage = LastPage != 0;
			// The buttons only reflect whether a neighbouring page exists; the click handlers
			// below also wrap from one end to the other.
			buttonPageRight.Enabled = _page < LastPage;
            buttonPageLeft.Enabled = _page > 0;
            // The track bar gets one step per page, 0 to LastPage. It is disabled when everything
            // fits on one page.
            if (multipage)
            {
                trackBar.Minimum = 0;
                trackBar.Maximum = LastPage;
                trackBar.Value = page;
                trackBar.Enabled = true;
            }
            else
            {
                trackBar.Enabled = false;
            }
            int count = 0;
			// Only page 0 starts at image 0, so only there does the back cover take cell 0, and
			// the loop below starts filling at cell 1.
			if (_initialImage == 0)		//Pasting the back cover
			{
                count = 1;
				IBatchSelectionImageCell cell = _imageCells[0];
				cell.PleaseWaitVisible = false;
				cell.Selectable = true;
				cell.ToggleMode = true;
				cell.Picture = _backCover;
				cell.ImageID = MediaSupport.Instance.GetTextString("FormArrangeRuckZuckPhotobook.BackCover");
				cell.Expanded = false;
				cell.WarningVisible = false;
				cell.QuantityControlsVisible = false;
				cell.EditsButtonVisible = false;
				cell.Visible=true;
			}
            // Stops at whichever runs out first, the cells or the cached images, so a short last
            // page leaves its remaining cells hidden.
            for (int ii = count, jj = _initialImage; ii < ImageCellCount && jj < _cachedImages.Count; ii++, jj++)
            {
                IBatchSelectionImageCell cell = _imageCells[ii];
                cell.PleaseWaitVisible = false;
                cell.Selectable = true;
                cell.ToggleMode = true;
                CachedImageInfo info = _cachedImages[jj] as CachedImageInfo;
                cell.Picture = info.renderedImage;
                // CellIndex keeps the index into the cached list, not the cell position.
                cell.CellIndex = jj;
                cell.Expanded = false;
                // On page 0, the first cached image is labelled with the cover text instead of its
                // index; every other cell shows its list index as its ID.
                if (_initialImage == 0 && jj == 0)
                {
                    cell.ImageID = MediaSupport.Instance.GetTextString("FormBorderComposition.DuplexCalendar.Cover");
                }
                else
                {
                    cell.ImageID = jj.ToString();
                }
                cell.WarningVisible = false;
                cell.QuantityControlsVisible = false;
                cell.EditsButtonVisible = false;
                cell.Visible = true;
            }
        }

		private void DisplayThumbnails()
		{
            // Uses the fixed page size. On first activation _initialImage is 0, giving page 0; a
            // value left by an earlier ShowPage is reused, so 23 gives page 0 and 47 gives page 1.
            int page = _initialImage / NUMTHUMBNAILS;
            ForceShowPage(page);

		    // The paging controls are only shown here. This method does not hide them when the
		    // images fit on one page.
		    if (_totalSelectedImages > NUMTHUMBNAILS)
			{
                trackBar.Show();
                buttonPageLeft.Show();
                buttonPageRight.Show();
			}
		}

        /// <summary>
        /// Starts at 1 and is replaced with the controller's ProductQuantity each time the view is
        /// activated.
        /// </summary>
        private int _curQuantity = 1;

        private void UpdateQuantityControl()
        {
            quantityValue.Text = _curQuantity.ToString();
            // A quantity of 1 uses the singular label key; any other value uses the plural key.
            if (_curQuantity == 1)
            {
                quantityLabel.DatabaseKey = "FormCDCopies.Copy";
            }
            else
            {
                quantityLabel.DatabaseKey = "FormCDCopies.Copies";
            }

            // Disabling the down button at 1 is what keeps the quantity from reaching 0, since the
            // click handler decrements without checking.
            if (_curQuantity == 1)
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;
            }

            // Up is blocked when the quantity has reached the per-order book limit or when the
            // prints already ordered have reached the maximum print count. For example, with a
            // limit of 3, a quantity of 3 disables it.
            if ((_curQuantity >= MyController.MaxBooksPerOrder) || (MyController.PrintsOrdered >= MyController.MaximumPrintCount))
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }

            // The total is only shown when pricing is enabled; this method does not hide it
            // otherwise.
            if (MyController.IsPricingEnabled)
            {
                orderFields.OrderTotal = MyController.OrderTotal;
                orderFields.OrderTotalVisible = true;
            }

        }
        #endregion

        #region Event Handlers
        private void quantityUpBtn_Click(object sender, System.EventArgs e)
        {
            _curQuantity++;
            // The controller is updated before the refresh, because UpdateQuantityControl reads
            // the limits and the order total from the controller.
            MyController.ProductQuantity = _curQuantity;
            UpdateQuantityControl();
        }

        private void quantityDownBtn_Click(object sender, System.EventArgs e)
        {
            _curQuantity--;
            MyController.ProductQuantity = _curQuantity;
            UpdateQuantityControl();
        }

        private void buttonPageLeft_Click(object sender, System.EventArgs e)
        {
            int page;
            // Going left from the first page wraps to the last page.
            if (_page == 0)
                page = LastPage;
            else
                page = _page - 1;
            ShowPage(page);
        }

        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            int page;
            // Going right from the last page wraps to page 0.
            if (_page == LastPage)
                page = 0;
            else
                page = _page + 1;
            ShowPage(page);
        }

        private void trackBar_Click(object sender, EventArgs e)
        {
            trackBar.KnobLocked = false;
        }

        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            // The track bar value is a page index, since ShowPage sets its range to 0 to LastPage.
            this.ShowPage(this.trackBar.Value);
        }

        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            // Builds the "from to" label for the page under the knob from the same offsets
            // ShowPage uses. Page 0 gives 1 to 22. Page 1 gives 23 to 1 * 24 + 22 = 46 when it is
            // not the last page. On the last page it gives its start to NumberOfThumbnails - 1.
            int value = this.trackBar.Value;
            string start;
            string last;
            if(value == 0)
            {
                start = "1";
                last = "22";
            }
            else
            {
                start = (value * NUMTHUMBNAILS - 1).ToString();
                if (value < LastPage)
                {
                    last = (value * NUMTHUMBNAILS + NUMTHUMBNAILS -2).ToString();
                }
                else
                {
                    last = (MyController.NumberOfThumbnails - 1).ToString();
                }
            }
            // When both ends are equal, a single number is returned instead of a range.
            if (last.Equals(start))
            {
                return last;
            }
            // The format text is looked up once and kept for later calls.
            if (_positionText == null)
            {
                _positionText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            }
            return string.Format(_positionText, start, last);
        }



        private void _pagingTimer_Tick(object sender, System.EventArgs e)
        {
            // Disposing the timer at the first tick makes it fire only once per creation.
            this.PagingTimer = null;

 			Cursor.Current = Cursors.WaitCursor;
            int page;
            // _pagingForward sets the direction. Both directions wrap around, like the page
            // buttons.
            if (_pagingForward)
            {
                if (this._page == LastPage)
                    page = 0;
                else
                    page = _page + 1;
                ShowPage(page);
            }
            else
            {
                if (this._page == 0)
                    page = LastPage;
                else
                    page = _page - 1;
                ShowPage(page);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion
    }
}
