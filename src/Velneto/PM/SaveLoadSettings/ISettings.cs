namespace Velneto.PM.SaveLoadSettings
{
    /// <summary>
    /// Marks a class that saves and loads a setting of a settings group (with ISettingsExport and ISettingsImport);
    /// SettingGroups.xml names it in an ImportExportSettingsTypeDef.
    /// </summary>
    public interface ISettings
    {
    }
}
