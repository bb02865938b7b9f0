/*
 * Models one page of a specialty product on top of SpecialtyProductPart: its theme and user
 * backgrounds, layout region, input holes, GDI preview, ROX conversion and page numbering.
 * Layout-changing calls check their inputs, mark the page Dirty, hand the work to an abstract
 * Specialized* method of the derived page type, and then call CreateHoles to rebuild the holes.
 * Background changes flow through BackgroundUserImage, Background and BackgroundOverride into
 * SetBackgroundInUse, which resets text box defaults and sets
 * SetupProductInfoAndCreateCTSFileRequired so ProductInfo and the CTS spec file are rebuilt later.
 * ConvertToROXObject and LoadFromROXObject write and read the same fields, and loading goes
 * through the property setters in an order that matters for opacity and holes. Page numbers are
 * pieces of text in a TextContainerHelper on ProductInfo, kept in step by comparing the current
 * page index and config with their stored "Before" copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Base class for all Specialty Product Pages (parts) for the Specialty Product non-Component Product Server
    /// This class is an abstract class.
    /// </summary>
    [Serializable]
    public abstract class SpecialtyPage : SpecialtyProductPart, ISpecialtyPageInternal, IConvertToROXObject, ILoadFromROXObject<ROX.SpecialtyPage>
    {
        /// <summary>
        /// Folder for specialty product pages
        /// </summary>
        [NonSerialized]
        private string mFolder;
        /// <summary>
        /// Created once per instance and, having no NonSerialized mark, part of the serialized
        /// state, so the identity stays the same when the page object is serialized and read back.
        /// </summary>
        private readonly Guid mPageIdentifier = Guid.NewGuid();

        /// <summary>
        /// The page's own identity, kept for its life (the photo book views find the page view of a page by it)
        /// </summary>
        public Guid PageIdentifier
        {
            get { return mPageIdentifier; }
        }
        /// <summary>
        /// Per-language cache of generic default text box properties, shared by every page in the
        /// process and guarded by mGenericDefaultTextBoxProperitesToLanguageMapLock;
        /// ResetStaticsForTDD clears it.
        /// </summary>
        [NonSerialized]
        private static Dictionary<string, ITextBox> mGenericDefaultTextBoxProperitesToLanguageMap;
        /// <summary>
        /// Shared, lazily built text box overrides used when a page has a background user image. It
        /// also stays null when the config key is missing or holds no overrides, and
        /// mbAttemptedToInitDefTBOverridesForBackgroundUserImage keeps that lookup from being
        /// repeated.
        /// </summary>
        private static TextBoxOverrides mDefTBOverridesForBackgroundUserImage;

        /// <summary>
        /// Constructor
        /// </summary>
        public SpecialtyPage()
            : this((string)null, PartLayoutType.None, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageProductIdentifier">productIdentifier to use when creating ProductInfo when fulfilling this page</param>
        public SpecialtyPage(string pageProductIdentifier)
            : this(pageProductIdentifier, PartLayoutType.None, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="productInfo"> Product Info</param>
        /// <param name="layoutType"> Part Layout Type </param>
        /// <param name="userSuppliedTextHelper"> User supplied text </param>
        public SpecialtyPage(IProductInfo20 productInfo, PartLayoutType layoutType, IUserSuppliedTextHelper userSuppliedTextHelper)
            : this(productInfo.ProductTag, layoutType, userSuppliedTextHelper)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageProductIdentifier">productIdentifier to use when creating ProductInfo when fulfilling this page</param>
        /// <param name="layoutType">Part Layout Type</param>
        /// <param name="userSuppliedTextHelper">User supplied text</param>
        public SpecialtyPage(string pageProductIdentifier, PartLayoutType layoutType, IUserSuppliedTextHelper userSuppliedTextHelper)
            : base(pageProductIdentifier, userSuppliedTextHelper)
        {
            // Goes through the overriding PartType setter, which also clears PageIsLocked and
            // InputCollectionIsLocked, because only non-Standard parts are locked.
            PartType = PartType.Standard;
            PartLayoutType = layoutType;
            // Pages accept backgrounds by default. While this is false, the BackgroundUserImage,
            // Background and BackgroundOverride setters and SetBackgroundInUse return without
            // changing anything, and AcceptsBackgroundUserImage reports false.
            this.CanAcceptABackground = true;
        }

        /// <summary>
        /// Runs the base Initialize first and then sets the state that must follow it: opacity from
        /// DefaultBackgroundOpacity, both locks cleared, and margin changes allowed to rebuild
        /// holes. Reading DefaultBackgroundOpacity reads BackgroundUserImage, whose getter may
        /// auto-select a background image from the page's holes at this point.
        /// </summary>
        protected void InitializeSpecialtyPage(IProductInfo20 productInfo, int pageIndex, string folder, bool createPageHoles)
        {
            this.Initialize(productInfo, pageIndex, folder, createPageHoles);
            this.BackgroundOpacity = this.DefaultBackgroundOpacity;
            this.PageIsLocked = false;
            this.InputCollectionIsLocked = false;
            this.ChangingMarginShouldTriggerPageHolesToBeRecreated = true;
        }

        /// <summary>
        /// Folder for specialty product pages
        /// </summary>
        protected override string Folder
        {
            get
            {
                // An empty folder, including one set to null or empty through the setter, is read
                // again from the SpecialtyProductCfgKey RootFolder setting on the next get. The
                // field is NonSerialized, so a deserialized page reads the setting again too.
                if (string.IsNullOrEmpty(mFolder))
                {
                    mFolder = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Cfg.GetString(SpecialtyProductCfgKey, "RootFolder", @"{system-base-root}\SpecialtyProducts"));
                }
                return mFolder;
            }
            set
            {
                mFolder = value;
            }
        }

        protected override void SpecializedSetupProductInfo()
        {
            // A user image takes slot 0 of ProductInfo's inputs; the BackgroundUserImage setter
            // set StartingIndexForProductInfoInputsFromHoles to 1 to leave that slot free. Only
            // without a user image is a theme background recorded as creative content, and only
            // when it has an id.
            if (BackgroundUserImage != null)
            {
                //user created background
                ProductInfo[0] = (IConvertProductInput)BackgroundUserImage;

                // Drops the theme background's creative content entry, so the theme background is
                // not listed next to the user image.
                RemoveCreativeContentFmProductInfo();
            }
            else if ((Background != null) && (!string.IsNullOrEmpty(BackgroundId)))
            {
                //themed background
                ProductInfo.CreativeContentItems.AddCreativeContent(new CreativeContent { CreativeIdentifier = BackgroundId, CreativeContentType = BusinessObjects.CreativeContentType.Background.ToString() });
            }
        }

        public override List<string> Dependencies
        {
            get
            {
                // The base list may be null; a list is only allocated here when there is a
                // background user image id to add.
                List<string> deps = base.Dependencies;

                if (mBackgroundUserImage != null)
                {
                    if (deps == null)
                    {
                        deps = new List<string>();
                    }
                    // The background user image is held through an ObjRef, and its object id is
                    // reported as one of this page's dependencies.
                    deps.Add(mBackgroundUserImage.ObjId);
                }

                return deps;
            }
        }

        public override PartType PartType
        {
            get
            {
                return base.PartType;
            }
            set
            {
                base.PartType = value;
                // Any non-Standard part type locks both the page and its input collection;
                // switching back to Standard unlocks them. Both flags are assigned even when the
                // type is unchanged, and each assignment marks the page Dirty.
                PageIsLocked = (base.PartType != PartType.Standard);
                InputCollectionIsLocked = (base.PartType != PartType.Standard);
            }
        }

        public override bool AcceptsBackgroundUserImage
        {
            // Mirrors CanAcceptABackground; CreateBackgroundUserImageIfNeeded checks it before
            // auto-selecting an image.
            get { return CanAcceptABackground; }
        }

        protected override IProductInputImage SpecializedImageToUseForProductDefaultAutoSelectedBackgroundUserImage()
        {
            // There are three cases. With no stored image, one is auto-selected from the holes and
            // stored as a Part selection. A stored image chosen automatically (Part or Product) is
            // returned as is. A User-chosen image is left alone, and a fresh auto-selected
            // candidate is built and returned without being stored.
            if (mBackgroundUserImage == null)
            {
                IProductInputImage img = CreateAutoSelectedBackgroundUserImageFromImagesOnPage();
                if (img != null)
                {
                    //save the img
                    BackgroundUserImage = img;
                    // Set after the assignment because the BackgroundUserImage setter marks every
                    // new image as User-selected; this overwrites that.
                    BackgroundUserImageSelector = BackgroundUserImageSelectorType.Part;
                }
                return img;
            }
            else if (BackgroundUserImageSelector == BackgroundUserImageSelectorType.Part
                        ||
                     BackgroundUserImageSelector == BackgroundUserImageSelectorType.Product)
            {
                return BackgroundUserImage;
            }
            else
            {
                return CreateAutoSelectedBackgroundUserImageFromImagesOnPage();
            }
        }

        /// <summary>
        /// Clears the static caches so each test starts with nothing computed. The attempted flag
        /// must be reset as well, or the overrides would never be read again after a failed lookup.
        /// </summary>
        public static void ResetStaticsForTDD()
        {
            mbAttemptedToInitDefTBOverridesForBackgroundUserImage = false;
            mDefTBOverridesForBackgroundUserImage = null;

            if (mGenericDefaultTextBoxProperitesToLanguageMap != null)
            {
                mGenericDefaultTextBoxProperitesToLanguageMap.Clear();
                mGenericDefaultTextBoxProperitesToLanguageMap = null;
            }
        }

        protected TextBoxOverrides DefTBOverridesForBackgroundUserImage
        {
            get
            {
                // Double-checked lazy initialization: the unlocked test skips the lock once setup
                // is done, and the test is repeated inside the lock so only one thread reads
                // config. The attempted flag is set first, so a missing key, or overrides whose
                // HasOverrides is false, leaves null cached for the rest of the process.
                if (mDefTBOverridesForBackgroundUserImage == null && !mbAttemptedToInitDefTBOverridesForBackgroundUserImage)
                {
                    lock (mDefTBOverridesForBackgroundUserImageLock)
                    {
                        if (mDefTBOverridesForBackgroundUserImage == null && !mbAttemptedToInitDefTBOverridesForBackgroundUserImage)
                        {
                            mbAttemptedToInitDefTBOverridesForBackgroundUserImage = true;
                            string configKey = SpecialtyProductCfgKey + @"\DefaultTBOverridesForBackgroundUserImage";

                            if (Cfg.KeyExists(configKey))
                            {
                                mDefTBOverridesForBackgroundUserImage = new TextBoxOverrides(configKey, Log);
                                if (mDefTBOverridesForBackgroundUserImage.HasOverrides == false)
                                {
                                    mDefTBOverridesForBackgroundUserImage = null;
                                }
                            }
                        }
                    }
                }
                return mDefTBOverridesForBackgroundUserImage;
            }
        }

        /// <summary>
        /// Creates an input to use for the background image on the page.
        /// This is based on average aspect ratio of the input images on the page
        /// </summary>
        /// <returns></returns>
        private IProductInputImage CreateAutoSelectedBackgroundUserImageFromImagesOnPage()
        {
            IProductInputImage img = null;
            // Candidates are compared by width/height ratio against the page's. Example: a 10 by 8
            // page has ratio 1.25; an image with ratio 1.5 differs by 0.25 and one with ratio
            // 1.333 by 0.083, so the second is chosen.
            double aspectRatioOfPage = this.Width / this.Height;
            double diffFmImgToPage = 0;
            ProductEdits bestEditMatch = null;

            // Only holes holding a ProductEdits image are considered; other image types and
            // text-only inputs are skipped.
            foreach (IProductInputHole hole in Holes)
            {
                if (hole.Input != null
                     &&
                    hole.Input.ProductInputImage != null)
                {
                    ProductEdits edits = hole.Input.ProductInputImage as ProductEdits;
                    if (edits != null)
                    {
                        double diff = Math.Abs(edits.Width / edits.Height - aspectRatioOfPage);
                        // A stored difference of zero is also how the loop knows it has no
                        // candidate yet, so the first candidate is always taken.
                        if (diffFmImgToPage == 0 || diff < diffFmImgToPage)
                        {
                            //this img is the closest yet to the aspect ratio of the page
                            bestEditMatch = edits;
                            diffFmImgToPage = diff;
                        }
                    }  
                }
            }

            if (bestEditMatch == null)
            {
                return null;
            }
            else
            {
                // The crop below is written to this clone, not to the image in the hole.
                img = bestEditMatch.Clone(true) as IProductInputImage;
            }

            {
                IRenderable renderableImg = img as IRenderable;
                if (renderableImg == null)
                {
                    Log.LogErr("SpecialtyPage.CreateAutoSelectedBackgroundUserImageFromImagesOnPage failed to cast selected image to IRenderable, so no background will be auto-selected");
                    return null;
                }

                double img1Wid = 0;
                double img1Hei = 0;
                ITransform chain = null;
                try
                {
                    // Builds the transform chain up to the crop edit at fit size in order to read
                    // the image's pixel dimensions. The chain holds resources, so the finally
                    // block releases it on every path, including the early return inside the try.
                    chain = renderableImg.GetChain(ColorSpaceNames.Srgb8, ImageSize.Fit, EditNames.ProductInputCropName);
                    if (chain == null || chain.Xform == null)
                    {
                        Log.LogErr("SpecialtyPage.CreateAutoSelectedBackgroundUserImageFromImagesOnPage failed to get the chain from the clone, so no background will be auto-selected");
                        return null;
                    }
                    // The chain's transform is either a no-op operation or an image source; both
                    // expose the horizontal and vertical resolution read here.
                    if (chain.Xform is IMXNOPOPERATIONCTRLLib.IImxTransform)
                    {
                        img1Wid = ((IMXNOPOPERATIONCTRLLib.IImxTransform)chain.Xform).GetHorzResolution(0, 0);
                        img1Hei = ((IMXNOPOPERATIONCTRLLib.IImxTransform)chain.Xform).GetVertResolution(0, 0);
                    }
                    else
                    {
                        img1Wid = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)chain.Xform).GetHorzResolution(0, 0);
                        img1Hei = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)chain.Xform).GetVertResolution(0, 0);
                    }
                }
                finally
                {
                    if (chain != null)
                    {
                        chain.Release();
                        chain = null;
                    }
                }
                // Zero or negative dimensions leave nothing to crop against, so auto-selection is
                // abandoned.
                if (img1Wid <= 0 || img1Hei <= 0)
                {
                    Log.LogErr("SpecialtyPage.CreateAutoSelectedBackgroundUserImageFromImagesOnPage failed to get the chain's width and/or height, so no background will be auto-selected");
                    return null;
                }

                double img2Wid = PageWidth;
                double img2Hei = PageHeight;
                double aspectRatio2 = img2Wid / img2Hei;
                double roiX, roiY, roiWid, roiHei;

                // Computes, in image pixels, a crop of the image that matches the page's aspect
                // ratio, placed by the DefaultCrop vertical and horizontal positions (0.2 and 0.5
                // when they are not configured).
                DefaultRoiCalculator.CalculateDefaultRoi(
                                                         img1Wid,
                                                         img1Hei,
                                                         aspectRatio2,
                                                         out roiX,
                                                         out roiY,
                                                         out roiWid,
                                                         out roiHei,
                                                         false,
                                                         Cfg.GetDouble("DefaultCrop", "VerticalCropPosition", 0.2),
                                                         Cfg.GetDouble("DefaultCrop", "HorizontalCropPosition", 0.5)
                                                        );

                // Converts the pixel crop into a region normalized to the image's width and
                // height, which is the form the crop edit stores.
                Roi croppingRoi = Roi.CreateNormalizedRoi(roiX, roiY, roiWid, roiHei, img1Wid, img1Hei);

                IEditFormHelper editForm = ((IEditImage)img).BeginEdit(EditNames.ProductInputCropName, false) as IEditFormHelper;
                editForm.WriteNamedRoiParameter(ParameterNames.CropRegion, croppingRoi);
                ((IEditImage)img).EndEdit(true);

                IImageEditHelper helper = editForm as IImageEditHelper;
                helper.UserApplied = false;    //the user will explicitly change the edits.
                return img;
            }
        }

        /// <summary>
        /// Maps the effect onto the BW/sepia edit. None returns without touching an existing edit;
        /// BW writes IsSepia false and SepiaTone writes IsSepia true; any other value removes a
        /// BW/sepia edit that is in the chain.
        /// </summary>
        private void ApplyColorEffect(IProductInputImage img, ColorEffectType effect)
        {
            bool bUseBW = false;
            bool bUseSepia = false;
            IImageEditHelper effectHelper;

            switch (effect)
            {
                case ColorEffectType.None:
                    return;

                case ColorEffectType.BW:
                    bUseBW = true;
                    break;

                case ColorEffectType.SepiaTone:
                    bUseBW = true;
                    bUseSepia = true;
                    break;
            }

            effectHelper = (IImageEditHelper)img.GetEdit(EditNames.BWSepiaName);

            if (bUseBW == false)
            {
                if (effectHelper != null && effectHelper.InChain)
                {
                    img.BeginEdit(EditNames.BWSepiaName, false);
                    img.RemoveEdit(EditNames.BWSepiaName);
                    img.EndEdit(true);
                }
                return;
            }
            else
            {
                IEditFormHelper helper = img.BeginEdit(EditNames.BWSepiaName, false);
                helper.WriteNamedBoolParameter(ParameterNames.IsSepia, bUseSepia);
                img.EndEdit(true);
            }
        }

        /// <summary>
        /// The DefaultBackgroundUserImageOpacity setting (1.0 when unset) applies only when there
        /// is a user image; otherwise the default is 1.0. Reading BackgroundUserImage here can
        /// auto-select an image first.
        /// </summary>
        protected double DefaultBackgroundOpacity
        {
            get {
                if (BackgroundUserImage != null)
                {
                    return Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBackgroundUserImageOpacity", 1.0);
                }
                return 1.0;
            }
        }

        /// <summary>
        /// Matches BackgroundId case-insensitively and removes only the first match; the break also
        /// stops the enumeration right after the collection is modified. Callers must run this
        /// before changing BackgroundId, because the old id is the one searched for.
        /// </summary>
        protected void RemoveCreativeContentFmProductInfo()
        {
            if (ProductInfo == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(BackgroundId))
            {
                foreach (CreativeContent cc in ProductInfo.CreativeContentItems)
                {
                    if (string.Compare(cc.CreativeIdentifier, BackgroundId, true) == 0)
                    {
                        ProductInfo.CreativeContentItems.RemoveCreativeContent(cc);
                        break;
                    }
                }
            }

        }

        #region Backgrounds

        private string mBackgroundId;
        protected ObjRef<IProductInputImage> mBackgroundUserImage;
        protected IBackground mBackground;
        protected IBackground mBackgroundOverride;
        private double mBackgroundOpacity;

        protected internal string BackgroundId
        {
            get
            {
                return mBackgroundId;
            }
            set
            {
                // Every assignment marks the page Dirty, even when the id is the same.
                Dirty = true;
                mBackgroundId = value;
            }
        }

        /// <summary>
        /// Makes sure Folder exists before the derived page writes its CTS spec file there, then
        /// points ProductInfo at that file's name.
        /// </summary>
        private void CreateCTSFileAndSetupProductInfoWithItsFileName()
        {
            if (!System.IO.Directory.Exists(Folder))
            {
                System.IO.Directory.CreateDirectory(Folder);
            }

            SpecializedCreateCTSFile();
            ProductInfo.SetSpecFileName(CTSFileName, true);
        }

        /// <summary>
        /// Throws on a null input. Only text boxes without defaults get them, so defaults already
        /// present are left as they are.
        /// </summary>
        protected void SetDefaultTextBoxPropertiesForInput(IProductCompoundInput input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            foreach (ITextBox tBox in input.TextBoxes)
            {
                if (tBox.DefaultTextBoxProperties == null)
                {
                    SpecializedSetDefaultTextBoxPropertiesOnTextBox(tBox);
                }
            }
        }

        /// <summary>
        /// Empty here; derived pages override it. The background setters and
        /// TextBoxWithDefaultProperties call it after clearing each text box's defaults.
        /// </summary>
        protected override void SpecializedSetDefaultTextBoxPropertiesOnTextBox(ITextBox tBox)
        {
            //nothing as of now.  Background handles this
        }

        /// <summary>
        /// The check to see if we apply this is external to this method
        /// </summary>
        /// <param name="tBox"></param>
        protected void SetDefaultTextBoxPropertiesForBackground(ITextBox tBox)
        {
            // Defaults come first from the page's Background for the box's language, then from the
            // generic metadata if the background gave none.
            if (Background != null)
            {
                tBox.DefaultTextBoxProperties = Background.GetTextBox(tBox.Language);
            }

            if (tBox.DefaultTextBoxProperties == null)
            {
                SetGenericDefaultTextBoxProperties(tBox);
            }

            // With a user image and configured overrides, the defaults are copied into a new
            // TextBoxRP before the overrides are applied, so the object that came from the
            // background or from the shared per-language cache is not altered.
            if (BackgroundUserImage != null && DefTBOverridesForBackgroundUserImage != null)
            {
                tBox.DefaultTextBoxProperties = new TextBoxRP((TextBoxRP)tBox.DefaultTextBoxProperties);
                DefTBOverridesForBackgroundUserImage.DoOverrides(tBox.DefaultTextBoxProperties);
            }
        }

        protected void SetGenericDefaultTextBoxProperties(ITextBox tBox)
        {
            // Shared across pages and threads through the static lock. Each language is looked up
            // once: the result from the GenericBackgroundMetadataFilename metadata, or whatever
            // the box already had when that setting is empty, is cached for the language (null
            // included) and handed as the same object to later boxes of that language.
            lock (mGenericDefaultTextBoxProperitesToLanguageMapLock)
            {
                if (mGenericDefaultTextBoxProperitesToLanguageMap == null)
                {
                    mGenericDefaultTextBoxProperitesToLanguageMap =
                        new Dictionary<string, ITextBox>();
                }

                if (mGenericDefaultTextBoxProperitesToLanguageMap.ContainsKey(tBox.Language))
                {
                    tBox.DefaultTextBoxProperties = mGenericDefaultTextBoxProperitesToLanguageMap[tBox.Language];
                    return;
                }

                string metadataFileName = Cfg.GetString(SpecialtyProductCfgKey, "GenericBackgroundMetadataFilename");
                if (!string.IsNullOrEmpty(metadataFileName))
                {
                    ContentServiceClient.Background genericBackgroundMetadata = new ContentServiceClient.Background();
                    genericBackgroundMetadata.BackgroundMetadataPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(metadataFileName);
                    tBox.DefaultTextBoxProperties = genericBackgroundMetadata.GetTextBox(tBox.Language);
                }
                mGenericDefaultTextBoxProperitesToLanguageMap[tBox.Language] = tBox.DefaultTextBoxProperties;
            }
        }

        protected void CreateBackgroundUserImageIfNeeded()
        {
            // Auto-selection runs only when it is enabled, backgrounds are accepted, no image is
            // stored yet, and the page has no theme Background (base or override).
            if (!AutoSelectBackgroundUserImage
                ||
                !AcceptsBackgroundUserImage
                ||
                mBackgroundUserImage != null
                ||
                (this != null && ((IThemeableProductPart)this).Background != null))
            {
                return;
            }

            //need to create a default background
            IProductInputImage img = CreateAutoSelectedBackgroundUserImageFromImagesOnPage();

            // A crop of the page's own best-matching photo is preferred. When none exists, the
            // product's configured default image is used and recorded as a Product selection.
            if (img != null)
            {
                //save the img
                BackgroundUserImage = img;
                BackgroundUserImageSelector = BackgroundUserImageSelectorType.Part;
            }
            else
            {
                //use what's configured on the product
                img = MySpecialtyProduct.DefaultAutoSelectedBackgroundUserImage;
                if (img != null)
                {
                    BackgroundUserImage = img;
                    BackgroundUserImageSelector = BackgroundUserImageSelectorType.Product;
                }
            }
        }

        public override IProductInputImage BackgroundUserImage
        {
            get
            {
                // Reading the property may create and store a background image as a side effect;
                // null means no image could be found or auto-selection does not apply.
                if (mBackgroundUserImage == null)
                {
                    CreateBackgroundUserImageIfNeeded();
                }

                if (mBackgroundUserImage == null)
                {
                    return null;
                }

                return mBackgroundUserImage.p;
            }
            set
            {
                // Ignored entirely, without marking Dirty, when the page cannot accept a
                // background.
                if (!CanAcceptABackground)
                {
                    return;
                }

                Dirty = true;

                // True only when going from no image to an image or back; replacing one image with
                // another does not reset the text boxes.
                bool bChanging = (value != null && mBackgroundUserImage == null)
                                ||
                                 (value == null && mBackgroundUserImage != null);

                if (value != null)
                {
                    // Wraps the image in an ObjRef, which the OnSaving, OnSaved and OnLoaded
                    // overrides forward to, and reserves ProductInfo input slot 0 for it; clearing
                    // the image frees that slot again.
                    mBackgroundUserImage = new ObjRef<IProductInputImage>(value);
                    BackgroundUserImageSelector = BackgroundUserImageSelectorType.User;
                    StartingIndexForProductInfoInputsFromHoles = 1;

                    {
                        // The page's current BackgroundUserImageColorEffect is applied to each
                        // newly assigned image.
                        ApplyColorEffect(mBackgroundUserImage.p, BackgroundUserImageColorEffect);
                    }
                }
                else
                {
                    mBackgroundUserImage = null;
                    BackgroundUserImageSelector = BackgroundUserImageSelectorType.None;
                    StartingIndexForProductInfoInputsFromHoles = 0;
                }


                //while it's possible a background shouldn't be used, setting it's opacity to default and that opacity will be ignored if no background is used.
                //One would think we'd set the opacity to 0 if no background image, but that makes the logic cumbersome here.
                BackgroundOpacity = this.DefaultBackgroundOpacity;
                bool bAtLeastOneDefaultTextBoxPropertiesSet = false;

                // When an image appears or disappears, every text box's defaults are cleared and
                // recomputed, and each hole's text boxes are reset without recreating the holes.
                if (bChanging)
                {
                    foreach (IProductInputHole hole in Holes)
                    {
                        if (hole.Input != null)
                        {
                            foreach (ITextBox tBox in hole.Input.TextBoxes)
                            {
                                tBox.DefaultTextBoxProperties = null;
                                SpecializedSetDefaultTextBoxPropertiesOnTextBox(tBox);

                                //this allows some backgrounds specific handling (allow override from the background metadata)
                                bAtLeastOneDefaultTextBoxPropertiesSet = true;
                            }
                        }

                        //we don't need to create holes for are textbox properties changing (just confusing to/interferes w/ text edits for example to do so)
                        ResetTextBoxes(hole);
                    }
                }

                // ProductInfo and the CTS file are marked for rebuilding on every accepted
                // assignment.
                SetupProductInfoAndCreateCTSFileRequired = true;
            }
        }
        public override string BackgroundUserImageStorageKey
        {
            get
            {
                // Reads the field directly, so unlike the BackgroundUserImage getter it never
                // triggers auto-selection.
                if (mBackgroundUserImage != null)
                {
                    return mBackgroundUserImage.ObjId;
                }
                else
                {
                    return null;
                }
            }
        }

        public IBackground Background
        {
            // The override wins whenever it is set; the base background is kept underneath and
            // comes back into use when the override is cleared.
            get
            {
                //Override takes precedence
                if (mBackgroundOverride != null)
                {
                    return mBackgroundOverride;
                }
                else
                {
                    return mBackground;
                }
            }
            set
            {
                if (!CanAcceptABackground)
                {
                    return;
                }

                // A background with the same Id as the current one counts as unchanged and does
                // nothing, not even marking Dirty.
                if (object.ReferenceEquals(mBackground, value)
                    || (mBackground != null && value != null && mBackground.Id == value.Id))
                {
                    return;
                }

                Dirty = true;
                mBackground = value;

                // While an override is active, a new base background is only stored; it takes
                // effect when the override is cleared.
                if (mBackgroundOverride == null)
                {
                    SetBackgroundInUse(mBackground);
                }
            }
        }

        public IBackground BackgroundOverride
        {
            get
            {
                return mBackgroundOverride;
            }
            set
            {
                if (!CanAcceptABackground)
                {
                    return;
                }

                if (object.ReferenceEquals(mBackgroundOverride, value)
                    || (mBackgroundOverride != null && value != null && mBackgroundOverride.Id == value.Id))
                {
                    return;
                }

                Dirty = true;
                mBackgroundOverride = value;
                // Clearing the override puts the base background back in use; setting one puts the
                // override in use.
                if (mBackgroundOverride == null)
                {
                    SetBackgroundInUse(mBackground);
                }
                else
                {
                    SetBackgroundInUse(mBackgroundOverride);
                }
            }
        }

        /// <summary>
        /// Switches the page to a theme background, or to none for null, and updates everything
        /// that depends on it.
        /// </summary>
        private void SetBackgroundInUse(IBackground background)
        {
            if (!CanAcceptABackground)
            {
                return;
            }

            Dirty = true;

            // The old background's creative content is removed using the old BackgroundId before
            // the id is replaced with the new background's.
            RemoveCreativeContentFmProductInfo();
            BackgroundId = background == null ? null : background.Id;

            bool bAtLeastOneDefaultTextBoxPropertiesSet = false;

            // Every text box's defaults are cleared and recomputed against the new background.
            foreach (IProductInputHole hole in Holes)
            {
                if (hole.Input != null)
                {
                    foreach (ITextBox tBox in hole.Input.TextBoxes)
                    {
                        tBox.DefaultTextBoxProperties = null;
                        SpecializedSetDefaultTextBoxPropertiesOnTextBox(tBox);

                        //this allows some backgrounds specific handling (allow override from the background metadata)
                        bAtLeastOneDefaultTextBoxPropertiesSet = true;
                    }
                }
            }

            // Opacity is reset to its default only when there is no user image; with one, its
            // current opacity is left unchanged.
            if (BackgroundUserImage == null)
            {
                BackgroundOpacity = this.DefaultBackgroundOpacity;
            }

            SetupProductInfoAndCreateCTSFileRequired = true;

            //we don't need to create holes for are textbox properties changing (just confusing to/interferes w/ text edits for example to do so)
            if (bAtLeastOneDefaultTextBoxPropertiesSet)
            {
                // Layout is recalculated only when at least one text box got new defaults; the
                // holes themselves are not recreated.
                RecalculateLayout(true);
            }
        }

        public override double BackgroundOpacity
        {
            get
            {
                return this.mBackgroundOpacity;
            }
            set
            {
                // Opacity must lie between 0 and 1 inclusive or an ArgumentException is thrown; an
                // equal value does not mark the page Dirty or require a rebuild.
                if (value < 0 || value > 1)
                {
                    throw new ArgumentException(string.Format("BackgroundOpacity was {0}, but must be between zero and one inclusively", value), "BackgroundOpacity");
                }

                if (value != mBackgroundOpacity)
                {
                    Dirty = true;
                    mBackgroundOpacity = value;
                    SetupProductInfoAndCreateCTSFileRequired = true;
                }
            }
        }
        #endregion

        public virtual void OnSpreadSideChanged()
        {
        }

        #region ISpecialtyPage Members

        private bool mPageIsLocked;
        private bool mInputCollectionIsLocked;
        private string mPageProductIdentifierOverride;
        private int mProductMaxNumInputsPerPage;

        /// <summary>
        /// Getter for product ID of this page.
        /// </summary>
        public string PageProductIdentifier
        {
            get
            {
                return ProductIdentifier;
            }
        }

        /// <summary>
        /// Width of the Specialty product page
        /// </summary>
        public double PageWidth
        {
            get
            {
                return this.Width;
            }
        }

        /// <summary>
        /// Height of the Specialty product page
        /// </summary>
        public double PageHeight
        {
            get
            {
                return this.Height;
            }
        }

        /// <summary>
        /// Min number of inputs that must be on the page when fulfilling.
        /// Zero means there is no minimum.
        /// </summary>
        public virtual int MinNumInputs
        {
            get { return 0; }
        }

        public abstract bool HoleWithNoInputIsAllowed { get; }

        public abstract bool SupportsAddingAnInputToASpecificRegion { get; }

        public abstract int NumInputsToAddToFillPage { get; }

        /// <summary>
        /// The region index is the hole index of the input.
        /// </summary>
        public int GetRegionIndex(IProductCompoundInput input)
        {
            return this.HoleIndex(input);
        }

        /// <summary>
        /// Needs exactly two inputs. The same reference twice, two nulls included, returns before
        /// the on-page check and marks nothing Dirty; otherwise both must already be on the page.
        /// After the derived swap the holes are rebuilt.
        /// </summary>
        public void SwapInputs(IProductCompoundInput[] inputs)
        {
            if (inputs == null)
            {
                throw new ArgumentNullException("inputs");
            }
            if (inputs.Length != 2)
            {
                throw new ArgumentException(string.Format("inputs must have two elements", new object[0]), "inputs");
            }
            if (object.ReferenceEquals(inputs[0], inputs[1]))
            {
                return; //this covers the examining of two null references in the array passed in
            }
            if (!this.InputsAreOnPart(inputs))
            {
                throw new ArgumentException(string.Format("inputs must already be on the page", new object[0]), "inputs");
            }
            Dirty = true;

            this.SpecializedSwapInputs(inputs);
            this.CreateHoles();
        }

        protected abstract void SpecializedSwapInputs(IProductCompoundInput[] inputs);
        protected abstract void SpecializedSwapInputs(int indexA, int indexB);

        public void SwapInputs(int indexA, int indexB)
        {
            // Both indexes must lie in 0 to Holes.Count - 1 or IndexOutOfRangeException is thrown;
            // equal indexes are still passed on to the derived swap.
            if (indexA < 0 || indexA >= this.Holes.Count || indexB < 0 || indexB >= this.Holes.Count)
            {
                throw new IndexOutOfRangeException(string.Format("indexA of {0} or indexB of {1} is invalid, fyi number of holes is {2}", indexA, indexB, Holes.Count));
            }

            Dirty = true;

            this.SpecializedSwapInputs(indexA, indexB);
            this.CreateHoles();
        }

        public bool CycleInputs(bool forward)
        {
            bool was_cycled;

            // Check if there's only one hole when cycling inputs.
            if (this.Holes.Count < 2)
            {
                // With fewer than two holes this reports success without marking Dirty or calling
                // the derived page.
                return true;
            }

            // Dirty is set before cycling, so a derived page that reports no cycle still leaves
            // the page Dirty; the holes are rebuilt only when it did cycle.
            Dirty = true;

            was_cycled = this.SpecializedCycleInputs(forward);
            if (was_cycled == true)
            {
                this.CreateHoles();
            }
            return was_cycled;
        }

        protected abstract bool SpecializedCycleInputs(bool forward);

        /// <summary>
        /// Same checks as the other input operations: a null input is accepted only when the page
        /// allows holes without input, a non-null input must already be on this page, and then the
        /// derived page decides.
        /// </summary>
        public override bool CanMakeInputBigger(IProductCompoundInput input)
        {
            if (!this.HoleWithNoInputIsAllowed && input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (input != null)
            {
                if (!this.InputsAreOnPart(new IProductCompoundInput[] { input }))
                {
                    throw new ArgumentException(string.Format("input must already be on the page", new object[0]), "input");
                }
            }
            return this.SpecializedCanMakeInputBigger(input);
        }

        protected abstract bool SpecializedCanMakeInputBigger(IProductCompoundInput input);

        public override bool CanMakeInputSmaller(IProductCompoundInput input)
        {
            if (!this.HoleWithNoInputIsAllowed && input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (input != null)
            {
                if (!this.InputsAreOnPart(new IProductCompoundInput[] { input }))
                {
                    throw new ArgumentException(string.Format("input must already be on the page", new object[0]), "input");
                }
            }
            return this.SpecializedCanMakeInputSmaller(input);
        }

        protected abstract bool SpecializedCanMakeInputSmaller(IProductCompoundInput input);

        /// <summary>
        /// Checked like CanMakeInputBigger, then marked Dirty; holes are rebuilt only if the
        /// derived page actually made the input bigger.
        /// </summary>
        public override bool MakeInputBigger(IProductCompoundInput input)
        {
            if (!this.HoleWithNoInputIsAllowed && input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (input != null)
            {
                if (!this.InputsAreOnPart(new IProductCompoundInput[] { input }))
                {
                    throw new ArgumentException(string.Format("input must already be on the page", new object[0]), "input");
                }
            }
            Dirty = true;

            bool inputBigger = this.SpecializedMakeInputBigger(input);
            if (inputBigger)
            {
                this.CreateHoles();
            }
            return inputBigger;
        }

        protected abstract bool SpecializedMakeInputBigger(IProductCompoundInput input);

        /// <summary>
        /// Mirrors MakeInputBigger: the same checks, Dirty set before the attempt, and holes
        /// rebuilt only on success.
        /// </summary>
        public override bool MakeInputSmaller(IProductCompoundInput input)
        {
            if (!this.HoleWithNoInputIsAllowed && input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (input != null)
            {
                if (!this.InputsAreOnPart(new IProductCompoundInput[] { input }))
                {
                    throw new ArgumentException(string.Format("input must already be on the page", new object[0]), "input");
                }
            }
            Dirty = true;

            bool inputSmaller = this.SpecializedMakeInputSmaller(input);
            if (inputSmaller)
            {
                this.CreateHoles();
            }
            return inputSmaller;
        }

        protected abstract bool SpecializedMakeInputSmaller(IProductCompoundInput input);

        /// <summary>
        /// Checked the same way as the size queries before the derived page is asked.
        /// </summary>
        public override bool CanRotateInput(IProductCompoundInput input)
        {
            if (!this.HoleWithNoInputIsAllowed && input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (input != null)
            {
                if (!this.InputsAreOnPart(new IProductCompoundInput[] { input }))
                {
                    throw new ArgumentException(string.Format("input must already be on the page", new object[0]), "input");
                }
            }
            return this.SpecializedCanRotateInput(input);
        }

        /// <summary>
        /// One layout by default, so UseNextLayout and UsePreviousLayout do nothing unless a
        /// derived page reports more.
        /// </summary>
        public virtual int NumberOfLayouts
        {
            get { return 1; }
        }

        public virtual int LayoutIndex
        {
            get { return 0; }
        }

        public virtual void UseNextLayout()
        {
            if (this.NumberOfLayouts > 1)
            {
                Dirty = true;
                this.SpecializedUseNextLayout();
                this.CreateHoles();
            }
        }

        //nothing is here to cause derived classes to not have to implement something that they don't need
        protected virtual void SpecializedUseNextLayout()
        {
        }

        public void UsePreviousLayout()
        {
            if (this.NumberOfLayouts > 1)
            {
                Dirty = true;

                this.SpecializedUsePreviousLayout();
                this.CreateHoles();
            }
        }

        //nothing is here to cause derived classes to not have to implement something that they don't need
        protected virtual void SpecializedUsePreviousLayout()
        {
        }


        /// <summary>
        /// Unlike next and previous, this always marks Dirty and rebuilds holes, whatever the
        /// layout count or identifier.
        /// </summary>
        public void UseLayout(string layoutIdentifier)
        {
            Dirty = true;
            this.SpecializedUseLayout(layoutIdentifier);
            this.CreateHoles();
        }

        //nothing is here to cause derived classes to not have to implement something that they don't need
        protected virtual void SpecializedUseLayout(string layoutIdentifier)
        {
        }

        /// <summary>
        /// Moved to specialized layout classes, so no default here
        /// </summary>
        /// <returns></returns>
        public List<SpecialtyPageLayoutInfo> GetAllLayouts()
        {
            // Returns null unless a derived page supplies its layouts.
            return SpecializedGetAllLayouts();
        }
        protected virtual List<SpecialtyPageLayoutInfo> SpecializedGetAllLayouts()
        {
            return null;
        }

        public Roi NormalizedNonMarginRegion
        {
            get
            {
                // Front or back margins are chosen from PageIndex; on a duplex Margin, odd indexes
                // use BackLeft and BackRight.
                return Margin.GetUsableRegionForPage(this.PageIndex);
            }
        }

        public Roi NonNormalizedNonMarginRegion(double width, double height)
        {
            // Scales the normalized region to the given size. Example: region (0.1, 0.05, 0.8,
            // 0.9) at 8 by 10 gives (0.8, 0.5, 6.4, 9).
            Roi norm = NormalizedNonMarginRegion;
            return new Roi(norm.XLoc * width, norm.YLoc * height, norm.Width * width, norm.Height * height);
        }

        /// <summary>
        /// The region the page's holes are laid out in instead of the one its margins give (a background's own
        /// layout region); null goes back to the margins' region.
        /// </summary>
        public void SetLayoutRegion(Roi normalizedLayoutRegion)
        {
            // Compared with object.Equals, so an equal region does not mark Dirty. Setting a
            // region does not rebuild holes by itself.
            if (!object.Equals(mLayoutRegionOverride, normalizedLayoutRegion))
            {
                Dirty = true;
                mLayoutRegionOverride = normalizedLayoutRegion;
            }
        }

        private Roi mLayoutRegionOverride;

        /// <summary>The id of the layout style the page is laid out in (kept with the fulfilled product).</summary>
        public string LayoutStyleID
        {
            // An explicitly set id wins; otherwise the current LayoutStyle's StyleId, or null when
            // there is no style. Setting null brings the fallback back.
            get { return mLayoutStyleID ?? (LayoutStyle != null ? LayoutStyle.StyleId : null); }
            set
            {
                if (mLayoutStyleID != value)
                {
                    Dirty = true;
                    mLayoutStyleID = value;
                }
            }
        }

        private string mLayoutStyleID;

        /// <summary>The tint the user picked for the page's background (a tint effect); null for none.</summary>
        public System.Drawing.Color? BackgroundUserTint
        {
            get { return mBackgroundUserTint; }
            set
            {
                if (mBackgroundUserTint != value)
                {
                    Dirty = true;
                    mBackgroundUserTint = value;
                    // A tint change, like the system tint below, marks ProductInfo and the CTS
                    // file for rebuilding; an equal value changes nothing.
                    SetupProductInfoAndCreateCTSFileRequired = true;
                }
            }
        }

        private System.Drawing.Color? mBackgroundUserTint;

        /// <summary>The tint the layout style gives the page's background (a saturated colour); null for none.</summary>
        public System.Drawing.Color? BackgroundSystemTint
        {
            get { return mBackgroundSystemTint; }
            set
            {
                if (mBackgroundSystemTint != value)
                {
                    Dirty = true;
                    mBackgroundSystemTint = value;
                    SetupProductInfoAndCreateCTSFileRequired = true;
                }
            }
        }

        private System.Drawing.Color? mBackgroundSystemTint;

        public Roi NormalizedLayoutRegion
        {
            get
            {
                // An override from SetLayoutRegion replaces the whole calculation, ignoring both
                // the page margins and the layout margins.
                if (mLayoutRegionOverride != null)
                {
                    return mLayoutRegionOverride;
                }

                Roi nonMargin = this.NormalizedNonMarginRegion;

                double layoutMarginLeft = 0;
                double layoutMarginTop = 0;
                double layoutMarginRight = 0;
                double layoutMarginBottom = 0;
                // Layout margins come in page units and are normalized by page width and height
                // before being applied inside the non-margin region.
                GetLayoutMargins(ref layoutMarginLeft, ref layoutMarginTop, ref layoutMarginRight, ref layoutMarginBottom);
                
                double normalizedLayoutMarginLeft = layoutMarginLeft / this.PageWidth;
                double normalizedLayoutMarginRight = layoutMarginRight / this.PageWidth;
                double normalizedLayoutMarginTop = layoutMarginTop / this.PageHeight;
                double normalizedLayoutMarginBottom = layoutMarginBottom / this.PageHeight;
                // Example: non-margin region (0.05, 0.05, 0.9, 0.9) on a 10 by 8 page with layout
                // margins of 0.5 on every side gives 0.05 left and right and 0.0625 top and
                // bottom, so the region is (0.1, 0.1125, 0.8, 0.775).
                Roi layoutRegion = new Roi(nonMargin.XLoc + normalizedLayoutMarginLeft, 
                                           nonMargin.YLoc + normalizedLayoutMarginTop, 
                                           nonMargin.Width - (normalizedLayoutMarginRight + normalizedLayoutMarginLeft),
                                           nonMargin.Height - (normalizedLayoutMarginBottom + normalizedLayoutMarginTop));
                return layoutRegion;
            }
        }

        public Roi NonNormalizedLayoutRegion(double width, double height)
        {
            Roi norm = NormalizedLayoutRegion;
            return new Roi(norm.XLoc * width, norm.YLoc * height, norm.Width * width, norm.Height * height);
        }

        public abstract string LayoutIdentifier { get; }

        public bool PageIsLocked
        {
            get
            {
                return this.mPageIsLocked;
            }
            set
            {
                // Marks Dirty on every assignment, even with an unchanged value; the input
                // collection lock below does the same.
                Dirty = true;
                this.mPageIsLocked = value;
            }
        }

        public bool InputCollectionIsLocked
        {
            get
            {
                return this.mInputCollectionIsLocked;
            }
            set
            {
                Dirty = true;
                this.mInputCollectionIsLocked = value;
            }
        }

        public string PageProductIdentifierOverride
        {
            get
            {
                return this.mPageProductIdentifierOverride;
            }
            set
            {
                // Null or empty throws ArgumentNullException; AlterPage checks for that first so
                // it never passes one. A valid value is also copied to ProductInfo.ProductTag when
                // ProductInfo exists.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("PageProductIdentifierOverride");
                }
                Dirty = true;
                this.mPageProductIdentifierOverride = value;
                if (ProductInfo != null)
                {
                    ProductInfo.ProductTag = value;
                }

            }
        }

        public void ResetProductInfoAndBundleness(ISpecialtyPageFactory pageFactory, int pageIndex)
        {
            // Only fulfilled pages with a ProductInfo are replaced. The factory builds a
            // replacement for this page's index, override identifier, part count and type; the
            // Yellable attribute is carried over, and a null replacement keeps the current
            // ProductInfo.
            if (!IsFulfilled || ProductInfo == null)
            {
                return;
            }
            object yellVal = ProductInfo.GetAttribute("Yellable");
            IProductInfo20 newProductInfo = pageFactory.MakeReplacementProductInfoAndAdjustBundle(this.ProductInfo, pageIndex, PageProductIdentifierOverride, this.MySpecialtyProduct.NumberOfParts, this.PartType);
            if (newProductInfo != null)
            {
                SetupProductInfoAndCreateCTSFileRequired = true;
                ProductInfo = newProductInfo;
                if (yellVal != null)
                {
                    ProductInfo.SetAttribute("Yellable", yellVal);
                }

                // Post-product edits, the page number included, are applied again to the new
                // ProductInfo for preview.
                this.SetUpProductInfoPostProductEdits(true);
            }
        }

        /// <summary>
        /// Returns a new text box in the language carrying whatever defaults the derived page
        /// applies; the page's own text boxes are untouched.
        /// </summary>
        public ITextBox TextBoxWithDefaultProperties(string language)
        {
            ITextBox tb = new TextBoxRP();
            tb.Language = language;
            this.SpecializedSetDefaultTextBoxPropertiesOnTextBox(tb);
            return tb;
        }

        /// <summary>
        /// Draws a quick GDI+ preview: the background first, then for each image hole its captions,
        /// shadow, border and image, and for a text block hole its single text box. The bitmap
        /// keeps the page's aspect ratio within the given maximums.
        /// </summary>
        protected virtual Image GetPreviewImageViaGDI(uint maxWidth, uint maxHeight)
        {
            Image returnImg = null;

            int width = (int)maxWidth;
            int height = (int)maxHeight;

            // Example: an 8 by 10 page in 400 by 400 has ratio 0.8, not wider than 1.0, so height
            // stays 400 and width is (int)(320 + 0.5) = 320. A 12 by 8 page in 400 by 300 has 1.5
            // > 1.333, so width stays 400 and height is (int)(266.67 + 0.5) = 267.
            if ((double)PageWidth / (double)PageHeight > (double)maxWidth / (double)maxHeight)
            {
                height = (int)(((double)width * (double)PageHeight / (double)PageWidth) + .5);
            }
            else
            {
                width = (int)(((double)height * (double)PageWidth / (double)PageHeight) + .5);
            }


            returnImg = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            using (Graphics returnImgGfx = Graphics.FromImage(returnImg))
            {
                // Nothing is drawn for the background at zero opacity.
                if (this.BackgroundOpacity > 0)
                {
                    // A user image's original file is preferred over the theme background's image
                    // path; with neither, the preview is filled white.
                    string imgPath = BackgroundUserImage != null ? this.BackgroundUserImage.GetAttribute(BusinessObjects.ImageStatsKeys.OriginalFileName) as string :
                                             Background != null ? Background.BackgroundImagePath :
                                             null;

                    if (!string.IsNullOrEmpty(imgPath))
                    {
                        using( Image bgImage = Image.FromFile(Velneto.RetailPlatform.Config.PathAccessor.Qualify(imgPath)))
                        {
                            returnImgGfx.DrawImage(bgImage, 0, 0, width, height);
                        }
                        // Partial opacity is shown by washing the background with white whose
                        // alpha is (1 - opacity) * 255; at opacity 0.25 that is (int)191.25 = 191.
                        if (BackgroundOpacity < 1)
                        {
                            using ( Brush whiteWithTransparency = new SolidBrush(Color.FromArgb((int)((1 - BackgroundOpacity) * 255),Color.White))) 
                            {
                                returnImgGfx.FillRectangle(whiteWithTransparency, 0, 0, width, height);
                            }
                        }
                    }
                    else
                    {
                        returnImgGfx.FillRectangle(Brushes.White, 0, 0, width, height);
                    }
                }

                foreach (IProductInputHole hole in Holes)
                {
                    if (hole.IsForAnImage
                        &&
                        hole.Input != null
                        &&
                        hole.Input.ProductInputImage != null)
                    {
                        // Captions are drawn before the image, each caption ROI paired with the
                        // text box at the same index.
                        ITextBoxRois[] tboxrois = hole.CaptionsNormalizedRois;
                        for (int i = 0; i < tboxrois.Length; i++)
                        {
                            this.DrawGDITextIfWarranted(hole.Input.TextBoxes[i], tboxrois[i], width, height, returnImgGfx);
                        }

                        using (Image imageObj = ((ProductEdits)hole.Input.ProductInputImage).GetGDIImage())
                        {
                            if (imageObj != null)
                            {
                                // The shadow offset is the default shadow width scaled from page
                                // units to preview pixels, separately for each axis.
                                float shadowWidth = (float)(SimpleCTSWriter.Image.DefaultShadowWidth / PageWidth * width);
                                float shadowHeight = (float)(SimpleCTSWriter.Image.DefaultShadowWidth / PageHeight * height);

                                float x = (float)hole.ImageWithShadowNormalizedRoi.XLoc * width;
                                float y = (float)hole.ImageWithShadowNormalizedRoi.YLoc * height;
                                float newWidth = (float)hole.ImageWithShadowNormalizedRoi.Width * width;
                                float newHeight = (float)hole.ImageWithShadowNormalizedRoi.Height * height;

                                using (Brush black75Trans = new SolidBrush(Color.FromArgb(85, Color.Black)))
                                {
                                    // The shadow starts offset right and down inside the shadow
                                    // ROI and ends at that ROI's right and bottom edges.
                                    returnImgGfx.FillRectangle(black75Trans, x + shadowWidth, y + shadowHeight, newWidth - shadowWidth, newHeight - shadowHeight);
                                }

                                x = (float)hole.ImageWithBorderNormalizedRoi.XLoc * width;
                                y = (float)hole.ImageWithBorderNormalizedRoi.YLoc * height;
                                newWidth = (float)hole.ImageWithBorderNormalizedRoi.Width * width;
                                newHeight = (float)hole.ImageWithBorderNormalizedRoi.Height * height;

                                using (Brush borderColorBrush = new SolidBrush(this.BorderColor))
                                {
                                    // The border is a filled rectangle in BorderColor; the image
                                    // is then drawn inset on every side by the scaled border
                                    // width.
                                    returnImgGfx.FillRectangle(borderColorBrush, x, y, newWidth, newHeight);
                                }

                                float borderWidth = (float)(SimpleCTSWriter.Image.DefaultBorderWidth / PageWidth * width);
                                float borderHeight = (float)(SimpleCTSWriter.Image.DefaultBorderWidth / PageHeight * height);

                                //adjust output for border
                                returnImgGfx.DrawImage(imageObj, x + borderWidth, y + borderHeight, newWidth - 2 * borderWidth, newHeight - 2 * borderHeight);
                            }
                        }
                    }
                    else if (hole.IsForATextBlock
                             &&
                             hole.Input.TextBoxes != null
                             &&
                             hole.Input.TextBoxes.Count == 1)
                    {
                        // A text block hole with exactly one text box draws it into the block's
                        // ROIs.
                        this.DrawGDITextIfWarranted(hole.Input.TextBoxes[0], hole.TextBlockNormalizedRois, width, height, returnImgGfx);
                    }
                }
            }
            return returnImg;
        }

        private void DrawGDITextIfWarranted(ITextBox tBox, ITextBoxRois tbRois, int targetWidth, int targetHeight, Graphics gfx)
        {
            // Invisible boxes, and boxes with any zero-sized inner or outer ROI, draw nothing.
            if (tBox.Visible == false)
            {
                return;
            }

            if (tbRois.InnerRoi.Width == 0 || tbRois.InnerRoi.Height == 0 ||
                tbRois.OuterRoi.Width == 0 || tbRois.OuterRoi.Height == 0)
            {
                return;
            }

            // The box fill uses the background's fill opacity as alpha over the outer ROI; opacity
            // 0.5 gives (int)127.5 = 127.
            if (tBox.Background != null && tBox.Background.TextBoxFillOpacity > 0 && tBox.Background.TextBoxFillOpacity != null)
            {
                double? alphaComponent = 255.0 * tBox.Background.TextBoxFillOpacity;

                using (Brush bkBrush = new SolidBrush(Color.FromArgb((int)alphaComponent, (Color)tBox.Background.TextBoxFillColor)))
                {
                    gfx.FillRectangle(bkBrush, (float)(tbRois.OuterRoi.XLoc * targetWidth), (float)(tbRois.OuterRoi.YLoc * targetHeight), (float)(tbRois.OuterRoi.Width * targetWidth), (float)(tbRois.OuterRoi.Height * targetHeight));
                }
            }

            const double divisor = 72;
            // 72 points make an inch, so this is the font height in inches. Dividing by PageHeight
            // gives a fraction of the page height, which matches only when PageHeight is in
            // inches, and that fraction times the preview height gives the pixel size.
            float ptSize = (float)tBox.FontPointSize / (float)divisor;
            float pctOfWindowsResTouching = (float)(ptSize / PageHeight);

            float targetPageHeightInPix = pctOfWindowsResTouching * targetHeight;

            using (Font f = new Font(tBox.FontName, targetPageHeightInPix, GraphicsUnit.Pixel))
            {
                double? alphaComponent = 255.0 * tBox.TextOpacity;

                using (Brush textColor = new SolidBrush(Color.FromArgb((int)alphaComponent, (Color)tBox.TextColor)))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.LineAlignment = StringAlignment.Center;

                        // Left maps to Near and Center to Center; any other justification is drawn
                        // Far.
                        sf.Alignment = tBox.Justification == TextBoxTextJustification.Left ? StringAlignment.Near :
                                       tBox.Justification == TextBoxTextJustification.Center ? StringAlignment.Center : StringAlignment.Far;
                        sf.Trimming = StringTrimming.Character;
                        sf.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoFontFallback;

                        gfx.DrawString(tBox.DisplayableText, f, textColor, new RectangleF((float)(tbRois.InnerRoi.XLoc * targetWidth), (float)(tbRois.InnerRoi.YLoc * targetHeight), (float)(tbRois.InnerRoi.Width * targetWidth), (float)(tbRois.InnerRoi.Height * targetHeight)), sf);
                    }
                }
            }
        }

        private Color BorderColor
        {
            get
            {
                // A user image uses its own border colour; otherwise a theme background with an
                // image path uses the theme colour, and anything else the no-background colour.
                if (BackgroundUserImage == null)
                {
                    if (Background == null || string.IsNullOrEmpty(Background.BackgroundImagePath))
                    {
                        return BorderColorWhenNoBackground;
                    }
                    else
                    {
                        return BorderColorWhenThemeBackground;
                    }
                }
                return BorderColorWhenBackgroundUserImage;
            }
        }

        private Color BorderColorWhenBackgroundUserImage
        {
            get
            {
                // Each channel is configured as a fraction from 0 to 1 (1 when unset, giving
                // white) and truncated after scaling; 0.5 gives (int)127.5 = 127.
                int red = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenBackgroundUserImageColor0", 1) * 255);
                int green = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenBackgroundUserImageColor1", 1) * 255);
                int blue = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenBackgroundUserImageColor2", 1) * 255);
                return Color.FromArgb(red, green, blue);
            }
        }

        private Color BorderColorWhenNoBackground
        {
            get
            {
                int red = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenNoThemeAndNoBackgroundUserImageColor0", 1) * 255);
                int green = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenNoThemeAndNoBackgroundUserImageColor1", 1) * 255);
                int blue = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenNoThemeAndNoBackgroundUserImageColor2", 1) * 255);
                return Color.FromArgb(red, green, blue);
            }
        }

        private Color BorderColorWhenThemeBackground
        {
            get
            {
                int red = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenThemeColor0", 1) * 255);
                int green = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenThemeColor1", 1) * 255);
                int blue = (int)(Cfg.GetDouble(SpecialtyProductCfgKey, "DefaultBorderColorWhenThemeColor2", 1) * 255);
                return Color.FromArgb(red, green, blue);
            }
        }

        /// <summary>
        /// No cutouts by default; derived pages return regions in page units.
        /// </summary>
        public virtual Roi[] CutoutNonNormalizedRois
        {
            get
            {
                return null;
            }
        }

        public virtual Roi[] CutoutNormalizedRois
        {
            get
            {
                if (CutoutNonNormalizedRois == null)
                {
                    return null;
                }
                // Each cutout is divided by page width and height. CutoutNonNormalizedRois is read
                // again on each use, so a derived getter runs once per loop pass.
                Roi[] normalized = new Roi[CutoutNonNormalizedRois.Length];
                for (int i = 0; i < normalized.Length; i++)
                {
                    Roi cutout = CutoutNonNormalizedRois[i];
                    normalized[i] = new Roi(cutout.XLoc / this.PageWidth, cutout.YLoc / PageHeight,
                                            cutout.Width / this.PageWidth, cutout.Height / this.PageHeight);
                }

                return normalized;
            }
        }

        #endregion

        #region IConvertToROXObject Members

        /// <summary>
        /// Builds the ROX record for this page. Every failure returns null with err set: a null
        /// checker, or a sub-conversion that fails or returns null, gives InternalError; a
        /// cancelled conversion gives ConversionCancelled; unexpected exceptions are caught and
        /// logged as InternalError.
        /// </summary>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            if (check == null)
            {
                Log.LogErr("SpecialtyPage.ConvertToROXObject received null ICheckConversionCancellation checker");
                err = ConversionErrorType.InternalError;
                return null;
            }
            if (check.ConversionCancelled == true)
            {
                err = ConversionErrorType.ConversionCancelled;
                return null;
            }

            try
            {
                ROX.SpecialtyPage returnObj = new ROX.SpecialtyPage();
                returnObj.PageProductIdentifier = this.PageProductIdentifier;

                object yellable = this.ProductInfo != null ? this.ProductInfo.GetAttribute("Yellable") : null;
                if (yellable != null)
                {
                    returnObj.YellableSpecified = true;
                    returnObj.Yellable = (bool)yellable;
                }

                // Lock flags are only written when true, so an unlocked page leaves them
                // unspecified and loading keeps the page's current value.
                if (PageIsLocked)
                {
                    returnObj.PageIsLockedSpecified = true;
                    returnObj.PageIsLocked = true;
                }

                if (InputCollectionIsLocked)
                {
                    returnObj.ImageCollectionIsLockedSpecified = true;
                    returnObj.ImageCollectionIsLocked = true;
                }

                // PageType is flagged as specified only for non-Standard parts; the layout type is
                // always written.
                returnObj.PageTypeSpecified = (PartType != PartType.Standard);
                returnObj.PageType = (int)this.PartType;

                returnObj.PageLayoutTypeSpecified = true;
                returnObj.PageLayoutType = (int)this.PartLayoutType;

                returnObj.BackgroundUserImageSelector = (int)BackgroundUserImageSelector;
                returnObj.BackgroundUserImageSelectorSpecified = true;
                // Reading BackgroundUserImage may auto-select an image here, which is then written
                // too.
                if (BackgroundUserImage != null)
                {
                    IConvertToROXProductInputImage converter = BackgroundUserImage as IConvertToROXProductInputImage;

                    if (converter == null)
                    {
                        Log.LogErr("SpecialtyPage.ConvertToROXObject had a background user image which did not support IConvertToROXProductInputImage");
                        err = ConversionErrorType.InternalError;
                        return null;
                    }

                    ROX.ProductInputImage backgroundUserImageRox = converter.ConvertToROXProductInputImage(order, relatedObj, sessionData, check, out err);
                    if (err != ConversionErrorType.NoError)
                    {
                        return null;
                    }
                    if (backgroundUserImageRox == null)
                    {
                        Log.LogErr("SpecialtyPage.ConvertToROXObject had a background user image whose ConvertToROXProductInputImage had NoError but returned a null ROX object");
                        err = ConversionErrorType.InternalError;
                        return null;
                    }

                    returnObj.BackgroundUserImage = backgroundUserImageRox;

                    returnObj.BackgroundOpacitySpecified = true;
                    returnObj.BackgroundOpacity = this.BackgroundOpacity;
                }

                // The base background and the override are written separately from their fields
                // rather than from the Background property, so loading can restore both.
                if (mBackground != null)
                {
                    ROX.ContentBackground retBackground = (ROX.ContentBackground)((IConvertToROXObject)mBackground).ConvertToROXObject(order, relatedObj, sessionData, check, out err);
                    if (retBackground == null)
                    {
                        Log.LogErr("SpecialtyPage.ConvertToROXObject received null ROX.ContentBackground for this PhotoBookPage with page product id = {0} and index = {1}", this.PageProductIdentifier, this.PageIndex);
                        err = ConversionErrorType.InternalError;
                        return null;
                    }
                    if (err != ConversionErrorType.NoError)
                    {
                        return null;
                    }
                    returnObj.Background = retBackground;
                }

                if (mBackgroundOverride != null)
                {
                    ROX.ContentBackground retBackground = (ROX.ContentBackground)((IConvertToROXObject)mBackgroundOverride).ConvertToROXObject(order, relatedObj, sessionData, check, out err);
                    if (retBackground == null)
                    {
                        Log.LogErr("SpecialtyPage.ConvertToROXObject received null ROX.ContentBackground for this PhotoBookPage with page product id = {0} and index = {1}", this.PageProductIdentifier, this.PageIndex);
                        err = ConversionErrorType.InternalError;
                        return null;
                    }
                    if (err != ConversionErrorType.NoError)
                    {
                        return null;
                    }
                    returnObj.BackgroundOverride = retBackground;
                }

                // Opacity is written when there is any theme background or user image.
                if (mBackground != null || mBackgroundOverride != null)
                {
                    returnObj.BackgroundOpacitySpecified = true;
                    returnObj.BackgroundOpacity = this.BackgroundOpacity;
                }

                ROX.ProductCompoundInput[] projInputs = null;
                // The derived page supplies the input array; each slot h is then filled from
                // Holes[h], so the array must be no longer than Holes.
                this.SpecializedConvertToRoxObject(returnObj, out projInputs, out err);
                if (err != ConversionErrorType.NoError)
                {
                    return null;
                }
                returnObj.ProductCompoundInput = projInputs;


                for (int h = 0; h < returnObj.ProductCompoundInput.Count(); h++)
                {
                    IProductCompoundInput projInput = this.Holes[h].Input;
                    ROX.ProductCompoundInput retProjInput = null;

                    // A hole without an input becomes an empty ROX input when such holes are
                    // allowed; otherwise conversion fails.
                    if (projInput == null)
                    {
                        if (!this.HoleWithNoInputIsAllowed)
                        {
                            Log.LogErr("SpecialtyPage.ConvertToROXObject had a hole whose input was null");
                            err = ConversionErrorType.InternalError;
                            return null;
                        }
                        retProjInput = new ROX.ProductCompoundInput();
                    }
                    else
                    {
                        IConvertToROXProductCompoundInput converter = projInput as IConvertToROXProductCompoundInput;
                        if (converter == null)
                        {
                            Log.LogErr("SpecialtyPage.ConvertToROXObject had a hole whose input did not support IConvertToROXProductCompoundInput");
                            err = ConversionErrorType.InternalError;
                            return null;
                        }
                        retProjInput = converter.ConvertToROXProductCompoundInput(order, relatedObj, sessionData, check, out err);
                        if (err != ConversionErrorType.NoError)
                        {
                            return null;
                        }
                        if (retProjInput == null)
                        {
                            Log.LogErr("SpecialtyPage.ConvertToROXObject had a hole whose input ConvertToROXProductCompoundInput had NoError but returned a null ROX object");
                            err = ConversionErrorType.InternalError;
                            return null;
                        }
                    }

                    returnObj.ProductCompoundInput[h] = retProjInput;
                }
                SpecializedConvertHoleDescriptorsToROXObject(returnObj, order, relatedObj, sessionData, check, out err);
                if (err != ConversionErrorType.NoError)
                {
                    return null;
                }

                if (ProductInfo != null)
                {
                    // Page number text is brought up to date before the post-product edits are
                    // written, so the saved edits carry the current number.
                    SetUpProductInfoPostProductEditsPageNumber(true);
                    ROX.EditSet pped = this.ProductInfo.ConvertPostProductEditsToROX(order, relatedObj, sessionData, check, out err);
                    if (err != ConversionErrorType.NoError)
                    {
                        return null;
                    }
                    if (pped != null)
                    {
                        returnObj.PostProductEdits = pped;
                    }
                }

                // Each user-supplied label and value pair is shared through sessionData: an
                // existing entry with the same label and value is reused, otherwise a new labelled
                // entry is added to the session. The page itself stores only references by label.
                if (this.UserSuppliedTextHelper != null && this.UserSuppliedTextHelper.HasUserSuppliedText)
                {
                    returnObj.UserSuppliedTextEntries = new ROX.UserSuppliedText[this.UserSuppliedTextHelper.NumUserSuppliedText];

                    List<string> uSTKeys = this.UserSuppliedTextHelper.UserSuppliedTextLabels;
                    int i = 0;
                    string label;
                    foreach (string textLabel in uSTKeys)
                    {
                        label = null;
                        string textValue = this.UserSuppliedTextHelper.GetUserSuppliedTextValue(textLabel);

                        //see if we can reuse an existing ROX.UserSuppliedText
                        foreach (ROX.UserSuppliedText rUST in sessionData.UserSuppliedTexts.Elements)
                        {
                            if (textLabel == rUST.TextLabel && textValue == rUST.TextValue)
                            {
                                label = rUST.Label;
                                break;
                            }
                        }
                        if (label == null)
                        {
                            ROX.UserSuppliedText uST = new ROX.UserSuppliedText();
                            uST.TextLabel = textLabel;
                            uST.TextValue = textValue;
                            uST.Label = sessionData.UserSuppliedTexts.GenerateLabel();
                            label = uST.Label;

                            sessionData.UserSuppliedTexts.Add(uST);
                            sessionData.Session.Add(uST);
                        }

                        returnObj.UserSuppliedTextEntries[i] = new ROX.UserSuppliedText();
                        returnObj.UserSuppliedTextEntries[i].Reference = label;
                        i++;
                    }
                }

                // These three flags are always written as specified.
                returnObj.EnableDropShadows = EnableDropShadows;
                returnObj.EnableDropShadowsSpecified = true;

                returnObj.EnableBorders = EnableBorders;
                returnObj.EnableBordersSpecified = true;

                returnObj.ZOrderWasDone = this.ZOrderWasDone;
                returnObj.ZOrderWasDoneSpecified = true;

                return returnObj;

            }
            catch (Exception ex)
            {
                Log.LogErr("Unexpected exception in SpecialtyPage.ConvertToROXObject: {0}", ex.ToString());
                err = ConversionErrorType.InternalError;
            }
            return null;
        }

        protected abstract void SpecializedConvertToRoxObject(ROX.SpecialtyPage roxSpecialtyPage, out ROX.ProductCompoundInput[] productInputColl, out ConversionErrorType err);

        protected virtual void SpecializedConvertHoleDescriptorsToROXObject(ROX.SpecialtyPage roxSpecialtyPage, ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            roxSpecialtyPage.HoleDescriptors = (ROX.HoleDescriptor[])null;
        }

        /// <summary>
        /// Passes the dump on to each hole's input, the background user image and the background,
        /// wherever they support it.
        /// </summary>
        public void DumpROXLabels()
        {
            for (int h = 0; h < this.Holes.Count(); h++)
            {
                IConvertToROXProductCompoundInput projInput = (IConvertToROXProductCompoundInput)this.Holes[h].Input;
                if (projInput != null)
                {
                    projInput.DumpROXLabels();
                }
            }
            if (BackgroundUserImage != null)
            {
                IConvertToROXProductInputImage converter = BackgroundUserImage as IConvertToROXProductInputImage;

                if (converter != null)
                {
                    converter.DumpROXLabels();
                }
            }
            if (Background != null)
            {
                IConvertToROXObject converter = Background as IConvertToROXObject;
                if (converter != null)
                {
                    converter.DumpROXLabels();
                }
            }
        }

        #endregion

        #region ILoadFromROXObject<ROX.SpecialtyPage> Members

        /// <summary>
        /// Restores the page from ROX. The order matters: backgrounds are set before opacity
        /// because SetBackgroundInUse and the BackgroundUserImage setter reset opacity to its
        /// default, and holes are built only after every input is loaded.
        /// </summary>
        public void LoadFromROXObject(ROX.SpecialtyPage obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // Yellable is written straight into ProductInfo, which must already exist when loading
            // starts.
            if (obj.YellableSpecified)
            {
                this.ProductInfo.SetAttribute("Yellable", obj.Yellable);
            }

            if (obj.PageIsLockedSpecified)
            {
                this.PageIsLocked = obj.PageIsLocked;
            }

            if (obj.ImageCollectionIsLockedSpecified)
            {
                this.InputCollectionIsLocked = obj.ImageCollectionIsLocked;
            }

            if (obj.PageTypeSpecified)
            {
                this.PartType = (PartType)obj.PageType;
            }

            if (obj.PageLayoutTypeSpecified)
            {
                this.PartLayoutType = (PartLayoutType)obj.PageLayoutType;
            }

            if ((!object.ReferenceEquals(obj.UserSuppliedTextEntries, null)) && obj.UserSuppliedTextEntries.Length > 0)
            {
                // User text entries need a helper; each reference is resolved through sessionData
                // to its label and value pair.
                if (this.UserSuppliedTextHelper == null)
                {
                    throw new ROXFormatException("ROX.PhotoBookPage", "ROX.UserSuppliedText", "Trying to load a page from ROX that has user supplied text values, but we don't have a editHelper to deal with them.");
                }

                foreach (ROX.UserSuppliedText uSTref in obj.UserSuppliedTextEntries)
                {
                    ROX.UserSuppliedText uST = uSTref.Resolve(sessionData);
                    this.UserSuppliedTextHelper.SetUserSuppliedTextValue(uST.TextLabel, uST.TextValue);
                }

            }

            if (obj.Background != null)
            {
                ROX.ContentBackground roxBackground = obj.Background;
                ContentServiceClient.Background background = null;
                // A ROX object already bound to a retail object is reused; otherwise a new
                // background is loaded from the ROX data.
                if (roxBackground.RetailObject != null)
                {
                    background = (ContentServiceClient.Background)roxBackground.RetailObject;
                }
                else
                {
                    background = new ContentServiceClient.Background();
                    background.LoadFromROXObject(roxBackground, order, sessionData, tracker);
                }
                // Goes through the setter, so it is ignored when the page cannot accept a
                // background, and a background with the same Id is not applied again.
                Background = background;
            }

            if (obj.BackgroundOverride != null)
            {
                ROX.ContentBackground roxBackground = obj.BackgroundOverride;
                ContentServiceClient.Background background = null;
                if (roxBackground.RetailObject != null)
                {
                    background = (ContentServiceClient.Background)roxBackground.RetailObject;
                }
                else
                {
                    background = new ContentServiceClient.Background();
                    background.LoadFromROXObject(roxBackground, order, sessionData, tracker);
                }
                BackgroundOverride = background;
            }

            // Opacity is restored here only when a theme background was loaded, and after it,
            // because the setters reset it.
            if (obj.Background != null || obj.BackgroundOverride != null)
            {
                if (obj.BackgroundOpacitySpecified)
                {
                    this.BackgroundOpacity = obj.BackgroundOpacity;
                }
            }

            if (obj.BackgroundUserImage != null)
            {
                if (obj.BackgroundUserImage.ProductEdits != null)
                {
                    ROX.ProductEdits pped = obj.BackgroundUserImage.ProductEdits;
                    ProductEdits projPpe = null;
                    if (pped.RetailObject != null)
                    {
                        projPpe = (ProductEdits)pped.RetailObject;
                    }
                    else
                    {
                        projPpe = new ProductEdits();
                        projPpe.LoadFromROXObject(pped, order, sessionData, tracker);
                    }
                    // The setter marks the image User-selected, applies the page's color effect
                    // and resets opacity, which the step below overwrites when an opacity was
                    // saved.
                    this.BackgroundUserImage = projPpe;
                }
                else if (obj.BackgroundUserImage.Artifact != null)
                {
                    ROX.Artifact artifact = obj.BackgroundUserImage.Artifact;
                    LayeredComposite lComp = null;
                    if (artifact.RetailObject != null)
                    {
                        lComp = (LayeredComposite)artifact.RetailObject;
                    }
                    else
                    {
                        lComp = new LayeredComposite();
                        lComp.LoadFromROXObject(artifact, order, sessionData, tracker);
                    }
                    this.BackgroundUserImage = lComp;
                }
                else
                {
                    // A background user image must hold either edits or an artifact.
                    throw new ROXFormatException("ROX.PhotoBookPage", "ROX.ProductInputImage");
                }

                if (obj.BackgroundOpacitySpecified)
                {
                    this.BackgroundOpacity = obj.BackgroundOpacity;
                }
                if (tracker != null) tracker.ObjectLoaded();
            }

            // Inputs from ProductCompoundInput entries come first, then those from
            // ProductInputImage entries, all in one list handed to the derived page.
            List<IProductCompoundInput> projInputs = new List<IProductCompoundInput>();
            if (obj.ProductCompoundInput != null && obj.ProductCompoundInput.Count() > 0)
            {
                foreach (ROX.ProductCompoundInput pci in obj.ProductCompoundInput)
                {
                    // An entry with no image, text or calendar stands for an empty hole and is
                    // kept as null to hold its position, when such holes are allowed.
                    if (pci == null || (pci.ProductInputImage == null && pci.TextBoxCollection == null && pci.CalendarGrid == null))
                    {
                        if (!this.HoleWithNoInputIsAllowed)
                        {
                            throw new ROXFormatException("ROX.PhotoBookPage", "ROX.ProductCompoundInput", "this page is not allowed to have a null input");
                        }
                        projInputs.Add(null);
                    }
                    else if (pci.ProductInputImage != null && pci.ProductInputImage.ProductEdits != null)
                    {
                        ROX.ProductEdits pped = pci.ProductInputImage.ProductEdits;
                        ProductEdits projPpe = null;
                        if (pped.RetailObject != null)
                        {
                            projPpe = (ProductEdits)pped.RetailObject;
                        }
                        else
                        {
                            projPpe = new ProductEdits();
                            projPpe.LoadFromROXObject(pped, order, sessionData, tracker);
                        }
                        projInputs.Add(projPpe);
                    }
                    else if (pci.ProductInputImage != null && pci.ProductInputImage.Artifact != null)
                    {
                        ROX.Artifact artifact = pci.ProductInputImage.Artifact;
                        LayeredComposite lComp = null;
                        if (artifact.RetailObject != null)
                        {
                            lComp = (LayeredComposite)artifact.RetailObject;
                        }
                        else
                        {
                            lComp = new LayeredComposite();
                            lComp.LoadFromROXObject(artifact, order, sessionData, tracker);
                        }
                        projInputs.Add(lComp);
                    }
                    else if (pci.TextBoxCollection != null && pci.TextBoxCollection.TextBoxes != null && pci.TextBoxCollection.TextBoxes.Length > 0)
                    {
                        ROX.TextBoxCollection roxTextBoxCollection = pci.TextBoxCollection;
                        TextBoxCollection projTBColl = new TextBoxCollection();

                        projTBColl.LoadFromROXObject(roxTextBoxCollection, order, sessionData, tracker);
                        projInputs.Add(projTBColl);
                    }
                    else if (pci.CalendarGrid != null && pci.CalendarGrid.Attribute != null && pci.CalendarGrid.Attribute.Length > 0)
                    {
                        ROX.AttributeList roxGrid = pci.CalendarGrid;
                        CalendarMonth projGrid = new CalendarMonth();

                        projGrid.LoadFromROXObject(roxGrid, order, sessionData, tracker);
                        projInputs.Add(projGrid);
                    }
                    // An entry whose text box collection or calendar is empty matches no branch
                    // and adds no list element, but is still counted by the tracker.
                    if (tracker != null) tracker.ObjectLoaded();
                }
            }

            // Image-only entries carry edits or artifacts only.
            if (obj.ProductInputImage != null && obj.ProductInputImage.Count() > 0)
            {
                foreach (ROX.ProductInputImage pii in obj.ProductInputImage)
                {
                    if (pii == null)
                    {
                        if (!this.HoleWithNoInputIsAllowed)
                        {
                            throw new ROXFormatException("ROX.PhotoBookPage", "ROX.ProductInputImage", "this page is not allowed to have a null input");
                        }
                        projInputs.Add(null);
                    }
                    else if (pii.ProductEdits != null)
                    {
                        ROX.ProductEdits pped = pii.ProductEdits;
                        ProductEdits projPpe = null;
                        if (pped.RetailObject != null)
                        {
                            projPpe = (ProductEdits)pped.RetailObject;
                        }
                        else
                        {
                            projPpe = new ProductEdits();
                            projPpe.LoadFromROXObject(pped, order, sessionData, tracker);
                        }
                        projInputs.Add(projPpe);
                    }
                    else if (pii.Artifact != null)
                    {
                        ROX.Artifact artifact = pii.Artifact;
                        LayeredComposite lComp = null;
                        if (artifact.RetailObject != null)
                        {
                            lComp = (LayeredComposite)artifact.RetailObject;
                        }
                        else
                        {
                            lComp = new LayeredComposite();
                            lComp.LoadFromROXObject(artifact, order, sessionData, tracker);
                        }
                        projInputs.Add(lComp);
                    }

                    //doesn't support custom text nor custom calendars
                    if (tracker != null) tracker.ObjectLoaded();
                }
            }

            // Missing flags default to drop shadows and borders on, and ZOrderWasDone to false.
            if (obj.EnableDropShadowsSpecified)
            {
                mbEnableDropShadows = obj.EnableDropShadows;
            }
            else
            {
                mbEnableDropShadows = true;
            }


            if (obj.EnableBordersSpecified)
            {
                mbEnableBorders = obj.EnableBorders;
            }
            else
            {
                mbEnableBorders = true;
            }

            if (obj.ZOrderWasDoneSpecified)
            {
                this.ZOrderWasDone = obj.ZOrderWasDone;
            }
            else
            {
                this.ZOrderWasDone = false; //in this case things may not appear in the correct zorder, and it's not important enough to change old data format (from migrated books for example).
            }

            // For fulfilled pages the holes are rebuilt from the loaded inputs: the derived page
            // first takes the inputs, page identifier and hole descriptors, then CreateHoles runs,
            // then the derived post step.
            if (IsFulfilled)
            {
                string pgProdID = SpecializedGetPageIdentifierFmRox(obj);
                IHoleDescriptorBase[] holeBases = this.SpecializedGetHoleDescriptorsFromROX(obj, order, sessionData, tracker);
                this.SpecializedLoadFromROXObjectPreCreatePageHoles(projInputs, pgProdID, holeBases);
                this.CreateHoles();
                this.SpecializedLoadFromROXObjectPostCreatePageHoles(projInputs);

                // Enabled only once holes exist, so margin changes made while loading do not
                // rebuild holes.
                this.ChangingMarginShouldTriggerPageHolesToBeRecreated = true;

                // The CTS file and full ProductInfo must exist before the saved post-product edits
                // are loaded into it, and the page number text is reconciled last.
                this.CreateCTSFileAndSetupProductInfoWithItsFileName();
                this.ProductInfo.LoadPostProductEditsFromROX(obj.PostProductEdits, sessionData); // Load the real post product edits later because we need the full product info first
                SetUpProductInfoPostProductEditsPageNumber(true);
            }
            if (tracker != null) tracker.ObjectLoaded();
        }

        protected virtual void SpecializedLoadFromROXObjectPreCreatePageHoles(List<IProductCompoundInput> inputs, string identifier, IHoleDescriptorBase[] holeDescriptors)
        {
            //by default nothing
        }

        protected virtual void SpecializedLoadFromROXObjectPostCreatePageHoles(List<IProductCompoundInput> inputs)
        {
            //by default nothing
        }

        protected virtual IHoleDescriptorBase[] SpecializedGetHoleDescriptorsFromROX(ROX.SpecialtyPage obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            return null; //needed for those derived pages that load their own holes during "SpecializedLoadFromROXObjectPreCreatePageHoles" instead of leaving the work to HoleDescriptors
        }

        protected abstract string SpecializedGetPageIdentifierFmRox(ROX.SpecialtyPage roxPage);



        #endregion

        #region ISpecialtyPage Members

        /// <summary>
        /// A non-duplex Margin with every value zero until one is assigned.
        /// </summary>
        private Margin mMargin = new Margin(false);

        public int ProductMaxNumInputsPerPage
        {
            get
            {
                return this.mProductMaxNumInputsPerPage;
            }
            set
            {
                Dirty = true;
                this.mProductMaxNumInputsPerPage = value;
            }
        }

        public bool ChangingMarginShouldTriggerPageHolesToBeRecreated { get; set; } //default to false so OOTB ctor can be called.  Most initializations will set this to true (e.g. new, duplicate, fromRox)
        public Margin Margin
        {
            get
            {
                return this.mMargin;
            }
            set
            {
                // Compared by reference: assigning the same Margin instance back, even with edited
                // values, does nothing. A different instance marks Dirty, and holes are rebuilt
                // only when enabled and a side margin differs; Top or Bottom changes alone do not
                // rebuild holes.
                Margin savedMargin = this.mMargin;
                this.mMargin = value;

                if (this.mMargin != savedMargin)
                {
                    Dirty = true;
                    if (ChangingMarginShouldTriggerPageHolesToBeRecreated)
                    {
                        if (this.mMargin.BackLeft != savedMargin.BackLeft ||
                            this.mMargin.BackRight != savedMargin.BackRight ||
                            this.mMargin.FrontLeft != savedMargin.FrontLeft ||
                            this.mMargin.FrontRight != savedMargin.FrontRight
                            )
                        {
                            CreateHoles();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets, but doesn't set, the layout's margin
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public virtual void GetLayoutMargins(ref double left, ref double top, ref double right, ref double bottom)
        {
            // No layout margins by default, so NormalizedLayoutRegion equals the non-margin
            // region.
            left = right = top = bottom = 0;
        }

        /// <summary>
        /// Sets, but doesn't get, the layout's margin
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public virtual void SetLayoutMargins(double left, double top, double right, double bottom)
        {
        }


        /// <summary>
        /// Null or empty descriptors on a page with no holes do nothing. Otherwise incoming inputs
        /// lose their text box defaults so they pick up this page's, the page is marked Dirty, the
        /// derived page replaces the inputs, and holes are rebuilt.
        /// </summary>
        public void ReplaceInputs(params HoleDescriptor[] holeDescriptors)
        {
            if (null == holeDescriptors || holeDescriptors.Length == 0)
            {
                if (this.Holes.Count == 0)
                {
                    return;
                }
            }
            if (null != holeDescriptors)
            {
                foreach (HoleDescriptor hd in holeDescriptors)
                {
                    if (null != hd.Input)
                    {
                        foreach (ITextBox tBox in hd.Input.TextBoxes)
                        {
                            tBox.DefaultTextBoxProperties = null;
                        }
                    }
                }
            }

            Dirty = true;

            this.SpecializedReplaceInputs(holeDescriptors);
            this.CreateHoles();
        }

        protected abstract void SpecializedReplaceInputs(params HoleDescriptor[] holeDescriptors);

        /// <summary>
        /// The base only marks Dirty; derived pages handle the move.
        /// </summary>
        public virtual void MoveTo(int toPageIndex)
        {
            Dirty = true;
        }

        public bool UseGDIForPreviewImages { get; set; }

        /// <summary>
        /// pageFileName is not used here; an empty override leaves the page unchanged instead of
        /// reaching the throwing setter.
        /// </summary>
        public virtual void AlterPage(string pageFileName, string productIdentifierOverride)
        {
            if (string.IsNullOrEmpty(productIdentifierOverride))
            {
                return;
            }

            this.PageProductIdentifierOverride = productIdentifierOverride;
        }

        #endregion

        public bool CanAcceptABackground { get; protected set; }

        #region IPersistentObject Members
        /// <summary>
        /// Each persistence callback runs the base first, then forwards to the background user
        /// image's ObjRef when there is one.
        /// </summary>
        public override void OnSaving(Velneto.RetailPlatform.CommonDefs.IObjectStore store, Velneto.RetailPlatform.CommonDefs.IObjectRecord record)
        {
            base.OnSaving(store, record);
            if (this.mBackgroundUserImage != null)
            {
                this.mBackgroundUserImage.OnSaving(store);
            }
        }

        public override void OnSaved(Velneto.RetailPlatform.CommonDefs.IObjectStore store, Velneto.RetailPlatform.CommonDefs.IObjectRecord record)
        {
            base.OnSaved(store, record);
            if (this.mBackgroundUserImage != null)
            {
                this.mBackgroundUserImage.OnSaved();
            }
        }

        public override void OnLoaded(Velneto.RetailPlatform.CommonDefs.IObjectStore store, Velneto.RetailPlatform.CommonDefs.IObjectRecord record)
        {
            base.OnLoaded(store, record);
            if (this.mBackgroundUserImage != null)
            {
                this.mBackgroundUserImage.OnLoaded(store);
            }
        }
        #endregion

        #region IConvertToCustomerProject Members

        //this lets us handle the background image for pages where the background image is being dropped.  This occurs for customized backcovers or backcovers when the books pageFinish (e.g. saddlestitch or spiral) doesn't set.
        //the ConvertToCustomerProject added background behavior is performed by the SingleBackgroundProduct -- the product that owns the concept of a background visible everywhere
        protected override StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
        {
            // The conversion instruction is put back in the finally block, whatever path leaves
            // the method.
            CustomerProjectConversionInstructionEnum savedRestriction = context.CustomerProjectConversionInstruction;
            try
            {
                // A page with no holes and no background user image adds nothing. Reading
                // BackgroundUserImage may auto-select one first.
                if (this.Holes.Count == 0 &&
                    this.BackgroundUserImage == null
                    )
                {
                    return null;
                }

                // Back covers add no segment of their own: their inputs and background image are
                // added with a null parent under GeneratedGrandChildrenAndSiblingsOnly, and null
                // is returned.
                if (PartType == PartType.BackCover)
                {
                    context.CustomerProjectConversionInstruction = CustomerProjectConversionInstructionEnum.GeneratedGrandChildrenAndSiblingsOnly;
                    foreach (IProductInputHole hole in this.Holes)
                    {
                        if (hole.Input != null)
                        {
                            ((IConvertToCustomerProject)hole.Input).AddObjectToCustomerProject(null, context);
                        }
                    }

                    if (BackgroundUserImage != null)
                    {
                        ((IConvertToCustomerProject)BackgroundUserImage).AddObjectToCustomerProject(null, context);
                    }
                    return null;
                }

                // Other pages get a new segment appended to the parent, holding each input and
                // then the background user image.
                StoryDocComLib.IStorySegment photoPageSegment = context.MakeSegment(this, false);
                segment.AppendChild(photoPageSegment);

                foreach (IProductInputHole hole in this.Holes)
                {
                    if (hole.Input != null)
                    {
                        ((IConvertToCustomerProject)hole.Input).AddObjectToCustomerProject(photoPageSegment, context);
                    }
                }

                //by default, we apply the background user image to every page.
                if (BackgroundUserImage != null)
                {
                    ((IConvertToCustomerProject)BackgroundUserImage).AddObjectToCustomerProject(photoPageSegment, context);
                }
                return photoPageSegment;
            }
            catch (Exception ex)
            {
                Log.LogErrAndThrow(ex, "SpecialtyPage::SpecializedAddObjectToCustomerProject caught an exception trying to add a segment for the page");
            }
            finally
            {
                context.CustomerProjectConversionInstruction = savedRestriction;
            }
            return null;
        }
        #endregion

        protected override void SetUpProductInfoPostProductEdits(bool forPreview)
        {
            // Every thing we add here must be removed in SetupProductEditsForProductInfo, 
            // otherwise duplicate operations will happen and cause unknown issue
            base.SetUpProductInfoPostProductEdits(forPreview);
            SetUpProductInfoPostProductEditsPageNumber(forPreview);
        }

        /// <summary>
        /// Reconciles the page number piece of text with the current state. The number is PageIndex
        /// - ProductFrontCoverPageCount + 1: index 4 with 2 front cover pages is page 3, and index
        /// 1 gives 0, so no number. The piece is looked up by the number from PageIndexBefore; it
        /// is added when missing, updated when index or config changed, and removed when numbering
        /// is off or a preview must not show fulfillment-only numbers, each time copying current
        /// values into the Before fields.
        /// </summary>
        private void SetUpProductInfoPostProductEditsPageNumber(bool forPreview)
        {
            // Have not set up page number info yet
            if (PageNumberConfig == null)
                return;
            // Do not apply page numbers for Back Cover
            if (this.PartType == PartType.BackCover || this.PartType == PartType.InsideBackCover ||
                this.PartType == PartType.InsideDefault || this.PartType == PartType.InsideCover ||
                this.PartType == PartType.DuplexFiller)
                return;
            int pageNumber = PageIndex - ProductFrontCoverPageCount + 1;
            // If this page is for cover section, there is no page number
            if (pageNumber < 1)
                return;
            int pageNumberBefore = PageIndexBefore - ProductFrontCoverPageCount + 1;
            // Example: PageIndexBefore 3 with 2 front cover pages searches for caption "2"; if
            // PageIndex is now 4, that piece is then updated to "3".
            int potIndex = FindPageNumberPieceOfTextIndex(pageNumberBefore);
            if (potIndex == -1 && PageNumberEnabled)
            {
                // Add page number to director, only in fulfillment, since max number of pieces of text is 10
                if (!forPreview || (forPreview && !PageNumberConfig.FulfillmentOnly))
                {
                    AddPageNumber(pageNumber);
                    SetPageNumberDataFromBeforeToCurrent();
                }
            }
            else if (potIndex > -1 && PageNumberEnabled)
            {
                // Update page number only in case page number has been changed, 
                // or page index has been changed
                if (PageIndexBefore != PageIndex ||
                    PageNumberConfig != PageNumberConfigBefore)
                {
                    if (!forPreview || (forPreview && !PageNumberConfig.FulfillmentOnly))
                    {
                        // The last argument refreshes font, colour, justification and fill only
                        // when the config object changed.
                        UpdatePageNumber(pageNumberBefore, pageNumber, potIndex, PageNumberConfig != PageNumberConfigBefore);
                        SetPageNumberDataFromBeforeToCurrent();
                    }
                }
            }
            // Removal uses the index found before any add or update in this call.
            if (potIndex > -1)
            {
                // Fulfillment doesn't need to remove page number, 
                // since homerunner will generate new product info
                if (!PageNumberEnabled || (forPreview && PageNumberConfig.FulfillmentOnly))
                {
                    // Remove page number from director
                    RemovePageNumber(pageNumberBefore, potIndex);
                    SetPageNumberDataFromBeforeToCurrent();
                }
            }
        }

        /// <summary>
        /// Records the current index, override and config as the state the page number was last
        /// written for.
        /// </summary>
        void SetPageNumberDataFromBeforeToCurrent()
        {
            PageIndexBefore = PageIndex;
            PageNumberEnabledOverrideBefore = PageNumberEnabledOverride;
            PageNumberConfigBefore = PageNumberConfig;
        }

        /// <summary>
        /// Sets the current and Before values to the same config and override. A new page writes
        /// its number straight away; an existing one records PageIndex as PageIndexBefore so its
        /// existing number is found under the current index.
        /// </summary>
        public void SetUpPageNumberData(SpecialtyPageNumberConfig pageNumberConfig,
            bool? pageNumberEnabledOverride, bool newCreation)
        {
            PageNumberConfigBefore = pageNumberConfig;
            mPageNumberConfig = pageNumberConfig;
            PageNumberEnabledOverrideBefore = pageNumberEnabledOverride;
            mPageNumberEnabledOverride = pageNumberEnabledOverride;
            if (newCreation)
            {
                SetUpProductInfoPostProductEditsPageNumber(true);
            }
            else
            {
                PageIndexBefore = PageIndex;
            }
        }

        public int ProductFrontCoverPageCount { get; set; }

        /// <summary>
        /// Changing the index runs the page number reconciliation again for preview.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return Index;
            }
            set
            {
                if (Index != value)
                {
                    Index = value;
                    SetUpProductInfoPostProductEditsPageNumber(true);
                }
            }
        }

        public int PageIndexBefore
        {
            get
            {
                return mPageIndexBefore;
            }
            // Starts at -1, meaning no number has been written yet, and marks Dirty when changed.
            set
            {
                if (mPageIndexBefore != value)
                {
                    mPageIndexBefore = value;
                    Dirty = true;
                }
            }
        }

        public bool? PageNumberEnabledOverride
        {
            get
            {
                return mPageNumberEnabledOverride;
            }
            // Changing the override marks Dirty and runs the page number reconciliation again.
            set
            {
                if (mPageNumberEnabledOverride != value)
                {
                    mPageNumberEnabledOverride = value;
                    Dirty = true;
                    SetUpProductInfoPostProductEditsPageNumber(true);
                }
            }
        }

        public bool? PageNumberEnabledOverrideBefore
        {
            get
            {
                return mPageNumberEnabledOverrideBefore;
            }
            set
            {
                if (mPageNumberEnabledOverrideBefore != value)
                {
                    mPageNumberEnabledOverrideBefore = value;
                    Dirty = true;
                }
            }
        }

        public SpecialtyPageNumberConfig PageNumberConfig
        {
            get
            {
                return mPageNumberConfig;
            }
            set
            {
                // assume that every time the user toggles page numbers, the config will change
                if (mPageNumberConfig != value)
                {
                    // Compared by reference, so each new config object triggers a reconciliation.
                    mPageNumberConfig = value;
                    Dirty = true;
                    SetUpProductInfoPostProductEditsPageNumber(true);
                }
            }
        }

        public SpecialtyPageNumberConfig PageNumberConfigBefore
        {
            get
            {
                return mPageNumberConfigBefore;
            }
            set
            {
                // Marks Dirty on every assignment, even an unchanged one.
                mPageNumberConfigBefore = value;
                Dirty = true;
            }
        }

        // Only for internal use --> asume user only toggles page numbers this way, so don't set page number "Before" values
        protected bool? mPageNumberEnabledOverride;
        protected bool? mPageNumberEnabledOverrideBefore;

        protected SpecialtyPageNumberConfig mPageNumberConfig;
        protected SpecialtyPageNumberConfig mPageNumberConfigBefore;

        protected int mPageIndexBefore = -1;

        /// <summary>
        /// Chooses the edit path in BeginTextEdit and EndTextEdit: when true the helper is edited
        /// through ProductInfo's BeginEdit and EndEdit; otherwise it is detached, edited on its own
        /// and then attached or detached.
        /// </summary>
        protected bool bOldWay;

        protected virtual bool PageNumberEnabled
        {
            get
            {
                // An explicit override wins over the config's setting; with neither, numbering is
                // off.
                if (PageNumberEnabledOverride.HasValue)
                {
                    bool? o = PageNumberEnabledOverride;
                    return o.Value && o.HasValue;
                }
                else if (PageNumberConfig != null)
                {
                    return PageNumberConfig.PageNumberEnabled;
                }
                return false;
            }
        }

        /// <summary>
        /// Does nothing without ProductInfo or config. Creates the helper if needed, adds a piece
        /// of text, writes caption, region and style, and attaches the helper back.
        /// </summary>
        protected void AddPageNumber(int pageNum)
        {
            if (ProductInfo == null)
                return;
            if (PageNumberConfig == null)
                return;
            SpecialtyPageNumberConfig spnc = PageNumberConfig;
            TextContainerHelper helper = BeginTextEdit(true);
            helper.AddPOT();
            SetPageTextParameters(spnc, helper, pageNum, true);
            EndTextEdit(helper, true);
        }

        protected void UpdatePageNumber(int oldPageNum, int newPageNum, int potIndex, bool refreshAll)
        {
            if (ProductInfo == null)
                return;
            SpecialtyPageNumberConfig spnc = PageNumberConfig;
            if (spnc == null)
            {
                return;
            }
            // The helper may not exist; an update never creates one.
            TextContainerHelper helper = BeginTextEdit(false);
            if (helper == null)
                return;
            // The current piece index is saved here and restored at the end, so the update does
            // not change which piece is selected.
            int i = helper.ReadNamedIntParameter(ParameterNames.CurrPOTIndex);
            // A valid potIndex is used directly; otherwise the pieces are searched for a caption
            // equal to the old number.
            if (potIndex > -1 && potIndex < helper.Count)
            {
                helper.WriteNamedIntParameter(ParameterNames.CurrPOTIndex, potIndex);
                SetPageTextParameters(spnc, helper, newPageNum, refreshAll);
            }
            else
            {
                for (int j = 0; j < helper.Count; j++)
                {
                    helper.WriteNamedIntParameter(ParameterNames.CurrPOTIndex, j);
                    string str = helper.ReadNamedStringParameter(ParameterNames.Caption);
                    if (string.Compare(oldPageNum.ToString(), str, true) == 0)
                    {
                        SetPageTextParameters(spnc, helper, newPageNum, refreshAll);
                        break;
                    }
                }
            }
            helper.WriteNamedIntParameter(ParameterNames.CurrPOTIndex, i);
            EndTextEdit(helper, true);
        }

        protected void RemovePageNumber(int pageNum, int potIndex)
        {
            if (ProductInfo == null)
                return;
            TextContainerHelper helper = BeginTextEdit(false);
            if (helper == null)
                return;
            bool bFoundIndex = false;
            // The search starts at potIndex when it is valid, else at 0, and only runs forward.
            int index = (potIndex > -1 && potIndex < helper.Count) ? potIndex : 0;
            for (; index < helper.Count; index++)
            {
                helper.WriteNamedIntParameter(ParameterNames.CurrPOTIndex, index);
                string caption = helper.ReadNamedStringParameter(ParameterNames.Caption);
                if (string.Compare(pageNum.ToString(), caption, true) == 0)
                {
                    bFoundIndex = true;
                    break;
                }
            }
            if (bFoundIndex)
                helper.RemovePOT();
            // After removal the last piece is selected; with none left, the helper is detached
            // from ProductInfo instead of attached.
            int newCount = helper.Count;
            if (newCount > 0)
            {
                // set to last index
                helper.WriteNamedIntParameter(ParameterNames.CurrPOTIndex, helper.Count - 1);
            }
            EndTextEdit(helper, newCount != 0);
        }

        /// <summary>
        /// Finds the piece whose caption equals pageNum as text, or returns -1 when there is no
        /// ProductInfo, no edit support or no helper. It moves the helper's current piece index
        /// while scanning and does not restore it.
        /// </summary>
        protected int FindPageNumberPieceOfTextIndex(int pageNum)
        {
            if (ProductInfo == null)
                return -1;
            IEditImage ei = ProductInfo as IEditImage;
            if (ei == null)
                return -1;
            TextContainerHelper helper = ei.GetEdit(Velneto.RetailPlatform.Imaging.Common.EditNames.PageNumberTextName) as TextContainerHelper;
            if (helper == null)
                return -1;
            for (int i = 0; i < helper.Count; i++)
            {
                helper.WriteNamedIntParameter(ParameterNames.CurrPOTIndex, i);
                string caption = helper.ReadNamedStringParameter(ParameterNames.Caption);
                if (string.Compare(pageNum.ToString(), caption, true) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        protected void SetPageTextParameters(SpecialtyPageNumberConfig spnc, TextContainerHelper helper, int pageNum, bool refreshAll)
        {
            // Caption and region are written every time because both depend on the page number;
            // style comes from the config only when refreshAll is true.
            helper.WriteNamedStringParameter(ParameterNames.Caption, pageNum.ToString());
            helper.WriteNamedRoiParameter(ParameterNames.RegionOfInterest, spnc.RegionOfInterest(pageNum));
            if (refreshAll)
            {
                helper.WriteNamedStringParameter(ParameterNames.CurrentFont, spnc.FontName);
                helper.WriteNamedColorParameter(ParameterNames.CurrentColor, spnc.FontColor);
                helper.WriteNamedEditParameter(ParameterNames.TextJustification, spnc.Justification);
                helper.WriteNamedColorParameter(TextContainerHelper.parmBgFillColor, spnc.BgFillColor);
                helper.WriteNamedDoubleParameter(TextContainerHelper.parmBgFillOpacity, spnc.BgFillOpacity);
            }
        }
        /// <summary>
        /// In the detach path this returns null when nothing is to be created and ProductInfo has
        /// no helper; callers check for that.
        /// </summary>
        protected TextContainerHelper BeginTextEdit(bool createIfNeeded)
        {
            IEditImage pi = (IEditImage)ProductInfo;
            // Open edit key for pieces of text director
            TextContainerHelper helper = null;
            if (bOldWay)
            {
                helper = (TextContainerHelper)pi.BeginEdit(EditNames.PageNumberTextName, true);
            }
            else 
            {
                // Detaching takes the helper out of ProductInfo; EndTextEdit must attach it again
                // or it stays detached.
                helper = (TextContainerHelper)((Velneto.RetailPlatform.ShoppingCart.ProductInfo)ProductInfo).DetachHelper(EditNames.PageNumberTextName);
                if (helper == null && createIfNeeded)
                {
                    helper = new TextContainerHelper(EditNames.PageNumberTextName);
                }
                if (helper != null)
                {
                    helper.Init(null, null);
                    helper.BeginEdit(null);
                    // The helper is given a 1 by 1 image size before its parameters are written.
                    helper.WriteNamedDoubleParameter(TextContainerHelper.parmImageWidth, 1);
                    helper.WriteNamedDoubleParameter(TextContainerHelper.parmImageHeight, 1);
                }
            }
            return helper;
        }

        protected void EndTextEdit(TextContainerHelper helper, bool attach)
        {
            if (bOldWay)
            {
                IEditImage pi = (IEditImage)ProductInfo;
                pi.EndEdit(true);
            }
            else
            {
                helper.EndEdit(true);
            }
            if (attach)
            {
                ((Velneto.RetailPlatform.ShoppingCart.ProductInfo)ProductInfo).AttachHelper(helper);
            }
            else
            {
                ((Velneto.RetailPlatform.ShoppingCart.ProductInfo)ProductInfo).DetachHelper(EditNames.PageNumberTextName);
            }

        }

        /// <summary>
        /// Lock objects for the two static caches; being static, they are shared by every page.
        /// </summary>
        private static object mGenericDefaultTextBoxProperitesToLanguageMapLock = new object();
        private static object mDefTBOverridesForBackgroundUserImageLock = new object();
        /// <summary>
        /// Set once the overrides have been looked up, whether that succeeded or not; only
        /// ResetStaticsForTDD clears it.
        /// </summary>
        private static bool mbAttemptedToInitDefTBOverridesForBackgroundUserImage = false;
    }
}
