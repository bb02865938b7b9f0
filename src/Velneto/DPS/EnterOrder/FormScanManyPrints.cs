/*
 * A kiosk scanner view that shows scan results in one of three layouts chosen by the controller's
 * thumbnail mode: a paged grid of 20 small thumbnails, one large rendered image, or a movie area
 * with media playback. The controller comes from the base class's Controller, cast to the nested
 * ScannerDeviceInterface2. Its ThumbnailReady and ImageReceived events are wired when the view is
 * activated and unwired when it is removed, and each handler re-posts itself to the UI thread.
 * StatusUpdate stores the scanned count and ThumbnailReady derives the page count;
 * DetermineDisplay then sets control visibility from these counts and the current page. The paging
 * buttons and the trackbar only ask the controller to show a page; the view's current page changes
 * when a later ThumbnailReady carries a page index.
 */
using System;
using System.Diagnostics;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.DPS.Preview2;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;



namespace Velneto.DPS.EnterOrder
{
    /// <summary>
    /// Scanner view that shows the thumbnails of many scanned prints.
    /// </summary>
    public class FormScanManyPrints : Velneto.DPS.EnterOrder.FormScanFilm, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Contract the view needs from its controller; MyController returns null when the base
        /// Controller does not implement it, so every use below assumes it does.
        /// </summary>
        public interface ScannerDeviceInterface2 : Velneto.DPS.AppObjects.ScannerDeviceInterface
        {
            /// <summary>
            /// Delivers one thumbnail with its zero-based overall image index, the page it belongs
            /// to and its slot on that page, which selects the cell in _smallImaViewers.
            /// </summary>
            event ThumbNailReadyHandler ThumbnailReady;
            event image_ReceivedHandler ImageReceived;
            ThumbnailMode GetThumbnailMode();
            Boolean GetSelectedImage(int index);
            /// <summary>
            /// The return value tells the view whether the selection change took effect; the cell's
            /// accepted look is only flipped when it is true.
            /// </summary>
            Boolean SetSelectedImage(int index, Boolean selected);
            int NumAcceptedImages
            {
                get;
            }
            void DisplayPageofThumbnails(int pagenum);
            void ClearError();
            Boolean EnableClearError();
            int NumSmallThumbnails
            {
                set;
            }
        }


        #region member variables

        /// <summary>
        /// Cells per page; the paging arithmetic divides by it, and it must equal the number of
        /// cells placed in _smallImaViewers by the constructor.
        /// </summary>
        public const int NUM_OF_SMALL_THUMBNAILS = 20;
        /// <summary>
        /// Scanned count from the last StatusUpdate; page count and the number of visible cells on
        /// the last page are both derived from it.
        /// </summary>
        private int _totalscanned;

        // paging
        private int _currentpage;
        /// <summary>
        /// Zero-based page count kept in step with _totalscanned by ThumbnailReady, used to bound
        /// right paging and the trackbar maximum.
        /// </summary>
        private int _totalpages;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        #endregion

        #region GUI

        /// <summary>
        /// Indexed by slot on the current page, not by overall image index; each cell's Tag holds
        /// the overall index instead.
        /// </summary>
        LabImageCell[] _smallImaViewers = null;
        private System.ComponentModel.IContainer components;
        private ImaViewer _largeImaViewer = null; // displays the entire thumbnail

        /// <summary>
        /// Shown only while the controller's EnableClearError returns true, refreshed in
        /// StatusUpdate.
        /// </summary>
        protected TransparentLabel lblClearError;
        protected ImageButton ClearErrorButton;
        private LabImageCell instructionsImageCell1;
        private LabImageCell instructionsImageCell2;
        private LabImageCell instructionsImageCell3;
        private LabImageCell instructionsImageCell4;
        private LabImageCell instructionsImageCell5;
        private LabImageCell instructionsImageCell6;
        private LabImageCell instructionsImageCell7;
        private LabImageCell instructionsImageCell8;
        private LabImageCell instructionsImageCell9;
        private LabImageCell instructionsImageCell10;
        private LabImageCell instructionsImageCell11;
        private LabImageCell instructionsImageCell12;
        private LabImageCell instructionsImageCell13;
        private LabImageCell instructionsImageCell14;
        private LabImageCell instructionsImageCell15;
        private LabImageCell instructionsImageCell16;
        private LabImageCell instructionsImageCell17;
        private LabImageCell instructionsImageCell18;
        private LabImageCell instructionsImageCell19;
        private LabImageCell instructionsImageCell20;
        private ImageButton buttonPageLeft;
        private ImageButton buttonPageRight;
        /// <summary>
        /// Its value is the zero-based page number, and its range is reset to 0 through page count
        /// minus one on each thumbnail.
        /// </summary>
        private KioskTrackBar scrbarPaging;
        #endregion


