/*
 * Declares a helper contract with matching import and export hooks, each given a path, a GroupType
 * and whether settings have been loaded yet, and each returning an XmlDocument.
 */
namespace Velneto.PM.SaveLoadSettings
{
        using System.Xml;

        public interface ISettingsHelper {
                XmlDocument HelpDuringImport(string path, GroupType setting, 
                                                   bool hasSettingsBeenLoadedYet);
                XmlDocument HelpDuringExport(string path, GroupType setting, 
                                                   bool hasSettingsBeenLoadedYet);
        }
}
