/*
 * Lazily builds a ProductTally for the current task, either from the session's shopping cart or
 * from the session's current order id, and caches it in the UIP State under its own key. Later
 * calls with the same State return the cached object unchanged, so a tally reflects the cart or
 * order as it was when first requested.
 */
using System;
using System.Linq;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Checkout
{
   public class PersistedProductTally
   {
      public const string PRODUCT_TALLY_CART_KEY = "product-tally";
      public const string PRODUCT_TALLY_ORDER_KEY = "product-tally-order";
      public const string SHOPPING_CART_KEY = "shopping-cart";
      public const string SESSION_STATE_KEY = "session-state";
      public const string ORDERID_KEY = "CURRENTORDERID";

      public static ProductTally GetCartTally(State State)
      {
         ProductTally tally = null;

         if (State.Contains(PRODUCT_TALLY_CART_KEY))
         {
            tally = (ProductTally)State[PRODUCT_TALLY_CART_KEY];
         }
         else
         {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            IShoppingCart cart = (IShoppingCart)session.GetBusinessObject(SHOPPING_CART_KEY);

            tally = new ProductTally();
            tally.TallyCart(cart);
            // Because of this cache, later edits to the cart are not recounted until this State
            // entry is removed.
            State[PRODUCT_TALLY_CART_KEY] = tally;
         }

         return tally;
      }

      public static ProductTally GetOrderTally(State State)
      {
         ProductTally tally = null;

         if (State.Contains(PRODUCT_TALLY_ORDER_KEY))
         {
            tally = (ProductTally)State[PRODUCT_TALLY_ORDER_KEY];
         }
         else
         {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject(SESSION_STATE_KEY);
            // This is an unboxing cast, so if CURRENTORDERID is absent or not an int it throws and
            // no tally is cached.
            int orderId = (int)sessionState[ORDERID_KEY];

            tally = new ProductTally();
            tally.TallyOrder(orderId);
            State[PRODUCT_TALLY_ORDER_KEY] = tally;
         }

         return tally;
      }
   }
}