        /// <summary>
        /// FormScanManyPrints constructor
        /// </summary>
        /// <param name="viewSettings">ViewSettings containing form 
        /// transition information for this view.</param>
        public FormScanManyPrints(ViewSettings viewSettings) :
            base(viewSettings)
        {
            // Must run first: the cell fields used to build _smallImaViewers below are created
            // here and would otherwise be null.
            InitializeComponent();
            // components on the form
            this.ReverseFilmButton.Visible = false;
            // Film advance and reverse controls from the base view are hidden, and the accepted
            // count is shown because prints are selected individually here.
            this.ForwardFilmButton.Visible = false;
            this.lblAdvanceFilm.Visible = false;
            this.lblReverseFilm.Visible = false;
            this.lblNumAccepted.Visible = true;
            this.txtTotalAccepted.Visible = true;

            // Points inherited controls at this view's own text keys, so the same base buttons
            // read as resume and cancel scan.
            base.lblNumScanned.DatabaseKey = "FormScanManyPrints.TotalScanned";
            base.RetryOrderButton.DatabaseKey = "FormScanManyPrints.ResumeScan";
            base.PauseFilmButton.DatabaseKey = "FormScanManyPrints.CancelScan";
            this.scrbarPaging.Minimum = 0;
            // Array order sets slot order: the designer places cells in rows of five from
            // top-left, so slot 0 is the first cell and slot 5 starts the second row.
            this._smallImaViewers = new Velneto.DPS.Preview2.LabImageCell[Velneto.DPS.EnterOrder.FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS]{ this.instructionsImageCell1,  this.instructionsImageCell2,  this.instructionsImageCell3,  this.instructionsImageCell4,  this.instructionsImageCell5, 
                                                            this.instructionsImageCell6,  this.instructionsImageCell7,  this.instructionsImageCell8,  this.instructionsImageCell9, this.instructionsImageCell10,
                                                            this.instructionsImageCell11, this.instructionsImageCell12, this.instructionsImageCell13, this.instructionsImageCell14, this.instructionsImageCell15,
                                                            this.instructionsImageCell16, this.instructionsImageCell17, this.instructionsImageCell18, this.instructionsImageCell19, this.instructionsImageCell20}; 

            for (int i = 0; i < FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS; i++)
            {
                this._smallImaViewers[i].IsCMYDVisible = false;
                this._smallImaViewers[i].IsProductVisible = false;
                this._smallImaViewers[i].PictureVisible = true;
                this._smallImaViewers[i].Selected = false;
                this._smallImaViewers[i].Selectable = true;
                // Fixes where the picture is drawn inside each 127 by 145 cell, leaving room above
                // it for the identifier text.
                this._smallImaViewers[i].SetImaViewerRegion(new Point(10, 24), new Size(106, 90));
                this._smallImaViewers[i].SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
                this._smallImaViewers[i].SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
                this._smallImaViewers[i].DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
                this._smallImaViewers[i].DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            }
            // Only this constructor builds _smallImaViewers and _logger; the parameterless one
            // below creates the controls alone.
            this._logger = new LoggingHelper("FormScanManyPrints");

        }

        /// <summary>
        /// Builds controls only, leaving _smallImaViewers and _logger null, so activation and the
        /// event handlers need the ViewSettings constructor.
        /// </summary>
        public FormScanManyPrints():base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when a kiosk view has been activated and input focus given.
        /// </summary>
        public override void KioskViewActivated()
        {
            // Clears every cell and resets the counters before subscribing, so nothing from a
            // previous scan is visible when new thumbnails start arriving.
            for (int i = 0; i < FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS; i++)
            {
                this._smallImaViewers[i].Visible = false;
                this._smallImaViewers[i].ResetImaViewerImage();
            }
            this._totalscanned = 0;
            this._currentpage = 0;
            this._totalpages = 0;
            // Each subscription here must be matched by the removal in KioskViewRemoved, otherwise
            // a second activation would call the handlers twice per event.
            this.MyController.ThumbnailReady += new ThumbNailReadyHandler(this.ThumbnailReady);
            this.MyController.ImageReceived += new image_ReceivedHandler(this.image_Received);

            //wire up to image change event
            this.scrbarPaging.ImageChanged += new EventHandler(this.buttonPageLeft.UnderlyingImageChangedHandler);
            // Lets both page buttons follow image changes of the trackbar so the paging controls
            // stay visually consistent.
            this.scrbarPaging.ImageChanged += new EventHandler(this.buttonPageRight.UnderlyingImageChangedHandler);
            // Called after the subscriptions so events raised while the base view activates
            // already reach this view's handlers.
            base.KioskViewActivated();
            base.ScannerTabEnabled = true;
        }

        /// <summary>
        /// Called when a kiosk view has been deactivated (view becomes deactive when 
        /// a new view has been activated).
        /// </summary>
        public override void KioskViewRemoved()
        {
            // Same reset as on activation, so a later activation starts from an empty grid even if
            // events were missed.
            for (int i = 0; i < FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS; i++)
            {
                this._smallImaViewers[i].Visible = false;
                this._smallImaViewers[i].ResetImaViewerImage();
            }
            this._totalscanned = 0;
            this._currentpage = 0;
            this._totalpages = 0;

            // Removing with a fresh delegate works because delegates compare equal when target and
            // method match.
            this.MyController.ThumbnailReady -= new ThumbNailReadyHandler(this.ThumbnailReady);
            this.MyController.ImageReceived -= new image_ReceivedHandler(this.image_Received);


            //unhook paging change event
            this.scrbarPaging.ImageChanged -= new EventHandler(this.buttonPageLeft.UnderlyingImageChangedHandler);
            this.scrbarPaging.ImageChanged -= new EventHandler(this.buttonPageRight.UnderlyingImageChangedHandler);

            base.KioskViewRemoved();
        }

        /// <summary>
        /// The as cast yields null rather than throwing when the controller lacks the extended
        /// interface.
        /// </summary>
        private Velneto.DPS.EnterOrder.FormScanManyPrints.ScannerDeviceInterface2 MyController
        {
            get
            {
                return this.Controller as Velneto.DPS.EnterOrder.FormScanManyPrints.ScannerDeviceInterface2;
            }
        }

