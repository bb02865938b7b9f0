namespace Velneto.PM.Views.Checkout
{
    using System;
    using System.Collections;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.CommonForms;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ShoppingCart.Conversion;

    /// <summary>
    /// Controller of the checkout's order creation step (a FormDummy view, after the order summary's checkout): MIKE
    /// converts the customer's cart into the session's order (the order accessor's), then the order's id goes into the
    /// session state as CURRENTORDERID (read by the customer info, receipt, fulfilling, output progress and thanks
    /// screens) and the result as ORDERCREATIONRESULT. Navigates "continue", or "error" when the conversion failed or
    /// left products in error (the create order error screen removes them).
    /// </summary>
    public class CreateOrderController : KioskFormController, IDummyController
    {
        private const string NavContinue = "continue";
        private const string NavError = "error";

        private LoggingHelper _logger;
        private bool _converted;

        public CreateOrderController(Navigator navigator)
            : base(navigator)
        {
        }

        public void ThinkAndNavigate(ViewSettings viewSettings)
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = (MIKE)session.GetBusinessObject("mike");
            IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

            _converted = false;
            mike.OnConvertToOrderEvent += OnConvertToOrderEvent;
            try
            {
                mike.CreateOrder();
            }
            catch (Exception ex)
            {
                Logger.LogErr("ThinkAndNavigate - creating the order failed: {0}", ex.ToString());
            }
            finally
            {
                mike.OnConvertToOrderEvent -= OnConvertToOrderEvent;
            }

            bool created = _converted && mike.ProductsInError().Length == 0;
            if (orderAccessor.Order != null)
            {
                sessionState["CURRENTORDERID"] = (int)orderAccessor.Order.Id;
            }
            sessionState["ORDERCREATIONRESULT"] = created;
            Logger.LogInfo("ThinkAndNavigate - order {0} created: {1}", sessionState["CURRENTORDERID"], created);
            Navigate(created ? NavContinue : NavError);
        }

        private void OnConvertToOrderEvent(object sender, ConvertToOrderEventArgs args)
        {
            if (args.EventType == ConvertToOrderEventArgs.ConvertToOrderEventType.Completed)
            {
                _converted = args.CompletionStatus == ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Success;
            }
        }

        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("CreateOrderController");
                }
                return _logger;
            }
        }
    }
}
