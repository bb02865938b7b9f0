/*
 * Drives the screen where a customer reorders the images of a DVD movie. On entry it finds the DVD
 * product, sets its disc format and aspect ratio, and reads the movie inputs; on the first visit
 * it sorts them by date and writes them back in that order. Thumbnails are requested one index at
 * a time through the shared render queue, and each result comes back through ThumbnailReady
 * carrying that index. Moves made by the view go straight to the product's movie input list. On
 * leaving forward, the thumbnail cache is saved in State; going back clears the cache and the sort
 * flag, and suspends subsampling if it was started.
 */
using System;
using System.Collections;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.BusinessObjects;
using System.Collections.Generic;


namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormArrangeDVDImagesController.
    /// </summary>
    public class FormArrangeDVDImagesController : KioskFormController, FormArrangeDVDImages.IController {

        #region instance variables

		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		/// <summary>
		/// Edge length passed to the view; the ThumbnailSize setter replaces zero or negative
		/// values with 100.
		/// </summary>
		int _thumbnailSize = 100;
        int _thumbsPerPage = 0;
        /// <summary>
        /// Movie inputs shown as thumbnails, indexed the same way as the product's movie input
        /// list, so a thumbnail index is also a position for MoveMovieInput.
        /// </summary>
        protected IProductItem[] _currentItemBatch;
        protected bool _showResolutionWarning;
        /// <summary>
        /// Set only by AllThumbnailsReady; HandlePrevious reads it to decide whether background
        /// subsampling must be suspended.
        /// </summary>
        protected bool _subsamplingBegun;
        int _currentPage = 0;
        protected string _defaultProductID;
        /// <summary>
        /// Thumbnail list held for the view; HandleAction stores the same object in State under
        /// "cached-dvd-thumbnails" so that returning to this form can reuse it.
        /// </summary>
        protected ArrayList _cachedImages;
        protected IDVDProductInstance _DVDProductInstance;
        protected MIKE _mike;

        #endregion



        public FormArrangeDVDImagesController(Navigator navigator) : base(navigator) {
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormArrangeDVDImagesController");
            // The MIKE business object comes from the task session selected by State.TaskId, so
            // every form in the same task shares it.
            ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = taskSession.GetBusinessObject("mike") as MIKE;
        }

        #region IController implementation

        public void EnteringForm() {

            //Initialize thumbnail environment
            _subsamplingBegun = false;
            // State must hold "default-product" and "application-name" before this runs, because
            // both are read with ToString and a missing entry throws.
            _defaultProductID = State["default-product"].ToString();

            IProductInstance[] products = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
            if (products.Length > 0) {
                _DVDProductInstance = products[0] as IDVDProductInstance;

                var setupPictureDVD = new SetupPictureDVD();

                // BZ#5363: Should always sound NTSC for USA
                // default is PAL for international countries.
                if (setupPictureDVD.DVDFormat.ToUpper() == "NTSC")
                {
                    products[0].SetAttribute("format", DVDFormat.DVD_FORMAT_NTSC);
                }
                else //PAL
                {
                    products[0].SetAttribute("format", DVDFormat.DVD_FORMAT_PAL);
                }
                // Whenever a product is found, the aspect ratio is set to 4:3 no matter which
                // format was chosen.
                products[0].SetAttribute("aspectRatio", DVDAspectRatio.DVD_ASPECT_RATIO_4_3);
            }
            var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
            // If the product does not support custom movies, the batch is an empty array rather
            // than null, so the Length-based properties return 0.
            _currentItemBatch = _movieSupport != null ? _movieSupport.MovieInputs() : new IProductItem[0];

            // The "ImagesSorted" flag limits the date sort to the first entry; later entries keep
            // whatever order the user set by dragging, until HandlePrevious removes the flag.
            if (!State.Contains("ImagesSorted")) {
                State.Add("ImagesSorted", "true");

                CompareMikeObjects.SortByDate(ref _currentItemBatch);

                // Every input is removed and then added back in sorted order, so the product's own
                // list ends up in date order, matching _currentItemBatch index for index.
                for (int i = 0; i < _currentItemBatch.Length; ++i) {
                    _movieSupport.RemoveMovieInput(_currentItemBatch[i]);
                }
                for (int i = 0; i < _currentItemBatch.Length; ++i) {
                    _movieSupport.AddMovieInput(_currentItemBatch[i]);
                }
            }
            if (State.Contains("cached-dvd-thumbnails")) {
                _cachedImages = State["cached-dvd-thumbnails"] as ArrayList;
            } else {
                // With no saved cache, a new list is created whose capacity equals the number of
                // movie inputs; it starts empty.
                _cachedImages = new ArrayList(TotalSelectedImages);
            }
        }

        public void AllThumbnailsReady() {
            var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
            // Starts subsampling the movie inputs in the background once the view has every
            // thumbnail; the flag set next lets HandlePrevious suspend that work.
            _movieSupport.InitiateBackgroundSubsampling();
            _subsamplingBegun = true;
        }

        public virtual void NeedThumbnailImage(int index, int maxDimension) {
            try {
                // The request is tagged with the application name, which is what
                // CancelRenderRequests uses to delete it, and with the thumbnail index, which
                // ThumbnailRenderDone hands back to the view.
                var request = new MyRenderRequest(State["application-name"].ToString(),
                    _currentItemBatch[index].RenderProductItem(),
                    new RenderRequest.RenderDoneHandler(
                      ThumbnailRenderDone), (uint)maxDimension);
                request.InputRes = ImageSize.Thumbnail;
                request.Index = index;
                RenderThread.Queue.Add(request);
            } catch {
                // If building or queuing the request throws, for example for an index outside the
                // batch, the listener still gets a callback for that index, with a null image.
                RaiseThumbnailReady(index, null);
            }
        }

        public void RelocateMovieImage(int oldIndex, int newIndex) {
            var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
            // Moves the input inside the product's list only; _currentItemBatch keeps its old
            // order until the next EnteringForm rereads it.
            _movieSupport.MoveMovieInput(oldIndex, newIndex);
        }

        public int NumberOfThumbnails {
            get {
                if (_currentItemBatch == null) {
                    return 0;
                }
                return _currentItemBatch.Length;
            }
        }

        public int PageSize {
            set {
                _thumbsPerPage = value;
            }
        }

        public void PageChanged(int newPageNumber) {
            _currentPage = newPageNumber;
        }

        public int ThumbnailSize {
            get {
                return _thumbnailSize;
            }
            set {
                if (value <= 0) {
                    _thumbnailSize = 100;
                }
                else {
                    _thumbnailSize = value;
                }
            }
        }

        public int InitialDisplayImageIndex {
            get {
                if (State.Contains("context-image-index")) {
                    // Set by HandleAction(int) and removed by HandlePrevious; 0 is used when no
                    // image was chosen.
                    return (int)State["context-image-index"];
                }
                return 0;
            }
        }

        public ArrayList CachedImageList {
            get {
                return _cachedImages;
            }
        }

        public string GetThumbnailID(int index) {
            // Thumbnail labels count from one: index 0 gives "1" and index 9 gives "10".
            return String.Format("" + (index + 1));
        }

        public bool ShowWarningForThumbnail(int index) {
            return false;
        }

        public string DefaultProductID {
            get {
                return _defaultProductID;
            }
        }

        public int PrintsOrdered {
            get {
                return _currentItemBatch.Length;
            }
        }

        public int TotalSelectedImages {
            get {
                return _currentItemBatch.Length;
            }
        }

        public int MaximumPrintCount {
            get {
                if (State.Contains("maximum-print-count")) {
                    return (int)State["maximum-print-count"];
                }
                else {
                    // -1 means "maximum-print-count" is not in State.
                    return -1;
                }
            }
        }

        public virtual bool PrintsExceededWarningDisplayed {
            get {
                // The flag is the presence of the State key, not its value; setting false removes
                // the key.
                return State.Contains("prints-exceeded-warning-displayed");
            }
            set {
                if (value) {
                    State["prints-exceeded-warning-displayed"] = true;
                }
                else {
                    State.Remove("prints-exceeded-warning-displayed");
                }
            }
        }

        #endregion



        #region KioskFormController overrides

        public override void HandlePrevious() {
            CancelRenderRequests();
            // Going back drops the chosen image index, the saved thumbnail cache and the sort
            // flag, so the next entry starts fresh and sorts by date again.
            State.Remove("context-image-index");
            _currentItemBatch = null;
            State.Remove("cached-dvd-thumbnails");
            if (State.Contains("ImagesSorted")) {
                State.Remove("ImagesSorted");
            }

            // The State entry was removed first; clearing then empties the list object that
            // HandleAction may have shared with State.
            _cachedImages.Clear();
            _cachedImages = null;

            if (_subsamplingBegun) {
                var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
                _movieSupport.SuspendBackgroundSubsampling();
            }

            RaiseLeavingForm();

            base.HandlePrevious();
        }

        public override bool HandleStartOver() {
            CancelRenderRequests();
            // Start over cancels pending renders but leaves the State keys in place.
            RaiseLeavingForm();
            return base.HandleStartOver();
        }

        public void HandleAction(int index) {
            // Records which image was chosen, so InitialDisplayImageIndex returns it when the form
            // is shown again.
            State["context-image-index"] = index;
            HandleAction();
        }

        public override void HandleAction() {
            State["cached-dvd-thumbnails"] = _cachedImages;

            RaiseLeavingForm();
            base.HandleAction();
        }

        #endregion



        #region internal helpers

        protected virtual void CancelRenderRequests() {
            // Deletes the queued requests by the application name they were created with in
            // NeedThumbnailImage.
            RenderThread.Queue.Delete(State["application-name"].ToString());
        }

        protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            MyRenderRequest request = req as MyRenderRequest;
            if (request == null)
            {
                return;
            }

            // The handler is detached once it has run, so this request no longer holds a reference
            // to the controller.
            request.OnRenderDone -= new RenderRequest.RenderDoneHandler(
              ThumbnailRenderDone);

            Image smallImage = null;
            // Only a Done status yields an image; any other status reaches the view as a null
            // image at the same index.
            if (renderInfo.Status == RenderRequest.RenderState.Done)
            {
                smallImage = renderInfo.RenderedImage;
            }

            RaiseThumbnailReady(request.Index, smallImage);
        }

        #region Events

        public event ThumbNailReadyHandler ThumbnailReady;

        protected virtual void RaiseThumbnailReady(int index, Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady.Invoke(index, img);
            }
        }

        public event EventHandler LeavingForm;
        protected virtual void RaiseLeavingForm() {
            if (LeavingForm != null) {
                LeavingForm.Invoke(this, null);
            }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Render request that also carries the thumbnail index, which ThumbnailRenderDone reads to
    /// tell the view which slot the image belongs to.
    /// </summary>
    internal class MyRenderRequest : RenderRequest {
        public MyRenderRequest(string appName, IRenderable renderable,
          RenderDoneHandler doneHandler, uint maxSize) : base(appName,
          renderable, doneHandler, maxSize) {
        }

        public int Index {
            get {
                return _index;
            }
            set {
                _index = value;
            }
        }

        private int _index;
    }
}
