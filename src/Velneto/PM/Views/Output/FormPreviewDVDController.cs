using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.RpMovieCreator;
using System.Windows.Forms;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// This class provides the Controller functionality for the Preview Images View for PictureDVD.
    /// </summary>
    public partial class FormPreviewDVDController : KioskFormController, FormPreviewDVD.IController
    {
        private LoggingHelper _logger = new LoggingHelper("FormPreviewDVDController");
        private long _previewWindowHandle = 0;
        private int _totalPreviewImages = 0;
        private string _orderID;

        protected string _defaultProductID = null;
        protected IDVDProductInstance _DVDProductInstance = null;
        protected ISession _session = null;
        protected MIKE _mike = null;
        protected SubsampledMovieInputFileInfo[] _files;
        private IRpMovieCreator _movieCreator;
        private DVDMovieHelper _dvdMovieHelper;
        private int _volume = 50;
        private int _quantity = 1;
        private bool _appStartsCreateMovie =false;
        private bool _renderError = false;
        private bool _startingAnalysis = false;

        private const string LOCALDVD_DESTINATION = "LocalDVD";
        private const string APEX_LOCALDVD_ENABLER = "APEXLocalDVD";

        // Public constructor.
        public FormPreviewDVDController(Navigator navigator) : base(navigator)
        {
            _session = SessionManager.Instance.GetTaskSession(base.State.TaskId);
            _mike = _session.GetBusinessObject("mike") as MIKE;
            _dvdMovieHelper = (DVDMovieHelper)_session.GetBusinessObject("dvd-movie-orders");
            _volume = AudioHelper.GetVolume("PictureDVDMovie", 50);         // Start with this gain for PictureDVDMovie
        }

        public virtual void EnteringForm()
        {
            _renderError = false;
            _startingAnalysis = false;
            _appStartsCreateMovie = false;

            _defaultProductID = State["default-product"].ToString();
            IProductInstance[] dvdProductsInMike = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
            if (dvdProductsInMike.Length != 0)
                _DVDProductInstance = (object)dvdProductsInMike[0] as IDVDProductInstance;
            _quantity = dvdProductsInMike[0].Quantity;

            // Grab any info we need from the MIKE object for the DVD.

            // I wanted DVDProductInstance to be of type IDVDProductInstance, but the generic aspects
            // of the large prints interface, means that this controller needs to work with either
            // DVD Creation or PictureDVD. Only PictureDVD will implement the ICustomMovieSupport
            // so that is what I will use to differentiate between them.
            ICustomMovieSupport dvdProduct = _DVDProductInstance as ICustomMovieSupport;
            dvdProduct.SuspendBackgroundSubsampling();
            _files = dvdProduct.GetSubsampledMovieInputs();
            _totalPreviewImages = _files.Length;
            CreateMovieCreator();
            IOrderAccessor orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");
            _orderID = ((int)orderAccessor.Order.Id).ToString();
            //Check if this device supports "APEXLocalDVD" enabler 
            if(EnablerManager.IsDeviceEnabled(APEX_LOCALDVD_ENABLER) == true)
            {
                // If any disk routes for "LocalDVD" EXIST, then PictureDVDApp should NOT start the process to
                // create the movie during the preview view.  The creation will either be taken care of by
                // DVDCreationApp OR by the APEXBackgroundApp - depending upon whether Single Disk Mode is running.
                DiskRoutingHelper diskRoutingHelper = new DiskRoutingHelper();
                if(diskRoutingHelper[LOCALDVD_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.Kiosk && diskRoutingHelper[LOCALDVD_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.RemoteFulfillment)
                {
                    _appStartsCreateMovie = true;
                }
                else
                {
                    _appStartsCreateMovie = false;
                }
            }
            else
            {
                _appStartsCreateMovie = true;
            }
            _logger.LogInfo("_appStartsCreateMovie = " + _appStartsCreateMovie.ToString ());

            object serviceLevelAttribute = dvdProductsInMike[0].GetAttribute("serviceLevel");
            if (serviceLevelAttribute != null)
            {
                _logger.LogInfo("DVD product service level: " + serviceLevelAttribute.ToString() + " Destination: " + dvdProductsInMike[0].ProductDestination);
            }
            else
            {
                _logger.LogInfo("DVD product service level: Not Set  Destination: " + dvdProductsInMike[0].ProductDestination);
            }

            try
            {
                if (State.Contains("PictureDVDMovieVolume"))
                {
                    Volume = (int)State["PictureDVDMovieVolume"];
                }
            }
            catch (Exception)
            {
            }
        }

        public virtual void BeginAnalysis()
        {
            SetupPictureDVD setup = new SetupPictureDVD();
            try
            {
                // Only stop the creation process if the app officially started this work in
                // EnteringForm above.
                if (_appStartsCreateMovie && _dvdMovieHelper.MovieCreationStarted)
                {
                    _startingAnalysis = true;
                    _dvdMovieHelper.StopCreateMovie();
                }
                else
                {
                    // PictureDVD's movie crearor is doing its own analysis.
                    _movieCreator.SetPreviewWindowHandle(_orderID, _previewWindowHandle);
                    _movieCreator.SetAudioSynchronization(_orderID, 6u);

                    // Add the DVD movie inputs to the DVD movie timeline.
                    AddPreviewImagesToMovie();

                    // Kick off the movie analysis.
                    _movieCreator.Analyze(_orderID, false);
                }
            }
            catch
            {
            }
        }

        public virtual void WaitForPreviewImages()
        {
            ICustomMovieSupport dvdProduct = _DVDProductInstance as ICustomMovieSupport;
            dvdProduct.OnCreateSubsampledMovieInputsEvent += new CreateSubsampledMovieInputsEventHandler(this.SubsampledMovieInputEventHandler);
            dvdProduct.CreateSubsampledMovieInputs();
        }

        public virtual void StartPreview()
        {
            _movieCreator.StartPreview(_orderID, 0);
        }
        public virtual void StopPreview()
        {
            _movieCreator.StopPreview(_orderID);
        }

        //
        // Properties
        //
        public virtual int TotalPreviewImages
        {
            get { return _totalPreviewImages; }
        }
        public virtual int TotalPreviewImagesReady
        {
            get
            {
                ICustomMovieSupport dvdProduct = _DVDProductInstance as ICustomMovieSupport;
                return _totalPreviewImages - dvdProduct.MovieInputsRemainingToBeSubsampled;
            }
        }
        public virtual long PreviewWindowHandle { set { _previewWindowHandle = value; } }
        public virtual int Volume 
        { 
            get { return _volume; }
            set 
            {
                _volume = value;
                AudioHelper.SetVolumeForPictureDVD(_volume);      // Set the volume. Volume != gain.
            }
        }
        public virtual int SystemVolume 
        { 
            get { return AudioHelper.GetSystemVolume(); }
        }
        public virtual int DVDQuantity
        {
            get {return _quantity;}
            set{ _quantity = value;}
        }
        public virtual int DVDMaxQuantity
        {
            get 
            { 
                SetupPictureDVD setup = new SetupPictureDVD();
                return setup.MaxDVDCopies;
            }
        }
        public virtual bool RenderErrorOccurred { get { return _renderError; } }

        //
        // Events
        //
        public event FormPreviewDVD.PreviewImageReadyHandler PreviewImageReady;
        public event FormPreviewDVD.AllPreviewImagesReadyHandler AllPreviewImagesReady;
        public event FormPreviewDVD.AnalysisProgressHandler AnalysisProgress;
        public event FormPreviewDVD.AnalysisCompleteHandler AnalysisComplete;
        public event FormPreviewDVD.PreviewCompleteHandler PreviewComplete;

        public override void HandleAction()
        {
            // Remove our event handlers first
            RemoveEventHandlers();
            _movieCreator.StopPreview(_orderID);

            // Set the system volume back.
            AudioHelper.RestoreSystemVolume();

            // Save our volume as a "session variable" so it's set for the next work flow.
            State["PictureDVDMovieVolume"] = _volume;

            IProductInstance prodInstance = _DVDProductInstance as IProductInstance;
            prodInstance.Quantity = _quantity;

            ICustomMovieSupport dvdProduct = _DVDProductInstance as ICustomMovieSupport;

            // Setup/retrieve the MovieName for PictureDVD
            SetupPictureDVD setup = new SetupPictureDVD();
            String PictureDVDMovieName = setup.DVD_MovieName;

            // We need to know the folder "above" the images folder, so we can find the videoFile (if it exists)
            IOrderAccessor orderAccessor = _session.GetBusinessObject("order-accessor") as IOrderAccessor;
            String PictureDVDMovieFileNameWithPath = orderAccessor.OrderAssetsFolderPath + "\\" + PictureDVDMovieName;
            State["appStartsCreateMovie"] = _appStartsCreateMovie;

            base.HandleAction();
        }
        public override void HandlePrevious()
        {
            // Remove our event handlers first
            RemoveEventHandlers();
            _movieCreator.StopPreview(_orderID);

            // Save our volume as a "session variable" so it's set for the next work flow.
            State["PictureDVDMovieVolume"] = _volume;

            base.HandlePrevious();
        }
        public override bool HandleStartOver()
        {
            // Remove our event handlers first
            RemoveEventHandlers();
            _movieCreator.StopPreview(_orderID);

            return base.HandleStartOver();
        }
        public override void HandleTimeout()
        {
            // Remove our event handlers first
            RemoveEventHandlers();
            _movieCreator.StopPreview(_orderID);

            base.HandleTimeout();
        }

        //
        // Event Handlers
        //
        protected virtual void SubsampledMovieInputEventHandler(System.Object sender, CreateSubsampledMovieInputsEventArgs args)
        {
            // All of the previews are ready.
            if (args.EventType == CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.AllDone)
            {
                if (AllPreviewImagesReady != null)
                    AllPreviewImagesReady();
            }
            // An image was subsampled and is ready for display.
            else if (args.EventType == CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.ImageComplete)
            {
                if (PreviewImageReady != null)
                    PreviewImageReady(_files.Length - (args.MovieInputsToProcess - args.MovieInputsProcessed));
            }
        }

        private void AddPreviewImagesToMovie()
        {
            // We use the RPmoviecreator for all media (images, movie, audio)
            try
            {
                // Remove any assets from the movie timeline that might have been added in a prior
                // invocation of the preview screen.
                _movieCreator.DeleteAllImages(_orderID);

                ICustomMovieSupport dvdProduct = _DVDProductInstance as ICustomMovieSupport;

                // Add all of the preview images to the DVD Timeline
                IProductInstance dvdProductInstance = _DVDProductInstance as IProductInstance;
                _files = dvdProduct.GetSubsampledMovieInputs();
                IProductItem[] itemSubsampled = dvdProduct.MovieInputs();
                for (int i = 0; i < _files.Length; i++)
                {
                        if (_files[i]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageReady && _files[i]._subsampledImageFileName != null && _files[i]._subsampledImageFileName.Length > 0)
                        {
                            _logger.LogInfo("About to add movie image " + _files[i]._subsampledImageFileName);
                            _movieCreator.AddImage(_orderID, _files[i]._subsampledImageFileName);
                        }
                        // RenderError, remove entries from DVDProductInstance
                        else if (_files[i]._subsampledImageFileStatus == SubsampledImageStatus.SubsampledImageFailed)
                        {
                            _renderError = true;
                            try
                            {
                                dvdProductInstance.RemoveProductItem(itemSubsampled[i]);
                            }
                            catch
                            {
                                // just continue on
                            }
                            try
                            {
                                dvdProduct.RemoveMovieInput(itemSubsampled[i]);
                            }
                            catch
                            {
                                // just continue on
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in AddPreviewImagesToMovie(): " + ex.ToString());
                throw ex;
            }
        }

        // Movie Creator Events
        private void OnAnalysisMovieProgress(string sJobId, int percentage)
        {
            if (AnalysisProgress != null)
                AnalysisProgress(percentage);
        }
        private void OnAnalysisMovieCompleted(string sJobId)
        {
            if (AnalysisComplete != null)
                AnalysisComplete();
        }
        private void OnAnalysisMovieFailed(string sJobId, int errCode)
        {
            if (AnalysisComplete != null)
                AnalysisComplete();
        }
        private void OnPreviewCompleted(string sJobId, int errCode)
        {
            if (PreviewComplete != null)
                PreviewComplete();
        }
        private void OnCreateMovieCompleted(string sJobId)
        {
            if (_startingAnalysis)
            {
                _startingAnalysis = false;

                // PictureDVD's movie creator is doing its own analysis.
                _movieCreator.SetPreviewWindowHandle(_orderID, _previewWindowHandle);
                _movieCreator.SetAudioSynchronization(_orderID, 6u);

                // Add the DVD movie inputs to the DVD movie timeline.
                AddPreviewImagesToMovie();

                // Kick off the movie analysis.
                _movieCreator.Analyze(_orderID, false);
            }
        }
        private void OnCreateMovieFailed(string sJobId, int errCode)
        {
            if (_startingAnalysis)
            {
                _startingAnalysis = false;

                // PictureDVD's movie creator is doing its own analysis.
                _movieCreator.SetPreviewWindowHandle(_orderID, _previewWindowHandle);
                _movieCreator.SetAudioSynchronization(_orderID, 6u);

                // Add the DVD movie inputs to the DVD movie timeline.
                AddPreviewImagesToMovie();

                // Kick off the movie analysis.
                _movieCreator.Analyze(_orderID, false);
            }
        }
		private void OnCreateMovieCancelled(string sJobId)
        {
            if (_startingAnalysis)
            {
                _startingAnalysis = false;

                // PictureDVD's movie creator is doing its own analysis.
                _movieCreator.SetPreviewWindowHandle(_orderID, _previewWindowHandle);
                _movieCreator.SetAudioSynchronization(_orderID, 6u);

                // Add the DVD movie inputs to the DVD movie timeline.
                AddPreviewImagesToMovie();

                // Kick off the movie analysis.
                _movieCreator.Analyze(_orderID, false);
            }
        }
    }
}
