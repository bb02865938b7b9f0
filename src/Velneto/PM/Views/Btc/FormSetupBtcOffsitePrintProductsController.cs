/*
 * Configures the shared print products setup screen for offsite photobook products. The
 * constructor sets photobook pages as both the media and the duplex media type and picks the
 * duplex categories from the enabled applications. loadData hides option groups, and the filters
 * come from the Offsite private product settings.
 */
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.Btc
{
    public class FormSetupBtcOffsitePrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
    {
        private LoggingHelper _logger;

        public FormSetupBtcOffsitePrintProductsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupBtcOffsitePrintProductsController");

            // Unlike the enlargement controller, this one is not marked as BTC products.
            this._btcProducts = false;
            this._mediaType = eMediaType.PhotobookPage;
            this._duplexMediaType = eMediaType.PhotobookPage;

            // The duplex list depends only on which applications are enabled: it holds one
            // category per enabled application, and it is an empty array, not null, when neither
            // is enabled.
            ArrayList catList = new ArrayList();
            //Because Offsite and Ruck Zuck are mutually exclusive we do not need to check the service levels for the 
            // specific data schemas. The enabler will not be able to be turned on for both at the same time.
            if (EnablerManager.IsApplicationEnabled("OffsiteSetup"))
            {
                catList.Add("ProdCat_PhotobookDuplexOffsite_SpecialityProducts");
            }
            if (EnablerManager.IsApplicationEnabled("APEXRuckZuckSetup"))
            {
                catList.Add("ProdCat_PhotobookDuplexRuckzuck_SpecialtyProducts");
            }
            // ArrayList.ToArray with an element type produces a typed array, which is why the cast
            // to string[] works.
            this._duplexCategories = (string[])catList.ToArray(typeof(string));
        }


        protected override void loadData()
        {
            // The four flags are cleared after the base load, so they replace whatever the base
            // set.
            base.loadData();
            printProductsShowFavoriteOther = false;
            printProductsShowBatchEnlargement = false;
            printProductsShowStandardCheckDialog = false;
            printProductsShowPhotoIDCheckDialog = false;
        }

        

        protected override string FilterOutCategories
        {
            get
            {
                // Uses the same keys as the enlargement screen, read from the Offsite section
                // instead of BTCThermal.
                return(RetailPlatform.Config.Cfg.GetString(
                           System.IO.Path.Combine("ProductSettingsPrivate","Offsite"), 
                           "FilterCategories-Pair1",""));
                           
            }
        }

        protected override string FilterOutUserModes
        {
            get
            {
                return(RetailPlatform.Config.Cfg.GetString(
                           System.IO.Path.Combine("ProductSettingsPrivate","Offsite"), 
                           "FilterUserModes-Pair1",""));
            }
        }
    }
}
