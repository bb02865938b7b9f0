using System;
using System.IO;
using System.Net.Security;
using System.Runtime.Remoting;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Specialized;

namespace Velneto.RetailPlatform.SOLRINEX
{
	/// <summary>
	/// Configuration class for accessing and setting all ZenriTia configurations
	/// </summary>
	/// 
	internal class SOLRINEXConfiguration : MarshalByRefObject, IConfiguration
	{
		#region ENUMS
		private enum TestExceptionEnum
		{
			TestException = 0,
			TestWebException,
			TestSoapHeaderException,
			TestSoapException,
			TestSoapExceptionAlreadyRegistered,
			TestSoapExceptionUnkownDevice
		}
		#endregion
		#region CONFIGURATION KEYS
		private const string APPKEY = @"\RPZenriTia\";
		private const string SECUREKEY = @"RPZenriTiaSecure\OrderService2";
		private const string PAYMENTKEY = @"RPZenriTia\PaymentMethods\";
		#endregion
		#region PUBLIC CONFIGURATION PROPERTIES

		/// <summary>
		/// Public Singleton Instance
		/// </summary>
		static SOLRINEXConfiguration s_instance;

		/// <summary>
		/// Creates the singleton instance
		/// </summary>
		static SOLRINEXConfiguration()
		{
			s_instance = new SOLRINEXConfiguration();
		}

	
		/// <summary>
		/// Get Singleton
		/// </summary>
		internal static SOLRINEXConfiguration Instance
		{
			get
			{
				return s_instance;
			} 
		}

		/// <summary>
		/// ApplicationName (Read/Write)
		/// </summary>
		public string ApplicationName
		{
			get
			{
				return Cfg.GetString(APPKEY, "ApplicationName", "");
			}
			set
			{
				Cfg.SetString(APPKEY, "ApplicationName", value);
			}
		}
		/// <summary>
		/// ApplicationVersion (Read/Write)
		/// </summary>
		public string ApplicationVersion
		{
			get
			{
				return Cfg.GetString(APPKEY,"ApplicationVersion", "");
			}
			set
			{
				Cfg.SetString(APPKEY,"ApplicationVersion", value); 
			}
		}

		/// <summary>
		/// Device Country Code (Read/Write)
		/// This value automatically sets the DeviceRegistered key.  
		/// When this value is changed, DeviceRegistered is set to false.
		/// The system must be re-initiated via the InitializeDevice method.
		/// </summary>
		public string DeviceCountryCode
		{
			get
			{
				return Cfg.GetString(APPKEY,"DeviceCountryCode", "");
			}
			set
			{
				string oldCountryCode = Cfg.GetString(APPKEY,"DeviceCountryCode", "");
				if (oldCountryCode != value)
				{
					SetDeviceRegistered(false);
					Cfg.SetString(APPKEY,"DeviceCountryCode", value); 
				}
			}
		}

		public string DeviceCountry2Code
		{
			get { return Cfg.GetString(APPKEY, "DeviceCountry2Code", ""); }
			set
			{
				string oldCountry2Code = Cfg.GetString(APPKEY, "DeviceCountry2Code", "");
				if (oldCountry2Code != value)
				{
					SetDeviceRegistered(false);
					Cfg.SetString(APPKEY, "DeviceCountry2Code", value);
				}
			}
		}

