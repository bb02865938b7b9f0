/*
 * Acts as the local capture device for a document scanner reached over .NET Remoting: it builds a
 * proxy to the scanner service, registers a callback sink through which the server pushes task and
 * page events, and forwards lock, initialization, scan and filter requests to that proxy. The
 * constructor creates the proxy, DoInitObject initializes the remote side and registers the sink,
 * and DoInitDevice needs both before it briefly takes the server lock, sends the configured scan
 * parameters and clears the working folder. Each remote call is gated by IsConnected, which pings
 * the server on a worker thread under a configured timeout. A scan session runs StartScanTask,
 * then AddFile for each delivered image, then StopScanTask, which can report the image count
 * through a helper found by reflection.
 */
namespace Velneto.RetailPlatform.DocumentScanService 
{ 
    using System; 
    using Velneto.RetailPlatform.Input; 
    using Velneto.RetailPlatform.Imaging; 
    using Velneto.RetailPlatform.Logging; 
    using Velneto.RetailPlatform.Config; 
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using System.IO; 
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Threading;
    using System.Reflection;
    using System.Collections.Generic;

    /// <summary>
    /// This device is a client of the remote DocumentScanner server (RemoteDocumentScannerDevice). The device server returns
    /// scanned (or sample) image directories stored on the scanner device. This client implements the Capture device interface,
    /// and processes the received remote data as necessary to emulate a local capture device through the Capture Agent.
    /// </summary>
    public class DocumentScanCaptureDevice : FileCaptureDevice.FileCaptureDevice, ISharedCaptureDevice, ISharedCaptureDevice2, ISharedCaptureDevice3, IDocumentScanCaptureDevice, IDocumentScanCaptureEvents, IDisposable
    {

        #region ISharedCaptureDevice Members
        /// <summary>
        /// Value names read from or written to the device's private configuration key;
        /// GetScanParamInfo reads most of them, and SetStreakFilter and SetStreakAggressiveness
        /// write the two streak values back.
        /// </summary>
        private const string DRIVE_VALUE_NAME =                 "Drive";
        private const string FILE_FOLDER_NAMES_VALUE_NAME =     "FileFolderNames";
        private const string MEDIA_TYPE_KEY_VALUE_NAME =        "MediaTypeKey";
        private const string CAMERA_SIDE_VALUE_NAME =           "CameraSide";
        private const string PIXEL_TYPE_VALUE_NAME =            "PixelType";
        private const string DOC_TYPE_VALUE_NAME =              "DocType";
        private const string MEDIA_TYPE_VALUE_NAME =            "MediaType";
        private const string RESOLUTION_VALUE_NAME =            "Resolution";
        private const string JPG_QUALITY_VALUE_NAME =           "JpgQuality";
        private const string IMAGE_ROTATION_VALUE_NAME =        "ImageRotation";
        private const string STREAK_FILTER_VALUE_NAME     =     "StreakFilter";
        private const string STREAK_AGGRESSIVENESS_VALUE_NAME = "StreakAggressiveness";
        private const string DOS_DEVICE_VALUE_NAME =            "DosDevice";
        private const string HARDWARE_ID_VALUE_NAME =           "HardwareId";
        private const string KDS_NAME_VALUE_NAME =              "KDSName";
        private const string KDS_PRODUCT_FAMILY_VALUE_NAME =    "KDSProductFamily";
        private const string KDS_PROFILE_VALUE_NAME =           "KDSProfile";
        private const string _ERROR_ID_UNKNOWN_ERROR =          "-2147417851";

