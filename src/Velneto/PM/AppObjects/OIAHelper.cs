/*
 * Wraps the order import agent singleton for one named import source, whose name defaults to a
 * constant, and exposes its configuration, diagnostics, registration, communication and order-list
 * calls as properties and methods that log failures instead of throwing. Init must run first,
 * either through the string constructor or after setting IprName on a parameterless instance: it
 * creates the logger and the order list and fetches each source interface by name. Most operations
 * reset IsError, call one interface, and on failure set IsError and copy the OIAError from the
 * exception into LastError, which LastErrorTag turns into a resource key. Registration runs as
 * BeginRegisterKiosk then EndRegisterKiosk, which on success also starts communication, requests
 * install test orders, enables fulfillment and saves settings groups. Several members skip the
 * agent in a demo mode read from configuration or from a marker file, sleeping instead and
 * reporting success.
 */
using System;
using System.Text;
using System.Threading;
using System.Collections;
using Velneto.RetailPlatform.OrderImportAgent;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.SettingsManifestManager;

namespace Velneto.PM.AppObjects
{
	///<summary>
	///Wrapper for OIA
	///</summary>
	public class OIAHelper
	{
		/// <summary>
		/// Source name used for every interface lookup in Init; changing it after Init does not
		/// refetch the interfaces.
		/// </summary>
		private string _IprName = DefaultIprName;	
		/// <summary>
		/// Not reset by operations, so after a failure whose exception is not an OIAException it
		/// keeps whatever earlier value it held, or the enum default if none.
		/// </summary>
		private OIAError _LastError;
		/// <summary>
		/// Cleared at the start of each operation that reports errors and set when that operation
		/// fails; ListOrders also reads it to decide whether to sort.
		/// </summary>
		private bool _IsError = false;
		private LoggingHelper _logger;
		/// <summary>
		/// Filled by ListOrders and returned by reference through OrderList, so callers see each
		/// refresh in the same instance.
		/// </summary>
		private ArrayList _orderList;

		/// <summary>
		/// All five interface fields below come from this one agent instance, looked up by the IPR
		/// name; any that failed to load stay null and their members then fail inside their own try
		/// blocks.
		/// </summary>
		private IOrderImportAgent _oia;
		private IOISConfiguration _config;
		private IOISDiagnosticsAndRegistration _diag;
		private IOISDiagnosticsAndRegistration2 _diag2;
		private IOISCommunication _comm;
		private IOISOrderManagement _om;

		private const string DefaultIprName = "KDFSE";
		/// <summary>
		/// Registry path whose value named after the IPR source lists the settings groups
		/// SaveVSGData saves.
		/// </summary>
		private const string ConfigVerifiableSettingsGroups = "PrintAtStoreSettingsPrivate\\SettingGroupsToSave";
	
		///<summary>
		///Constructor
		///</summary>
		public OIAHelper( string iprName )
		{
			IprName = iprName;
			// Init reads IprName, so it has to be set before this call.
			Init();
		}
		/// <summary>
		/// Leaves every field unset except the IPR name; Init has to be called before any instance
		/// member that logs or touches the agent.
		/// </summary>
		public OIAHelper()
		{
		}
		///<summary>
		///Destructor
		///</summary>
		~OIAHelper()
		{
		}


		///<summary>
		///init OIAHelper - used for backward compatible default constructor
		///</summary>
		public void Init()
		{
			try
			{
				// Created before the agent calls so the catch below can log; if a later lookup
				// throws, the interfaces after it stay null.
				_logger = new LoggingHelper("OIAHelper");
				_orderList = new ArrayList();

				_oia = Velneto.RetailPlatform.OrderImportAgent.OrderImportAgent.Instance;
			
				_config = (IOISConfiguration) _oia.GetOrderImportSourceInterface(_IprName, "IOISConfiguration");
				_diag = (IOISDiagnosticsAndRegistration) _oia.GetOrderImportSourceInterface(
					_IprName, "IOISDiagnosticsAndRegistration");
				_diag2 = (IOISDiagnosticsAndRegistration2) _oia.GetOrderImportSourceInterface(_IprName, 
					"IOISDiagnosticsAndRegistration2");
				_comm = (IOISCommunication) _oia.GetOrderImportSourceInterface(_IprName, "IOISCommunication");
				_om = (IOISOrderManagement) _oia.GetOrderImportSourceInterface(
					_IprName, "IOISOrderManagement");
			}
			catch(Exception e)
			{
				_logger.LogErr("Init: Error creating OIA: {0}", e.ToString());
			}
		}

