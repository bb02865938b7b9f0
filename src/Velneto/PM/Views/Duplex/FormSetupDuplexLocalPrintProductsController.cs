using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.Duplex
{
    /// <summary>
    /// The print products setup (FormSetupPrintProducts) of the kiosk's local duplex printer: the products of the
    /// destinations that print on the duplex media type. The hub's duplex setup (130) builds on it with its categories.
    /// </summary>
    public class FormSetupDuplexLocalPrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
    {
        public FormSetupDuplexLocalPrintProductsController(Navigator navigator)
            : base(navigator)
        {
            _mediaType = eMediaType.duplex;
        }
    }
}
