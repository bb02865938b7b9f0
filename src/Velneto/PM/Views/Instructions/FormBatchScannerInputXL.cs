/*
 * Kiosk screen for pictures arriving from a batch document scanner, driven by a
 * FormBatchScannerInput.IController. While the controller reports that a scan is needed, each
 * received image is rendered large in the centre viewer. The viewer sits over a background panel
 * with a blinking please-wait label, and the 28-cell thumbnail grid and most controls stay
 * disabled. When the controller signals the end of the batch, the form switches to browse mode: it
 * requests thumbnails for the last page, fills cells as Thumbnail_Ready calls arrive, and pages
 * with the arrow buttons and the track bar. Controller events may come from other threads and are
 * marshalled onto the UI thread. They are attached in KioskViewActivated and detached by
 * PrepareToNavigate, which the navigation paths call before leaving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.DocumentScanService;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Description for FormBatchScannerInputXL.
    /// </summary>
    public class FormBatchScannerInputXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IButtonPlatform, IKioskNavigationPanelSettings
    {
        /// <summary>
        /// Cells per page. Page arithmetic everywhere divides image indexes by this value, and the
        /// loops index _imageCells with it, so it must equal the number of cells placed in the
        /// array by the constructor.
        /// </summary>
        private const int _iPicturesPerPage = 28;
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        private InstructionsImageCellXL ImageCell1;
        private InstructionsImageCellXL ImageCell2;
        private InstructionsImageCellXL ImageCell3;
        private InstructionsImageCellXL ImageCell4;
        private InstructionsImageCellXL ImageCell5;
        private InstructionsImageCellXL ImageCell6;
        private InstructionsImageCellXL ImageCell7;
        private InstructionsImageCellXL ImageCell8;
        private InstructionsImageCellXL ImageCell9;
        private InstructionsImageCellXL ImageCell10;
        private InstructionsImageCellXL ImageCell11;
        private InstructionsImageCellXL ImageCell12;
        private InstructionsImageCellXL ImageCell13;
        private InstructionsImageCellXL ImageCell14;
        private InstructionsImageCellXL ImageCell15;
        private InstructionsImageCellXL ImageCell16;
        private KioskTrackBar trackBar;
        private TextField textPageValue;
        private ImageButton NextImagesButton;
        private ImageButton PreviousImagesButton;
        private TransparentLabel transparentLabel3;
        private TransparentLabel transparentLabel5;
        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel4;
        /// <summary>
        /// Created on first use by MyController when no controller is attached in debug mode.
        /// </summary>
        private DummyController _dummy;
        private InstructionsImageCellXL ImageCell17;
        private InstructionsImageCellXL ImageCell18;
        private InstructionsImageCellXL ImageCell19;
        private InstructionsImageCellXL ImageCell20;
        private InstructionsImageCellXL ImageCell21;
        private InstructionsImageCellXL ImageCell22;
        private InstructionsImageCellXL ImageCell23;
        private InstructionsImageCellXL ImageCell24;
        private InstructionsImageCellXL ImageCell25;
        private InstructionsImageCellXL ImageCell26;
        private InstructionsImageCellXL ImageCell27;
        private InstructionsImageCellXL ImageCell28;
        /// <summary>
        /// Resolves the controller. With no attached controller and DebugMode on, one
        /// DummyController is created and reused so the form can run alone. Otherwise the attached
        /// Controller is cast with as, which yields null if it does not implement the interface.
        /// </summary>
        private FormBatchScannerInput.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy as FormBatchScannerInput.IController;
                }
                else
                    return Controller as FormBatchScannerInput.IController;
            }
        }
        /// <summary>
        /// Cells in row-major screen order: ImageCell1 to 7 form the top row, 8 to 14 the second,
        /// and so on. Array slot n therefore shows image page*28+n.
        /// </summary>
        private InstructionsImageCellXL[] _imageCells;
        /// <summary>
        /// Zero-based page shown in the grid. It is moved by the arrows and track bar, and also
        /// overwritten by Thumbnail_Ready, image_Error and the batch-end handler from the index
        /// they receive.
        /// </summary>
        private int mImagePage;
        private ViewSettings mViewSettings;
        /// <summary>
        /// True while a scan is running. It makes the arrows ignore clicks and makes Action,
        /// Previous and Start Over ask for confirmation first.
        /// </summary>
        private bool _popupdlgbusy = false;
        private string _positionText;
        /// <summary>
        /// Set once the batch has ended or no scan was needed; ActionVisible and
        /// StartPleaseWaitImageCell read it.
        /// </summary>
        private bool _transferComplete;
        private TransparentLabel PicturesScannedLabel;
        private TextField textMaxPictures;
        private TransparentLabel MaxPicturesLabel;
        private TransparentLabel InstructionsLabel;
        /// <summary>
        /// Cell used by StartPleaseWaitImageCell and StopPleaseWaitImageCell; reset to 0 on each
        /// activation.
        /// </summary>
        private int _pleaseWaitImageCell;
        /// <summary>
        /// Picture limit computed in the constructor. It is compared with the image count for the
        /// max-pictures warning and shown in textMaxPictures.
        /// </summary>
        private int _maxCdPics;
        /// <summary>
        /// Large viewer for the image just scanned; EnableAllController hides it and
        /// CurrentImageRenderDone shows it.
        /// </summary>
        private ImaViewer axImxViewer1;
        private bool _maxPictureWarningDisplayed;
        private bool _displayCurrentImageAsync = true;  // to correct wrongly rotated image, use sync render
        private TransparentLabel currentImagePleaseWaitLabel;
        /// <summary>
        /// Background panel lying over the grid, visible only while controls are disabled for
        /// scanning.
        /// </summary>
        private ImageBox imageBox3;
        /// <summary>
        /// Created lazily by StartPleaseWaitMessage and disposed and set back to null by
        /// StopPleaseWaitMessage, so null means the blinking message is off.
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitTimer;
        private ImageButtonWithLabel scanMoreButton;

        public FormBatchScannerInputXL(ViewSettings viewSettings) : base(viewSettings)
        {
            mViewSettings = viewSettings;
            InitializeComponent();
            _logger = new LoggingHelper("FormBatchScannerInputXL");

            // The array must be built after InitializeComponent, because before that call the
            // ImageCell fields are still null and the array would hold nulls.
            _imageCells = new InstructionsImageCellXL[]
				{
					ImageCell1,
					ImageCell2,
					ImageCell3,
					ImageCell4,
					ImageCell5,
					ImageCell6,
					ImageCell7,
					ImageCell8,
					ImageCell9,
					ImageCell10,
					ImageCell11,
					ImageCell12,
					ImageCell13,
					ImageCell14,
					ImageCell15,
					ImageCell16,
					ImageCell17,
					ImageCell18,
					ImageCell19,
					ImageCell20,
					ImageCell21,
					ImageCell22,
					ImageCell23,
					ImageCell24,
					ImageCell25,
					ImageCell26,
					ImageCell27,
					ImageCell28};
            // A SetupPictureCD is created only to read its limits; for example, 2 for MaxCDs and
            // 100 for MaxPictures give a limit of 200 pictures.
            SetupPictureCD tempCDOrdered = new SetupPictureCD();
            _maxCdPics = tempCDOrdered.MaxCDs * tempCDOrdered.MaxPictures;
        }

        /// <summary>
        /// Detaches the event handlers from the child controls and disposes the component container
        /// before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ImageCell1.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell2.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell3.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell4.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell5.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell6.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell7.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell8.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell9.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell10.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell11.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell12.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell13.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell14.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell15.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell16.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell17.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell18.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell19.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell20.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell21.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell22.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell23.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell24.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell25.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell26.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell27.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell28.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                
                NextImagesButton.Click -= new EventHandler(NextImagesButton_Click);
                PreviousImagesButton.Click -= new EventHandler(PreviousImagesButton_Click);
                trackBar.Click -= new EventHandler(trackBar_Click);
                trackBar.ValueModified -= new EventHandler(trackBar_ValueModified);
                trackBar.PositionTextNeeded -= new KioskTrackBar.StringRequest(trackBar_PositionTextNeeded);
                // The two ImageChanged links are added by KioskViewActivated, not by the designer
                // code.
                trackBar.ImageChanged -= NextImagesButton.UnderlyingImageChangedHandler;
                trackBar.ImageChanged -= PreviousImagesButton.UnderlyingImageChangedHandler;
                
                scanMoreButton.Click -= new EventHandler(scanMoreBtn_Click);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout for a 1920×1080 screen. The 28 cells are 180×203 and sit in four rows (y
        /// 149, 361, 572, 784) of seven columns, each routing its touch to
        /// imageCell_ImageCellTouched. Each SetChildIndex(…, 0) call brings its control to the
        /// front, so the last ones called end on top: scanMoreButton, the arrows and track bar,
        /// then the please-wait label and the viewer. Those lie above imageBox3, which in turn lies
        /// over every cell and hides the grid while visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageCell1 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell2 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell3 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell4 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell5 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell6 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell7 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell8 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell9 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell10 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell11 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell12 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell13 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell14 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell15 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell16 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.NextImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.PreviousImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.textPageValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.PicturesScannedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ImageCell17 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell18 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell19 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell20 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell21 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell22 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell23 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell24 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell25 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell26 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell27 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.ImageCell28 = new Velneto.PM.GUIComponents.InstructionsImageCellXL();
            this.textMaxPictures = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.MaxPicturesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.InstructionsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.axImxViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.currentImagePleaseWaitLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.scanMoreButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // ImageCell1
            // 
            this.ImageCell1.FrameNumber = "FrameNumberLabel";
            this.ImageCell1.LocalizedCoordsLanguage = "";
            this.ImageCell1.Location = new System.Drawing.Point(92, 149);
            this.ImageCell1.Name = "ImageCell1";
            this.ImageCell1.ShowSelectedStatus = false;
            this.ImageCell1.Size = new System.Drawing.Size(180, 203);
            this.ImageCell1.TabIndex = 55;
            this.ImageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell2
            // 
            this.ImageCell2.FrameNumber = "FrameNumberLabel";
            this.ImageCell2.LocalizedCoordsLanguage = "";
            this.ImageCell2.Location = new System.Drawing.Point(280, 149);
            this.ImageCell2.Name = "ImageCell2";
            this.ImageCell2.ShowSelectedStatus = false;
            this.ImageCell2.Size = new System.Drawing.Size(180, 203);
            this.ImageCell2.TabIndex = 56;
            this.ImageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell3
            // 
            this.ImageCell3.FrameNumber = "FrameNumberLabel";
            this.ImageCell3.LocalizedCoordsLanguage = "";
            this.ImageCell3.Location = new System.Drawing.Point(465, 149);
            this.ImageCell3.Name = "ImageCell3";
            this.ImageCell3.ShowSelectedStatus = false;
            this.ImageCell3.Size = new System.Drawing.Size(180, 203);
            this.ImageCell3.TabIndex = 57;
            this.ImageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell4
            // 
            this.ImageCell4.FrameNumber = "FrameNumberLabel";
            this.ImageCell4.LocalizedCoordsLanguage = "";
            this.ImageCell4.Location = new System.Drawing.Point(655, 149);
            this.ImageCell4.Name = "ImageCell4";
            this.ImageCell4.ShowSelectedStatus = false;
            this.ImageCell4.Size = new System.Drawing.Size(180, 203);
            this.ImageCell4.TabIndex = 58;
            this.ImageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell5
            // 
            this.ImageCell5.FrameNumber = "FrameNumberLabel";
            this.ImageCell5.LocalizedCoordsLanguage = "";
            this.ImageCell5.Location = new System.Drawing.Point(844, 149);
            this.ImageCell5.Name = "ImageCell5";
            this.ImageCell5.ShowSelectedStatus = false;
            this.ImageCell5.Size = new System.Drawing.Size(180, 203);
            this.ImageCell5.TabIndex = 59;
            this.ImageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell6
            // 
            this.ImageCell6.FrameNumber = "FrameNumberLabel";
            this.ImageCell6.LocalizedCoordsLanguage = "";
            this.ImageCell6.Location = new System.Drawing.Point(1033, 149);
            this.ImageCell6.Name = "ImageCell6";
            this.ImageCell6.ShowSelectedStatus = false;
            this.ImageCell6.Size = new System.Drawing.Size(180, 203);
            this.ImageCell6.TabIndex = 60;
            this.ImageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell7
            // 
            this.ImageCell7.FrameNumber = "FrameNumberLabel";
            this.ImageCell7.LocalizedCoordsLanguage = "";
            this.ImageCell7.Location = new System.Drawing.Point(1220, 149);
            this.ImageCell7.Name = "ImageCell7";
            this.ImageCell7.ShowSelectedStatus = false;
            this.ImageCell7.Size = new System.Drawing.Size(180, 203);
            this.ImageCell7.TabIndex = 61;
            this.ImageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell8
            // 
            this.ImageCell8.FrameNumber = "FrameNumberLabel";
            this.ImageCell8.LocalizedCoordsLanguage = "";
            this.ImageCell8.Location = new System.Drawing.Point(92, 361);
            this.ImageCell8.Name = "ImageCell8";
            this.ImageCell8.ShowSelectedStatus = false;
            this.ImageCell8.Size = new System.Drawing.Size(180, 203);
            this.ImageCell8.TabIndex = 62;
            this.ImageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell9
            // 
            this.ImageCell9.FrameNumber = "FrameNumberLabel";
            this.ImageCell9.LocalizedCoordsLanguage = "";
            this.ImageCell9.Location = new System.Drawing.Point(280, 361);
            this.ImageCell9.Name = "ImageCell9";
            this.ImageCell9.ShowSelectedStatus = false;
            this.ImageCell9.Size = new System.Drawing.Size(180, 203);
            this.ImageCell9.TabIndex = 63;
            this.ImageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell10
            // 
            this.ImageCell10.FrameNumber = "FrameNumberLabel";
            this.ImageCell10.LocalizedCoordsLanguage = "";
            this.ImageCell10.Location = new System.Drawing.Point(465, 361);
            this.ImageCell10.Name = "ImageCell10";
            this.ImageCell10.ShowSelectedStatus = false;
            this.ImageCell10.Size = new System.Drawing.Size(180, 203);
            this.ImageCell10.TabIndex = 64;
            this.ImageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell11
            // 
            this.ImageCell11.FrameNumber = "FrameNumberLabel";
            this.ImageCell11.LocalizedCoordsLanguage = "";
            this.ImageCell11.Location = new System.Drawing.Point(655, 361);
            this.ImageCell11.Name = "ImageCell11";
            this.ImageCell11.ShowSelectedStatus = false;
            this.ImageCell11.Size = new System.Drawing.Size(180, 203);
            this.ImageCell11.TabIndex = 65;
            this.ImageCell11.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell12
            // 
            this.ImageCell12.FrameNumber = "FrameNumberLabel";
            this.ImageCell12.LocalizedCoordsLanguage = "";
            this.ImageCell12.Location = new System.Drawing.Point(844, 361);
            this.ImageCell12.Name = "ImageCell12";
            this.ImageCell12.ShowSelectedStatus = false;
            this.ImageCell12.Size = new System.Drawing.Size(180, 203);
            this.ImageCell12.TabIndex = 66;
            this.ImageCell12.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell13
            // 
            this.ImageCell13.FrameNumber = "FrameNumberLabel";
            this.ImageCell13.LocalizedCoordsLanguage = "";
            this.ImageCell13.Location = new System.Drawing.Point(1033, 361);
            this.ImageCell13.Name = "ImageCell13";
            this.ImageCell13.ShowSelectedStatus = false;
            this.ImageCell13.Size = new System.Drawing.Size(180, 203);
            this.ImageCell13.TabIndex = 67;
            this.ImageCell13.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell14
            // 
            this.ImageCell14.FrameNumber = "FrameNumberLabel";
            this.ImageCell14.LocalizedCoordsLanguage = "";
            this.ImageCell14.Location = new System.Drawing.Point(1220, 361);
            this.ImageCell14.Name = "ImageCell14";
            this.ImageCell14.ShowSelectedStatus = false;
            this.ImageCell14.Size = new System.Drawing.Size(180, 203);
            this.ImageCell14.TabIndex = 68;
            this.ImageCell14.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell15
            // 
            this.ImageCell15.FrameNumber = "FrameNumberLabel";
            this.ImageCell15.LocalizedCoordsLanguage = "";
            this.ImageCell15.Location = new System.Drawing.Point(92, 572);
            this.ImageCell15.Name = "ImageCell15";
            this.ImageCell15.ShowSelectedStatus = false;
            this.ImageCell15.Size = new System.Drawing.Size(180, 203);
            this.ImageCell15.TabIndex = 69;
            this.ImageCell15.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell16
            // 
            this.ImageCell16.FrameNumber = "FrameNumberLabel";
            this.ImageCell16.LocalizedCoordsLanguage = "";
            this.ImageCell16.Location = new System.Drawing.Point(280, 572);
            this.ImageCell16.Name = "ImageCell16";
            this.ImageCell16.ShowSelectedStatus = false;
            this.ImageCell16.Size = new System.Drawing.Size(180, 203);
            this.ImageCell16.TabIndex = 70;
            this.ImageCell16.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // NextImagesButton
            // 
            this.NextImagesButton.AutoClickEnabled = true;
            this.NextImagesButton.AutoClicksPerSecond = 10F;
            this.NextImagesButton.DatabaseKey = "Common.LongArrowNext";
            this.NextImagesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.NextImagesButton.Hilighted = false;
            this.NextImagesButton.IdentifierForControl = null;
            this.NextImagesButton.Location = new System.Drawing.Point(1393, 1008);
            this.NextImagesButton.Name = "NextImagesButton";
            this.NextImagesButton.SecureLogging = false;
            this.NextImagesButton.Size = new System.Drawing.Size(44, 44);
            this.NextImagesButton.StaticContentControl = true;
            this.NextImagesButton.TabIndex = 72;
            this.NextImagesButton.Text = null;
            this.NextImagesButton.TextAlignLocked = false;
            this.NextImagesButton.TextColorKey = null;
            this.NextImagesButton.TextDatabaseKey = null;
            this.NextImagesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.NextImagesButton.TextMargin = 0;
            this.NextImagesButton.TextOpacity = 255;
            this.NextImagesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NextImagesButton.TextUseParentText = false;
            this.NextImagesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.NextImagesButton.Click += new System.EventHandler(this.NextImagesButton_Click);
            // 
            // PreviousImagesButton
            // 
            this.PreviousImagesButton.AutoClickEnabled = true;
            this.PreviousImagesButton.AutoClicksPerSecond = 10F;
            this.PreviousImagesButton.DatabaseKey = "Common.LongArrowPrev";
            this.PreviousImagesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PreviousImagesButton.Hilighted = false;
            this.PreviousImagesButton.IdentifierForControl = null;
            this.PreviousImagesButton.Location = new System.Drawing.Point(56, 1008);
            this.PreviousImagesButton.Name = "PreviousImagesButton";
            this.PreviousImagesButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PreviousImagesButton.SecureLogging = false;
            this.PreviousImagesButton.Size = new System.Drawing.Size(44, 44);
            this.PreviousImagesButton.StaticContentControl = true;
            this.PreviousImagesButton.TabIndex = 71;
            this.PreviousImagesButton.Text = null;
            this.PreviousImagesButton.TextAlignLocked = false;
            this.PreviousImagesButton.TextColorKey = null;
            this.PreviousImagesButton.TextDatabaseKey = null;
            this.PreviousImagesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PreviousImagesButton.TextMargin = 0;
            this.PreviousImagesButton.TextOpacity = 255;
            this.PreviousImagesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PreviousImagesButton.TextUseParentText = false;
            this.PreviousImagesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.PreviousImagesButton.Click += new System.EventHandler(this.PreviousImagesButton_Click);
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.Color.White;
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(130, 1008);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(1234, 44);
            this.trackBar.TabIndex = 73;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.trackBar.Value = 100;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            // 
            // textPageValue
            // 
            this.textPageValue.DatabaseKey = "Common.OrderBoxLarge";
            this.textPageValue.ForeColor = System.Drawing.Color.White;
            this.textPageValue.Location = new System.Drawing.Point(1613, 870);
            this.textPageValue.Name = "textPageValue";
            this.textPageValue.Size = new System.Drawing.Size(185, 19);
            this.textPageValue.TabIndex = 74;
            this.textPageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textPageValue.TextAlignLocked = false;
            this.textPageValue.TextColorKey = "Common.Color.Blue";
            this.textPageValue.TextDatabaseKey = null;
            this.textPageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.textPageValue.TextMargin = 5;
            this.textPageValue.TextOpacity = 255;
            this.textPageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textPageValue.TextUseParentText = true;
            // 
            // PicturesScannedLabel
            // 
            this.PicturesScannedLabel.DatabaseKey = "FormBatchScannerInput.PicturesScanned";
            this.PicturesScannedLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.PicturesScannedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.PicturesScannedLabel.ForeColor = System.Drawing.Color.White;
            this.PicturesScannedLabel.IdentifierForControl = null;
            this.PicturesScannedLabel.Location = new System.Drawing.Point(1545, 843);
            this.PicturesScannedLabel.Name = "PicturesScannedLabel";
            this.PicturesScannedLabel.Size = new System.Drawing.Size(320, 24);
            this.PicturesScannedLabel.StaticContentControl = true;
            this.PicturesScannedLabel.TabIndex = 75;
            this.PicturesScannedLabel.Text = "ImageCounterLabel";
            this.PicturesScannedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PicturesScannedLabel.TextAlignLocked = false;
            this.PicturesScannedLabel.TextColorKey = "Dialog.ButtonText";
            this.PicturesScannedLabel.TextDatabaseKey = "FormBatchScannerInput.PicturesScanned";
            this.PicturesScannedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.PicturesScannedLabel.TextMargin = 0;
            this.PicturesScannedLabel.TextOpacity = 255;
            this.PicturesScannedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PicturesScannedLabel.TextUseParentText = true;
            this.PicturesScannedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = null;
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 97;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = null;
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = null;
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.IdentifierForControl = null;
            this.transparentLabel5.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel5.StaticContentControl = true;
            this.transparentLabel5.TabIndex = 96;
            this.transparentLabel5.Text = "label";
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = null;
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = 255;
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = null;
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 95;
            this.transparentLabel2.Text = "label";
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = null;
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = null;
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 94;
            this.transparentLabel4.Text = "label";
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = null;
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ImageCell17
            // 
            this.ImageCell17.FrameNumber = "FrameNumberLabel";
            this.ImageCell17.LocalizedCoordsLanguage = "";
            this.ImageCell17.Location = new System.Drawing.Point(465, 572);
            this.ImageCell17.Name = "ImageCell17";
            this.ImageCell17.ShowSelectedStatus = false;
            this.ImageCell17.Size = new System.Drawing.Size(180, 203);
            this.ImageCell17.TabIndex = 90;
            this.ImageCell17.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell18
            // 
            this.ImageCell18.FrameNumber = "FrameNumberLabel";
            this.ImageCell18.LocalizedCoordsLanguage = "";
            this.ImageCell18.Location = new System.Drawing.Point(655, 572);
            this.ImageCell18.Name = "ImageCell18";
            this.ImageCell18.ShowSelectedStatus = false;
            this.ImageCell18.Size = new System.Drawing.Size(180, 203);
            this.ImageCell18.TabIndex = 91;
            this.ImageCell18.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell19
            // 
            this.ImageCell19.FrameNumber = "FrameNumberLabel";
            this.ImageCell19.LocalizedCoordsLanguage = "";
            this.ImageCell19.Location = new System.Drawing.Point(844, 572);
            this.ImageCell19.Name = "ImageCell19";
            this.ImageCell19.ShowSelectedStatus = false;
            this.ImageCell19.Size = new System.Drawing.Size(180, 203);
            this.ImageCell19.TabIndex = 92;
            this.ImageCell19.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell20
            // 
            this.ImageCell20.FrameNumber = "FrameNumberLabel";
            this.ImageCell20.LocalizedCoordsLanguage = "";
            this.ImageCell20.Location = new System.Drawing.Point(1033, 572);
            this.ImageCell20.Name = "ImageCell20";
            this.ImageCell20.ShowSelectedStatus = false;
            this.ImageCell20.Size = new System.Drawing.Size(180, 203);
            this.ImageCell20.TabIndex = 93;
            this.ImageCell20.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell21
            // 
            this.ImageCell21.FrameNumber = "FrameNumberLabel";
            this.ImageCell21.LocalizedCoordsLanguage = "";
            this.ImageCell21.Location = new System.Drawing.Point(1220, 572);
            this.ImageCell21.Name = "ImageCell21";
            this.ImageCell21.ShowSelectedStatus = false;
            this.ImageCell21.Size = new System.Drawing.Size(180, 203);
            this.ImageCell21.TabIndex = 94;
            this.ImageCell21.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell22
            // 
            this.ImageCell22.FrameNumber = "FrameNumberLabel";
            this.ImageCell22.LocalizedCoordsLanguage = "";
            this.ImageCell22.Location = new System.Drawing.Point(92, 784);
            this.ImageCell22.Name = "ImageCell22";
            this.ImageCell22.ShowSelectedStatus = false;
            this.ImageCell22.Size = new System.Drawing.Size(180, 203);
            this.ImageCell22.TabIndex = 95;
            this.ImageCell22.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell23
            // 
            this.ImageCell23.FrameNumber = "FrameNumberLabel";
            this.ImageCell23.LocalizedCoordsLanguage = "";
            this.ImageCell23.Location = new System.Drawing.Point(280, 784);
            this.ImageCell23.Name = "ImageCell23";
            this.ImageCell23.ShowSelectedStatus = false;
            this.ImageCell23.Size = new System.Drawing.Size(180, 203);
            this.ImageCell23.TabIndex = 96;
            this.ImageCell23.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell24
            // 
            this.ImageCell24.FrameNumber = "FrameNumberLabel";
            this.ImageCell24.LocalizedCoordsLanguage = "";
            this.ImageCell24.Location = new System.Drawing.Point(465, 784);
            this.ImageCell24.Name = "ImageCell24";
            this.ImageCell24.ShowSelectedStatus = false;
            this.ImageCell24.Size = new System.Drawing.Size(180, 203);
            this.ImageCell24.TabIndex = 97;
            this.ImageCell24.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell25
            // 
            this.ImageCell25.FrameNumber = "FrameNumberLabel";
            this.ImageCell25.LocalizedCoordsLanguage = "";
            this.ImageCell25.Location = new System.Drawing.Point(655, 784);
            this.ImageCell25.Name = "ImageCell25";
            this.ImageCell25.ShowSelectedStatus = false;
            this.ImageCell25.Size = new System.Drawing.Size(180, 203);
            this.ImageCell25.TabIndex = 98;
            this.ImageCell25.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell26
            // 
            this.ImageCell26.FrameNumber = "FrameNumberLabel";
            this.ImageCell26.LocalizedCoordsLanguage = "";
            this.ImageCell26.Location = new System.Drawing.Point(844, 784);
            this.ImageCell26.Name = "ImageCell26";
            this.ImageCell26.ShowSelectedStatus = false;
            this.ImageCell26.Size = new System.Drawing.Size(180, 203);
            this.ImageCell26.TabIndex = 99;
            this.ImageCell26.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell27
            // 
            this.ImageCell27.FrameNumber = "FrameNumberLabel";
            this.ImageCell27.LocalizedCoordsLanguage = "";
            this.ImageCell27.Location = new System.Drawing.Point(1033, 784);
            this.ImageCell27.Name = "ImageCell27";
            this.ImageCell27.ShowSelectedStatus = false;
            this.ImageCell27.Size = new System.Drawing.Size(180, 203);
            this.ImageCell27.TabIndex = 100;
            this.ImageCell27.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell28
            // 
            this.ImageCell28.FrameNumber = "FrameNumberLabel";
            this.ImageCell28.LocalizedCoordsLanguage = "";
            this.ImageCell28.Location = new System.Drawing.Point(1220, 784);
            this.ImageCell28.Name = "ImageCell28";
            this.ImageCell28.ShowSelectedStatus = false;
            this.ImageCell28.Size = new System.Drawing.Size(180, 203);
            this.ImageCell28.TabIndex = 101;
            this.ImageCell28.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // textMaxPictures
            // 
            this.textMaxPictures.DatabaseKey = "Common.OrderBoxLarge";
            this.textMaxPictures.ForeColor = System.Drawing.Color.White;
            this.textMaxPictures.Location = new System.Drawing.Point(1613, 618);
            this.textMaxPictures.Name = "textMaxPictures";
            this.textMaxPictures.Size = new System.Drawing.Size(185, 19);
            this.textMaxPictures.TabIndex = 98;
            this.textMaxPictures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textMaxPictures.TextAlignLocked = false;
            this.textMaxPictures.TextColorKey = "Common.Color.Blue";
            this.textMaxPictures.TextDatabaseKey = null;
            this.textMaxPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
            this.textMaxPictures.TextMargin = 5;
            this.textMaxPictures.TextOpacity = 255;
            this.textMaxPictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textMaxPictures.TextUseParentText = true;
            // 
            // MaxPicturesLabel
            // 
            this.MaxPicturesLabel.DatabaseKey = "FormBatchScannerInput.MaxPictures";
            this.MaxPicturesLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.MaxPicturesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.MaxPicturesLabel.ForeColor = System.Drawing.Color.White;
            this.MaxPicturesLabel.IdentifierForControl = null;
            this.MaxPicturesLabel.Location = new System.Drawing.Point(1545, 591);
            this.MaxPicturesLabel.Name = "MaxPicturesLabel";
            this.MaxPicturesLabel.Size = new System.Drawing.Size(320, 24);
            this.MaxPicturesLabel.StaticContentControl = true;
            this.MaxPicturesLabel.TabIndex = 99;
            this.MaxPicturesLabel.Text = "transparentLabel1";
            this.MaxPicturesLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.MaxPicturesLabel.TextAlignLocked = false;
            this.MaxPicturesLabel.TextColorKey = "Dialog.ButtonText";
            this.MaxPicturesLabel.TextDatabaseKey = "FormBatchScannerInput.MaxPictures";
            this.MaxPicturesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.MaxPicturesLabel.TextMargin = 0;
            this.MaxPicturesLabel.TextOpacity = 255;
            this.MaxPicturesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MaxPicturesLabel.TextUseParentText = true;
            this.MaxPicturesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // InstructionsLabel
            // 
            this.InstructionsLabel.DatabaseKey = "FormBatchScannerInput.Instructions";
            this.InstructionsLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.InstructionsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.InstructionsLabel.ForeColor = System.Drawing.Color.White;
            this.InstructionsLabel.IdentifierForControl = null;
            this.InstructionsLabel.Location = new System.Drawing.Point(1543, 666);
            this.InstructionsLabel.Name = "InstructionsLabel";
            this.InstructionsLabel.Size = new System.Drawing.Size(350, 87);
            this.InstructionsLabel.StaticContentControl = true;
            this.InstructionsLabel.TabIndex = 100;
            this.InstructionsLabel.Text = "transparentLabel1";
            this.InstructionsLabel.TextAlignLocked = false;
            this.InstructionsLabel.TextColorKey = "Dialog.ButtonText";
            this.InstructionsLabel.TextDatabaseKey = "FormBatchScannerInput.Instructions";
            this.InstructionsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.InstructionsLabel.TextMargin = 0;
            this.InstructionsLabel.TextOpacity = 255;
            this.InstructionsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.InstructionsLabel.TextUseParentText = true;
            this.InstructionsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // axImxViewer1
            // 
            this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.White;
            this.axImxViewer1.Location = new System.Drawing.Point(501, 300);
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.Size = new System.Drawing.Size(487, 487);
            this.axImxViewer1.TabIndex = 102;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "Common.LargeBackGround";
            this.imageBox3.IdentifierForControl = "Common.LargeBackGround";
            this.imageBox3.Location = new System.Drawing.Point(138, 140);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(1224, 812);
            this.imageBox3.StaticContentControl = false;
            this.imageBox3.TabIndex = 104;
            // 
            // currentImagePleaseWaitLabel
            // 
            this.currentImagePleaseWaitLabel.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.currentImagePleaseWaitLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.currentImagePleaseWaitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.currentImagePleaseWaitLabel.ForeColor = System.Drawing.Color.White;
            this.currentImagePleaseWaitLabel.IdentifierForControl = null;
            this.currentImagePleaseWaitLabel.Location = new System.Drawing.Point(543, 537);
            this.currentImagePleaseWaitLabel.Name = "currentImagePleaseWaitLabel";
            this.currentImagePleaseWaitLabel.Size = new System.Drawing.Size(400, 24);
            this.currentImagePleaseWaitLabel.StaticContentControl = true;
            this.currentImagePleaseWaitLabel.TabIndex = 103;
            this.currentImagePleaseWaitLabel.Text = "label";
            this.currentImagePleaseWaitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.currentImagePleaseWaitLabel.TextAlignLocked = false;
            this.currentImagePleaseWaitLabel.TextColorKey = null;
            this.currentImagePleaseWaitLabel.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.currentImagePleaseWaitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.currentImagePleaseWaitLabel.TextMargin = 0;
            this.currentImagePleaseWaitLabel.TextOpacity = 255;
            this.currentImagePleaseWaitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentImagePleaseWaitLabel.TextUseParentText = true;
            this.currentImagePleaseWaitLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // scanMoreButton
            // 
            this.scanMoreButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.scanMoreButton.Checked = false;
            this.scanMoreButton.DatabaseKey = "FormBatchScannerInput.ScanMoreBtn";
            this.scanMoreButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.scanMoreButton.Hilighted = false;
            this.scanMoreButton.IdentifierForControl = null;
            this.scanMoreButton.Location = new System.Drawing.Point(1646, 381);
            this.scanMoreButton.Name = "scanMoreButton";
            this.scanMoreButton.SecureLogging = false;
            this.scanMoreButton.Size = new System.Drawing.Size(150, 150);
            this.scanMoreButton.StaticContentControl = true;
            this.scanMoreButton.TabIndex = 105;
            this.scanMoreButton.Text = "scanMoreButton";
            this.scanMoreButton.TextAlignLocked = false;
            this.scanMoreButton.TextColorKey = "Dialog.ButtonText";
            this.scanMoreButton.TextDatabaseKey = "FormBatchScannerInput.ScanMore";
            this.scanMoreButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.scanMoreButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.scanMoreButton.TextMargin = 0;
            this.scanMoreButton.TextOpacity = 255;
            this.scanMoreButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scanMoreButton.TextUseParentText = false;
            this.scanMoreButton.Trimming = System.Drawing.StringTrimming.Word;
            this.scanMoreButton.UseVisualStyleBackColor = true;
            this.scanMoreButton.Click += new System.EventHandler(this.scanMoreButtonWithLabel_Click);
            // 
            // FormBatchScannerInputXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.scanMoreButton);
            this.Controls.Add(this.PreviousImagesButton);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.NextImagesButton);
            this.Controls.Add(this.currentImagePleaseWaitLabel);
            this.Controls.Add(this.axImxViewer1);
            this.Controls.Add(this.textMaxPictures);
            this.Controls.Add(this.InstructionsLabel);
            this.Controls.Add(this.MaxPicturesLabel);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.textPageValue);
            this.Controls.Add(this.PicturesScannedLabel);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.ImageCell28);
            this.Controls.Add(this.ImageCell27);
            this.Controls.Add(this.ImageCell26);
            this.Controls.Add(this.ImageCell25);
            this.Controls.Add(this.ImageCell24);
            this.Controls.Add(this.ImageCell23);
            this.Controls.Add(this.ImageCell22);
            this.Controls.Add(this.ImageCell21);
            this.Controls.Add(this.ImageCell20);
            this.Controls.Add(this.ImageCell19);
            this.Controls.Add(this.ImageCell18);
            this.Controls.Add(this.ImageCell17);
            this.Controls.Add(this.ImageCell16);
            this.Controls.Add(this.ImageCell15);
            this.Controls.Add(this.ImageCell14);
            this.Controls.Add(this.ImageCell13);
            this.Controls.Add(this.ImageCell12);
            this.Controls.Add(this.ImageCell11);
            this.Controls.Add(this.ImageCell10);
            this.Controls.Add(this.ImageCell9);
            this.Controls.Add(this.ImageCell8);
            this.Controls.Add(this.ImageCell7);
            this.Controls.Add(this.ImageCell6);
            this.Controls.Add(this.ImageCell5);
            this.Controls.Add(this.ImageCell4);
            this.Controls.Add(this.ImageCell3);
            this.Controls.Add(this.ImageCell2);
            this.Controls.Add(this.ImageCell1);
            this.MessageTextKey = "FormBatchScannerInput.MessageScanning";
            this.Name = "FormBatchScannerInputXL";
            this.ShowInTaskbar = false;
            this.Text = "FormBatchScannerInputXL";
            this.Controls.SetChildIndex(this.ImageCell1, 0);
            this.Controls.SetChildIndex(this.ImageCell2, 0);
            this.Controls.SetChildIndex(this.ImageCell3, 0);
            this.Controls.SetChildIndex(this.ImageCell4, 0);
            this.Controls.SetChildIndex(this.ImageCell5, 0);
            this.Controls.SetChildIndex(this.ImageCell6, 0);
            this.Controls.SetChildIndex(this.ImageCell7, 0);
            this.Controls.SetChildIndex(this.ImageCell8, 0);
            this.Controls.SetChildIndex(this.ImageCell9, 0);
            this.Controls.SetChildIndex(this.ImageCell10, 0);
            this.Controls.SetChildIndex(this.ImageCell11, 0);
            this.Controls.SetChildIndex(this.ImageCell12, 0);
            this.Controls.SetChildIndex(this.ImageCell13, 0);
            this.Controls.SetChildIndex(this.ImageCell14, 0);
            this.Controls.SetChildIndex(this.ImageCell15, 0);
            this.Controls.SetChildIndex(this.ImageCell16, 0);
            this.Controls.SetChildIndex(this.ImageCell17, 0);
            this.Controls.SetChildIndex(this.ImageCell18, 0);
            this.Controls.SetChildIndex(this.ImageCell19, 0);
            this.Controls.SetChildIndex(this.ImageCell20, 0);
            this.Controls.SetChildIndex(this.ImageCell21, 0);
            this.Controls.SetChildIndex(this.ImageCell22, 0);
            this.Controls.SetChildIndex(this.ImageCell23, 0);
            this.Controls.SetChildIndex(this.ImageCell24, 0);
            this.Controls.SetChildIndex(this.ImageCell25, 0);
            this.Controls.SetChildIndex(this.ImageCell26, 0);
            this.Controls.SetChildIndex(this.ImageCell27, 0);
            this.Controls.SetChildIndex(this.ImageCell28, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.PicturesScannedLabel, 0);
            this.Controls.SetChildIndex(this.textPageValue, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.MaxPicturesLabel, 0);
            this.Controls.SetChildIndex(this.InstructionsLabel, 0);
            this.Controls.SetChildIndex(this.textMaxPictures, 0);
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.currentImagePleaseWaitLabel, 0);
            this.Controls.SetChildIndex(this.NextImagesButton, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.PreviousImagesButton, 0);
            this.Controls.SetChildIndex(this.scanMoreButton, 0);
            this.ResumeLayout(false);
        }

        #region IKioskViewTransition Members
        /// <summary>
        /// Runs each time the screen is shown. Page size and EnteringForm are sent to the
        /// controller before NeedScan is read. Layout is suspended while the form switches to
        /// scanning mode (controls disabled, busy flag set) or browse mode (controls enabled,
        /// transfer complete, idle timeout on).
        /// </summary>
        public void KioskViewActivated()
        {
            _pleaseWaitImageCell = 0;

            MyController.SetPicturesPerPage(_iPicturesPerPage);
            MyController.EnteringForm();

            SuspendLayout();

            _transferComplete = false;

            if (MyController.NeedScan)
            {
                MessageTextKey = "FormBatchScannerInput.MessageScanning";
                ScreenTitleTextKey = "FormBatchScannerInputXL.Scanning.ScreenTitle";

                _popupdlgbusy = true;
                EnableAllController(false);

                // The idle timeout is turned off through BeginInvoke, so the change runs from the
                // message queue after this method returns instead of inline.
                BeginInvoke(new EventHandler(DisableIdleTimeout), new object[] { this, null });
            }
            else
            {
                MessageTextKey = "FormBatchScannerInput.Message";
                ScreenTitleTextKey = "FormBatchScannerInputXL.ScreenTitle";

                _popupdlgbusy = false;
                EnableAllController(true);

                _transferComplete = true;

                ConfigureContainerGuiElements();
                KioskIdleTimeout.Enabled = true;
            }

            // Forwards the track bar's ImageChanged event to both arrow buttons' handlers.
            trackBar.ImageChanged += NextImagesButton.UnderlyingImageChangedHandler;
            trackBar.ImageChanged += PreviousImagesButton.UnderlyingImageChangedHandler;

            // Every cell starts hidden and is shown again only by PrepareEmptyThumbnail,
            // Thumbnail_Ready or StartPleaseWaitImageCell.
            for (int i = 0; i < _iPicturesPerPage; i++)
            {
                _imageCells[i].Visible = false;
            }

            RefreshPictureCount();
            ResumeLayout();

            MyController.ValidateInputDevice();
            // Each handler is removed before it is added, so a repeated activation still leaves
            // one subscription per event; removing a handler that is not attached does nothing.
            MyController.ImageReceived -= new FormBatchScannerInput.image_ReceivedHandler(image_Received);
            MyController.ImageError -= new FormBatchScannerInput.image_ErrorHandler(image_Error);
            MyController.ThumbnailReady -= new FormBatchScannerInput.ThumbNailReadyHandler(Thumbnail_Ready);
            MyController.ImageInvalid -= new FormBatchScannerInput.image_InvalidHandler(Image_Invalid);
            MyController.ImageBatchEnd -= new FormBatchScannerInput.image_BatchEndHandler(MyController_ImageBatchEnd);
            MyController.DocScannerError -= new FormBatchScannerInput.DocScannerErrorHandler(MyController_DocScannerError);
            MyController.ImageReceived += new FormBatchScannerInput.image_ReceivedHandler(image_Received);
            MyController.ImageError += new FormBatchScannerInput.image_ErrorHandler(image_Error);
            MyController.ThumbnailReady += new FormBatchScannerInput.ThumbNailReadyHandler(Thumbnail_Ready);
            MyController.ImageInvalid += new FormBatchScannerInput.image_InvalidHandler(Image_Invalid);
            MyController.ImageBatchEnd += new FormBatchScannerInput.image_BatchEndHandler(MyController_ImageBatchEnd);
            MyController.DocScannerError += new FormBatchScannerInput.DocScannerErrorHandler(MyController_DocScannerError);
            int nImages = MyController.NumberOfImages;

            // If the stored images already reach the limit on entry, the flag is set as though the
            // warning had been shown.
            if (nImages >= _maxCdPics)
                _maxPictureWarningDisplayed = true;
            else
                _maxPictureWarningDisplayed = false;

            // Derives the starting page. With 57 images this gives 56 and then (56-1)/28 = 1. With
            // 29 images it gives 28 and then 27/28 = 0. With 0 or 1 image it gives 0 and then
            // -1/28, which C# integer division truncates to 0.
            if (nImages > 0)
                nImages--;
            mImagePage = (nImages - 1) / _iPicturesPerPage;

            // When the controller asks for it, the limit is substituted into the instruction text,
            // and the result is assigned as the label's TextDatabaseKey.
            if (MyController.ShowMaxCDPictureInfo)
            {
                InstructionsLabel.Visible = true;
                MaxPicturesLabel.Visible = true;
                textMaxPictures.Visible = true;
                textMaxPictures.Text = _maxCdPics.ToString();
                string instructionText = MediaSupport.Instance.GetTextStringSubst("FormBatchScannerInput.Instructions",
                                                                                                  new string[] { _maxCdPics.ToString() });
                InstructionsLabel.TextDatabaseKey = instructionText;
            }
            else
            {
                InstructionsLabel.Visible = false;
                MaxPicturesLabel.Visible = false;
                textMaxPictures.Visible = false;
            }

            // The blinking label runs only in scanning mode. It is stopped by a finished render,
            // the batch end, an image error or PrepareToNavigate.
            if (MyController.NeedScan)
                StartPleaseWaitMessage();

            // If a scan is needed but the scanner is not ready, an alert is shown and the form
            // goes back. The busy flag is cleared first so HandlePrevious skips its
            // cancel-confirmation dialog and navigates at once.
            if (MyController.NeedScan && !MyController.IsDocScannerOK)
            {
                _popupdlgbusy = false;
                KioskMessageBox kiosk = new KioskMessageBoxXL();
                kiosk.TextColor = Color.White;
                kiosk.LabelDatabaseKeys = "Common.OK";
                kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
                kiosk.MessageDatabaseKey = "FormBatchScannerInput.DocScannerStarError";
                kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                kiosk.Owner = this;
                kiosk.ShowDialog();
                kiosk.Dispose();
                kiosk = null;

                // other buttons on this screen may have states etc.
                // call HandlePrevious to guarantee that we get to the previous screen
                HandlePrevious();
            }
        }

        #endregion
        #region IKioskActionSettings Members
        /// <summary>
        /// The Action button appears only after the transfer is complete and at least one source
        /// exists.
        /// </summary>
        public bool ActionVisible
        {
            get { return _transferComplete && MyController.NumberOfSources > 0; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "FormBatchScannerInput.Continue"; }
        }

        public bool AlwaysUseWideButtonPlatform
        {
            get { return true; }
        }

        #endregion

        #region IKioskNavigationPanelSettings Members
        /// <summary>
        /// The panel never shows Previous here; HandlePrevious is still called internally by the
        /// scanner-not-ready and no-picture paths.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }
        #endregion

        public override bool QueueManagerButtonVisible => (false);

        /// <summary>
        /// Teardown used before leaving the screen. It stops the blinking label and its timer,
        /// detaches all six controller event handlers so later controller events no longer reach
        /// this form, then lets the controller do its own preparation. Repeating the detach step
        /// does nothing extra.
        /// </summary>
        private void PrepareToNavigate()
        {
            StopPleaseWaitMessage();

            MyController.ImageReceived -= new FormBatchScannerInput.image_ReceivedHandler(image_Received);
            MyController.ImageError -= new FormBatchScannerInput.image_ErrorHandler(image_Error);
            MyController.ThumbnailReady -= new FormBatchScannerInput.ThumbNailReadyHandler(Thumbnail_Ready);
            MyController.ImageInvalid -= new FormBatchScannerInput.image_InvalidHandler(Image_Invalid);
            MyController.ImageBatchEnd -= new FormBatchScannerInput.image_BatchEndHandler(MyController_ImageBatchEnd);
            MyController.DocScannerError -= new FormBatchScannerInput.DocScannerErrorHandler(MyController_DocScannerError);
            MyController.PrepareToNavigate();
        }

        /// <summary>
        /// Shows NumberOfSources in the counter box and returns the same value for callers that
        /// also need it.
        /// </summary>
        private int RefreshPictureCount()
        {
            int nImages = MyController.NumberOfSources;

            textPageValue.Text = nImages.ToString();

            return nImages;
        }

        /// <summary>
        /// Arrows and track bar appear only when the count exceeds one page. With 57 images, Next
        /// is enabled on page 0 (1 &lt; 2.04) and page 1 (2 &lt; 2.04) but not on page 2 (3 &lt;
        /// 2.04 is false). The track bar Maximum is ceil(57/28) - 1 = 2, so its positions match
        /// pages 0 to 2.
        /// </summary>
        private void RefreshPictureCountAndArrows()
        {
            int nImages = RefreshPictureCount();

            if (nImages > _iPicturesPerPage)
            {
                NextImagesButton.Visible = true;
                PreviousImagesButton.Visible = true;
                trackBar.Visible = true;

                NextImagesButton.Enabled = ((mImagePage + 1) < ((float)nImages / (float)_iPicturesPerPage));
                PreviousImagesButton.Enabled = (mImagePage > 0);

                trackBar.Minimum = 0;
                trackBar.Maximum =
                    (int)Math.Ceiling(nImages / (float)_iPicturesPerPage) - 1;

                // Keeps the knob in step with a page changed by the arrows or by arriving
                // thumbnails.
                trackBar.Value = mImagePage;
            }
            else
            {
                NextImagesButton.Visible = false;
                PreviousImagesButton.Visible = false;
                trackBar.Visible = false;
            }
        }

        /// <summary>
        /// Switches between the scanning and browse appearance. Cells and the scan-more button
        /// follow bEnable, while the arrows, track bar and viewer are hidden in both cases;
        /// RefreshPictureCountAndArrows shows the arrows again when needed. Only enabling resets
        /// the message and title keys, since the scanning caller sets its own.
        /// </summary>
        private void EnableAllController(bool bEnable)
        {
            if (bEnable)
            {
                MessageTextKey = "FormBatchScannerInput.Message";
                ScreenTitleTextKey = "FormBatchScannerInputXL.ScreenTitle";
            }

            // Disabled cells cannot raise touches, so no selection changes happen during a scan.
            for (int i = 0; i < _iPicturesPerPage; i++)
                _imageCells[i].Enabled = bEnable;

            scanMoreButton.Visible = bEnable;

            scanMoreButton.Enabled = bEnable;
            PreviousImagesButton.Visible = false;
            NextImagesButton.Visible = false;
            trackBar.Visible = false;

            axImxViewer1.Visible = false;
            // The background covers the grid only while controls are disabled.
            imageBox3.Visible = (!bEnable);
        }

        /// <summary>
        /// 1-based frame number of a page's first image; page 1 gives 29.
        /// </summary>
        private int Get1stCellIndexOfPage(int page)
        {
            return page * _iPicturesPerPage + 1;
        }

        /// <summary>
        /// 1-based number of a page's last image. Pages below NumberOfImages/28 end at page*28+28;
        /// the page at or beyond it ends at the image count. With 57 images: page 0 gives 28, page
        /// 1 gives 56, page 2 gives 57.
        /// </summary>
        private int GetLastCellIndexOfPage(int page)
        {
            int last = (page < (MyController.NumberOfImages / _iPicturesPerPage))
                           ? page * _iPicturesPerPage + _iPicturesPerPage
                           : MyController.NumberOfImages;
            return last;
        }

        /// <summary>
        /// Hides every cell, then shows blank cells for the page's range, with frame numbers and
        /// controller selection, ready for the thumbnails GenerateThumbnail will deliver. With 57
        /// images, page 2 gives start 57 and end 57, so one cell labelled 57 appears. A page past
        /// the end gives a count of zero or less and shows nothing.
        /// </summary>
        private void PrepareEmptyThumbnail(int page)
        {
            int i;
            for (i = 0; i < _iPicturesPerPage; i++)
            {
                _imageCells[i].Visible = false;
            }
            int currentImagePageStart = Get1stCellIndexOfPage(page);
            int currentImagePageEnd = GetLastCellIndexOfPage(page);
            int cnt = currentImagePageEnd - currentImagePageStart + 1;

            for (i = 0; i < cnt; i++)
            {
                // The frame number links a cell to its image, because imageCell_ImageCellTouched
                // parses it back into the zero-based index. It must therefore stay the 1-based
                // absolute number. PadLeft turns 5 into 05, while numbers from 10 upward stay
                // unchanged.
                _imageCells[i].FrameNumber = (i + currentImagePageStart).ToString().PadLeft(2, '0');
                _imageCells[i].Visible = true;
                _imageCells[i].DisplayedImage = null;
                // GetImageSelected takes a zero-based index, hence the minus one.
                _imageCells[i].Selected = MyController.GetImageSelected(i + currentImagePageStart - 1);
            }
        }

        /// <summary>
        /// Shows the cell at _pleaseWaitImageCell as a blank placeholder without a number while the
        /// transfer runs. It does nothing once the transfer is complete or when the index is 27 or
        /// above.
        /// </summary>
        private void StartPleaseWaitImageCell()
        {
            if (!_transferComplete)
                if (_pleaseWaitImageCell < _imageCells.Length - 1)
                {
                    // Making that image cell visible and add "Please Wait" text to it.
                    _imageCells[_pleaseWaitImageCell].ShowSelectedStatus = false;
                    _imageCells[_pleaseWaitImageCell].FrameNumber = "";
                    _imageCells[_pleaseWaitImageCell].Visible = true;
                    _imageCells[_pleaseWaitImageCell].DisplayedImage = null;
                }
        }

        /// <summary>
        /// Hides the placeholder cell and clears its image. The range check and the catch keep a
        /// bad index or a failing control from interrupting the error handlers that call it; the
        /// exception is only logged.
        /// </summary>
        private void StopPleaseWaitImageCell()
        {
            try
            {
                if (_pleaseWaitImageCell >= 0 && _pleaseWaitImageCell < _imageCells.Length)
                {
                    _imageCells[_pleaseWaitImageCell].Visible = false;
                    // this causes the new image dim out.
                    _imageCells[_pleaseWaitImageCell].DisplayedImage = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception in StopPleaseWaitImageCell: " + ex.ToString());
            }
        }

        /// <summary>
        /// ShowDialog blocks until the user dismisses the alert, after which the box is disposed.
        /// </summary>
        private void ShowMaxPicturesWarning()
        {
            _maxPictureWarningDisplayed = true;
            // Max pictures reached.  Display warning.
            KioskMessageBox kiosk = new KioskMessageBoxXL();
            kiosk.TextColor = Color.White;
            kiosk.LabelDatabaseKeys = "Common.OK";
            kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
            kiosk.MessageDatabaseKey = "FormBatchScannerInput.MaxPicturesWarning";
            kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

            kiosk.Owner = this;
            kiosk.ShowDialog();
            kiosk.Dispose();
            kiosk = null;
        }

        #region HandleEvents

        private void trackBar_Click(object sender, EventArgs e)
        {
            // This narrow button will not be able to take the right value as a button,
            // thus this is necessary to force the button to automatically take right value
            // based on this event.
            trackBar.KnobLocked = false;
        }

        /// <summary>
        /// Moving the knob jumps straight to its page. Blank cells are laid out first, then
        /// thumbnails for that page are requested and arrive later through Thumbnail_Ready.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            mImagePage = trackBar.Value;
            PrepareEmptyThumbnail(mImagePage);
            MyController.GenerateThumbnail(mImagePage);
        }

        /// <summary>
        /// Builds the knob's range label from trackBar.Value, not from the position argument. With
        /// 57 images, value 1 puts 29 and 56 into the ScrollPosition text. Value 2 gives 57 for
        /// both start and end, so the single number is returned alone.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int posn = trackBar.Value;
            int startpos = posn * _iPicturesPerPage + 1;
            string start = startpos.ToString();
            string end;

            if (posn < (MyController.NumberOfImages / _iPicturesPerPage))
            {
                int endpos = posn * _iPicturesPerPage + _iPicturesPerPage;
                end = endpos.ToString();
            }
            else
            {
                end = MyController.NumberOfImages.ToString();
            }

            if (end.Equals(start))
            {
                return end;
            }
            else
            {
                // The format text is fetched from MediaSupport once and kept for later calls.
                if (_positionText == null)
                    _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");

                return String.Format(_positionText, start, end);
            }
        }

        /// <summary>
        /// Checks run in order, and each failing one shows an alert and returns without navigating:
        /// no images, a running scan the user keeps, batch-select mode with nothing selected, and
        /// single-select mode with other than exactly one selected. Only when all pass do
        /// ActionButtonClicked, PrepareToNavigate and the base action run.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController.NumberOfImages == 0)
            {
                KioskMessageBox kiosk = new KioskMessageBoxXL();
                kiosk.TextColor = Color.White;
                kiosk.LabelDatabaseKeys = "Common.OK";
                kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
                kiosk.MessageDatabaseKey = "FormBatchScannerInput.NoImagesScanned";
                kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                kiosk.Owner = this;
                kiosk.ShowDialog();
                kiosk.Dispose();
                kiosk = null;
                return;
            }

            if (_popupdlgbusy == true)
            {
                KioskMessageBox kiosk = new KioskMessageBoxXL();
                kiosk.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
                kiosk.LabelDatabaseKeys = "Common.Yes,Common.No";
                // If nobody answers within 30 seconds, the dialog picks button 1, which the check
                // below treats as staying on the screen.
                kiosk.AutoDismissSeconds = 30;
                kiosk.AutoDismissButtonIndex =  1;      //cancel, no scanning
                kiosk.MessageDatabaseKey = "FormBatchScannerInput.ActionCancelScanningWarning";
                kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                kiosk.Owner = this;
                kiosk.ShowDialog();
                // Button 1 keeps the scan and returns; any other answer falls through to the
                // selection checks.
                if (kiosk.ButtonPressed == 1)
                    return;
            }

            int nSelectedImages = MyController.NumberOfSelectedImages;
            // In single-select mode a lone image needs no touch. With nothing selected and exactly
            // one image, that image is selected and the count is re-read, so the single-select
            // check below passes.
            if (MyController.UseImageSelectMode && !MyController.UseBatchMode)
            {
                if (nSelectedImages == 0 && MyController.NumberOfImages == 1)
                {
                    MyController.SetImageSelected(0, true);
                    nSelectedImages = MyController.NumberOfSelectedImages;
                }
            }
            if (MyController.UseImageSelectMode && MyController.UseBatchMode)
            {
                if (nSelectedImages == 0)
                {
                    // Select at least 1 image!
                    KioskMessageBox kiosk = new KioskMessageBoxXL();
                    kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kiosk.LabelDatabaseKeys = "Common.OK";
                    kiosk.AutoDismissSeconds = 30;
                    kiosk.AutoDismissButtonIndex =  1;      //cancel, no scanning
                    kiosk.MessageDatabaseKey = "FormBatchScannerInput.ActionSelectAtLeastOne";
                    kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                    kiosk.Owner = this;
                    kiosk.ShowDialog();
                    return;
                }
            }
            if (MyController.UseImageSelectMode && !MyController.UseBatchMode)
            {
                if (nSelectedImages != 1)
                {
                    // Select only 1 image!
                    KioskMessageBox kiosk = new KioskMessageBoxXL();
                    kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kiosk.LabelDatabaseKeys = "Common.OK";
                    kiosk.AutoDismissSeconds = 30;
                    kiosk.AutoDismissButtonIndex =  1;      //cancel, no scanning
                    kiosk.MessageDatabaseKey = "FormBatchScannerInput.ActionSelectOne";
                    kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                    kiosk.Owner = this;
                    kiosk.ShowDialog();
                    return;
                }
            }

            // The controller hears of the action before PrepareToNavigate detaches its events and
            // the base class navigates.
            MyController.ActionButtonClicked();
            PrepareToNavigate();
            base.HandleAction();
        }

        /// <summary>
        /// While scanning, the user must confirm. Button 0 (the Continue label) returns and keeps
        /// the scan, while the 30-second auto-dismiss picks button 1, which goes back. Here
        /// PrepareToNavigate runs before the controller is told of the click.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_popupdlgbusy == true)
            {
                KioskMessageBox kiosk = new KioskMessageBoxXL();
                kiosk.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
                kiosk.LabelDatabaseKeys = "FormBatchScannerInput.Dialog.Continue,FormBatchScannerInput.Dialog.Cancel";
                kiosk.AutoDismissSeconds = 30;
                kiosk.AutoDismissButtonIndex = 1;      //cancel, no scanning
                kiosk.MessageDatabaseKey = "FormBatchScannerInput.StartOverCancelLostDataWarning";
                kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                kiosk.Owner = this;
                kiosk.ShowDialog();
                if (kiosk.ButtonPressed == 0)
                    return;
            }

            PrepareToNavigate();
            MyController.PreviousButtonClicked();
            base.HandlePrevious();
        }

        /// <summary>
        /// While scanning, button 0 (Continue) cancels the start-over. A start-over confirmed in
        /// that dialog skips VerifyStartOver; otherwise VerifyStartOver decides. The result comes
        /// from the controller as IKioskStartOverHandler, and is false when it does not implement
        /// that interface.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_popupdlgbusy == true)
            {
                KioskMessageBox kiosk = new KioskMessageBoxXL();
                kiosk.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
                kiosk.LabelDatabaseKeys = "FormBatchScannerInput.Dialog.Continue,FormBatchScannerInput.Dialog.StartOver";
                kiosk.AutoDismissSeconds = 30;
                kiosk.AutoDismissButtonIndex = 1;      //cancel, no scanning
                kiosk.MessageDatabaseKey = "FormBatchScannerInput.StartOverCancelLostDataWarning";
                kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                kiosk.Owner = this;
                kiosk.ShowDialog();
                if (kiosk.ButtonPressed == 0)
                    return false;
            }

            if ((_popupdlgbusy == true) || VerifyStartOver())
            {
                PrepareToNavigate();

                MyController.StartOverButtonClicked();

                IKioskStartOverHandler startOverHandler = Controller as IKioskStartOverHandler;
                return ((startOverHandler != null) && (startOverHandler.HandleStartOver()));
            }

            return false;
        }

        public override void TimeoutDialogTimedOut()
        {
            // Need to guarantee that image source (DocScanner) and unlock DeviceController
            // before creating a printing job.
            PrepareToNavigate();
            base.TimeoutDialogTimedOut();
        }

        public override void TimeoutDialogStartOver()
        {
            // Need to guarantee that image source (DocScanner) and unlock DeviceController
            // before going back to thumbnails screen. see bug #167
            PrepareToNavigate();
            base.TimeoutDialogStartOver();
        }

        /// <summary>
        /// Shared touch handler for every cell; the frame number "30" gives index 29. In
        /// single-select mode everything is deselected first, so the toggle that follows always
        /// leaves just the touched cell selected, even if it was selected before. In batch mode the
        /// toggle only flips that cell, and the controller then gets the new state.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            MediaSupport.Instance.PlayAudio("AUDIO_GENERALBUTTON", AudioCategory.Interaction);

            InstructionsImageCellXL imageCell = (InstructionsImageCellXL)sender;
            int imageCellIndex = int.Parse(imageCell.FrameNumber) - 1;

            // If the controller does not want image select mode, then ImageCell ignores any click events.
            if (MyController.UseImageSelectMode)
            {
                // If not in batch mode (multi-select mode) then deselect all others (single select mode)
                if (!MyController.UseBatchMode)
                {
                    // Single selection
                    MyController.DeselectAllImages();
                    foreach (InstructionsImageCellXL showImageCell in _imageCells)
                        showImageCell.Selected = false;
                }

                // Single selection or multi-selection
                imageCell.Selected = !imageCell.Selected;
                MyController.SetImageSelected(imageCellIndex, imageCell.Selected);
            }

            // Runs even when selection is off, so the counter and arrows refresh on every touch.
            RefreshPictureCountAndArrows();
        }

        /// <summary>
        /// Ignored during a scan and on page 0. Otherwise it steps back one page with the same
        /// blank-cells-then-thumbnails sequence as the track bar.
        /// </summary>
        private void PreviousImagesButton_Click(object sender, EventArgs e)
        {
            if (_popupdlgbusy)
                return;

            if (mImagePage == 0)
                return;

            mImagePage--;

            PrepareEmptyThumbnail(mImagePage);
            MyController.GenerateThumbnail(mImagePage);

            RefreshPictureCountAndArrows();
        }

        /// <summary>
        /// Ignored during a scan and when the next page would start at or past the image count.
        /// With 57 images on page 1, 56 &lt; 57 lets it move to page 2; on page 2, 84 ≥ 57 stops
        /// it.
        /// </summary>
        private void NextImagesButton_Click(object sender, EventArgs e)
        {
            if (_popupdlgbusy)
                return;

            if (((mImagePage + 1) * _iPicturesPerPage) >= MyController.NumberOfImages)
                return;

            mImagePage++;

            PrepareEmptyThumbnail(mImagePage);
            MyController.GenerateThumbnail(mImagePage);

            RefreshPictureCountAndArrows();
        }

        /// <summary>
        /// Same body as scanMoreButtonWithLabel_Click: controller events are detached before the
        /// controller is asked to scan more.
        /// </summary>
        private void scanMoreBtn_Click(object sender, EventArgs e)
        {
            PrepareToNavigate();
            MyController.ScanMore();
        }

        /// <summary>
        /// Delegate used to re-enter image_Received on the UI thread.
        /// </summary>
        public delegate void image_ReceivedHandler(int index, ISource source);
        /// <summary>
        /// Called for each received image, possibly from another thread, so it re-invokes itself on
        /// the UI thread through Invoke and the caller waits. While scanning, the image is shown
        /// large in the viewer; the counter updates in every case.
        /// </summary>
        protected virtual void image_Received(int index, ISource source)
        {
            if (InvokeRequired)
            {
                Invoke(new FormBatchScannerInputXL.image_ReceivedHandler(image_Received), new object[] { index, source });
            }
            else
            {
                if (MyController.NeedScan)    // not show current image after scanning completion
                {
                    // show current image in other thread - don't queue up when there's a lot images.  Use task scheduler.
                    IRenderable renderableSource = source as IRenderable;

                    if (_displayCurrentImageAsync == true)  // to correct wrongly rotated image, use sync render
                    {
                        // The render is sized to the viewer's longer side (487, as the viewer is
                        // square). Each request carries the name
                        // FormBatchScannerInput-CurrentImage, which the batch-end handler uses to
                        // delete pending ones; results arrive in CurrentImageRenderDone.
                        int max = (axImxViewer1.Width > axImxViewer1.Height) ? axImxViewer1.Width : axImxViewer1.Height;
                        RenderRequest currentImageRenderReq = new RenderRequest("FormBatchScannerInput-CurrentImage", renderableSource, new RenderRequest.RenderDoneHandler(CurrentImageRenderDone),
                            (uint)max, ImageSize.Max);
                            RenderThread.Queue.Add(currentImageRenderReq);
                    }
                    else    // sync, no threading
                    {
                        // The synchronous branch renders into the viewer at once, makes it visible
                        // and repaints it.
                        axImxViewer1.Render("FormBatchScannerInput", renderableSource, ImageSize.Screen, null);

                        if (!axImxViewer1.Visible)
                            axImxViewer1.Visible = true;
                        axImxViewer1.Refresh();
                    }
                }
                RefreshPictureCount();
            }
        }

        /// <summary>
        /// Completion callback from the render queue, marshalled to the UI thread. It stops the
        /// blinking label first, then drops the result if scanning has ended or the request is
        /// null. Only a Complete result is put into the viewer and shown.
        /// </summary>
        protected void CurrentImageRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new RenderRequest.RenderDoneHandler(CurrentImageRenderDone), new object[] { req, renderInfo });
            }
            else
            {
                // RenderDone may fire at the wrong time: stop the please wait message whether or not the scan goes on.
                StopPleaseWaitMessage();

                if (!MyController.NeedScan)    // not show current image after scanning completion
                    return;

                RenderRequest r = req;     // keep a copy because delete might delete req
                if (r == null)
                    return;

                if (renderInfo.Status == RenderRequest.RenderState.Complete)
                {
                    axImxViewer1.PreRenderedImageSource = renderInfo.RenderedImage;
                    axImxViewer1.Show();
                }
            }
        }

        /// <summary>
        /// Delegate used to re-enter image_Error on the UI thread.
        /// </summary>
        public delegate void image_ErrorHandler(int index);
        /// <summary>
        /// Handles a failed image and moves the page field to its page. Index 28 gives cell 0 on
        /// page 1; as the first cell of a page, every cell is hidden. Index 30 gives cell 2 on page
        /// 1, so only that cell is hidden.
        /// </summary>
        protected virtual void image_Error(int index)
        {
            if (InvokeRequired)
            {
                Invoke(new FormBatchScannerInputXL.image_ErrorHandler(image_Error), new object[] { index });
            }
            else
            {
                StopPleaseWaitMessage();
                int cellIndex = index % _iPicturesPerPage;
                mImagePage = index / _iPicturesPerPage;
                SuspendLayout();
                if (cellIndex == 0)
                {
                    int i = 0;
                    for (i = 0; i < _iPicturesPerPage; i++)
                        _imageCells[i].Visible = false;
                }

                _imageCells[cellIndex].Visible = false;
                StopPleaseWaitImageCell();
                ResumeLayout();
            };
        }

        /// <summary>
        /// Delegate used to post Thumbnail_Ready to the UI thread.
        /// </summary>
        public delegate void ThumbNailReadyHandler(int index, Image img);
        /// <summary>
        /// Places one thumbnail, posted with BeginInvoke so the caller does not wait, and draws
        /// nothing while scanning. Index 30 gives cell 2 on page 1 with frame number 31. Exceptions
        /// are logged, layout resumes anyway, and the idle timeout restarts, so each arriving
        /// thumbnail counts as activity.
        /// </summary>
        protected virtual void Thumbnail_Ready(int index, Image img)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormBatchScannerInputXL.ThumbNailReadyHandler(Thumbnail_Ready), new object[] { index, img });
            }
            else
            {
                if (MyController.NeedScan)    // not show current image after scanning completion
                    return;
                
                SuspendLayout();
                try
                {
                    int cellIndex = index % _iPicturesPerPage;
                    mImagePage = index / _iPicturesPerPage;

                    _imageCells[cellIndex].FrameNumber = (index + 1).ToString().PadLeft(2, '0');
                    _imageCells[cellIndex].Visible = true;
                    _imageCells[cellIndex].DisplayedImage = img;
                    _imageCells[cellIndex].Selected = MyController.GetImageSelected(index);
                    // Set the ShowSelectedStatus accordingly after the image cell gets set with the thumbnail.
                    // (completely redrawn with the thumbnail)
                    _imageCells[cellIndex].ShowSelectedStatus = MyController.UseImageSelectMode;

                    RefreshPictureCountAndArrows();
                }
                catch (Exception ex)
                {
                    // Navigating away from form while in this callback can cause errors; handle them here.
                    _logger.LogWarn($"Exception in Thumbnail_Ready: {ex.ToString()}\nMay be from navigating away from form while in callback");
                }
                ResumeLayout();
                KioskIdleTimeout.Restart();
            }
        }

        public delegate void image_InvalidHandler(int index);
        /// <summary>
        /// Clears the cell of an image that proved invalid, but only when it lies on the page
        /// shown; index 40 on page 1 clears cell 12. Only the cell's selected flag is reset here,
        /// not the controller's selection.
        /// </summary>
        protected virtual void Image_Invalid(int index)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormBatchScannerInputXL.image_InvalidHandler(Image_Invalid), new object[] { index });
            }
            else
            {
                // Only show the invalid image, if it's in the current page.
                if (index / _iPicturesPerPage != mImagePage)
                    return;

                int cellIndex = index % _iPicturesPerPage;

                _imageCells[cellIndex].DisplayedImage = null;
                _imageCells[cellIndex].Selected = false;

                KioskIdleTimeout.Restart();
            }
        }

        // A delegate type for hooking up change notifications.
        public delegate void image_BatchEndHandler();

        /// <summary>
        /// Runs when the scanner finishes the batch, posted to the UI thread. It re-enables the
        /// idle timeout, deletes queued current-image renders by name, and moves to the last page
        /// and requests its thumbnails. It then switches to browse mode. With 57 sources the page
        /// is (57-1)/28 = 2; with none it is -1/28, which truncates to 0.
        /// </summary>
        private void MyController_ImageBatchEnd()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormBatchScannerInputXL.image_BatchEndHandler(MyController_ImageBatchEnd), new object[] { });
            }
            else
            {
                KioskIdleTimeout.Enabled = true;
                RenderThread.Queue.Delete("FormBatchScannerInput-CurrentImage");
                int nImages = MyController.NumberOfSources;
                mImagePage = (nImages - 1) / _iPicturesPerPage;
                MyController.GenerateThumbnail(mImagePage);

                StopPleaseWaitMessage();
                axImxViewer1.Visible = false;
                imageBox3.Visible = false;
                // Repaints at once with the viewer and background hidden, before layout is
                // suspended for the control changes.
                Refresh();
                SuspendLayout();
                _popupdlgbusy = false;
                EnableAllController(true);
                _transferComplete = true;
                ConfigureContainerGuiElements();
                ResumeLayout();

                // The warning needs both the controller's setting and a count at or above the
                // limit computed in the constructor.
                if (MyController.ShowMaxPicturesWarning)
                {
                    if (MyController.NumberOfImages >= _maxCdPics)
                    {
                        ShowMaxPicturesWarning();
                    }
                }

                KioskIdleTimeout.Restart();

                // finished scanning, alert user
                PlayAudio();
            }
        }

        public delegate void DocScannerErrorHandler(ErrorCode error);
        /// <summary>
        /// Posted to the UI thread; hides the placeholder cell, then branches on the error. Any
        /// code other than NoPicture detaches the form from the controller and raises PaperJam.
        /// NoPicture shows an alert and goes back.
        /// </summary>
        private void MyController_DocScannerError(ErrorCode errorCode)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormBatchScannerInputXL.DocScannerErrorHandler(MyController_DocScannerError), new object[] { errorCode });
            }
            else
            {
                StopPleaseWaitImageCell();

                string messageKey = (errorCode == ErrorCode.NoPicture) ? "FormBatchScannerInput.NoPictureInDocScanner"
                                                                     : "FormBatchScannerInput.JamDocScannerError";

                if (errorCode != ErrorCode.NoPicture)
                {
                    // prepare future transition to error screen
                    // Need to guarantee that image source (DocScanner) and unlock DeviceController before
                    // going to the next screen. see bug #167  
                    PrepareToNavigate();     // must be called before raising Controller.PaperJam event
                    MyController.PaperJam();
                }
                else
                {
                    // Clearing the busy flag lets HandlePrevious navigate without its
                    // cancel-confirmation dialog.
                    _popupdlgbusy = false;
                    KioskMessageBox kiosk = new KioskMessageBoxXL();
                    kiosk.TextColor = Color.White;
                    kiosk.LabelDatabaseKeys = "Common.OK";
                    kiosk.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kiosk.MessageDatabaseKey = messageKey;
                    kiosk.BackgroundDatabaseKey = "Dialog.Background.Alert";

                    kiosk.Owner = this;
                    kiosk.ShowDialog();
                    kiosk.Dispose();
                    kiosk = null;
                    // other buttons on this screen may have states etc.
                    // call HandlePrevious to guarantee that we get to the previous screen
                    HandlePrevious();
                }
            }
        }

        #endregion

        #region Please Wait Image
        /// <summary>
        /// Shows the label and starts a 600 ms timer whose ticks make it blink; the timer is
        /// created on first use and again after each StopPleaseWaitMessage.
        /// </summary>
        private void StartPleaseWaitMessage()
        {
            currentImagePleaseWaitLabel.Visible = true;

            if (_pleaseWaitTimer == null)
            {
                _pleaseWaitTimer = new System.Windows.Forms.Timer();

                _pleaseWaitTimer.Tick += new EventHandler(PleaseWaitTimerTick);
            }

            // Stopping before starting restarts the interval when the message is already running.
            _pleaseWaitTimer.Stop();
            _pleaseWaitTimer.Interval = 600;
            _pleaseWaitTimer.Start();
        }

        /// <summary>
        /// Hides the label, unhooks and disposes the timer, and clears the field. With no timer it
        /// only hides the label, and any exception is logged as a warning.
        /// </summary>
        private void StopPleaseWaitMessage()
        {
            try
            {
                currentImagePleaseWaitLabel.Visible = false;

                if (_pleaseWaitTimer != null)
                {
                    _pleaseWaitTimer.Tick -= new EventHandler(PleaseWaitTimerTick);
                    _pleaseWaitTimer.Stop();
                    _pleaseWaitTimer.Dispose();
                    _pleaseWaitTimer = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Exception occurred in FormBatchScannerInput::StopPleaseWaitMessage() : {0}.", ex.Message);
            }
        }

        /// <summary>
        /// Each tick toggles the label's key between the please-wait text and none, so the text
        /// appears and disappears every 600 ms.
        /// </summary>
        private void PleaseWaitTimerTick(object sender, EventArgs e)
        {
            if (currentImagePleaseWaitLabel.DatabaseKey == "TN6ImageCell.PleaseWait")
            {
                currentImagePleaseWaitLabel.Text = "";
                currentImagePleaseWaitLabel.DatabaseKey = "";
            }
            else
                currentImagePleaseWaitLabel.DatabaseKey = "TN6ImageCell.PleaseWait";
        }

        #endregion

        /// <summary>
        /// This method was created to deal with issue email #11 (App Crash) on 04/08/10 version 4.2.1
        /// The method is required to be called via the BeginInvoke method.   Else...the app will hang.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisableIdleTimeout(object sender, EventArgs e)
        {
            KioskIdleTimeout.Enabled = false;
        }

        /// <summary>
        /// Handler attached to scanMoreButton in InitializeComponent. It detaches the controller
        /// events before asking the controller to scan more.
        /// </summary>
        private void scanMoreButtonWithLabel_Click(object sender, EventArgs e)
        {
            PrepareToNavigate();
            MyController.ScanMore();
        }
    }
}
