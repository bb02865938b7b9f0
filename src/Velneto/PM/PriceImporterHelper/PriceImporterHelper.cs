using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Velneto.PM.AppObjects;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.PriceImporterHelper
{
    /// <summary>
    /// Imports a price list (the PriceableItems of the SOLRERIO cloud pricing: each PriceableItem with its PID and
    /// price bands, as the RBM price export writes them) into the Price table of the pricing database. The bands of
    /// an item replace its prices: a band's MinQty is one more than the Max of the band before, its unit price the
    /// SolePrice and its flat fee the BandPrice (in the currency's smallest unit). Items the kiosk does not sell
    /// are skipped. The merged list (PriceCollectionMergeFilename) keeps the items the cloud prices: the control list.
    /// </summary>
    public class PriceImporterHelper
    {
        private readonly LoggingHelper _log = new LoggingHelper("PriceImporterHelper");

        /// <summary>
        /// The work file that holds the merged price list of the imports (the control list).
        /// </summary>
        public string PriceCollectionMergeFilename { get; set; }

        /// <summary>
        /// Imports the prices of the file, trying the database up to maxAttempts times. overWriteControlList
        /// replaces the control list with this file's items; otherwise they are merged into it.
        /// Returns false when the file can't be read or no attempt succeeded.
        /// </summary>
        public bool ImportPrices(string priceFile, StreamWriter logger, int maxAttempts, bool overWriteControlList)
        {
            RBMPricingFormat prices;
            try
            {
                prices = Read(priceFile);
            }
            catch (Exception ex)
            {
                Log(logger, "PriceImporterHelper - cannot read the price file " + priceFile + ": " + ex.Message);
                return false;
            }

            RBMPricingFormatPriceableItem[] items = prices.PriceableItem ?? new RBMPricingFormatPriceableItem[0];
            for (int attempt = 1; attempt <= Math.Max(1, maxAttempts); attempt++)
            {
                try
                {
                    int imported = UpdatePrices(items, logger);
                    Log(logger, string.Format("PriceImporterHelper - {0} of {1} priceable items imported", imported, items.Length));
                    WriteControlList(items, overWriteControlList);
                    return true;
                }
                catch (Exception ex)
                {
                    Log(logger, string.Format("PriceImporterHelper - attempt {0} of {1} failed: {2}", attempt, maxAttempts, ex.Message));
                    if (attempt < maxAttempts)
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// After an import: marks the prices as updated remotely, puts the barcode codes and overrides of the
        /// receipt's barcode format into the priceable items, and has setup show that prices are managed remotely.
        /// </summary>
        public void RefreshPrices()
        {
            PricingHelper.PricesUpdated = true;
            ReceiptSettingHelper.UpdateBarcode();
            PricingHelper.ShowPricingManagedDialog = true;
        }

        private static RBMPricingFormat Read(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(RBMPricingFormat), new XmlRootAttribute("PriceableItems"));
            using (XmlReader reader = XmlReader.Create(file))
            {
                return (RBMPricingFormat)serializer.Deserialize(reader);
            }
        }

        private int UpdatePrices(RBMPricingFormatPriceableItem[] items, StreamWriter logger)
        {
            BOFactory factory = new BOFactory();
            IRowCollection priceableItems = null;
            IRowCollection prices = null;
            int imported = 0;
            int decimals = PricingHelper.CurrencyDecimalPlaces;
            try
            {
                priceableItems = (IRowCollection)factory.GetBO("PriceableItemCollection", true);
                prices = (IRowCollection)factory.GetBO("PriceCollection", true);
                foreach (RBMPricingFormatPriceableItem item in items)
                {
                    string where = "PriceableItemId='" + (item.PID ?? string.Empty).Replace("'", "''") + "'";
                    if (string.IsNullOrEmpty(item.PID) || priceableItems.GetRows(true, where).Length == 0)
                    {
                        Log(logger, "PriceImporterHelper - no priceable item " + item.PID + " on this kiosk: skipped");
                        continue;
                    }
                    foreach (IRow old in prices.GetRows(true, where))
                    {
                        prices.DeleteRow(old);
                    }
                    prices.Update();

                    int minQty = 1;
                    foreach (RBMPricingFormatPriceableItemBand band in item.Band ?? new RBMPricingFormatPriceableItemBand[0])
                    {
                        IRow row = prices.AddRow();
                        row["PriceableItemId"] = item.PID;
                        row["MinQty"] = minQty;
                        row["SolePriceInUnits"] = ToUnits(band.UnitPrice, decimals);
                        row["SolePriceInMoolah"] = ToUnits(band.UnitPrice, decimals);
                        row["BandPriceInUnits"] = ToUnits(band.FlatFee, decimals);
                        row["BandPriceInMoolah"] = ToUnits(band.FlatFee, decimals);
                        row["UPCOverride"] = null;
                        row["isVelnetoInstalled"] = false;
                        row.Update();

                        int max;
                        if (!int.TryParse(band.Max, out max))
                        {
                            break; // "unlimited": the last band
                        }
                        minQty = max + 1;
                    }
                    imported++;
                }
            }
            finally
            {
                if (priceableItems != null)
                    priceableItems.Dispose();
                if (prices != null)
                    prices.Dispose();
            }
            return imported;
        }

        private static decimal ToUnits(decimal price, int decimals)
        {
            for (int i = 0; i < decimals; i++)
            {
                price = price * 10;
            }
            return decimal.Round(price);
        }

        private void WriteControlList(RBMPricingFormatPriceableItem[] items, bool overWriteControlList)
        {
            if (string.IsNullOrEmpty(PriceCollectionMergeFilename))
            {
                return;
            }
            List<RBMPricingFormatPriceableItem> merged = new List<RBMPricingFormatPriceableItem>();
            if (!overWriteControlList && File.Exists(PriceCollectionMergeFilename))
            {
                try
                {
                    merged.AddRange(Read(PriceCollectionMergeFilename).PriceableItem ?? new RBMPricingFormatPriceableItem[0]);
                }
                catch (Exception ex)
                {
                    _log.LogWarn("The control list " + PriceCollectionMergeFilename + " can't be read, it is written again: " + ex.Message);
                }
            }
            foreach (RBMPricingFormatPriceableItem item in items)
            {
                merged.RemoveAll(x => string.Equals(x.PID, item.PID, StringComparison.OrdinalIgnoreCase));
                merged.Add(item);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(RBMPricingFormat), new XmlRootAttribute("PriceableItems"));
            using (StreamWriter writer = new StreamWriter(PriceCollectionMergeFilename))
            {
                serializer.Serialize(writer, new RBMPricingFormat { PriceableItem = merged.ToArray() });
            }
        }

        private void Log(StreamWriter logger, string msg)
        {
            _log.LogInfo(msg);
            if (logger != null)
            {
                logger.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(), msg));
            }
        }
    }
}