		/// <summary>
		/// DeviceHardwareId (Read/Write)
		/// This value automatically sets the DeviceRegistered key.  
		/// When this value is changed, DeviceRegistered is set to false.
		/// The system must be re-initiated via the InitializeDevice method.
		/// </summary>
		public string DeviceHardwareId
		{
			get
			{
				return Cfg.GetString(APPKEY,"DeviceHardwareId", "");
			}
			set
			{
				string oldHardwareID = Cfg.GetString(APPKEY,"DeviceHardwareId", "");
				if (oldHardwareID != value)
				{
					SetDeviceRegistered(false);
					Cfg.SetString(APPKEY,"DeviceHardwareId", value);
				}
			}
		}
		public string DeviceLanguage2Code
		{
			get { return Cfg.GetString(APPKEY, "DeviceLanguage2Code", ""); }
			set
			{
				string oldLanguage2Code = Cfg.GetString(APPKEY, "DeviceLanguage2Code", "");
				if (oldLanguage2Code != value)
				{
					SetDeviceRegistered(false);
					Cfg.SetString(APPKEY, "DeviceLanguage2Code", value);
				}
			}
		}
		/// <summary>
		/// DeviceLocation (Read/Write)
		/// </summary>
		public IDeviceLocation DeviceLocation
		{
			get
			{
				SOLRINEXDeviceLocation retval = new SOLRINEXDeviceLocation();
				Address thisAddress = new Address();
				thisAddress.AddressLine1 = Cfg.GetString(APPKEY,"AddressLine1", "");
				thisAddress.AddressLine2 = Cfg.GetString(APPKEY,"AddressLine2", "");
				thisAddress.AddressLine3 = Cfg.GetString(APPKEY,"AddressLine3", "");
				thisAddress.Area = Cfg.GetString(APPKEY,"Area", "");
				thisAddress.City = Cfg.GetString(APPKEY,"City", "");
				thisAddress.CountryCode = Cfg.GetString(APPKEY,"DeviceCountryCode", "");
				thisAddress.PostalCode = Cfg.GetString(APPKEY,"PostalCode", "");
				thisAddress.StateProvince = Cfg.GetString(APPKEY,"StateProvince", "");
				thisAddress.Country2Code = Cfg.GetString(APPKEY,"DeviceCountry2Code", "");
				thisAddress.Language2Code = Cfg.GetString(APPKEY, "DeviceLanguage2Code", "");
				retval.m_deviceAddress = thisAddress;
				retval.m_outletDescription = Cfg.GetString(APPKEY,"OutletDescription", "");
				retval.m_outletId = Cfg.GetString(APPKEY,"OutletId", "");
				retval.m_vendorDescription = Cfg.GetString(APPKEY,"VendorDescription", "");
				retval.m_vendorId = Cfg.GetString(APPKEY,"VendorId", "");

				return retval;
			}
		}


		/// <summary>
		/// DeviceRegistered (Read)
		/// </summary>
		public bool DeviceRegistered
		{
			get
			{
				return Cfg.GetBool(APPKEY,"DeviceRegistered", false);
			}
		}

		//Not Implemented (But Required for IConfiguration)
		public void GetOrderExportURLs(out string secureURL, out string unsecureURL)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// InitialContactURL (Read/Write)
		/// This value is the only user determined URL.  Since device 
		/// registration walks the other URLs down To a secure (https) endpoint,
		/// this value is expected to be non-secure (http).  If this URL cannot be
		/// be resolved, you will receive an exception.  There are no defaults.
		/// This value automatically sets the DeviceRegistered key.  
		/// When this value is changed, DeviceRegistered is set to false.
		/// The system must be re-initiated via the InitializeDevice method.
		/// 
		/// Note that this value also drives  the config key "ServerParamOverride" 
		/// This Override key, when set to true (default) will make the agent use the 
		/// HTTPS based server param key for any Outgoing order export requests.  This 
		/// has been done to allow any testing servers to install this assembly into the 
		/// .\Bin directory, and  configure the agent against any particular testing server.
		/// By turning this off (setting the config key to false), this functionality
		/// returns to the ExternalInterfaceAgent defaults, and uses
		/// the value configured in the .\Bin directory.
		/// </summary>
		public string InitialContactURL
		{
			get
			{
				return Cfg.GetString(APPKEY,"DeviceServiceURL", "");
			}
			set
			{
				string oldURL = Cfg.GetString(APPKEY,"DeviceServiceURL", "");
				if (oldURL != value)
				{
					SetDeviceRegistered(false);
					Cfg.SetString(APPKEY,"DeviceServiceURL", value);
				}
			}
		}

        public string OrderService2RESTServer
        {
            get { return Cfg.GetString(APPKEY,"OrderService2RESTServer", "TEST"); }
		    set { Cfg.SetString(APPKEY, "OrderService2RESTServer", value); }
		}

		public void SetOrderExportURLs(string secureURL, string unsecureURL)
        {
            throw new Exception("The method or operation is not implemented.");
        }

