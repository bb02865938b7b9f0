/*
 * Adapts FormSetupDuplexLocalPrintProductsController for hub-and-spoke setup. The constructor sets
 * the media type and the special and standard category lists after the base constructor has run.
 * The empty BuildFilterOutLists override means no products are filtered out.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Duplex;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Collaborates with FormSetupPrintProducts.
    /// </summary>
    internal class FormHubAndSpokeDuplexPrintProductsController : FormSetupDuplexLocalPrintProductsController
    {
        #region Fields
        /// <summary>
        /// Logger tagged with this class's name; it is created in the constructor.
        /// </summary>
        private LoggingHelper _logger;
        #endregion


        #region Construction
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="navigator">Session controller.</param>
        public FormHubAndSpokeDuplexPrintProductsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormHubAndSpokeDuplexPrintProductsController");
            _mediaType = eMediaType.duplex;
            // Enum.GetName turns the enum member into its name string, so each category array
            // holds exactly one name: "SpecialProcess" here and "Photos" on the next line.
            _specialCategories = new string[] { System.Enum.GetName(typeof(eCategory), eCategory.SpecialProcess) };
            _standardCategories = new string[] { System.Enum.GetName(typeof(eCategory), eCategory.Photos) };
        }
        #endregion


        #region Override Template Methods
        /// <summary>
        /// No filter-out lists are built; no products are filtered out.
        /// </summary>
        protected override void BuildFilterOutLists()
        {

        }
        #endregion
    }
}
