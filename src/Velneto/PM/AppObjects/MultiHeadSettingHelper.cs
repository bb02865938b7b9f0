using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using MH = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// The kiosk's multi-head setup: its slot and group (cluster) among the kiosks that share the host, the slots'
	/// computer names, which slot fulfils each destination at each service level (the routing table, kept in the
	/// FulfilledLocation table through DestinationMgr), and the print-release settings (claim ticket, printer location,
	/// scanners, tray sensors, status display, order completion text) under MultiHeadSettingsValues.
	/// A routing table is one Hashtable per service level (index 0: the default level), destination -> slot (int).
	/// </summary>
	public class MultiHeadSettingHelper
	{
		public const int ServiceLevelCount = 7;

		private const string ValuesKey = @"MultiHeadSettingsValues\PrintRelease";
		private const string PrivateKey = @"MultiHeadSettingsPrivate";
		private const string CompletionTextKey = @"MultiHeadSettingsPrivate\CompletionText";
		private const string DefaultCompletionText = "MultiHead.CompletionText.PickupAtCounter";

		private static MultiHeadSettingHelper _instance;
		private static readonly object _padlock = new object();
		private static LoggingHelper _logger;

		private Hashtable[] _routingTable;
		private readonly Dictionary<string, Dictionary<int, string>> _slotTables = new Dictionary<string, Dictionary<int, string>>();

		protected MultiHeadSettingHelper()
		{
		}

		public static MultiHeadSettingHelper Instance
		{
			get
			{
				lock (_padlock)
				{
					if (_instance == null)
						_instance = new MultiHeadSettingHelper();
					return _instance;
				}
			}
		}

		public static LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
					_logger = new LoggingHelper("MultiHeadSettingHelper");
				return _logger;
			}
		}

		/// <summary>This kiosk's slot.</summary>
		public static int iSlotNumber
		{
			get { return (int)MH.SlotNumber; }
		}

		/// <summary>The groups (clusters) the slot broker knows.</summary>
		public static string[] KnownGroups
		{
			get { return MH.Groups; }
		}

		#region Slots and group

		public uint getSlotNumberValue()
		{
			return MH.SlotNumber;
		}

		/// <summary>Makes this kiosk the one in that slot of its group.</summary>
		public void setSlotNumberValue(uint slot)
		{
			if (slot == getSlotNumberValue())
				return;
			if (!MH.SetSlot((int)slot, Environment.MachineName, ClusterKey))
				Logger.LogErr("Could not move this kiosk to slot {0}", slot);
		}

		/// <summary>The kiosk's role: Single, Host, DPS or Satellite.</summary>
		public string getTypeValue()
		{
			if (MH.IsSingleKiosk) return "Single";
			if (MH.IsHost) return "Host";
			if (MH.IsDPS) return "DPS";
			return "Satellite";
		}

		/// <summary>The group (cluster) of kiosks this kiosk belongs to.</summary>
		public string ClusterKey
		{
			get { return MH.MyGroup; }
			set
			{
				if (value != null && value != MH.MyGroup && !MH.ChangeMyGroup(value))
					Logger.LogErr("Could not change this kiosk's group to {0}", value);
			}
		}

		public uint SingleSlotNumber
		{
			get { return MH.LocalSlot; }
		}

		public uint HostSlotNumber
		{
			get { return MH.HostSlot; }
		}

		public uint DPSHostSlotNumber
		{
			get { return MH.DPSSlot; }
		}

		public uint MinSatelliteSlotNumber
		{
			get { return MH.FirstSlot; }
		}

		public uint MaxSlotNumber
		{
			get { return MH.LastSlot; }
		}

		/// <summary>Whether this kiosk may host the others (MultiHeadSettingsPrivate CanHost, default true).</summary>
		public bool CanIBeAHost()
		{
			return Cfg.GetBool(PrivateKey, "CanHost", true);
		}

		/// <summary>Whether a found kiosk's address must resolve back to its name (MultiHeadSettingsPrivate ReverseLookup).</summary>
		public bool bReverseLookup
		{
			get { return Cfg.GetBool(PrivateKey, "ReverseLookup", false); }
		}

		public string GetHostMachineName()
		{
			return MH.HostName;
		}

		/// <summary>The computer name in that slot of this kiosk's group.</summary>
		public string GetSlotComputerName(uint slot)
		{
			return MH.GetComputerName((int)slot, ClusterKey);
		}

		/// <summary>Reads the slot table of a group, for GetSystemNameFromCache.</summary>
		public void GetSlotTableInfo(string group)
		{
			Dictionary<int, string> names = new Dictionary<int, string>();
			string table;
			int[] slots;
			string[] computers;
			string[] groups;
			if (MH.GetSlotTable(group, out table) && MH.GetSlotTableData(table, out slots, out computers, out groups) && slots != null)
			{
				for (int i = 0; i < slots.Length && i < computers.Length; i++)
					names[slots[i]] = computers[i];
			}
			_slotTables[group ?? ""] = names;
		}

		/// <summary>The computer name in that slot of the group, as GetSlotTableInfo last read it (null: none).</summary>
		public string GetSystemNameFromCache(string group, int slot)
		{
			Dictionary<int, string> names;
			if (!_slotTables.TryGetValue(group ?? "", out names))
			{
				GetSlotTableInfo(group);
				names = _slotTables[group ?? ""];
			}
			string name;
			return names.TryGetValue(slot, out name) ? name : null;
		}

		/// <summary>
		/// Makes the APEX (DPS) slot fulfil what it has the printers for; true when the routing changed.
		/// A destination routed to a slot that no longer exists in the group goes back to this kiosk.
		/// </summary>
		public bool CheckAPEXPDPFlags()
		{
			bool changed = false;
			Hashtable[] table = GetCurrentRoutingTable();
			for (int level = 0; level < table.Length; level++)
			{
				foreach (string destination in new ArrayList(table[level].Keys))
				{
					int slot = (int)table[level][destination];
					if (slot > 0 && slot != (int)MH.DPSSlot && slot != (int)MH.HostSlot && GetSlotComputerName((uint)slot) == null)
					{
						table[level][destination] = iSlotNumber;
						changed = true;
					}
				}
			}
			if (changed)
				SaveSetUpConfigInfo(table);
			return changed;
		}

		#endregion

		#region Routing tables

		/// <summary>The slots fulfilling each destination at each service level now.</summary>
		public Hashtable[] GetCurrentRoutingTable()
		{
			if (_routingTable == null)
				_routingTable = ReadRoutingTable();
			return _routingTable;
		}

		/// <summary>Forgets the routing table read so far.</summary>
		public void Reload()
		{
			_routingTable = null;
			_slotTables.Clear();
		}

		/// <summary>The routing table setup will save (SaveSetUpConfigInfo without one).</summary>
		public void SetRoutingTable(Hashtable[] table)
		{
			_routingTable = table;
		}

		/// <summary>Routes every destination to the first of the slots, the others staying where they are.</summary>
		public Hashtable[] GetDefaultRoutingTable(int[] slots)
		{
			Hashtable[] current = GetCurrentRoutingTable();
			Hashtable[] table = NewTable();
			int slot = slots != null && slots.Length > 0 ? slots[0] : iSlotNumber;
			for (int level = 0; level < current.Length; level++)
			{
				foreach (DictionaryEntry entry in current[level])
					table[level][entry.Key] = slot;
			}
			return table;
		}

		public Hashtable[] GetPotentialRoutingTable(int[] slots)
		{
			return GetPotentialRoutingTable(slots, false);
		}

		/// <summary>
		/// The destinations that these slots could fulfil: each level maps a destination to the first slot that has
		/// it enabled (onlyEnabled: only where a slot has it enabled; else every destination, to its current slot).
		/// </summary>
		public Hashtable[] GetPotentialRoutingTable(int[] slots, bool onlyEnabled)
		{
			Hashtable[] current = GetCurrentRoutingTable();
			Hashtable[] table = NewTable();
			for (int level = 0; level < current.Length; level++)
			{
				foreach (DictionaryEntry entry in current[level])
				{
					string destination = (string)entry.Key;
					bool routed = false;
					if (slots != null)
					{
						foreach (int slot in slots)
						{
							if (DestinationMgr.Mgr.GetDestinationEnabledForSlot(slot, destination))
							{
								table[level][destination] = slot;
								routed = true;
								break;
							}
						}
					}
					if (!routed && !onlyEnabled)
						table[level][destination] = entry.Value;
				}
			}
			return table;
		}

		/// <summary>Saves the routing table set with SetRoutingTable (or read) into the FulfilledLocation table.</summary>
		public void SaveSetUpConfigInfo()
		{
			SaveSetUpConfigInfo(GetCurrentRoutingTable());
		}

		/// <summary>Saves that routing table into the FulfilledLocation table; null keeps the current one.</summary>
		public void SaveSetUpConfigInfo(Hashtable[] table)
		{
			if (table == null)
				table = GetCurrentRoutingTable();
			for (int level = 0; level < table.Length; level++)
			{
				if (table[level] == null)
					continue;
				foreach (DictionaryEntry entry in table[level])
				{
					if (!DestinationMgr.Mgr.SetFulfilledLocation((string)entry.Key, level, Convert.ToInt32(entry.Value)))
						Logger.LogErr("Could not route {0} (service level {1}) to slot {2}", entry.Key, level, entry.Value);
				}
			}
			_routingTable = table;
		}

		private Hashtable[] ReadRoutingTable()
		{
			Hashtable[] table = NewTable();
			StringCollection destinations;
			if (!DestinationMgr.Mgr.DestinationEnabled(out destinations) || destinations == null)
				return table;
			foreach (string destination in destinations)
			{
				for (int level = 0; level < ServiceLevelCount; level++)
				{
					int slot = DestinationMgr.Mgr.GetFulfilledLocation(destination, level);
					if (slot >= 0)
						table[level][destination] = slot;
				}
			}
			return table;
		}

		private static Hashtable[] NewTable()
		{
			Hashtable[] table = new Hashtable[ServiceLevelCount];
			for (int i = 0; i < table.Length; i++)
				table[i] = new Hashtable();
			return table;
		}

		#endregion

		#region Print release

		/// <summary>"Print Claim Ticket", "Print Claim Ticket On Receipt" or "Do Not Print Claim Ticket".</summary>
		public string PrintClaimTicket
		{
			get { return Cfg.GetString(ValuesKey, "PrintClaimTicket", "Do Not Print Claim Ticket"); }
			set { Cfg.SetString(ValuesKey, "PrintClaimTicket", value); }
		}

		/// <summary>Where the order's printer is ("Underneath" the kiosk, ...).</summary>
		public string PrinterLocation
		{
			get { return Cfg.GetString(ValuesKey, "PrinterLocation", "Underneath"); }
			set { Cfg.SetString(ValuesKey, "PrinterLocation", value); }
		}

		public bool BarCodeScannerInUse
		{
			get { return Cfg.GetBool(ValuesKey, "BarCodeScannerInUse", false); }
			set { Cfg.SetBool(ValuesKey, "BarCodeScannerInUse", value); }
		}

		public bool ApexBarCodeScannerInUse
		{
			get { return Cfg.GetBool(ValuesKey, "ApexBarCodeScannerInUse", false); }
			set { Cfg.SetBool(ValuesKey, "ApexBarCodeScannerInUse", value); }
		}

		public bool TraySensorsInUse
		{
			get { return Cfg.GetBool(ValuesKey, "TraySensorsInUse", false); }
			set { Cfg.SetBool(ValuesKey, "TraySensorsInUse", value); }
		}

		public bool StatusDisplayInUse
		{
			get { return Cfg.GetBool(ValuesKey, "StatusDisplayInUse", false); }
			set { Cfg.SetBool(ValuesKey, "StatusDisplayInUse", value); }
		}

		/// <summary>Whether a satellite scans with its own scanner rather than the host's.</summary>
		public bool GetUseLocalScanner()
		{
			return Cfg.GetBool(ValuesKey, "UseLocalScanner", false);
		}

		public bool GetUseLocalRapidScanner()
		{
			return Cfg.GetBool(ValuesKey, "UseLocalRapidScanner", false);
		}

		/// <summary>The text key told the customer when the order is complete.</summary>
		public string getCompletionTextTagValue()
		{
			return Cfg.GetString(ValuesKey, "CompletionText", DefaultCompletionText);
		}

		public void setCompletionTextTagValue(string tag)
		{
			Cfg.SetString(ValuesKey, "CompletionText", tag);
		}

		/// <summary>The number of completion texts setup offers (MultiHeadSettingsPrivate\CompletionText values).</summary>
		public int GetCompletionTextCounts()
		{
			return CompletionTexts().Count;
		}

		/// <summary>The index of the chosen completion text among those offered (0 if it is none of them).</summary>
		public int GetOrgCompletionTextIndex()
		{
			int index = CompletionTexts().IndexOf(getCompletionTextTagValue());
			return index < 0 ? 0 : index;
		}

		public string GetCompletionText(int index)
		{
			List<string> texts = CompletionTexts();
			return index >= 0 && index < texts.Count ? texts[index] : null;
		}

		private List<string> CompletionTexts()
		{
			List<string> texts = new List<string>();
			string[] names = Cfg.GetValueNames(CompletionTextKey);
			Array.Sort(names, StringComparer.Ordinal);
			foreach (string name in names)
				texts.Add(Cfg.GetString(CompletionTextKey, name, ""));
			if (texts.Count == 0)
				texts.Add(DefaultCompletionText);
			return texts;
		}

		#endregion
	}
}