		public HybridDictionary URLs
		{
			get
			{
				HybridDictionary urls = new HybridDictionary( 3, true );
				urls.Add("DeviceServiceURL", Cfg.GetString(APPKEY,"DeviceServiceURL", ""));
				urls.Add("OrderServiceURL", Cfg.GetString(APPKEY,"OrderServiceURL", "") );
				urls.Add("StorageServiceURL", Cfg.GetString(APPKEY,"StorageServiceURL", ""));
			    urls.Add("OrderService2URL", Cfg.GetString(APPKEY, "OrderService2URL", 
					"https://ws.test.orders.example/vasp2/OrderService_v2_0"));
			    urls.Add("OrderService2RESTURL.TEST", Cfg.GetString(APPKEY, "OrderService2RESTURL.TEST", ""));
			    urls.Add("OrderService2RESTURL.PROD", Cfg.GetString(APPKEY, "OrderService2RESTURL.PROD", ""));
				return urls;
			}
		}

		public bool UseOrderService2REST
		{
		    get { return Cfg.GetBool(APPKEY, "UseOrderService2REST", false); }
		    set { Cfg.SetBool(APPKEY, "UseOrderService2REST", value); }
		}

		public string OrderService2Username
		{
		    get { return Cfg.GetString(SECUREKEY, "Username"); }
		    set { Cfg.SetString(SECUREKEY, "Username", value ?? ""); }
		}
		public string OrderService2UsernameForServer
        {
			get { return Cfg.GetString(SECUREKEY, "Username." + OrderService2RESTServer, ""); }
		    set { Cfg.SetString(SECUREKEY, "Username." + OrderService2RESTServer, value ?? ""); }
        }
		public string OrderService2Password
		{
            get { return Cfg.GetString(SECUREKEY, "Password"); }
            set { Cfg.SetString(SECUREKEY, "Password", value ?? ""); }
        }
        public string OrderService2PasswordForServer
        {
            get { return Cfg.GetString(SECUREKEY, "Password." + OrderService2RESTServer, ""); }
            set { Cfg.SetString(SECUREKEY, "Password." + OrderService2RESTServer, value ?? ""); }
        }

        #region DLX PAYMENT METHOD
        /// <summary>
        /// Converts DlxPaymentMethod to ISI string.  Uses configuration entries in
        /// RPZenriTia\PaymentMethods.  In every instance
        /// (e.g.: adBiz), this method must be overriden to read the paymentcodes.ini
        /// </summary>
        /// <param name="dlxPaymentMethod">payment type received from DLX</param>
        /// <returns>ISI payment string</returns>
        public string DlxPaymentMethod2IsiPaymentMethod(string dlxPaymentMethod)
        {
            // *****************************************************
            // any of the below objects may throw exceptions.  The assumption is that
            // the calls O.K. to drop through to the final return statement via an exception.
            // in this method
            // *****************************************************
            //
            // Lets decide the key we will use 
            //
            string key = null;
            if (false == string.IsNullOrEmpty(dlxPaymentMethod))
            {
                key = PAYMENTKEY + dlxPaymentMethod;
            }
            if ((null == key) || (false == Cfg.KeyExists(key)))
            {
                key = PAYMENTKEY + "Default";
            }
            //
            // now we can get the string, and since a value of "" is valid in the ZenriTia, 
            // we do not need to throw an exception if we are unable to find the key
            //
            return Cfg.GetString(key, "ISIxmlPaymentMethod");
        }

        /// <summary>
        /// Used to determine if payment method is prepaid.
        /// </summary>
        /// <param name="dlxPaymentMethod"></param>
        /// <returns></returns>
        public bool DlxPaymentMethodIsPrepaid(string dlxPaymentMethod)
        {
            // *****************************************************
            // any of the below objects may throw exceptions.  The assumption is that
            // the calls O.K. to drop through to the final return statement via an exception.
            // in this method
            // *****************************************************
            //
            // Lets decide the key we will use 
            //
            string key = null;
            if (false == string.IsNullOrEmpty(dlxPaymentMethod))
            {
                key = PAYMENTKEY + dlxPaymentMethod;
            }
            if ((null == key) || (false == Cfg.KeyExists(key)))
            {
                key = PAYMENTKEY + "Default";
            }
            //
            // Now lets get & return the bool
            //
            return Cfg.GetBool(key, "IsPrepaid");
        }
    
    
    #endregion

