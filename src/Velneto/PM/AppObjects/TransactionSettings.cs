using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>How the kiosk takes payment (pay modes), from the PubPayProcessing settings.</summary>
    public class TransactionSettings
    {
        private static readonly TransactionSettings instance = new TransactionSettings();

        /// <summary>The kiosk's transaction settings.</summary>
        public static TransactionSettings Instance
        {
            get { return instance; }
        }

        /// <summary>The kiosk key card payments of a transaction (their amounts, decimal).</summary>
        public class PaymentRecord
        {
            public ArrayList paymentAmount = new ArrayList();
        }

        /// <summary>The kiosk key card payments recorded in the task's state (none recorded: an empty record).</summary>
        public PaymentRecord GetPaymentRecord(State state)
        {
            PaymentRecord record = state["PaymentRecord"] as PaymentRecord;
            if (record == null)
            {
                record = new PaymentRecord();
                state["PaymentRecord"] = record;
            }
            return record;
        }

        /// <summary>Items left the task's order (011 FormReviewOrderItems): the kiosk key card payments recorded against
        /// the former total are dropped.</summary>
        public void ItemRemoved(State state)
        {
            state.Remove("PaymentRecord");
        }

        /// <summary>The total of the task's order: the session's pricing helper, refreshed from its cart.</summary>
        public decimal GetOrderTotal(State state)
        {
            PricingHelper pricing = (PricingHelper)Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(state.TaskId).GetBusinessObject("pricing-helper");
            pricing.Refresh();
            return pricing.Total;
        }

        /// <summary>The retailer's kiosk key card ID (PubPayProcessing KKCRetailerID).</summary>
        public string GetKKCRetailerID()
        {
            return Cfg.GetString("PubPayProcessing", "KKCRetailerID", "");
        }

        /// <summary>The retailer's optional kiosk key card ID (PubPayProcessing KKCOptRetailerID).</summary>
        public string GetKKCOptRetailerID()
        {
            return Cfg.GetString("PubPayProcessing", "KKCOptRetailerID", "");
        }

        /// <summary>The small retailer flag of the kiosk key cards (PubPayProcessing KKCSmallFlag; empty: "FF FF").</summary>
        public string GetKKCSmallFlag()
        {
            return Cfg.GetString("PubPayProcessing", "KKCSmallFlag", "");
        }

        /// <summary>The kiosk key card internal ID (manufacturer, retailer and sub ID, PubPayProcessing KKCInternalID).</summary>
        public string GetKKCInternalID()
        {
            return Cfg.GetString("PubPayProcessing", "KKCInternalID", "");
        }

        /// <summary>The kind of card swiped at the magnetic card reader (PubPayProcessing MagTekPayType; 0: credit card).</summary>
        public int GetMagTekPayType()
        {
            return Cfg.GetInt("PubPayProcessing", "MagTekPayType", 0);
        }

        /// <summary>True when customers may pay with a kiosk key card (PubPayProcessing KKCPayMode).</summary>
        public static bool KKCPayModeActivated
        {
            get { return Cfg.GetBool("PubPayProcessing", "KKCPayMode", false); }
        }

        /// <summary>True when the customer picks how to pay (PubPayProcessing PayMode "UserSelect", the default);
        /// a POS may set another pay mode after its scans.</summary>
        public static bool IsPayModeAskUser
        {
            get { return string.Equals(Cfg.GetString("PubPayProcessing", "PayMode", "UserSelect"), "UserSelect", System.StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>True when customers may pay some other way than at the clerk (a kiosk key card).</summary>
        public static bool IsAnyPayModeActiveBesidesClerk
        {
            get { return KKCPayModeActivated; }
        }
    }
}
