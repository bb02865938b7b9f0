/*
 * Holds the display strings for the duplex service levels, and a helper that reads and writes the
 * duplex service level and paper size in the "DuplexSettings" config section. Each property goes
 * to Cfg on every access and keeps no value of its own, so all instances see the same settings.
 * SaveDataInProduct uses the paper size to choose which spec file is written into the greeting
 * product's row of the ProductInfoCollection business object.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.KioskPing;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Groups the three service-level texts as constants; the private constructor leaves the
    /// constants as the only way to use the class.
    /// </summary>
    public sealed class DuplexServiceLevelValues
    {
        // Constants representing the Duplex service levels
        public const string OneHour = "One Hour Service";
        public const string NextDay = "Next Day Service";
        public const string SameDay = "Same Day Service";
        private DuplexServiceLevelValues()
        { // Prevent instantiation of class
        }
    }

    public class DuplexHelper
	{

        #region Constants

        /// <summary>
        /// Config section under which both ServiceLevel and PaperSize are stored.
        /// </summary>
        private const string SettingsDirectory = "DuplexSettings";

        //Paper Size
        private const string DuplexPaperSizeVal = "PaperSize";
        /// <summary>
        /// "7x10" is also what PaperSize returns when nothing is stored; in SaveDataInProduct any
        /// size other than "B6" selects the standard spec file.
        /// </summary>
        public const string DuplexPaperSizeString7x10 = "7x10";
        public const string DuplexPaperSizeStringB6 = "B6";

        // Key for Duplex Service Level, fetched from the config file.
        private const string DuplexServiceLevelString = "ServiceLevel";

        #endregion

        #region String Tags
        // String tags
        const string stringTagOneHour = "MenuItem.one-hour-service";
        const string stringTagNextDay = "MenuItem.next-day-service";
        const string stringTagSameDay = "MenuItem.sameday-service";
        #endregion

        // Default Value
        private const string defBtcDuplexServiceLevelString = "One Hour Service";

        #region Private Variables



        /// <summary>
        /// Backing field for Instance, filled on the first read.
        /// </summary>
        private static DuplexHelper _duplexHelper = null;
        #endregion


        #region Constructor
        public DuplexHelper()
        {
        }

        #endregion


		/// <summary>
		/// Creates the helper lazily on first access and hands the same object back afterwards; the
		/// public constructor means other instances can still be made, and they share state only
		/// through config.
		/// </summary>
		public static DuplexHelper Instance 
		{ 
			get 
			{ 
				if (_duplexHelper == null) 
				{
					_duplexHelper = new DuplexHelper(); 
				}
				return _duplexHelper;
			} 
		}

        /// <summary>
        /// Falls back to "One Hour Service", the same text as DuplexServiceLevelValues.OneHour,
        /// when no level is stored; the setter writes any string without checking it against the
        /// three levels.
        /// </summary>
        public string ServiceLevelType
        {
            get
            {
                return Cfg.GetString(SettingsDirectory, DuplexServiceLevelString, defBtcDuplexServiceLevelString);
            }
            set
            {
                Cfg.SetString(SettingsDirectory, DuplexServiceLevelString, value);
            }
        }

        /// <summary>
        /// Paper size for duplex printing; defaults to "7x10" when unset, and the setter stores any
        /// text as given.
        /// </summary>
        public string PaperSize
        {
            get
            {
                return Cfg.GetString(SettingsDirectory, DuplexPaperSizeVal, DuplexPaperSizeString7x10);
            }
            set
            {
                Cfg.SetString(SettingsDirectory, DuplexPaperSizeVal, value);
            }
        }

        /// <summary>
        /// Loads all rows of the ProductInfoCollection business object, finds those whose
        /// identifier is DuplexGreeting5x7-2up, sets SpecFileName and calls Update. It returns true
        /// even when no row matches, and false only when an exception is thrown.
        /// </summary>
        public bool SaveDataInProduct(string paperSize)
        {
            bool newScriptCorrectlySet = true;
            try
            {
                IBOFactory boFact = new BOFactory();
                IRowCollection paperRowCol = (IRowCollection)boFact.GetBO("ProductInfoCollection", true);
                paperRowCol.GetRows(true);

                IRow[] boRows = paperRowCol.FindRows("ProductIdentifier='DuplexGreeting5x7-2up'");
                if (boRows.Length > 0)
                {
                    int[] arrStatusChanged = new int[boRows.Length];
                    for (int i = 0; i < boRows.Length; i++)
                    {
                        IRow paperRow = boRows[arrStatusChanged[i]];
                        // Exact, case-sensitive match: "b6" gets the standard spec. A null
                        // paperSize throws here, and the catch turns that into false.
                        if (paperSize.Equals(DuplexPaperSizeStringB6))
                        {
                            paperRow["SpecFileName"] = "{content-root}\\CTS\\5x\\2up-5x7GreetingPartB6.xml";
                        }
                        else
                        {
                            paperRow["SpecFileName"] = "{content-root}\\CTS\\5x\\2up-5x7GreetingPart.xml";
                        }
                        ((IBusinessObj)paperRow).Update();
                    }
                }
                return newScriptCorrectlySet;
            }
            catch (Exception ex)
            {
                // Any failure while loading, searching or updating rows ends here and makes the
                // method return false.
                newScriptCorrectlySet = false;
            }
            return newScriptCorrectlySet;
        }
	}
}
