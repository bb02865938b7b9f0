/*
 * Adapts FormWideFormatPrintProductsController for hub-and-spoke setup by switching the media type
 * to eMediaType.RAWPrinter; everything else is inherited unchanged.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Collaborates with FormSetupThinFilmProductsController.
    /// </summary>
    internal class FormHubAndSpokeWideFormatPrintProductsController : FormWideFormatPrintProductsController
    {
        #region Fields
        private LoggingHelper _logger;
        #endregion


        #region Construction
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="navigator">Session controller.</param>
        public FormHubAndSpokeWideFormatPrintProductsController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormHubAndSpokeWideFormatPrintProductsController");
            // This runs after base(navigator) has completed, so this value replaces whatever the
            // base constructor left in the inherited field.
            _mediaType = eMediaType.RAWPrinter;
        }
        #endregion
    }
}
