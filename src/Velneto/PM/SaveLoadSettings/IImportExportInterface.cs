/*
 * Declares separate import and export contracts, each taking a file name and a SettingType and
 * returning an XmlDocument.
 */
namespace Velneto.PM.SaveLoadSettings {
    using System.Xml;

    public interface ISettingsImport {
        XmlDocument ImportConfig(string filename, SettingType setting);
    }

    public interface ISettingsExport {
        XmlDocument ExportConfig(string filename, SettingType setting);
    }
}
