using System.Collections.Generic;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// Base class for factories for pages, parts, or products
  /// </summary>
  public interface ISpecialtyPartFactory
  {
    void SetPartAttribute(string attrName, object attrValue);
    Dictionary<string, object> PartAttributes { get; }
  }
}
