/*
 * Checks whether the device bound to an enabler can reach its connection, for a health-check
 * caller. EnablerName is set first, and the device name is then looked up from it. The device is
 * fetched from the device manager and checked to offer IIPRTestConnection. Both lookups are cached
 * only on success, so a failed step is retried and logged again on each later access.
 * TestConnection reports every failure as false rather than throwing, while ping and
 * ShouldShowOnNHC return true whatever the device state.
 */
using System;

// PM Core
using Velneto.PM.EnablerManagement;

// .Net Object Manager
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;

// .Net Device namespace
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;

namespace Velneto.PM.AppObjects
{
    public class ValidateIPR : INetWorkHCCommunication, INetWorkHCCommunication2
    {
        private string _deviceName;
        private IIPRTestConnection _testDevice;

        /// <summary>
        /// Resolves the device name from EnablerName through EnablerManager.GetXByEnabler with the
        /// "Devices" key and caches it. It returns null, with an error logged, when either the
        /// enabler name or the looked-up name is null or empty.
        /// </summary>
        private string DeviceName
        {
            get
            {
                if (string.IsNullOrEmpty(_deviceName))
                {
                    if (string.IsNullOrEmpty(EnablerName))
                    {
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Error, 0,
                            string.Format("DeviceName - the enabler name is null or empty. All tests will fail.",
                            EnablerName));
                        return null;
                    }
                    // Once a non-empty name is cached here, later changes to EnablerName no longer
                    // change the device name this object uses.
                    _deviceName = EnablerManager.GetXByEnabler(EnablerName, "Devices");
                    if (string.IsNullOrEmpty(_deviceName))
                    {
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Error, 0,
                            string.Format("DeviceName - enabler {0} has a null or empty device name. All tests will fail.",
                            EnablerName));
                        return null;
                    }
                }
                return _deviceName;
            }
        }

        /// <summary>
        /// Fetches the device once and caches it. Every failure path returns null without caching
        /// anything, so the next access repeats the whole lookup and logs again.
        /// </summary>
        private IIPRTestConnection TestDevice
        {
            get
            {
                if (_testDevice == null)
                {
                    if (string.IsNullOrEmpty(DeviceName))
                    {
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Error, 0,
                           string.Format("TestDevice - device name has not been set. All tests will fail."));
                        return null;
                    }

                    // HaveDevice is checked before GetDevice, so a device the manager does not
                    // hold is logged with its own message before GetDevice is ever tried.
                    if (!DeviceManager.Instance.HaveDevice(DeviceName))
                    {
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Error, 0,
                            string.Format("TestDevice - device manager does not have the '{0}' device. All tests will fail.",
                            DeviceName));
                        return null;
                    }

                    IDevice device = null;
                    try
                    {
                        device = DeviceManager.Instance.GetDevice(DeviceName);
                    }
                    catch (Exception ex)
                    {
                        // An exception from GetDevice is logged as a warning, with the exception
                        // text appended after a newline, and yields null.
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Warning, 0,
                           string.Format("TestDevice - exception getting the device '{0}' from the device manager.{1}{2}",
                           DeviceName, Environment.NewLine, ex));
                        return null;
                    }

                    if (device == null)
                    {
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Error, 0,
                            string.Format("TestDevice - '{0}' is null.", DeviceName));
                        return null;
                    }

                    // The type test keeps the cast below from throwing when the device is of
                    // another kind.
                    if (!(device is IIPRTestConnection))
                    {
                        GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Error, 0,
                            string.Format("TestDevice - '{0}' is not an IIPRTestConnection. All tests will fail.",
                            DeviceName));
                        return null;
                    }
                    _testDevice = (IIPRTestConnection)device;
                }
                return _testDevice;
            }
        }

        public string EnablerName { get; set; }

        /// <summary>
        /// Always reports success without using value or touching the device.
        /// </summary>
        public bool ping(string value)
        {
            return true;
        }

        /// <summary>
        /// value is ignored. The result comes from the cached device's own TestConnection, and
        /// false is returned when no device could be obtained or when that test throws.
        /// </summary>
        public bool TestConnection(string value)
        {
            if (TestDevice == null)
                return false;
            try
            {
                return TestDevice.TestConnection();
            }
            catch (Exception exe)
            {
                GlobalEventLogger.GlobalLogger.LogEvent("ValidateIPR", EventSeverity.Warning,0,
                    string.Format("TestConnection - exception testing the connection for '{0}'.{1}{2}",
                    EnablerName, Environment.NewLine, exe));
                return false;
            }
        }

        /// <summary>
        /// Always returns true, independent of the enabler, the device or any earlier test result.
        /// </summary>
        public bool ShouldShowOnNHC()
        {
            return true;
        }
    }
}
