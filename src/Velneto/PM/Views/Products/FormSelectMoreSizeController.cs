/*
 * Shows a package list built by InitPackages each time the form is checked for display, then, on a
 * button press, stores the chosen item's product ID in shared State under "default-product" and
 * navigates along "productSelected"; the media state it reports is fixed.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
    public class FormSelectMoreSizeController : FormPackagesController
    {
        public FormSelectMoreSizeController(Navigator navigator)
            : base(navigator)
        {
        }

        public override string MediaState
        {
            get
            {
                return "enlargement-media-type";
            }
            // Assignments are ignored, so the getter's value never changes.
            set
            {
            }
        }

        public override ViewChange ShouldShowForm()
        {
            InitPackages();
            return ViewChange.Continue;

        }


        public override void ButtonSelected(int prodIndex)
        {
            ProductSelectionItem productSelectionItem = _currentProductList.Item(prodIndex);
            State["default-product"] = productSelectionItem.ProductID;
            i.LogDebug((string)State["default-product"]);

            Navigate("productSelected");
        }

    }
}
