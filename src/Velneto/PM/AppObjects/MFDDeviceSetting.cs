/*
 * Loads device field definitions from configuration and writes field values back. Each definition
 * reads its label, enabled, required, max length and sort order from the private section and its
 * value from the values section, under the same key name. Available lists the values-section
 * subkeys, builds a definition for each and keeps the enabled ones ordered by sort order. A static
 * current key name, set by each definition constructor and by CurrentKeyName, selects where the
 * Value setter writes, so set or construct the key before assigning Value.
 */
using System;
using System.Collections;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class MFDDeviceSetting
    {
        #region Const
        private const string MFDDeviceSettingsPrivateKey = @"MFDSettingsPrivate\MFDDeviceSettings\";
        private const string MFDDeviceSettingsValuesKey = @"MFDSettingsValues\SetupMFDDeviceValues\";
        private const string nameLabel = @"Label";
        private const string nameEnabled = @"Enabled";
        private const string nameRequired = @"Required";
        private const string nameMaxLength = @"MaxLength";
        private const string nameSortOrder = @"SortOrder";
        private const string nameValue = @"Value";
        #endregion Const
        
        static MFDDeviceSetting()
        {
            // Key used by Value writes until a definition is built or CurrentKeyName is set.
            _currentKeyName = "Knumber";
        }

        #region Static Variables

        private static string _currentKeyName;
        #endregion Static Variables

        #region MFDDeviceSettingsDefinition Class
        /// <summary>
        /// Snapshot of one key's configuration, read once in the constructor; all properties are
        /// read-only.
        /// </summary>
        public class MFDDeviceSettingsDefinition : IComparable
        {
            #region Private Variables
            private string _label;
            private string defaultLabel = "";
            private bool _enabled;
            private bool defaultEnabled = true;
            private bool _required;
            private bool defaultRequired = true;
            private int _maxLength;
            private int defaultMLength = 0;
            private int _sortOrder;
            private int defaultSortOrder = 0;
            private string _value;
            private string defaultValue = "";
            private string _keyName;
            #endregion


            public MFDDeviceSettingsDefinition(string keyName)
            {
                _label = Cfg.GetString(MFDDeviceSettingsPrivateKey + keyName, nameLabel, defaultLabel);
                _enabled = Cfg.GetBool(MFDDeviceSettingsPrivateKey + keyName, nameEnabled, defaultEnabled);
                _required = Cfg.GetBool(MFDDeviceSettingsPrivateKey + keyName, nameRequired, defaultRequired);
                _maxLength = Cfg.GetInt(MFDDeviceSettingsPrivateKey + keyName, nameMaxLength, defaultMLength);
                _sortOrder = Cfg.GetInt(MFDDeviceSettingsPrivateKey + keyName, nameSortOrder, defaultSortOrder);
                _value = Cfg.GetString(MFDDeviceSettingsValuesKey + keyName, nameValue, defaultValue);

                // Every construction overwrites the shared current key, so after Available runs it
                // names the last subkey enumerated, enabled or not.
                MFDDeviceSetting._currentKeyName = keyName;

                _keyName = keyName;
            }


            /// <summary>
            /// Returns the configured Label, not the key name; it is also the tie-breaker in
            /// CompareTo.
            /// </summary>
            public String DatabaseKey
            {
                get { return this._label; }
            }


            public bool Enabled
            {
                get { return this._enabled; }
            }

            public bool Required
            {
                get { return this._required; }
            }

            public int MaxLength
            {
                get { return this._maxLength; }
            }

            public int DisplayOrder
            {
                get { return this._sortOrder; }
            }

            public String KeyValue
            {
                get { return this._value; }
            }

            public String KeyName
            {
                get { return this._keyName; }
            }

            // implementation of IComparable.CompareTo
            public int CompareTo(object obj)
            {
                int result;

                MFDDeviceSettingsDefinition val = obj as MFDDeviceSettingsDefinition;
                // Null or a non-definition compares as equal instead of throwing.
                if (val == null) return 0;

                // Orders by DisplayOrder ascending, then by label; e.g. orders 2 and 5 give a
                // negative result, while two orders of 3 fall through to comparing labels.
                if (this.DisplayOrder != val.DisplayOrder)
                {
                    result = this.DisplayOrder.CompareTo(val.DisplayOrder);
                }
                else
                {
                    result = this.DatabaseKey.CompareTo(val.DatabaseKey);
                }

                return result;
            }
        }
        #endregion MFDDeviceSettingsDefinition Class

        #region Public Members and Methods

        public static String Value
        {
            // Writes the Value entry of whichever key is current at the time of the call; there is
            // no getter.
            set { Velneto.RetailPlatform.Config.Cfg.SetString(MFDDeviceSettingsValuesKey + MFDDeviceSetting._currentKeyName, MFDDeviceSetting.nameValue, value); }
        }

        public static String CurrentKeyName
        {
            set { MFDDeviceSetting._currentKeyName = value; }
        }

        public static MFDDeviceSettingsDefinition[] Available
        {
            get
            {
                string[] keys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(MFDDeviceSettingsValuesKey);
                ArrayList settings = new ArrayList();

                foreach (string key in keys)
                {
                    MFDDeviceSettingsDefinition ipd = new MFDDeviceSettingsDefinition(key);
                    // Disabled keys are skipped, but their constructor has still reset the current
                    // key name.
                    if (ipd.Enabled)
                    {
                        bool inserted = false;

                        //would be better finding insert position with a binary search, 
                        //but list should never be big enough to bother
                        foreach (MFDDeviceSettingsDefinition setting in settings)
                        {
                            // Inserts before the first entry with an equal or greater order,
                            // keeping the list ascending; e.g. orders [1,3] plus 2 gives [1,2,3],
                            // and a new 3 goes ahead of the existing 3, so equal orders end up in
                            // reverse enumeration order. Labels are not consulted here, unlike
                            // CompareTo.
                            if (ipd.DisplayOrder <= setting.DisplayOrder)
                            {
                                //insert here
                                settings.Insert(settings.IndexOf(setting), ipd);
                                inserted = true;
                                // Leaving the loop right after Insert matters: continuing to
                                // enumerate a modified ArrayList throws InvalidOperationException.
                                break;
                            }
                        }

                        // Either the list was empty or every existing order is smaller, so the new
                        // entry goes last.
                        if (!inserted)
                            settings.Add(ipd);
                    }
                }

                // Copies into a typed array; a values section with no subkeys yields an empty
                // array.
                MFDDeviceSettingsDefinition[] items = new MFDDeviceSettingsDefinition[settings.Count];
                settings.CopyTo(items);
                return items;
            }
        }
        #endregion Public Members and Methods
    }
}
