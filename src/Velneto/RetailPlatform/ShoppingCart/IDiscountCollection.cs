/*
 * Ordered, enumerable collection of IDiscount2 items found by name, with append, insert at an
 * index and copy-out as an array or generic List. Removal, by object or by name, and UpdateCharges
 * all receive the IShoppingCart6 being priced, so implementations can act on that cart as well as
 * on the collection.
 */
using System.Collections;
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ShoppingCart.Discount;

namespace  Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// Interface for a volume discount collection.
  /// </summary>
  public interface IDiscountCollection : IEnumerable< IDiscount2 >
  {
    int Count { get; }

    IDiscount2 this[ int index ] { get; }
    int FindDiscount( string discountName );

    bool AddDiscount( IDiscount2 newDiscount );

    bool InsertDiscount( int index, IDiscount2 newDiscount );
    bool RemoveDiscount( IDiscount2 discountToRemove, IShoppingCart6 cart  );
    bool RemoveDiscountByName( string discountName, IShoppingCart6 cart );
    void UpdateCharges( IShoppingCart6 cart );

    IDiscount2[] GetArray();

    List< IDiscount2 > GetList();
  }
}
