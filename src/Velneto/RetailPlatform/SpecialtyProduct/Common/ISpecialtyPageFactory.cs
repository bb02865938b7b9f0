using System;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// This interface is implementable on a per-product basis.
  /// It decides the productID of the pages to be used.
  /// It is used by SpecialtyProductDesigner for pages that are part of
  /// multi-page products.
  /// </summary>
  public interface ISpecialtyPageFactory : ISpecialtyPageFactoryBase
  {
    ISpecialtyPageInternal CreatePage(int pageIndex, int curNumParts = 0, params IProductCompoundInput[] inputs);

    ISpecialtyPageInternal CreatePage(int pageIndex, string ctsFileName, int curNumParts = 0, params IProductCompoundInput[] inputs);

    ISpecialtyPageInternal CreatePage(int pageIndex, IBackground background, int curNumParts = 0);

    ISpecialtyPageInternal CreatePage(int pageIndex, PartType? pageType, int productFrontCoverCount, IBackground background, int curNumParts = 0);

    ISpecialtyPageInternal CreatePage(string productIdentifierOverride,int pageIndex, string ctsFileName, int curNumParts = 0, params IProductCompoundInput[] inputs);

    ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, string ctsFileName, PartType? pageType, int productFrontCoverCount, int curNumParts = 0, params IProductCompoundInput[] inputs);

    ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, bool createPageHoles, string ctsFileName, int curNumParts = 0);

    ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, bool createPageHoles, PartType? partType, PartLayoutType? partLayoutType, string ctsFileName, int productFrontCoverCount, IBackground background = null, int curNumParts = 0);

    ISpecialtyPageInternal CreatePage(string productIdentifier, int pageIndex, string imageFileName);

    ISpecialtyPageInternal CreatePage(string productIdentifier, int pageIndex, string imageFileName, PartType? partType, int productFrontCoverCount);

    IProductInfo20 MakeReplacementProductInfoAndAdjustBundle(
      IProductInfo20 productInfoBeingReplaced,
      int pageIndex,
      string pageProductIdentifierOverride,
      int curNumParts,
      PartType partType);
    SpecialtyPageNumberConfig PageNumberConfig { get; }

    Nullable<bool> PageNumberEnabledOverride { get; set; }

    /// <summary>
    /// This is the total number of pages, including back pages, that we define for the name/story/etc book.
    /// This becomes the max value that the user can set the NumPages for the book.
    /// </summary>
    int NumPagesDefinedForBook { get; }

    string AdditionalPageProductIdentifier { get; }

    /// <summary>
    /// If this is a duplex product (as opposed to single sided only), this returns
    /// true; else false.
    /// </summary>
    bool IsDuplex { get; }

    /// <summary>
    /// This is the number of duplex back pages. 0 unless this product has back pages.  
    /// When > 0, it will either be 2, 4 or 6.  This number includes the back cover page and any inside back cover pages.
    /// </summary>
    int NumSpecialBackPages { get; set; }
  }
}
