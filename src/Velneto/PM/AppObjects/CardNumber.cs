/*
 * Reads and writes hub settings through Cfg: print-product sizes, thermal options, delivery text,
 * catalog flags and dates, and per-printer media catalog codes. Most values live under
 * HubSettingsValues\ and come with a per-setting default. Three size lists come from
 * HubSettingsPrivate\, and an exit-tray flag lives in an XML file. One shared instance is reached
 * through Instance, and every getter rereads the store on each call. For paper or ribbon alarms,
 * NeedsSpecialMessage decides whether a printer's media catalog code is set, and
 * BuildSpecialMessage puts that code and the phone number into an error text.
 */
using System;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The accessors go straight to Cfg and keep no setting values of their own, apart from the
    /// three list arrays, so two instances would read and write the same stored settings.
    /// </summary>
    public class HubSettings : BaseProductSettings
    {
        /// <summary>
        /// Created by the first read of Instance and returned on every later read.
        /// </summary>
        private static HubSettings inst = null;
        /// <summary>
        /// Name of the stored flag behind ThermalSeparatorPrintNeeded; it lives directly under
        /// HubSettingPath.
        /// </summary>
        private const string SeparatorNameValue = "OrderSummaryPrintOption";
        private const string SeparatorVisibleNameValue = "OrderSummaryPrintOptionVisible";

        /// <summary>
        /// All three paths end in a backslash so that appending a subkey or list name, as in
        /// HubSettingPath + "MediaCatSettings", yields a nested key path.
        /// </summary>
        private const string hubPrivatePath = @"HubSettingsPrivate\"; // be careful here, this is value stored in database, hard coded.
        private const string hubSettingPath = @"HubSettingsValues\";
        /// <summary>
        /// Only DateOfLastExport and DateOfLastImport use this path; they are stored apart from the
        /// other HubSettingsValues entries.
        /// </summary>
        private const string hubSettingCatalogPath = @"HubSettingsValues\Catalog\";

        /// <summary>
        /// Passed to validate and validateLocalEnabled by every favorite-size getter; it is the
        /// name of the CIS_EXPORT enum member, and because the field is a writable static,
        /// reassigning it changes what those getters pass.
        /// </summary>
        public static string MediaType = Velneto.RetailPlatform.DestinationSupport.eMediaType.CIS_EXPORT.ToString();

        /// <summary>
        /// Indexes into valueNames.mediaCatPrinterKey, so p6400 selects "6400" and p8000 selects
        /// "8000"; getMediaCatCode and setMediaCatCode only accept these five values.
        /// </summary>
        public const int p6400 = 0, p6800 = 1, p8100 = 2, p8800 = 3, p8000 = 4;

        /// <summary>
        /// Holds the names of the stored values; the array order must stay aligned with the
        /// p-constants.
        /// </summary>
        protected class valueNames
        {
            // 6400 6800 8100 8800 8000 if not well defined there might be problems!!!
            public static string[] mediaCatPrinterKey = { "6400", "6800", "8100", "8800", "8000" };

            public static string[] sizeName = { "size1", "size2", "size3", "size4", "size5", "size6" };

            public const string printProductsPhotoIDPassportGuideEnabledString = "PrintProductsPhotoIDPassportGuideEnabled";
            public const string printProductsPhotoIDHeadSizeString = "PrintProductsPhotoIDHeadSize";
            public const string printProductsPhotoIDCrownSizeString = "PrintProductsPhotoIDCrownSize";
            public const string printProductsStandardBatchEnlargementEnabledString = "PrintProductsStandardBatchEnlargementEnabled";
            public const string printProductsStandardBatchEnlargementString = "PrintProductsStandardBatchEnlargement";
            public const string printProductsStandardSizeDefaultString = "PrintProductsStandardSizeDefault";
            public const string printProductsStandardSizeFavorite1String = "PrintProductsStandardSizeFavorite1";
            public const string printProductsStandardSizeFavorite2String = "PrintProductsStandardSizeFavorite2";
            public const string squarePrintProductsSizeDefaultString = "SquarePrintProductsSizeDefault";
            public const string squarePrintProductsSizeFavorite1String = "SquarePrintProductsSizeFavorite1";
            public const string squarePrintProductsSizeFavorite2String = "SquarePrintProductsSizeFavorite2";
            public const string printProductsPhotoIDSizeDefaultString = "PrintProductsPhotoIDSizeDefault";
            public const string showPrintFinishString = "ThermalOptionsShowPrintFinish";
            public const string showWhiteBorderString = "ThermalOptionsShowWhiteBorders";

            public const string favoriteSize1String = "FavoriteSize1";
            public const string favoriteSize2String = "FavoriteSize2";
            public const string enlargemtnsEnableString = "EnableEnlargements";

            public const string autoEnableHubProductsString = "CatalogConfigurationAutoEnableNewHubProducts";

            public const string useCatalogPricingString = "CatalogConfigurationUseCatalogPricing";


            public const string mediaCatTelNoKey = "PhoneNumber";
            /// <summary>
            /// Equals the length of mediaCatPrinterKey and the number of p-constants.
            /// </summary>
            public const int printerCount = 5;

            public const string deliveryOptionsCustomTextString = "DeliveryOptionsCustomText";

            public const string deliveryOptionsFrontEndEnabledString = "DeliveryOptionsFrontEndEnablerStatus";

            public const string deliveryOptionsCustomTextEnablerString = "DeliveryOptionsCustomTextEnabled";
            public const string catalogLastImport = "DateOfLastImport";
            public const string catalogLastExport = "DateOfLastExport";
        }

        protected class keyNames
        {
            /// <summary>
            /// Has the same text as the "MediaCatSettings" literal used by the media-cat accessors,
            /// so both point at one subkey.
            /// </summary>
            public const string mediacatKey = @"MediaCatSettings";
        }

        /// <summary>
        /// Defaults passed to Cfg when a value is read; the setters write caller values unchanged.
        /// </summary>
        protected const bool defPrintProductsPhotoIDPassportGuideEnabled = true;
        protected const string defPrintProductsPhotoIDHeadSize = "65%";
        protected const string defPrintProductsPhotoIDCrownSize = "25%";
        protected const bool defPrintProductsStandardBatchEnlargementEnabled = true;
        protected const string defPrintProductsStandardBatchEnlargement = "";
        private const string defPrintProductsStandardSizeDefault = "4x6";
        private const string defPrintProductsStandardSizeFavorite1 = "5x7";
        private const string defPrintProductsStandardSizeFavorite2 = "8x10";
        protected const string defSquarePrintProductsSizeDefault = "6x6";
        /// <summary>
        /// Both square favorites default to the text "None", while the standard favorites default
        /// to real sizes.
        /// </summary>
        protected const string defSquarePrintProductsSizeFavorite1 = "None";
        protected const string defSquarePrintProductsSizeFavorite2 = "None";
        protected const string defPrintProductsPhotoIDSizeDefault = "";

        /// <summary>
        /// Subkey names under hubPrivatePath; each subkey of these keys is one list entry, and its
        /// name is the value returned.
        /// </summary>
        protected const string printProductsPhotoIDHeadSizeListString = "PrintProductsPhotoIDHeadSizeList\\";
        protected const string printProductsStandardSizeDefaultListString = "PrintProductsStandardSizeDefaultList\\";
        protected const string squarePrintProductsSizeDefaultListString = "SquarePrintProductsSizeDefaultList\\";

        protected const string printWhiteBorder = "WhiteBorder";

        /// <summary>
        /// Computed once per instance by qualifying the {hop-config} placeholder; UsePrintEjector
        /// loads and saves this file on every access.
        /// </summary>
        protected readonly string hopConfigPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{hop-config}\\ConfigureHop.xml");
        protected const string defCustomText = "";
        protected const bool defCustomTextEnabled = false;
        protected const bool defFrontEndEnablerStatus = false;
        /// <summary>
        /// Selects the printer element whose Model attribute is 8810; UsePrintEjector appends
        /// /UseExitTray to reach the flag.
        /// </summary>
        protected const string xpath8810 = @"/configuration/printer[@Model='8810']";
        protected const string useExitTray = @"UseExitTray";

        /// <summary>
        /// Refilled from the store on every read of the matching list property and returned by
        /// reference, so a caller holding an earlier array sees it replaced, not updated, on the
        /// next read.
        /// </summary>
        protected string[] printProductsPhotoIDHeadSizeList;
        protected string[] printProductsStandardSizeDefaultList;
        protected string[] squarePrintProductsSizeDefaultList;

        public static HubSettings Instance
        {
            get
            {
                // Only the first access creates the object; later reads return the same one.
                if (inst == null)
                {
                    inst = new HubSettings();
                }
                return inst;
            }
        }

        public string HubSettingPath
        {
            get
            {
                return hubSettingPath;
            }
        }


        /// <summary>
        /// Reads HubSettingsValues\MediaCatSettings; type must be one of p6400..p8000, because any
        /// other index falls outside mediaCatPrinterKey and throws IndexOutOfRangeException. An
        /// unset code comes back as an empty string.
        /// </summary>
        public string getMediaCatCode(int type)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath + "MediaCatSettings", valueNames.mediaCatPrinterKey[type], "");
        }

        public void setMediaCatCode(int type, string val)
        {
            Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath + "MediaCatSettings", valueNames.mediaCatPrinterKey[type], val);
        }

        public string getPhoneNumber()
        {
            // One phone number is shared by all printer models; BuildSpecialMessage pairs it with
            // whichever model's code it picks.
            return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath + "MediaCatSettings", valueNames.mediaCatTelNoKey, "");
        }

        public void setPhoneNumber(string val)
        {
            Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath + "MediaCatSettings", valueNames.mediaCatTelNoKey, val);
        }

        public bool PrintProductsPhotoIDPassportGuideEnabled
        {
            get
            {
                // A missing value reads as true.
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.printProductsPhotoIDPassportGuideEnabledString, defPrintProductsPhotoIDPassportGuideEnabled);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.printProductsPhotoIDPassportGuideEnabledString, value);
            }
        }

        public string PrintProductsPhotoIDHeadSize
        {
            get
            {
                // A missing value reads as "65%", and PrintProductsPhotoIDCrownSize reads as
                // "25%"; both are plain strings with no parsing here.
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsPhotoIDHeadSizeString, defPrintProductsPhotoIDHeadSize);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsPhotoIDHeadSizeString, value);
            }
        }

        public string PrintProductsPhotoIDCrownSize
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsPhotoIDCrownSizeString, defPrintProductsPhotoIDCrownSize);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsPhotoIDCrownSizeString, value);
            }
        }
		
		 public bool PrintProductsStandardBatchEnlargementEnabled
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.printProductsStandardBatchEnlargementEnabledString, defPrintProductsStandardBatchEnlargementEnabled);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.printProductsStandardBatchEnlargementEnabledString, value);
            }
        }

        public string PrintProductsStandardBatchEnlargement
        {
            get
            {
                // Defaults to an empty string while its enabled flag defaults to true.
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsStandardBatchEnlargementString, defPrintProductsStandardBatchEnlargement);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsStandardBatchEnlargementString, value);
            }
        }

        public string PrintProductsStandardSizeDefault
        {
            get
            {
                // Returned unvalidated, unlike the favorite sizes; a missing value reads as "4x6".
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsStandardSizeDefaultString, defPrintProductsStandardSizeDefault);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsStandardSizeDefaultString, value);
            }
        }

        public string PrintProductsStandardSizeFavorite1
        {
            get
            {
                // The stored text, or "5x7" when missing, goes through the inherited validate with
                // MediaType and the same default.
                return validate(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite1String, defPrintProductsStandardSizeFavorite1), MediaType, defPrintProductsStandardSizeFavorite1);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite1String, value);
            }
        }

        public string PrintProductsStandardSizeFavorite2
        {
            get
            {
                return validate(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite2String, defPrintProductsStandardSizeFavorite2), MediaType, defPrintProductsStandardSizeFavorite2);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite2String, value);
            }
        }

        public string PrintProductsStandardSizeFavorite1Setup
        {
            get
            {
                // Reads the same stored value as PrintProductsStandardSizeFavorite1 but passes it
                // through validateLocalEnabled instead of validate, so the two getters can return
                // different text for one stored setting.
                return validateLocalEnabled(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite1String, defPrintProductsStandardSizeFavorite1), MediaType, defPrintProductsStandardSizeFavorite1);
            }
            set
            {
                // Writes the same key as the non-Setup setter.
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite1String, value);
            }
        }

        public string PrintProductsStandardSizeFavorite2Setup
        {
            get
            {
                return validateLocalEnabled(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite2String, defPrintProductsStandardSizeFavorite2), MediaType, defPrintProductsStandardSizeFavorite2);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsStandardSizeFavorite2String, value);
            }
        }

        public string SquarePrintProductsSizeDefault
        {
            get
            {
                // Returned unvalidated; a missing value reads as "6x6".
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.squarePrintProductsSizeDefaultString, defSquarePrintProductsSizeDefault);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.squarePrintProductsSizeDefaultString, value);
            }
        }

        public string SquarePrintProductsSizeFavorite1
        {
            get
            {
                // A missing value reads as "None" before validation.
                return validate(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite1String, defSquarePrintProductsSizeFavorite1), MediaType, defSquarePrintProductsSizeFavorite1);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite1String, value);
            }
        }

        public string SquarePrintProductsSizeFavorite2
        {
            get
            {
                return validate(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite2String, defSquarePrintProductsSizeFavorite2), MediaType, defSquarePrintProductsSizeFavorite2);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite2String, value);
            }
        }

        public string SquarePrintProductsSizeFavorite1Setup
        {
            get
            {
                // Shares its stored key with SquarePrintProductsSizeFavorite1, differing only in
                // using validateLocalEnabled.
                return validateLocalEnabled(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite1String, defSquarePrintProductsSizeFavorite1), MediaType, defSquarePrintProductsSizeFavorite1);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite1String, value);
            }
        }

        public string SquarePrintProductsSizeFavorite2Setup
        {
            get
            {
                return validateLocalEnabled(Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite2String, defSquarePrintProductsSizeFavorite2), MediaType, defSquarePrintProductsSizeFavorite2);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.squarePrintProductsSizeFavorite2String, value);
            }
        }

        public string PrintProductsPhotoIDSizeDefault
        {
            get
            {
                // Defaults to an empty string, so an unset photo ID size is returned as "".
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.printProductsPhotoIDSizeDefaultString, defPrintProductsPhotoIDSizeDefault);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.printProductsPhotoIDSizeDefaultString, value);
            }
        }

        public string[] PrintProductsPhotoIDHeadSizeList
        {
            get
            {
                // read the really private data from  to retreave PrintProductsPhotoIDHeadSizeList
                string hospath = hubPrivatePath + printProductsPhotoIDHeadSizeListString;
                // Each subkey name is a list entry, and its SortOrder value, counted from 1, gives
                // its position.
                string[] retrievedKeys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(hospath);
                // The array has one slot per subkey, so the SortOrder values must be distinct and
                // run from 1 to the subkey count; any value outside that range throws
                // IndexOutOfRangeException.
                printProductsPhotoIDHeadSizeList = new string[retrievedKeys.Length];
                for (int i = 0; i < retrievedKeys.Length; ++i)
                {
                    // A subkey with no SortOrder gets 1, landing at index 0; example: subkeys A
                    // (SortOrder 2) and B (SortOrder 1) give [B, A], while two subkeys both
                    // lacking SortOrder both write index 0, the later one wins and index 1 stays
                    // null.
                    int j = Velneto.RetailPlatform.Config.Cfg.GetInt(hospath + retrievedKeys[i], "SortOrder", 1) - 1;
                    printProductsPhotoIDHeadSizeList[j] = retrievedKeys[i];
                }
                return printProductsPhotoIDHeadSizeList;
            }
        }


        public string[] PrintProductsStandardSizeDefaultList
        {
            get
            {
                // read the really private data from  to retreave PrintProductsStandardSizeDefaultList
                string hospath = hubPrivatePath + printProductsStandardSizeDefaultListString;
                // Built the same way as PrintProductsPhotoIDHeadSizeList, from the
                // PrintProductsStandardSizeDefaultList subkeys.
                string[] retrievedKeys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(hospath);
                printProductsStandardSizeDefaultList = new string[retrievedKeys.Length];
                for (int i = 0; i < retrievedKeys.Length; ++i)
                {
                    int j = Velneto.RetailPlatform.Config.Cfg.GetInt(hospath + retrievedKeys[i], "SortOrder", 1) - 1;
                    printProductsStandardSizeDefaultList[j] = retrievedKeys[i];
                }
                return printProductsStandardSizeDefaultList;
            }
        }

        public string[] SquarePrintProductsSizeDefaultList
        {
            get
            {
                // read the really private data from  to retreave SquarePrintProductsSizeDefaultList
                string hospath = hubPrivatePath + squarePrintProductsSizeDefaultListString;
                // Built the same way from the SquarePrintProductsSizeDefaultList subkeys; the same
                // distinct 1-based SortOrder rule applies.
                string[] retrievedKeys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(hospath);
                squarePrintProductsSizeDefaultList = new string[retrievedKeys.Length];
                for (int i = 0; i < retrievedKeys.Length; ++i)
                {
                    int j = Velneto.RetailPlatform.Config.Cfg.GetInt(hospath + retrievedKeys[i], "SortOrder", 1) - 1;
                    squarePrintProductsSizeDefaultList[j] = retrievedKeys[i];
                }
                return squarePrintProductsSizeDefaultList;
            }
        }

        /// <summary>
        /// Returns true only for alarm "12-83" or "12-703" when the component text contains a model
        /// code whose media catalog code is non-empty; a null alarm or component throws
        /// NullReferenceException.
        /// </summary>
        public bool NeedsSpecialMessage(string alarm, string component)
        {
            bool retVal = false;
            // Any other alarm returns false without reading any setting.
            if (alarm.Equals("12-83") || alarm.Equals("12-703")) // paper or ribbon
            {
                // This check stands on its own, and the chain below is still evaluated afterwards;
                // retVal is only ever set to true, so any matching branch decides the result.
                if (component.IndexOf("68") >= 0 && HubSettings.Instance.getMediaCatCode(p6800).Length > 0)
                    retVal = true;
                // Text containing "60" is checked against the 6800 code. In the else-if chain only
                // the first matching substring is tested: "Printer6800" skips 60, 64, 81 and 88
                // and then matches "80", so with an empty 6800 code it still returns true if the
                // 8000 code is set.
                if (component.IndexOf("60") >= 0 && HubSettings.Instance.getMediaCatCode(p6800).Length > 0)
                    retVal = true;
                else if (component.IndexOf("64") >= 0 && HubSettings.Instance.getMediaCatCode(p6400).Length > 0)
                    retVal = true;
                else if (component.IndexOf("81") >= 0 && HubSettings.Instance.getMediaCatCode(p8100).Length > 0)
                    retVal = true;
                else if (component.IndexOf("88") >= 0 && HubSettings.Instance.getMediaCatCode(p8800).Length > 0)
                    retVal = true;
                else if (component.IndexOf("80") >= 0 && HubSettings.Instance.getMediaCatCode(p8000).Length > 0)
                    retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Tests almSourceName for 64, 68, 60, 81, 88, then 80, and the first match picks the code;
        /// this order differs from NeedsSpecialMessage, so a name containing several model numbers
        /// can pick a code other than the one that made the message needed.
        /// </summary>
        public string BuildSpecialMessage(string almNumber, string almSourceName)
        {
            // Stays empty when no model number matches; the message is still built, with empty
            // substitutions.
            string catCode = "";
            string phNumber = "";

            if (almSourceName.IndexOf("64") >= 0)
            {
                catCode = getMediaCatCode(p6400);
                phNumber = getPhoneNumber();
            }
            else if (almSourceName.IndexOf("68") >= 0)
            {
                catCode = getMediaCatCode(p6800);
                phNumber = getPhoneNumber();
            }
            else if (almSourceName.IndexOf("60") >= 0)
            {
                catCode = getMediaCatCode(p6800);
                phNumber = getPhoneNumber();
            }
            else if (almSourceName.IndexOf("81") >= 0)
            {
                catCode = getMediaCatCode(p8100);
                phNumber = getPhoneNumber();
            }
            else if (almSourceName.IndexOf("88") >= 0)
            {
                catCode = getMediaCatCode(p8800);
                phNumber = getPhoneNumber();
            }
            else if (almSourceName.IndexOf("80") >= 0)
            {
                catCode = getMediaCatCode(p8000);
                phNumber = getPhoneNumber();
            }
            // Slot 0 carries the catalog code and slot 1 the phone number; the text templates rely
            // on this order.
            string[] Params = new string[2];
            Params[0] = catCode;
            Params[1] = phNumber;
            // Only "12-83" selects the paper text; every other alarm number, including "12-703",
            // gets the ribbon text.
            if (almNumber.Equals( "12-83"))
                return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("MEDIA_CAT_PAPER_OUT_ERR", Params); // paper error
            else
                return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("MEDIA_CAT_RIBBON_OUT_ERR", Params); // ribbon error
        }
        /// <summary>
        /// To Add Thermal Option Separator Print or not Functionality
        /// </summary>
        public bool ThermalSeparatorPrintNeeded
        {
            get
            {
                // A missing value reads as false.
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, SeparatorNameValue, false);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, SeparatorNameValue, value);
                // Runs after the new flag is stored; ThermalSeparatorPrintVisible's setter does
                // not trigger it.
                CustomerInfoHelper.UpdateDestCustomerInfoRequiredProperty();
            }
        }

        public bool ThermalSeparatorPrintVisible
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, SeparatorVisibleNameValue, false);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, SeparatorVisibleNameValue, value);
            }
        }

        public bool UsePrintEjector
        {
            get
            {
                bool retVal = true;
                System.Xml.XmlDocument hopConfig = new System.Xml.XmlDocument();

                // The file is reread on every access, so edits made by other code are seen; a
                // missing or malformed file makes Load throw.
                hopConfig.Load(hopConfigPath);
                System.Xml.XmlNode outputNode = hopConfig.DocumentElement.SelectSingleNode(xpath8810 + @"/UseExitTray");
                if (outputNode == null)
                {
                    // A printer element with no UseExitTray child, or no 8810 printer element at
                    // all, reads as false.
                    retVal = false;
                }
                else
                {
                    // bool.Parse accepts "True" or "False" in any case with surrounding
                    // whitespace, and throws FormatException on other text.
                    retVal = bool.Parse(outputNode.InnerText);
                }

                hopConfig = null;
                return retVal;
            }
            set
            {
                System.Xml.XmlDocument hopConfig = new System.Xml.XmlDocument();

                hopConfig.Load(hopConfigPath);
                System.Xml.XmlNode outputNode = hopConfig.DocumentElement.SelectSingleNode(xpath8810 + @"/UseExitTray");
                // When the flag element is missing it is created under the 8810 printer element;
                // if that printer element is also missing, nothing changes but the file is still
                // saved.
                if (outputNode == null)
                {
                    //create new node
                    System.Xml.XmlNode root_ = hopConfig.DocumentElement.SelectSingleNode(xpath8810);

                    if (root_ != null)
                    {
                        System.Xml.XmlElement e = hopConfig.CreateElement(useExitTray);
                        // value.ToString() writes "True" or "False", which bool.Parse in the
                        // getter reads back.
                        e.InnerText = value.ToString();
                        root_.AppendChild(e);
                    }
                }
                else
                {
                    outputNode.InnerText = value.ToString();
                }

                // Saves the whole document back to the same path, so the write happens on every
                // set, even when nothing was changed.
                hopConfig.Save(hopConfigPath);
            }
        }


        /// <summary>
        /// Get Print Finish option based on user's Selection(Glossy/ Lustre).
        /// </summary>
        /// <returns>Print Finish value</returns>
        public string GetPrintFinish()
        {
            // Reads the same key as the PrintFinish property, and returns "PrintFinish.Glossy"
            // when it is missing.
            return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, "PrintFinish", "PrintFinish.Glossy");
        }

        /// <summary>
        /// Update Print Finish option based on user's Selection(Glossy/ Lustre).
        /// </summary>
        /// <param name="finish">Print Finish value</param>
        public void SetPrintFinish(string finish)
        {
            // Null or empty input is ignored silently.
            if (finish == null) return;
            if (finish.Length < 1) return;
            // Only overwrites a value that already exists; this method never creates the setting,
            // so until it exists GetPrintFinish keeps returning the default.
            if (Velneto.RetailPlatform.Config.Cfg.ValueExists(HubSettingPath, "PrintFinish"))
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, "PrintFinish", finish);
            }
        }
        public bool ShowPrintFinish
        {

            get
            {
                // Missing values read as false here and as true for ShowWhiteBorders, which uses a
                // different key from the WhiteBorder property.
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.showPrintFinishString, false);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.showPrintFinishString, value);
            }
        }

        public bool ShowWhiteBorders
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.showWhiteBorderString, true);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.showWhiteBorderString, value);
            }
        }


        public bool AutoEnableNewHubProducts
        {
            get
            {
                // Both catalog flags default to true when missing.
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.autoEnableHubProductsString, true);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.autoEnableHubProductsString, value);
            }
        }


        public bool UseCatalogPricing
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.useCatalogPricingString, true);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.useCatalogPricingString, value);
            }
        }



        /// <summary>
        /// Get Clear Caption option based on user's Selection.
        /// </summary>
        /// <returns>Clear caption value</returns>
        public string GetClearCaption()
        {
            // Shares its key and "Off" default with the ClearCaption property.
            return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, "ClearCaption", "Off");
        }
        /// <summary>
        /// Update Clear Caption option based on user's Selection.
        /// </summary>
        /// <param name="CCOption">Clear caption value</param>
        public void SetClearCaption(string CCOption)
        {
            if (CCOption == null) return;
            if (CCOption.Length < 1) return;
            // Like SetPrintFinish, this ignores null or empty input and only replaces an existing
            // value.
            if (Velneto.RetailPlatform.Config.Cfg.ValueExists(HubSettingPath, "ClearCaption"))
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, "ClearCaption", CCOption);
            }
        }

        /// <summary>
        /// Property form of GetPrintFinish and SetPrintFinish; same key, default and write rules.
        /// </summary>
        public string PrintFinish
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, "PrintFinish", "PrintFinish.Glossy");
            }
            set
            {
                if (value == null) return;
                if (value.Length < 1) return;
                if (Velneto.RetailPlatform.Config.Cfg.ValueExists(HubSettingPath, "PrintFinish"))
                {
                    Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, "PrintFinish", value);
                }
            }
        }

        public string ServiceType
        {
            get
            {
                return "Multi Day";
            }
            set
            {
                // stub
            }
        }


        /// <summary>
        /// Property form of GetClearCaption and SetClearCaption with the same rules.
        /// </summary>
        public string ClearCaption
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, "ClearCaption", "Off");
            }
            set
            {
                if (value == null) return;
                if (value.Length < 1) return;
                if (Velneto.RetailPlatform.Config.Cfg.ValueExists(HubSettingPath, "ClearCaption"))
                {
                    Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, "ClearCaption", value);
                }
            }
        }

        public string WhiteBorder
        {
            get
            {
                // Stored under "WhiteBorder" with "No" as the default, separate from the
                // ShowWhiteBorders flag.
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, printWhiteBorder, "No");
            }
            set
            {
                if (value == null) return;
                if (value.Length < 1) return;
                // Like the other string options, an absent value is never created here.
                if (Velneto.RetailPlatform.Config.Cfg.ValueExists(HubSettingPath, printWhiteBorder))
                {
                    Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, printWhiteBorder, value);
                }
            }
        }

        public string CustomText
        {
            get
            {
                // The custom text and the two enabler flags are independent values; the text is
                // returned whatever the enabler holds.
                return Velneto.RetailPlatform.Config.Cfg.GetString(HubSettingPath, valueNames.deliveryOptionsCustomTextString, defCustomText);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(HubSettingPath, valueNames.deliveryOptionsCustomTextString, value);
            }
        }

        public bool CustomTextEnabler
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.deliveryOptionsCustomTextEnablerString, defCustomTextEnabled);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.deliveryOptionsCustomTextEnablerString, value);
            }
        }

        public bool FrontEndEnabler
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(HubSettingPath, valueNames.deliveryOptionsFrontEndEnabledString, defFrontEndEnablerStatus);
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(HubSettingPath, valueNames.deliveryOptionsFrontEndEnabledString, value);
            }
        }

        
        public string DateOfLastExport
        {
            get
            {
                // Stored as plain text under the catalog path; an empty string means no value is
                // stored, and no date parsing happens here.
                return Velneto.RetailPlatform.Config.Cfg.GetString(hubSettingCatalogPath, valueNames.catalogLastExport, "");
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(hubSettingCatalogPath, valueNames.catalogLastExport, value);
            }
        }

        public string DateOfLastImport
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString(hubSettingCatalogPath, valueNames.catalogLastImport, "");
            }

            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(hubSettingCatalogPath, valueNames.catalogLastImport, value);
            }
        }
    }
}
