using System;
using System.Collections;
using System.Text;
using System.IO;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;

using Velneto.PM.AppObjects;
using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;
using Velneto.PM.ServicePrints;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Thermal
{
    public class FormSetupThermalPrintProductsController : FormSetupPrintProductsController,
        FormSetupPrintProducts.IController
    {
        private LoggingHelper _logger = new LoggingHelper("FormSetupThermalPrintProductsController");

        public FormSetupThermalPrintProductsController(Navigator navigator)
            : base(navigator)
        {
            _btcProducts = false;

            _mediaType = eMediaType.NotMedia;
            _apsCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_APSFilmProducts) };
            _miniCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_MiniPrintProducts) };
            _multiUpCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_MultiUpPrintProducts) };
            _packageCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_PackagePrintProducts) };
            _photoIdCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_PhotoIDPrintProducts) };
            _specialCategories = new string[] { "ProdCat_BannerProducts", 
                "ProdCat_HeightChartSpecialtyProducts", "ProdCat_SpecialtyProducts" };
            _standardCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_StandardPrintProducts)};
            _photoMagnetCategories = new string[] { Enum.GetName(typeof(eCategory), eCategory.ProdCat_ThermalPhotoMagnets) };

            // Square prints and Panos are stored in standard print
            squarePrintProductsShowSettings = true;
            PanoramicPrintProductsShowSettings = false;
        }

        protected override bool loadCategoryStandard()
        {
            bool b_retVal = base.loadCategoryStandard();
            if (b_retVal)
            {
                // Load the info that makes up the Standard Print products page on the Setup Print Products screen
                this.printProductsStandardBatchEnlargementEnabled = ThermalSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;
                this.printProductsStandardBatchEnlargement = ThermalSettings.Instance.PrintProductsStandardBatchEnlargement;

                // Load the standard size default list
                for (int i = 0; i < ThermalSettings.Instance.PrintProductsStandardSizeDefaultList.Length; i++)
                {
                    // Only include products that are currently in the product availability list
                    if (printProductsStandardProductList.Contains(ThermalSettings.Instance.PrintProductsStandardSizeDefaultList[i]))
                    {
                        this.printProductsStandardSizeDefaultList.Add(ThermalSettings.Instance.PrintProductsStandardSizeDefaultList[i]);
                    }
                }
                // Now loading the square sizes
                // Add none option to square sizes in case user wants to choose None as the default size
                squarePrintProductsSizeDefaultList.Add("None");
                for (int i = 0; i < ThermalSettings.Instance.SquarePrintProductsSizeDefaultList.Length; i++)
                {
                    // Only include products that are currently in the product availability list
                    if (printProductsStandardProductList.Contains(ThermalSettings.Instance.SquarePrintProductsSizeDefaultList[i]))
                    {
                        squarePrintProductsSizeDefaultList.Add(ThermalSettings.Instance.SquarePrintProductsSizeDefaultList[i]);
                    }
                }
                // Add none option to panos in case user wants to choose None as the default size
                PanoramicPrintProductsSizeDefaultList.Add("None");
                for (int i = 0; i < ThermalSettings.Instance.PanoramicPrintProductsSizeDefaultList.Length; i++)
                {
                    // Only include products that are currently in the product availability list
                    if (printProductsStandardProductList.Contains(ThermalSettings.Instance.PanoramicPrintProductsSizeDefaultList[i]))
                    {
                        PanoramicPrintProductsSizeDefaultList.Add(ThermalSettings.Instance.PanoramicPrintProductsSizeDefaultList[i]);
                    }
                }

                // Load the standard size defaults
                this.printProductsStandardSizeDefault = ThermalSettings.Instance.PrintProductsStandardSizeDefault;
                this.printProductsStandardSizeFavorite1 = ThermalSettings.Instance.PrintProductsStandardSizeFavorite1Setup;
                this.printProductsStandardSizeFavorite2 = ThermalSettings.Instance.PrintProductsStandardSizeFavorite2Setup;

                // Load the square size defaults
                this.squarePrintProductsSizeDefault = ThermalSettings.Instance.SquarePrintProductsSizeDefault;
                this.squarePrintProductsSizeFavorite1 = ThermalSettings.Instance.SquarePrintProductsSizeFavorite1Setup;
                this.squarePrintProductsSizeFavorite2 = ThermalSettings.Instance.SquarePrintProductsSizeFavorite2Setup;

                // Load the Panorama size defaults
                this.PanoramicPrintProductsSizeDefault = ThermalSettings.Instance.PanoramicPrintProductsSizeDefault;
                this.PanoramicPrintProductsSizeFavorite1 = ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1Setup;
                this.PanoramicPrintProductsSizeFavorite2 = ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2Setup;
            }

            return b_retVal;
        }

        protected override bool loadCategoryPhotoID()
        {
            bool b_retVal = base.loadCategoryPhotoID();
            if (b_retVal)
            {
                // Load the data for the Photo ID product page
                printProductsPhotoIDPassportGuideEnabled = ThermalSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
                // Load the passport guide head size list
                for (int i = 0; i < ThermalSettings.Instance.PrintProductsPhotoIDHeadSizeList.Length; i++)
                {
                    this.printProductsPhotoIDHeadSizeList.Add(ThermalSettings.Instance.PrintProductsPhotoIDHeadSizeList[i]);
                }
                printProductsPhotoIDHeadSize = ThermalSettings.Instance.PrintProductsPhotoIDHeadSize;
                printProductsPhotoIDSizeDefault = ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault;

                // manual adjust
                biometricIDManualAdjustEnabled = ManualBiometricIDHelper.Instance.ManualAdjustEnabled;

                this.biometricServiceLevelDefaultList = ManualBiometricIDHelper.Instance.BiometricServiceLevels;
                this.biometricServiceLevelDefault = ManualBiometricIDHelper.Instance.DefaultServiceLevel; 
            }
            return b_retVal;
        }

        protected override bool loadCategoryPhotoMagnet()
        {
            bool b_retVal = base.loadCategoryPhotoMagnet();
            if( b_retVal )
            {
                // Load the data for the Photo Mgnets product page
                printProductsPhotoMagnetSizeDefaultList = new ArrayList();
                for (int i = 0; i < ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefaultList.Length; i++)
                {
                    // Only include products that are currently in the product availability list
                    if (printProductsPhotoMagnetProductList.Contains(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefaultList[i]))
                    {
                        printProductsPhotoMagnetSizeDefaultList.Add( ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefaultList[i] );
                    }
                }

                printProductsPhotoMagnetSizeDefault = ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefault;
                printProductsPhotoMagnetSizeFavorite1 = ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite1;
                printProductsPhotoMagnetSizeFavorite2 = ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite2;
            }

            return b_retVal;
        }

        protected override void loadData()
        {
            base.loadData();

            // Turn off the "favorite" and "batch" buttons
            // in Standard print products.  They're 'on' by default.
            this.printProductsShowFavoriteOther = false;
            this.printProductsShowBatchEnlargement = false;

            // Turn on the 'check' alert dialogs
            this.printProductsShowStandardCheckDialog = true;
            this.squarePrintProductsShowCheckDialog = true;
            this.PanoramicPrintProductsShowCheckDialog = true;
            this.printProductsShowPhotoIDCheckDialog = true;
            this.printProductsShowPhotoMagnetCheckDialog = true;
        }

        protected override bool saveData()
        {
            bool b_retVal = base.saveData();
            if (b_retVal)
            {
                // Save the settings for the Standard Print Products category page if visible
                if (isShownCategoryStandard)
                {
                    ThermalSettings.Instance.PrintProductsStandardBatchEnlargementEnabled = printProductsStandardBatchEnlargementEnabled;
                    ThermalSettings.Instance.PrintProductsStandardBatchEnlargement = printProductsStandardBatchEnlargement;
                    ThermalSettings.Instance.PrintProductsStandardSizeDefault = printProductsStandardSizeDefault;
                    ThermalSettings.Instance.SquarePrintProductsSizeDefault = squarePrintProductsSizeDefault;
                    ThermalSettings.Instance.PanoramicPrintProductsSizeDefault = PanoramicPrintProductsSizeDefault;

                    // SP1 should be updated in several places since the printsize can be changed
                    // in the UIP, in Printsetup, in providers, or by modifying the ini (which is
                    // the same as calling SaveSettings here
                    UpdateSP1PrintSize(printProductsStandardSizeDefault);
                }

                // Save the settings for the Photo ID Print Products category page if visible
                if (isShownCategoryPhotoID)
                {
                    ThermalSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled = printProductsPhotoIDPassportGuideEnabled;
                    ThermalSettings.Instance.PrintProductsPhotoIDHeadSize = printProductsPhotoIDHeadSize;
                    ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault = printProductsPhotoIDSizeDefault;

                    // manual adjust
                    ManualBiometricIDHelper.Instance.ManualAdjustEnabled = biometricIDManualAdjustEnabled;

                    ManualBiometricIDHelper.Instance.DefaultServiceLevel = biometricServiceLevelDefault;
                }

                // Save the settings for the Favorite sizes on the Standard Print Products category page
                if (printProductsShowFavorite)
                {
                    ThermalSettings.Instance.PrintProductsStandardSizeFavorite1 = printProductsStandardSizeFavorite1;
                    ThermalSettings.Instance.PrintProductsStandardSizeFavorite2 = printProductsStandardSizeFavorite2;
                }

                // Save the settings for the Favorite sizes on the Standard Print Products - Square category page
                if (squarePrintProductsShowFavorite)
                {
                    ThermalSettings.Instance.SquarePrintProductsSizeFavorite1 = squarePrintProductsSizeFavorite1;
                    ThermalSettings.Instance.SquarePrintProductsSizeFavorite2 = squarePrintProductsSizeFavorite2;
                }

                // Save the settings for the Favorite sizes on the Standard Print Products - Panoramic category page
                if (PanoramicPrintProductsShowFavorite)
                {
                    ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1 = PanoramicPrintProductsSizeFavorite1;
                    ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2 = PanoramicPrintProductsSizeFavorite2;
                }
                // Save the settings for the Photo Magnet Print Product category page if visible
                if (isShownCategoryPhotoMagnet)
                {
                    if (printProductsPhotoMagnetShowDefaultSize)
                    {
                        ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefault = printProductsPhotoMagnetSizeDefault;
                    }
                    if (printProductsPhotoMagnetShowFavorite)
                    {
                        ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite1 = printProductsPhotoMagnetSizeFavorite1;
                        ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite2 = printProductsPhotoMagnetSizeFavorite2;
                    }
                }
            }

            return b_retVal;
        }

        protected override String FilterOutCategories
        {
            get
            {
                return Cfg.GetString(Path.Combine("ProductSettingsPrivate", "Thermal"), "FilterCategories-Pair1", "");
            }
        }

        protected override String FilterOutUserModes
        {
            get
            {
                return Cfg.GetString(Path.Combine("ProductSettingsPrivate", "Thermal"), "FilterUserModes-Pair1", "");
            }
        }

        protected void UpdateSP1PrintSize(String printSize)
        {
            ServicePrintCollection servicePrints = new ServicePrintCollection();
            servicePrints.Initialize();
            ServicePrint sp = (ServicePrint)servicePrints[ServicePrintID.One];
            if (sp.ProductId != printSize)
            {
                sp.ProductId = printSize;
                // add the changed item back in the case that the service print did not already exists
                servicePrints[ServicePrintID.One] = sp;

                // let's write back to the service print settings ini
                sp.SaveSettings();
            }
        }
    }
}
