using System;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Payment
{
    /// <summary>How a card is paid with.</summary>
    public enum PaymentType
    {
        Payment,
        Credit,
        Debit,
        Gift,
        Check
    }

    /// <summary>Whether a payment went through.</summary>
    public enum PaymentStatusCode
    {
        SUCCESS,
        FAILURE
    }

    /// <summary>What the start of a payment processor found.</summary>
    public enum InitError
    {
        NO_ERROR,
        GENERAL_ERROR
    }

    /// <summary>The outcome of a payment: its status, why it failed, and what the payment solution approved.</summary>
    public class Result
    {
        public PaymentStatusCode Status { get; set; }
        public PaymentFailureCode FailureReason { get; set; }
        public string ErrorDetails { get; set; }
        public string AuthNumber { get; set; }
        public string CardNumber { get; set; }
        public string TerminalID { get; set; }
        public PaymentType CardType { get; set; }
        public string CardTypeDetail { get; set; }
        public string AmountApproved { get; set; }
        public string CardExpiration { get; set; }
    }

    /// <summary>
    /// Base of the kiosk's payment processors (the bridges to a retailer's payment solution): a purchase, the
    /// terminal's health, the receipt text, and the event that a purchase is done.
    /// </summary>
    public abstract class RetailPaymentBase
    {
        protected LoggingHelper m_logger;
        protected Result m_Result = new Result();
        protected string m_sReceiptData;
        protected string m_sDetailedError;

        /// <summary>Raised when a purchase has ended, paid or not.</summary>
        public event EventHandler PaymentDone;

        public abstract InitError Initialize();
        public abstract bool RequiresReceipt { get; }
        public abstract bool RequiresRunTimePaymentTypeGUI { get; }
        public abstract Result Purchase(PaymentType cardType, string refNum, string amount, string track1Data, string track2Data);
        public abstract int CloseBatch();
        public abstract Result DoDiagnostic();
        public abstract bool TerminalHealthCheck();
        public abstract void CancelCurrentPurchase();
        public abstract string GetErrorDetail();
        public abstract string GetTerminalDevInfo();
        public abstract Result RecoverTransactionRequired();
        public abstract string FormattedReceipt { get; }

        protected void FirePaymentDoneEvent()
        {
            EventHandler handler = PaymentDone;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
