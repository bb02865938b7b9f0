namespace Velneto.DPS.EnterOrder{
    using System;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.PrintScanner;

    /// <summary>
    /// Implements logic for form to scan a single print.
    /// </summary>
    class FormScanOnePrintController : FormScanManyPrintsController, FormScanOnePrint.ScannerDeviceInterface3
    {
        /// <summary>
        /// The print scanner client, used to communicate with the scanner service.
        /// </summary>
        private ScannerClient _client;
        /// <summary>
        /// The current image being scanned, or null when idle or finished..
        /// </summary>
        private String _currentimage;
        /// <summary>
        /// The scan size the user has chosen (on the previous form).
        /// </summary>
        private String _scansize;
        /// <summary>
        /// Control flag for accepting only one new image.
        /// </summary>
        private bool _awaitingaccept;
        /// <summary>
        /// Logger.
        /// </summary>
        private LoggingHelper _log;
        //--------------------------------------------------------------------
        /// <summary>
        /// Constructor, sets up logger and talks to scanner helper.
        /// </summary>
        /// <param name="navigator">The navigator.</param>
        public FormScanOnePrintController(Navigator navigator) : base(navigator)
        {
            _log = new LoggingHelper("FormScanOnePrintController");
            _client = Velneto.DPS.AppObjects.FlatbedScannerHelper.Instance.ScannerInterface;
            if (_client == null || !_client.DeviceHealthy)
                _log.LogErr("Scanner client not healthy!");
        }

        //------------------------------Button state--------------------------------------
        /// <summary>
        /// State delayed accept for the DONE SCANNING button.
        /// </summary>
        /// <returns>False if accepted.</returns>
        public override bool EnableDoneScanningKey()
        {
            switch (_currentstate)
            {
            case ScannerState.MaxFrames:
            case ScannerState.Init:
            case ScannerState.Idle:
            case ScannerState.Error:
                if (_numImgScanned > 0 && NumAcceptedImages > 0)
                {
                    return true;
                }
                return false;
            case ScannerState.Done:
            case ScannerState.Scanning:
                return false;
            default:
                return true;
            }
        }
        /// <summary>
        /// State for the RETRY button.
        /// </summary>
        /// <returns>False if disabled.</returns>
        public override bool EnableRetryOrderKey()
        {
            switch (_currentstate)
            {
            case ScannerState.Scanning:
                return false;
            case ScannerState.Init:
            case ScannerState.Done:
            case ScannerState.Error:
            case ScannerState.Idle:
                return true;
            case ScannerState.MaxFrames:
                if (_awaitingaccept)
                    return true;
                else 
                return false;
            default:
                return true;
            }
        }
        /// <summary>
        /// State for the STOP FILM button.
        /// </summary>
        /// <returns>False if disabled.</returns>
        public override bool EnableStopFilmKey()
        {
            switch (_currentstate)
            {
            case ScannerState.Idle:
            case ScannerState.Error:
            case ScannerState.Init:
            case ScannerState.Done:
            case ScannerState.MaxFrames:
                return false;
            case ScannerState.Scanning:
                return true;
            default:
                return true;
            }
        }
        /// <summary>
        /// Video key based on current state.
        /// </summary>
        /// <returns>Key string.</returns>
        public override string VideoDatabaseKey()
        {
            switch (_currentstate)
            {
                case ScannerState.Init:
                case ScannerState.Scanning:
                case ScannerState.Done:
                case ScannerState.Error:
                case ScannerState.Idle:
                case ScannerState.MaxFrames:
                    if (_client.GetScannerModel() == "PS11")
                        return "FormScanOnePrint.InsertPrintPS11";
                    return "FormScanOnePrint.InsertPrintPS12";
                default:
                    return "FormScanOnePrint.InsertPrintPS12";
           }
        }
        /// <summary>
        /// Tab icon.
        /// </summary>
        /// <returns>Tab icon string.</returns>
        public override string TabIndictor()
        {
            switch (_currentstate)
            {
            case ScannerState.MaxFrames:
                return "Warning";
            case ScannerState.Error:
                return "Error";
            case ScannerState.Init:
            case ScannerState.Done:
            case ScannerState.Scanning:
            case ScannerState.Idle:
                return "None";
            default:
                return "None";
            }
        }
        /// <summary>
        /// State for the thumbnail.
        /// </summary>
        /// <returns>ThumbnailMode enum.</returns>
        public override ThumbnailMode GetThumbnailMode()
        {
            switch (_currentstate)
            {
            case ScannerState.Done:
                return ThumbnailMode.LargeThumbnail;
            case ScannerState.Init:
            case ScannerState.Scanning:
            case ScannerState.Error:
                return ThumbnailMode.NoThumbnail;
            case ScannerState.Idle:
                return ThumbnailMode.SmallThumbnails;
            case ScannerState.MaxFrames:
                if (_awaitingaccept)
                    return ThumbnailMode.LargeThumbnail;
                else
                    return ThumbnailMode.SmallThumbnails;
            default:
                return ThumbnailMode.NoThumbnail;
            }
        }
        /// <summary>
        /// State for clear error button.
        /// </summary>
        /// <returns>True if enabled.</returns>
        public override bool EnableClearError()
        {
            switch (_currentstate)
            {
            case ScannerState.Init:
            case ScannerState.Scanning:
            case ScannerState.Error:
            case ScannerState.Idle:
            case ScannerState.MaxFrames:
                return false;
            case ScannerState.Done:
                return true;
            default:
                return false;
            }
        }

        //-------------------------------External actions-------------------------------
        /// <summary>
        /// Subscribe to all scanner events, and init the device.
        /// </summary>
        public override void EnteringForm()
        {
            //reset
            _currentstate = ScannerState.Init;
            UpdateFormStatus("FormScanOnePrint.Initializing");
            //subscribe
            _client.OnPrescanStart += new EventHandler<ClientScanEventArgs>(ScanProgressUpdate);
            _client.OnPrescanProgress += new EventHandler<ClientScanProgressEventArgs>(ScanProgressUpdate);
            _client.OnPrescanEnd += new EventHandler<ClientScanEndEventArgs>(OnScanEnd);
            _client.OnScanStart += new EventHandler<ClientScanEventArgs>(ScanProgressUpdate);
            _client.OnScanProgress += new EventHandler<ClientScanProgressEventArgs>(ScanProgressUpdate);
            _client.OnScanEnd += new EventHandler<ClientScanEndEventArgs>(OnScanEnd);
            _client.CheckForSourcesEvent +=new CheckForSourcesEventHandler(ICaptureDevice_CheckForSourcesEvent);
            //init
            InitializeForm();
            _client.InitDevice();
        }
        /// <summary>
        /// Unsubscription.
        /// </summary>
        public override void LeavingForm()
        {
            //accept is no longer a state, we're leaving
            _awaitingaccept = false;
            //unsubscribe
            _client.OnPrescanStart -= new EventHandler<ClientScanEventArgs>(ScanProgressUpdate);
            _client.OnPrescanProgress -= new EventHandler<ClientScanProgressEventArgs>(ScanProgressUpdate);
            _client.OnPrescanEnd -= new EventHandler<ClientScanEndEventArgs>(OnScanEnd);
            _client.OnScanStart -= new EventHandler<ClientScanEventArgs>(ScanProgressUpdate);
            _client.OnScanProgress -= new EventHandler<ClientScanProgressEventArgs>(ScanProgressUpdate);
            _client.OnScanEnd -= new EventHandler<ClientScanEndEventArgs>(OnScanEnd);
            _client.CheckForSourcesEvent -= new CheckForSourcesEventHandler(ICaptureDevice_CheckForSourcesEvent);
            //
            base.LeavingForm();
        }
        /// <summary>
        /// Nothing to release for a single print scan.
        /// </summary>
        protected override void DeInitializeForm()
        {
        }
        /// <summary>
        /// Pause.
        /// </summary>
        protected override void CancelScan()
        {
            //stop, change state (dont if maxframes since we're done anyway)
            if (_currentstate != ScannerState.MaxFrames)
            {
                if (_numImgScanned > 0)
                    _currentstate = ScannerState.Idle;
                else
                    _currentstate = ScannerState.Init;
            }
            //
            _client.CancelScan();
            UpdateFormStatus("FormScanOnePrint.Paused");
        }
        /// <summary>
        /// Retries the order.
        /// </summary>
        public override void RetryOrder()
        {
            //new hr scan, clear current image name
            _currentimage = null;
            //next state by default, the scan certainly happens
            _currentstate = ScannerState.Scanning;

            //if the last scan was the max frame scan, then back way up
            if (_awaitingaccept)
            {
                //not awaiting any more, we are rescanning this
                _awaitingaccept = false;
                //save max scans by only doing max frames - 1
                //num scanned = max frames - 1
                //ready to read = max frames
                //but we want another one, so do ready to read - 1, no scans read yet
                //inserindex = number ready to read
                //chop off the last one (0 based)
                if (_insertindex != 0)
                    _insertindex--;
                //last image didnt get counted because it goes back
                if (_numImgScanned != 0)
                    _numImgScanned--;
                //blow away the old image
                try
                {
                    _rawimagesfiles.RemoveAt(_insertindex);
                    _sortimagesources.RemoveAt(_insertindex);
                    _thumbnailcache.RemoveImage(_insertindex);
                    UpdateThumbnailCache();
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught trying to update arraylists while awaiting accept. " + e.Message + e.StackTrace);
                }
            }
            //We have to do a CheckForSources first so we don't get a Scanning Error
            if (_scansize == "FormScanOne.AutoDetect")
            {
                if (_client.CheckForSources())
                    _log.LogInfo("Beginning prescan.");
                else
                {
                    EnterErrorState("Failed CheckForSources during prescan.",true);
                    return;
                }
            }
            else
            {
                if (_client.CheckForSources(this.PrintScanSize.height, this.PrintScanSize.width))
                    _log.LogInfo("Beginning prescan.");
                else
                {
                    EnterErrorState("Failed CheckForSources during prescan.",true);
                    return;
                }
            }
            
            _currentstate = ScannerState.Scanning;
            //update
            UpdateFormStatus("FormScanOnePrint.Scanning");
        }
        /// <summary>
        /// Clear error.
        /// </summary>
        public override void ClearError()
        {
            try
            {
                //get previously scanned image, with old rotation and old layout
                AcceptedInputSources inputsource = _sortimagesources[_insertindex - 1] as AcceptedInputSources;
                ImageEdits edits = inputsource.img;

                //64045 rotate it
                IEditFormHelper orientationFormHelper = edits.BeginEdit(EditNames.ReorientName, false);
                //Check if it's already in the chain
                if (!edits.EditIsInChain(EditNames.ReorientName))
                {
                    //It's not, so add it now.
                    edits.AddEdit();
                }
                Orientation curorientation = orientationFormHelper.ReadNamedOrientationParameter("Orientation");
                Orientation neworientation = Orientation.Portrait;
                switch (curorientation)
                {
                    case Orientation.Portrait:
                        neworientation = Orientation.PortraitInverted;
                        break;
                    case Orientation.LandscapeClockwise:
                        neworientation = Orientation.Landscape;
                        break;
                    case Orientation.PortraitInverted:
                        neworientation = Orientation.LandscapeClockwise;
                        break;
                    case Orientation.Landscape:
                        neworientation = Orientation.Portrait;
                        break;
                }

                orientationFormHelper.WriteNamedOrientationParameter("Orientation",
                                                                     neworientation);
                edits.EndEdit(true);

                //Remove the old image from the cache and regenerate a new one.
                _thumbnailcache.FlushImage(_insertindex - 1);
                LargeImageReady(_insertindex - 1, edits);
            }
            catch (Exception e)
            {
                _log.LogErr("An error ocurred while rotating an image. {0}", e.ToString());
            }
        }
        /// <summary>
        /// Call back for selected thumbnails.
        /// </summary>
        /// <param name="index">Index of the image that was clicked.</param>
        /// <param name="selected">if it is selected or deselected</param>
        /// <returns>true if okay to select</returns>
        public override bool SetSelectedImage(int index, bool selected)
        {
            bool ret = base.SetSelectedImage(index, selected);
            UpdateFormStatus("FormScanOnePrint.Idle");
            return ret;
        }

        /// <summary>
        /// Handles the CheckForSources event.
        /// </summary>
        /// <param name="sender">Event sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void ICaptureDevice_CheckForSourcesEvent(object sender, EventArgs e)
        {
            CheckForSourcesEventArgs args = (CheckForSourcesEventArgs)e;
            switch (args._checkForSourcesEventType)
            {
                case CheckForSourcesEventArgs.CheckForSourcesEventType.FAILED:
                    EnterErrorState("Failed CheckForSources " + args._error,true);
                    break;
                case CheckForSourcesEventArgs.CheckForSourcesEventType.SUCCESSFUL:
                    _log.LogInfo("Check for sources complete.");
                    DoHighResolutionScan();
                    break;
            }
        }

        /// <summary>
        /// Scan to FULL logic.
        /// </summary>
        private void DoHighResolutionScan()
        {
            _log.LogInfo("Beginning scan.");

            IScanImageSource2 source = (IScanImageSource2)_client.GetSource(0);
            if (source.HasImageData)
            {
                source.DataCaptureEvent -= new DataCaptureEventHandler(IScanImageSource_DataCaptureEvent);
                source.DataCaptureEvent += new DataCaptureEventHandler(IScanImageSource_DataCaptureEvent);

                source.PerformHiResScan(true, _foregroundorderid, Resolution);
            }
            else
                EnterErrorState("Failed HasImageData - no print on the platen?",true);
        }

        /// <summary>
        /// Handles when capture data is available from the source.
        /// </summary>
        /// <param name="sender">Event sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void IScanImageSource_DataCaptureEvent(object sender, EventArgs e)
        {
            DataCaptureEventArgs ccea = e as DataCaptureEventArgs;
            switch (ccea.mCaptureEventType)
            {
                case DataCaptureEventArgs.CaptureEventType.CaptureStart:
                case DataCaptureEventArgs.CaptureEventType.CaptureProgress:
                    _log.LogInfo("Capturing. . ." + ccea.mProgress.ToString() + "/100");
                    break;
                case DataCaptureEventArgs.CaptureEventType.CaptureComplete:
                    _log.LogInfo("Capture complete.");
                    docscannerEvents_PageEnded(_currentimage);
                    _currentimage = null;
                    break;
                case DataCaptureEventArgs.CaptureEventType.CaptureError:
                    EnterErrorState("Failed DoHighResolutionScan " + ccea.mError,false);
                    break;
            }
        }

        /// <summary>
        /// Prescan or LR reported scan start.
        /// </summary>
        /// <param name="sender">Event sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void ScanProgressUpdate(object sender, ClientScanEventArgs e)
        {
            _log.LogInfo("Scan to " + e.FileName + " started.");
            _currentimage = e.FileName;
        }
        /// <summary>
        /// Scan (for prescan or LR) ended.
        /// </summary>
        /// <param name="sender">Event sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnScanEnd(object sender, ClientScanEndEventArgs e)
        {
            float Width = float.NaN;
            float Height = float.NaN;
            float Resolution = float.NaN;
            if (e.InformationForScan != null)
            {
                Width = e.InformationForScan.ImageRight - e.InformationForScan.ImageLeft;
                Height = e.InformationForScan.ImageBottom - e.InformationForScan.ImageTop;
                Resolution = e.InformationForScan.Resolution;
            }
            _log.LogInfo("Scan done: ", Width, Height, Resolution, e.Result == ClientScanResult.COMPLETED ? " scan completed" : " scan failed");
        }

        /// <summary>
        /// Property to get the input paper size.
        /// </summary>
        private InputScanSize PrintScanSize
        {
            get
            {
                InputScanSize returnvalue = new InputScanSize();
                switch (this._scansize)
                {
                    case "2.5x3.25":
                        returnvalue.height = 3.25F;
                        returnvalue.width = 2.5F;
                        break;
                    case "3.5x5":
                        returnvalue.height = 5F;
                        returnvalue.width = 3.5F;
                        break;
                    case "4x6":
                        returnvalue.height = 6F;
                        returnvalue.width = 4F;
                        break;
                    case "5x7":
                        returnvalue.height = 7F;
                        returnvalue.width = 5F;
                        break;
                    case "8x10":
                        returnvalue.height = 8F;
                        returnvalue.width = 10F;
                        break;
                    case "FormScanOne.FullSize":
                    default:
                        returnvalue.height = 8F;
                        returnvalue.width = 12F;
                        break;
                }
                return returnvalue;
            }
        }
        /// <summary>
        /// Generic handler for anything that might be wrong with the scanner.
        /// </summary>
        /// <param name="error">Presumed error string.</param>
        /// <param name="emptyfeeder">Error due to no prints.</param>
        private void EnterErrorState(string error, bool emptyfeeder)
        {
            _log.LogErr("Scanner error: " + error);
            _currentstate = ScannerState.Error;
            if (emptyfeeder)
            {
                UpdateFormStatus("FormScanManyPrints.BUMMER_0imgs");
            }
            else
                UpdateFormStatus("FormScanOnePrint.Error");
        }

        /// <summary>
        /// Property to get the resolution of the scan to r based on the settings requested.
        /// </summary>
        private float Resolution
        {
            get
            {
                float resolution = 0F;
                switch (Velneto.DPS.AppObjects.OrderSettingsHelper.GetScanResolution(Velneto.RetailPlatform.BusinessObjects.InputSource.PrintScanner))
                {
                    default:
                        resolution = 300F;
                        break;
                    case Velneto.RetailPlatform.BusinessObjects.FilmScanResolution.Medium:
                        resolution = 400F;
                        break;
                    case Velneto.RetailPlatform.BusinessObjects.FilmScanResolution.High:
                        resolution = 600F;
                        break;
                }
                return resolution;
            }
        }

        //--------------------------------POST SUBMIT-----------------------------------
        /// <summary>
        /// Handler for when the scanner says the page is done.
        /// </summary>
        /// <param name="fileName">Full file path string.</param>
        protected override void docscannerEvents_PageEnded(string fileName)
        {
            _log.LogInfo("Print Scanner page received: " + fileName);
            try
            {
                if (_client == null)
                {
                    _log.LogErr("The device == null");
                    return;
                }
                ISource source = _client.GetSource(0);

                UpdateFormStatus("FormScanOnePrint.Done");
                _currentstate = ScannerState.Done;
                AddImagetoList(source);
                //and tell our base class controller to do his post job
                docscannerEvents_TaskEnded();
                //again
                UpdateFormStatus("FormScanOnePrint.Done");
                //keep the last for subscribing with accept or rescan
                _awaitingaccept = true;
            }
            catch (Exception e) 
            {
                _log.LogErr("docscannerEvents_PageEnded error: " + e.Message + e.StackTrace);
            }
        }
        #region ScannerDeviceInterface2 Members

        /// <summary>
        /// State for choosing to accept latest scan.
        /// </summary>
        public bool EnableAccept
        {
            get
            {
                switch (_currentstate)
                {
                    case ScannerState.Init:
                    case ScannerState.Scanning:
                    case ScannerState.Error:
                    case ScannerState.Idle:
                        return false;
                    case ScannerState.Done:
                        return true;
                    case ScannerState.MaxFrames:
                        if (_awaitingaccept)
                            return true;
                        else
                            return false;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Set the desired scan size.
        /// </summary>
        public string ScanSize
        {
            set
            {
                _scansize = value;
            }
        }

        /// <summary>
        /// Retry label string.
        /// </summary>
        public string RetryLabel
        {
            get
            {
                switch (_currentstate)
                {
                    case ScannerState.Scanning:
                    case ScannerState.Init:
                    case ScannerState.Error:
                    case ScannerState.Idle:
                        return "FormScanFilm.RetryOrder";
                    case ScannerState.Done:
                        return "FormScanOne.Rescan";
                    case ScannerState.MaxFrames:
                        if (_awaitingaccept)
                            return "FormScanOne.Rescan";
                        else
                            return "FormScanFilm.RetryOrder";
                    default:
                        return "FormScanFilm.RetryOrder";
                }
            }
        }

        /// <summary>
        /// Accept latest scan.
        /// </summary>
        public void Accept()
        {
            _awaitingaccept = false;
            if (_currentstate != ScannerState.MaxFrames)
            {
                _currentstate = ScannerState.Idle;
                UpdateFormStatus("FormScanOnePrint.Idle");
            }
            else //max frames has been reached, waiting for an accept.
                UpdateFormStatus("FormScanManyPrints.MaxLimitReached");
        }

        /// <summary>
        /// Height and width of a print scan size.
        /// </summary>
        class InputScanSize
        {
            /// <summary>
            /// Height measurement for the scan size.
            /// </summary>
            public float height;
            /// <summary>
            /// Width measurement for the scan size.
            /// </summary>
            public float width;
        }
        #endregion
    }
}
