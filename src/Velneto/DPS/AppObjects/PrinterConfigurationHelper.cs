/*
 * Reads and writes the settings for poster printers and poster product destinations. Destination
 * on/off flags are stored either as rows of the ProductDestinationPropertyCollection business
 * object or through DestinationMgr, and paper cut mode and size lists are stored through Cfg. The
 * switch methods set the DMB copy-to flags in the Hop configuration for the last configured device
 * of the Epson poster family and push the matching DMB file and media size to the Hop printer
 * through HOPConfigUpdater. The class shares a lazily created business-object factory and a static
 * logger. Most members catch exceptions, log them and fall back to false, empty or null.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Helper class for configuring poster printers.
	/// </summary>
	public static class PrinterConfigurationHelper
	{
        #region ECN 22154 Canvas Sizes constants

        //Constants
        public const string PosterCanvas = "poster_canvas";
        /// <summary>
        /// Media tag values compared against ProductSetupHelper's poster category tag in CanvasMode
        /// and FauxCanvasMode; the comparison is exact and case-sensitive.
        /// </summary>
        public const string PosterLusterPaper = "poster_lusterpaper";
        public const string PosterFauxCanvas = "poster_fauxcanvas";

        /// <summary>
        /// Paper cut mode values. SwitchPosterPaperCutMode treats any string other than
        /// SingleCutMode, DoubleCutMode included, as the double-cut path.
        /// </summary>
        public const string SingleCutMode = "Single";
        public const string DoubleCutMode = "Double";
        private const string Epson7880Device = "EPSON7880PRINTER";
        private const string Epson7880 = "Epson7880Poster";
        private const string Epson7800 = "Epson7800Poster";
        /// <summary>
        /// DMB identifiers passed to ConnectConfigHelper to look up per-device DMB file paths and
        /// configs and to set copy-to flags in the Hop configuration.
        /// </summary>
        private const string SingleCutDMB = "SingleCut";
        private const string LustreDMB = "Lustre";
        private const string EpsonFamilyName = "EpsonPoster";
        private const string SingleCutAdhesiveDMB = "SingleCutAdhesive";
        private const string DoubleCutAdhesiveDMB = "DoubleCutAdhesive";
        private const string SingleCutMetallic = "SingleCutMetallic";
        private const string DoubleCutMetallic = "DoubleCutMetallic";
        private const string Lustre42DMB = "Lustre42";
        private const string CanvasDMB = "Canvas";
        private const string Canvas42DMB = "Canvas42";
        private const string Canvas44DMB = "Canvas44";

        // INTERNAL INFO
        // Configuration value names
        private const string PrinterConfigurationHelperKey = "PrinterConfigurationHelper";
        /// <summary>
        /// Subkey under PrinterConfigurationHelperKey, used only by PaperCutMode; the size lists
        /// are read from and written to the parent key.
        /// </summary>
        private const string ConfigurationsKey = @"PrinterConfigurationHelper\Configurations";
        private const string PaperCutModeValue = "PaperCutMode";
        private const string PaperSizesValue = "PaperSizes";
        private const string DefaultPaperSizeValue = "DefaultPaperSize";
        private const string CanvasSizesValue = "CanvasSizes";
        private const string DefaultCanvasSizeValue = "DefaultCanvasSize";
        #endregion

        #region Private member data

        /// <summary>
        /// Created on first access through the Factory property and then reused for every later
        /// business-object lookup.
        /// </summary>
        static IBOFactory _factory = null;

        #endregion

        #region ECN 22154 Canvas Sizes Properties

        /// <summary>
        /// Poster roll widths in inches; the numeric value is what SetProdDestWidthLimit writes out
        /// as text.
        /// </summary>
        public enum PosterRollWidth
        {
            Roll24 = 24,
            Roll42 = 42,
            Roll44 = 44,
            /// <summary>
            /// These aliases share values with Roll24 and Roll42, so a comparison against Roll24 or
            /// Roll42 elsewhere also matches them; Roll44 has no alias.
            /// </summary>
            _24Inch = Roll24, _42Inch = Roll42, _24 = Roll24, _42 = Roll42,
        }

        /// <summary>
        /// True only when ProductSetupHelper's media tag for the poster category is exactly
        /// "poster_canvas"; there is no try/catch, so any failure in ProductSetupHelper reaches the
        /// caller.
        /// </summary>
        public static bool CanvasMode
        {
            get
            {
                return ProductSetupHelper.Instance.GetCategoryMediaTag(ProductSetupHelper.CAT_Poster) == PrinterConfigurationHelper.PosterCanvas;
            }
        }

        /// <summary>
        /// Same check as CanvasMode, against the faux canvas tag; the two cannot both be true
        /// because the tag has a single value.
        /// </summary>
        public static bool FauxCanvasMode
        {
            get
            {
                return ProductSetupHelper.Instance.GetCategoryMediaTag(ProductSetupHelper.CAT_Poster) == PrinterConfigurationHelper.PosterFauxCanvas;
            }
        }



        /// <summary>
        /// Canvas poster enabled state, backed by two related destination rows that are read and
        /// written together so they stay in step.
        /// </summary>
        public static bool CanvasPosterLP
        {
            get
            {
                bool bCanvasEnabled = false;
                try
                {
                    // A fresh collection is fetched on each access through the shared factory; if
                    // the factory is null, the call throws and the catch below returns false.
                    IRowCollectionBase propertyDest = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true);

                    // Matches the 'enabled' row of CanvasPosterLP and the 'CanvasEnabled' row of
                    // PosterLP, so a single query covers both places the flag lives.
                    string query = @"(destination = 'CanvasPosterLP' AND PropertyName = 'enabled') OR (destination = 'PosterLP' AND PropertyName = 'CanvasEnabled')";
                    IRow[] rows = propertyDest.GetRows(true, query);

                    if (rows != null && rows.Length > 0)
                    {
                        // Starts true and is ANDed over every matching row, so the result is true
                        // only if all rows agree; for example, "True" and "false" give false.
                        bool bFinalCanvasEnabled = true;

                        foreach(IRow r in rows)
                        {
                            // ToLower makes "True" and "TRUE" count as true; any other text,
                            // including "1", counts as false.
                            bFinalCanvasEnabled = bFinalCanvasEnabled && (r["PropertyValue"].ToString().ToLower() == "true");
                        }

                        bCanvasEnabled = bFinalCanvasEnabled;
                    }
                    else
                    {
                        _log.LogErr("No rows returned, propertyDest.GetRows returned 0 rows or was not initialized. rows=[{0}]", rows.ToString());
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("An error occurred while trying to get 'enabled' property value for Destination CanvasPosterLP in ProductDestinationProperty Table. {0}", ex.ToString());
                }
                return bCanvasEnabled;
            }
            set
            {
                try
                {
                    // The setter uses the same two-destination query as the getter, so a value
                    // that is set reads back as true only if every matched row was written.
                    IRowCollectionBase propertyDest = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true);

                    string query = @"(destination = 'CanvasPosterLP' AND PropertyName = 'enabled') OR (destination = 'PosterLP' AND PropertyName = 'CanvasEnabled')";
                    IRow[] rows = propertyDest.GetRows(true, query);

                    if (rows != null && rows.Length > 0)
                    {
                        foreach(IRow r in rows)
                        {
                            // Stores lowercase "true" or "false", which the getter's lowercase
                            // comparison accepts.
                            r["PropertyValue"] = value ? "true" : "false";
                        }
                    }
                    else
                    {
                        _log.LogErr("No rows returned for CanvasPosterLP, propertyDest.GetRows returned 0 rows or was not initialized. rows=[{0}]", rows.ToString());
                    }

                    // The HP canvas destinations are written only while the HP Designjet Z3200
                    // driver-installed enabler is on; otherwise they keep their old value.
                    if (EnablerManager.IsDeviceEnabled("HPDesignjetZ3200Printer-DriverInstalled"))
                    {
                        query = "(destination = 'HPCanvasPosterLP' AND PropertyName = 'enabled') OR (destination = 'HPPosterLP' AND PropertyName = 'CanvasEnabled')";
                        rows = propertyDest.GetRows(true, query);

                        if (rows != null && rows.Length > 0)
                        {
                            foreach(IRow r in rows)
                            {
                                r["PropertyValue"] = value ? "true" : "false";
                            }
                        }
                        else
                        {
                            _log.LogErr("No rows returned for HPCanvasPosterLP, propertyDest.GetRows returned 0 rows or was not initialized. rows=[{0}]", rows.ToString());
                        }
                    }


                    // One Update commits the Epson and HP row changes together; if an exception
                    // occurs before this line, none of the edits are saved.
                    propertyDest.Update(true);
                }
                catch (Exception ex)
                {
                    _log.LogErr("An error occurred while trying to set 'enabled' property value for Destination CanvasPosterLP in ProductDestinationProperty Table. {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Faux canvas enabled state, stored through DestinationMgr instead of the row collection.
        /// </summary>
        public static bool FauxCanvasPosterLP
        {
            get
            {
                bool isFCanv_Enabled = false;
                try
                {                   
                    string result = DestinationMgr.Mgr.GetPropertyForDestination("FauxCanvasPosterLP", "enabled");
                    // TryParse leaves the result false when the stored text is null or unparsable;
                    // it accepts "True" and "true" alike.
                    Boolean.TryParse(result, out isFCanv_Enabled);
                }
                catch (Exception e)
                {
                    _log.LogErr("FauxCanvasPosterLP.get: {0}" , e.ToString());
                }

                return isFCanv_Enabled;
            }
            set
            {
                try
                {
                    // value.ToString() writes "True" or "False", which TryParse in the getter
                    // reads back.
                    DestinationMgr.Mgr.SetPropertyForDestination("FauxCanvasPosterLP", "enabled", value.ToString());

                    // As with CanvasPosterLP, the HP counterpart is kept in step only while the HP
                    // Z3200 driver enabler is on.
                    if (EnablerManager.IsDeviceEnabled("HPDesignjetZ3200Printer-DriverInstalled"))
                    {                 
                        DestinationMgr.Mgr.SetPropertyForDestination("HPFauxCanvasPosterLP", "enabled", value.ToString());
                    }

                }               
                catch (Exception e)
                {
                    _log.LogErr("faux canvas poster LPs.set: {0}", e.ToString());
                }
            }
        }
        /// <summary>
        /// Matte faux canvas enabled state; it follows the same get and set pattern as
        /// FauxCanvasPosterLP, with its own destination names.
        /// </summary>
        public static bool MatteFauxCanvasPosterLP
        {
            get
            {
                bool isMFCanv_Enabled = false;
                try
                {
                    string result = DestinationMgr.Mgr.GetPropertyForDestination("MatteFauxCanvasPosterLP", "enabled");  
                    Boolean.TryParse(result, out isMFCanv_Enabled);
                }
                catch (Exception e)
                {
                    _log.LogErr("MatteFauxCanvasPosterLP.get: {0}",e.ToString());
                }

                return isMFCanv_Enabled;
            }
            set
            {
                try
                {
                    DestinationMgr.Mgr.SetPropertyForDestination("MatteFauxCanvasPosterLP", "enabled",value.ToString());

                    if (EnablerManager.IsDeviceEnabled("HPDesignjetZ3200Printer-DriverInstalled"))
                    {                 
                        DestinationMgr.Mgr.SetPropertyForDestination("HPMatteFauxCanvasPosterLP", "enabled", value.ToString());
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("MatteFauxCanvasPosterLPs.set: {0}" , e.ToString());
                }
            }
        }        
        /// <summary>
        /// Metallic poster enabled state, with the same DestinationMgr pattern and the same
        /// mirroring to the HP destination when the HP driver enabler is on.
        /// </summary>
        public static bool MetallicPosterLP
        {
            get
            {
                bool isCanv_Enabled = false;
                try
                {
                    string result = DestinationMgr.Mgr.GetPropertyForDestination("MetallicPosterLP", "enabled");
                    Boolean.TryParse(result, out isCanv_Enabled);
                }
                catch (Exception e)
                {
                    _log.LogErr("MetallicPosterLP.get: {0}" , e.ToString());
                }

                return isCanv_Enabled;
            }
            set
            {
                try
                {
                    DestinationMgr.Mgr.SetPropertyForDestination("MetallicPosterLP", "enabled", value.ToString());

                    if (EnablerManager.IsDeviceEnabled("HPDesignjetZ3200Printer-DriverInstalled"))
                    {                 
                        DestinationMgr.Mgr.SetPropertyForDestination("HPMetallicPosterLP", "enabled", value.ToString());
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("MetallicPosterLP.set: {0}" , e.ToString());
                }
            }
        }
        /// <summary>
        /// Repositionable poster enabled state; the destination names are used exactly as written,
        /// trailing space included, in both get and set.
        /// </summary>
        public static bool RepositionablePosterLP
        {
            get
            {
                bool isCanv_Enabled = false;
                try
                {
                    string result = DestinationMgr.Mgr.GetPropertyForDestination("RepositionablePosterLP ", "enabled");
                    Boolean.TryParse(result, out isCanv_Enabled);
                }
                catch (Exception e)
                {
                    _log.LogErr("RepositionablePosterLP .get: {0}" , e.ToString());
                }

                return isCanv_Enabled;
            }
            set
            {
                try
                {
                    DestinationMgr.Mgr.SetPropertyForDestination("RepositionablePosterLP ", "enabled", value.ToString());

                    if (EnablerManager.IsDeviceEnabled("HPDesignjetZ3200Printer-DriverInstalled"))
                    {                 
                        DestinationMgr.Mgr.SetPropertyForDestination("HPRepositionablePosterLP ", "enabled", value.ToString());

                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("RepositionablePosterLP .set: {0}", e.ToString());
                }
            }
        }
        
        /// <summary>
        /// 42-inch canvas enabled state, read from and written to the single '42InchCanvasPosterLP'
        /// enabled row; there is no HP mirroring here.
        /// </summary>
        public static bool Canvas42InchPosterLP
        {
            get
            {
                bool bCanvasEnabled = false;
                try
                {
                    IRowCollectionBase propertyDest = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true);

                    // Only one destination is queried, so when several rows match, the AND below
                    // still requires all of them to be "true".
                    string query = @"(destination = '42InchCanvasPosterLP' AND PropertyName = 'enabled')";
                    IRow[] rows = propertyDest.GetRows(true, query);

                    if (rows != null && rows.Length > 0)
                    {
                        bool bFinalCanvasEnabled = true;

                        foreach(IRow r in rows)
                        {
                            bFinalCanvasEnabled = bFinalCanvasEnabled && (r["PropertyValue"].ToString().ToLower() == "true");
                        }

                        bCanvasEnabled = bFinalCanvasEnabled;
                    }
                    else
                    {
                        _log.LogErr("No rows returned, propertyDest.GetRows returned 0 rows or was not initialized. rows=[{0}]", rows.ToString());
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("An error occurred while trying to get 'enabled' property value for Destination 42InchCanvasPosterLP in ProductDestinationProperty Table. {0}", ex.ToString());
                }
                return bCanvasEnabled;
            }
            set
            {

                try
                {
                    IRowCollectionBase propertyDest = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true);

                    string query = @"(destination = '42InchCanvasPosterLP' AND PropertyName = 'enabled')";
                    IRow[] rows = propertyDest.GetRows(true, query);

                    if (rows != null && rows.Length > 0)
                    {
                        foreach(IRow r in rows)
                        {
                            r["PropertyValue"] = value ? "true" : "false";
                        }
                    }
                    else
                    {
                        _log.LogErr("No rows returned, propertyDest.GetRows returned 0 rows or was not initialized. rows=[{0}]", rows.ToString());
                    }

                    // Commits the collection even when no rows matched, in which case nothing
                    // changes.
                    propertyDest.Update(true);
                }
                catch (Exception ex)
                {
                    _log.LogErr("An error occurred while trying to set 'enabled' property value for Destination 42InchCanvasPosterLP in ProductDestinationProperty Table. {0}", ex.ToString());
                }
            }
        }

        #endregion

		#region Properties

		/// <summary>
		/// Paper cut mode string kept in the Configurations subkey. The read falls back to "24"
		/// when the value is absent and returns an empty string if Cfg throws.
		/// </summary>
		public static string PaperCutMode
		{
			get
			{
				string paperCutMode = "";
				try
				{
					paperCutMode = Cfg.GetString(PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.PaperCutModeValue, "24");
				}
				catch(Exception e)
				{
					_log.LogErr("Could not retrieve Paper cut mode. Path=[{0}] ValueName=[{1}]. {2}", PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.PaperCutModeValue, e.ToString());
				}

				return paperCutMode;
			}
			set
			{
				bool bretval = false;
				try
				{
					// SetString reports failure by returning false rather than throwing, so that
					// case is logged separately from the exception path.
					bretval = Cfg.SetString(PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.PaperCutModeValue, value);
					if (!bretval)
						_log.LogErr("Error saving PaperCutMode. Path={0}", PrinterConfigurationHelper.ConfigurationsKey);
				}
				catch(Exception e)
				{
					_log.LogErr("Could not set Paper cut mode. value=[{0}]. {1}", value ,e.ToString() );
				}
			}
		}


        /// <summary>
        /// Single-argument form: looks up the last configured Epson poster family device and
        /// applies the cut mode to it.
        /// </summary>
        public static void SwitchPosterPaperCutMode(String paperCutMode)
        {
            string posterPTPConfiguredDevice = ConnectConfigHelper.Helper.GetLastConfiguredDevice(PrinterConfigurationHelper.EpsonFamilyName);

            SwitchPosterPaperCutMode(paperCutMode, posterPTPConfiguredDevice);
        }

        // Changes the selected paper cut mode
        public static void SwitchPosterPaperCutMode(String paperCutMode, String posterDeviceName)
        {
			// One try wraps every step, so a failure part way through leaves the flags and DMB
			// files already changed in place and skips the rest.
			try
			{
				// Picks the DMB names for the chosen mode; for example "Single" gives SingleCut,
				// SingleCutAdhesive and SingleCutMetallic, and anything else gives Lustre,
				// DoubleCutAdhesive and DoubleCutMetallic.
				string dmbFileCopyTo = paperCutMode == (PrinterConfigurationHelper.SingleCutMode) ? PrinterConfigurationHelper.SingleCutDMB : PrinterConfigurationHelper.LustreDMB;
				string dmbFileCopyToAdh = paperCutMode == (PrinterConfigurationHelper.SingleCutMode) ? PrinterConfigurationHelper.SingleCutAdhesiveDMB : PrinterConfigurationHelper.DoubleCutAdhesiveDMB;
				string dmbFileCopyToMtlc = paperCutMode == (PrinterConfigurationHelper.SingleCutMode) ? PrinterConfigurationHelper.SingleCutMetallic : PrinterConfigurationHelper.DoubleCutMetallic;

                _log.LogInfo("SwitchPosterPaperCutMode: paperCutMode={0}", paperCutMode);
                // Each pair of copy-to flags is set as opposites, so exactly one DMB of each pair
                // is marked for the current mode.
                bool isSingleCut = paperCutMode == (PrinterConfigurationHelper.SingleCutMode);
                ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(posterDeviceName, PrinterConfigurationHelper.SingleCutDMB, isSingleCut);
                ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(posterDeviceName, PrinterConfigurationHelper.LustreDMB, !isSingleCut);

                // The adhesive and metallic flags are touched only when the device has a devmode
                // entry for that DMB, so devices without those media are not changed.
                if (ConnectConfigHelper.Helper.DevmodeSpecifiedFor(posterDeviceName, PrinterConfigurationHelper.SingleCutAdhesiveDMB))
                {
                    ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(posterDeviceName, PrinterConfigurationHelper.SingleCutAdhesiveDMB, isSingleCut);
                }

                if (ConnectConfigHelper.Helper.DevmodeSpecifiedFor(posterDeviceName, PrinterConfigurationHelper.DoubleCutAdhesiveDMB))
                {
                    ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(posterDeviceName, PrinterConfigurationHelper.DoubleCutAdhesiveDMB, !isSingleCut);
                }

                if (ConnectConfigHelper.Helper.DevmodeSpecifiedFor(posterDeviceName, PrinterConfigurationHelper.SingleCutMetallic))
                {
                    ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(posterDeviceName, PrinterConfigurationHelper.SingleCutMetallic, isSingleCut);
                }

                if (ConnectConfigHelper.Helper.DevmodeSpecifiedFor(posterDeviceName, PrinterConfigurationHelper.DoubleCutMetallic))
                {
                    ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(posterDeviceName, PrinterConfigurationHelper.DoubleCutMetallic, !isSingleCut);
                }


                // The base DMB (SingleCut or Lustre) is always pushed to the printer, while the
                // adhesive and metallic files below are pushed only when a devmode exists for
                // them.
                string dmbFileConfig = ConnectConfigHelper.Helper.GetHopDMBFileConfig(posterDeviceName, dmbFileCopyTo);
                string dmbFilePath = ConnectConfigHelper.Helper.GetHopDMBFilePath(posterDeviceName, dmbFileCopyTo);
                string printerName = ConnectConfigHelper.Helper.GetHopPrinterName(posterDeviceName);

                _log.LogInfo("SwitchPosterPaperCutMode: calling first UpdatePrinterDMBFile({0}, {1}, {2})",
                            printerName, dmbFilePath, dmbFileConfig);
                // HOPConfigUpdater applies the file at dmbFilePath with its config string to the
                // Hop printer named by printerName; the same printer name is reused for all three
                // updates.
                HOPConfigUpdater.UpdatePrinterDMBFile(printerName, dmbFilePath, dmbFileConfig);

                // dmbFileConfig and dmbFilePath are overwritten here, so each later log line shows
                // only the file for that step.
                if (ConnectConfigHelper.Helper.DevmodeSpecifiedFor(posterDeviceName, dmbFileCopyToAdh))
                {
                    dmbFileConfig = ConnectConfigHelper.Helper.GetHopDMBFileConfig(posterDeviceName, dmbFileCopyToAdh);
                    dmbFilePath = ConnectConfigHelper.Helper.GetHopDMBFilePath(posterDeviceName, dmbFileCopyToAdh);

                    _log.LogInfo("SwitchPosterPaperCutMode: calling second UpdatePrinterDMBFile({0}, {1}, {2})",
                                printerName, dmbFilePath, dmbFileConfig);
                    HOPConfigUpdater.UpdatePrinterDMBFile(printerName, dmbFilePath, dmbFileConfig);
                }

                if (ConnectConfigHelper.Helper.DevmodeSpecifiedFor(posterDeviceName, dmbFileCopyToMtlc))
                {
                    dmbFileConfig = ConnectConfigHelper.Helper.GetHopDMBFileConfig(posterDeviceName, dmbFileCopyToMtlc);
                    dmbFilePath = ConnectConfigHelper.Helper.GetHopDMBFilePath(posterDeviceName, dmbFileCopyToMtlc);

                    _log.LogInfo("SwitchPosterPaperCutMode: calling third UpdatePrinterDMBFile({0}, {1}, {2})",
                                printerName, dmbFilePath, dmbFileConfig);
                    HOPConfigUpdater.UpdatePrinterDMBFile(printerName, dmbFilePath, dmbFileConfig);
                }
			}
			catch(Exception e)
			{
				// The error is logged and not rethrown, so callers cannot tell that the switch
				// failed.
				_log.LogErr("Exception occurred while switching the paper cut mode. {0}", e.ToString());
			}
        }
        #endregion
        #region ECN 22154 Canvas 7880 printer helpers methods
        ///Switches the given poster paper size on the ICVR configuration file and on the Hop printer device object
        public static void SwitchCanonPosterPaperSize(PrinterConfigurationHelper.PosterRollWidth width)
        {
            // Roll24 selects Lustre; every other width, Roll44 included, selects Lustre42.
            string strDMBFile = (width == PosterRollWidth.Roll24) ? LustreDMB : Lustre42DMB;

            // The file and paper size are pushed to the Hop printer before the copy-to flags are
            // set; each helper looks up the last configured device again on its own.
            SetDMBFileOnHop(strDMBFile);
            SetPaperSizeOnHop(width);

            // The two Lustre flags are set as opposites, so only the DMB that was just pushed
            // stays marked for copying.
            bool isLustre = (strDMBFile == LustreDMB);
            string epsonPosterDeviceConfigured = ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName);
            _log.LogInfo("SwitchCanonPosterPaperSize:for " + epsonPosterDeviceConfigured + " dmbFile=" + strDMBFile + " LustreDMB=Lustre " + isLustre.ToString());
            ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(epsonPosterDeviceConfigured, PrinterConfigurationHelper.LustreDMB, isLustre);
            _log.LogInfo("SwitchCanonPosterPaperSize:for " + epsonPosterDeviceConfigured + " dmbFile=" + strDMBFile + " Lustre42DMB=Lustre42 " + (!isLustre).ToString() );
            ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(epsonPosterDeviceConfigured, PrinterConfigurationHelper.Lustre42DMB, !isLustre);
        }
        ///Switches the given poster canvas size on the ICVR configuration file and on the Hop printer device object
        public static void SwitchCanonPosterCanvasSize(PrinterConfigurationHelper.PosterRollWidth width)
        {
            // Three-way choice: Roll24 gives Canvas, Roll42 gives Canvas42, and any other width
            // gives Canvas44.
            string strDMBFile = (PrinterConfigurationHelper.PosterRollWidth.Roll24== width) ? CanvasDMB 
                : ((PrinterConfigurationHelper.PosterRollWidth.Roll42 == width) ? Canvas42DMB : Canvas44DMB);

            // Unlike the paper path, the canvas size call passes 44 through to the printer instead
            // of folding it into 42.
            SetDMBFileOnHop(strDMBFile);
            SetCanvasSizeOnHop(width);

            // Exactly one of these three flags is true, so after the calls below only the chosen
            // canvas DMB is marked for copying.
            bool isCanvasDMB = (strDMBFile == CanvasDMB);
            bool isCanvas42DMB = (strDMBFile == Canvas42DMB);
            bool isCanvas44DMB = (strDMBFile == Canvas44DMB);
     
            string epsonPosterDeviceConfigured = ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName);
            _log.LogInfo("SwitchCanonPosterCanvasSize:for " + epsonPosterDeviceConfigured + " dmbFile=" + strDMBFile + " CanvasDMB=Canvas " + isCanvasDMB.ToString());
            ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(epsonPosterDeviceConfigured, PrinterConfigurationHelper.CanvasDMB, isCanvasDMB);
            _log.LogInfo("SwitchCanonPosterPaperSize:for " + epsonPosterDeviceConfigured + " dmbFile=" + strDMBFile + " Canvas42DMB=Canvas42 " + isCanvas42DMB.ToString());
            ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(epsonPosterDeviceConfigured, PrinterConfigurationHelper.Canvas42DMB, isCanvas42DMB);
            _log.LogInfo("SwitchCanonPosterPaperSize:for " + epsonPosterDeviceConfigured + " dmbFile=" + strDMBFile + " Canvas44DMB=Canvas44 " + isCanvas44DMB.ToString());
            ConnectConfigHelper.Helper.SetDMBCopyToConfigHop(epsonPosterDeviceConfigured, PrinterConfigurationHelper.Canvas44DMB, isCanvas44DMB);

        }

        /// <summary>
        /// Writes the canvas maximum width as text ("24", "42" or "44") on the CanvasPosterLP
        /// MaxWidth row.
        /// </summary>
        public static void SetProdDestMaxWidth(PrinterConfigurationHelper.PosterRollWidth width)
        {
            string prodDestMaxWidth = "";
            try
            {
                // Any width that is not Roll24 or Roll42 maps to "44".
                if (width == PrinterConfigurationHelper.PosterRollWidth.Roll24)
                    prodDestMaxWidth = "24";
                else if (width == PrinterConfigurationHelper.PosterRollWidth.Roll42)
                    prodDestMaxWidth = "42";
                else prodDestMaxWidth="44";

                IRowCollectionBase propertyDest = (IRowCollectionBase)Factory.GetBO("ProductDestinationPropertyCollection", true);

                string query = @"(destination = 'CanvasPosterLP' AND PropertyName = 'MaxWidth')";
                IRow[] rows = propertyDest.GetRows(true, query);

                // Only the first matching row is changed, and it is committed through the row's
                // own Update rather than the collection's.
                if (rows != null && (rows.Length > 0))
                {
                    rows[0]["PropertyValue"] = prodDestMaxWidth;
                    rows[0].Update();
                }
                else
                {
                    _log.LogErr("No rows returned, propertyDest.GetRows returned 0 rows or was not initialized. rows=[{0}]", rows.ToString());
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while trying to set MaxWidth property value for Destination = CanvasPosterLP in ProductDestinationProperty Table to {0}. {1}", prodDestMaxWidth, ex.ToString());
            }
        }

        /// <summary>
        /// Writes the integer value of the enum, for example Roll42 becomes "42"; this method has
        /// no try/catch, so DestinationMgr errors reach the caller.
        /// </summary>
        public static void SetProdDestWidthLimit(PrinterConfigurationHelper.PosterRollWidth width)
        {
            DestinationMgr.Mgr.SetPropertyForDestination("CanvasPosterLP", "WidthLimit",((int)width).ToString());
        }

        #endregion
		#region ECN 22154 Properties

		/// <summary>
		/// Configured poster paper sizes as a comma-separated string split into an array; returns
		/// null when the value is empty or reading fails.
		/// </summary>
		public static string[] PaperSizes
		{
			get
			{
				string[] arySizes = null;
				try
				{
                    // The fallback list is itself a config value (DefaultPaperSize), read first
                    // and used when PaperSizes is absent.
                    string defaultValue = Cfg.GetString(@"PrinterConfigurationHelper\", PrinterConfigurationHelper.DefaultPaperSizeValue);

					string sizes = Cfg.GetString(PrinterConfigurationHelper.PrinterConfigurationHelperKey, 
						PrinterConfigurationHelper.PaperSizesValue, defaultValue);
					if (sizes != null && sizes.Length > 0)
					{
						// The split does no trimming or filtering, so "24, 42" gives "24" and "
						// 42", and "24,,42" gives an empty middle entry.
						arySizes = sizes.Split(',');
					}
				}
				catch(Exception e)
				{
					_log.LogErr("Exception while getting the configured paper sizes. Path=[{0}] ValueName=[{1}]. {2}",
                         PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.PaperSizesValue, e.ToString());
					arySizes = null;
				}

				return arySizes;
			}
			set
			{
				string paperSizes = "";
				try
				{
					// Joins the values with commas; a separator is added only after non-empty
					// text, so ["", "24"] is saved as "24". A null array throws in foreach, and
					// that is caught and logged.
					foreach(string s in value)
					{
						if (paperSizes.Length > 0)
							paperSizes += ",";
						paperSizes += s;
					}
					Cfg.SetString(PrinterConfigurationHelper.PrinterConfigurationHelperKey, PrinterConfigurationHelper.PaperSizesValue, paperSizes);
				}
				catch(Exception e)
				{
					_log.LogErr("Exception occurred while setting the paper sizes in the configuration file. Path=[{0}] ValueName=[{1}]. {2}", 
                        PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.PaperSizesValue ,e.ToString());
				}
			}
		}


		/// <summary>
		/// Configured canvas sizes, stored and parsed the same way as PaperSizes but under the
		/// CanvasSizes and DefaultCanvasSize values.
		/// </summary>
		public static string[] CanvasSizes
		{
			get
			{
				string[] arySizes = null;
				try
				{
                    // Fallback canvas list read from the DefaultCanvasSize config value, used when
                    // CanvasSizes is missing.
                    string defaultValue = Cfg.GetString(@"PrinterConfigurationHelper\",PrinterConfigurationHelper.DefaultCanvasSizeValue);

					string sizes = Cfg.GetString(PrinterConfigurationHelper.PrinterConfigurationHelperKey, 
						PrinterConfigurationHelper.CanvasSizesValue, defaultValue);
					if (sizes != null && sizes.Length > 0)
					{
						arySizes = sizes.Split(',');
					}
				}
				catch(Exception e)
				{
					_log.LogErr("Exception while getting the configured canvas sizes. Path=[{0}] ValueName=[{1}]. {2}",
						PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.CanvasSizesValue, e.ToString() );
					arySizes = null;
				}

				return arySizes;
			}
			set
			{
				string canvasSizes = "";
				try
				{
					// Same joining rule as PaperSizes: an empty array is saved as an empty string,
					// which the getter then reports as null.
					foreach(string s in value)
					{
						if (canvasSizes.Length > 0)
							canvasSizes += ",";
						canvasSizes += s;
					}

					Cfg.SetString(PrinterConfigurationHelper.PrinterConfigurationHelperKey, PrinterConfigurationHelper.CanvasSizesValue, canvasSizes);
				}
				catch(Exception e)
				{
					_log.LogErr("Exception occurred while setting the canvas sizes in the configuration file. Path=[{0}] ValueName=[{1}]. {2}", 
                        PrinterConfigurationHelper.ConfigurationsKey, PrinterConfigurationHelper.CanvasSizesValue, e.ToString());
				}
			}

        }
        #endregion
        #region ECN 22154 Supporting Methods

        /// <summary>
        /// Creates the BOFactory on first use and caches it in _factory. If the constructor throws,
        /// the error is logged and null is returned, and the next access tries again.
        /// </summary>
        private static IBOFactory Factory
        { 
            get 
            {
                if (_factory == null)
                {
                    try
                    {
                        _factory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
                        if (_factory == null)
                        {
                            _log.LogErr("Could not create BO Factory.");
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("Error initializing BOFactory. {0}",ex.ToString());
                    }
                }
                // Callers cast the GetBO result without checking for null, so a null factory
                // surfaces as an exception inside their own try blocks.
                return _factory;
            }
        }

		/// <summary>
		/// Figures out the hop
		/// device name of the last configured poster printer device and sets the DMB file accordingly. This is called
		/// when the user saves paper and/or canvas size changes in the Printer settings.
		/// </summary>
		/// <param name="strDMBFile">DMB file name to assign to poster printer device object</param>
		private static void SetDMBFileOnHop(string strDMBFile)
        {
			// The device is always the last configured one in the Epson poster family, so this has
			// no effect on any other poster device.
			try
			{
                // The DMB name is resolved to a per-device file path and config string before the
                // update is sent to the Hop printer.
                string epsonPosterDeviceConfigured = ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName);
                string dmbFileConfig = ConnectConfigHelper.Helper.GetHopDMBFileConfig(epsonPosterDeviceConfigured, strDMBFile);
                string dmbFilePath = ConnectConfigHelper.Helper.GetHopDMBFilePath(epsonPosterDeviceConfigured, strDMBFile);
                string hopName = ConnectConfigHelper.Helper.GetHopPrinterName(epsonPosterDeviceConfigured);

                _log.LogInfo("SetDMBFileOnHop: device=" + epsonPosterDeviceConfigured + " config=" + dmbFileConfig + " path=" + dmbFilePath + " hopName=" + hopName);
                HOPConfigUpdater.UpdatePrinterDMBFile(hopName, dmbFilePath, dmbFileConfig);
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the .dbm file on Hop. {0}", ex.ToString());
			}
        }

        /// <summary>
        /// Figures out the hop
        /// device name of the last configured poster printer device and sets the paper size on the hop device object.
        /// This is called
        /// when the user saves paper and/or canvas size changes in the Printer settings.
        /// </summary>
        /// <param name="width">Roll width to assign to poster printer device object</param>
        private static void SetPaperSizeOnHop(PrinterConfigurationHelper.PosterRollWidth width)
        {
            try
            {
				string epsonPosterDeviceConfigured = ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName);
                _log.LogInfo("SetPaperSizeOnHop: device=" + epsonPosterDeviceConfigured);
                string hopName = ConnectConfigHelper.Helper.GetHopPrinterName(epsonPosterDeviceConfigured);
                // Only two sizes are sent: Roll24 gives 24, and every other width, Roll44
                // included, gives 42.
                int size = width == PrinterConfigurationHelper.PosterRollWidth.Roll24 ? 24 : 42;

                HOPConfigUpdater.UpdatePrinterPaperSize(hopName, size);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while setting the paper media size on Hop. {0}", ex.ToString());
            }
        }
        /// <summary>
        /// Sets the canvas size on hop printer for the poster printer
        /// </summary>
        /// <param name="width"></param>
        private static void SetCanvasSizeOnHop(PrinterConfigurationHelper.PosterRollWidth width)
        {
            try
            {
                string epsonPosterDeviceConfigured = ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName);
                _log.LogInfo("SetCanvasSizeOnHop: device=" + epsonPosterDeviceConfigured);
                string hopName = ConnectConfigHelper.Helper.GetHopPrinterName(epsonPosterDeviceConfigured);
                // Maps Roll24 to 24, Roll42 to 42 and every other width to 44 before sending the
                // canvas size to the Hop printer.
                int size = width == PrinterConfigurationHelper.PosterRollWidth.Roll24 ? 24 : width == PrinterConfigurationHelper.PosterRollWidth.Roll42 ? 42 : 44;

                HOPConfigUpdater.UpdatePrinterCanvasSize(hopName, size);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while setting the canvas media size on Hop. {0}", ex.ToString());
            }
        }
        #endregion


        /// <summary>
        /// This determines if the radio-button list for Poster Size should be shown in Printer Settings.
        /// </summary>
        static public bool ShowPosterSizeSelection
        {
			// Returns false early, with a warning, when the SizeSelectionPosterPrinters category
			// has no enablers.
			get
			{
                string[] posterPrinterEnablers = EnablerManager.GetEnablerNamesInCategory("SizeSelectionPosterPrinters");
                if (posterPrinterEnablers == null || posterPrinterEnablers.Length == 0)
                {
                    _log.LogWarn("No Poster printer enablers in enabler category");
                    return false;
                }

                // Copied into a List so that Contains can test the configured device's enabler
                // name.
                List<string> enablerList = new List<string>(posterPrinterEnablers);

                // Check the last configured device against the enablers contained in the enabler category
                string epsonPosterDeviceConfigured = ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName);
                DeviceHelper devHelper = new DeviceHelper();
                // DeviceHelper resolves the last configured Epson poster device to its enabler
                // name, which must appear in the category list.
                string epsonDeviceEnabler = devHelper.GetDeviceEnabler(epsonPosterDeviceConfigured);
                _log.LogInfo("ShowPosterSizeSelection: Configured last configured poster family device=" +
                                epsonPosterDeviceConfigured + " Enabler=" + epsonDeviceEnabler + " Enabled=" + 
                                EnablerManager.IsDeviceEnabled("SizeSelectionPosterPrinters").ToString());

                // Both conditions are required: the device's enabler must be in the category, and
                // the category name itself must be enabled as a device.
                if (enablerList.Contains(epsonDeviceEnabler) && EnablerManager.IsDeviceEnabled("SizeSelectionPosterPrinters"))
                {
					return true;
                }

				return false;
			}
        }
		/// <summary>
		/// The logger is used by every member; static field initializers run before any static
		/// member of the class is used, so it is ready even though it is declared last.
		/// </summary>
		static LoggingHelper _log = new LoggingHelper("PrinterConfigurationHelper");
    }
}
