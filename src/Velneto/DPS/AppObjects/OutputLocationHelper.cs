using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The output locations (trays of the print tower) the printers deliver to: the locations of set OutputLocations
	/// (Settings Locations, a comma list) and each printer's location (an OutputLocationItem a key under Printers,
	/// named by the printer's device name, with its physical printer name and serial number).
	/// </summary>
	public class OutputLocationHelper
	{
		private const string LocationsKey = @"OutputLocations\Settings";
		private const string PrintersKey = @"OutputLocations\Printers";

		private static OutputLocationHelper _instance;

		private LoggingHelper _logger = new LoggingHelper("OutputLocationHelper");
		private ArrayList _outputLocations;
		private ArrayList _items;

		public static OutputLocationHelper Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new OutputLocationHelper();
					_instance.ReloadConfigData();
				}
				return _instance;
			}
		}

		/// <summary>Reads the locations and the printers' locations again.</summary>
		public void ReloadConfigData()
		{
			_outputLocations = new ArrayList();
			foreach (string location in Cfg.GetString(LocationsKey, "Locations", "").Split(','))
			{
				if (location.Trim().Length > 0)
					_outputLocations.Add(location.Trim());
			}

			_items = new ArrayList();
			foreach (string device in Cfg.GetSubKeyNames(PrintersKey))
			{
				string key = PrintersKey + @"\" + device;
				_items.Add(new OutputLocationItem(device, Cfg.GetString(key, "PhysicalPrinterName", ""),
					Cfg.GetString(key, "SerialNumber", ""), Cfg.GetString(key, "OutputLocation", "")));
			}
		}

		/// <summary>Every output location.</summary>
		public ArrayList OutputLocations
		{
			get { return _outputLocations; }
		}

		/// <summary>The output locations a printer delivers to.</summary>
		public ArrayList OutputLocationsInUse
		{
			get
			{
				ArrayList inUse = new ArrayList();
				foreach (OutputLocationItem item in _items)
				{
					if (!inUse.Contains(item.OutputLocation))
						inUse.Add(item.OutputLocation);
				}
				return inUse;
			}
		}

		/// <summary>The output location of the printer of that physical name (as the alarms and the lab manager name it), or null.</summary>
		public string GetOutputLocation(string physicalPrinterName)
		{
			foreach (OutputLocationItem item in _items)
			{
				if (!string.IsNullOrEmpty(physicalPrinterName) && item.PhysicalPrinterName == physicalPrinterName)
					return item.OutputLocation;
			}
			return null;
		}

		/// <summary>The output location of the printer of that device name, or null when it has none.</summary>
		public string GetOutputLocation2(string printerDeviceName)
		{
			OutputLocationItem item = FindItem(printerDeviceName);
			return item == null ? null : item.OutputLocation;
		}

		/// <summary>
		/// Sets the output location (an index of OutputLocations) of the printer of that device name, with its physical
		/// printer name and serial number; an index out of the list takes its location away.
		/// </summary>
		public void SetOutputLocation2(string printerDeviceName, int idx)
		{
			OutputLocationItem item = FindItem(printerDeviceName);
			if (item != null)
			{
				item.Delete(PrintersKey);
				_items.Remove(item);
			}
			if (idx < 0 || idx >= _outputLocations.Count)
				return;

			string physicalName = "";
			string serialNumber = "";
			try
			{
				IHopPrinter printer = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(printerDeviceName) as IHopPrinter;
				if (printer != null)
				{
					physicalName = printer.PhysicalPrinterName;
					serialNumber = printer.SerialNumber;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr(ex.ToString());
			}

			item = new OutputLocationItem(printerDeviceName, physicalName, serialNumber, (string)_outputLocations[idx]);
			item.Persist(PrintersKey);
			_items.Add(item);
		}

		private OutputLocationItem FindItem(string printerDeviceName)
		{
			foreach (OutputLocationItem item in _items)
			{
				if (item.PrinterDeviceName == printerDeviceName)
					return item;
			}
			return null;
		}
	}
}