        /// <summary>
        /// Lock cookie this client holds on the remote scanner: -1 before any lock, the
        /// server-issued value after a successful Lock, and 0 after a successful UnLock.
        /// DoInitDevice compares it with the server's cookie to confirm that this client owns the
        /// lock.
        /// </summary>
        private int _cookie = -1;
        /// <summary>
        /// Exposed as part of the shared capture device contract; Lock and UnLock set it through
        /// this property.
        /// </summary>
        public int Cookie
        {
            get
            {
                return _cookie;
            }
            set
            {
                _cookie = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The proxy is created before the RBM lookup, so a reflection failure never leaves the
        /// device without a scanner handle.
        /// </summary>
        public DocumentScanCaptureDevice() : base()
        {
            // The port is converted outside any try block, so a non-numeric configured port makes
            // construction throw.
            GetRemoteScanner();

            /****************************************************/
            /******* Some RBM stuff		*************************/
            /****************************************************/
            try
            {
                // Type.GetType returns null when the assembly cannot be loaded, and the following
                // GetProperty call then throws; the catch leaves the three reflection fields null,
                // which NotifyRBMScanSessionEndWithCount checks through
                // WriteComponentAlertMsgFile_method before reporting.
                RBMHelper_type = Type.GetType("Velneto.RetailPlatform.RBMSupport.RBMHelper, Velneto.RetailPlatform.RBMSupport");
                Enabled_property = RBMHelper_type.GetProperty("Enabled");
                WriteComponentAlertMsgFile_method = RBMHelper_type.GetMethod("WriteComponentAlertMsgFile", new Type[] { typeof(string), typeof(string), typeof(List<string>), typeof(List<string>) });
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("There were problems initializing DocumentScanCaptureDevice RBM reporting. Reporting will be turned off for now. Exception:{0}{0}{1}", Environment.NewLine, e.ToString());
            }
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Only logs that the instance is being finalized; it releases no lock, channel or sink.
        /// </summary>
        ~DocumentScanCaptureDevice()
        {
            _eventLogger.LogErr("**********************DocumentScanCaptureDevice " + _deviceName + " GOING AWAY !!!!!!!!!! *****");
        }
        #endregion

        /********************************************************************
        * GetRemoteScanner
        ********************************************************************/
        private void GetRemoteScanner()
        {
            // Host and port of the scanner service come from the remote configuration, so every
            // instance targets the same configured server.
            string tcp2host = RemoteConfigHelper.GetRemoteServerHost();
            int tcp2port = Convert.ToInt32(RemoteConfigHelper.GetRemoteServerPort());

            // Cleared first so that a failure below leaves the handle null, which IsConnected,
            // Lock and the other callers test before any remote call.
            m_Irps_c = null;

            TcpChannel channel2 = new TcpChannel();

            string uri_Velneto2 = "Tcp://" + tcp2host + ":" + tcp2port + "/" + RemoteConfigHelper.REMOTE_DOCUMENT_SCAN_SERVICE;

            try
            {
                // Activator.GetObject only builds a transparent proxy and does not contact the
                // server, so success here does not mean the scanner is reachable; reachability is
                // checked later by IsConnected.
                m_Irps_c = (RemoteDocumentScannerDevice)Activator.GetObject(typeof(RemoteDocumentScannerDevice), uri_Velneto2);

                if (m_Irps_c == null)
                {
                    _eventLogger.LogErr("NOT able to get handle to RemoteDocumentScannerDevice = ");
                }
            }
            catch (System.Exception ex)
            {
                _eventLogger.LogErr("exception = " + ex.ToString());
                m_Irps_c = null;
            }
        }//closing GetRemoteScanner



        /// <summary>
        /// Runs once per object lifetime; the result is true only when the base initialization
        /// succeeded, the remote DoInitObject (when attempted) accepted this device, and the client
        /// sink was registered.
        /// </summary>
        protected override bool DoInitObject()
        {
            // Base initialization loads the configuration keys and device name that are forwarded
            // to the server below.
            bool ok = base.DoInitObject();

            if (ok)
            {
                // Only check for a remote scanner if this device is enabled as a remote scanning device.
                // If this device(this) is disabled, this device(this) does NOT have to get a handle
                // to the remote scanner at this point in time.
                if (m_Irps_c != null && IsConnected())
                {
                    // Pass CaptureDeviceVS parameters.
                    if (!m_Irps_c.DoInitObject(PrivateConfigurationKey, ValueConfigurationKey, _deviceName))
                    {
                        _eventLogger.LogEvent(EventSeverity.Warning, "DoInitObject() - the requested scanner device is not connected and no devices have been enabled, or is not the enabled device.");
                        // Returning here skips sink registration, so ClientCallbackAvailable stays
                        // false and every later scan call is refused until the object is
                        // initialized again.
                        return false;
                    }
                    // Records that the server already knows this device, so DoInitDevice does not
                    // repeat the remote DoInitObject.
                    m_RemoteDeviceDoInitObjectCalled = true;
                }
                else
                {
                    // The scanner service is not always available at initialization; DoInitDevice() tries again.
                    _eventLogger.LogEvent(EventSeverity.Warning, "DoInitObject() - The RemoteDocumentScannerDevice service is not available - we'll try again in DoInitDevice().");
                }

                // The mechanism for the server to send notifications back to the client (this) is built here. The device client will pass RemoteClientSink.ClientSink to the remote scanner server. The server sends messages to the client through this pathway now.
                ok = BuildAndRegisterClientSink(this);
            }

            // Sink registration runs even when the server was unreachable, so callbacks can be in
            // place before the scanner service comes up; the returned value reflects the sink
            // result in that case.
            return ok;
        }//closing DoInitObject

        /// <summary>
        /// Called each time the device is enabled. Order matters: base configuration, callback
        /// sink, connection, remote object init, lock, scan parameters, then folder cleanup; any
        /// failing step sets _deviceHealthy and _errorCode and returns false, and a lock taken here
        /// is always released in the finally block.
        /// </summary>
        protected override bool DoInitDevice()
        {
            // Tracks whether this call acquired the lock, so the finally block only unlocks a lock
            // taken here and never one owned by another client.
            bool haveLock = false;

            // Get configuration params needed to init the device (every time the device is enabled).
            if (!base.DoInitDevice()) 
            {
                // Base initialization reloads the configuration used by GetScanParamInfo and
                // CleanUpDirectory, so nothing else may run when it fails.
                return false;
            }

            // Without a registered sink the server has no way to report task events back, so
            // initialization is refused.
            if( !this.ClientCallbackAvailable ) 
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot DoInitDevice: Client callback not defined." );
                _deviceHealthy = false;
                _errorCode = DeviceStatusCode.Undefined;
                return false;
            }

            // IsConnected performs a timed ping, so a stalled server makes this check take up to
            // the configured timeout.
            if ( m_Irps_c == null || ! IsConnected() )
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot DoInitDevice: No connection to server." );
                _deviceHealthy = false;
                _errorCode = DeviceStatusCode.Undefined;

                return false;
            }

            // Initialize the scanner through the device interface.
            try
            {
                // Covers the case where the server was down during DoInitObject; the remote
                // initialization is retried here before anything else is sent.
                if (m_RemoteDeviceDoInitObjectCalled == false)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, "DoInitDevice - DoInitObject for RemoteDocumentScannerDevice {0} was never called. Do it now!", _deviceName);
                    if (m_Irps_c != null && IsConnected())
                    {
                        // Pass CaptureDeviceVS parameters.... 
                        if (!m_Irps_c.DoInitObject(PrivateConfigurationKey, ValueConfigurationKey, _deviceName))
                        {
                            _eventLogger.LogEvent(EventSeverity.Warning, "Cannot DoInitDevice: the requested scanner device is not connected and no devices have been enabled, or this ({0}) is not the enabled device.", _deviceName);
                            _deviceHealthy = false;
                            _errorCode = DeviceStatusCode.CannotConnect;
                            return false;
                        }
                        m_RemoteDeviceDoInitObjectCalled = true;
                    }
                    else
                    {
                        _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Cannot DoInitDevice: No connection to server. Errorcode=" + SharedCaptureErrorCode.NOT_AVAILABLE.ToString());
                        _deviceHealthy = false;
                        _errorCode = DeviceStatusCode.CannotConnect;

                        return false;
                    }

                }

                // A server cookie of 0 or -1 is treated as "not locked", matching the values this
                // client uses before locking and after unlocking, so only then does this call take
                // the lock itself.
                if (m_Irps_c.Cookie == 0 || m_Irps_c.Cookie == -1)
                {
                    int cookie = -1;
                    SharedCaptureErrorCode status;

                    // On success Lock stores the new cookie in Cookie, which the comparison with
                    // the server's cookie relies on below.
                    haveLock = Lock(out cookie, out status);

                    if (haveLock)
                    {
                        _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Locking device for InitDevice.");
                    }
                    else
                    {
                        _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Cannot DoInitDevice: No connection to server. Errorcode=" + status.ToString());
                        _deviceHealthy = false;
                        _errorCode = DeviceStatusCode.Warning;
                        return false;
                    }
                }
                else
                {
                    // When another client already holds the lock, this path reports the device
                    // healthy and returns true without sending scan parameters or clearing the
                    // working folder.
                    _deviceHealthy = true;
                    _errorCode = DeviceStatusCode.OK;
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Cannot DoInitDevice: Resource is locked by another process.");
                    return true;
                }

                // Confirms that the server's current cookie is the one this client received; a
                // mismatch means the lock changed hands between Lock and this check.
                if (this.Cookie == m_Irps_c.Cookie)
                {
                    // Pass the scanner specific parameters to the server through a serializable class.
                    ScanParameterInfo scanParamInfo = GetScanParamInfo();

                    // A null parameter set marks the device unhealthy and falls through to the
                    // health check below, which returns false.
                    if (scanParamInfo == null)
                    {
                        _errorCode = DeviceStatusCode.Warning;
                        _deviceHealthy = false;
                        _eventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, "DoInitDevice - Unable to obtain scanner configuration.");
                    }
                    else if (m_Irps_c.DoInitDevice(scanParamInfo) == false)
                    {
                        // On a remote failure the server's own status and health are adopted;
                        // DecodeStatus maps its status onto the local status codes.
                        _errorCode = DecodeStatus(m_Irps_c.ErrorStatus());
                        _deviceHealthy = m_Irps_c.DeviceHealthy();
                        _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "DoInitDevice - Returned from RemoteDocumentScannerDevice.DoInitDevice - error code = " + _errorCode.ToString());
                    }
                    else
                    {
                        _errorCode = DeviceStatusCode.OK;
                        _deviceHealthy = true;
                        _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "DoInitDevice - Returned from RemoteDocumentScannerDevice.DoInitDevice - DeviceStatusCode.OK");
                    }
                }
                else
                {
                    _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Cannot DoInitDevice: Locks do not match.");
                    _deviceHealthy = false;
                    _errorCode = DeviceStatusCode.Warning;
                }

                // Every failing branch above leaves _deviceHealthy false, so this single check
                // covers all of them before the working folder is touched.
                if (!_deviceHealthy)
                {
                    return false;
                }

                // After the device inits, cleanup work folder.
                CleanUpDirectory();
                // The working folder is cleared only after a successful remote initialization; the
                // finally block still runs after this return and releases the lock.
                return true;
            }
            catch(Exception e)
            {
                // Any exception, including remote failures on the proxy, is reported as a
                // warning-level unhealthy device rather than propagated.
                string note = "Exception in attempt to DoInitDevice with a Lock: " + e.ToString();
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, note);
                _deviceHealthy = false;
                _errorCode = DeviceStatusCode.Warning;
                return false;

            } finally
            {
                // Unlocking here keeps the scanner free for the scan session that follows;
                // StartScanTask is later called with its own cookie.
                if (haveLock)
                {
                    UnLock() ;
                }
            }
        }//closing DoInitDevice


        /// <summary>
        /// Compares by integer value because the remote and local status codes are separate enum
        /// types; for example RemoteDeviceStatusCode.Unavailable becomes
        /// DeviceStatusCode.CannotConnect, and any value other than NotReady, Unavailable or OK
        /// becomes Undefined.
        /// </summary>
        private DeviceStatusCode DecodeStatus(RemoteDeviceStatusCode code)
        {
            if( (int)code==(int)RemoteDeviceStatusCode.NotReady)
            {
                return DeviceStatusCode.Warning;
            }
            if((int)code==(int)RemoteDeviceStatusCode.Unavailable)
            {
                return DeviceStatusCode.CannotConnect;
            }
            if( (int)code==(int)RemoteDeviceStatusCode.OK)
            {
                return DeviceStatusCode.OK;
            }
            return DeviceStatusCode.Undefined;
        }




        /// <summary>
        /// Loads the input drive and folder names used by FormulatePathname; _configLoaded is true
        /// only when both reads finish, and CleanUpDirectory does nothing while it is false.
        /// </summary>
        protected override void GetDeviceDrives()
        {
            // Reset first so that a failed reload also disables folder cleanup instead of leaving
            // an earlier success in place.
            _configLoaded = false;
            try
            {
                // The configured Drive value is read, but the next lines replace it, so this read
                // only matters in that an exception from it skips the remaining steps.
                InputDrives = Cfg.GetString(PrivateConfigurationKey, DRIVE_VALUE_NAME);
                string input = "{customer-assets-root}";
                // InputDrives ends up holding the qualified customer-assets-root path, whatever
                // the Drive configuration contains.
                string tmpstr =  PathAccessor.Qualify(input);
                InputDrives = tmpstr;

                // Together with InputDrives this decides the working folder used by
                // GetScanParamInfo, GetFormulatedPathname and CleanUpDirectory.
                FileFolders = Cfg.GetString(PrivateConfigurationKey, FILE_FOLDER_NAMES_VALUE_NAME);
                _configLoaded = true;
            }
            catch (Exception e)
            {
                string note = "Could not load device drives/folders from config: " + e.ToString();
                _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, note);
            }
        }//closing GetDeviceDrives

        /// <summary>
        /// Returns the same working folder that CleanUpDirectory clears; on a satellite using
        /// secure transfer, GetScanParamInfo may send the server a UNC form of it instead.
        /// </summary>
        public string GetFormulatedPathname()
        {
            return FormulatePathname(InputDrives, FileFolders);
        }
        

        /// <summary>
        /// Wrapper so that a failing no-media audit is logged as a warning and never interrupts the
        /// caller.
        /// </summary>
        protected void CallPostNoMediaFoundAudit()
        {
            // Allow any exceptions thrown in PostNoMediaFoundAudit() to be caught and swallowed.
            try
            {
                PostNoMediaFoundAudit();
            }
            catch (Exception e)
            {
                _eventLogger.LogWarn("PostNoMediaFoundAudit() threw an exception: {0}", e.ToString());
            }
        }//closing CallPostNoMediaFoundAudit

        /// <summary>
        /// Reads the media type key straight from configuration on every call, so configuration
        /// changes take effect without reinitialization.
        /// </summary>
        public override string GetMediaType()
        {
           return Cfg.GetString(PrivateConfigurationKey, MEDIA_TYPE_KEY_VALUE_NAME);
        }//closing GetMediaType

        /// <summary>
        /// This device has no physical drive media, so it reports no format; UpdateMediaCounts
        /// therefore stores null as the media format.
        /// </summary>
        protected override string GetMediaFormat(char driveLetter)
        {
            return null;
        }//closing GetMediaFormat



        /// <summary>
        /// If the base source does not implement IDocumentScannerImageSource, the as-cast yields
        /// null and the assignment throws a NullReferenceException.
        /// </summary>
        public override ISource GetSource(int index)
        {
            // The source receives the dpi recorded by the latest StartScanTask; before any scan
            // that value is 0.
            ISource mSource = base.GetSource(index);
            // we need to indicate to the IDocumentScannerImageSource
            // object what resolution it was captured in (_resolutionDpi)
            (mSource as IDocumentScannerImageSource).CaptureResolution = (float)_resolutionDpi;
            return mSource;
        }//closing GetSource



        // clears the directory of prior scanned images.
        public override void ResetDevice()
        {
            try{
                CleanUpDirectory();
                // Cleanup runs with the previously loaded folder configuration, and only then is
                // the configuration reloaded, so a changed folder takes effect on the next
                // cleanup.
                GetDeviceDrives();

                //start warming up scanner
                if( m_Irps_c != null && IsConnected() )
                {
                     // Failures of the remote reset are logged inside this try block so the base
                     // reset below still runs.
                     m_Irps_c.ResetDevice();
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,EventCategory.DeviceStatus, "Exception caught in ResetDevice() warming up scanner: " + e.ToString());
            }
            // Runs whether or not the remote steps threw.
            base.ResetDevice();
        }//closing ResetDevice




        /// <summary>
        /// Starts a remote scan with the caller's cookie; a false result means no sink, no
        /// parameters, no connection, a remote refusal or an exception.
        /// </summary>
        public bool StartScanTask( int cookie)
        {
            if( !this.ClientCallbackAvailable ) 
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot StartScanTask: No Lock requested prior to scan task" );
                return false;
            }

            #region Notify RBM that scan is starting
                // Arms the one-time RBM count report that StopScanTask sends at the end of this
                // session.
                NotifyRBMscan_active = true;
            #endregion

            try
            { 
                // Parameters are rebuilt from configuration for each scan, so configuration
                // changes made between scans are picked up.
                _scanParameters = GetScanParamInfo();

                if( _scanParameters == null )
                {
                    _eventLogger.LogEvent( 
                        EventSeverity.Error,
                        EventCategory.DeviceStatus,
                        "Cannot StartScanTask: No scan parameters available." );
                    return false;
                }

                // We save a convenient copy of the resolution in dpi.
                int[] _resolutionsDpiList = new int[] {-1, 100, 150, 200, 240, 300, 400, 600};
                // The configured value is an index into the dpi table, not a dpi; the default 5
                // selects 300 dpi, index 0 gives -1, and an index outside 0 to 7 throws and is
                // reported through the catch below as a failed start.
                int _resolutionTableIndex = Cfg.GetInt(PrivateConfigurationKey, RESOLUTION_VALUE_NAME, 5);
                // Kept for GetSource, which stamps this dpi on each captured source.
                _resolutionDpi = _resolutionsDpiList[_resolutionTableIndex];

                if( m_Irps_c != null && IsConnected() ) 
                {
                    // The server's answer becomes the result; when the connection check fails, no
                    // remote call is made and the method returns false.
                    return m_Irps_c.StartScanTask( cookie, _scanParameters);
                }
                return false;
            }
            catch(Exception e)
            {
                string errorMsg = "Error initiating scan task, exception = ";
                errorMsg += e.ToString();
                _eventLogger.LogEvent( EventSeverity.Error, EventCategory.DeviceStatus, errorMsg);
                return false;
            }
        }//closing StartScanTask



        /* Request to stop the scan task */
        public bool StopScanTask( int cookie)
        {
            // Sent before the callback check, so the session count is reported even when the stop
            // is refused; it uses the number of files added through AddFile in this session.
            NotifyRBMScanSessionEndWithCount(this._groupContext.SourceList.Count);

            if( !this.ClientCallbackAvailable ) 
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot StopScanTask: No Lock requested prior to scan task" );
                return false;
            }

            try
            {
                if( m_Irps_c != null && IsConnected() )
                {
                    return m_Irps_c.StopScanTask(cookie);
                }
                return false;
            }
            catch(Exception e)
            {
                string errorMsg = "Error initiating stop scan task, exception = ";
                errorMsg += e.ToString();
                _eventLogger.LogEvent( EventSeverity.Error, EventCategory.DeviceStatus, errorMsg);
            }
            // Reached only after an exception, which is logged while the method still returns
            // true.
            return true;
        }//closing StopScanTask

        public bool WarmupLamp( int cookie)
        {
            if( !this.ClientCallbackAvailable ) 
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot WarmupLamp: No Lock requested prior to scan task" );
                return false;
            }
            // Short-circuit order means the remote WarmupLamp is only called when the handle
            // exists and the ping succeeds.
            return( m_Irps_c != null && IsConnected() && m_Irps_c.WarmupLamp( cookie) );
        }//closing WarmupLamp



        public bool SetStreakFilter( int cookie, bool enabled)
        {
            if( !this.ClientCallbackAvailable ) 
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot SetStreakFilter: No Lock requested prior to scan task" );
                return false;
            }
            // The new value is stored in configuration before the remote call, so later
            // GetScanParamInfo calls reuse it even if the server rejects the change.
            if( m_Irps_c != null && IsConnected() ) 
            {
                //set the new value to the config
                Cfg.SetInt(PrivateConfigurationKey, STREAK_FILTER_VALUE_NAME, enabled?1:0);
                _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "SetStreakFilter: " + (enabled ? "true":"false"));
                // The result reflects only the server's answer; the configuration write above is
                // not undone on false.
                return m_Irps_c.SetStreakFilter( cookie, enabled);
            }

            return false;
        }//closing SetStreakFilter


        public bool SetStreakAggressiveness( int cookie, int aggressiveness)
        {
            if( !this.ClientCallbackAvailable ) 
            {
                _eventLogger.LogEvent( 
                    EventSeverity.Error,
                    EventCategory.DeviceStatus,
                    "Cannot SetStreakAggressiveness: No Lock requested prior to scan task" );
                return false;
            }
            if( m_Irps_c != null && IsConnected() )
            {
                // Saved like the streak filter, so the next scan parameter set carries this
                // aggressiveness.
                Cfg.SetInt( PrivateConfigurationKey, STREAK_AGGRESSIVENESS_VALUE_NAME, aggressiveness);
                return m_Irps_c.SetStreakAggressiveness( cookie, aggressiveness);
            }
            return false;
        }//closing SetStreakAggressiveness

        /// <summary>
        /// Adds one delivered image to the current group and returns the group's result; the first
        /// file of a group also creates the media object, copies the extension and exclusion
        /// filters and chooses a search root.
        /// </summary>
        public int AddFile(string filename)
        {
            // A null or empty name throws instead of returning a code, so callers must pass a real
            // path.
            if (filename == null || filename.Length == 0)
            {
                throw new Exception("AddFile recieved a null or 0 length filename");
            }

            // If this is the first file added, we'll need to do some initialization work that is usually 
            // performed in GetInfo() which is not applicable for this device
            if (this._groupContext.SourceList.Count == 0)
            {
                // A failed media object creation aborts the add, so no file is ever grouped
                // without media.
                if (!this.CreateTheNewInputMediaObj(false))
                {
                    throw new Exception("CreateTheNewInputMediaObj failed AddFile was called for \"" + filename + "\"");
                }
                this._groupContext.ExtensionsList = this._fileExtFilters;
                this._groupContext.ExclusionFilterList = this._exclusionFilterList;

                // A search root already set is kept; otherwise the first non-empty drive for which
                // ChooseSearchRoot returns a non-empty path wins, and when none does the root
                // stays empty.
                if (this._groupContext.SearchRoot == null || this._groupContext.SearchRoot.Length == 0)
                {
                    foreach (string driveToCheck in this._drives)
                    {
                        if (driveToCheck != null && driveToCheck.Length != 0)
                        {
                            // Drives are tried in their stored order and the loop stops at the
                            // first usable root.
                            string RootDir = this.ChooseSearchRoot(driveToCheck);
                            if (RootDir.Length != 0)
                            {
                                this._groupContext.SearchRoot = RootDir;
                                break;
                            }
                        }
                    }
                }
           }
            
            // Add the actual file to the grouping
            int retValue = this._groupContext.AddFile(filename);

            // Update the media object counts
            this.UpdateMediaCounts();

            // Media counts are refreshed before returning, so the totals include this file.
            return retValue;
        }

        /// <summary>
        /// Callback from the server's liveness check; it only logs and answers true.
        /// </summary>
        public bool OnPing(string message)
        {
            _eventLogger.LogInfo("DocumentScanCaptureDevice received OnPing from remote scanner server");
            return true; 
        }


        /// <summary>
        /// Each On* method is called by the server through the client sink and raises the matching
        /// event only when a handler is subscribed.
        /// </summary>
        public void OnTaskStarted()
        {
            if (this.TaskStarted != null)
            {
                this.TaskStarted();
            }
        }
        public void OnTaskEnded()
        {
            _eventLogger.LogInfo("DocumentScanCaptureDevice received TaskEnd event from remote scanner server");
            if (this.TaskEnded != null )
            {
                this.TaskEnded();
            }
        }

        public void OnPageEnded( string fileName)
        {
            if (this.PageEnded != null )
            {
                this.PageEnded(fileName);
            }
        }

        /// <summary>
        /// The integer from the server is cast to ErrorCode without range checking, so unknown
        /// values reach handlers as unnamed enum values.
        /// </summary>
        public void OnTaskError(int errorCode)
        {
            if (this.TaskError != null)
            {
                ErrorCode tmp = (ErrorCode)errorCode;
                tmp = (ErrorCode)errorCode;
                this.TaskError(tmp);
            }
            
        }
        /// <summary>
        /// Events raised by the sink callbacks above; none is raised without a subscriber.
        /// </summary>
        public event TaskStartedHandler TaskStarted;
        public event TaskEndedHandler TaskEnded;
        public event PageEndedHandler PageEnded;
        public event TaskErrorHandler TaskError;


        #region RBM Notification of image count
        // Notifies RBM about the count of images scanned in this session
        public void NotifyRBMScanSessionEndWithCount(int imgCount)
        {
            // Runs at most once per StartScanTask because the flag is cleared right away, and
            // never when the reflected alert method was not found in the constructor.
            if (NotifyRBMscan_active == true && WriteComponentAlertMsgFile_method != null)
            {
                string state              = "UNKNOWN_ERROR";
                // Cleared before the try block, so a failed report is not retried by a later
                // StopScanTask.
                NotifyRBMscan_active = false;
                
                try
                {
                    //If no Enabled property exists for RBM, then do nothing.
                    if ((bool)Enabled_property.GetValue(null, null) == true)
                    {
                        #region RBM ALERT MESSAGES

                        // The RBM name comes from configuration, with the server's last scanner
                        // device as the default when no name is set.
                        string RBMName          = Cfg.GetString("DeviceManagerValues\\RBM Name",          m_Irps_c.LastScannerDevice);
                        string condition        = "Error with Count";            
                        string details          = "Error, Total images scanned is: " + imgCount; 
                        // For 12 images the details read "Error, Total images scanned is: 12" and
                        // count is "12"; the three keys pair with the three values by position.
                        string count            = imgCount + "";
                        
                        List<string> keys   = new List<string>() {"display_text", "message_text", "count"};
                        List<string> values = new List<string>() {condition, details,count};


                        _eventLogger.LogInfo("Send msg to RBM of the scan file count, RBMName={0}, state={1}, condition= {2}, details= {3}, count= {4}.", RBMName, state, condition, details, count);
                        // Static helper invoked without an instance; any exception, including a
                        // null Enabled property, ends in the catch below and no alert is written.
                        WriteComponentAlertMsgFile_method.Invoke(null, new object[] { RBMName, state, keys, values });
                        #endregion
                    }
                }
                catch (Exception e)
                {
                    _eventLogger.LogErr("NumberOfImagesRBMAlert Failed to call RBM alert method. RBM alert will not be sent. Exception:{0}{0}{1}", Environment.NewLine, e.ToString());
                }
            }
        }
        #endregion






        #region Local Helper methods
        /// <summary>
        /// Copies the group's source and image totals onto its media object; errors are logged as
        /// warnings so AddFile can still return its result.
        /// </summary>
        private void UpdateMediaCounts()
        {
            try
            {
                if (this._groupContext.Media != null)
                {
                    if (this.CurrentDrive != null)
                    {
                        // The first character of CurrentDrive is passed as the drive letter; an
                        // empty string throws and is caught below.
                        this._groupContext.Media.MediaFormat = this.GetMediaFormat(this.CurrentDrive.ToCharArray()[0]);
                    }
                    // TotalInputs counts added files while TotalImages comes from the group, so
                    // the two can differ.
                    this._groupContext.Media.TotalInputs = this._groupContext.SourceList.Count;
                    this._groupContext.Media.TotalImages = this._groupContext.TotalNumberOfImages;
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogWarn("Exception caught in UpdateMediaCounts : {0}", e.ToString());
            }
        }//closing UpdateMediaCounts

        /// <summary>
        /// Empties the working folder of files and subfolders while keeping the folder itself; it
        /// does nothing until GetDeviceDrives has loaded the configuration.
        /// </summary>
        private void CleanUpDirectory()
        {
            // Without loaded configuration the path could not be built, so nothing is deleted.
            if ( !_configLoaded )
            {
                return;
            }

            // Uses the local working folder, not the UNC form GetScanParamInfo may build on
            // satellites.
            string folder = FormulatePathname(InputDrives, FileFolders);

            try
            {
                // Only the top-level files are listed here; nested content goes with the recursive
                // directory delete below.
                string[] fileNames = Directory.GetFiles(folder);

                foreach( string fileName in fileNames )
                {
                    File.Delete( fileName);
                }

                // A failure on any file or folder stops the remaining deletes; the error is logged
                // at informational level and the caller continues.
                string[] dirNames = Directory.GetDirectories(folder);

                foreach( string dirName in dirNames )
                {
                    // Directory.Delete requires write permissions (and the backup folder might have read-only files).
                    Directory.Delete( dirName, true);
                }
            }
            catch(Exception e)
            {
                string dirNote = String.Format( "Error deleting files from directory: {0}, {1}",
                    folder,
                    e.ToString() );
                _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, dirNote);
            }

        }//closing CleanUpDirectory
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only logs; it releases no lock, channel or sink.
        /// </summary>
        public void Dispose()
        {
            _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "DocumentScanService dispose!");
        }//closing Dispose

        #endregion



        /// <summary>
        /// Asks the server whether this sink and URI own the lock; false when there is no proxy or
        /// the ping fails.
        /// </summary>
        public bool LockedByMe()
        {
            bool this_locked_the_device = false;

            if( m_Irps_c == null)
            {
                return this_locked_the_device;
            }

            if( m_Irps_c != null && IsConnected() )
            {
                // The server identifies the owner by the sink proxy and unique URI built in
                // BuildAndRegisterClientSink, not by the cookie.
                if( m_Irps_c.LockedByMe( m_ClientSinkInterface, m_clientUniqueUri) )
                {
                    this_locked_the_device = true;
                }
            }
            return this_locked_the_device;
        }//closing LockedByMe

        /// <summary>
        /// Acquires a lock on the device for the current device client (this). Receives a successful
        /// response if the requesting devices lock already, and returns the "cookie" in the "out" parameter.
        /// </summary>
        /// <param name="cookie">int</param>
        /// <param name="errorCode">SharedCaptureErrorCode</param>
        /// <returns>bool</returns>
        public bool Lock(out int cookie, out SharedCaptureErrorCode errorCode)
        {
            // Out values are set first so every return path leaves them defined: -1 and NONE
            // unless a step below changes them.
            errorCode = SharedCaptureErrorCode.NONE;
            cookie = -1;

            if( m_Irps_c == null)
            {
                errorCode = SharedCaptureErrorCode.NOT_AVAILABLE;
                return false;
            }

            if( m_Irps_c != null && IsConnected() )
            {
                // The sink and URI identify this client to the server, which issues the cookie on
                // success.
                if ( m_Irps_c.Lock( m_ClientSinkInterface, m_clientUniqueUri, out cookie) )
                {
                    // Stored so DoInitDevice can compare it with the server's cookie and UnLock
                    // can pass it back.
                    Cookie = cookie;
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Lock device cookie=" + cookie.ToString());
                    return true;
                }
                else
                {
                    // A refusal from a healthy server means another client holds the lock; from an
                    // unhealthy one the device is reported as not available.
                    if( m_Irps_c.DeviceHealthy() )
                    {
                        errorCode = SharedCaptureErrorCode.DEVICE_LOCKED;
                    }
                    else
                    {
                        errorCode = SharedCaptureErrorCode.NOT_AVAILABLE;
                    }
                    return false;
                }

            }//else device not available
            // Reached when the proxy exists but the ping fails or times out.
            errorCode = SharedCaptureErrorCode.NOT_AVAILABLE;
            return false;
        }//closing Lock

        /// <summary>
        /// Releases the lock with the stored cookie; on success the cookie resets to 0, which
        /// DoInitDevice treats as unlocked.
        /// </summary>
        public bool UnLock()
        {

            if( m_Irps_c != null && IsConnected() )
            {
                // The server decides whether the cookie matches the current lock.
                if( m_Irps_c.UnLock( Cookie) )
                {
                    _eventLogger.LogInfo("UNLOCK of device Successful.");
                    // 0 is one of the two values DoInitDevice reads as "no lock held".
                    Cookie = 0;
                    return true;
                } else
                {
                    _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Could not UNLOCK device");
                    return false;
                }
            }
            return false;
        }//closing UnLock



        #region Member variables

        #region PRIVATE
            /// <summary>
            /// Configuration loaded once ?
            /// </summary>
            bool _configLoaded;
            /// <summary>
            /// Dpi chosen by the latest StartScanTask from the resolution table; 0 until the first
            /// scan starts.
            /// </summary>
            int _resolutionDpi;



        #endregion

        /// <summary>
        /// Remote proxy for the scanner service; null when proxy creation failed, and every remote
        /// call checks it together with IsConnected.
        /// </summary>
        private RemoteDocumentScannerDevice m_Irps_c;
        private ScanParameterInfo _scanParameters;
        /// <summary>
        /// Proxy to this client's own marshaled sink; it is passed to the server with Lock and
        /// LockedByMe, and its presence is what ClientCallbackAvailable reports.
        /// </summary>
        IClientCallbackSink m_ClientSinkInterface;
        /// <summary>
        /// Server channel on the client port through which the scanner reaches the sink; it stays
        /// null if registration failed.
        /// </summary>
        System.Runtime.Remoting.Channels.Tcp.TcpChannel m_serverChannel;
        /// <summary>
        /// True until BuildAndRegisterClientSink reads the client address; only a configured
        /// address of exactly "localhost" keeps it true.
        /// </summary>
        bool m_IsScannerLocal = true;
        /// <summary>
        /// Port of the sink channel; it is reset to -1 during sink setup and then holds the first
        /// free configured port.
        /// </summary>
        public int m_ClientPort = 9002;
        /// <summary>
        /// Full URI of the marshaled sink, built from address, port and the sink id.
        /// </summary>
        string m_clientUniqueUri = "";
        string m_ClientId = "RemoteDocPrintDeviceSink";
        string m_ClientAddress = "localhost";              //IP address
        /// <summary>
        /// Set once the server accepted DoInitObject, so the call is made only once, either in
        /// DoInitObject or in DoInitDevice.
        /// </summary>
        private bool m_RemoteDeviceDoInitObjectCalled = false;

        /// <summary>
        /// Armed by StartScanTask and cleared by the first count report so each session reports
        /// once.
        /// </summary>
        private bool NotifyRBMscan_active;
        /// <summary>
        /// These three stay null when the RBM support assembly could not be reflected in the
        /// constructor.
        /// </summary>
        private Type RBMHelper_type;
        private MethodInfo WriteComponentAlertMsgFile_method;
        private PropertyInfo Enabled_property;
        #endregion

        /// <summary>
        /// Derived from the configured client address; GetScanParamInfo uses it to decide whether a
        /// satellite needs a UNC working folder.
        /// </summary>
        public bool IsScannerLocal{ get{ return m_IsScannerLocal;}}//closing IsScannerLocal

        /// <summary>
        /// Builds the serializable parameter set sent to the server from the private configuration,
        /// using the defaults shown when a value is absent, and makes sure the working folder
        /// exists.
        /// </summary>
        private ScanParameterInfo GetScanParamInfo()
        {
            // The local working folder is the default; only the satellite branch below may replace
            // it.
            string workingFolder = FormulatePathname(InputDrives, FileFolders);

            // Satellites using a remote scanner ...
            if( MultiheadHelper.MultiheadHelper.IsSatellite && !IsScannerLocal )
            {
                _eventLogger.LogInfo("GetScanParamInfo: this system is a satellite that is using a remote scanner");

                // First determine if secure transfer is enabled on this satellite ...
                MultiheadHelper.SecureTransferHelper helper = new MultiheadHelper.SecureTransferHelper();
                // Without secure transfer the satellite keeps its local path.
                if (helper.IsSecureTransferEnabledOnKPK)
                {
                    // On this satellite that is using a remote scanner, secure transfer is enabled which means the working folder must be a UNC path
                    _eventLogger.LogInfo("GetScanParamInfo: secure transfer is enabled on this satellite, the path to the working folder will be changed to be a UNC path");

                    // Yep we have to point to the remote device client input folder. The remote device server will scan
                    // directly into this folder so that the device client receives a copy of this scanned image file
                    // immediately after it is processed rather than waiting for a second network transfer at the end of job.

                    string inputPath = workingFolder;

                    // Only modify the working folder for this satellite if it does not appear to have been changed already ...
                    if (inputPath.StartsWith(@"\\"))
                    {
                        // This looks like the path was already changed ...
                        _eventLogger.LogInfo("GetScanParamInfo: secure transfer is enabled on this satellite, the path to the working folder already appears to be a UNC path ({0})", inputPath);
                    }
                    else
                    {
                        // Build the UNC path from the satellite machine name and the local path without its drive.

                        // Lets get the machine name for the parameter directory in the sync directory ...
                        workingFolder = @"\\";

                        // The satellite name is looked up by this machine's slot number and
                        // becomes the UNC host part.
                        string satName = MultiheadHelper.MultiheadHelper.GetSatelliteNameBySlotNumber(MultiheadHelper.MultiheadHelper.SlotNumber);
                        // For "C:\Scans\In" the first backslash is at index 2, so the drive part
                        // "C:" is dropped; a path without any backslash gives -1, and Substring
                        // then throws to the caller.
                        int    firstSlashIndex = inputPath.IndexOf(@"\");
                        workingFolder += satName;
                        // With a satellite named sat01 the example becomes "\\sat01\Scans\In".
                        workingFolder += inputPath.Substring(firstSlashIndex);
                        _eventLogger.LogInfo("GetScanParamInfo: the modified path to the working folder = {0}", workingFolder);
                    }// closing modified working folder path

                }// closing check enabled secure transfer on satellite config folder

            }// closing special check for remote satellite client


            // Verify that the resulting working folder is good. This will help common support issues caused by errors in the config files.
            if (!VerifyFolder(workingFolder))
            {
                // A missing folder is only logged; the parameters are still built with this path.
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Error. Working folder does not exist. Images may not be captured appropriately. " + workingFolder);
            }

            _eventLogger.LogEvent(EventSeverity.Debug, EventCategory.Undefined, "GetScanParamInfo. Configuring parameters for " + PrivateConfigurationKey);

            // The argument order must match the ScanParameterInfo constructor; the profile
            // argument joins the qualified profiles folder with the configured profile name.
            ScanParameterInfo p = new ScanParameterInfo(
                workingFolder,
                Cfg.GetInt(PrivateConfigurationKey, CAMERA_SIDE_VALUE_NAME, 0),
                Cfg.GetInt(PrivateConfigurationKey, PIXEL_TYPE_VALUE_NAME, 1),
                Cfg.GetInt(PrivateConfigurationKey, DOC_TYPE_VALUE_NAME, 2),
                Cfg.GetInt(PrivateConfigurationKey, MEDIA_TYPE_VALUE_NAME, 1),
                Cfg.GetInt(PrivateConfigurationKey, RESOLUTION_VALUE_NAME, 5),
                Cfg.GetInt(PrivateConfigurationKey, JPG_QUALITY_VALUE_NAME, 3),
                Cfg.GetFloat(PrivateConfigurationKey, IMAGE_ROTATION_VALUE_NAME, 0.0f),
                Cfg.GetInt(PrivateConfigurationKey, STREAK_FILTER_VALUE_NAME, 0),
                Cfg.GetInt(PrivateConfigurationKey, STREAK_AGGRESSIVENESS_VALUE_NAME, 0),
                Cfg.GetString(PrivateConfigurationKey, DOS_DEVICE_VALUE_NAME, ""),
                Cfg.GetString(PrivateConfigurationKey, HARDWARE_ID_VALUE_NAME, ""),
                Cfg.GetString(PrivateConfigurationKey, KDS_NAME_VALUE_NAME, ""),
                Cfg.GetString(PrivateConfigurationKey, KDS_PRODUCT_FAMILY_VALUE_NAME, ""),
                PathAccessor.Qualify(@"{profiles}\RPS\", true) + Cfg.GetString(PrivateConfigurationKey, KDS_PROFILE_VALUE_NAME, ""));
            // Logs the streak filter value as it was stored in the parameter object.
            _eventLogger.LogEvent(EventSeverity.Debug, EventCategory.Undefined, "GetScanParamInfo. ScanParameterInfo._StreakFilter = " + p._StreakFilter.ToString());

            return p;
        }//closing GetScanParamInfo

        /// <summary>
        /// Ensures that the input folder exists.
        /// </summary>
        /// <param name="workingFolder">the input folder used for storing the scanned images.</param>
        /// <returns></returns>
        private bool VerifyFolder(string workingFolder)
        {
            // Returns whether the folder exists after any creation attempt; every exception is
            // logged and reported as false.
            try
            {
                if (!System.IO.Directory.Exists(workingFolder))
                {
                    // The working folder may be a UNC path. In that case the current directory is switched to
                    // its root and the last folder is created relative to it.

                    if (workingFolder[0] == '\\')
                    {
                        // For "\\host\share\in\scan" the root is "\\host\share".
                        string root      = System.IO.Directory.GetDirectoryRoot(workingFolder);
                        string workDir   = System.IO.Directory.GetCurrentDirectory();

                        // The process current directory is switched to the UNC root so the next
                        // call resolves its rooted relative path against that share.
                        System.IO.Directory.SetCurrentDirectory(root);
                        // Only the part from the last backslash is passed, so for the example
                        // above "\scan" is created; deeper missing levels are not created on this
                        // path.
                        System.IO.Directory.CreateDirectory(workingFolder.Substring(workingFolder.LastIndexOf('\\')));
                        // Restores the directory saved above on success.
                        System.IO.Directory.SetCurrentDirectory(workDir);
                    }
                    else
                    {
                        System.IO.Directory.CreateDirectory(workingFolder);
                    }
                    
                }

                // Checked again so a creation that silently failed still reports false.
                return System.IO.Directory.Exists(workingFolder);

            }
            catch(Exception e)
            {   
                string note = "Exception in attempt to VerifyFolder: " + e.ToString();
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, note);
                return false;
            }

        }//closing VerifyFolder


        /// <summary>
        /// Creates a network UNC path that this device client responds to for notifications from
        /// the remote scanner device server.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private bool BuildAndRegisterClientSink(DocumentScanCaptureDevice device)
        {
            // Starts true and is returned only when every step below completes without an
            // exception.
            bool init = true;
            ClientSink obj = null;
            try
            {
                // The client address is what the server uses to call back, and it also decides
                // whether the scanner counts as local.
                m_ClientAddress = RemoteConfigHelper.GetClientAddress();

                if (m_ClientAddress.CompareTo("localhost") == 0)
                {
                    m_IsScannerLocal = true;
                }
                else
                {
                    m_IsScannerLocal = false;
                }

                // A null port list stops registration before any socket is opened.
                int[] p = RemoteConfigHelper.GetClientPorts();

                if (p == null)
                {
                    _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Error registering ClientSink: No client port numbers defined.");
                    return false;
                }

                // -1 marks that no free port was found yet; the check after the loop relies on it.
                m_ClientPort = -1;

                // Only the first address the name resolves to is probed.
                IPAddress ipaddr = Dns.GetHostAddresses(m_ClientAddress)[0];

                foreach (int i in p)
                {
                    try
                    {
                        // Each configured port is probed by connecting to it: a successful connect
                        // means something already listens there, so that port is skipped.
                        Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        s.Connect(ipaddr, i);
                       
                        if(s.Connected)
                        {
                            // The probed port is in use, so the loop moves on to the next one.
                            _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, "Attempt to find an open port for client failed for Port number = " + i.ToString());
                        }
                        // The probe connection is closed before the next port is tried.
                        s.Close();

                    }
                    catch (SocketException ex)
                    {
                        // Error 10061 is the Windows Sockets connection-refused code, meaning
                        // nothing listens on the port, so it is taken; other socket errors skip
                        // the port.
                        if(ex.ErrorCode == 10061 )
                        {
                            // This port is open ...
                            m_ClientPort = i;
                            _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Found open port for client. Port number = " + m_ClientPort.ToString());
                            break;
                        }
                    }
                }

                // The exception is caught by the outer handler, which logs it and returns false.
                if( m_ClientPort == -1 )
                {
                    throw new Exception("All defined client ports are in use.");
                }

                string url = m_ClientId + m_ClientPort.ToString();
                // The server receives this URI with each lock call to identify the client.
                m_clientUniqueUri = "Tcp://" + m_ClientAddress + ":" + m_ClientPort + "/" + url;
                m_ClientSinkInterface = null;
                // The sink wraps this device so the server's callbacks reach OnTaskStarted,
                // OnPageEnded and the other On* methods.
                obj = new ClientSink(device);

                // Set up a server channel on the client side so that the remote scanner can ping tell if this client (this) is still connected.
                try
                {
                    // Listening on the chosen port is what lets the server reach the marshaled
                    // sink.
                    m_serverChannel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(m_ClientPort);
                    System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(m_serverChannel, false);
                }
                catch (Exception)
                {
                    // The client sink object is still needed even if the channel could not be created, so do not return.
                }

                // Called before marshaling so the sink's remoting lifetime is set up before it is
                // published.
                obj.InitializeLifetimeService();

                // Publishes the sink under the object name; the server reaches it through the full
                // URI.
                System.Runtime.Remoting.RemotingServices.Marshal(obj, url);
                // A proxy to the local sink is stored; its being non-null is what lets scan calls
                // pass the ClientCallbackAvailable check.
                m_ClientSinkInterface = (IClientCallbackSink)Activator.GetObject(typeof(IClientCallbackSink), m_clientUniqueUri);
            }
            catch(Exception e1)
            {
                string note = "Error registering ClientSink: " + e1.ToString();
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, note);
                // On failure the sink proxy can stay null, so DoInitDevice and the scan calls
                // refuse to run.
                return false;
            }
            return init;
        }//closing BuildAndRegisterClientSink

        /// <summary>
        /// True once a sink proxy exists; it does not check whether the server can actually reach
        /// it.
        /// </summary>
        private bool ClientCallbackAvailable
        {
            get{ return( m_ClientSinkInterface != null);}
        }//closing ClientCallbackAvailable

        /// <summary>
        /// Pings the server on a separate thread so a stalled remote call cannot block the caller
        /// longer than the configured timeout; true only when the ping returned within that time
        /// without throwing.
        /// </summary>
        private bool IsConnected()
        {
            if( m_Irps_c == null)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Error. Remote device handle is null.");
                return false;
            }
            bool connected = false;

            // Read on every call, so the timeout can change between calls.
            int timeoutMilli = RemoteConfigHelper.GetClientToServerTimeoutMilli();
            Exception pingException = null;
            DateTime start = DateTime.Now;

            // The ping's return value is not used; only whether it finishes and whether it throws
            // matter.
            Thread pingThread = new Thread( delegate()
                {
                    try
                    {
                        DateTime lastServerReply = m_Irps_c.Ping();
                    }
                    catch( Exception e )
                    {
                        pingException = e;
                    }
                });

            pingThread.Start();

            // When the join times out the method returns false while the ping thread is left
            // running; pingException is read only after the thread has finished.
            if( pingThread.Join(timeoutMilli) )
            {
                if( pingException == null )
                {
                    connected = true;
                }
            }//closing ping did not timeout
            // False covers a null proxy, a timeout and a ping exception alike.
            return connected;
        }//closing IsConnected


    } // class DocumentScanCaptureDevice
}
