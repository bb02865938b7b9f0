/*
 * Removes fixed sets of product-destination rows before a settings import, and does nothing on
 * export. During import, it walks five filters for priceable items in tier TierBTC, finds the
 * matching rows for each and deletes them from the ProductDestination collection. Any exception is
 * recorded in an XmlDocument that is returned to the caller. A null return means the helper hit no
 * error.
 */
using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.PM.SaveLoadSettings
{
    /// <summary>
    /// Deletes Existing Entries in ProductDestination before Import
    /// </summary>
    public class DuplexImportExportHelper : ISettingsHelper
    {
        private LoggingHelper _logger;



        public DuplexImportExportHelper()
        {
            _logger = new LoggingHelper(typeof(DuplexImportExportHelper).Name);
        }

        #region ISettingsHelper Members

        public XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
        {
            // Export needs no help from this class, so this method always returns null.
            XmlDocument errorDoc = null;
            return errorDoc;
        }

        public XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
        {
            XmlDocument errorDoc = null;

            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection rowCol = (IRowCollection)factory.GetBO("ProductDestinationCollection", true);

                string[] filters = { "PriceableItemId = 'PRODUCT_EP_Calendar8x10' and tier = 'TierBTC'"
                                   , "PriceableItemId = 'PRODUCT_EP_Calendar8x10AdditionalPage' and tier = 'TierBTC'"
                                   , "PriceableItemId = 'PRODUCT_EP_Greeting5x7' and tier = 'TierBTC'"
                                   , "PriceableItemId = 'PRODUCT_EP_PhotoBook8x10' and tier = 'TierBTC'"
                                   , "PriceableItemId = 'PRODUCT_EP_PhotoBook8x10AdditionalPage' and tier = 'TierBTC'"                                   
                                   };
                // GetRows(true) is called once before the loop and its result is discarded. Each
                // filter is then searched with FindRows on this same collection.
                rowCol.GetRows(true);
                foreach (string filter in filters)
                {
                    _logger.LogInfo("Searching for records that match filter={0}", filter);
                    IRow[] rows = GetRows(rowCol, filter);

                    // If FindRows returns null, numRows stays 0 and no count is logged. DeleteRows
                    // also accepts null and returns 0.
                    int numRows=0;
                    if (rows != null)
                    {
                        numRows = rows.Length;
                        _logger.LogInfo("Found {0} row(s)", numRows);
                    }

                    int deletedRows = DeleteRows(rowCol, rows);
                    _logger.LogInfo("Deleted {0} row(s)", deletedRows);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining filters. Rows already deleted for earlier
                // filters stay deleted in the collection.
                WriteErrorInFile("Error", "Exception in HelpDuringImport" + ex.ToString(), ref errorDoc);
            }

            return errorDoc;
        }
        #endregion

        #region Private Methods

        private IRow[] GetRows(IRowCollection rowCol, string filter)
        {
            IRow[] rows = null;
            rows = rowCol.FindRows(filter);
            return rows;
        }

        /// <summary>
        /// Counts one for each row passed to DeleteRow, so a null or empty array gives 0.
        /// </summary>
        private int DeleteRows(IRowCollection rowCol, IRow[] rows)
        {
            int deletedRows = 0;
            if (rows != null && rows.Length > 0)
            {
                foreach (IRow row in rows)
                {
                    rowCol.DeleteRow(row);
                    deletedRows++;
                }
            }
            return deletedRows;
        }

        /// <summary>
        /// The error document is created on the first error, with a DuplexImportExportHelper root.
        /// Each later call appends another element named by severity, so one exception yields a
        /// root holding a single Error element.
        /// </summary>
        private void WriteErrorInFile(string severity, string msg, ref XmlDocument errorDoc)
        {
            if (errorDoc == null)
            {
                errorDoc = new XmlDocument();
                XmlNode root = errorDoc.CreateElement("DuplexImportExportHelper");
                errorDoc.AppendChild(root);
            }
            XmlNode node = errorDoc.CreateElement(severity);
            node.InnerText = msg;
            errorDoc.DocumentElement.AppendChild(node);
        }
        #endregion

    }
}
