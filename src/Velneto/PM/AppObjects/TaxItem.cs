using Velneto.RetailPlatform.Pricing;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// A tax of the kiosk's pricing data (its id, name and rate), as the TLog names the order's taxes.
    /// </summary>
    public class TaxItem
    {
        public string Id;
        public string Name;
        public decimal Rate;

        /// <summary>The taxes of the pricing data, in its order.</summary>
        public static TaxItem[] GetTaxItems()
        {
            PricingData pd = PricingData.GetSingleton();
            int count = pd.GetNumberOfPriceableItems(ePriceableItemType.PRICEABLE_ITEM_TAX);
            TaxItem[] taxes = new TaxItem[count];
            for (int i = 0; i < count; i++)
            {
                string[] itemsTaxed, taxesTaxed;
                eRoundRuleType roundRule;
                taxes[i] = new TaxItem();
                pd.GetTaxData(i, out taxes[i].Id, out taxes[i].Name, out taxes[i].Rate, out roundRule, out itemsTaxed, out taxesTaxed);
            }
            return taxes;
        }
    }
}
