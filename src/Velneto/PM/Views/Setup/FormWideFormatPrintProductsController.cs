/*
 * Sets up print products for the poster media type by changing the shared print-products setup
 * controller. The constructor fixes the media type and the special and standard category lists,
 * and it turns off the panoramic settings page. The load and save overrides call the base first
 * and then disable options that posters do not show. They also keep the panoramic default and
 * favorite sizes in sync with ThermalSettings. Category and user-mode filters come from the
 * WideFormat configuration section.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DataHelper;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Setup
{
    public class FormWideFormatPrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
    {
        #region members
        private LoggingHelper _logger;
        #endregion

        #region constructor
        public FormWideFormatPrintProductsController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper(nameof(FormWideFormatPrintProductsController));

            _mediaType = eMediaType.ePoster;
            // Category keys the base class treats as special; _standardCategories below holds the
            // single standard one.
            _specialCategories = new[] { "ProdCat_PosterCalendar_SpecialtyProducts", "ProdCat_AFLNETContentProducts",
                                         "ProdCat_PosterCollages_SpecialtyProducts", "ProdCat_PosterAutoCollages_SpecialtyProducts",
                                         "ProdCat_HeightChartSpecialtyProducts", "ProdCat_DoorSignSpecialtyProducts",
                                         "ProdCat_EducationalChartSpecialtyProducts", "ProdCat_PosterBorder_SpecialtyProducts" };
            _standardCategories = new[] { "ProdCat_PosterStandardPrintProducts" };
            PanoramicPrintProductsShowSettings = false; // not needed for posters
        }
        #endregion

        #region overrides
        protected override void loadData()
        {
            base.loadData();
            // These flags are set after base.loadData, so they replace whatever values the base
            // loaded.
            printProductsShowStdDefaultSize = false; // not supported by posters
            printProductsShowToggleBatchEnlargement = false;
            printProductsShowFavoriteOther = false;
            printProductsShowBatchEnlargement = false;
            printProductsShowStandardCheckDialog = false;
            printProductsShowPhotoIDCheckDialog = false;
            PanoramicPrintProductsShowCheckDialog = true;
        }

        protected override bool loadCategoryStandard()
        {
            bool ret = base.loadCategoryStandard(); // call base call first

            if (ret)
            {
                //filter the list to include only the standard products
                PanoramicPrintProductsSizeDefaultList.Add("None"); //add none

                for (int i=0; i < AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeDefaultList.Length; i++)
                {
                    if (printProductsStandardProductList.Contains(AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeDefaultList[i]))
                        PanoramicPrintProductsSizeDefaultList.Add(AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeDefaultList[i]);
                }

                // Favorites are read from the Favorite1Setup and Favorite2Setup properties, but
                // saveData writes them to Favorite1 and Favorite2.
                PanoramicPrintProductsSizeDefault = AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeDefault;
                PanoramicPrintProductsSizeFavorite1 = AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1Setup;
                PanoramicPrintProductsSizeFavorite2 = AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2Setup;
            }
            return ret;
        }

        /// <summary>
        /// The section path is built with Path.Combine, so it uses the platform separator. The
        /// value is "" when the key is missing.
        /// </summary>
        protected override string FilterOutCategories => Cfg.GetString(System.IO.Path.Combine("ProductSettingsPrivate", "WideFormat"), "FilterCategories-Pair1", "");

        protected override string FilterOutUserModes => Cfg.GetString(System.IO.Path.Combine("ProductSettingsPrivate", "WideFormat"), "FilterUserModes-Pair1", "");

        public override bool getPrintProductsShowFavorites()
        {
            return false; // favorites not supported by posters
        }
        protected override bool saveData()
        {
            // Values are written back only after the base save succeeds, and only when the
            // standard category was shown.
            bool ret = base.saveData();

            if( ret && isShownCategoryStandard)
            {
                AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeDefault = PanoramicPrintProductsSizeDefault;
                // Favorite sizes are saved only while the favorite option is shown; otherwise the
                // stored favorites are left unchanged.
                if(PanoramicPrintProductsShowFavorite)
                {
                    AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1 = PanoramicPrintProductsSizeFavorite1;
                    AppObjects.ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2 = PanoramicPrintProductsSizeFavorite2;
                }
            }
            return ret;
        }


        #endregion
    }
}