        /// <summary>
        /// Called when the controller has a thumbnail to display
        /// </summary>
        /// <param name="thumbnail">the thumbnail bitmap</param>
        /// <param name="index">The index for the requested thumbnail</param>
        private void ThumbnailReady(Image thumbnail, int index, int pageindex, int indexonpage)
        {
            
            // Events may arrive on a scanner thread; BeginInvoke queues the call on the UI thread
            // and returns at once, so the raiser does not wait.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThumbNailReadyHandler(this.ThumbnailReady), thumbnail, index, pageindex, indexonpage);
                return;
            }
            try
            {
                // Identifier shown to the user is one-based: overall index 0 is labeled 1.
                this._smallImaViewers[indexonpage].TextIdentifier = (index+1).ToString();
                this._smallImaViewers[indexonpage].Picture = thumbnail;
                this._smallImaViewers[indexonpage].Accepted = this.MyController.GetSelectedImage(index);
                // The overall index is stored so a later tap on this cell can look up and toggle
                // the right image.
                this._smallImaViewers[indexonpage].Tag = index;
                // Ceiling of scanned over 20: 45 gives 1 + 2 = 3 pages; 40 gives 1 + 2 = 3, then
                // the remainder test drops it to 2; 0 gives 1, then 0.
                this._totalpages = 1 +  (_totalscanned / NUM_OF_SMALL_THUMBNAILS);
                if ((this._totalscanned % NUM_OF_SMALL_THUMBNAILS) == 0)
                {
                    this._totalpages--;
                }
                this.scrbarPaging.Minimum = 0;
                this.scrbarPaging.Maximum = this._totalpages - 1;
                
                // A negative page index from the controller is treated as the first page.
                if (pageindex >= 0)
                {
                    this.scrbarPaging.Value = pageindex;
                    this._currentpage = pageindex;
                }
                else
                {
                    this.scrbarPaging.Value = 0;
                    this._currentpage = 0;
                }
                this.DetermineDisplay();
            }
            catch (Exception ex)
            {
                // Exceptions, for example a slot outside 0 to 19, are logged and swallowed so they
                // never propagate back into the raising event.
                this._logger.LogErr("Exception caught trying to update thumbnails." + ex.Message + ex.StackTrace);
            }

   
        }

        /// <summary>
        /// Received the image from device for viewing
        /// </summary>
        /// <param name="index">index of the image</param>
        /// <param name="source">imageedits source containing the actual file</param>
        private void image_Received(int index, ImageEdits source)
        {
            // Unlike the other handlers this uses Invoke, so the raising thread blocks until the
            // large image has been rendered.
            if (this.InvokeRequired)
            {
                this.Invoke(new image_ReceivedHandler(this.image_Received), index, source);
                return;
            }
            try
            {
                // Throws InvalidCastException if the source is not renderable; the catch below
                // logs it.
                RetailPlatform.Input.IRenderable renderableCopy = (RetailPlatform.Input.IRenderable)source;

		        int viewerSize = this._largeImaViewer.Width;
                if (this._largeImaViewer.Width > this._largeImaViewer.Height)
                    viewerSize = this._largeImaViewer.Width;
                else
                    viewerSize = this._largeImaViewer.Height;
                                            
                // Renders at the kiosk display size; Refresh then repaints immediately rather than
                // waiting for the next paint cycle.
                this._largeImaViewer.Render("FormScanManyPrints", renderableCopy, ImageSize.DisplayedInKiosk, null);
                this._largeImaViewer.Refresh();
                this.DetermineDisplay();
            }
            catch (Exception ex)
            {
                this._logger.LogErr("Exception caught trying to update large image." + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the base status handling, then refreshes the accepted count and clear-error
        /// controls and stores the scanned count.
        /// </summary>
        protected override void StatusUpdate(string DatabaseKey, int TotalScanned)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new StatusUpdateHandler(this.StatusUpdate), DatabaseKey, TotalScanned);
                return;
            }
            try
            {
                base.StatusUpdate(DatabaseKey, TotalScanned);

                // The count is written as text into the text key, so the label displays the number
                // itself.
                this.txtTotalAccepted.TextDatabaseKey = this.MyController.NumAcceptedImages.ToString();
                this.ClearErrorButton.Visible = this.MyController.EnableClearError();
                this.lblClearError.Visible = this.MyController.EnableClearError();

                // Stored before DetermineDisplay so the visible cells and paging state reflect the
                // new count.
                this._totalscanned = TotalScanned;
                this.DetermineDisplay();
            }
            catch (Exception ex)
            {
                this._logger.LogErr("Exception caught trying to update large status." + ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Recomputes the whole layout from the controller's current mode each call, so it can be
        /// called after any change.
        /// </summary>
        private void DetermineDisplay()
        {
            int smallCount;
            ThumbnailMode mode = this.MyController.GetThumbnailMode();
            switch (mode)
            {
                case ThumbnailMode.SmallThumbnails:
                    this.ibMoviePlatform.Visible = false;
                    this._largeImaViewer.Visible = false;
                    this.elementHost.Visible = false;
                    // Media playback is stopped whenever thumbnails or the large image take over
                    // the area.
                    if (this.mediaElement != null)
                    {
                        this.mediaElement.Stop();
                    }
                    this.buttonPageLeft.Visible = true;
                    this.buttonPageRight.Visible = true;
                    this.scrbarPaging.Visible = true;
                    // Paging is enabled only above one page: 20 scanned leaves it disabled, 21
                    // enables it.
                    if (this._totalscanned > FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS)
                    {
                        this.scrbarPaging.Enabled = true;
                        if (this._currentpage > 0)
                        {
                            this.buttonPageLeft.Enabled = true;
                        }
                        else
                        {
                            this.buttonPageLeft.Enabled = false;
                        }
                        // Right is enabled while a later page exists: on page 1 of 3 pages, 1 + 1
                        // is below 3, so it stays on.
                        if ((this._currentpage + 1 ) < this._totalpages)
                        {
                            this.buttonPageRight.Enabled = true;
                        }
                        else
                        {
                            this.buttonPageRight.Enabled = false;
                        }
                    }
                    else
                    {
                        this.scrbarPaging.Enabled = false;
                        this.buttonPageRight.Enabled = false;
                        this.buttonPageLeft.Enabled = false;
                    }
                    // Visible cells: 45 scanned on page 2 gives 45 mod 20 = 5, and 60 is not below
                    // 45, so 5; on page 0, 20 is below 45 so all 20; 40 scanned gives 0, promoted
                    // to 20; 0 scanned shows none.
                    smallCount = (this._totalscanned % FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS);
                    if ((smallCount == 0) && (this._totalscanned > 0))
                    {
                        smallCount = FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS;
                    }
                    if ((this._currentpage + 1) * NUM_OF_SMALL_THUMBNAILS < this._totalscanned)
                    {
                        smallCount = FormScanManyPrints.NUM_OF_SMALL_THUMBNAILS;
                    }

                    for (int i = 0; i < this._smallImaViewers.Length; i++)
                    {
                        if (i < smallCount)
                        {
                            this._smallImaViewers[i].Visible = true;
                        }
                        else
                        {
                            this._smallImaViewers[i].Visible = false;
                        }
                    }
                    break;

                case ThumbnailMode.LargeThumbnail:
                    this.ibMoviePlatform.Visible = false;
                    this._largeImaViewer.Visible = true;
                    this.elementHost.Visible = false;
                    if (this.mediaElement != null)
                    {
                        this.mediaElement.Stop();
                    }
                    this.buttonPageLeft.Visible = false;
                    this.buttonPageRight.Visible = false;
                    this.scrbarPaging.Visible = false;
                    for (int i = 0; i < this._smallImaViewers.Length; i++)
                    {
                        this._smallImaViewers[i].Visible = false;
                    }
                    break;
                // NoThumbnail and any unrecognised mode show the movie area and start the media.
                case ThumbnailMode.NoThumbnail: 
                default:
                    this._largeImaViewer.Visible = false;
                    this.ibMoviePlatform.Visible = true;
                    this.elementHost.Visible = true;
                    if (this.mediaElement != null)
                    {
                        this.mediaElement.Play();
                    }
                    this.buttonPageLeft.Visible = false;
                    this.buttonPageRight.Visible = false;
                    this.scrbarPaging.Visible = false;
                    for (int i = 0; i < this._smallImaViewers.Length; i++)
                    {
                        this._smallImaViewers[i].Visible = false;
                    }

                    break;
            }
        }

        private void ClearErrorButton_Click(object sender, EventArgs e)
        {
            this.MyController.ClearError();
        }

        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            // Stops at page 0 but still asks the controller to show the page, so pressing left on
            // the first page re-requests it.
            if (this._currentpage >= 1)
            {
                this._currentpage--;
            }
            this.MyController.DisplayPageofThumbnails(this._currentpage);
        }

        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            // Stops at the last page, computed as _totalpages minus one, and re-requests the
            // current page when already there.
            if ((this._currentpage + 1) < this._totalpages)
            {
                this._currentpage++;
            }
            this.MyController.DisplayPageofThumbnails(this._currentpage);
        }

        private void instructionsImageCell_Click(object sender, EventArgs e)
        {
            // toggle selection
            LabImageCell cell = sender as LabImageCell;
            int index = 0;
            bool selected;
            try
            {
                // A cell that never received a thumbnail has a null Tag, so this throws; the catch
                // logs it and the tap is ignored.
                index = int.Parse(cell.Tag.ToString());
            }
            catch (Exception ex)
            {
                this._logger.LogErr(ex.Message + ex.StackTrace);
                return;
            }
            // Toggles the controller's selection; the cell changes only if the controller accepts
            // the change.
            selected = this.MyController.GetSelectedImage(index);
            if (this.MyController.SetSelectedImage(index, (!selected)))
            {
                cell.Accepted = !selected;
            }
            // The accepted count is refreshed even when the toggle was refused, so it always shows
            // the controller's own number.
            this.txtTotalAccepted.TextDatabaseKey = this.MyController.NumAcceptedImages.ToString();

       }

        /// <summary>
        /// Shows the page of thumbnails chosen on the paging bar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrbarPaging_ValueModified(object sender, EventArgs e)
        {
            // The trackbar value is passed as the page directly; _currentpage is updated only when
            // the resulting thumbnails arrive with their page index.
            this.MyController.DisplayPageofThumbnails(this.scrbarPaging.Value);
        }

        protected override void Dispose( bool disposing )
        {
            // Managed components are disposed only on an explicit dispose, not during
            // finalization; the base class then releases its own resources.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._largeImaViewer = new ImaViewer();
            instructionsImageCell1 = new LabImageCell();
            instructionsImageCell2 = new LabImageCell();
            instructionsImageCell3 = new LabImageCell();
            instructionsImageCell4 = new LabImageCell();
            instructionsImageCell5 = new LabImageCell();
            instructionsImageCell6 = new LabImageCell();
            instructionsImageCell7 = new LabImageCell();
            instructionsImageCell8 = new LabImageCell();
            instructionsImageCell9 = new LabImageCell();
            instructionsImageCell10 = new LabImageCell();
            instructionsImageCell11 = new LabImageCell();
            instructionsImageCell12 = new LabImageCell();
            instructionsImageCell13 = new LabImageCell();
            instructionsImageCell14 = new LabImageCell();
            instructionsImageCell15 = new LabImageCell();
            instructionsImageCell16 = new LabImageCell();
            instructionsImageCell17 = new LabImageCell();
            instructionsImageCell18 = new LabImageCell();
            instructionsImageCell19 = new LabImageCell();
            instructionsImageCell20 = new LabImageCell();
            lblClearError = new TransparentLabel();
            ClearErrorButton = new ImageButton();
            buttonPageLeft = new ImageButton();
            buttonPageRight = new ImageButton();
            scrbarPaging = new KioskTrackBar();
            this.SuspendLayout();
            // 
            // _largeImaViewer
            // 
            this._largeImaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this._largeImaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._largeImaViewer.ForeColor = System.Drawing.Color.White;
            this._largeImaViewer.Location = new System.Drawing.Point(28, 112);
            this._largeImaViewer.Name = "_largeImaViewer";
            this._largeImaViewer.Size = new Size(611, 608);
            this._largeImaViewer.TabIndex = 41;
            // 
            // instructionsImageCell1
            // 
            instructionsImageCell1.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell1.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell1.IdentifierForControl = "LabImageCell";
            instructionsImageCell1.LocalizedCoordsLanguage = "";
            instructionsImageCell1.Location = new System.Drawing.Point(8, 110);
            instructionsImageCell1.Name = "instructionsImageCell1";
            instructionsImageCell1.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell1.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell1.Size = new Size(127, 145);
            instructionsImageCell1.StaticContentControl = false;
            instructionsImageCell1.TabIndex = 42;
            instructionsImageCell1.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell2
            // 
            instructionsImageCell2.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell2.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell2.IdentifierForControl = "LabImageCell";
            instructionsImageCell2.LocalizedCoordsLanguage = "";
            instructionsImageCell2.Location = new System.Drawing.Point(138, 110);
            instructionsImageCell2.Name = "instructionsImageCell2";
            instructionsImageCell2.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell2.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell2.Size = new Size(127, 145);
            instructionsImageCell2.StaticContentControl = false;
            instructionsImageCell2.TabIndex = 43;
            instructionsImageCell2.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell3
            // 
            instructionsImageCell3.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell3.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell3.IdentifierForControl = "LabImageCell";
            instructionsImageCell3.LocalizedCoordsLanguage = "";
            instructionsImageCell3.Location = new System.Drawing.Point(268, 110);
            instructionsImageCell3.Name = "instructionsImageCell3";
            instructionsImageCell3.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell3.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell3.Size = new Size(127, 145);
            instructionsImageCell3.StaticContentControl = false;
            instructionsImageCell3.TabIndex = 44;
            instructionsImageCell3.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell4
            // 
            instructionsImageCell4.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell4.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell4.IdentifierForControl = "LabImageCell";
            instructionsImageCell4.LocalizedCoordsLanguage = "";
            instructionsImageCell4.Location = new System.Drawing.Point(398, 110);
            instructionsImageCell4.Name = "instructionsImageCell4";
            instructionsImageCell4.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell4.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell4.Size = new Size(127, 145);
            instructionsImageCell4.StaticContentControl = false;
            instructionsImageCell4.TabIndex = 45;
            instructionsImageCell4.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell5
            // 
            instructionsImageCell5.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell5.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell5.IdentifierForControl = "LabImageCell";
            instructionsImageCell5.LocalizedCoordsLanguage = "";
            instructionsImageCell5.Location = new System.Drawing.Point(528, 110);
            instructionsImageCell5.Name = "instructionsImageCell5";
            instructionsImageCell5.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell5.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell5.Size = new Size(127, 145);
            instructionsImageCell5.StaticContentControl = false;
            instructionsImageCell5.TabIndex = 46;
            instructionsImageCell5.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell6
            // 
            instructionsImageCell6.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell6.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell6.IdentifierForControl = "LabImageCell";
            instructionsImageCell6.LocalizedCoordsLanguage = "";
            instructionsImageCell6.Location = new System.Drawing.Point(8, 259);
            instructionsImageCell6.Name = "instructionsImageCell6";
            instructionsImageCell6.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell6.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell6.Size = new Size(127, 145);
            instructionsImageCell6.StaticContentControl = false;
            instructionsImageCell6.TabIndex = 47;
            instructionsImageCell6.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell7
            // 
            instructionsImageCell7.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell7.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell7.IdentifierForControl = "LabImageCell";
            instructionsImageCell7.LocalizedCoordsLanguage = "";
            instructionsImageCell7.Location = new System.Drawing.Point(138, 260);
            instructionsImageCell7.Name = "instructionsImageCell7";
            instructionsImageCell7.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell7.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell7.Size = new Size(127, 145);
            instructionsImageCell7.StaticContentControl = false;
            instructionsImageCell7.TabIndex = 48;
            instructionsImageCell7.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell8
            // 
            instructionsImageCell8.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell8.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell8.IdentifierForControl = "LabImageCell";
            instructionsImageCell8.LocalizedCoordsLanguage = "";
            instructionsImageCell8.Location = new System.Drawing.Point(268, 260);
            instructionsImageCell8.Name = "instructionsImageCell8";
            instructionsImageCell8.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell8.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell8.Size = new Size(127, 145);
            instructionsImageCell8.StaticContentControl = false;
            instructionsImageCell8.TabIndex = 49;
            instructionsImageCell8.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell9
            // 
            instructionsImageCell9.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell9.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell9.IdentifierForControl = "LabImageCell";
            instructionsImageCell9.LocalizedCoordsLanguage = "";
            instructionsImageCell9.Location = new System.Drawing.Point(398, 260);
            instructionsImageCell9.Name = "instructionsImageCell9";
            instructionsImageCell9.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell9.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell9.Size = new Size(127, 145);
            instructionsImageCell9.StaticContentControl = false;
            instructionsImageCell9.TabIndex = 50;
            instructionsImageCell9.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell10
            // 
            instructionsImageCell10.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell10.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell10.IdentifierForControl = "LabImageCell";
            instructionsImageCell10.LocalizedCoordsLanguage = "";
            instructionsImageCell10.Location = new System.Drawing.Point(528, 260);
            instructionsImageCell10.Name = "instructionsImageCell10";
            instructionsImageCell10.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell10.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell10.Size = new Size(127, 145);
            instructionsImageCell10.StaticContentControl = false;
            instructionsImageCell10.TabIndex = 51;
            instructionsImageCell10.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell11
            // 
            instructionsImageCell11.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell11.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell11.IdentifierForControl = "LabImageCell";
            instructionsImageCell11.LocalizedCoordsLanguage = "";
            instructionsImageCell11.Location = new System.Drawing.Point(8, 408);
            instructionsImageCell11.Name = "instructionsImageCell11";
            instructionsImageCell11.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell11.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell11.Size = new Size(127, 145);
            instructionsImageCell11.StaticContentControl = false;
            instructionsImageCell11.TabIndex = 52;
            instructionsImageCell11.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell12
            // 
            instructionsImageCell12.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell12.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell12.IdentifierForControl = "LabImageCell";
            instructionsImageCell12.LocalizedCoordsLanguage = "";
            instructionsImageCell12.Location = new System.Drawing.Point(138, 409);
            instructionsImageCell12.Name = "instructionsImageCell12";
            instructionsImageCell12.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell12.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell12.Size = new Size(127, 145);
            instructionsImageCell12.StaticContentControl = false;
            instructionsImageCell12.TabIndex = 53;
            instructionsImageCell12.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell13
            // 
            instructionsImageCell13.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell13.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell13.IdentifierForControl = "LabImageCell";
            instructionsImageCell13.LocalizedCoordsLanguage = "";
            instructionsImageCell13.Location = new System.Drawing.Point(268, 409);
            instructionsImageCell13.Name = "instructionsImageCell13";
            instructionsImageCell13.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell13.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell13.Size = new Size(127, 145);
            instructionsImageCell13.StaticContentControl = false;
            instructionsImageCell13.TabIndex = 54;
            instructionsImageCell13.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell14
            // 
            instructionsImageCell14.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell14.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell14.IdentifierForControl = "LabImageCell";
            instructionsImageCell14.LocalizedCoordsLanguage = "";
            instructionsImageCell14.Location = new System.Drawing.Point(398, 409);
            instructionsImageCell14.Name = "instructionsImageCell14";
            instructionsImageCell14.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell14.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell14.Size = new Size(127, 145);
            instructionsImageCell14.StaticContentControl = false;
            instructionsImageCell14.TabIndex = 55;
            instructionsImageCell14.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell15
            // 
            instructionsImageCell15.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell15.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell15.IdentifierForControl = "LabImageCell";
            instructionsImageCell15.LocalizedCoordsLanguage = "";
            instructionsImageCell15.Location = new System.Drawing.Point(528, 409);
            instructionsImageCell15.Name = "instructionsImageCell15";
            instructionsImageCell15.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell15.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell15.Size = new Size(127, 145);
            instructionsImageCell15.StaticContentControl = false;
            instructionsImageCell15.TabIndex = 56;
            instructionsImageCell15.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell16
            // 
            instructionsImageCell16.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell16.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell16.IdentifierForControl = "LabImageCell";
            instructionsImageCell16.LocalizedCoordsLanguage = "";
            instructionsImageCell16.Location = new System.Drawing.Point(8, 557);
            instructionsImageCell16.Name = "instructionsImageCell16";
            instructionsImageCell16.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell16.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell16.Size = new Size(127, 145);
            instructionsImageCell16.StaticContentControl = false;
            instructionsImageCell16.TabIndex = 57;
            instructionsImageCell16.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell17
            // 
            instructionsImageCell17.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell17.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell17.IdentifierForControl = "LabImageCell";
            instructionsImageCell17.LocalizedCoordsLanguage = "";
            instructionsImageCell17.Location = new System.Drawing.Point(138, 558);
            instructionsImageCell17.Name = "instructionsImageCell17";
            instructionsImageCell17.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell17.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell17.Size = new Size(127, 145);
            instructionsImageCell17.StaticContentControl = false;
            instructionsImageCell17.TabIndex = 58;
            instructionsImageCell17.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell18
            // 
            instructionsImageCell18.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell18.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell18.IdentifierForControl = "LabImageCell";
            instructionsImageCell18.LocalizedCoordsLanguage = "";
            instructionsImageCell18.Location = new System.Drawing.Point(268, 558);
            instructionsImageCell18.Name = "instructionsImageCell18";
            instructionsImageCell18.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell18.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell18.Size = new Size(127, 145);
            instructionsImageCell18.StaticContentControl = false;
            instructionsImageCell18.TabIndex = 59;
            instructionsImageCell18.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell19
            // 
            instructionsImageCell19.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell19.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell19.IdentifierForControl = "LabImageCell";
            instructionsImageCell19.LocalizedCoordsLanguage = "";
            instructionsImageCell19.Location = new System.Drawing.Point(398, 558);
            instructionsImageCell19.Name = "instructionsImageCell19";
            instructionsImageCell19.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell19.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell19.Size = new Size(127, 145);
            instructionsImageCell19.StaticContentControl = false;
            instructionsImageCell19.TabIndex = 60;
            instructionsImageCell19.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // instructionsImageCell20
            // 
            instructionsImageCell20.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell20.DeselectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell20.IdentifierForControl = "LabImageCell";
            instructionsImageCell20.LocalizedCoordsLanguage = "";
            instructionsImageCell20.Location = new System.Drawing.Point(528, 558);
            instructionsImageCell20.Name = "instructionsImageCell20";
            instructionsImageCell20.SelectedAndAcceptedBackgroundDatabaseKey = null;
            instructionsImageCell20.SelectedAndRejectedBackgroundDatabaseKey = null;
            instructionsImageCell20.Size = new Size(127, 145);
            instructionsImageCell20.StaticContentControl = false;
            instructionsImageCell20.TabIndex = 61;
            instructionsImageCell20.ImageCellTouched += new EventHandler(instructionsImageCell_Click);
            // 
            // lblClearError
            // 
            lblClearError.DatabaseKey = "FormScanManyPrints.ClearError";
            lblClearError.Font = new Font("Arial", 10F);
            lblClearError.FontCategory = TextCategory.FormInstructional;
            lblClearError.ForeColor = System.Drawing.Color.Black;
            lblClearError.IdentifierForControl = null;
            lblClearError.Location = new System.Drawing.Point(891, 455);
            lblClearError.Name = "lblClearError";
            lblClearError.OverlappedPeers = null;
            lblClearError.Size = new System.Drawing.Size(110, 54);
            lblClearError.StaticContentControl = true;
            lblClearError.TabIndex = 63;
            lblClearError.Text = "Cancel Scan";
            lblClearError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblClearError.TextAlignLocked = false;
            lblClearError.TextColorKey = null;
            lblClearError.TextDatabaseKey = "FormScanManyPrints.ClearError";
            lblClearError.TextFontCategory = TextCategory.FormInstructional;
            lblClearError.TextMargin = 0;
            lblClearError.TextOpacity = 255;
            lblClearError.TextTrimming = System.Drawing.StringTrimming.Word;
            lblClearError.TextUseParentText = true;
            lblClearError.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ClearErrorButton
            // 
            ClearErrorButton.DatabaseKey = "FormScanManyPrints.ClearError";
            ClearErrorButton.FontCategory = TextCategory.ErrorVerify;
            ClearErrorButton.Hilighted = false;
            ClearErrorButton.IdentifierForControl = null;
            ClearErrorButton.Location = new System.Drawing.Point(918, 399);
            ClearErrorButton.Name = "ClearErrorButton";
            ClearErrorButton.OverlappedPeers = null;
            ClearErrorButton.Size = new System.Drawing.Size(56, 56);
            ClearErrorButton.StaticContentControl = true;
            ClearErrorButton.TabIndex = 62;
            ClearErrorButton.Text = null;
            ClearErrorButton.TextAlignLocked = false;
            ClearErrorButton.TextColorKey = null;
            ClearErrorButton.TextDatabaseKey = null;
            ClearErrorButton.TextFontCategory = TextCategory.ErrorVerify;
            ClearErrorButton.TextMargin = 0;
            ClearErrorButton.TextOpacity = 255;
            ClearErrorButton.TextTrimming = System.Drawing.StringTrimming.Word;
            ClearErrorButton.TextUseParentText = false;
            ClearErrorButton.Trimming = System.Drawing.StringTrimming.Word;
            ClearErrorButton.Click += new EventHandler(ClearErrorButton_Click);
            // 
            // buttonPageLeft
            // 
            buttonPageLeft.DatabaseKey = "FormPreview.PageLeft";
            buttonPageLeft.FontCategory = TextCategory.ErrorVerify;
            buttonPageLeft.Hilighted = false;
            buttonPageLeft.IdentifierForControl = null;
            buttonPageLeft.Location = new System.Drawing.Point(11, 702);
            buttonPageLeft.Name = "buttonPageLeft";
            buttonPageLeft.OverlappedPeers = null;
            buttonPageLeft.Size = new System.Drawing.Size(51, 41);
            buttonPageLeft.StaticContentControl = true;
            buttonPageLeft.TabIndex = 64;
            buttonPageLeft.Text = null;
            buttonPageLeft.TextAlignLocked = false;
            buttonPageLeft.TextColorKey = null;
            buttonPageLeft.TextDatabaseKey = null;
            buttonPageLeft.TextFontCategory = TextCategory.ErrorVerify;
            buttonPageLeft.TextMargin = 0;
            buttonPageLeft.TextOpacity = 255;
            buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            buttonPageLeft.TextUseParentText = false;
            buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            buttonPageLeft.Click += new EventHandler(buttonPageLeft_Click);
            // 
            // buttonPageRight
            // 
            buttonPageRight.DatabaseKey = "FormPreview.PageRight";
            buttonPageRight.FontCategory = TextCategory.ErrorVerify;
            buttonPageRight.Hilighted = false;
            buttonPageRight.IdentifierForControl = null;
            buttonPageRight.Location = new System.Drawing.Point(608, 702);
            buttonPageRight.Name = "buttonPageRight";
            buttonPageRight.OverlappedPeers = null;
            buttonPageRight.Size = new System.Drawing.Size(51, 41);
            buttonPageRight.StaticContentControl = true;
            buttonPageRight.TabIndex = 65;
            buttonPageRight.Text = null;
            buttonPageRight.TextAlignLocked = false;
            buttonPageRight.TextColorKey = null;
            buttonPageRight.TextDatabaseKey = null;
            buttonPageRight.TextFontCategory = TextCategory.ErrorVerify;
            buttonPageRight.TextMargin = 0;
            buttonPageRight.TextOpacity = 255;
            buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            buttonPageRight.TextUseParentText = false;
            buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            buttonPageRight.Click += new EventHandler(buttonPageRight_Click);
            // 
            // scrbarPaging
            // 
            scrbarPaging.BackColor = System.Drawing.Color.White;
            scrbarPaging.BarKey = "FormPreview.TrackbarBackground";
            scrbarPaging.DrawBarToWidth = true;
            scrbarPaging.KnobKey = "FormPreview.TrackbarKnob";
            scrbarPaging.LocalizedCoordsLanguage = "";
            scrbarPaging.Location = new System.Drawing.Point(53, 707);
            scrbarPaging.Maximum = 100;
            scrbarPaging.Minimum = 0;
            scrbarPaging.Name = "scrbarPaging";
            scrbarPaging.OverlappedPeers = null;
            scrbarPaging.PositionTextBackgroundVisible = true;
            scrbarPaging.PositionTextBorderVisible = true;
            scrbarPaging.Size = new System.Drawing.Size(562, 31);
            scrbarPaging.TabIndex = 66;
            scrbarPaging.Value = 0;
            scrbarPaging.ValueModified += new EventHandler(scrbarPaging_ValueModified);
            // 
            // FormScanManyPrints
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.buttonPageLeft);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.scrbarPaging);
            this.Controls.Add(this.instructionsImageCell20);
            this.Controls.Add(this.instructionsImageCell19);
            this.Controls.Add(this.instructionsImageCell18);
            this.Controls.Add(this.instructionsImageCell17);
            this.Controls.Add(this.instructionsImageCell16);
            this.Controls.Add(this.instructionsImageCell15);
            this.Controls.Add(this.instructionsImageCell14);
            this.Controls.Add(this.instructionsImageCell13);
            this.Controls.Add(this.instructionsImageCell12);
            this.Controls.Add(this.instructionsImageCell11);
            this.Controls.Add(this.instructionsImageCell10);
            this.Controls.Add(this.instructionsImageCell9);
            this.Controls.Add(this.instructionsImageCell8);
            this.Controls.Add(this.instructionsImageCell7);
            this.Controls.Add(this.instructionsImageCell6);
            this.Controls.Add(this.instructionsImageCell5);
            this.Controls.Add(this.instructionsImageCell4);
            this.Controls.Add(this.instructionsImageCell3);
            this.Controls.Add(this.instructionsImageCell2);
            this.Controls.Add(this.instructionsImageCell1);
            this.Controls.Add(this.lblClearError);
            this.Controls.Add(this.ClearErrorButton);
            this.Controls.Add(this._largeImaViewer);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FormScanManyPrints";
            this.Controls.SetChildIndex(this.PauseFilmButton, 0);
            this.Controls.SetChildIndex(this.RetryOrderButton, 0);
            this.Controls.SetChildIndex(this.lblNumScanned, 0);
            this.Controls.SetChildIndex(this.txtTotalAccepted, 0);
            this.Controls.SetChildIndex(this.lblNumAccepted, 0);
            this.Controls.SetChildIndex(this.ReverseFilmButton, 0);
            this.Controls.SetChildIndex(this.ForwardFilmButton, 0);
            this.Controls.SetChildIndex(this.lblAdvanceFilm, 0);
            this.Controls.SetChildIndex(this.lblReverseFilm, 0);

            this.Controls.SetChildIndex(this._largeImaViewer, 0);
            this.Controls.SetChildIndex(this.ClearErrorButton, 0);
            this.Controls.SetChildIndex(this.lblClearError, 0);

            this.Controls.SetChildIndex(this.instructionsImageCell1, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell2, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell3, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell4, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell5, 0);
            
            this.Controls.SetChildIndex(this.instructionsImageCell6, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell7, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell8, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell9, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell10, 0);

            this.Controls.SetChildIndex(this.instructionsImageCell11, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell12, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell13, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell14, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell15, 0);

            this.Controls.SetChildIndex(this.instructionsImageCell16, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell17, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell18, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell19, 0);
            this.Controls.SetChildIndex(this.instructionsImageCell20, 0);

            this.Controls.SetChildIndex(this.scrbarPaging, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);

            this.ResumeLayout(false);
        }
        #endregion

    }
}
