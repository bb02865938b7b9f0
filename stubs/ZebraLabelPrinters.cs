// Stand-in for the Zebra LP 2824 label printer device of the DPS label maker (Velneto.RetailPlatform.ZebraLabelPrinters):
// no label printer is attached here, so the device is never healthy and prints nothing.
using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.ZebraLabelPrinters
{
    /// <summary>A label printer that can print its test label.</summary>
    public interface IPrintTestLabel
    {
        void PrintTestLabel();
    }

    /// <summary>The Zebra LP 2824 label printer: absent.</summary>
    public class LP2824 : IDevice, IPrintTestLabel
    {
        private string _deviceName = "";

        public event InitStartEventHandler OnInitStartEvent { add { } remove { } }
        public event InitDataEventHandler OnInitDataEvent { add { } remove { } }
        public event InitEndEventHandler OnInitEndEvent { add { } remove { } }

        public bool DeviceHealthy
        {
            get { return false; }
        }

        public bool InitObject(string deviceName, string configKey)
        {
            _deviceName = deviceName;
            return false;
        }

        public void InitDevice()
        {
        }

        public void ResetDevice()
        {
        }

        public void PrepForUsage()
        {
        }

        public string DeviceManagerCookie { get; set; }

        public string DeviceName
        {
            get { return _deviceName; }
        }

        public string UIName
        {
            get { return _deviceName; }
        }

        public void PrintTestLabel()
        {
        }
    }
}
