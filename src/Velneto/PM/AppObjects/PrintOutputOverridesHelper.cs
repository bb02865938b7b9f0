/*
 * Applies configured print output overrides, grouped by printer model, to enabled product
 * destinations. SetupPrintOutputOverrides reads the override sets from the PrinterModels key in
 * Cfg and collects the Model values of the printers listed under SpecificPrinters. For each
 * override set whose model matches a connected model, it calls SetupOutputOverridesForPrinter.
 * That method walks the enabled destinations from the ProductDestinationPropertyCollection
 * business object and asks the HOP manager which logical printers have a printer for each one.
 * When a destination qualifies, it writes every override property through DestinationMgr and sets
 * the RefreshRequired flag in the fulfillment worker's config store. Most methods catch and log
 * their own exceptions, so failures show up as empty lists or false results rather than thrown
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using EPXCONFIGLib;
using EPXHOPMANAGERLib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Its only state is the lazily created logger and config store handle, and each call reads Cfg
    /// again, so results follow the configuration as it is at call time.
    /// </summary>
    public class PrintOutputOverridesHelper
    {
        #region private constants
        /// <summary>
        /// Relative Cfg key. Each subkey of its PrinterModels child names one printer model, and
        /// the values under that subkey are the overrides for that model.
        /// </summary>
        private const string PRINT_OUTPUT_OVERRIDE_CONFIG_PATH = @"PrintOutputOverride\PrintOutputOverrideData";
        private const string PRINTER_MODELS_KEY_NAME = "PrinterModels";
        /// <summary>
        /// SpecificPrinters under this key has one subkey per printer. Each holds a Model value and
        /// an LPsAttachedTo subkey whose value names are logical printer names.
        /// </summary>
        private const string CONFIGURE_HOP_PPS_CONFIG_PATH = @"ConfigureHopPPs";
        private const string SPECIFIC_PRINTERS_KEY_NAME = "SpecificPrinters";
        private const string LPS_ATTACHED_TO_KEY_NAME = "LPsAttachedTo";
        private const string MODEL_VALUE_NAME = "Model";
        /// <summary>
        /// Root of the config store that holds the RefreshRequired flag. It is assigned once, when
        /// Config is first read.
        /// </summary>
        private const string PFW_CONFIG_STORE_PATH = @"\Components\FULFILLMENT_WORKERS\EpxPrintFulfillerWorker";
        private const string REFRESH_REQUIRED_VALUE_NAME = "RefreshRequired";
        #endregion

        #region private member variables
        private LoggingHelper _log;
        private EpxConfig _config;
        #endregion

        #region Constructor
        public PrintOutputOverridesHelper()
        {
        }
        #endregion

        #region public methods
        /// <summary>
        /// Override sets are matched to connected models by ordinal case-insensitive equality, so
        /// an override key named ModelA matches a printer whose Model value is modela. Nothing is
        /// returned; every outcome is only logged.
        /// </summary>
        public void SetupPrintOutputOverrides()
        {
            Logger.LogInfo("SetupPrintOutputOverrides: begin processing");
            try
            {
                // An empty list means either that no override key exists or that reading it
                // failed, because the reader clears its list on any exception.
                List<PrinterModelOverridesData> printerModelOverrideData = GetPrinterModelOutputOverrideData();
                if (printerModelOverrideData.Count > 0)
                {
                    Logger.LogInfo("SetupPrintOutputOverrides: processing override data for {0} printer models", printerModelOverrideData.Count);
                    StringCollection printerModelsFound;
                    // False means the printer read threw an exception. True with an empty
                    // collection means no printers are configured.
                    if (GetConnectedPrinterModels(out printerModelsFound))
                    {
                        if (printerModelsFound.Count > 0)
                        {
                            foreach (string printerModel in printerModelsFound)
                            {
                                Logger.LogInfo("SetupPrintOutputOverrides: looking for override data for the {0} printer model", printerModel);
                                // check each printer model in the override data to see if it is connected
                                foreach (PrinterModelOverridesData pmod in printerModelOverrideData)
                                {
                                    if (pmod.PrinterModel.Equals(printerModel, StringComparison.OrdinalIgnoreCase))
                                    {
                                        Logger.LogInfo("SetupPrintOutputOverrides: need to setup print output overrides for printer model = {0}", printerModel);
                                        // A failure for one model is logged and the loops
                                        // continue, so the remaining models are still processed.
                                        if (SetupOutputOverridesForPrinter(pmod))
                                        {
                                            // setup of output overrides for printer model was successful
                                            Logger.LogInfo("SetupPrintOutputOverrides: setup of output overrides for printer model {0} was successful", printerModel);
                                        }
                                        else
                                        {
                                            Logger.LogWarn("SetupPrintOutputOverrides: setup of output overrides for printer model {0} failed", printerModel);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Logger.LogInfo("SetupPrintOutputOverrides: no connected printers found");
                        }
                    }
                    else
                    {
                        Logger.LogWarn("SetupPrintOutputOverrides: failed to get data on connected printer models");
                    }
                }
                else
                {
                    Logger.LogInfo("SetupPrintOutputOverrides: no print output override data was found");
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("SetupPrintOutputOverrides: Exception during processing, exception = {0}", ex);
            }
            Logger.LogInfo("SetupPrintOutputOverrides: processing complete");
        }
        #endregion

        #region private methods
        /// <summary>
        /// Builds one entry per subkey of the PrinterModels key, using the subkey name as the model
        /// and every value under it as a property name/value pair. A model key with no values still
        /// gets an entry, with an empty dictionary, and later applies nothing. Path.Combine only
        /// joins the key segments with the path separator.
        /// </summary>
        private List<PrinterModelOverridesData> GetPrinterModelOutputOverrideData()
        {
            List<PrinterModelOverridesData> overrideData = new List<PrinterModelOverridesData>();
            try
            {
                var printerModelsKey = Path.Combine(PRINT_OUTPUT_OVERRIDE_CONFIG_PATH, PRINTER_MODELS_KEY_NAME);
                if (Cfg.KeyExists(printerModelsKey))
                {
                    var printerModelKeyNames = Cfg.GetSubKeyNames(printerModelsKey);
                    foreach (string name in printerModelKeyNames)
                    {
                        var printerModelKey = Path.Combine(printerModelsKey, name);
                        if (Cfg.KeyExists(printerModelKey))
                        {
                            // add an entry in the list for a printer model we found
                            PrinterModelOverridesData pmod = new PrinterModelOverridesData();
                            pmod.PrinterModel = name;
                            Dictionary<string, string> outputOverrides = new Dictionary<string, string>();
                            var propertyNames = Cfg.GetValueNames(printerModelKey);
                            if (propertyNames.Length > 0)
                            {
                                foreach (var propName in propertyNames)
                                {
                                    var propValue = Cfg.GetString(printerModelKey, propName);
                                    // Dictionary.Add throws on a repeated name, and the catch
                                    // below would turn that into an empty result for every model.
                                    outputOverrides.Add(propName, propValue);
                                }
                            }
                            pmod.PrintOutputOverrides = outputOverrides;

                            overrideData.Add(pmod);
                            Logger.LogInfo("GetPrinterModelOutputOverrideData: added an entry for the {0} printer model", name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("GetPrinterModelOutputOverrideData: Exception during processing, exception = {0}", ex);
                // Partial results are discarded, so callers see either all models or none.
                overrideData.Clear();
            }
            return overrideData;
        }

        /// <summary>
        /// Setup output override data for a printer model.
        /// </summary>
        /// <param name="pmod">Data for one printer model.</param>
        /// <returns>true if successful, false otherwise.</returns>
        private bool SetupOutputOverridesForPrinter(PrinterModelOverridesData pmod)
        {
            // Stays true when no destination qualifies or when individual property writes fail;
            // only an exception makes it false.
            bool retVal = true;

            try
            {
                // get the list of all destinations in the PDP that are enabled
                StringCollection allDestinations;
                // If the destination read fails, nothing is applied and the method still returns
                // true.
                if (GetAllEnabledDestinations(out allDestinations))
                {
                    foreach (string dest in allDestinations)
                    {
                        List<string> lpNames = GetLogicalPrintersForDestination(dest);
                        // The joined list is built only for the log message; for example, LP names
                        // A and B give "A,B".
                        string lpNameList = null;
                        if (lpNames.Count > 0)
                        {
                            foreach (string lpName in lpNames)
                            {
                                if (lpNameList != null)
                                {
                                    lpNameList += ",";
                                }
                                lpNameList += lpName;
                            }
                            Logger.LogInfo("SetupOutputOverridesForPrinter: LP Names list for destination {0}: {1}", dest, lpNameList);
                        }

                        // Only a destination whose own name appears among the logical printer
                        // names reported for it is processed. Other destinations are skipped and
                        // do not touch the refresh flag.
                        if (lpNames.Contains(dest))
                        {
                            // Requires at least one configured printer of this model that lists
                            // the destination under LPsAttachedTo.
                            if (PrinterModelSupportsLPDestination(pmod.PrinterModel, dest))
                            {
                                foreach (KeyValuePair<string, string> kvp in pmod.PrintOutputOverrides)
                                {
                                    if (SetupPropertyInPDP(dest, kvp.Key, kvp.Value))
                                    {
                                        Logger.LogInfo("SetupOutputOverridesForPrinter: successfully set property name '{0}' and value '{1}' for destination '{2}'", kvp.Key, kvp.Value, dest);
                                    }
                                    else
                                    {
                                        Logger.LogWarn("SetupOutputOverridesForPrinter: failed to set property name '{0}' and value '{1}' for destination '{2}'", kvp.Key, kvp.Value, dest);
                                    }
                                }
                            }

                            // Set for every destination that passed the LP-name check, even when
                            // the model check failed or no property was written.
                            RefreshRequiredStatus = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("SetupOutputOverridesForPrinter: Exception during processing, exception = {0}", ex);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Get all destination names for which the PDP property "enabled" is set to "true"
        /// </summary>
        /// <param name="destinations">returned list of destination names</param>
        /// <returns>true if successful, false otherwise</returns>
        private bool GetAllEnabledDestinations(out StringCollection destinations)
        {
            bool retVal = false;
            destinations = new StringCollection();
            IRowCollection prodDestProp = null;
            try
            {
                // A fresh factory supplies the collection, and the finally block disposes it
                // whether or not the query succeeded.
                IBOFactory factory = new BOFactory();
                prodDestProp = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);

                IRow[] allRows = prodDestProp.FindRows();
                StringBuilder sb = new StringBuilder();
                sb.Append("PropertyName='enabled' AND PropertyValue='true'");
                // Each matching row yields its Destination column. The Contains check below keeps
                // each name once even when several rows match.
                IRow[] foundRows = prodDestProp.FindRows(sb.ToString());
                foreach (IRow row in foundRows)
                {
                    string dest = (string)row["Destination"];
                    if (!destinations.Contains(dest))
                    {
                        destinations.Add(dest);
                    }
                }
                // Set only after the loop completes, so any exception leaves false with a possibly
                // partial collection.
                retVal = true;
            }
            catch (Exception ex)
            {
                Logger.LogErr("GetAllEnabledDestinations: Exception during processing, exception = {0}", ex);
            }
            finally
            {
                if (prodDestProp != null && !prodDestProp.Disposed)
                {
                    prodDestProp.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Get a list of LP_MODELs names for a given destination name.
        /// </summary>
        /// <param name="lpDestination">The Logical Printer (LP) Name (appears in PDP as Destination Name)</param>
        /// <param name="lpModelsFound">The set of LP_MODEL names found (ex: "DPT" or "ThermalHeadF")</param>
        private bool GetLPModelsForDestination(string lpDestination, out StringCollection lpModelsFound)
        {
            // Returns true with an empty collection when SpecificPrinters is missing. Only an
            // exception gives false, and any models gathered before it stay in the collection.
            bool retVal = true;
            lpModelsFound = new StringCollection();

            try
            {
                var specificPrinters = Path.Combine(CONFIGURE_HOP_PPS_CONFIG_PATH, SPECIFIC_PRINTERS_KEY_NAME);
                if (Cfg.KeyExists(specificPrinters))
                {
                    var printerKeyNames = Cfg.GetSubKeyNames(specificPrinters);
                    foreach (string printerKeyName in printerKeyNames)
                    {

                        var printerInfo = Path.Combine(specificPrinters, printerKeyName, LPS_ATTACHED_TO_KEY_NAME);
                        if (Cfg.KeyExists(printerInfo))
                        {
                            var lpNames = Cfg.GetValueNames(printerInfo);
                            foreach (var lpName in lpNames)
                            {
                                // add an entry in the list for the model only if that matched 
                                // the destination name and it's not already in the list
                                if (lpName.Equals(lpDestination))
                                {
                                    var fullPrinterKey = Path.Combine(specificPrinters, printerKeyName);
                                    var printerModel = Cfg.GetString(fullPrinterKey, MODEL_VALUE_NAME);
                                    if (!lpModelsFound.Contains(printerModel))
                                    {
                                        lpModelsFound.Add(printerModel);
                                    }
                                    break; // don't keep checking for more
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("GetLPModelsForDestination: Exception during processing, exception = {0}", ex);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// True when any configured printer whose Model matches printerModel (case-insensitive)
        /// lists lpDestination among its LPsAttachedTo value names (case-sensitive). The inner
        /// break ends only that printer's scan; the outer loop keeps running but never resets the
        /// result. Any exception yields false.
        /// </summary>
        private bool PrinterModelSupportsLPDestination(string printerModel, string lpDestination)
        {
            bool supports = false;

            try
            {
                var specificPrinters = Path.Combine(CONFIGURE_HOP_PPS_CONFIG_PATH, SPECIFIC_PRINTERS_KEY_NAME);
                if (Cfg.KeyExists(specificPrinters))
                {
                    var printerKeyNames = Cfg.GetSubKeyNames(specificPrinters);
                    foreach (string printerKeyName in printerKeyNames)
                    {
                        var printerKey = Path.Combine(specificPrinters, printerKeyName);
                        var model = Cfg.GetString(printerKey, MODEL_VALUE_NAME);
                        if (model.Equals(printerModel, StringComparison.OrdinalIgnoreCase))
                        {
                            var printerInfo = Path.Combine(specificPrinters, printerKeyName, LPS_ATTACHED_TO_KEY_NAME);
                            if (Cfg.KeyExists(printerInfo))
                            {
                                var lpNames = Cfg.GetValueNames(printerInfo);
                                foreach (var lpName in lpNames)
                                {
                                    if (lpName.Equals(lpDestination))
                                    {
                                        supports = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("GetLPModelsForDestination: Exception during processing, exception = {0}", ex);
                supports = false;
            }

            return supports;
        }

        /// <summary>
        /// Collects the distinct Model values of all configured printers in key order.
        /// StringCollection.Contains compares case-sensitively, so X and x both appear. Returns
        /// true with an empty collection when the key is missing.
        /// </summary>
        private bool GetConnectedPrinterModels(out StringCollection printerModelsFound)
        {
            bool retVal = true;
            printerModelsFound = new StringCollection();

            try
            {
                var specificPrinters = Path.Combine(CONFIGURE_HOP_PPS_CONFIG_PATH, SPECIFIC_PRINTERS_KEY_NAME);
                if (Cfg.KeyExists(specificPrinters))
                {
                    var printerKeyNames = Cfg.GetSubKeyNames(specificPrinters);
                    foreach (string printerKeyName in printerKeyNames)
                    {
                        var printerKey = Path.Combine(specificPrinters, printerKeyName);
                        var model = Cfg.GetString(printerKey, MODEL_VALUE_NAME);
                        if (!printerModelsFound.Contains(model))
                        {
                            printerModelsFound.Add(model);
                            Logger.LogInfo("GetConnectedPrinterModels: adding printer model {0} to the set of connected printers", model);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("GetConnectedPrinterModels: Exception during processing, exception = {0}", ex);
                // Models read before the exception remain in the collection, but the caller
                // ignores the collection once false is returned.
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Setup a PDP property in the product destination property table for a particular destination name.
        /// </summary>
        private bool SetupPropertyInPDP(string destination, string propertyName, string propertyValue)
        {
            // Stays false if the call throws, so the caller sees only success or failure and never
            // the exception.
            bool retVal = false;
            try
            {
                retVal = DestinationMgr.Mgr.SetPropertyForDestination(destination, propertyName, propertyValue);
            }
            catch (Exception ex)
            {
                Logger.LogErr("SetupPropertyInPDP: Exception during processing, exception = {0}", ex);
            }

            return retVal;
        }

        /// <summary>
        /// Delete a PDP property for a particular destination in the product destination property table for a particular destination name.
        /// </summary>
        private bool DeletePropertyForDestinationInPDP(string destination, string propertyName)
        {
            bool retVal = false;
            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollectionBase noRows = factory.GetBONoRows("ProductDestinationPropertyCollection") as IRowCollectionBase;
                // Both values pass through EscapeFilterValue, so an embedded quote stays inside
                // its literal; a'b becomes a''b.
                IRow[] rows = noRows.GetRows(true, "Destination = '" + EscapeFilterValue(destination) + "' AND PropertyName = '" + EscapeFilterValue(propertyName) + "'");
                // Deletes only when exactly one row matches the destination and property pair.
                // Zero or several matches leave the table unchanged and return false.
                if (rows != null && rows.Length == 1)
                {
                    noRows.DeleteRow(rows[0]);
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("DeletePropertyForDestinationInPDP: Exception during processing, exception = {0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Doubles each single quote, the escape used inside quoted filter literals. A null value
        /// passes through as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Asks the HOP manager for the logical printer names that have at least one printer for
        /// dest. The service registered as EpxHOPMgr is preferred; if it is missing, a new
        /// EpxHopErrorHandlerClass is created instead. A failed query gives an empty list, which
        /// the caller treats as no matching logical printers.
        /// </summary>
        public List<string> GetLogicalPrintersForDestination(string dest)
        {
            List<string> lpNameList = new List<string>();

            IEpxHopErrorHandler epxHOPErrorHandler = null;
            try
            {
                // There is no catch here: an exception from GetService still runs the fallback in
                // finally, but it then propagates to the caller.
                epxHOPErrorHandler = (IEpxHopErrorHandler)PermanentServices.GetService("EpxHOPMgr");
            }
            finally
            {
                if (epxHOPErrorHandler == null)
                {
                    Logger.LogWarn("GetLogicalPrintersForDestination: Could not get EpxHOPMgr from PermanentServices, trying to instantiate EpxHopErrorHandlerClass ...");
                    epxHOPErrorHandler = new EpxHopErrorHandlerClass();
                    if (epxHOPErrorHandler == null)
                        Logger.LogErr("GetLogicalPrintersForDestination: Error could not instantiate EpxHopErrorHandlerClass");
                }
            }
            try
            {
                if (epxHOPErrorHandler != null)
                {
                    // The returned object is cast to a string array through the
                    // IEpxLogicalPrinterBlockInfo2 interface. A result of any other type throws
                    // and is caught below.
                    string[] lpNames = (string[])((IEpxLogicalPrinterBlockInfo2)epxHOPErrorHandler).GetLPNamesThatHaveAtLeastOnePrinterForDestination(dest);
                    foreach (string lpName in lpNames)
                    {
                        lpNameList.Add(lpName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("GetLogicalPrintersForDestination: Exception during processing, exception = {0}", ex);
                // Discards any names added before the failure.
                lpNameList = new List<string>();
            }

            return lpNameList;
        }
        #endregion

        #region properties
        /// <summary>
        /// Persisted flag stored under RefreshRequired in the fulfillment worker's config store.
        /// Either accessor creates it on first access, with machine scope and a default of false. A
        /// failed read returns false, and a failed write is only logged.
        /// </summary>
        public bool RefreshRequiredStatus
        {
            get
            {
                bool retValue = false;
                try
                {
                    createValueIfRequired(REFRESH_REQUIRED_VALUE_NAME, retValue);
                    // The cast requires the stored item to hold a bool; any other type throws and
                    // is reported as false.
                    retValue = (bool)Config.GetValue(REFRESH_REQUIRED_VALUE_NAME);
                }
                catch (Exception ex)
                {
                    Logger.LogErr("get_RefreshRequiredStatus: Exception during processing, exception = {0}", ex);
                    retValue = false;
                }
                return retValue;
            }
            set
            {
                try
                {
                    var defaultValue = false;
                    createValueIfRequired(REFRESH_REQUIRED_VALUE_NAME, defaultValue);
                    Config.SetValue(REFRESH_REQUIRED_VALUE_NAME, value);
                }
                catch (Exception ex)
                {
                    Logger.LogErr("set_RefreshRequiredStatus: Exception during processing, exception = {0}", ex);
                }
            }
        }
        #endregion

        #region config store handling
        /// <summary>
        /// Adds the item with machine scope only when it is missing, so an existing value is never
        /// reset to the default.
        /// </summary>
        private void createValueIfRequired(string dataItemName, object defaultValue)
        {
            if (!Config.DataItemExists(dataItemName))
            {
                Config.AddDataItem(dataItemName, EpxConfigItemScope.EpxConfigItemScope_Machine, defaultValue);
            }
        }

        /// <summary>
        /// Created on first access with its Root set. If construction or setting Root throws, the
        /// error is logged and the field is returned as it stands.
        /// </summary>
        private EpxConfig Config
        {
            get
            {
                try
                {
                    if (_config == null)
                    {
                        _config = new EpxConfig();
                        _config.Root = PFW_CONFIG_STORE_PATH;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("get_Config: Exception during processing, exception = {0}", ex);
                }
                return _config;
            }
        }
        #endregion

        #region Logging
        /// <summary>
        /// Created on first use and reused for every later message from this instance.
        /// </summary>
        private LoggingHelper Logger
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("PrintOutputOverridesHelper");
                }
                return _log;
            }
        }
        #endregion
    }
}
