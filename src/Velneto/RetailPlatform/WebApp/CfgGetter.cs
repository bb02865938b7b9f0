namespace Velneto.RetailPlatform.WebApp
{
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Solrerio;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Gets a value from config for a key found under "WebApp\\get_config". Each key is either
    /// (a) a sequence of sub keys, processed in alpha-sorted order, each with a "key" and a "value" (and an optional "parent"),
    /// (b) a set of values joined with the "concatenate" value (and an optional "parent"), or
    /// (c) a "key" from which to load the value named by "value" (and an optional "parent").
    /// </summary>
    public class CfgGetter
    {
        private const String _CFG_ROOT_KEY = "WebApp";

        String _cfgRootKey;

        List<String> _keys;

        public CfgGetter()
        {
            _cfgRootKey = String.Concat(_CFG_ROOT_KEY, @"\get_config");
        }

        /// <summary>
        /// Responsible for replacing a {sequenceId.key}, {sequenceId.value} or {sequenceId} token in source
        /// with values held in sequenceData. E.g., given this source:
        /// "SOFTWARE\\Classes\\CLSID\\{sequence1.value}\\InprocServer32"
        /// and sequenceData = { "sequence1", ("CLSID", "F4E6B28A-FC02-447E-BA1F-502EDDED1F0E") }, the result is
        /// "SOFTWARE\\Classes\\CLSID\\F4E6B28A-FC02-447E-BA1F-502EDDED1F0E\\InprocServer32".
        /// A {sequenceId} token is replaced with the config string the sequence's key and value refer to.
        /// </summary>
        private String ReplaceSequenceToken(String source, Dictionary<String, KeyValuePair<String,String>> sequenceData)
        {
            if (source.IndexOf('{') < 0)
            {
                return source;
            }
            
            var startIndexOfToken = source.IndexOf('{');
            var endIndexOfToken = source.IndexOf('}');

            var fullToken = source.Substring(startIndexOfToken, (endIndexOfToken - startIndexOfToken)).Trim(new char[] { '{', '}' });

            var sequenceId = fullToken;
            var replacementType = (String)null;

            if (-1 < fullToken.IndexOf('.'))
            {
                sequenceId = fullToken.Split('.')[0];
                replacementType = fullToken.Split('.')[1];
            }

            var newSource = (String)null;

            switch (replacementType)
            {
                case "key":
                    newSource = String.Concat(source.Substring(0, startIndexOfToken), sequenceData[sequenceId].Key, source.Substring(endIndexOfToken + 1));
                    break;
                case "value":
                    newSource = String.Concat(source.Substring(0, startIndexOfToken), sequenceData[sequenceId].Value, source.Substring(endIndexOfToken + 1));
                    break;
                default:
                    newSource = String.Concat(source.Substring(0, startIndexOfToken), Cfg.GetString(sequenceData[sequenceId].Key, sequenceData[sequenceId].Value), source.Substring(endIndexOfToken + 1));
                    break;
            }

            return newSource;
        }

        /// <summary>
        /// Handles one step of a sequence of config key/value combinations. The "key" and "value" under
        /// baseKey\\sequenceId may hold tokens referring to earlier steps of the sequence, which are replaced first.
        /// The processed pair is stored in sequenceData and the config string it refers to is returned.
        /// </summary>
        private String GetSequenceValue(String baseKey, String sequenceId, Dictionary<String,KeyValuePair<String,String>> sequenceData)
        {
            var combinedKey = String.Concat(baseKey, "\\", sequenceId);

            var unprocessedKey = Cfg.GetString(combinedKey, "key");
            var unprocessedValue = Cfg.GetString(combinedKey, "value");

            var processedKey = ReplaceSequenceToken(unprocessedKey, sequenceData);
            var processedValue = ReplaceSequenceToken(unprocessedValue, sequenceData);

            sequenceData[sequenceId] = new KeyValuePair<String, String>(processedKey, processedValue);

            return Cfg.GetString(processedKey, processedValue);
        }

        public List<String> Keys
        {
            get
            {
                if (_keys == null)
                {
                    _keys = new List<String>(Cfg.GetSubKeyNames(_cfgRootKey));
                }
                return _keys;
            }
        }

        public void GetValue(String key, out String value, out String parent)
        {
            // No value found ...
            value = null;
            // No parent found ...
            parent = null;

            // Get the config path for this location ...
            String cKey = String.Concat(_cfgRootKey, "\\", key);

            String[] sequences = Cfg.GetSubKeyNames(cKey);

            if (sequences != null && 0 < sequences.Length)
            {
                // We assume this is a sequence ...
                var sequenceOrder = new List<String>(sequences);
                sequenceOrder.Sort();

                var sequenceData = new Dictionary<String, KeyValuePair<String, String>>();

                // Process every key ...
                foreach (var sequenceId in sequenceOrder)
                {
                    value = GetSequenceValue(cKey, sequenceId, sequenceData);

                    if (Cfg.ValueExists(String.Concat(cKey, "\\", sequenceId), "parent"))
                    {
                        parent = Cfg.GetString(String.Concat(cKey, "\\", sequenceId), "parent");
                    }
                }
            }
            // No sub keys, just get the "value" and concatenate it with the "concatenate"
            // string if that key exists ...
            else if (Cfg.ValueExists(cKey, "concatenate"))
            {
                String[] cKeyValues = Cfg.GetValueNames(cKey);

                List<String> cKeyValuesList = new List<String>();
                foreach (String vKey in cKeyValues)
                {
                    // Skip the concatenator from the value list ...
                    if (vKey.Equals("concatenate") || vKey.Equals("parent"))
                    {
                        continue;
                    }

                    cKeyValuesList.Add(Cfg.GetString(cKey, vKey));
                }

                String cString = Cfg.GetString(cKey, "concatenate");

                value = String.Join(cString, cKeyValuesList);

                if (Cfg.ValueExists(cKey, "parent"))
                {
                    parent = Cfg.GetString(cKey, "parent");
                }
            }
            // No sub keys, no concatenate. If it is not concatenated then get the fallback value.
            // The "key" is required, the "value" default if fall back ...
            else if (Cfg.ValueExists(cKey, "key"))
            {
                var vKey = Cfg.GetString(cKey, "key");

                // If not found, then use the fallback ...
                value = Cfg.GetString(vKey, Cfg.GetString(cKey, "value"));

                if (Cfg.ValueExists(cKey, "parent"))
                {
                    parent = Cfg.GetString(cKey, "parent");
                }
            }
        }

        #region Retail Information / Device
        /// <summary>
        /// Makes it a little handier to use SOLRERIO ...
        /// SystemID: This is the VELNETO Image Service System Identification number, digits only.
        /// </summary>
        public static String GetSolrerioSystemId()
        {
            String val;
            String parent;

            var cfgGetter = new CfgGetter();
            cfgGetter.GetValue("system_id", out val, out parent);

            // digits only ...
            if (val != null)
            {
                val = new String(val.Where(c => Char.IsDigit(c)).ToArray<Char>());
            }

            return val;
        }

        /// <summary>
        /// Makes it a little handier to use SOLRERIO ...
        /// CountryCode: This is the 2 character Country abbreviation. Examples: US = United States, CH = Schweiz.
        /// </summary>
        public static String GetSolrerioCountryCode()
        {
            var countryCode = (String)null;
            var parent = (String)null;

            var cfgGetter = new CfgGetter();
            cfgGetter.GetValue("country", out countryCode, out parent);

            // not a 2 character code ...
            if (countryCode != null && countryCode.Length != 2)
            {
                // it is a country name, try to get the countryCode from Config ...
                countryCode = Cfg.GetString("CountryCodeMap", countryCode);

                // still not a 2 character code, use the default ...
                if (countryCode == null || countryCode.Length != 2)
                {
                    // The default
                    Logger.LogWarning(String.Concat("GetSolrerioCountryCode - invalid country code '", countryCode, "' substituting 'US'."));
                    countryCode = "US";
                }
            }

            return countryCode;
        }

        public static String GetSolrerioRetailerId()
        {
            SolrerioDevice device = new SolrerioDevice(CfgGetter.GetSolrerioSystemId(), CfgGetter.GetSolrerioCountryCode());

            return device.GetStringProperty("retailerId");
        }

        public static String GetSolrerioInformationValue(String propertyName)
        {
            SolrerioDevice device = new SolrerioDevice(CfgGetter.GetSolrerioSystemId(), CfgGetter.GetSolrerioCountryCode());

            return device.GetStringProperty(propertyName);
        }
        #endregion
    }
}
