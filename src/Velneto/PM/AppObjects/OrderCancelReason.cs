using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Net2RetailServices;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The reason an operator gives for cancelling a Net2Retail order in order management (when the kiosk asks for
    /// one: Net2RetailDisplaySettings\Settings AskForOrderCancelledReason). The option picked in the reason dialog
    /// (1 completed anyway, 2 out of media, 3 printer error, 4 customer request, 5 other, with the operator's text)
    /// becomes the order status detail OC1..OC5, kept on the order as the attributes N2RCancelReasonCode and
    /// N2RCancelReasonCodeDesc, which the order tracker reports to Net2Retail.
    /// </summary>
    public class OrderCancelReason
    {
        public const string ReasonCodeAttribute = "N2RCancelReasonCode";
        public const string ReasonDescriptionAttribute = "N2RCancelReasonCodeDesc";

        private static readonly OrderStatusDetail[] Options =
        {
            OrderStatusDetail.OC1_ORDER_CANCELED_BUT_COMPLETED,
            OrderStatusDetail.OC2_ORDER_CANCELED_OUT_OF_MEDIA,
            OrderStatusDetail.OC3_ORDER_CANCELED_PRINTER_ERROR,
            OrderStatusDetail.OC4_ORDER_CANCELED_CUSTOMER_REQUEST,
            OrderStatusDetail.OC5_ORDER_CANCELED_REASON_OTHER
        };

        private static LoggingHelper _logger = new LoggingHelper("OrderCancelReason");

        public bool AskForOrderCancelledReasonEnabled
        {
            get { return Cfg.GetBool(@"Net2RetailDisplaySettings\Settings", "AskForOrderCancelledReason", false); }
        }

        /// <summary>
        /// Keeps the reason of option (1..5) on the order orderId: reasonCode is the status detail it stands for,
        /// reasonDescription the operator's text, or the status detail's name when the operator gave none.
        /// </summary>
        public void SetReasonCodeAndDescForOption(int orderId, int option, string reasonText, out string reasonCode, out string reasonDescription)
        {
            OrderStatusDetail detail = Options[Math.Max(1, Math.Min(option, Options.Length)) - 1];
            reasonCode = detail.ToString();
            reasonDescription = string.IsNullOrEmpty(reasonText) ? reasonCode : reasonText;

            IBusinessObj order = null;
            try
            {
                order = new BOFactory().GetBO("Order", orderId, true);
                IRow row = (IRow)order;
                IRowCollection attributes = (row.GetChild("OrderAttributeCollection", false) ?? row.AddChild("OrderAttributeCollection")) as IRowCollection;
                SetAttribute(attributes, ReasonCodeAttribute, reasonCode);
                SetAttribute(attributes, ReasonDescriptionAttribute, reasonDescription);
                order.Update(true);
            }
            catch (Exception e)
            {
                _logger.LogErr("Cannot keep the cancel reason {0} on order {1}: {2}", reasonCode, orderId, e.ToString());
            }
            finally
            {
                if (order != null)
                    order.Dispose();
            }
        }

        private static void SetAttribute(IRowCollection attributes, string name, string value)
        {
            IRow[] rows = attributes.FindRows("(AttributeName='" + name + "')");
            IRow row = rows.Length > 0 ? rows[0] : attributes.AddRow();
            row["AttributeName"] = name;
            row["AttributeValue"] = value;
        }
    }
}
