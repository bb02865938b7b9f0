/*
 * Indexed order attributes, added from a name, a value and a table of extras.
 */
using System.Collections;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface IOrderAttributeCollection
  {
    OrderAttribute this[ int index ] { get; }
    
    void AddOrderAttribute( string name, string value, Hashtable attributes );
  }
}
