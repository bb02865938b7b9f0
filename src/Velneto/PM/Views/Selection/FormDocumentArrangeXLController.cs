/*
 * Drives the document-arrange view of the kiosk: it builds a list of product items from the
 * session's input sources or from a list left in State, renders thumbnails for it, and applies the
 * view's reorder, rotate and delete requests to that list and to a parallel thumbnail cache.
 * ShouldShowView fills the list, and EnteringForm restores cached thumbnails and, in archive mode,
 * starts a background estimate of how many pages fit on a CD. Thumbnails arrive asynchronously
 * through the render queue and the ThumbnailReady event, tagged with their index by
 * MyRenderRequest. HandleAction writes the selected items and thumbnails back to State, then
 * either navigates onward or, for scanned archive work, builds a PDF in the background and raises
 * dialog events that lead to ScanNewDocument or NavigateArchive.
 */
namespace Velneto.PM.Views.Selection
{
    using static FormDocumentArrangeXL;
    using Velneto.MITETEC.Helpers;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.Views.Preview;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;

    public class FormDocumentArrangeXLController : KioskFormController, IController
    {
        /// <summary>
        /// This is the default page limit, and also the fallback used when the CD estimate yields
        /// zero.
        /// </summary>
        private const int MAX_NUMBER_PAGES_CD = 100;
        /// <summary>
        /// This caps how many of the largest matching files GetMaxNumberPagesForCD renders for its
        /// size estimate.
        /// </summary>
        private const int MAX_PAGES_PER_CD_SAMPLE_SIZE = 3;

        #region Fields
        private LoggingHelper _logger;
        private List<IProductItem> _productItemList;        // local copy of product items
        private List<IProductItem> _productItemListCache;   // skip scan page step to "keep the product items as is" if none have been added to product items collection
        /// <summary>
        /// The thumbnail cache is indexed in parallel with _productItemList: DeleteDocumentPage
        /// removes the same index from both, and HandleAction copies selected entries by index.
        /// </summary>
        private ArrayList _cachedImages;
        /// <summary>
        /// _cdBackgroundWorker runs the CD estimate and _backgroundWorker runs PDF page retrieval;
        /// each is non-null only from its start until its completion handler runs, which is what
        /// BackgroundWorkerRunning reports.
        /// </summary>
        private BackgroundWorker _cdBackgroundWorker;
        private BackgroundWorker _backgroundWorker;
        private Hashtable _sessionState;
        private PdfManager _pdfManager;
        private int _maxNumberOfPagesForCD = MAX_NUMBER_PAGES_CD; 
        private int _currentPage;
        private int _totalScanned;
        /// <summary>
        /// NavigateArchive sets this flag, and once it is true HandleAction no longer starts PDF
        /// creation.
        /// </summary>
        private bool _scanNewDocumentDialogDismissed;
        /// <summary>
        /// EnteringForm sets this flag when it restores the cached list, and ScanNewDocument clears
        /// it; while it is true, HandleAction neither rewrites the selection into State nor creates
        /// a PDF.
        /// </summary>
        private bool skipPdfCreation;
        #endregion

        #region Ctor
        public FormDocumentArrangeXLController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormDocumentArrangeXLController");
        }
        #endregion

        #region Events
        public event EventHandler LeavingForm;
        public event EventHandler MaxPagesPerCDCalculated;
        #endregion

