using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>How the kiosk takes payment (pay modes), from the PubPayProcessing settings.</summary>
    public class TransactionSettings
    {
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
