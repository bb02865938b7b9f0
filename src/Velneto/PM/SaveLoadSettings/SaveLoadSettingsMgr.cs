using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Collections.Generic;


namespace Velneto.PM.SaveLoadSettings
{
   public partial class SaveLoadSettingsMgr
   {
      static readonly string SETTINGS_CONF_FILE = "{config}\\Private\\SettingGroups.xml";
      static readonly string KARS_CONF_FILE = "{config}\\Private\\KARSOverride.xml";
      static readonly string TIME_STAMP = "TimeStampPrivateValues";
      // This is the location on the machine where settings are stored
      // for verification if there were any issues at restore time.
      static readonly string VERIFIABLE_SETTINGS_LOCATION = "{SafeLocation}\\SettingsManifest\\VerifiableSettings";
      static readonly string TEMPORARY_LOCATION = "{SafeLocation}\\temp";

      public static readonly string ModeExport = "Export";
      public static readonly string ModeInteractive = "Interactive";
      public static readonly string ModeUpgrade = "Upgrade";
      public static readonly string ModeBecomingSatellite = "BecomingSatellite";

      public enum Verification
      {
         OK,
         Failed,
         Ask,
         // the XL save/load screen's spellings (217 FormGenericSaveLoadSetupInfoXL)
         NoError = OK, NotLoadable = Failed, Loadable = Ask
      }

      public enum VerifiableSettingErrorCode
      {
         OK,
         SettingGroupDoesNotExist,
         SettingGroupDirectoryDoesNotExist,
         CouldNotSaveGroup,
         SomeSettingsWereNotSaved,
         Unknown
      }

      static SaveLoadSettingsMgr settingsmgr = null;
      static Hashtable m_ImportExporter;
      static Hashtable m_Editors;
      static Hashtable m_SettingGroups;
      static Hashtable m_Helpers;
      static Hashtable m_VerifyGroups;
      static Hashtable m_VerifiableSettingGroups;

      private class Padlock
      {
      }

      private static readonly Padlock padlock = new Padlock();
      private static LoggingHelper _log = null;
      private static XmlDocument error = null;

      protected SaveLoadSettingsMgr()
      {
         _log = new LoggingHelper("SaveLoadSettingsMgr");
         string location = PathAccessor.Qualify(SETTINGS_CONF_FILE);
         InitializeSettingsGroup(location);
      }

      public static SaveLoadSettingsMgr Instance
      {
         get
         {
            // Lock to prevent multiple instances being
            // erroneously created during creation time

            lock (padlock)
            {
               if (SaveLoadSettingsMgr.settingsmgr == null)
               {
                  SaveLoadSettingsMgr.settingsmgr = new SaveLoadSettingsMgr();
               }
            }
            return SaveLoadSettingsMgr.settingsmgr;
         }
      }

      /// <summary>
      /// Returns the User Interface name label for the specified setting name
      /// </summary>
      /// <param name="settingName">Targeted Name.</param>
      /// <returns>The Setting's label or null if not found.</returns>
      public string GetUIName(string settingName)
      {
         return ((GroupType)(SettingsGroupType)m_SettingGroups[settingName]).UIName;
      }

      /// <summary>
      /// Returns the version number for the specified setting within the specified group
      /// </summary>
      /// <param name="groupName">Targeted group name.</param>
      /// <param name="settingName">Targeted SettingName.</param>
      /// <returns>The Setting's Version Number or "1.0" if not found.</returns>
      public string GetSettingVersionNumber(string groupName, string settingName)
      {
         String version = "1.0";
         // get setting group
         foreach (object a in (object[])((GroupType)(SettingsGroupType)m_SettingGroups[groupName]).Settings)
         {
            SettingType setting = a as SettingType;

            if (setting.Name.ToLower().Equals(settingName.ToLower()))
            {
               version = setting.Version;
               break;
            }
         }
         return version;
      }

      /// <summary>
      /// Retrieves a list of settings that can be loaded from the settings directory.
      /// The list will be in the correct load order, considering the elements in the configuration
      /// file (enabler dependancies and load order).
      /// </summary>
      /// <param name="dir">Media directory where the settings are stored.</param>
      /// <returns>The Groups that we will try to load.  This may include setting groups
      /// that could not be found on the media that is actually loaded</returns>
      public string[] GetAllSettingsGroupsForUpgrade(string dir)
      {
         string[] settings = null;
         if (Directory.Exists(dir))
         {
            // At this point we have a directory full of settings.  This may not be all the settings groups, but whatever is there we can load.
            // The load order and requiredEnablers dictate whether a settings group will actually be loaded.
            string[] groupList = new string[m_SettingGroups.Count];
            int groupListLocation = 0;
            string[] dirs = Directory.GetDirectories(dir);
            int[] loadOrder = new int[m_SettingGroups.Count];

            foreach (string d in dirs)
            {
               if (Directory.GetFiles(d).Length == 0) continue;
               string name = null;
               string[] path = d.Split(new char[] { '\\', '/' });
               name = path[path.Length - 1];

               if (isSettingGroup(name))
               {
                  SettingsGroupType group = m_SettingGroups[name] as SettingsGroupType;
                  if (group != null)
                  {
                     groupList[groupListLocation] = group.Name;
                     if (group.DisplayOrder != null && group.DisplayOrder.Length > 0)
                     {
                        loadOrder[groupListLocation] = int.Parse(
                                                                  group.DisplayOrder
                                                                 );
                        groupListLocation++;
                     }
                  }
               }
            }   

            // Copy list into settings array
            settings = new string[groupListLocation];
            Array.Sort(loadOrder, groupList, 0, groupListLocation);

            Array.Copy(groupList, settings, groupListLocation);
         }
         return settings;
      }

      /// <summary>
      /// Retrieves a list of settings that can be loaded from the settings directory.
      /// The list will be in the correct load order, considering the elements in the configuration
      /// file (enabler dependancies and load order).
      /// </summary>
      /// <param name="dir">Media directory where the settings are stored.</param>
      /// <returns>The Groups that we will try to load.  This may include setting groups
      /// that could not be found on the media that is actually loaded</returns>
      public string[] GetAvailableSettingsGroupsToLoad(string dir)
      {
         return GetAvailableSettingsGroupsToLoad(dir, false);
      }

