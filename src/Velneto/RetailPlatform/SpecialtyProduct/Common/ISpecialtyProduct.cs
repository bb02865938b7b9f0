using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// Allows access to things that are shared among multi-holed
  /// parts and multiple parts for a product.
  /// </summary>
  public interface ISpecialtyProduct : IShoppingCartItem,
                                       IConvertObject,
                                       IPrepareForConversion,
                                       IPersistentObject,
                                       IResource,
                                       IConvertProductInput,
                                       IHaveMetadataOnImageItems,
                                       IConvertToCustomerProject
  {
    string ProductIdentifier { get; }

    // return the width or Height of the entire ISpecialtyProduct (minus the Margin size)
    double Width { get; }
    double Height { get; }

    int GetMaxOutputResolution(bool bUseDestination = false);
    bool IsDuplex { get; }
    bool SuggestCaptionsBeVisible { get; }

    /// <summary>
    /// In product cfg, what value replaced customer supplies,
    /// and which overrides that?  Until this issue is resolved,
    /// OEC will set this value on product and page factories.
    /// Designer mostly won't (except when it does).  FUN!
    /// 
    /// Values greater than 1 indicate the user wants multiple copies of the
    /// product.
    /// </summary>
    Nullable<int> ServiceLevel { get; set; }

    //--------------------- SpecialtyPart Access methods (Start) --------------
    int NumberOfParts{ get; }
    ISpecialtyProductPart GetPart(int index);
    List<string> PartStorageKeys { get; }
    List<string> UsedInputStorageKeys { get; }
    List<string> UnusedInputStorageKeys { get; }


    List<IProductCompoundInput> AllInputs { get; }

    /// <summary>
    /// By default, this doesn't discard a part when it becomes empty (inputless).  
    /// Most of the time, we want to know PartIndex (through returned result or myMultiImageProduct.GetPartIndex(input) ).
    /// For most cases, we don't want the part to go away since we might change our mind.
    /// If you really want it removed from the product when it becomes empty, use 
    /// RemoveFromProduct(input, false).
    ///
    /// </summary>
    /// <param name="input"></param>
    /// <param name="partIndex"></param>
    /// <param name="regionIndex"></param>
    /// <returns></returns>
    ISpecialtyProductPart InsertIntoPart(IProductCompoundInput input, int partIndex, int regionIndex = -1);
    ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, int? partIndex = null);
    ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null);

    ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, int? partIndex = null);
    ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null);

    // -1 if not found or if partIndex is not null and that part doesn't have the input.
    int GetPartIndex(IProductCompoundInput input);

    /// <summary>
    /// Backs are BackCover, BackInside.  Fronts are Cover, InsideCover.
    /// When filled, we have BackCounvert/Cover, BackInside/InsideCover.
    /// This gets index into sorted array.  After this index, there are either back or title pages. 
    /// If the index is the last index, then only title pages.  
    /// If the index is 0, only backs.
    /// No entry is the value is null.  This cooresponds to Name book Cover page types.
    /// </summary>
    /// <param name="partType"></param>
    /// <returns></returns>
    int? GetFirstIndexForPartType(PartType partType);
    //--------------------- SpecialtyPart Access methods (End) --------------

    
    //---------------------- misc methods. 
    // textValue shouldn't be null.  To remove string, pass empty string.  Returns a list of the parts
    // that were changed.  If empty, none or not changed or it is not a supported text label
    List<string> UserSuppliedTextLabels { get; }
    string GetUserSuppliedTextValue(string textLabel);
    ISpecialtyProductPart[] SetUserSuppliedTextValue(string textLabel, string textValue);

    //---------------- MultiHoled Product methods --------------

    object GetProductProperty(string propertyName,
                              bool bMayBeDestinationSpecific = false);

    object GetProductProperty(string propertyName, object defaultVal, bool bMayBeDestinationSpecific = false);

    bool AutoSelectBackgroundUserImage { get; set; }
    IProductInputImage DefaultAutoSelectedBackgroundUserImage { get; }
    string DefaultAutoSelectedBackgroundUserImageStorageKey { get; }
    ColorEffectType BackgroundUserImageColorEffect { get; }

    string[] DoNotDeleteList { get; }

    // delegate to page factories to get number of attributes
    void SetAttribute(string attrName, object attrValue, AttributeScopeEnum attrScope);

    /// <summary>
    /// This applies only to 4 line name books.  More general usage should
    /// be a candidate to be moved to the ISpecialtyMultiHoledProduct interface
    /// </summary>
    bool IgnoreFulfillmentOnlyPages { get; set; }

    int IndexOfFirstSpecialBackPart { get; }
    int IndexOfLastSpecialFrontPart { get; }
  }
}
