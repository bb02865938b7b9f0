using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Discount;

namespace Velneto.RetailPlatform.DiscountManagers
{
    /// <summary>
    /// The discounts a shopping cart may get: those the settings name under ShoppingCart\Discounts (value name: the
    /// discount's name; value: its configuration, an XML file's path or the XML itself), each made for the barcode
    /// type the receipt prints. A discount that needs no code goes into the cart at once; one that needs a code is
    /// found by the code the customer enters. A discount is given once per cart (MarkUsed).
    /// </summary>
    public class ActiveDiscountMgr
    {
        public const string DiscountsKey = "ShoppingCart\\Discounts";

        private readonly List<IDiscount2> mDiscounts = new List<IDiscount2>();
        private readonly List<string> mUsed = new List<string>();
        private readonly LoggingHelper mLog = new LoggingHelper("ActiveDiscountMgr");

        public ActiveDiscountMgr(string barcodeType)
        {
            if (!Cfg.KeyExists(DiscountsKey))
            {
                return;
            }
            foreach (string name in Cfg.GetValueNames(DiscountsKey))
            {
                try
                {
                    mDiscounts.Add(new Discount(name, Cfg.GetString(DiscountsKey, name), barcodeType));
                }
                catch (Exception e)
                {
                    mLog.LogErr("The discount \"{0}\" is left out: {1}", name, e.Message);
                }
            }
        }

        /// <summary>The discounts not used yet that apply without a code.</summary>
        public IEnumerable<IDiscount2> GetDiscountsThatDoNotRequireCodes
        {
            get { return Unused(false); }
        }

        /// <summary>Whether a discount not used yet waits for a code.</summary>
        public bool HaveDiscountsThatRequireCodes
        {
            get { return Unused(true).GetEnumerator().MoveNext(); }
        }

        /// <summary>A copy, holding <paramref name="code"/>, of the unused discount that the code belongs to; null when none does.</summary>
        public IDiscount2 GetDiscountByCode(string code)
        {
            foreach (IDiscount2 discount in Unused(true))
            {
                if (discount.CodeBelongsToMe(code))
                {
                    IDiscount2 copy = discount.Clone();
                    copy.Code = code;
                    return copy;
                }
            }
            return null;
        }

        /// <summary>The texts the unused discounts hold under <paramref name="infoName"/>.</summary>
        public IEnumerable<string> GetInfoKey(string infoName)
        {
            List<string> texts = new List<string>();
            foreach (IDiscount2 discount in mDiscounts)
            {
                if (!mUsed.Contains(discount.Name))
                {
                    string text = discount.GetInfoKey(infoName);
                    if (text != null)
                    {
                        texts.Add(text);
                    }
                }
            }
            return texts;
        }

        /// <summary>The discount <paramref name="discountName"/> is in the cart: it is offered no more.</summary>
        public void MarkUsed(string discountName)
        {
            if (!mUsed.Contains(discountName))
            {
                mUsed.Add(discountName);
            }
        }

        private IEnumerable<IDiscount2> Unused(bool acceptsCode)
        {
            List<IDiscount2> found = new List<IDiscount2>();
            foreach (IDiscount2 discount in mDiscounts)
            {
                if (discount.AcceptsCode == acceptsCode && !mUsed.Contains(discount.Name))
                {
                    found.Add(discount);
                }
            }
            return found;
        }
    }
}
