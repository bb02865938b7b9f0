// Stand-in for the light tower device (Velneto.RetailPlatform.LightTower: the status light on top of the kiosk, a USB
// device): no light tower is attached here, so the device is never healthy and sets no light.
using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.LightTower
{
    /// <summary>The colors of the tower's lights (the StatusLights settings name them).</summary>
    public enum LightColor
    {
        Red,
        Yellow,
        Green
    }

    /// <summary>How a light of the tower shows (the StatusLights settings name it).</summary>
    public enum LightPattern
    {
        Steady,
        Flashing
    }

    public class LightTowerDevice : DeviceBase
    {
        protected override bool DoInitObject()
        {
            return true;
        }

        protected override bool DoInitDevice()
        {
            _deviceHealthy = false;
            _errorCode = DeviceStatusCode.Error;
            return true;
        }

        /// <summary>Turns the light of this color and pattern on or off; false: no tower answered.</summary>
        public bool SetLightState(LightColor color, LightPattern pattern, bool on)
        {
            return false;
        }
    }
}
