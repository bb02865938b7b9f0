/*
 * Controls a save-to-disk instructions view. It tracks whether the previous option is still
 * offered and picks the action button icon from the first product in the task's shopping cart.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.Instructions
{
    using ShoppingCart = Velneto.RetailPlatform.ShoppingCart.ShoppingCart;
    public class SaveToDisketteInstructionsController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController
    {
        /// <summary>
        /// Goes false once ActionButtonPressed runs and is never set back for this controller
        /// instance.
        /// </summary>
        bool mPreviousButtonEnabled = true;

        public SaveToDisketteInstructionsController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base( navigator)
        {   
        }

        public void ActionButtonPressed()
        {
            mPreviousButtonEnabled = false;
        }

        public bool IsPreviousOptionEnabled
        {
            get { return mPreviousButtonEnabled; }
        }

        /// <summary>
        /// Only the first cart product counts. More than one image (e.g. 3) gives
        /// "WRITE5TODISK_ICON", one or zero images gives "WRITE1TODISK_ICON", and an empty cart
        /// gives null.
        /// </summary>
        public string ActionButtonGraphicsKey
        {
            get
            {
                string graphicKey = null;

                // get the shopping cart
                ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                ShoppingCart cart = (ShoppingCart)taskSession.GetBusinessObject("shopping-cart");

                // switch to determine the graphic
                if (cart.NumberOfProducts > 0)
                {
                    if (cart[0].ImagesInProduct > 1)
                    {
                        graphicKey = "WRITE5TODISK_ICON";
                    }
                    else
                    {
                        graphicKey = "WRITE1TODISK_ICON";
                    }
                }
                return graphicKey;
            }
        }
    }
}
