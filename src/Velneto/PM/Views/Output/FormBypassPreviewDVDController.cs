/*
 * Controls the step that gets subsampled movie images ready and analyzes them for a DVD order
 * without a preview. EnteringForm finds the DVD product and suspends background subsampling. It
 * then takes a snapshot of the subsampled inputs, sets up the movie creator for the order ID, and
 * decides whether the application itself will start movie creation. WaitForPreviewImages
 * subscribes to the product's subsampling events and starts the work, passing progress on through
 * PreviewImageReady and completion through AllPreviewImagesReady. BeginAnalysis loads the ready
 * images into the movie creator and starts analysis, whose callbacks become AnalysisProgress and
 * AnalysisComplete. HandleAction stores the creation decision in State before moving on.
 */
using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpMovieCreator;


namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormBypassPreviewDVDController.
    /// </summary>
    public partial class FormBypassPreviewDVDController : KioskFormController, FormBypassPreviewDVD.IController {

        #region instance variables

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Number of subsampled inputs found on entry; the ready count and progress figures are
        /// measured against it.
        /// </summary>
        private int _totalPreviewImages;
        private string _orderID;
        protected string _defaultProductID;

        protected IDVDProductInstance _DVDProductInstance;
        protected ISession _session;
        protected MIKE _mike;
        protected SubsampledMovieInputFileInfo[] _files;
        private IRpMovieCreator _movieCreator;
        private DVDMovieHelper _dvdMovieHelper;
        /// <summary>
        /// Set by AddPreviewImagesToMovie when any input reports that subsampling failed; reset on
        /// each entry.
        /// </summary>
        private bool _renderError;
        /// <summary>
        /// True when the application should start movie creation itself; HandleAction copies it
        /// into State under "appStartsCreateMovie".
        /// </summary>
        private bool _appStartsCreateMovie;

        const string LOCALDVD_DESTINATION = "LocalDVD";
        const string APEX_LOCALDVD_ENABLER = "APEXLocalDVD";

        #endregion

        #region construction/destruction

        public FormBypassPreviewDVDController(Navigator navigator)
          : base(navigator) {
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormBypassPreviewDVDController");
            _session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = _session.GetBusinessObject("mike") as MIKE;
            _dvdMovieHelper = (DVDMovieHelper)_session.GetBusinessObject("dvd-movie-orders");
        }

        #endregion

        #region implementation of IKioskFormController interface

        /// <summary>
        /// The _renderError and _appStartsCreateMovie flags are reset first, so values from an
        /// earlier visit never carry over.
        /// </summary>
        public virtual void EnteringForm() {
			_renderError = false;
            _appStartsCreateMovie = false;
            _defaultProductID = State["default-product"].ToString();

            IProductInstance[] products = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
            if (products.Length > 0) {
                _DVDProductInstance = products[0] as IDVDProductInstance;
            }

            var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
            // Background subsampling is suspended before the snapshot, so WaitForPreviewImages can
            // drive the rest through its own event subscription.
            _movieSupport.SuspendBackgroundSubsampling();
            _files = _movieSupport.GetSubsampledMovieInputs();
            _totalPreviewImages = _files.Length;

            CreateMovieCreator();
            IOrderAccessor orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");
            // The numeric order ID from the session's order accessor, as a string, keys every
            // movie creator call for this order.
            int orderId = (int)orderAccessor.Order.Id;
            _orderID = orderId.ToString();

            //LETS TRY APEX SPECIFIC STUFF RIGHT HERE FOR NOW
            _movieCreator.SetAudioSynchronization(_orderID, 6);  //6 is the slowest (highest quality) conversion (BZ #2715)


            //Need to understand whether Apex LocalDVD is enabled or not.
            //First, check if the APEXLocalDVD enabler is enabled.
            if (!EnablerManager.IsDeviceEnabled(APEX_LOCALDVD_ENABLER))
            {
                //it is *NOT* enabled
                _appStartsCreateMovie = true;
            }
            else
            {
                //If it is enabled, check if the Localdvd fulfillment location is enabled
                DiskRoutingHelper dh = new DiskRoutingHelper();

                if (dh[LOCALDVD_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.Disable &&
                     dh[LOCALDVD_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.None)
                {
                    //IT IS ENABLED!
                    _appStartsCreateMovie = true;
                }
                else
                {
                    //ALL OTHER CASES
                    _appStartsCreateMovie = false;
                }
            }
            _logger.LogInfo("_appStartsCreateMovie = " + _appStartsCreateMovie.ToString());
        }

        public virtual void WaitForPreviewImages() {
            var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
            // The handler is subscribed before the work starts, so no progress or completion event
            // can be missed.
            _movieSupport.OnCreateSubsampledMovieInputsEvent += new CreateSubsampledMovieInputsEventHandler(SubsampledMovieInputEventHandler);
            _movieSupport.CreateSubsampledMovieInputs();
        }

        public virtual void BeginAnalysis() {
            // Images must be loaded into the movie creator for this order before Analyze runs on
            // them.
            AddPreviewImagesToMovie();
            _movieCreator.Analyze(_orderID, false);
        }

        public virtual int TotalPreviewImages {
            get {
                return _totalPreviewImages;
            }
        }

        public virtual int TotalPreviewImagesReady {
            get {
                var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
                // Ready count is the total taken on entry minus the inputs still waiting: 10
                // inputs with 3 remaining gives 7.
                return _totalPreviewImages - _movieSupport.MovieInputsRemainingToBeSubsampled;
            }
        }

        public virtual bool RenderErrorOccurred {
            get {
                return _renderError;
            }
        }

        #endregion

        #region IKioskFormController overrides

        public override void HandleAction() {
            RemoveEventHandlers();

            var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
            SetupPictureDVD setupPictureDVD = new SetupPictureDVD();
            string strDVDMovieName = setupPictureDVD.DVD_MovieName;

            IOrderAccessor orderAccessor;
            orderAccessor = _session.GetBusinessObject("order-accessor") as IOrderAccessor;
            string fullPathMovieName = orderAccessor.OrderAssetsFolderPath + @"\" + strDVDMovieName;

            // Saved in State before base.HandleAction, so the decision outlives this controller.
            State["appStartsCreateMovie"] = _appStartsCreateMovie;

            base.HandleAction();
        }

        #endregion

        #region Event handlers for callbacks

        protected virtual void SubsampledMovieInputEventHandler(object sender, CreateSubsampledMovieInputsEventArgs args)
        {
            if (args.EventType == CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.CreateSubsampledMovieInputsCompleted)
            {
                if (AllPreviewImagesReady != null)
                {
                    AllPreviewImagesReady();
                }
            }
            else if (args.EventType == CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.CreateSubsampledMovieInputsProgress)
            {
                if (PreviewImageReady != null)
                {
                    // Reports how many images are done: with 10 files, 4 to process and 1
                    // processed, 10 - (4 - 1) = 7 images are reported ready.
                    PreviewImageReady(_files.Length - (args.MovieInputsToProcess - args.MovieInputsProcessed));
                }
            }
        }

        private void AddPreviewImagesToMovie() {
            try {
                // The creator's image list for the order is emptied first, so calling
                // BeginAnalysis again does not add images twice.
                _movieCreator.DeleteAllImages(_orderID);

                var _movieSupport = _DVDProductInstance as ICustomMovieSupport;
                // The input list is fetched again because file statuses and names may have changed
                // since the snapshot taken on entry.
                _files = _movieSupport.GetSubsampledMovieInputs();

                for (int i = 0; i < _files.Length; i++) {
                    // Only inputs that are ready and have a non-empty file name are added; inputs
                    // still pending are skipped and do not set the error flag.
                    if (_files[i]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageReady &&
                      _files[i]._subsampledImageFileName != null &&
                      _files[i]._subsampledImageFileName.Length > 0) {
                        _logger.LogInfo("About to add movie image " + _files[i]._subsampledImageFileName);
                        _movieCreator.AddImage(_orderID, _files[i]._subsampledImageFileName);
                    }
                    else if (_files[i]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageFailed) {
                        _renderError = true;
                    }
                }
            } catch (Exception ex) {
                _logger.LogErr("Exception in AddPreviewImagesToMovie(): " + ex.ToString());
                // The exception is logged and then thrown again, so the caller still sees it.
                throw ex;
            }
        }

        #region Analysis process related callback route through here...

        private void OnAnalysisMovieProgress(string sJobId, int percentage) {
            if (AnalysisProgress != null) {
                AnalysisProgress(percentage);
            }
		}

		private void OnAnalysisMovieCompleted(string sJobId) {
            if (AnalysisComplete != null) {
                AnalysisComplete();
            }
		}

        /// <summary>
        /// A failed analysis raises the same AnalysisComplete event as success, and the error code
        /// is not passed on; callers tell the two apart through no other signal here.
        /// </summary>
        private void OnAnalysisMovieFailed(string sJobId, int errCode) {
            if (AnalysisComplete != null) {
                AnalysisComplete();
            }
        }


        public event FormBypassPreviewDVD.PreviewImageReadyHandler PreviewImageReady;
        public event FormBypassPreviewDVD.AllPreviewImagesReadyHandler AllPreviewImagesReady;
        public event FormBypassPreviewDVD.AnalysisProgressHandler AnalysisProgress;
        public event FormBypassPreviewDVD.AnalysisCompleteHandler AnalysisComplete;

        #endregion

        #endregion
    }
}
