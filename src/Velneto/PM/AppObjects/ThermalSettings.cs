/*
 * Reads and writes the thermal printer settings through Cfg, exposed on one shared object obtained
 * from Instance. Most properties read a value under ThermalSettingsValues\ and fall back to a
 * constant default when it is absent. Favorite sizes are also passed, with the static MediaType
 * string, through the base class checks validate or validateLocalEnabled. Authored size lists come
 * from subkeys under ThermalSettingsPrivate\, each placed by its SortOrder. Per-printer media
 * category codes and one phone number feed the special messages built for paper-out and ribbon-out
 * alarms. UsePrintEjector edits ConfigureHop.xml directly instead of going through Cfg.
 */
using System;
using Microsoft.Win32;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.RetailPlatform.Device;

using Velneto.PM.AppObjects;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Summary description for ThermalSettings.
    /// </summary>
    public class ThermalSettings : BaseProductSettings
    {
        ///////////////////////////////////////DO NOT CHANGE//////////////////////////////////////////////////////
        const string SeparatorNameValue = "OrderSummaryPrintOption";
        /// <summary>
        /// Value names for the two separator flags, read and written under ThermalSettingPath by
        /// ThermalSeparatorPrintNeeded and ThermalSeparatorPrintVisible.
        /// </summary>
        const string SeparatorVisibleNameValue = "OrderSummaryPrintOptionVisible";
        ///////////////////////////////////////DO NOT CHANGE//////////////////////////////////////////////////////

        public static ThermalSettings Instance
        {
            // Creates the shared object on first access and returns the same one afterwards. Every
            // setting is read from Cfg again on each get, so values reflect the store at the time
            // of the read.
            get
            {
                if (inst == null)
                {
                    inst = new ThermalSettings();
                }

                return inst;
            }
        }

        /// <summary>
        /// Stored value names for the settings below. Getters and setters pass them to Cfg, so
        /// renaming one leaves values already stored under the old name unread.
        /// </summary>
        private class valueNames
        {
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
            public const string panoramicPrintProductsSizeDefaultString = "PanoramicPrintProductsSizeDefault";
            public const string panoramicPrintProductsSizeFavorite1String = "PanoramicPrintProductsSizeFavorite1";
            public const string panoramicPrintProductsSizeFavorite2String = "PanoramicPrintProductsSizeFavorite2";
            public const string printProductsPhotoMagnetSizeDefaultString = "PrintProductsPhotoMagnetSizeDefault";
            public const string printProductsPhotoMagnetSizeFavorite1String = "PrintProductsPhotoMagnetSizeFavorite1";
            public const string printProductsPhotoMagnetSizeFavorite2String = "PrintProductsPhotoMagnetSizeFavorite2";
            public const string favoriteSize1String = "FavoriteSize1";
            public const string favoriteSize2String = "FavoriteSize2";
            public const string enlargemtnsEnableString = "EnableEnlargements";
            public const string mediaCatTelNoKey = "PhoneNumber";
            public const int printerCount = 5;
            /// <summary>
            /// Printer keys indexed by the p6400 to p8000 constants: index 0 is "6400" and index 4
            /// is "8000". printerCount matches the array's length.
            /// </summary>
            public static string[] mediaCatPrinterKey = { "6400", "6800", "8100", "8800", "8000" };

            public static String[] sizeName = new String[] { "size1", "size2", "size3", "size4", "size5", "size6" };
        };

        private class keyNames
        {
            public const string mediacatKey = "MediaCatSettings";
        };


        /// <summary>
        /// Ends with a backslash, so callers append subkey names directly: ThermalSettingPath +
        /// "MediaCatSettings" gives ThermalSettingsValues\MediaCatSettings.
        /// </summary>
        public string ThermalSettingPath
        {
            get { return thermalSettingPath; }
        }


        /// <summary>
        /// Reads one printer's media category code under the MediaCatSettings subkey, using
        /// mediaCatPrinterKey[type] as the value name; type p8100 (2) reads value "8100". A type
        /// outside 0..4 throws IndexOutOfRangeException. A missing value returns an empty string,
        /// which the alarm methods treat as no code.
        /// </summary>
        public string getMediaCatCode(int type)
        {
            return Cfg.GetString(ThermalSettingPath + "MediaCatSettings", valueNames.mediaCatPrinterKey[type], "");

        }
        /// <summary>
        /// Writes the code for the printer selected by type. The same 0..4 index range applies as
        /// for reading.
        /// </summary>
        public void setMediaCatCode(int type, String val)
        {
            Cfg.SetString(ThermalSettingPath + "MediaCatSettings", valueNames.mediaCatPrinterKey[type], val);

        }
        /// <summary>
        /// One phone number is shared by all printers. It is stored beside the codes under
        /// MediaCatSettings and defaults to an empty string.
        /// </summary>
        public string getPhoneNumber()
        {
            return Cfg.GetString(ThermalSettingPath + "MediaCatSettings", "PhoneNumber", "");

        }
        /// <summary>
        /// Replaces the single phone number used in every printer's media message.
        /// </summary>
        public void setPhoneNumber(String val)
        {
            Cfg.SetString(ThermalSettingPath + "MediaCatSettings", "PhoneNumber", val);

        }
        /// <summary>
        /// get/set the enabled/disabled property on the passport guide
        /// </summary>
        public bool PrintProductsPhotoIDPassportGuideEnabled
        {
            // Reads true when the value is absent. The setter stores the flag as given.
            get { return Cfg.GetBool(ThermalSettingPath, valueNames.printProductsPhotoIDPassportGuideEnabledString, defPrintProductsPhotoIDPassportGuideEnabled); }
            set { Cfg.SetBool(ThermalSettingPath, valueNames.printProductsPhotoIDPassportGuideEnabledString, value); }
        }

        /// <summary>
        /// get/set  Passport Guide head size
        /// </summary>
        public string PrintProductsPhotoIDHeadSize
        {
            // Stored as text, such as the default "65%"; nothing here parses or range-checks it.
            get { return Cfg.GetString(ThermalSettingPath, valueNames.printProductsPhotoIDHeadSizeString, defPrintProductsPhotoIDHeadSize); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsPhotoIDHeadSizeString, value); }
        }

        /// <summary>
        /// get/set  Passport Guide crown size
        /// </summary>
        public string PrintProductsPhotoIDCrownSize
        {
            get { return Cfg.GetString(ThermalSettingPath, valueNames.printProductsPhotoIDCrownSizeString, defPrintProductsPhotoIDCrownSize); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsPhotoIDCrownSizeString, value); }
        }

        /// <summary>
        /// get/set the enabled/disabled property on the batch enlargement cards
        /// </summary>
        public bool PrintProductsStandardBatchEnlargementEnabled
        {
            // Batch enlargement cards are on by default. The size they use comes from
            // PrintProductsStandardBatchEnlargement below.
            get { return Cfg.GetBool(ThermalSettingPath, valueNames.printProductsStandardBatchEnlargementEnabledString, defPrintProductsStandardBatchEnlargementEnabled); }
            set { Cfg.SetBool(ThermalSettingPath, valueNames.printProductsStandardBatchEnlargementEnabledString, value); }
        }

        /// <summary>
        /// get/set the  size in the batch enlargement cards
        /// </summary>
        public string PrintProductsStandardBatchEnlargement
        {
            get { return Cfg.GetString(ThermalSettingPath, valueNames.printProductsStandardBatchEnlargementString, defPrintProductsStandardBatchEnlargement); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsStandardBatchEnlargementString, value); }
        }

        /// <summary>
        /// get/set the Size for the Standard Kiosk products
        /// </summary>
        public string PrintProductsStandardSizeDefault
        {
            // Defaults to "4x6" when unset. Unlike the favorites, the default size is returned
            // without going through validate.
            get { return Cfg.GetString(ThermalSettingPath, valueNames.printProductsStandardSizeDefaultString, defPrintProductsStandardSizeDefault); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsStandardSizeDefaultString, value); }
        }



        /// <summary>
        /// get/set Favorite 1 Size for the Standard Kiosk products from the commerce
        /// </summary>
        public string PrintProductsStandardSizeFavorite1
        {
            // The stored value, or "None" when it is absent, is passed with MediaType and the
            // default to the base class validate, and that result is returned. The setter writes
            // the same value that PrintProductsStandardSizeFavorite1Setup reads.
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite1String, defPrintProductsStandardSizeFavorite1), MediaType, defPrintProductsStandardSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 Size for the Standard Kiosk products from the commerce
        /// </summary>
        public string PrintProductsStandardSizeFavorite2
        {
            // Second favorite, checked by validate against MediaType like the first. It is backed
            // by the same value that PrintProductsStandardSizeFavorite2Setup reads.
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite2String, defPrintProductsStandardSizeFavorite2), MediaType, defPrintProductsStandardSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite2String, value); }
        }
        /// <summary>
        /// get/set Favorite 1 Size for the Standard Kiosk products from the setup
        /// </summary>
        public string PrintProductsStandardSizeFavorite1Setup
        {
            // Reads the same stored value as PrintProductsStandardSizeFavorite1 but filters it
            // with validateLocalEnabled instead of validate. Writing through either property
            // changes both.
            get { return validateLocalEnabled(Cfg.GetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite1String, defPrintProductsStandardSizeFavorite1), MediaType, defPrintProductsStandardSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 Size for the Standard Kiosk products from the setup
        /// </summary>
        public string PrintProductsStandardSizeFavorite2Setup
        {
            get { return validateLocalEnabled(Cfg.GetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite2String, defPrintProductsStandardSizeFavorite2), MediaType, defPrintProductsStandardSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsStandardSizeFavorite2String, value); }
        }

        /// <summary>
        /// get/set the Size for the Square Kiosk products set on the setup
        /// </summary>
        public string SquarePrintProductsSizeDefault
        {
            // Returned as stored, or "6x6" when absent. The square favorites below follow the same
            // pairing of a validate getter and a validateLocalEnabled Setup getter.
            get { return Cfg.GetString(ThermalSettingPath, valueNames.squarePrintProductsSizeDefaultString, defSquarePrintProductsSizeDefault); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.squarePrintProductsSizeDefaultString, value); }
        }

        /// <summary>
        /// get/set Favorite 1 size for the Square Kiosk products from the commerce
        /// </summary>
        public string SquarePrintProductsSizeFavorite1
        {
            // Square favorites: these getters use validate, and the Setup getters below use
            // validateLocalEnabled on the same stored strings.
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite1String, defSquarePrintProductsSizeFavorite1), MediaType, defSquarePrintProductsSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 size for the Square Kiosk products from the commerce
        /// </summary>
        public string SquarePrintProductsSizeFavorite2
        {
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite2String, defSquarePrintProductsSizeFavorite2), MediaType, defSquarePrintProductsSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite2String, value); }
        }

        /// <summary>
        /// get/set Favorite 1 sizes for the Square Kiosk products from the setup
        /// </summary>
        public string SquarePrintProductsSizeFavorite1Setup
        {
            get { return validateLocalEnabled(Cfg.GetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite1String, defSquarePrintProductsSizeFavorite1), MediaType, defSquarePrintProductsSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 size for the Square Kiosk products from the setup
        /// </summary>
        public string SquarePrintProductsSizeFavorite2Setup
        {
            get { return validateLocalEnabled(Cfg.GetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite2String, defSquarePrintProductsSizeFavorite2), MediaType, defSquarePrintProductsSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.squarePrintProductsSizeFavorite2String, value); }
        }

        /// <summary>
        /// get/set the Size for the Panoramic Kiosk products set on the setup ("" or "None": none)
        /// </summary>
        public string PanoramicPrintProductsSizeDefault
        {
            get { return Cfg.GetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeDefaultString, defPanoramicPrintProductsSizeDefault); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeDefaultString, value); }
        }

        /// <summary>
        /// get/set Favorite 1 size for the Panoramic Kiosk products from the commerce
        /// </summary>
        public string PanoramicPrintProductsSizeFavorite1
        {
            // Same validate filtering as the standard favorites. It shares its storage with
            // PanoramicPrintProductsSizeFavorite1Setup.
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite1String, defPanoramicPrintProductsSizeFavorite1), MediaType, defPanoramicPrintProductsSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 size for the Panoramic Kiosk products from the commerce
        /// </summary>
        public string PanoramicPrintProductsSizeFavorite2
        {
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite2String, defPanoramicPrintProductsSizeFavorite2), MediaType, defPanoramicPrintProductsSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite2String, value); }
        }

        /// <summary>
        /// get/set Favorite 1 size for the Panoramic Kiosk products from the setup
        /// </summary>
        public string PanoramicPrintProductsSizeFavorite1Setup
        {
            // Setup read of panoramic favorite 1, sharing its stored value with
            // PanoramicPrintProductsSizeFavorite1.
            get { return validateLocalEnabled(Cfg.GetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite1String, defPanoramicPrintProductsSizeFavorite1), MediaType, defPanoramicPrintProductsSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 size for the Panoramic Kiosk products from the setup
        /// </summary>
        public string PanoramicPrintProductsSizeFavorite2Setup
        {
            get { return validateLocalEnabled(Cfg.GetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite2String, defPanoramicPrintProductsSizeFavorite2), MediaType, defPanoramicPrintProductsSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.panoramicPrintProductsSizeFavorite2String, value); }
        }

        /// <summary>
        /// get/set the Size for the Photo Magnet products set on the setup
        /// </summary>
        public string PrintProductsPhotoMagnetSizeDefault
        {
            // Photo Magnet has a default and two favorites but no Setup variants. Both favorites
            // are filtered by validate.
            get { return Cfg.GetString(ThermalSettingPath, valueNames.printProductsPhotoMagnetSizeDefaultString, defPrintProductsPhotoMagnetSizeDefault); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsPhotoMagnetSizeDefaultString, value); }
        }

        /// <summary>
        /// get/set Favorite 1 size for the Photo Magnet products
        /// </summary>
        public string PrintProductsPhotoMagnetSizeFavorite1
        {
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.printProductsPhotoMagnetSizeFavorite1String, defPrintProductsPhotoMagnetSizeFavorite1), MediaType, defPrintProductsPhotoMagnetSizeFavorite1); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsPhotoMagnetSizeFavorite1String, value); }
        }

        /// <summary>
        /// get/set Favorite 2 size for the Photo Magnet products
        /// </summary>
        public string PrintProductsPhotoMagnetSizeFavorite2
        {
            get { return validate(Cfg.GetString(ThermalSettingPath, valueNames.printProductsPhotoMagnetSizeFavorite2String, defPrintProductsPhotoMagnetSizeFavorite2), MediaType, defPrintProductsPhotoMagnetSizeFavorite2); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsPhotoMagnetSizeFavorite2String, value); }
        }

        /// <summary>
        /// get/set the default size selection for a Photo ID Product option
        /// </summary>
        public string PrintProductsPhotoIDSizeDefault
        {
            // Defaults to an empty string. Like the other default sizes, it is not passed through
            // validate.
            get { return Cfg.GetString(ThermalSettingPath, valueNames.printProductsPhotoIDSizeDefaultString, defPrintProductsPhotoIDSizeDefault); }
            set { Cfg.SetString(ThermalSettingPath, valueNames.printProductsPhotoIDSizeDefaultString, value); }
        }

        /// <summary>
        /// get only, PrintProductsPhotoIDHeadSizeList list.  Used to add and remove crown sizes from the list according to user settings
        /// </summary>
        public string[] PrintProductsPhotoIDHeadSizeList
        {
            get
            {
                // Builds the path to the list key,
                // ThermalSettingsPrivate\PrintProductsPhotoIDHeadSizeList\, whose subkeys are the
                // list entries.
                string printProductsPhotoIDHeadSize = thermalPrivatePath + printProductsPhotoIDHeadSizeListString;
                string[] names = Cfg.GetSubKeyNames(printProductsPhotoIDHeadSize);
                // Rebuilt on every get and stored in the field, so the next read replaces the
                // returned array rather than updating it.
                printProductsPhotoIDHeadSizeList = new string[names.Length];

                for (int i = 0; i < names.Length; i++)
                {
                    //set up the string  array according to the order setting in the config
                    int pos = Cfg.GetInt(printProductsPhotoIDHeadSize + names[i], "SortOrder", 1) - 1;
                    // SortOrder is 1-based and defaults to 1, so each entry lands at index
                    // SortOrder - 1: subkeys 65% (SortOrder 2) and 60% (SortOrder 1) give [60%,
                    // 65%]. SortOrder values must be distinct and within 1..count. A duplicate
                    // overwrites the earlier name and leaves a null slot, and an out-of-range
                    // value throws IndexOutOfRangeException.
                    printProductsPhotoIDHeadSizeList[pos] = names[i];
                }

                return printProductsPhotoIDHeadSizeList;
            }
        }

        /// <summary>
        /// get only, PrintProductsStandardSizeDefaultList list.  
        /// Used to provide and authored list of media sizes to use when displaying Standard Kiosk products
        /// </summary>
        public string[] PrintProductsStandardSizeDefaultList
        {
            get
            {
                string printProductsStandardSizeDefault = thermalPrivatePath + printProductsStandardSizeDefaultListString;
                string[] names = Cfg.GetSubKeyNames(printProductsStandardSizeDefault);
                printProductsStandardSizeDefaultList = new string[names.Length];

                for (int i = 0; i < names.Length; i++)
                {
                    //set up the string  array according to the order setting in the config
                    int pos = Cfg.GetInt(printProductsStandardSizeDefault + names[i], "SortOrder", 1) - 1;
                    // Placement by SortOrder as in PrintProductsPhotoIDHeadSizeList, so 4x6 with
                    // SortOrder 1 goes to index 0.
                    printProductsStandardSizeDefaultList[pos] = names[i];
                }

                return printProductsStandardSizeDefaultList;
            }
        }


        /// <summary>
        /// get only, SquarePrintProductsSizeDefaultList list.  
        /// Used to provide and authored list of media sizes to use when displaying Square Kiosk products
        /// </summary>
        public string[] SquarePrintProductsSizeDefaultList
        {
            get
            {
                string squarePrintProductsSizeDefault = thermalPrivatePath + squarePrintProductsSizeDefaultListString;
                string[] names = Cfg.GetSubKeyNames(squarePrintProductsSizeDefault);
                squarePrintProductsSizeDefaultList = new string[names.Length];

                for (int i = 0; i < names.Length; i++)
                {
                    //set up the string  array according to the order setting in the config
                    int pos = Cfg.GetInt(squarePrintProductsSizeDefault + names[i], "SortOrder", 1) - 1;
                    // Square sizes use the same 1-based SortOrder rule, so a key with three
                    // subkeys needs SortOrder values 1, 2 and 3.
                    squarePrintProductsSizeDefaultList[pos] = names[i];
                }

                return squarePrintProductsSizeDefaultList;
            }
        }

        /// <summary>
        /// get only, PanoramicPrintProductsSizeDefaultList list.
        /// Used to provide and authored list of media sizes to use when displaying Panoramic Kiosk products
        /// </summary>
        public string[] PanoramicPrintProductsSizeDefaultList
        {
            // Delegates to SortedList, which returns an empty array when the list key is missing.
            get { return SortedList(thermalPrivatePath + panoramicPrintProductsSizeDefaultListString); }
        }

        /// <summary>
        /// get only, PrintProductsPhotoMagnetSizeDefaultList list.
        /// Used to provide and authored list of media sizes to use when displaying Photo Magnet products
        /// </summary>
        public string[] PrintProductsPhotoMagnetSizeDefaultList
        {
            // Also built by SortedList, so a missing magnet list key yields an empty array.
            get { return SortedList(thermalPrivatePath + printProductsPhotoMagnetSizeDefaultListString); }
        }

        // the subkeys of the list's key, each at its SortOrder
        private static string[] SortedList(string listKey)
        {
            // A missing list key gives an empty array instead of asking Cfg for the subkeys of a
            // key that is not there.
            string[] names = Cfg.KeyExists(listKey) ? Cfg.GetSubKeyNames(listKey) : new string[0];
            string[] list = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                int pos = Cfg.GetInt(listKey + names[i], "SortOrder", 1) - 1;
                // Same 1-based placement as the other lists: for three subkeys with SortOrder 3, 1
                // and 2, the names fill indexes 2, 0 and 1.
                list[pos] = names[i];
            }
            return list;
        }

        /// <summary>
        /// Each holds the array from the last read of the matching property. No other member of the
        /// class reads them.
        /// </summary>
        String[] printProductsPhotoIDHeadSizeList;
        String[] printProductsStandardSizeDefaultList;
        String[] squarePrintProductsSizeDefaultList;

        /// <summary>
        /// Only alarms 12-83 and 12-703 can need the special message. Even then, the component name
        /// must contain a printer's digits and that printer must have a non-empty media category
        /// code.
        /// </summary>
        public bool NeedsSpecialMessage(string alarm, string component)
        {
            bool result = false;


            if (alarm.Equals("12-83") || alarm.Equals("12-703"))
            {
                // This "68" test sits outside the else-if chain below, so it runs for every
                // component. The chain then tests one substring at a time and stops at the first
                // one found in the name.
                if (component.IndexOf("68") >= 0 && Instance.getMediaCatCode(p6800).Length > 0)
                {
                    result = true;
                }
                // The "60" test reads index 1, the same slot as p6800, so it looks at the code
                // stored under "6800".
                if (component.IndexOf("60") >= 0 && Instance.getMediaCatCode(1).Length > 0)
                {
                    result = true;
                }
                else
                    if (component.IndexOf("64") >= 0 && Instance.getMediaCatCode(p6400).Length > 0)
                    {
                        result = true;
                    }
                    else
                        if (component.IndexOf("81") >= 0 && Instance.getMediaCatCode(p8100).Length > 0)
                        {
                            result = true;
                        }
                        else
                            if (component.IndexOf("88") >= 0 && Instance.getMediaCatCode(p8800).Length > 0)
                            {
                                result = true;
                            }
                            else
                                if (component.IndexOf("80") >= 0 && Instance.getMediaCatCode(p8000).Length > 0)
                                {
                                    result = true;
                                }
            }

            return result;
        }

        /// <summary>
        /// Chooses a printer code from the first substring found in almSourceName, in the order 64,
        /// 68, 60, 81, 88, 80. The order matters because "6800" and "8800" both also contain "80",
        /// so the longer matches are tested first.
        /// </summary>
        public string BuildSpecialMessage(string almNumber, string almSourceName)
        {
            string mediacat = "";
            string telNo = "";
            if (almSourceName.IndexOf("64") >= 0)    // 6400
            {
                mediacat = getMediaCatCode(p6400);
                telNo = getPhoneNumber();
            }
            else
                if (almSourceName.IndexOf("68") >= 0)   // 6800
                {
                    mediacat = getMediaCatCode(p6800);
                    telNo = getPhoneNumber();
                }
                else
                    if (almSourceName.IndexOf("60") >= 0)
                    {
                        mediacat = getMediaCatCode(1);
                        telNo = getPhoneNumber();
                    }
                    else
                        if (almSourceName.IndexOf("81") >= 0)   // 8100
                        {
                            mediacat = getMediaCatCode(p8100);
                            telNo = getPhoneNumber();
                        }
                        else
                            if (almSourceName.IndexOf("88") >= 0)   // 8800
                            {
                                mediacat = getMediaCatCode(p8800);
                                telNo = getPhoneNumber();
                            }
                            else
                                if (almSourceName.IndexOf("80") >= 0)   // 8000
                                {
                                    mediacat = getMediaCatCode(p8000);
                                    telNo = getPhoneNumber();
                                }

            // Substitution order is the code first and the phone number second. When no substring
            // matches, both stay empty and the message is still built.
            string[] subArray = new string[2];
            subArray[0] = mediacat;
            subArray[1] = telNo;

            // 12-83 picks the paper-out text. Every other alarm number, including 12-703, gets the
            // ribbon-out text.
            if (almNumber.Equals("12-83"))
            {
                return MediaSupport.Instance.GetTextStringSubst("MEDIA_CAT_PAPER_OUT_ERR", subArray);
            }
            else
            {
                return MediaSupport.Instance.GetTextStringSubst("MEDIA_CAT_RIBBON_OUT_ERR", subArray);
            }

        }

        /// <summary>
        /// get/set Separator Print Required flag to and from the persistent storage
        /// individually
        /// </summary>
        public bool ThermalSeparatorPrintNeeded
        {
            get
            {
                // Defaults to false, so the separator print is off until a value is stored.
                return Cfg.GetBool(ThermalSettingPath, SeparatorNameValue, false);
            }
            set
            {
                Cfg.SetBool(ThermalSettingPath, SeparatorNameValue, value);
                // After the flag is written, the destination customer-info requirement is
                // refreshed through CustomerInfoHelper. The visible flag below makes no such call.
                CustomerInfoHelper.UpdateDestCustomerInfoRequiredProperty();
            }
        }

        /// <summary>
        /// get/set Separator Print Visible flag to and from the persistent storage
        /// individually
        /// </summary>
        public bool ThermalSeparatorPrintVisible
        {
            get 
            { 
                // Defaults to false. Setting it does not trigger the customer-info update that the
                // print-needed flag does.
                return Cfg.GetBool(ThermalSettingPath, SeparatorVisibleNameValue, false); 
            }
            set
            {
                Cfg.SetBool(ThermalSettingPath, SeparatorVisibleNameValue, value);
            }
        }

        public bool UsePrintEjector
        {

            get
            {
                bool value = true;
                // Loads ConfigureHop.xml from disk on every read, so edits to the file show up on
                // the next get. With XmlResolver null, external DTDs and entities referenced by
                // the file are not fetched.
                XmlDocument config = new XmlDocument();
                config.XmlResolver = null;
                config.Load(hopConfigPath);
                XmlNode node = config.DocumentElement.SelectSingleNode(xpath8810 + "/" + useExitTray);
                // A missing UseExitTray element under the 8810 printer node, or a missing printer
                // node, reads as false.
                if (node == null)
                {
                      value = false;

                    
                }
                else
                {
                    // bool.Parse accepts True or False in any case. Any other text throws
                    // FormatException, which reaches the caller.
                    value =  bool.Parse(node.InnerText);

               }

                config = null;

                return value;


            }
            // The setter loads, edits and saves the file in one step, apart from any value the
            // getter read earlier.
            set
            {

                XmlDocument config = new XmlDocument();
                config.XmlResolver = null;
                config.Load(hopConfigPath);
                XmlNode node = config.DocumentElement.SelectSingleNode(xpath8810 + "/" + useExitTray);
                // A missing element is created under the 8810 printer node. When that node is
                // absent too, nothing is added but the file is still written back.
                if (node == null)
                {
                    //create node
                    XmlNode newnode = config.DocumentElement.SelectSingleNode(xpath8810);
                    if (newnode != null)
                    {
                        // CreateElement builds the element in this document, then AppendChild
                        // places it as the last child of the printer node.
                        XmlElement element = config.CreateElement(useExitTray);

                        // bool.ToString writes "True" or "False", which the getter's bool.Parse
                        // reads back.
                        element.InnerText = value.ToString();

                        newnode.AppendChild(element);

                    }

                }
                else
                {
                    node.InnerText = value.ToString();
                }

                // Save rewrites the whole file from the loaded document, so changes made to the
                // file between Load and Save are lost.
                config.Save(hopConfigPath);

            }
            
        }


        #region Finish and Clear Caption

        /// <summary>
        /// Returns "PrintFinish.Glossy" when no finish is stored, the same read as the PrintFinish
        /// property.
        /// </summary>
        public string GetPrintFinish()
        {
            return Cfg.GetString(ThermalSettingPath, "PrintFinish", "PrintFinish.Glossy");
        }

        public void SetPrintFinish(string finish)
        {
            if (finish == null)
                return;
            if (finish.Length < 1)
                return;

            // Only overwrites a PrintFinish value that already exists. Null or empty input, or a
            // missing value, leaves the store unchanged, so this never creates the setting.
            if (Cfg.ValueExists(ThermalSettingPath, "PrintFinish"))
                Cfg.SetString(ThermalSettingPath, "PrintFinish", finish);
        }

        /// <summary>
        /// Returns "Off" when no clear caption option is stored.
        /// </summary>
        public string GetClearCaption()
        {
            return Cfg.GetString(ThermalSettingPath, "ClearCaption", "Off");
        }

        public void SetClearCaption(string CCOption)
        {
            if (CCOption == null)
                return;
            if (CCOption.Length < 1)
                return;

            // As with the finish, ClearCaption is only replaced when it is already stored.
            if (Cfg.ValueExists(ThermalSettingPath, "ClearCaption"))
                Cfg.SetString(ThermalSettingPath, "ClearCaption", CCOption);

        }


        /// <summary>
        /// Property form of GetPrintFinish and SetPrintFinish with the same rules. The existence
        /// check uses the thermalSettingPath constant, which is the same string ThermalSettingPath
        /// returns.
        /// </summary>
        public string PrintFinish
        {
            get { return Cfg.GetString(ThermalSettingPath, "PrintFinish", "PrintFinish.Glossy"); }
            set
            {
                if (value == null)
                    return;
                if (value.Length < 1)
                    return;

                if (
(Cfg.ValueExists(thermalSettingPath, "PrintFinish")))
                    Cfg.SetString(ThermalSettingPath, "PrintFinish", value);
            }
        }


        /// <summary>
        /// Property form of GetClearCaption and SetClearCaption, with the same rules for empty
        /// input and for writing only when the value is present.
        /// </summary>
        public string ClearCaption
        {
            get { return Cfg.GetString(ThermalSettingPath, "ClearCaption", "Off"); }
            set
            {
                if (value == null)
                    return;
                if (value.Length < 1)
                    return;

                if (
(Cfg.ValueExists(thermalSettingPath, "ClearCaption")))
                    Cfg.SetString(ThermalSettingPath, "ClearCaption", value);
            }
        }

        #endregion

        #region WhiteBorder

        /// <summary>
        /// Reads "No" when the WhiteBorder value is absent. The setter follows the PrintFinish
        /// rules, so a kiosk without the value keeps reading "No".
        /// </summary>
        public string WhiteBorder
        {
            get { return Cfg.GetString(ThermalSettingPath, printWhiteBorder, "No"); }
            set
            {
                if (value == null)
                    return;
                if (value.Length < 1)
                    return;

                if (
(Cfg.ValueExists(thermalSettingPath, printWhiteBorder)))
                    Cfg.SetString(ThermalSettingPath, printWhiteBorder, value);
            }
        }



        #endregion
        /// <summary>
        /// Resolved once per instance by PathAccessor.Qualify from the {hop-config} placeholder.
        /// Both UsePrintEjector accessors load and save this file.
        /// </summary>
        private readonly string hopConfigPath = PathAccessor.Qualify("{hop-config}\\ConfigureHop.xml");

        /// <summary>
        /// Indexes into mediaCatPrinterKey: p6400 = 0 reads "6400" and p8000 = 4 reads "8000".
        /// </summary>
        public const int p6400 = 0;
        public const int p6800 = 1;
        public const int p8100 = 2;
        public const int p8800 = 3;
        public const int p8000 = 4;
        // saved on disk and in the registry
        private const string thermalPrivatePath = "ThermalSettingsPrivate\\";
        private const string thermalSettingPath = "ThermalSettingsValues\\";
        // default values
        private const bool defPrintProductsPhotoIDPassportGuideEnabled = true;
        /// <summary>
        /// Head and crown sizes are kept as percentage strings, such as 65% and 25%.
        /// </summary>
        private const string defPrintProductsPhotoIDHeadSize = "65%";
        private const string defPrintProductsPhotoIDCrownSize = "25%";
        private const bool defPrintProductsStandardBatchEnlargementEnabled = true;
        private const string defPrintProductsStandardBatchEnlargement = "";
        private const string defPrintProductsStandardSizeDefault = "4x6";
        /// <summary>
        /// Favorites default to "None", the string the favorite getters pass as the fallback to
        /// validate and validateLocalEnabled.
        /// </summary>
        private const string defPrintProductsStandardSizeFavorite1 = "None";
        private const string defPrintProductsStandardSizeFavorite2 = "None";
        private const string defSquarePrintProductsSizeDefault = "6x6";
        private const string defSquarePrintProductsSizeFavorite1 = "None";
        private const string defSquarePrintProductsSizeFavorite2 = "None";
        private const string defPrintProductsPhotoIDSizeDefault = "";
        /// <summary>
        /// The panoramic, Photo Magnet and Photo ID defaults are empty strings rather than a size.
        /// </summary>
        private const string defPanoramicPrintProductsSizeDefault = "";
        private const string defPanoramicPrintProductsSizeFavorite1 = "None";
        private const string defPanoramicPrintProductsSizeFavorite2 = "None";
        private const string defPrintProductsPhotoMagnetSizeDefault = "";
        private const string defPrintProductsPhotoMagnetSizeFavorite1 = "None";
        private const string defPrintProductsPhotoMagnetSizeFavorite2 = "None";
        // private key names; real key names live in ThermalSettingsPrivate.xml... reading which requires path to the XML file

        private const string printProductsPhotoIDHeadSizeListString = "PrintProductsPhotoIDHeadSizeList\\";
        /// <summary>
        /// Each list name ends in a backslash so subkey names can be appended when reading
        /// SortOrder.
        /// </summary>
        private const string printProductsStandardSizeDefaultListString = "PrintProductsStandardSizeDefaultList\\";
        private const string squarePrintProductsSizeDefaultListString = "SquarePrintProductsSizeDefaultList\\";
        private const string panoramicPrintProductsSizeDefaultListString = "PanoramicPrintProductsSizeDefaultList\\";
        private const string printProductsPhotoMagnetSizeDefaultListString = "PrintProductsPhotoMagnetSizeDefaultList\\";

        //local enabled media names
        public static string MediaType = default(eMediaType).ToString();

        /// <summary>
        /// Backing field for Instance; it stays null until the first access.
        /// </summary>
        private static ThermalSettings inst = null;
        /// <summary>
        /// Value name for the white border option read and written by WhiteBorder.
        /// </summary>
        private const string printWhiteBorder = "WhiteBorder";//White border support



        /// <summary>
        /// XPath to the printer element whose Model attribute is 8810. UsePrintEjector appends
        /// /UseExitTray to it.
        /// </summary>
        private const string xpath8810 = "/configuration/printer[@Model='8810']";
        /// <summary>
        /// Element name of the exit tray flag under the 8810 printer element.
        /// </summary>
        private const string useExitTray = "UseExitTray";
    }
}
