using System;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  [Flags]
  public enum AttributeScopeEnum
  {
    //set or get product level only
    Product = 1,

    //set or get part level only
    Part = 2,

    // Try to get product attribute, if that fails, return part attribute.  
    // Set both
    All = 3
  }
}
