/*
 * Enumerable collection of CreativeContent items keyed by creative identifier;
 * CreativeContentCollection implements it with a case-insensitive search that returns -1 when
 * absent and an add that returns false for a duplicate identifier.
 */
using System.Collections;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface ICreativeContentCollection : IEnumerable
  {
    // ICreativeContentCollection members

    int Count { get; }
    
    CreativeContent this[ int index ] { get; }
    
    int FindCreativeContent( string creativeIdentifier );

    bool AddCreativeContent( CreativeContent newCreativeContent );
    
    bool RemoveCreativeContent( CreativeContent creativeContentToRemove );
    
    CreativeContent[] GetArray();
    
    ArrayList GetArrayList();
  }
}
