namespace Velneto.PM.AppObjects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.DestinationSupport;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// The customer information settings of the kiosk's config groups (Cfg CustomerInfoValues\group\field:
    /// enabled, required, notify; CustomerInfoPrivate\group\field: what the retailer allows, e.g. supportsNotify).
    /// The screens pick a group (CurrentConfigGroup), read and change its settings, then save them; the
    /// destinations of each group then learn whether their orders need customer information.
    /// </summary>
    public static class CustomerInfoHelper
    {
        /// <summary>
        /// The customer information fields, in the order of the customer information screens.
        /// </summary>
        public enum CustomerInfoFields
        {
            FirstName,
            LastName,
            StreetAddress1,
            StreetAddress2,
            City,
            State,
            Zip,
            Phone,
            Email,
            MobilePhone
        }

        private const string ValuesKey = "CustomerInfoValues";
        private const string PrivateKey = "CustomerInfoPrivate";
        private const string EmailCaptureKey = ValuesKey + @"\CustomerEmailCapture";
        private const string RetailerEmailCaptureKey = PrivateKey + @"\RetailerCustomerEmailCapture";
        private const string DefaultGroup = "CustomerInfo";

        private static LoggingHelper _log;
        private static string _currentConfigGroup = DefaultGroup;
        private static Dictionary<string, ConfigGroup> _groups = new Dictionary<string, ConfigGroup>();

        public static LoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("CustomerInfoHelper");
                }
                return _log;
            }
        }

        /// <summary>
        /// The config group the settings are read from and written to (Lab, CustomerInfo, BTCCustomerInfo...).
        /// </summary>
        public static string CurrentConfigGroup
        {
            get { return _currentConfigGroup; }
            set { _currentConfigGroup = string.IsNullOrEmpty(value) ? DefaultGroup : value; }
        }

        private static ConfigGroup Group
        {
            get
            {
                ConfigGroup group;
                if (!_groups.TryGetValue(_currentConfigGroup, out group))
                {
                    group = new ConfigGroup(_currentConfigGroup);
                    _groups[_currentConfigGroup] = group;
                }
                return group;
            }
        }

        /// <summary>
        /// A yes/no attribute of a field of the current group (false when it is not set).
        /// </summary>
        public static bool GetBoolSettingAttribute(string settingName, string attributeName)
        {
            try
            {
                return ToBool(Group.GetSettingAttributeValue(settingName, attributeName));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A yes/no attribute the retailer gives a field of the current group (false when it is not set).
        /// </summary>
        public static bool GetBoolPrivateAttribute(string settingName, string attributeName)
        {
            return Cfg.GetBool(Group.GroupPrivateConfigPath + @"\" + settingName, attributeName, false);
        }

        /// <summary>
        /// Changes an attribute of a field of the current group (kept until SaveSettings).
        /// </summary>
        public static void UpdateSetting(string settingName, string attributeName, object attributeValue)
        {
            string value = attributeValue is bool ? ((bool)attributeValue ? "true" : "false") : Convert.ToString(attributeValue);
            Group.SetSettingAttributeValue(settingName, attributeName, value);
        }

        /// <summary>
        /// Whether a loaded group has changes not saved yet.
        /// </summary>
        public static bool SettingsChanged()
        {
            foreach (ConfigGroup group in _groups.Values)
            {
                if (group.IsChanged)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the changed settings of the loaded groups to Cfg.
        /// </summary>
        public static bool SaveSettings()
        {
            bool success = true;
            foreach (ConfigGroup group in _groups.Values)
            {
                if (!group.Save())
                    success = false;
            }
            return success;
        }

        /// <summary>
        /// Forgets the loaded groups and their unsaved changes.
        /// </summary>
        public static void Reset()
        {
            _groups = new Dictionary<string, ConfigGroup>();
            _currentConfigGroup = DefaultGroup;
        }

        /// <summary>
        /// Tells the service levels of each group's destinations whether their orders need customer
        /// information (NeedsCustomerInfo: some field of the group is enabled).
        /// </summary>
        public static void UpdateDestCustomerInfoRequiredProperty()
        {
            foreach (string groupName in Cfg.GetSubKeyNames(ValuesKey) ?? new string[0])
            {
                ConfigGroup group = new ConfigGroup(groupName);
                bool needsInfo = false;
                foreach (string field in Enum.GetNames(typeof(CustomerInfoFields)))
                {
                    if (Cfg.GetBool(group.GroupSettingsConfigPath + @"\" + field, "enabled", false))
                    {
                        needsInfo = true;
                        break;
                    }
                }

                int[] levels = (int[])new ArrayList(group.ServiceLevels).ToArray(typeof(int));
                if (levels.Length == 0)
                    continue;

                Hashtable fields = new Hashtable();
                fields.Add("NeedsCustomerInfo", needsInfo);
                foreach (string destination in group.Destinations)
                {
                    try
                    {
                        DestinationMgr.Mgr.UpdateServiceLevel(levels, destination, fields);
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("UpdateDestCustomerInfoRequiredProperty - {0}: {1}", destination, ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the retailer offers customer e-mail capture on this kiosk.
        /// </summary>
        public static bool IsCustomerEmailCaptureEnabled
        {
            get { return Cfg.GetBool(RetailerEmailCaptureKey, "enabled", false); }
        }

        /// <summary>
        /// Whether the kiosk asks customers for their e-mail address (set up by the store).
        /// </summary>
        public static bool IsCustomerEmailCaptureActive
        {
            get { return IsCustomerEmailCaptureEnabled && Cfg.GetBool(EmailCaptureKey, "active", false); }
            set { Cfg.SetString(EmailCaptureKey, "active", value ? "true" : "false"); }
        }

        /// <summary>
        /// Whether the opt-in box of the e-mail capture starts ticked.
        /// </summary>
        public static bool CustomerEmailCaptureOptInDefault
        {
            get { return Cfg.GetBool(EmailCaptureKey, "optInDefault", false); }
            set { Cfg.SetString(EmailCaptureKey, "optInDefault", value ? "true" : "false"); }
        }

        /// <summary>
        /// A value of the retailer's e-mail capture service settings (its endpoints, names and keys).
        /// </summary>
        public static string GetRetailerCustomerEmailCaptureValue(string name, string defaultValue)
        {
            return Cfg.GetString(RetailerEmailCaptureKey, name.Trim(), defaultValue);
        }

        private static bool ToBool(string value)
        {
            bool result;
            if (bool.TryParse(value, out result))
                return result;
            return value == "1" || string.Equals(value, "yes", StringComparison.OrdinalIgnoreCase);
        }
    }
}
