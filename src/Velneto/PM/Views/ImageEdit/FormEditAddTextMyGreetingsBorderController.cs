/*
 * Adapts the My Greetings text controller to products handled as a single product instance. The
 * selected instance is kept in its own field, and the current product info comes from rendering
 * that instance instead of asking a multi-page instance for a page. The base EnteringForm calls
 * the virtual SetProductInstance, so the instance from state lands here. The base BeginEditing
 * then reads CurrentProductInfo, which resolves through the override below.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditAddTextMyGreetingsBorderController : FormEditAddTextMyGreetingsController, FormEditAddTextMyGreetings.IController, FormEditAddTextWithPreview.IController
    {
        // To let the controller know which instance the user has selected
        protected Velneto.PM.MIKEObjects.IProductInstance _prodInstance = null;


        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        public FormEditAddTextMyGreetingsBorderController(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditAddTextMyGreetingsBorderController");
        }
        // To let the controller know which instance the user has selected
        public override void SetProductInstance(Velneto.PM.MIKEObjects.IProductInstance prod)
        {            
            // Overrides the base setter, which casts to a multi-page instance; storing here
            // accepts any product instance, and null clears the selection.
            _prodInstance = prod;
        }

        public override Velneto.RetailPlatform.ShoppingCart.IProductInfo9 CurrentProductInfo
        {
            get
            {
                // The result of RenderProduct is kept only when it is an IProductInfo9; otherwise
                // the as-cast yields null.
                Velneto.RetailPlatform.ShoppingCart.IProductInfo9 prodInfo = CurrentProductLocal == null ? null : CurrentProductLocal.RenderProduct() as Velneto.RetailPlatform.ShoppingCart.IProductInfo9;

                // Hack to fix R2.1 final release
                if (_prodInstance == null)
                {
                    // With no selected instance there is no product info, so BeginEditing receives
                    // null.
                    return null;
                } // end hack


                return prodInfo;

            }
        }

        private Velneto.PM.MIKEObjects.IProductInstance CurrentProductLocal
        {
            get
            {
                return this._prodInstance;
            }
            set
            {
                this._prodInstance = value;
            }

        }

        //Gets the ProductInstanceIdentifier (of the product selected) from the state.
        private Velneto.PM.MIKEObjects.ProductInstanceIdentifier GetInstanceIdentifier()
        {
            Velneto.PM.MIKEObjects.ProductInstanceIdentifier ProductInstanceID = null;
            try
            {
                if (this.State.Contains("MyGreetings-prod-identifier"))
                {
                    // The stored value must be a boxed int; any other type throws
                    // InvalidCastException, which is logged below and turns the result into null.
                    int instID = (int)this.State["MyGreetings-prod-identifier"];
                    ProductInstanceID = new Velneto.PM.MIKEObjects.ProductInstanceIdentifier(instID);

                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error getting product InstanceID out of State: " + e.ToString());
                ProductInstanceID = null;
            }
            return ProductInstanceID;
        }
    }
}
