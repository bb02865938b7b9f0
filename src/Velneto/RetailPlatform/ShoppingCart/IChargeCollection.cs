/*
 * Enumerable collection of Charge items, located by the pair of charge tag and destination tag,
 * with add, remove and copy-out as array or ArrayList.
 */
using System.Collections;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface IChargeCollection : IEnumerable
  {
    // IChargeCollection members
    int Count { get; }
    
    Charge this[ int index ] { get; }
    
    int FindCharge( string chargeTag, string chargeDestinationTag );

    bool AddCharge( Charge newCharge );

    bool RemoveCharge( Charge chargeToRemove );
    
    Charge[] GetArray();
    
    ArrayList GetArrayList();
  }
}
