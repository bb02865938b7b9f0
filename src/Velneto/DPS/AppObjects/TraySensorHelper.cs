using System.Collections;
using Velneto.RetailPlatform.SensorDevice;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The output locations watched by a tray sensor: the signals defined on the tray sensor device (TRAYSENSORDEVICE)
	/// are named by the output location they watch (the printer setup defines them so).
	/// </summary>
	public class TraySensorHelper
	{
		private const string TraySensorDeviceName = "TRAYSENSORDEVICE";

		private static TraySensorHelper _instance;

		private ArrayList _locations;

		public static TraySensorHelper Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new TraySensorHelper();
					_instance.ReloadLocations();
				}
				return _instance;
			}
		}

		/// <summary>Reads the tray sensor device's signals again.</summary>
		public void ReloadLocations()
		{
			_locations = new ArrayList();
			ISensorDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(TraySensorDeviceName) as ISensorDevice;
			if (device == null)
				return;
			foreach (SignalInfo signal in device.DefinedSignals())
			{
				if (signal.Name != null)
					_locations.Add(signal.Name);
			}
		}

		public bool IsLocationUsingTraySensor(string location)
		{
			return location != null && _locations.Contains(location);
		}
	}
}
