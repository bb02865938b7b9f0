/*
 * Loads and holds one destination's print capabilities: whether it is enabled, which paper
 * finishes it supports, and its maximum print height and width. InitFromServiceLevelTable queries
 * the service-level collection from an IBOFactory for rows matching the destination and folds them
 * into the fields, which the properties then expose. The constructors only preset the name and
 * finishes. Read failures are swallowed, so a caller always gets the object back, with false or 0
 * wherever a value could not be read.
 */
namespace Velneto.DPS.AppObjects
{
    using System;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;

    public class DestinationSettings
    {
        private bool _bEnabled;
        private bool _bGlossy;
        private bool _bSatin;
        private bool _bLustre;
        private bool _bMatte;
        private double _dMaxPrintHeight;
        private double _dMaxPrintWidth;
        private string _strDestination = "";

        private LoggingHelper _log = new LoggingHelper("ServiceLevelTableHelper");

        public DestinationSettings()
        {
        }

        /// <summary>
        /// Sets only the destination; every flag stays false and both maximum sizes stay 0 until
        /// set through the properties or InitFromServiceLevelTable.
        /// </summary>
        public DestinationSettings(string strDestination)
        {
            _strDestination = strDestination;
        }

        public DestinationSettings(string strDestination, bool bGlossy,
                                   bool bSatin, bool bLustre, bool bMatte)
        {
            _strDestination = strDestination;
            _bGlossy = bGlossy;
            _bSatin = bSatin;
            _bLustre = bLustre;
            _bMatte = bMatte;
        }

        /// <summary>
        /// Replaces the destination and clears the four finish flags, but leaves Enabled and the
        /// maximum sizes untouched, so on a reused object those keep earlier values unless a
        /// matching row overwrites them.
        /// </summary>
        public void InitFromServiceLevelTable(string destination, IBOFactory boFactory)
        {
            _strDestination = destination;
            _bGlossy = false;
            _bSatin = false;
            _bMatte = false;
            _bLustre = false;

            try
            {
                IRowCollection oRowCollection = (IRowCollection)(boFactory.GetBO("ServiceLevelCollection", true));
                // Doubles single quotes so the value stays inside the quoted filter literal:
                // O'Hare yields the filter Destination='O''Hare'.
                string safeDestination = destination == null ? null : destination.Replace("'", "''");
                string filter = "Destination='" + safeDestination + "'";
                IRow[] oRows = oRowCollection.GetRows(true, filter);

                // Enabled and finish flags combine across rows as a logical OR: a row can turn a
                // flag on but never off, so if one of two rows has GlossyFinish true the result is
                // true. The size fields take the last row's value instead.
                foreach (IRow oRow in oRows)
                {
                    // Each column is read in its own try, so a missing column or a value that is
                    // not a boxed bool leaves only that flag unchanged and the remaining columns
                    // are still read.
                    try
                    {
                        if ((bool)oRow["IsEnabled"])
                        {
                            _bEnabled = true;
                        }
                    }
                    catch (System.Exception){}
                    try
                    {
                        if ((bool)oRow["GlossyFinish"])
                        {
                            _bGlossy = true;
                        }
                    }
                    catch (System.Exception){}
                    try
                    {
                        if ((bool)oRow["SatinFinish"])
                        {
                            _bSatin = true;
                        }
                    }
                    catch (System.Exception){}
                    try
                    {
                        if ((bool)oRow["LustreFinish"])
                        {
                            _bLustre = true;
                        }
                    }
                    catch (System.Exception){}
                    try
                    {
                        if ((bool)oRow["MatteFinish"])
                        {
                            _bMatte = true;
                        }
                    }
                    catch (System.Exception){}
                    try
                    {
                        // Unboxing needs an exact double; a column holding any other numeric type
                        // throws here and the catch stores 0 for this row.
                        _dMaxPrintHeight = (double)oRow["MaxPrintHeight"];
                    }
                    catch (Exception)
                    {
                        _dMaxPrintHeight = 0;
                    }
                    try
                    {
                        _dMaxPrintWidth = (double)oRow["MaxPrintWidth"];
                    }
                    catch (Exception)
                    {
                        _dMaxPrintWidth = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when the collection or row query fails; the finish flags remain false
                // from the reset above and nothing is thrown to the caller.
                _log.LogErr("Exception occurred while reading data from the ServiceLevel table for destination = {0}. {1}", destination, e.ToString());
            }
        }

        public String Destination { get { return _strDestination; } }
        public bool Enabled { get { return _bEnabled; } set { _bEnabled = value; } }
        public bool GlossyFinish { get { return _bGlossy; } set { _bGlossy = value; } }
        public bool SatinFinish { get { return _bSatin; } set { _bSatin = value; } }
        public bool LustreFinish { get { return _bLustre; } set { _bLustre = value; } }
        public bool MatteFinish { get { return _bMatte; } set { _bMatte = value; } }
        public double MaxPrintHeight { get { return _dMaxPrintHeight; } set { _dMaxPrintHeight = value; } }
        public double MaxPrintWidth { get { return _dMaxPrintWidth; } set { _dMaxPrintWidth = value; } }
    }
}
