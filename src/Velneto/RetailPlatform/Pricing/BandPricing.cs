namespace Velneto.RetailPlatform.Pricing
{
   //This represents a unique item for the purposes of pricing.  It has the intelligence to figure out the brand
   //of the object for the pricing use.
   //There are several basic configurations of this  object based on the required ordering item and the source of the
   //creative used based on the underling OBJECT its associated with.  This latter factor, the details of the actual underlying
   //object of this object is why I've opted not to make this object store this UNIQUELY.  Instead it is unique along with the
   //type in the PricingData which has a 2D matrix of a hash table collection where a new object is put when a new type of it is asked for.
   internal class BandPricing
   {
      public BandPricing(string _priceableItemId,
                         ePriceableItemType _type,
                         int _quantity,
                         int _numLineItemsUsingThisItem,
                         decimal _amountAcrossThingsUsingThisItem,
                         decimal _bandPrice,
                         decimal _solePrice,
                         bool _bPriceIsOverridden,
                         string _UPC)
      {
         priceableItemId = _priceableItemId;
         type = _type;
         quantity = _quantity;
         numLineItemsUsingThisItem = _numLineItemsUsingThisItem;
         bandPrice = _bandPrice;
         solePrice = _solePrice;
         amountAcrossThingsUsingThisItem = _amountAcrossThingsUsingThisItem;
         bPriceIsOverridden = _bPriceIsOverridden;
         UPC = _UPC;
      }

      public string priceableItemId;
      public ePriceableItemType type;

      public int quantity;
      public int numLineItemsUsingThisItem;
      public decimal amountAcrossThingsUsingThisItem;

      public decimal bandPrice;
      public decimal solePrice;
      public bool bPriceIsOverridden;

      public string UPC;
   }

}
