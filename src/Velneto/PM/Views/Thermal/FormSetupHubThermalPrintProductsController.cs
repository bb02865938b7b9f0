using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Summary description for FormSetupHubPrintProductsController.
	/// </summary>
	public class FormSetupHubThermalPrintProductsController : FormSetupThermalPrintProductsController
	{
		#region Constructors

        private LoggingHelper _logger;

		/// <summary>
		/// Default constructor that chains to the super class
		/// </summary>
        public FormSetupHubThermalPrintProductsController(Navigator navigator) : base(navigator) 
        {
            _mediaType = Velneto.RetailPlatform.DestinationSupport.eMediaType.RC;
            _logger = new LoggingHelper("FormSetupHubThermalPrintProductsController");
        }

		#endregion
		
		#region FormSetupPrintProducts Overrides

        protected override void loadData()
        {
            base.loadData();

            /// No Fav Other for HUB because Demo Attract - FAVS will be in each category
            printProductsShowFavoriteOther = false;
            /// Hide check dialog by default
            // for this incorrect setting is nessusary turn off it
            printProductsShowBatchEnlargement = false;
            printProductsShowStandardCheckDialog = false;
            squarePrintProductsShowCheckDialog = false;
            printProductsShowPhotoIDCheckDialog = false;           
        }

		/// <summary>
		/// No filter out lists are built for this controller.
		/// </summary>
		protected override void BuildFilterOutLists()
		{
		}

		#endregion

    }

}
