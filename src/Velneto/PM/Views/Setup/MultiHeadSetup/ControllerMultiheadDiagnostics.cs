/*
 * Runs network diagnostics for every kiosk slot in a cluster and feeds the results to the
 * diagnostics form through callbacks. EnteringForm must run first: it takes the multihead settings
 * singleton, saves the current cluster key and creates one SlotDetails per slot. ScanNetwork then
 * starts a Mapper search, and its NameFound, Resolved and Finished events fill the slot's details.
 * When a slot is found, Finished also runs the reverse name lookup, the share enumeration through
 * mpr.dll, the remote database check and the routing-table device lookup, then hands the form a
 * row of status keys. StopScan detaches the Mapper, and every navigation handler calls Reset to
 * put back the cluster key saved on entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Xml.XPath;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Network;

using Velneto.RetailPlatform.Logging;

using Microsoft.ApplicationBlocks.UIProcess;




namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for ControllerDiagnostics.
	/// </summary>
	public class ControllerMultiHeadDiagnostics : SetupKioskFormController, FormMultiHeadDiagnostics.IController
	{
		/// <summary>
		/// Cached slot count, where 0 means it has not been read yet.
		/// </summary>
		int _nslots;
		MultiHeadSettingHelper _mhsh;
		Mapper _map;
			
		FormMultiHeadDiagnostics.NameFoundDel _nameFoundCallback = null;
		FormMultiHeadDiagnostics.MapUpdateIPAddressDel _updateIPCallback = null;
		FormMultiHeadDiagnostics.MapUpdateStatusDel _updateStatusCallback = null;

		Velneto.RetailPlatform.BusinessObjects.IBOFactory _myfactory = null;

		/// <summary>
		/// Allocated again by each ScanNetwork call and indexed by slot minus one, like
		/// _slotDetails.
		/// </summary>
		bool[] _foundSlots;
		bool _scanInProgress;
		string[] _ipaddresses;
		string _myip;
	
		SlotDetails[] _slotDetails;
		/// <summary>
		/// Cluster key captured by EnteringForm, which Reset writes back if GroupCode was changed
		/// on this screen.
		/// </summary>
		string _oldGroupCode;

		LoggingHelper	_logger;

		/// <summary>
		/// DataStore version of the local database, read once in the constructor and compared by
		/// IsCompatible.
		/// </summary>
		private string _myVersion = "";
	
		/// <summary>
		/// These enums carry the numeric values that the mpr.dll enumeration calls expect, so their
		/// values must not be renumbered.
		/// </summary>
		public enum RESOURCE_SCOPE { RESOURCE_CONNECTED = 1, RESOURCE_GLOBALNET , RESOURCE_REMEMBERED , RESOURCE_RECENT , RESOURCE_CONTEXT }
		public enum RESOURCE_TYPE { RESOURCETYPE_ANY , RESOURCETYPE_DISK , RESOURCETYPE_PRINT , RESOURCETYPE_RESERVED = 8 }
		public enum RESOURCE_DISPLAYTYPE
		{
			RESOURCEDISPLAYTYPE_GENERIC ,
			RESOURCEDISPLAYTYPE_DOMAIN ,
			RESOURCEDISPLAYTYPE_SERVER ,
			RESOURCEDISPLAYTYPE_SHARE ,
			RESOURCEDISPLAYTYPE_FILE ,
			RESOURCEDISPLAYTYPE_GROUP ,
			RESOURCEDISPLAYTYPE_NETWORK ,
			RESOURCEDISPLAYTYPE_ROOT ,
			RESOURCEDISPLAYTYPE_SHAREADMIN ,
			RESOURCEDISPLAYTYPE_DIRECTORY ,
			RESOURCEDISPLAYTYPE_TREE ,
			RESOURCEDISPLAYTYPE_NDSCONTAINER
		}
		public enum RESOURCE_USAGE
		{
			RESOURCEUSAGE_CONNECTABLE	= 0x00000001,
			RESOURCEUSAGE_CONTAINER 	= 0x00000002,
			RESOURCEUSAGE_NOLOCALDEVICE  = 0x00000004,
			RESOURCEUSAGE_SIBLING 		= 0x00000008,
			RESOURCEUSAGE_ATTACHED 		= 0x00000010,
			/// <summary>
			/// Combines 0x1, 0x2 and 0x10, giving 0x13.
			/// </summary>
			RESOURCEUSAGE_ALL = (RESOURCEUSAGE_CONNECTABLE | RESOURCEUSAGE_CONTAINER | RESOURCEUSAGE_ATTACHED)
		}

		/// <summary>
		/// Sequential layout and LPTStr strings let this struct be marshalled as the native
		/// network-resource record.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct NETRESOURCE 
		{
			public RESOURCE_SCOPE dwScope ; 
			public RESOURCE_TYPE dwType ; 
			public RESOURCE_DISPLAYTYPE dwDisplayType ; 
			public RESOURCE_USAGE dwUsage ; 
			[MarshalAs (UnmanagedType.LPTStr)]	public string lpLocalName ; 
			[MarshalAs (UnmanagedType.LPTStr)]	public string lpRemoteName ; 
			[MarshalAs (UnmanagedType.LPTStr)]	public string lpComment ; 
			[MarshalAs (UnmanagedType.LPTStr)]	public string lpProvider ; 
		}

		/// <summary>
		/// AsAny lets the NETRESOURCE value be passed as an object and marshalled by its runtime
		/// type.
		/// </summary>
		[DllImport("mpr.dll", CharSet = CharSet.Auto)]
		public static extern int WNetOpenEnum(RESOURCE_SCOPE dwScope,RESOURCE_TYPE dwType, RESOURCE_USAGE dwUsage, [In] [MarshalAs(UnmanagedType.AsAny)] object lpNetResource, out IntPtr lphEnum ) ; 

		[DllImport("mpr.dll", CharSet = CharSet.Auto)]
		public static extern int WNetEnumResource(IntPtr hEnum, ref int lpcCount, IntPtr lpBuffer, ref int lpBufferSize ) ; 

		[DllImport("mpr.dll", CharSet = CharSet.Auto)]
		public static extern int WNetCloseEnum(IntPtr hEnum);



		public ControllerMultiHeadDiagnostics(Navigator navigator) : base (navigator)
		{
			_logger = new LoggingHelper("ControllerMultiHeadDiagnostics");
			// store the database access so it is only done once


			_myfactory = new BOFactory();
			
			// The local version is read here once, so later comparisons need no further access to
			// the local database.
			Hashtable ht =  _myfactory.GetVersionDataFromDataStore();
			_myVersion = (string)ht["DataStore"];
			_logger.LogInfo("Local database version is {0}.",_myVersion);				
		}



		// A little weird, we need to display data on this form before the dialog is displayed
		// so we cannot initialize the form and display as it is normally done in a controller.
		// So I put the code to Enter the form here.  Normally the work is done from winform.
		public virtual void EnteringForm()
		{
			// ScanNetwork and the event handlers depend on _mhsh and _slotDetails, so this must
			// run before any scan.
			_mhsh = MultiHeadSettingHelper.Instance;

			_oldGroupCode = _mhsh.ClusterKey;
			_myip = IPHelper.GetIP();
		
			// Create the data store where we will hold our current status.
			_slotDetails = new SlotDetails[NumberOfSlots];

			for(int x=0;x<NumberOfSlots;x++)
			{
				_slotDetails[x] = new SlotDetails();
			}
		}

		/// <summary>
		/// Mapper reports slots numbered from 1, so slot 3 is stored in _slotDetails[2].
		/// </summary>
		private void _map_NameFound(int slot, string name)
		{
			// The name is stored first because _map_Finished later verifies the slot with this
			// name and probes its shares and database by it.
			_slotDetails[slot-1].ComputerName = name;
			 
			if (_nameFoundCallback != null)
			{
				_nameFoundCallback(slot, name);
			}

		}

		private void _map_Resolved(int slot, string ipaddress)
		{
			_logger.LogInfo("_map_Resolved slot {0} address {1}",slot,ipaddress);	

			_slotDetails[slot-1].IPAddress = ipaddress;
			// _ipaddresses exists only after ScanNetwork has allocated it.
			_ipaddresses[slot-1] = ipaddress;

			if (_updateIPCallback != null)
			{
				_updateIPCallback(slot, ipaddress);
			}
		}
		private void _map_Finished(int slot, bool found)
		{
			// The ping result is recorded whether or not the form registered a status callback.
			_slotDetails[slot-1].PingStatus = found;
			_foundSlots[slot-1] = found;
				
			if (_updateStatusCallback != null)
			{
				_logger.LogInfo("_map_Finished slot {0} found {1}",slot,found);	
				// When the slot is found, five entries are added in column order: ping, name
				// check, file sharing, database and device count.
				ArrayList statusarray = new ArrayList(6);
				if (found)
				{
					_logger.LogInfo("_map_Finished: Found IPAddress for {0} {1}",_slotDetails[slot-1].ComputerName,_slotDetails[slot-1].IPAddress);	

					_slotDetails[slot-1].ComputerNameVerified = VerifyComputerNameWithIPAddress(_slotDetails[slot-1].ComputerName);
					_slotDetails[slot-1].FileSharingOn = IsFileSharing(_slotDetails[slot-1].ComputerName);
					// The remote database is checked only when there is more than one kiosk and
					// the scanned group code is this kiosk's own group; otherwise it is marked
					// UnAvailable.
					if (!MultiheadHelper.IsSingleKiosk && GroupCode == MultiheadHelper.MyGroup)	// Don't check the database in case other kiosks are not configured
					{
						string versionnumber="";
						_slotDetails[slot-1].DatabaseAccessed = CheckDatabase(_slotDetails[slot-1].ComputerName, out versionnumber);
						if (_slotDetails[slot-1].DatabaseAccessed == SlotDetails.AccessStatus.OK)
							_slotDetails[slot-1].DatabaseVersion = versionnumber;
						else
							_slotDetails[slot-1].DatabaseVersion = "";
					}
					else
					{
						_slotDetails[slot-1].DatabaseAccessed = SlotDetails.AccessStatus.UnAvailable;
						_slotDetails[slot-1].DatabaseVersion = "";
					}

					// Shared devices are looked up only for the DPS or host slot, or for any slot
					// when the routing form setting is on.
					if ((slot == (int)MultiheadHelper.DPSSlot || slot == (int)MultiheadHelper.HostSlot) || UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED") )
					{
						if (GroupCode == MultiheadHelper.MyGroup)		// Don't check the routing table if not in the same cluster.  Otherwise other clusters would be required to be active?
						{
							_slotDetails[slot-1].SharedDevices = FindSharedDevices(slot);

							// A non-empty device list marks the database as reachable, replacing
							// whatever CheckDatabase returned.
							if (_slotDetails[slot-1].SharedDevicesCount > 0)
								_slotDetails[slot-1].DatabaseAccessed = SlotDetails.AccessStatus.OK;
						}
						else
						{
							_slotDetails[slot-1].SharedDevices = new ArrayList();
						}
					}
					else
					{
						_slotDetails[slot-1].SharedDevices = new ArrayList();
					}

					// Fill the array with the status.
					statusarray.Add( _slotDetails[slot-1].PingString );
					statusarray.Add( _slotDetails[slot-1].ComputerNameVerifiedString );

					statusarray.Add( _slotDetails[slot-1].FileSharingOnString );

					statusarray.Add( _slotDetails[slot-1].DatabaseAccessedString );

					// The fifth column holds the device count when the database is OK, "-" when it
					// is not, and "" for slots that are not eligible. For example, a host slot
					// with two devices and an OK database shows "2".
					if ((slot == (int)MultiheadHelper.DPSSlot || slot == (int)MultiheadHelper.HostSlot)  || UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED") )
					{
						if (_slotDetails[slot-1].DatabaseAccessed == SlotDetails.AccessStatus.OK)
							statusarray.Add( _slotDetails[slot-1].SharedDevicesCount.ToString() );
						else
							statusarray.Add( "-" );
					}
					else
						statusarray.Add("");


				}

				// For a slot that was not found, the list passed here is empty.
				if (_updateStatusCallback != null)
					_updateStatusCallback(slot, found, statusarray);
			}
		}

		
		// Returns the error message for the details box
		public string GetErrorMessage(int slot)
		{
			// The checks run in a fixed order (ping, name, sharing, database), and the first one
			// that failed picks the resource key. If none failed, the generic key is returned.
			if (!(bool)_slotDetails[slot-1].PingStatus)
				return "FormMultiheadDiagnostics.PingError";

			if (!(bool)_slotDetails[slot-1].ComputerNameVerified)
				return "FormMultiheadDiagnostics.ComputerNameError";

			if (_slotDetails[slot-1].FileSharingOn == SlotDetails.AccessStatus.Error)
				return "FormMultiheadDiagnostics.FileSharingError";

			if (_slotDetails[slot-1].DatabaseAccessed == SlotDetails.AccessStatus.Error)
				return "FormMultiheadDiagnostics.ComputerNameError";

			return "Common.UnknownError";
		}
		// Returns the error message for the error pop-up dialog box.
		public string GetError(int slot)
		{
			// Uses the same order as GetErrorMessage but returns the title keys for the pop-up.
			if (!(bool)_slotDetails[slot-1].PingStatus)
				return "FormMultiheadDiagnostics.CommunicationError";

			if (!(bool)_slotDetails[slot-1].ComputerNameVerified)
				return "FormMultiheadDiagnostics.ComputerNameMisMatchErrorTitle";

			if (_slotDetails[slot-1].FileSharingOn == SlotDetails.AccessStatus.Error)
				return "FormMultiheadDiagnostics.FileSharingErrorTitle";

			if (_slotDetails[slot-1].DatabaseAccessed == SlotDetails.AccessStatus.Error)
				return "FormMultiheadDiagnostics.CommunicationError";

			return "Common.UnknownError";
		}

		private bool VerifyComputerNameWithIPAddress(string computerName)
		{
			// Returns false, after logging which requirement was missing, when there is no name or
			// no active Mapper.
			if (computerName != null && computerName.Length > 0 && _map != null)
				return _map.ReverseLookUpValid(computerName);

			if (_map == null) 
			{
				_logger.LogWarn("VerifyComputerNameWithIPAddress: Could not verify computer because _map was null");
			}
			else
			{
				_logger.LogWarn("VerifyComputerNameWithIPAddress:  Could not verify computer because Computer name was null");
			}
			return false;
		}


		/// <summary>
		/// The three form callbacks are kept until StopScan. A new Mapper is built and wired for
		/// each call, and the per-slot arrays are allocated before StartSearch so the handlers have
		/// somewhere to write.
		/// </summary>
		public void ScanNetwork(FormMultiHeadDiagnostics.MapUpdateIPAddressDel m1, FormMultiHeadDiagnostics.MapUpdateStatusDel m2, FormMultiHeadDiagnostics.NameFoundDel m3) 
		{	
			_scanInProgress = true;

			_updateIPCallback = m1;
			_updateStatusCallback = m2;
			_nameFoundCallback = m3;

			_map = new Mapper(_mhsh);
			_map.NameFound += new Mapper.NameFoundDelegate(this._map_NameFound);
			_map.Resolved += new Mapper.ResolvedDelegate(this._map_Resolved);
			_map.Finished += new Mapper.FinishedDelegate(this._map_Finished);
			_map.SearchFinished += new Mapper.SearchFinishedDelegate(this._map_SearchFinished);

			 
			_ipaddresses = new string[NumberOfSlots];
			_foundSlots = new bool[NumberOfSlots];
			_map.StartSearch(GroupCode); 
			
		}

		public void StopScan()
		{
  			// Detaching with new delegate instances works because delegate equality compares
  			// target and method.
  			if (_map != null)
			{
				_map.NameFound -= new Mapper.NameFoundDelegate(this._map_NameFound);
				_map.Resolved -= new Mapper.ResolvedDelegate(this._map_Resolved);
				_map.Finished -= new Mapper.FinishedDelegate(this._map_Finished);
				_map.SearchFinished -= new Mapper.SearchFinishedDelegate(this._map_SearchFinished);

				_map.StopSearch();
			}
			_logger.LogInfo("Stop Scanning Network.  Setting Map to null");

			_map = null;

			// The form callbacks are cleared, so the form is no longer reached through them after
			// the scan stops.
			_updateIPCallback = null;
			_updateStatusCallback = null;
			_nameFoundCallback = null;

			_scanInProgress = false;
		}
	

		private void _map_SearchFinished()
		{
			_scanInProgress = false;
		}
		

		ArrayList FindSharedDevices(int slot)
		{
			// Each routing table maps a device name to the slots it is routed to, and a device is
			// listed when its slot array contains this slot. For example, {"Printer1": [1, 3]}
			// gives ["Printer1"] for slot 3, with duplicates skipped.
			ArrayList list = new ArrayList();
			// Where are there printers on this kiosk?
			try
			{
				MultiHeadSettingHelper mhsh = _mhsh;
				Hashtable[] hts = mhsh.GetPotentialRoutingTable(new int[] {slot},true);
				
				foreach(Hashtable ht in hts)
				{
					

					foreach(object o in ht.Keys)
					{
						string s = o  as string;
						if (s != null)
						{
							if (ht[s] != null)
							{
								int[] intarray = ht[s] as int[];
								if (intarray != null)
								{
									foreach(int slotnumber in intarray)
										if (slotnumber == slot)
											if (!list.Contains(s))
												list.Add(s);
								}
							}
						}
					}
				}

			}
			catch(Exception e)
			{
				// If an exception occurs, the devices collected before it are still returned.
				_logger.LogWarn("FindSharedDevices: Could not retrieve Potential Routing Table from MultiheadHelper.  " + e.Message);
			}
			return list;
		}



		// Attempt to make a connection to the target machine to retrieve the sharename.
		SlotDetails.AccessStatus IsFileSharing(string systemname)
		{
			// The result is OK when enumerating disk shares under the UNC name \\systemname yields
			// at least one entry, and Error when the enumeration returns a failure or no entries.
			SlotDetails.AccessStatus retVal = SlotDetails.AccessStatus.UnAvailable;

			NETRESOURCE ns = new NETRESOURCE();
			ns.dwScope = RESOURCE_SCOPE.RESOURCE_GLOBALNET ; 
			ns.dwType = RESOURCE_TYPE.RESOURCETYPE_DISK ; 
			ns.dwDisplayType = RESOURCE_DISPLAYTYPE.RESOURCEDISPLAYTYPE_GENERIC ;
			ns.dwUsage = RESOURCE_USAGE.RESOURCEUSAGE_CONTAINER;
			ns.lpRemoteName = $"\\\\{systemname}";

			IntPtr hEnum ;
			int ret = WNetOpenEnum(RESOURCE_SCOPE.RESOURCE_GLOBALNET , RESOURCE_TYPE.RESOURCETYPE_DISK , RESOURCE_USAGE.RESOURCEUSAGE_CONNECTABLE, ns , out hEnum ) ; 

			if (ret == 0)
			{
				int count = -1;     // Request all entries
				// A 16 KB buffer is allocated for the entries and freed once the enumeration call
				// returns.
				int readBufferSize = 16 *1024 ;
				IntPtr readBufferPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal (readBufferSize) ;
				
				ret = WNetEnumResource(hEnum, ref count, readBufferPointer, ref readBufferSize);

				if (ret == 0  && count > 0)
				{
					retVal = SlotDetails.AccessStatus.OK;
					_logger.LogInfo("IsFileSharing: A directory is being shared on " + systemname);
				}
				else
				{
					retVal = SlotDetails.AccessStatus.Error;
					_logger.LogInfo("IsFileSharing: Nothing looks like it is being shared.  Return Code=" + ret.ToString());
				}

				System.Runtime.InteropServices.Marshal.FreeHGlobal(readBufferPointer);
			}
			else
			{
				// If opening the enumeration fails, code 5 is treated as OK, code 1203 as Error,
				// and any other code as UnAvailable with a warning.
				switch (ret)
				{
					case 5:
						retVal = SlotDetails.AccessStatus.OK;
						break;
					case 1203:				// A Network Error Occured while no network when performing this task
						retVal = SlotDetails.AccessStatus.Error;
						break;
					default:
						retVal = SlotDetails.AccessStatus.UnAvailable;
						_logger.LogWarn("IsFileSharing: Could not gain access to " + systemname + ". Return Code=" + ret.ToString());
						break;
				}
			}

			WNetCloseEnum(hEnum);
			return retVal;
		}

		SlotDetails.AccessStatus CheckDatabase(string systemname, out string version)
		{
			// The result is Error only when connecting to the remote data store throws. A failed
			// version read still returns OK and leaves the version as "-", and the caller keeps
			// the version only when the result is OK.
			SlotDetails.AccessStatus retVal = SlotDetails.AccessStatus.OK;

			Hashtable ht;

			IBOFactory myboFactory = null;
			version = "-";
			try
			{
				_logger.LogInfo("Checking database accessibility on {0}.", systemname);
				myboFactory = new BOFactory( systemname );
			}
			catch(System.Exception e)
			{
				retVal = SlotDetails.AccessStatus.Error;
				_logger.LogWarn("Exception caught in CheckDatabase: {0}.  This is indicates that there is a database access problem.", e);
				return retVal;
			}

			try
			{
				ht = myboFactory.GetVersionDataFromDataStore();
				version = (string)ht["DataStore"];
				_logger.LogInfo("Database version on {0} is {1}.", systemname, version);
			}
			catch(System.Exception e)
			{
				_logger.LogWarn("Exception CheckDatabase: Could not retrieve the version number", e);
			}

			return retVal;
		}

		public bool SlotFound(int slot)
		{
			
			// Returns false before EnteringForm has created the details.
			if (_slotDetails == null || _slotDetails[slot-1] == null)
				return false;

			return _slotDetails[slot-1].PingStatus;
		}

		/// <summary>
		/// A slot is in error when ping or name verification failed, or when sharing or database is
		/// Error; UnAvailable does not count as an error.
		/// </summary>
		public bool SlotInErrorState(int slot)
		{
			if (_slotDetails == null || _slotDetails[slot-1] == null)
				return false;

			SlotDetails sd = _slotDetails[slot-1];

			if (sd.PingStatus &&
				sd.ComputerNameVerified &&
				sd.FileSharingOn != SlotDetails.AccessStatus.Error &&
				sd.DatabaseAccessed != SlotDetails.AccessStatus.Error)
				return false;

			return true;
		}

		public bool SlotHasDevices(int slot)
		{
			if (_slotDetails == null || _slotDetails[slot-1] == null)
				return false;
		
			// Uses the same slot eligibility as _map_Finished, so only slots that were given a
			// device lookup can report devices.
			if ((slot == (int)MultiheadHelper.DPSSlot || slot == (int)MultiheadHelper.HostSlot) || UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED"))
			{
				if (_slotDetails[slot-1].SharedDevicesCount > 0)
					return true;
			}
			return false;
			
		}

		public ArrayList GetSlotDevices(int slot)
		{
			if (_slotDetails == null || _slotDetails[slot-1] == null)
				return new ArrayList();

			if ((slot == (int)MultiheadHelper.DPSSlot || slot == (int)MultiheadHelper.HostSlot) || UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED"))
			{
				if (_slotDetails[slot-1].SharedDevicesCount > 0)
					return _slotDetails[slot-1].SharedDevices;
			}

			return new ArrayList();
		}


		// Kludgie code to see if we are compatible if DOC changes.
		bool IsCompatible(IBOFactory factory)
		{
			bool compatible = true;
			try
			{
				BOFactory mybofactory = new BOFactory();
				Hashtable ht;
				ht =  factory.GetVersionDataFromDataStore();

				// The versions must match exactly, and any failure while reading the other version
				// counts as incompatible.
				compatible = _myVersion==(string)ht["DataStore"];
			}
			catch(Exception)
			{
				compatible = false;
			}

			return compatible;
		}

		public int NumberOfSlots
		{
			get 
			{ 
				// The count is read from the data store on first use. A stored count of 0 stays
				// uncached, so it is read again on each access.
				if (_nslots == 0)
				{
					BOFactory bof = new BOFactory();
					
					_nslots = (int)bof.NumberOfSlots;
					bof = null;
				}
				return _nslots; 
			}
		}

		public string GroupCode
		{
			// Reads and writes go straight to the shared settings singleton, so a change is seen
			// elsewhere until Reset restores it.
			get {return _mhsh.ClusterKey; }
			set {_mhsh.ClusterKey = value;}
		}



		public override bool HandleStartOver()
		{
			// Each navigation handler restores the saved cluster key before handing control to the
			// base class.
			Reset();
			return base.HandleStartOver();
		}

		public override void HandlePrevious()
		{
			Reset();
			base.HandlePrevious();
		}
		
		public override void HandleAction()
		{
			Reset();
			base.HandleAction ();
		}
		
		public void Reset()
		{
			if (_oldGroupCode != _mhsh.ClusterKey)
				_mhsh.ClusterKey = _oldGroupCode;
		}
		#region SlotDetails
		/// <summary>
		/// Holds the diagnostic results for one slot, and its String properties turn each result
		/// into a resource key for display.
		/// </summary>
		public class SlotDetails
		{
			private string _computerName;
			private string _ipAddress;
			private bool _pingStatus;
			private bool _computerNameVerified;
			private AccessStatus _fileSharingOn;
			private AccessStatus _databaseAccessed;

			private string _databaseVersion;
			/// <summary>
			/// Starts empty, so SharedDevicesCount is 0 for a slot that has not been scanned.
			/// </summary>
			private ArrayList _sharedDevices = new ArrayList();


			/// <summary>
			/// UnAvailable is the default value, so new details start as UnAvailable for sharing
			/// and database.
			/// </summary>
			public enum AccessStatus {UnAvailable,OK,Error};

			public SlotDetails()
			{
			}

			public string ComputerName
			{
				get { return _computerName; }
				set { _computerName = value; }
			}

			public string IPAddress
			{
				get { return _ipAddress; }
				set { _ipAddress = value; }
			}

			public ArrayList SharedDevices
			{
				get { return _sharedDevices; }
				set { _sharedDevices = value; }
			}

			public int SharedDevicesCount
			{
				get { return _sharedDevices.Count; }
			}

			public bool PingStatus
			{
				get { return _pingStatus; }
				set { _pingStatus = value; }
			}

			public string PingString
			{
				get 
				{ 
					return _pingStatus?"Common.OK":"Common.ERROR"; 
				}
			}

			public bool ComputerNameVerified
			{
				get { return _computerNameVerified; }
				set { _computerNameVerified = value; }
			}

			public string ComputerNameVerifiedString
			{
				get 
				{ 
					return _computerNameVerified?"Common.OK":"Common.ERROR";
				}
			}

			public AccessStatus FileSharingOn
			{
				get { return _fileSharingOn; }
				set { _fileSharingOn = value; }
			}
			
			public string FileSharingOnString
			{
				get 
				{ 
					return AccessedString(_fileSharingOn);
				}
			}

			public AccessStatus DatabaseAccessed
			{
				get { return _databaseAccessed; }
				set { _databaseAccessed = value; }
			}
			public string DatabaseAccessedString
			{
				get 
				{ 
					return AccessedString(_databaseAccessed);
				}
			}
			private string AccessedString(AccessStatus status)
			{
				// Any value outside the three known cases falls back to the UnAvailable key.
				string retVal = "FormMultiHeadDiagnostics.UnAvailable";
				switch (status)
				{
					case AccessStatus.UnAvailable:
						retVal = "FormMultiHeadDiagnostics.UnAvailable";
						break;
					case AccessStatus.OK:
						retVal = "Common.OK";
						break;
					case AccessStatus.Error:
						retVal = "Common.ERROR";
						break;
				}

				return retVal;
			}
			public string DatabaseVersion
			{
				get { return _databaseVersion; }
				set { _databaseVersion = value; }
			}

		}
		#endregion
		
	}
}
