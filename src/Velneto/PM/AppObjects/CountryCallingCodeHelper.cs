namespace Velneto.PM.AppObjects
{
    using System;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// The CountryCallingCodeHelper has a dictionary with country as the key with the state and a list of settings for the 
    /// phone input activity.  It returns references to this list.
    /// </summary>
    public class CountryCallingCodeHelper
    {
        public const string PREFIX_INDICATOR = "+";
        public const string COUNTRY_CODE_DEFAULT = "USA";

        private const string CONFIG_FILENAME = @"{config}\Private\CountryCallingCodes.csv";

        private LoggingHelper _log;
        private Dictionary<string, CountryCallingCodeInfo> _cccPrefixList;

        /// <summary>
        /// Initializes a new instance of the <see cref="CountryCallingCodeHelper"/> class.
        /// </summary>
        public CountryCallingCodeHelper()
        {
            try
            {
                _log = new LoggingHelper("CountryCallingCodeHelper");
                _cccPrefixList = new Dictionary<string, CountryCallingCodeInfo>();

            }
            catch (Exception ex)
            {
                _log.LogErr(ex.ToString());
            }
        }

        /// <summary>
        /// Gets the whole list of countries and their Phone CCC Prefix info.
        /// </summary>
        /// <value>The value list.</value>
        public Dictionary<string, CountryCallingCodeInfo> CountryCallingCodePrefixList
        {
            get { return _cccPrefixList; }
        }

        /// <summary>
        /// Gets the country calling code prefix corresponding with the country ISO specified, or null if not present
        /// </summary>
        /// <param name="countryCode">The country code (3 char)</param>
        /// <returns>null if not present, otherwise the entry for the country code</returns>
        public CountryCallingCodeInfo GetCountryCallingCodePrefix(string countryCode)
        {
            CountryCallingCodeInfo cccInfo = null;

            if ((_cccPrefixList != null) && (_cccPrefixList.Count > 0) && (_cccPrefixList.ContainsKey(countryCode)))
            {
                cccInfo = _cccPrefixList[countryCode];
            }

            return cccInfo;
        }

        /// <summary>
        /// Loads the country calling code data file
        /// </summary>
        /// <returns>The list, can return a complete empty list if an error occurs</returns>
        public Dictionary<string, CountryCallingCodeInfo> LoadData()
        {
            _cccPrefixList = new Dictionary<string, CountryCallingCodeInfo>();

            try
            {
                string[] valueLines = System.IO.File.ReadAllLines(PathAccessor.Qualify(CONFIG_FILENAME));

                foreach (string line in valueLines)
                {
                    string[] values = line.Split(new char[] { ',' });
                    CountryCallingCodeInfo cccInfo = new CountryCallingCodeInfo(values[0], values[1], values[2]);
                    _cccPrefixList.Add(cccInfo.CountryCode, cccInfo);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("LoadData error: {0}", ex.Message);
            }

            return _cccPrefixList;
        }
    }

    /// <summary>
    /// This is the country calling code prefix information blob for each country
    /// </summary>
    public class CountryCallingCodeInfo
    {
        private string _countryName;
        private string _countryCode;
        private string _countryDialPrefix;

        /// <summary>
        /// Initializes a new instance of the <see cref="CountryCallingCodeInfo"/> class.
        /// </summary>
        /// <param name="countryName">country name</param>
        /// <param name="countryCode">country code (3 char)</param>
        /// <param name="countryDialPrefix">country phone number prefix</param>
        public CountryCallingCodeInfo(string countryName, string countryCode, string countryDialPrefix)
        {
            _countryName = countryName;
            _countryCode = countryCode;
            _countryDialPrefix = countryDialPrefix;
        }

        /// <summary>
        /// Gets country name
        /// </summary>
        /// <value>The country name.</value>
        public string CountryName
        {
            get { return _countryName; }
        }

        /// <summary>
        /// Gets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode
        {
            get { return _countryCode; }
        }

        /// <summary>
        /// Gets the country dial prefix.
        /// </summary>
        /// <value>The country dial prefix.</value>
        public string CountryDialPrefix
        {
            get { return _countryDialPrefix; }
        }
    }
}
