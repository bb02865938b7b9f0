using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public interface ISpecialtyPagedProduct : ISpecialtyProduct,
                                            IConvertObject,
                                            IPrepareForConversion,
                                            IPersistentObject,
                                            IResource,
                                            IConvertProductInput,
                                            IHaveMetadataOnImageItems,
                                            IConvertToCustomerProject
  {

    /// <summary>
    /// The most inputs that some position in this product wants.  When calling AddInput, null will not be returned.
    /// </summary>
    int MaxNumInputsPerPage { get; }

    /// <summary>
    /// The best num inputs.  If this is > 0, positions, even fulfillment only ones,
    /// without inputs will be rendered with placeholder images.
    /// </summary>
    int IdealNumInputsPerPage { get; }

    int SuggestedMaxNumPages { get; }

    int SuggestedMinNumPages { get; }

    /// <summary>
    /// This should be returned by NumPages when an odd number is passed in to 
    /// a duplex product so that self validation is not triggered.  When DesignLogic
    /// calls Pagify, NumPages is passed in, and duplex products, which only can have even
    /// num pages, override the set and round up for the get.  This breaks the customer's
    /// expectation that the value passed in as NumPages is the value returned.
    /// Note that we still round up when an odd number is set, so that self-validation
    /// isn't triggered.  But if we would have rounded up to AbsoluteMaxNumPages + 1, 
    /// return AbsoluteMaxNumPages instead.
    /// </summary>
    int AbsoluteMaxNumPages { get; }

    bool EnableDropShadows { get; set; }

    bool EnableBorders { get; set; }
    bool ContainsInput(IProductCompoundInput input);

    //obtain the list of user inputs in this product
    List<IProductCompoundInput> UserInputs { get; }

    Nullable<bool> PageNumbersEnabledOverride { get; set; }

    /// <summary>
    /// If this is a standard book, it is NumberOfPages. If it's a spread, MinNumberOfPages.
    /// </summary>
    int NumberOfStandardPages { get; }

    /// <summary>
    /// The number of pages specified by Pagify() to be statically rendered 
    /// (ie, not empty and gettable electronically.)  Sub-classes not definemin desired pages differently should
    /// just return the same thing as NumberOfStandardPages.
    /// </summary>
    int NumberOfPagesToBeFulfilled { get; }

    /// <summary>
    /// This allows non-specialty clients to get the NumberOfPages correctly when the
    /// product does an operation like rounding the number of pages to an even number.
    /// If the product doesn't override, the default implementation returns otherwise.
    /// </summary>
    /// <param name="numberOfPages"></param>
    /// <returns></returns>
    int GetNumberOfPagesToBeFulfilled(int numberOfPages);
  }
}
