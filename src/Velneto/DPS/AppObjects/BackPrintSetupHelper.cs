/*
 * Static helpers for backprint setup. They read and write configuration values under
 * BackprintSetup\Settings and BackprintSetup\Private, and read or set the per-line enabled flag
 * stored in AnnotationHoleDefinitionCollection rows. A line name is first resolved through
 * configuration to an annotation hole name, which then selects the rows. Factory and Logger are
 * built on first use and shared by the static members. The enable, text and line-flag members
 * catch and log exceptions and fall back to false or empty.
 */
using System;
using System.Data;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
    /// BackPrintSetupHelper 
    /// </summary>
    public class BackPrintSetupHelper
    {
        #region Private Variables

        // Private Variables
        private static String BackprintPath= "BackprintSetup";
        /// <summary>
        /// These segments are joined with backslashes to form configuration keys, e.g.
        /// BackprintSetup\Private\ListOfTypes\&lt;line&gt; for the database key.
        /// </summary>
        private static String SettingsPath= "Settings";
        private static String PrivatePath = "Private";
        private static String strEnabled = "Enabled";
        private static String strLineFormat = "LineFormat";
        private static String strListOfTypes = "ListOfTypes";
        private static String strDatabaseKey = "DatabaseKey";
        private static String strAnnotationHole = "AnnotationHoleName";
        private static String strBackprinterDensityAdjustments_Key = "BackprinterDensityAdjustments";
        private static String strMaxDensity_Val = "Max";
        private static String strMinDensity_Val = "Min";
        private static String strStepDensityBy_Val = "Step";

        #endregion //Private Variables

        #region Constructor

        /// <summary>
        /// Holds no state; every member is static, so no instance is needed to use them.
        /// </summary>
        public BackPrintSetupHelper()
        {}

        #endregion //Constructor

        #region private functions

        private static LoggingHelper _logger;
        private static IBOFactory _factory;


        /// <summary>
        /// Created on first access and reused; supplies the collection object for the line-flag
        /// methods.
        /// </summary>
        static IBOFactory Factory
        {
            get 
            {
                if (_factory == null)
                {
                    _factory = new BOFactory();
                }
                return _factory;
            }
        }
        static LoggingHelper Logger
        {
            get 
            { 
                if (_logger == null)
                {
                    _logger = new LoggingHelper("BackPrintSetupHelper");
                }
                return _logger; 
            }
        }

        #endregion // private functions

        #region properties

        /// <summary>
        /// Backprint Enabled or disabled
        /// </summary>
        public static bool BackPrintEnabled
        {
            get
            {
                bool blvalue = false;

                try
                {
                    // Reads Enabled under BackprintSetup\Settings; if the call throws, the catch
                    // logs it and false is returned.
                    blvalue = Cfg.GetBool(BackprintPath + "\\" + SettingsPath, strEnabled);
                    if (blvalue.ToString().Length <0)
                    {
                        Logger.LogErr("Problem in getting Backprint value");
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogErr("Exception in BackPrintEnabled: {0}", exc.ToString());
                }

                return blvalue;
            }
            set
            {
                bool blResult = false;

                try
                {
                    // A false result from SetBool is logged but not raised, so callers cannot tell
                    // that the write failed.
                    blResult = Cfg.SetBool(BackprintPath + "\\" + SettingsPath, strEnabled, value);

                    if (!blResult)
                    {
                        Logger.LogErr("Problem in setting Backprint value");
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogErr("Exception in BackPrintEnabled: {0}", exc.ToString());
                }
            }
        }

        /// <summary>
        /// Resolves thisLine to its AnnotationHoleName under
        /// BackprintSetup\Private\&lt;thisLine&gt;, then reads isEnabled from the first backprint
        /// row with that name. A missing row, a null column or any exception all yield false.
        /// </summary>
        public static bool GetLineEnabled(string thisLine)
        {
            bool blvalue = false;
            try
            {
                String AnnotationHole = Cfg.GetString(BackprintPath + "\\"+ PrivatePath + "\\" + thisLine, strAnnotationHole);
                // A null name makes Trim throw; the outer catch logs it and false is returned.
                AnnotationHole = AnnotationHole.Trim();
                IRowCollectionBase collBOs =
                    (IRowCollectionBase)Factory.GetBO("AnnotationHoleDefinitionCollection", true);

                StringBuilder myWhere = new StringBuilder();
                // Doubling single quotes keeps the name inside the SQL literal, so a hole named
                // Kid's becomes 'Kid''s'.
                myWhere.Append("(backprint = 1 AND AnnotationHoleName = '" + AnnotationHole.Replace("'", "''") + "')");
                IRow[] rows = collBOs.GetRows(true, myWhere.ToString());

                if (rows != null && rows.Length > 0)
                {
                    // Only the first matching row is read, even when several match.
                    IRow row = rows[0];

                    try
                    {
                        // A null column reads as disabled. A value that is not a bool makes the
                        // cast throw, and the inner catch logs it, leaving false.
                        if (row["isenabled"] == null)
                        {
                            blvalue = false;
                        }
                        else
                        {
                            blvalue = (bool)row["isEnabled"];
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.LogErr("Exception in Get line Enabled: {0}", exc.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogErr("Exception in GetLineEnabled: {0}", exc.ToString());
            }

            return blvalue;
        }

        /// <summary>
        /// Unlike GetLineEnabled, the name is not trimmed, and a null name is searched for as an
        /// empty one.
        /// </summary>
        public static void SetLineEnabled(string thisLine, bool value)
        {
            try
            {
                String AnnotationHole = Cfg.GetString(BackprintPath + "\\" + PrivatePath + "\\" + thisLine, strAnnotationHole);

                IRowCollectionBase collBOs =
                    (IRowCollectionBase)Factory.GetBO("AnnotationHoleDefinitionCollection", true);

                StringBuilder myWhere = new StringBuilder();
                myWhere.Append("(backprint = 1 AND AnnotationHoleName = '" + (AnnotationHole ?? "").Replace("'", "''") + "')");
                IRow[] rows = collBOs.GetRows(true, myWhere.ToString());

                // Update runs once after the loop and only when at least one row matched; with no
                // match nothing is written.
                if (rows != null && rows.Length > 0)
                {
                    foreach (IRow row in rows)
                    {
                        try
                        {
                            // Every matching row is changed, each to the string "true" or "false".
                            // A failure on one row is logged and the loop moves on to the next.
                            row["isEnabled"] = value ? "true" : "false";
                        }
                        catch (Exception exc)
                        {
                            Logger.LogErr("Exception in Set line Enabled: {0}", exc.ToString());
                        }
                    }
                    // update
                    (collBOs as IBusinessObj).Update(true);
                }
            }
            catch (Exception exc)
            {
                Logger.LogErr("Exception in SetLineEnabled: {0}", exc.ToString());
            }
        }
        /// <summary>
        /// Returns LineFormat from BackprintSetup\Private\&lt;lineVal&gt;; exceptions from Cfg
        /// reach the caller.
        /// </summary>
        public static string LineLineFormat(string lineVal)
        {
            String LineValue = Cfg.GetString(BackprintPath + "\\"+ PrivatePath + "\\" + lineVal, strLineFormat);

            return LineValue;
        }

        /// <summary>
        /// Looks up DatabaseKey under the ListOfTypes subkey for the given type name, without
        /// exception handling.
        /// </summary>
        public static string GetDbKey(string lineVal)
        {
            String LineValue = Cfg.GetString(BackprintPath + "\\" + PrivatePath + "\\" + strListOfTypes + "\\" + lineVal, strDatabaseKey);

            return LineValue;
        }

        public static String BackprintText
        {
            get
            {
                string str = "";

                try
                {
                    // This key ends with a backslash, giving BackprintSetup\Settings\. The getter
                    // and setter share it, so they read and write the same entry.
                    str = Cfg.GetString(BackprintPath + "\\" + SettingsPath + "\\", "BackPrintText");

                    if (str.ToString().Length < 0)
                    {
                        Logger.LogErr("Problem in getting Backprint line text value");
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogErr("Exception in BackprintText: {0}", exc.ToString());
                }

                return str;
            }
            set
            {
                bool blResult = false;

                try
                {
                    blResult = Cfg.SetString(BackprintPath + "\\" + SettingsPath + "\\", "BackPrintText", value);

                    if (!blResult)
                    {
                        Logger.LogErr("Problem in setting Backprint line text value");
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogErr("Exception in BackprintText: {0}", exc.ToString());
                }
            }
        }
        
        /// <summary>
        /// When CharSetRestriction is enabled, round-trips val through the configured encoding with
        /// replacement fallbacks, so characters the encoding cannot represent become replaceWith.
        /// Otherwise val is returned unchanged.
        /// </summary>
        public static String RestrictCharSet(string val, string replaceWith)
        {
            String retVal = val;
            if (Cfg.GetBool(@"RpAnnotationWorker\CharSetRestriction", "Enabled", false))
            {
                string filterName = Cfg.GetString(@"RpAnnotationWorker\CharSetRestriction", "Encoding", "");
                // Only a null replaceWith falls back to the configured Replacement; an empty
                // string passed in is kept. An empty replacement drops characters the encoding
                // cannot represent.
                if (replaceWith == null)
                    replaceWith = Cfg.GetString(@"RpAnnotationWorker\CharSetRestriction", "Replacement", "");

                if (val != null && filterName != null && replaceWith != null)
                {
                    // An unknown encoding name throws here and is not caught. For example, with
                    // us-ascii and "?", café becomes caf?: é has no ASCII byte, so the encoder
                    // writes "?", and decoding gives it back as text.
                    var enc = System.Text.Encoding.GetEncoding(filterName, new EncoderReplacementFallback(replaceWith), 
                        new DecoderReplacementFallback(replaceWith));

                    // GetByteCount applies the same fallback, so the buffer fits the encoded
                    // output exactly.
                    Byte[] encodedBytes = new Byte[enc.GetByteCount(val)];

                    int read = enc.GetBytes(val, 0, val.Length, encodedBytes, 0);

                    retVal = enc.GetString(encodedBytes);
                }
            }

            return retVal;
        }

        /// <summary>
        /// The three density values share the key
        /// BackprintSetup\Private\BackprinterDensityAdjustments, read as Max, Min and Step, with no
        /// exception handling.
        /// </summary>
        public static int BackprinterDensityMax
        {
            get
            {
                int retVal = 100;
                retVal = Cfg.GetInt(BackprintPath + "\\" + PrivatePath + "\\" + strBackprinterDensityAdjustments_Key, strMaxDensity_Val);
                
                return retVal;
            }
        }
        public static int BackprinterDensityMin
        {
            get
            {
                int retVal = -100;
                retVal = Cfg.GetInt(BackprintPath + "\\" + PrivatePath + "\\" + strBackprinterDensityAdjustments_Key, strMinDensity_Val);

                return retVal;
            }
        }
        public static int BackprinterDensityStepBy
        {
            get
            {
                // Ensure there will be an incremental value, otherwise we'll potentially get an infinite loop in the density UI
                int retVal = 5;
                retVal = Cfg.GetInt(BackprintPath + "\\" + PrivatePath + "\\" + strBackprinterDensityAdjustments_Key, strStepDensityBy_Val);

                return retVal;
            }
        }
        #endregion // properties
    }
}
