/*
 * Adapts the inherited print-products setup controller to wide-format BTC products. The
 * constructor marks BTC mode, picks the enlargement media type and fills the category-name lists,
 * and assigns the canvas, metallic and repositionable lists only when a matching device enabler is
 * on. loadData runs the base load and then hides several print-product options, and favourites are
 * always reported as hidden. The two filter properties read category and user-mode filter strings
 * from the WideFormat section of private product settings. How these lists and filters are used is
 * decided by the base controller.
 */
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using System.IO;

namespace Velneto.PM.Views.Btc
{
	public class FormBtcWideFormatPrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
	{
		private LoggingHelper _logger;

		public FormBtcWideFormatPrintProductsController (Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormBtcWideFormatPrintProductsController");
			
			// Flags this controller as serving BTC products for the base class logic.
			_btcProducts = true;
			_mediaType = eMediaType.PhotoPrintEnlargements;
			// The special and standard category lists are assigned on every construction, unlike
			// the device-dependent lists below.
			_specialCategories = new string[] { "ProdCat_PosterCalendar_SpecialtyProducts", 
                                                 "ProdCat_AFLNETContentProducts", 
                                                 "ProdCat_PosterCollages_SpecialtyProducts",
                                                 "ProdCat_PosterAutoCollages_SpecialtyProducts",
                                                 "ProdCat_BannerProducts",
                                                 "ProdCat_HeightChartSpecialtyProducts",
                                                 "ProdCat_DoorSignSpecialtyProducts",
                                                 "ProdCat_EducationalChartSpecialtyProducts" };

            _standardCategories = new string[] {"ProdCat_PosterStandardPrintProducts"};
            // Any one of the four canvas enablers is enough to add the canvas categories; with
            // none enabled, _canvasCategories keeps whatever value the base class gave it.
            if (EnablerManager.IsDeviceEnabled ("APEXCanvas") || EnablerManager.IsDeviceEnabled ("APEXFramedCanvas") 
				|| EnablerManager.IsDeviceEnabled ("APEXFauxCanvas") || EnablerManager.IsDeviceEnabled("APEXMatteFauxCanvas"))
            {
                _canvasCategories = new string[] { "ProdCat_Canvas_SpecialtyProducts",
                                                   "ProdCat_PosterCanvasFramedProducts",
                                                   "ProdCat_PosterCanvasFauxProducts",
                                                   "ProdCat_PosterCanvasFramedMatteFauxProducts",
                                                   "ProdCat_PosterCollageCanvasWrapProducts",
                                                   "ProdCat_HeightChartCanvasProducts"};
            }
            // Only the metallic poster enabler controls the metallic categories, independent of
            // the canvas check above.
            if (EnablerManager.IsDeviceEnabled("APEXMetallicPosterLP"))
            {
                _metallicCategories = new string[] { "ProdCat_AutoCollages_MetallicSpecialtyProducts",
                                                     "ProdCat_Calendar_MetallicSpecialtyProducts",
                                                     "ProdCat_BannerMetallicProducts",
                                                     "ProdCat_Collages_MetallicSpecialtyProducts",
                                                     "ProdCat_PosterAutoCollages_MetallicSpecialtyProducts",
                                                     "ProdCat_PosterCalendar_MetallicSpecialtyProducts",
                                                     "ProdCat_PosterCollages_MetallicSpecialtyProducts",
                                                     "ProdCat_PosterMetallicPrintProducts",
                                                     "ProdCat_HeightChartMetallicProducts"};
            }
            // The repositionable categories likewise depend on a single enabler, so any mix of the
            // three optional lists can be set.
            if (EnablerManager.IsDeviceEnabled("APEXRepositionablePosterLP"))
            {
                _repositionableCategories = new string[] {"ProdCat_AutoCollages_RepositionableSpecialtyProducts",
                                                          "ProdCat_Calendar_RepositionableSpecialtyProducts",
                                                          "ProdCat_BannerRepositionableProducts",
                                                          "ProdCat_Collages_RepositionableSpecialtyProducts",
                                                          "ProdCat_PosterCollages_RepositionableSpecialtyProducts",
                                                          "ProdCat_PosterRepositionablePrintProducts",
                                                          "ProdCat_PosterAutoCollages_RepositionableSpecialtyProducts",
                                                          "ProdCat_PosterCalendar_RepositionableSpecialtyProducts",
                                                          "ProdCat_HeightChartRepositionalProducts",
                                                          "ProdCat_DoorSignRepositionableProducts",
                                                          "ProdCat_EducationalChartRepositionableProducts"};
            }
		}

        protected override void loadData()
		{
			// The base load runs first so that the false values below overwrite whatever it set;
			// reversing the order would let the base values win.
			base.loadData();
			printProductsShowStdDefaultSize = false;
			printProductsShowToggleBatchEnlargement = false;
			printProductsShowFavoriteOther = false;
			printProductsShowBatchEnlargement = false;
			printProductsShowStandardCheckDialog = false;
			printProductsShowPhotoIDCheckDialog = false;
		}

		protected override string FilterOutCategories
		{
			get
			{
				// Path.Combine joins the two names with the platform's directory separator to form
				// the settings section, and an empty string is passed as the fallback value.
				return(RetailPlatform.Config.Cfg.GetString(
					Path.Combine("ProductSettingsPrivate","WideFormat"), 
					"FilterCategories-Pair1",""));
			}
		}

		/// <summary>
		/// Deals with user modes
		/// </summary>
		protected override string FilterOutUserModes
		{
			get
			{
				// Reads the same settings section as the category filter, but with the user-modes
				// key.
				return(RetailPlatform.Config.Cfg.GetString(
					Path.Combine("ProductSettingsPrivate","WideFormat"), 
					"FilterUserModes-Pair1",""));
			}
		}

		/// <summary>
		/// Always false, whatever the loaded settings contain, so favourites never show for
		/// wide-format products.
		/// </summary>
		public override bool getPrintProductsShowFavorites() 
		{ 
            return false; 
		}
	}
}
