/*
 * Decides whether the border edit button may launch. It starts from the base check, then turns the
 * button off when the "show-border-edit" state value starts with "false". Otherwise it still needs
 * at least one border product for the edited item, searched category by category, with a default
 * product usage of "Border Print".
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
    // Convenience controller to check if there are Borders at all
    //  if there are, then the option shows
    public class BorderWorkflowButtonController : EditWorkflowButtonController
    {
        #region Data Members

        private LoggingHelper _logger;

        #endregion


        public BorderWorkflowButtonController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("BorderWorkflowButtonController");
        }

        public override bool CanLaunchUIP()
        {
            bool supertest = base.CanLaunchUIP();

            // The flag is lowercased and matched by prefix, so "False" or "false-x" both disable
            // the button; a missing or non-string value leaves the base result unchanged.
            string borderEditstate = State["show-border-edit"] as string;
            if (borderEditstate != null && borderEditstate.ToLower().StartsWith("false"))
                supertest = false;
            if (!supertest)
                return false;

            // Are there any border images?
            // Find all the border products
            // In a card flow there is no state called "item-to-edit", so the lookups
            // below are guarded to avoid a crash.
            string productID = null;
            // Each state lookup is wrapped on its own, so a missing entry or a wrong type only
            // logs a warning and leaves its variable null; productID stays null when no item is in
            // state.
            try
            {
                IProductItem product = (IProductItem)State["item-to-edit"];
                productID = product.ProductID;
            }
            catch
            {
                _logger.LogWarn("State[item-to-edit] not found."); // Avoid UIP crash
            }
            string strProductUsage = null;

            try
            {
                strProductUsage = (string)State["ProductUsage"];
            }
            catch
            {
                _logger.LogWarn("State[ProductUsage] not found."); // Avoid UIP crash
            }
            if (strProductUsage == null)
            {
                // With no usage in state, products are looked up under "Border Print".
                strProductUsage = "Border Print";
            }

            string promotionBorder = null;
            try
            {
                promotionBorder = (string)State["PromotionBorder"];
            }
            catch
            {
                _logger.LogWarn("State[PromotionBorder] not found."); // Avoid UIP crash
            }
            ArrayList categories = ProductSupportMgr.Mgr.getCreativeCategories();
            int count = 0;
            // The loop stops at the first category that returns a non-empty list, so count only
            // tells whether any border exists; with no categories it stays 0 and the button is
            // hidden.
            for (int i = 0; i < categories.Count; i++)
            {
                // productID and promotionBorder may still be null here and are passed on
                // unchanged.
                ProductSelectionList _maskList = ProductSupportMgr.Mgr.
                        GetBorderProductsFor(productID, categories[i].ToString(), Languages.Current, strProductUsage, promotionBorder);
                if (_maskList != null)
                    count += _maskList.Count;
                if (count > 0)
                    break;
            }
            return supertest && count > 0;
        }

    }
}
