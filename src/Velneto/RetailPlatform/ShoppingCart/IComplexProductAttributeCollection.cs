/*
 * Base contract for collections of ComplexProductAttribute items: count, indexed access, add,
 * remove, clear, and a lookup that takes an attribute value of any type rather than a name.
 */
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface IComplexProductAttributeCollection
  {
    // IComplexProductAttributeCollection members

    int Count { get; }

    ComplexProductAttribute this[ int index ] { get; }

    int FindComplexProductAttribute( object complexProductAttributeAttrValue );

    bool AddComplexProductAttribute( ComplexProductAttribute newComplexProductAttribute );

    bool RemoveComplexProductAttribute( ComplexProductAttribute complexProductAttributeToRemove );

    void Clear();

  }
}