      /// <summary>
      /// Retrieves a list of settings that can be loaded from the settings directory.
      /// The list will be in the correct load order, considering the elements in the configuration
      /// file (enabler dependancies and load order).
      /// </summary>
      /// <param name="dir">Media directory where the settings are stored.</param>
      /// <param name="includeNonDisplayableGroups"/>This flag is used for Background Upgrade only. We want to include
      /// groups that are not normally displayed (e.g. ToolConnections)
      /// <returns>The Groups that we will try to load.  This may include setting groups
      /// that could not be found on the media that is actually loaded</returns>
      public string[] GetAvailableSettingsGroupsToLoad(string dir, bool includeNonDisplayableGroups)
      {
         string[] settings = null;
         if (Directory.Exists(dir))
         {
            // At this point we have a directory full of settings.  This may not be all the settings groups, but whatever is there we can load.
            // The load order and requiredEnablers dictate whether a settings group will actually be loaded.
            string[] groupList = new string[m_SettingGroups.Count];
            int groupListLocation = -1;
            string[] dirs = Directory.GetDirectories(dir);
            int[] loadOrder = new int[m_SettingGroups.Count];

            foreach (string d in dirs)
            {
               if (Directory.GetFiles(d).Length == 0) continue;
               string name = null;
               string[] path = d.Split(new char[] { '\\', '/' });
               name = path[path.Length - 1];

               if (isSettingGroup(name))
               {
                  SettingsGroupType group = m_SettingGroups[name] as SettingsGroupType;
                  if (group != null)
                  {
                     if ((group.RequiredEnabler == null) || EnablerManager.IsDeviceEnabled(group.RequiredEnabler) || group.RequiredEnabler == "Spoke")
                     {
                        if (includeNonDisplayableGroups || (!String.IsNullOrEmpty(group.DisplayOrder) && group.DisplayOrder.Length > 0))
                        {
                           groupList[++groupListLocation] = group.Name;
                           if (String.IsNullOrEmpty(group.DisplayOrder))
                           {
                              loadOrder[groupListLocation] = 0;
                           }
                           else
                           {
                              loadOrder[groupListLocation] = int.Parse(
                                                                  group.DisplayOrder
                                                                 );
                           }
                        }
                     }
                  }
               }
            }   
            if (groupListLocation >= 0)
            {
               // Copy list into settings array
               settings = new string[groupListLocation + 1];
               Array.Sort(loadOrder, groupList, 0, groupListLocation + 1);
               Array.Copy(groupList, settings, groupListLocation + 1);
            }
         }
         return settings;
      }

      /// <summary>
      /// Retrieves a list of settings that can be saved to the current media.
      /// This will be in the order that they might appear in the settings portion of the admin settings
      /// This takes enabler dependacies into account.
      /// </summary>
      /// <returns></returns>
      public string[] GetAvailableSettingsGroupsToSave()
      {
         return GetAvailableSettingsGroupsToSave(ModeInteractive);
      }

      /// <summary>
      /// Retrieves a list of settings that can be saved to current media for the "mode" specified
      /// </summary>
      /// <param name="mode"></param>
      /// <returns></returns>
      public string[] GetAvailableSettingsGroupsToSave(string mode)
      {
         string[] settings = null;
         if (m_SettingGroups.Count != 0)
         {
            string[] groupList = new string[m_SettingGroups.Count];
            int[] displayList = new int[m_SettingGroups.Count];
            int groupListLocation = -1;
            foreach (Object o in m_SettingGroups.Values)
            {
               try
               {
                  SettingsGroupType group = o as SettingsGroupType;
                  if (group != null)
                  {
                     if (group.AvailableMode != null)
                     {
                        if (group.AvailableMode.IndexOf(mode) < 0)
                        {
                           _log.LogWarn("Skipping group {0}, not in correct mode", group.Name);
                           continue;
                        }
                     }
                  
                     if (group.RequiredEnabler == null || EnablerManager.IsDeviceEnabled(group.RequiredEnabler))
                     {
                        if (group.DisplayOrder != null && group.DisplayOrder.Length > 0)
                        {
                           groupList[++groupListLocation] = group.Name;
                           displayList[groupListLocation] = int.Parse(group.DisplayOrder);
                        }
                     }
                  }
               }
               catch (Exception ex)
               {
                  _log.LogWarn("Could not construct SettingsGroupType.  " + ex.ToString());
               }
            }
            if (groupListLocation >= 0)
            {
               // Copy list into settings array
               settings = new string[groupListLocation + 1];
               Array.Sort(displayList, groupList, 0, groupListLocation + 1);
               Array.Copy(groupList, settings, groupListLocation + 1);
            }
         }
         return settings;
      }

      /// <summary>
      /// Calculate whether a specified settings group can be restored to the system.
      /// </summary>
      /// <param name="sourceDir">the location of the settings on the media</param>
      /// <param name="settingsGroup">the settings group to query</param>
      /// <returns></returns>
      public Verification Verify(string sourceDir, string settingsGroup)
      {
         // If there are no restrictions to load, just return
         VerifyGroupType vGroup = m_VerifyGroups[settingsGroup] as VerifyGroupType;
         if (vGroup == null)
         {
            // No restriction set to load
            return Verification.OK;
         }

         // Look up the settings group for the required enabler
         SettingsGroupType group = m_SettingGroups[settingsGroup] as SettingsGroupType;
         if (group == null)
         {
            return Verification.Failed;
         }

         // Determine strings to match from Media
         string path = PathAccessor.Qualify(Path.Combine(sourceDir, settingsGroup));
         string enabler_list = GetEnabledListFromFile(path);

         // Determine strings to match from System
         string systemEnablers = null;
         string[] enablers = EnablerManager.GetEnabledList();
         foreach (string enabler in enablers)
         {
            if (EnablerManager.IsEnablerInCategory(enabler, group.RequiredEnabler))
            {
               if (systemEnablers == null)
               {
                  systemEnablers = enabler;
               }
               else
               {
                  systemEnablers = systemEnablers + "," + enabler;
               }
            }
         }

         // Evaluate results
         VerifyType vType;
         if (vGroup.PassIfList != null)
         {
            vType = vGroup.PassIfList as VerifyType;
            if (FindMatch(vType.ListOfChecks, enabler_list, systemEnablers))
               return Verification.OK;
         }
         if (vGroup.FailIfList != null)
         {
            vType = vGroup.FailIfList as VerifyType;
            if (FindMatch(vType.ListOfChecks, enabler_list, systemEnablers))
               return Verification.Failed;
         }
         if (vGroup.AskIfList != null)
         {
            vType = vGroup.AskIfList as VerifyType;
            if (FindMatch(vType.ListOfChecks, enabler_list, systemEnablers))
               return Verification.Ask;
         }

         return getVerficationValue(vGroup.Otherwise);
      }

