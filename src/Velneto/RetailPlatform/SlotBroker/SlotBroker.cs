using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Net;
using System.Text;
using System.IO;
using System.Data;
using System.Net.Sockets;
using System.Xml;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using System.Threading;
using System.Net.NetworkInformation;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.SlotBroker
{
	/// <summary>
	/// Summary description for SlotBroker.
	/// </summary>
	public static class SlotBrokerHelper
	{
		private const string	SLOT_SETTINGS_COLLECTION = "SlotSettingsCollection";
		private const string	TABLE_SLOT_SETTINGS = "SlotSettings";
		private const string	FIELDNAME_SLOT = "Slot";
		private const string	FIELDNAME_SLOT_SETTINGS_ID = "SlotSettingsId";
		private const string	FIELDNAME_GROUPCODE = "GroupCode";
		private const string	FIELDNAME_DATASOURCE = "DataSource";
		private const string	FIELDNAME_CONNECTSTRING = "ConnectString";

		private const string	DATASET_SLOT_SETTINGS = "SlotSettingsDataSet";
		//
		// Cache the following information from the config file
		//
		private static LoggingHelper		_logger;
		private static IBOFactory			_boFactory = null;
		private static ISlotSettingsCollection _boSlotSettings;
		private static int					_slotAPEX = 14;
		private static int					_slotHost = 15;
		private static string				_connectString;
		private static readonly object		_myLock = new object(); // use this object to synchronize calls to here
		//
		// These are stored in memory.  Currently, a group master computer, 
		// including the local computer, must be referenced through SlotBrokerServer.
		//
		private static HybridDictionary		_groups = new HybridDictionary(true);
		//
		// Ping configuration data
		//
		private static byte[]				_pingMsg; // fill in within GetPingBuffer the first time
		private static int					_pingTimeoutInMsecs = 0;
		private static readonly object		_pingLock = new object();
		private static IPStatus				_lastPingStatus = IPStatus.Unknown;
		//
		// Alarm helper data
		//
		private static IAlarmHelper2	_alarmHelper;
		private static readonly object	_alarmLock = new object();
		//
		// This class is a placeholder for storing data on group master computers controlled by this SlotBroker
		//
		private class MasterInfo
		{
			public string		ComputerName;
			public int			SlotNumber;

			public MasterInfo(string computerName, int slot)
			{
				ComputerName = computerName;
				SlotNumber = slot;
			}
		}
		//
		// This enum is used to indicate whether two computer are pointing to the same machine
		//
		public enum ComputerComparison
		{
			NamesMatch = 0,
			IPAddressesMatch,
			NoMatch
		}

		/// <summary>
		/// Static constructor
		/// </summary>
		static SlotBrokerHelper()
		{
			lock(_myLock)
			{
				_logger = new LoggingHelper("SlotBroker");
				//
				// The ConfigUtil's ConfigMgr uses a delegate type in a delegate initiated by the 
				// Config file to check whether its setting are valid before it updates them.
				// Since AlarmHelper calls into ConfigUtil's ConfigMgr 
				//       (1) only to read config settings (it does not update them), and 
				//       (2) the only place a settings value could be invalid currently
				// is through a typo in the settings field (e.g., SD spelled incorrectly)
				// and (3) ConfigUtil is backward compatible with AlarmHelper (i.e. we ignore
				// ConfigUtil erros when it is not initialized), we will not worry about 
				// invalid settings at this chain of events.  
				// Some diagnostics are already present to validate the settings.  In the 
				// future we could add more.
				//
				// Since this is a static constructor, we will be called before the Config file 
				// is first used.  First call.
				//
				UpdateCachedConfigData();
				//
				// Obtain the main required BusinessObject that is global to this class
				//
				try 
				{
					_boSlotSettings = (ISlotSettingsCollection)BOFactory.GetBO(SLOT_SETTINGS_COLLECTION, true);
					if(!_boSlotSettings.IsGetAllRowsCollection)
					{
						_boSlotSettings.GetRows(true);
					}
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
				}
				//
				// Create an AlarmHelper object
				//
				try
				{
					_alarmHelper = new AlarmHelper.AlarmHelper();
					IAlarmHelperCB alarmCallback = null;
					_alarmHelper.Init("SlotBroker", "SlotBroker", "SlotBroker", alarmCallback);
				}
				catch(Exception e)
				{
					_logger.LogErr("Unable to create/init the alarm helper...exception {0}", e.Message);
					return;
				}
			}
		}
		//
		// This optimization reduces lookup time from a few seconds to a few msecs.
		//
		public static string GetMyComputerName()
		{
			lock(_myLock)
			{
				try 
				{
					return SystemNameHelper.Name;
				}
				catch (Exception e)
				{
					LoggingHelper logger = new LoggingHelper("SlotBroker");
					logger.LogErr("Exception {0}", e);
				}

				return "";
			}
		}

		public static void Refresh()
		{
			try 
			{
				_boSlotSettings = (ISlotSettingsCollection)BOFactory.GetBO(SLOT_SETTINGS_COLLECTION, true);
				if(!_boSlotSettings.IsGetAllRowsCollection)
				{
					_boSlotSettings.GetRows(true);
				}
			}
			catch(Exception e)
			{
				_logger.LogErr("Exception: {0}", e.Message);
			}
		}

		public static bool IsSlotAssigned(int slot)
		{
			lock(_myLock)
			{
				if(slot > 15 || slot < 1)
				{
					return false;
				}

				if(null == _boSlotSettings)
				{
					return false;
				}

				try
				{
					string expr = FIELDNAME_SLOT + "=" + slot.ToString();
					IRow [] rows = _boSlotSettings.FindRows(expr);
					if(0 == rows.Length)
					{
						return false;
					}
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}

				return true;
			}
		}

		public static string GetComputerName(int slot)
		{
			lock(_myLock)
			{
				if(slot > 15 || slot < 1)
				{
					_logger.LogErr("Invalid slot number ({0})", slot);
					return "";
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return "";
				}

				try
				{
					string expr = FIELDNAME_SLOT + "=" + slot.ToString();
					IRow [] rows = _boSlotSettings.FindRows(expr);
					if(0 == rows.Length)
					{
						_logger.LogDebug("Slot {0} has not been assigned", slot.ToString());
						return "";
					}
					else if(1 < rows.Length)
					{
						_logger.LogWarn("Slot {0} has been assigned multiple times", slot.ToString());
					}

					return (string)rows[0][FIELDNAME_DATASOURCE];
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return "";
				}
			}
		}
		/// <summary>
		/// Returns the official host machine name that this slot gets any services that it does not directly 
		/// provide.  If there is an APEX in the system there will be at most one APEX and any configuration of
		/// slots beneath it is valid.  If there is no APEX, then there will be at most one SmartStation and any 
		/// configuration of slots beneath it is valid.  Therefore, it is possible to have one and only one host 
		/// per possible system configuration.
		/// 
		/// In this method the SmartStation is the antithesis of the APEX.  I.e. all workstations including any
		/// SmartStation see APEX is their host unless APEX does not exist; then, so long as it exists the
		/// SmartStation will be the host.
		/// 
		/// The SmartStation name provided can be the local host name or another name in the slot table.
		/// It must be a fully qualified name (e.g. name.com).
		/// 
		/// If unable to find any host slot, this method returns "localhost".
		/// </summary>
		/// <returns>The official host machine name that this slot gets any services that it does not directly provide.</returns>
		public static string GetNet2RetailMachineName()
		{
			lock(_myLock)
			{
				string hostMachineName = GetComputerName(SlotAPEX);

				if(string.IsNullOrEmpty(hostMachineName))
				{
					hostMachineName = GetComputerName(SlotHost);
				}

				return (string.IsNullOrEmpty(hostMachineName)) ? "localhost" : hostMachineName;
			}
		}
		public static string GetMyIPAddress()
		{
			return GetIPAddress(GetMyComputerName());
		}

		public static string GetIPAddress(string computerName)
		{
			lock(_myLock)
			{
				LoggingHelper logger = new LoggingHelper("SlotBroker");
				if(null == computerName || computerName.Length == 0)
				{
					logger.LogErr("Invalid computer name");
					return "";
				}

				try
				{
					IPHostEntry ipHostEntry = Dns.GetHostEntry(computerName);
					if(null == ipHostEntry || null == ipHostEntry.AddressList || ipHostEntry.AddressList.Length == 0)
					{
						logger.LogErr("No IPAddress found for computer {0}", computerName);
						return "";
					}

					IPAddress ipAddress = ipHostEntry.AddressList[0];
					if(null == ipAddress || ipAddress.ToString().Length == 0)
					{
						logger.LogErr("No IPAddress found for computer {0}", computerName);
						return "";
					}

					return ipAddress.ToString();
				}
				catch (Exception e)
				{
					logger.LogErr("Exception: {0}", e.Message);
					return "";
				}
			}
		}

		public static bool Ping(string computerName)
		{
			lock(_pingLock)
			{
				try
				{
					if(null == computerName || computerName.Length == 0)
					{
						_logger.LogWarn("SlotBrokerHelper.Ping called when computerName is null or empty");
						return false;
					}
					if(String.Compare(computerName, "LocalHost", true) == 0)
					{
						_logger.LogDebug("SlotBrokerHelper.Ping called when LocalHost");
						return true;
					}
					PingOptions pingOptions = new PingOptions();
					pingOptions.DontFragment = true;

					// Create the pingMsg the first time or if it could not be created
					if(null == _pingMsg)
					{
						string msg = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
						_pingMsg = Encoding.ASCII.GetBytes(msg);
					}
					// Fetch the PingTimeoutInMsecs the first time or if it previously had been undefined
					if(0 >= _pingTimeoutInMsecs)
					{
						_pingTimeoutInMsecs = Velneto.RetailPlatform.Config.Cfg.GetInt(@"\SlotBrokerSettings", "PingTimeoutInMsecs", 5000);
					}
					// If the PingTimeoutInMsecs is still not set, need to set it with the absolute default
					if(0 >= _pingTimeoutInMsecs)
					{
						_pingTimeoutInMsecs = 5000;
					}

					for(int retryCount = 0; retryCount < 2; ++retryCount)
					{
						try {
							Ping ping = new Ping();
							PingReply pingReply = ping.Send(computerName, _pingTimeoutInMsecs, _pingMsg, pingOptions);
							if(pingReply.Status == IPStatus.Success)
							{
								if(pingReply.Status != _lastPingStatus)
								{
									_logger.LogInfo("Ping of \"{0}\" succeeded.", computerName);
								}
								_lastPingStatus = pingReply.Status;
								return true;
							}
							else
							{
								_lastPingStatus = pingReply.Status;
								_logger.LogWarn("Ping of \"{0}\" failed (status = {1})", computerName, pingReply.Status);
							}
						}
						catch(Exception e)
						{
							_logger.LogWarn("Exception caught when sending a ping to \"{0}\": {1}", computerName, e.ToString());
						}
						// Only retry first time through loop - never retry for more than a second try
						if(retryCount < 1)
						{
							_logger.LogDebug("Waiting {0} msec to retry a ping to \"{1}\"", _pingTimeoutInMsecs, computerName);
							Thread.Sleep(_pingTimeoutInMsecs);
							_logger.LogInfo("Retrying a ping to \"{0}\"", computerName);
						}
					}
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception caught in SlotBrokerClient.Ping: {0}", e.ToString());
					// default to the settings for NO_PING defined in C++
					// to avoid blocking occurring when this is not who
					// we are trying to ping.
					return true;
				}
				return false;
			}
		}

		public static int SlotAPEX
		{
			get
			{
				return _slotAPEX;
			}
		}

		public static int SlotHost
		{
			get
			{
				return _slotHost;
			}
		}

		public static int MyBOSlot
		{
			get
			{
				return (int)BOFactory.SlotNumber;
			}
			set
			{
				BOFactory.SlotNumber = (uint)value;
			}
		}

		public static int GetMySlot()
		{
			return GetSlot(GetMyComputerName());
		}

		public static int GetSlot(string computerName)
		{
			lock(_myLock)
			{
				if(null == computerName || computerName.Length == 0)
				{
					_logger.LogErr("Invalid computer name");
					return 0; // default to local
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return 0; // default to local
				}

				try
				{
					string expr = FIELDNAME_DATASOURCE + "='" + EscapeFilterValue(computerName) + "'";
					IRow [] rows = _boSlotSettings.FindRows(expr);
					if(0 == rows.Length)
					{
						_logger.LogDebug("No slots assigned to computer {0}", computerName);
						return 0; // default to local
					}
					else if(1 < rows.Length)
					{
						_logger.LogWarn("Multiple slots assigned to computer {0}", computerName);;
					}

					return (int)rows[0][FIELDNAME_SLOT];
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return 0; // default to local
				}
			}
		}

		public static string GetMyGroup()
		{
			string groupCode = GetGroup(GetMyComputerName());
			return groupCode;
		}

		public static string GetGroup(string computerName)
		{
			lock(_myLock)
			{
				if(null == computerName || computerName.Length == 0)
				{
					_logger.LogErr("Invalid computer name");
					return "";
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return "";
				}

				try
				{
					string expr = FIELDNAME_DATASOURCE + "='" + EscapeFilterValue(computerName) + "'";
					IRow [] rows = _boSlotSettings.FindRows(expr);
					if(0 == rows.Length)
					{
						_logger.LogDebug("No slots assigned to computer {0}", computerName);
						expr = FIELDNAME_SLOT + "=0";
						rows = _boSlotSettings.FindRows(expr);
						if(0 == rows.Length)
						{
							return "";
						}
					}
					else if(1 < rows.Length)
					{
						_logger.LogWarn("Multiple slots assigned to computer {0}", computerName);
					}

					return (string)rows[0][FIELDNAME_GROUPCODE];
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return "";
				}
			}
		}

		public static bool SetSlot(int slot, string computerName, string group)
		{
			lock(_myLock)
			{
				if(slot > 15 || slot < 1)
				{
					_logger.LogErr("Invalid slot number");
					return false;
				}

				if(null == computerName || computerName.Length == 0)
				{
					_logger.LogErr("Invalid computer name");
					return false;
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return false;
				}

				try
				{
					string expr = "(" + FIELDNAME_SLOT + "=" + slot.ToString() +
						") OR (" + FIELDNAME_DATASOURCE + "='" + EscapeFilterValue(computerName) +
						"')";
					IRow [] rows = _boSlotSettings.FindRows(expr);
					if(0 != rows.Length)
					{
						_logger.LogErr("This slot {0} and/or computer {1} have already been assigned", slot.ToString(), computerName);
						return false;
					}

					_boSlotSettings.AddRow(slot, group, computerName, _connectString);
					_logger.LogInfo("SlotBrokerHelper.SetSlot({0}, \"{1}\",\"{2}\")", slot, computerName, group);
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		public static bool ReplaceSlot(int slot, string computerName, string group)
		{
			lock(_myLock)
			{
				if(slot > 15 || slot < 1)
				{
					_logger.LogErr("Invalid slot number");
					return false;
				}

				if(null == computerName || computerName.Length == 0)
				{
					_logger.LogErr("Invalid computer name");
					return false;
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return false;
				}

				try
				{
					string expr = FIELDNAME_SLOT + "=" + slot.ToString();
					IRow [] rows = _boSlotSettings.FindRows(expr);
					if(0 == rows.Length)
					{
						return SetSlot(slot, computerName, group);
					}
					if(1 != rows.Length)
					{
						_logger.LogErr("Too many entries in SlotSettings for slot {0}", slot);
						for(int cnt = 1; cnt < rows.Length; ++cnt)
						{
							_boSlotSettings.DeleteRow(rows[cnt]);
						}
					}
					rows[0][FIELDNAME_GROUPCODE] = group;
					rows[0][FIELDNAME_DATASOURCE] = computerName;
					rows[0][FIELDNAME_CONNECTSTRING] = _connectString;
					rows[0].Update();
					_logger.LogInfo("SlotBrokerHelper.ReplaceSlot({0}, \"{1}\",\"{2}\")", slot, computerName, group);
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception in ReplaceSlot({0},\"{1}\",\"{2}\"): {3}", slot, computerName, group, e.Message);
					return false;
				}
			}
		}
		/// <summary>
		/// Set a set a new computer, and group in an XML SlotSettings table for the specified slot
		/// </summary>
		/// <param name="xmlSlotTableIn">In - Slot Table of the form which is one row with slot number and computer name: <SlotSettingsDataSet><SlotSettings><Slot>15</Slot><GroupCode>DEFAULT</GroupCode><DataSource>COMPUTER01</DataSource></SlotSettings></SlotSettingsDataSet></param>
		/// <param name="slot">In - slot number to find in slot table</param>
		/// <param name="computerName">In - name of computer if any</param>
		/// <param name="group">In - group to set for this slot</param>
		/// <param name="xmlSlotTableOut">Out - The resulting slot table</param>
		/// <returns>
		/// true if the set is successful;
		/// false otherwise.
		/// </returns>
		public static bool SetSlotToTable(string xmlSlotTableIn, int slot, string computerName, string group, out string xmlSlotTableOut)
		{
			lock(_myLock)
			{
				xmlSlotTableOut = "";

				int[] slots;
				string[] computerNames, groups;
				GetSlotTableData(xmlSlotTableIn, out slots, out computerNames, out groups);
				List<int>    slotList = new List<int>();
				List<string> computerList = new List<string>();
				List<string> groupList = new List<string>();
				bool found = false;

				int existingSlot = 0;
				string existingComputerName = "";
				string existingGroup = "";

				for(int i = 0; null != slots && i < slots.Length; ++i)
				{
					existingSlot = slots[i];
					existingComputerName = computerNames[i];
					existingGroup = groups[i];
					if(slot == existingSlot || computerName.ToLower() == existingComputerName.ToLower())
					{
						found = true;
						break;
					}
					else
					{
						slotList.Add(existingSlot);
						computerList.Add(existingComputerName);
						groupList.Add(existingGroup);
					}
					
				}
				if(found)
				{
					_logger.LogWarn("Slot {0} already exists in the table with computer named {1}...unable to set computer {2}", slot, existingComputerName, computerName);
					return false;
				}
				slotList.Add(slot);
				computerList.Add(computerName);
				groupList.Add(group);

				int[] slotsNew = new int[slotList.Count];
				string[] computerNamesNew = new string[computerList.Count];
				string[] groupsNew = new string[groupList.Count];
				for(int i = 0; i < slotList.Count; ++i)
				{
					slotsNew[i] = slotList[i];
					computerNamesNew[i] = computerList[i];
					groupsNew[i] = groupList[i];
				}
				return SetSlotTableData(slotsNew, computerNamesNew, groupsNew, out xmlSlotTableOut);
			}
		}

		public static bool RemoveSlot(int slot)
		{
			lock(_myLock)
			{
				if(slot > 15 || slot < 1)
				{
					_logger.LogErr("Invalid slot number");
					return false;
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return false;
				}

				try
				{
					string expr = "(" + FIELDNAME_SLOT + "=" + slot.ToString() + ")";
					IRow [] rows = _boSlotSettings.FindRows(expr);
					foreach(IRow row in rows)
					{
						_boSlotSettings.DeleteRow(row);
					}
					_logger.LogInfo("SlotBrokerHelper.RemoveSlot({0})", slot);
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		public static bool RemoveSlot(string computerName)
		{
			lock(_myLock)
			{
				if(null == computerName || computerName.Length == 0)
				{
					_logger.LogErr("Invalid computer name");
					return false;
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return false;
				}

				try
				{
					string expr = "(" + FIELDNAME_DATASOURCE + "='" + EscapeFilterValue(computerName) + "')";
					IRow [] rows = _boSlotSettings.FindRows(expr);
					foreach(IRow row in rows)
					{
						_boSlotSettings.DeleteRow(row);
					}
					_logger.LogInfo("SlotBrokerHelper.RemoveSlot(\"{0}\")", computerName);
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		public static bool RemoveSlots(string group)
		{
			lock(_myLock)
			{
				if(null == group || group.Length == 0)
				{
					_logger.LogErr("Invalid group");
					return false;
				}

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return false;
				}

				try
				{
					string expr = "(" + FIELDNAME_GROUPCODE + "='" + EscapeFilterValue(group) + "')";
					IRow [] rows = _boSlotSettings.FindRows(expr);
					foreach(IRow row in rows)
					{
						_boSlotSettings.DeleteRow(row);
					}
					_logger.LogInfo("SlotBrokerHelper.RemoveSlots(\"{0}\")", group);
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}
		/// <summary>
		/// Remove a slot from a provided XML slot table
		/// </summary>
		/// <param name="xmlSlotTableIn">In - Slot Table of the form which is one row with slot number and computer name: <SlotSettingsDataSet><SlotSettings><Slot>15</Slot><GroupCode>DEFAULT</GroupCode><DataSource>COMPUTER01</DataSource></SlotSettings></SlotSettingsDataSet></param>
		/// <param name="computerNameToRemove">In - name of computer if any</param>
		/// <param name="slotToRemove">In - slot number to find in slot table</param>
		/// <param name="xmlSlotTableOut">Out - The resulting slot table</param>
		/// <returns></returns>
		public static bool RemoveSlotFromTable(string xmlSlotTableIn, string computerNameToRemove, int slotToRemove, out string xmlSlotTableOut)
		{
			lock(_myLock)
			{
				xmlSlotTableOut = "";

				if(0 == xmlSlotTableIn.Length)
				{
					// Nothing to change
					return true;
				}

				int[] slots;
				string[] computerNames, groups;
				bool found = GetSlotTableData(xmlSlotTableIn, out slots, out computerNames, out groups);
				if(!found)
				{
					return false;
				}

				if(null == slots || 0 == slots.Length)
				{
					_logger.LogWarn("Unable to remove computer {0}...no slots found in the table", computerNameToRemove);
					return false;
				}

				List<int>    slotList = new List<int>();
				List<string> computerList = new List<string>();
				List<string> groupList = new List<string>();

				for(int i = 0; i < slots.Length; ++i)
				{
					bool isMatch = false;
					if(0 == computerNameToRemove.Length) // If no name is provided, use acutal slot number
					{
						isMatch = (slotToRemove == slots[i]);
					}
					else
					{
						isMatch = IsSameComputer(computerNameToRemove, computerNames[i]);
					}
					if(!isMatch)
					{
						slotList.Add(slots[i]);
						computerList.Add(computerNames[i]);
						groupList.Add(groups[i]);
					}
				}

				if(slotList.Count == slots.Length)
				{
					_logger.LogInfo("Unable to remove computer {0}...it was not found in the table", computerNameToRemove);
					xmlSlotTableOut = xmlSlotTableIn;
					return true;
				}
				else if(slotList.Count == 0)
				{
					_logger.LogInfo("All slots have been removed from the table", computerNameToRemove);
					return true;
				}

				int [] slotsNew = new int[slotList.Count];
				string [] computerNamesNew = new string[computerList.Count];
				string [] groupsNew = new string[groupList.Count];
				for(int i = 0; i < slotList.Count; ++i)
				{
					slotsNew[i] = slotList[i];
					computerNamesNew[i] = computerList[i];
					groupsNew[i] = groupList[i];
				}
				return SetSlotTableData(slotsNew, computerNamesNew, groupsNew, out xmlSlotTableOut);
			}
		}

		public static bool GetSlotTable(out int[] slots, out string[] computerNames, out string[] groups)
		{
			lock(_myLock)
			{
				slots = null;
				computerNames = null;
				groups = null;

				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return false;
				}

				try
				{
					IRow[] rows = _boSlotSettings.FindRows();
					int num = rows.Length;
					if(0 == num)
					{
						_logger.LogInfo("Empty slot table");
						return false;
					}

					slots = new int[num];
					computerNames = new string[num];
					groups = new string[num];
					for(int i = 0; i < num; ++i)
					{
						slots[i] = (int)rows[i][FIELDNAME_SLOT];
						computerNames[i] = (string)rows[i][FIELDNAME_DATASOURCE];
						groups[i] = (string)rows[i][FIELDNAME_GROUPCODE];
					}
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		public static string GetSlotTable()
		{
			lock(_myLock)
			{
				if(null == _boSlotSettings)
				{
					_logger.LogErr("No slot entries, including local, were found");
					return "";
				}

				try
				{
					BusinessObj bo = (BusinessObj)(_boSlotSettings);
					DataTable table = bo.Table;
					DataTable copyTable = table.Copy();
					DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
					dataSet.Tables.Add(copyTable);
					string xml = dataSet.GetXml(); // GetXML() returns a string, not a stream
					dataSet.Dispose();
					return xml;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return "";
				}
			}
		}

		public static bool GetSlotTableData(string xmlSlotTable, out int[] slots, out string[] computerNames, out string[] groups)
		{
			lock(_myLock)
			{
				computerNames = null;
				groups = null;
				slots = null;
			
				try
				{

					StringReader reader = new StringReader(xmlSlotTable);
					DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
					dataSet.ReadXml(CreateXmlReader(reader));
					if(!dataSet.Tables.Contains(TABLE_SLOT_SETTINGS))
					{
						_logger.LogErr("XML slot data set does not contain expected SlotSettings table");
						return false;
					}

					DataTable slotTable = dataSet.Tables[TABLE_SLOT_SETTINGS];
					int num = slotTable.Rows.Count;
					if(0 == num)
					{
						_logger.LogErr("XML slot data set does not contain any data");
						return false;
					}

					computerNames = new string[num];
					groups = new string[num];
					slots = new int[num];
					for(int i = 0; i < num; ++i)
					{
						DataRow row = slotTable.Rows[i];
						foreach(DataColumn column in slotTable.Columns)
						{
							string columnName = column.ColumnName;
							object obj = row[column];
							if(FIELDNAME_DATASOURCE == columnName)
							{
								computerNames[i] = (string)obj;
							}
							else if(FIELDNAME_GROUPCODE == columnName)
							{
								groups[i] = (string)obj;
							}
							else if(FIELDNAME_SLOT == columnName)
							{
								slots[i] = Convert.ToInt32((string)obj);
							}
						}
					}
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}
		/// <summary>
		/// Returns the slot and computer name of the Slot which is the center of the
		/// slot user interface, no matter if the computer is the element manager server machine,
		/// or the EM server is running remotely on one of the other slots.
		/// </summary>
		/// <param name="xmlSlotTable">XMLSlotTable with these slots represented</param>
		/// <param name="computerName">out value with the slot SlotAPEX name</param>
		/// <param name="slot">out value with the SlotAPEX slot number (SlotHost unless there is an APEX)</param>
		/// <returns></returns>
		public static void GetSlotTableMaster(string xmlSlotTable, out string computerName, out int slot)
		{
			lock(_myLock)
			{
				slot = 0;
				computerName = "";

				int[] slots;
				string[] computerNames, groups;
				bool retVal = GetSlotTableData(xmlSlotTable, out slots, out computerNames, out groups);
				if(!retVal)
				{
					return;
				}

				if(0 == slots.Length)
				{
					return;
				}

				for(int i = 0; i < slots.Length; ++i)
				{
					if(_slotAPEX == slots[i])
					{
						slot = slots[i];
						computerName = computerNames[i];
						return;
					}
				}

				for(int i = 0; i < slots.Length; ++i)
				{
					if(_slotHost == slots[i])
					{
						slot = slots[i];
						computerName = computerNames[i];
						return;
					}
				}
			}
		}

		public static bool GetSlotTableData(string xmlSlotTableIn, string computerNameToFind, int slotToFind, out string computerName, out int slot, out string group)
		{
			lock(_myLock)
			{
				slot = 0;
				computerName = "";
				group = "";

				int[] slots;
				string[] computerNames, groups;
				bool found = GetSlotTableData(xmlSlotTableIn, out slots, out computerNames, out groups);
				if(!found)
				{
					return false;
				}

				if(null == slots || 0 == slots.Length)
				{
					_logger.LogWarn("No slots found in the table");
					return false;
				}

				for(int i = 0; i < slots.Length; ++i)
				{
					bool isMatch = false;
					if(0 == computerNameToFind.Length) // If no name is provided, use acutal slot number
					{
						isMatch = (slotToFind == slots[i]);
					}
					else
					{
						isMatch = (0 == String.Compare(computerNameToFind, computerNames[i], true));
					}
					if(isMatch)
					{
						slot = slots[i];
						computerName = computerNames[i];
						group = groups[i];
						return true;
					}
				}

				return false;
			}
		}

		public static bool SetSlotTableData(int[] slots, string[] computerNames, string[] groups, out string xmlSlotTable)
		{
			lock(_myLock)
			{
				xmlSlotTable = "";

				if(null == slots || null == computerNames || null == groups)
				{
					_logger.LogErr("Null slot data");
					return false;
				}

				if(0 == slots.Length || slots.Length != computerNames.Length || slots.Length != groups.Length)
				{
					_logger.LogErr("input parameter array sizes are incorrect");
					return false;
				}
			
				try
				{
					DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
					DataTable dataTable = dataSet.Tables.Add(TABLE_SLOT_SETTINGS);
					dataTable.Columns.Add(FIELDNAME_SLOT, Type.GetType("System.Int32"));
					dataTable.Columns.Add(FIELDNAME_DATASOURCE, Type.GetType("System.String"));
					dataTable.Columns.Add(FIELDNAME_GROUPCODE, Type.GetType("System.String"));

					for(int i = 0; i < slots.Length; ++i)
					{
						dataTable.Rows.Add(new object[]{slots[i], computerNames[i], groups[i]});
					}
					xmlSlotTable = dataSet.GetXml();
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Erase all entries in the SlotTables (SlotSettings) and replace with what is provided in xmlSlotTable.
		/// </summary>
		/// <param name="xmlSlotTable">SlotTable in XML format</param>
		public static bool SetSlotTable(string xmlSlotTable, bool append)
		{

			lock(_myLock)
			{
				try
				{
					if(!append) // In the default version, replace the corresponding rows in the database
					{
						int [] newSlots;
						string[] newComputerNames;
						string[] newGroups;
						
						bool validTable = GetSlotTableData(xmlSlotTable, out newSlots, out newComputerNames, out newGroups);
						if(!validTable || null == newSlots || newSlots.Length == 0) // In the first case which bump to an unacceptable table, 
						{                                                           // delete all SlotSettings rows before continuing
							// Empty table to remove all slot settings
							_boSlotSettings.DeleteRows();
							_logger.LogWarn("SlotBrokerHelper.SetSlotTable(\"{0}\", {1}) has deleted all rows in the SlotSettings table", xmlSlotTable, append);
							return true;
						}
						string computerName = GetMyComputerName();
						// Check for existing entries to replace
						IRow [] rows = _boSlotSettings.GetRows(true); // Need newest slot settings
						foreach(IRow row in rows)
						{
							int    oldSlot = GetSlotFromRow(row);
							string oldDataSource = GetDataSourceFromRow(row);
							string oldGroup = GetGroupFromRow(row);
							int i;
							for(i = 0; i < newSlots.Length; ++i)
							{
								if(newSlots[i] >= 0 && oldSlot == newSlots[i])
								{
									_logger.LogInfo(
										"SlotBrokerHelper.SetSlotTable(\"{0}\", {1}) is updating a row in the SlotSettings table (slot = {2} -> {3}) (data source = \"{4}\" -> \"{5}\") (group = \"{6}\" -> \"{7}\") (connection string = \"{8}\" -> \"{9}\")",
										xmlSlotTable,
										append,
										oldSlot,
										newSlots[i],
										oldDataSource,
										newComputerNames[i],
										oldGroup,
										newGroups[i],
										GetConnectionStringFromRow(row),
										_connectString);

									if(0 == String.Compare(oldDataSource, computerName, true) &&
										0 != String.Compare(newComputerNames[i], computerName, true))
									{
										_logger.LogWarn(
											"SlotBrokerHelper.SetSlotTable(\"{0}\", {1}) is overwriting the SlotSettings record for the local computer name (\"{2}\") with name \"{3}\"",
											xmlSlotTable, 
											append, 
											computerName, 
											newComputerNames[i]);
									}

									row[FIELDNAME_DATASOURCE] = newComputerNames[i];
									row[FIELDNAME_GROUPCODE] = newGroups[i];
									row[FIELDNAME_CONNECTSTRING] = _connectString;
									row.Update();
									newSlots[i] = -1; // Mark that this item has already been processed - only replace/update one instance
									break;
								}
							}
							if(i == newSlots.Length) 
							{
								if(0 == String.Compare(computerName, oldDataSource, true))
								{
									_logger.LogWarn(
										"SlotBrokerHelper.SetSlotTable(\"{0}\", {1}) is deleting the row corresponding to computer (slot = {2}) (data source = \"{3}\") (group = \"{4}\")",
										xmlSlotTable, 
										append, 
										oldSlot, 
										oldDataSource, 
										oldGroup);
								}
								_boSlotSettings.DeleteRow(row);
							}
						}
						// Now append anything that has not been matched/entered yet in the DB
						for(int i = 0; i < newSlots.Length; ++i)
						{
							if(newSlots[i] >= 0)
							{
								_boSlotSettings.AddRow(newSlots[i], newGroups[i], newComputerNames[i], _connectString);
								_logger.LogInfo(
									"SlotBrokerHelper.SetSlotTable(\"{0}\",{1}) added a row (slot = {2}) (data source = \"{3}\") (group = \"{4}\") (connection string = \"{5}\")",
									xmlSlotTable,
									append,
									newSlots[i],
									newComputerNames[i],
									newGroups[i],
									_connectString);
							}
						}
						return true;
					}
					else // In the append version, only appending to the database, no deleting or update
					{
						if(xmlSlotTable.Length == 0) // In no table is provided anything to do?
						{
							return true;
						}
						StringReader reader = new StringReader(xmlSlotTable);
						DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
						dataSet.ReadXml(CreateXmlReader(reader));
						if(!dataSet.Tables.Contains(TABLE_SLOT_SETTINGS)) // Wrong format for this table?
						{
							return true;
						}
						DataTable slotTable = dataSet.Tables[TABLE_SLOT_SETTINGS];
						foreach(DataRow row in slotTable.Rows)
						{
							// Add the entry in DB
							_boSlotSettings.AddRow(
								Convert.ToInt32(row[FIELDNAME_SLOT]), 
								Convert.ToString(row[FIELDNAME_GROUPCODE]), 
								Convert.ToString(row[FIELDNAME_DATASOURCE]), 
								_connectString);
						}
						_logger.LogInfo("SlotBrokerHelper.SetSlotTable(\"{0}\")", xmlSlotTable);
						return true;
					}
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		public static string GetSlotData(string computerName)
		{
			lock(_myLock)
			{
				try
				{
					int slot = GetSlot(computerName);
					string group = GetGroup(computerName);
					DataTable dataTable = new DataTable(TABLE_SLOT_SETTINGS);
					dataTable.Columns.Add(FIELDNAME_SLOT, Type.GetType("System.Int32"));
					dataTable.Columns.Add(FIELDNAME_DATASOURCE, Type.GetType("System.String"));
					dataTable.Columns.Add(FIELDNAME_GROUPCODE, Type.GetType("System.String"));
					DataRow row = dataTable.NewRow();
					row[FIELDNAME_DATASOURCE] = computerName;
					row[FIELDNAME_SLOT] = slot;
					row[FIELDNAME_GROUPCODE] = group;
					dataTable.Rows.Add(row);
					DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
					dataSet.Tables.Add(dataTable);
					string xml = dataSet.GetXml();
					dataSet.Dispose();
					return xml;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return "";
				}
			}
		}

		public static string GetSlotData(int slot, string computerName, string group)
		{
			lock(_myLock)
			{
				try
				{
					DataTable dataTable = new DataTable(TABLE_SLOT_SETTINGS);
					dataTable.Columns.Add(FIELDNAME_SLOT, Type.GetType("System.Int32"));
					dataTable.Columns.Add(FIELDNAME_DATASOURCE, Type.GetType("System.String"));
					dataTable.Columns.Add(FIELDNAME_GROUPCODE, Type.GetType("System.String"));
					DataRow row = dataTable.NewRow();
					row[FIELDNAME_DATASOURCE] = computerName;
					row[FIELDNAME_SLOT] = slot;
					row[FIELDNAME_GROUPCODE] = group;
					dataTable.Rows.Add(row);
					DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
					dataSet.Tables.Add(dataTable);
					string xml = dataSet.GetXml();
					dataSet.Dispose();
					return xml;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return "";
				}
			}
		}

		public static bool GetSlotData(string xmlSlotData, out int slot, out string computerName, out string group) 
		{
			lock(_myLock)
			{
				computerName = "";
				group = "";
				slot = 0;
				try
				{

					StringReader reader = new StringReader(xmlSlotData);
					DataSet dataSet = new DataSet(DATASET_SLOT_SETTINGS);
					dataSet.ReadXml(CreateXmlReader(reader));
					if(!dataSet.Tables.Contains(TABLE_SLOT_SETTINGS))
					{
						_logger.LogInfo("XML slot data set does not contain SlotSettings table");
						return false;
					}
					DataTable slotTable = dataSet.Tables[TABLE_SLOT_SETTINGS];
					int num = slotTable.Rows.Count;
					if(0 == num)
					{
						_logger.LogInfo("XML slot data set does not contain any SlotSettings data");
						return false;
					}
					DataRow row = slotTable.Rows[0]; // Only look at first row
					foreach(DataColumn column in slotTable.Columns)
					{
						string columnName = column.ColumnName;
						object obj = row[column];
						if(FIELDNAME_DATASOURCE == columnName)
						{
							computerName = (string)obj;
						}
						else if(FIELDNAME_GROUPCODE == columnName)
						{
							group = (string)obj;
						}
						else if(FIELDNAME_SLOT == columnName)
						{
							slot = Convert.ToInt32((string)obj);
						}
					}
					return true;
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return false;
				}
			}
		}

		public static bool IAmMaster
		{
			get
			{
				lock(_myLock)
				{
					string myName = GetMyComputerName();
					string masterName = Master;
					if(myName.ToUpper() == masterName.ToUpper())
					{
						return true;
					}
					return false;
				}
			}
		}
		/// <summary>
		/// This is the real host, either the APEX slot or the host slot when no APEX slot is assigned.
		/// </summary>
		/// <returns></returns>
		public static string Master
		{
			get
			{
				lock(_myLock)
				{
					string masterComputerName;
					masterComputerName = GetComputerName(_slotAPEX);
					if(masterComputerName.Length == 0)
					{
						masterComputerName =GetComputerName(_slotHost);
					}
					return masterComputerName;
				}
			}
		}

		public static bool EligibleMasterSlot(int slot)
		{
			lock(_myLock)
			{
				if(slot == _slotAPEX || slot == _slotHost)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public static bool MasterSlot(int slot)
		{
			lock(_myLock)
			{
				if(slot == _slotAPEX ||
					(slot == _slotHost && GetComputerName(_slotAPEX).Length == 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public static string[] Groups
		{
			get
			{
				lock(_groups.SyncRoot)
				{
					try
					{
						string[] retVal = new string[_groups.Count];
						int index = 0;
						foreach(DictionaryEntry de in _groups)
						{
							retVal[index++] = (string)de.Key;
						}
						return retVal;
					}
					catch(Exception e)
					{
						_logger.LogErr("Exception: {0}", e.Message);
						return null;
					}
				}
			}
		}

		public static void AddGroup(string group, string masterComputerName, int slot)
		{
			lock(_groups.SyncRoot)
			{
				if(null == group || group.Length == 0)
				{
					return;
				}

				if(null == masterComputerName || masterComputerName.Length == 0)
				{
					return;
				}
	
				bool changed;
				do 
				{
					changed = false;
					foreach(DictionaryEntry de in _groups)
					{
						MasterInfo masterInfo = (MasterInfo)de.Value;
						if(0 == String.Compare(masterInfo.ComputerName, masterComputerName, true))
						{
							changed = true;
							_groups.Remove(de.Key);
							break;
						}
					}
				} while(changed);

				_groups[group] = new MasterInfo(masterComputerName, slot);
				_logger.LogInfo("SlotBrokerHelper.AddGroup(\"{0}\", \"{1}\",{2})", group, masterComputerName, slot);
			}
		}

		public static void RemoveGroup(string group)
		{
			lock(_groups.SyncRoot)
			{
				if(null == group || group.Length == 0)
				{
					return;
				}

				try
				{
					_groups.Remove(group);
					_logger.LogInfo("SlotBrokerHelper.RemoveGroup(\"{0}\")", group);
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
				}
			}
		}

		public static void GetGroupMaster(string group, out string computerName, out int slot)
		{
			computerName = "";
			slot = -1;
			lock(_groups.SyncRoot)
			{
				try
				{
					if(_groups.Contains(group))
					{
						MasterInfo masterInfo = (MasterInfo)_groups[group];
						computerName = masterInfo.ComputerName;
						slot = masterInfo.SlotNumber;
						return;
					}
					else if(GetMyGroup().ToLower() == group.ToLower())
					{
						computerName = GetComputerName(_slotAPEX);
						if(computerName.Length > 0)
						{
							slot = _slotAPEX;
							return;
						}
						computerName = GetComputerName(_slotHost);
						if(computerName.Length > 0)
						{
							slot = _slotHost;
							return;
						}							
					}
				}
				catch(Exception e)
				{
					_logger.LogErr("Exception: {0}", e.Message);
					return;
				}
			}
		}

		public static bool IsSameComputer(string computerName1, string computerName2)
		{
			lock(_myLock)
			{
				if(null == computerName1 || null == computerName2)
				{
					return false;
				}
				if(0 == String.Compare(computerName1, computerName2, true))
				{
					return true;
				}
				string ipAddress1 = GetIPAddress(computerName1);
				string ipAddress2 = GetIPAddress(computerName2);
				if(null == ipAddress1 || null == ipAddress2)
				{
					return false;
				}
				if(ipAddress1.Length == 0 || ipAddress2.Length == 0)
				{
					return false;
				}
				if(0 == String.Compare(ipAddress1, ipAddress2, true))
				{
					return true;
				}
				return false;
			}
		}

		public static ComputerComparison FindComputerInMyTable(string computerName, out int slotInTable, out string computerNameInTable, out string groupInTable)
		{
			ComputerComparison retVal = ComputerComparison.NoMatch;
			computerNameInTable = "";
			groupInTable = "";
			slotInTable = 0;

			if(String.IsNullOrEmpty(computerName))
			{
				return retVal;
			}
			//
			// Retrieve the slot table
			//
			int [] slots;
			string[] computerNames, groups;

			SlotBrokerHelper.GetSlotTable(out slots, out computerNames, out groups);
			if(null == computerNames)
			{
				return retVal;
			}
			//
			// Iterate through the comptuers in the table
			//
			string computerNameToSearch = "";
			string groupToSearch = "";
			int slotToSearch = 0;

			for(int cnt = 0; cnt < computerNames.Length; ++cnt)
			{
				computerNameToSearch = computerNames[cnt];
				groupToSearch = groups[cnt];
				slotToSearch = slots[cnt];
				//
				// See if we found a match by name
				//
				if(0 == String.Compare(computerName, computerNameToSearch, true))
				{
					_logger.LogInfo("Found computer, {0}, by name in my slot table with slot {1}, group {2}", computerName, slotToSearch, groupToSearch);
					retVal = ComputerComparison.NamesMatch;
					break;
				}
				//
				// See if we found a match by IP address
				//
				else if(SlotBrokerHelper.IsSameComputer(computerName, computerNameToSearch))
				{
					_logger.LogInfo("Found computer, {0}, by IP address {1} in my slot table with slot {2}, group {3}, with a different name {4}", computerName, SlotBrokerHelper.GetIPAddress(computerName), slotToSearch, groupToSearch, computerNameToSearch);
					retVal = ComputerComparison.IPAddressesMatch;
					break;
				}
			}
			//
			// Return whatever data we found in the  computers in the table
			//
			if(retVal != ComputerComparison.NoMatch)
			{
				computerNameInTable = computerNameToSearch;
				groupInTable = groupToSearch;
				slotInTable = slotToSearch;
			}
			else
			{
				_logger.LogInfo("Did not find computer, {0}, in slot table by name or IPAddress.", computerName);
			}
			//
			// Inform the caller if any matches were found
			//
			return retVal;
		}
		//
		// Functions dealing with handling alarms raised when the same group and slot is provided
		// by two different computers
		//
		public static bool ShouldRaiseSlotConflictAlarm(string thisComputer, string slotConflictComputer1, string slotConflictComputer2)
		{
			lock(_alarmLock) // Not currently needed, but for safty sake...
			{
				// If we did not successfully create above, can't raise an alarm
				if(null == _alarmHelper)
				{
					return false;
				}

				// Only raise one alarm
				// Let's only raise this alarm from the two involved computers or another host - API, Stations, SS
				// so don't want EM Server on other machines to raise it
				string myName = (String.IsNullOrEmpty(thisComputer)) ? SlotBrokerHelper.GetMyComputerName() : thisComputer;
				int mySlot = SlotBrokerHelper.GetSlot(myName);
				if(0 != String.Compare(myName, slotConflictComputer1, true) &&
					0 != String.Compare(myName, slotConflictComputer2, true) &&
					SlotAPEX != mySlot)
				{
					return false;
				}

				return true;
			}
		}

		public static void RaiseSlotConflictAlarm(string slotConflictComputer1, 
										   string slotConflictComputer2, 
										   string slotConflictGroup, 
										   string slotConflictSlot)
		{
			lock(_alarmLock) // Not currently needed, but for safty sake...
			{
				// If we did not successfully create above, can't raise an alarm
				if(null == _alarmHelper)
				{
					return;
				}

				string[] argNames = new string[4];
				string[] argValues = new string[4];
				argNames[0] = "Computer1";
				argNames[1] = "Computer2";
				argNames[2] = "Slot";
				argNames[3] = "Group";
				argValues[0] = slotConflictComputer1;
				argValues[1] = slotConflictComputer2;
				argValues[2] = slotConflictSlot;
				argValues[3] = slotConflictGroup;

				_alarmHelper.RaiseAlarm(
					"25-6", 
					new string[] {"OK"}, 
					ALARMOBJECTSLib.tagAlarmClass.ALARM_CLASS_NETWORK, 
					argNames, 
					argValues);
			}
		}

		private static IBOFactory BOFactory
		{
			get
			{
				if(null == _boFactory)
				{
					_boFactory = new BOFactory();
				}
				return _boFactory;
			}
		}

		static int GetSlotFromRow(IRow settingsRow)
		{
			if(null == settingsRow)
			{
				return -1;
			}
			object field = settingsRow[FIELDNAME_SLOT];
			if(null != field && !Convert.IsDBNull(field))
			{
				return (int)field;
			}
			return -1;
		}

		static string GetDataSourceFromRow(IRow settingsRow)
		{
			if(null == settingsRow)
			{
				return "";
			}
			object field = settingsRow[FIELDNAME_DATASOURCE];
			if(null != field && !Convert.IsDBNull(field))
			{
				return (string)field;
			}
			return "";
		}

		static string GetGroupFromRow(IRow settingsRow)
		{
			if(null == settingsRow)
			{
				return "";
			}
			object field = settingsRow[FIELDNAME_GROUPCODE];
			if(null != field && !Convert.IsDBNull(field))
			{
				return (string)field;
			}
			return "";
		}

		static string GetConnectionStringFromRow(IRow settingsRow)
		{
			if(null == settingsRow)
			{
				return "";
			}
			object field = settingsRow[FIELDNAME_CONNECTSTRING];
			if(null != field && !Convert.IsDBNull(field))
			{
				return (string)field;
			}
			return "";
		}

		static string EscapeFilterValue(string value)
		{
			return (null == value) ? value : value.Replace("'", "''");
		}

		static XmlReader CreateXmlReader(TextReader reader)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			settings.IgnoreWhitespace = true;
			return XmlReader.Create(reader, settings);
		}

		private static void UpdateCachedConfigData()
		{
			_slotAPEX = Velneto.RetailPlatform.Config.Cfg.GetInt(@"\SlotBrokerSettings", "SlotAPEX");
			_slotHost = Velneto.RetailPlatform.Config.Cfg.GetInt(@"\SlotBrokerSettings", "SlotHost");
			_connectString = Velneto.RetailPlatform.Config.Cfg.GetString(@"\SlotBrokerSettings", FIELDNAME_CONNECTSTRING);
		}
	}//End SlotBroker Helper class
}
