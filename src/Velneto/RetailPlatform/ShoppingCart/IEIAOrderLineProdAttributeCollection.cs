using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// Interface for a EIA Product Attribute collection of the order.
  /// </summary>
  public interface IEIAOrderLineProdAttributeCollection : IComplexProductAttributeCollection
  {
    EIAOrderLineProdAttribute this[ int index ] { get; }
    
    EIAOrderLineProdAttribute this[ string key ] { get; }
  }
}
