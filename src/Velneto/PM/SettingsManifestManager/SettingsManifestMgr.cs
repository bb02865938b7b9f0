using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.PM.SettingsManifestManager
{
    /// <summary>
    /// One verifiable settings group in a settings manifest, with the time its values were last saved.
    /// </summary>
    public interface ISettingsEntry
    {
        string VerifiableGroupName { get; }
        DateTime LastUpdated { get; }
    }

    /// <summary>
    /// A verifiable settings group that two manifests hold with different times.
    /// </summary>
    public interface ISettingsEntryDifference
    {
        ISettingsEntry EntryA { get; }
        ISettingsEntry EntryB { get; }
        bool EntryAIsNewer { get; }
    }

    /// <summary>
    /// The settings manifest: which verifiable settings groups the kiosk holds (Current) and which it keeps a
    /// verified copy of in the safe location (Safe), and when each was saved.
    /// </summary>
    public interface ISettingsManifestSupport
    {
        bool Enabled { get; }

        List<ISettingsEntryDifference> GetDifferences(ManifestType manifestA, ManifestType manifestB,
                                                      out List<ISettingsEntry> AOnlyEntries, out List<ISettingsEntry> BOnlyEntries);

        /// <summary>
        /// Make the target manifest's groups match the source's: from Safe to Current the safe copies are loaded
        /// into the kiosk's settings, from Current to Safe the kiosk's settings are saved into the safe location.
        /// </summary>
        void MergeEntry(List<ISettingsEntry> entries, ManifestType sourceManifest, ManifestType targetManifest);
    }

    internal class SettingsEntry : ISettingsEntry
    {
        public SettingsEntry(string name, DateTime lastUpdated)
        {
            VerifiableGroupName = name;
            LastUpdated = lastUpdated;
        }
        public string VerifiableGroupName { get; private set; }
        public DateTime LastUpdated { get; private set; }
    }

    internal class SettingsEntryDifference : ISettingsEntryDifference
    {
        public SettingsEntryDifference(ISettingsEntry a, ISettingsEntry b)
        {
            EntryA = a;
            EntryB = b;
        }
        public ISettingsEntry EntryA { get; private set; }
        public ISettingsEntry EntryB { get; private set; }
        public bool EntryAIsNewer { get { return EntryA.LastUpdated > EntryB.LastUpdated; } }
    }

    /// <summary>
    /// Keeps the settings manifests as config sets (ManifestBase) and the verified copies of the groups' values in
    /// the verifiable settings location, where SaveLoadSettingsMgr.LoadVerifableSetting restores them from.
    /// Disabled (does nothing) unless SettingsManifestSettings\Enabled is set.
    /// </summary>
    public class SettingsManifestMgr : ManifestBase, ISettingsManifestSupport
    {
        // the folder that SaveLoadSettingsMgr's CanLoadVerifiableGroup / LoadVerifableSetting read
        static readonly string VerifiableSettingsLocation = "{SafeLocation}\\SettingsManifest\\VerifiableSettings";
        static readonly string LastUpdatedConfigName = "LastUpdated";

        #region ManifestBase settings
        protected override string DeviceLoggingSourceName { get { return "SettingsManifest"; } }
        protected override string LoggingSourceName { get { return "SettingsManifest"; } }
        protected override string ManifestSystemMutexName { get { return "SettingsManifestMgrMutex"; } }
        protected override string PrivateRootCfgKey { get { return "SettingsManifestSettings"; } }
        protected override string CurrentManifestRootCfgKey { get { return "CurrentSettingsManifest"; } }
        protected override string SafeManifestRootCfgKey { get { return "SafeSettingsManifest"; } }
        protected override string ReferenceManifestRootCfgKey { get { return "ReferenceSettingsManifest"; } }
        protected override string ExternalManifestRootCfgKey { get { return "ExternalSettingsManifest"; } }
        protected override int ManifestVersion { get { return 1; } }
        #endregion

        /// <summary>
        /// The groups (comma separated) were changed: the Current manifest records it, and when the new values are
        /// valid (saved, licensed, registered: as the caller knows them) they are also saved as the safe copy.
        /// </summary>
        public void SaveSettingsGroups(string settingsGroups, bool settingsAreValid)
        {
            if (!Enabled || string.IsNullOrEmpty(settingsGroups))
            {
                return;
            }
            foreach (string group in settingsGroups.Split(','))
            {
                string name = group.Trim();
                if (name.Length == 0)
                {
                    continue;
                }
                if (settingsAreValid)
                {
                    SaveToSafe(name);
                }
                else
                {
                    SetEntry(ManifestType.Current, name, DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Settings were loaded (from a settings disk or the hard disk): the kiosk's values of every group that the
        /// safe manifest holds are now the newest, and are saved as the safe copies.
        /// </summary>
        public void SettingsWereLoaded()
        {
            if (!Enabled)
            {
                return;
            }
            MergeEntry(GetEntries(ManifestType.Safe), ManifestType.Current, ManifestType.Safe);
        }

        public List<ISettingsEntryDifference> GetDifferences(ManifestType manifestA, ManifestType manifestB,
                                                             out List<ISettingsEntry> AOnlyEntries, out List<ISettingsEntry> BOnlyEntries)
        {
            List<ISettingsEntryDifference> differences = new List<ISettingsEntryDifference>();
            List<ISettingsEntry> entriesA = GetEntries(manifestA);
            List<ISettingsEntry> entriesB = GetEntries(manifestB);
            AOnlyEntries = new List<ISettingsEntry>();
            BOnlyEntries = new List<ISettingsEntry>(entriesB);
            foreach (ISettingsEntry a in entriesA)
            {
                ISettingsEntry b = BOnlyEntries.Find(e => e.VerifiableGroupName == a.VerifiableGroupName);
                if (b == null)
                {
                    AOnlyEntries.Add(a);
                    continue;
                }
                BOnlyEntries.Remove(b);
                if (a.LastUpdated != b.LastUpdated)
                {
                    differences.Add(new SettingsEntryDifference(a, b));
                }
            }
            return differences;
        }

        public void MergeEntry(List<ISettingsEntry> entries, ManifestType sourceManifest, ManifestType targetManifest)
        {
            if (!Enabled || entries == null)
            {
                return;
            }
            foreach (ISettingsEntry entry in entries)
            {
                string name = entry.VerifiableGroupName;
                if (sourceManifest == ManifestType.Safe && targetManifest == ManifestType.Current)
                {
                    SaveLoadSettingsMgr.VerifiableSettingErrorCode result = SaveLoadSettingsMgr.Instance.LoadVerifableSetting(name);
                    if (result != SaveLoadSettingsMgr.VerifiableSettingErrorCode.OK)
                    {
                        LoggingHelper.LogErr("Could not restore the safe settings of " + name + ": " + result);
                        continue;
                    }
                    ISettingsEntry safe = GetEntry(ManifestType.Safe, name);
                    SetEntry(ManifestType.Current, name, safe != null ? safe.LastUpdated : DateTime.Now);
                }
                else if (sourceManifest == ManifestType.Current && targetManifest == ManifestType.Safe)
                {
                    SaveToSafe(name);
                }
                else
                {
                    ISettingsEntry source = GetEntry(sourceManifest, name);
                    SetEntry(targetManifest, name, source != null ? source.LastUpdated : DateTime.Now);
                }
            }
        }

        void SaveToSafe(string name)
        {
            System.Xml.XmlDocument errors = SaveLoadSettingsMgr.Instance.SaveSettings(VerifiableSettingsLocation, new string[] { name });
            if (errors != null)
            {
                LoggingHelper.LogErr("Could not save the settings group " + name + " to the safe location: " + errors.OuterXml);
                return;
            }
            DateTime now = DateTime.Now;
            SetEntry(ManifestType.Current, name, now);
            SetEntry(ManifestType.Safe, name, now);
            UpdateDeviceHistoryLog("Settings saved," + name);
        }

        string EntriesKey(ManifestType manifestType)
        {
            return ConvertManifestTypeToCfgKey(manifestType) + "\\" + CfgSet.Entries;
        }

        List<ISettingsEntry> GetEntries(ManifestType manifestType)
        {
            List<ISettingsEntry> entries = new List<ISettingsEntry>();
            if (!ManifestExists(manifestType))
            {
                return entries;
            }
            string[] names = Cfg.GetSubKeyNames(EntriesKey(manifestType));
            if (names != null)
            {
                foreach (string name in names)
                {
                    ISettingsEntry entry = GetEntry(manifestType, name);
                    if (entry != null)
                    {
                        entries.Add(entry);
                    }
                }
            }
            return entries;
        }

        ISettingsEntry GetEntry(ManifestType manifestType, string name)
        {
            DateTime lastUpdated;
            string value = Cfg.GetString(EntriesKey(manifestType) + "\\" + name, LastUpdatedConfigName, null);
            if (value == null || !DateTime.TryParse(value, out lastUpdated))
            {
                return null;
            }
            return new SettingsEntry(name, lastUpdated);
        }

        void SetEntry(ManifestType manifestType, string name, DateTime lastUpdated)
        {
            LockManifest();
            try
            {
                CreateManifest(manifestType);
                Cfg.CreateSubKey(EntriesKey(manifestType), name);
                Cfg.SetString(EntriesKey(manifestType) + "\\" + name, LastUpdatedConfigName, lastUpdated.ToString("s"));
                if (manifestType == ManifestType.Current)
                {
                    UpdateManifestAttributes();
                }
            }
            finally
            {
                UnLockManifest();
            }
        }
    }
}
