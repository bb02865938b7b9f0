using System;
using Velneto.PM.AppObjects;
using Velneto.PM.Common;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Output.CD;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// Mediator class to allow passing of workflow metadata to discrete instances of FormBypassPreviewUSB class
    /// </summary>
    public class FormBypassPreviewUSBController : KioskFormController,
                                                        FormBypassPreviewUSB.IController
    {
        #region Private/Protected Members

        private LoggingHelper _logger;
        #region private members

        private int _totalPreviewImages;
        private String _orderID;
        #endregion private members

        protected string _defaultProductID;
        protected IUSBProductInstance _USBProductInstance;
        protected ISession _session;

        ///handle MIKE
        protected MIKE _mike;
        protected SubsampledMovieInputFileInfo[] _files;
        private bool _renderError;
        #endregion

        /// <summary>
        /// Has the app started the create movie task, i.e. this view started the process of creating a movie? This flag
        /// came into existence after the ability to choose which usb destination a user wants added.
        /// </summary>
        private bool _appStartsCreateMovie = false;

        /// <summary>
        /// Enabler string used to signify that Apex should be ableto choose the USB destination based on if the USB has an APEXLocalUSB file
        /// on it or not.
        /// </summary>
        private const string APEX_LOCALUSB_ENABLER = "APEXLocalUSB";

        #region Navigation related members

        /// <summary>
        /// Destination value for local USB
        /// </summary>
        private const string LOCALUSB_DESTINATION = "LocalUSB";

        #endregion

        public FormBypassPreviewUSBController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormBypassPreviewUSBController");

            _session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = _session.GetBusinessObject("mike") as MIKE;
        }

        
        /// <summary>
        /// Common code to initialize/reset the view status and any business logic
        /// related issues when entering the Preview screen
        /// </summary>
        public virtual void EnteringForm()
        {
            _renderError = false;
            _appStartsCreateMovie = false;
            _defaultProductID = State["default-product"].ToString();

            IProductInstance[] products = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());

            if (products.Length != 0)
            {
                _USBProductInstance = products[0] as IUSBProductInstance;
            }

            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;

            customMovieSupported.SuspendBackgroundSubsampling();

            _files = customMovieSupported.GetSubsampledMovieInputs();

            _totalPreviewImages = _files.Length;

            IOrderAccessor orderAccessor = (IOrderAccessor)_session.
                                           GetBusinessObject("order-accessor");

            // Cache the order ID
            int id = (int)orderAccessor.Order.Id;

            _orderID = id.ToString();

            // Check to see if this application is in post build process. APEX will only have this enabler. All 
            // other applications will not have this enabler which signifies that the app has to do the the LR movie
            // generation and submission to the PIC.
            if (!EnablerManager.IsDeviceEnabled(APEX_LOCALUSB_ENABLER))
            {
                _appStartsCreateMovie = true;
            }
                // This is the APEX app (PIC post build) so check to see if a destination was added and what it was
            else 
            {
                DiskRoutingHelper DROUTECFG = new DiskRoutingHelper();
                // The only time this app does not start the LR generation process is if the product contains a destination
                // of 1-Local USB or 2-Remote USB.
                if (DROUTECFG[LOCALUSB_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.FulfillLocal &&
                     DROUTECFG[LOCALUSB_DESTINATION] != DiskRoutingHelper.FulfillmentLocation.FulfillCentral)
                {
                    _appStartsCreateMovie = true;
                }
                else
                {
                    _appStartsCreateMovie = false;
                }
            }
            _logger.LogInfo("_appStartsCreateMovie = " + _appStartsCreateMovie.ToString());
        }

        /// <summary>
        /// Beginning of  thumbnail rendering process
        /// </summary>
        public virtual void WaitForPreviewImages()
        {
            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;

            customMovieSupported.OnCreateSubsampledMovieInputsEvent += SubsampledMovieInputEventHandler;
            customMovieSupported.CreateSubsampledMovieInputs();
            
        }

        public virtual int TotalPreviewImages
        {
            get
            {
                return _totalPreviewImages;
            }
        }

        public virtual int TotalPreviewImagesReady
        {
            get
            {
           
                ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;
                
                return _totalPreviewImages - customMovieSupported.MovieInputsRemainingToBeSubsampled;

            }
        }

        public virtual bool RenderErrorOccurred
        {
            get { return _renderError; }
        }

        #region Event: Preview image ready

        public event FormBypassPreviewUSB.PreviewImageReadyHandler PreviewImageReady;
        #endregion Event: Preview image ready

        #region Event: All preview images ready

        public event FormBypassPreviewUSB.AllPreviewImagesReadyHandler AllPreviewImagesReady;
        #endregion Event: All preview images ready

        #region Event: Analysis progress

        public event FormBypassPreviewUSB.AnalysisProgressHandler AnalysisProgress;
        #endregion Event: Analysis progress

        #region Event: Analysis complete

        public event FormBypassPreviewUSB.AnalysisCompleteHandler AnalysisComplete;
        #endregion Event: Analysis complete

        /// <summary>
        /// Records in the workflow state whether this app starts the create movie task, then continues.
        /// </summary>
        public override void HandleAction()
        {
            RemoveEventHandlers();

            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;

            SetupArchiveUSB setArchiveUSB = new SetupArchiveUSB();

            IOrderAccessor orderAccessor = _session.GetBusinessObject("order-accessor") as IOrderAccessor;
            State["appStartsCreateMovie"] = _appStartsCreateMovie;
            
            base.HandleAction();
        }

        #region helpers

        /// <summary>
        /// Event handler to update the progress information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void SubsampledMovieInputEventHandler(object sender, CreateSubsampledMovieInputsEventArgs args)
        {
            if (args.EventType == CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.RenderCompleted)
            {
                if (AllPreviewImagesReady != null)
                {
                    AllPreviewImagesReady();
                }
            }
            else if (args.EventType == CreateSubsampledMovieInputsEventArgs.CreateSubsampledMovieInputsEventType.MovieComplete)
            {
                if (PreviewImageReady != null)
                    {
                    PreviewImageReady(_files.Length - (args.MovieInputsToProcess - args.MovieInputsProcessed));
                    }
            }
        }

        /// <summary>
        /// Clean-up event handlers if a user leaves the view abnormally
        /// </summary>
        private void RemoveEventHandlers()
        {
            ICustomMovieSupport customMovieSupported = _USBProductInstance as ICustomMovieSupport;

            customMovieSupported.OnCreateSubsampledMovieInputsEvent -= SubsampledMovieInputEventHandler;
        }

        /// <summary>
        /// Aggregate function to pass new progress information
        /// </summary>
        /// <param name="sJobId"></param>
        /// <param name="percentage"></param>
        private void OnAnalysisMovieProgress(String sJobId, int percentage)
        {
            if (AnalysisProgress != null)
            {
                AnalysisProgress(percentage);
            }
        }

        /// <summary>
        /// Aggregate function to signal the file analysis is complete
        /// </summary>
        /// <param name="sJobId"></param>
        private void OnAnalysisMovieCompleted(String sJobId)
        {
            if (AnalysisComplete != null)
            {
                AnalysisComplete();
            }
        }

        /// <summary>
        /// Aggregate function to signal the file analysis is complete, but encountered an error
        /// </summary>
        /// <param name="sJobId"></param>
        /// <param name="errCode"></param>
        private void OnAnalysisMovieFailed(String sJobId, int errCode)
        {
            if (AnalysisComplete != null)
            {
                AnalysisComplete();
            }
        }

       
        #endregion helpers
    }
}