        #endregion

        #region INTERNAL METHODS
        /// <summary>
        /// APPEventLogLevel (Read)
        /// NORMAL: Do not write application events to the system event log
        /// DEBUG:  Write application events to the system event log
        /// </summary>
        internal EventSeverity APPEventLogLevel
        {
            get
            {
                string appEventLogLevelString = APPEventLogLevelString;
                appEventLogLevelString = (appEventLogLevelString == null) ? "" : appEventLogLevelString.ToLower();

                EventSeverity retVal = EventSeverity.Debug;  // the polite misnomer for the detailed logging

                switch (appEventLogLevelString)
                {
                    case "normal":
                    case "info":
                    default:
                        retVal = EventSeverity.Informational;
                        break;
                    case "debug":
                        retVal = EventSeverity.Debug;
                        break;
                }
                return retVal;
            }
        }
        /// <summary>
        /// APPEventLogLevelString (Read/Write)
        /// </summary>
        internal string APPEventLogLevelString
        {
            get
            {
                return Cfg.GetString(APPKEY,"APPEventLogLevel", "NORMAL");
            }
            set
            {
                Cfg.SetString(APPKEY,"APPEventLogLevel", value);
            }
        }

        /// <summary>
        /// DelayInSecondsBeforeRetry (Read/Write)
        /// Calls to the DeviceService will rertry X times.  Sleep will be called before each 
        /// retry.  The sleep is determined via SleepSeconds * Retry Count
        /// Virulent Registration Sleep Time
        /// </summary>
        internal int DelayInSecondsBeforeRetry
        {
            get
            {
                return Cfg.GetInt(APPKEY,"DelayInSecondsBeforeRetry", 120);
            }
            set
            {
                Cfg.SetInt(APPKEY,"DelayInSecondsBeforeRetry", value);
            }
        }

        /// <summary>
        /// DeviceCountryCodeAssert (ReadOnly)
        /// Read and assert that the DeviceCountryCode has an entry.
        /// </summary>
        internal string DeviceCountryCodeAssert
        {
            get
            {
                string retval = DeviceCountryCode;
                if (retval == "")
                {
                    EIAException eiaex = new EIAException(EIAError.MissingDeviceCountryCode);
                    Logger.S_LogException(eiaex);
                    throw eiaex;
                }
                return retval;
            }
        }

        /// <summary>
        /// DeviceHardwareIdAssert (ReadOnly)
        /// Read and assert that the DeviceHardwareId has an entry.
        /// </summary>
        internal string DeviceHardwareIdAssert
        {
            get
            {
                string retval = DeviceHardwareId;
                if (retval == "")
                {
                    EIAException eiaex = new EIAException (EIAError.MissingDeviceHardwareID);
                    Logger.S_LogException(eiaex);
                    throw eiaex;
                }
                return retval;
            }
        }

        /// <summary>
        /// DeviceServiceRetryCount (Read/Write)
        /// This count should not be 0
        /// </summary>
        internal int DeviceServiceRetryCount
        {
            get
            {
                return Cfg.GetInt(APPKEY,"DeviceServiceRetryCount", 3);
            }
            set
            {
                Cfg.SetInt(APPKEY,"DeviceServiceRetryCount", value);
            }
        }

        /// <summary>
        /// ExportOrderRetryCount (Read/Write)
        /// </summary>
        internal int ExportOrderRetryCount
        {
            get
            {
                return Cfg.GetInt(APPKEY,"ExportOrderRetryCount", 3);
            }
            set
            {
                Cfg.SetInt(APPKEY,"ExportOrderRetryCount", value);
            }
        }

