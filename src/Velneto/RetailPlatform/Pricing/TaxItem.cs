namespace Velneto.RetailPlatform.Pricing
{
   //This class helps hold the tax by local jurisdiction as applicable for use
   //when the pricing item is computing price information.
   internal class TaxItem
   {
      public string id;
      public string name;
      public eRoundRuleType eRoundRule;
      public decimal rate;
      public string[] taxIdsTaxed;
      public string[] priceableItemsIdsTaxed;

      public decimal amount;
      public decimal amountBeforeRounding;
   }
}
