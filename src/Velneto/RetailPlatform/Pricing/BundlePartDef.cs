/*
 * Holds one bundle part as read from a product bundle row: its product identifier, quantity and
 * destination.
 */
namespace Velneto.RetailPlatform.Pricing
{
   internal class BundlePartDef
   {
      public BundlePartDef(string _productIdentifier, int _qty, string _dest)
      {
         productIdentifier = _productIdentifier;
         qty = _qty;
         dest = _dest;
      }

      public string productIdentifier;
      public int qty;
      public string dest;
   }

}
