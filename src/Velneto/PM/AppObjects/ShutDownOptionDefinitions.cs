namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// represents the possible actions for an operator to choose to turn off the app or shut down the PC.
    /// </summary>
    public enum ShutDownOption : int
    {
        /// <summary>
        /// General log off
        /// </summary>
        Logoff = 0,
        // the setup screens' spellings of ending the kiosk application so that it starts again (multi-head, routing, grouping, hub and spoke)
        Restart = Logoff, RESTART_ONLY = Logoff, RestartApplication = Logoff, Exit = Logoff, Kiosk_Stop = Logoff,
        /// <summary>
        /// Shut off the PC
        /// </summary>
        Shutdown = 1, ShutDown = Shutdown,
        /// <summary>
        /// Reboot the PC with a graceful shutdown
        /// </summary>
        Reboot = 2, REBOOT = Reboot, PMReboot = Reboot, SHUTDOWNOPTIONREBOOTE2KIOSK = Reboot, kExiTAndReboot = Reboot,
        /// <summary>
        /// ForceLogOff - ie emergency stop of the app.
        /// </summary>
        ForceLogOff = 4,
        /// <summary>
        /// Force a shutdown
        /// </summary>
        ForceShutdown = 5,
        /// <summary>
        /// Force a reboot
        /// </summary>
        ForceReboot = 6,
        /// <summary>
        /// Shut down the PC and turn off the power supply.
        /// </summary>
        PowerDown = 8,  // PowerDown implies a Shutdown
        ShutDownAndPowerOff = PowerDown, Power_Off = PowerDown,
        /// <summary>
        /// Force a shutdown and turn off the power supply.
        /// </summary>
        ForcePowerDown = 12 // ForcePowerDown implies forced Shutdown
    }
}
