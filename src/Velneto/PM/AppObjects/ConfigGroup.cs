namespace Velneto.PM.AppObjects
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.DestinationSupport;

    /// <summary>
    /// This class wraps a config group (mtcg xml) entry.
    /// </summary>
    internal class ConfigGroup
    {
        private string _groupKey;
        private ArrayList _destinations;
        private ArrayList _serviceLevels;
        private Dictionary<string, Setting> _settings;

        public ConfigGroup(string groupKey)
        {
            _groupKey = groupKey;
        }

        /// <summary>
        /// Gets Settings dictionary.
        /// </summary>
        private Dictionary<string, Setting> Settings
        {
            get
            {
                if (_settings == null)
                {
                    // load all settings
                    _settings = new Dictionary<string, Setting>();
                    string[] settingNames = Cfg.GetSubKeyNames(GroupSettingsConfigPath);
                    foreach (string settingName in settingNames)
                    {
                        _settings[settingName] = new Setting(GroupSettingsConfigPath + @"\" + settingName);
                    }
                }

                return _settings;
            }
        }

        /// <summary>
        /// Gets media types from config.
        /// </summary>
        private bool GetMediaTypes(out eMediaType[] media)
        {
            media = null;
            bool success = false;

            string[] mediaTypes = Cfg.GetValueNames(Path.Combine(GroupPrivateConfigPath, "mediatypes"));
            ArrayList mAryList = new ArrayList();
            if (null != mediaTypes && 0 < mediaTypes.Length)
            {
                eMediaType mt;
                foreach (string mtype in mediaTypes)
                {
                    try
                    {
                        mt = (eMediaType)Enum.Parse(typeof(eMediaType), mtype, true);
                        mAryList.Add(mt);
                        success = true;
                    }
                    catch
                    {
                    }
                }
            }

            media = (eMediaType[])mAryList.ToArray(typeof(eMediaType));
            return success;
        }

        /// <summary>
        /// Gets a setting.
        /// </summary>
        /// <param name="name">Setting name.</param>
        /// <returns>A Setting.</returns>
        private Setting this[string name]
        {
            get
            {
                if (!Settings.ContainsKey(name))
                {
                    Settings[name] = new Setting(GroupSettingsConfigPath + @"\" + name);
                }

                return Settings[name];
            }
        }

        /// <summary>
        /// Gets setting attribute value.
        /// </summary>
        /// <param name="settingName">Setting name.</param>
        /// <param name="attributeName">Attribute name.</param>
        /// <returns>The value.</returns>
        public string GetSettingAttributeValue(string settingName, string attributeName)
        {
            return (this[settingName][attributeName]);
        }

        /// <summary>
        /// Sets setting attribute value.
        /// </summary>
        /// <param name="settingName">Setting name.</param>
        /// <param name="attributeName">Attribute name.</param>
        /// <param name="attributeValue">Attribute value.</param>
        public void SetSettingAttributeValue(string settingName, string attributeName, string attributeValue)
        {
            this[settingName][attributeName] = attributeValue;
        }

        /// <summary>
        /// Gets list of setting names.
        /// </summary>
        public string[] SettingNames
        {
            get
            {
                return (Cfg.GetSubKeyNames(GroupSettingsConfigPath));
            }
        }

        /// <summary>
        /// Saves settings into Cfg.
        /// </summary>
        /// <returns>Status of save.</returns>
        public bool Save()
        {
            // Iterate through all the settings and save changed settings back to Cfg
            bool success = true;
            foreach (string key in Settings.Keys)
            {
                switch (key)
                {
                    case "mediatypes":
                    case "PrivacyNotice":
                    case "PrivacyNoticeButton":
                    case "servicelevels":
                        // Skip "mediatypes" and "PrivacyNotice" settings - not currently supported. Effectively read-only.
                        continue;
                    default:
                        break;
                }

                if (!Settings[key].Save())
                {
                    success = false;
                }
            }

            return (success);
        }

        /// <summary>
        /// Gets changed flag.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                bool changed = false;

                foreach (string key in Settings.Keys)
                {
                    if (Settings[key]._changed)
                    {
                        changed = true;
                        break;
                    }
                }

                return (changed);
            }
        }

        /// <summary>
        /// Gets list of destinations.
        /// </summary>
        public ArrayList Destinations
        {
            get
            {
                if (_destinations == null)
                {
                    _destinations = new ArrayList();

                    // Get the media types
                    eMediaType[] mediaTypes;
                    if (GetMediaTypes(out mediaTypes))
                    {
                        // Enumerate the destinations
                        string[] destList;
                        foreach (eMediaType media in mediaTypes)
                        {
                            if (DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(media, out destList)) // using the DestinationMgr means only one config source
                                                                                                            // for destinations
                            {
                                // Add unique destinations to list
                                foreach (string dest in destList)
                                {
                                    if (!_destinations.Contains(dest))
                                    {
                                        _destinations.Add(dest);
                                    }
                                }
                            }
                        }
                    }
                }

                return (ArrayList.ReadOnly(_destinations));
            }
        }

        /// <summary>
        /// Gets list of service levels.
        /// </summary>
        public ArrayList ServiceLevels
        {
            get
            {
                if (_serviceLevels == null)
                {
                    _serviceLevels = new ArrayList();

                    string[] levels = Cfg.GetValueNames(Path.Combine(GroupPrivateConfigPath, "servicelevels"));

                    foreach (string slvl in levels)
                    {
                        int slInt;
                        if (int.TryParse(slvl, out slInt))
                        {
                            _serviceLevels.Add(slInt);
                        }
                    }
                }

                return (ArrayList.ReadOnly(_serviceLevels));
            }
        }

        /// <summary>
        /// Gets group settings Cfg path.
        /// </summary>
        public string GroupSettingsConfigPath
        {
            get
            {
                return (@"CustomerInfoValues\" + _groupKey);
            }
        }

        /// <summary>
        /// Gets group private Cfg path.
        /// </summary>
        public string GroupPrivateConfigPath
        {
            get
            {
                return (@"CustomerInfoPrivate\" + _groupKey);
            }
        }

        /// <summary>
        /// Gets flag for kiosk support.
        /// </summary>
        public bool IsKioskGroup
        {
            get
            {
                foreach (int level in ServiceLevels)
                {
                    if (1 == level)
                    {
                        return (true);
                    }
                }

                return (false);
            }
        }

        /// <summary>
        /// Gets flag for BTC support.
        /// </summary>
        public bool IsBtcGroup
        {
            get
            {
                foreach (int level in ServiceLevels)
                {
                    if (1 < level)
                    {
                        return (true);
                    }
                }

                return (false);
            }
        }
    }
}