		/// <summary>
		/// LogFileLevel (Read)
		/// Unknown or missing values fall back to VERBOSE.
		///		 PRIORITY_HIGH
		///		 PRIORITY_LOW
		///		 PRIORITY_MARKER
		///		 PRIORITY_NORMAL
		///		 PRIORITY_REMARK
		///		 PRIORITY_TRIVIAL
		///		 PRIORITY_VERBOSE
		///		 PRIORITY_WARNING
		/// </summary>
		internal MsgPrio LogFileLevel
		{
			get
			{
				return LogFileLevelStringConvert(LogFileLevelString);
			}
		}
		/// <summary>
		/// LogFileLevelString (Read/Write)
		/// </summary>
		internal string LogFileLevelString
		{
			get
			{
				return Cfg.GetString(APPKEY,"LogFileLevel", "VERBOSE");
			}
			set
			{
				Cfg.SetString(APPKEY,"LogFileLevel", value);
			}
		}
		internal MsgPrio LogFileLevelStringConvert(string level)
		{
			switch (level)
			{
				case "HIGH":
					return MsgPrio.HIGH;
				case "LOW":
					return MsgPrio.LOW;
				case "MARKER":
					return MsgPrio.MARKER;
				case "NORMAL":
					return MsgPrio.NORMAL;
				case "REMARK":
					return MsgPrio.REMARK;
				case "TRIVIAL":
					return MsgPrio.TRIVIAL;
				case "VERBOSE":
					return MsgPrio.VERBOSE;
				case "WARNING":
					return MsgPrio.WARNING;
				default:
					return MsgPrio.VERBOSE;
			}
		}