		public string IprName
		{
			get
			{
				return _IprName;
			}
			set
			{
				_IprName = value;
			}
		}


		public OIAError	LastError
		{
			get	{return _LastError;}
		}
		public string LastErrorTag
		{
			get
			{
				// Maps the last OIA error code to a resource key for display; values without a
				// case fall to the general failure key with a warning.
				switch(_LastError)
				{
					case OIAError.ALREADY_REGISTERED:
						return "Setup.PATS.Err.ALREADY_REGISTERED";
					case OIAError.CANT_CONNECT:
						return "Setup.PATS.Err.CANT_CONNECT";
					case OIAError.INVALID_COUNTRY_CODE:
						return "Setup.PATS.Err.INVALID_COUNTRY_CODE";
					case OIAError.INVALID_INSTALL_KEY:
						return "Setup.PATS.Err.INVALID_INSTALL_KEY";
					case OIAError.INVALID_KNUMBER_OR_COUNTRY_CODE:
						return "Setup.PATS.Err.INVALID_KNUMBER_OR_COUNTRY_CODE";
					case OIAError.INVALID_PRODUCT_LIST:
						return "Setup.PATS.Err.INVALID_PRODUCT_LIST";
					case OIAError.UNKNOWN_SYSTEM:
						return "Setup.PATS.Err.UNKNOWN_SYSTEM";
					case OIAError.COMMUNICATION_STARTED:
						return "Setup.PATS.Err.COMMUNICATION_STARTED";
					case OIAError.REREGISTER_UNSUPPORTED:
						return "Setup.PATS.Err.REREGISTER_UNSUPPORTED";
					case OIAError.BUSY:
						return "Setup.PATS.Err.BUSY";
					case OIAError.NOT_REGISTERED:
						return "Setup.PATS.Err.NOT_REGISTERED";
					case OIAError.REGISTRATION_NOT_STARTED:
						return "Setup.PATS.Err.REGISTRATION_NOT_STARTED";
					case OIAError.REQUIRED_PROPERTY_NOT_SET:
						return "Setup.PATS.Err.REQUIRED_PROPERTY_NOT_SET";
					case OIAError.INTERNAL_ERROR:
						return "Setup.PATS.Err.INTERNAL_ERROR";
					case OIAError.DISABLED_AT_IPR:
						return "Setup.PATS.Err.DISABLED_AT_IPR";
					case OIAError.STORE_CLOSED_TO_IPR:
						return "Setup.PATS.Err.STORE_CLOSED_TO_IPR";
					case OIAError.INVALID_DEVICE_TYPE:
						return "Setup.PATS.Err.INVALID_DEVICE_TYPE";
					default:
						_logger.LogWarn("LastErrorTag: Unexpected OIAError value:{0}", _LastError.ToString()); 
						return "Setup.PATS.Err.GENERAL_FAILURE";
				}
			}
		}


		///<summary>
		///Return Resource file key
		///</summary>
		public string GetStateTag(OISOrderState oiaState)
		{
			// Converts an order state to a resource key; ListOrders uses this to fill the state
			// column, and unlisted states map to an UNKNOWN key with a warning.
			switch(oiaState)
			{
				case OISOrderState.DOWNLOAD_PENDING:
					return "Setup.PATS.State.DOWNLOAD_PENDING";
				case OISOrderState.DOWNLOAD_IN_PROGRESS:
					return "Setup.PATS.State.DOWNLOAD_IN_PROGRESS";
				case OISOrderState.ERROR:
					return "Setup.PATS.State.ERROR";
				case OISOrderState.SUBMITTED:
					return "Setup.PATS.State.SUBMITTED";
				case OISOrderState.VALIDATED:
					return "Setup.PATS.State.VALIDATED";
				case OISOrderState.FULFILLED:
					return "Setup.PATS.State.FULFILLED";
				case OISOrderState.PURGED:
					return "Setup.PATS.State.PURGED";
				default:
					_logger.LogWarn("GetStateTag: Unexpected OISOrderState value:{0}", oiaState.ToString()); 
					return "Setup.PATS.State.UNKNOWN";
			}
		}


