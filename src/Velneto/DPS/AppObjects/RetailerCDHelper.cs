/*
 * Reads and writes the retailer CD settings, which live in two stores. The first is the
 * ProductDestinationPropertyCollection rows whose destination is RetailerCDMedia: the enabled,
 * Multiheadable and AvailableMBytes properties. The second is the config set under
 * RetailerCdSetup: ChosenCDType, MinMegaBytes and MaxMegaBytes. Every member is static and goes
 * through one factory and one logger, each created on first use. The public accessors log
 * exceptions instead of throwing and fall back to false, an empty string or RetailerCDArchive, so
 * a caller cannot tell a missing value from a failed read.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using System.Management;
using Velneto.RetailPlatform.Logging;


namespace Velneto.DPS.AppObjects
{
    public class RetailerCDHelper
    {
        private const string RetailerCDSettings = @"RetailerCDSettings\";
        /// <summary>
        /// Config set sections: Settings holds the chosen media type, and Private holds the disk
        /// space limits.
        /// </summary>
        private const string RetailerCdSetupSettings = @"RetailerCdSetup\Settings";
        private const string RetailerCdSetupPrivate = @"RetailerCdSetup\Private";

        private static LoggingHelper _logger;
        private static IBOFactory _factory;
        /// <summary>
        /// Destination and property names that the row filters below match against.
        /// </summary>
        private const string RETAILER_CD_DESTINATION = "RetailerCDMedia";
        private const string RETAILER_CD_ENABLED = "enabled";
        private const string RETAILER_CD_MULTIHEADABLE = "Multiheadable";
        private const string RETAILER_CD_MAX_MB_AVAIL = "AvailableMBytes";

        private static IBOFactory Factory
        {
            get
            {
                if (null == _factory)
                {
                    _factory = new BOFactory();
                }
                return _factory;
            }
        }

        private static LoggingHelper Logger
        {
            get
            {
                if (null == _logger)
                {
                    _logger = new LoggingHelper("RetailerCDHelper");
                }
                return _logger;
            }
        }

        // Retailer CD enabling status. Only used during Setup Wizard
        public static bool IsRetailerCDEnabled
        {
            get
            {
                bool retval = false;
                try
                {
                    IRowCollectionBase rows = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true); // -- RetailerCDMedia

                    StringBuilder criteria = new StringBuilder();

                    // The filter matches only the enabled row of RetailerCDMedia, and only when
                    // its value is the string 'true'.
                    criteria.Append("(destination = '").Append(RETAILER_CD_DESTINATION).Append("' AND ");
                    criteria.Append(" propertyname = 'enabled' AND ");
                    criteria.Append(" propertyvalue = 'true')");

                    IRow[] retrows = rows.GetRows(true, criteria.ToString());

                    Logger.LogInfo("IsRetailerCDEnabled --> Found '{0}' rows with filter '{1}'.", retrows.Length.ToString(), criteria.ToString());

                    if (null != retrows)
                    {
                        // True only when exactly one row matches. Zero rows, from a 'false' value
                        // or an absent row, gives false, and so would two matching rows.
                        retval = (1 == retrows.Length);
                    }

                    rows.Dispose();
                    rows = null;
                }
                catch (Exception ex) // we are here cus of the absent row with value enabled
                {
                    // A failed lookup leaves retval at false, so the property reads as disabled.
                    Logger.LogErr("Exception in IsRetailerCDEnabled: {0}", ex.ToString()); // warn and return false
                }
                return retval;
            }
        }

        //set exactly the same flag to enable both rows, if args=false may not be set properly.
        public static bool EnableRetailerCD
        {
            get
            {
                // Reads back only the enabled row, even though the setter also writes
                // Multiheadable.
                return IsRetailerCDEnabled;
            }

            set
            {
                try
                {
                    IRowCollectionBase rows = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true); // -- RetailerCDMedia

                    StringBuilder criteria = new StringBuilder();

                    // Selects both the enabled and the Multiheadable rows so that one assignment
                    // sets them together.
                    criteria.AppendFormat("(Destination = '{0}') AND (PropertyName = '{1}' OR PropertyName = '{2}')",
                            RETAILER_CD_DESTINATION, RETAILER_CD_ENABLED, RETAILER_CD_MULTIHEADABLE);

                    IRow[] retrows = rows.GetRows(true, criteria.ToString());

                    Logger.LogInfo("EnableRetailerCD --> Found '{0}' rows with filter '{1}'.", retrows.Length.ToString(), criteria.ToString());

                    foreach (IRow row in retrows)
                    {
                        // Each matched row gets the same text. Setting true writes "true", which
                        // is the exact value the getter's filter looks for.
                        row["PropertyValue"] = value ? "true" : "false";
                    }

                    // Hands the edited rows back to the collection. If neither row exists, nothing
                    // is written and no row is created.
                    rows.Update(true);

                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in EnableRetailerCD: {0}", ex.ToString());
                    // let it fail will have to set up anyway to be able to use it.
                }
            }
        }

        // Retailer CD HDUpdate disk resource availability Only used during Service Diag HdUpdate
        public static string AvailableMBytes
        {
            get
            {
                string strAvailMBytes = "";
                try
                {
                    IRowCollectionBase rows = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true); // -- RetailerCDMedia

                    StringBuilder criteria = new StringBuilder();

                    criteria.AppendFormat("(Destination = '{0}') AND (PropertyName = '{1}')",
                            RETAILER_CD_DESTINATION, RETAILER_CD_MAX_MB_AVAIL);

                    IRow[] retrows = rows.GetRows(true, criteria.ToString());

                    // Only the first matching row is read. With no matching row the result stays
                    // an empty string.
                    if (null != retrows && 0 != retrows.Length)
                    {
                        IRow retrow = retrows[0];
                        // Has its own try so that a value that is not a string only logs, and the
                        // collection is still disposed below.
                        try
                        {
                            strAvailMBytes = (string)retrow["PropertyValue"];
                        }
                        catch (Exception ex)
                        {
                            Logger.LogErr("Exception in IsRetailerCDEnabled: {0}", ex.ToString());
                        }
                    }


                    rows.Dispose();
                    rows = null;
                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in IsRetailerCDEnabled: {0}", ex.ToString());
                }
                Logger.LogInfo("Get AvailableMBytes <-- '{0}' ", strAvailMBytes);
                // Returns the raw text, so callers must parse it themselves and handle the empty
                // string.
                return strAvailMBytes;
            }
            set
            {
                try
                {
                    IRowCollectionBase rows = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true); // -- RetailerCDMedia

                    StringBuilder criteria = new StringBuilder();

                    criteria.AppendFormat("(Destination = '{0}') AND (PropertyName = '{1}')",
                            RETAILER_CD_DESTINATION, RETAILER_CD_MAX_MB_AVAIL);

                    IRow[] retrows = rows.GetRows(true, criteria.ToString());

                    // Writes the value into every matching row. When the AvailableMBytes row is
                    // absent, the value is dropped silently.
                    foreach (IRow row in retrows)
                    {
                        row["PropertyValue"] = value;
                    }

                    rows.Update(true);

                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in AvailableMBytes: {0}", ex.ToString());
                    // let it fail will have to set up anyway to be able to use it.
                }
                // Runs whether or not the write above succeeded.
                Logger.LogInfo("Set AvailableMBytes --> '{0}' ", value);
            }
        }

        // Type of burner media 700MB or 4700(4.7)GB.
        // Read from configset
        public static DPSCDType TypeOfCD
        {
            get
            {
                // Default returned when the config value is missing or cannot be parsed.
                DPSCDType dpsCDType = DPSCDType.RetailerCDArchive; 
                try
                {
                    // Enum.Parse is case-sensitive here and throws on a null, empty or unknown
                    // name, which lands in the catch below and keeps the default.
                    DPSCDType chosenCDType = (DPSCDType)Enum.Parse(typeof(DPSCDType), Cfg.GetString(RetailerCdSetupSettings, "ChosenCDType"));

                    if (chosenCDType.ToString().Length > 0)
                    {
                        dpsCDType = chosenCDType;
                    }
                    else
                    {
                        Logger.LogErr("Config Set value does not exist");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("An error occured while trying to get config value. {0}", ex.ToString());
                }
                return dpsCDType;
            }
            set
            {
                try
                {
                    bool bRet = false;
                    try
                    {
                        // Stores the enum member's name, which is the form the getter's Enum.Parse
                        // reads back. A false result is only logged.
                        bRet = Cfg.SetString(RetailerCdSetupSettings, "ChosenCDType", value.ToString());
                        if (!bRet)
                        {
                            Logger.LogErr("Problem with Config Set value");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogErr("An error occurred while trying to set config value. {0}", ex.ToString());
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in TypeofCD: {0}", e.ToString());
                }
            }
        }

        // Media disk space check lower limit.
        // Read from configset
        public static string MaxMBLowerLimit
        {
            get
            {
                string strMaxMbSpace = "";
                try
                {
                    // Lower bound for the media disk space check, returned as the raw config text.
                    // Null, empty or a failed read gives an empty string.
                    string strMinMedia = Cfg.GetString(RetailerCdSetupPrivate, "MinMegaBytes");
                    if (strMinMedia != null && strMinMedia.Length > 0)
                    {
                        strMaxMbSpace = strMinMedia;
                    }
                    else
                    {
                        Logger.LogErr("Config Set value does not exist");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("An error occured while trying to get config value. {0}", ex.ToString());
                }
                return strMaxMbSpace;
            }
        }
        // Media disk space check upper limit.
        // Read from configset
        public static string MaxMBUpperLimit
        {
            get
            {
                string strMaxMaxMbSpace = "";
                try
                {
                    // Upper bound for the same check, handled like the lower bound: an empty
                    // string unless the config value is present and non-empty.
                    string strMaxMedia = Cfg.GetString(RetailerCdSetupPrivate, "MaxMegaBytes");
                    if (strMaxMedia != null && strMaxMedia.Length > 0)
                    {
                        strMaxMaxMbSpace = strMaxMedia;
                    }
                    else
                    {
                        Logger.LogErr("Config Set value does not exist");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("An error occured while trying to get config value. {0}", ex.ToString());
                }
                return strMaxMaxMbSpace;
            }
        }

    }
}