		/// <summary>
		/// LogFileLocation (Read)
		/// Ensure directory is created
		/// </summary>
		internal string LogFileLocation
		{
			get
			{
				string location = Cfg.GetString(APPKEY,"LogFileLocation", @"{system-base-root}\Temp\VelnetoZenriTiaLogs\");
				location = PathAccessor.Qualify(location);
				Directory.CreateDirectory(location);
				return location;
			}
		}

		/// <summary>
		/// LogFileMaxLines (Read/Write)
		/// This value sets the maximum number of lines in a log file
		/// When this value is exceeded, the log is backed up and rotated.
		/// </summary>
		internal int LogFileMaxLines
		{
			get
			{
				return Cfg.GetInt(APPKEY,"LogFileMaxLines", 2500);
			}
			set
			{
				Cfg.SetInt(APPKEY,"LogFileMaxLines", value);
			}
		}

		/// <summary>
		/// LogFileMaxFiles (Read/Write)
		/// This value sets the maximum number of log files.  This should be directly related to
		/// diskspace.  If this value is exceeded, the largest and oldest file is removed.
		/// </summary>
		internal int LogFileMaxFiles
		{
			get
			{
				return Cfg.GetInt(APPKEY,"LogFileMaxFiles", 14);
			}
			set
			{
				Cfg.SetInt(APPKEY,"LogFileMaxFiles", value);
			}
		}

		/// <summary>
		/// MetaDataDirectory (Read)
		/// This value sets the path to MetaData processing directory.  When the Exporter
		/// is working, it creates an AIRef.xml (MetaData) file along with all export media
		/// payloads into this directory.  If this directory is configured as an empty
		/// value, an exception is thrown.
		/// MetaData files are not cleaned out by default, the Utility methods will clean out 
		/// old files should MetaDataRetentionPeriodInDays be > 0.
		/// </summary>
		internal string MetaDataDirectory
		{
			get
			{
				string retval = Cfg.GetString(APPKEY,"MetaDataDirectory", @"{system-base-root}\Temp\VelnetoZenriTiaMetaData\");
				if (retval == "")
				{
					Exception ex = new Exception("No configuration entry for MetaDataDirectory!");
					Logger.S_LogException(ex);
					throw ex;
				}
				retval = PathAccessor.Qualify(retval);
				Directory.CreateDirectory(retval);
				return retval;
			}
		}

		/// <summary>
		/// MetaDataRetentionPeriodInDays (Read/Write)
		/// This value indicates the retention limit set for 
		/// files in the MetaDataDirectory.  Once this retention
		/// is met, the agent will automatically delete all files in this 
		/// directory older than MetaDataRetentionPeriodInDays.  If the
		/// value is set to 0, no automatic cleanup is done.
		/// </summary>
		internal int MetaDataRetentionPeriodInDays
		{
			get
			{
				return Cfg.GetInt(APPKEY,"MetaDataRetentionPeriodInDays", 30);
			}
			set
			{
				Cfg.SetInt(APPKEY,"MetaDataRetentionPeriodInDays", value);
			}
		}

        /// <summary>
        /// OrderType (Read/Write)
        /// Valid values for this key
        ///    		Test
        ///		    LIVE
        ///		    DOWNLOAD
        /// </summary>
        internal string OrderType
        {
            get  { return Cfg.GetString(APPKEY,"OrderType", "TEST"); }
            set { Cfg.SetString(APPKEY,"OrderType", value); }
        }
        /// <summary>
        /// OrderType2 (Read/Write)
        /// Valid values for this key
        ///    		"TEST"  --> "Test.[ValueOfDeviceHardwareID]"
        ///		    "LIVE"
        ///		    "DOWNLOAD"  DOWNLOAD is a SOLRERIO 1.0 Development Order Type
        /// </summary>
        internal string OrderType2
        {
            get { return Cfg.GetString(APPKEY,"OrderType2", "TEST"); }
            set { Cfg.SetString(APPKEY,"OrderType2", value); }
        }

        /// <summary>
        /// OrderVersion (Read)
        /// This value determines what version of the Velneto Web Services
        /// will be invoked.
        /// "V2_2_RC15"    - Default Value
        /// </summary>
        internal string OrderVersion
		{
            get { return Cfg.GetString(APPKEY, "OrderVersion", "V2_2_RC15"); }
		}
        internal string OrderVersion2
        {
            get { return Cfg.GetString(APPKEY, "OrderVersion2", "2.4.1"); }
        }

        /// <summary>
        /// RefreshDeviceLocationOnStart (Read)
        /// If set to "true", the Velneto Device Service will be contacted every time the ZenriTia
        /// is initiatilized (GetDevice() or DeviceRegistered).  This is considered an experimental
        /// method, and should only be used for development.  If set to false, the ZenriTia can be "jammed"
        /// This key value defaults to "false."
        /// </summary>
        internal bool RefreshDeviceLocationOnStart
        {
            get
            {
                return Cfg.GetBool(APPKEY,"RefreshDeviceLocationOnStart", false);
            }
        }

        /// <summary>
        /// ServerParamOverride (read only)
        /// If set to true, the ZenriTia will use the serverparam.ini via the ExternalIntefaceAgent
        /// (as opposed to the Config key of OrderServiceURL for exports.  
        /// This key value defaults to "true."
        /// </summary>
        internal bool ServerParamOverride
        {
            get
            {
                return Cfg.GetBool(APPKEY,"ServerParamOverride", true);
            }
        }

        /// <summary>
        /// SetDeviceRegistered (WriteOnly)
        /// Internal use method to update the device registered key, and set all other configuration
        /// settings to blank on FALSE.
        /// This method clears any associated values required for <I>URL resolution</I>
        /// No other key values are cleared.  It is expected that the next call to  
        /// initializeDevice will look for the InitialContactURL and begin the Device 
        /// Registration Process.  This method should not be called directly by the end user.
        /// </summary>
        internal void SetDeviceRegistered(bool isRegistered)
        {
            Cfg.SetBool(APPKEY,"DeviceRegistered", isRegistered);

            if (isRegistered == false)
            {
                Cfg.SetString(APPKEY,"AddressLine1", "");
                Cfg.SetString(APPKEY,"AddressLine2", "");
                Cfg.SetString(APPKEY,"AddressLine3", "");
                Cfg.SetString(APPKEY,"Area", "");
                Cfg.SetString(APPKEY,"City", "");
                Cfg.SetString(APPKEY,"PostalCode", "");
                Cfg.SetString(APPKEY,"StateProvince", "");
                Cfg.SetString(APPKEY,"OutletDescription", "");
                Cfg.SetString(APPKEY,"OutletId", "");
                Cfg.SetString(APPKEY,"VendorDescription", "");
                Cfg.SetString(APPKEY,"VendorId", "");
                Cfg.SetString(APPKEY,"OrderServiceURL", "");
                Cfg.SetString(APPKEY,"StorageServiceURL", "");
            }
        }

		/// <summary>
		/// UpdateDeviceLocation
		/// This internal method is used from device registration to update the ZenriTia to 
		/// the new device location (that is available from registration via the DeviceLocationResults).
        /// The Get Method is used in all other cases.
		/// </summary>
		/// <param name="newLocation">New DeviceLocation Returned from the DeviceLocationResults</param>
		internal void UpdateDeviceLocation(SOLRINEXDeviceLocation newLocation)
		{
			IAddress thisAddress = newLocation.DeviceAddress;

			//Basic Address Data
			if (thisAddress.AddressLine1 == null) thisAddress.AddressLine1 = "";
			Cfg.SetString(APPKEY,"AddressLine1", thisAddress.AddressLine1);

			if (thisAddress.AddressLine2 == null) thisAddress.AddressLine2 = "";
			Cfg.SetString(APPKEY,"AddressLine2", thisAddress.AddressLine2);

			if (thisAddress.AddressLine3 == null) thisAddress.AddressLine3 = "";
			Cfg.SetString(APPKEY,"AddressLine3", thisAddress.AddressLine3);

			if (thisAddress.Area == null) thisAddress.Area = "";
			Cfg.SetString(APPKEY,"Area", thisAddress.Area);

			if (thisAddress.City == null) thisAddress.City = "";
			Cfg.SetString(APPKEY,"City", thisAddress.City);

			if (thisAddress.CountryCode == null) thisAddress.CountryCode = "";
			Cfg.SetString(APPKEY,"DeviceCountryCode", thisAddress.CountryCode);

			if (thisAddress.PostalCode == null) thisAddress.PostalCode = "";
			Cfg.SetString(APPKEY,"PostalCode", thisAddress.PostalCode);

			if (thisAddress.StateProvince == null) thisAddress.StateProvince = "";
			Cfg.SetString(APPKEY,"StateProvince", thisAddress.StateProvince);

			if (newLocation.OutletDescription == null) newLocation.OutletDescription = "";
			Cfg.SetString(APPKEY,"OutletDescription", newLocation.OutletDescription);

			if (newLocation.OutletId == null) newLocation.OutletId = "";
			Cfg.SetString(APPKEY,"OutletId", newLocation.OutletId);

			if (newLocation.VendorDescription == null) newLocation.VendorDescription = "";
			Cfg.SetString(APPKEY,"VendorDescription", newLocation.VendorDescription);

			if (newLocation.VendorId == null) newLocation.VendorId = "";
			Cfg.SetString(APPKEY,"VendorId", newLocation.VendorId);
		}

		/// <summary>
		/// UpdateServiceEndpoints (Read/Write)
		/// This internal method is invoked during Device Registration, and should not be used 
		/// outside registration.
		/// </summary>
		internal void UpdateServiceEndpoints(string deviceServiceEndpoint,
			string orderServiceEndpoint,
			string storageServiceEndpoint)
		{
			Cfg.SetString(APPKEY,"DeviceServiceURL", deviceServiceEndpoint);
			Cfg.SetString(APPKEY,"OrderServiceURL", orderServiceEndpoint);
			Cfg.SetString(APPKEY,"StorageServiceURL", storageServiceEndpoint);
		}

		/// <summary>
		/// UploadAssetTimeoutInSeconds (Read/Write)
		/// This is currently a private config value (defaulted to 1200 seconds).
		/// </summary>
		internal int UploadAssetTimeoutInSeconds
		{
			get
			{
				return Cfg.GetInt(APPKEY,"UploadAssetTimeoutInSeconds", 1200);
			}
			set
			{
				Cfg.SetInt(APPKEY,"UploadAssetTimeoutInSeconds", value);
			}
		}
		#endregion


		#region Object Protection Handlers
		/// <summary>
		/// Returns a null lease (won't allow anyone else to hold onto us).
		/// Uses Remoting.MarshalByRefObject instead of an Interface.
		/// In order to create the Interface, we would be required to define everything Public that ExternalInterfaceAgent
		/// made public.  Since that would cause further ripples elsewhere, we simply protect the same as before.
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService() 
		{ 
			return null; 
		}
		#endregion
	}
}
