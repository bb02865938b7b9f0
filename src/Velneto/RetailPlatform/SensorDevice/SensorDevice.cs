/*
 * Polls USB sensor boards for input bits, turns bit changes into events, and drives output ports
 * on the same boards, with the board layout and commands read from configuration. Initialisation
 * builds AllSignals (boards by serial number, each holding SignalData by bit position) from saved
 * signal names. It then merges in the boards attached now and opens a port per board. After that
 * it starts three threads: a poller that writes each read command and decodes the reply bits, and
 * two delivery threads that drain queues and raise events. DefineSignal, UndefineSignal and the
 * USB arrival and removal handlers change the maps, persist names to configuration, enqueue
 * batches of added, removed or changed signals and set the matching wake event. KillThreadsEvent
 * stops all three threads, and each port object is locked around a write and its reply so polling
 * and output commands don't interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communications;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using System.Threading;
using DEVICEINSTALLCTRLLib;
using USBMONITORLib;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.SensorDevice
{
	/// <summary>
	/// A named SignalData is the same object in SignalsByName and under its board in AllSignals, so
	/// a rename or value change made through one map is seen through the other.
	/// </summary>
	public class SensorDevice : DeviceBase, ISensorDevice, ICommandDevice
	{
		// names of keys under the instance's configuration key
		const string CFG_BIT_POSITION					= "BitPosition";
		const string CFG_BOARD							= "Board";
		const string CFG_COMMAND						= "Command";
		const string CFG_EXPECTED_READ_LENGTH			= "ExpectedReadLength";
		const string CFG_FLIP							= "Flip";
		const string CFG_HARDWARE_IDS					= "HardwareIds";
		const string CFG_INIT_COMMANDS					= "InitCommands";
		const string CFG_INTERFACE_GUID					= "InterfaceGuid";
		const string CFG_OFF							= "Off";
		const string CFG_OFFSET							= "Offset";
		const string CFG_ON								= "On";
		const string CFG_POLLING_INTERVAL				= "PollingIntervalMS";
		const string CFG_PORT_NUMBER					= "PortNumber";
		const string CFG_POSITION_OF_BIT_SELECTOR		= "PositionOfBitSelector";
		const string CFG_POSITION_OF_SENSOR_VALUE		= "PositionOfSensorValue";
		const string CFG_POSITION_OF_WRITE_VALUE		= "PositionOfWriteValue";
		const string CFG_READ_COMMANDS					= "ReadCommands";
		const string CFG_READ_TIMEOUT					= "ReadTimeoutMS";
		const string CFG_RESET_BIT_COMMAND				= "ResetBitCommand";
		const string CFG_SET_BIT_COMMAND				= "SetBitCommand";
		const string CFG_SET_OUTPUT_PORT_COMMAND		= "SetOutputPort";
		const string CFG_RESET_OUTPUT_PORT_COMMAND		= "ResetOutputPort";
		const string CFG_VALID_BIT_POSITIONS			= "ValidBitPositions";
		const string CFG_WRITE_COMMAND					= "WriteCommand";
		const string CFG_WRITE_COMMANDS					= "WriteCommands";
		const string CFG_STRING							= "String";
		const string CFG_BOARDS							= "Boards";
		const string CFG_COMMANDS						= "Commands";
		const string CFG_SIGNALS						= "Signals";

		public const string INTERFACE_GUID_HID	= "{4D1E55B2-F16F-11CF-88CB-001111000030}";
		public const string INTERFACE_GUID_USB	= "{A5DCBF10-6530-11D2-901F-00C04FB951ED}";
		public const string INTERFACE_GUID_COMPORT	= "{86E0D1E0-8089-11D0-9CE4-08003E301F73}";

		/// <summary>
		/// Name to SignalData; only named signals are here, while unnamed bits exist only under
		/// their board in AllSignals.
		/// </summary>
		protected Dictionary<string, SignalData>			SignalsByName = new Dictionary<string, SensorDevice.SignalData>();
		/// <summary>
		/// Serial number to BoardData for every board found in configuration or attached, whether
		/// present now or not.
		/// </summary>
		protected Dictionary<string, BoardData>				AllSignals = new Dictionary<string, SensorDevice.BoardData>();
		/// <summary>
		/// One entry per configured read command, loaded by DoInitObject; each reply decodes one
		/// byte of bits starting at its Offset.
		/// </summary>
		protected ReadInfo[]								ReadInfos;
		protected Dictionary<string, CommandInfo>			DefinedCommands = new Dictionary<string, CommandInfo>();
		/// <summary>
		/// Filled by the poller and DefineSignal and drained by DeliverSignalChangeEvents, always
		/// under a lock on the queue itself.
		/// </summary>
		protected Queue<SignalData>							ChangedSignalQueue = new Queue<SensorDevice.SignalData>();
		/// <summary>
		/// Each enqueued array becomes one SignalsRemoved call; DeliverBoardsChangedEvents drains
		/// this queue before AddedSignalsQueue.
		/// </summary>
		protected Queue<SignalInfo[]>						RemovedSignalsQueue = new Queue<SignalInfo[]>();
		protected Queue<SignalInfo[]>						AddedSignalsQueue = new Queue<SignalInfo[]>();

		protected List<USBDeviceInfo>						AllDevices;

		/// <summary>
		/// Manual reset, so one Set stops all three threads and stays set until DoInitDevice resets
		/// it.
		/// </summary>
		protected ManualResetEvent							KillThreadsEvent = new ManualResetEvent(false);
		protected Thread									PollingThread;
		
		/// <summary>
		/// Auto reset: several Sets before the delivery thread wakes collapse into one wake, which
		/// is enough because that thread drains the whole queue each time.
		/// </summary>
		protected AutoResetEvent							ChangedSignalEvent = new AutoResetEvent(false);
		protected Thread									DeliveryThread;
		
		protected AutoResetEvent							BoardsChangedEvent = new AutoResetEvent(false);
		protected Thread									BoardsChangedThread;

		/// <summary>
		/// Moves a name onto a board bit: the name's previous bit and the bit's previous name are
		/// both released, then the new pairing goes into both maps and configuration. serialNumber
		/// and bitPosition must already exist in AllSignals, otherwise the dictionary indexer
		/// throws KeyNotFoundException before anything has changed.
		/// </summary>
		public void DefineSignal(string name, string serialNumber, int bitPosition)
		{
			// disregard which board the signal may have come from before
			List<SignalInfo> removedSignals = new List<SignalInfo>();
			List<SignalInfo> addedSignals = new List<SignalInfo>();

			// is this signal defined anywhere else?
			SignalInfo oldMapForNewName = null;
			// The SignalInfo now carrying this name, which may be on another board.
			if (SignalsByName.ContainsKey(name))
				oldMapForNewName = SignalsByName[name].si;

			// empty the board + bit position spot
			SignalInfo oldMapForNewSensor = AllSignals[serialNumber].Signals[bitPosition].si;

			// empty spots in SignalsByName and RegistryMap
			if (oldMapForNewName != null)
			{
				_eventLogger.LogInfo( "DefineSignal: oldMapForNewName={0}/{1} --> \"{2}\"", oldMapForNewName.SerialNumber, oldMapForNewName.BitPosition, oldMapForNewName.Name);
				SignalsByName.Remove(name);
				removedSignals.Add((SignalInfo)oldMapForNewName.Clone());
				// offline signals with no names are not stored in the registry
				Config.Cfg.DeleteValue( Config.ConfigUtil.MakePath(new string[]{ValueConfigurationKey, CFG_BOARDS, oldMapForNewName.SerialNumber}), oldMapForNewName.BitPosition.ToString() );
			}
			_eventLogger.LogInfo( "DefineSignal: oldMapForNewSensor={0}/{1} --> \"{2}\"", oldMapForNewSensor.SerialNumber, oldMapForNewSensor.BitPosition, oldMapForNewSensor.Name);
			// If the name already sat on this same bit, both lookups refer to one entry and it
			// appears twice in the removed batch.
			if ( !string.IsNullOrEmpty(oldMapForNewSensor.Name) ) SignalsByName.Remove( oldMapForNewSensor.Name );
			removedSignals.Add((SignalInfo)oldMapForNewSensor.Clone());
			// offline signals with no names are not stored in the registry
			Config.Cfg.DeleteValue( Config.ConfigUtil.MakePath(new string[]{ValueConfigurationKey, CFG_BOARDS, oldMapForNewSensor.SerialNumber}), oldMapForNewSensor.BitPosition.ToString() );
			// Removals are queued before additions, and the delivery thread raises removals first,
			// so listeners see the old mapping drop before the new one appears.
			lock(RemovedSignalsQueue) { RemovedSignalsQueue.Enqueue(removedSignals.ToArray()); }

			// set up the new signal
			_eventLogger.LogInfo( "DefineSignal: defining signal {0} at {1}/{2}", name, serialNumber, bitPosition);
			AllSignals[serialNumber].Signals[bitPosition].si.Name = name;
			SignalsByName[name] = AllSignals[serialNumber].Signals[bitPosition];
			// This is the same object just renamed, so the clone carries the new name.
			addedSignals.Add((SignalInfo)oldMapForNewSensor.Clone());

			// set up the Registry maps
			Config.Cfg.SetString( Config.ConfigUtil.MakePath(new string[]{ValueConfigurationKey, CFG_BOARDS, serialNumber}), bitPosition.ToString(), name);
			lock(AddedSignalsQueue) { AddedSignalsQueue.Enqueue(addedSignals.ToArray()); }

			// notify it was removed and replaced
			BoardsChangedEvent.Set();

			// notify signal changed to electric low
			lock(ChangedSignalQueue) { ChangedSignalQueue.Enqueue((SignalData)AllSignals[serialNumber].Signals[bitPosition].Clone());}
			ChangedSignalEvent.Set();
		}

		public void DefineSignal(string name, string formula)
		{
			// aliases not supported at this time
			throw new NotSupportedException("Aliases are not supported");
		}

		/// <summary>
		/// Unnames a signal but keeps its SignalData under its board, so the bit is still polled
		/// and still listed by AvailableSignals. An unknown name is logged and throws.
		/// </summary>
		public void UndefineSignal(string name)
		{
			if ( SignalsByName.ContainsKey(name) )
			{
				SignalInfo oldMap = SignalsByName[name].si;
				// notify
				var removedSignals = new List<SignalInfo>();
				removedSignals.Add((SignalInfo)oldMap.Clone());
				// Clears the name on the shared object before dropping the map entry, so the board
				// entry no longer carries it.
				SignalsByName[name].si.Name = null;
				SignalsByName.Remove(name);
				lock(RemovedSignalsQueue) { RemovedSignalsQueue.Enqueue(removedSignals.ToArray()); }
				BoardsChangedEvent.Set();
				// offline signals with no names are not stored in the registry
				Config.Cfg.DeleteValue( Config.ConfigUtil.MakePath(new string[]{ValueConfigurationKey, CFG_BOARDS, oldMap.SerialNumber}), oldMap.BitPosition.ToString() );
			}
			else
			{
				var err = string.Format("Signal {0} not known", name);
				_eventLogger.LogErr("UndefineSignal: {0}", err);
				throw new Exception(err);
			}
		}

		/// <summary>
		/// Returns clones of every present (Valid) bit on every board, named or not.
		/// </summary>
		public SignalInfo[] AvailableSignals()
		{
			var retList = new List<SignalInfo>();
			lock(AllSignals)
			{
				foreach (var sn in AllSignals.Keys)
				{
					foreach (var sdata in AllSignals[sn].Signals.Values)
						if (sdata.si.Valid) retList.Add( (SignalInfo)sdata.si.Clone());
				}
			}
			// sort by SN + BitPosition
			retList.Sort(delegate(SignalInfo a, SignalInfo b)
			{
				// The sort key is a plain string, so for board AB12 bit 10 ("AB1210") sorts before
				// bit 9 ("AB129").
				return string.Compare( a.SerialNumber + a.BitPosition.ToString(), b.SerialNumber + b.BitPosition.ToString());
			});
			return retList.ToArray();
		}

		/// <summary>
		/// Returns clones, so callers can't change the live maps through the result.
		/// </summary>
		public SignalInfo[] DefinedSignals()
		{
			var retList = new List<SignalInfo>();
			lock(SignalsByName)
			{
				foreach (var sdata in SignalsByName.Values) retList.Add( (SignalInfo)sdata.si.Clone());
			}
			// sort by Name
			retList.Sort(delegate(SignalInfo a, SignalInfo b)
			{
				return string.Compare( a.Name, b.Name );
			});
			return retList.ToArray();
		}
		
		/// <summary>The last value read of the named signal: -1 when it is not known (no such signal, or its board is gone).</summary>
		public int GetLastSignalValue(string name)
		{
			lock(SignalsByName)
			{
				SignalData sig;
				return SignalsByName.TryGetValue(name, out sig) ? sig.value : -1;
			}
		}

		public event NewSignalsAvailableEventHandler NewSignalsAvailable;
		public event SignalsRemovedEventHandler SignalsRemoved;
		public event SignalChangedEventHandler SignalChanged;
		public event SignalChangedEventHandler UndefinedSignalChanged;
		
		#region DeviceBase implementations
		protected int PollingInterval { get; set; }
		protected string InterfaceGuid { get; set; }
		protected string HardwareIds { get; set; }
		protected string ValidBitPositions { get; set; }
		protected byte[] ReadCommand { get; set; }
		protected int ReadTimeout { get; set; }
		protected int ExpectedReadLength { get; set; }
		/// <summary>
		/// Index in the set/reset byte command that is overwritten with the command's bit position.
		/// </summary>
		protected int PositionOfBitSelector { get; set; }
		/// <summary>
		/// Index of the reply byte whose bits hold the sensor values.
		/// </summary>
		protected int PositionOfSensorValue { get; set; }
		protected int PositionOfWriteValue { get; set; }
		protected byte[] WriteCommand { get; set; }
		protected byte[][] InitCommands { get; set; }
		protected byte[] SetBitCommand { get; set; }
		protected byte[] ResetBitCommand { get; set; }
		protected byte[] SetOutputPortCommand { get; set; }
		protected byte[] ResetOutputPortCommand { get; set; }
		
		/// <summary>
		/// Reads device parameters from the private configuration key. Defaults are 1000 ms
		/// polling, 500 ms read timeout, 9-byte replies, and byte index 2 for the bit selector,
		/// sensor value and write value. Output commands are loaded in both byte form (set/reset
		/// bit) and string form (under WriteCommandsString). SetOutputPort uses the byte form
		/// whenever SetBitCommand is non-empty.
		/// </summary>
		protected override Boolean DoInitObject()
		{
			PollingInterval			= Cfg.GetInt(PrivateConfigurationKey, CFG_POLLING_INTERVAL, 1000);
			InterfaceGuid			= Cfg.GetString(PrivateConfigurationKey, CFG_INTERFACE_GUID, INTERFACE_GUID_HID);
			HardwareIds				= Cfg.GetString(PrivateConfigurationKey, CFG_HARDWARE_IDS, "");
			ReadTimeout				= Cfg.GetInt(PrivateConfigurationKey, CFG_READ_TIMEOUT, 500);
			ExpectedReadLength		= Cfg.GetInt(PrivateConfigurationKey, CFG_EXPECTED_READ_LENGTH, 9);
			PositionOfBitSelector	= Cfg.GetInt(PrivateConfigurationKey, CFG_POSITION_OF_BIT_SELECTOR, 2);
			PositionOfSensorValue	= Cfg.GetInt(PrivateConfigurationKey, CFG_POSITION_OF_SENSOR_VALUE, 2);
			PositionOfWriteValue	= Cfg.GetInt(PrivateConfigurationKey, CFG_POSITION_OF_WRITE_VALUE, 2);
			ReadInfos				= LoadReadInfos();
			WriteCommand			= LoadCommand( CFG_WRITE_COMMAND);
			InitCommands			= LoadCommands( CFG_INIT_COMMANDS);
			SetBitCommand			= LoadCommand(CFG_SET_BIT_COMMAND);
			ResetBitCommand			= LoadCommand(CFG_RESET_BIT_COMMAND);
			SetOutputPortCommand	= LoadCommandString( CFG_WRITE_COMMANDS, CFG_SET_OUTPUT_PORT_COMMAND);
			ResetOutputPortCommand	= LoadCommandString( CFG_WRITE_COMMANDS, CFG_RESET_OUTPUT_PORT_COMMAND);

			return true;
		}
		
		/// <summary>
		/// Rebuilds everything from scratch, so it also serves to re-open. It stops old threads and
		/// ports and detaches the USB handlers until the maps are rebuilt, then reloads maps and
		/// ports and restarts the threads. It returns true, and marks the device healthy, only when
		/// at least one board is counted as found.
		/// </summary>
		protected override Boolean DoInitDevice()
		{
			// stop listening
			Close();		// kill off any lingering threads and release COM ports
			WindowsUSB.DeviceArrived -= new WindowsUSB.DeviceArrivalEventHandler(WindowsUSB_DeviceArrived);
			WindowsUSB.DeviceRemoved -= new WindowsUSB.DeviceRemovalEventHandler(WindowsUSB_DeviceRemoved);
			
			// initialize maps from registry data
			LoadMapsFromXML();
			// empty starting state for comparison
			var before = new Dictionary<string, BoardData>();
			// instantiate CommPort objects and set UsbPath; store inside maps
			LoadCurrentDevices();
			// state of conditions
			int nMissing, nFound;
			GenerateHealthCheckString(out nMissing, out nFound);
			
			// open or re-open device; start 3 threads
			KillThreadsEvent.Reset();
			
			// start change delivery thread
			DeliveryThread = new Thread(DeliverSignalChangeEvents);
			DeliveryThread.Name = "SensorDevice Delivery Thread";
			DeliveryThread.Start();
			
			// start boards-changed delivery thread
			BoardsChangedThread = new Thread(DeliverBoardsChangedEvents);
			BoardsChangedThread.Name = "SensorDevice BoardsChanged Thread";
			BoardsChangedThread.Start();
			
			// compare before with now, generate boards changed events
			DetectFreshOrStaleBoards(before, CloneMap(AllSignals));
			// grab command names
			LoadCommandsFromXML();
			// send init messages if any, drive all output commands to Off value
			InitBoards();
			// listen for USB Arrival/Removal messages
			WindowsUSB.DeviceArrived += new WindowsUSB.DeviceArrivalEventHandler(WindowsUSB_DeviceArrived);
			// Handlers are attached only after the boards are initialised and before polling
			// starts.
			WindowsUSB.DeviceRemoved += new WindowsUSB.DeviceRemovalEventHandler(WindowsUSB_DeviceRemoved);
			// start reading thread
			PollingThread = new Thread(DoTheReading);
			PollingThread.Name = "SensorDevice Read Thread";
			PollingThread.Start();
			
			_deviceHealthy = (nFound > 0);
			_errorCode = _deviceHealthy ? DeviceStatusCode.OK : DeviceStatusCode.NotFound;
			
			return (nFound > 0);
		}
		
		/// <summary>
		/// Builds a status line and counts boards. A signal board counts by the Valid flag of its
		/// first bit, a board without signals counts as found if it has a port, and each command
		/// whose board is unknown or portless counts as missing. Example: board A present, board B
		/// saved but absent, and a command on unknown board C gives "MISSING: B,C FOUND: A" with
		/// nMissing 2 and nFound 1.
		/// </summary>
		protected void GenerateHealthCheckString(out int nMissing, out int nFound)
		{
			// generate health-check string
			string s = "";
			nMissing = 0;
			foreach (var bd in AllSignals.Values)
			{
				// A saved board with no named bits has no signals and no port, so it is counted in
				// neither list.
				if ( bd.Signals != null && bd.Signals.Count > 0)
				{
					// signal board
					int n = bd.Signals.Keys.First();
					if ( !bd.Signals[n].si.Valid )
					{
						if ( nMissing == 0 ) s += "MISSING: "; else s += ",";
						s += bd.SerialNumber;
						nMissing += 1;
					}
				}
			}
			foreach (var c in DefinedCommands.Values)
			{
				if ( !AllSignals.ContainsKey(c.SerialNumber) || AllSignals[c.SerialNumber].comm == null)
				{
					if ( nMissing == 0 ) s += "MISSING: "; else s += ",";
					// A command with an empty serial number shows as "unnumbered".
					s += c.SerialNumber.Length > 0 ? c.SerialNumber :  "unnumbered";
					nMissing += 1;
				}
			}
			if (nMissing > 0) s += " ";
			nFound = 0;
			foreach (var bd in AllSignals.Values)
			{
				if ( bd.Signals != null && bd.Signals.Count > 0)
				{
					// signal board
					int n = bd.Signals.Keys.First();
					if ( bd.Signals[n].si.Valid )
					{
						if ( nFound == 0 ) s += "FOUND: "; else s += " ";
						s += bd.SerialNumber;
						nFound += 1;
					}
				}
				else if (bd.comm != null)
				{
					if ( nFound == 0 ) s += "FOUND: "; else s += " ";
					s += bd.SerialNumber.Length > 0 ? bd.SerialNumber :  "unnumbered";
					nFound += 1;
				}
			}
			
			SendInitDataEvent(s);
		}
		
		protected void InitBoards()
		{
			foreach (var bd in AllSignals.Values) InitBoard( bd);
		}
		
		/// <summary>
		/// Boards without a port are skipped. Each init command is written and its reply discarded;
		/// a failed write skips only that reply. Then every command bound to this board is driven
		/// Off through SetOutputPort, whose exceptions propagate to the caller.
		/// </summary>
		protected void InitBoard(BoardData bd)
		{
			if (bd.comm != null)
			{
				_eventLogger.LogInfo("InitBoard: {0}", bd.SerialNumber);
				if (InitCommands != null)
				{
					foreach (var cmd in InitCommands)
					{
						if ( bd.comm.WriteData(cmd))
							EatResponse(bd.comm);
					}
				}
				// drive all output ports off
				foreach (var cmd in DefinedCommands)
				{
					if ( cmd.Value.SerialNumber == bd.SerialNumber )
					{
						_eventLogger.LogDebug( "InitBoard: driving command {0} to Off", cmd.Value.Name);
						Off( cmd.Key);
					}
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Runs on whatever thread WindowsUSB raises the event from. A known board whose parent
		/// instance id matches gets a new port and its bits marked valid with value -1. Otherwise
		/// each configured hardware id is searched for an interface whose parent matches, and the
		/// first id with a match creates a new board under its serial number.
		/// </summary>
		private void WindowsUSB_DeviceArrived(string deviceInstanceID)
		{
			bool foundIt = false;
			foreach (var bd in AllSignals.Values)
			{
				if (bd.ParentDeviceInstanceId == deviceInstanceID)
				{
					// re-connection of existing device
					_eventLogger.LogWarn("WindowsUSB_DeviceArrived: reconnected board {0}", bd.SerialNumber);
					foundIt = true;
					var oldlist = new List<SignalInfo>();
					foreach (var sdata in bd.Signals.Values)
					{
						sdata.si.Valid = true;
						sdata.value = -1;
						// The batch holds the live SignalInfo objects, not clones.
						oldlist.Add(sdata.si);
					}
					bd.comm = OpenCommPort( bd.DevicePath);
					InitBoard( bd);
					lock(AddedSignalsQueue) { AddedSignalsQueue.Enqueue( oldlist.ToArray()); }
					BoardsChangedEvent.Set();
					break;
				}
			}
			if (!foundIt)
			{
				// see if new device
				foreach (var id in this.HardwareIds.Split(','))
				{
					bool didFind = false;
					foreach (var udi in WindowsUSB.FindByHardwareId(InterfaceGuid, id, false))
					{
						if (string.Compare(udi.ParentDevice, deviceInstanceID, true) == 0)
						{
							didFind = true;
							var bd = CreateBoardData( udi, null);
							// Replaces any existing entry with the same serial number.
							AllSignals[bd.SerialNumber] = bd;
							CreateSignals( bd);
							bd.comm = OpenCommPort( bd.DevicePath);
							InitBoard( bd);
							var signals = new List<SignalInfo>();
							foreach( var sdata in bd.Signals.Values) signals.Add( sdata.si);
							lock(AddedSignalsQueue) { AddedSignalsQueue.Enqueue(signals.ToArray());}
							BoardsChangedEvent.Set();
						}
					}
					if ( didFind) break;
				}
			}
		}
		
		/// <summary>
		/// Matches the parent instance id case-insensitively and handles only the first matching
		/// board. The board and its names are kept, but every bit is marked invalid with value -1,
		/// so GetLastSignalValue returns -1 for it.
		/// </summary>
		private void WindowsUSB_DeviceRemoved(string deviceInstanceID)
		{
			bool foundIt = false;
			foreach (var bd in AllSignals.Values)
			{
				if (string.Compare( bd.ParentDeviceInstanceId, deviceInstanceID, true) == 0)
				{
					_eventLogger.LogErr( "WindowsUSB_DeviceRemoved: disconnected board {0}", bd.SerialNumber);
					foundIt = true;
					if ( bd.comm != null)
					{
						try { bd.comm.ClosePort(); }
						catch (Exception ex)
						{
							_eventLogger.LogWarn( "WindowsUSB_DeviceRemoved: exception while closing CommPort {0}: {1}",
												 bd.DeviceInstanceId, ex.ToString());
						}
					}
					// With comm null the poller skips this board and SetOutputPort throws
					// "CommPort not open!".
					bd.comm = null;
					var oldlist = new List<SignalInfo>();
					foreach (var sdata in bd.Signals.Values)
					{
						sdata.si.Valid = false;
						sdata.value = -1;
						oldlist.Add(sdata.si);
					}
					lock(RemovedSignalsQueue) { RemovedSignalsQueue.Enqueue( oldlist.ToArray()); }
					BoardsChangedEvent.Set();
					break;
				}
			}
			if (!foundIt) _eventLogger.LogWarn( "WindowsUSB_DeviceRemoved: device not found {0}", deviceInstanceID);
		}
		
		/// <summary>
		/// Recreates both maps from saved names only: one board per subkey of Boards, and a
		/// SignalData for each ValidBits entry plus Offset of every ReadInfo that has a saved
		/// value. Example: ValidBits "0,1,2" with Offset 8 checks values "8", "9" and "10". A
		/// non-numeric ValidBits entry makes int.Parse throw.
		/// </summary>
		protected void LoadMapsFromXML()
		{
			AllSignals = new Dictionary<string, BoardData>();
			SignalsByName = new Dictionary<string, SignalData>();
			foreach (var sn in Cfg.GetSubKeyNames( ConfigUtil.MakePath(new string[] {ValueConfigurationKey, CFG_BOARDS})))
			{
				AllSignals[sn] = new BoardData();
				AllSignals[sn].SerialNumber = sn;
				AllSignals[sn].comm = null;
				AllSignals[sn].Signals = new Dictionary<int, SignalData>();
				foreach ( var ri in ReadInfos)
				{
					foreach (var bit in ri.ValidBits.Split(','))
					{
						int bitPos = int.Parse(bit) + ri.Offset;
						var boardKey = ConfigUtil.MakePath(new string[] {ValueConfigurationKey, CFG_BOARDS, sn});
						if (Cfg.ValueExists(boardKey, bitPos.ToString()))
						{
							var si = new SignalInfo();
							si.Name = Cfg.GetString(boardKey, bitPos.ToString());
							si.SerialNumber = sn;
							si.BitPosition = bitPos;
							si.Valid = false;		// valid only when hardware present
							_eventLogger.LogDebug( "LoadMapsFromXML: Creating {0} at {1}/{2}", si.Name, si.SerialNumber, si.BitPosition);
							var sd = new SignalData();
							sd.si = si;
							sd.oldvalue = -1;
							AllSignals[sn].Signals[bitPos] = sd;
							// If two bits carry the same name, the later one wins in
							// SignalsByName.
							SignalsByName[si.Name] = sd;
						}
					}
				}
			}
		}

		/// <summary>
		/// On and Off are stored as integers, and only 1 counts as true.
		/// </summary>
		protected void LoadCommandsFromXML()
		{
			DefinedCommands = new Dictionary<string, CommandInfo>();
			foreach (var cn in Cfg.GetSubKeyNames( ConfigUtil.MakePath(new string[] {ValueConfigurationKey, CFG_COMMANDS})))
			{
				var cmdKey = ConfigUtil.MakePath(new string[] {ValueConfigurationKey, CFG_COMMANDS, cn});
				DefinedCommands[cn] = new CommandInfo();
				DefinedCommands[cn].Name = cn;
				DefinedCommands[cn].SerialNumber = Cfg.GetString(cmdKey, CFG_BOARD);
				DefinedCommands[cn].BitPosition = Cfg.GetInt(cmdKey, CFG_BIT_POSITION);
				DefinedCommands[cn].PortNumber = Cfg.GetString(cmdKey, CFG_PORT_NUMBER);
				DefinedCommands[cn].OnValue = Cfg.GetInt(cmdKey, CFG_ON) == 1;
				DefinedCommands[cn].OffValue = Cfg.GetInt(cmdKey, CFG_OFF) == 1;
			}
		}
		
		
		/// <summary>
		/// Finds attached devices for each comma-separated hardware id, keyed by the serial number
		/// read from the device path. Known boards get refreshed paths and unknown ones a new
		/// entry. Each gets a new port, and CreateSignals marks its bits valid, adding unnamed
		/// entries for bits that weren't saved.
		/// </summary>
		protected void LoadCurrentDevices()
		{
			AllDevices = new List<USBDeviceInfo>();
			foreach (var s in this.HardwareIds.Split(','))
			{
				// HID is a weird interface GUID for USB devices, but that's how HIDClass works
				var devs = WindowsUSB.FindByHardwareId(InterfaceGuid, s, false);
				AllDevices.AddRange(devs);
			}
			_eventLogger.LogDebug( "in LoadCurrentDevices, back from FindByHardwareId, {0} devices found", AllDevices.Count);
			foreach (var dev in AllDevices)
			{
				string sn = WindowsUSB.HID_GetSerialNumberFromPath(dev.DevicePath);
				bool boardKnown = AllSignals.ContainsKey( sn);
				_eventLogger.LogDebug( "LoadCurrentDevices: found board sn '{0}' boardKnown {1}", sn, boardKnown);
				if (!boardKnown )
					AllSignals[sn] = CreateBoardData( dev, sn);
				else UpdateBoardData( AllSignals[sn], dev);
				AllSignals[sn].comm = OpenCommPort( dev.DevicePath);
				CreateSignals( AllSignals[sn]);
			}
		}
		
		/// <summary>
		/// Runs until KillThreadsEvent is set, or not at all when PollingInterval is zero or less.
		/// Each cycle waits the interval, then for every board with a port and signals, sends each
		/// read command under the port lock and decodes reply byte PositionOfSensorValue.
		/// </summary>
		protected void DoTheReading()
		{
			var handles = new WaitHandle[1];
			handles[0] = KillThreadsEvent;
			while (PollingInterval > 0)
			{
				// WaitAny returns 0 only for the kill event; a timeout returns WaitTimeout and the
				// poll goes ahead.
				if (WaitHandle.WaitAny(handles, PollingInterval) == 0)
					break;
				var someChanges = false;
				foreach (var sn in AllSignals.Keys)
				{
					CommPort port = AllSignals[sn].comm;
					if (port != null )
					{
						var sigmap = AllSignals[sn].Signals;
					
						if (sigmap.Count > 0 )
						{
							lock (port)
							{
								// locking the port to sequence reads and writes on port
								foreach (var ri in ReadInfos)
								{
									// Clears stale bytes so the reply read next belongs to this
									// command.
									port.ClearReadBuffer();
									if (port.WriteData(ri.Command) )
									{
										if ( port.DataAvailableEvent.WaitOne(ReadTimeout, false) )
										{
											byte[] response;
											if ( port.ReadBuffer(out response))
											{
												if (response != null && response.Length == ExpectedReadLength)
												{
													// since our flipping hardware produces inverted data, remember?
													byte val = (byte)response[PositionOfSensorValue];
													// ~ promotes to int and the cast keeps the low byte,
													// so 0x0F becomes 0xF0.
													if (ri.Flip) val = (byte)~val;
													// process each signal this command reads
													foreach (var sig in sigmap.Values)
													{
														// mandatory check!
														if ( sig.si.BitPosition - ri.Offset >= 0 && sig.si.BitPosition - ri.Offset < 8)
														{
															// Example: position 10, Offset 8, val 0x04 gives (4
															// & (1 << 2)) >> 2 = 1.
															sig.value = (val & (1 << (sig.si.BitPosition - ri.Offset))) >> (sig.si.BitPosition-ri.Offset);
															_eventLogger.LogDebug( "DoTheReading: board {0} {2} sensor value {1}", sn, val, ri.Name);
															if ( sig.value != sig.oldvalue)
															{
																_eventLogger.LogDebug( "DoTheReading: board {0} sensor value {1} setting signal {2} from bit {3} to {4}",
																	sn, val, sig.si.Name, sig.si.BitPosition, sig.value);
																// The live SignalData is queued, so delivery reports
																// whatever value it holds when dequeued.
																lock(ChangedSignalQueue) { ChangedSignalQueue.Enqueue(sig); someChanges = true;}

																// oldvalue starts at -1 and reads are 0 or 1, so the
																// first read of each bit is always reported.
																sig.oldvalue = sig.value;
															}
														}
													}
												}
												else _eventLogger.LogErr("DoTheReading: data read not correct length, expected {0} got {1}", ExpectedReadLength, response == null ? 0 : response.Length);
											}
											else _eventLogger.LogErr("DoTheReading: failed to read buffer");
										}
										else _eventLogger.LogErr("DoTheReading: timed out reading data from sensor");
									}
									else _eventLogger.LogErr("DoTheReading: failed to write command to device");
								}
							}
						}
						else _eventLogger.LogWarn("DoTheReading: board {0} has no SignalData associated", sn);
					}
				}
				// One wake per cycle, after all boards have been read.
				if (someChanges) ChangedSignalEvent.Set();
			}
			_eventLogger.LogInfo("DoTheReading exiting");
		}
		
		/// <summary>
		/// Compares two board maps by serial number and bit position only, ignoring names and
		/// Valid. It queues at most one removed and one added batch, each ordered by serial number
		/// plus bit position as a string, and wakes the delivery thread only if either is
		/// non-empty.
		/// </summary>
		protected void DetectFreshOrStaleBoards( Dictionary<string, BoardData> before, Dictionary<string, BoardData> now)
		{
			var addedSignals = new List<SignalInfo>();
			var removedSignals = new List<SignalInfo>();
			foreach ( var sn in now.Keys)
			{
				foreach (int bitpos in now[sn].Signals.Keys)
				{
					// present now but not before ==> addedSignals list
					if ( ! before.ContainsKey(sn) || ! before[sn].Signals.ContainsKey(bitpos))
						addedSignals.Add( now[sn].Signals[bitpos].si);
				}
			}
			addedSignals = addedSignals.OrderBy( kvp => { return kvp.SerialNumber + kvp.BitPosition.ToString();}).ToList();
			
			foreach ( var sn in before.Keys)
			{
				foreach (int bitpos in before[sn].Signals.Keys)
				{
					// present before but not now ==> removedSignals list
					if ( ! now.ContainsKey(sn) || ! now[sn].Signals.ContainsKey(bitpos))
						removedSignals.Add( before[sn].Signals[bitpos].si);
				}
			}
			removedSignals = removedSignals.OrderBy( kvp => { return kvp.SerialNumber + kvp.BitPosition.ToString();}).ToList();
			
			if (removedSignals.Count > 0) lock(RemovedSignalsQueue) { RemovedSignalsQueue.Enqueue(removedSignals.ToArray()); }
			if (addedSignals.Count > 0) lock(AddedSignalsQueue) { AddedSignalsQueue.Enqueue(addedSignals.ToArray()); }
			if (removedSignals.Count > 0 || addedSignals.Count > 0) BoardsChangedEvent.Set();
		}
		
		/// <summary>
		/// Listener exceptions are logged so one failing handler doesn't stop delivery. The queue
		/// lock is held while handlers run, so the poller and DefineSignal block on enqueue until
		/// the handlers return.
		/// </summary>
		protected void DeliverSignalChangeEvents()
		{
			var handles = new WaitHandle[2];
			handles[0] = KillThreadsEvent;
			handles[1] = ChangedSignalEvent;
			while (true)
			{
				int i = WaitHandle.WaitAny(handles);
				if (i == 0) break;
				lock(ChangedSignalQueue)
				{
					try
					{
						while ( ChangedSignalQueue.Count > 0)
						{
							var sig = ChangedSignalQueue.Dequeue();
							if (SignalChanged != null)
							{
								try { SignalChanged( sig.si /* the SignalInfo part only */, sig.value); }
								catch (Exception ex) { _eventLogger.LogErr("DeliverSignalChangeEvents: listener threw: {0}", ex.ToString());}
							}
						}
					}
					catch (Exception ex) { _eventLogger.LogErr( "DeliverSignalChangeEvents: {0}", ex.ToString());}
				}
			}
			_eventLogger.LogDebug( "DeliverSignalChangeEvents exiting");
		}
		
		/// <summary>
		/// Each wake drains all removals first, then all additions, so a redefinition's old mapping
		/// is withdrawn before the new one arrives.
		/// </summary>
		protected void DeliverBoardsChangedEvents()
		{
			var handles = new WaitHandle[2];
			handles[0] = KillThreadsEvent;
			handles[1] = BoardsChangedEvent;
			while (true)
			{
				int i = WaitHandle.WaitAny(handles);
				if (i == 0) break;
				lock(RemovedSignalsQueue)
				{
					try
					{
						while ( RemovedSignalsQueue.Count > 0)
						{
							var sigs = RemovedSignalsQueue.Dequeue();
							if (SignalsRemoved != null)
							{
								try { SignalsRemoved(sigs);}
								catch (Exception ex) { _eventLogger.LogErr(
										"DeliverBoardsChangedEvents: SignalsRemoved listener threw: {0}", ex.ToString()); }
							}
						}
					}
					catch (Exception ex) { _eventLogger.LogErr("DeliverBoardsChangedEvents: {0}", ex.ToString());}
				}
				lock(AddedSignalsQueue)
				{
					try
					{
						while ( AddedSignalsQueue.Count > 0)
						{
							var sigs = AddedSignalsQueue.Dequeue();
							if (NewSignalsAvailable != null)
							{
								try { NewSignalsAvailable(sigs);}
								catch (Exception ex) { _eventLogger.LogErr(
										"DeliverBoardsChangedEvents: NewSignalsAvailable listener threw: {0}", ex.ToString()); }
							}
						}
					}
					catch (Exception ex) { _eventLogger.LogErr("DeliverBoardsChangedEvents: {0}", ex.ToString());}
				}
			}
			_eventLogger.LogDebug( "DeliverBoardsChangedEvents exiting");
		}
		
		/// <summary>
		/// Signals all threads to stop, waits a fixed 2 s for them to notice, then closes every
		/// board's port. Boards stay in AllSignals with comm set to null.
		/// </summary>
		public void Close()
		{
			KillThreadsEvent.Set();
			Thread.Sleep(2000);
			foreach (var bd in AllSignals.Values)
			{
				if (bd.comm != null)
				{
					try { bd.comm.ClosePort(); }
					catch (Exception ex) { _eventLogger.LogDebug( "Close: exception while closing CommPort for {0}: {1}", bd.DevicePath, ex.ToString());}
				}
				bd.comm = null;
			}
		}
		

		#region private methods
		/// <summary>
		/// Signal data is deep-copied, but each copied board still refers to the same CommPort
		/// object.
		/// </summary>
		protected Dictionary<string, BoardData> CloneMap( Dictionary<string, BoardData> map)
		{
			var retmap = new Dictionary<string, BoardData>();
			lock(map)
			{
				if (map != null)
				{
					foreach (var sn in map.Keys)
					{
						retmap[sn] = (BoardData)map[sn].Clone();
					}
				}
			}
			return retmap;
		}
		
		/// <summary>
		/// Returns the port object even when OpenPort fails, which is only logged, so comm is
		/// non-null for a board whose port did not open. Buffered reads start only on success, in
		/// 9-byte units.
		/// </summary>
		private Communications.CommPort OpenCommPort(string devicePath)
		{
			var port = new Communications.CommPort();
			port.PortAddr = devicePath;
			port.ReadMode = ReadModeValue.ReadExactByteCount;
			port.UseOverlappedIO = true;
			port.BufferedReadBytesToRead = 9;
			if ( !port.OpenPort() ) _eventLogger.LogErr("OpenCommPort: Failed to open {0}", devicePath);
			else port.StartBufferedRead();
			return port;
		}

		/// <summary>
		/// A null sn is read from the device path.
		/// </summary>
		private BoardData CreateBoardData(USBDeviceInfo udi, string sn)
		{
			var bd = new BoardData();
			if (sn == null) sn = WindowsUSB.HID_GetSerialNumberFromPath( udi.DevicePath);
			bd.SerialNumber = sn;
			bd.Signals = new Dictionary<int, SignalData>();
			UpdateBoardData( bd, udi);
			return bd;
		}

		/// <summary>
		/// value and oldvalue use -1 for unknown; Clone also copies the SignalInfo, so the copy's
		/// name and flags are independent.
		/// </summary>
		protected class SignalData : ICloneable
		{
			public SignalInfo si;
			public int value;
			public int oldvalue;
			public object Clone() { var c = (SignalData)this.MemberwiseClone(); c.si = (SignalInfo)si.Clone(); return c; }
		}
		
		/// <summary>
		/// The shallow clone shares the Command byte array with the original.
		/// </summary>
		protected class ReadInfo : ICloneable
		{
			public string Name;
			public byte[] Command;
			public string ValidBits;
			public int Offset;
			public bool Flip;
			public object Clone() { return this.MemberwiseClone(); }
		}
		
		/// <summary>
		/// One entry per subkey of ReadCommands, in the order GetSubKeyNames returns. Command,
		/// Offset and ValidBits come from that subkey, and Flip defaults to false.
		/// </summary>
		private ReadInfo[] LoadReadInfos()
		{
			var names = Cfg.GetSubKeyNames( PrivateConfigurationKey + @"\" + CFG_READ_COMMANDS);
			var rinfos = new ReadInfo[names.Length];
			for (int i=0; i<names.Length; i++)
			{
				rinfos[i] = new ReadInfo();
				rinfos[i].Name = names[i];
				var path = ConfigUtil.MakePath( new string[] {PrivateConfigurationKey, CFG_READ_COMMANDS, names[i]});
				rinfos[i].Command = LoadCommand( CFG_READ_COMMANDS + "\\" + names[i], CFG_COMMAND);
				rinfos[i].Offset = Cfg.GetInt(path, CFG_OFFSET);
				rinfos[i].ValidBits = Cfg.GetString(path, CFG_VALID_BIT_POSITIONS);
				rinfos[i].Flip = Cfg.GetBool(path, CFG_FLIP, false);
			}
			return rinfos;
		}

		protected class BoardData : ICloneable
		{
			public Dictionary<int, SignalData> Signals;
			public string SerialNumber;
			public string DevicePath;
			public string DeviceInstanceId;
			public string ParentDeviceInstanceId;
			public Communications.CommPort comm = null;
			/// <summary>
			/// Signals are deep-copied, while comm and the string fields are shared with the
			/// original.
			/// </summary>
			public object Clone()
			{
				var c = (BoardData)this.MemberwiseClone();
				c.Signals = CloneSignalList(this.Signals);
				return c;
			}
			Dictionary<int, SignalData> CloneSignalList( Dictionary<int, SignalData> original)
			{
				var clone = new Dictionary<int, SensorDevice.SignalData>();
				lock(original) { foreach ( var sig in original.Keys) clone[sig] = (SignalData)original[sig].Clone(); }
				return clone;
			}
		}
		
		private void UpdateBoardData( BoardData bd, USBDeviceInfo udi)
		{
			bd.DevicePath = udi.DevicePath;
			bd.DeviceInstanceId = udi.DeviceInstanceID;
			bd.ParentDeviceInstanceId = udi.ParentDevice;
		}

		/// <summary>
		/// Existing entries, including named ones from configuration, are kept, and only missing
		/// bits get an unnamed entry. Every bit of every ReadInfo is then marked Valid.
		/// </summary>
		private void CreateSignals( BoardData bd)
		{
			// assume that a key or value becoming present means a new signal appeared
			foreach ( var ri in ReadInfos)
			{
				foreach (var bit in ri.ValidBits.Split(','))
				{
					int bitPos = int.Parse(bit) + ri.Offset;
					if (! bd.Signals.ContainsKey(bitPos) )
					{
						// initial iteration, just create them
						var si = new SignalInfo();
						si.Name = null;
						si.SerialNumber = bd.SerialNumber;
						si.BitPosition = bitPos;
						var signal = new SignalData();
						signal.si = si;
						signal.oldvalue = -1;
						bd.Signals[bitPos] = signal;
					}
					bd.Signals[bitPos].si.Valid = true;	// board is present, so its signals are valid
				}
			}
		}
		
		/// <summary>
		/// Waits up to ReadTimeout for a reply and discards it. Every failure is only logged, so
		/// callers carry on regardless.
		/// </summary>
		protected void EatResponse(CommPort comm)
		{
			if ( comm.DataAvailableEvent.WaitOne(ReadTimeout, false) )
			{
				// we did get something
				byte[] response;
				if ( comm.ReadBuffer(out response) )
				{
					if ( response == null || response.Length != ExpectedReadLength )
					{
						_eventLogger.LogWarn("EatResponse: data read not correct length");
						return;
					}
				}
				else
				{
					_eventLogger.LogWarn("EatResponse: failed to read buffer");
					return;
				}
			}
			else
			{
				// timed out
				_eventLogger.LogWarn("EatResponse: timed out reading response");
			}
		}
		
		protected byte[] LoadCommand( string name) { return LoadCommand("", name); }
		
		/// <summary>
		/// Parses a comma-separated decimal byte list, so "1,2,255" gives {1,2,255}. Returns null
		/// when the value is absent; byte.Parse throws on non-numeric entries or values above 255.
		/// </summary>
		protected byte[] LoadCommand( string subpath, string name)
		{
			byte[] retVal = null;
			string[] pieces;
			string path = PrivateConfigurationKey + ((subpath != null && subpath.Length > 0) ? ("\\" + subpath) : "");
			if ( Cfg.ValueExists( path, name))
			{
				pieces = Cfg.GetString(path, name).Split(',');
				retVal = new byte[pieces.Length];
				for ( int i=0; i<pieces.Length; i++) retVal[i] = byte.Parse(pieces[i]);
			}
			return retVal;
		}
		
		protected byte[] LoadCommandString( string subpath, string name)
		{
			byte[] retVal = null;
			// "String" is appended straight onto the subpath, so WriteCommands becomes the key
			// WriteCommandsString.
			string path = PrivateConfigurationKey + ((subpath != null && subpath.Length > 0) ? ("\\" + subpath) : "") + CFG_STRING;
			if ( Cfg.ValueExists( path, name))
			{
				// A carriage return is appended, so "SET *" is stored as "SET *\r"; Encoding.ASCII
				// turns non-ASCII characters into '?'.
				char[] chars = (Cfg.GetString(path, name) + '\r').ToCharArray();
				// ASCII encoding requires each char code point to be less than 127
				retVal = System.Text.Encoding.ASCII.GetBytes( chars);
			}
			return retVal;
		}
		
		/// <summary>
		/// Prefers a byte-list key, then falls back to a key of the same name with "String"
		/// appended, and returns null if neither exists. Each value name under the key becomes one
		/// command, in the order GetValueNames returns.
		/// </summary>
		protected byte[][] LoadCommands( string name)
		{
			// first we detect what kind of command set this is by looking for bytes or string keyname
			var path = PrivateConfigurationKey + "\\" + name;
			if ( Cfg.KeyExists(path) )
			{
				// then we grab the value names, which are presumed not to be sequence numbers
				var cmdnames = Cfg.GetValueNames(path);
				var cmds = new byte[cmdnames.Length][];
				for (int i=0; i<cmdnames.Length; i++)
				{
					// then we grab the command for each value name
					cmds[i] = LoadCommand( name, cmdnames[i]);
				}
				return cmds;
			}
			// test for string
			path += CFG_STRING;
			if ( Cfg.KeyExists(path) )
			{
				// then we grab the value names, which are presumed not to be sequence numbers
				var cmdnames = Cfg.GetValueNames(path);
				var cmds = new byte[cmdnames.Length][];
				for (int i=0; i<cmdnames.Length; i++)
				{
					// then we grab the command for each value name
					cmds[i] = LoadCommandString( name, cmdnames[i]);
				}
				return cmds;
			}
			return null;
		}
		
		/// <summary>
		/// Looks up the command and its board, builds the bytes, then writes and discards the reply
		/// under the port lock so it can't interleave with a poll. An unknown command, an unknown
		/// board or a board without a port each throw.
		/// </summary>
		protected void SetOutputPort( string commandName, bool onOff)
		{
			if ( DefinedCommands.ContainsKey(commandName) )
			{
				var sn = DefinedCommands[commandName].SerialNumber;
				if ( AllSignals.ContainsKey(sn))
				{
					// bytes or string?
					byte[] cmd = null;
					if (SetBitCommand != null && SetBitCommand.Length > 0)
					{
						// The buffer is sized from SetBitCommand, so a longer ResetBitCommand
						// would make CopyTo throw. Example: On with OnValue true and BitPosition 3
						// copies SetBitCommand and sets byte 2 (default PositionOfBitSelector) to
						// 3.
						cmd = new byte[SetBitCommand.Length];	// both set and reset are the same
						((onOff ? DefinedCommands[commandName].OnValue : DefinedCommands[commandName].OffValue) ? SetBitCommand : ResetBitCommand).CopyTo(cmd, 0);
						cmd[PositionOfBitSelector] = (byte)DefinedCommands[commandName].BitPosition;
					}
					else
					{
						// string format needs the port been set/reset and the port number substituted for '*'
						string dflt = Encoding.ASCII.GetString(onOff ? SetOutputPortCommand : ResetOutputPortCommand);
						// The string form picks set or reset from onOff directly, ignoring
						// OnValue/OffValue; "SET *\r" with PortNumber "4" becomes "SET 4\r".
						dflt = dflt.Replace("*", DefinedCommands[commandName].PortNumber);
						cmd = Encoding.ASCII.GetBytes(dflt);
					}
					CommPort comm = AllSignals[sn].comm;
					if ( comm == null ) throw new Exception("CommPort not open!");
					lock (comm)
					{
						comm.WriteData(cmd);
						EatResponse(comm);
					}
				}
				else throw new Exception(string.Format("Board {0} not found!", sn));
			}
			else throw new Exception(string.Format("Command {0} unknown", commandName));
		}
		#endregion
		
		#region ICommandDevice implementations
		public void On( string commandName) { SetOutputPort(commandName, true); }
		
		public void Off( string commandName) { SetOutputPort(commandName, false); }
		public void DefineCommand(string name, string serialNumber, int bitPosition, string portNumber, bool onValue, bool offValue)
		{
			throw new NotSupportedException("Defining commands is not supported");
		}
		/// <summary>
		/// Returns a new list, so changes to it don't touch DefinedCommands.
		/// </summary>
		public List<CommandInfo> Commands { get { return DefinedCommands.Values.ToList(); } }
		#endregion
	}
}
