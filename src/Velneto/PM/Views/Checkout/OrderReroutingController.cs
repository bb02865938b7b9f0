using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Velneto.MITETEC.Helpers;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using ServicePrintServiceLevel = Velneto.PM.ServicePrints.Delivery;
using Velneto.PM.ServicePrints;
using System.Windows;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Checkout
{
    public class OrderReroutingController : KioskMessageBoxControllerBase
    {
        private readonly LoggingHelper _logger;
        public OrderReroutingController(Navigator navigator):
            base(navigator)
        {
            _logger = new LoggingHelper("OrderReroutingController");
        }

        /// <summary>
        /// Reroute the order, if necessary, based on rerouting method chosen (pay at counter, remote print thresholds,
        /// no split orders setting)
        /// </summary>
        public override ViewChange ShouldShowView()
        {
            if (State.Contains("canReroutePrints"))
            {
                try 
                {
                    // Get the current MIKE and task session
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    MIKE mike = (MIKE)session.GetBusinessObject("mike");

                    // Get the selected orders from MIKE
                    IProductInstance[] productsInCart = mike.GetSelectedProducts();

                    // Reroute the order if necessary based on the reroute method presented to the user
                    OrderReroutingMethod rerouteMethod = GetReroutingMethod(productsInCart);
                    if (rerouteMethod != OrderReroutingMethod.None)
                    {
                        _logger.LogInfo("Rerouting due to {0}", rerouteMethod.ToString());
                        
                        // See if this type of reroute should change the pricing
                        bool changePriceOnReroute = GetChangePriceOnReroute(rerouteMethod);
                        
                        // Get the desired service level for the reroute
                        int desiredServiceLevel = GetDesignatedServiceLevel(rerouteMethod);

                        // See if force reroute is on
                        bool forceReroute = State.Contains("force-reroute-prints");
                        if (forceReroute)
                        {
                            _logger.LogWarn("Forcing a reroute of prints");
                        }

                        int rerouteResult = 0;
                        if (changePriceOnReroute)
                        {
                            rerouteResult = OrderReroutingHelper.Instance.ReroutePrints(productsInCart,
                                (ipi) => mike.AdjustProductPricing(ipi, true), desiredServiceLevel, forceReroute);

                            // Archive media products must be dealt with individually since they can have many child products.
                            List<IProductInstance> archiveMediaProductsToReroute =
                                OrderReroutingHelper.Instance.GetReroutableArchiveMediaProducts(productsInCart);
                            if (archiveMediaProductsToReroute != null && archiveMediaProductsToReroute.Count > 0)
                            {
                                rerouteResult += OrderReroutingHelper.Instance.RerouteArchiveMedia(archiveMediaProductsToReroute,
                                    (ipi) => mike.AdjustProductPricing(ipi, true), desiredServiceLevel);
                            }
                        }
                        else
                        {
                            rerouteResult = OrderReroutingHelper.Instance.ReroutePrints(productsInCart, null, desiredServiceLevel, forceReroute);
 
                            // Archive media products must be dealt with individually since they can have many child products.
                            List<IProductInstance> archiveMediaProductsToReroute =
                                OrderReroutingHelper.Instance.GetReroutableArchiveMediaProducts(productsInCart);
                            if (archiveMediaProductsToReroute != null && archiveMediaProductsToReroute.Count > 0)
                            {
                                rerouteResult += OrderReroutingHelper.Instance.RerouteArchiveMedia(archiveMediaProductsToReroute,
                                                                                                   null, desiredServiceLevel);
                            }
	                    }

                        // show message that the order for a surpassed print threshold was rerouted to a different print location
                        if (rerouteMethod == OrderReroutingMethod.PrintThreshold &&
                            OrderReroutingHelper.Instance.NotifyCustomerOnPrintThresholdReroute &&
                            rerouteResult > 0)
                        {
                            bool orderHasNextDayPrints = OrderHasNextDayPrints(productsInCart);

                            bool rerouteAll = true;
                            PendingOrderReroutingStatus rerouteStatus;
                            if (State.Contains("pending-reroute-status") && Enum.TryParse((string)State["pending-reroute-status"], out rerouteStatus))
                            {
                                rerouteAll = (rerouteStatus == PendingOrderReroutingStatus.RerouteAll);
                            }

                            ShowReroutingPrintThresholdMessage(GetReroutingPrintThresholdMessage(rerouteAll, changePriceOnReroute,
                                                                         orderHasNextDayPrints));
                        }

                        if (changePriceOnReroute && rerouteResult > 0 && PricingHelper.PricingEnabled)
                        {
                            try
                            {
                                PricingHelper pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
                                pricingHelper.Refresh();

                                // UpdateAnyCachedServicePrintsOnPriceChange can modify KDM objects so the MIKE
                                // object should be in a consistent state.
                                UpdateAnyCachedServicePrintsOnPriceChange(pricingHelper);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogErr("Update PricingHelper: exception during processing, exception = {0}", ex);
                            }
                        }
                    } 
                }
                catch(Exception e)
                {
                    _logger.LogErr("OrderReroutingController - exception rerouting the order, exception = " + e.Message);
                }
            }

            // Navigate on to the next step
            Navigate("continue");
            return ViewChange.Modified;
        }

        /// <summary>
        /// Determines the reroute method for this order
        /// </summary>
        /// <param name="productsInCart">IProductInstance[] - Products in the order in the shopping cart</param>
        /// <returns>The reroute method</returns>
        private OrderReroutingMethod GetReroutingMethod(IProductInstance[] productsInCart)
        {
            OrderReroutingMethod rerouteMethod = OrderReroutingMethod.None;

            if (IsPayAtCounterSelected())
            {
                rerouteMethod = OrderReroutingMethod.PayAtCounter;
            } 
            else if (OrderReroutingHelper.Instance.OrderHasReroutableDestinationHittingPrintThreshold(productsInCart))
            {
                rerouteMethod = OrderReroutingMethod.PrintThreshold;
            }
            else if (!OrderReroutingHelper.Instance.AllowSplitOrders && OrderReroutingHelper.Instance.OrderHasBTCProducts(productsInCart))
            {
                rerouteMethod = OrderReroutingMethod.NoSplitOrders;
            }

            return rerouteMethod;
        }

        /// <summary>
        /// Determine if the reroute method should impact pricing
        /// </summary>
        /// <param name="rerouteMethod">The reroute method for this order</param>
        /// <returns>Whether or not the pricing should change due to the reroute</returns>
        private static bool GetChangePriceOnReroute(OrderReroutingMethod rerouteMethod)
        {
            switch (rerouteMethod)
            {
                case OrderReroutingMethod.PayAtCounter:
                    return OrderReroutingHelper.Instance.ChangePriceOnPayAtCounterReroute;

                case OrderReroutingMethod.PrintThreshold:
                    return OrderReroutingHelper.Instance.ChangePriceOnPrintThresholdReroute;

                case OrderReroutingMethod.NoSplitOrders:
                    return OrderReroutingHelper.Instance.ChangePriceOnNoSplitOrdersReroute;
            }

            return false;
        }

        /// <summary>
        /// Determine the service level to use when rerouting an order
        /// </summary>
        /// <param name="rerouteMethod">The reroute method for this order</param>
        /// <returns>The desired service level to use when rerouting the order</returns>
        private static int GetDesignatedServiceLevel(OrderReroutingMethod rerouteMethod)
        {
            switch (rerouteMethod)
            {
                case OrderReroutingMethod.PayAtCounter:
                    return OrderReroutingHelper.Instance.PayAtCounterRerouteServiceLevel;

                case OrderReroutingMethod.PrintThreshold:
                    return OrderReroutingHelper.Instance.PrintThresholdRerouteServiceLevel;

                case OrderReroutingMethod.NoSplitOrders:
                    return OrderReroutingHelper.Instance.NoSplitOrdersRerouteServiceLevel;
            }

            return -1;
        }

        /// <summary>
        /// Determines if any print in the order is next day
        /// </summary>
        /// <param name="productsInCart">IProductInstance[] - Products in the order in the shopping cart</param>
        /// <returns>True, if any print in the order is next day, otherwise False</returns>
        private static bool OrderHasNextDayPrints(IProductInstance[] productsInCart)
        {
            foreach (IProductInstance ipi in productsInCart)
            {
                if (ipi.Quantity > 0 && (int)ipi.GetAttribute("serviceLevel") == (int)ServicePrintServiceLevel.NextDay)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses the reroute print threshold message key based on scenario
        /// </summary>
        /// <param name="rerouteAll">bool - to reroute all prints in the order or only the ones that surpass
        ///                            the print threshold for the destination</param>
        /// <param name="changePriceOnReroute">Whether pricing is updated for the rerouted products</param>
        /// <param name="orderHasNextDayPrints">Whether or not the order has any next day prints</param>
        /// <returns>The database key of the message to show</returns>
        private static string GetReroutingPrintThresholdMessage(bool rerouteAll, bool changePriceOnReroute, bool orderHasNextDayPrints)
        {
            string databaseKey;
            if (OrderReroutingHelper.Instance.AllowSplitOrders)
            {
                if (changePriceOnReroute)
                {
                    if (orderHasNextDayPrints)
                    {
                        databaseKey = rerouteAll ? "RSV_OrderRerouting.PrintThresholdRerouteNextDayWithPriceChange" :
                                                   "RSV_OrderRerouting.PrintThresholdPartialRerouteNextDayWithPriceChange";
                    }
                    else
                    {
                        databaseKey = rerouteAll ? "RSV_OrderRerouting.PrintThresholdRerouteWithPriceChange" :
                                                   "RSV_OrderRerouting.PrintThresholdPartialRerouteWithPriceChange";
                    }
                }
                else if (orderHasNextDayPrints)
                {
                    databaseKey = rerouteAll ? "RSV_OrderRerouting.PrintThresholdRerouteNextDay" : "RSV_OrderRerouting.PrintThresholdPartialRerouteNextDay";
                }
                else
                {
                    databaseKey = rerouteAll ? "RSV_OrderRerouting.PrintThresholdReroute" : "RSV_OrderRerouting.PrintThresholdPartialReroute";
                }
            }
            else
            {
                if (changePriceOnReroute)
                {
                    databaseKey = orderHasNextDayPrints ? "RSV_OrderRerouting.PrintThresholdRerouteNextDayWithPriceChange" :
                                                          "RSV_OrderRerouting.PrintThresholdRerouteWithPriceChange";
                }
                else
                {
                    databaseKey = orderHasNextDayPrints ? "RSV_OrderRerouting.PrintThresholdRerouteNextDay" : 
                                                          "RSV_OrderRerouting.PrintThresholdReroute";
                }
            }

            return databaseKey;
        }

        /// <summary>
        /// Shows an informative message about the reroute due to print threshold for the customer
        /// </summary>
        private static void ShowReroutingPrintThresholdMessage(string messageKey)
        {
            if (!String.IsNullOrWhiteSpace(messageKey))
            {
                KioskMessageWindowXL messageWindow = new KioskMessageWindowXL
                {
                    LabelDatabaseKeys = "Common.OK",
                    ButtonDatabaseKeys = "Dialog.Button.OK",
                    MessageDatabaseKey = messageKey,
                    AutoDismissSeconds = 30
                };

                messageWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Update cached service prints that are stored in the task managed session and kioskform session if the price changed
        /// for a service print.  This is necessary because service print prices are cached in multiple places. 
        /// </summary>
        /// <param name="pricingHelper">The current instance of the pricing helper combined between earlier orders and current order.</param>
        private void UpdateAnyCachedServicePrintsOnPriceChange(PricingHelper pricingHelper)
        {
            for (int i = 0; i < pricingHelper.Count; ++i)
            {
                PricingLineItem pricingLineItem = pricingHelper[i];
                if (ServiceLevelHelper.ProductIsServicePrint(pricingLineItem.sku))
                {
                    ServicePrint servicePrint = ServiceLevelHelper.ServicePrintFromSku(pricingLineItem.sku);
                    var taskSessionServicePrint = ServiceLevelHelper.ServicePrintFromSession(State);
                    if (taskSessionServicePrint != null &&
                        taskSessionServicePrint.ProductId == servicePrint.ProductId &&
                        taskSessionServicePrint.ServicePrintId != servicePrint.ServicePrintId)
                    {
                        ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                        var sessionState = (Hashtable)taskSession.GetBusinessObject("session-state");
                        sessionState["service-print"] = servicePrint.ServicePrintId.ToString();
                    }
                    else
                    {
                        var kdmServicePrint = ServiceLevelHelper.ServicePrintFromState(State);
                        if (kdmServicePrint != null &&
                            kdmServicePrint.ProductId == servicePrint.ProductId &&
                            kdmServicePrint.ServicePrintId != servicePrint.ServicePrintId)
                        {
                            State["service-print"] = servicePrint.ServicePrintId.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines if pay at counter is selected
        /// </summary>
        /// <returns>True if pay at counter is selected, otherwise false</returns>
        private bool IsPayAtCounterSelected()
        {
            if (State.Contains("reroute-prints-pay") &&
                State.Contains("pay-choice") && State["pay-choice"] != null)
            {
                string payChoice = State["pay-choice"].ToString();
                if (!String.IsNullOrEmpty(payChoice) && payChoice.ToLower() == "clerk")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
