/*
 * Shopping cart line item seen as a product: type, name, UPC, unit and total price, order line ID,
 * external name, an invoice omission flag, and a setter for a localized finishing instruction.
 */
using System;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface INet2RetailShoppingCartItem
  {
    ProductType ProductType { get; set; }

    String Name { get; set; }
    String UPC { get; set; }
    decimal UnitPrice { get; set; }
    decimal TotalPrice { get; set; }

    void SetFinishingInstruction( String localizedName, String localizedValue );
    String OrderLineID { get; set; }
    String ExternalProductName { get; set; }
    Boolean OmitFromInvoice { get; set; }
  }
}
