namespace Velneto.PM.KioskMenuManagement
{
    /// <summary>
    /// The settings of a menu item (MenuManager\MenuItems\&lt;item&gt;), read by name,
    /// e.g. "LaunchName" or "GUI\TextKey"; null when not set.
    /// </summary>
    public interface ISettingsSource
    {
        string this[string valueName] { get; }
        object Controller { get; }
    }

    /// <summary>A menu item controller that takes state data for its next launch only.</summary>
    public interface IOneTimeSettingsSource
    {
        object OneTimeStateData { get; set; }
    }
}
