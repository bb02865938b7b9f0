using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public enum PartType
    {
        Special,
        Standard,
        FrontOrBack,
        External,   
        /// <summary>
        /// Cards only
        /// </summary>
        Detail,     
        /// <summary>
        /// Cards only
        /// </summary>
        Back,       
        /// <summary>
        /// Cards only
        /// </summary>
        Front,      
        // the part types of the specialty products' own PartType (SpecialtyProducts_1.0.0.0/Common/PartType.cs), joined here
        Cover,
        InsideCover,
        Title,
        FulfillmentOnlySecondToLast,
        FulfillmentOnlyLast,
        InsideBackCover,
        BackCover,
        CardFace,
        DuplexFiller,
        InsideDefault,          // an inside page without a page number
        FrontCover = Cover,     // the calendar's spelling
        TitlePage = Title,      // the photo book's spelling
    };

    /// <summary>
    /// ISpecialtyProductInputContainer provides access to properties and methods that are needed if you want
    /// to manipulate the inputs that comprise a ISpecialtyProduct such as adding an input to a page, deleting an
    /// input from a page, marking that an input hasn't been reviewed, associating background user inputs with pages.
    /// </summary>
    public interface ISpecialtyProductInputContainer
    {
        #region Generic Product Information

        /// <summary>
        /// The default output resolution to use when printing prints, cards, whatever. This can be overriden when outputting a job.
        /// </summary>
        /// <returns></returns>
        int GetMaxOutputResolution(bool bUseDestination = false);

        /// <summary>
        /// A measure of the product width in pixels at the max output resolution.
        /// If the product has multiple parts with multiple widths, some measure representing
        /// the overall product width must be chosen. Note that multi-page booklets are considered a single logical unit. The page
        /// arrangement when outputting for a printer is irrelevant.
        /// </summary>
        double Width { get; }

        /// <summary>
        /// A measure of the product height in pixels at the max output resolution.
        /// If the product has multiple parts with multiple heights, some measure representing
        /// the overall product height must be chosen. Note that multi-page booklets are considered a single logical unit. The page
        /// arrangement when outputting for a printer is irrelevant.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Specialty products can choose between rendering duplex and simplex, or default to the viewer's preference.
        /// </summary>
        bool IsDuplex { get; }

        /// <summary>
        /// This method indicates whether this specialty product part type suggests that captions (if any) should be shown or
        /// not.  Specialty products should typically show captions until the finisher gets involved.
        /// </summary>
        bool SuggestCaptionsBeVisible { get; set; }

        #endregion

        #region Identifiers

        /// <summary>
        /// The number of parts that comprise a bundle. This is always a fixed number and never changes. An empty 4x6 print bundle will have 4 parts. An empty
        /// 5 postcard deluxe card which defines 5 pages has 5 parts.
        /// </summary>
        /// <returns></returns>
        int NumberOfParts { get; }

        ISpecialtyProductPart GetPart(int index);

        /// <summary>
        /// Returns a list of storage keys for ISpecialtyProductPart instances within this product.
        /// This should only be used by ISpecialtyProductInputContainer classes like StoryPageContainer
        /// for minimizing the number of reads from disk needed by higher level callers.
        /// </summary>
        List<string> PartStorageKeys { get; }

        /// <summary>
        /// Returns an array of storage keys for inputs in this product that have not been
        /// placed into an Input Region or into a background. These inputs will still
        /// appear in the AllInputs collection, just not the UsedInputStorageKeys collection.
        /// </summary>
        List<string> UnusedInputStorageKeys { get; }

        /// <summary>
        /// Returns an array of storage keys corrisponding to all the ProductCompoundInputs inputs in the bundle.
        /// This should only be used by ISpecialtyProductInputContainer classes like StoryPageContainer for minimizing
        /// the number of reads from disk needed by higher level callers.
        /// </summary>
        List<string> UsedInputStorageKeys { get; }

        List<IProductCompoundInput> AllInputs { get; }
        #endregion

        #region User Supplied Text
        /// <summary>
        /// This property allows external code to discover all supported text content labels.
        /// </summary>
        List<string> UserSuppliedTextLabels { get; }

        /// <summary>
        /// This method retrieves the current string value for the corrisponding text label. If nothing has been stored in this
        /// product for the corrisponding label, an empty string will be returned.
        /// </summary>
        /// <param name="textLabel"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        string GetUserSuppliedTextValue(string textLabel);

        /// <summary>
        /// This method allows callers to set the text content corrisponding to the supplied label. This will affect all
        /// parts which use the TextLabel. The caller can call GetUserSuppliedTextValue to retrieve the current value for a text string.
        /// The method returns an array of all page indexes that are affected by the change.
        /// </summary>
        /// <param name="textLabel"></param>
        /// <param name="textValue"></param>
        /// <returns></returns>
        ISpecialtyProductPart[] SetUserSuppliedTextValue(string textLabel, string textValue);
        #endregion

        #region Manipulating Inputs
        /// <summary>
        /// This method should be called when an item such as a picture is placed in a part. This will insert the input into an open 
        /// hole within the part in a layout preserving manner. If the part is a special part that contains multiple holes (such as a CardFrontOpenFlapPart)
        /// the caller must indicate in which hole the input is to be inserted using the regionIndex parameter.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="partIndex"></param>
        /// <param name="regionIndex"></param>
        /// <returns>The part instance that had the input inserted</returns>
        ISpecialtyProductPart InsertIntoPart(IProductCompoundInput input, int partIndex, int regionIndex);

        /// <summary>
        /// This method should be used when removing an input from the bundle. Every place that an input appears in the product will
        /// be removed from the product. If this call results in an empty part (like a blank page) this will result in an empty
        /// part being returned.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="partIndex">If two parts of the product contain identical inputs, this parameter can be used
        /// to select which part of the product to remove the input from. If this paramter is null, the input is removed from every page in the bundle.</param>
        /// <returns></returns>
        ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, int? partIndex = null);

        /// <summary>
        /// This method should be used when removing an input from the bundle. Every place that an input appears in the product will
        /// be removed from the product. The typical use case for the bKeepPartWhenRemoveLastInput parameter is for a print with a
        /// single hole that contains a single input inside a an input region. If you don't want the entire print part to
        /// be removed (along with the input region it contains, pass true for bKeepPartWhenRemoveLastInput.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="bKeepPartWhenRemoveLastInput">This bool indicates whether to leave empty parts in the product when the last hole of the part is emptied.
        /// By default, handling emptying out the last hole in a part is dependent on the specialty product type.</param>
        /// <param name="partIndex">If two parts of the product contain identical inputs, this parameter can be used
        /// to select which part of the product to remove the input from. If this paramter is null, the input is removed from every page in the bundle.</param>
        /// <returns></returns>
        ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null);

        /// <summary>
        /// This method should be used when removing an input from the bundle. Every place that an input appears in the product will
        /// be removed from the product. If this call results in an empty part (like a blank page) this will result in an empty
        /// part being returned.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="partIndex">If two parts of the product contain identical inputs, this parameter can be used
        /// to select which part of the product to remove the input from. If this paramter is null, the input is removed from every page in the bundle.</param>
        /// <returns></returns>
        ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, int? partIndex = null);

        /// <summary>
        /// This method should be used when removing an input from the bundle. Every place that an input appears in the product will
        /// be removed from the product. The typical use case for the bKeepPartWhenRemoveLastInput parameter is for a print with a
        /// single hole that contains a single input inside a an input region. If you don't want the entire print part to
        /// be removed (along with the input region it contains, pass true for bKeepPartWhenRemoveLastInput.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="bKeepPartWhenRemoveLastInput"></param>
        /// <param name="partIndex">If two parts of the product contain identical inputs, this parameter can be used
        /// to select which part of the product to remove the input from. If this paramter is null, the input is removed from every page in the bundle.</param>
        /// <returns></returns>
        ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null);

        /// <summary>
        /// Returns the part in which the input is found.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [Obsolete("Use OK instance instead")]
        int GetPartIndex(IProductCompoundInput input);
        #endregion


        #region Background user images and auto select these global properties. These control what happens to regions with background user image.
        /// <summary>
        /// Pages that have a background user image are shown on screen with other imagery in the backgrund that shows through. This creates a blended effect similar to book pages
        /// and holiday cards. Some products, particularly cards, can decide to show or not show the background image when printed by which they are fed to the printer.
        /// Other decorative elements on the print cause it to have a more or less gloss finish and the background image should or should not be overprinted onto it.
        /// </summary>
        [Obsolete("BackgroundImage selection is no longer supported")]
        bool AutoSelectBackgroundUserImage { get; set; }

        /// <summary>
        /// This property provides access to a property that can be set on the product to suggest that all underlying inputs have
        /// this color effect.  It is defaulted on a product by product basis to Velneto.RetailPlatform.Imaging.ImageObjects.ColorEffectType.None, and
        /// needs to be set manually in the product factories, if the given product would benefit from color effects.
        /// </summary>
        [Obsolete]
        ColorEffectType BackgroundUserImageColorEffect { get; }

        /// <summary>
        /// In booklets there can be multiple background user Images, but the caller only has to update a default at the product level. The spread window with
        /// the default background user input will be updated whenever the default is changed, and when new pages are added to the book via DynamicBooklets.
        /// </summary>
        [Obsolete("BackgroundImage selection is no longer supported")]
        IProductInputImage DefaultAutoSelectedBackgroundUserImage { get; }

        /// <summary>
        /// This property returns the storageKey for DefaultAutoSelectedBackgroundUserImage.
        /// it is used by higher level external partners when they are adding Specialty Products to the database.
        /// If the PSP has back background image, this value must not be null or empty. 
        /// </summary>
        string DefaultAutoSelectedBackgroundUserImageStorageKey { get; }
        #endregion

        #region Product cleanup support

        /// <summary>
        /// Look into the local inputs for a product and return an array of the ones that we have left behind
        /// that need to be kept around for some reason after purchase.
        /// </summary>
        string[] DoNotDeleteList { get; }
        #endregion
    }

    [Flags]
    public enum AttributeScopeEnum
    {
        /// <summary>
        /// Used by Post Checkout to verify PreCheckout plugins have been run
        /// against all products.
        /// </summary>
        Product = 1,
        Part = 2,
        All = Product | Part
    }
}
