/*
 * Exports every priceable item, with its category and quantity-based price bands, to two files: an
 * XML serialization of RBMPricingFormat and a comma-separated version of the same data.
 * ExportConfig loads the item, price, category cross-reference and category collections through
 * BOFactory. It builds one RBMPricingFormatPriceableItem per item row, asking GetCategory and
 * GetPricingTiers for each item's category and bands. Those helpers query the shared collections
 * on every pass, so the collections are disposed only after all items are built. The finished
 * table then goes to WriteXMLFile and WriteFileInCSVFormat, which each remove any existing file of
 * the same name before writing.
 */
using System;
using System.Collections;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.SaveLoadSettings
{
    public class RBMPriceImportExport : ISettings, ISettingsImport,
        ISettingsExport
    {
        //Default tiers
        private LoggingHelper _logger = null;
        /// <summary>
        /// Lower bound on a band array's length: items with fewer prices are padded up to this many
        /// bands, while items with more prices get one band per price.
        /// </summary>
        private int MAX_PRICING_TIERS = 5;


        public RBMPriceImportExport()
        {
            _logger = new LoggingHelper("RBMPriceImportExport");
        }

        public XmlDocument ImportConfig(string filename, SettingType setting)
        {
            return null;
        }

        public XmlDocument ExportConfig(string dir, SettingType setting)
        {
            Hashtable mergeTable;
            RBMPricingFormat pricingTable;

            mergeTable = new Hashtable();
            pricingTable = new RBMPricingFormat();

            // create folder if it doesnt exist
            if (!Directory.Exists(dir))
            {
                // Created before any data is read so both file writes at the end have a target
                // folder; missing parent folders are created too.
                Directory.CreateDirectory(dir);
            }

            BOFactory boFactory = new BOFactory();
            IRowCollection physicalItems = (IRowCollection)
                boFactory.GetBO("PriceableItemCollection", true);
            IRowCollection prices = (IRowCollection)
                boFactory.GetBO("PriceCollection", true);
            IRowCollection categoryItems = (IRowCollection)
                boFactory.GetBO("CategoryPriceableItemXrefCollection", true);
            IRowCollection categories = (IRowCollection)
                boFactory.GetBO("CategoryCollection", true);
            // PriceableItem is sized from this row count, so row i fills slot i and the output
            // keeps the collection's row order.
            IRow[] phyItemRows = physicalItems.GetRows(true);
            pricingTable.PriceableItem = new
                RBMPricingFormatPriceableItem[phyItemRows.Length];
            for (int i = 0; i < phyItemRows.Length; i++)
            {
                IRow row = phyItemRows[i];
                
                string pid = (string)row["PriceableItemId"];
                RBMPricingFormatPriceableItem item = new RBMPricingFormatPriceableItem();
                item.PID = pid;
                // The stored UIName goes through MediaSupport.GetTextString rather than being
                // written as is; the category name below goes through the same lookup.
                item.Description = MediaSupport.Instance.GetTextString((string)row["UIName"]);
                item.UPC = (string)row["UPC"];
                string catID = GetCategory(categoryItems, categories,
                    pid);
                // Items with no category link get an empty string, so the CSV line still ends with
                // an empty category field.
                if (catID == null)
                {
                    item.Category = "";
                }
                else
                {
                    item.Category = MediaSupport.Instance.GetTextString(catID);
                }
                item.Band = GetPricingTiers(prices, pid);
                pricingTable.PriceableItem.SetValue(item, i);
            }
            // cleanup
            if (physicalItems != null)
                physicalItems.Dispose();
            if (prices != null)
                prices.Dispose();
            if (categoryItems != null)
                categoryItems.Dispose();
            // Disposed only here because GetCategory and GetPricingTiers query these collections
            // for every item in the loop.
            if (categories != null) categories.Dispose();

            // Both files take their names from setting.Name inside dir, so a second export with
            // the same setting replaces the first.
            this.WriteXMLFile(Path.Combine(dir, setting.Name +
                ".xml"), pricingTable);
            this.WriteFileInCSVFormat(Path.Combine(dir, setting.Name + ".csv"),
                pricingTable);
            // The exported data is only in the two files; callers receive null.
            return null;
        }

        /// <summary>
        /// Escapes single quotes so a value can be embedded in a filter expression.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubling each quote keeps the value inside the quoted literal: a'b becomes a''b
            // within PriceableItemId='...'.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Retrieve the pricing tiers from the prices. If there are less than 5 we will pad it
        /// with blanks
        /// </summary>
        /// <param name="priceCollection">The collection of prices</param>
        /// <param name="priceableItemsID">The id of the priceable item the price is associatd with.</param>
        /// <returns>Array of Pricing Band</returns>
        private RBMPricingFormatPriceableItemBand[] GetPricingTiers(IRowCollection
            priceCollection, string priceableItemsID)
        {
            string whereClause = "PriceableItemId='" + EscapeFilterValue(priceableItemsID) + "'";
            // Rows are sorted by MinQty, which the Max computation below relies on, because each
            // band's upper limit is read from the following row.
            IRow[] itemPrices = priceCollection.GetRows(true, whereClause,
                "MinQty");

            // count is the larger of MAX_PRICING_TIERS and the price count. For example, 3 prices
            // give 5 slots and 7 prices give 7, so every price fits and padding never overruns.
            int count = MAX_PRICING_TIERS;

            if (itemPrices.Length > MAX_PRICING_TIERS)
                count = itemPrices.Length;

            RBMPricingFormatPriceableItemBand[] bands = new
                RBMPricingFormatPriceableItemBand[count];
            for (int pricesCount = 0; pricesCount < itemPrices.Length;
                pricesCount++)
            {
                IRow row = itemPrices[pricesCount];
                RBMPricingFormatPriceableItemBand pricingBand = new
                    RBMPricingFormatPriceableItemBand();
                // Band names are zero-based position strings ("0", "1", ...), continued by the
                // padding loop.
                pricingBand.Name = pricesCount.ToString();
                pricingBand.FlatFee = PricingHelper.AdjustDecimal((decimal)row["BandPriceInMoolah"], PricingHelper.Currency);
                pricingBand.UnitPrice = PricingHelper.AdjustDecimal((decimal)row["SolePriceInMoolah"], PricingHelper.Currency);
                // the max of the band is the min of the next one -1
                if (pricesCount + 1 < itemPrices.Length)
                {
                    // With MinQty values 1, 10 and 50, the bands get Max "9", "49" and then
                    // "unlimited" for the last one.
                    pricingBand.Max = ((int)itemPrices[pricesCount +
                        1]["MinQty"] - 1).ToString();
                }
                else
                {
                    pricingBand.Max = "unlimited";
                }
                bands.SetValue(pricingBand, pricesCount);
            }
            // here we will pad the remainning tiers with empty bands.
            for (int paddingCounter = itemPrices.Length; paddingCounter <
                MAX_PRICING_TIERS; paddingCounter++)
            {
                RBMPricingFormatPriceableItemBand pricingBand = new
                    RBMPricingFormatPriceableItemBand();
                pricingBand.Name = paddingCounter.ToString();
                bands.SetValue(pricingBand, paddingCounter);
            }
            return bands;
        }

        /// <summary>
        /// Retrieve the category the priceable item belongs to. Searches all the
        /// cats that the priceable item belongs to and pulls the category that is
        /// active. 
        /// </summary>
        /// <param name="catToPriceableItemCollection">The xref for cat to PI's</param>
        /// <param name="categoryCollection">Collection of all categories</param>
        /// <param name="priceableItemsID">The Item we are trying to retrieve the cat for </param>
        /// <returns>returns the category</returns>
        private string GetCategory(IRowCollection catToPriceableItemCollection,
            IRowCollection categoryCollection, string priceableItemsID)
        {
            string whereClause = "PriceableItemId='" + EscapeFilterValue(priceableItemsID) +
                "'";
            IRow[] categories = catToPriceableItemCollection.GetRows(true,
                whereClause);
            // No link yields null. A single link is returned without checking whether its category
            // is enabled.
            if (categories.Length == 0)
                return null;
            else if (categories.Length == 1)
                return (string)categories[0]["categoryname"];
            else
            {
                // we need to check here to see which is the one that is active.
                string enabledWhereClause = null;
                // With several links, the first whose category row has IsEnabled true wins; only
                // the first category row matching each name is inspected.
                foreach (IRow catRow in categories)
                {
                    string catName = (string)catRow["categoryname"];
                    enabledWhereClause = "CategoryName='" + EscapeFilterValue(catName) + "'";
                    if ((bool)categoryCollection.GetRows(true,
                        enabledWhereClause)[0]["IsEnabled"])
                    {
                        return catName;
                    }
                }
                // if we didnt get any cats return the first categoryname
                return (string)categories[0]["categoryname"];
            }
        }

        private void WriteXMLFile(string filename, RBMPricingFormat
            pricingTable)
        {
            try
            {
                // Any earlier export with this name is removed before the new file is written.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                XmlSerializer NewTableToXml = new
                    XmlSerializer(typeof(RBMPricingFormat));
                using (FileStream fs = new FileStream(filename,
                    System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    // A null encoding makes XmlTextWriter write UTF-8 with no encoding attribute
                    // in the declaration.
                    using (XmlWriter writer = new XmlTextWriter(fs, null))
                    {
                        NewTableToXml.Serialize(writer, pricingTable);
                    }
                }
            }
            catch (XmlException)
            {
                throw;
            }
        }

        private void WriteFileInCSVFormat(string filename, RBMPricingFormat
            pricingTable)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                using (TextWriter writer = new StreamWriter(filename))
                {
                    foreach (RBMPricingFormatPriceableItem pi in
                        pricingTable.PriceableItem)
                    {
                        // write the uiname followed by comma and do simple stripping of commas if any
                        writer.Write(pi.Description.Replace(',', ' ')
                            + ",");
                        // Only the description is stripped of commas; PID, UPC and category are
                        // written unchanged.
                        writer.Write(pi.PID + ",");
                        writer.Write(pi.UPC + ",");
                        // Each band adds three fields (Max, FlatFee, UnitPrice), so five bands
                        // give 15 fields after description, PID and UPC. Padded bands contribute
                        // an empty Max field.
                        foreach (RBMPricingFormatPriceableItemBand band in
                            pi.Band)
                        {
                            writer.Write(band.Max + ",");
                            // The 0.00 format always writes two decimals, so 3.5 becomes 3.50,
                            // using the current culture's decimal separator.
                            writer.Write(string.Format("{0:0.00}",
                                band.FlatFee) + ",");
                            writer.Write(string.Format("{0:0.00}",
                                band.UnitPrice) + ",");
                        }
                        // Category is the last field and ends the line without a trailing comma.
                        writer.WriteLine(pi.Category);
                    }
                    writer.Flush();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
