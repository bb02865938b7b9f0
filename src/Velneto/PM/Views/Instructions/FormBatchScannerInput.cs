/*
 * Drives a kiosk screen that first previews each page as a document scanner delivers it and then,
 * once the batch ends, lets the customer browse the scanned pictures in pages of twenty thumbnail
 * cells and select them. All work goes through IController: the base form's controller, or a
 * do-nothing DummyController in debug mode when none is set. KioskViewActivated subscribes to the
 * controller's six events and picks a scanning state (controls disabled, blinking wait label, live
 * preview) or a browsing state; MyController_ImageBatchEnd later switches from scanning to
 * browsing. Paging is kept in mImagePage, and each page change runs PrepareEmptyThumbnail and
 * GenerateThumbnail, whose ThumbnailReady callbacks fill the cells. The action, previous,
 * start-over, scan-more, timeout and scanner-error exits all call PrepareToNavigate to stop the
 * animation and detach from the controller before control moves on.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;              // Image Size Enum
using Velneto.RetailPlatform.Imaging.ImageObjects;        // RenderRequest
using Velneto.PM.AppObjects;                              // SetupPictureCD
using Velneto.RetailPlatform.DocumentScanService;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Summary description for FormBatchScannerInput.
    /// </summary>
    public class FormBatchScannerInput : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase,
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition,        Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings,
        Velneto.PM.GUIComponents.IButtonPlatform,             // wide button platform
        Microsoft.ApplicationBlocks.UIProcess.IKioskNavigationPanelSettings
        
    {
        // Constants
        const int _iPicturesPerPage = 20;

        // private members
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created in the constructor after InitializeComponent; used to log warnings from
        /// StopPleaseWaitImageCell, Thumbnail_Ready and StopPleaseWaitMessage.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        /// <summary>
        /// The designer lays the twenty cells out five per row in four rows, with ImageCell1 at the
        /// top left. The constructor also gathers them into _imageCells so that code can address
        /// them by slot number.
        /// </summary>
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell1;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell2;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell3;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell4;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell5;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell6;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell7;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell8;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell9;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell10;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell11;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell12;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell13;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell14;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell15;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell16;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell17;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell18;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell19;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell20;
        /// <summary>
        /// Its value is the zero-based page number. RefreshPictureCountAndArrows sets its range,
        /// and trackBar_ValueModified loads the page the user drags to.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar trackBar;
        /// <summary>
        /// Shows the count returned by NumberOfSources; RefreshPictureCount writes it.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TextField textPageValue;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton NextImagesButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton PreviousImagesButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel5;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel4;
        /// <summary>
        /// Shown and enabled only while EnableAllController(true) is in effect, which happens after
        /// the batch ends or when no scan is needed.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton scanMoreBtn;

        // This implements a dummy controller that allows the GUI to be designed and tested without
        // an actual controller.  This controller will be used when device mode is enabled and the
        // Controller property of the base class returns null.
        private DummyController _dummy = null;
        /// <summary>
        /// Slot i holds the cell whose thumbnail is image mImagePage*20+i of the batch.
        /// </summary>
        private Velneto.PM.GUIComponents.InstructionsImageCell[] _imageCells;

        /// <summary>
        /// Stub that MyController returns in debug mode when the base form has no controller. It
        /// reports a ready scanner that needs a scan but holds no images, so the form stays in its
        /// scanning state. None of its events is raised in its own code.
        /// </summary>
        public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController ,IController 
        { 
            
            /// <summary>
            /// MyController passes null for the navigator; the value goes straight to the base
            /// class.
            /// </summary>
            public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
            { 
            } 

            #region Dummy Controller Stuff~
            public void EnteringForm ()
            {
            }
            
            public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm ()
            {
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.None;
            }

            
            #region Events
            public event FormBatchScannerInput.image_ReceivedHandler ImageReceived;
            public event FormBatchScannerInput.image_ErrorHandler ImageError;
            public event FormBatchScannerInput.ThumbNailReadyHandler ThumbnailReady;
            public event FormBatchScannerInput.image_InvalidHandler ImageInvalid;
            public event FormBatchScannerInput.image_BatchEndHandler ImageBatchEnd;
            public event FormBatchScannerInput.DocScannerErrorHandler DocScannerError;
            #endregion
            public int NumberOfImages{ get{return 0;}}
            public int NumberOfSources { get { return 0; } }

            /// <summary>
            /// Together with NeedScan returning true, this makes KioskViewActivated skip the
            /// scanner error dialog and enter the scanning state.
            /// </summary>
            public bool IsDocScannerOK{ get{return true;}}
            public bool NeedScan{ get{return true;}}

            public bool ValidateInputDevice ()
            {
                return true;
            }

            public bool ActionButtonClicked ()
            {
                return true;
            }

            public void PreviousButtonClicked ()
            {
            }

            public void StartOverButtonClicked ()
            {
            }

            public void SetImageSelected ( int index, bool bSelected )
            {
            }

            public void DeselectAllImages ()
            {
            }

            public void GenerateThumbnail ( int imagepage )
            {
            }

            public void ScanMore ()
            {
            }

            public bool UseBatchMode{ get{ return false; } }
            public int NumberOfSelectedImages{ get{ return 0; } }
            public bool GetImageSelected ( int index )
            {
                return false;
            }

            public void PaperJam ()
            {
            }

            /// <summary>
            /// Because this returns false, touching a cell never changes its selection in debug
            /// mode.
            /// </summary>
            public bool UseImageSelectMode{ get{ return false; } }

            public bool ShowMaxCDPictureInfo{ get{ return false; } }

            public bool ShowMaxPicturesWarning{ get{ return false; } }

            public void PrepareToNavigate ()
            {                
            }

            public void SetPicturesPerPage ( int pics )
            {                
            }
            #endregion
        } 

        // Controller interface 
        //      common controller interface to support dummy controller and regular controller (in future if there may add more controller)
        public interface IController 
        {
            #region Methods
            /// <summary>
            /// KioskViewActivated calls this right after SetPicturesPerPage and before reading any
            /// other member.
            /// </summary>
            void EnteringForm ();
            #endregion
            // events from controller to GUI
            event image_ReceivedHandler ImageReceived;
            /// <summary>
            /// Each event may arrive on a non-UI thread. Every handler in the form checks
            /// InvokeRequired and re-posts itself to the UI thread.
            /// </summary>
            event image_ErrorHandler ImageError;
            event ThumbNailReadyHandler ThumbnailReady;
            event image_InvalidHandler ImageInvalid;
            event image_BatchEndHandler ImageBatchEnd;
            event DocScannerErrorHandler DocScannerError;

            /// <summary>
            /// NumberOfImages drives paging, frame labels, the empty check and the picture-limit
            /// check. NumberOfSources drives the counter, the arrows, ActionVisible and the page
            /// chosen at batch end.
            /// </summary>
            int NumberOfImages{ get; }
            int NumberOfSources { get; }
            
            bool IsDocScannerOK{ get; }
            /// <summary>
            /// True while the form must show live scanning. It selects the scanning state in
            /// KioskViewActivated and makes Thumbnail_Ready and CurrentImageRenderDone behave
            /// differently.
            /// </summary>
            bool NeedScan{ get; }

            bool ValidateInputDevice ();
            bool ActionButtonClicked ();
            void PreviousButtonClicked ();
            void StartOverButtonClicked ();
            /// <summary>
            /// The index is zero-based, one less than the two-digit frame number shown on the cell.
            /// </summary>
            void SetImageSelected ( int index, bool bSelected );
            bool GetImageSelected ( int index );
            void DeselectAllImages ();

            // Image thumbnail
            void GenerateThumbnail ( int imagepage );

            // continue scanning

            int NumberOfSelectedImages{ get; }
            void ScanMore ();
            
            bool UseBatchMode{ get; }
            void PaperJam ();

            bool UseImageSelectMode{ get; }
            bool ShowMaxCDPictureInfo{ get; }
            bool ShowMaxPicturesWarning{ get; }

            void PrepareToNavigate ();
            /// <summary>
            /// The form passes 20, the number of cells in _imageCells, so the controller's page
            /// size matches the grid.
            /// </summary>
            void SetPicturesPerPage ( int picturesPerPage );
        };

        // delegates for events from controller to GUI
        public delegate void DocScannerErrorHandler ( Velneto.RetailPlatform.DocumentScanService.ErrorCode error );
        /// <summary>
        /// The index is the zero-based image number across the whole batch. Handlers map it to page
        /// index/20 and cell index%20, so index 23 is cell 3 on page 1.
        /// </summary>
        public delegate void ThumbNailReadyHandler ( int index, System.Drawing.Image img );
        public delegate void image_BatchEndHandler ();
        public delegate void image_ErrorHandler ( int index );
        public delegate void image_InvalidHandler ( int index );
        /// <summary>
        /// image_Received casts the source to IRenderable for the live preview.
        /// </summary>
        public delegate void image_ReceivedHandler ( int index, Velneto.RetailPlatform.Input.ISource source );
                  
        /// <summary>
        /// The zero-based page shown in the grid. Page p covers images p*20 to p*20+19.
        /// </summary>
        private int mImagePage;
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings;
        /// <summary>
        /// True while a scan is running. During that time the page buttons ignore clicks, and the
        /// action, previous and start-over handlers ask for confirmation. It is set in
        /// KioskViewActivated and cleared at batch end, on a not-ready scanner or on a
        /// missing-picture error.
        /// </summary>
        private bool _popupdlgbusy = false;
        /// <summary>
        /// Format string for the track bar's position text, loaded on first use and reused
        /// afterwards.
        /// </summary>
        private string _positionText = null;
        
        // Track Bar value will become zero if background task started to generate thumbnail when user clicked next or previous button.
        // Disable all manual operations (track bar, navigation button) when yield state of background thread before post image_BatchEnd event.
        //      It will be enabled again when all thumbnails have been generated in MyController_ImageBatchEnd
        //      Boolean state reflects whether or not the batch of images has completed transfer and we are only dealing with thumbnails
        private bool _transferComplete  = false;   
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel PicturesScannedLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TextField textMaxPictures;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MaxPicturesLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel InstructionsLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ScanMoreLabel;
        /// <summary>
        /// The cell slot used by StartPleaseWaitImageCell and StopPleaseWaitImageCell;
        /// KioskViewActivated resets it to 0.
        /// </summary>
        private int _pleaseWaitImageCell;
        /// <summary>
        /// The picture limit, MaxCDs times MaxPictures from SetupPictureCD; for example, 2 and 100
        /// give 200.
        /// </summary>
        private int _maxCdPics;	
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        /// <summary>
        /// Live preview of the page being scanned. EnableAllController hides it, and
        /// MyController_ImageBatchEnd hides it again at batch end.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer axImxViewer1;
        /// <summary>
        /// Records whether the image count had reached _maxCdPics at activation, or whether the
        /// limit warning has been shown.
        /// </summary>
        private bool _maxPictureWarningDisplayed;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel currentImagePleaseWaitLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
        
        // _pleaseWaitTimer when is not null, indicates that we start "Wait..." text animation
        private System.Windows.Forms.Timer _pleaseWaitTimer;

        // render the current image of the batch in the background render thread
        private bool _displayCurrentImageAsync = true;

        public FormBatchScannerInput(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) 
			: base(viewSettings)
		{
            mViewSettings = viewSettings;
			
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _logger = new LoggingHelper("FormBatchScannerInput");
            
            // Slot i is the cell at row i/5, column i%5. The array length must equal
            // _iPicturesPerPage, because the loops over cells run to that constant.
            _imageCells = new Velneto.PM.GUIComponents.InstructionsImageCell[20] 
                {ImageCell1, ImageCell2, ImageCell3, ImageCell4, ImageCell5, ImageCell6, ImageCell7, ImageCell8,
                 ImageCell9, ImageCell10, ImageCell11, ImageCell12, ImageCell13, ImageCell14, ImageCell15, ImageCell16,
                 ImageCell17, ImageCell18, ImageCell19, ImageCell20};

            // The base form's button platform is hidden on this view.
            base.ButtonPlatformVisible = false;
            //  save max picture from configuration value
            SetupPictureCD setupPict = new SetupPictureCD();
            // Read only here. KioskViewActivated and MyController_ImageBatchEnd compare the image
            // count against this product.
            this._maxCdPics = setupPict.MaxCDs * setupPict.MaxPictures;
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
            // Detaches the handlers wired in InitializeComponent, plus the track bar's
            // ImageChanged links added in KioskViewActivated, before disposing the container.
            if (disposing )
            {
                ImageCell1.ImageCellTouched -= new System.EventHandler (this.imageCell_ImageCellTouched);
                ImageCell2.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell3.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell4.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell5.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell6.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell7.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell8.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell9.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell10.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell11.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell12.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell13.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell14.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell15.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell16.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell17.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell18.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell19.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                ImageCell20.ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);

                this.NextImagesButton.Click -= new System.EventHandler(this.NextImagesButton_Click);
                this.PreviousImagesButton.Click -= new System.EventHandler(this.PreviousImagesButton_Click);

                this.trackBar.Click -= new System.EventHandler(this.trackBar_Click);
                this.trackBar.ValueModified -= new System.EventHandler(this.trackBar_ValueModified);

                this.trackBar.PositionTextNeeded -= new KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
                // Removes the pair of links that KioskViewActivated adds.
                this.trackBar.ImageChanged -= NextImagesButton.UnderlyingImageChangedHandler;
                this.trackBar.ImageChanged -= PreviousImagesButton.UnderlyingImageChangedHandler;
                
                this.scanMoreBtn.Click -= new System.EventHandler(this.scanMoreBtn_Click);

                if ( components != null )
                    components.Dispose();
            }
            // The base class is disposed on both the disposing and the non-disposing path.
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ImageCell1 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell2 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell3 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell4 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell5 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell6 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell7 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell8 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell9 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell10 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell11 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell12 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell13 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell14 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell15 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell16 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.NextImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.PreviousImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.textPageValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.PicturesScannedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ScanMoreLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.scanMoreBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ImageCell17 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell18 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell19 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell20 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.textMaxPictures = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.MaxPicturesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.InstructionsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.axImxViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.currentImagePleaseWaitLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormBatchScannerInput.TallBackground";
            this.imageBox1.Location = new System.Drawing.Point(704, 241);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(320, 310);
            this.imageBox1.TabIndex = 27;
            // 
            // ImageCell1
            // 
            this.ImageCell1.FrameNumber = "FrameNumberLabel";
            this.ImageCell1.LocalizedCoordsLanguage = "";
            this.ImageCell1.Location = new System.Drawing.Point(8, 80);
            this.ImageCell1.Name = "ImageCell1";
            this.ImageCell1.ShowSelectedStatus = true;
            this.ImageCell1.Size = new System.Drawing.Size(127, 145);
            this.ImageCell1.TabIndex = 55;
            this.ImageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell2
            // 
            this.ImageCell2.FrameNumber = "FrameNumberLabel";
            this.ImageCell2.LocalizedCoordsLanguage = "";
            this.ImageCell2.Location = new System.Drawing.Point(148, 80);
            this.ImageCell2.Name = "ImageCell2";
            this.ImageCell2.ShowSelectedStatus = true;
            this.ImageCell2.Size = new System.Drawing.Size(127, 145);
            this.ImageCell2.TabIndex = 56;
            this.ImageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell3
            // 
            this.ImageCell3.FrameNumber = "FrameNumberLabel";
            this.ImageCell3.LocalizedCoordsLanguage = "";
            this.ImageCell3.Location = new System.Drawing.Point(288, 80);
            this.ImageCell3.Name = "ImageCell3";
            this.ImageCell3.ShowSelectedStatus = true;
            this.ImageCell3.Size = new System.Drawing.Size(127, 145);
            this.ImageCell3.TabIndex = 57;
            this.ImageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell4
            // 
            this.ImageCell4.FrameNumber = "FrameNumberLabel";
            this.ImageCell4.LocalizedCoordsLanguage = "";
            this.ImageCell4.Location = new System.Drawing.Point(428, 80);
            this.ImageCell4.Name = "ImageCell4";
            this.ImageCell4.ShowSelectedStatus = true;
            this.ImageCell4.Size = new System.Drawing.Size(127, 145);
            this.ImageCell4.TabIndex = 58;
            this.ImageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell5
            // 
            this.ImageCell5.FrameNumber = "FrameNumberLabel";
            this.ImageCell5.LocalizedCoordsLanguage = "";
            this.ImageCell5.Location = new System.Drawing.Point(568, 80);
            this.ImageCell5.Name = "ImageCell5";
            this.ImageCell5.ShowSelectedStatus = true;
            this.ImageCell5.Size = new System.Drawing.Size(127, 145);
            this.ImageCell5.TabIndex = 59;
            this.ImageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell6
            // 
            this.ImageCell6.FrameNumber = "FrameNumberLabel";
            this.ImageCell6.LocalizedCoordsLanguage = "";
            this.ImageCell6.Location = new System.Drawing.Point(8, 229);
            this.ImageCell6.Name = "ImageCell6";
            this.ImageCell6.ShowSelectedStatus = true;
            this.ImageCell6.Size = new System.Drawing.Size(127, 145);
            this.ImageCell6.TabIndex = 60;
            this.ImageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell7
            // 
            this.ImageCell7.FrameNumber = "FrameNumberLabel";
            this.ImageCell7.LocalizedCoordsLanguage = "";
            this.ImageCell7.Location = new System.Drawing.Point(148, 229);
            this.ImageCell7.Name = "ImageCell7";
            this.ImageCell7.ShowSelectedStatus = true;
            this.ImageCell7.Size = new System.Drawing.Size(127, 145);
            this.ImageCell7.TabIndex = 61;
            this.ImageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell8
            // 
            this.ImageCell8.FrameNumber = "FrameNumberLabel";
            this.ImageCell8.LocalizedCoordsLanguage = "";
            this.ImageCell8.Location = new System.Drawing.Point(288, 229);
            this.ImageCell8.Name = "ImageCell8";
            this.ImageCell8.ShowSelectedStatus = true;
            this.ImageCell8.Size = new System.Drawing.Size(127, 145);
            this.ImageCell8.TabIndex = 62;
            this.ImageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell9
            // 
            this.ImageCell9.FrameNumber = "FrameNumberLabel";
            this.ImageCell9.LocalizedCoordsLanguage = "";
            this.ImageCell9.Location = new System.Drawing.Point(428, 229);
            this.ImageCell9.Name = "ImageCell9";
            this.ImageCell9.ShowSelectedStatus = true;
            this.ImageCell9.Size = new System.Drawing.Size(127, 145);
            this.ImageCell9.TabIndex = 63;
            this.ImageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell10
            // 
            this.ImageCell10.FrameNumber = "FrameNumberLabel";
            this.ImageCell10.LocalizedCoordsLanguage = "";
            this.ImageCell10.Location = new System.Drawing.Point(568, 229);
            this.ImageCell10.Name = "ImageCell10";
            this.ImageCell10.ShowSelectedStatus = true;
            this.ImageCell10.Size = new System.Drawing.Size(127, 145);
            this.ImageCell10.TabIndex = 64;
            this.ImageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell11
            // 
            this.ImageCell11.FrameNumber = "FrameNumberLabel";
            this.ImageCell11.LocalizedCoordsLanguage = "";
            this.ImageCell11.Location = new System.Drawing.Point(8, 378);
            this.ImageCell11.Name = "ImageCell11";
            this.ImageCell11.ShowSelectedStatus = true;
            this.ImageCell11.Size = new System.Drawing.Size(127, 145);
            this.ImageCell11.TabIndex = 65;
            this.ImageCell11.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell12
            // 
            this.ImageCell12.FrameNumber = "FrameNumberLabel";
            this.ImageCell12.LocalizedCoordsLanguage = "";
            this.ImageCell12.Location = new System.Drawing.Point(148, 378);
            this.ImageCell12.Name = "ImageCell12";
            this.ImageCell12.ShowSelectedStatus = true;
            this.ImageCell12.Size = new System.Drawing.Size(127, 145);
            this.ImageCell12.TabIndex = 66;
            this.ImageCell12.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell13
            // 
            this.ImageCell13.FrameNumber = "FrameNumberLabel";
            this.ImageCell13.LocalizedCoordsLanguage = "";
            this.ImageCell13.Location = new System.Drawing.Point(288, 378);
            this.ImageCell13.Name = "ImageCell13";
            this.ImageCell13.ShowSelectedStatus = true;
            this.ImageCell13.Size = new System.Drawing.Size(127, 145);
            this.ImageCell13.TabIndex = 67;
            this.ImageCell13.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell14
            // 
            this.ImageCell14.FrameNumber = "FrameNumberLabel";
            this.ImageCell14.LocalizedCoordsLanguage = "";
            this.ImageCell14.Location = new System.Drawing.Point(428, 378);
            this.ImageCell14.Name = "ImageCell14";
            this.ImageCell14.ShowSelectedStatus = true;
            this.ImageCell14.Size = new System.Drawing.Size(127, 145);
            this.ImageCell14.TabIndex = 68;
            this.ImageCell14.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell15
            // 
            this.ImageCell15.FrameNumber = "FrameNumberLabel";
            this.ImageCell15.LocalizedCoordsLanguage = "";
            this.ImageCell15.Location = new System.Drawing.Point(568, 378);
            this.ImageCell15.Name = "ImageCell15";
            this.ImageCell15.ShowSelectedStatus = true;
            this.ImageCell15.Size = new System.Drawing.Size(127, 145);
            this.ImageCell15.TabIndex = 69;
            this.ImageCell15.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell16
            // 
            this.ImageCell16.FrameNumber = "FrameNumberLabel";
            this.ImageCell16.LocalizedCoordsLanguage = "";
            this.ImageCell16.Location = new System.Drawing.Point(8, 527);
            this.ImageCell16.Name = "ImageCell16";
            this.ImageCell16.ShowSelectedStatus = true;
            this.ImageCell16.Size = new System.Drawing.Size(127, 145);
            this.ImageCell16.TabIndex = 70;
            this.ImageCell16.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // NextImagesButton
            // 
            this.NextImagesButton.AutoClickEnabled = true;
            this.NextImagesButton.AutoClicksPerSecond = 10F;
            this.NextImagesButton.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.NextImagesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.NextImagesButton.Hilighted = false;
            this.NextImagesButton.IdentifierForControl = null;
            this.NextImagesButton.Location = new System.Drawing.Point(657, 687);
            this.NextImagesButton.Name = "NextImagesButton";
            this.NextImagesButton.Size = new System.Drawing.Size(53, 76);
            this.NextImagesButton.StaticContentControl = true;
            this.NextImagesButton.TabIndex = 72;
            this.NextImagesButton.Text = null;
            this.NextImagesButton.TextAlignLocked = false;
            this.NextImagesButton.TextColorKey = null;
            this.NextImagesButton.TextDatabaseKey = null;
            this.NextImagesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.NextImagesButton.TextMargin = 0;
            this.NextImagesButton.TextOpacity = ((System.Byte)(255));
            this.NextImagesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NextImagesButton.TextUseParentText = false;
            this.NextImagesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.NextImagesButton.Click += new System.EventHandler(this.NextImagesButton_Click);
            // 
            // PreviousImagesButton
            // 
            this.PreviousImagesButton.AutoClickEnabled = true;
            this.PreviousImagesButton.AutoClicksPerSecond = 10F;
            this.PreviousImagesButton.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.PreviousImagesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.PreviousImagesButton.Hilighted = false;
            this.PreviousImagesButton.IdentifierForControl = null;
            this.PreviousImagesButton.Location = new System.Drawing.Point(6, 687);
            this.PreviousImagesButton.Name = "PreviousImagesButton";
            this.PreviousImagesButton.Size = new System.Drawing.Size(53, 76);
            this.PreviousImagesButton.StaticContentControl = true;
            this.PreviousImagesButton.TabIndex = 71;
            this.PreviousImagesButton.Text = null;
            this.PreviousImagesButton.TextAlignLocked = false;
            this.PreviousImagesButton.TextColorKey = null;
            this.PreviousImagesButton.TextDatabaseKey = null;
            this.PreviousImagesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.PreviousImagesButton.TextMargin = 0;
            this.PreviousImagesButton.TextOpacity = ((System.Byte)(255));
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
            this.trackBar.Location = new System.Drawing.Point(54, 688);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(604, 65);
            this.trackBar.TabIndex = 73;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.trackBar.Value = 100;
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // textPageValue
            // 
            this.textPageValue.DatabaseKey = "Setup.SingleNumberField";
            this.textPageValue.ForeColor = System.Drawing.Color.White;
            this.textPageValue.Location = new System.Drawing.Point(819, 701);
            this.textPageValue.Name = "textPageValue";
            this.textPageValue.Size = new System.Drawing.Size(98, 22);
            this.textPageValue.TabIndex = 74;
            this.textPageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textPageValue.TextAlignLocked = false;
            this.textPageValue.TextColorKey = null;
            this.textPageValue.TextDatabaseKey = null;
            this.textPageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.textPageValue.TextMargin = 5;
            this.textPageValue.TextOpacity = ((System.Byte)(255));
            this.textPageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textPageValue.TextUseParentText = true;
            // 
            // PicturesScannedLabel
            // 
            this.PicturesScannedLabel.DatabaseKey = "FormBatchScannerInput.PicturesScanned";
            this.PicturesScannedLabel.Font = new System.Drawing.Font("Arial", 13f, (System.Drawing.FontStyle.Bold));
            this.PicturesScannedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.PicturesScannedLabel.ForeColor = System.Drawing.Color.White;
            this.PicturesScannedLabel.Location = new System.Drawing.Point(704, 670);
            this.PicturesScannedLabel.Name = "PicturesScannedLabel";
            this.PicturesScannedLabel.Size = new System.Drawing.Size(320, 24);
            this.PicturesScannedLabel.TabIndex = 75;
            this.PicturesScannedLabel.Text = "ImageCounterLabel";
            this.PicturesScannedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PicturesScannedLabel.TextAlignLocked = false;
            this.PicturesScannedLabel.TextColorKey = null;
            this.PicturesScannedLabel.TextDatabaseKey = "FormBatchScannerInput.PicturesScanned";
            this.PicturesScannedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.PicturesScannedLabel.TextMargin = 0;
            this.PicturesScannedLabel.TextOpacity = ((System.Byte)(255));
            this.PicturesScannedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PicturesScannedLabel.TextUseParentText = true;
            this.PicturesScannedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = null;
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10f);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel3.TabIndex = 97;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = null;
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = ((System.Byte)(255));
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = null;
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 10f);
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel5.TabIndex = 96;
            this.transparentLabel5.Text = "label";
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = null;
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = ((System.Byte)(255));
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = null;
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 10f);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel2.TabIndex = 95;
            this.transparentLabel2.Text = "label";
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = null;
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((System.Byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = null;
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 10f);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(0, 0);
            this.transparentLabel4.TabIndex = 94;
            this.transparentLabel4.Text = "label";
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = null;
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = ((System.Byte)(255));
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ScanMoreLabel
            // 
            this.ScanMoreLabel.DatabaseKey = "FormBatchScannerInput.ScanMore";
            this.ScanMoreLabel.Font = new System.Drawing.Font("Arial", 10f);
            this.ScanMoreLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.ScanMoreLabel.ForeColor = System.Drawing.Color.White;
            this.ScanMoreLabel.Location = new System.Drawing.Point(799, 345);
            this.ScanMoreLabel.Name = "ScanMoreLabel";
            this.ScanMoreLabel.Size = new System.Drawing.Size(137, 46);
            this.ScanMoreLabel.TabIndex = 89;
            this.ScanMoreLabel.Text = "ScanMoreLabel";
            this.ScanMoreLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ScanMoreLabel.TextAlignLocked = false;
            this.ScanMoreLabel.TextColorKey = null;
            this.ScanMoreLabel.TextDatabaseKey = "FormBatchScannerInput.ScanMore";
            this.ScanMoreLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.ScanMoreLabel.TextMargin = 0;
            this.ScanMoreLabel.TextOpacity = ((System.Byte)(255));
            this.ScanMoreLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ScanMoreLabel.TextUseParentText = true;
            this.ScanMoreLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // scanMoreBtn
            // 
            this.scanMoreBtn.DatabaseKey = "FormBatchScannerInput.ScanMoreBtn";
            this.scanMoreBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.scanMoreBtn.Hilighted = false;
            this.scanMoreBtn.IdentifierForControl = null;
            this.scanMoreBtn.Location = new System.Drawing.Point(827, 256);
            this.scanMoreBtn.Name = "scanMoreBtn";
            this.scanMoreBtn.Size = new System.Drawing.Size(79, 79);
            this.scanMoreBtn.StaticContentControl = true;
            this.scanMoreBtn.TabIndex = 88;
            this.scanMoreBtn.Text = null;
            this.scanMoreBtn.TextAlignLocked = false;
            this.scanMoreBtn.TextColorKey = null;
            this.scanMoreBtn.TextDatabaseKey = null;
            this.scanMoreBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.scanMoreBtn.TextMargin = 0;
            this.scanMoreBtn.TextOpacity = ((System.Byte)(255));
            this.scanMoreBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scanMoreBtn.TextUseParentText = false;
            this.scanMoreBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.scanMoreBtn.Click += new System.EventHandler(this.scanMoreBtn_Click);
            // 
            // ImageCell17
            // 
            this.ImageCell17.FrameNumber = "FrameNumberLabel";
            this.ImageCell17.LocalizedCoordsLanguage = "";
            this.ImageCell17.Location = new System.Drawing.Point(148, 527);
            this.ImageCell17.Name = "ImageCell17";
            this.ImageCell17.ShowSelectedStatus = true;
            this.ImageCell17.Size = new System.Drawing.Size(127, 145);
            this.ImageCell17.TabIndex = 90;
            this.ImageCell17.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell18
            // 
            this.ImageCell18.FrameNumber = "FrameNumberLabel";
            this.ImageCell18.LocalizedCoordsLanguage = "";
            this.ImageCell18.Location = new System.Drawing.Point(288, 527);
            this.ImageCell18.Name = "ImageCell18";
            this.ImageCell18.ShowSelectedStatus = true;
            this.ImageCell18.Size = new System.Drawing.Size(127, 145);
            this.ImageCell18.TabIndex = 91;
            this.ImageCell18.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell19
            // 
            this.ImageCell19.FrameNumber = "FrameNumberLabel";
            this.ImageCell19.LocalizedCoordsLanguage = "";
            this.ImageCell19.Location = new System.Drawing.Point(428, 527);
            this.ImageCell19.Name = "ImageCell19";
            this.ImageCell19.ShowSelectedStatus = true;
            this.ImageCell19.Size = new System.Drawing.Size(127, 145);
            this.ImageCell19.TabIndex = 92;
            this.ImageCell19.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell20
            // 
            this.ImageCell20.FrameNumber = "FrameNumberLabel";
            this.ImageCell20.LocalizedCoordsLanguage = "";
            this.ImageCell20.Location = new System.Drawing.Point(568, 527);
            this.ImageCell20.Name = "ImageCell20";
            this.ImageCell20.ShowSelectedStatus = true;
            this.ImageCell20.Size = new System.Drawing.Size(127, 145);
            this.ImageCell20.TabIndex = 93;
            this.ImageCell20.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // textMaxPictures
            // 
            this.textMaxPictures.DatabaseKey = "Setup.SingleNumberField";
            this.textMaxPictures.ForeColor = System.Drawing.Color.White;
            this.textMaxPictures.Location = new System.Drawing.Point(819, 582);
            this.textMaxPictures.Name = "textMaxPictures";
            this.textMaxPictures.Size = new System.Drawing.Size(98, 22);
            this.textMaxPictures.TabIndex = 98;
            this.textMaxPictures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textMaxPictures.TextAlignLocked = false;
            this.textMaxPictures.TextColorKey = null;
            this.textMaxPictures.TextDatabaseKey = null;
            this.textMaxPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.textMaxPictures.TextMargin = 5;
            this.textMaxPictures.TextOpacity = ((System.Byte)(255));
            this.textMaxPictures.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textMaxPictures.TextUseParentText = true;
            // 
            // MaxPicturesLabel
            // 
            this.MaxPicturesLabel.DatabaseKey = "FormBatchScannerInput.MaxPictures";
            this.MaxPicturesLabel.Font = new System.Drawing.Font("Arial", 13f, (System.Drawing.FontStyle.Bold));
            this.MaxPicturesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.MaxPicturesLabel.ForeColor = System.Drawing.Color.White;
            this.MaxPicturesLabel.Location = new System.Drawing.Point(704, 554);
            this.MaxPicturesLabel.Name = "MaxPicturesLabel";
            this.MaxPicturesLabel.Size = new System.Drawing.Size(320, 24);
            this.MaxPicturesLabel.TabIndex = 99;
            this.MaxPicturesLabel.Text = "transparentLabel1";
            this.MaxPicturesLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.MaxPicturesLabel.TextAlignLocked = false;
            this.MaxPicturesLabel.TextColorKey = null;
            this.MaxPicturesLabel.TextDatabaseKey = "FormBatchScannerInput.MaxPictures";
            this.MaxPicturesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.MaxPicturesLabel.TextMargin = 0;
            this.MaxPicturesLabel.TextOpacity = ((System.Byte)(255));
            this.MaxPicturesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MaxPicturesLabel.TextUseParentText = true;
            this.MaxPicturesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // InstructionsLabel
            // 
            this.InstructionsLabel.DatabaseKey = "FormBatchScannerInput.Instructions";
            this.InstructionsLabel.Font = new System.Drawing.Font("Arial", 13f, (System.Drawing.FontStyle.Bold));
            this.InstructionsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.InstructionsLabel.ForeColor = System.Drawing.Color.White;
            this.InstructionsLabel.Location = new System.Drawing.Point(742, 617);
            this.InstructionsLabel.Name = "InstructionsLabel";
            this.InstructionsLabel.Size = new System.Drawing.Size(250, 56);
            this.InstructionsLabel.TabIndex = 100;
            this.InstructionsLabel.Text = "transparentLabel1";
            this.InstructionsLabel.TextAlignLocked = false;
            this.InstructionsLabel.TextColorKey = null;
            this.InstructionsLabel.TextDatabaseKey = "FormBatchScannerInput.Instructions";
            this.InstructionsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.InstructionsLabel.TextMargin = 0;
            this.InstructionsLabel.TextOpacity = ((System.Byte)(255));
            this.InstructionsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.InstructionsLabel.TextUseParentText = true;
            this.InstructionsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "FormBatchScannerInput.ShortBackground";
            this.imageBox2.Location = new System.Drawing.Point(712, 241);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(312, 213);
            this.imageBox2.TabIndex = 101;
            // 
            // axImxViewer1
            // 
            this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.White;
            this.axImxViewer1.Location = new System.Drawing.Point(135, 131);
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.Text = "axImxViewer1";
            this.axImxViewer1.Size = new System.Drawing.Size(487, 487);
            this.axImxViewer1.TabIndex = 102;
            // 
            // currentImagePleaseWaitLabel
            // 
            this.currentImagePleaseWaitLabel.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.currentImagePleaseWaitLabel.Font = new System.Drawing.Font("Arial", 13f, (System.Drawing.FontStyle.Bold));
            this.currentImagePleaseWaitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyLarge;
            this.currentImagePleaseWaitLabel.ForeColor = System.Drawing.Color.White;
            this.currentImagePleaseWaitLabel.Location = new System.Drawing.Point(184, 320);
            this.currentImagePleaseWaitLabel.Name = "currentImagePleaseWaitLabel";
            this.currentImagePleaseWaitLabel.Size = new System.Drawing.Size(400, 24);
            this.currentImagePleaseWaitLabel.TabIndex = 103;
            this.currentImagePleaseWaitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.currentImagePleaseWaitLabel.TextAlignLocked = false;
            this.currentImagePleaseWaitLabel.TextColorKey = null;
            this.currentImagePleaseWaitLabel.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.currentImagePleaseWaitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyLarge;
            this.currentImagePleaseWaitLabel.TextMargin = 0;
            this.currentImagePleaseWaitLabel.TextOpacity = ((System.Byte)(255));
            this.currentImagePleaseWaitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentImagePleaseWaitLabel.TextUseParentText = true;
            this.currentImagePleaseWaitLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "FormBatchScannerInput.ScanPreviewBackground";
            this.imageBox3.Location = new System.Drawing.Point(54, 81);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(647, 587);
            this.imageBox3.TabIndex = 104;
            // 
            // FormBatchScannerInput
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.currentImagePleaseWaitLabel);
            this.Controls.Add(this.axImxViewer1);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.ScanMoreLabel);
            this.Controls.Add(this.scanMoreBtn);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.textMaxPictures);
            this.Controls.Add(this.InstructionsLabel);
            this.Controls.Add(this.MaxPicturesLabel);
            this.Controls.Add(this.NextImagesButton);
            this.Controls.Add(this.ImageCell20);
            this.Controls.Add(this.ImageCell19);
            this.Controls.Add(this.ImageCell18);
            this.Controls.Add(this.ImageCell17);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.textPageValue);
            this.Controls.Add(this.PicturesScannedLabel);
            this.Controls.Add(this.PreviousImagesButton);
            this.Controls.Add(this.trackBar);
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
            this.Controls.Add(this.imageBox1);
            this.MessageTextKey = "FormBatchScannerInput.MessageScanning";
            this.Name = "FormBatchScannerInput";
            this.ShowInTaskbar = false;
            this.Text = "FormBatchScannerInput";
            this.Controls.SetChildIndex(this.imageBox1, 0);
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
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.PreviousImagesButton, 0);
            this.Controls.SetChildIndex(this.PicturesScannedLabel, 0);
            this.Controls.SetChildIndex(this.textPageValue, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.ImageCell17, 0);
            this.Controls.SetChildIndex(this.ImageCell18, 0);
            this.Controls.SetChildIndex(this.ImageCell19, 0);
            this.Controls.SetChildIndex(this.ImageCell20, 0);
            this.Controls.SetChildIndex(this.NextImagesButton, 0);
            this.Controls.SetChildIndex(this.MaxPicturesLabel, 0);
            this.Controls.SetChildIndex(this.InstructionsLabel, 0);
            this.Controls.SetChildIndex(this.textMaxPictures, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.scanMoreBtn, 0);
            this.Controls.SetChildIndex(this.ScanMoreLabel, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.currentImagePleaseWaitLabel, 0);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Resolves the controller on every access. In debug mode with no controller, it builds one
        /// DummyController on first use and returns that same instance afterwards. Otherwise it
        /// casts base.Controller, which yields null if the controller does not implement
        /// IController.
        /// </summary>
        private IController MyController
        {
            get 
            {
                if ( null == base.Controller && base.DebugMode )
                {
                    if ( null == _dummy )
                        _dummy = new DummyController ( null );
                    return _dummy; 
                }
                // return actual controller.
                return base.Controller as IController;
            }
        }

 		#region Interface Methods

        /// <summary>
        /// Called when the view (form) is selected and displayed
        /// </summary>
        public void KioskViewActivated ()
        {
            // Restarts the wait-cell slot at the first cell for the new session.
            _pleaseWaitImageCell = 0;
            // Sent before EnteringForm, the first controller call made on each activation.
            MyController.SetPicturesPerPage ( _iPicturesPerPage );

            MyController.EnteringForm ();
            
            SuspendLayout ();

            // Cleared on each activation, so ActionVisible stays false until the no-scan branch
            // below or the batch end sets it.
            _transferComplete = false;

            // Scanning state: controls are disabled and the confirmation dialogs are armed. The
            // else branch shows the browsing grid at once.
            if (MyController.NeedScan)
            {
                base.MessageTextKey = "FormBatchScannerInput.MessageScanning";
                
                _popupdlgbusy = true;
                EnableAllController ( false );
                
                // Posted with BeginInvoke, so the idle timeout is switched off on a later pass of
                // the message loop, after this method returns. MyController_ImageBatchEnd turns it
                // back on.
                this.BeginInvoke (new System.EventHandler (DisableIdleTimeout), new object[] { this, null });
            }
            else
            {
                base.MessageTextKey = "FormBatchScannerInput.Message";
                
                _popupdlgbusy = false;
                EnableAllController ( true );
                _transferComplete = true;

                ConfigureContainerGuiElements ();
                
                Microsoft.ApplicationBlocks.UIProcess.KioskIdleTimeout.Enabled = true;
            }

            //  update track bar link up with previous / next image button
            this.trackBar.ImageChanged += NextImagesButton.UnderlyingImageChangedHandler;
            this.trackBar.ImageChanged += PreviousImagesButton.UnderlyingImageChangedHandler;
            
            // Starts with every cell hidden and given its default background; cells reappear as
            // thumbnails arrive.
            for ( int i = 0; i < _iPicturesPerPage; i++ )
            {
                _imageCells[i].Visible = false;
                _imageCells[i].Background = "TN10InputInstructions.ThumbBackground0";
            }

            RefreshPictureCount ();

            ResumeLayout ();

            //	validate scanner for activating pleasewaittimer
            MyController.ValidateInputDevice ();

            //	Remove old event regardless of validation result ...
            //  clear all event handlers and add them again
            MyController.ImageReceived      -= new image_ReceivedHandler ( image_Received );
            // Removing each handler before adding it means repeated activations never subscribe it
            // twice. Removing with a new delegate instance works because delegates compare equal
            // when their target and method match.
            MyController.ImageError         -= new image_ErrorHandler ( image_Error );
            MyController.ThumbnailReady     -= new ThumbNailReadyHandler ( Thumbnail_Ready );
            MyController.ImageInvalid       -= new image_InvalidHandler ( Image_Invalid );
            MyController.ImageBatchEnd      -= new image_BatchEndHandler ( MyController_ImageBatchEnd );
            MyController.DocScannerError    -= new DocScannerErrorHandler ( MyController_DocScannerError );
            
            MyController.ImageReceived      += new image_ReceivedHandler ( image_Received );
            MyController.ImageError         += new image_ErrorHandler ( image_Error );
            MyController.ThumbnailReady     += new ThumbNailReadyHandler ( Thumbnail_Ready );
            MyController.ImageInvalid       += new image_InvalidHandler ( Image_Invalid );
            MyController.ImageBatchEnd      += new image_BatchEndHandler ( MyController_ImageBatchEnd );
            MyController.DocScannerError    += new DocScannerErrorHandler ( MyController_DocScannerError );
            
            // Despite the variable's name, it holds NumberOfImages, not NumberOfSources.
            int numberOfSources = MyController.NumberOfImages;
        
            // At or above the limit, the warning is treated as already shown.
            if (numberOfSources >= _maxCdPics)
            {
                _maxPictureWarningDisplayed = true;
            }
            else
            {
                _maxPictureWarningDisplayed = false;
            }

            // Worked example: 45 images becomes 44, then 43/20 gives page 2, the third page. With
            // 0 or 1 images the result is (-1)/20 = 0, because integer division truncates toward
            // zero.
            if ( 0 < numberOfSources ) 
                numberOfSources--;
            mImagePage = (numberOfSources - 1) / _iPicturesPerPage;

            if (MyController.ShowMaxCDPictureInfo == true)
            {
                this.InstructionsLabel.Visible = true;
                this.MaxPicturesLabel.Visible = true;
                this.textMaxPictures.Visible = true;
                this.textMaxPictures.Text = _maxCdPics.ToString();

                // Substitutes the limit into the instructions text and assigns the result as the
                // label's text key.
                string x = MediaSupport.Instance.GetTextStringSubst("FormBatchScannerInput.Instructions", new string[] {_maxCdPics.ToString()});
                InstructionsLabel.TextDatabaseKey = x;
            }
            else
            {
                this.InstructionsLabel.Visible = false;
                this.MaxPicturesLabel.Visible = false;
                this.textMaxPictures.Visible = false;
            }


            if (MyController.NeedScan)
            {
                // In the scanning state the wait label blinks. CurrentImageRenderDone, image_Error
                // or the batch end stops it.
                StartPleaseWaitMessage();
            }


            // Scanner not ready. _popupdlgbusy is cleared first so that HandlePrevious navigates
            // back without asking for confirmation, and the form leaves as soon as the OK dialog
            // closes.
            if ( MyController.NeedScan && !MyController.IsDocScannerOK)
            {
                _popupdlgbusy = false;
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                msgbox.TextColor        = Color.White;
                msgbox.LabelDatabaseKeys  = "Common.OK";
                msgbox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgbox.MessageDatabaseKey = "FormBatchScannerInput.DocScannerStarError";
                msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                msgbox.Owner = this;
                msgbox.ShowDialog ();
                msgbox.Dispose ();
                msgbox = null;
                HandlePrevious();
                return;
            }
					
        }

        /// <summary>
        /// Determines whether the action is available for the current state of the form
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                // The action is offered only after the transfer has finished and at least one
                // source exists.
                return ( _transferComplete && MyController.NumberOfSources > 0 );
            }
        }

        /// <summary>
        /// The database key for the graphic displayed on the action button 
        /// on the control bar when this view in is focus.
        /// 
        /// Valid database prefixes include Navigate.Action.* or FormXXX.Action.*.
        /// 
        /// Example:  For the control bar action button
        /// database keys "Navigate.Action.Forward.*" are loaded.   
        /// (Pano Theme only.)
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// The database key for the text displayed on the action button on the 
        /// control bar when the view is in focus
        /// </summary>
        public string ActionTextKey
        {
            get { return "FormBatchScannerInput.Continue"; }
        }

        #region IButtonPlatform
        
        /// <summary>
        /// Always true, so this view always uses the wide button platform.
        /// </summary>
        public bool AlwaysUseWideButtonPlatform
        {
            // We always want to use the wide plat in this form.
            get{ return true; }
        }

        #endregion

        #region IKioskNavigationPanelSettings

        /// <summary>
        /// The navigation panel's previous button is hidden on this view.
        /// </summary>
        public override bool PreviousVisible
        {
            get{ return false; }
        }

        public override bool QueueManagerButtonVisible
        {
            get{ return false; }
        }

        #endregion
        
        #endregion

        /// <summary>
        /// Must run before leaving the view. It stops the blink timer and detaches the six
        /// controller events, so later events no longer reach this form, and then lets the
        /// controller prepare.
        /// </summary>
        private void PrepareToNavigate ()
        {
            // Stop our indicator message and remove event handlers so we stop
            // receiving information.
            StopPleaseWaitMessage ();
            
            MyController.ImageReceived      -= new image_ReceivedHandler ( image_Received );
            MyController.ImageError         -= new image_ErrorHandler ( image_Error );
            MyController.ThumbnailReady     -= new ThumbNailReadyHandler ( Thumbnail_Ready );
            MyController.ImageInvalid       -= new image_InvalidHandler ( Image_Invalid );
            MyController.ImageBatchEnd      -= new image_BatchEndHandler ( MyController_ImageBatchEnd );
            MyController.DocScannerError    -= new DocScannerErrorHandler ( MyController_DocScannerError );

            MyController.PrepareToNavigate ();
        }

        #region Runtime methods

        /// <summary>
        /// Returns the count it displays so that RefreshPictureCountAndArrows can reuse it.
        /// </summary>
        private int RefreshPictureCount ()
        {
            int iCount = MyController.NumberOfSources;

            textPageValue.Text =  iCount.ToString ();
            return iCount;
        }
        
        /// <summary>
        /// Arrows and the track bar appear only when the count exceeds one page. With 45 sources on
        /// page 1, Next is enabled because 2 &lt; 2.25, Previous is enabled because the page is
        /// above 0, and the track bar range is 0 to ceil(2.25)-1 = 2. With exactly 20, all three
        /// stay hidden.
        /// </summary>
        private void RefreshPictureCountAndArrows ()
        {
            int iCount = RefreshPictureCount ();
            // Activate Previous/Next button or not
            if (iCount > _iPicturesPerPage )
            {
                this.NextImagesButton.Visible = true;
                this.PreviousImagesButton.Visible = true;
                this.trackBar.Visible = true;
            
                // Float division lets a partial last page count. On page 2 of 45, 3 < 2.25 is
                // false, so Next is disabled.
                NextImagesButton.Enabled = ( mImagePage + 1 < iCount/(float)_iPicturesPerPage );
                PreviousImagesButton.Enabled = ( mImagePage > 0 );

                trackBar.Minimum = 0;
                trackBar.Maximum = (int)System.Math.Ceiling( iCount/(float)_iPicturesPerPage ) - 1;
                trackBar.Value = mImagePage;
            }
            else
            {
                this.NextImagesButton.Visible = false;
                this.PreviousImagesButton.Visible = false;
                this.trackBar.Visible = false;
            }
        }

        #endregion 

        #region Local Methods

        /// <summary>
        /// Switches between the scanning and browsing sets of controls. The arrows, track bar and
        /// preview are hidden either way; RefreshPictureCountAndArrows brings the arrows and track
        /// bar back when there is more than one page. The preview background imageBox3 shows only
        /// while the controls are disabled.
        /// </summary>
        private void EnableAllController ( bool bEnable )
        {
            if (bEnable)
            {
                base.MessageTextKey = "FormBatchScannerInput.Message";
            }
            // set thumbnail image button
            for (int i = 0; i < _iPicturesPerPage; i++)
            {
                this._imageCells[i].Enabled = bEnable;
            }

            //  set button
            this.scanMoreBtn.Visible = bEnable;
            this.scanMoreBtn.Enabled = bEnable;
            ScanMoreLabel.Visible = bEnable;
            
            //  Set Previous/next button
            this.PreviousImagesButton.Visible = false;
            this.NextImagesButton.Visible = false;
            //  track bar
            this.trackBar.Visible = false;

            this.axImxViewer1.Visible = false;
            this.imageBox3.Visible = !bEnable;
        }

        /// <summary>
        /// Returns the one-based frame number of a page's first image; page 2 gives 41.
        /// </summary>
        private int Get1stCellIndexOfPage ( int page )
        {
            return page * _iPicturesPerPage + 1;
        }

        /// <summary>
        /// Returns the one-based frame number of a page's last image, capped at NumberOfImages.
        /// Page 2 gives 45 with 45 images and 60 with 70 images.
        /// </summary>
        private int GetLastCellIndexOfPage ( int page )
        {
            if ( MyController.NumberOfImages > page*_iPicturesPerPage + _iPicturesPerPage )
                return page*_iPicturesPerPage + _iPicturesPerPage;
            return MyController.NumberOfImages;
        }

        /// <summary>
        /// Blanks the grid before GenerateThumbnail runs. With 45 images on page 2, cells 0 to 4
        /// get labels "41" to "45", no image, and the controller's selection for images 40 to 44;
        /// cells 5 to 19 stay hidden. Thumbnail_Ready later supplies the images.
        /// </summary>
        private void PrepareEmptyThumbnail ( int page )
        {
            // hide all cells first
            for (int i = 0; i < _iPicturesPerPage; i++)
            {
                this._imageCells[i].Visible = false;
            }

            int iFrameNumber = Get1stCellIndexOfPage ( page );
            int iIndexEnd = GetLastCellIndexOfPage ( page );

            for ( int j = 0; j < iIndexEnd - iFrameNumber + 1; j++ )
            {
                // PadLeft gives at least two digits, so 5 becomes "05"; imageCell_ImageCellTouched
                // parses this label back into an index.
                _imageCells[j].FrameNumber = (iFrameNumber+j).ToString ().PadLeft ( 2, '0' );
                _imageCells[j].Visible = true;
                _imageCells[j].DisplayedImage = null;
                _imageCells[j].Selected = MyController.GetImageSelected(j+iFrameNumber-1);
            }
        }

        /// <summary>
        /// Acts only while the transfer is running and the slot is below the last cell. It turns
        /// that cell into a blank placeholder with no frame label or selection mark.
        /// </summary>
        private void StartPleaseWaitImageCell ()
        {
            if ( !_transferComplete && _pleaseWaitImageCell < _imageCells.Length - 1 )
            {
                // display current image in batch
                _imageCells[_pleaseWaitImageCell].ShowSelectedStatus = false;
                _imageCells[_pleaseWaitImageCell].FrameNumber = "";
                _imageCells[_pleaseWaitImageCell].Visible = true;
                _imageCells[_pleaseWaitImageCell].DisplayedImage = null;
            }
        }

        /// <summary>
        /// Checks the slot's bounds and logs any exception instead of throwing it, because it is
        /// called from the scanner error handler.
        /// </summary>
        private void StopPleaseWaitImageCell ()
        {
            try
            {
                if ( _pleaseWaitImageCell >= 0 && _pleaseWaitImageCell < _imageCells.Length )
                {
                    _imageCells[_pleaseWaitImageCell].Visible = false;
                    _imageCells[_pleaseWaitImageCell].DisplayedImage = null;
                }
            }
            catch( Exception ex )
            {
                _logger.LogWarn ( "Exception in StopPleaseWaitImageCell: " + ex.ToString () );
            }
        }

        /// <summary>
        /// Marks the warning as shown, then blocks in a modal OK dialog until the user dismisses
        /// it.
        /// </summary>
        private void ShowMaxPicturesWarning()
        {
            _maxPictureWarningDisplayed = true;
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            msgbox.TextColor        = Color.White;
            msgbox.LabelDatabaseKeys  = "Common.OK";
            msgbox.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgbox.MessageDatabaseKey = "FormBatchScannerInput.MaxPicturesWarning";
            msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
            msgbox.Owner = this;
            msgbox.ShowDialog ();
            msgbox.Dispose ();
            msgbox = null;
        }

        #endregion

        #region Event Handler

        private void trackBar_Click(object sender, EventArgs e)
        {
            //  to support dragging with finger
            trackBar.KnobLocked = false;
        }

        /// <summary>
        /// Runs after the user moves the knob. The page becomes the knob value, the grid is blanked
        /// for that page, and the controller is asked for its thumbnails.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            mImagePage = trackBar.Value;
            PrepareEmptyThumbnail ( mImagePage );

            MyController.GenerateThumbnail ( mImagePage );
        }

        /// <summary>
        /// Builds the bubble text for the knob's page. For page 2 with 45 images, the first number
        /// is "41"; 2 &lt; 45/20 = 2 is false, so the last is "45". Page 0 gives "1" and "20". When
        /// both ends match, as with a lone 41st image, only that number is returned.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int page = trackBar.Value;
            string string1st = null;
            string stringNth = null;

            string1st = (page*_iPicturesPerPage + 1).ToString ();
            stringNth = (page < MyController.NumberOfImages/_iPicturesPerPage ) ? (page*_iPicturesPerPage + _iPicturesPerPage).ToString () : MyController.NumberOfImages.ToString ();

            // text of the last page is equal the text of the first page, return it directly
            // return the current value number...
            if ( stringNth.Equals ( string1st ) )
                return stringNth;

            if ( null == _positionText )
                _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");

            return String.Format ( _positionText, string1st, stringNth );
        }

        /// <summary>
        /// Checks run in order. With no images, the user is told and the form stays. While
        /// scanning, a Yes/No dialog appears, and ButtonPressed 1 keeps scanning. Next come the
        /// selection rules. Only then is the controller notified, the events detached and base
        /// navigation run.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController.NumberOfImages == 0)
            {
                //  no image selected, show dialog and cancel this operation
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                msgbox.TextColor        = Color.White;
                msgbox.LabelDatabaseKeys  = "Common.OK";
                msgbox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgbox.MessageDatabaseKey = "FormBatchScannerInput.NoImagesScanned";
                msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                msgbox.Owner = this;
                msgbox.ShowDialog ();
                msgbox.Dispose ();
                msgbox = null;
            }
            else
            {
                if (_popupdlgbusy)
                {
                    //  pop up error dialog and return
                    Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                    msgbox.ButtonDatabaseKeys   = "Dialog.Button.Yes,Dialog.Button.No";
                    msgbox.LabelDatabaseKeys    = "Common.Yes,Common.No";
                    msgbox.AutoDismissSeconds   = 30;
                    msgbox.AutoDismissButtonIndex = 1; // No
                    msgbox.MessageDatabaseKey   = "FormBatchScannerInput.ActionCancelScanningWarning";
                    msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                    msgbox.Owner  = this;
                    msgbox.ShowDialog ();
                    if ( 1 == msgbox.ButtonPressed )
                        return;//  No, keep scanning
                }
                // In single-select mode, a lone unselected image is selected automatically, so the
                // customer need not touch it.
                int iSelectedImages = MyController.NumberOfSelectedImages;
                if ( MyController.UseImageSelectMode && !MyController.UseBatchMode
                    && 0 == iSelectedImages && 1 == MyController.NumberOfImages )
                {
                    MyController.SetImageSelected ( 0, true );
                    iSelectedImages = MyController.NumberOfSelectedImages;
                }
	            // Batch select mode needs at least one selected image; otherwise an OK dialog
	            // appears and the form stays.
	            if ( MyController.UseImageSelectMode && MyController.UseBatchMode && 0 == iSelectedImages )
	            {
                    Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox2 = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                    msgbox2.ButtonDatabaseKeys   = "Dialog.Button.OK";
                    msgbox2.LabelDatabaseKeys    = "Common.OK";
                    msgbox2.AutoDismissSeconds   = 30;
                    msgbox2.AutoDismissButtonIndex = 1;   // No
                    msgbox2.MessageDatabaseKey   = "FormBatchScannerInput.ActionSelectAtLeastOne";
                    msgbox2.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                    msgbox2.Owner  = this;
                    msgbox2.ShowDialog ();
                    return;
	            }
	            //  show dialog and return for imagecellsingle select mode
	            if ( MyController.UseImageSelectMode && !MyController.UseBatchMode && 1 != iSelectedImages )
	            {
                    Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox2 = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                    msgbox2.ButtonDatabaseKeys   = "Dialog.Button.OK";
                    msgbox2.LabelDatabaseKeys    = "Common.OK";
                    msgbox2.AutoDismissSeconds   = 30;
                    msgbox2.AutoDismissButtonIndex = 1;   // No
                    msgbox2.MessageDatabaseKey   = "FormBatchScannerInput.ActionSelectOne";
                    msgbox2.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                    msgbox2.Owner  = this;
                    msgbox2.ShowDialog ();
		            return;
	            }
                // The controller is notified first, the events are detached next, and the base
                // class navigates last.
                MyController.ActionButtonClicked();

                PrepareToNavigate ();

                base.HandleAction();
            }
        }

        /// <summary>
        /// While scanning, a dialog offers to continue. ButtonPressed 0 returns and scanning goes
        /// on. Any other result detaches the events and notifies the controller before base
        /// navigation.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_popupdlgbusy)
            {
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                msgbox.ButtonDatabaseKeys   = "Dialog.Button.Yes,Dialog.Button.No";
                msgbox.LabelDatabaseKeys    = "FormBatchScannerInput.Dialog.Continue,FormBatchScannerInput.Dialog.Cancel";
                msgbox.AutoDismissSeconds   = 30;
                msgbox.AutoDismissButtonIndex = 1; // No
                msgbox.MessageDatabaseKey   = "FormBatchScannerInput.StartOverCancelLostDataWarning";
                msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                msgbox.Owner  = this;
                msgbox.ShowDialog ();
                if ( 0 == msgbox.ButtonPressed )
                    return;//  continue updating status
            }

            PrepareToNavigate ();
            MyController.PreviousButtonClicked();
            base.HandlePrevious();
        }

        /// <summary>
        /// Returns true only when start-over proceeds, the base controller implements
        /// IKioskStartOverHandler, and that handler accepts.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_popupdlgbusy)
            {
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                msgbox.ButtonDatabaseKeys   = "Dialog.Button.Yes,Dialog.Button.No";
                msgbox.LabelDatabaseKeys    = "FormBatchScannerInput.Dialog.Continue,FormBatchScannerInput.Dialog.StartOver";
                msgbox.AutoDismissSeconds   = 30;
                msgbox.AutoDismissButtonIndex = 1; // No
                msgbox.MessageDatabaseKey   = "FormBatchScannerInput.StartOverCancelLostDataWarning";
                msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                msgbox.Owner  = this;
                msgbox.ShowDialog ();
                if ( 0 == msgbox.ButtonPressed )
                    return false;//  continue updating status
            }
            
            // When _popupdlgbusy is true, the dialog above has already confirmed, and the
            // short-circuit skips VerifyStartOver; otherwise VerifyStartOver decides.
            if ( _popupdlgbusy || VerifyStartOver () ) 
            {
                PrepareToNavigate ();
                MyController.StartOverButtonClicked();
                Microsoft.ApplicationBlocks.UIProcess.IKioskStartOverHandler handler = base.Controller as Microsoft.ApplicationBlocks.UIProcess.IKioskStartOverHandler;
                return ( null != handler && handler.HandleStartOver () );
            }
            return false;
        }

        /// <summary>
        /// Both timeout paths detach from the controller before the base class acts.
        /// </summary>
        public override void TimeoutDialogTimedOut ()
        {
            PrepareToNavigate ();
            base.TimeoutDialogTimedOut ();
        }

        public override void TimeoutDialogStartOver ()
        {
            PrepareToNavigate ();
            base.TimeoutDialogStartOver ();
        }

        // event handler for image cell
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e) 
        {
            // Plays the button sound before any selection logic runs.
            MediaSupport.Instance.PlayAudio("AUDIO_GENERALBUTTON", AudioCategory.Attract);
            Velneto.PM.GUIComponents.InstructionsImageCell imageCell = sender as Velneto.PM.GUIComponents.InstructionsImageCell;
            // The zero-based index comes from the cell's two-digit label; "07" gives 6.
            int index = int.Parse ( imageCell.FrameNumber ) - 1;

            // In single-select mode, every selection is cleared first, so only the touched cell
            // can end up selected. In batch mode, the touched cell toggles on its own. With select
            // mode off, a touch only refreshes the counter and arrows.
            if (MyController.UseImageSelectMode)
            {
                //  only unselect all images when not in batch mode
                if (!MyController.UseBatchMode)
                {
                    MyController.DeselectAllImages();
                    foreach (Velneto.PM.GUIComponents.InstructionsImageCell thumb in _imageCells)
                    {
                        thumb.Selected = false;
                    }
                }
                imageCell.Selected = !imageCell.Selected;

                MyController.SetImageSelected(index, imageCell.Selected);
            }

            RefreshPictureCountAndArrows();
        }

        /// <summary>
        /// Ignored while scanning or on the first page. Otherwise it steps back one page, blanks
        /// the grid, requests thumbnails and updates the arrows.
        /// </summary>
        private void PreviousImagesButton_Click(object sender, System.EventArgs e)
        {
            if ( _popupdlgbusy )
                return;

            if ( mImagePage == 0 )
                return;

            mImagePage--;
            PrepareEmptyThumbnail ( mImagePage );

            MyController.GenerateThumbnail ( mImagePage );

            RefreshPictureCountAndArrows();
        }

        /// <summary>
        /// Ignored while scanning, or when the next page would start past the last image. On page 1
        /// of 45, 2*20 = 40 &lt; 45, so it moves to page 2; there, 60 &gt;= 45 stops it.
        /// </summary>
        private void NextImagesButton_Click(object sender, System.EventArgs e)
        {
            if ( _popupdlgbusy )
                return;

            if ( (mImagePage + 1) * _iPicturesPerPage >= MyController.NumberOfImages )
                return;

            mImagePage++;
            PrepareEmptyThumbnail ( mImagePage );

            MyController.GenerateThumbnail ( mImagePage );

            RefreshPictureCountAndArrows();
        }

        /// <summary>
        /// PrepareToNavigate runs before ScanMore, so this form is detached before the controller
        /// starts the next scan.
        /// </summary>
        private void scanMoreBtn_Click(object sender, System.EventArgs e)
        {
            //
            // DO NOT call HandleAction() here.   The client implementing interface IKioskViewFormFooter that uses the KioskNavigationPanel (the typical case) 
            //   must prohibit the user from using the control bar for navigation.   !!! The view must handle all of its own navigating !!!
            //
            PrepareToNavigate ();
            MyController.ScanMore();
        }

        // event handler for controller
        protected virtual void image_Received ( int index, Velneto.RetailPlatform.Input.ISource source )
        {
            // Uses synchronous Invoke, so the raising thread waits until this handler has run on
            // the UI thread.
            if ( this.InvokeRequired )
            {
                this.Invoke ( new image_ReceivedHandler ( image_Received ), new object[] { index, source } );
                return;
            }

            // show image from batch
            if (MyController.NeedScan)
            {
                IRenderable renderable = source as IRenderable;

                // The async path queues a render under the key
                // "FormBatchScannerInput-CurrentImage", and CurrentImageRenderDone shows the
                // result. The batch end deletes any request still queued under the same key. The
                // requested size is the viewer's longer side, 487 for the 487x487 viewer.
                if (_displayCurrentImageAsync)
                {
                    int size = (axImxViewer1.Width > axImxViewer1.Height) ? axImxViewer1.Width : axImxViewer1.Height;

                    RenderRequest rr = new RenderRequest("FormBatchScannerInput-CurrentImage", renderable, new RenderRequest.RenderDoneHandler(CurrentImageRenderDone), (uint)size, (ImageSize)RenderRequest.SizeEnumeration.ImageViewerDisplay);
                    RenderThread.Queue.Add(rr);
                }
                else
                {
                    // The sync path renders straight into the viewer, makes it visible and forces
                    // an immediate repaint.
                    axImxViewer1.Render("FormBatchScannerInput", renderable, (ImageSize)RenderRequest.SizeEnumeration.ImageViewerPrescan, null);

                    if (!axImxViewer1.Visible)
                        axImxViewer1.Visible = true;

                    // force redraw at once
                    axImxViewer1.Refresh();
                }
            }

            // The counter is updated in both paths, and also when no scan is needed.
            RefreshPictureCount ();
        }

        /// <summary>
        /// Render callback. It always stops the wait blink first, then shows the image only if
        /// scanning is still in progress, the request is non-null and the status is Done.
        /// </summary>
        protected void CurrentImageRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RenderRequest.RenderDoneHandler(CurrentImageRenderDone), new object[] { req, renderInfo });
                return;
            }

            //When thumb image displayed we should stop "please wait" message
            StopPleaseWaitMessage();

            if (MyController.NeedScan == false)
                return;

            RenderRequest curReq = req;
            if (curReq == null)
                return;

            if (renderInfo.Status == RenderRequest.RenderState.Done)
            {
                axImxViewer1.PreRenderedImageSource = renderInfo.RenderedImage;
                axImxViewer1.Show();
            }
        }

        /// <summary>
        /// Handles a failed image. Index 23 maps to cell 3 and moves mImagePage to page 1. An error
        /// on a page's first slot hides the whole grid; otherwise only that cell is hidden. The
        /// wait-cell placeholder is then removed.
        /// </summary>
        protected virtual void image_Error ( int index )
        {
            if ( this.InvokeRequired )
            {
                this.Invoke ( new image_ErrorHandler ( image_Error ), new object[] { index } );
                return;
            }

            // stop please wait message
            StopPleaseWaitMessage ();
            
            int frameIndex = index%_iPicturesPerPage;
            mImagePage = index/_iPicturesPerPage;

            SuspendLayout ();

            if ( 0 == frameIndex )
            {
                // clear all frame number and image
                for ( int i = 0; i < _iPicturesPerPage; i++ )
                {
                    _imageCells[i].Visible = false;
                }
            }

            // Clear current image from page
            _imageCells[frameIndex].Visible = false;

            StopPleaseWaitImageCell ();

            ResumeLayout ();
        }

        /// <summary>
        /// Queued with BeginInvoke, so the controller's thread does not wait. Index 23 fills cell 3
        /// with the label "24", sets page 1, copies the controller's selection and shows the
        /// selection mark only in select mode. Layout resumes and the idle timeout restarts even if
        /// an exception was logged.
        /// </summary>
        protected virtual void Thumbnail_Ready ( int index, System.Drawing.Image img )
        {
            if ( this.InvokeRequired )
            {
                this.BeginInvoke ( new ThumbNailReadyHandler ( Thumbnail_Ready ), new object[] { index, img } );
                return;
            }
            // While scanning, thumbnails are dropped and the grid keeps its scanning layout.
            if (MyController.NeedScan)
                return;

            SuspendLayout ();

            try
            {
                int frameIndex = index%_iPicturesPerPage;
                mImagePage = index/_iPicturesPerPage;
                string label = (index+1).ToString ().PadLeft ( 2, '0');
                Velneto.PM.GUIComponents.InstructionsImageCell imgFrame = _imageCells[frameIndex];

                imgFrame.FrameNumber = label;
                imgFrame.Visible = true;
                imgFrame.DisplayedImage = img;
                imgFrame.Selected = MyController.GetImageSelected ( index );
                imgFrame.ShowSelectedStatus = MyController.UseImageSelectMode;

                RefreshPictureCountAndArrows ();
            }
            catch( Exception ex )
            {
                _logger.LogWarn ( String.Format ( "Exception in Thumbnail_Ready: {0}\nMay be from navigating away from form while in callback", ex.ToString () ) );
            }

            ResumeLayout ();

            //  make sure the idle timeout view not shown in preview mode
            Microsoft.ApplicationBlocks.UIProcess.KioskIdleTimeout.Restart ();
        }

        /// <summary>
        /// Acts only if the image is on the page shown. It clears the cell's image and selection
        /// but leaves its label and visibility.
        /// </summary>
        protected virtual void Image_Invalid ( int index )
        {
            if ( this.InvokeRequired )
            {
                this.BeginInvoke ( new image_InvalidHandler ( Image_Invalid ), new object[] { index } );
                return;
            }
            if ( (index/_iPicturesPerPage) != mImagePage )
                return;

            int frameIndex = index%_iPicturesPerPage;

            _imageCells[frameIndex].DisplayedImage = null;
            _imageCells[frameIndex].Selected = false;

            Microsoft.ApplicationBlocks.UIProcess.KioskIdleTimeout.Restart ();
        }

        /// <summary>
        /// Switches from scanning to browsing. It re-enables the idle timeout, drops the pending
        /// preview render, requests thumbnails for the page holding the last source, stops the
        /// blink, hides the preview, enables the controls and sets _transferComplete.
        /// </summary>
        private void MyController_ImageBatchEnd ()
        {
            if ( this.InvokeRequired )
            {
                this.BeginInvoke ( new image_BatchEndHandler ( MyController_ImageBatchEnd ), new object[] {} );
                return;
            }

            Microsoft.ApplicationBlocks.UIProcess.KioskIdleTimeout.Enabled = true;

            RenderThread.Queue.Delete("FormBatchScannerInput-CurrentImage");

            int imageCnt = MyController.NumberOfSources;
            // 45 sources give 44/20 = page 2; 0 sources give (-1)/20 = 0, because integer division
            // truncates.
            mImagePage = (imageCnt - 1) / _iPicturesPerPage;

            MyController.GenerateThumbnail ( mImagePage );
            
            // Stop wait animation
            StopPleaseWaitMessage ();
            
            axImxViewer1.Visible = false;
            imageBox3.Visible = false;
            this.Refresh (); // !!! to shrink the image preview under the footer bg by redraw the panel
            
            SuspendLayout ();
            // this will show the other components such as track bar and previous / next button 
            _popupdlgbusy = false;
            EnableAllController (true);
            _transferComplete = true;

            ConfigureContainerGuiElements ();

            ResumeLayout ();

            // The limit warning needs both the controller's flag and a count at or above
            // _maxCdPics.
            if (MyController.ShowMaxPicturesWarning == true)
            {
                if (MyController.NumberOfImages >= _maxCdPics)
                {
                    ShowMaxPicturesWarning();
                }
            }

            Microsoft.ApplicationBlocks.UIProcess.KioskIdleTimeout.Restart ();
            
            //  moved here to gaurantee the dialog can be displayed
            PlayAudio();
        }

        /// <summary>
        /// PictureNotFound shows an OK dialog and navigates back; _popupdlgbusy is cleared first so
        /// that HandlePrevious skips its confirmation. Any other code shows no dialog from this
        /// form; it detaches and hands the jam to the controller.
        /// </summary>
        private void MyController_DocScannerError ( Velneto.RetailPlatform.DocumentScanService.ErrorCode errorCode )
        {
            if ( this.InvokeRequired )
            {
                this.BeginInvoke ( new DocScannerErrorHandler ( MyController_DocScannerError ), new object[] { errorCode } );
                return;
            }

            // Stop last pic indicator
            StopPleaseWaitImageCell();

            string messageKey;
            switch(errorCode)
            {
                case ErrorCode.PictureNotFound:
                    messageKey = "FormBatchScannerInput.NoPictureInDocScanner";
                    _popupdlgbusy = false;
                    Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgbox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                    msgbox.TextColor        = Color.White;
                    msgbox.LabelDatabaseKeys  = "Common.OK";
                    msgbox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    msgbox.MessageDatabaseKey = messageKey;
                    msgbox.BackgroundDatabaseKey  = "Dialog.Background.Alert";
                    msgbox.Owner = this;
                    msgbox.ShowDialog ();
                    msgbox.Dispose ();
                    msgbox = null;
                    HandlePrevious();
                    break;
                default:
                    // show error, and exit
                    messageKey = "FormBatchScannerInput.JamDocScannerError";
                    PrepareToNavigate ();
                    MyController.PaperJam ();
                    break;
            }
        }

        #region Wait State Widgets
        /// <summary>
        /// Shows the wait label and starts a 600 ms blink timer, creating the timer on first use.
        /// Calling Stop before Start restarts the interval if it was already running.
        /// </summary>
        private void StartPleaseWaitMessage ()
        {
            //	2. display wait label
            //              current wait image cell label
            currentImagePleaseWaitLabel.Visible = true;

            //  3. start timer
            if ( null == _pleaseWaitTimer )
            {
                _pleaseWaitTimer = new System.Windows.Forms.Timer();
                _pleaseWaitTimer.Tick += new EventHandler(PleaseWaitTimerTick);
            }
            _pleaseWaitTimer.Stop();
            _pleaseWaitTimer.Interval = 600;
            _pleaseWaitTimer.Start();
        }
        
        /// <summary>
        /// Stops the please wait indicator
        /// </summary>
        private void StopPleaseWaitMessage ()
        {
            // The timer is disposed and set to null, so the next StartPleaseWaitMessage builds a
            // new one. Any exception is logged rather than thrown.
            try
            {
                currentImagePleaseWaitLabel.Visible = false;
                if ( null!= _pleaseWaitTimer )
                {
                    _pleaseWaitTimer.Tick -= new EventHandler(PleaseWaitTimerTick);
                    _pleaseWaitTimer.Stop();
                    _pleaseWaitTimer.Dispose();
                    _pleaseWaitTimer = null;
                }
            }
            catch (Exception ex )
            {
                this._logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Exception occurred in FormBatchScannerInput::StopPleaseWaitMessage() : {0}.", ex.Message);
            }
        }

        /// <summary>
        /// Each tick alternates the label. If it holds the wait key, its text and key are cleared;
        /// otherwise the key is restored. This gives a blink every 600 ms.
        /// </summary>
        private void PleaseWaitTimerTick(object sender, EventArgs e)
        {
            if (currentImagePleaseWaitLabel.DatabaseKey == "TN6ImageCell.PleaseWait")
            {
                currentImagePleaseWaitLabel.Text = "";
                currentImagePleaseWaitLabel.DatabaseKey = "";
            }
            else
            {
                currentImagePleaseWaitLabel.DatabaseKey = "TN6ImageCell.PleaseWait";
            }
        }

        /// <summary>
        /// KioskViewActivated posts this through BeginInvoke. MyController_ImageBatchEnd re-enables
        /// the idle timeout.
        /// </summary>
        private void DisableIdleTimeout ( object sender, EventArgs e )
        {
            // disable idle time out
            Microsoft.ApplicationBlocks.UIProcess.KioskIdleTimeout.Enabled = false;
        }

        #endregion
		#endregion
    }
}
