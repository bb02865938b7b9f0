using System;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DocumentScanService;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// The kiosk's batch (rapid print) scanners: the document scan capture devices of the device manager,
	/// and the first healthy one of them (the screens lock and scan with it).
	/// </summary>
	public class RapidPrintScannerHelper
	{
		private static RapidPrintScannerHelper _instance;

		public static RapidPrintScannerHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new RapidPrintScannerHelper();
				return _instance;
			}
		}

		/// <summary>The first enabled and healthy batch scanner, or null when there is none.</summary>
		public IDevice GetFirstHealthyBatchScanner()
		{
			foreach (IDevice device in Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevices(typeof(IDocumentScanCaptureDevice)))
			{
				try
				{
					if (device.DeviceHealthy)
						return device;
				}
				catch (Exception)
				{
					// a device whose health check fails is not healthy
				}
			}
			return null;
		}
	}
}
