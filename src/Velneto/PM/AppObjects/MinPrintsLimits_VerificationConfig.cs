using System;
using System.Collections.Generic;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// To verify print limits
    /// </summary>
    public class PrintLimitAndThreshold_SysConfig_Helper
    {
        const string PL_SystemConfigSettingsKey = @"PrintLimitAndThreshold-SystemConfig-Settings";
        const string PrintMinLimitsKey = @"PRINT_MIN_LIMITS\";
        const string LimitsKey = @"LIMITS";
        const string EnabledKey = @"Enabled";

        const string PL_SystemConfigPrivateKey = @"PrintLimitAndThreshold-SystemConfig-Private\";

        // the feature label to be shown on the warning message, may change by text and pronunciation for other languages
        const string LabelKey = @"Label";

        // is combined service level logic (ApexEnabled or Local), or by destination
        const string LimitName = @"Limit";
        const string LimitExceptions = @"MIN_LIMIT_EXCEPTIONS";
        
        const string ExceptionProductsByDestination = @"ProductsFromDestination";
        const string ExceptionProductsOfMediaType = @"DestinationMediaType";
        const string ExceptionProductCategories = @"ProductCategories";
     
        // cfg keys: combinedServicelevel 
        const string Seconds = @"Seconds";
        const string APEX = @"APEX";
        
        // cfg keys: by destination
        const string LAB = @"LAB";

        BasicSettings _systemPrintLimitHelper;
        LoggingHelper _log;

        /// <summary>
        /// constructors
        /// </summary>
        public PrintLimitAndThreshold_SysConfig_Helper()
        {
            _systemPrintLimitHelper = new BasicSettings();
            _log = new LoggingHelper("PrintLimitAndThreshold_SysConfig_Helper");
        }

        /// <summary>
        /// feature min print limit enabled
        /// </summary>
        /// <returns></returns>
        public bool IsMinPrintLimitEnabled()
        {
            try
            {
                bool wasEnabled = UserModeSettings.IsEnabled(enUMModes.UM_MINIMUM_PRINTS_ENABLED.ToString());
                return wasEnabled;
            }
            catch (Exception x)
            {
                _log.LogErr("Exception determining enablement of minimum print count feature: " + x.ToString());
                return false;
            }
        }

        /// <summary>
        /// min print limits, both by apex count the presence of APEX
        /// </summary>
        /// <param name="MinLimitsVia"></param>
        /// <returns></returns>
        public int[] GetMinLimits(CountPrintLimitsVia MinLimitsVia)
        {
            string section = ConfigUtil.MakePath(PL_SystemConfigSettingsKey, PrintMinLimitsKey, MinLimitsVia.ToString() );

            // by CombinedServiceLevel do apex print logic
            // key1:APEX key2:Limit are used
            if (CountPrintLimitsVia.ByCombinedServiceLevel == MinLimitsVia)
            {
                return new int[] { 
                    Cfg.GetInt(ConfigUtil.MakePath( section, Seconds ), LimitName), 
                    Cfg.GetInt(ConfigUtil.MakePath( section, APEX ), LimitName), 
                };
            }

            // by destination do seconds enabled vs. lab destination path
            // key1:Seconds/LAB key2:Limit are used
            if (CountPrintLimitsVia.ByDestination == MinLimitsVia)
            {
                return new int[] { 
                    Cfg.GetInt(ConfigUtil.MakePath( section, Seconds ), LimitName), 
                    Cfg.GetInt(ConfigUtil.MakePath( section, LAB ), LimitName), 
                };
            }

            if (CountPrintLimitsVia.ByProduct == MinLimitsVia)
            {
                return new int[] { 
                    Cfg.GetInt(section, LimitName, 2),      // default 2
                };
            }

            return new int[] { 999 };
        }



        /// <summary>
        /// exceptiosn for print limit by product(calendar etc.)
        /// </summary>
        /// <returns></returns>
        public List<string> GetProductCategoriesThatEnforcePrintMinimum()
        {
            string delimitedList = Cfg.GetString(ConfigUtil.MakePath(PL_SystemConfigPrivateKey, 
                LimitsKey, 
                CountPrintLimitsVia.ByProduct.ToString(), 
                ByProduct_Key),
                ExceptionProductCategories, "");

            return new List<string>( delimitedList.Split(',') ); 
        }

        const string ByProduct_Key = @"MIN_LIMIT_BY_CATEGORY";

        /// <summary>
        /// exceptiosn for print limit by product(calendar etc.)
        /// </summary>
        /// <returns></returns>
        public List<string> GetByProductExceptions()
        {
            string delimitedList = Cfg.GetString(ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitsKey, CountPrintLimitsVia.ByProduct.ToString(), LimitExceptions),
                ExceptionProductsOfMediaType, "");

            return new List<string>(delimitedList.Split(','));
        }

        public double[] GetDimension1()
        {
            double width = Cfg.GetDouble(ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitsKey, CountPrintLimitsVia.ByProduct.ToString(), ByProductDimensionKey), "Side1", 4.00);
            double height = Cfg.GetDouble(ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitsKey, CountPrintLimitsVia.ByProduct.ToString(), ByProductDimensionKey), "Side2", 4.00);

            return new double[] { width, height };
        }

        const string ByProductDimensionKey = @"Dimension1";

        /// <summary>
        /// exceptions: destinations
        /// </summary>
        /// <returns></returns>
        public List<string> GetDestinationsThatFulfillMinPrintLimit()
        {
            string delimitedList = Cfg.GetString(
                ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitExceptions),
                ExceptionProductsByDestination);

            return new List<string>( delimitedList.Split(',') );
        }

        /// <summary>
        /// exceptions: destination media type
        /// </summary>
        /// <returns></returns>
        public List<string> GetMediaTypeOfDestinationsThatFulfillMinPrintLimit()
        {
            string delimitedList = Cfg.GetString(
                ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitExceptions),
                ExceptionProductsOfMediaType);

            return new List<string>(delimitedList.Split(','));
        }

        /// <summary>
        /// exceptions: product category
        /// </summary>
        /// <returns></returns>
        public List<string> GetProductCategoriesThatFulfillMinPrintLimit()
        {
            string delimitedList = Cfg.GetString(
                ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitExceptions),
                ExceptionProductCategories);
            return new List<string>( delimitedList.Split(','));
        }

        /// <summary>
        /// tag upon condition error
        /// </summary>
        /// <returns></returns>
        public string GetMessageTag(CountPrintLimitsVia via, string immediacy)
        {
            if ( CountPrintLimitsVia.ByProduct == via)
            {
                return Cfg.GetString(ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitsKey, via.ToString()), LabelKey );
            }

            return Cfg.GetString( ConfigUtil.MakePath(PL_SystemConfigPrivateKey, LimitsKey, via.ToString(), immediacy), LabelKey );
        }
    }
}
