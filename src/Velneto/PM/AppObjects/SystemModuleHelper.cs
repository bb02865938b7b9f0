using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The operator's commands to the machine (setup's shutdown and install software buttons, the health checks):
    /// restart, shut down (and start again at the auto startup time), and install software, which the machine's
    /// installer does while the kiosk restarts. Each ends the kiosk through SystemManagementUtils.
    /// </summary>
    public static class SystemModuleHelper
    {
        private static readonly LoggingHelper _logger = new LoggingHelper("SystemModuleHelper");

        public static void Reboot()
        {
            _logger.LogInfo("Reboot");
            SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
        }

        public static void ManualShutdown()
        {
            _logger.LogInfo("ManualShutdown");
            SystemManagementUtils.ShutDown(ShutDownOption.ShutDownAndPowerOff);
        }

        /// <summary>Shuts down after handing the next auto startup time to the machine's wake-up alarm.</summary>
        public static void ManualShutdownAndStartLater()
        {
            _logger.LogInfo("ManualShutdownAndStartLater");
            AutoShutdownStartupSettings.SaveToBIOSIfCapable();
            SystemManagementUtils.ShutDown(ShutDownOption.ShutDownAndPowerOff);
        }

        /// <summary>Restarts so that the machine's installer installs the software of the inserted media.</summary>
        public static void Install()
        {
            _logger.LogInfo("Install: restarting for the software installation");
            SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
        }

        public static void InstallSoftwareEx()
        {
            Install();
        }
    }
}
