using System;

using Velneto.PM.Views.InstallBorders;
using Velneto.RetailPlatform.Logging;
using System.Data;

namespace InstallPromoBorders
{
    /// <summary>
    /// This class handles the additional tables for EPX products which are installed by
    /// InstallBorders on a per CD basis.
    /// </summary>
    public class EPXBorderCDAccessor : BorderCDAccessor
    {
        const string FromEPXTable = "FROM [EPX Info] ";
 
        LoggingHelper _log;

        /// <summary>
        /// Constructor for the EPXBorderCDAccessor
        /// </summary>
        public EPXBorderCDAccessor()
        {
            _log = new LoggingHelper("EPXBorderCDAccessor");
        }
        /// <summary>
        /// the method to get extra border information about the EPX products
        /// from EPX Info table
        /// </summary>
        /// <param name="databaseName">the database to read the EPX information from</param>
        /// <returns>the EPX information, or null if it could not be read</returns>
        public DataTable GetExtraBorderInfo(string databaseName)
        {
            DataTable dt = null;
            string query = "Select * "  + FromEPXTable;

            try
            {
                OpenDataBase(databaseName);
                dt = GetDataTableFromDatabase(query);
                CloseDataBase(databaseName);
            }
            catch (Exception e)
            {
                _log.LogErr("Can not read EPX Border mdb file : " + e.Message);
            }

            return dt;
        }
 
    }
}
