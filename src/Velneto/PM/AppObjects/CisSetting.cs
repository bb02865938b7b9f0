/*
 * Reads CIS device field definitions from the config store: each subkey of
 * CISSettingPrivate\CISDeviceSettings\ becomes one CISSettingDefinition. Available returns only
 * the enabled ones, ordered by their SortOrder values. Every definition reads its values once, in
 * its constructor, and also updates a static field shared by all instances.
 */
using System;
using System.Collections;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class CisSetting
    {
        public const string cisValuesKey = "CISDeviceSettings";
        public const string cisFulfillServerValuesKey = "CISDeviceFulfill";
        public const string cisProxyServerValuesKey = "CISDeviceProxy";
        const string nameValuestring = "Value";

        /// <summary>
        /// Ends in a backslash so that appending a subkey name gives that field's own key path.
        /// </summary>
        const string cisSettingPrivateKey = @"CISSettingPrivate\"
            + cisValuesKey + @"\";
        const string nameLabel = "Label";
        const string nameEnabled = "Enabled";
        const string nameRequired = "Required";
        const string nameMaxLength = "MaxLength";
        const string nameSortOrder = "SortOrder";

        /// <summary>
        /// Overwritten by every CISSettingDefinition constructor, so it holds the key name of the
        /// most recently built definition.
        /// </summary>
        private static string _currentKeyName = "Knumber";
        public CisSetting()
        {
        }

        public static CISSettingDefinition[] Available
        {
            get
            {
                // The store is reread on every access, so each call builds new definition objects.
                string[] keyNames = Cfg.GetSubKeyNames(cisSettingPrivateKey);
                ArrayList resultList = new ArrayList();
                foreach (string keyName in keyNames)
                {
                    CISSettingDefinition def = new CISSettingDefinition(keyName);
                    if (def.Enabled)
                    {
                        bool inserted = false;

                        foreach (CISSettingDefinition temp in resultList)
                        {
                            // Each definition is inserted before the first entry whose order is
                            // equal or greater, so ties end up in reverse read order: A(2), B(1),
                            // C(2) gives [B, C, A]. This differs from CompareTo, which breaks ties
                            // by label.
                            if (def.DisplayOrder <= temp.DisplayOrder)
                            {
                                resultList.Insert(resultList.IndexOf(temp), def);
                                inserted = true;
                                break;
                            }
                        }
                        // Orders greater than every existing entry go to the end.
                        if (!inserted) resultList.Add(def);
                    }
                }

                CISSettingDefinition[] reval = new CISSettingDefinition[resultList.Count];
                resultList.CopyTo(reval);

                return reval;
            }
        }

        public class CISSettingDefinition : IComparable
        {
            private string _label = "";
            private bool _enabled = true;
            private bool _required = true;
            private int _maxLength = 25;
            private int _sortOrder = 0;
            private string _keyName = "";

            private string defaultLabel = "";
            private bool defaultEnabled = true;
            private bool defaultRequired = true;
            private int defaultMLength;
            /// <summary>
            /// A missing Label reads as "", Enabled and Required as true, and SortOrder as 0. A
            /// missing MaxLength reads as 0 because defaultMLength is never assigned, and the
            /// constructor always replaces the initial 25 in _maxLength.
            /// </summary>
            private int defaultSortOrder = 0;

            public CISSettingDefinition(string keyName)
            {
                _label = Cfg.GetString(cisSettingPrivateKey + keyName, nameLabel, defaultLabel);
                _enabled = Cfg.GetBool(cisSettingPrivateKey + keyName, nameEnabled, defaultEnabled);
                _required = Cfg.GetBool(cisSettingPrivateKey + keyName, nameRequired, defaultRequired);
                _maxLength = Cfg.GetInt(cisSettingPrivateKey + keyName, nameMaxLength, defaultMLength);
                _sortOrder = Cfg.GetInt(cisSettingPrivateKey + keyName, nameSortOrder, defaultSortOrder);
                // Updates the static field shared by all instances, not just this object's key
                // name.
                _currentKeyName = keyName;
                _keyName = keyName;
            }

            public string DatabaseKey
            {
                get
                {
                    // Returns the stored Label value.
                    return _label;
                }
            }

            public bool Enabled
            {
                get
                {
                    return _enabled;
                }
            }

            public bool Required
            {
                get
                {
                    return _required;
                }
            }

            public int MaxLength
            {
                get
                {
                    return _maxLength;
                }
            }

            public int DisplayOrder
            {
                get
                {
                    return _sortOrder;
                }
            }

            public string KeyName
            {
                get
                {
                    return _keyName;
                }
            }

            public int CompareTo(Object obj)
            {
                CISSettingDefinition def = obj as CISSettingDefinition;
                // Any object that is not a CISSettingDefinition, including null, compares as
                // equal.
                if (def == null) return 0;
                if (DisplayOrder != def.DisplayOrder) 
                    return DisplayOrder.CompareTo(def.DisplayOrder);
                // Ties on DisplayOrder fall back to a culture-sensitive comparison of the labels.
                return DatabaseKey.CompareTo(def.DatabaseKey);
            }
        }
    }
}
