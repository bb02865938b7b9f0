using System;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.WPF.Models
{
    public class AddBorderButton : BaseEditButtonHelper
    {
        #region Constructors/Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AddBorderButton" /> class.
        /// </summary>
        /// <param name="editUserMode">The edit user mode.</param>
        /// <param name="state">The state.</param>
        public AddBorderButton(String editUserMode, State state) : base(editUserMode, state)
        {
            _logger.Source = "AddBorderButton : IEditButton";
        }

        #endregion Constructors/Destructors

        #region IEditButton Members
        /// <summary>
        /// Determines whether this instance is available.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is available; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAvailable()
        {
            bool enabled = base.IsAvailable();

            if (!enabled)
                return false;
            
            //  check to see if borders feature is turned off in the config settings
            string ShowBordersEdits = StateData["show-border-edit"] as string;
            if (ShowBordersEdits != null)
            {
                if (ShowBordersEdits.ToLower().StartsWith("false"))
                    enabled = false;
            }
            if (!enabled)
                return false;

            string parentProductID = null;
            try
            {
                IProductItem prodItem = (IProductItem)StateData["item-to-edit"];
                parentProductID = prodItem.ProductID;
            }
            catch
            {
                _logger.LogWarn("State[item-to-edit] not found.");
            }

            string ProductUsage = null;
            try
            {
                ProductUsage = (string)StateData["ProductUsage"];
            }
            catch
            {
                _logger.LogWarn("State[ProductUsage] not found.");
            }
            if (ProductUsage == null)
                ProductUsage = "Border Print";

            string NoEditPromotionBorder = null;
            try
            {
                NoEditPromotionBorder = (string)StateData["PromotionBorder"];
            }
            catch
            {
                _logger.LogWarn("State[PromotionBorder] not found.");
            }
            ArrayList creativeCategories = ProductSupportMgr.Mgr.getCreativeCategories();
            int numOfSelectionsInBorderList = 0;
            //check to see if we actually have a list of borders to select from
            for (int j = 0; j < creativeCategories.Count; j++)
            {
                ProductSelectionList list = ProductSupportMgr.Mgr.GetBorderProductsFor(parentProductID, creativeCategories[j].ToString(), Languages.Current, ProductUsage, NoEditPromotionBorder);

                if (list != null)
                    numOfSelectionsInBorderList += list.Count;
                if (numOfSelectionsInBorderList > 0)
                    break;
            }

            return enabled && numOfSelectionsInBorderList > 0;
        }
        #endregion
    }
}
