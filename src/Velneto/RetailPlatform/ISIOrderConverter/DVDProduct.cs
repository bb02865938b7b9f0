/*
 * Turns one DVD order line into shopping cart products. These are the DVD itself, an optional
 * virtual index print and an optional cover print with title text. The DVD is either an archive of
 * source files or a disc of edited images, and it can carry a generated movie with licensed audio.
 * Init checks the order line against order line attributes, product properties and DVDSettings
 * configuration, and stores what it finds in the fields. It sets mOK only when every check passes.
 * AddToShoppingCart builds the products from those fields, so it must follow a successful Init,
 * and it removes whatever it has already added if a later step fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;

using Config = Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class DVDProduct : Product {

        /// <summary>
        /// Index print fields. The identifier and destination are looked up in Init only when the
        /// order line asks for an index print.
        /// </summary>
        private bool mHasIndexPrint;
        private string mVirtualIndexPrintIdentifier;
        private string mVirtualIndexPrintDestination;

        /// <summary>
        /// Cover print fields. The fulfilled identifier and destination are set only when there is
        /// a cover print, and the font only when title text will also be drawn on it.
        /// </summary>
        private bool mHasCoverPrint;
        private string mCoverPrintFulfilledIdentifier;
        private string mCoverPrintDestination;
        private string mCoverPrintFont;

        /// <summary>
        /// Set from the IsArchive product property. When true, AddToShoppingCart attaches each
        /// asset's source file instead of its edited image, and non-image assets are allowed.
        /// </summary>
        private bool mIsArchive;

        /// <summary>
        /// Movie settings. The theme and audio are read and checked only when the HasMovie product
        /// property is true.
        /// </summary>
        private bool mHasMovie;
        private string mThemeName;
        private string mAudioVendorId;

        /// <summary>
        /// Either null or exactly three entries, any of which may be null. It is created only when
        /// at least one of the three title lines is present on the order line.
        /// </summary>
        private string[] mTitleStrings;

        /// <summary>
        /// Starts true and is replaced from the order line only for movie DVDs.
        /// </summary>
        private bool mEnablePanZoom = true;

        /// <summary>
        /// The first order asset. Init takes it out of mAssets, so the DVD's own inputs never
        /// include the cover image.
        /// </summary>
        private AssetReference mCoverPrintInputAsset;

        public DVDProduct() {}

        /// <summary>
        /// Checks the order line in a fixed order. Every early return between clearing mOK and
        /// setting it again leaves the product marked as failed, with the reason logged.
        /// </summary>
        public override void Init(string rpProductIdentifier, OrderLineType orderLine, Order order, Dictionary<string, Asset> availableAssets, AssetMap assetMap, string onRampEnhanceMode, bool cropToFill, string orderFileName, DestinationList destinationList, ProductUsageList productUsageList, MultiPageGroupNumberIssuer mpgnIssuer, NameMap nameMap, IBOFactory boFactory, LoggingHelper log, ISIErrorHelper errorHelper) {

            base.Init(rpProductIdentifier, orderLine, order, availableAssets, assetMap, onRampEnhanceMode, cropToFill, orderFileName, destinationList, productUsageList, mpgnIssuer, nameMap, boFactory, log, errorHelper);

            try {

                // If the base setup already failed or found no destination, return without
                // touching mOK, so the base result stands.
                if (!mOK) {
                    return;
                }

                if (mDestination == null) {
                    return;
                }

                // Assume failure from here on. Only the assignment at the end of the try block
                // marks success.
                mOK = false;

                if (mAssets.Count < 1) {
                    Log.LogErr("Cannot create a DVD with no assets (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                    return;
                }

                mHasCoverPrint = GetOrderLineAttribute("CoverPrint", orderLine, false);

                // The cover print check runs first because it removes the first asset, and the
                // index print and movie checks below then see only the assets that remain. For
                // example, five assets with a cover print leave four for the DVD.
                if (mHasCoverPrint) {
                    if (mAssets.Count < 2) {
                        Log.LogErr("A DVD with cover print must have at least two assets (one for the cover print and one for the DVD) (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                        return;
                    }
                    if (!mAssets[0].IsImage) {
                        Log.LogErr("The first asset for a DVD with a cover print must be an image (ISI product code = \"{0}\") (first asset = \"{1}\") (order file name = \"{2}\")", mProductCode, mAssets[0].TheAsset.Path, mOrderFileName);
                        return;
                    }
                    mCoverPrintInputAsset = mAssets[0];
                    mAssets.RemoveAt(0);
                    mCoverPrintFulfilledIdentifier = Config.Cfg.GetString("DVDSettings\\CoverPrint", "FulfilledProductIdentifier", "DVDCoverSheet");
                    mCoverPrintDestination = destinationList.GetDestination(mCoverPrintFulfilledIdentifier, mServiceLevel, MediaSurface.Photo);
                    if (mCoverPrintDestination == null) {
                        Log.LogErr("Failed to get a destination for DVD cover print product \"{0}\" (ISI product code = \"{1}\") (order file name = \"{2}\")", mCoverPrintFulfilledIdentifier, mProductCode, mOrderFileName);
                        return;
                    }
                }

                mHasIndexPrint = GetOrderLineAttribute("IndexPrint", orderLine, false);

                if (mHasIndexPrint) {

                    // An index print needs at least one image among the assets left after the
                    // cover image was taken out.
                    if (NumberOfImageInputs == 0) {
                        Log.LogErr("A DVD with index print must have at least one image input (ISI product code = \"{0}\") (order file name = \"{1}\") (note: if the DVD has a cover print, the first asset doesn't count)", mProductCode, mOrderFileName);
                        return;
                    }

                    // The destination is looked up with the DVD's service level but the photo
                    // surface, and a missing destination fails Init.
                    mVirtualIndexPrintIdentifier = GetIndexPrintIdentifier(boFactory);
                    mVirtualIndexPrintDestination = destinationList.GetDestination(mVirtualIndexPrintIdentifier, mServiceLevel, MediaSurface.Photo);
                    if (mVirtualIndexPrintDestination == null) {
                        Log.LogErr("Failed to get a destination for virtual index print product \"{0}\" (ISI product code = \"{1}\") (order file name = \"{2}\")", mVirtualIndexPrintIdentifier, mProductCode, mOrderFileName);
                        return;
                    }

                }

                mIsArchive = GetProductProperty("IsArchive", boFactory, false);

                // An archive may carry non-image files, but every other DVD must contain only
                // images.
                if (!mIsArchive && !CheckForImageAssets(errorHelper)) {
                    Log.LogErr("All assets for a non-archive DVD must be images (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                    return;
                }

                mHasMovie = GetProductProperty("HasMovie", boFactory, false);

                if (mHasMovie) {

                    // The count is taken after any cover image was removed. With the fallback
                    // limits of 1 and 60, a movie accepts 1 to 60 images inclusive, so 61 images
                    // fail.
                    int nAssets = NumberOfImageInputs;

                    int minImages = Config.Cfg.GetInt("DVDSettings\\Movie", "MinPictures", 1);
                    if (nAssets < minImages) {
                        Log.LogErr("A DVD with movie must have at least {0} image assets (ISI product code = \"{1}\") (order file name = \"{2}\") (if there is a cover print, the first asset doesn't count)", minImages, mProductCode, mOrderFileName);
                        return;
                    }

                    int maxImages = Config.Cfg.GetInt("DVDSettings\\Movie", "MaxPictures", 60);
                    if (nAssets > maxImages) {
                        Log.LogErr("A DVD with movie may not have more than {0} image assets (ISI product code = \"{1}\") (order file name = \"{2}\") (if there is a cover print, the first asset doesn't count)", maxImages, mProductCode, mOrderFileName);
                        return;
                    }

                    // A theme is required, and it must match the single configured theme name.
                    mThemeName = GetOrderLineAttribute("Theme", orderLine, "");
                    if (mThemeName.Length == 0) {
                        Log.LogErr("No DVD movie theme specified (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                        return;
                    }

                    if (!IsValidThemeName(mThemeName)) {
                        Log.LogErr("Unrecognized DVD movie theme \"{0}\" (ISI product code = \"{1}\") (order file name = \"{2}\")", mThemeName, mProductCode, mOrderFileName);
                        return;
                    }

                    mEnablePanZoom = GetOrderLineAttribute("EnablePanAndZoom", orderLine, true);

                    // An audio id is required, and it must match a vendorid in the licensed audio
                    // collection.
                    mAudioVendorId = GetOrderLineAttribute("Audio", orderLine, "");
                    if (mAudioVendorId.Length == 0) {
                        Log.LogErr("No DVD audio specified (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                        return;
                    }

                    if (!IsValidAudioVendorId(mAudioVendorId, boFactory)) {
                        Log.LogErr("Unrecognized DVD audio \"{0}\" (ISI product code = \"{1}\") (order file name = \"{2}\")", mAudioVendorId, mProductCode, mOrderFileName);
                        return;
                    }

                }

                // Title lines are read only when a movie or cover print can show them. If all
                // three are absent, mTitleStrings stays null.
                if (mHasMovie || mHasCoverPrint) {
                    string line1 = GetOrderLineAttribute("TitleLine1", orderLine, null);
                    string line2 = GetOrderLineAttribute("TitleLine2", orderLine, null);
                    string line3 = GetOrderLineAttribute("TitleLine3", orderLine, null);
                    if (line1 != null || line2 != null || line3 != null) {
                        mTitleStrings = new string[3];
                        mTitleStrings[0] = line1;
                        mTitleStrings[1] = line2;
                        mTitleStrings[2] = line3;
                    }
                }

                // A font is looked up only when title text will be drawn on the cover. If no font
                // comes back, Init ends with mOK still false.
                if (mTitleStrings != null && mHasCoverPrint && Config.Cfg.GetBool("DVDSettings\\CoverPrint", "AddTitleText", true)) {
                    mCoverPrintFont = GetCoverPrintFont(order);
                    if (mCoverPrintFont == null) {
                        return;
                    }
                }

                mOK = true;

            }
            catch (Exception ex) {

                // An exception leaves mOK false and is both logged and recorded as a failure
                // through the error helper.
                Log.LogErr("EXCEPTION in DVDProduct.Init (order line ID = \"{0}\") (order file = \"{1}\"): {2}", mOrderLine.OrderLineID, mOrderFileName, ex.ToString());
                errorHelper.AddError(ISIValidationErrors.ErrorType.Fail, Safe(orderLine.OrderLineID), Safe(mProductCode), null, "Exception", ex.ToString());

            }

        }

        /// <summary>
        /// Adds up to three products in this order: the DVD, the virtual index print and the cover
        /// print. Returns true only if all of the products that apply were added.
        /// </summary>
        public override bool AddToShoppingCart(Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart, Dictionary<string, object> attrs, Dictionary<string, string> modifiers, Velneto.RetailPlatform.Input.InputMedia mediaObj) {

            // Sanity checks

            if (!OK) {
                Log.LogErr("DVDProduct.AddToShoppingCart called, but the status of the object is not okay (order file = \"{0}\")", mOrderFileName);
                return false;
            }

            if (mDestination == null) {
                Log.LogErr("DVDProduct.AddToShoppingCart called, but there is no destination associated with the product (product identifier = \"{0}\") (ISI product code = \"{1}\") (order line ID = \"{2}\") (order file = \"{3}\")", mProductIdentifier, mProductCode, mOrderLine.OrderLineID, mOrderFileName);
                return false;
            }

            // Counts the products this call has put into the cart, so the catch block can take
            // exactly that many off the end.
            int nAdded = 0;

            try {

                // About the cd id hub id...

                string cdHubId = cart.NumberOfProducts.ToString();

                // About index print max pictures...

                int maxIndexPrintPictures = 0;

                // With an index print, the first maxIndexPrintPictures images (fallback 60) also
                // get a caption flag below. Otherwise the counter stays 0 and no image gets one.
                if (mHasIndexPrint) {
                    maxIndexPrintPictures = Config.Cfg.GetInt("DVDSettings\\IndexPrint", "MaxPictures", 60);
                }

                // First add the archive or movie product

                ProductInfo pi = new ProductInfo(mProductIdentifier, mDestination);
                pi.NumberOfCopies = Quantity;
                // cdHubId is the number of products in the cart before this DVD was added, so a
                // cart already holding three products gives "3". The index print below gets the
                // same value.
                pi.SetAttribute("cdhubid", cdHubId);
                AddAttributesAndModifiers(pi, attrs, modifiers);
                AddOrderLineInfo(pi);
                SetFinishingInstructions(pi);
                // The DVD goes into the cart before its inputs are attached, so any failure after
                // this point is undone by the rollback.
                cart.AddProduct(pi);
                nAdded++;

                // Now for the assets of the archive or movie

                foreach (AssetReference ar in mAssets) {

                    // Archives take each asset's source file, while other DVDs take the edited
                    // image, which the movie step below reuses.
                    if (mIsArchive) {
                        pi.AddInput(ar.GetSource(mediaObj, Log));
                    }
                    else {
                        pi.AddInput(ar.GetProductEdits(mediaObj, Log));
                    }

                    // CurrentNumberOfInputs - 1 is the index of the input just added. For example,
                    // with a limit of 60 and 75 images, the first 60 get Driver and DriverCaption
                    // and the last 15 get only Driver. Non-image inputs get no flags and do not
                    // use up the counter.
                    if (maxIndexPrintPictures > 0 && ar.IsImage) {
                        pi.SetProductInputFlags(pi.CurrentNumberOfInputs - 1, ProductInputFlags.Driver | ProductInputFlags.DriverCaption);
                        maxIndexPrintPictures--;
                    }
                    else if (ar.IsImage) {
                        pi.SetProductInputFlags(pi.CurrentNumberOfInputs - 1, ProductInputFlags.Driver);
                    }

                }

                // If this is a movie product, add the generated movie, the subsampled
                // images within the generated movie, and the audio within the generated
                // movie.

                if (mHasMovie) {

                    // The movie is built from smaller copies of the DVD images plus the audio,
                    // using the theme, pan and zoom setting and title lines from Init.
                    Velneto.RetailPlatform.Input.GeneratedMovie gm = new Velneto.RetailPlatform.Input.GeneratedMovie(mThemeName, mEnablePanZoom, mTitleStrings);

                    int longDimensionInPixels = Config.Cfg.GetInt("DVDSettings\\Movie", "LongDimensionInPixels", 1152);
                    string ext = Config.Cfg.GetString("DVDSettings\\Movie", "SubsampledImageFileExtension", "jpg");

                    // Here the DVD's inputs are source files, so the edited images are fetched
                    // again from the image assets.
                    if (mIsArchive) {

                        foreach (AssetReference ar in mAssets) {
                            if (ar.IsImage) {
                                SubsampledImage ssImage = new SubsampledImage(ar.GetProductEdits(mediaObj, Log), longDimensionInPixels, ext);
                                gm.AddInput(ssImage);
                            }
                        }

                    }
                    else {

                        // For other DVDs this loop reuses the ProductEdits inputs already
                        // attached. It runs before the audio and movie inputs are added, so it
                        // sees only asset inputs.
                        for (int i = 0; i < pi.CurrentNumberOfInputs; i++) {

                            Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits pe = pi[i] as Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits;
                            if (pe != null) {

                                SubsampledImage ssImage = new SubsampledImage(pe, longDimensionInPixels, ext);
                                gm.AddInput(ssImage);

                            }

                        }

                    }

                    // The same audio object goes into the movie and into the DVD, where it is
                    // flagged as audio.
                    LicensedAudio audio = new LicensedAudio(mAudioVendorId);
                    gm.AddInput(audio);

                    pi.AddInput(audio);
                    pi.SetProductInputFlags(pi.CurrentNumberOfInputs - 1, ProductInputFlags.Audio);

                    // The movie itself is attached last and flagged as a movie with a caption.
                    pi.AddInput(gm);
                    pi.SetProductInputFlags(pi.CurrentNumberOfInputs - 1, ProductInputFlags.Movie | ProductInputFlags.MovieCaption);

                }

                // If this is an archive or movie product, maybe add a virtual
                // index print.

                if (mHasIndexPrint) {

                    // The index print is a separate product on its own destination, sharing the
                    // DVD's quantity and cdhubid. No inputs are attached to it here.
                    pi = new ProductInfo(mVirtualIndexPrintIdentifier, mVirtualIndexPrintDestination);
                    pi.NumberOfCopies = Quantity;
                    pi.SetAttribute("cdhubid", cdHubId);
                    SetMediaSurface(pi);
                    AddAttributesAndModifiers(pi, attrs, modifiers);
                    cart.AddProduct(pi);
                    nAdded++;

                }

                // If this product has a cover print, add it after all
                // other products.

                if (mHasCoverPrint) {

                    // The cart product uses the ordered identifier and its definition's spec file,
                    // while FulfilledProductTag carries the identifier whose destination Init
                    // looked up.
                    string productIdentifier = Config.Cfg.GetString("DVDSettings\\CoverPrint", "OrderedProductIdentifier", "DVDCover");

                    ProductInfo.ProductDefinition pidef = ProductInfo.GetDefinition(productIdentifier);
                    string fileName = pidef.CtsFileName;

                    pi = new ProductInfo(productIdentifier, mCoverPrintDestination);
                    pi.FulfilledProductTag = mCoverPrintFulfilledIdentifier;
                    pi.NumberOfCopies = Quantity;
                    pi.SetSpecFileName(fileName, false);
                    SetMediaSurface(pi);
                    AddAttributesAndModifiers(pi, attrs, modifiers);

                    Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits pe = mCoverPrintInputAsset.GetProductEdits(mediaObj, Log);
                    pi.AddInput(pe);

                    // Input 0 is the cover image that was just attached.
                    ApplyDefaultCrop(pi, 0, pe);

                    // The font is set only when title text is wanted, which means mTitleStrings is
                    // not null inside this block.
                    if (mCoverPrintFont != null) {

                        // The colour is parsed as "R,G,B", and the fallback "255,255,255" gives
                        // white. A malformed value throws, and the catch block then rolls back the
                        // cart.
                        string fontColor = Config.Cfg.GetString("DVDSettings\\CoverPrint", "FontColor", "255,255,255");
                        string[] components = fontColor.Split(new char[] { ',' });
                        Color color = Color.FromArgb(int.Parse(components[0]), int.Parse(components[1]), int.Parse(components[2]));

                        // Four comma-separated numbers become the text region. A value that does
                        // not parse also throws into the catch block.
                        string textRegion = Config.Cfg.GetString("DVDSettings\\CoverPrint", "TextRegion", "0.08, 0.042, 0.84, 0.277");
                        string[] floats = textRegion.Split(new char[] { ',' });
                        Velneto.RetailPlatform.Imaging.Common.Roi regionOfInterest = new Velneto.RetailPlatform.Imaging.Common.Roi(double.Parse(floats[0]), double.Parse(floats[1]), double.Parse(floats[2]), double.Parse(floats[3]));

                        // Keeps each title line on its own row. The lines "A", null, "C" give
                        // "A\n\nC", and null, null, "C" give "\n\nC", so the third line stays
                        // third. The lines "A", "B", null give "A\nB".
                        string caption = (mTitleStrings[0] != null) ? mTitleStrings[0] : "";
                        if (mTitleStrings[1] != null) {
                            caption = caption + "\n" + mTitleStrings[1];
                        }
                        else if (mTitleStrings[2] != null) {
                            caption += "\n";
                        }
                        if (mTitleStrings[2] != null) {
                            caption = caption + "\n" + mTitleStrings[2];
                        }

                        // The text settings are written between BeginEdit and EndEdit on the text
                        // container edit.
                        IEditFormHelper editForm = pi.BeginEdit(EditNames.TextContainerName, true);
                        editForm.WriteNamedBoolParameter(TextContainerHelper.parmAddPOT, true);
                        editForm.WriteNamedStringParameter(TextContainerHelper.parmCaption, caption);
                        editForm.WriteNamedColorParameter(TextContainerHelper.parmCurrentColor, color);
                        editForm.WriteNamedStringParameter(TextContainerHelper.parmCurrentFont, mCoverPrintFont);
                        editForm.WriteNamedRoiParameter(TextContainerHelper.parmRegionOfInterest, regionOfInterest);

                        pi.EndEdit(true);

                    }

                    // Added last, so the cover print follows the DVD and the index print in the
                    // cart.
                    cart.AddProduct(pi);
                    nAdded++;

                }

            }
            catch (Exception ex) {
            
                Log.LogErr("EXCEPTION in DVDProduct.AddToShoppingCart (order line ID = \"{0}\") (order file = \"{1}\"): {2}", mOrderLine.OrderLineID, mOrderFileName, ex.ToString());

                // Removes the last nAdded cart entries, which are the products this call appended,
                // and leaves anything added before it in place.
                while (nAdded > 0) {
                    cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
                    nAdded--;
                }

                return false;

            }

            return true;

        }

        //
        // Private utility functions
        //

        private bool IsValidThemeName(string themeName) {
        
            // Only one theme is accepted: an exact, case-sensitive match with the configured name.
            // An exception is logged and the theme counts as invalid.
            try {
                string expectedThemeName = Config.Cfg.GetString("DVDSettings\\Movie", "DVDMovieThemeName", "Velneto Theme 01");
                return (themeName == expectedThemeName);
            }
            catch (Exception ex) {
                Log.LogErr("EXCEPTION in DVDProduct.IsValidThemeName for theme name = \"{0}\" (order file = \"{1}\") (ISI product code = \"{2}\"): {3}", themeName, mOrderFileName, mProductCode, ex.ToString());
            }

            return false;

        }

        /// <summary>
        /// Accepts the id when at least one row in the licensed audio collection matches it. Any
        /// exception makes it count as not found.
        /// </summary>
        private bool IsValidAudioVendorId(string audioVendorId, IBOFactory factory) {

            try {

                // Would be better to use the vendorid member of a LicensedAudio BO, but
                // BOs aren't set up as singletons, so we'd have to do a direct database
                // access to see if a particular audio vendorid is valid, and that would
                // take longer than using the collection.

                IRowCollectionBase audioColl = (IRowCollectionBase)factory.GetBO("LicensedAudioCollection");
                // Single quotes in the id are doubled so that the value stays inside the quoted
                // filter literal; for example, a'b becomes a''b.
                string filter = "vendorid = '" + audioVendorId.Replace("'", "''") + "'";
                IRow[] rows = audioColl.GetRows(true, filter);

                return (rows != null && rows.Length > 0);

            }
            catch (Exception ex) {
                Log.LogErr("EXCEPTION in DVDProduct.IsValidAudioVendorId for audio vendor id = \"{0}\" (order file = \"{1}\") (ISI product code = \"{2}\"): {3}", audioVendorId, mOrderFileName, mProductCode, ex.ToString());
            }

            return false;

        }

        /// <summary>
        /// Prefers the product's own VirtualIndexPrintProductIdentifier property and falls back to
        /// the configured default when that is null or empty. After an exception it returns
        /// whatever was assigned so far, possibly null.
        /// </summary>
        private string GetIndexPrintIdentifier(IBOFactory boFactory) {

            string indexPrintIdentifier = null;

            try {

                indexPrintIdentifier = GetProductProperty("VirtualIndexPrintProductIdentifier", boFactory);

                if (indexPrintIdentifier == null || indexPrintIdentifier.Length == 0) {
                    indexPrintIdentifier = Config.Cfg.GetString("DVDSettings\\IndexPrint", "DefaultVirtualIndexPrintProductIdentifier", "VirtualIndexPrintDVD-layout");
                }

            }
            catch (Exception ex) {
                Log.LogErr("EXCEPTION in DVDProduct.GetIndexPrintIdentifier (productidentifier = \"{0}\") (destination = \"{1}\") (order file = \"{2}\"): {3}", mProductIdentifier, mDestination, mOrderFileName, ex.ToString());
            }

            return indexPrintIdentifier;

        }

        /// <summary>
        /// Chooses the cover font from the order's locale language. A trailing '1' is dropped from
        /// the language name, and the font is looked up in a config section named after the name's
        /// length, using the name as the key. A two-letter name such as en is looked up under
        /// ISIOrderConverter\Language2 with key en. Without a locale, the default font is returned.
        /// </summary>
        private string GetCoverPrintFont(Order order) {

            string lang = null;
            string defaultFont = Config.Cfg.GetString("ISIOrderConverter", "DefaultFont", "Arial");

            if (order.Header != null && order.Header.SourceService != null && order.Header.SourceService.Locale != null) {
                lang = order.Header.SourceService.Locale.language.ToString();
                if (lang.Length > 0 && lang[lang.Length - 1] == '1') {
                    lang = lang.Substring(0, lang.Length - 1);
                }
            }

            if (lang == null || lang.Length == 0) {
                return defaultFont;
            }

            return Config.Cfg.GetString("ISIOrderConverter\\Language" + lang.Length.ToString(), lang, defaultFont);

        }

    }
}
