using System;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public interface ISpecialtyPageInternal : ISpecialtyPage, ISpecialtyProductPartInternal
  {
    /// <summary>
    /// Setting throws InvalidOperationException unless in Add, Merge, and Creation modes
    /// </summary>
    Margin Margin { get; set; }

    // you can ALWAYS set this, except when page could be locked.
    // If you access PageIndex only, and then call operations that modify
    // the holes, you will not modify the database (even if you call SaveIfNecessary).
    // The reason is that operations that woul trigger other unlocked pages
    // to recreate their holes will not be triggered
    //
    // To ensure that you save to the database, you should access PageIndexAsAccessor.
    //
    // Always set this to PageIndexAsAccessor when you set it.
    int PageIndex { get; set; }

    int PageIndexBefore { get; set; }
    void ReplaceInputs(params HoleDescriptor[] holeDescriptors);

    /// <summary>
    /// If this is set to true, changes to the product object are made with the page page.SaveIfNecessary().  
    /// Set again to unlock it.
    /// </summary>
    bool PageIsLocked { get; set; }

    /// <summary>
    /// If this is set to true, you can't add/remove inputs.  You can still modify PageIndex.
    /// </summary>
    bool InputCollectionIsLocked { get; set; }

    /// <summary>
    /// Called by a page factory.
    /// </summary>
    void ResetProductInfoAndBundleness(ISpecialtyPageFactory pageFactory, int pageIndex);

    /// <summary>
    /// When this is true, all pages that have margins that are compatible with this page's margins 
    /// have their holes recreated.  It gets blown away when set it again or whenever PageIndex gets set.
    /// If MinPartsPerBook > 1, margin changes to a page may cause the holes of OTHER
    /// pages to be recreated as well (the whole system has to be in agreement about where the holes are.)
    /// 
    /// This should always be true for duplex products.  For other products, it only
    /// should be set when required, and only set right before setting the margin.
    /// This tells us to hold off trying to do that in our setter.
    /// 
    /// See MakeSpecialtyBooksRoomForPages() in the various products.
    /// 
    /// By design, it can be gotten, but it always returns false.
    /// 
    /// Note that you must be careful to only use this in cases where it will
    /// work, which is nonduplex books (name and story and soon yearbook).
    /// In those cases, two or more pages on LeftAndRightFacingPages
    /// </summary>
    bool ChangingMarginShouldTriggerPageHolesToBeRecreated { get; set; }

    int ProductMaxNumInputsPerPage { get; set; }

    void MoveTo(int toPageIndex);

    void GetLayoutMargins(ref double left, ref double top, ref double right, ref double bottom);

    void SetLayoutMargins(double left, double top, double right, double bottom);

    /// <summary>
    /// To clear the value for this page, set it to null.
    /// </summary>
    string PageProductIdentifierOverride { get; set; }

    bool UseGDIForPreviewImages { get; set; }

    void AlterPage(string pageFileName, string productIdentifierOverride);

    // When set, it has already been validated.  You have to set it again to revalidate it.
    // Accessing PageNumberConfig always returns the same value, which is a defensive copy.
    // This is guaranteed, so by extension this should be true for other object getters, like
    // PageNumberConfigBefore, Margins, etc.
    //
    // See SpecialtyBookProductValidationUtilities.RestoreOrGenerateDefaultPageNumberConfig
    // for the only place where the value setting happens.
    SpecialtyPageNumberConfig PageNumberConfig { get; set; }

    SpecialtyPageNumberConfig PageNumberConfigBefore { get; set; }

    Nullable<bool>  PageNumberEnabledOverrideBefore { get; set; }

    /// <summary>
    /// GETFREEZE-6103.
    /// </summary>
    /// <param name="pageNumberConfig"></param>
    /// <param name="pageNumberEnabledOverride"></param>
    void SetUpPageNumberData(SpecialtyPageNumberConfig pageNumberConfig, Nullable<bool> pageNumberEnabledOverride, bool newCreation);

    int ProductFrontCoverPageCount
    { get; set; }

    bool CanAcceptABackground
    { get; }

    /// <summary>
    /// This notification allows the PageSpecialtyRenderer to properly rerender
    /// a page preview after the UI developers call SwitchPageSide.
    /// Unfortunate but necessary complexity.
    /// </summary>
    void OnSpreadSideChanged();
  }
}
