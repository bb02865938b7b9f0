/*
 * Defines two order-line kinds, Charge and Promotion, that hold a description, a SKU, a quantity
 * and a unit price, list those values in a WinForms ListBox, and turn them into an ISIXML
 * OrderLineType. Both classes build the line the same way: the line ID comes from the caller's
 * index, a product code and a SKU code are added only when their strings are non-empty, and
 * pricing with tax is added only on request. Each CreateOrderLine call remembers its result, so
 * LastOrderLine gives the line from the most recent call. Promotion also adds a promotion
 * reference ID built from the same index.
 */
using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.ISIXML;
using System.Windows.Forms;

namespace SampleCRIBClient
{
    /// <summary>
    /// Order line sent as a Special product type that is never printable.
    /// </summary>
    public class Charge : IOrderLine
    {
        public Charge(String description, String sku, Int32 quantity, Decimal unitPrice)
        {
            Description = description;
            SKU = sku;
            Quantity = quantity;
            UnitPrice = unitPrice;
            Links = new List<IOrderLine>();
        }

        public String Description { get; set; }
        public String SKU { get; set; }
        public List<IOrderLine> Links { get; set; }
        public Int32 Quantity { get; set; }
        /// <summary>
        /// The setter rounds to two decimals with Math.Round's default round-half-to-even rule, so
        /// 1.005 is stored as 1.00 and 1.015 as 1.02.
        /// </summary>
        public Decimal UnitPrice
        {
            get
            {
                return mUnitPrice;
            }

            set
            {
                mUnitPrice = Math.Round(value, 2);
            }
        }

        /// <summary>
        /// Appends indented lines to the ListBox after any existing items. Description and SKU must
        /// not be null, because their Length is read. Empty strings are skipped, and the link count
        /// is shown only when it is above zero.
        /// </summary>
        public void Summarize(ListBox summary)
        {
            ListBox.ObjectCollection summaryItems = summary.Items;
            summaryItems.Add("Charge:");

            if (Description.Length != 0)
            {
                summaryItems.Add("        Description:  \"" + Description + "\"");
            }
            if(SKU.Length != 0)
            {
                summaryItems.Add("        SKU:  \"" + SKU + "\"");
            }
            summaryItems.Add("        Quantity:  " + Quantity.ToString());
            summaryItems.Add("        Unit Price:  " + UnitPrice.ToString("F2"));
            if (Links.Count > 0)
            {
                summaryItems.Add("        Links to Products:  " + Links.Count.ToString());
            }
        }

        /// <summary>
        /// Returns a new OrderLineType on each call; the index sets the line ID, so index 3 gives
        /// "OrderLine_3".
        /// </summary>
        public OrderLineType CreateOrderLine(int index, Boolean includePricing, bool includeSubtotal, CurrencyType currency, Decimal taxPercent, List<Asset> usedAssets)
        {
            OrderLineType ret = new OrderLineType();
            ret.OrderLineID = "OrderLine_" + index.ToString();
            ret.ProductType = ProductTypeType.Special;
            ret.ProductTypeSpecified = true;
            ret.Printable = false;

            // With an empty description no ProductCode is emitted at all, not even the fixed
            // "charge" value.
            if(Description.Length > 0)
            {
                ret.ProductCode = new OrderLineTypeProductCode();
                ret.ProductCode.Value = "charge";
                if(Description.Length > 0)
                {
                    ret.ProductCode.Description = Description;
                }
            }

            if(SKU.Length > 0)
            {
                ret.AdditionalProductCode = new OrderLineTypeAdditionalProductCode[1];
                ret.AdditionalProductCode[0] = new OrderLineTypeAdditionalProductCode();
                ret.AdditionalProductCode[0].ProductCode = SKU;
                ret.AdditionalProductCode[0].Type = "SKU";
            }

            // A zero or negative quantity leaves the Quantity string unset instead of writing "0".
            if(Quantity > 0)
            {
                ret.Quantity = Quantity.ToString();
            }

            if (includePricing)
            {
                Decimal unitPrice = UnitPrice;
                // The subtotal uses the already-rounded unit price, so it is exact for whole
                // quantities.
                Decimal subtotal = UnitPrice * Quantity;
                Decimal finalUnitPrice = unitPrice;
                Decimal finalSubtotal = subtotal;

                // Tax multiplies by (100 + taxPercent) / 100 and rounds to three decimals. For
                // price 2.50, quantity 3 and tax 8, the factor is 1.08, TotalEach is 2.700 and
                // Total is 8.100. A tax of zero or below leaves the totals equal to the pre-tax
                // values.
                if (taxPercent > 0.0m)
                {
                    finalUnitPrice = Math.Round(UnitPrice * ((100.0m + taxPercent) / 100.0m), 3);
                    finalSubtotal = Math.Round(Quantity * UnitPrice * ((100.0m + taxPercent) / 100.0m), 3);
                }

                ret.Priceable = new PriceableType();
                ret.Priceable.Pricing = new PricingType();

                // includeSubtotal chooses which figures are flagged as specified: the two pre-tax
                // subtotal fields when true, TotalEach when false. Total is set in both cases with
                // no flag assigned here.
                ret.Priceable.Pricing.currency = currency;
                ret.Priceable.Pricing.SubTotalEach = unitPrice;
                ret.Priceable.Pricing.SubTotalEachSpecified = includeSubtotal;
                ret.Priceable.Pricing.SubTotal = subtotal;
                ret.Priceable.Pricing.SubTotalSpecified = includeSubtotal;
                ret.Priceable.Pricing.Total = finalSubtotal;
                ret.Priceable.Pricing.TotalEach = finalUnitPrice;
                ret.Priceable.Pricing.TotalEachSpecified = !includeSubtotal;
            }

            // Kept so LastOrderLine can return it later; the next call replaces it.
            mLastOrderLine = ret;
            return ret;

        }

