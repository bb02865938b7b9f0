/*
 * Abstract base for factories that build and swap specialty product pages, with subclasses
 * supplying the concrete page types through the SpecializedCreate* methods. The constructor stores
 * the business-object factory and the layout selectors, reads the preview setting from config, and
 * can pin the per-page input limit. MaxNumInputsPerPage works out that limit on first use: it
 * takes a ProductProperty row for the product tag if one exists, otherwise it asks a layout
 * selector. ReplaceWithFFPage and ReplaceWithAutoPage swap a page for one of another layout type,
 * keep the NGLU selector in step, and copy settings across in a shared helper. The OnSaving,
 * OnSaved and OnLoaded hooks pass object-store events to each ObjRef-wrapped field.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;


namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Concrete factories must be serializable since we site state when there is a crash
    /// 
    /// This class should ONLY call methods on a factory to let the factory worry about what type is instantiated.
    /// </summary>
    [Serializable()]
    public abstract class SpecialtyPageFactoryBase : ISpecialtyPageFactoryBase, ISpecialtyPartFactory
    {
        /// <summary>
        /// Held in an ObjRef so the store hooks at the end of the class can pass save and load
        /// events to it.
        /// </summary>
        protected ObjRef<IProductInfo20> mSpecialtyProductInfo;
        /// <summary>
        /// Not serialized, so it is null after deserialization until the Factory getter creates a
        /// new BOFactory.
        /// </summary>
        [NonSerialized]
        private IBOFactory mFactory;
        /// <summary>
        /// Null means not resolved yet; the MaxNumInputsPerPage getter fills it once and reuses it
        /// after that.
        /// </summary>
        private int? mMaxNumInputsPerPage;
        private string mFolder;
        private ObjRef<ICTSLayoutSelector> mCTSLayoutSelector;
        private ObjRef<INGLULayoutSelector> mNGLULayoutSelector;

        protected abstract String SpecialtyProductCfgKey { get; }

        protected abstract ISpecialtyPageInternal SpecializedCreateFFPage(int pageIndex, string productIdentifier);
        protected abstract ISpecialtyPageInternal SpecializedCreateCTSPage(int pageIndex, bool createPageHoles, string ctsFileName, string productIdentifier);
        protected abstract ISpecialtyPageInternal SpecializedCreateNGLUPage(int pageIndex, bool createPageHoles, string productIdentifier);

        // ReplaceWithFFPage and ReplaceWithAutoPage
        protected abstract ISpecialtyPageInternal SpecializedCreateFFPage(ISpecialtyPageInternal origPage);        // used by ReplaceWithFFPage
        protected abstract ISpecialtyPageInternal SpecializedCreateNGLUPage(ISpecialtyPageInternal origPage, int pageIndex);   // used by ReplaceWithAutoPage

        public abstract string ProductDestinationTag { get; protected set; }

        public abstract void SetProductDestinationTag(string newDestination, ISpecialtyProduct productToUpdate);

        /// <summary>
        /// SpecialtyProductCfgKey is read during base construction, before the subclass constructor
        /// body runs, so the subclass must return it without relying on fields set there.
        /// </summary>
        public SpecialtyPageFactoryBase(INGLULayoutSelector ngluLayoutSelector, IBOFactory boFactory, int? maxNumInputsPerPage = null, ICTSLayoutSelector ctsLayoutSelector = null)
        {
            Factory = boFactory;
            this.NGLULayoutSelector = ngluLayoutSelector;
            this.CTSLayoutSelector = ctsLayoutSelector;

            // Defaults to false when the product's config section has no such key; pages that get
            // replaced copy their own value rather than this one.
            this.UseGDIForPreviewImages = Cfg.GetBool(SpecialtyProductCfgKey, "UseGDIForPreviewImages", false);

            // If maxNumInputsPerPage == null that means the MaxNumImagesPerPage for the NGLULayoutSelector we passed in will be used
            if (maxNumInputsPerPage != null)
            {
                // Storing a value here means the getter never runs the ProductProperty lookup.
                this.MaxNumInputsPerPage = maxNumInputsPerPage.Value;
            }
        }

        /// <summary>
        /// The dictionary is created on first use; setting an existing name again overwrites its
        /// value.
        /// </summary>
        public void SetPartAttribute(String attrName, Object attrValue)
        {
            if (this.PartAttributes == null)
            {
                this.PartAttributes = new Dictionary<string, object>();
            }

            this.PartAttributes[attrName] = attrValue;
        }

        public Dictionary<string, object> PartAttributes { get; set; }

        /// <summary>
        /// Must be assigned before it is read, since the getter goes straight to the wrapper's p.
        /// </summary>
        protected IProductInfo20 SpecialtyProductInfo
        {
            get
            {
                return this.mSpecialtyProductInfo.p;
            }
            set
            {
                this.mSpecialtyProductInfo = new ObjRef<IProductInfo20>(value);
            }
        }

        /// <summary>
        /// Creates a default BOFactory lazily when none was given or the field was lost in
        /// serialization.
        /// </summary>
        protected IBOFactory Factory
        {
            get
            {
                if (this.mFactory == null)
                {
                    this.mFactory = new BOFactory();
                }
                return mFactory;
            }

            set
            {
                this.mFactory = value;
            }
        }



        /// <summary>
        /// Returns the max # inputs per page. If the value has not been set explicitly the value is
        /// retrieved from the ProductPropertyCollection
        /// </summary>
        /// <remarks>
        /// This value should only ever be set if you created the SpecialtyPageFactoryBase without passing in a valid
        /// @NGLULayoutSelector because it will cause an exception to be thrown. Unfortunately this can not be checked!
        /// If this is not null we will just return the value passed in for the @maxNumInputsPerPage param
        /// If @maxNumInputsPerPage is null we will get the value from a ProductProperty which indicates the max number 
        /// of inputs for each page in the product. 
        /// </remarks>
        public int MaxNumInputsPerPage
        {
            get
            {
                if (this.mMaxNumInputsPerPage == null)
                {
                    IRowCollectionBase propertyCollection = this.Factory.GetBO("ProductPropertyCollection") as IRowCollectionBase;

                    IRow[] productPropertyRows = null;

                    // Single quotes are doubled for the filter string, so a tag AB'C becomes
                    // AB''C.
                    string productTag = EscapeFilterValue(this.SpecialtyProductInfo.ProductTag);

                    // First attempt to find the knobs for the given SKU, VERSION regardless of destination
                    productPropertyRows = propertyCollection.GetRows(false, String.Format("[ProductIdentifier] = '{0}' AND [Destination] IS NULL AND [PropertyName] = '{1}'", productTag, "MaxNumInputsPerPage"));

                    // If we did not find the knobs for SKU, VERSION regardless of destination then try for 
                    // the SKU, VERSION, (destination = "")
                    if (productPropertyRows.Length == 0)
                    {
                        // Only if the null-destination query found nothing is an empty-string
                        // destination tried.
                        productPropertyRows = propertyCollection.GetRows(false, String.Format("[ProductIdentifier] = '{0}' AND [Destination] = '' AND [PropertyName] = '{1}'", productTag, "MaxNumInputsPerPage"));
                    }

                    // This duplicate check covers whichever query produced rows, so two matching
                    // rows in either form throw.
                    if (productPropertyRows.Length > 1)
                    {
                        throw new Exception(String.Format("ProductIdentifier ({0}) has more than one ProductProperty row with PropertyName = {1}", this.SpecialtyProductInfo.ProductTag, "MaxNumInputsPerPage"));
                    }

                    // If this.mMaxNumInputsPerPage is empty then use the value from the NGLULayoutSelector (if there is one...)
                    if (productPropertyRows.Length == 0 || productPropertyRows[0]["PropertyValue"] == null || StringExtensions.IsEmpty((string)productPropertyRows[0]["PropertyValue"]))
                    {
                        // Having both selectors set only fails here, when no ProductProperty value
                        // exists.
                        if (this.NGLULayoutSelector != null && CTSLayoutSelector != null)
                        {
                            throw new Exception("We currently don't support simultaneous usage of the NGLULayoutSelector and CTSLayoutSelector");
                        }

                        // The NGLU selector wins, then the CTS selector; with neither, 0 is cached
                        // and returned on every later call.
                        this.mMaxNumInputsPerPage = (this.NGLULayoutSelector != null) ? this.NGLULayoutSelector.MaxNumImagesPerPage() :
                                                        ((this.CTSLayoutSelector != null) ? this.CTSLayoutSelector.MaxNumInputs : 0);
                    }
                    else
                    {
                        // A non-numeric PropertyValue makes int.Parse throw a FormatException, and
                        // nothing is cached.
                        this.mMaxNumInputsPerPage = int.Parse((string)productPropertyRows[0]["PropertyValue"]);
                    }
                }

                return this.mMaxNumInputsPerPage.Value;
            }

            set
            {
                this.mMaxNumInputsPerPage = value;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside the quoted row-filter literal; null
        /// passes through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads RootFolder from the given config section, falls back to the SpecialtyProducts path
        /// under the system base root, and resolves it with PathAccessor.Qualify.
        /// </summary>
        public static string ConfiguredFolder(string productConfigKey)
        {
            string userVisibleSpecialtyProductsFolder = Cfg.GetString(productConfigKey, "RootFolder", @"{system-base-root}\SpecialtyProducts");

            return PathAccessor.Qualify(userVisibleSpecialtyProductsFolder);
        }

        /// <summary>
        /// Resolved once from the subclass's config key and cached in mFolder after that.
        /// </summary>
        protected string Folder
        {
            get
            {
                if (this.mFolder == null)
                {
                    this.mFolder = SpecialtyPageFactoryBase.ConfiguredFolder(this.SpecialtyProductCfgKey);
                }

                return this.mFolder;
            }
        }


        /// <summary>
        /// A null selector is stored as a null wrapper, so this getter checks for the wrapper
        /// before reading p.
        /// </summary>
        protected ICTSLayoutSelector CTSLayoutSelector
        {
            get
            {
                return mCTSLayoutSelector != null ? mCTSLayoutSelector.p : null;
            }
            private set
            {
                mCTSLayoutSelector = value != null ? new ObjRef<ICTSLayoutSelector>(value) : null;
            }
        }

        /// <summary>
        /// The setter always wraps, even a null value, so this getter reads p without checking the
        /// wrapper.
        /// </summary>
        protected INGLULayoutSelector NGLULayoutSelector
        {
            get
            {
                return mNGLULayoutSelector.p;
            }

            set
            {
                mNGLULayoutSelector = new ObjRef<INGLULayoutSelector>(value);
            }
        }

        protected int NumberOfCopies
        {
            get
            {
                return this.SpecialtyProductInfo.NumberOfCopies;
            }
        }

        /// <summary>
        /// The attribute is unboxed into a nullable int: a missing (null) attribute gives null, and
        /// a value of another type throws InvalidCastException.
        /// </summary>
        protected int? ServiceLevel
        {
            get
            {
                return (int?)this.SpecialtyProductInfo.GetAttribute("servicelevel");
            }
        }

        public String PageProductIdentifier { get; protected set; }

        /// <summary>
        /// If the page is already free-form, the same instance is returned and the selector is left
        /// untouched.
        /// </summary>
        public ISpecialtyPageInternal ReplaceWithFFPage(ISpecialtyPageInternal origPage)
        {
            if (origPage == null)
            {
                throw new ArgumentNullException("pageBeingReplaced");
            }

            ISpecialtyPageInternal pageReplacement = null;

           if (origPage.PartLayoutType != PartLayoutType.FreeForm)
            {
                // The subclass builds the free-form page from the original page, then the shared
                // helper copies settings onto it.
                pageReplacement = this.SpecializedCreateFFPage(origPage);
               
                this.SetupReplacementPageUsingValuesFromPageBeingReplaced(origPage, pageReplacement);
                
                
                if (this.NGLULayoutSelector != null)
                {
                    // A placeholder goes into the NGLU selector right after the replaced page;
                    // replacing page index 3 inserts at index 4.
                    this.NGLULayoutSelector.InsertDummyPlaceHolderPage(origPage.PageIndex + 1);
                }
            }
            else
            {
                pageReplacement = origPage;
            }

            return pageReplacement;
        }

        /// <summary>
        /// If the page is already auto-laid-out, it is returned as it is; otherwise an NGLU
        /// selector is required.
        /// </summary>
        public ISpecialtyPageInternal ReplaceWithAutoPage(ISpecialtyPageInternal origPage)
        {
            if (origPage == null)
            {
                throw new ArgumentNullException("pageBeingReplaced");
            }

            ISpecialtyPageInternal pageReplacement = null;

            if (origPage.PartLayoutType != PartLayoutType.Auto)
            {
                if (this.NGLULayoutSelector == null)
                {
                    throw new Exception("Can't create an NGLU page as a replacement page because NGLUSelector is null");
                }

                // Insert the page in the NGLULayoutSelector
                if (this.NGLULayoutSelector.InsertPage(origPage.Holes.Select(x => x.Input).ToArray(), origPage.PageIndex + 1) == false)
                {
                    throw new Exception("NGLULayoutSelector.InsertPage failed when trying to replace a page with an NGLU page"); ;
                }

                // Create the page based on new layout info
                pageReplacement = this.SpecializedCreateNGLUPage(origPage, origPage.PageIndex + 1);

                // Since the page we have may belong to types of pages (it may have inputs which are CTS) set this
                // replacement page to the old page just so we can use values from the page being replaced. This is a little 
                // akward, but the important thing is the we replace page.Holes (code that uses IsAutoPageFixedProductPart also uses
                // Holes) with the holes from the pageReplacement.
                this.SetupReplacementPageUsingValuesFromPageBeingReplaced(origPage, pageReplacement);
            }
            else
            {
                pageReplacement = origPage;
            }

            return pageReplacement;
        }
        
        /// <summary>
        /// Copies the original page's settings onto the replacement; Margin, PrinterMargin and
        /// ProductMaxNumInputsPerPage come from this factory, not from the original page.
        /// </summary>
        private void SetupReplacementPageUsingValuesFromPageBeingReplaced(ISpecialtyPageInternal pageBeingReplaced, ISpecialtyPageInternal pageReplacement)
        {
            pageReplacement.ChangingMarginShouldTriggerPageHolesToBeRecreated = pageBeingReplaced.ChangingMarginShouldTriggerPageHolesToBeRecreated;
            // Comes from the factory's Margin property, so a page whose margin differs from the
            // factory's does not keep that margin.
            pageReplacement.Margin = this.Margin;

            double horizontalBleedMargin = 0, verticalBleedMargin = 0, horizontalSafetyMargin = 0, verticalSafetyMargin = 0;

            // The four layout margins are read through ref parameters and written back to the
            // replacement further down.
            pageBeingReplaced.GetLayoutMargins(ref horizontalBleedMargin, ref verticalBleedMargin,
                ref horizontalSafetyMargin, ref verticalSafetyMargin);

            pageReplacement.PrinterMargin = this.PrinterMargin;
            pageReplacement.MySpecialtyProduct = pageBeingReplaced.MySpecialtyProduct;

            pageReplacement.SetLayoutMargins(horizontalBleedMargin, verticalBleedMargin,
                horizontalSafetyMargin, verticalSafetyMargin);

            // Reading MaxNumInputsPerPage may run the ProductProperty lookup and throw if that
            // lookup fails.
            pageReplacement.ProductMaxNumInputsPerPage = this.MaxNumInputsPerPage;

            pageReplacement.UseGDIForPreviewImages = pageBeingReplaced.UseGDIForPreviewImages;
            pageReplacement.BackgroundUserImageColorEffect = pageBeingReplaced.BackgroundUserImageColorEffect;
            pageReplacement.AutoSelectBackgroundUserImage = pageBeingReplaced.AutoSelectBackgroundUserImage;
            pageReplacement.BackgroundUserImageSelector = pageBeingReplaced.BackgroundUserImageSelector;

            pageReplacement.BackgroundUserImage = pageBeingReplaced.BackgroundUserImage;
            pageReplacement.BackgroundOverride = pageBeingReplaced.BackgroundOverride;
            pageReplacement.Background = pageBeingReplaced.Background;
            pageReplacement.BackgroundOpacity = pageBeingReplaced.BackgroundOpacity;

            // PageType
            pageReplacement.PartType = pageBeingReplaced.PartType;

            pageReplacement.EnableDropShadows = pageBeingReplaced.EnableDropShadows;
            pageReplacement.EnableBorders = pageBeingReplaced.EnableBorders;

            // The override is copied only when it is non-empty, so a blank one leaves the
            // replacement's own value in place.
            if (String.IsNullOrEmpty(pageBeingReplaced.PageProductIdentifierOverride) == false) 
            {
                pageReplacement.PageProductIdentifierOverride = pageBeingReplaced.PageProductIdentifierOverride;
            }

            // The before-values are copied along with the current ones, so the replacement carries
            // the same prior state.
            pageReplacement.PageIndexBefore = pageBeingReplaced.PageIndexBefore;
            pageReplacement.PageNumberEnabledOverride = pageBeingReplaced.PageNumberEnabledOverride;
            pageReplacement.PageNumberEnabledOverrideBefore = pageBeingReplaced.PageNumberEnabledOverrideBefore;
            pageReplacement.ProductFrontCoverPageCount = pageBeingReplaced.ProductFrontCoverPageCount;

            // Page Number related configuration
            pageReplacement.PageNumberConfig = pageBeingReplaced.PageNumberConfig;
            pageReplacement.PageNumberConfigBefore = pageBeingReplaced.PageNumberConfigBefore;
        }

        /// <summary>
        /// Set by subclasses and applied to every replacement page by the helper above.
        /// </summary>
        public Margin Margin
        {
            get;
            protected set;
        }

        public DestinationDeviceMargin PrinterMargin
        {
            get;
            protected set;
        }

        /// <summary>
        /// Starts from the config value read in the constructor and can be changed afterwards.
        /// </summary>
        public bool UseGDIForPreviewImages { get; set; }

        #region IObjectSerialize Members

        /// <summary>
        /// Each wrapper is saved only if it exists; the CTS wrapper is null whenever no CTS
        /// selector was given.
        /// </summary>
        public void OnSaving(IObjectStore store)
        {
            if (this.mSpecialtyProductInfo != null)
            {
                this.mSpecialtyProductInfo.OnSaving(store);
            }

            if (this.mNGLULayoutSelector != null)
            {
                this.mNGLULayoutSelector.OnSaving(store);
            }

            if (this.mCTSLayoutSelector != null)
            {
                this.mCTSLayoutSelector.OnSaving(store);
            }
        }

        /// <summary>
        /// Tells each existing wrapper that the save has finished; the store is not passed on to
        /// them.
        /// </summary>
        public void OnSaved(IObjectStore store)
        {
            if (this.mSpecialtyProductInfo != null)
            {
                this.mSpecialtyProductInfo.OnSaved();
            }

            if (this.mNGLULayoutSelector != null)
            {
                this.mNGLULayoutSelector.OnSaved();
            }

            if (this.mCTSLayoutSelector != null)
            {
                this.mCTSLayoutSelector.OnSaved();
            }
        }

        /// <summary>
        /// Gives the store to each existing wrapper so it can restore its referenced object after a
        /// load.
        /// </summary>
        public void OnLoaded(IObjectStore store)
        {
            if (this.mSpecialtyProductInfo != null)
            {
                this.mSpecialtyProductInfo.OnLoaded(store);
            }

            if (this.mNGLULayoutSelector != null)
            {
                this.mNGLULayoutSelector.OnLoaded(store);
            }

            if (this.mCTSLayoutSelector != null)
            {
                this.mCTSLayoutSelector.OnLoaded(store);
            }
        }

        #endregion

     }
}