		public bool	IsError
		{
			get	{return _IsError;}
		}


		public ArrayList OrderList
		{
			get	{return _orderList;}
		}


		/// <summary>
		/// Static and rebuilt on each read, so every access queries configuration or the agent
		/// again and returns a new list.
		/// </summary>
		public static ArrayList SourceNames
		{
			get	
			{
				ArrayList retVal = new ArrayList();
				string[] sourceNames = null;

				//use Cfg to avoid delay, especialy when called from screen app
				if (IsDemoSourceNames)
				{
					// In the demo case names come from a comma-separated config value; the split
					// does not trim, so "A, B" yields "A" and " B".
					string szNames = Cfg.GetString("PrintAtStoreSettingsPrivate\\Diag", "SourceNames", "");
					if (szNames != null && szNames.Length > 0)
					{
						sourceNames = szNames.Split(',');
					}
				}
				else
				{
					try
					{
						// Any failure from the agent leaves sourceNames null, and the property
						// returns an empty list rather than throwing.
						sourceNames = Velneto.RetailPlatform.OrderImportAgent.OrderImportAgent.Instance.OrderInputSourceNames;
					}
					catch (Exception)
					{
						//ignore - will return empty array
					}
				}
				if (sourceNames != null)
				{
					foreach (string n in sourceNames) 
					{ 
						retVal.Add(n);
					}
				}
				return retVal;
			}
		}


		public static int NumSourceNames
		{
			get
			{
				// Calls SourceNames, so this repeats the full lookup instead of reading a cached
				// count.
				return SourceNames.Count;
			}
		}