      public XmlDocument SaveSettings(string destinationDir, string[] settingGroupsToSave)
      {
         return SaveSettings(destinationDir, settingGroupsToSave, ModeInteractive);
      }

      public XmlDocument SaveSettings(string destinationDir, string[] settingGroupsToSave, bool addNonDisplayedGroups)
      {
         return SaveSettings(destinationDir, settingGroupsToSave, ModeInteractive, addNonDisplayedGroups);
      }

      public XmlDocument SaveSettings(string destinationDir, string[] settingGroupsToSave, string mode)
      {
         return SaveSettings(destinationDir, settingGroupsToSave, mode, true);
      }
 
      public XmlDocument LoadSettings(string sourceDir, string[] settingsGroupsToLoad, bool isSavingOnlyPersonalitySettings)
      {
         return LoadSettings(sourceDir, settingsGroupsToLoad, isSavingOnlyPersonalitySettings, false, true);
      }

      public XmlDocument LoadSettings(string sourceDir, string[] settingsGroupsToLoad, bool isSavingOnlyPersonalitySettings, bool IsUpgrading)
      {
         return LoadSettings(sourceDir, settingsGroupsToLoad, isSavingOnlyPersonalitySettings, (IsUpgrading)? ModeUpgrade : ModeInteractive, true);
      }

      public XmlDocument LoadSettings(string sourceDir, string[] settingsGroupsToLoad, bool isSavingOnlyPersonalitySettings, bool IsUpgrading, bool loadHiddenSettings)
      {
         return LoadSettings(sourceDir, settingsGroupsToLoad, isSavingOnlyPersonalitySettings, (IsUpgrading)? ModeUpgrade : ModeInteractive, loadHiddenSettings);
      }

      public XmlDocument LoadSettings(string sourceDir, string[] settingsGroupsToLoad, bool isSavingOnlyPersonalitySettings, string mode)
      {
         return LoadSettings(sourceDir, settingsGroupsToLoad, isSavingOnlyPersonalitySettings, mode, true);
      }
      public XmlDocument LoadSettings(string sourcedir, string[] settingsGroupsToLoad, bool isSavingOnlyPersonalitySettings, string mode, bool loadHiddenSettings)
      {
         return LoadSettings(sourcedir, settingsGroupsToLoad, isSavingOnlyPersonalitySettings, mode, loadHiddenSettings, false);
      }
      public XmlDocument LoadSettings(string sourcedir, string[] settingsGroupsToLoad, bool isSavingOnlyPersonalitySettings, string mode, bool loadHiddenSettings, bool KARSOverride)
      {
         error = null;
         string creationDate = null;
         string sourceDir = PathAccessor.Qualify(sourcedir);

         // Double check that this is a SettingsCD.  The version.txt file will be written to the support directories.
         try
         {
            if (File.Exists(ConfigUtil.PathCombine(sourceDir, "version.txt")))
            {
               using(StreamReader reader = new StreamReader(ConfigUtil.PathCombine(sourceDir, "version.txt")))
               {
                  // Verifying the first line is mostly just a convenience.  If we need to we can make it really verify what it is
                  if (reader.ReadLine() == null)
                  {
                     _log.LogErr("No version.txt file exist in directory " + sourceDir);
                     addErrorMsg("Fatal", "Not a G4 Save/Load Settings CD");
                     return error;
                  }
                  else
                  {
                     creationDate = reader.ReadLine();
                     if (creationDate == null)
                     {
                        _log.LogWarn("No date was found in version.txt file");
                     }
                  }
               }
            }
         }
         catch (Exception) // If there is an exception thrown then we could not read version.txt
         {
            _log.LogErr("Could not read version.txt file");
            addErrorMsg("Fatal", "Could not read version.txt file");
            return error;
         }
         

         if (loadHiddenSettings)
         {
            settingsGroupsToLoad = addGroupsThatWereNotDisplayed(mode, settingsGroupsToLoad);
         }

         // Ignore the required enabler until it gets to individual settings.  If a Setting fails due to a required enabler
         // then just move on.
         settingsGroupsToLoad = SortLoadOrder(settingsGroupsToLoad);

         string groupListString = "Loading Groups: ";
         foreach (string group in settingsGroupsToLoad)
         {
            groupListString += group+",";
         }
         _log.LogInfo(groupListString);
         foreach (string group in settingsGroupsToLoad)
         {
            _log.LogInfo("Trying to Load " + group + " settings group");
            SettingsGroupType groupType = m_SettingGroups[group] as SettingsGroupType;
            string actualPath = Path.Combine(sourceDir, group);
            if (groupType.Folder != null)
            {
               actualPath = Path.Combine(sourceDir, groupType.Folder);
            }

            if (!Directory.Exists(actualPath))
            {
               _log.LogWarn("Settings folder for this group does not exist in:  " + actualPath);
            }
            else
            {
               bool restored = RestoreGroup(groupType, actualPath, isSavingOnlyPersonalitySettings, KARSOverride);
               if (restored && ModeUpgrade != mode)
               {
                    UpdatePlatformVer(actualPath, groupType.Name, creationDate);
               }
            }
         }

         if (error == null)
         {
            Cfg.SetString(TIME_STAMP, "LastLoadedPersonalityCD", DateTime.Now.ToString());
         }

         return error;
      }

