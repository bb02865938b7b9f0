/*
 * Supplies the formatted order total to the price dialog and inherits the password check and
 * cancel navigation from PrintPasswordController.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Keyboards;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Checkout
{
   public class PrintPasswordPriceController : PrintPasswordController, PrintPasswordPriceDialog.IController
   {
      public PrintPasswordPriceController(Navigator navigator) : base(navigator)
      {
      }

      /// <summary>
      /// Always shows the view; none of the base controller's approval, threshold or cart checks
      /// run here.
      /// </summary>
      public ViewChange ShouldShowView()
      {
         return ViewChange.Normal;
      }

      #region IController implementation
      /// <summary>
      /// Price of the order
      /// </summary>
      /// <returns>string rep of the total price of the order</returns>
      public string Price
      {
         get
         {
            // The helper is looked up on every read, so the price follows the helper's current
            // Total.
            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            var pricehelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
            return PricingHelper.FormatAmount(pricehelper.Total);
         }
      }

      #endregion // IController implementation
   }
}
