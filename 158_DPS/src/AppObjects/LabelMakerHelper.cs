using Velneto.RetailPlatform.Config;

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
    }
}
