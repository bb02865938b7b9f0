using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public interface ISpecialtyPage : ISpecialtyProductPart, IThemeableProductPart
  {
    /// <summary>   
    /// This is the product identifier for printer/fulfillment routing, and not necessarily the pages's identifier
    /// </summary>
    string PageProductIdentifier { get; }
    double PageWidth { get; }
    double PageHeight { get; }

    // If you access PageIndex only, and then call operations that modify
    // the holes, you will not modify the database (even if you call SaveIfNecessary).
    // The reason is that operations that would trigger other unlocked pages
    // to recreate their holes will not be triggered.
    //
    // To ensure that you save to the database, you should access PageIndexAsAccessor.
    //
    // Always set this to PageIndexAsAccessor when you set it.
    int PageIndex { get; }

    // Accessing this triggers a store op, plus data fixup in pages if necessary
    int NumInputsToAddToFillPage { get; }

    // This value can come from the MinPartsPerBook in the product cfg.
    int MinNumInputs { get; }

    //----------- Methods for multiple holes per page ------
    int GetRegionIndex(IProductCompoundInput input);

    void SwapInputs(IProductCompoundInput[] inputs);

    void SwapInputs(int indexA, int indexB);

    /// <summary>
    /// Allows hole to be blank, as opposed to only holes with inputs
    /// </summary>
    bool HoleWithNoInputIsAllowed { get; }
    bool SupportsAddingAnInputToASpecificRegion { get; }

    // returns whether or not the cycle produced new roi.  On false, it started over.
    bool CycleInputs(bool forward);

    //some pages have more than one layout
    int NumberOfLayouts { get; }
    int LayoutIndex { get; }
    void UseNextLayout();
    void UsePreviousLayout();

    // identifier and info
    string LayoutIdentifier { get; }
    List<SpecialtyPageLayoutInfo> GetAllLayouts();
    void UseLayout(string layoutIdentifier);

    Roi NormalizedNonMarginRegion { get; }
    Roi NonNormalizedNonMarginRegion(double width, double height);

    /// <summary>
    /// This is where we layout the holes to avoid cut-outs
    /// </summary>
    Roi NormalizedLayoutRegion { get; }

    Roi NonNormalizedLayoutRegion(double width, double height);

    // a background's own layout region instead of the margins' one (null: the margins' one again)
    void SetLayoutRegion(Roi normalizedLayoutRegion);

    string LayoutStyleID { get; set; }

    // the background's tints: the user's (tint effect) and the layout style's (saturated colour); null for none
    System.Drawing.Color? BackgroundUserTint { get; set; }
    System.Drawing.Color? BackgroundSystemTint { get; set; }

    /// <summary>
    /// This field tells you if you can set PageIndex
    /// Given that you'll get an InvalidOperation Exception if you try, this
    /// would appear to be redundant. But it is useful for showing the user
    /// why he can't change the index.
    /// </summary>
    bool PageIsLocked { get; }

    Roi[] CutoutNonNormalizedRois { get; }

    Roi[] CutoutNormalizedRois { get; }

    Nullable<bool> PageNumberEnabledOverride { get; set; }

    ITextBox TextBoxWithDefaultProperties(string language);
  }
}