		public bool IsAcceptingOrders
		{
			get
			{
				try
				{
					// Getter falls back to false and the setter only logs when the configuration
					// interface throws, so a failed write leaves the caller unaware.
					return _config.EnableFulfillment;
				}
				catch (Exception e)
				{
					_logger.LogErr("Get EnableFulfillment: {0}", e.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					_config.EnableFulfillment = value;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Set EnableFulfillment: {0}", e.ToString());
				}
			}
		}


		public string InstallationKey
		{
			get
			{
				try
				{
					return _config.InstallationKey;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Get InstallationKey: {0}", e.ToString());
					return "";
				}
			}
			set
			{
				try
				{
					_config.InstallationKey = value;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Set InstallationKey: {0}", e.ToString());
				}
			}
		}

		public string CountryCode
		{
			get
			{
				try
				{
					return _config.CountryCode;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Get CountryCode: {0}", e.ToString());
					return "";
				}
			}
			set
			{
				try
				{
					// The country code is only written while not registered; once registered (or
					// flagged registered in demo mode) a set is silently ignored.
					if (!IsRegistered)
					{
						_config.CountryCode = value;
					}
				}
				catch (Exception e)
				{
					_logger.LogErr( "Set CountryCode: {0}", e.ToString());
				}
			}
		}

		public string KNumber
		{
			get
			{
				try
				{
					return _config.KNumber;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Get KNumber: {0}", e.ToString());
					return "";
				}
			}
			set
			{
				try
				{
					_config.KNumber = value;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Set KNumber: {0}", e.ToString());
				}
			}
		}


		///<summary>
		///test for demo and other issues
		///</summary>
		public bool TestIF()
		{
			// Probes the configuration interface by reading ContactServerURL and discarding it;
			// success only means the read did not throw.
			bool retVal = true;
			try
			{
				string sURL = _config.ContactServerURL;
			}
			catch(Exception e)
			{
				_logger.LogErr("TestIF failed: {0}", e.ToString());
				_IsError = true;
				retVal = false;
				try
				{
					// The cast throws when the exception is some other type; that is caught below
					// and LastError then keeps its earlier value.
					_LastError = ((OIAException) e).OIAError;
				}
				catch (Exception ex)
				{
					//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
					_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
				}
			}
			return retVal;
		}

		public string ContactServerURL
		{
			get
			{
				try
				{
					return _config.ContactServerURL;
				}
				catch (Exception e)
				{
					_logger.LogErr( "Get ContactServerURL: {0}", e.ToString());
					return "";
				}
			}
			set
			{
			}
		}


		public string RetailerStoreInfo
		{
			get
			{
				// On a failing field the catch returns only the lines appended before it, so a
				// partial block can come back.
				StringBuilder info = new StringBuilder();
				try
				{
					info.AppendFormat("{0}\n", _config.RetailerId);
					info.AppendFormat("{0}\n", _config.RetailerAddress1);
					info.AppendFormat("{0} {1} {2}\n", _config.RetailerCity, _config.RetailerStateProvince, _config.RetailerPostalCode);
					info.AppendFormat("{0}\n", _config.RetailerStoreId);
				}
				catch (Exception e)
				{
					_logger.LogErr("RetailerStoreInfo: {0}", e.ToString());
				}
				return info.ToString();
			}
		}


		public bool IsRegistered
		{
			get	
			{
				// Demo mode answers from a config flag instead of the agent, and CountryCode and
				// SaveVSGData see that same answer.
				if (IsDemoMode)
				{
					
					return	Cfg.GetBool("PrintAtStoreSettingsPrivate\\Diag", "IsRegistered", false);
				}
				try
				{
					return _config.Registered;
				}
				catch (Exception e)
				{
					_logger.LogErr("Get Registered: {0}", e.ToString());
					return false;
				}
			}
		}


		public string AvailableDiskQuota
		{
			get
			{
				string retVal = "?";
				try
				{
					uint usedKB, avilableKB;
					_oia.GetDiskResourceInfo(out usedKB, out avilableKB);
					// The agent reports kilobytes; integer division gives whole megabytes, e.g.
					// 5000 KB gives "4"; "?" is returned if the call fails.
					retVal = (avilableKB/1024).ToString();
				}
				catch (Exception e)
				{
					_logger.LogErr("AvailableDiskQuota failed: {0}", e.ToString());
				}
				return retVal;
			}
		}


		public bool TestConnection()
		{
			bool retVal = true;
			_IsError = false;
			if (IsDemoMode)
			{
				// Demo mode only simulates the call's delay and reports success without contacting
				// the agent.
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					_diag.TestConnection();
				}
				catch(Exception e)
				{
					_logger.LogErr("TestConnection failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			return retVal;
		}


		public bool RequestTestPrint()
		{
			bool retVal = true;
			_IsError = false;
			if (IsDemoMode)
			{
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					_diag.GenerateTestOrder(TestOrderType.ORDER_DOWNLOAD_TEST);
				}
				catch(Exception e)
				{
					_logger.LogErr("RequestTestPrint failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			return retVal;
		}


		public bool OspTestConnection(string ospName)
		{
			bool retVal = true;
			_IsError = false;
			// Check if Demo condition is Enabled
			if (System.IO.File.Exists(@"C:\temp\N2R_DemoMode.txt"))
			{
				// Code to introduce the delay for test connection Request
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					// Tests the connection to one named online source through the second
					// diagnostics interface.
					_diag2.TestConnection(ospName);
				}
				catch(Exception e)
				{
					_logger.LogErr("TestConnection failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			return retVal;
		}


		public bool OspRequestTestPrint(string ospName)
		{
			bool retVal = true;
			_IsError = false;
			// Check if Demo condition is Enabled
			if (System.IO.File.Exists(@"C:\temp\N2R_DemoMode.txt"))
			{
				// Code to introduce the delay for test connection Request
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					// Requests a download test order for the named online source only.
					_diag2.GenerateTestOrder(TestOrderType.ORDER_DOWNLOAD_TEST, ospName);
				}
				catch(Exception e)
				{
					_logger.LogErr("RequestTestPrint failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			return retVal;
		}


		public bool BeginRegisterKiosk()
		{
			bool retVal = true;
			_IsError = false;
			if (IsDemoMode)
			{
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					// First half of registration; EndRegisterKiosk is the matching second call
					// with the outcome.
					_diag.BeginRegistration();
				}
				catch(Exception e)
				{
					_logger.LogErr("BeginRegistration failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			return retVal;
		}


		public bool EndRegisterKiosk(bool success)
		{
			bool retVal = true;
			_IsError = false;
			if (IsDemoMode)
			{
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					// Tells the agent whether registration succeeded; the steps below run only
					// when both this call and the previous step did not fail and success is true.
					_diag.EndRegistration(success);
				}
				catch(Exception e)
				{
					_logger.LogErr("EndRegistration{0} failed: {1}", success, e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
				if (retVal)
				{
					if (success)
					{
						//KDFSE misbehavior recovery (PATS hang was seen with fix, but try anyway)
						try
						{
							//avoid COMMUNICATION_STARTED error (download rule says don't call twice, but COMMUNICATION_STARTED is not a fail)
							if (_comm.CommunicationState ==  OISCommunicationState.COMMUNICATING_WITH_IPR)
							{
								_logger.LogInfo("EndRegisterKiosk - Don't call Start() because already COMMUNICATING_WITH_IPR");
							}
							else
							{
								_comm.Start();
								_logger.LogInfo("waitSome ...");
								Thread.Sleep(5000);
							}
						}
						catch(Exception e)
						{
							// Zero is the value used when the exception carries no OIAError, so a
							// non-OIA exception counts as not a problem along with
							// COMMUNICATION_STARTED.
							OIAError oiaErr = 0;
							try
							{
								oiaErr = ((OIAException) e).OIAError;
							}
							catch (Exception ex)
							{
								//"enum" values above NOT_REGISTERED currently (10) are not actually enums, not OIAExceptions
								_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
							}

							//communication is started automatically, so this can't be treated as error
							if ((oiaErr != OIAError.COMMUNICATION_STARTED) &&  (oiaErr != 0))
							{
								_logger.LogErr("EndRegisterKiosk - Start failed: {0}", oiaErr);
								_IsError = true;
								_LastError = oiaErr;
								retVal = false;
							}
							else
							{
								_logger.LogInfo("EndRegisterKiosk - Start failed with:[{0}]. Not a problem", oiaErr);
							}
						}
					}
				}
				if (retVal)
				{
					if (success)
					{
						// Failures here are logged inside GenerateInstallTestOrders and do not
						// change the result of EndRegisterKiosk.
						GenerateInstallTestOrders();
					}
				}
				if (retVal)
				{
					if (success)
					{
						try
						{
							//start accepting orders after generating test orders (start printing as late as possible)
							_config.EnableFulfillment = true;
						}
						catch(Exception e)
						{
							_logger.LogErr("EndRegisterKiosk - EnableFulfillment(true) failed: {0}", e.ToString());
						}
					}
				}
			}
			if (retVal)
			{
				if (success)
				{
					// Outside the demo branch, so the settings groups are saved after a successful
					// end of registration in demo mode too.
					SaveVSGData();
				}
			}
			return retVal;
		}


        public bool  CanReregister
        {
			get	
			{
				bool retVal = false;
				try
				{
					// Any failure to read the capability is logged and reported as false.
					retVal = _diag2.CanReregister;
				}
				catch(Exception e)
				{
					_logger.LogErr("CanReregister failed: {0}", e.ToString());
				}
				return retVal;
			}
        }


        public bool Reregister()
        {
			bool retVal = true;
			_IsError = false;
			// Check if Demo condition is Enabled
			if (System.IO.File.Exists(@"C:\temp\N2R_DemoMode.txt"))
			{
				// Code to introduce the delay for test connection Request
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					// Uses the second diagnostics interface; its demo switch is the marker file,
					// as in the online-source test methods.
					_diag2.Reregister();
				}
				catch(Exception e)
				{
					_logger.LogErr("Reregister failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			return retVal;
        }


		public bool UnregisterKiosk()
		{
			bool retVal = true;
			_IsError = false;

			bool wasDownloading = false;
			try
			{
				// Remembered so the catch can restart communication if removing the registration
				// fails after it was stopped.
				wasDownloading = (_comm.CommunicationState ==  OISCommunicationState.COMMUNICATING_WITH_IPR);
				if (wasDownloading)
				{
					//graceful stop does not work while downloading with some sources, use CanStopWhileDownloading
					IOISCommunication2 comm2 = (IOISCommunication2) _comm;
					if (comm2.CanStopWhileDownloading)
					{
						_logger.LogInfo("UnregisterKiosk: StopImmediately(true)");
						comm2.StopImmediately(true);
					}
					else
					{
						_logger.LogInfo("UnregisterKiosk: Stop(true)");
						_comm.Stop(true);
						_logger.LogInfo("waitSome ...");
						// Stop(true) is followed by a fixed ten-second wait before the
						// registration is removed.
						Thread.Sleep(10000);
					}
					_logger.LogInfo("Stop returned");
				}
				_logger.LogInfo("UnregisterKiosk: RemoveRegistration ...");
				_diag.RemoveRegistration();
			}
			catch(Exception e)
			{
				_logger.LogErr("UnregisterKiosk failed: {0}", e.ToString());
				_IsError = true;
				retVal = false;
				try
				{
					_LastError = ((OIAException) e).OIAError;
				}
				catch (Exception ex)
				{
					//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
					_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
				}
				try
				{
					if (wasDownloading)
					{
						_logger.LogInfo("Starting it back up after a failed UnregisterKiosk ...");
						// Restores communication only when it was running before; a failure here
						// is ignored because the unregister failure is already reported.
						_comm.Start();
						_logger.LogInfo("waitSome ...");
						Thread.Sleep(5000);
					}
				}
				catch(Exception)
				{
					//error is presented by failure on Unregister, ignore this
				}
			}
			return retVal;
		}


		public bool ListOrders()
		{
			bool retVal = true;
			_IsError = false;
			// Cleared first, so in demo mode without the order-list flag and after a failure the
			// list ends up empty.
			_orderList.Clear();
			if (IsDemoMode)
			{
				Thread.Sleep(3000);
			}
			else
			{
				try
				{
					string[] orderIdList;
					OISOrderState[] stateList;
					uint[] sizeList;
					uint[] pgList;
					DateTime[] dateList;
					if (IsDemoOrderList)
					{
						// Builds demo rows from a config count (default 5): row i+1 gets a fixed
						// id with i+1 appended, the current time, size (i+1)*100 and priority 5;
						// e.g. the third row has size 300. The state is a raw string, not a
						// resource key.
						int nDo = Cfg.GetInt("PrintAtStoreSettingsPrivate\\Diag", "OrderListCount", 5);
						for (int i = 0; i < nDo; i++)
						{
							OrderListInfo oli = new OrderListInfo(
								"KPCO_T1157057760196_OGV06243x137122_CCSV_US" + (i+1),
								DateTime.Now, "DOWNLOAD_PENDING", "" + ((i+1)*100), "5");
							_orderList.Add(oli);
						}
					}
					else
					{
						// The outputs are parallel arrays indexed alike; note pgList is the third
						// out argument and sizeList the fourth, and below size feeds the size
						// column and pgList the priority column.
						_om.GetOrderList(out orderIdList, out stateList, out pgList, out sizeList, out dateList);
						if (orderIdList != null)
						{
							for (int i = 0; i < orderIdList.Length; i++)
							{
								OrderListInfo oli = new OrderListInfo(orderIdList[i], dateList[i], 
									GetStateTag(stateList[i]), "" + sizeList[i], "" + pgList[i]);
								_orderList.Add(oli);
							}
						}
					}
				}
				catch(Exception e)
				{
					_logger.LogErr("ListOrders failed: {0}", e.ToString());
					_IsError = true;
					retVal = false;
					try
					{
						_LastError = ((OIAException) e).OIAError;
					}
					catch (Exception ex)
					{
						//this is how would get to NOT_REGISTERED and REGISTRATION_NOT_STARTED EVEN if this object not of type OIAException
						_logger.LogInfo("Exception is NOT a OIAException: {0}", ex.ToString());
					}
				}
			}
			if (!_IsError)
			{
				// Sorts by order date ascending through OrderListInfo.CompareTo; skipped after a
				// failure, when the list may hold only the rows added before it.
				_orderList.Sort();
			}
			return retVal;
		}


		///<summary>
		///Local wrapper for Media.GetTextString which updates key looked up in resource file
		///if there is an entry in registry config "PrintAtStoreSettingsPrivate\\SourceNameButtonLabelPrefix"
		///NOTE this is often called from window (menu) app to update button names 
		///</summary>
		public static string ButtonLabelKey(string source)
		{
			// Returns the source name unchanged unless a label prefix is configured and the
			// prefixed key resolves to text.
			string retVal = source;
			if (Cfg.ValueExists("PrintAtStoreSettingsPrivate", "SourceNameButtonLabelPrefix"))
			{
				string pfx = Cfg.GetString("PrintAtStoreSettingsPrivate", "SourceNameButtonLabelPrefix");
				string slbl = pfx + retVal;
				string stext = MediaSupport.Instance.GetTextString(slbl);
				// A returned text equal to the key is treated as no entry; e.g. prefix "Btn." with
				// source "X" returns "Btn.X" only when that key resolves to other text.
				if (!stext.Equals(slbl))
				{
					//default suceeded, use name read with prefix
					retVal = slbl;
				}
			}
			return retVal;
		}

		public bool CanHaveMultipleOnlineSources
		{
			get	
			{
				bool retVal = false;
				try
				{
					retVal = _diag2.CanHaveMultipleOnlineSources;
				}
				catch(Exception e)
				{
					_logger.LogErr("CanHaveMultipleOnlineSources failed: {0}", e.ToString());
				}
				return retVal;
			}
		}

		public bool CanTestConnectionBeforeRegistration
		{
			get	
			{
				bool retVal = false;
				try
				{
					retVal = _diag2.CanTestConnectionBeforeRegistration;
				}
				catch(Exception e)
				{
					_logger.LogErr("CanTestConnectionBeforeRegistration failed: {0}", e.ToString());
				}
				return retVal;
			}
		}

		public int NumOnlineSources
		{
			get	
			{
				int retVal = 0;
				try
				{
					retVal = _diag2.NumOnlineSources;
				}
				catch(Exception e)
				{
					_logger.LogErr("NumOnlineSources failed: {0}", e.ToString());
				}
				return retVal;
			}
		}

		public string[] OnlineSources
		{
			get	
			{
				string[] retVal = null;
				try
				{
					retVal = _diag2.OnlineSources;
				}
				catch(Exception e)
				{
					_logger.LogErr("OnlineSources failed: {0}", e.ToString());
				}
				// A failed or null read becomes an empty array, so callers can iterate without a
				// null check.
				if (retVal == null)
				{
					return new string[0];
				}
				return retVal;
			}
		}

		public string OnlineSourceURL(string onlineSource)
		{
			string retVal = "";
			try
			{
				// Returns an empty string when the lookup throws.
				retVal = _diag2.OnlineSourceURL(onlineSource);
			}
			catch(Exception e)
			{
				_logger.LogErr("OnlineSourceURL failed: {0}", e.ToString());
			}
			return retVal;
		}


		private bool GenerateInstallTestOrders()
		{
			bool retVal = true;
			try
			{
				// With multiple online sources, one installation test order is requested per
				// source; otherwise a single one goes through the first diagnostics interface.
				if (CanHaveMultipleOnlineSources)
				{
					if (OnlineSources == null || OnlineSources.Length == 0)
					{
						_logger.LogWarn("No online sources enabled for IPR source {0} - NO TEST PRINTS REQUESTRED", _IprName);
					}
					// Each read of OnlineSources queries the agent again; a failing source is
					// logged, marks the result false and the loop moves on to the next.
					foreach (string os in OnlineSources)
					{
						_logger.LogInfo("Generate \"install\" test order for IPR source: {0}, online source: {1}", 
							_IprName, os);
						try
						{
							_diag2.GenerateTestOrder(TestOrderType.ORDER_INSTALLATION_TEST, os);
						}
						catch(Exception e)
						{
							_logger.LogErr("GenerateInstallTestOrders failed: {0}", e.ToString());
							retVal = false;
						}
					}
				}
				else
				{
					_logger.LogInfo("Generate \"install\" test order for IPR source {0}", _IprName);
					_diag.GenerateTestOrder(TestOrderType.ORDER_INSTALLATION_TEST);
				}				
			}
			catch(Exception e)
			{
				_logger.LogErr("GenerateInstallTestOrders failed: {0}", e.ToString());
				retVal = false;
			}
			return retVal;
		}


		/// <summary>
		/// The three demo flags are read from configuration on every access, so changes take effect
		/// without restarting.
		/// </summary>
		private static bool IsDemoMode
		{
			get	
			{
				return Cfg.GetBool("PrintAtStoreSettingsPrivate\\Diag", "DemoMode", false);
			}
		}
		private static bool IsDemoSourceNames
		{
			get	
			{
				return Cfg.GetBool("PrintAtStoreSettingsPrivate\\Diag", "DemoSourceNames", false);
			}
		}
		private static bool IsDemoOrderList
		{
			get	
			{
				return Cfg.GetBool("PrintAtStoreSettingsPrivate\\Diag", "DemoOrderList", false);
			}
		}

		
		private string VerifiableSettingsGroupsToSave()
		{
			string vsgs = null;
			try
			{
			// The value name is the IPR source name under the settings-groups key; a missing value
			// gives an empty string and an exception gives null.
			vsgs = Cfg.GetString(ConfigVerifiableSettingsGroups, _IprName, "");
			}
			catch (Exception e)
			{
				_logger.LogErr("VerifiableSettingsGroupsToSave failed: {0}", e);
			}
			return vsgs;
		}


		private void SaveVSGData()
		{
			try
			{
				string s = VerifiableSettingsGroupsToSave();
				// Both null and empty mean nothing to save, and only a warning is logged.
				if (!string.IsNullOrEmpty(s))
				{
					SettingsManifestMgr smm = new SettingsManifestMgr();
					// Passes the current registration state, which in demo mode comes from the
					// config flag.
					smm.SaveSettingsGroups(s, IsRegistered);
				}
				else
				{
					_logger.LogWarn("SaveVSGData - there are no verifiable settings groups to save for IPR name = " + _IprName);
				}
		}
			catch (Exception e)
			{
				_logger.LogErr("SaveVSGData failed: {0}", e);
			}
		}
	}



	/// <summary>
	/// One row of the order list with display-ready strings, comparable by order date so
	/// ArrayList.Sort orders rows oldest first.
	/// </summary>
	public class OrderListInfo : IComparable
	{
		public OrderListInfo(string oId, DateTime oDate, string oState, string oSize, string oPriority)
		{
			_orderId = oId;
			_orderDate = oDate;
			_orderState = oState;
			_orderSize = oSize;
			_orderPriority = oPriority;
		}

		public int CompareTo(Object obj)
		{
			try
			{
				// Any object that is not an OrderListInfo, including null, compares as equal (0)
				// rather than throwing.
				if (obj is OrderListInfo)
				{
					OrderListInfo other = (OrderListInfo) obj;
					return _orderDate.CompareTo(other._orderDate);
				}
			}
			catch(Exception)
			{
				//ignore - order by this way will not happen for Demo listings, only real OIA lists
			}
			return 0;
		}

		public string _orderId;
		public DateTime _orderDate;
		public string _orderState;
		public string _orderSize;
		public string _orderPriority;
	}
}
