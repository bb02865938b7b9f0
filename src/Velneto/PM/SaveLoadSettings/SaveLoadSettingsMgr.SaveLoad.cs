/*
 * Writes chosen settings groups out to a folder tree and reads single setting files back into the
 * configuration, gathering failures into the shared error document instead of throwing.
 * SaveSettings writes version.txt, then for each group runs the export helpers around its
 * settings, exports each setting through a class built from its import/export definition, and
 * records the enabled enablers. LoadSetting resolves a file to its setting, filters it by enabler,
 * KARS override and personality, lets EditSetting produce an up-to-date copy, and passes that path
 * to the importer. m_SettingGroups, m_ImportExporter and m_Editors are the lookups these steps
 * share.
 */
using System;
using System.IO;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
   /// <summary>
   /// Saving a settings group and loading one setting file, as SettingGroups.xml describes them: each Setting of a
   /// group is written by its ImportExportSettingsTypeDef (an ISettingsExport) into the group's folder as
   /// &lt;Setting Name&gt;.xml and read back by the same class (an ISettingsImport), after its SettingEditorTypeDef
   /// (an ISettingsEditor) has brought an older file up to date. The destination holds version.txt (a title line
   /// and the creation date, which LoadSettings checks) and each group folder an EnablerList.txt (the system's
   /// enablers of the group's RequiredEnabler category, which Verify compares).
   /// </summary>
   public partial class SaveLoadSettingsMgr
   {
      static readonly string VERSION_TITLE = "Save/Load Settings";

      public XmlDocument SaveSettings(string destinationDir, string[] settingGroupsToSave, string mode, bool addNonDisplayedGroups)
      {
         // error is the document addErrorMsg fills and this method returns; clearing it first
         // keeps an earlier call's messages out of this result.
         error = null;
         string destDir = PathAccessor.Qualify(destinationDir);
         try
         {
            Directory.CreateDirectory(destDir);
            using (StreamWriter writer = new StreamWriter(Path.Combine(destDir, "version.txt")))
            {
               writer.WriteLine(VERSION_TITLE);
               // The "s" format writes a sortable, culture-independent yyyy-MM-ddTHH:mm:ss
               // timestamp, so the line reads the same on any kiosk culture.
               writer.WriteLine(DateTime.Now.ToString("s"));
            }
         }
         catch (Exception e)
         {
            // Without version.txt the destination is unusable, so the whole save stops here and no
            // group is written.
            _log.LogErr("Cannot write to {0}: {1}", destDir, e.Message);
            addErrorMsg("Fatal", "Could not write to " + destDir);
            return error;
         }

         if (addNonDisplayedGroups)
         {
            // The list may be replaced with one that also holds the groups the caller did not
            // show; a null list ends the save with only the errors recorded so far.
            settingGroupsToSave = addGroupsThatWereNotDisplayed(mode, settingGroupsToSave);
         }
         if (settingGroupsToSave == null)
         {
            return error;
         }

         foreach (string groupName in settingGroupsToSave)
         {
            SettingsGroupType group = m_SettingGroups[groupName] as SettingsGroupType;
            if (group == null)
            {
               addErrorMsg(groupName, "Not a settings group");
               continue;
            }
            // Folder, when set, replaces the group name as the directory: a group with Folder "Y"
            // is saved under destDir\Y.
            string groupDir = Path.Combine(destDir, group.Folder != null ? group.Folder : group.Name);
            Directory.CreateDirectory(groupDir);
            _log.LogInfo("Saving Settings Group " + group.Name + " to " + groupDir);

            // The helper check runs with true before the settings and with false after them; a
            // false first result skips the group's settings and enabler list, while the second
            // call's result is ignored.
            if (!CheckForHelpersDuringExport(groupDir, group, true))
            {
               continue;
            }
            if (group.Settings != null)
            {
               foreach (object o in group.Settings)
               {
                  // Entries that are not SettingType arrive as null and SaveSetting returns
                  // without an error.
                  SaveSetting(groupDir, group, o as SettingType);
               }
            }
            CheckForHelpersDuringExport(groupDir, group, false);
            WriteEnablerList(groupDir, group);
         }
         return error;
      }

      void SaveSetting(string groupDir, GroupType group, SettingType setting)
      {
         if (setting == null)
         {
            return;
         }
         // A setting whose enabler is off is only logged, not reported as an error, since there is
         // nothing on this system to save.
         if (setting.RequiredEnabler != null && !EnablerManager.IsDeviceEnabled(setting.RequiredEnabler))
         {
            _log.LogInfo("Setting {0} not saved: enabler {1} is not enabled", setting.Name, setting.RequiredEnabler);
            return;
         }
         ISettingsExport exporter = CreateImportExporter(setting) as ISettingsExport;
         if (exporter == null)
         {
            addErrorMsg(group.Name, "No exporter for setting " + setting.Name);
            return;
         }
         try
         {
            // Exporter problems come back as a document merged under the group's name; exceptions
            // are caught here so one failing setting does not stop the others.
            XmlDocument errorDoc = exporter.ExportConfig(groupDir, setting);
            if (errorDoc != null)
            {
               addErrorMsg(errorDoc, group.Name);
            }
         }
         catch (Exception e)
         {
            _log.LogErr("Could not save setting {0}: {1}", setting.Name, e.ToString());
            addErrorMsg(group.Name, "Could not save setting " + setting.Name);
         }
      }

      void WriteEnablerList(string groupDir, GroupType group)
      {
         // Groups without a RequiredEnabler category get no EnablerList.txt.
         if (group.RequiredEnabler == null)
         {
            return;
         }
         string list = null;
         foreach (string enabler in EnablerManager.GetEnabledList())
         {
            if (EnablerManager.IsEnablerInCategory(enabler, group.RequiredEnabler))
            {
               // Builds a comma-separated list, e.g. enablers A and B in the category give "A,B".
               list = list == null ? enabler : list + "," + enabler;
            }
         }
         using (StreamWriter writer = new StreamWriter(Path.Combine(groupDir, "EnablerList.txt")))
         {
            // With no matching enabler an empty line is still written, so the file exists for
            // every group that names a category.
            writer.WriteLine(list == null ? "" : list);
         }
      }

      /// <summary>
      /// Loads one setting file of a group: KARS overrides may skip it, a personality load only takes the settings
      /// with a PersonalityType, the setting's editor updates the file's contents to this version, then its importer
      /// writes them into the configuration.
      /// </summary>
      void LoadSetting(string filepath, GroupType group, bool isSavingOnlyPersonalitySettings, bool KARSOverride)
      {
         SettingType setting = FindSetting(filepath, group);
         if (setting == null)
         {
            _log.LogWarn("{0} is no setting of group {1}", filepath, group.Name);
            return;
         }
         if (setting.RequiredEnabler != null && !EnablerManager.IsDeviceEnabled(setting.RequiredEnabler))
         {
            _log.LogInfo("Setting {0} not loaded: enabler {1} is not enabled", setting.Name, setting.RequiredEnabler);
            return;
         }
         // Only a KARSType of "false" (in any case) is skipped under an override; a null or other
         // value still loads.
         if (KARSOverride && setting.KARSType != null && setting.KARSType.ToLower() == "false")
         {
            _log.LogInfo("Setting {0} not loaded: KARS override", setting.Name);
            return;
         }
         // A personality-only load drops settings without a PersonalityType silently, with neither
         // log nor error.
         if (isSavingOnlyPersonalitySettings && String.IsNullOrEmpty(setting.PersonalityType))
         {
            return;
         }

         ISettingsImport importer = CreateImportExporter(setting) as ISettingsImport;
         if (importer == null)
         {
            addErrorMsg(group.Name, "No importer for setting " + setting.Name);
            return;
         }
         try
         {
            // Editing comes before importing so the importer reads the updated content; the
            // returned path may point into the temporary location.
            string fileToImport = EditSetting(filepath, group, setting);
            XmlDocument errorDoc = importer.ImportConfig(fileToImport, setting);
            if (errorDoc != null)
            {
               addErrorMsg(errorDoc, group.Name);
            }
         }
         catch (Exception e)
         {
            _log.LogErr("Could not load setting {0}: {1}", setting.Name, e.ToString());
            addErrorMsg(group.Name, "Could not load setting " + setting.Name);
         }
      }

      /// <summary>
      /// Runs the setting's editor (or its group's) over the file; an edited file is written to the temporary location
      /// and that copy is imported. Without an editor the file itself is imported.
      /// </summary>
      string EditSetting(string filepath, GroupType group, SettingType setting)
      {
         // The setting's own editor wins over its group's; if neither names a registered
         // EditorType, the original file is imported unchanged.
         string editorName = setting.SettingsEditor != null ? setting.SettingsEditor : group.SettingEditor;
         EditorType editorType = editorName == null ? null : m_Editors[editorName] as EditorType;
         if (editorType == null)
         {
            return filepath;
         }
         string reason;
         ISettingsEditor editor = ClassCreator.NewInstance(editorType.Assembly, editorType.Class, out reason) as ISettingsEditor;
         if (editor == null)
         {
            _log.LogErr("Could not construct settings editor {0}: {1}", editorType.Class, reason);
            return filepath;
         }
         XmlDocument doc = new XmlDocument();
         // With no resolver, loading the document does not fetch external DTDs or entities.
         doc.XmlResolver = null;
         doc.Load(filepath);
         double fileVersion = GetVersionInFile(doc);
         string loadVersion = setting.Version;
         bool updated;
         // The interfaces are tested from the one taking the most arguments down, so an editor
         // implementing several gets the filter and file version when it can use them.
         if (editor is ISettingsEditor3)
         {
            updated = ((ISettingsEditor3)editor).UpdateSettings(doc, loadVersion, fileVersion, setting.Filter);
         }
         else if (editor is ISettingsEditor2)
         {
            updated = ((ISettingsEditor2)editor).UpdateSettings(doc, loadVersion, fileVersion);
         }
         else
         {
            updated = editor.UpdateSettings(doc, loadVersion);
         }
         if (!updated)
         {
            // An editor that reports no change leaves the original file to be imported and nothing
            // is written to the temporary location.
            return filepath;
         }
         // The edited copy keeps its file name under TEMPORARY_LOCATION\<group name>, e.g.
         // ...\GroupA\Foo.xml; saving replaces an earlier copy of that name.
         string tempDir = PathAccessor.Qualify(Path.Combine(TEMPORARY_LOCATION, group.Name));
         Directory.CreateDirectory(tempDir);
         string edited = Path.Combine(tempDir, Path.GetFileName(filepath));
         doc.Save(edited);
         return edited;
      }

      object CreateImportExporter(SettingType setting)
      {
         // ImportExportObj is a key into m_ImportExporter; a missing key, an unknown name or a
         // failed construction yields null, which callers report as no exporter or importer, as
         // they do for a class that is neither.
         ImporterExporterType type = setting.ImportExportObj == null ? null : m_ImportExporter[setting.ImportExportObj] as ImporterExporterType;
         if (type == null)
         {
            _log.LogErr("Setting {0}: no ImportExportSettingsTypeDef named {1}", setting.Name, setting.ImportExportObj);
            return null;
         }
         string reason;
         object o = ClassCreator.NewInstance(type.Assembly, type.Class, out reason);
         if (o == null)
         {
            _log.LogErr("Could not construct {0}: {1}", type.Class, reason);
         }
         return o;
      }
   }
}
