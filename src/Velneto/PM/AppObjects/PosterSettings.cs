/*
 * Supplies wide-format poster print limits on top of BaseProductSettings. A shared Instance is
 * created on first use and holds one BasicSettings helper. The current wide-format limit is read
 * and written under the PosterSettingsValues\WideFormat\ section. Its allowed maximum comes from
 * the PosterSettings\WideFormat\ section, capped by the basic print limit from the helper.
 */
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class PosterSettings:BaseProductSettings
    
    {
        /// <summary>
        /// The PosterSettings root holds configured limits, and the PosterSettingsValues root below
        /// holds the working values. The two are kept as separate sections.
        /// </summary>
        private const string PosterSettingsKey = @"PosterSettings\";
        private const string WideFormatSettingsKey = @"PosterSettings\WideFormat\";

        private const string PosterSettingsValueKey = @"PosterSettingsValues\";
        private const string WideFormatSettingsValuesKey = @"PosterSettingsValues\WideFormat\";

        private const string maxWideFormatPrintsString = @"MaxPrints";
        private const string WideFormatPrintLimitString = @"PrintLimit";
        private const int defWideFormatMaxPrints = 99;
        private const int defWideFormatPrintLimit = 99;

        
        /// <summary>
        /// cannot use the base settings Print Limit because that returns 0 for not used.
        /// </summary>
        private BasicSettings helperClass;


        public PosterSettings():base()
        {
            // Built once per instance and reused by WideFormatPrintLimitMaximum on every read.
            helperClass = new BasicSettings();   
        }

        private static PosterSettings _PosterSettings = null;
        public static PosterSettings Instance
        {
            get
            {
                // Created on first access and reused afterwards. The constructor is still public,
                // so other instances can be made separately.
                if (_PosterSettings == null)
                {
                    _PosterSettings = new PosterSettings();
                }

                return _PosterSettings;
            }
        }

        public int WideFormatPrintLimit
        {
            get
            {
                // Falls back to 99 when the value is not configured.
                return Velneto.RetailPlatform.Config.Cfg.GetInt(WideFormatSettingsValuesKey, WideFormatPrintLimitString, defWideFormatPrintLimit);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetInt(WideFormatSettingsValuesKey, WideFormatPrintLimitString, value);
            }
        }


        public int WideFormatPrintLimitMaximum
        {
            get
            {
                int basicPrintLmit = helperClass.PrintLimit;
                int max = Velneto.RetailPlatform.Config.Cfg.GetInt(
                    WideFormatSettingsKey, maxWideFormatPrintsString, defWideFormatMaxPrints);

                // Returns the smaller of the two values. With max 50 and basic 99 the result is
                // 50. With max 120 and basic 99 it is 99. When the two are equal, the basic limit
                // is returned.
                if (max < basicPrintLmit)
                {
                    // If the configured max is less than the basic print limit
                    // then override and return the configured value.
                    return max;
                }
                else
                {
                    return basicPrintLmit;
                }
            }
        }
    }
}
