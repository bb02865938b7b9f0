using System;
using System.Linq;
using System.Text;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    public class PrintThresholdConfigHelper
    {
        #region Private Fields
        private const int    MAX_SERVICE_LEVEL      = 6;
        private const int    MIN_SERVICE_LEVEL      = 1;

        private const string PrintThresholdSettingsValuesKey   = @"PrintThresholdSettingsValues\";
        private const string ServiceLevelKey                   = @"ServiceLevel\";
        private const string ThresholdKey                      = "Threshold";

        private const string PrintThresholdSettingsPrivateKey  = @"PrintThresholdSettingsPrivate\";
        private const string EnabledKey                        = "Enabled";
        private const string LabelKey                          = "Label";

        private BasicSettings _systemPrintLimitHelper;
        private Velneto.RetailPlatform.Logging.LoggingHelper _log;
        #endregion
		
        #region Construction
        /// <summary>
        /// Construct a helper object for the settings for PrintThreshold feature.
        /// </summary>

        public PrintThresholdConfigHelper()
        {
            _systemPrintLimitHelper = new BasicSettings(); // get printLimit from configuration system
      		_log = new LoggingHelper("PrintThresholdConfigHelper");
    	}
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns an int indicating the maximum number of prints for the passed-in service level.
        /// </summary>
        /// <returns> int number of prints </returns>
        /// <param name="serviceLevel"> int </param>
        /// <param name="defaultThreshold"> int </param>

        public int GetServiceLevelThreshold(int serviceLevel, int defaultThreshold)
        {
            try
			{
				if (!validServiceLevel(serviceLevel))
				{
					_log.LogErr("Invalid service level.  Cannot get service level threshold.");
					return 0;
				}
				string key = PrintThresholdSettingsValuesKey + @"\" + ServiceLevelKey + @"\" + serviceLevel + @"\";
				return Cfg.GetInt(key, ThresholdKey, defaultThreshold);
			}
			catch (Exception e)
			{
				_log.LogErr("Exception getting service level threshold for service level " + serviceLevel + " " + e.ToString());
				return 0;
			}
        }

        /// <summary>
        /// Sets the maximum number of prints for the service level.
        /// </summary>
        /// <param name="serviceLevel"> int </param>
        /// <param name="threshold"> int </param>
        public void SetServiceLevelThreshold(int serviceLevel, int threshold)
        {
            try
			{
    	        if (!validServiceLevel(serviceLevel)) { return; }
                if (!validThresholdValue(threshold))  { return; }

				string key = PrintThresholdSettingsValuesKey + @"\" + ServiceLevelKey + @"\" + serviceLevel + @"\";
	            Cfg.SetInt(key, ThresholdKey, threshold);
			}
			catch (Exception e)
			{
				_log.LogErr("Exception setting service level threshold for service level " + serviceLevel + " " + e.ToString());
			}
        }

        /// <summary>
        /// Returns if the serviceLevel is enabled or disabled (some may be hidden).
        /// 
        /// A false return only denotes that the service level cannot be interacted with by the customer.
        /// Determining when a service level is exceeded is handled elsewhere.
        /// </summary>
        /// <returns> bool enabled </returns>
        /// <param name="serviceLevel"> int </param>

        public bool GetServiceLevelThresholdEnabled(int serviceLevel)
        {
            try
			{
				if (!validServiceLevel(serviceLevel))
				{
					return false;
				}
				string key = PrintThresholdSettingsPrivateKey + @"\" + ServiceLevelKey + @"\" + serviceLevel + @"\";
				return Cfg.GetBool(key, EnabledKey, false);
			}
			catch (Exception e)
			{
				_log.LogErr("Exception determining enablement of service level " + serviceLevel + " " + e.ToString());
				return false;
			}
        }

        /// <summary>
        /// Returns the name of service level.
        /// </summary>
        /// <returns> string name </returns>
        /// <param name="serviceLevel"> int </param>

        public string GetServiceLevelThresholdLabel(int serviceLevel)
        {
            try
			{
				if (!validServiceLevel(serviceLevel))
				{
					return "ServiceLevel " + serviceLevel;
				}
				string key = PrintThresholdSettingsPrivateKey + @"\" + ServiceLevelKey + @"\" + serviceLevel + @"\";
				return Cfg.GetString(key, LabelKey, serviceLevel.ToString());
			}
			catch (Exception e)
			{
				_log.LogErr("Exception determining label of service level " + serviceLevel + " " + e.ToString());
				return serviceLevel.ToString();
			}
        }
		
		/// <summary>
        /// Returns true if the service level lies within the defined service levels
		/// (as low as 1 and as high as 6); logs an error otherwise.
        /// </summary>
        /// <returns> bool valid </returns>
        /// <param name="serviceLevel"> int </param>

        public bool validServiceLevel(int serviceLevel)
        {
            bool valid = (serviceLevel >= MIN_SERVICE_LEVEL && serviceLevel <= MAX_SERVICE_LEVEL);
            if (!valid)
            {
				_log.LogErr("Programmer error: invalid service level. " + serviceLevel);
            }
       		return valid;
        }

        /// <summary>
        /// Returns true if the given threshold is not greater than the system print limit.
		/// Can be as low as zero; logs an error otherwise.
        /// </summary>
        /// <returns> bool valid </returns>
        /// <param name="threshold"> int: defines the threshold</param>

        public bool validThresholdValue(int threshold)
        {
            bool valid = (threshold >= 0 && threshold <= _systemPrintLimitHelper.PrintLimit);
            if (!valid)
            {
                _log.LogErr("Invalid threshold for service level. " + threshold);
            }
            return valid;
        }

        /// <summary>
        /// The configured system print limit.
        /// </summary>

        public int SystemPrintLimit
        {
            get { return _systemPrintLimitHelper.PrintLimit; }
        }
        #endregion
    }
}