      bool RestoreGroup(GroupType group, string settingPath, bool isSavingOnlyPersonalitySettings)
      {
         return RestoreGroup(group, settingPath, isSavingOnlyPersonalitySettings, false);
      }

      bool RestoreGroup(GroupType group, string settingPath, bool isSavingOnlyPersonalitySettings, bool KARSOverride)
      {
         _log.LogInfo("Restoring Settings Group " + group.Name);
         // Load Each Individual settings
         if (group == null)
         {
            return false;
         }
         string[] settingsFiles = null;
         if (CheckForHelpersDuringImport(settingPath, group, true))
         {
            RunLoadCommand(group, "before");
            // Sort the restore.  Allow the system to not restore all Settings in a Group
            settingsFiles = Directory.GetFiles(settingPath);
            if (group.importOrder != null && group.importOrder.Length > 0)
            {
               string[] importOrder = group.importOrder.Split(new char[] { ',' });
               List<string> sortedFiles = new List<string>(importOrder); //array from xml file
               List<string> files = new List<string>(settingsFiles); //array of files from DVD

               // remove any files from the array that are not on the DVD
               foreach (string l in importOrder)
               {
                  bool found = false;                
                  foreach (string f in settingsFiles)
                  {
                     string name = Path.GetFileNameWithoutExtension(f);
                     if (name.Equals(l))
                     {
                        found = true;
                        break;
                     }
                  }
                  if (!found)
                  {
                     sortedFiles.Remove(l);
                  }
               }

               //copy the sorted list back into the importorder array
               importOrder = new string[sortedFiles.Count];
               sortedFiles.CopyTo(importOrder);

               for (int i = 0; i < importOrder.Length; i++)
               {
                  for (int j = 0; j < settingsFiles.Length; j++)
                  {
                     int lastIndex = settingsFiles[j].LastIndexOf("\\");
                     string name = settingsFiles[j].Substring(lastIndex);
                     if (name.IndexOf(importOrder[i]) >= 0)
                     {
                        if (i == j)
                        {
                           break;
                        }
                        // swap elements
                        string temp = settingsFiles[i];
                        settingsFiles[i] = settingsFiles[j];
                        settingsFiles[j] = temp;
                        break;
                     }
                  }
               }
            }
            // Restore all the 'Settings'
            foreach (string file in settingsFiles)
            {
               if (file.IndexOf(".xml") != -1)
               {
                  LoadSetting(file, group, isSavingOnlyPersonalitySettings, KARSOverride);
               }
            }

            // Call any after methods
            RunLoadCommand(group, "after");
            CheckForHelpersDuringImport(settingPath, group, false);
            return true;
         }
         return false;
      }

      void InitializeSettingsGroup(string location)
      {
         // Store the entire XML file into data structures
         _log.LogInfo("Reading in the Save/Load Settings Config File");
         m_ImportExporter = new Hashtable();
         m_Editors = new Hashtable();
         m_SettingGroups = new Hashtable();
         m_Helpers = new Hashtable();
         m_VerifyGroups = new Hashtable();
         m_VerifiableSettingGroups = new Hashtable();

         XmlSerializer serializer = new XmlSerializer(typeof(SaveLoadSettingsConfig));
         string file = PathAccessor.Qualify(location);
         FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
         XmlReader reader = new XmlTextReader(fs) { XmlResolver = null };
         SaveLoadSettingsConfig rc = (SaveLoadSettingsConfig)serializer.Deserialize(reader);
         reader.Close();
         fs.Close();
         // Walk through the list of 'root' elements

         foreach (Object o in (object[])rc.Items)
         {
            if (o is ImporterExporterType)
            {
               if (!m_ImportExporter.ContainsKey(((ImporterExporterType)o).Name))
               {
                  m_ImportExporter[((ImporterExporterType)o).Name] = o;
               }
            }

            else if (o is EditorType)
            {
               if (!m_Editors.ContainsKey(((EditorType)o).Name))
               {
                  m_Editors[((EditorType)o).Name] = o;
               }
            }

            else if (o is SettingsGroupType)
            {
               if (!m_SettingGroups.ContainsKey(((GroupType)((SettingsGroupType)o)).Name))
               {
                  m_SettingGroups[((GroupType)((SettingsGroupType)o)).Name] = o;
               }
            }

            else if (o is HelperType)
            {
               if (!m_Helpers.ContainsKey(((HelperType)o).Name))
               {
                  m_Helpers[((HelperType)o).Name] = o;
               }
            }

            else if (o is VerifyGroupType)
            {
               if (!m_VerifyGroups.ContainsKey(((VerifyGroupType)o).Name))
               {
                  m_VerifyGroups[((VerifyGroupType)o).Name] = o;
               }
            }
            else if (o is VerifiableSettingsGroupType)
            {
               if (!m_VerifiableSettingGroups.ContainsKey(((GroupType)((VerifiableSettingsGroupType)o)).Name))
               {
                  m_VerifiableSettingGroups[((GroupType)((VerifiableSettingsGroupType)o)).Name] = o;
               }
            }


         }
         // Load in KARSOverrides if present
         try
         {
            serializer = new XmlSerializer(typeof(KARSSettingsConfig));
            location = PathAccessor.Qualify(KARS_CONF_FILE);

            file = PathAccessor.Qualify(location);
            fs = new FileStream(file, FileMode.Open, FileAccess.Read);
            reader = new XmlTextReader(fs) { XmlResolver = null };
            KARSSettingsConfig kars = (KARSSettingsConfig)serializer.Deserialize(reader);
            reader.Close();
            fs.Close();

            // Walk through the list of 'root' elements
            foreach (Object o in (object[])kars.Items)
            {
               if (o is KARSOverrideType)
               {
                  KARSOverrideType node = (KARSOverrideType)o;
                  // find group
                  if (m_SettingGroups.ContainsKey(node.SettingsGroup))
                  {
                     SettingsGroupType Group = m_SettingGroups[node.SettingsGroup] as SettingsGroupType;
                     for (int m = 0; m < ((GroupType)Group).Settings.Length; m++)
                     {
                        if (((SettingType)((GroupType)Group).Settings[m]).Name.Equals(node.SettingName))
                        {
                           ((SettingType)((GroupType)Group).Settings[m]).KARSType = node.Load;
                           if (node.Value != null)
                           {
                              ((SettingType)((GroupType)Group).Settings[m]).KARSValue = node.Value;
                           }
                           m = ((GroupType)Group).Settings.Length;
                        }
                     }
                  }
               }
            }
         }
         catch (Exception)
         {
            _log.LogDebug("No KARSOverride file to load");
         }
      }

