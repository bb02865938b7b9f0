using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Pricing;
using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The barcode (UPC) overrides of the priceable items' price bands. They are kept per barcode format in Cfg
    /// "BarcodeOverrides\&lt;format&gt;", one value per priceable item (value name: its id; value: the overrides of its
    /// bands in band order, comma separated, empty for none), so that they survive a band rewrite and a change of format.
    /// </summary>
    public class BarcodeOverrideHelper
    {
        private const string BarcodeOverridesKey = @"BarcodeOverrides";
        private const string ReceiptBarcodeSettingKey = @"ReceiptSettings\BarcodeSetting";
        private const string BarcodeFormatValue = @"BarcodeFormat";

        private static readonly BarcodeOverrideHelper _instance = new BarcodeOverrideHelper();
        private readonly LoggingHelper _log = new LoggingHelper("AppObjects//BarcodeOverrideHelper");

        public static BarcodeOverrideHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The override of one band of a priceable item under the current barcode format, or null.
        /// </summary>
        public string GetBarcodeOverride(string priceableItemId, int bandIndex)
        {
            BarcodeFormat format = (BarcodeFormat)Cfg.GetInt(ReceiptBarcodeSettingKey, BarcodeFormatValue, (int)BarcodeFormat.UPCA);
            string[] overrides = GetOverrides(format, priceableItemId);
            if (bandIndex < 0 || bandIndex >= overrides.Length || overrides[bandIndex].Length == 0)
                return null;
            return overrides[bandIndex];
        }

        /// <summary>
        /// Writes the overrides kept for a barcode format into the price bands of the pricing database.
        /// </summary>
        public void AddBarcodeOverridesInDB(BarcodeFormat format)
        {
            string key = FormatKey(format);
            if (!Cfg.KeyExists(key))
                return;
            PricingData pricingData = PricingData.GetSingleton();
            foreach (string priceableItemId in Cfg.GetValueNames(key))
            {
                string[] overrides = GetOverrides(format, priceableItemId);
                int bands = Math.Min(overrides.Length, pricingData.GetNumberOfBandsForItem(priceableItemId));
                for (int i = 0; i < bands; i++)
                {
                    if (overrides[i].Length == 0)
                        continue;
                    int minQty;
                    decimal bandPrice, solePrice;
                    pricingData.GetBandData(priceableItemId, i, out minQty, out bandPrice, out solePrice);
                    pricingData.SetBandData(priceableItemId, i, minQty, bandPrice, solePrice, bandPrice, solePrice,
                        overrides[i], (int)eParamMask.UPC_OVERRIDE_CHANGE);
                    _log.LogInfo("Barcode override {0} set for {1} band {2}", overrides[i], priceableItemId, i);
                }
            }
        }

        private static string FormatKey(BarcodeFormat format)
        {
            return BarcodeOverridesKey + @"\" + format.ToString();
        }

        private static string[] GetOverrides(BarcodeFormat format, string priceableItemId)
        {
            string value = Cfg.GetString(FormatKey(format), priceableItemId, "");
            string[] overrides = value.Split(',');
            for (int i = 0; i < overrides.Length; i++)
                overrides[i] = overrides[i].Trim();
            return overrides;
        }
    }
}
