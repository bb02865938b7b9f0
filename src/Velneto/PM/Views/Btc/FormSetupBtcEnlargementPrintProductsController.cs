/*
 * Configures the shared print products setup screen for BTC enlargement prints. The constructor
 * fixes the media type and the category lists, and loadData turns off option groups that do not
 * apply. The two filter properties read their filter strings from the BTCThermal private product
 * settings.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.Btc
{
    public class FormSetupBtcEnlargementPrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
    {
        private LoggingHelper _logger;

        public FormSetupBtcEnlargementPrintProductsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupBtcEnlargementPrintProductsController");

            _btcProducts = true;
            _mediaType = eMediaType.PhotoPrintEnlargements;
            _specialCategories = new string[] { "ProdCat_EnlargementCalendar_SpecialtyProducts", 
                                                "ProdCat_EnlargementCollages_SpecialtyProducts", 
                                                "ProdCat_EnlargementAutoCollages_SpecialtyProducts" };
            // Enum.GetName yields the member name Category_SquarePrints, so the list holds that
            // text rather than a number.
            _standardCategories = new string[] { System.Enum.GetName(typeof(eCategory), eCategory.Category_SquarePrints) };

            squarePrintProductsShowSettings = false;
        }

        protected override void loadData()
        {
            base.loadData();
            // These run after base.loadData, so they override whatever the base set for these
            // flags.
            printProductsShowStdDefaultSize = false;
            squarePrintProductsShowDefaultSize = false;
            printProductsShowToggleBatchEnlargement = false;
            printProductsShowBatchEnlargement = false;
            printProductsShowFavoriteOther = false;
            printProductsShowStandardCheckDialog = false;
            squarePrintProductsShowCheckDialog = false;
            printProductsShowPhotoIDCheckDialog = false;

        }

        /// <summary>
        /// Favorites are never offered on this screen.
        /// </summary>
        public override bool getPrintProductsShowFavorites()
        {
            return false;
        }

        protected override string FilterOutCategories
        {
            get
            {
                // Path.Combine builds the config section name from the two parts using the
                // platform path separator.
                return(RetailPlatform.Config.Cfg.GetString(
                           System.IO.Path.Combine("ProductSettingsPrivate","BTCThermal"), 
                           "FilterCategories-Pair1",""));
            }
        }

        protected override string FilterOutUserModes
        {
            get
            {
                return(RetailPlatform.Config.Cfg.GetString(
                           System.IO.Path.Combine("ProductSettingsPrivate","BTCThermal"), 
                           "FilterUserModes-Pair1",""));
            }
        }

    }
}
