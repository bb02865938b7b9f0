/*
 * Controller for the web-app file selection grid. It builds or restores the shared item batch in
 * session State, tracks which thumbnails the user has picked, and on Next turns those picks into
 * the file list the next view reads. A quantity of one or more adds the item's source to
 * selectedFiles, and IPR sources are wrapped so their high-resolution download starts in the
 * background. A quantity of zero removes the entry. Before any view change the list is stored in
 * State under WebApp_FileList so that EnteringForm can restore it. Pricing, enlargements,
 * resolution warnings and video frame extraction are switched off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Views.FileSelect;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Common;
using Velneto.RetailPlatform.Gui.WPF;
using System.Drawing;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using File = Velneto.PM.Views.FileSelect.File;
using System.ComponentModel;

namespace Velneto.PM.Views.Preview
{
    public class FormWebAppFileSelectController : FormBatchSelectTN6Controller
    {
        /// <summary>
        /// The batch of product items shown in the grid. It is shared with other views through
        /// State under itembatch-information, and HandlePrevious sets it back to null.
        /// </summary>
        protected ItemBatchInformation _currentItemBatch;
        protected IProductInstance _USBProductInstance;
        protected MIKE _mike;
        /// <summary>
        /// The current picks, in the order they were selected. IPR sources are stored as
        /// SelectableIPRFile wrappers; every other pick is stored as its raw source object.
        /// </summary>
        private List<object> selectedFiles;
        /// <summary>
        /// Rebuilt from selectedFiles on each PackageSelectedFiles call. It holds IPR sources and
        /// FileSelect File objects, and HandleAction(int) writes it into State.
        /// </summary>
        private List<object> finalizedSelectedFiles;
        /// <summary>
        /// Created lazily by HandleAction(int) and disposed, then set to null, before that method
        /// navigates.
        /// </summary>
        protected PleaseWaitDialogXL _pleaseWaitBox;

        /// <summary>
        /// Pairs an IPR source with the grid index where it was picked. Constructing one
        /// immediately starts a background high-resolution download of that source.
        /// </summary>
        public class SelectableIPRFile
        {
            public IPRImageSource selectableIPRSource;
            /// <summary>
            /// Set to true by the completion handler once the worker finishes. BackgroundWorker
            /// raises the completion event even when DoWork throws, so the flag does not by itself
            /// show that the download succeeded.
            /// </summary>
            public bool downloaded = false;
            /// <summary>
            /// The grid index that SetThumbnailQuantity matches against to find and remove this
            /// wrapper when the quantity drops to zero.
            /// </summary>
            public int fileIndex = 0;
            public BackgroundWorker worker = new BackgroundWorker();

            public SelectableIPRFile(IPRImageSource mySource, int UID)
            {
                selectableIPRSource = mySource;
                fileIndex = UID;
                InitializeBackgroundWorker();
                // Both handlers are attached before RunWorkerAsync starts the worker.
                worker.RunWorkerAsync();
            }

            private void InitializeBackgroundWorker()
            {
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            }

            private void worker_DoWork(object sender, DoWorkEventArgs e)
            {
                selectableIPRSource.ForceHighResDownload();
            }

            private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                downloaded = true;
            }
        }

        #region Construction and destruction
        public FormWebAppFileSelectController(Navigator navigator)
            : base(navigator)
        {
            // The MIKE business object is read from the session of the current task.
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKEObjects.MIKE;
            // Starts as an empty list. EnteringForm replaces it with the list stored in State when
            // one exists.
            selectedFiles = new List<object>();
        }
        #endregion

        #region KioskPageController overrides

        //Handles forward navigation.
        public override void EnteringForm()
        {
            // Drops any thumbnail cache table left in State from an earlier visit.
            if (State.Contains("thumbnail-cache-table"))
            {
                State.Remove("thumbnail-cache-table");
            }

            // First entry: the batch is built from State and published for the other views, and
            // any remembered cell index is discarded.
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                _logger.LogInfo("ItemBatchInformation contains " + _currentItemBatch.Count + " items.");
                State["itembatch-information"] = _currentItemBatch;
                State.Remove("context-image-index");
            }
            else
            {
                // Returning entry: the published batch is reused and reconciled with what the edit
                // and crop views left in State.
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

                if (State["context-batch-info"] != null)
                {
                    // We exited BatchEdit to perform a crop
                    ItemBatchInformation croppedItemBatch = State["context-batch-info"] as ItemBatchInformation;
                    if (croppedItemBatch != null)
                    {
                        // Only the first product of the cropped batch is looked up. If that
                        // product is in the current batch, its cached thumbnail is flushed so the
                        // grid redraws it with the crop applied.
                        IProductItem product = croppedItemBatch.GetProductItem(0, 0);

                        // Flush the thumbnail for the selected batch image
                        int batchInfoImageIndex = _currentItemBatch.FindItemIndex(product);
                        if (batchInfoImageIndex != -1)
                        {
                            ThumbnailCache.FlushImage(batchInfoImageIndex);
                        }
                    }
                    // The key is removed even when it did not hold an ItemBatchInformation, so a
                    // later entry does not act on it again.
                    State.Remove("context-batch-info");
                }
                if (State["context-itembatch-info"] != null)
                {
                    // We're exiting BatchEdit
                    int batchInfoImageIndex = (int)State["context-image-index"];
                    ItemBatchInformation developedItemBatch = State["context-itembatch-info"] as ItemBatchInformation;

                    List<IProductItem> newItems = new List<IProductItem>();
                    //Keep track of where the first new cell will show up on TN9.
                    int newCellRow = 0;
                    // Products already in the batch have their thumbnails flushed so edits show
                    // up. Products the batch doesn't know are collected and inserted afterwards.
                    for (int i = 0; i < developedItemBatch.NumberOfProducts; ++i)
                    {
                        IProductItem devProd = developedItemBatch[i];

                        // Find out if this is a new product
                        int batchIndex = _currentItemBatch.FindItemIndex(devProd);
                        if (batchIndex == -1)
                        {
                            newItems.Add(devProd);
                        }
                        else
                        {
                            // Example: a match at batch index 14 gives 4, and any match below
                            // index 10 gives 0. The last match in the loop wins.
                            newCellRow = Math.Max(batchIndex - 10, 0);
                            // Flush any affected thumbnails:
                            ThumbnailCache.FlushImage(batchIndex);
                        }
                    }
                    // The new items are inserted at the index the user left the grid from.
                    _currentItemBatch.InsertNewProductItems(newItems, batchInfoImageIndex);
                    //Sort newly added items by index so the cache insert function works properly.
                    ArrayList sortArray = new ArrayList(newItems.Count);
                    for (int i = 0; i < newItems.Count; i++)
                    {
                        // Positions are looked up after insertion, so they are the items' final
                        // indices in the batch.
                        sortArray.Add(_currentItemBatch.FindItemIndex(newItems[i]));
                    }
                    sortArray.Sort();
                    // A cache slot is added for each new position in ascending order. For example,
                    // items found at 7, 5 and 6 are inserted as 5, 6, 7.
                    for (int i = 0; i < sortArray.Count; i++)
                    {
                        InsertCacheImage((int)sortArray[i]);
                    }
                    IProductItem selectedProdItem = developedItemBatch[developedItemBatch.SelectedIndex];
                    // The edit batch's selected product decides which cell the grid returns to.
                    batchInfoImageIndex = _currentItemBatch.FindItemIndex(selectedProdItem);

                    // When anything was inserted, the stored index moves one past the selected
                    // product's position. For example, a selected item at 4 with two insertions
                    // stores 5.
                    if (sortArray.Count > 0) batchInfoImageIndex++;

                    State["context-image-index"] = batchInfoImageIndex;
                    State.Remove("context-itembatch-info");
                }
            }

            if (State.Contains("WebApp_FileList"))
            {
                // Restores the picks made before the user left for another view. The list object
                // from State is used directly, so later changes affect that same list.
                selectedFiles = State["WebApp_FileList"] as List<object>;
            }
            //Make sure the resolution warnings aren't displayed
            _showResolutionWarning = false;
        }

        public override bool ShowWarningForThumbnail(int index)
        {
            // Thumbnail warnings, quick enlargement, favourite enlargements and enlargements in
            // general are all turned off for web-app selection.
            return false;
        }

        public override bool ShowQuickEnlargementButton()
        {
            return false;
        }

        public override int FavoriteEnlargementCount
        {
            get { return 0; }
        }

        public override bool EnlargementsEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the batch's filename for the item. It returns an empty string instead when the
        /// UI settings hide filenames for that source type or when any of the lookups throws; the
        /// exception is logged as a warning.
        /// </summary>
        public override string GetThumbnailFilename(int index)
        {
            string filename;

            filename = filename = "";

            try
            {
                filename = _currentItemBatch.GetItemFilename(index);

                IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
                string sourceName = prodItem.InputSource.Source.ToString();

                if (!_uiSettingsHelper.ShowFilenameUIForSource(sourceName))
                {
                    filename = "";
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogWarn("Exception in GetThumbnailFilename, exception = " + ex.ToString());
            }
            return filename;
        }

        public override int GetThumbnailQuantity(int index)
        {
            return _currentItemBatch.GetProductQuantity(index);
        }

        public override void SetThumbnailQuantity(int index, int quantity)
        {
            // An unchanged quantity returns at once, so setting the same value again adds no extra
            // entry to selectedFiles and sends no upsell notice.
            int oldHopperQuantity = _currentItemBatch.GetProductQuantity(index);
            if (oldHopperQuantity == quantity)
            {
                return;
            }

            _currentItemBatch.SetProductQuantity(index, quantity);
            // Upsell tracking is told about every actual change in quantity before selectedFiles
            // is updated.
            ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
            IProductItem prodItem = _currentItemBatch[index];

            IPRImageSource mySource = prodItem.InputSource.Source as IPRImageSource;
            // Any quantity of one or more counts as selected. For example, going from 0 to 1 adds
            // one entry and going back to 0 removes it.
            if (quantity >= 1)
            {
                if (mySource != null)
                {
                    // Constructing the wrapper starts its background high-resolution download
                    // straight away, before the user presses Next.
                    SelectableIPRFile IPRSelectableFile = new SelectableIPRFile(mySource, index);
                    selectedFiles.Add(IPRSelectableFile);
                }
                else
                {
                    selectedFiles.Add(prodItem.InputSource.Source);
                }
            }
            else
            {
                if (mySource != null)
                {
                    // Removes the first wrapper whose fileIndex equals this grid index. If no
                    // wrapper matches, Find returns null and that null is passed to Remove.
                    selectedFiles.Remove(selectedFiles.Find(delegate(object myFile)
                    {
                        SelectableIPRFile selectableFile = myFile as SelectableIPRFile;
                        return (selectableFile != null && selectableFile.fileIndex.Equals(index));
                    }));
                }
                else
                {
                    // Non-IPR sources are removed by object equality against the source stored
                    // when the item was picked.
                    selectedFiles.Remove(prodItem.InputSource.Source);
                }
            }
        }

        public override string GetThumbnailInfo(int index)
        {
            // Every thumbnail gets a single space as its info text.
            return " ";
        }

        public override string GetThumbnailID(int index)
        {
            // IDs shown on the grid are 1-based, so index 0 is labelled "1".
            return (index + 1).ToString();
        }

        /// <summary>
        /// Left empty, so Select All changes nothing in this view.
        /// </summary>
        public override void SelectAll()
        {
        }

        //If we have selected files, we add them to state, and 
        //go to the web derived version of FormFileSelectProduct
        public override void ChangeView1(int index)
        {
            // The picks are stored in State before the base navigation runs, so EnteringForm can
            // restore them when this view is entered again.
            State["WebApp_FileList"] = selectedFiles;
            base.ChangeView1(index);
        }

        //If we have selected files, we add them to state, and 
        //go to the web derived version of FormFileSelectProduct
        public override void ChangeView20(int index)
        {
            State["WebApp_FileList"] = selectedFiles;
            base.ChangeView20(index);
        }

        public override void ChangeView6(int index)
        {
            // Same hand-off as ChangeView1 and ChangeView20, before the base class changes to view
            // 6.
            State["WebApp_FileList"] = selectedFiles;
            base.ChangeView6(index);
        }
        public override bool NeedsSelectAllProgress
        {
            get { return false; }
        }

        public override void DeselectAll()
        {
            // Each quantity is set to 0 through SetThumbnailQuantity, so upsell tracking sees each
            // change and IPR wrappers are removed. The final Clear then drops whatever entries
            // remain.
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                SetThumbnailQuantity(i, 0);
            }
            selectedFiles.Clear();
        }

        //Remove the selected files and max input value from context
        private void CleanupForm()
        {
            // Sets WebApp_FileList to null and then removes it, so a later EnteringForm keeps its
            // own list. Also resets the prints-exceeded warning flag.
            if (State.Contains("WebApp_FileList"))
            {
                State["WebApp_FileList"] = null;
                State.Remove("WebApp_FileList");
            }
            this.PrintsExceededWarningDisplayed = false;
        }

        public override void HandleAction(int index)
        {
            // The wait dialog is shown and repainted before packaging, which runs on this thread,
            // so the user sees it while the files are built.
            if (_pleaseWaitBox == null)
            {
                _pleaseWaitBox = new PleaseWaitDialogXL();
                _pleaseWaitBox.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitBox.SetLabelFontCategory(TextCategory.Body);
            }
            _pleaseWaitBox.Visible = true;
            _pleaseWaitBox.Update();
            // Must run before the State write below, because it is what creates
            // finalizedSelectedFiles.
            PackageSelectedFiles();
            if (_pleaseWaitBox != null)
            {
                _pleaseWaitBox.SendToBack();
                _pleaseWaitBox.Visible = false;
                _pleaseWaitBox.Dispose();
                _pleaseWaitBox = null;
            }

            // An empty package leaves any earlier value under this key unchanged.
            if (finalizedSelectedFiles.Count > 0)
            {
                State["StateKey_FormSelectFilesController_SelectedFiles"] = finalizedSelectedFiles;
            }
            State["context-image-index"] = index;
            // Navigates through the parameterless HandleAction, which stops thumbnail caching
            // first.
            HandleAction();
            //Cleanup form state
            CleanupForm();
            // Runs after navigation. selectedFiles was already emptied by packaging, so
            // DeselectAll only zeroes every batch quantity here.
            DeselectAll();
        }

        private void PackageSelectedFiles()
        {
            // Numbering starts at 1 and advances only for non-IPR sources whose original filename
            // is not blank. For example, picks of IPR, local and local give the two local files
            // numbers 1 and 2.
            int count = 1;
            finalizedSelectedFiles = new List<object>();

            foreach (object file in selectedFiles)
            {
                SelectableIPRFile convertedSelectableIPRFile = file as SelectableIPRFile;
                if (convertedSelectableIPRFile == null)
                {
                    ISource fileSource = file as ISource;
                    // Entries that are not ISource objects, or that have a blank original
                    // filename, are left out of the package.
                    if (fileSource != null && !String.IsNullOrWhiteSpace(fileSource.OriginalFileName))
                    {
                        GenerateFile(fileSource, count++);
                    }
                }
                else
                {
                    // IPR entries pass on their source directly, whether or not the background
                    // download has finished.
                    finalizedSelectedFiles.Add(convertedSelectableIPRFile.selectableIPRSource);
                }
            }
            // Emptied after packaging, so TotalImages and PrintsOrdered read 0 until new picks are
            // made.
            selectedFiles.Clear();
        }

        private void GenerateFile(ISource mySource, int count)
        {
            // The File is built from the source's original filename, with count and count - 1
            // passed as its index arguments. Its high-resolution filename is then set to that same
            // original name.
            File concreteFile = new File(new Velneto.PM.Views.FileSelect.IO.FileInfo(mySource.OriginalFileName), count, 1, count - 1);
            concreteFile.SetHighResolutionFileName(concreteFile.OriginalFileName);

            finalizedSelectedFiles.Add(concreteFile);
            count += 1;
        }

        //Remove the itembatch information from state.  When we come
        //from navigating backward from TN9, we don't want to be aware 
        //of the previously configured session.
        public override void HandlePrevious()
        {
            // Also drops the current picks and the shared file list before the base class
            // navigates back.
            selectedFiles.Clear();
            State.Remove("itembatch-information");
            _currentItemBatch = null;
            CleanupForm();
            base.HandlePrevious();
        }

        /// <summary>
        ///     HandleAction responds to the "Next" button being pressed.  In this case,
        ///     we stop caching the currently displayed thumbnails, then navigate.
        /// </summary>
        public override void HandleAction()
        {
            StopCaching();
            base.HandleAction();
        }

        /// <summary>
        /// Not a supported method. This view has no reference to the cart which will cause a NullReferenceException
        /// </summary>
        public override void RefreshCartTotals()
        {
            // Not Supported
        }

        public override bool ShowOrderTotal
        {
            get
            {
                return false;
            }
        }

        public override string OrderTotal
        {
            get
            {
                // Reads the batch pricing total and formats it as an amount. ShowOrderTotal hides
                // it in this view.
                decimal orderTotal = _currentItemBatch.PricingHelper.Total;
                return PricingHelper.FormatAmount(orderTotal);
            }
        }

        /// <summary>
        /// Controls if the Image Selected/Max Selectable Image icon is shown on subclasses of FormBatchSelect
        /// </summary>
        public override bool ShowMaxSelectable
        {
            // MaximumPrintCount returns -1 to mean unlimited, and that hides the indicator.
            get { return MaximumPrintCount > -1; }
        }

        public override int TotalImages
        {
            // Counts the entries in selectedFiles, not the sum of the batch quantities.
            get { return selectedFiles.Count(); }
        }

        public override int MaximumPrintCount
        {
            get
            {
                // A stored limit that is not an int, or is not positive, is treated as unlimited.
                // For example, 0 gives -1 and 25 gives 25.
                if (State.Contains("StateKey_FileSelectMaxNumberOfFilesSelectionLimit"))
                {
                    int imageLimit = 0;
                    try
                    {
                        imageLimit = (int)State["StateKey_FileSelectMaxNumberOfFilesSelectionLimit"];
                    }
                    catch (Exception)
                    {
                    }
                    if (imageLimit > 0)
                        return imageLimit;
                }

                //No value set, so return -1 for unlimited.
                return -1;
            }
        }

        public override int PrintsOrdered
        {
            get
            {
                // Each selected file counts as one print.
                return TotalImages;
            }
        }

        public override int WidePrintsOrdered
        {
            get
            {
                return 0;
            }
        }

        public override int NumberOfThumbnails
        {
            get
            {
                // Before EnteringForm runs, or after HandlePrevious, the batch is null and no
                // thumbnails are reported.
                if (_currentItemBatch == null)
                    return 0;
                return _currentItemBatch.Count;
            }
        }

        protected override ThumbnailCache ThumbnailCache
        {
            get
            {
                // One cache is kept per thumbnail size, keyed by the size as a string. For
                // example, size 180 uses the key "180".
                Hashtable thumbs = ThumbnailCacheTable;

                string key = ThumbnailSize.ToString();

                if (thumbs.Contains(key))
                {
                    return (ThumbnailCache)thumbs[key];
                }
                else
                {
                    // A missing cache is built over the current batch, using this view's page size
                    // and its future and past page counts, then stored under its key.
                    ThumbnailCache cache = new ThumbnailCache(_currentItemBatch,
                     (uint)ThumbnailSize, _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, -1);
                    if (ThumbnailSize > 250)
                    {
                        //For bigger thumbs, we don't need to scale the images up as much, as we're 
                        // generating previews at full size which will scale up better.
                        cache.SourceRes = ImageSize.PreviewImage;
                    }
                    thumbs[key] = cache;
                    return cache;
                }
            }
        }

        protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
        {
            // An image whose Size can't be read is dropped silently: it is neither marked
            // unselectable nor raised to the view.
            if (img != null)
            {
                try
                {
                    // just test we can use the image... if we can't, we know this image is
                    // unusable and must be marked unselectable.
                    System.Drawing.Size ignore = img.Size;
                }
                catch
                {
                    return;
                }
            }
            // A null image marks the item unselectable, and FlushFailedThumbnails later flushes
            // items in that state.
            if (img == null)
            {
                _currentItemBatch.MarkItemUnselectable(imageIndexOverall);
            }
            // Images that arrive for a page other than the one on screen are not raised.
            if (pageIndex != _currentPage)
                return;
            RaiseThumbnailReady(imageIndexOverall, img);
        }

        /// <summary>
        /// Returns true if there are no files to minimum quantities set
        /// </summary>
        /// <param name="failedDestination">Not used. This is here to override base. Refer to base.</param>
        /// <returns>Returns true because there are no files to make sure a product quantity is set</returns>
        public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            failedDestination = null;
            return true;
        }

        public override int NumberOfSelectableThumbnails
        {
            get
            {
                // Read straight from the batch. Items marked unselectable by failed thumbnails are
                // not counted.
                return _currentItemBatch.NumberOfSelectableProducts;
            }
        }

        /// <summary>
        /// Every video is reported selectable, and MarkVideoSourceProductsUnSelectable does
        /// nothing, so video items stay pickable.
        /// </summary>
        public override bool IsVideoSelectable
        {
            get
            {
                return true;
            }
        }

        protected override void MarkVideoSourceProductsUnSelectable()
        {
        }

        //Not wanting to edit the source files (allows selection of TIF on SMS, for example)
        public override bool EditableSource(int index)
        {
            // Always false, so every cell gets minimized selection in the view and source files
            // are not edited.
            return false;
        }

        /// <summary>
        /// Indices at or beyond the batch count return false instead of reading the batch.
        /// </summary>
        public override bool IsVideoSource(int index)
        {
            bool isVideo = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
                if (prodItem != null)
                {
                    isVideo = prodItem.InputSource.Source is VideoSource;
                }
            }

            return isVideo;
        }

        /// <summary>
        /// Same check as IsVideoSource, but for still image sources. It is declared virtual here so
        /// subclasses can override it.
        /// </summary>
        public virtual bool IsImageSource(int index)
        {
            bool isImage = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
                if (prodItem != null)
                {
                    isImage = prodItem.InputSource.Source is ImageSource;
                }
            }

            return isImage;
        }

        public override bool IsVideoFrameExtractionSupported(int index)
        {
            // In this class extraction is never supported, so ExtractVideoThumbnailClicked only
            // shows the unsupported-format message.
            return false; // For WEBAPP
        }

        protected override string VideoFormat(int index)
        {
            // Logs any exception and returns an empty string; VideoCodec handles exceptions the
            // same way.
            string videoFormat = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);

                    if (prodItem != null && (prodItem.InputSource.Source is VideoSource))
                    {
                        IVideoSource videoSource = prodItem.InputSource.Source as IVideoSource;
                        if (videoSource != null)
                            videoFormat = videoSource.Format;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("There was a problem setting the video format...return an empty string {0}", e.ToString());
            }
            return videoFormat;
        }

        protected override string VideoCodec(int index)
        {
            string videoCodec = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);

                    if (prodItem != null && (prodItem.InputSource.Source is VideoSource))
                    {
                        IVideoSource videoSource = prodItem.InputSource.Source as IVideoSource;
                        if (videoSource != null)
                            videoCodec = videoSource.Codec;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("There was a problem setting the video codec...return an empty string {0}", e.ToString());
            }
            return videoCodec;
        }

        /// <summary>
        /// Formats the duration as hh:mm:ss, but only when frame extraction is supported. For
        /// example, 1 h 5 min 9 s gives "01:05:09". TimeSpan.Hours excludes whole days, so 25 hours
        /// shows as "01:00:00".
        /// </summary>
        public override string VideoTime(int index)
        {
            string vidTime = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);

                    if (prodItem != null)
                    {
                        IVideoSource videoSource = prodItem.InputSource.Source as IVideoSource;
                        if (videoSource != null && videoSource.FrameExtractionSupported)
                        {
                            TimeSpan vidDuration = videoSource.Duration;
                            string displayTime = String.Format("{0:00}:{1:00}:{2:00}",
                                   vidDuration.Hours,
                                   vidDuration.Minutes,
                                   vidDuration.Seconds);
                            vidTime = displayTime;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
            }
            return vidTime;
        }

        public override void ExtractVideoThumbnailClicked(int index)
        {
            // When extraction is unsupported, the user sees a message naming the video's format
            // and codec, and the view stays where it is.
            if (!IsVideoFrameExtractionSupported(index))
            {
                string format = VideoFormat(index);
                string codec = VideoCodec(index);
                string message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format, codec });
                
                _logger.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");

                KioskMessageWindowXL window = new KioskMessageWindowXL();

                window.LabelDatabaseKeys = "Common.OK";
                window.ButtonDatabaseKeys = "Dialog.Button.OK";
                window.MessageDatabaseKey = message;

                window.BackgroundDatabaseKey = "Dialog.Background.Alert";
                window.ShowDialog();
                int buttonPressed = window.ButtonPressed;

                window = null;
                return;
            }

            // Otherwise the batch is published and a one-item batch for the clicked video is
            // handed on. Caching stops before navigating to the extraction view.
            State["itembatch-information"] = _currentItemBatch;
            ItemBatchInformation singleInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
            singleInfo.SelectedIndex = 0;

            State["context-itembatch-info"] = singleInfo;
            State["context-image-index"] = index;

            StopCaching();

            Navigate("extractVideo");
        }

        public override void FlushFailedThumbnails()
        {
            StopCaching();
            // A null batch is tolerated. After caching stops, the cached thumbnail of every
            // unselectable item is flushed so it can be generated again.
            for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; i++)
            {
                if (_currentItemBatch.IsItemSelectable(i) == false)
                    FlushCacheImage(i);
            }
        }
        #endregion
    }
}