      bool isSettingGroup(string name)
      {
         try
         {
            foreach (Object o in m_SettingGroups.Values)
            {
               SettingsGroupType group = o as SettingsGroupType;
               if (group != null && group.Name == name)
                  return true;
            }
         }
         catch (Exception)
         {
            _log.LogErr("Could not construct SettingsGroupType");
         }
         return false;
      }

      bool CheckForHelpersDuringExport(string dest, GroupType group, bool before)
      {
         if (group.settingHelper != null)
         {
            if ((((group.HelpBeforeAfter.ToLower()).Equals("before")) == before)
                || ((group.HelpBeforeAfter.ToLower()).Equals("both"))
               )
            {
               HelperType helper = (HelperType)m_Helpers[group.settingHelper];
               string reason;
               Object o = ClassCreator.NewInstance(helper.Assembly, helper.Class, out reason);
               if( o == null )
               {
                  _log.LogErr( "Could not construct Helper Class " + helper.Class + ": " + reason );
               }
               if (o is ISettingsHelper)
               {
                  XmlDocument errorDoc = ((ISettingsHelper)o).HelpDuringExport(dest, group, !before);
                  if (errorDoc != null)
                  {
                     addErrorMsg(Path.GetFileName(dest), "Warning - Could not save all Settings for group");
                     return false;
                  }
               }
            }
         }
         return true;
      }

      bool CheckForHelpersDuringImport(string filepath, GroupType group, bool before)
      {
         if (group.settingHelper != null)
         {
            if ((((group.HelpBeforeAfter.ToLower()).Equals("before")) == before)
               || ((group.HelpBeforeAfter.ToLower()).Equals("both"))
            )
            {
               HelperType helper = (HelperType)m_Helpers[group.settingHelper];
               string reason;
               Object o = ClassCreator.NewInstance(helper.Assembly, helper.Class, out reason);
               if (o is ISettingsHelper)
               {
                  XmlDocument errorDoc = ((ISettingsHelper)o).HelpDuringImport(filepath, group, !before);
                  if (errorDoc != null)
                  {
                     addErrorMsg( errorDoc, Path.GetFileName( filepath ) );
                     return false;
                  }
               }
            }
         }
         return true;
      }

      /// <summary>
      /// Adds an error message for the specified group to the list of errors
      /// </summary>
      /// <param name="msg"></param>
      void addErrorMsg(string groupName, string msg)
      {
         if (error == null)
         {
            error = new XmlDocument();
            XmlNode n = error.CreateElement("SaveLoadSettingsMgr-ErrorFile");
            error.AppendChild(n);
         }
         XmlNode element = null;
         if (groupName.ToLower().Equals("fatal"))
         {
            element = error.CreateElement(groupName);
         }
         else
         {
            element = error.CreateElement("Group");
            XmlAttribute a = error.CreateAttribute("Name");
            a.Value = groupName;
            element.Attributes.Append(a);
         }
         element.InnerText = msg;
         error.DocumentElement.AppendChild(element);
      }

      void addErrorMsg(XmlDocument sourceDoc, string groupName)
      {
         if (error == null)
         {
            error = new XmlDocument();
            XmlElement n = error.CreateElement("SaveLoadSettingsMgr-ErrorFile");
            error.AppendChild(n);
         }
         XmlNode element = null;

         if (groupName.ToLower().Equals("fatal"))
         {
            element = error.CreateElement(groupName);
         }
         else
         {
            element = error.CreateElement("Group");
            XmlAttribute a = error.CreateAttribute("Name");
            a.Value = groupName;
            element.Attributes.Append(a);
         }
         // Import all the Child nodes from Source Doc into Error Doc
         foreach (XmlNode node in sourceDoc.ChildNodes)
         {
            XmlNode importedNode = error.ImportNode(node, true);
            element.AppendChild(importedNode);
         }
         error.DocumentElement.AppendChild(element);
      }

      bool ErrorExists { get { return error != null && error.DocumentElement.ChildNodes.Count > 0; } }

      /// <summary>
      /// This populates a groupList with groups that were NOT displayed in the admin.  This would only be used when restoring settings.
      /// When restoring an entire CD, the settings groups that were not displayed are assumed to be long term in nature ie "Do no wish to become satellite"
      /// 
      /// </summary>
      /// <param name="mode"></param>
      /// <param name="groupList"></param>
      string[] addGroupsThatWereNotDisplayed(string mode, string[] groupList)
      {
         if (m_SettingGroups.Count != 0)
         {
            //copy the original list of groupNames into a newGroupList
            List<string> newGroupList;
            if (groupList == null)
            {
               newGroupList = new List<String>();
            }
            else
            {
               newGroupList = new List<string>(groupList);
            }
            foreach (Object o in m_SettingGroups.Values)
            {
               SettingsGroupType group = o as SettingsGroupType;
               if (group != null)
               {
                  if (group.DisplayOrder == null || group.DisplayOrder.Length == 0)
                  {
                     if (mode == null || group.AvailableMode == null || group.AvailableMode.IndexOf(mode) >= 0)
                     {
                        // not displayed so add it
                        newGroupList.Add(group.Name);
                     }
                  }
               }
            }
            string[] orderedList;
            //if the size of the newGroupList has changed, copy it to the actual array and return the array
            if (newGroupList.Count > 0)
            {
               if (groupList == null || newGroupList.Count > groupList.Length)
               {
                  orderedList = new string[newGroupList.Count];
                  newGroupList.CopyTo(orderedList);
                  return orderedList;
               }
            }
         }
         return groupList;
      }


