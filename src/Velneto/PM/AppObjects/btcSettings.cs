using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Class to access btc saved settings - lab, thermal, wide format and mounted photo panels
    /// </summary>
    public class BtcSettings : BaseProductSettings
    {
		#region Btc
		private const string nameMinNumberString = "MinNumber";
        private const string nameMaxNumberString = "MaxNumber";
        private const string nameMaxLengthString = "MaxLength";
        private const string nameSortOrderString = "SortOrder";
        private const string nameConversionString = "Conversion";

        public const string serviceLevelDisplayOrder = "DisplayOrder";
        public const string serviceLevelDatabaseKey = "DatabaseName";
		private const string btcSettingsKey = "BtcSettings\\";
        private const string btcWideFormatSettingsKey = @"BtcSettings\WideFormat\";
		private const string thermalPrivatePath = @"ThermalSettingsPrivate\";
        private const string Key_ServiceLevelTags = @"ServiceLevelTags";
		private const string btcSettingsValueKey = @"BtcSettingsValues\";
        private const string btcLabsSettingsValuesKey = @"BtcSettingsValues\Labs\";
        private const string btcThermalSettingsValuesKey = @"BtcSettingsValues\Thermal\";
        private const string btcWideFormatSettingsValuesKey = @"BtcSettingsValues\WideFormat\";
        private const string btcThermalSettingsKey = @"BtcSettings\Thermal\";

        // constants used for computer based checkout setting names 
        // note: not all versions use all settings.  Some settings may be shared between versions
        // Labs Settings
        private const string labOptionTypeOfServiceString = "LabOptionTypeOfService";
        private const string labOptionPromoteVelnetoString = "LabOptionPromoteVelneto";
        private const string labOptionOrderReleaseString = "LabOptionOrderRelease";
        private const string labOptionEnableOrderSummaryString = "LabOptionEnableOrderSummary";
        private const string labOptionDisplayFinishMessageString = "LabOptionDisplayFinishMessage";
        private const string labOptionPrintFinishString = "LabOptionPrintFinish";
        private const string labOptionPrintFinishEnabledString = "LabOptionPrintFinishEnabled";
        private const string labOptionWhiteBorderString = "LabOptionWhiteBorder";
        private const string labOptionWhiteBorderEnabledString = "LabOptionWhiteBorderEnabled";
        private const string labOptionReleaseHoursString = "LabOptionReleaseHours";
        private const string labOptionReleaseMinutesString = "LabOptionReleaseMinutes";

		// Thermal Settings
		private const string btcThermalPrintFinishString = "ThermalPrintFinish";
		private const string btcThermalServiceLevelString = "ThermalServiceLevel";
		private const string btcThermalClearCaptionString = "ThermalClearCaption"; 
        private const string btcThermalWhiteBorderString = "ThermalWhiteBorder";

        // Wide Format Settings
        private const string maxWideFormatPrintsString = "MaxPrints";
        private const string btcWideFormatPrintLimitString = "PrintLimit";
        private const string btcWideFormatServiceLevelString = "ServiceLevel";

        //Mounted Photo Panels Settings
        private const string btcMountedPhotoPanelsSettingsValuesKey =  @"BtcSettingsValues\MountedPhotoPanels\";
        private const string btcMountedPhotoPanelsServiceLevelString = "ServiceLevel";
        private const string btcMugSettingsValuesKey = @"BtcSettingsValues\Mug\";

        //Labs Manager related settings
        private const string LabManagerEnabledString = "APEX LabMgr Enabled";

        private const string outputImmediacyBtcThermal = "btc-thermal";
        private const string outputImmediacyBtcLab = "btc-lab";

        // sub keys holding the choice lists
        private const string printProductsPhotoIDHeadSizeListString = @"PrintProductsPhotoIDHeadSizeList\";
        private const string printProductsStandardSizeDefaultListString = @"BTCPrintProductsStandardSizeDefaultList\";
        private const string squarePrintProductsSizeDefaultListString = @"BTCSquarePrintProductsSizeDefaultList\";

        // class to have setting value names, used internally only
        private class valueNames
        {
            //Insert Products Settings
            // need a list of printer names to correctly store values
            public static string[] sizeName = new string[] { "size1", "size2", "size3", "size4", "size5", "size6" };

            public static string[] mediaCatPrinterKey = new string[] { "6400","6800","8100","8800","8000"};

            public const int printerCount = 5;

            public const string printProductsPhotoIDPassportGuideEnabledString = "PrintProductsPhotoIDPassportGuideEnabled";          
            public const string printProductsPhotoIDHeadSizeString           = "PrintProductsPhotoIDHeadSize";
            public const string printProductsPhotoIDCrownSizeString          = "PrintProductsPhotoIDCrownSize";
            public const string printProductsStandardBatchEnlargementEnabledString    = "PrintProductsStandardBatchEnlargementEnabled";
            public const string printProductsStandardBatchEnlargementString       = "PrintProductsStandardBatchEnlargement";
            public const string printProductsStandardSizeDefaultString = "PrintProductsStandardSizeDefault";
            public const string printProductsStandardSizeFavorite1String      = "PrintProductsStandardSizeFavorite1";
            public const string printProductsStandardSizeFavorite2String      = "PrintProductsStandardSizeFavorite2";
            public const string printProductsPhotoIDSizeDefaultString         = "PrintProductsPhotoIDSizeDefault";
            public const string squarePrintProductsSizeDefaultString = "SquarePrintProductsSizeDefault";
            public const string squarePrintProductsSizeFavorite1String = "SquarePrintProductsSizeFavorite1";
            public const string squarePrintProductsSizeFavorite2String = "SquarePrintProductsSizeFavorite2";

            public const String favoriteSize1String = "FavoriteSize1";
            public const String favoriteSize2String = "FavoriteSize2";
            public const String enlargemtnsEnableString = "EnableEnlargements";

            // keys for info used only by media catalog store
            public const string mediaCatTelNoKey = "PhoneNumber";
        }
	
        // default settings values
        // label settings defaults
        private const string defLabOptionTypeOfService = "Next Day Service";
        private const bool defLabOptionPromoteVelneto = true;
        private const string defLabOptionOrderRelease = "Release Immediately";
        private const bool defLabOptionEnableOrderSummary = false;
        private const bool defLabOptionDisplayFinishMessage = false;
        private const bool defLabOptionPrintFinishEnabled = false;
        private const string defLabOptionPrintFinish = "Matte";
        private const int defLabOptionReleaseMinutes = 0;
        private const bool defLabOptionWhiteBorderEnabled = false;
        private const string defLabOptionWhiteBorder = "Yes";

		private const int defLabOptionReleaseHours = 21;
        private const int defMinNumberLabOptionReleaseHours = 0;
        private const int defMaxNumberLabOptionReleaseHours = 23;
        private const int defMinNumberLabOptionReleaseMinutes = 0;
        private const int defMaxNumberLabOptionReleaseMinutes = 59;

		// Thermal settings defaults
		private const string defBtcThermalPrintFinishString = "Satin";
		private const string defBtcThermalServiceLevelString = "Immediate Service";
		private const string defBtcThermalClearCaptionString = "Ask";
        private const string defBtcThermalWhiteBorderString = "No";

        // Wide Format default settings values
        private const int defWideFormatMaxPrints           = 99;
        private const int defBtcWideFormatPrintLimit       = 99;
        private const string defBtcWideFormatServiceLevelString = "One Hour Service";

        //Mounted Photo Panels default settings values
        private const string defBtcMountedPhotoPanelsServiceLevelString = "Next Day Service";

        //Insert Products default settings values
        private const bool   defPrintProductsStandardBatchEnlargementEnabled    = true;
        private const string defPrintProductsStandardSizeFavorite1 = "None";
        private const string defPrintProductsStandardSizeFavorite2 = "None";
        private const bool   defPrintProductsPhotoIDPassportGuideEnabled = true;
        private const string defPrintProductsPhotoIDSizeDefault    = "PhotoID 6@2x2";
        private const string defPrintProductsPhotoIDHeadSize        = "65%";
        private const string defPrintProductsPhotoIDCrownSize       = "25%";

        private const string defSquarePrintProductsSizeDefault = "6x6";
        private const string defSquarePrintProductsSizeFavorite1 = "None";
        private const string defSquarePrintProductsSizeFavorite2 = "None";

        //Labs Manager related settings
        private bool defLabManagerEnabled = false;

        // choice lists, filled when read
        private string[] printProductsPhotoIDHeadSizeList;
        private string[] printProductsStandardSizeDefaultList;
        private string[] squarePrintProductsSizeDefaultList;

        /// <summary>
        /// class instance to get access to this object between modules
        /// </summary>
        private static BtcSettings _btcSettings = null;

        /// <summary>
        /// Public function to access the singleton BtcSettings object
        /// </summary>
        public static BtcSettings Instance
        {
            get
            {
                if (_btcSettings == null)
                {
                    // first time through, create a new BtcSettings object
                    _btcSettings = new BtcSettings();
                }
                return _btcSettings;
            }
        }
		
		/// <summary>
        /// Lab Option Type Of Service
        /// </summary>
        public string LabOptionTypeOfService
        {
            get
            {
                return Cfg.GetString(btcLabsSettingsValuesKey, labOptionTypeOfServiceString, defLabOptionTypeOfService);
            }
            set
            {
                Cfg.SetString(btcLabsSettingsValuesKey, labOptionTypeOfServiceString, value);
            }
        }

        /// <summary>
        /// Lab Option Promote Velneto
        /// </summary>
        public bool LabOptionPromoteVelneto
        {
            get
            {
                return Cfg.GetBool(btcLabsSettingsValuesKey, labOptionPromoteVelnetoString, defLabOptionPromoteVelneto);
            }
            set
            {
                Cfg.SetBool(btcLabsSettingsValuesKey, labOptionPromoteVelnetoString, value);
            }
        }

        /// <summary>
        /// Lab Option Enable Order Summary
        /// </summary>
        public bool LabOptionEnableOrderSummary
        {
            get
            {
                return Cfg.GetBool(btcLabsSettingsValuesKey, labOptionEnableOrderSummaryString, defLabOptionEnableOrderSummary);
            }
            set
            {
                Cfg.SetBool(btcLabsSettingsValuesKey, labOptionEnableOrderSummaryString, value);
            }
        }

        /// <summary>
        /// Lab Option Display Finish Message
        /// </summary>
        public bool LabOptionDisplayFinishMessage
        {
            get
            {
                return Cfg.GetBool(btcLabsSettingsValuesKey, labOptionDisplayFinishMessageString, defLabOptionDisplayFinishMessage);
            }
            set
            {
                Cfg.SetBool(btcLabsSettingsValuesKey, labOptionDisplayFinishMessageString, value);
            }
        }

        /// <summary>
        /// Lab Option Print Finish Enabled
        /// </summary>
        public bool LabOptionPrintFinishEnabled
        {
            get
            {
                return Cfg.GetBool(btcLabsSettingsValuesKey, labOptionPrintFinishEnabledString, defLabOptionPrintFinishEnabled);
            }
            set
            {
                Cfg.SetBool(btcLabsSettingsValuesKey, labOptionPrintFinishEnabledString, value);
            }
        }

        /// <summary>
        /// Lab Option Print Finish
        /// </summary>
        public string LabOptionPrintFinish
        {
            get
            {
                return Cfg.GetString(btcLabsSettingsValuesKey, labOptionPrintFinishString, defLabOptionPrintFinish);
            }
            set
            {
                Cfg.SetString(btcLabsSettingsValuesKey, labOptionPrintFinishString, value);
            }
        }

        /// <summary>
        /// Lab Option White Border Enabled
        /// </summary>
        public bool LabOptionWhiteBorderEnabled
        {
            get
            {
                return Cfg.GetBool(btcLabsSettingsValuesKey, labOptionWhiteBorderEnabledString, defLabOptionWhiteBorderEnabled);
            }
            set
            {
                Cfg.SetBool(btcLabsSettingsValuesKey, labOptionWhiteBorderEnabledString, value);
            }
        }

        /// <summary>
        /// Lab Option White Border
        /// </summary>
        public string LabOptionWhiteBorder
        {
            get
            {
                return Cfg.GetString(btcLabsSettingsValuesKey, labOptionWhiteBorderString, defLabOptionWhiteBorder);
            }
            set
            {
                Cfg.SetString(btcLabsSettingsValuesKey, labOptionWhiteBorderString, value);
            }
        }

        /// <summary>
        /// Lab Option Release Hours
        /// </summary>
        public int LabOptionReleaseHours
        {
            get
            {
                return Cfg.GetInt(btcLabsSettingsValuesKey, labOptionReleaseHoursString, defLabOptionReleaseHours);
            }
            set
            {
                Cfg.SetInt(btcLabsSettingsValuesKey, labOptionReleaseHoursString, value);
            }
        }

        /// <summary>
        /// Lab Option Release Minutes
        /// </summary>
        public int LabOptionReleaseMinutes
        {
            get
            {
                return Cfg.GetInt(btcLabsSettingsValuesKey, labOptionReleaseMinutesString, defLabOptionReleaseMinutes);
            }
            set
            {
                Cfg.SetInt(btcLabsSettingsValuesKey, labOptionReleaseMinutesString, value);
            }
        }

        /// <summary>
        /// Lab Option Order Release
        /// </summary>
        public string LabOptionOrderRelease
        {
            get
            {
                return Cfg.GetString(btcLabsSettingsValuesKey, labOptionOrderReleaseString, defLabOptionOrderRelease);
            }
            set
            {
                Cfg.SetString(btcLabsSettingsValuesKey, labOptionOrderReleaseString, value);
            }
        }

		/// <summary>
		/// Thermal Print Finish
		/// </summary>
		public string ThermalPrintFinish
		{
			get
			{
				return Cfg.GetString(btcThermalSettingsValuesKey, btcThermalPrintFinishString, defBtcThermalPrintFinishString);
			}
			set
			{
				Cfg.SetString(btcThermalSettingsValuesKey, btcThermalPrintFinishString, value);
			}

		}

		/// <summary>
		/// Thermal Service Level Type
		/// </summary>
		public string ThermalServiceLevelType
		{
			get
			{
				return Cfg.GetString(btcThermalSettingsValuesKey, btcThermalServiceLevelString, defBtcThermalServiceLevelString);
			}
			set
			{
				Cfg.SetString(btcThermalSettingsValuesKey, btcThermalServiceLevelString, value);
			}

		}

		/// <summary>
		/// Thermal Clear caption at startup
		/// </summary>
		public string ThermalClearCaption
		{
			get
			{
				return Cfg.GetString(btcThermalSettingsValuesKey, btcThermalClearCaptionString, defBtcThermalClearCaptionString);
			}
			set
			{
				Cfg.SetString(btcThermalSettingsValuesKey, btcThermalClearCaptionString, value);
			}

		}

		/// <summary>
		/// Thermal WhiteBorder
		/// </summary>
		public string ThermalWhiteBorder
		{
			get
			{
                return Cfg.GetString(btcThermalSettingsValuesKey, btcThermalWhiteBorderString, defBtcThermalWhiteBorderString);
			}
			set
			{
				Cfg.SetString(btcThermalSettingsValuesKey, btcThermalWhiteBorderString, value);
			}
		}

        /// <summary>
        /// Max number of prints for wide format
        /// </summary>
        public int WideFormatPrintLimit
        {
            get
            {
                return Cfg.GetInt(btcWideFormatSettingsValuesKey, btcWideFormatPrintLimitString, defBtcWideFormatPrintLimit);
            }
            set
            {
                Cfg.SetInt(btcWideFormatSettingsValuesKey, btcWideFormatPrintLimitString, value);
            }

        }

        /// <summary>
        /// Wide Format Service Level Type
        /// </summary>
        public string WideFormatServiceLevelType
        {
            get
            {
                return Cfg.GetString(btcWideFormatSettingsValuesKey, btcWideFormatServiceLevelString, defBtcWideFormatServiceLevelString);
            }
            set
            {
                Cfg.SetString(btcWideFormatSettingsValuesKey, btcWideFormatServiceLevelString, value);
            }

        }

        /// <summary>
        /// Mounted Photo Panels Service Level Type
        /// </summary>
        public string MountedPhotoPanelsServiceLevelType
        {
            get
            {
                return Cfg.GetString(btcMountedPhotoPanelsSettingsValuesKey, btcMountedPhotoPanelsServiceLevelString, defBtcMountedPhotoPanelsServiceLevelString);
            }
            set
            {
                Cfg.SetString(btcMountedPhotoPanelsSettingsValuesKey, btcMountedPhotoPanelsServiceLevelString, value);
            }

        }

        /// <summary>
        /// Mug Service Level Type (the mug setup screen's choice; mugs are made next day unless set)
        /// </summary>
        public string MugServiceLevelType
        {
            get { return Cfg.GetString(btcMugSettingsValuesKey, btcMountedPhotoPanelsServiceLevelString, "Next Day Service"); }
            set { Cfg.SetString(btcMugSettingsValuesKey, btcMountedPhotoPanelsServiceLevelString, value); }
        }

        /// <summary>
        /// Insert Products Standard Batch Enlargement Enabled
        /// </summary>
        public bool PrintProductsStandardBatchEnlargementEnabled
        {
            get
            {
                return Cfg.GetBool(btcThermalSettingsValuesKey, valueNames.printProductsStandardBatchEnlargementEnabledString, defPrintProductsStandardBatchEnlargementEnabled);
            }
            set
            {
                Cfg.SetBool(btcThermalSettingsValuesKey, valueNames.printProductsStandardBatchEnlargementEnabledString, value);
            }
        }

        /// <summary>
        /// Insert Products Standard Size Favorite 1
        /// To be shown on initial customizer page
        /// </summary>
        public string ThermalPrintProductsStandardSizeFavorite1
        {
            get
            {
                return validate(Cfg.GetString(btcThermalSettingsValuesKey, valueNames.printProductsStandardSizeFavorite1String, defPrintProductsStandardSizeFavorite1), ThermalSettings.MediaType, defPrintProductsStandardSizeFavorite1, true);
            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.printProductsStandardSizeFavorite1String, value);
            }
        }

        /// <summary>
        /// Insert Products Standard Size Favorite 2
        /// To be shown on initial customizer page
        /// </summary>
        public string ThermalPrintProductsStandardSizeFavorite2
        {
            get
            {
                return validate(Cfg.GetString(btcThermalSettingsValuesKey, valueNames.printProductsStandardSizeFavorite2String, defPrintProductsStandardSizeFavorite2), ThermalSettings.MediaType, defPrintProductsStandardSizeFavorite1, true);
            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.printProductsStandardSizeFavorite2String, value);
            }
        }

        /// <summary>
        /// Insert Products Square Size Default
        /// Initial size selected for Square Print products
        /// </summary>
        public string ThermalSquarePrintProductsSizeDefault
        {
            get
            {
                return Cfg.GetString(btcThermalSettingsValuesKey, valueNames.squarePrintProductsSizeDefaultString, defSquarePrintProductsSizeDefault);
            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.squarePrintProductsSizeDefaultString, value);
            }
        }

        /// <summary>
        /// Insert Products Square Size Favorite 1
        /// To be shown on initial customizer page
        /// </summary>
        public string ThermalSquarePrintProductsSizeFavorite1
        {
            get
            {
                return validate(Cfg.GetString(btcThermalSettingsValuesKey, valueNames.squarePrintProductsSizeFavorite1String, defSquarePrintProductsSizeFavorite1), ThermalSettings.MediaType, defSquarePrintProductsSizeFavorite1, true);

            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.squarePrintProductsSizeFavorite1String, value);
            }
        }

        /// <summary>
        /// Insert Products Square Size Favorite 2
        /// To be shown on initial customizer page
        /// </summary>
        public string ThermalSquarePrintProductsSizeFavorite2
        {
            get
            {
                return validate(Cfg.GetString(btcThermalSettingsValuesKey, valueNames.squarePrintProductsSizeFavorite2String, defSquarePrintProductsSizeFavorite2), ThermalSettings.MediaType, defSquarePrintProductsSizeFavorite1, true);

            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.squarePrintProductsSizeFavorite2String, value);
            }
        }

        /// <summary>
        /// Insert Products PhotoID Passport Guide Enabled
        /// </summary>
        public bool ThermalPrintProductsPhotoIDPassportGuideEnabled
        {
            get
            {
                return Cfg.GetBool(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDPassportGuideEnabledString, defPrintProductsPhotoIDPassportGuideEnabled);
            }
            set
            {
                Cfg.SetBool(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDPassportGuideEnabledString, value);
            }
        }

        /// <summary>
        /// Insert Products PhotoID Head Size List
        /// Sequence of choices for Head Size Peacent for PhoteID Products
        /// </summary>
        public string[] ThermalPrintProductsPhotoIDHeadSizeList
        {
            get
            {
                String pathHeadSize = thermalPrivatePath + printProductsPhotoIDHeadSizeListString;
                String[] mediaList = Cfg.GetSubKeyNames(pathHeadSize);
                printProductsPhotoIDHeadSizeList = new String[mediaList.Length];
                int j;
                for (int i = 0; i < mediaList.Length; i++)
                {
                    j = Cfg.GetInt(pathHeadSize + mediaList[i], nameSortOrderString, 1) - 1;
                    printProductsPhotoIDHeadSizeList[j] = mediaList[i];
                }
                return printProductsPhotoIDHeadSizeList;
            }
        }


        /// <summary>
        /// Insert Products Standard Size Default List
        /// Sequence of choices for Product Sizes for Standard Prints
        /// </summary>
        public string[] ThermalPrintProductsStandardSizeDefaultList
        {
            get
            {
                String pathSize = thermalPrivatePath + printProductsStandardSizeDefaultListString;
                String[] mediaList = Cfg.GetSubKeyNames(pathSize);
                printProductsStandardSizeDefaultList = new String[mediaList.Length];
                int j;
                for (int i = 0; i < mediaList.Length; i++)
                {
                    j = Cfg.GetInt(pathSize + mediaList[i], nameSortOrderString, 1) - 1;
                    printProductsStandardSizeDefaultList[j] = mediaList[i];
                }
                return printProductsStandardSizeDefaultList;
            }
        }

        /// <summary>
        /// Insert Products Square Size Default List
        /// Sequence of choices for Product Sizes for Square Prints
        /// </summary>
        public string[] ThermalSquarePrintProductsSizeDefaultList
        {
            get
            {
                String pathSize = thermalPrivatePath + squarePrintProductsSizeDefaultListString;
                String[] mediaList = Cfg.GetSubKeyNames(pathSize);
                squarePrintProductsSizeDefaultList = new String[mediaList.Length];
                int j;
                for (int i = 0; i < mediaList.Length; i++)
                {
                    j = Cfg.GetInt(pathSize + mediaList[i], nameSortOrderString, 1) - 1;
                    squarePrintProductsSizeDefaultList[j] = mediaList[i];
                }
                return squarePrintProductsSizeDefaultList;
            }
        }

        /// <summary>
        /// Insert Products PhotoID_SizeDefault
        /// Size that will be preselected ogn initial screen
        /// </summary>
        public string ThermalPrintProductsPhotoIDSizeDefault
        {
            get
            {
                return Cfg.GetString(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDSizeDefaultString, defPrintProductsPhotoIDSizeDefault);
            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDSizeDefaultString, value);
            }
        }

        /// <summary>
        /// The behind-the-counter photo magnet size preselected on the initial screen (012 PhotoMagnetPrintsAppController)
        /// </summary>
        public string ThermalPrintProductsPhotoMagnetSizeDefault
        {
            get { return Cfg.GetString(btcThermalSettingsValuesKey, "PrintProductsPhotoMagnetSizeDefault", ""); }
            set { Cfg.SetString(btcThermalSettingsValuesKey, "PrintProductsPhotoMagnetSizeDefault", value); }
        }

        /// <summary>
        /// The behind-the-counter photo magnet sizes shown on the initial customizer page (184 FormSetupBtcThermalPrintProductsController)
        /// </summary>
        public string ThermalPrintProductsPhotoMagnetSizeFavorite1
        {
            get { return Cfg.GetString(btcThermalSettingsValuesKey, "PrintProductsPhotoMagnetSizeFavorite1", ""); }
            set { Cfg.SetString(btcThermalSettingsValuesKey, "PrintProductsPhotoMagnetSizeFavorite1", value); }
        }

        public string ThermalPrintProductsPhotoMagnetSizeFavorite2
        {
            get { return Cfg.GetString(btcThermalSettingsValuesKey, "PrintProductsPhotoMagnetSizeFavorite2", ""); }
            set { Cfg.SetString(btcThermalSettingsValuesKey, "PrintProductsPhotoMagnetSizeFavorite2", value); }
        }

        /// <summary>
        /// Sequence of choices for the photo magnet sizes (ThermalSettingsPrivate\BTCPrintProductsPhotoMagnetSizeDefaultList\&lt;size&gt; SortOrder)
        /// </summary>
        public string[] ThermalPrintProductsPhotoMagnetSizeDefaultList
        {
            get
            {
                String pathSize = thermalPrivatePath + @"BTCPrintProductsPhotoMagnetSizeDefaultList\";
                String[] mediaList = Cfg.GetSubKeyNames(pathSize);
                String[] sizeList = new String[mediaList.Length];
                for (int i = 0; i < mediaList.Length; i++)
                {
                    sizeList[Cfg.GetInt(pathSize + mediaList[i], nameSortOrderString, 1) - 1] = mediaList[i];
                }
                return sizeList;
            }
        }

        /// <summary>
        /// The behind-the-counter panoramic print size preselected on the initial screen ("None": none), and the sizes shown
        /// on the initial customizer page (184 FormSetupBtcThermalPrintProductsController)
        /// </summary>
        public string ThermalPanoramicPrintProductsSizeDefault
        {
            get { return Cfg.GetString(btcThermalSettingsValuesKey, "PanoramicPrintProductsSizeDefault", "None"); }
            set { Cfg.SetString(btcThermalSettingsValuesKey, "PanoramicPrintProductsSizeDefault", value); }
        }

        public string ThermalPanoramicPrintProductsSizeFavorite1
        {
            get { return Cfg.GetString(btcThermalSettingsValuesKey, "PanoramicPrintProductsSizeFavorite1", ""); }
            set { Cfg.SetString(btcThermalSettingsValuesKey, "PanoramicPrintProductsSizeFavorite1", value); }
        }

        public string ThermalPanoramicPrintProductsSizeFavorite2
        {
            get { return Cfg.GetString(btcThermalSettingsValuesKey, "PanoramicPrintProductsSizeFavorite2", ""); }
            set { Cfg.SetString(btcThermalSettingsValuesKey, "PanoramicPrintProductsSizeFavorite2", value); }
        }

        /// <summary>
        /// Sequence of choices for the panoramic print sizes (ThermalSettingsPrivate\BTCPanoramicPrintProductsSizeDefaultList\&lt;size&gt; SortOrder)
        /// </summary>
        public string[] ThermalPanoramicPrintProductsSizeDefaultList
        {
            get
            {
                String pathSize = thermalPrivatePath + @"BTCPanoramicPrintProductsSizeDefaultList\";
                String[] mediaList = Cfg.GetSubKeyNames(pathSize);
                String[] sizeList = new String[mediaList.Length];
                for (int i = 0; i < mediaList.Length; i++)
                {
                    sizeList[Cfg.GetInt(pathSize + mediaList[i], nameSortOrderString, 1) - 1] = mediaList[i];
                }
                return sizeList;
            }
        }

        /// <summary>
        /// Insert Products PhotoID Head Size
        /// Peacent for PhoteID Products to be preselected
        /// </summary>
        public string ThermalPrintProductsPhotoIDHeadSize
        {
            get
            {
                return Cfg.GetString(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDHeadSizeString, defPrintProductsPhotoIDHeadSize);
            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDHeadSizeString, value);
            }
        }

        /// <summary>
        /// Insert Products PhotoID Crown Size
        /// Peacent for PhoteID Products to be preselected
        /// </summary>
        public string ThermalPrintProductsPhotoIDCrownSize
        {
            get
            {
                return Cfg.GetString(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDCrownSizeString, defPrintProductsPhotoIDCrownSize);
            }
            set
            {
                Cfg.SetString(btcThermalSettingsValuesKey, valueNames.printProductsPhotoIDCrownSizeString, value);
            }
        }

        /// <summary>
        /// Flag to indicate whether or not to use the APEX Lab Manager.
        /// </summary>
        public bool LabManagerEnabled
        {
            get
            {
                return Cfg.GetBool(btcLabsSettingsValuesKey, LabManagerEnabledString, defLabManagerEnabled);
            }
            set
            {
                Cfg.SetBool(btcLabsSettingsValuesKey, LabManagerEnabledString, value);
            }
        }


        /// <summary>
        /// Accessor to get the minimum number of hours allowed in all Settings Manager Apps.
        /// </summary>
        public int MinNumberLabOptionReleaseHours
        {
            get
            {
                return Cfg.GetInt("BtcSettings\\LabOptionReleaseHours", BtcSettings.nameMinNumberString, BtcSettings.defMinNumberLabOptionReleaseHours);
            }
        }


        /// <summary>
        /// Accessor to get the maximum number of hours allowed in all Settings Manager Apps.
        /// </summary>
        public int MaxNumberLabOptionReleaseHours
        {
            get
            {
                return Cfg.GetInt("BtcSettings\\LabOptionReleaseHours", nameMaxNumberString, BtcSettings.defMaxNumberLabOptionReleaseHours);
            }
        }
        /// <summary>
        /// Accessor to get the minimum number of minutes allowed in all Settings Manager Apps.
        /// </summary>
        public int MinNumberLabOptionReleaseMinutes
        {
            get
            {
                return Cfg.GetInt("BtcSettings\\LabOptionReleaseMinutes", nameMinNumberString, BtcSettings.defMinNumberLabOptionReleaseMinutes);
            }
        }

        /// <summary>
        /// Accessor to get the maximum number of minutes allowed in all Settings Manager Apps.
        /// </summary>
        public int MaxNumberLabOptionReleaseMinutes
        {
            get
            {
                return Cfg.GetInt("BtcSettings\\LabOptionReleaseMinutes", nameMaxNumberString, BtcSettings.defMaxNumberLabOptionReleaseMinutes);
            }
        }

        /// <summary>
        /// Property to access the maximum wide format print limit from the config tool.
        /// </summary>
        public int WideFormatPrintLimitMaximum
        {
            get
            {
                BasicSettings bs = new BasicSettings();
                int defPrintLimit = bs.PrintLimit;
                int defMaxPrints = Cfg.GetInt(btcWideFormatSettingsKey, maxWideFormatPrintsString, defWideFormatMaxPrints);
                if (defMaxPrints < defPrintLimit)
                {
                    return defMaxPrints;
                }
                else
                {
                    return defPrintLimit;
                }           
            }
        }

        /// <summary>
        /// Gets the Media Catalog string tag for the specified level of service.
        /// Settings refer to the string in media catalog for the string to get the PopupMenu tag
        /// This creates the tag from the service level.
        /// </summary>
        /// <param name="serviceLevel">the 1-based service level value</param>
        /// <returns>the media catalog string tag, or "unknown" if unable to get tag from test string entered into the ConfigTool.</returns>
        public string BTCServiceLevelStringTag(string mediaType, int serviceLevel)
        {
            string serviceLevelStringTag = Velneto.RetailPlatform.Config.Cfg.GetString(Velneto.RetailPlatform.Config.ConfigUtil.MakePath(btcSettingsKey, Key_ServiceLevelTags), serviceLevel.ToString(), "unknown");
            if (mediaType != null)
            {
                mediaType = mediaType.ToLower();
                if (mediaType.Equals("lab"))
                {
                    switch (serviceLevel)
                    {
                        case 4:
                        {
                            if (Velneto.PM.AppObjects.LabSettings.Instance.LabOptionTypeOfService == "Pick Up Later")
                            {
                                serviceLevelStringTag = Velneto.RetailPlatform.Config.Cfg.GetString(Velneto.RetailPlatform.Config.ConfigUtil.MakePath(btcSettingsKey, Key_ServiceLevelTags), "6", "unknown");
                            }
                            else
                            {
                                serviceLevelStringTag = Velneto.RetailPlatform.Config.Cfg.GetString(Velneto.RetailPlatform.Config.ConfigUtil.MakePath(btcSettingsKey, Key_ServiceLevelTags), "5", "unknown");
                            }
                            break;
                        }
                    }
                }
            }
            return serviceLevelStringTag;
        }

        /// <summary>
        /// Gets the Media Catalog localized string for the specified level of service using the
        /// current system default language.
        /// </summary>
        /// <param name="serviceLevel">the 1-based service level value</param>
        /// <returns>the localized media catalog string, or null if can not get string from Media Catalog.</returns>
        public string BTCServiceLevelLocalizedString(string mediaType, int serviceLevel)
        {
            string serviceLevelStringTag = BTCServiceLevelStringTag(mediaType, serviceLevel);
            string serviceLevelString = null;

            if (serviceLevelStringTag != null)
            {
                serviceLevelString = MediaSupport.Instance.GetTextString(serviceLevelStringTag);
            }
            return serviceLevelString;
        }

        /// <summary>
        /// Gets the Media Catalog localized string for the specified level of service using the
        /// specified language.
        /// </summary>
        /// <param name="serviceLevel">the 1-based service level value</param>
        /// <param name="language">the language to use.  If null, the system default language will be used.</param>
        /// <returns>the localized media catalog string, or null if can not get string from Media Catalog.</returns>
        public string BTCServiceLevelLocalizedString(string mediaType, int serviceLevel, string language)
        {
            string serviceLevelStringTag = BTCServiceLevelStringTag(mediaType, serviceLevel);
            string serviceLevelString = null;

            if (serviceLevelStringTag != null)
            {
                serviceLevelString = MediaSupport.Instance.GetTextString(serviceLevelStringTag, language);
            }
            return serviceLevelString;
        }
		#endregion
	}
}
