using Velneto.DPS.DPS900LabelServiceRemoting;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// Settings of the DPS label maker (DPS900LabelMaker) set from the order station: the label maker reads them from
    /// the configuration when it prints (the language: Localization\Language "Current Language").
    /// </summary>
    public static class LabelMakerHelper
    {
        public static void SetLanguage(string language)
        {
            Cfg.SetString(@"Localization\Language", "Current Language", language);
        }

        /// <summary>Whether the tracking labels carry the order's barcode (LMSetup\Settings\Current EnableTrackingLabelBarcode).</summary>
        public static bool TrackingBarcodeEnabled
        {
            set { Cfg.SetBool(@"LMSetup\Settings\Current", "EnableTrackingLabelBarcode", value); }
        }

        /// <summary>
        /// The barcode of the receipt labels (ReceiptSettings\BarcodeSetting BarcodeFormat): interleaved 2 of 5 (ITF) or
        /// Code 128; None keeps the format set (UCC-128, by its prefix). The label maker has no setting of the extension.
        /// </summary>
        public static void SetBarcode(BarCode barcode, BarCodeExtension extension)
        {
            if (barcode == BarCode.Interleaved25)
                Cfg.SetInt(ReceiptBarcodeSettingKey, "BarcodeFormat", (int)BarcodeLineAttributes.BarcodeFormat.ITF);
            else if (barcode == BarCode.Code128)
                Cfg.SetInt(ReceiptBarcodeSettingKey, "BarcodeFormat", (int)BarcodeLineAttributes.BarcodeFormat.Code128);
        }

        /// <summary>Whether the receipt labels carry a barcode (ReceiptSettings\BarcodeSetting EnableBarcodePrint).</summary>
        public static bool IsReceiptBarcodeEnabled
        {
            set { Cfg.SetBool(ReceiptBarcodeSettingKey, "EnableBarcodePrint", value); }
        }

        /// <summary>The retailer's UCC-128 prefix the barcodes start with (ReceiptSettings\BarcodeSetting UCC128_Prefix).</summary>
        public static string RetailerID
        {
            set { Cfg.SetString(ReceiptBarcodeSettingKey, "UCC128_Prefix", value); }
        }

        /// <summary>Whether the receipt labels carry the order total's barcode (ReceiptSettings\BarcodeSetting OrderTotalBarcode).</summary>
        public static bool OrderTotalBarcodeEnabled
        {
            set { Cfg.SetBool(ReceiptBarcodeSettingKey, "OrderTotalBarcode", value); }
        }

        /// <summary>
        /// The currency of the labels' prices: the label maker reads it from the pricing settings when it prints
        /// (PricingSettingsValues Currency, which the pricing setup sets), so there is nothing more to set here.
        /// </summary>
        public static void SetCurrency(Currency currency)
        {
        }

        /// <summary>Whether the receipt labels print the unit prices (PricingSettingsValues PricingEnabled).</summary>
        public static bool IsUnitPriceEnabled
        {
            set { Cfg.SetBool("PricingSettingsValues", "PricingEnabled", value); }
        }

        private const string ReceiptBarcodeSettingKey = @"ReceiptSettings\BarcodeSetting";
    }
}
