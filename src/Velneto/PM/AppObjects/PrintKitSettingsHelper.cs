/*
 * Checks configuration for whether a printer model and alarm number together match a print kit
 * group, and returns that group's barcode settings. Each subkey under the print kit key is a
 * comma-separated list of models. The first group that lists both the model and the alarm decides
 * the result.
 */
namespace Velneto.PM.AppObjects
{
    using Velneto.RetailPlatform.Config;
    using System.Linq;
    using System.IO;

    /// <summary>
    /// To check if a printer alarm + model triggers a print kit prompt
    /// </summary>
    public class PrintKitSettingsHelper
    {
        private const string PRINT_KIT_SETTINGS_KEY = @"PrintKitRefillSettingsPrivate\PrintKits";

        /// <summary>
        /// To get relevant information about a given alarm + model
        /// </summary>
        public static PrintKitSettingsInfo GetPrintKitSettingsInfo(string printerModel, string alarmNumber)
        {
            return GetPrintKitSettingsFromFile(printerModel, alarmNumber);
        }
                
        #region File Config Methods
                
        private static PrintKitSettingsInfo GetPrintKitSettingsFromFile(string printerModel, string alarmNumber)
        {
            PrintKitSettingsInfo info = new PrintKitSettingsInfo();
            // isMatching stays false and the other fields stay null when no group matches,
            // including when there are no subkeys.
            info.isMatching = false;

            string[] printKitGroups = Cfg.GetSubKeyNames(PRINT_KIT_SETTINGS_KEY);

            foreach (var group in printKitGroups)
            {
                // Names are split on commas and trimmed, so a subkey "A, B" matches model "B". The
                // match is exact and case-sensitive.
                var modelList = group.Split(',').Select(m => m.Trim()).ToList();
                if (modelList.Contains(printerModel))
                {
                    string groupPath = Path.Combine(PRINT_KIT_SETTINGS_KEY, group);
                    string alarmString = Cfg.GetString(groupPath, "AlarmCodesCsv", null);
                    // A group with no AlarmCodesCsv value is skipped, and later groups are still
                    // tried.
                    if (alarmString == null)
                        continue;
                    var alarmList = alarmString.Split(',').Select(m => m.Trim()).ToList();
                    if (alarmList.Contains(alarmNumber))
                    {
                        info.isMatching = true;
                        info.printerModel = printerModel;
                        info.barcodeType = Cfg.GetString(groupPath, "BarcodeType", null);
                        info.barcodeValue = Cfg.GetString(groupPath, "BarcodeValue", null);
                        // Stops at the first match, so subkey order decides between overlapping
                        // groups. Either barcode field may still be null if its value is missing.
                        break;
                    }
                }
            }

            return info;
        }
                
        #endregion

        public class PrintKitSettingsInfo
        {
            public bool isMatching;
            public string printerModel;
            public string barcodeType;
            public string barcodeValue;
        }

    }
}
