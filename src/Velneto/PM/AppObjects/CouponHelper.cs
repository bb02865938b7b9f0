using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The receipt coupon the kiosk offers (settings under Coupon): an order that holds at least Product1Threshold
    /// copies of Product1 earns it; the coupon is worth CouponProductQuantity of CouponProduct, carries a barcode,
    /// up to five limitation lines, directions for the staff and, when ExpirationDays is set, the date it expires.
    /// </summary>
    public class CouponHelper
    {
        public const string CouponKey = "Coupon";

        public bool CouponEnabled { get { return Cfg.GetBool(CouponKey, "Enabled", false); } }
        public string CouponID { get { return Text("ID"); } }
        public string CouponDescription { get { return Text("Description"); } }
        public string Product1 { get { return Text("Product1"); } }
        public int Product1Threshold { get { return Cfg.GetInt(CouponKey, "Product1Threshold", 1); } }
        public string CouponProduct { get { return Text("CouponProduct"); } }
        public int CouponProductQuantity { get { return Cfg.GetInt(CouponKey, "CouponProductQuantity", 1); } }
        public string CouponProductString { get { return Text("CouponProductString"); } }
        public string CouponValueString { get { return Text("CouponValueString"); } }
        public string CouponBarcode { get { return Text("Barcode"); } }
        public string Directions { get { return Text("Directions"); } }
        public string Limitation1 { get { return Text("Limitation1"); } }
        public string Limitation2 { get { return Text("Limitation2"); } }
        public string Limitation3 { get { return Text("Limitation3"); } }
        public string Limitation4 { get { return Text("Limitation4"); } }
        public string Limitation5 { get { return Text("Limitation5"); } }

        private static string Text(string name)
        {
            return Cfg.GetString(CouponKey, name, string.Empty);
        }

        /// <summary>Whether the priced order holds at least Product1Threshold copies of Product1.</summary>
        public bool reachThreshold(PricingHelper pricing)
        {
            int copies = 0;
            for (int i = 0; i < pricing.Count; i++)
            {
                PricingLineItem item = pricing[i];
                if (item.type == PricingLineItem.LineType.Product && string.Equals(item.identifier, Product1, StringComparison.OrdinalIgnoreCase))
                {
                    copies += item.quantity;
                }
            }
            return copies > 0 && copies >= Product1Threshold;
        }

        /// <summary>The date the coupon expires (ExpirationDays from today, short form); empty when it does not.</summary>
        public string getCouponExpirationDate()
        {
            int days = Cfg.GetInt(CouponKey, "ExpirationDays", 0);
            return days > 0 ? DateTime.Today.AddDays(days).ToShortDateString() : string.Empty;
        }
    }
}
