using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Puts the UPC codes of a barcode format into the priceable items of the pricing database: the table
    /// PriceableItemToUPCXref keeps each item's code for UPC-A (column UPCA) and for the other formats (column UPC);
    /// the receipt prints PriceableItem.UPC.
    /// </summary>
    public class DBUpcUpdater
    {
        private readonly LoggingHelper _log = new LoggingHelper("AppObjects//DBUpcUpdater");

        /// <summary>
        /// Sets each priceable item's UPC to its code for this barcode format; an item without one keeps its UPC.
        /// </summary>
        public void LoadUPCCodeFromDatabase(BarcodeFormat format)
        {
            string column = format == BarcodeFormat.UPCA ? "UPCA" : "UPC";
            IBOFactory factory = new BOFactory();
            IRowCollection xrefs = null;
            IRowCollection items = null;
            try
            {
                xrefs = (IRowCollection)factory.GetBO("PriceableItemToUPCXrefCollection");
                items = (IRowCollection)factory.GetBO("PriceableItemCollection");
                int updated = 0;
                foreach (IRow xref in xrefs.GetRows(true))
                {
                    string id = xref["PriceableItemId"] as string;
                    string upc = xref[column] as string;
                    if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(upc))
                        continue;
                    foreach (IRow item in items.GetRows(true, "(PriceableItemId = '" + id.Replace("'", "''") + "')"))
                    {
                        if (upc.Equals(item["UPC"] as string))
                            continue;
                        item.BeginEdit();
                        item["UPC"] = upc;
                        ((IBusinessObj)item).Update();
                        updated++;
                    }
                }
                _log.LogInfo("UPC codes of barcode format {0} set for {1} priceable items", format, updated);
            }
            finally
            {
                if (xrefs != null)
                    ((IBusinessObj)xrefs).Dispose();
                if (items != null)
                    ((IBusinessObj)items).Dispose();
            }
        }
    }
}
