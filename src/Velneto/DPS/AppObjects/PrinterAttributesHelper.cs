using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using PPACDevice = Velneto.RetailPlatform.PPACDevice;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The attributes the print server (HOP) schedules the physical printers with: each printer's priority (one of the
	/// priorities of PrinterAttributesMap\Priorities, its name and number), whether it is a large volume printer (a PPAC
	/// drop with a sorter feeds it) and the large volume threshold. The printer setup screens share one helper (State
	/// PRINTER-ATTS-OBJ): their changes are kept here until ReconfigureHop saves them (PrinterAttributesMap\Printers, a
	/// key a physical printer) and has the print server read its configuration again.
	/// </summary>
	public class PrinterAttributesHelper
	{
		private const string MapKey = "PrinterAttributesMap";
		private const string PrioritiesKey = @"PrinterAttributesMap\Priorities";
		private const string PrintersKey = @"PrinterAttributesMap\Printers";
		private const string PriorityTagPrefix = "Setup.PrinterModify.Priority.";
		private static readonly string[] ppacs = new string[] { "PPAC1", "PPAC2", "PPAC3", "PPAC4" };

		private LoggingHelper _logger = new LoggingHelper("PrinterAttributesHelper");
		private ArrayList _priorities;
		private ArrayList _priorityStrings;
		private Hashtable _printerPriorities;
		private int _largeVolumeThreshold;
		private bool _dirty;

		public PrinterAttributesHelper()
		{
			LoadData();
		}

		/// <summary>An attribute changed since the print server was last configured.</summary>
		public bool IsDirty
		{
			get { return _dirty; }
		}

		private void LoadData()
		{
			_priorities = new ArrayList();
			_priorityStrings = new ArrayList();
			foreach (string name in Cfg.GetValueNames(PrioritiesKey))
			{
				_priorityStrings.Add(name);
				_priorities.Add(Cfg.GetInt(PrioritiesKey, name));
			}

			_printerPriorities = new Hashtable();
			foreach (string printer in Cfg.GetSubKeyNames(PrintersKey))
			{
				_printerPriorities[printer] = Cfg.GetInt(PrintersKey + @"\" + printer, "Priority", DefaultPriority);
			}

			_largeVolumeThreshold = Cfg.GetInt(MapKey, "LargeVolumeThreshold", 150);
			_dirty = false;
		}

		/// <summary>A printer without a priority of its own has the last (lowest) one.</summary>
		private int DefaultPriority
		{
			get { return _priorities.Count > 0 ? (int)_priorities[_priorities.Count - 1] : 0; }
		}

		/// <summary>With the demo printer list (PrinterAttributesMap DemoPrinterList) the changes not saved are dropped.</summary>
		public void Demo_ResetData()
		{
			if (Cfg.GetBool(MapKey, "DemoPrinterList", false))
			{
				LoadData();
			}
		}

		public int GetPrinterPriority(string physicalPrinterName)
		{
			if (_printerPriorities.Contains(physicalPrinterName))
			{
				return (int)_printerPriorities[physicalPrinterName];
			}
			return DefaultPriority;
		}

		public void SetPrinterPriority(string physicalPrinterName, int priority)
		{
			if (!_priorities.Contains(priority))
			{
				throw new ArgumentException("No printer priority " + priority);
			}
			if (GetPrinterPriority(physicalPrinterName) != priority)
			{
				_printerPriorities[physicalPrinterName] = priority;
				_dirty = true;
			}
		}

		/// <summary>The name of the printer's priority (High, Standard...).</summary>
		public string GetPrinterPriorityString(string physicalPrinterName)
		{
			int idx = _priorities.IndexOf(GetPrinterPriority(physicalPrinterName));
			return idx < 0 ? "" : (string)_priorityStrings[idx];
		}

		/// <summary>The text key of a priority's name.</summary>
		public string GetPrinterPriorityTag(string priorityString)
		{
			return PriorityTagPrefix + priorityString;
		}

		public ArrayList GetPossiblePriorityList(string physicalPrinterName)
		{
			return (ArrayList)_priorities.Clone();
		}

		public ArrayList GetPossiblePriorityStringsList(string physicalPrinterName)
		{
			return (ArrayList)_priorityStrings.Clone();
		}

		/// <summary>The printer delivers to a PPAC drop that has a sorter.</summary>
		public bool GetLargeVolume(string physicalPrinterName)
		{
			foreach (string ppacName in ppacs)
			{
				IDevice device = null;
				try
				{
					device = DeviceManager.Instance.GetDevice(ppacName);
				}
				catch (Exception)
				{
					continue;
				}
				PPACDevice.IPPACDeviceInterface ppac = device as PPACDevice.IPPACDeviceInterface;
				if (ppac != null && device.DeviceHealthy && ppac.IsSorterPresent && ppac.PhysicalPrinterName == physicalPrinterName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The number of prints from which an order goes to a large volume printer.</summary>
		public int LargeVolumeThreshold
		{
			get { return _largeVolumeThreshold; }
			set
			{
				if (_largeVolumeThreshold != value)
				{
					_largeVolumeThreshold = value;
					_dirty = true;
				}
			}
		}

		/// <summary>
		/// Saves the attributes and has the print server read its configuration again (on a worker thread when bAsync).
		/// </summary>
		public void ReconfigureHop(bool bAsync)
		{
			Cfg.SetInt(MapKey, "LargeVolumeThreshold", _largeVolumeThreshold);
			foreach (string printer in _printerPriorities.Keys)
			{
				Cfg.CreateSubKey(PrintersKey, printer);
				Cfg.SetInt(PrintersKey + @"\" + printer, "Priority", (int)_printerPriorities[printer]);
			}
			_dirty = false;

			if (bAsync)
			{
				System.Threading.ThreadPool.QueueUserWorkItem(delegate { HOPConfigUpdater.Instance.ReconfigureHOP(); });
			}
			else if (!HOPConfigUpdater.Instance.ReconfigureHOP())
			{
				_logger.LogErr("The print server could not be reconfigured with the printer attributes.");
			}
		}
	}
}
