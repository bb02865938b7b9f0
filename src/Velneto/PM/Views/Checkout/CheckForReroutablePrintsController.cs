/*
 * Decides, before the checkout message box is shown, whether the kiosk takes the print-rerouting
 * path or carries on with normal checkout. ShouldShowView displays nothing itself. It reads the
 * selected products of the task's MIKE business object and asks OrderReroutingHelper about local
 * prints, pending reroute status, print thresholds and split orders. It then writes flags into
 * State for later steps and navigates. Flags left from an earlier pass are removed first, so State
 * holds only the current outcome.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Derives from KioskMessageBoxControllerBase but works as a routing step: the navigation
    /// string picked in ShouldShowView selects what comes next.
    /// </summary>
    public class CheckForReroutablePrintsController : KioskMessageBoxControllerBase
    {
        /// <summary>
        /// Navigation key used whenever a rerouting branch succeeds; every other outcome navigates
        /// "continue".
        /// </summary>
        private readonly string REROUTE_NAVIGATION_STRING = "can-reroute-prints";

        public CheckForReroutablePrintsController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Always navigates exactly once and returns ViewChange.Processing. The result is
        /// "continue" when rerouting is disabled, MIKE is absent, or the order has no local prints
        /// for reroute destinations; otherwise it depends on the pending status below.
        /// </summary>
        public override ViewChange ShouldShowView()
        {
            string navigationString = "continue";
            if (OrderReroutingHelper.Instance.IsReroutingEnabled)
            {
                //This needs to be called first because prints printed locally in a rerouting enabled store should always clear these keys that we are setting below
                CleanupReroutingValuesInState();

                MIKE mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
                if (mike != null)
                {
                    IProductInstance[] selectedProducts = mike.GetSelectedProducts();
                    if (OrderReroutingHelper.Instance.OrderHasLocalPrintsForRerouteDestinations(selectedProducts))
                    {
                        PendingOrderReroutingStatus pendingOrderReroutingStatus = OrderReroutingHelper.Instance.GetPendingRerouteStatusForRerouteDestinations(selectedProducts);
                        // With a request already in progress, rerouting is offered when the
                        // AnyPaymentType device is enabled, a reroutable destination hits its
                        // print threshold, or split orders are disallowed and OrderHasBTCProducts
                        // is true; otherwise navigation stays "continue".
                        if (pendingOrderReroutingStatus == PendingOrderReroutingStatus.RerouteRequestInProgress)
                        {
                            if (EnablerManager.IsDeviceEnabled("AnyPaymentType") || OrderReroutingHelper.Instance.OrderHasReroutableDestinationHittingPrintThreshold(selectedProducts) || ((!OrderReroutingHelper.Instance.AllowSplitOrders) && OrderReroutingHelper.Instance.OrderHasBTCProducts(selectedProducts)))
                            {
                                State["canReroutePrints"] = true;
                                State["pending-reroute-status"] = pendingOrderReroutingStatus.ToString();
                                navigationString = REROUTE_NAVIGATION_STRING;
                            }
                        }
                        else
                        {
                            // This flag is set whichever navigation follows, so it can stay in
                            // State even when checkout continues normally.
                            if (EnablerManager.IsDeviceEnabled("AnyPaymentType"))
                            {
                                State["hide-pay-at-clerk-choice"] = true;
                            }

                            bool anyReroutableDestinationHittingPrintThreshold = OrderReroutingHelper.Instance.OrderHasReroutableDestinationHittingPrintThreshold(selectedProducts);
                            // Example: status DetailsBeingCaptured, AllowSplitOrders true and a
                            // threshold hit offer rerouting without forcing it. With
                            // AllowSplitOrders true but another status or no threshold hit,
                            // neither branch runs and checkout continues.
                            if ((pendingOrderReroutingStatus == PendingOrderReroutingStatus.DetailsBeingCaptured && OrderReroutingHelper.Instance.AllowSplitOrders) && anyReroutableDestinationHittingPrintThreshold)
                            {
                                State["canReroutePrints"] = true;
                                State["pending-reroute-status"] = pendingOrderReroutingStatus.ToString();
                                navigationString = REROUTE_NAVIGATION_STRING;
                            }
                            else if (!OrderReroutingHelper.Instance.AllowSplitOrders)
                            {
                                // When split orders are disallowed, a threshold hit or
                                // OrderHasBTCProducts makes rerouting mandatory, so
                                // force-reroute-prints is set next to the usual flags.
                                if (anyReroutableDestinationHittingPrintThreshold || OrderReroutingHelper.Instance.OrderHasBTCProducts(selectedProducts))
                                {
                                    new LoggingHelper(nameof(CheckForReroutablePrintsController)).LogWarn($"We do not allow split orders and we have local prints that cannot be rerouted");
                                    State["force-reroute-prints"] = true;
                                    State["canReroutePrints"] = true;
                                    State["pending-reroute-status"] = pendingOrderReroutingStatus.ToString();
                                    navigationString = REROUTE_NAVIGATION_STRING;
                                }
                            }
                        }
                    }
                }
            }
            Navigate(navigationString);
            return ViewChange.Processing;
        }

        /// <summary>
        /// Removes all four keys ShouldShowView may write; each Contains check means Remove runs
        /// only for keys present.
        /// </summary>
        private void CleanupReroutingValuesInState()
        {
            if (State.Contains("canReroutePrints"))
            {
                State.Remove("canReroutePrints");
            }
            if (State.Contains("force-reroute-prints"))
            {
                State.Remove("force-reroute-prints");
            }
            if (State.Contains("hide-pay-at-clerk-choice"))
            {
                State.Remove("hide-pay-at-clerk-choice");
            }
            if (State.Contains("pending-reroute-status"))
            {
                State.Remove("pending-reroute-status");
            }
        }
    }
}
