/*
 * Decides where checkout goes after the rerouting step, based on keys in the shared State, and
 * navigates there at once instead of showing a view.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;

namespace Velneto.PM.Views.Checkout
{
    public class OrderReroutingPaymentController : KioskMessageBoxControllerBase
    {

        public OrderReroutingPaymentController(Navigator navigator): base (navigator)
        {
        }

        public override ViewChange ShouldShowView()
        {
            string nextNavigation = this.GetNextNavigation();
            this.Navigate(nextNavigation);
            return ViewChange.OnNavigation;
        }

        private string GetNextNavigation()
        {
            string nextNavigation = "continue";
            
            // Only whether the key exists is checked, not its value; if canReroutePrints exists
            // and reroute-prints-pay does not, payment is skipped.
            if(this.State.Contains("canReroutePrints"))
            {
                if (this.State.Contains("reroute-prints-pay"))
                {
                    // For example, pay-choice "Clerk" lowercases to "clerk" and skips payment,
                    // while a null or any other value keeps "continue".
                    if (this.State.Contains("pay-choice") &&
                        this.State["pay-choice"] != null &&
                        this.State["pay-choice"].ToString().ToLower() == "clerk")
                    {
                        nextNavigation = "skip-payment-processing";
                    }
                }
                else
                {
                    nextNavigation = "skip-payment-processing";
                }
            }
            return nextNavigation;
        }

    }
}
