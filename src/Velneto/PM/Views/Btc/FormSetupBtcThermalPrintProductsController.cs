/*
 * Specializes the shared print-products setup controller for thermal output. The constructor fixes
 * the media type and category names. Each loadCategory override first lets the base load its data
 * and, only if that succeeded, adds thermal defaults and favorites read from BtcSettings.Instance;
 * saveData writes them back after a successful base save. loadData runs after the base and
 * overrides which controls are visible, and those same visibility flags later decide which values
 * saveData persists. The two filter properties read their strings from the BTCThermal private
 * product settings.
 */
using System;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Btc
{
	public class FormSetupBtcThermalPrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
	{
        private LoggingHelper _logger;

		public FormSetupBtcThermalPrintProductsController(Navigator navigator)
			: base(navigator)
		{
            _logger = new LoggingHelper("FormSetupBtcThermalPrintProductsController");

			_btcProducts = true;

			_mediaType = eMediaType.thermal;
			// Each category list holds the eCategory member name as text, so eCategory.APS gives
			// "APS"; the special list instead uses three literal keys rather than enum names.
			_apsCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.APS)};
			_miniCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.Mini)};
			_multiUpCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.MultiUp)};
			_packageCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.Package)};
			_photoIdCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.PhotoID)};
			_specialCategories = new string[] {"ProdCat_BannerProducts", "ProdCat_HeightChartSpecialtyProducts", "ProdCat_SpecialtyProducts"};
			_standardCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.Standard)};
			_photoMagnetCategories = new string[] {System.Enum.GetName(typeof(eCategory), eCategory.PhotoMagnet)};

			squarePrintProductsShowSettings = true;
			PanoramicPrintProductsShowSettings = false;		
		}

		protected override bool loadCategoryStandard()
		{
			// Extra standard-category setup is skipped entirely when the base load fails, and that
			// false result is returned unchanged.
			bool success = base.loadCategoryStandard();

			if (success)
			{
				printProductsStandardBatchEnlargementEnabled = BtcSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;

				// A fresh list is built holding only "None"; no configured sizes are added to it
				// here, unlike the square and panoramic lists below.
				printProductsStandardSizeDefaultList = new System.Collections.ArrayList();
				printProductsStandardSizeDefaultList.Add("None");

				// Appends to the existing square list rather than replacing it, then adds only the
				// configured sizes that printProductsStandardProductList contains; for example,
				// configured {A, B, C} with only A and C offered yields None, A, C, in configured
				// order.
				squarePrintProductsSizeDefaultList.Add("None");
				for (int i = 0; i < BtcSettings.Instance.ThermalSquarePrintProductsSizeDefaultList.Length; ++i)
				{
					if (printProductsStandardProductList.Contains(BtcSettings.Instance.ThermalSquarePrintProductsSizeDefaultList[i]))
					{
						squarePrintProductsSizeDefaultList.Add(BtcSettings.Instance.ThermalSquarePrintProductsSizeDefaultList[i]);
					}
				}

				// Panoramic defaults follow the same append-and-filter pattern against the
				// standard product list.
				PanoramicPrintProductsSizeDefaultList.Add("None");
				for (int i = 0; i < BtcSettings.Instance.ThermalPanoramicPrintProductsSizeDefaultList.Length; ++i)
				{
					if (printProductsStandardProductList.Contains(BtcSettings.Instance.ThermalPanoramicPrintProductsSizeDefaultList[i]))
					{
						PanoramicPrintProductsSizeDefaultList.Add(BtcSettings.Instance.ThermalPanoramicPrintProductsSizeDefaultList[i]);
					}
				}

				printProductsStandardSizeFavorite1 = BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1;
				printProductsStandardSizeFavorite2 = BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2;

				squarePrintProductsSizeDefault = BtcSettings.Instance.ThermalSquarePrintProductsSizeDefault;
				squarePrintProductsSizeFavorite1 = BtcSettings.Instance.ThermalSquarePrintProductsSizeFavorite1;
				squarePrintProductsSizeFavorite2 = BtcSettings.Instance.ThermalSquarePrintProductsSizeFavorite2;

				PanoramicPrintProductsSizeDefault = BtcSettings.Instance.ThermalPanoramicPrintProductsSizeDefault;
				PanoramicPrintProductsSizeFavorite1 = BtcSettings.Instance.ThermalPanoramicPrintProductsSizeFavorite1;
				PanoramicPrintProductsSizeFavorite2 = BtcSettings.Instance.ThermalPanoramicPrintProductsSizeFavorite2;
			}

			return success;
		}

		protected override bool loadCategoryPhotoID()
		{
			bool success = base.loadCategoryPhotoID();

			if (success)
			{
				printProductsPhotoIDPassportGuideEnabled = BtcSettings.Instance.ThermalPrintProductsPhotoIDPassportGuideEnabled;

				// Head sizes are copied from settings one by one without checking them against any
				// product list, and are appended to whatever list is already there.
				for (int i = 0; i < BtcSettings.Instance.ThermalPrintProductsPhotoIDHeadSizeList.Length; ++i)
				{
					printProductsPhotoIDHeadSizeList.Add(BtcSettings.Instance.ThermalPrintProductsPhotoIDHeadSizeList[i]);
				}
				printProductsPhotoIDHeadSize = BtcSettings.Instance.ThermalPrintProductsPhotoIDHeadSize;

                printProductsPhotoIDSizeDefault = BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault;

                // Biometric options come from ManualBiometricIDHelper rather than BtcSettings, and
                // saveData writes two of them back to the same helper.
                biometricIDManualAdjustEnabled = ManualBiometricIDHelper.Instance.ManualAdjustEnabled;
                biometricServiceLevelDefaultList = ManualBiometricIDHelper.Instance.BiometricServiceLevels;
                biometricServiceLevelDefault = ManualBiometricIDHelper.Instance.DefaultServiceLevel;
			}

			return success;
		}

		protected override bool loadCategoryPhotoMagnet()
		{
			bool success = base.loadCategoryPhotoMagnet();

			if (success)
			{
				// Unlike the standard lists, the magnet default list is rebuilt from scratch and
				// gets no "None" entry, so every option is a configured size that
				// printProductsPhotoMagnetProductList contains.
				printProductsPhotoMagnetSizeDefaultList = new System.Collections.ArrayList();
				for (int i = 0; i < BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeDefaultList.Length; ++i)
				{
					if (printProductsPhotoMagnetProductList.Contains(BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeDefaultList[i]))
					{
						printProductsPhotoMagnetSizeDefaultList.Add(BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeDefaultList[i]);
					}
				}

				printProductsPhotoMagnetSizeDefault = BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeDefault;
				printProductsPhotoMagnetSizeFavorite1 = BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeFavorite1;   
				printProductsPhotoMagnetSizeFavorite2 = BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeFavorite2;   
			}

			return success;
		}
		
		protected override void loadData()
		{
			base.loadData();

			// The standard default-size control is shown only when the SetupBTC application is not
			// enabled, while square and panoramic default sizes are always shown; these
			// assignments override whatever base.loadData set.
			bool isProductAppActive = EnablerManager.IsApplicationEnabled(@"SetupBTC");

			printProductsShowStdDefaultSize			= !isProductAppActive;
			squarePrintProductsShowDefaultSize		= true;
			PanoramicPrintProductsShowDefaultSize	= true;

			printProductsShowToggleBatchEnlargement = true;
			printProductsShowBatchEnlargement = false;

			printProductsShowFavoriteOther = false;

			printProductsShowStandardCheckDialog = true;
			squarePrintProductsShowCheckDialog = true;
			PanoramicPrintProductsShowCheckDialog = true;
			printProductsShowPhotoIDCheckDialog = true;
			printProductsShowPhotoMagnetCheckDialog = true;
			
			PanoramicPrintProductsShowCheckDialog = true;
			PanoramicPrintProductsShowDefaultSize = true;
		}
		
		protected override bool saveData()
		{
			// Nothing below runs unless the base save succeeded, and the base result is returned
			// as is, so a base failure leaves all thermal settings unwritten.
			bool success = base.saveData();

			if (success)
			{
				// Each block is gated on the flag that controls whether its category or control
				// was shown, so values for hidden controls never overwrite stored settings.
				if (isShownCategoryStandard)
				{
					BtcSettings.Instance.PrintProductsStandardBatchEnlargementEnabled = printProductsStandardBatchEnlargementEnabled;
				}
				if (isShownCategoryPhotoID)
				{
					BtcSettings.Instance.ThermalPrintProductsPhotoIDPassportGuideEnabled = printProductsPhotoIDPassportGuideEnabled;
					BtcSettings.Instance.ThermalPrintProductsPhotoIDHeadSize = printProductsPhotoIDHeadSize;

                    BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault = printProductsPhotoIDSizeDefault;

                    ManualBiometricIDHelper.Instance.ManualAdjustEnabled = biometricIDManualAdjustEnabled;
                    ManualBiometricIDHelper.Instance.DefaultServiceLevel = biometricServiceLevelDefault;
				}

				// Only the two standard favorites are written in this method; the standard default
				// size has no write-back here.
				if (printProductsShowFavorite)
				{
					BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1 = printProductsStandardSizeFavorite1;
					BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2 = printProductsStandardSizeFavorite2;
				}
				if (squarePrintProductsShowFavorite)
				{
					BtcSettings.Instance.ThermalSquarePrintProductsSizeFavorite1 = squarePrintProductsSizeFavorite1;
					BtcSettings.Instance.ThermalSquarePrintProductsSizeFavorite2 = squarePrintProductsSizeFavorite2;
				}
				if (squarePrintProductsShowDefaultSize)
				{
					BtcSettings.Instance.ThermalSquarePrintProductsSizeDefault = squarePrintProductsSizeDefault;
				}
				if (PanoramicPrintProductsShowFavorite)
				{
					BtcSettings.Instance.ThermalPanoramicPrintProductsSizeFavorite1 = PanoramicPrintProductsSizeFavorite1;
					BtcSettings.Instance.ThermalPanoramicPrintProductsSizeFavorite2 = PanoramicPrintProductsSizeFavorite2;
				}
				if (PanoramicPrintProductsShowDefaultSize)
				{
					BtcSettings.Instance.ThermalPanoramicPrintProductsSizeDefault = PanoramicPrintProductsSizeDefault;
				}

				if (isShownCategoryPhotoMagnet)
				{
					if (printProductsPhotoMagnetShowDefaultSize)
					{
						BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeDefault = printProductsPhotoMagnetSizeDefault;
					}
					if (printProductsPhotoMagnetShowFavorite)
					{
						BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeFavorite1 = printProductsPhotoMagnetSizeFavorite1;
						BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeFavorite2 = printProductsPhotoMagnetSizeFavorite2;
					}
				}
			}

			return success;
		}

        protected override string FilterOutCategories
        {
            get
            {
                // Path.Combine builds the section name with the platform path separator. Both
                // filter properties read a key with the -Pair1 suffix from that same BTCThermal
                // section and pass an empty default.
                return Cfg.GetString(Path.Combine("ProductSettingsPrivate", "BTCThermal"), "FilterCategories-Pair1", "");
            }
        }

        protected override string FilterOutUserModes
        {
            get
            {
                return Cfg.GetString(Path.Combine("ProductSettingsPrivate", "BTCThermal"), "FilterUserModes-Pair1", "");
            }
        }
    }
}
