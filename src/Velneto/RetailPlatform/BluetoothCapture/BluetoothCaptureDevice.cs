using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.BluetoothCapture
{
    /// <summary>
    /// The Bluetooth capture device (BLUETOOTHCAPTURE): pictures pushed from a phone over Bluetooth arrive in its
    /// folder. The kiosk has one; Instance is the one the device manager made.
    /// </summary>
    public class BluetoothCaptureDevice : Velneto.RetailPlatform.WirelessCapture.WirelessCapture, IBluetoothCaptureDevice
    {
        private static BluetoothCaptureDevice _instance;

        public BluetoothCaptureDevice()
        {
            _instance = this;
        }

        public static BluetoothCaptureDevice Instance
        {
            get { return _instance; }
        }

        protected override WirelessDeviceType WirelessType
        {
            get { return WirelessDeviceType.Bluetooth; }
        }
    }
}
