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

    /// <summary>
    /// A controller that supplies the settings of the items of its menu (e.g. the text key of the
    /// service print that an item of a shared submenu stands for); null where it supplies none.
    /// </summary>
    public interface ISettingSource2
    {
        string GetSettings(string valueName, KioskMenuItem m);
    }

    /// <summary>A menu item controller that takes state data for its next launch only.</summary>
    public interface IOneTimeSettingsSource
    {
        object OneTimeStateData { get; set; }
    }
}
