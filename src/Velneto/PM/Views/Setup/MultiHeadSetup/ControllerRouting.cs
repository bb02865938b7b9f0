using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Controller class for FormSetupRouting - manages data as the user interacts with GUI
	/// </summary>
	public class ControllerRouting : SetupKioskFormController, FormSetupRouting.IController
	{
		private const string RoutingConfigSet = @"DestinationControl\Routing";
		private const string DeviceListKey = "DeviceList";
		private const string ServiceLevelListKey = "ServiceLevels";
		private const string TagKey = "Tag";
		private const string RPServiceLevelsKey = "RPServiceLevels";
		private const string AliasesTag = "Aliases";
		private LoggingHelper _logger;

		private string[] _levels;
		private string[] _destinations;
		private FormSetupRouting.DelegateInfo[][] _di;
		private Hashtable[] _possibleTable;
		private Hashtable[] _currentTable;
		private int[][] _rpsls;
		private bool _changesMade = false;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="navigator">the form navigation helper</param>
		public ControllerRouting(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("ControllerRouting");
		}

		/// <summary>
		/// Provides the correct format of a path into the Routing ConfigSet and combines it into one string
		/// </summary>
		/// <param name="slkey">the key to the desired service list</param>
		/// <param name="name">the key to the cfg string wanted</param>
		/// <returns>the combined path and tag.</returns>
		private string GetCfg(string slkey, string name)
		{
			return Cfg.GetString(RoutingConfigSet + "\\" + slkey, name);
		}

		/// <summary>
		/// This is called when the form is entered by the navigator, it retrieves devices and service levels from files and organizes the data
		/// into the structures used by the GUI
		/// </summary>
		public virtual void EnteringForm()
		{
			string sll = Cfg.GetString(RoutingConfigSet, ServiceLevelListKey);
			string[] sls = sll.Split(',');

			_destinations = GetRoutableDestinationsOrDevices();
			_levels = new string[sls.Length];
			_di = new FormSetupRouting.DelegateInfo[sls.Length][];
			_rpsls = new int[sls.Length][];

			//get the slots that are multihead applications
			ArrayList slots = new ArrayList();
			for (int i = 1; i <= MultiHeadSettingHelper.Instance.MaxSlotNumber; ++i)
			{
				string computer = MultiHeadSettingHelper.Instance.GetSlotComputerName((uint)i);
				if (computer != null && computer.Length > 0)
					slots.Add(i);
			}
			int[] aSlots = (int[])slots.ToArray(typeof(int));
			_possibleTable = MultiHeadSettingHelper.Instance.GetPotentialRoutingTable(aSlots);
			_currentTable = MultiHeadSettingHelper.Instance.GetCurrentRoutingTable();
			int ctLevels = 0;
			for (int s = 0; s < sls.Length; ++s)
			{
				string[] parts = GetCfg(sls[s], RPServiceLevelsKey).Split(',');
				int rpsl = int.Parse(parts[0]);

				ArrayList al = new ArrayList();
				Hashtable tbl = _possibleTable[rpsl];
				Hashtable current = _currentTable[rpsl];
				for (int d = 0; d < _destinations.Length; ++d)
				{
					if (tbl.ContainsKey(_destinations[d]))
					{
						FormSetupRouting.DelegateInfo di = new FormSetupRouting.DelegateInfo();
						di.Name = _destinations[d];
						di.ServiceLevelIndex = s;
						di.WillingSlots = (int[])tbl[di.Name];
						Array.Sort<int>(di.WillingSlots);
						di.Enabled = false;

						if (current.ContainsKey(_destinations[d]))
						{
							di.Enabled = true;
							di.Slot = (int)current[_destinations[d]];
						}

						al.Add(di);
					}
				}
				if (al.Count > 0)
				{
					_levels[ctLevels] = GetCfg(sls[s], TagKey);
					parts = GetCfg(sls[s], RPServiceLevelsKey).Split(',');
					int[] prls = new int [parts.Length];
					for (int p = 0; p < parts.Length; ++p)
						prls[p] = int.Parse(parts[p]);
					_rpsls[ctLevels] = prls;
					FormSetupRouting.DelegateInfo[] adi = (FormSetupRouting.DelegateInfo[])al.ToArray(typeof(FormSetupRouting.DelegateInfo));
					_di[ctLevels] = adi;
					++ctLevels;
				}
			}
			Array.Resize<string>(ref _levels, ctLevels);
			Array.Resize<FormSetupRouting.DelegateInfo[]>(ref _di, ctLevels);
		}

		/// <summary>
		/// This is an interface function that returns an array of strings storing the service levels (ie: business, standard, production
		/// </summary>
		public string[] ServiceLevels
		{
			get { return _levels; }
		}

		/// <summary>
		/// This is an interface function that returns the info for a particular service level - see the class DelegateInfo for more info
		/// </summary>
		/// <param name="serviceLevelIndex">an index into the index matching 'ServiceLevels' </param>
		public FormSetupRouting.DelegateInfo[] GetInfoForServiceLevel(int serviceLevelIndex)
		{
			return _di[serviceLevelIndex];
		}

		/// <summary>
		/// This is an interface function that writes the chosen slots (and those of their aliases) into the current routing table and saves it
		/// </summary>
		public void Save()
		{
			for (int i = 0; i < _di.Length; ++i)
			{
				for (int j = 0; j < _di[i].Length; ++j)
				{
					for (int k = 0; k < _rpsls[i].Length; ++k)
					{
						Hashtable ht = _currentTable[_rpsls[i][k]];
						if (_di[i][j].Slot > 0)
						{
							ht[_di[i][j].Name] = _di[i][j].Slot;

							string[] aliases = Aliases(_di[i][j].Name);

							if (aliases != null)
							{
								foreach (string alias in aliases)
								{
									ht[alias] = _di[i][j].Slot;
								}
							}
						}
						else
						{
							ht.Remove(_di[i][j].Name);
						
							string[] aliases = Aliases(_di[i][j].Name);

							if (aliases != null)
							{
								foreach (string alias in aliases)
								{
									ht.Remove(alias);
								}
							}
						}
					}
				}
			}
			MultiHeadSettingHelper.Instance.SetRoutingTable(_currentTable);
		}

		/// <summary>
		/// This is an inteface function to get or set whether the user has been prompted about changes made
		/// </summary>
		public bool ChangesMade
		{
			get { return _changesMade; }
			set { _changesMade = value; }
		}

		/// <summary>
		/// This is an interface function which returns whether a change to values has been made that would require a reboot
		/// </summary>
		public bool RequiresRestart
		{
			get { return false; }
		}

		/// <summary>
		/// This is an interface function to get the slot associated with this computer
		/// </summary>
		public int SlotNumber
		{
			get { return (int)MultiHeadSettingHelper.Instance.getSlotNumberValue(); }
		}

		private string[] GetRoutableDestinationsOrDevices()
		{
			string sll = Cfg.GetString(RoutingConfigSet, DeviceListKey);
			string[] devices = sll.Split(',');
			ArrayList aList = new ArrayList();
			for (int i = 0; i < devices.Length; ++i)
			{
				string[] path = new string[] { RoutingConfigSet, "Conditions" };
				if (DeviceHelper.EvaluateConditions(ConfigUtil.MakePath(path),	devices[i]))
				{
					aList.Add(devices[i]);
				}
			}

			return (string[])aList.ToArray(typeof(string));
		}

		private string[] Aliases(string name)
		{
			string strCfgValue = null;
			string[] cfgPath = new string[] { RoutingConfigSet, AliasesTag };
			
			strCfgValue = Cfg.GetString(ConfigUtil.MakePath(cfgPath), name,	null);
			if (strCfgValue == null)
			{
				return null;
			}

			return strCfgValue.Split(',');
		}
	}
}
