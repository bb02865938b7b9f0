/*
 * Lets the user arrange the images on the USB product for the order. EnteringForm finds that
 * product through the task's MIKE object, sorts its movie inputs by date on the first visit, and
 * restores or creates the thumbnail cache. NeedThumbnailImage queues render requests whose
 * callback raises ThumbnailReady. The workflow State holds the sort flag, the cached thumbnails
 * and the selected image index between visits. HandlePrevious clears that state, while
 * HandleAction keeps it for a later return to the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Common;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Output.CD;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Output
{
    public class FormArrangeUSBImagesController : KioskFormController, FormArrangeUSBImages.IController
    {
        #region Private/Protected Members

        private LoggingHelper _logger;
        /// <summary>
        /// Defines the number of images we display on each page of the CD designer wizard
        /// </summary>
        private int _thumbsPerPage;

        /// <summary>
        /// The size of an individual thumbnail
        /// </summary>
        private int _thumbnailSize = 100;

        /// <summary>
        /// The collection of product items sent to us by CD Designer selection
        /// </summary>
        protected IProductItem[] _currentItemBatch;

        /// <summary>
        /// Does the current view display print count warning badges?
        /// </summary>
        protected bool _showResolutionWarning;
        /// <summary>
        /// Set once AllThumbnailsReady has started background subsampling, so HandlePrevious only
        /// suspends subsampling that was actually started.
        /// </summary>
        protected bool _subsamplingBegun;

        /// <summary>
        /// Index of the page number we're currently viewing.
        /// </summary>
        private int _currentPage;

        /// <summary>
        /// Identifier for the product we're creating
        /// </summary>
        protected string _defaultProductID;

        /// <summary>
        /// A cache of images used to improve thumbnail rendering performance
        /// </summary>
        protected ArrayList _cachedImages;

        /// <summary>
        /// The first product matching the default product ID and application name, as found in
        /// EnteringForm. Every movie-input call casts it to ICustomMovieSupport.
        /// </summary>
        protected IUSBProductInstance _USBProductInstance;
        ///handle MIKE
        protected MIKE _mike;
        #endregion

        public FormArrangeUSBImagesController(Navigator navigator)
            : base(navigator)
        {
            // The MIKE object is read once, from the session of this workflow task, and shared by
            // every method.
            _logger = new LoggingHelper("FormArrangeUSBImagesController");
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;
        }

        #region Controller interface impl

        public void EnteringForm()
        {
            _subsamplingBegun = false;
            _defaultProductID = State["default-product"].ToString();

            // Only the first match is used. When no product matches, the field keeps whatever
            // value it already had.
            IProductInstance[] products = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());

            if (products.Length != 0)
            {
                _USBProductInstance = products[0] as IUSBProductInstance;
                SetupArchiveUSB setArchiveUSB = new SetupArchiveUSB();
                
            }

            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;
            // A product without custom movie support gives an empty batch, so the sort loops below
            // do nothing.
            _currentItemBatch = customMovieSupported != null ? customMovieSupported.MovieInputs() : new IProductItem[0];

            // Sorting runs only on the first entry. HandlePrevious removes the flag, so a later
            // entry sorts again, while a return after HandleAction keeps the user's order.
            if (!State.Contains("ImagesSorted"))
            {
                State.Add("ImagesSorted", "true");
                CompareMikeObjects.SortByDate(ref _currentItemBatch);

                // All inputs are removed and then added back in sorted order, so the product's
                // input order matches the sorted batch. For example, dates C, A, B are re-added as
                // A, B, C.
                for (int X = 0; X < _currentItemBatch.Length; X++)
                {
                    customMovieSupported.RemoveMovieInput(_currentItemBatch[X]);
                }

                for (int X = 0; X < _currentItemBatch.Length; X++)
                {
                    customMovieSupported.AddMovieInput(_currentItemBatch[X]);
                }
            }

            if (State.Contains("cached-usb-thumbnails"))
            {
                _cachedImages = State["cached-usb-thumbnails"] as ArrayList;

            }
            else
            {
                // The new cache starts with enough capacity for one entry per selected image.
                _cachedImages = new ArrayList(TotalSelectedImages);
            }
        }

        public void AllThumbnailsReady()
        {

            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;

            // Subsampling waits until every thumbnail has been shown.
            customMovieSupported.InitiateBackgroundSubsampling();
            _subsamplingBegun = true;
        }

        public virtual void NeedThumbnailImage(int index, int maxDimension)
        {
            try
            {
                // The request carries the index back through Index, so ThumbnailRenderDone can
                // report which thumbnail finished. It is queued under the application name, which
                // CancelRenderRequests uses to delete pending requests.
                MyRenderRequest request = new MyRenderRequest(
                    State["application-name"].ToString(),
                    _currentItemBatch[index].RenderProductItem(),
                    ThumbnailRenderDone,
                    (uint)maxDimension
                );
                request.InputRes = ImageSize.Thumbnail;
                request.Index = index;
                RenderThread.Queue.Add(request);
            }
            catch
            {
                // A failure while building or queuing the request still raises ThumbnailReady,
                // with a null image, so the view is not left waiting for that index.
                RaiseThumbnailReady(index, null);
            }

        }

        public void RelocateMovieImage(int oldIndex, int newIndex)
        {
            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;
            customMovieSupported.MoveMovieInput(oldIndex, newIndex);

        }

        public int NumberOfThumbnails
        {
            get
            {
                if (_currentItemBatch == null) { return 0; }
                return _currentItemBatch.Length;
            }
        }

        public int PageSize
        {
            set { _thumbsPerPage = value; }
        }

        public void PageChanged(int newPageNumber)
        {
            _currentPage = newPageNumber;
        }

        public int ThumbnailSize
        {
            get { return _thumbnailSize; }
            set
            {
                // Zero or a negative size falls back to the default of 100.
                if (value <= 0)
                {
                    _thumbnailSize = 100;
                }
                else
                {
                    _thumbnailSize = value;
                }
            }
        }

        public int InitialDisplayImageIndex
        {
            get
            {
                // Gives the index stored by HandleAction(int), or 0 on a first visit.
                return State.Contains("context-image-index") ? (int)State["context-image-index"] : 0;
            }
        }

        public ArrayList CachedImageList
        {
            get { return _cachedImages; }
        }

        public string GetThumbnailID(int index)
        {
            // Thumbnail labels start at 1, so index 0 is shown as "1".
            return (index + 1).ToString();
        }

        public bool ShowWarningForThumbnail(int index)
        {
            return false;
        }

        public string DefaultProductID
        {
            get { return _defaultProductID; }
        }

        public int PrintsOrdered
        {
            get { return _currentItemBatch.Length; }
        }

        public int TotalSelectedImages
        {
            get { return _currentItemBatch.Length; }
        }

        public int MaximumPrintCount
        {
            get
            {
                if (State.Contains("maximum-print-count"))
                {
                    return (int)State["maximum-print-count"];
                }
                // -1 means the workflow state sets no maximum.
                return -1;
            }
        }

        public virtual bool PrintsExceededWarningDisplayed
        {
            get
            {
                // The flag is the presence of the key, not its value, so clearing it removes the
                // key.
                return State.Contains("prints-exceeded-warning-displayed");
            }
            set
            {
                if (value)
                {
                    State["prints-exceeded-warning-displayed"] = true;
                }
                else
                {
                    State.Remove("prints-exceeded-warning-displayed");
                }
            }
        }

        #endregion

        #region Navigation

        public override void HandlePrevious()
        {
            // Pending renders are cancelled before the batch is dropped, since their callbacks
            // index into it.
            CancelRenderRequests();
            State.Remove("context-image-index");
            _currentItemBatch = null;


            State.Remove("cached-usb-thumbnails");
            if (State.Contains("ImagesSorted"))
            {
                State.Remove("ImagesSorted");
            }

            // This empties the list object itself, which is the same instance HandleAction may
            // have stored in State.
            _cachedImages.Clear();
            _cachedImages = null;

            if (_subsamplingBegun)
            {
                ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;

                // Subsampling is suspended only when AllThumbnailsReady has started it.
                customMovieSupported.SuspendBackgroundSubsampling();
            }
            RaiseLeavingForm();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            CancelRenderRequests();
            RaiseLeavingForm();
            return base.HandleStartOver();
        }

        public void HandleAction(int index)
        {
            // Stored so that InitialDisplayImageIndex reopens the view at this image.
            State["context-image-index"] = index;
            HandleAction();
        }

        public override void HandleAction()
        {
            // Saving the cache lets EnteringForm reuse the rendered thumbnails when the user comes
            // back.
            State["cached-usb-thumbnails"] = _cachedImages;

            // Let our Wireframes do their cleanup work
            RaiseLeavingForm();

            base.HandleAction();
        }

        #endregion

        #region Helpers

        protected virtual void CancelRenderRequests()
        {
            RenderThread.Queue.Delete(State["application-name"].ToString());
        }

        #endregion

        #region Event handlers

        protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            MyRenderRequest myReq = req as MyRenderRequest;
            // Callbacks from other kinds of request are ignored.
            if (myReq == null) { return; }

            // Remove event handler from original thumbnail render request
            myReq.OnRenderDone -= ThumbnailRenderDone;

            // A render that did not complete is reported with a null image, the same way a queuing
            // failure is.
            Image img = (renderInfo.Status == RenderRequest.RenderState.Complete) ? renderInfo.RenderedImage : null;
            RaiseThumbnailReady(myReq.Index, img);
        }
        #endregion

        #region Event: Thumbnail ready

        public event ThumbNailReadyHandler ThumbnailReady;

        protected virtual void RaiseThumbnailReady(int index, Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }

        #endregion Event: Thumbnail ready

        #region Event: Leaving the form

        public event EventHandler LeavingForm;

        protected virtual void RaiseLeavingForm()
        {
            // The event is raised with null arguments, not EventArgs.Empty.
            if (LeavingForm != null) { LeavingForm(this, null); }
        }

        #endregion Event: Leaving the form
    }
}
