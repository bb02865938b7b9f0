/*
 * Drives a kiosk screen that receives images over a wireless capture device and shows them as
 * paged thumbnails. On entry it makes sure a "source-collection-wireless" input source collection
 * exists in MIKE and is current, builds a thumbnail cache, and subscribes to thumbnail-cache and
 * wireless-device events. Each completed transfer triggers a capture-device source check, and its
 * completion handler adds any unseen files to the collection and refreshes the thumbnail page.
 * Every exit path (OK, back, start over, image selection, timeout) calls EndListenForEvents, which
 * disposes the cache, so EnteringForm must run again before the form is reused.
 */
namespace Velneto.PM.Views.Instructions
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.IO;

    using Microsoft.ApplicationBlocks.UIProcess;
    using static FormPrintScanInputDeviceInstructions;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.FileCaptureDevice;
    using Velneto.RetailPlatform.WirelessCapture;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Gui.Web;
	using Velneto.RetailPlatform.ProductSupport;
    using Velneto.PM.Common.Session;
    using Velneto.PM.AppObjects;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.EnablerManagement;

    /// <summary>
    /// Summary description for FormWirelessInstrutionsController.
    /// </summary>
    public class FormWirelessInstrutionsController : KioskFormController, IController, ThumbnailCache.ISupplyRenderables
    {
        /// <summary>
        /// Events raised by the device and thumbnail cache are logged through this helper; many
        /// failures are only logged, not rethrown.
        /// </summary>
        private LoggingHelper _logger;
        private MIKE _mike;
        /// <summary>
        /// Starts empty, but EnteringForm replaces it with the task session's own "session-state"
        /// table, so later writes here are seen by other forms in the same task.
        /// </summary>
        private Hashtable _sessionstate = new Hashtable();
        /// <summary>
        /// Rebuilt on every EnteringForm because EndListenForEvents disposes the previous instance.
        /// </summary>
        protected ThumbnailCache _thumbnailcache = null;
        /// <summary>
        /// The same device object as _capturedevice, fetched under a different interface; this view
        /// is used for the server and transfer events.
        /// </summary>
        private IWirelessCapture _wirelessdevice = null;
        protected IFileCaptureDevice _capturedevice = null;
        /// <summary>
        /// -1 means no page has been shown yet; GenerateThumbnail treats that value as the first
        /// call and starts a source check instead of paging.
        /// </summary>
        private int _currentPage = -1;
        /// <summary>
        /// Image count at entry; ThumbnailCache_OnImageReady flags only thumbnails beyond this
        /// count as new.
        /// </summary>
        protected int _initialImageCount = 0;
        /// <summary>
        /// File name from the last completed wireless transfer, used by CheckForImagesEvent to tell
        /// a replaced image from a new one.
        /// </summary>
        private string _curImageName = null;
        private string _dialogMessageKey = null;
        /// <summary>
        /// Written as a side effect of InputSourceContainsImage: the matching index, or 0 when
        /// nothing matched.
        /// </summary>
        private int _inputSourceIndex = 0;

        /// <summary>
        /// Array of files involved in this operation
        /// </summary>
        private IInputSource[] _inputsources
        {
            get
            {
                // Queries MIKE again on every access, so counts and indexes always reflect the
                // collection's current contents. It needs EnteringForm to have set _mike and the
                // collection key; a missing key makes ToString throw on null.
                return _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
            }
        }

        private int _maxThumbnailsPerPage = 10;


        /// <summary>
        /// This is used when the default non-all image constructor is called.
        /// </summary>
        public FormWirelessInstrutionsController(Navigator navigator)
            : base(navigator)
        {
            // The device lookup reads the task's session state, so the task session must already
            // hold "current-capture-device".
            _logger = new LoggingHelper("WirelessInstructionsController");

            //We need to create a pointer to the current wireless device. 
            try
            {
                Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                string currentDevice = sessionState["current-capture-device"].ToString();
                // The same device is cast to two interfaces; if either cast or the lookup fails
                // the exception is only logged and both fields may stay null.
                _wirelessdevice = (IWirelessCapture)DeviceManager.Instance.GetDevice(currentDevice);
                _capturedevice = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(currentDevice);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught trying to create wireless device" + ex.Message);
            }
        }

        #region " Event registration for IDevice "

        public event image_ReceivedHandler ImageReceived;


        public event image_IncomingHandler ImageIncoming;

        public event image_ErrorHandler ImageError;

        #endregion

        #region " Event registration for IController "

        public event ThumbNailReadyHandler ThumbnailReady;

        #endregion

        #region " Properties for IController "

        /// <summary>
        /// The number of images in any context.
        /// </summary>
        public int NumberOfImages
        {
            get
            {
                return _inputsources.Length;
            }
        }

        /// <summary>
        /// The maximum number of thumbnails that can be generated per page.
        /// </summary>
        public int MaxThumbnailsPerPage
        {
            get
            {
                return _maxThumbnailsPerPage;
            }
            set
            {
                _maxThumbnailsPerPage = value;
            }
        }

        #endregion

        /// <summary>
        /// Always accepts: no device check is done for the wireless form.
        /// </summary>
        public bool ValidateInputDevice()
        {
            // this is the FormWirelessInstrutionsController
            return true;
        }

        /// <summary>
        /// Invoked when the Flash Pro Enter process begins (after transition from previous state).
        /// </summary>
        public void EnteringForm()
        {
            Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

            // Refreshes MIKE and session state on every entry, since the form can be re-entered
            // for a different task.
            _mike = session.GetBusinessObject("mike") as MIKE;
            _sessionstate = (Hashtable)session.GetBusinessObject("session-state");
            _curImageName = null;

            FormActive = true;
            //We need to manage the input sources and put the images known to the device into 
            //the input source collection.  However we need to make the images local first.
            if (!_sessionstate.ContainsKey("current-input-source-collection") || (!"source-collection-wireless".Equals(_sessionstate["current-input-source-collection"].ToString())))
            {
                try
                {
                    // Scans existing collections so a wireless collection left over from an
                    // earlier entry is reused instead of created twice.
                    bool createNewInputCollection = true;
                    String[] inputsourcecollections = _mike.EnumInputSourceCollections();
                    foreach (string sourceCollection in inputsourcecollections)
                    {
                        if (sourceCollection.Equals("source-collection-wireless"))
                        {
                            createNewInputCollection = false;
                        }
                    }

                    if (createNewInputCollection)
                    {
                        _mike.CreateInputSourceCollection("source-collection-wireless", true, false, _capturedevice);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception caught trying to create wireless input source collection" + ex.Message);
                    // Unlike most failures here, this one is rethrown wrapped, so the form does
                    // not continue without a collection.
                    throw new Exception("FormWirelessInstructionsController - Exception creating the wireless input source collection", ex);
                }
                // Set even when the collection already existed, so _inputsources resolves to the
                // wireless collection from here on.
                _sessionstate["current-input-source-collection"] = "source-collection-wireless";
            }
            
            // Re-initing thumbsails
            CreateThumbnailCache();

            // Start listening for events
            ListenForEvents();

            // Since we should have everything on the device at this point, lets just initialize using the capture device.
            _capturedevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(this.CheckForImagesEvent);
            // The handler is attached before the check starts so a Complete event is not missed;
            // CheckForImagesEvent detaches itself on completion.
            _capturedevice.CheckForSources();
            _initialImageCount = NumberOfImages;
            // Points at the last existing image, or -1 when the collection is empty.
            State["CURRENTIMAGEINDEX"] = _initialImageCount - 1;
            _currentPage = -1;
            // Assigns each existing image to a page and slot. With 10 per page, the page counter
            // rises at i = 0, 10, 20, so image 0 goes to page 0 slot 0, image 9 to page 0 slot 9
            // and image 10 to page 1 slot 0.
            for (int i = 0; i < NumberOfImages; i++)
            {
                    // Remembering current page number
                    if (((i + 1) % _maxThumbnailsPerPage) == 1)
                    {
                        _currentPage++;
                    }

                    // Caching thumbnail
                    _thumbnailcache.InsertImage(_currentPage, (i % _maxThumbnailsPerPage));
            }

            if (NumberOfImages > 0)
            {
                // Shows the last page filled above; skipped when empty, leaving _currentPage at
                // -1.
                _thumbnailcache.SetPageSize(_maxThumbnailsPerPage, 1, 1, _currentPage);
            }  
        }

        /// <summary>
        /// Invoked when the Action Button (OK button) is clicked.
        /// </summary>
        public void ActionButtonClicked()
        {
            // With no images the form stays open and listening; only the dialog is shown.
            if (_inputsources.Length > 0)
            {
                EndListenForEvents();
                FormActive = false;
                Navigate("imagesfound");
            }
            else
            {
                KioskMessageBox MessageBox = new KioskMessageBox();
                MessageBox.TextColor = Color.White;
                MessageBox.LabelDatabaseKeys = "Common.OK";
                MessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                MessageBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                MessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                MessageBox.AutoDismissButtonIndex = 0;
                // The dialog closes itself after 300 seconds by pressing button 0, its only OK
                // button.
                MessageBox.AutoDismissSeconds = 300;
                MessageBox.ShowDialog();
                MessageBox.Dispose();
                MessageBox = null;
            }
        }

        /// <summary>
        /// Invoked when the Previous Button (Back button) on Instructions Window is clicked.
        /// </summary>
        public void PreviousButtonClicked()
        {
            // Stops listening before the device is told to clean up, so no transfer event arrives
            // during cleanup.
            EndListenForEvents();
            try
            {
                // Cleanup failures are logged and navigation continues.
                _wirelessdevice.CleanUpDirectory();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error trying to reset the device in FormWirelessInstructionsController: {0}", ex.ToString());
            }
            
        }

        /// <summary>
        /// Invoked when the Start Over Button (front panel) is clicked.
        /// </summary>
        public void StartOverButtonClicked()
        {
            EndListenForEvents();
        }

        /// <summary>
        /// Invoked when an image on preview form is selected.
        /// </summary>
        /// <param name="index"></param>
        public void ImageSelected(int index)
        {
            // Listening stops before any navigation so no device events reach this form after it
            // is left.
            EndListenForEvents();
            // Sets the selected image's quantity to 1 in the upsell helper, which ListenForEvents
            // started monitoring.
            Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.quantityChanged(index, 1);
            State["context-image-index"] = index;
            State["CURRENTIMAGEINDEX"] = index;
            // In single-image mode the selected source and a product item built from it are stored
            // in State for the next form; batch mode goes to preview with just the index.
            if (!this.UseBatchMode())
            {
                State["context-image-selected"] = _inputsources[index];
                State["context-item-id-selected"] = CreateProductItem(_inputsources[index]).Identifier;
                FormActive = false;
                Navigate("imageselected");
            }
            else
            {
                FormActive = false;
                Navigate("previewimage");
            }
        }

        /// <summary>
        /// Generate thumbnails.
        /// </summary>
        /// <param name="imagepage">Which page to generate thumbnails for.</param>
        public void GenerateThumbnail(int imagepage)
        {

            // The first call after entry with no images runs a source check so images that arrived
            // early are picked up; later calls just switch to the requested page when there are
            // images.
            if (_currentPage == -1) //this is our init. lets make sure that we can actually start
            {
                _capturedevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(this.CheckForImagesEvent);
                _capturedevice.CheckForSources();
            }
            else
            {
                if (NumberOfImages > 0)
                {
                    _currentPage = imagepage;
                    _thumbnailcache.SetPageSize(MaxThumbnailsPerPage, 1, 1, imagepage);
                }
            }
        }

        public bool UseBatchMode()
        {
            // A missing "application-mode" yields null, which compares unequal, so the default is
            // non-batch.
            return ("batch" == (string)State["application-mode"]);
        }

        /// <summary>
        /// Intentionally does nothing for this form.
        /// </summary>
        public void Button1Clicked()
        {
        }

        public void Button2Clicked()
        {
            // The second button behaves exactly like the OK button.
            ActionButtonClicked();
        }

        /// <summary>
        /// Indicator as to whether this form is running.
        /// </summary>
        public bool FormActive
        {
            get;
            set;
        }

        /// <summary>
        /// Set by IncomingImageErrorHandler to the message key for the last transfer error; null
        /// until an error occurs.
        /// </summary>
        public string DialogMessageKey
        {
            get { return _dialogMessageKey; }
        }

        /// <summary>
        /// Reports the index the incoming image will occupy: the existing index when a file with
        /// that name is already present (a replacement), otherwise the current count, which is the
        /// next free index. With 5 images and a new name, it reports 5.
        /// </summary>
        public void IncomingImageStartedHandler(Velneto.RetailPlatform.Device.WirelessDeviceType deviceType, string ObjectName)
        {
            if (ImageReceived != null)
            {
                int imageCount = 0;
                // The lookup also sets _inputSourceIndex, which is read just below.
                if (InputSourceContainsImage(ObjectName))
                {
                    if (_inputsources.Length > 0)
                    {
                        imageCount = _inputSourceIndex;
                    }
                }
                else
                {
                    imageCount = _inputsources.Length;
                }
                ImageReceived(imageCount, null);
            }
        }

        public void IncomingImageProgressUpdateHandler(Velneto.RetailPlatform.Device.WirelessDeviceType deviceType, string ObjectName, int BytesComplete, int ObjectLen)
        {
            if (ImageIncoming != null)
            {
                // Forwards raw progress so the form can drive its progress bar.
                ImageIncoming(ObjectName, BytesComplete, ObjectLen);
            }
        }

        public void IncomingImageReceiveCompleteHandler(Velneto.RetailPlatform.Device.WirelessDeviceType deviceType, string ObjectName)
        {
            //the the image received message with 100, 100.
            if (ImageIncoming != null)
            {
                // A null name with 100 of 100 bytes marks the progress as finished.
                ImageIncoming(null, 100, 100);
            }

            //after that lets ask the device itself to update.
            if (_wirelessdevice == null || _capturedevice == null)
            {
                _logger.LogErr("The device == null");
                return;
            }

            // Remembered so CheckForImagesEvent can decide whether this transfer replaced an
            // existing image.
            _curImageName = ObjectName.ToString();
            // Each completed transfer attaches the handler again before checking; the handler
            // detaches itself on completion, so it runs once per check.
            _capturedevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(this.CheckForImagesEvent);
            _capturedevice.CheckForSources();

        }
        public void IncomingImageErrorHandler(Velneto.RetailPlatform.Device.WirelessDeviceType deviceType, Velneto.RetailPlatform.Device.ErrorType error, object errorInformation)
        {
            _logger.LogErr("Error receiving file " + deviceType.ToString() + error.ToString());

            // Image Format erro
            if (error == ErrorType.IMAGE_FORMAT)
            {
                _dialogMessageKey = "FormWirelessInstructions.BadImageFormat"; 
            }
            else //all other ones treat as general error
            {
                _dialogMessageKey = "FormWirelessInstructions.GeneralError";
            }

            // Error processing incoming file
            if (ImageIncoming != null)
            {
                // Resetting progress bar
                ImageIncoming(null, 100, 100);
            }

            // The error event carries the current image count so the form can keep its display in
            // step.
            if (ImageError != null)
            {
                // Calling image error handler
                ImageError(_inputsources.Length);
            }
        }

        /// <summary>
        /// Listeners for wireless events.
        /// </summary>
        protected virtual void EndListenForEvents()
        {
            // The whole teardown shares one try, so a failure partway (for example, a null device)
            // leaves later steps undone and is only logged.
            try
            {
                // The cache is stopped, unsubscribed, flushed and disposed, so any later thumbnail
                // use needs a new cache from CreateThumbnailCache.
                _thumbnailcache.StopCaching();
                _thumbnailcache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                _thumbnailcache.FlushCache();
                _thumbnailcache.Dispose();

                // Ending listen for events.
                IWirelessEvents eventobject = (IWirelessEvents)_wirelessdevice;
                eventobject.WirelessObjectError -= new RetailPlatform.Device.WirelessObjectErrorHandler(this.IncomingImageErrorHandler);
                eventobject.WirelessObjectReceiveComplete -= new RetailPlatform.Device.WirelessObjectReceiveCompleteHandler(this.IncomingImageReceiveCompleteHandler);
                eventobject.WirelessObjectReceiveProgressUpdate -= new RetailPlatform.Device.WirelessObjectReceiveProgressUpdateHandler(this.IncomingImageProgressUpdateHandler);
                eventobject.WirelessObjectReceiveRequest -= new RetailPlatform.Device.WirelessObjectReceiveRequestHandler(this.IncomingImageStartedHandler);
                // The device server is stopped after its handlers are removed so no event reaches
                // a form that is leaving.
                _wirelessdevice.StopServer();

                // Removes a source-check handler that may still be attached if a check never
                // completed.
                if (_capturedevice != null)
                {
                    _capturedevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(this.CheckForImagesEvent);
                }
            }

            catch (Exception ex)
            {
                _logger.LogErr("Exception caught trying to end listen for events " + ex.Message);
            }

        }

        /// <summary>
        /// Listeners for wireless events.
        /// </summary>
        protected virtual void ListenForEvents()
        {
            // Expects CreateThumbnailCache to have run first, since it subscribes to
            // _thumbnailcache; failures are logged and the form carries on without listening.
            try
            {
                // Starting listen for events.
                _thumbnailcache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.startMonitoring(State);
                _thumbnailcache.StartCaching();

                // The server is started before its events are subscribed to, so a transfer that
                // begins in between is not reported to this form.
                _wirelessdevice.StartServer();
                IWirelessEvents eventobject = (IWirelessEvents)_wirelessdevice;
                eventobject.WirelessObjectError += new RetailPlatform.Device.WirelessObjectErrorHandler(this.IncomingImageErrorHandler);
                eventobject.WirelessObjectReceiveComplete += new RetailPlatform.Device.WirelessObjectReceiveCompleteHandler(this.IncomingImageReceiveCompleteHandler);
                eventobject.WirelessObjectReceiveProgressUpdate += new RetailPlatform.Device.WirelessObjectReceiveProgressUpdateHandler(this.IncomingImageProgressUpdateHandler);
                eventobject.WirelessObjectReceiveRequest += new RetailPlatform.Device.WirelessObjectReceiveRequestHandler(this.IncomingImageStartedHandler);


            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught trying to end listen for events " + ex.Message);
            }
        }

        protected virtual void CheckForImagesEvent(object sender, System.EventArgs args)
        {
            // Ignores every event except a CheckForSourcesEventArgs of type Complete;
            // progress-type events leave the handler attached.
            if (!(args is CheckForSourcesEventArgs))
            {
                return;
            }
            else if (((CheckForSourcesEventArgs)args)._checkForSourcesEventType != CheckForSourcesEventArgs.CheckForSourcesEventType.Complete)
            {
                return;
            }
            // Detached once complete so each CheckForSources call is handled once; callers
            // reattach before every check.
            _capturedevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(this.CheckForImagesEvent);

           //we need more images than we currently have,  
            int numberOfDeviceSources = _capturedevice.NumberOfSources;

            //images have been removed from a non-wireless device, so ignore event
            if (numberOfDeviceSources < 0 && NumberOfImages == numberOfDeviceSources)
            {
                _currentPage = NumberOfImages / MaxThumbnailsPerPage;
                _thumbnailcache.SetPageSize(MaxThumbnailsPerPage, 1, 1, _currentPage);
                return;
            }
            else if (NumberOfImages < numberOfDeviceSources)
            {
                //we need more!
                AddNewSources();
                if (ImageIncoming != null)
                {
                    ImageIncoming(null, 100, 100);
                }

                _thumbnailcache.SetPageSize(MaxThumbnailsPerPage, 1, 1, _currentPage);
            }
            else if (NumberOfImages == numberOfDeviceSources )
            {
                //are we replacing an existing image?
                if (InputSourceContainsImage(_curImageName))
                {
                    _currentPage = _inputSourceIndex / MaxThumbnailsPerPage;
                    _thumbnailcache.FlushPage(_currentPage);
                }
                else
                {
                    AddNewSources();
                }

                if (ImageIncoming != null)
                {
                    ImageIncoming(null, 100, 100);
                }

                _thumbnailcache.SetPageSize(MaxThumbnailsPerPage, 1, 1, _currentPage);
            }
            else
            {
                // The collection holds more images than the device reports; AddNewSources still
                // runs and adds only device files not already present.
                AddNewSources();
                if (ImageIncoming != null)
                {
                    ImageIncoming(null, 100, 100);
                }

                _thumbnailcache.SetPageSize(MaxThumbnailsPerPage, 1, 1, _currentPage);
            }
        }

        /// <summary>
        /// Creates a product item.
        /// </summary>
        /// <returns></returns>
        private IProductItem CreateProductItem(IInputSource inputSource)
        {
            IProductItem productitem = null;
            try
            {
                Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                // Read fresh from the task session into a local that shadows the field of the same
                // name.
                MIKE _mike = session.GetBusinessObject("mike") as MIKE;
                string destination = "";
                String[] productDestinations = null;

                // An empty or missing current product falls back to the application's default
                // product.
                string productId = (string)State["CURRENTPRODUCTID"];
                if ((productId == null) || (productId.Length == 0))
                {
                    productId = (string)State["default-product"];
                }

                string mediaId = (string)State["media-type"];
                string applicationName = (string)State["application-name"];

                string sDestination = (string)State["Destination"];
                if (sDestination == null)
                {
                    sDestination = "";
                }

                // Tells the product support lookup whether the behind-the-counter thermal
                // destination is in play.
                bool hasTCThermalDestination = false;
                if (sDestination.Equals("BehindTheCounterThermal"))
                {
                    hasTCThermalDestination = true;
                }

                Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productId, mediaId, hasTCThermalDestination, out productDestinations);
                // The first available destination is used; with none, an empty destination is
                // passed to MIKE.
                if (productDestinations != null && productDestinations.Length > 0)
                {
                    destination = productDestinations[0];
                }

                productitem = _mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, inputSource, productId, destination, applicationName, null);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing MIKE object, surfaces as a wrapped exception to
                // ImageSelected.
                throw new Exception("FormWirelessInstructionsController - Exception creating a product item to use", ex);
            }
            return productitem;
        }

        /// <summary>
        /// This method will add new the new sources to the list of input sources
        /// </summary>
        private void AddNewSources()
        {
            // Walks every device source and adds those whose OriginalFileName is not yet in the
            // collection, one at a time, so each addition gets its own page and slot.
            int numberOfDeviceSources = _capturedevice.NumberOfSources;
            ISource[] sources = new ISource[1];
            //Add the image to the cache
            string inputSourceCollection = _sessionstate["current-input-source-collection"].ToString();
            for (int i = 0; i < numberOfDeviceSources; i++)
            {
					sources[0] = _capturedevice.GetSource(i);
                    bool imageAlreadyInInputSource = false;
                    // Fetched again on every pass so sources added earlier in this loop are
                    // counted as present.
                    IInputSource[] inputSources = _mike.GetSources(inputSourceCollection);

                    for (int j = 0; j < NumberOfImages; j++)
                    {
                        if (sources[0].OriginalFileName == inputSources[j].Source.OriginalFileName)
                        {
                            imageAlreadyInInputSource = true;
                            break;
                        }
                    }

                    if (!imageAlreadyInInputSource)
                    {
                        _mike.AddSources(sources, inputSourceCollection, State["application-name"].ToString());
                        // After an add, the new image is the last one; with 11 images and 10 per
                        // page it goes to page 1, slot 0, and _currentPage moves there so the
                        // caller shows that page.
                        _currentPage = (NumberOfImages - 1) / MaxThumbnailsPerPage;
                        _thumbnailcache.InsertImage(_currentPage, ((NumberOfImages - 1) % MaxThumbnailsPerPage));
                        
                    }

            }
        }

        /// <summary>
        /// Handling timeout.
        /// </summary>
        public override void HandleTimeout()
        {
            // Stops device and cache events before the base class handles the timeout.
            EndListenForEvents();
            base.HandleTimeout();
        }

        /// <summary>
        /// Invoked when an image is ready, raise corresponding event - interface only.
        /// </summary>
        /// <param name="pageIndex">Page index that the generated thumbnail belongs to.</param>
        /// <param name="imageIndexWithinPage">Image index on the page.</param>
        /// <param name="imageIndexOverall">Zero-based index of image in collection.</param>
        /// <param name="img">Thumbnail return from cache.</param>
        protected void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            // This should never happen, but just in case..
            if ((pageIndex != _currentPage) || (imageIndexOverall >= this.NumberOfImages))
            {
                return;
            }

            // Checking for new image
            bool isNewImage = false;
            // Marks only the last image as new, and only when the count has grown since entry
            // outside batch mode. Entering with 3 images and receiving a fourth flags index 3.
            if (!this.UseBatchMode() &&
                (this.NumberOfImages > _initialImageCount) &&
                (imageIndexOverall == (this.NumberOfImages - 1)))
            {
                isNewImage = true;
            }

            // Taking care of the event.
            if (ThumbnailReady != null)
            {
                ThumbnailReady(imageIndexOverall, img, isNewImage);
            }
        }

        /// <summary>
        /// This determines if the input source list contains the passed
        /// in file and if it does, it will store the index of the image
        /// in _inputSourceIndex.
        /// </summary>
        /// <param name="fileName">Path to file.</param>
        /// <returns></returns>
        private bool InputSourceContainsImage(string fileName)
        {
            string tempFile;
            int loc;

            bool found = false;


            // Reset first so a failed search leaves 0, not the previous match.
            _inputSourceIndex = 0;

            for (int index = 0; index < this.NumberOfImages; index++)
            {
                tempFile = _inputsources[index].Source.OriginalFileName;
                // Compares only the part after the last backslash with the given name; with no
                // backslash LastIndexOf gives -1 and the whole string is used.
                loc = tempFile.LastIndexOf(@"\");
                tempFile = tempFile.Substring(loc + 1);

                if (tempFile == fileName)
                {
                    found = true;
                    _inputSourceIndex = index;
                    break;
                }
            }
            return found;
        }

        private void CreateThumbnailCache()
        {
            // Passes this controller as the renderable supplier, so the cache reads Count and
            // GetRenderableImage below and sizes pages from MaxThumbnailsPerPage.
            _thumbnailcache = new ThumbnailCache(this, 100, MaxThumbnailsPerPage, 1, 1, 0, 1);

        }

        #region " ISupplyRenderables Support "

        /// <summary>
        /// The thumbnail cache uses this method to get the # of images that can be rendered.
        /// </summary>
        public int Count
        {
            get
            {
                return _inputsources.Length;
            }
        }

        /// <summary>
        /// The thumbnail cache uses this method to get the actual renderable image in the collection.
        /// </summary>
        /// <param name="index">Index of the image to be rendered.</param>
        /// <returns>Return the IRenderable object in the collection.</returns>
        public IRenderable GetRenderableImage(int index)
        {
            // Out-of-range indexes return null instead of throwing, since the collection can
            // shrink or change between cache requests.
            if (index >= Count || index < 0)
                return null;
            // The collection's source object itself is handed to the cache as the renderable
            // image.
            return (IRenderable)_inputsources[index].Source;
        }

        #endregion
    }
}