        #region KioskFormController overrides
        public virtual void EnteringForm()
        {
            // Entering without the done flag while a cache exists restores the list saved by
            // ScanNewDocument and skips PDF creation for it.
            if (!State.Contains("scan_new_document_done") && _productItemListCache != null)
            {
                _productItemList = _productItemListCache;
                _productItemListCache = null;
                skipPdfCreation = true;
            }

            // Thumbnails saved by HandleAction are reused unless a new scan has finished;
            // otherwise an empty cache is sized from TotalAvailableDocuments, which reads
            // _productItemList.Count, so the list must already be assigned here.
            if (State.Contains("cached-document-thumbnails") && !State.Contains("scan_new_document_done"))
            {
                _cachedImages = State["cached-document-thumbnails"] as ArrayList;
            }
            else
            {
                _cachedImages = new ArrayList(this.TotalAvailableDocuments);
            }

            if (IsArchiveMode && (_productItemList.Count > 0))
            {
                // Removing the done flag means the next entry again treats the scan step as not
                // completed.
                if (State.Contains("scan_new_document_done"))
                {
                    State.Remove("scan_new_document_done");
                }

                //get max number of pages for largest document
                _cdBackgroundWorker = new BackgroundWorker();
                _cdBackgroundWorker.WorkerReportsProgress = false;
                _cdBackgroundWorker.WorkerSupportsCancellation = false;
                // The estimate runs on the worker thread, and its completion handler unhooks both
                // handlers, disposes the worker and raises MaxPagesPerCDCalculated.
                _cdBackgroundWorker.DoWork += new DoWorkEventHandler(GetMaxNumberPagesForCD);
                _cdBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetMaxNumberPagesForCDCompleted);
                _cdBackgroundWorker.RunWorkerAsync();
            }
        }

        public virtual ViewChange ShouldShowView()
        {
            // The item list is rebuilt every time the view is asked whether to show; the method
            // then returns a default ViewChange.
            this.InitializeItems();
            return new ViewChange();
        }

        private PdfManager PdfManager
        {
            get
            {
                // The manager is created on first use and kept, so the -= in
                // PagesRetrievalCompleted matches the delegate added in CreatePDF, because both
                // bind GetPages on this same instance.
                if (_pdfManager == null)
                {
                    _pdfManager = new PdfManager();
                }

                return _pdfManager;
            }
        }
        #endregion

        #region IController methods
        public void AllThumbnailsReady(ArrayList thumbs)
        {
            // The cache is replaced with the view's own list reference.
            _cachedImages = thumbs;
        }

        /// <summary>
        /// Queues a render request to render this item's thumbnail image
        /// </summary>
        /// <param name="index">index in items collection</param>
        /// <param name="maxDimension">longest side of rendering</param>
        public virtual void NeedThumbnailImage(int index, int maxDimension)
        {
            try
            {
                // The request carries the application name, which CancelRenderRequests uses to
                // drop pending work, and the item index, which ThumbnailRenderDone passes back
                // through ThumbnailReady.
                MyRenderRequest req = new MyRenderRequest(State["application-name"].ToString(), _productItemList[index].RenderProductItem(),
                                new RenderRequest.RenderDoneHandler(this.ThumbnailRenderDone), (uint)maxDimension);
                req.InputRes = ImageSize.Preview;
                req.Index = index;
                RenderThread.Queue.Add(req);
            }
            catch
            {
                // Any failure while building or queuing the request, such as an index outside the
                // list, is reported at once as a null thumbnail for that index.
                RaiseThumbnailReady(index, null);
            }
        }

        /// <summary>
        /// Relocate the page image at the given cellIndex
        /// </summary>
        /// <param name="oldIndex">index in items collection</param>
        /// <param name="newIndex">index of drop location</param>
        public void RelocateDocumentImage(int oldIndex, int newIndex)
        {
            try
            {
                // newIndex applies to the list after removal: with [A,B,C,D], moving 0 to 2
                // removes A to give [B,C,D], then inserts it at 2 to give [B,C,A,D]. Out-of-range
                // indices throw and are only logged.
                IProductItem item = _productItemList[oldIndex];
                _productItemList.RemoveAt(oldIndex);
                _productItemList.Insert(newIndex, item);
            }
            catch (Exception e)
            {
                _logger.LogErr("Error relocating page: " + e.ToString());
            }
        }

        /// <summary>
        /// Initiates rotating the page, and generates an updated thumbnail
        /// </summary>
        /// <param name="index">index in item collection being rotated</param>
        public void RotateDocumentPage(int index, int maxDimension)
        {
            try
            {
                // The rotation is applied to the item itself through MIKE.RotateItem, and its
                // thumbnail is then re-rendered synchronously at maxDimension.
                MIKE.RotateItem(_productItemList[index], 90, true);
                Image thumbnail = GetThumbnailSync(index, maxDimension);   // synchronously render thumbnail
                CachedImageInfo cellinfo = (this._cachedImages[index] as CachedImageInfo);
                // Only a cell that already holds an image gets the new thumbnail, after the old
                // image is disposed.
                if (cellinfo.renderedImage != null)
                {
                    cellinfo.renderedImage.Dispose();
                    cellinfo.renderedImage = null;
                    cellinfo.renderedImage = thumbnail;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error rotating page: " + e.ToString());
            }
        }

        public void DeleteDocumentPage(int cellIndex)
        {
            try
            {
                // The cached image is disposed, then the same index is removed from the cache and
                // from the item list so the two stay aligned; an index outside the lists throws
                // and is logged.
                CachedImageInfo cellinfo = (this._cachedImages[cellIndex] as CachedImageInfo);
                if (cellinfo.renderedImage != null)
                {
                    cellinfo.renderedImage.Dispose();
                    cellinfo.renderedImage = null;
                }
                this._cachedImages.RemoveAt(cellIndex);
                this._productItemList.RemoveAt(cellIndex);
            }
            catch (Exception e)
            {
                _logger.LogErr("Error deleting page: " + e.ToString());
            }
        }

        public int NumberOfThumbnails
        {
            get
            {
                // Unlike TotalAvailableDocuments, this returns 0 before the list has been
                // assigned.
                if (_productItemList == null)
                {
                    return 0;
                }
                return _productItemList.Count;
            }
        }

        public List<bool> Selections { get; set; }
        public bool BatchCaptureMode { get; set; }
        public bool InstructionsDisplayed { get; set; }

        public void PageChanged(int newPageNumber)
        {
            _currentPage = newPageNumber;
        }

        public ArrayList CachedImageList { get { return _cachedImages; } }

        public string GetThumbnailID(int index)
        {
            // Labels are one-based: index 0 gives "1".
            return (index + 1).ToString();
        }

        public bool ShowWarningForThumbnail(int index)
        {
            return false;
        }

        public int TotalAvailableDocuments
        {
            get
            {
                // Reading this before InitializeItems has assigned the list throws a
                // NullReferenceException.
                return _productItemList.Count;
            }
        }

        /// <summary>
        /// This value is specifically for display in the header title
        /// </summary>
        public int TotalScanned
        {
            get
            {
                // InitializeItems sets this to the list count at that moment; later deletions do
                // not change it.
                return _totalScanned;
            }
        }

        public List<IProductItem> Pages
        {
            get { return _productItemList; }
        }

        public bool IsArchiveMode
        {
            get
            {
                return DocumentProductHelper.IsArchiveMode(State);
            }
        }

        public int MaxPagesPerCD
        {
            get
            {
                return _maxNumberOfPagesForCD;
            }
        }
        #endregion

        #region Events for Archive mode
        public event EventHandler ShowScanDialog;
        public event EventHandler ShowWaitDialog;
        public event EventHandler CloseWaitDialog;
        #endregion

        #region Controller Overrides
        public override void HandlePrevious()
        {
            // Pending thumbnail renders for this application are dropped before the state is torn
            // down.
            this.CancelRenderRequests();

            //if coming from preview, then a context image has been set.
            State.Remove("context-image-index");

            //not necessary the first time through, ensures handoff to VM directly from scanner, non-archive app
            if (_productItemList != null)
            {
                // The list may be the same object stored under "current-document-items", so
                // clearing it also empties that entry before the key is removed.
                _productItemList.Clear();
            }
            State.Remove("cached-document-thumbnails");

            if (State.Contains("current-document-items"))
            {
                State.Remove("current-document-items");
            }

            _cachedImages.Clear();
            _cachedImages = null;

            RaiseLeavingForm();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            this.CancelRenderRequests();
            this.RaiseLeavingForm();
            return base.HandleStartOver();
        }

        public override void HandleAction()
        {
            // fromScanner is true when the session-state table holds a non-empty
            // "current-capture-device" value.
            bool fromScanner = !string.IsNullOrEmpty((string)((Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state"))["current-capture-device"]);

            // Selections must hold at least TotalAvailableDocuments entries; selected items are
            // copied in list order, so for example [true,false,true] yields items 0 and 2.
            if(Selections != null && !this.BackgroundWorkerRunning && fromScanner && !skipPdfCreation)
            {
                List<IProductItem> documentitems = new List<IProductItem>();

                for (int ix = 0; ix < this.TotalAvailableDocuments; ++ix)
                {
                    if (Selections[ix])
                    {
                        documentitems.Add(_productItemList[ix]);
                    }
                }
                // old mechanism
                State["current-document-items"] = documentitems;

                // build image list
                if (documentitems.Count > 0)
                {
                    // Thumbnails are gathered with the same selection test, so
                    // "cached-document-thumbnails" lines up index for index with
                    // "current-document-items".
                    ArrayList images = new ArrayList(documentitems.Count);
                    for (int ix = 0; ix < this.TotalAvailableDocuments; ++ix)
                    {
                        if (Selections[ix])
                        {
                            images.Add(this._cachedImages[ix]);
                        }
                    }
                    State["cached-document-thumbnails"] = images;
                }

                if (BatchCaptureMode)
                {
                    State["batch-capture-mode"] = true;
                }

            }
            // Subscribers are told before any navigation or PDF work begins.
            RaiseLeavingForm();

            // Scanned pages in archive mode go through PDF creation first, after which
            // PagesRetrievalCompleted raises ShowScanDialog instead of navigating.
            if (IsArchiveMode && !_scanNewDocumentDialogDismissed && fromScanner && !skipPdfCreation)
            {
                if (ShowWaitDialog != null)
                {
                    ShowWaitDialog(this, System.EventArgs.Empty);
                }
                CreatePDF();
            }
            else
            {
                if (IsArchiveMode)
                {
                    this.Navigate("archive");
                }
                else
                {
                    base.HandleAction();
                }
            }
        }

        public bool BackgroundWorkerRunning
        {
            get
            {
                // This is true while either worker exists, and each completion handler sets its
                // field back to null.
                return (_backgroundWorker != null) ||
                       (_cdBackgroundWorker != null);
            }
        }

        private void CreatePDF()
        {
            _logger.LogInfo("PDF creation start");
            // The State object is passed as the only argument to PdfManager.GetPages on the worker
            // thread.
            ArrayList arguments = new ArrayList();
            arguments.Add(State);
            
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerReportsProgress = false;
            _backgroundWorker.WorkerSupportsCancellation = false;
            _backgroundWorker.DoWork += new DoWorkEventHandler(this.PdfManager.GetPages);
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(PagesRetrievalCompleted);
            _backgroundWorker.RunWorkerAsync(arguments);
        }

        private void PagesRetrievalCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Handlers are detached and the worker released first, so BackgroundWorkerRunning
            // reflects the finished job before any dialog event fires.
            _backgroundWorker.DoWork -= new DoWorkEventHandler(this.PdfManager.GetPages);
            _backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(PagesRetrievalCompleted);
            _backgroundWorker.Dispose();
            _backgroundWorker = null;

            // args.Result is cast to bool, so GetPages must set a boolean Result; the document is
            // pushed to State only when that Result is true.
            if ((bool)args.Result)
            {
                this.PdfManager.PushDocumentToState();
            }

            _logger.LogInfo("PDF creation completed");
            if (CloseWaitDialog != null)
            {
                CloseWaitDialog(this, System.EventArgs.Empty);
            }
            ShowScanDialog(this, EventArgs.Empty);
        }

        public void ScanNewDocument()
        {
            // The current selection is saved so that EnteringForm can restore it if the scan step
            // returns without "scan_new_document_done".
            _productItemListCache = (List<IProductItem>)State["current-document-items"];
            skipPdfCreation = false;

            if (!State.Contains("scan_new_document"))
            {
                State.Add("scan_new_document", true);
            }

            // Removing this key makes the next InitializeItems rebuild the list from input
            // sources.
            if (State.Contains("current-document-items"))
            {
                State.Remove("current-document-items");
            }

            Navigate("scanNewDocument");
        }

        public void NavigateArchive()
        {
            // Marking the dialog as dismissed stops HandleAction from starting PDF creation again.
            _scanNewDocumentDialogDismissed = true;
            Navigate("archive");
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Get the source images and initialize them
        /// </summary>
        protected virtual void InitializeItems()
        {
            _productItemList = new List<IProductItem>();

            if (State.Contains("current-document-items"))
            {
                // The list from State is used by reference, not copied, so reorder and delete
                // operations also change the stored list.
                _productItemList = (List<IProductItem>)State["current-document-items"];
                
            }
            else
            {
        
                try
                {
                    IInputSource[] sources = Mike.GetSources(SessionState["current-input-source-collection"].ToString());

                    if ((sources != null) && (sources.Length > 0))
                    {
                        foreach (IInputSource source in sources)
                        {
                            // In batch mode each source becomes an item unless its ClientData
                            // holds "selectedHint" set to false; null items returned by the helper
                            // are dropped.
                            if (BatchCaptureMode)
                            {
                                bool include = true;
                                if (source.ClientData.ContainsKey("selectedHint"))
                                {
                                    include = (bool)source.ClientData["selectedHint"];
                                }

                                if (include)
                                {
                                    IProductItem item = DocumentProductHelper.CreateProductItem(source, State, Mike);
                                    if (item != null)
                                    {
                                        _productItemList.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                // for CDs - only 1 item should be here
                                IProductItem[] items = source.GetProductItems();
                                // Outside batch mode a source contributes only when it yields
                                // exactly one product item.
                                if ((items != null) && (items.Length == 1))
                                {
                                    _productItemList.Add(items[0]);
                                }
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    _logger.LogErr("Error getting input sources: " + e.ToString());
                    // Any failure while reading sources leaves an empty list.
                    _productItemList = new List<IProductItem>();
                }
            }

            if (_productItemList != null)
            {
                _totalScanned = _productItemList.Count;
            }
        }
       
        /// <summary>
        /// Cancel all requests to render this window
        /// </summary>
        protected virtual void CancelRenderRequests()
        {
            // This deletes queued requests under the application name, which is the name
            // NeedThumbnailImage attaches to each request.
            RenderThread.Queue.Delete(State["application-name"].ToString());
        }

        protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            // Requests of any other type are ignored.
            MyRenderRequest myreq = req as MyRenderRequest;
            if(myreq == null)
            {
                return;
            }
            // The handler unhooks itself so the finished request no longer references this
            // controller.
            myreq.OnRenderDone -= new RenderRequest.RenderDoneHandler(this.ThumbnailRenderDone);

            Image i;
            // Any status other than Done is reported as a null image.
            if (renderInfo.Status == RenderRequest.RenderState.Done)
            {
                i = renderInfo.RenderedImage;
            }
            else
            {
                i = null;
            }
            this.RaiseThumbnailReady(myreq.Index, i);
        }

        /// <summary>
        /// Render thumbnail synchronously, used to update display after rotating a page
        /// </summary>
        /// <param name="index">item index in items collection</param>
        /// <param name="maxDimension">longest side of rendering</param>
        private Image GetThumbnailSync(int index, int maxDimension)
        {
            Image thumbnail = null;

            try
            {
                IProductItem item = _productItemList[index];
                RenderRequest req = new RenderRequest("FormDocumentArrangeXLController", item.RenderProductItem(),
                         null, (uint)maxDimension, ImageSize.Preview); 

                // A failed render returns null, and any image that came back anyway is disposed;
                // exceptions below are also swallowed and return null.
                if (!RenderThread.Queue.AddAndWait(req, out thumbnail))
                {
                    if (thumbnail != null)
                    {
                        thumbnail.Dispose();
                        thumbnail = null;
                    }
                }
            }
            catch { } // ignore 

            return thumbnail;
        }

        /// <summary>
        /// Given a sample set of PDF files (and the PageFile for each), determine the greatest amount of space required for
        /// a PageFile and use that to calculate the total number of these that can fit on a CD (after accounting for the Session data.
        /// We look at a sample so as to not penalize speed of calculation for all pages when only a couple might have a far greater size.
        /// </summary>
        protected virtual void GetMaxNumberPagesForCD(object sender, DoWorkEventArgs args)
        {
            try
            {
                // At least one item is required, and EnteringForm only starts this worker when the
                // list is non-empty.
                IProductItem firstItem = _productItemList[0];

                // sample a few
                int sampleSize = Math.Min(MAX_PAGES_PER_CD_SAMPLE_SIZE, _productItemList.Count);

                // The directory of the first item's file (copied name, else original) is scanned;
                // a name without a backslash makes LastIndexOf return -1, so Substring throws and
                // the fallback below applies.
                string filename = firstItem.InputSource.Source.CopiedFileName;
                if (String.IsNullOrEmpty(filename))
                {
                    filename = firstItem.InputSource.Source.OriginalFileName;
                }

                int lastIndex = filename.LastIndexOf('\\');
                DirectoryInfo info = new DirectoryInfo(filename.Substring(0, lastIndex));

                FileInfo[] fileInfo = info.GetFiles();
                if (fileInfo != null)
                {
                    // get pictureCD resolution - to determine the size of the stored rendered page
                    int pageFileJpegCompression = DocumentProductHelper.GetPageFileJpegCompression(State);

                    // Files are visited largest first, and only those matching an item's copied or
                    // original full name count toward the sample, so at most sampleSize pages are
                    // rendered.
                    List<FileInfo> files = fileInfo.OrderByDescending(f => f.Length).ToList();

                    int count = 0;
                    long largestPageFileSize = 0;
                    foreach (FileInfo file in files)
                    {
                        //are we still looking at the original file name or has the name been updated?
                        IProductItem productItem = _productItemList.Where(p => p.InputSource.Source.CopiedFileName == file.FullName || p.InputSource.Source.OriginalFileName == file.FullName).FirstOrDefault();
                        if (productItem != null)
                        {
                            count++;

                            //render the pageFile
                            string pageFile;
                            // Each sampled page is rendered at the configured JPEG compression to
                            // measure its size, then the rendered file is deleted; a failed delete
                            // is only logged.
                            if (DocumentProductHelper.GetRenderedPageFile(productItem, pageFileJpegCompression, out pageFile))
                            {
                                FileInfo pageFileInfo = new FileInfo(pageFile);
                                if (pageFileInfo.Length > largestPageFileSize)
                                {
                                    largestPageFileSize = pageFileInfo.Length;
                                }
                                try
                                {
                                    // clean up
                                    pageFileInfo.Delete();
                                }
                                catch (Exception e)
                                {
                                    _logger.LogErr("GetMaxNumberOfPagesForCD: exception during cleanup of largest rendered file with name {0}, exception = {1}", pageFile, e);
                                }
                            }

                            if (count == sampleSize)
                            {
                                // we've got all of the samples we need
                                break;
                            }
                        }
                    }

                    // The number of pages that fit is floored, then rounded down to a multiple of
                    // ten. If PictureCDBytesAvailable were 700,000,000 and the largest page
                    // 3,000,000 bytes, 233.33 floors to 233, then 23.3 floors to 23, giving 230.
                    // If no page was rendered, the result is 0.
                    int estimatedMaxPages = largestPageFileSize > 0 ? (int)(Math.Floor((int)Math.Floor((double)DocumentProductHelper.PictureCDBytesAvailable / (double)largestPageFileSize) / 10d) * 10d) : 0;
                    _maxNumberOfPagesForCD = estimatedMaxPages;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error getting estimated maximum number of pages per CD: " + e.ToString());
            }

            // A zero estimate falls back to MAX_NUMBER_PAGES_CD; after an exception the previous
            // value is kept.
            if (_maxNumberOfPagesForCD == 0)
            {
                _maxNumberOfPagesForCD = MAX_NUMBER_PAGES_CD;
            }
        }

        private void GetMaxNumberPagesForCDCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Releasing the worker first means BackgroundWorkerRunning no longer counts it when
            // subscribers react to MaxPagesPerCDCalculated.
            _cdBackgroundWorker.DoWork -= new DoWorkEventHandler(GetMaxNumberPagesForCD);
            _cdBackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(GetMaxNumberPagesForCDCompleted);
            _cdBackgroundWorker.Dispose();
            _cdBackgroundWorker = null;

            if (this.MaxPagesPerCDCalculated != null)
            {
                MaxPagesPerCDCalculated(this, System.EventArgs.Empty);
            }
        }

        //event declaration for informing subscribers of page/thumbnail updates
        public event ThumbNailReadyHandler ThumbnailReady;

        /// <summary>
        /// Raise ThumbnailReady event for the index specified
        /// </summary>
        /// <param name="index">index of thumbnail in _productItemList</param>
        /// <param name="img">rendered image to be passed in event (could be null)</param>
        protected virtual void RaiseThumbnailReady(int index, Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }
        
        /// <summary>
        /// signal that we're leaving form either by cancel/previous/doneButton
        /// call this function before queueing new thumbnail render requests
        /// </summary>
        protected virtual void RaiseLeavingForm()
        {
            if (this.LeavingForm != null)
            {
                // The event passes null rather than EventArgs.Empty, so handlers must not
                // dereference the args.
                this.LeavingForm(this, null);
            }
        }

        private MIKE Mike
        {
            get
            {
                // MIKE is looked up from the task session on every access, unlike SessionState.
                return SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
            }
        }

        private Hashtable SessionState
        {
            get
            {
                // The session-state table is fetched once and then reused for the controller's
                // lifetime.
                if (_sessionState == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _sessionState = (Hashtable)session.GetBusinessObject("session-state");
                }

                return _sessionState;
            }
        }
        #endregion

    // Extension of RenderRequest to add index of the item being rendered
    // (nested here: FormBatchCustomSelect2Controller declares its own MyRenderRequest in this namespace)
    internal class MyRenderRequest : RenderRequest
    {
        /// <summary>
        /// NeedThumbnailImage sets this index after construction; it travels with the request so
        /// the completion handler knows which cell the image belongs to.
        /// </summary>
        int _index;
        public MyRenderRequest(string appName, Velneto.RetailPlatform.Input.IRenderable renderable, RenderDoneHandler doneHandler, uint maxSize)
            : base(appName, renderable, doneHandler, maxSize)
        {
        }

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
    }
    }
}
