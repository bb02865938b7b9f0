/*
 * When enabled, sets the "NUMATODEVICE" light to red if OmAlarmMonitor reports any printer errors
 * and to green otherwise. If the device is unhealthy, a thread-pool work item polls its health,
 * sleeping a configured number of seconds between checks, then calls UpdateStatusLight again.
 * Exceptions are logged and swallowed.
 */
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SensorDevice;
using System;
using System.Threading;
using ALARMOBJECTSLib;
using EPXHOPMANAGERLib;

namespace Velneto.PM.OrderManagementSupport {

    public class PrinterStatusLight {
        private static LoggingHelper _logger;
        private static bool? _isEnabled;

        public static void UpdateStatusLight() {
            if (IsEnabled) {
                try {
                    IDevice device = DeviceManager.Instance.GetDevice("NUMATODEVICE");
                    ICommandDevice cmdDevice = (ICommandDevice)device;

                    if (device.DeviceHealthy) {
                        cmdDevice.Off("Red");
                        cmdDevice.Off("Green");
                        // Both lamps are switched off first so only the chosen colour stays lit.
                        cmdDevice.On(OmAlarmMonitor.Instance.AnyPrinterErrors ? "Red" : "Green");
                    } else {
                        // Starts thread which blocks until status light healthy
                        ThreadPool.QueueUserWorkItem(UpdateWhenHealthy);
                    }
                } catch (Exception ex) {
                    Logger.LogErr("UpdateStatusLight: {0}", ex.ToString());
                }
            }
        }

        private static void UpdateWhenHealthy(object state) {
            try {
                IDevice device = DeviceManager.Instance.GetDevice("NUMATODEVICE");
                ICommandDevice cmdDevice = (ICommandDevice)device;

                while (!device.DeviceHealthy) {
                    Logger.LogInfo("UpdateWhenHealthy: status light not healthy, sleeping");
                    // The delay is reread on every pass and given in seconds, default 15,
                    // converted to milliseconds.
                    Thread.Sleep(Cfg.GetInt("OrderManSettingsPrivate\\PrinterStatusLight", "InitRetryDelay", 15) * 1000);
                }
                // Re-enters the normal path; if the device turns unhealthy again before this,
                // another work item is queued.
                UpdateStatusLight();
            } catch (Exception ex) {
                Logger.LogErr("InitializeWhenHealthy: {0}", ex.ToString());
            }
        }

        private static bool IsEnabled {
            get {
                // Cached after the first read, like the policy flag in PrinterLoadPolicy.
                if (!_isEnabled.HasValue) {
                    _isEnabled = Cfg.GetBool("OrderManSettingsPrivate\\PrinterStatusLight", "Enabled", false);
                }
                return _isEnabled.Value;
            }
        }

        private static LoggingHelper Logger {
            get {
                if (_logger == null) {
                    _logger = new LoggingHelper("PrinterStatusLight");
                }
                return _logger;
            }
        }
    }

}
