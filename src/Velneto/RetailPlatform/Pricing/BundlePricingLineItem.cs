namespace Velneto.RetailPlatform.Pricing
{
   //This class helps hold the details of the bundle parts when an order
   //as specified the parts of a bundle (ordered a bundle).  
   internal class BundlePricingLineItem
   {
      public string id;
      public string name;
      public string dest;
      public string tier;
      public string creativepricegroup;

      public int quantityOrdered;
      public int quantityDefinedForBundle;
   }

}
