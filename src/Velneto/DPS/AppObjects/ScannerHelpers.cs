using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.PrintScanner;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The order station's film scanner: the device of the device manager named DPSScanners FilmScanner
	/// (FX135FILMSCANNER), whether it is healthy, and whether it scans 16 base (DPSScanners 16BaseScanning).
	/// </summary>
	public class FilmScannerHelper
	{
		private static FilmScannerHelper _instance;

		public static FilmScannerHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new FilmScannerHelper();
				return _instance;
			}
		}

		public string ScannerDeviceName
		{
			get { return Cfg.GetString("DPSScanners", "FilmScanner", "FX135FILMSCANNER"); }
		}

		/// <summary>The film scanner device (enabled), or null.</summary>
		public IDevice ScannerInterface
		{
			get { return Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(ScannerDeviceName); }
		}

		public bool IsScannerHealthy
		{
			get { return ScannerHelpers.Healthy(ScannerInterface); }
		}

		public bool Is16BaseScanningEnabled
		{
			get { return Cfg.GetBool("DPSScanners", "16BaseScanning", false); }
		}
	}

	/// <summary>
	/// The order station's flatbed print scanner: the print scanner client of the device manager named DPSScanners
	/// FlatbedScanner (FLATBEDSCANNER), and whether it is healthy.
	/// </summary>
	public class FlatbedScannerHelper
	{
		private static FlatbedScannerHelper _instance;

		public static FlatbedScannerHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new FlatbedScannerHelper();
				return _instance;
			}
		}

		/// <summary>The flatbed scanner's client (enabled), or null.</summary>
		public ScannerClient ScannerInterface
		{
			get { return Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(Cfg.GetString("DPSScanners", "FlatbedScanner", "FLATBEDSCANNER")) as ScannerClient; }
		}

		public bool IsScannerHealthy
		{
			get { return ScannerHelpers.Healthy(ScannerInterface); }
		}
	}

	/// <summary>
	/// The order station's batch (rapid print) scanners: the devices of the device manager named in DPSScanners
	/// BatchScanners (comma list, RAPIDPRINTSCANNER), the first healthy one, and whether there is one.
	/// </summary>
	public class BatchScannerHelper
	{
		private static BatchScannerHelper _instance;

		public static BatchScannerHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new BatchScannerHelper();
				return _instance;
			}
		}

		/// <summary>The first enabled and healthy batch scanner, or null.</summary>
		public IDevice GetFirstHealthyBatchScanner()
		{
			foreach (string name in Cfg.GetString("DPSScanners", "BatchScanners", "RAPIDPRINTSCANNER").Split(','))
			{
				IDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(name.Trim());
				if (ScannerHelpers.Healthy(device))
					return device;
			}
			return null;
		}

		public bool IsScannerHealthy
		{
			get { return GetFirstHealthyBatchScanner() != null; }
		}
	}

	internal static class ScannerHelpers
	{
		/// <summary>The device is there and healthy (a device whose health check fails is not).</summary>
		internal static bool Healthy(IDevice device)
		{
			try
			{
				return device != null && device.DeviceHealthy;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