      string[] SortLoadOrder(string[] groupList)
      {
         int[] loadOrder = new int[groupList.Length];
         int tempLoadOrder = groupList.Length + 1; //This is just a temporary counter so that we don't mix the loadorder with non-specified topics.
         for (int i = 0; i < groupList.Length; i++)
         {
            SettingsGroupType group = m_SettingGroups[groupList[i]] as SettingsGroupType;
            // Unspecified settings go last.
            if (group == null || group.LoadOrder == null || group.LoadOrder.Length == 0)
            {
               loadOrder[i] = tempLoadOrder++;
            }
            else
            {
               loadOrder[i] = int.Parse(group.LoadOrder);
            }
         }
         Array.Sort(loadOrder, groupList);
         return groupList;
      }

      void LoadSetting(string filepath, GroupType group, bool isSavingOnlyPersonalitySettings)
      {
         LoadSetting(filepath, group, isSavingOnlyPersonalitySettings,false);
      }

      void RunLoadCommand(GroupType group, string BeforeOrAfter)
      {
         string prog = "";
         string args = "";
         if (group.LoadCommands == null)
         {
            return;
         }
         for (int j = 0; j < group.LoadCommands.Length; j++)
         {
            LoadCommandType command = group.LoadCommands[j] as LoadCommandType;
            if (command.RequiredEnabler == null || EnablerManager.IsDeviceEnabled(command.RequiredEnabler))
            {
               if (BeforeOrAfter.ToLower().Equals("before"))
               {
                  prog = command.BeforeProgram;
                  args = command.BeforeArgs;
               }
               else
               {
                  prog = command.AfterProgram;
                  args = command.AfterArgs;
               }

               // Run all the 'programs' involved
               if (!(String.IsNullOrEmpty(prog)))
               {
                  _log.LogInfo("SaveLoadSettingsMgr: Running program: " + prog + " with arguments: " + args + " " + BeforeOrAfter + " loading settings.");
                  Process.Start(prog, args);
               }
            }
         }
      }

      SettingType FindSetting(string filename, GroupType group)
      {
         if (group.Settings == null)
         {
            return null;
         }
         foreach (Object o in group.Settings)
         {
            SettingType setting = o as SettingType;
            string settingFileName = setting.Name + ".xml";
            if (setting != null && settingFileName == Path.GetFileName(filename))
            {
               return setting;
            }
         }
         return null;
      }

      //We can add all settings with version numbers.  Find the "Verson Number" section in the revision and check against the
      //Current Version

      double GetVersionInFile(XmlDocument doc)
      {
         // Catch all errors.  Ignore the version number
         // AND any user itterface errors.
         try
         {
            XmlNode node;
            // Current Behavior.  Named Version
            if (doc.SelectSingleNode("//Version") != null)
            {
               node = doc.SelectSingleNode("//Version");
            }
            // Pre-F8.2.  Named SaveSettingsVersion
            else
            {
               node = doc.SelectSingleNode("//SaveSettingsVersion");
            }
            if (node != null)
            {
               string version = node.InnerText;
               if (version != null)
               {
                  return Double.Parse(version);
               }
            }
         }

         catch (Exception)
         {
            _log.LogInfo("SaveLoadSettingsMgr: Error getting version from XML file.");
         }
         return -1; //If we are here then the version number does not exist within the file.
      }


      // Check for 'EnablerList.txt'
      // Parse and Decide Restore Or Safe!
      string GetEnabledListFromFile(string dir)
      {
         if (!Directory.Exists(dir))
         {
            return null;
         }
         if (!File.Exists(Path.Combine(dir, "EnablerList.txt")))
         {
            return null;
         }
         string strLine = null;
         using (StreamReader sr = new StreamReader(Path.Combine(dir, "EnablerList.txt")))
         {
            strLine = sr.ReadLine();
         }
         return strLine;
      }

      bool FindMatch(object[] enablerGroup, string CDContains, string SystemContains)
      {
         foreach (object o in enablerGroup)
         {
            VerifyEnablerType veType = o as VerifyEnablerType;
            if (veType != null && (ExactMatch(veType.CDContains, CDContains) && ExactMatch(veType.SystemContains, SystemContains)))
            {
               return true;
            }
         }

         return false;
      }

      bool ExactMatch(string temp1, string temp2)
      {
         if (temp1 == null && temp2 == null)
         {
            return true;
         }
         if (temp1 == null)
         {
            return false;
         }
         if (temp2 == null)
         {
            return false;
         }
         // Split into comma seperated lists
         string[] CD = temp1.Split(new char[] { ',' });
         string[] Sys = temp2.Split(new char[] { ',' });

         if (CD.Length != Sys.Length)
         {
            return false;
         }
         foreach (string enabler in CD)
         {
            if (Array.IndexOf(Sys, enabler) == -1)
            {
               return false;
            }
         }
         return true;
      }


      Verification getVerficationValue(string state)
      {
         if (state == null)
         {
            return Verification.OK;
         }
         state = state.ToLower();
         switch (state)
         {
            case ("fail"):
               return Verification.Failed;
            case ("pass"):
               return Verification.OK;
            case ("ask"):
               return Verification.Ask;
         }
         return Verification.OK;
      }
    
      void UpdatePlatformVer(string filePath, string groupUIName)
      {
          UpdatePlatformVer(filePath, groupUIName, null);
      }