        /// <summary>
        /// Null until CreateOrderLine has run once.
        /// </summary>
        public OrderLineType LastOrderLine
        {
            get
            {
                return mLastOrderLine;
            }
        }
        OrderLineType mLastOrderLine;
        decimal mUnitPrice = 0;
    }


    /// <summary>
    /// Same shape and pricing as Charge, but the line is sent as a Promotion product type, with the
    /// fixed product code "promotion" and a promotion reference ID.
    /// </summary>
    public class Promotion : IOrderLine
    {
        public Promotion(String description, String sku, Int32 quantity, Decimal unitPrice)
        {
            Description = description;
            SKU = sku;
            Quantity = quantity;
            UnitPrice = unitPrice;
            Links = new List<IOrderLine>();
        }

        public String Description { get; set; }
        public String SKU { get; set; }
        public List<IOrderLine> Links { get; set; }
        public Int32 Quantity { get; set; }
        public Decimal UnitPrice
        {
            get
            {
                return mUnitPrice;
            }

            set
            {
                mUnitPrice = Math.Round(value, 2);
            }
        }

        public void Summarize(ListBox summary)
        {
            ListBox.ObjectCollection summaryItems = summary.Items;
            summaryItems.Add("Promotion:");

            if (Description.Length != 0)
            {
                summaryItems.Add("        Description:  \"" + Description + "\"");
            }
            if (SKU.Length != 0)
            {
                summaryItems.Add("        SKU:  \"" + SKU + "\"");
            }
            summaryItems.Add("        Quantity:  " + Quantity.ToString());
            summaryItems.Add("        Unit Price:  " + UnitPrice.ToString("F2"));
            if (Links.Count > 0)
            {
                summaryItems.Add("        Links to Products:  " + Links.Count.ToString());
            }
        }

        public OrderLineType CreateOrderLine(int index, Boolean includePricing, bool includeSubtotal, CurrencyType currency, Decimal taxPercent, List<Asset> usedAssets)
        {
            OrderLineType ret = new OrderLineType();
            ret.OrderLineID = "OrderLine_" + index.ToString();
            ret.ProductType = ProductTypeType.Promotion;
            ret.ProductTypeSpecified = true;
            ret.Printable = false;

            // As in Charge, an empty description means the line carries no ProductCode.
            if (Description.Length > 0)
            {
                ret.ProductCode = new OrderLineTypeProductCode();
                ret.ProductCode.Value = "promotion";
                if (Description.Length > 0)
                {
                    ret.ProductCode.Description = Description;
                }
            }

            if (SKU.Length > 0)
            {
                ret.AdditionalProductCode = new OrderLineTypeAdditionalProductCode[1];
                ret.AdditionalProductCode[0] = new OrderLineTypeAdditionalProductCode();
                ret.AdditionalProductCode[0].ProductCode = SKU;
                ret.AdditionalProductCode[0].Type = "SKU";
            }

            // Lines with a zero or negative quantity carry no Quantity value.
            if (Quantity > 0)
            {
                ret.Quantity = Quantity.ToString();
            }

            // Set whether or not pricing is included, and tied to the same index as the line ID:
            // index 4 gives "OrderLine_4" and "PromoRef_4".
            ret.PromotionRefID = "PromoRef_" + index.ToString();

            if (includePricing)
            {
                Decimal unitPrice = UnitPrice;
                Decimal subtotal = UnitPrice * Quantity;
                Decimal finalUnitPrice = unitPrice;
                Decimal finalSubtotal = subtotal;

                // Tax is applied as in Charge. For price 10.00, quantity 2 and tax 5, TotalEach is
                // 10.500 and Total is 21.000.
                if (taxPercent > 0.0m)
                {
                    finalUnitPrice = Math.Round(UnitPrice * ((100.0m + taxPercent) / 100.0m), 3);
                    finalSubtotal = Math.Round(Quantity * UnitPrice * ((100.0m + taxPercent) / 100.0m), 3);
                }

                ret.Priceable = new PriceableType();
                ret.Priceable.Pricing = new PricingType();

                // The same specified-flag rule as Charge applies. The pre-tax fields are flagged
                // only when includeSubtotal is true, and TotalEach is flagged only when it is
                // false.
                ret.Priceable.Pricing.currency = currency;
                ret.Priceable.Pricing.SubTotalEach = unitPrice;
                ret.Priceable.Pricing.SubTotalEachSpecified = includeSubtotal;
                ret.Priceable.Pricing.SubTotal = subtotal;
                ret.Priceable.Pricing.SubTotalSpecified = includeSubtotal;
                ret.Priceable.Pricing.Total = finalSubtotal;
                ret.Priceable.Pricing.TotalEach = finalUnitPrice;
                ret.Priceable.Pricing.TotalEachSpecified = !includeSubtotal;
            }

            // Overwrites any earlier line, so LastOrderLine shows only the newest result.
            mLastOrderLine = ret;
            return ret;

        }

        public OrderLineType LastOrderLine
        {
            get
            {
                return mLastOrderLine;
            }
        }
        OrderLineType mLastOrderLine;
        decimal mUnitPrice = 0;
    }
}
