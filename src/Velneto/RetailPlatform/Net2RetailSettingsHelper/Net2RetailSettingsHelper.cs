using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailSettingsHelper
{
    /// <summary>
    /// The Net2Retail display settings (Net2RetailDisplaySettings\Settings) that the order screens and the receipt read:
    /// whether an order's finishing instructions are shown on the order's details and printed on its receipt.
    /// </summary>
    public static class Net2RetailSettingsHelper
    {
        private const string DisplaySettings = "Net2RetailDisplaySettings\\Settings";

        public static bool DisplayFinishingInstructions
        {
            get { return Cfg.GetBool(DisplaySettings, "DisplayFinishingInstructions", false); }
        }

        public static bool PrintFinishingInstructions
        {
            get { return Cfg.GetBool(DisplaySettings, "PrintFinishingInstructions", false); }
        }
    }
}
