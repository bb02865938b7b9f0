using System;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.OrderImportAgent;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.AppObjects
{
	public class EnterOrderConfigHelper
	{				
		#region Member Variables
		private static Velneto.RetailPlatform.Logging.LoggingHelper m_log = new Velneto.RetailPlatform.Logging.LoggingHelper("DPSEnterOrderConfigHelper");
		
		// This is only used by Enter order to place it into the desired mode - this will have no effect with our client IDs
		public static string DPS_ORDERENTRY = "DPS_UI";		// These are generic type globals that are context sensitive - 
		public static string DPS_MAKEOVER = "DPS_Makeover";		// for example DPS_MAKEOVER could be set during install - LEAVE as is - this should match a CBO
		
		// This is a default client name, in case we're running without an originating client name config. This can also be used by other configs, to write for example DPS Path configs for this client
		public static string CLIENTID_DEFAULT = "Default";		// CHANGE these if the clients are named differently CBOs will need to be changed too - this is used by BeginOrder and Makeover Mode tee off
		
		// These originating client names are tied to JobFulFillmentType as well as the Jobs Settings and allow for JIT FillmentType (CBO) determination
		// FilmDrop is tied to JobFulfillmentType of NGST and means that Filmdrop set the route up rule
		// Passport is tied to JobFulfillmentType of NPST and means that Passport set the route up rule
		public static string CLIENTID_FILMDROP = "FilmDrop";	
		public static string CLIENTID_PASSPORT = "Passport";

		private const string pathEnterOrder = @"EnterOrder\";

		// Directory cleanup
		private const string pathEpxCleanerUpper = @"EpxCleanerUpperer\";

		private const string keyMaxCopies			= @"MaxCopiesPerProduct";
		private const string keyConfirmStartOrder	= @"ConfirmStartOrder";
		private const string keyNumericOrderNumber	= @"NumericOrderNumber";
		private const string keyAutoOrderNumber		= @"AutoOrderNumber";
		private const string keyMaxOrderNumber		= @"MaxOrderNumber";
		private const string keyMinOrderNumber		= @"MinOrderNumber";
		private const string keyNextOrderNumber		= @"NextOrderNumber";
		private const string keyCDIndexPrint		= @"CDIndexPrintOption";
		private const string keyMaxDigitalInput		= @"MaxDigitalInput";
		private const string keyMaxPixToCD			= @"MaxPicturesToCD";
		private const string keyMinPixToCD			= @"MinPicturesToCD";
		private const string keyLargeImageSetThreshold	= @"LargeImageSetThreshold";
		private const string keyLargeImageSetView	= @"LargeImageSetView";
		private const string keySettings			= @"Settings";
		private const string keyOrderRetention		= @"Wip Retention";
		private const string keyPrinterAbilities		= @"PrinterAbilities";
		private const string valueFrontPrint		= @"FrontPrint";
		private const string valueAltSurface		= @"AltSurface";
		private const string valueCurrent			= @"CurrentValue";
		private const string valueDefault			= @"Default";
		private const string valueEnabled			= @"Enabled";

		private const string pathKiasOrder			= @"RP_KIASInteractor";
		private const string keyKiasOrder			= @"PreferredMedia";

		private const string keyPAtSOrder			= @"PrintAtStoreOrders";

		// Service level table
		private const string keyServiceLevelTable	= @"ServiceLevelTable";
		private const string valueSLFrontPrintDbFields = @"FrontPrintDbFields";
		private const string valueSLAltSurfaceDbFields = @"AltSurfaceDbFields";
		private const string valueSLDestinations	= @"Destinations";

		// Originating client name
		private const string keyOriginatingClientNames = @"OriginatingClientNames";

		// Zaldano config path
		private const string pathZaldanoConfigPath = @"RalteVan";
		// installed decryption keys config key
		private const string keyDecryptionKey = @"InstalledDecryptionKeys";

		// Enter order default values
		private int m_nDefaultMaxCopies	= 999;
		private bool m_bDefaultConfirmStartOrder = true;
		private bool m_bDefaultNumericOrderNumber = false;
		private bool m_bDefaultAutoOrderNumber = false;
		private bool m_bDefaultAutoRelease = false;
		private bool m_bDefaultSatelliteAutoRelease = false;
		private bool m_bDefaultSatelliteGiftingAutoRelease = false;
		private int m_nDefaultMinOrderNumber = 0;
		private int m_nDefaultNextOrderNumber = 0;
		public const string CRIB_DEST_LAB						= @"Lab";
		public const string CRIB_DEST_THERMAL					= @"Thermal";
		public const string CRIB_DEST_ORDER					= @"Order";
		private string m_strDefaultCribDestination				= CRIB_DEST_ORDER;
		private int m_nDefaultMaxNetworkAutoHoldThreshold		= 999;
		private int m_nDefaultMaxOrderNumber					= 9999999;
		private DPSCDIndexPrintOptions m_eDefaultCDIndexPrint	= DPSCDIndexPrintOptions.CDIndexPrintOptionMaybe;
		private int m_nDefaultMaxDigitalInput					= 1000;
		private int m_nDefaultMaxPixToCD						= 120;
		private int m_nDefaultMinPixToCD						= 12;
		private bool m_bIsMaxPixToCDVisible						= false;
		//
		private int m_nDefaultOrderRetention					= 2;
		
		// Print at store order
		private string m_strDefaultKiasOrder					= CRIB_DEST_THERMAL;
		private string m_strDefaultPAtSOrder					= CRIB_DEST_THERMAL;

		// Current values
		private int m_nMaxCopies	= 0;
		private bool m_bConfirmStartOrder = false;
		private bool m_bNumericOrderNumber = false;
		private bool m_bAutoOrderNumber = false;
		private bool m_bAutoRelease = false;
		private bool m_bSatelliteAutoRelease = false;
		private bool m_bSatelliteGiftingAutoRelease = false;
		private string m_strCribDestination = CRIB_DEST_ORDER;
		private int m_nMaxNetworkAutoHoldThreshold = 0;
		private int m_nMaxOrderNumber				= 0;
		private int m_nMinOrderNumber				= 0;
		private int m_nNextOrderNumber				= 0;
		private DPSCDIndexPrintOptions m_eCDIndexPrint	= DPSCDIndexPrintOptions.CDIndexPrintOptionMaybe;
		private int m_nMaxPixToCD						= 120;
		private int m_nOrderRetention				= 0;
		
		private string m_strKiasOrder = CRIB_DEST_THERMAL;
		private string m_strPAtSOrder = CRIB_DEST_THERMAL;
		#endregion

		#region Constructors
		/// <summary>
		/// The basic constructor will instantiate and then read in the configuration settings.
		/// This configuration helper is used by classes other than the main enter order dialog, 
		/// such as the CD index dialog and the preview and edit dialogs.
		/// </summary>
		public EnterOrderConfigHelper()
		{
			try
			{
				// Read the configuration defaults
				m_nDefaultMaxCopies				= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxCopies, valueDefault, m_nDefaultMaxCopies);
				m_bDefaultConfirmStartOrder		= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyConfirmStartOrder, valueDefault, m_bDefaultConfirmStartOrder);
				m_bDefaultNumericOrderNumber	= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyNumericOrderNumber, valueDefault, m_bDefaultNumericOrderNumber);
				m_bDefaultAutoOrderNumber		= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyAutoOrderNumber, valueDefault, m_bDefaultAutoOrderNumber);
				m_nDefaultMaxOrderNumber		= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxOrderNumber, valueDefault, m_nDefaultMaxOrderNumber);
				m_nDefaultMinOrderNumber		= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMinOrderNumber, valueDefault, m_nDefaultMinOrderNumber);
				m_nDefaultNextOrderNumber		= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyNextOrderNumber, valueDefault, m_nDefaultNextOrderNumber);
				m_eDefaultCDIndexPrint			= (DPSCDIndexPrintOptions)Enum.Parse(typeof(DPSCDIndexPrintOptions),Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyCDIndexPrint, valueDefault));
				m_nDefaultMaxDigitalInput		= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxDigitalInput, valueDefault, m_nDefaultMaxDigitalInput);
				m_nDefaultMaxPixToCD			= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxPixToCD, valueDefault, m_nDefaultMaxPixToCD);
				m_nDefaultMinPixToCD			= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMinPixToCD, valueDefault, m_nDefaultMinPixToCD);
				m_bIsMaxPixToCDVisible			= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyMaxPixToCD, valueEnabled, m_bIsMaxPixToCDVisible);
				
				// defaults for Order Retention (nDefaultOrderRetention) is 2 days!
				m_nDefaultOrderRetention		= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEpxCleanerUpper, keyOrderRetention, m_nDefaultOrderRetention * 24) / 24;

				// Read Kiosk Settings
				m_strDefaultKiasOrder			= Velneto.RetailPlatform.Config.Cfg.GetString(pathKiasOrder, keyKiasOrder, m_strDefaultKiasOrder);

				// Read the configuration defaults for Print at Store Orders
				m_strDefaultPAtSOrder			= GetOIAPreferredMedia();

				// Initialize the current values to the defaults
				RestoreCurrentSettings();
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while constructing the Enter Order config helper. {0}", ex.ToString());
			}
		}
		#endregion

		#region Public Properties
		public int MaxCopies
		{
			set 	{ m_nMaxCopies = value; }
			get 	{ return m_nMaxCopies; }
		}

		public bool ConfirmStartOrder
		{
			set		{ m_bConfirmStartOrder = value; }
			get		{ return m_bConfirmStartOrder; }
		}

		public bool NumericOrderNumber
		{
			set		{ m_bNumericOrderNumber = value; }
			get		{ return m_bNumericOrderNumber; }
		}

		public bool AutoOrderNumber
		{
			set		{ m_bAutoOrderNumber = value; }
			get		{ return m_bAutoOrderNumber; }
		}

		public int MaxOrderNumber
		{
			set		{ m_nMaxOrderNumber = value; }
			get		{ return m_nMaxOrderNumber; }
		}
		
		public int MinOrderNumber
		{
			set		{ m_nMinOrderNumber = value; }
			get		{ return m_nMinOrderNumber; }
		}
		
		public int NextOrderNumber
		{
			set		{ m_nNextOrderNumber = value; }
			get		{ return m_nNextOrderNumber; }
		}

		public DPSCDIndexPrintOptions CDIndexPrintOption
		{
			set		{ m_eCDIndexPrint = value; }
			get		{ return m_eCDIndexPrint; }
		}

		public int MaxDigitalInput
		{
			get
			{
				int nMaxDigInput = 200;
				try
				{
					nMaxDigInput = Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxDigitalInput, valueCurrent, nMaxDigInput);
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while getting the max digital input config value. {0}", ex.ToString());
				}
				return nMaxDigInput;
			}
			set
			{
				try
				{
					Velneto.RetailPlatform.Config.Cfg.SetInt(pathEnterOrder + keyMaxDigitalInput, valueCurrent, value);
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while setting the max digital input config value. {0}", ex.ToString());
				}
			}
		}

		public int MaxPixToCD
		{
			set		{ m_nMaxPixToCD = value; }
			get		{ return m_nMaxPixToCD; }
		}

		public int SystemMaxPixToCD
		{
			get		{ return m_nDefaultMaxPixToCD; }
		}

		public int SystemMinPixToCD
		{
			get		{ return m_nDefaultMinPixToCD; }
		}

		public bool IsMaxPixToCDVisible
		{
			get		{ return m_bIsMaxPixToCDVisible; }
		}

		/// <summary>
		/// If this is true then the new orders are auto released for printing.
		/// </summary>
		public bool AutoReleaseOrder
		{
			set		{ m_bAutoRelease = value; }
			get		{ return m_bAutoRelease; }
		}
		
		/// <summary>
		/// If this is false, the satellite orders will be held.
		/// </summary>
		public bool SatelliteAutoReleaseOrder
		{
			set		{ m_bSatelliteAutoRelease = !value; }
			get		{ return !m_bSatelliteAutoRelease; }
		}
		
		/// <summary>
		/// If this is false, the satellite gifting orders will be held.
		/// </summary>
		public bool SatelliteGiftingAutoReleaseOrder
		{
			set		{ m_bSatelliteGiftingAutoRelease = !value; }
			get		{ return !m_bSatelliteGiftingAutoRelease; }
		}
		
		public string CribDestination
		{
			set		{ m_strCribDestination = value; }
			get		{ return m_strCribDestination; }
		}

		public int MaxNetworkAutoHoldThreshold
		{
			set		{ m_nMaxNetworkAutoHoldThreshold = value; }
			get		{ return m_nMaxNetworkAutoHoldThreshold; }
		}

		public int OrderRetention
		{
			set		{ m_nOrderRetention = value; }
			get		{ return m_nOrderRetention; }
		}

		// Kiosk Orders
		public string KIASOrders
		{
			set		{ m_strKiasOrder = value; }
			get		{ return m_strKiasOrder; }
		}
		
		// Print at store orders
		public string PrintAtStoreOrders
		{
			set		{m_strPAtSOrder = value; }
			get		{ return m_strPAtSOrder; }
		}

		public bool PrintAtStoreVisibility
		{
			get
			{
				return (MyOIA != null);
			}
		}

		#endregion

		#region Save Config Settings Interface methods

		/// <summary>
		/// Saves all the setting to the config system.
		/// Detach the settings from the UI first.
		/// </summary>
		public void SaveAllSettings()
		{
			// Save all the settings that are stored in the System config database.
			try
			{
				Velneto.RetailPlatform.Config.Cfg.SetInt(pathEnterOrder + keyMaxCopies, valueCurrent, m_nMaxCopies);
				Velneto.RetailPlatform.Config.Cfg.SetBool(pathEnterOrder + keyConfirmStartOrder, valueCurrent, m_bConfirmStartOrder);
				Velneto.RetailPlatform.Config.Cfg.SetBool(pathEnterOrder + keyNumericOrderNumber, valueCurrent, m_bNumericOrderNumber);
				Velneto.RetailPlatform.Config.Cfg.SetBool(pathEnterOrder + keyAutoOrderNumber, valueCurrent, m_bAutoOrderNumber);
				Velneto.RetailPlatform.Config.Cfg.SetInt(pathEnterOrder + keyMaxOrderNumber, valueCurrent, m_nMaxOrderNumber);
				Velneto.RetailPlatform.Config.Cfg.SetInt(pathEnterOrder + keyMinOrderNumber, valueCurrent, m_nMinOrderNumber);
				Velneto.RetailPlatform.Config.Cfg.SetInt(pathEnterOrder + keyNextOrderNumber, valueCurrent, m_nNextOrderNumber);
				Velneto.RetailPlatform.Config.Cfg.SetString(pathEnterOrder + keyCDIndexPrint, valueCurrent, System.Enum.GetName(typeof(DPSCDIndexPrintOptions), m_eCDIndexPrint));
				Velneto.RetailPlatform.Config.Cfg.SetInt(pathEnterOrder + keyMaxPixToCD, valueCurrent, m_nMaxPixToCD);
				// These values need to be stored in hours in the config db, so convert them from days before saving them.
				Velneto.RetailPlatform.Config.Cfg.SetInt(pathEpxCleanerUpper, keyOrderRetention, m_nOrderRetention * 24);
				// Save the Kiosk Settings
				Velneto.RetailPlatform.Config.Cfg.SetString(pathKiasOrder, keyKiasOrder, m_strKiasOrder);
			}
			catch (System.Exception ex)
			{
				m_log.LogErr("Exception occurred while saving Enter Order configuration values. {0}", ex.ToString());
			}

			// Save the print at store order setting.
			try
			{
				if (MyOIA != null)
				{
					MyOIA.PreferredMedia = m_strPAtSOrder;
				}
			}
			catch (Exception e)
			{
				m_log.LogErr(e.Message);
			}


			try
			{
				// Save all the settings that configure the Cribbing service.
				BravoNex.IEKCRetailCribManagerSetup chImage = new BravoNex.EKCRetailCribManagerSetupClass();
				if (m_bAutoRelease)
				{
					chImage.ReleaseStatus = BravoNex.CribFlow.DPS_CRIBFLOW_AUTORELEASE;
				}
				else
				{
					chImage.ReleaseStatus = BravoNex.CribFlow.DPS_CRIBFLOW_DELAYED;
				}
				Velneto.RetailPlatform.Config.Cfg.SetBool("DPSHoldOrders", "HoldSatelliteOrders", m_bSatelliteAutoRelease);
				Velneto.RetailPlatform.Config.Cfg.SetBool("DPSHoldOrders", "HoldGiftingOrders", m_bSatelliteGiftingAutoRelease);
				if (m_strCribDestination == CRIB_DEST_THERMAL)
				{
					chImage.PrinterDestination = BravoNex.CribMedia.DPS_CRIBMEDIA_PIXEL;
				}
				else if (m_strCribDestination == CRIB_DEST_LAB)
				{
					chImage.PrinterDestination = BravoNex.CribMedia.DPS_CRIBMEDIA_LAB;
				}
				else
				{
					chImage.PrinterDestination = BravoNex.CribMedia.DPS_CRIBMEDIA_ORDER;
				}
				chImage.AutoholdThresholdPrints = m_nMaxNetworkAutoHoldThreshold;
			}
			catch (Exception ex)
			{
				// There is a UI dialog that catches the pipeline exception, so we don't need to do it here.
				m_log.LogErr("An error occurred while talking to the crib service. {0}", ex.ToString() );
			}
		}

		#endregion

		#region Restore Config Settings Interface methods

		/// <summary>
		/// Reset all the current settings to their default values.
		/// </summary>
		public void RestoreDefaults()
		{
			m_nMaxCopies					= m_nDefaultMaxCopies;
			m_bConfirmStartOrder			= m_bDefaultConfirmStartOrder;
			m_bNumericOrderNumber			= m_bDefaultNumericOrderNumber;
			m_bAutoOrderNumber				= m_bDefaultAutoOrderNumber;
			m_nMaxOrderNumber				= m_nDefaultMaxOrderNumber;
			m_nMinOrderNumber				= m_nDefaultMinOrderNumber;
			m_nNextOrderNumber				= m_nDefaultNextOrderNumber;
			m_eCDIndexPrint					= m_eDefaultCDIndexPrint;
			MaxDigitalInput					= m_nDefaultMaxDigitalInput;
			m_nMaxPixToCD					= m_nDefaultMaxPixToCD;
			m_bAutoRelease					= m_bDefaultAutoRelease;
			m_bSatelliteAutoRelease			= m_bDefaultSatelliteAutoRelease;
			m_bSatelliteGiftingAutoRelease	= m_bDefaultSatelliteGiftingAutoRelease;
			m_strCribDestination			= m_strDefaultCribDestination;
			m_nMaxNetworkAutoHoldThreshold	= m_nDefaultMaxNetworkAutoHoldThreshold;
			m_nOrderRetention				= m_nDefaultOrderRetention;
			m_strKiasOrder					= m_strDefaultKiasOrder;
			m_strPAtSOrder					= m_strDefaultPAtSOrder;
			SaveAllSettings();
		}

		/// <summary>
		/// Reset all the current settings to their currently stored values.
		/// </summary>
		public void RestoreCurrentSettings()
		{
			// Restore all the settings that that are stored in the System config database.
			try
			{
				m_nMaxCopies				= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxCopies, valueCurrent, m_nDefaultMaxCopies);
				m_bConfirmStartOrder		= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyConfirmStartOrder, valueCurrent, m_bDefaultConfirmStartOrder);
				m_bNumericOrderNumber		= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyNumericOrderNumber, valueCurrent, m_bDefaultNumericOrderNumber);
				m_bAutoOrderNumber			= Velneto.RetailPlatform.Config.Cfg.GetBool(pathEnterOrder + keyAutoOrderNumber, valueCurrent, m_bDefaultAutoOrderNumber);
				m_nMaxOrderNumber			= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxOrderNumber, valueCurrent, m_nDefaultMaxOrderNumber);
				m_nMinOrderNumber			= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMinOrderNumber, valueCurrent, m_nDefaultMinOrderNumber);
				m_nNextOrderNumber			= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyNextOrderNumber, valueCurrent, m_nDefaultNextOrderNumber);
				m_eCDIndexPrint				= (DPSCDIndexPrintOptions)Enum.Parse(typeof(DPSCDIndexPrintOptions),Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyCDIndexPrint, valueCurrent, m_eDefaultCDIndexPrint.ToString()));
				m_nMaxPixToCD				= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyMaxPixToCD, valueCurrent, m_nDefaultMaxPixToCD);
				// These values are stored in hours in the config db, so convert them to days after reading them.
				m_nOrderRetention			= Velneto.RetailPlatform.Config.Cfg.GetInt(pathEpxCleanerUpper, keyOrderRetention, m_nDefaultOrderRetention * 24) / 24;
				// Restore the Kiosk Settings
				m_strKiasOrder				= Velneto.RetailPlatform.Config.Cfg.GetString(pathKiasOrder, keyKiasOrder, m_strDefaultKiasOrder);

				m_strPAtSOrder				= GetOIAPreferredMedia();

			}
			catch (System.Exception ex)
			{
				m_log.LogErr("Exception occurred while restoring the current Enter Order configuration values. {0}", ex.ToString());
			}

			// Restore all the setting that that are stored in the Cribbing service.
			try
			{
				BravoNex.IEKCRetailCribManagerSetup chImage = new BravoNex.EKCRetailCribManagerSetupClass();
				switch (chImage.ReleaseStatus)
				{
					case BravoNex.CribFlow.DPS_CRIBFLOW_AUTORELEASE:
						m_bAutoRelease = true;
						break;
					case BravoNex.CribFlow.DPS_CRIBFLOW_DELAYED:
						m_bAutoRelease = false;
						break;
				}
				m_bSatelliteAutoRelease	= Velneto.RetailPlatform.Config.Cfg.GetBool("DPSHoldOrders", "HoldSatelliteOrders");
				m_bSatelliteGiftingAutoRelease	= Velneto.RetailPlatform.Config.Cfg.GetBool("DPSHoldOrders", "HoldGiftingOrders");
				switch (chImage.PrinterDestination)
				{
					case BravoNex.CribMedia.DPS_CRIBMEDIA_LAB:
						m_strCribDestination = CRIB_DEST_LAB;
						break;
					case BravoNex.CribMedia.DPS_CRIBMEDIA_PIXEL:
						m_strCribDestination = CRIB_DEST_THERMAL;
						break;
					case BravoNex.CribMedia.DPS_CRIBMEDIA_ORDER:
					default:
						m_strCribDestination = CRIB_DEST_ORDER;
						break;
				}
				m_nMaxNetworkAutoHoldThreshold = chImage.AutoholdThresholdPrints;
			}
			catch (System.Exception ex)
			{
				// There is a UI dialog that catches the pipeline exception, so we don't need to do it here.
				m_log.LogErr("An error occurred while talking to the crib service. {0}", ex.ToString());
			}
		}
		#endregion

        #region Public Static Methods
		public static bool IsFrontPrintAvailable
		{
			get
			{
				return true;
			}
		}

		public static bool IsAlternateSurfaceAvailable
		{
			get
			{
				try
				{
					string strAnyDeviceCapable = Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyPrinterAbilities, valueAltSurface);
					if (strAnyDeviceCapable == null)
					{
						return false;
					}

					string[] strCapableDevices = strAnyDeviceCapable.Split(',');
					string[] availableDevices = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.DeviceNames;

					for (int nDev = 0; nDev < strCapableDevices.Length; nDev++)
					{
						for (int nAvailableDevice = 0; nAvailableDevice < availableDevices.Length; nAvailableDevice++)
						{
							if (availableDevices[nAvailableDevice] == strCapableDevices[nDev] && Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(availableDevices[nAvailableDevice]).DeviceHealthy)
							{
								return true;
							}
						}
					}
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while getting the alternate surface available config value. {0}", ex.ToString());
				}

				return false;
			}
		}

		public static bool IsDeviceAlternateSurfaceCapable(string deviceName)
		{
			bool alternateSurfaceCapable = false;
			try
			{
				string strAnyDeviceCapable = Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyPrinterAbilities, valueAltSurface);
				if (strAnyDeviceCapable != null && strAnyDeviceCapable.Length > 0)
				{
					System.Collections.ArrayList anyDeviceCapable = new System.Collections.ArrayList(strAnyDeviceCapable.Split(','));
					if (anyDeviceCapable != null && anyDeviceCapable.Count > 0)
					{
						alternateSurfaceCapable = anyDeviceCapable.Contains(deviceName);
					}
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while determining whether or not the device {0} is alternate surface capable. {1}", deviceName, ex.ToString());
			}
			return alternateSurfaceCapable;
		}

		public static bool IsDeviceFrontPrintCapable(string deviceName)
		{
			bool frontPrintCapable = false;
			try
			{
				string strAnyDeviceCapable = Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyPrinterAbilities, valueFrontPrint);
				if (strAnyDeviceCapable != null && strAnyDeviceCapable.Length > 0)
				{
					System.Collections.ArrayList anyDeviceCapable = new System.Collections.ArrayList(strAnyDeviceCapable.Split(','));
					if (anyDeviceCapable != null && anyDeviceCapable.Count > 0)
					{
						frontPrintCapable = anyDeviceCapable.Contains(deviceName);
					}
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while determining whether or not the device {0} is front print capable. {1}", deviceName, ex.ToString());
			}
			return frontPrintCapable;
		}

		public static System.Collections.ArrayList ServiceLevelFrontPrintFields
		{
			get
			{
				System.Collections.ArrayList fields = new System.Collections.ArrayList();
				try
				{
					string strFields = Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyServiceLevelTable, valueSLFrontPrintDbFields);
					if (strFields != null && strFields.Length > 0)
					{
						fields = new System.Collections.ArrayList(strFields.Split(','));
					}
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while building the list of service level front print fields. {0}", ex.ToString());
				}
				return fields;
			}
		}

		public static System.Collections.ArrayList ServiceLevelAltSurfaceFields 
		{
			get
			{
				System.Collections.ArrayList fields = new System.Collections.ArrayList();
				try
				{
					string strFields = Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyServiceLevelTable, valueSLAltSurfaceDbFields);
					if (strFields != null && strFields.Length > 0)
					{
						fields = new System.Collections.ArrayList(strFields.Split(','));
					}
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while building the list of service level alternate surface fields. {0}", ex.ToString());
				}
				return fields;
			}
		}


		public static bool IsTargetCDEnabled
		{
			get
			{
				return EnablerManager.IsDeviceEnabled(TARGET_CD_ENABLER_NAME);
			}
		}

		// Large image set threshold that the user can configure to determine the max number of images that will be displayed on a thumbnail preview
		// of a single image set.
		public static int LargeImageSetThreshold
		{
			get
			{
				int nLargeImageSetThreshold = 100;
				try
				{
					nLargeImageSetThreshold = Velneto.RetailPlatform.Config.Cfg.GetInt(pathEnterOrder + keyLargeImageSetThreshold, valueDefault, nLargeImageSetThreshold);
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while getting the large image set threshold. {0}", ex.ToString());
				}
				return nLargeImageSetThreshold;
			}
		}

		// Large image set sort view mode that the user can configure to determine which set of options is displayed by default when the user
		// selects an image set with more images than the large image set threshold.
		public static SortViewMode LargeImageSetSortViewMode
		{
			get
			{
				SortViewMode eViewMode = SortViewMode.SortByFolder;
				try
				{
					eViewMode = (SortViewMode)Enum.Parse(typeof(SortViewMode), Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyLargeImageSetView, valueCurrent, eViewMode.ToString()));
				}
				catch (Exception ex)
				{
					m_log.LogErr("exception occurred while getting the large image set sort view mode. {0}", ex.ToString());
				}
				return eViewMode;
			}
			set
			{
				try
				{
					Velneto.RetailPlatform.Config.Cfg.SetString(pathEnterOrder + keyLargeImageSetView, valueCurrent, value.ToString());
				}
				catch (Exception ex)
				{
					m_log.LogErr("Exception occurred while setting the large image set sort view mode. {0}", ex.ToString());
				}
			}
		}

		public const string TARGET_CD_ENABLER_NAME = "TargetCDEnabler";
		public const string ZALDANO_ENABLER_NAME = "ZaldaNo";
		public static bool IsProjectInputEnabled
		{
			get
			{
				bool projectInputEnabled = false;
				try
				{
					if (EnablerManager.IsDeviceEnabled(ZALDANO_ENABLER_NAME))
					{
						string[] installedKeys = Velneto.RetailPlatform.Config.Cfg.GetValueNames(pathZaldanoConfigPath + "\\" + keyDecryptionKey);
						int nInstalledKeys = 0;
						if (installedKeys != null)
						{
							nInstalledKeys = installedKeys.GetLength(0);
						}
						if (nInstalledKeys == 0)
						{
							m_log.LogWarn("Zaldano input is enabled but no decryption keys have been installed.");
							// Leave it disabled until a decryption key is installed.
						}
						else
						{
							projectInputEnabled = true;
						}
					}
				}
				catch (Exception ex)
				{
					m_log.LogErr("Execption while determining whether or not Zaldano input is enabled and usable. {0}", ex.ToString());
				}
				return projectInputEnabled;
			}
		}

		#endregion

		#region Public Instance Methods
		public String GetOriginatingClientID(string strApp)
		{
			String sOriginatingClientID = Velneto.RetailPlatform.Config.Cfg.GetString(pathEnterOrder + keyOriginatingClientNames, strApp) ;
						
			return sOriginatingClientID;
		}

		#endregion
		
		
		#region Private Methods

		private Velneto.RetailPlatform.OrderImportAgent.IOrderImportAgent MyOIA
		{
			get
			{
				try
				{
					if (Velneto.RetailPlatform.OrderImportAgent.OrderImportAgent.Instance != null)
					{
						return Velneto.RetailPlatform.OrderImportAgent.OrderImportAgent.Instance;
					}
				}
				catch (Exception ) { }
				return null;
			}
		}
		
		private string GetOIAPreferredMedia() 
		{
			string strMedia = CRIB_DEST_THERMAL;
			try
			{
				if (MyOIA != null)
				{
					strMedia = MyOIA.PreferredMedia;
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr(ex.Message);
			}
			return strMedia;
		}

		#endregion
	}
}