      //===========================================================================================
       void UpdatePlatformVer(string filePath, string groupUIName, string cdCreationDate)
       {
         //Get the current date
         DateTime current_date = DateTime.Now;
         string formatted_install_date = current_date.Year + "-" + current_date.Month + "-" + current_date.Day;

         //Determine the Announce date based on the settings cd
         DateTime dvd_create_date = DateTime.MinValue;
         if (cdCreationDate == null)
         {
            dvd_create_date = File.GetCreationTime(filePath);
         }
         else
         {
            dvd_create_date = DateTime.Parse(cdCreationDate);
         }
         
         //Entry formats: "Print Settings, created  2011-8-6-10:10:10, loaded 2012-8-8"  
         string group_name = ParseGroupName(groupUIName);  
         string create_date = String.Format(" {0}-{1}-{2}-{3}:{4}:{5}", dvd_create_date.Year, dvd_create_date.Month, dvd_create_date.Day,
                                            dvd_create_date.Hour, dvd_create_date.Minute, dvd_create_date.Second);
         string newLine = String.Format("{0}, created {1}, loaded {2}", group_name, create_date, formatted_install_date);

         //Connect to the platform file
         string installerFilename = PathAccessor.Qualify("{platformver-loc}");
         StreamWriter w = null;

         try
         {
            w = File.AppendText(installerFilename);
            w.WriteLine(newLine);
            w.Close();
         }
         catch (Exception e)
         {
            if (w != null)
            {
               w.Close();
            }
            _log.LogErr("Failed to update {0}: {1}", installerFilename, e.ToString());
         }
       }
      //===========================================================================================
      /*
      * This function will parse a setting group name into something more readable.  This function takes the input appends the word "settings"
      * to the end of the input if it doesn't contain the word; then it parses the word to match specific camel conventions.
      */
      private string ParseGroupName(string gName)
      {
         //Regular Expression stuff here
         if (gName.ToLower().IndexOf("settings") == -1)
         {
            gName += " Settings";
         }

         // Will fix file names like BackgroundStartUp to be: Background Start Up
         MatchCollection matches = Regex.Matches(gName, "[A-Z]+[a-z]*");
         string name = "";
         if (matches != null && matches.Count > 0)
         {
            for (int i = 0; i < matches.Count; i++)
            {
               Match m = matches[i];
               name += m.Value;
               if (i != matches.Count - 1)
                  name += " ";
            }
         }
         else
         {
            name = gName;
         }

         return name;
      }

      /// <summary>
      /// This function determines if a group setting can be loaded to the system.
      /// </summary>
      /// <param name="settingGroupName"></param>
      /// <returns></returns>
      public bool CanLoadVerifiableGroup(string settingGroupName)
      {
         bool retVal = true;
         if (m_VerifiableSettingGroups.ContainsKey(settingGroupName))
         {
            //First see if there are any verifiable settings values in the verifiable settings location
            //if not return false
            try
            {
               string path = Path.Combine(PathAccessor.Qualify(VERIFIABLE_SETTINGS_LOCATION), settingGroupName);

               if (!Directory.Exists(path))
               {
                  retVal = false;
               }
               else if (Directory.GetFiles(path).Length == 0)
               {
                  retVal = false;
               }
            }
            catch (Exception)
            {
               retVal = false;
            }

            if (retVal)
            {
                //Now check the required enabler of the group
                try
                {
                    string requiredEnabler = ((GroupType)m_VerifiableSettingGroups[settingGroupName]).RequiredEnabler;
                    if (requiredEnabler == null)
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = EnablerManager.IsDeviceEnabled(requiredEnabler);
                    }
                }
                catch (Exception e)
                {
                    string error = e.Message;
                    retVal = false;
                }
            }
         }
         else
         {
            retVal = false;
         }
         return retVal;
      }

      /// <summary>
      /// This is the simple labeled version of the setting group settings
      /// </summary>
      /// <param name="settingName"></param>
      /// <returns></returns>
      public string GetVerifiableSettingsUIName(string settingName)
      {
         return (((GroupType)m_VerifiableSettingGroups[settingName]).UIName);
      }

      /// <summary>
      /// This will return a list of the Verifiable Settings Group names that are listed in the config file
      /// and are eligible to display (no required enabler or the required enabler is enabled)
      /// </summary>
      /// <returns></returns>
      public List<string> GetVerifiableSettingsGroups()
      {
         List<string> groupList = new List<string>();
         if (m_VerifiableSettingGroups.Count == 0)
         {
            return groupList;
         }
         foreach (Object o in m_VerifiableSettingGroups.Values)
         {
            try
            {
               VerifiableSettingsGroupType group = o as VerifiableSettingsGroupType;
               if (group != null)
               {
                  if (((GroupType)group).RequiredEnabler == null || EnablerManager.IsDeviceEnabled(((GroupType)group).RequiredEnabler))
                  {
                        groupList.Add(((GroupType)group).Name);
                  }
               }
            }
            catch (Exception ex)
            {
               _log.LogWarn("Could not construct VerifiableSettingsGroupType.  " + ex.ToString());
            }
         }
         return groupList;
      }

      /// <summary>
      /// This returns a list of the verifiable Settings Groups that have settings on the SafeLocation.
      /// This path is defined by VERIFIABLE_SETTINGS_LOCATION
      /// </summary>
      /// <returns></returns>
      public List<string> GetVerifiableSettingsGroupsToLoad()
      {
         List<string> settings = new List<string>();
         string path = PathAccessor.Qualify(VERIFIABLE_SETTINGS_LOCATION);
         if (Directory.Exists(path))
         {
            string[] directories = Directory.GetDirectories(path);
            List<string> settingsGroupList = GetVerifiableSettingsGroups();
            foreach (string d in directories)
            {
               if (Directory.GetFiles(d).Length == 0)
               {
                  continue;
               }

               string[] paths = d.Split(new char[] { '\\', '/' });
               string settingNameOnFile = paths[paths.Length - 1];
               
               if (settingsGroupList.Contains(settingNameOnFile))
               {
                  settings.Add(settingNameOnFile);
               }
            }
         }
         return settings;
      }

