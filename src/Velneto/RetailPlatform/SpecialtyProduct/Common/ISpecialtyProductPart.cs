using System.Collections.Generic;
using System.Drawing;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// 
  /// This interface represents a part of soemthing that normally
  /// encapsulates LayoutImageItems and actually renders LayoutImageItems.
  /// Examples are books, pages, and name book covers (covers, spines).
  /// These parts may have one or more holes.
  /// GrayinessSelection and any/all tools that would embed LayoutImageItems 
  /// outside the control of the part can't be supported.
  /// 
  /// Lifecyle constraints:
  /// -----------------------
  /// Once this part is added to a product, it will usually work to call a setter while the part is in
  /// fact in the object store.  This is not the case with all values and all 
  /// parts, since some operations require two workstation roundtrips.
  /// One big variable is what the setter is for.
  /// 
  /// Since I didn't want to burden the caller by telling him to
  /// make these changes before attaching it to the product, we do work
  /// in our setter to make things consistent when these errors occur.
  /// 
  /// This is done in two ways.
  /// 1. Changes are not saved immediately if this part has already been saved.
  /// For this reason, you should call SaveIfNecessary() after every outer loop 
  /// of your edit, separate from your live preview renders.  Alteratively,
  /// you can set PageIsLocked = false; whenever you want to mess with the
  /// product, call SaveIfNecessary(), and say PageIsLocked = true;
  /// 2. Other parts most client code be aware of things that might no longer be set
  /// because of operations done by the parts.
  /// 
  /// For instance, if you call ReplaceInputs with HoleDescriptors, the inputs in the HoleDescriptors
  /// will no longer be in any part, so you can't set inputs in a later Descriptor with an input from
  /// earlier HoleDescritors.  (You can set an input from the input's holdes to be an input that was previously in another of the 
  /// HoleDescriptors because, during that operation, that other input is removed first.)
  /// </summary>
  public interface ISpecialtyProductPart : Velneto.RetailPlatform.Input.IRenderable, IEditImage,
                                           IPersistentObject2, IPersistentObject, IPersistentObject3,
                                           IConvertProduct, IConvertObject, IConvertToCustomerProject, IPrepareForConversion
  {
    string ProductIdentifier { get; }

    /// <summary>
    /// return the width or Height of the entire ISpecialtyProduct (minus the Margin size)
    /// </summary>
    double Width { get; }

    double Height { get; }

    int Index { get; }

    List<IProductInputHole> Holes { get; }

    DestinationDeviceMargin PrinterMargin { get; set; }

    #region Getting Preview/ Thumb/ etc images
    /// <param name="maxWidth"></param>
    /// <param name="maxHeight"></param>
    Image GetPreviewImage(uint maxWidth, uint maxHeight, string postProductEditExclusions = null);
    Image GetPreviewImage(uint maxWidth, uint maxHeight, bool prepSources, string postProductEditExclusions = null);
    Image GetPreviewImageWithoutInputs(uint maxWidth, uint maxHeight, string postProductEditExclusions = null);

    //---------------------------------- Render methods --------------------
    Image GetFlattenedPreviewImage(uint maxWidth, uint maxHeight, bool prepSources, string postProductEditExclusions = null);
    #endregion

    //------------------------ Getting Inputs -----------------
    List<string> UserSuppliedTextLabels { get; }

    /// <summary>
    /// This returns the label for all outside text.
    /// 
    /// Hole index notes:  The rois are out param, so ordering will be determined by this method,
    /// and is not determined by a list in the CTS file, or a set of data members in a 
    /// an object.
    /// 
    /// This handles systems where the label hasn't been set yet by calls AcquireText() 
    /// and picks the default value specified in the CTS file to satisfy requirement 5.
    /// 
    /// If there are no outside texts, returns an empty list.
    /// 
    /// There is a matching set of methods to aggregate multi-spread multi-hole parts (e.g.
    /// multiple page books/spreads.  I have elected not to put this methods in the ISpecialtyProduct
    /// interface since it would involve more code and add no value.
    ///
    /// Requirements:
    /// 1. Text that extends beyond the writable area given by hte CTS file is not valid.
    ///    The outside text and our infrastructure doesn't restrict this. We don't want to either.
    ///    We want any client to be able to parameterize text out.
    ///    It's not in the customer's interest to allow text to sit outside the designated regions,
    ///    and it would look ugly, but it is not dangerous by any definitions since none of the
    ///    designer editor can reach there, and successive applications of MSD can't reach there either. 
    /// 2. Text may overwrite the holes.  It usually will, but might ot.  This has no effect on us.
    /// 3. Text and inputs may intersect.
    /// 4. Text that does not overwrite any part of a input will have no effect on the preview image
    /// 5. Text that does not have the expected default values will still get rendered.
    ///    If an affected hole has no input, and because there may be no input, we don't have
    ///    the last-rendered value to restore, we render the default value.  Calls to RenderTemplate()
    ///    don't get delayed by the act of waiting for the first input to get added.
    /// 6. GetUserSuppliedTextLabelsAndRois() is a method that has the client specify the rois up front, 
    ///    so no serialization/deserialization of the rois are needed.
    /// 7. If you call Render() in a design view after setting the user text, the outside text may cover the 
    ///    page holes, with or without inputs.
    /// 8. If you call RenderTemplate() first, the holes settings will only be correct if a subsequent SetUser...() call
    ///    is done for non existent text.
    /// 9. Getting and setting outside text rely on this method to determine the text values.  Adorner caches,
    ///    the cart item, object store entry, and downstream SSI data structures will have this setting too,
    ///    but we don't store text anywhere else.  We do not even store the user text value until this has first been called.
    /// 10. Precondition:  bases on holes with zero inputs (see SetUserSuppliedTextValue)
    /// 11. When rendering user text, it overlaps any "no input" placeholders.  Since it is rendered before
    /// any images, it is still under user supplied images.
    /// </summary>
    void GetUserSuppliedTextLabelsAndNormalizedRois(out List<string> userSuppliedTextLabels, out List<Roi> rois);

    /// <summary>
    /// When the part has no inputs, setting text on them will only do something if the associated holes are displaying
    /// placehold images (hole.RenderDefaultImageAsPlaceholderWhenNoInputs is true).
    /// Text will not render when there are no inputs and the part has no placeholders.
    /// 
    /// Calling this suffices to persist the change.
    /// </summary>
    /// <param name="textLabel"></param>
    /// <param name="textValue"></param>
    /// <returns>true if the item for textLabel was changed.  False if it failed to find the textLabel. </returns>
    bool SetUserSuppliedTextValue(string textLabel, string textValue);

    /// <summary>
    /// Returns empty string if not present.  Use <see cref="SetUserSuppliedTextValue"/> 
    /// to set text and add text tags to the XMP metadata.
    /// 
    /// </summary>
    /// <param name="textLabel"></param>
    /// <returns>text label or empty string if not found</returns>
    string GetUserSuppliedTextValue(string textLabel);
    ITextBox GetUserSuppliedTextBox(string textLabel);
    Roi GetUserSuppliedTextNonNormalizedRoi(string textLabel);

    #region Size Flexibility. Setter methods. No-op for parts that don't have flexibility 
    bool CanMakeInputBigger(IProductCompoundInput input);
    bool CanMakeInputSmaller(IProductCompoundInput input);
    bool MakeInputBigger(IProductCompoundInput input);
    bool MakeInputSmaller(IProductCompoundInput input);

    bool CanRotateInput(IProductCompoundInput input);

    /// <summary>
    /// indexes hole that owns input
    /// </summary>
    /// <param name="input"></param>
    /// <param name="angle"></param>
    /// <returns></returns>
    bool RotateInput(IProductCompoundInput input, double angle);

    /// <summary>
    /// Sets the order which the holes and associated inputs overlay one another.
    /// Using zIndex(s) derived using Convert.ToInt32(PartLayoutType.XXX)
    /// </summary>
    void SetZOrder(int[] indices);
    #endregion

    //----------------- product part properties -------------------
    PartType PartType { get; }
    PartLayoutType PartLayoutType { get; }

    //------------------- multi hole parts and background user images
    bool AcceptsBackgroundUserImage { get; }
    IProductInputImage BackgroundUserImage { get; set; }
    string BackgroundUserImageStorageKey { get; }

    /// <summary>
    /// Only applicable when <see cref="AcceptsBackgroundUserImage">  is on.
    /// This is allowed to change even after the output data structure
    /// has been set.
    /// </summary>
    bool AutoSelectBackgroundUserImage { get; set; }

    ColorEffectType BackgroundUserImageColorEffect { get; }

    double BackgroundOpacity { get; set; }

    ISpecialtyProduct MySpecialtyProduct { get; }

    string[] DoNotDeleteList { get; }

    /// <summary>
    /// Although an internal method, clients can use this to insert metadata
    /// if needed. kvp.key is namespace.xmpname.  kvp.value is xmpvalue. Namespace may be empty string 
    /// for 'well known' xmp properties. Example is "xml:lang" and en-US.  kvp.Value should be the same type as
    /// the metadata attribute, since I only do dumb string conversions without any error checking.
    /// NOTE: as a performance improvement, we only add the metadata when the item is given a non-empty value,
    /// since it won't do anything if you set it to empty (you have to ask for the image item to recreate the roiInfo xml).
    /// 
    /// For extra credit, if you modify metadata with the CDS, then pass it to SetConpleteXMP, since we won't be able
    /// to tell you modified it.
    /// 
    /// 
    /// </summary>
    /// <param name="kvps"></param>
    void AddMetadataOnImageItems(params KeyValuePair<string, object>[] kvps);

    #region Passthrough to page factories
    void SetAttribute(string attrName, object attrValue);
    #endregion

    /// <summary>
    /// This is calculated from the Roi of all holes.  THIS NOTION IS NOT ONE THAT CENTERING-AWARE USERS SHOULD SEE--only for
    /// internal devs.
    /// 
    /// The only case where this method returns false is when there are no inputs. 
    /// It may return true also when there ARE inputs, if for instance they are not in a position
    /// to impact the roi.
    /// All the methods used to determine this are guaranteed to be accurate about how a image will currently render were the application om MSD active
    /// at the time of access.  Note that this means a change to the outputWidth set on the roi or on HighResolution could produce different results.
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    ///  <returns>true</returns>
    ///  ///  <returns>false</returns>
    bool GetOutputSize(out double width, out double height);

    //------------- Expensive recreation of narrow roi from all the holes.  
    // Use bStickToCurrentLayout to avoid triggering new Pagify or make holes on other parts that might not be locked
    // AKA, don't do any data structure fixup for other parts.
    void RecalculateLayout(bool bStickToCurrentLayout = false);

    Image GetPreviewImageWithHole(uint maxWidth, uint maxHeight, int inputHoleIndex);

    Image GetPreviewImageWithHole(uint maxWidth, uint maxHeight, int inputHoleIndex, bool prepSources);

    //------ Enable exporting of metadata for shadowing and borders into the prodcut input contract.
    // Every page may be different.  We store it in the roitextbox we export.  Default
    // is true for both of these
    bool EnableDropShadows { get; set; }
    bool EnableBorders { get; set; }

    /// <summary>
    /// Only used when cfg autocalculate isn't enforced.  This should probably be left alone, since
    /// customer provided templates are calculated by us this way.
    /// </summary>
    double BottomOutsideTextDockingEdgeGapInInchesByDefault { get; }

    //--------------- after slice metadata flow for sourceView ------
    int MaxNumInputs { get; }
    bool CanAcceptInput(int? regionIndex = null);

    RectangleF[] NormalizedHoleRois { get; }

    /// <summary>
    /// Getting them doesn't persist the adorner.  It's just to pass it to the edit tool.
    /// Was not in IExternableHoleCollection because generics and interfaces don't mix in dotnet.
    /// </summary>
    IEditableLayer2 GetEditableInput(int inputHoleIndex);

    /// <summary>
    /// This remains 0 for products like calendars, which don't expose input holes to their customers.
    /// </summary>
    int NumImageHoles { get; }

    /// <summary>
    /// This is determined by the CTS file and may change for random pages.  
    /// In namebooks, the two text boxes are for authentication.
    /// </summary>
    int NumTextHoles { get; }

    /// <summary>
    /// This value incorporates premise, so redundant features like authentication
    /// text which can no longer be changed are excluded.
    /// </summary>
    int NumWritableDesignTextHoles { get; }

    ITextBox GetDefaultTextBox();
    ILayoutStyle LayoutStyle { get; set; }
  }
}
