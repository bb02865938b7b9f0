/*
 * Enumerable set of string modifiers, as held by a charge's Modifiers property, with a membership
 * test, add, single and bulk removal, and copies as an array or ArrayList.
 */
using System.Collections;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface IModifierCollection : IEnumerable
  {
    int Count { get; }
    
    string this[ int index ] { get; }
    
    bool HasModifier( string modifier );

    bool AddModifier( string modifier );

    bool RemoveModifier( string modifier );

    bool RemoveAllModifiers();
    
    string[] GetArray();
    
    ArrayList GetArrayList();
  }
}