      /// <summary>
      /// This sorts the incoming list based on the setting group configuration file.
      /// </summary>
      /// <param name="listToSort"></param>
      /// <returns></returns>
      public List<string> SortVerifiableSettingsGroup(List<string> listToSort)
      {
         int[] loadOrder = new int[listToSort.Count];
         int tempLoadOrder = listToSort.Count + 1; //This is just a temporary counter so that we don't mix the loadorder with non-specified topics.
         for (int i = 0; i < listToSort.Count; i++)
         {
            GroupType group = m_VerifiableSettingGroups[listToSort[i]] as GroupType;
            // Unspecified settings go last.
            if (group == null || group.LoadOrder == null || group.LoadOrder.Length == 0)
            {
               loadOrder[i] = tempLoadOrder++;
            }
            else
            {
               loadOrder[i] = int.Parse(group.LoadOrder);
            }
         }
         String[] listString = listToSort.ToArray();
         Array.Sort(loadOrder, listString);

         return new List<String>(listString);
      }

      /// <summary>
      /// This function will try to restore all the settings that are
      /// listed within the Verifiable Setting Group.
      /// </summary>
      /// <param name="vSettingGroup"></param>
      public VerifiableSettingErrorCode LoadVerifableSetting(string vSettingGroup)
      {
         //First determine if the group exists within the XML
         GroupType settingGroup = m_VerifiableSettingGroups[vSettingGroup] as GroupType;
         if (settingGroup == null)
         {
            return VerifiableSettingErrorCode.SettingGroupDoesNotExist;
         }
         //Second check to see if the path exists
         string path = PathAccessor.Qualify(Path.Combine(VERIFIABLE_SETTINGS_LOCATION, vSettingGroup));
         if (!Directory.Exists(path))
         {
            return VerifiableSettingErrorCode.SettingGroupDirectoryDoesNotExist;
         }
         
         //And third, see if we can load this setting
         if (CanLoadVerifiableGroup(vSettingGroup))
         {
            // Restore here
            bool DidFatalSettingsFail = false;
            //First copy the contents of the vSettings directory into the TEMPORARY DIRECTORY
            if (CopyToTempLocation(VERIFIABLE_SETTINGS_LOCATION, vSettingGroup))
            {
               // Restore from the temp location
               DidFatalSettingsFail = RestoreGroup(settingGroup, PathAccessor.Qualify(Path.Combine(TemporaryLocation, vSettingGroup)), false);
            }
            if (DidFatalSettingsFail)
            {
               //the fatal settings were restored
               return VerifiableSettingErrorCode.OK;
            }
            else
            {
               return VerifiableSettingErrorCode.Unknown;
            }
         }
         else
         {
            return VerifiableSettingErrorCode.Unknown;
         }
      }

      /// <summary>
      /// This function will copy a subsection into the Temporary Location
      /// </summary>
      public bool CopyToTempLocation(string sourceDir, string folderName)
      {
         return CopyFolder(sourceDir, folderName, TemporaryLocation);
      }
      /// <summary>
      /// The location that is used to function as a storage place for incoming settings.
      /// </summary>
      public string TemporaryLocation { get { return TEMPORARY_LOCATION; } }

      /// <summary>
      /// Call this function to delete the entire contents of the temporary location.
      /// This location is not impacted by this settings manager.  It is used for general
      /// purposes by the application.
      /// </summary>
      public void EmptyOutTempLocation()
      {
         string tempPath = PathAccessor.Qualify(TemporaryLocation);
         if (Directory.Exists(tempPath))
         {
            Directory.Delete(tempPath, true);
         }
      }

      /// <summary>
      /// 
      /// This function will take a settings group directory and copy it to a seperate directory.
      /// </summary>
      /// <param name="sourceDir">Root of the location where files are stored.</param>
      /// <param name="folderName">The folder that the system should be copying.</param>
      /// <param name="destDir">Where the settings group should be copied to.</param>
      /// <returns></returns>
      private bool CopyFolder(string sourceDir, string folderName, string destDir)
      {
         // First check to see if the directory exist where we are supposed
         // to be copying from.
         string copySrc = PathAccessor.Qualify(Path.Combine(sourceDir, folderName));
         if (!Directory.Exists(copySrc))
         {
            return false;
         }

         // Also verify what we are trying to copy is not an empty set of settings
         string[] settings = Directory.GetFiles(copySrc);
         if (settings.Length == 0)
         {
             return false;
         }

         string copyDst = PathAccessor.Qualify(Path.Combine(destDir, folderName));
         // Make sure that the destDir is empty complete
         //before we are trying to copy we should also delete the
         //sub folder too, incase its not empty.
         if (Directory.Exists(copyDst))
         {
            // Don't have to worry about not finding
            // the folder because the above check is
            // a double check to make sure.
            Directory.Delete(copyDst, true);
         }
         Directory.CreateDirectory(copyDst);

         // Copy all the file in the destination directory
         foreach (string settingFile in settings)
         {
            string justFile = Path.GetFileName(settingFile);
            string destPath = Path.Combine(copyDst, justFile);
            File.Copy(settingFile, destPath, true);
         }

         // This function should 'know' if the copy worked correctly.
         // Do this by checking that files now exist in the
         // destination folder
         settings = Directory.GetFiles(copyDst);
         if (settings.Length == 0)
         {
             Directory.Delete(copyDst, true);
             return false; //No setting exist
         }
       
         return true;
      }

      /// <summary>
      /// Call this method to remove the values in the SafeLocation for the specified
      /// settings group being sent in the parameters
      /// </summary>
      /// <param name="vSettingGroupToDelete"></param>
      public void DeleteVerifiableSettingsValues(string vSettingGroupToDelete)
      {
         string pathname = Path.Combine(PathAccessor.Qualify(VERIFIABLE_SETTINGS_LOCATION), vSettingGroupToDelete);
         if (Directory.Exists(pathname))
         {
            Directory.Delete(pathname, true);
         }
      }


       #region For testing Purposes
      internal string[] AddGroupsThatWereNotDisplayed(string mode, string[] groupList)
      {
         return addGroupsThatWereNotDisplayed(mode, groupList);
      }
      #endregion
   }
}
