using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// This interface is implementable.  This provides a factory for pages
  /// that are not parts of multi-paged products.
  /// </summary>
  public interface ISpecialtySinglePageFactory : ISpecialtyPageFactoryBase
  {
    ISpecialtyPageInternal CreatePage(string productIdentifier, bool createPageHoles, PartLayoutType? partLayoutType, string ctsFileName = null, IBackground background = null);

    ISpecialtyPageInternal CreatePage(IProductInfo20 productInfo, PartLayoutType? partLayoutType, string ctsFileName = null, IBackground background = null);
  }
}
