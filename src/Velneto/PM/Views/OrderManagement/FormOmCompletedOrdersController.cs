using System;
using System.Collections;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using static Velneto.RetailPlatform.Pricing.PricingCalculator;
using Velneto.PM.CommonForms;
using System.Windows.Forms;


namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Controller for handling the Completed Orders Queue Form
	/// </summary>
    public class FormOmCompletedOrdersController : FormOmOrderQueueBaseController, FormOmOrderQueueBase.IController
    {
        private static object _lock1 = new object();

        private PleaseWaitDialog _pleaseWaitBox = null;

        protected override OmOrderCollection MyOrderCollection
        {
            get 
            {
                return _omOrderMonitor.CompletedOrders;
            }
        }

        private string MyPleaseWaitDialog
        {
            set
            {
                if (value == null)
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;  // hide this when next form is coming up
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else
                {
                    _pleaseWaitBox = new PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.ProductDescriptionMedium);
                    _pleaseWaitBox.Visible = true;
                    _pleaseWaitBox.Update();
                }
            }
        }

        public FormOmCompletedOrdersController(Navigator navigator)
			:base(navigator)
		{
		}

        /// <summary>Ask the OrderMonitor to load CompletedOrders.</summary>
        public override void EnteringForm()
        {
            if (_omOrderMonitor.IsLoadCompletedOrdersOnDemand == true)
            {
                // time spent loading CompletedOrders info into businessObject.
                MyPleaseWaitDialog = "Dialog.PleaseWait";
            }

            _omOrderMonitor.LoadCachedCompletedOrders();
            MyPleaseWaitDialog = null;
        }

        /// <summary>
        /// Ask the OrderMonitor to dispose CompletedOrders info from businessObject.
        /// </summary>
        protected override void PrepToExit()
        {
            base.PrepToExit();
            _omOrderMonitor.RemoveCachedCompletedOrders();
        }

        //task buttons event trigger this method, and it handles all the button presses
		public override void TaskButtonPressed(int whichButton, ArrayList selectedOrders)
		{
            switch ((EnumOmTaskButtons)whichButton)
            {
                case EnumOmTaskButtons.Release:
                    _omOrderMonitor.MonitorFulfillment += DoNavigation;
                    _omOrderMonitor.CompletedOrders.CloneOrders(selectedOrders);
                    _omOrderMonitor.MonitorFulfillment -= DoNavigation;
                    break;
                case EnumOmTaskButtons.Delete:
                    _omOrderMonitor.CompletedOrders.PurgeOrders(selectedOrders, false);
                    break;
                case EnumOmTaskButtons.Hold:
                    _omOrderMonitor.CompletedOrders.PrintReceipts(selectedOrders, false);
                    break;
                case EnumOmTaskButtons.TimesRelease:
                    if (selectedOrders.Count == 1)
                    {
                        int orderIdx = (int)selectedOrders[0];
                        this.State["CURRENT-ORDERID"] = MyOrderCollection[orderIdx].OrderID;
                        this.Navigate("DetailsN2R");
                    }
                    break;
                default:
                    _logger.LogWarn("TaskButtonPressed with unsupported button number of : " + whichButton.ToString());
                    break;
            }
		}

        /// <summary>
        /// Returns the associated audit message for the specified task button
        /// </summary>
        /// <param name="whichButton">The task button id for which the audit message is requested</param>
        /// <returns>The string id of the audit message, as defined in Audit.xml</returns>
        public override String TaskButtonAuditMessage(int whichButton, ArrayList selectedOrders)
        {
            EnumOmTaskButtons taskButton = (EnumOmTaskButtons)whichButton;
            string auditMsg = "";

            if ((taskButton == EnumOmTaskButtons.Release) && _omOrderMonitor.CompletedOrders.AnyNonRemakableProducts(selectedOrders))
            {
                auditMsg = "FormOmOrderQueueBase.WarnNoRemake";
            }

            return auditMsg;
        }
        
        public override bool TaskButtonEnabled(int buttonNumber, ArrayList selectedList, bool inclusive)
        {
            bool enabled = false;

            // always lock collection before accessing CurrentQueue
            lock (MyOrderCollection)
            {
                // update these buttons' enable/disable status

                switch ((EnumOmTaskButtons)buttonNumber)
                {
                    case EnumOmTaskButtons.Release:
                        if ((selectedList != null) && (selectedList.Count > 0))
                        {
                            enabled = true;
                            // if we selected multiple orders and if any of them is a satellite order, we don't allow release 
                            for (int listIndex = 0; listIndex < selectedList.Count; listIndex++)
                            {
                                int idx = (int)selectedList[listIndex];
                                if ((idx < MyOrderCollection.Count) && MyOrderCollection[idx].IsSatelliteOrder)
                                {
                                    enabled = false;
                                    break;
                                }
                            }                            
                        }
                        break;
                    case EnumOmTaskButtons.TimesRelease:
                        // only enable TR btn for single order select.
                        if ((selectedList != null) && (selectedList.Count == 1))
                        {
                            enabled = true;
                        }
                        break;
    
                    default:
                        if ((selectedList != null) && (selectedList.Count > 0))
                        {  
                            enabled = true;   
                        }
                        break;                        
                }
            }   // end lock
            return enabled;
        }

        /// <summary>Get order status tag string, and update its order status if not finished.</summary>
        /// <remarks> Override method, it not only returns tag string, but also updates order status if not finished.
        /// So we scheduled the order updating only when needed.
        /// </remarks>
        /// <param name="idx">Index of the order in the current queue</param>
        /// <returns>Order status tag string</returns>
        public override string GetOrderStatusTag(int idx)
        {
            string retTag = base.GetOrderStatusTag(idx);

            // if status is not finished
            if ((retTag == "FormOmOrderQueueBase.StatusActive") ||
                (retTag == "FormOmOrderQueueBase.StatusPending") ||
                (retTag == "FormOmOrderQueueBase.StatusPaused"))
            {
                _logger.LogInfo("GetOrderStatusTag using ThreadPool to UpdateOrderInfo() ...");
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateOrder_ThreadProc), idx);                
            }
            return retTag;
        }

        public override bool IsCompletedOrderPrivate(int orderId)
        {
            lock (MyOrderCollection)
            {
                OmOrderInfo order = null;
                foreach (OmOrderInfo oi in MyOrderCollection)
                {
                    if (orderId == oi.OrderID)
                    {
                        order = oi;
                        break;
                    }
                }
                if (order != null)
                {
                    return order.IsOrderPrivate;
                }
            }
            return false;
        }

        public override string GetCompletedOrderPin(int orderId)
        {
            lock (MyOrderCollection)
            {
                OmOrderInfo order = null;
                foreach (OmOrderInfo oi in MyOrderCollection)
                {
                    if (orderId == oi.OrderID)
                    {
                        order = oi;
                        break;
                    }
                }
                if (order != null)
                {
                    return order.CompletedOrderPin;
                }
            }
            return "";
        }

        public override int GetIncorrectPinChecks()
        {
            int incorrectPinChecks = 5;
            incorrectPinChecks = Cfg.GetInt("CompletedOrderPrivacySettings\\", "IncorrectPinChecks");
            return incorrectPinChecks;
        }

        public override void DeleteOrder(ArrayList orderIds)
        {
            _omOrderMonitor.CompletedOrders.PurgeOrders(orderIds, true);
        }



        /// <summary>
        /// Returns true if the task button is to be displayed, false if not
        /// </summary>
        /// <param name="whichButton">The id of the task button: 0,1,2, ...</param>
        /// <returns>True if the specified task button is to be displayed</returns>
        public override bool TaskButtonVisible(int whichButton)
        {
            bool visible = false;

            EnumOmTaskButtons taskButton = (EnumOmTaskButtons)whichButton;

            switch (taskButton)
            {
                case EnumOmTaskButtons.Release:
                    visible = true;
                    break;

                case EnumOmTaskButtons.Delete:
                    visible = true;
                    break;

                case EnumOmTaskButtons.Hold:
                    visible = ReceiptSettingHelper.PrinterEnabled;
                    break;

                case EnumOmTaskButtons.TimesRelease:
                    // on Complete queue, will display only if in N2R mode.
                    bool isOrderV3 = Cfg.GetBool("Net2RetailDynamic", "IsRegistered", false);
                    visible = isOrderV3;
                    break;
    
                default:
                    _logger.LogWarn("TaskButtonVisible with unsupported button number of : " + whichButton.ToString());
                    break;
            }
            return visible;
        }

        /// <summary>
        /// This method will be triggered by ThreadPool, to update order info.
        /// It could be safely called multiple times.
        /// </summary>
        /// <param name="objOrderIdx">The order index that user selecting in queue page, this param is passed by ThreadPool.QueueUserWorkItem(WaitCallback callBack, object state)</param>
        private void UpdateOrder_ThreadProc(Object objOrderIdx)
        {   
            // only one update runs at a time; give up if the lock can't be taken within a second.
            if (System.Threading.Monitor.TryEnter(_lock1,1000)) 
            {
                try
                {
                    int orderIdx = (int)objOrderIdx;
                    if (orderIdx < MyOrderCollection.Count)
                    {
                        MyOrderCollection[orderIdx].UpdateOrderInfo();
                    }                  
                }
                catch (Exception ex)
                {
                    _logger.LogInfo("UpdateOrder_ThreadProc exception:{0}", ex.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(_lock1);
                }
            }
        }



    }  // FormOmCompletedOrdersController
}
