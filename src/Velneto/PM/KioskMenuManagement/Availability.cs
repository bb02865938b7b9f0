namespace Velneto.PM.KioskMenuManagement
{
    /// <summary>
    /// Whether a menu item can be shown and launched, and if not, why not.
    /// Enabled and OKtoLaunch are other names for Available.
    /// </summary>
    public enum Availability
    {
        Available = 0,
        Enabled = Available,
        OKtoLaunch = Available,
        EnabledAvailable,
        EnabledFutureAvailable,
        NotAvailable,
        NotEnabled,
        Disabled,
        Hidden,
        Absent,
        MissingDevice,
        MissingOutputDevice,
        MissingContent,
        MismatchedImmediacy,
        SystemModelUnavailable,
        ConfigurationError,
        CheckStateOnly,
        Message
    }
}
