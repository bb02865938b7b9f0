using System;
using System.Collections;
using Config = Velneto.RetailPlatform.Config.Cfg;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class FrontierDICDeviceSetting
    {
        private const string FrontierDICSettingsPrivateKey = @"FrontierSettingsPrivate\FrontierDeviceSettings\";
        private const string FrontierDICSettingsValuesKey = @"FrontierSettingsValues\SetupFrontierDeviceValues\";

        private const string nameLabel = "Label";
        private const string nameEnabled = "Enabled";
        private const string nameRequired = "Required";
        private const string nameMaxLength = "MaxLength";
        private const string nameSortOrder = "SortOrder";
        private const string nameValue = "Value";

        private static string _currentKeyName = "Knumber"; // default is Knumber - used in SetterHelper

        #region Nested class FrontierDICSettingsDefinition
        public class FrontierDICSettingsDefinition : IComparable
        {
            private string _label;
            private bool _enabled;
            private bool _required;
            private int _maxLength;
            private int _sortOrder;
            private string _keyName;

            // Used to define defaults for each display fanlabel property
            // default Label with blank string
            private string defaultLabel = "";
            // default Enabled as true
            private bool defaultEnabled = true;
            // default Required as true
            private bool defaultRequired = true;
            // used by reading Max Length and Sort Order
            private int defaultMLength;
            private int defaultSortOrder;

            public FrontierDICSettingsDefinition(string keyName)
            {
                // Get and set Label related value
                _label = Cfg.GetString(FrontierDICDeviceSetting.FrontierDICSettingsPrivateKey + keyName, nameLabel, defaultLabel);
                // Get and set Enablesd related value
                _enabled = Cfg.GetBool(FrontierDICDeviceSetting.FrontierDICSettingsPrivateKey + keyName, nameEnabled, defaultEnabled);
                // Get and set Required related value
                _required = Cfg.GetBool(FrontierDICDeviceSetting.FrontierDICSettingsPrivateKey + keyName, nameRequired, defaultRequired);
                // Get and set Max Length related value
                _maxLength = Cfg.GetInt(FrontierDICDeviceSetting.FrontierDICSettingsPrivateKey + keyName, nameMaxLength, defaultMLength);
                // Get and set Sort Order related value
                _sortOrder = Cfg.GetInt(FrontierDICDeviceSetting.FrontierDICSettingsPrivateKey + keyName, nameSortOrder, defaultSortOrder);

                _currentKeyName = keyName; // required keyName for SetterHelper
                _keyName = keyName;
            }

            public string DatabaseKey
            {
                get { return _label; }
            }

            public bool Enabled
            {
                get { return _enabled; }
            }

            public bool Required
            {
                get { return _required; }
            }

            public int MaxLength
            {
                get { return _maxLength; }
            }

            public int DisplayOrder
            {
                get { return _sortOrder; }
            }

            public string KeyName
            {
                get { return _keyName; }
            }
            #region IComparable Members

            public int CompareTo(object obj)
            {
                FrontierDICSettingsDefinition dicObject = obj as FrontierDICSettingsDefinition;
                if (dicObject == null)
                {
                    return 0;
                }
                if (DisplayOrder != dicObject.DisplayOrder)
                {
                    return DisplayOrder.CompareTo(dicObject.DisplayOrder);
                }
                return DatabaseKey.CompareTo(dicObject.DatabaseKey);
            }
            #endregion
        }
        #endregion Nested class FrontierDICSettingsDefinition

        // [RSITS 11725]redefined how the data is being stored and retrieved - the storefrontiersettings table is no longer going to be used from within AppObjects
        #region properties
        /// <summary>
        /// Sets device setting value by <see cref="FrontierDICDeviceSetting.FrontierDICSettingsDefinition.KeyName"/>
        /// </summary>
        public static string Value
        {
            set
            {
                Cfg.SetString(FrontierDICDeviceSetting.FrontierDICSettingsValuesKey + _currentKeyName, nameValue, value);
            }
        }

        public static string CurrentKeyName
        {
            set { FrontierDICDeviceSetting._currentKeyName = value; }
        }
        /// <summary>
        /// Returns filtered and sorted collection of <see cref="FrontierDICSettingsDefinition"/>
        /// </summary>
        public static FrontierDICSettingsDefinition[] Available
        {
            get
            {
                // get the root node's names so we can be version-agnostic here
                string[] subKeyNames = Cfg.GetSubKeyNames(FrontierDICDeviceSetting.FrontierDICSettingsValuesKey);
                // keep the caller's selected key name while definitions are being read
                string savedKeyName = _currentKeyName;
                // temporary dynamic collection to store and sort items
                ArrayList a = new ArrayList();
                FrontierDICSettingsDefinition definition;
                // go through the root node's subnodes and gather up all the values - done here because values may change between calls
                foreach (string subkeyName in subKeyNames)
                {
                    definition = new FrontierDICSettingsDefinition(subkeyName);
                    // only want enabled labels
                    if (definition.Enabled)
                    {
                        // copy the values in to the collecting dynamic collection, inserting in the proper order based on DisplayOrder
                        bool addFlag = false;
                        foreach (FrontierDICSettingsDefinition o in a)
                        {
                            if (definition.DisplayOrder <= o.DisplayOrder)
                            {
                                a.Insert(a.IndexOf(o), definition);
                                addFlag = true;
                                break;
                            }
                        }
                        if (!addFlag)
                        {
                            a.Add(definition);
                        }
                    }
                }
                _currentKeyName = savedKeyName;
                FrontierDICSettingsDefinition[] sortedArray = new FrontierDICSettingsDefinition[a.Count];
                a.CopyTo(sortedArray);
                return sortedArray;
            }
        }
        #endregion properties
    }
}
