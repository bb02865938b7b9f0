/*
 * Models a paged photo book built on SpecialtyPagedProduct. It creates the front and back special
 * pages (cover, inside cover, title, back cover, inside back cover) from bundle and book cover
 * data, lays user inputs out on standard pages, and keeps UsedInputs and UnusedInputs in step as
 * pages and inputs are inserted, moved and removed. Pages are laid out through an NGLU selector
 * fed by a configurable distributor, or a CTS selector that puts one input on each page. After
 * inserting, removing or laying out pages, duplex books get a filler page added or removed so the
 * fulfilled page count is even, and pages are renumbered from the changed index. The book also
 * converts to and from ROX objects and can be built from a Zaldano order's page images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using StoryDocComLib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.PhotoBook
{
    /// <summary>
    /// Serializable; the distributor, ROX label and cached duplex filler page are marked
    /// NonSerialized, so after deserialization the distributor and filler page are rebuilt on first
    /// use and the label starts out null.
    /// </summary>
    [Serializable]
	public class PhotoBook : SpecialtyPagedProduct, IPhotoBook, ILoadFromZaldanoOrder, ILoadFromROXObject<ROX.PhotoBook>
	{

#region Constructors

		#region Construct use NGLU for layout

		/// <summary>
		/// Builds an empty book: no bundle, no special pages and no filler page, only the NGLU
		/// selector. LoadFromROXObject runs InitializePhotoBook itself, so a book made this way
		/// still needs that step before use.
		/// </summary>
		internal PhotoBook(INGLULayoutSelector layoutSelector)
			: base(null, false, ColorEffectType.Original, null)
		{
			NGLULayoutSelector = layoutSelector;
		}

		/// <summary>
		/// Wraps an optional CTS theme in a CTSLayoutSelector and forwards to the main constructor,
		/// which throws if an NGLU selector was also passed.
		/// </summary>
		internal PhotoBook(string bundleIdentifier, INGLULayoutSelector nglulayoutSelector, ISpecialtyPageFactory photoBookPageFactory = null, IProductInfo20 productInfo = null, string bookCoverIdentifier=null, bool autoSelectBackgroundUserImage = false, ColorEffectType backgroundUserImageColorEffectType = ColorEffectType.Original, string destination = null, ICTSTheme CTSTheme = null)
			: this(bundleIdentifier, nglulayoutSelector, CTSTheme==null?null:new CTSLayoutSelector(CTSTheme), photoBookPageFactory, productInfo, bookCoverIdentifier, autoSelectBackgroundUserImage, backgroundUserImageColorEffectType, destination)
		{
		}

        /// <summary>
        /// Main constructor: chooses the layout selector, optionally replaces the page factory,
        /// then validates the bundle, creates the special pages and adjusts the duplex filler page,
        /// in that order.
        /// </summary>
        internal PhotoBook(string bundleIdentifier, INGLULayoutSelector nglulayoutSelector, ICTSLayoutSelector CTSLayoutSelector, ISpecialtyPageFactory photoBookPageFactory = null, IProductInfo20 productInfo = null, string bookCoverIdentifier = null, bool autoSelectBackgroundUserImage = false, ColorEffectType backgroundUserImageColorEffectType = ColorEffectType.Original, string destination = null)
            : base(productInfo, autoSelectBackgroundUserImage, backgroundUserImageColorEffectType, CTSLayoutSelector)
        {
            // Exactly one selector may be given; two at once are refused here and again in
            // LayoutImpl, InsertPage, InsertPages and RemoveInput.
            if (nglulayoutSelector != null && CTSLayoutSelector != null)
            {
                throw new Exception("We currently don't support simultaneous usage of the NGLULayoutSelector and CTSLayoutSelector");
            }
            // The CTS selector was already handed to the base constructor, so only the NGLU flag
            // is cleared here.
            if (CTSLayoutSelector != null)
            {
                mbUseNGLULayoutSelector = false;
            }
            else if (nglulayoutSelector != null)
            {
                NGLULayoutSelector = nglulayoutSelector;
            }

            // Without a factory argument, SpecialtyPartFactory builds a PhotoBookPageFactory
            // lazily on first use from the selectors set just above, so they must be assigned
            // before this point.
            if (photoBookPageFactory != null)
            {
                PhotoBookPageFactory = photoBookPageFactory;
            }

            // InitializePhotoBook reads the page factory's margin and the NGLU selector, so both
            // must already be in place.
            InitializePhotoBook(bundleIdentifier, destination, true, bookCoverIdentifier);

            // true makes the method renumber pages from the filler page onward if one is inserted
            // here.
            AdjustDuplexPhotobookWithFillerPage(true);
        }
		#endregion

		#region Construct use CTS for layout

		/// <summary>
		/// The casts to string make the call bind to the public constructor below, whose second
		/// parameter is the cover identifier, rather than the internal overload that takes an NGLU
		/// selector there.
		/// </summary>
		public PhotoBook(string bundleIdentifier, ICTSTheme CTSTheme)
			: this(bundleIdentifier, (string)null, false, ColorEffectType.Original, (string)null, CTSTheme)
		{
		}

		/// <summary>
		/// Public entry point: passes no NGLU selector, no page factory and no product info; the
		/// optional theme becomes the CTS selector.
		/// </summary>
		public PhotoBook(string bundleIdentifier, 
			string bookCoverIdentifier=null,
			bool autoSelectBackgroundUserImage = false, 
			ColorEffectType backgroundUserImageColorEffectType = ColorEffectType.Original, 
			string destination = null,
			ICTSTheme CTSTheme = null)
			: this(bundleIdentifier, null, null, null, bookCoverIdentifier, autoSelectBackgroundUserImage, backgroundUserImageColorEffectType, destination, CTSTheme)
		{
        }
        #endregion
		#region Construct which use NGLU - must not use this
        /// <summary>
        /// Chains to the internal constructor with a null selector, giving a book with no bundle or
        /// special pages.
        /// </summary>
        public PhotoBook() : this(null) { }
        #endregion

        private void InitializePhotoBook(string bundleIdentifier, string destination, bool bSetupSpecialPages, string bookCoverIdentifier, 
            bool preRenderedBook=false)
        {
            // Checked before any database lookup, so a null or empty identifier never reaches the
            // filter string.
            if ((string.IsNullOrEmpty(bundleIdentifier)))
                    throw new ArgumentNullException ( "bundleIdentifier");

            // The bundle must appear in ProductInfo with BOFactoryID BundleSpec. Quotes in the
            // identifier are doubled so they cannot break the row filter.
            IRowCollectionBase productInfoCollection = Factory.GetBO("ProductInfoCollection") as IRowCollectionBase;
            if (productInfoCollection.GetRows(false, string.Format("[ProductIdentifier] = '{0}' AND [BOFactoryID] = 'BundleSpec'",
     			EscapeFilterValue(bundleIdentifier))).Count() < 1)
            {
                throw new ArgumentException(string.Format("BundleIdentifier ({0}) is required to be in the ProductInfo table with a BOFactoryID = 'BundleSpec'",
                   bundleIdentifier), "bundleIdentifier");
            }

            // BundleIdentifier writes through to ProductIdentifier, which later lookups such as
            // PageCanBePreRenderedByClient and the book cover checks filter on.
            BundleIdentifier = bundleIdentifier;
            // An empty destination keeps whatever ProductDestinationTag already holds.
            if (!string.IsNullOrEmpty(destination))
            {
                ProductDestinationTag = destination;
            }

			// The NGLU selector gets the page size and the factory margin converted for the page
			// width; a false reply aborts construction.
			if (NGLULayoutSelector != null && 
				!NGLULayoutSelector.SetPageSize(PageWidth, PageHeight, PhotoBookPageFactory.Margin.ValueForNGLU(PageWidth)))
            {
                throw new Exception(string.Format("NGLULayoutSelector.SetPageSize returned false for page width {0} and height {1}", PageWidth.ToString(), PageHeight.ToString()));
            }

            // LoadFromROXObject passes false because its pages come from the ROX data instead.
            if(bSetupSpecialPages)
                CreateSpecialPages(bookCoverIdentifier, preRenderedBook);
        }

        /// <summary>
        /// Builds a book from client-supplied page images, as LoadFromZaldanoOrder does; the base
        /// gets no product info and no CTS selector.
        /// </summary>
        public PhotoBook(string bundleIdentifier, string destination, List<IProductCompoundInput> pageImages, string bookCoverIdentifier)
            : base(null, false, ColorEffectType.Original, null)
        {
            InitializePreRenderedPhotoBook(bundleIdentifier, destination, pageImages, bookCoverIdentifier);
        }

        private void InitializePreRenderedPhotoBook(string bundleIdentifier, string destination, List<IProductCompoundInput> pageImages, string bookCoverIdentifier)
        {
            mbUseNGLULayoutSelector = false;

            // preRenderedBook=true makes CreateSpecialPages give each client-renderable special
            // page a simple CTS file sized from its page product, so it can take an image below.
            InitializePhotoBook(bundleIdentifier, destination, true, bookCoverIdentifier, true);

            // Add the client-provided page images to the product's internally-created inputs list
            foreach (IProductCompoundInput image in pageImages)
            {
                InternallyCreatedInputs.Add(image);
            }

            // imageCursor moves forward through pageImages for the front pages; firstUserPageIndex
            // ends just past the front pages, where body pages are inserted.
            int imageCursor = 0;
            int firstUserPageIndex = 0;

            // Start with page 0 and place the first N page images onto only the front-cover pages until we hit a page that is not a spread page
            for (int pageIndex = 0; pageIndex < Parts.Count && IsAtFrontOfBook(Parts[pageIndex]); ++pageIndex)
            {
                // Counted for every front page, whether or not it takes an image, so body pages
                // land after all of them.
                ++firstUserPageIndex;
                // Only NGLU-type pages whose product property allows client pre-rendering take an
                // image. Example: cover and title accept, inside cover does not, so images 0 and 1
                // are used and firstUserPageIndex ends at 3.
                if (Parts[pageIndex].PartLayoutType == PartLayoutType.Nglu && PageCanBePreRenderedByClient(Parts[pageIndex].PartType))
                {
                    // These are front pages that can accept user images, so apply the next consecutive image
                    InsertInput(pageIndex, pageImages[imageCursor++]);
                }
            }

            // Place the last N page images onto the back-cover pages until we hit a page that is not a spread page
            int imageUpperLimit = pageImages.Count - 1;
            // Walks backward over the non-front pages, which at this point are only the back
            // special pages. Each accepting page takes the next image from the end of the list.
            // Example: 10 images and an accepting back cover put image 9 there and leave
            // imageUpperLimit at 8.
            for (int pageIndex = Parts.Count - 1; pageIndex >= 0 && !IsAtFrontOfBook(Parts[pageIndex]); --pageIndex)
            {
                if (Parts[pageIndex].PartLayoutType == PartLayoutType.Nglu && PageCanBePreRenderedByClient(Parts[pageIndex].PartType))
                {
                    InsertInput(pageIndex, pageImages[imageUpperLimit--]);
                }
            }

            // Pages in the middle are spread pages, so insert additional body pages with the remaining images and CTS files using the standard PhotoBook page product identifier
            string ctsFile = CTSFileForPageInPreRenderedPhotoBook(PhotoBookPageFactory.PageProductIdentifier);
            // Each image between the two cursors gets a new Standard body page at
            // firstUserPageIndex, which then advances so pages keep the images' order. Example: 10
            // images with 2 on front pages and 1 on the back cover leave images 2 to 8, seven body
            // pages. Only the last insert passes bNeedToResetPages=true, so the filler check,
            // renumbering and spread update run once, from that page.
            for (int imageIndex = imageCursor; imageIndex <= imageUpperLimit; ++imageIndex)
            {
                InsertPage(firstUserPageIndex, ctsFile, (imageIndex == imageUpperLimit), PhotoBookPageType.Standard);

                InsertInput(firstUserPageIndex, pageImages[imageIndex]);

                ++firstUserPageIndex;
            }
        }

        /// <summary>
        /// Reads the product property named after the part type, e.g. PartType.Cover gives
        /// CoverPageCanBePreRenderedByClient, for this product.
        /// </summary>
        private bool PageCanBePreRenderedByClient(PartType pageType)
        {
            string propertyFilter = string.Format("productidentifier = '{0}' AND propertyname = '{1}PageCanBePreRenderedByClient'", EscapeFilterValue(ProductIdentifier), pageType);
            IRow[] propertyRow = (Factory.GetBO("ProductPropertyCollection") as IRowCollectionBase).GetRows(true, propertyFilter);
            if (propertyRow == null || propertyRow.Length == 0)
            {
                // This property is optional.  Different from other page product IDs, which are mandatory
                return true;
            }

            // Only the first matching row is read; bool.Parse accepts true or false in any case
            // and throws on other text.
            return bool.Parse(propertyRow[0]["propertyvalue"] as string);
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted row-filter literal: a'b
        /// becomes a''b. Null passes through as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region Properties and helper functions

        /// <summary>
        /// Loaded once and cached. With both PhotoBook settings present, the named type is created
        /// from the configured assembly, or from this assembly when the configured file has the
        /// same file name (compared ignoring case), so this assembly is not loaded a second time.
        /// </summary>
        private IDistributeInputsAcrossPages Distributor
		{
            get
            {
                if (mDistributor == null)
                {
                        string typeToLoad = Cfg.GetString("PhotoBook", "DistributorTypeName");
                        string assemblyPath = Cfg.GetString("PhotoBook", "DistributorAssemblyPath");
                        // With either setting missing, inputs are spread evenly.
                        if (typeToLoad.IsNullOrEmpty() || assemblyPath.IsNullOrEmpty())
                        {
                            // This default should probably change to DistributeInputsMinimumForPages(); it shouldn't matter
                            // because it's only nesessary to save users from losing pictures if they don't have the right cfg
                            mDistributor = new DistributeInputsEvenly();
                        }
                        else
                        {
                            Assembly assemblyforType = Assembly.GetExecutingAssembly();

                            string thisAssemblyName = Path.GetFileName(assemblyforType.Location);
                            string qualifiedAssemblyPath = Config.PathAccessor.Qualify(assemblyPath);
                            string leafAssemblyName = Path.GetFileName(qualifiedAssemblyPath);
                            if (string.Compare(leafAssemblyName, thisAssemblyName, true) != 0)
                            {
                                assemblyforType = Assembly.LoadFile(qualifiedAssemblyPath);
                            }

                            // CreateInstance ignores case in the type name and returns null when
                            // the type is not found; a null result leaves mDistributor null, so
                            // the next read tries the load again.
                            mDistributor = (IDistributeInputsAcrossPages)assemblyforType.CreateInstance(typeToLoad, true);
                        }
                }

                return mDistributor;
            }
            // Setting null makes the next read load the distributor from configuration again.
            set
            {
                mDistributor=value;
            }
		}

        /// <summary>
        /// Not serialized; a deserialized book reloads its distributor on first use.
        /// </summary>
        [NonSerialized]
        private IDistributeInputsAcrossPages mDistributor;

		/// <summary>
		/// Built on first read from the selectors, product info, duplex flag, per-page input
		/// maximum and special back page count as they are at that moment.
		/// </summary>
		protected override ISpecialtyPartFactory SpecialtyPartFactory
		{
			get
			{
				if (mSpecialtyPartFactory == null)
				{
					mSpecialtyPartFactory = new PhotoBookPageFactory(
					NGLULayoutSelector,
					ProductInfo, 
					Factory,
					ProductBundleCollection,
					IsDuplex,
					mMaxNumInputsPerPage, 
                    CTSLayoutSelector, NumSpecialBackPages);
				}
				return mSpecialtyPartFactory;
			}
		}

		/// <summary>
		/// The same factory seen as ISpecialtyPageFactory; the as cast gives null when the part
		/// factory does not implement that interface.
		/// </summary>
		private ISpecialtyPageFactory PhotoBookPageFactory
		{
			get
			{
				return SpecialtyPartFactory as ISpecialtyPageFactory;
			}
			set
			{
				SpecialtyPartFactory = (ISpecialtyPartFactory)value;
			}
		}

        /// <summary>
        /// Attribute name set on a fulfilled special page's product info when a destination
        /// override is configured for that page.
        /// </summary>
        [NonSerialized]
        private const string FULFILLED_DESTINATION = "FulfilledDestination";

        /// <summary>
        /// Label this book received in the current ROX session. While set, DoConvertToROXObject
        /// returns only a reference to it; DumpROXLabels clears it.
        /// </summary>
        [NonSerialized]
		private string mROXLabel;

		private string ROXLabel
		{
			get
			{
				return mROXLabel;
			}
			set
			{
				mROXLabel=value;
			}
		}
		
		// DuplexFillerPage related functions
		[NonSerialized]
		private IPhotoBookPageInternal mDuplexFillerPage;

		private IPhotoBookPageInternal DuplexFillerPage
		{
			// At the time we need duplex filler page, assume the last non-back (front) page is the cutline page, and insert the filler page after that page
			// That is we need to find out the following page index
			// 1. non-back spec page index
			// 2. the last non-back (front) page index
			// 3. number of spec pages
			// 4. duplex filler page index (existing or to be in use)

			get
			{
				// Built once: the page is created at the position it would take, marked system
				// ordered, unlocked and then discarded from the book again, so only the cached
				// object remains until AdjustDuplexPhotobookWithFillerPage inserts it.
				if (mDuplexFillerPage == null)
				{
					// Finds the slot after the last page that is not a back special page. Example:
					// [Cover, InsideCover, Standard, Standard, BackCover] stops at index 3 and
					// gives 4, just before the back cover. If every page is a back special page
					// the loop never breaks and index stays at Parts.Count - 1.
					int index = Parts.Count - 1;
					for (int i = index; i >= 0; i--)
					{
						PhotoBookPageType pageType = GetPageInternal(i).PageType;
						if (!IsBackSpecialPageGroup(pageType.ToPartType()))
						{
							index = i + 1;
							break;
						}
					}

                    // A CTS file name takes precedence over an image file. Both properties read
                    // the same cached product property, and each returns empty when the file is of
                    // the other kind, so at most one branch can match.
                    if(!string.IsNullOrEmpty(DuplexFillerPageCTSFileName))
                        CreatePage(
                            null,
                            null, index, DuplexFillerPageCTSFileName, PhotoBookPageType.DuplexFiller);
                    else if(!string.IsNullOrEmpty(DuplexFillerPageImageFileName))
                        CreatePreRenderedPage(null, index, DuplexFillerPageImageFileName, PhotoBookPageType.DuplexFiller);
                    else
                        throw new Exception("We are supposed to be adding a duplex filler page to the book, but we do not have a file name to base it off of. Check the \"DuplexFillerPageFileName\" product property");

					// Set the attribute "SystemOrdered" to Production DigitalPhotoBookPrinter, so that we don't need to add this page in AdjustDuplexPhotobookWithFillerPage()
					mDuplexFillerPage = GetPageInternal(index);
					Debug.Assert(mDuplexFillerPage.ProductInfo != null);
                    // The product info is changed only when present; the Debug.Assert reports its
                    // absence in debug builds.
                    if (mDuplexFillerPage.ProductInfo != null)
                    {
                        mDuplexFillerPage.ProductInfo.SetAttribute("SystemOrdered", true);
                        mDuplexFillerPage.ProductInfo.OmitFromInvoice = true;
                    }
                    // Unlocked so RemovePage, which refuses locked pages, can later take it out.
                    mDuplexFillerPage.PageIsLocked = false;

					// Removes the freshly built page from the book again; the cached object is
					// what gets inserted later.
					DiscardPage(index);
				}

				return mDuplexFillerPage;
			}
		}

        /// <summary>
        /// Raw value of the DuplexFillerPageFileName product property; null means not yet read.
        /// </summary>
        private string mDuplexFillerPageFileName;

        /// <summary>
        /// The file name only when it is not a CTS file, otherwise empty;
        /// NonFulfillingDuplexFillerPageIsInUse tests this.
        /// </summary>
        private string DuplexFillerPageImageFileName
		{
			get
			{
				if (mDuplexFillerPageFileName == null)
					mDuplexFillerPageFileName = GetSpecialPageFileNameFromProductProperty("DuplexFillerPageFileName");

                if (IsCTSFile(mDuplexFillerPageFileName))
                    return "";
				else
					return mDuplexFillerPageFileName;
			}
		}

        private string DuplexFillerPageCTSFileName
        {
            get
            {
                if (mDuplexFillerPageFileName == null)
                    mDuplexFillerPageFileName = GetSpecialPageFileNameFromProductProperty("DuplexFillerPageFileName");

                if (IsCTSFile(mDuplexFillerPageFileName))
                    return mDuplexFillerPageFileName;
                else
                    return "";
            }
        }

        private bool mDuplexFillerPageIsInUse = false;

		/// <summary>
		/// Tracks whether the filler page is in the book; every assignment marks the book dirty.
		/// </summary>
		private bool DuplexFillerPageIsInUse
		{
			get
			{
				return mDuplexFillerPageIsInUse;
			}
			
			set
			{
				mDuplexFillerPageIsInUse = value;
				Dirty = true;
			}
		}

		/// <summary>
		/// True only while an image-based filler page is in use; NumberOfPagesToBeFulfilled
		/// subtracts one page for it.
		/// </summary>
		private bool NonFulfillingDuplexFillerPageIsInUse
		{
			get
			{
				return DuplexFillerPageIsInUse && !String.IsNullOrEmpty(DuplexFillerPageImageFileName);
			}
		}

		/// <summary>
		/// Cover, inside cover and title parts count as the front of the book;
		/// InitializePreRenderedPhotoBook uses this to split front pages from the rest.
		/// </summary>
		private bool IsAtFrontOfBook(ISpecialtyProductPart page)
		{
			return page.PartType == PartType.Cover ||
				page.PartType == PartType.InsideCover ||
				page.PartType == PartType.Title;
		}
		/// <summary>
		/// Allows indices 0 to Parts.Count inclusive, where Parts.Count appends. Beyond that, a
		/// page may not go before a front special page at index 0, after a back special page at the
		/// end, or inside the front or back special groups.
		/// </summary>
		private void ValidateInsertPageIndex(int pageIndex)
		{
            if (pageIndex < 0 || pageIndex > Parts.Count)
                throw new IndexOutOfRangeException(String.Format("pageIndex of {0} is invalid, fyi number of pages is {1}", pageIndex, Parts.Count));

			// An empty book accepts index 0 with no further checks.
			if (Parts.Count == 0)
			{
				return;
			}

			if (pageIndex == 0)
			{
				PhotoBookPageType pageType = GetPageInternal(0).PageType;
				if (IsFrontSpecialPageGroup(pageType.ToPartType()))
					throw new InvalidOperationException(String.Format("pageIndex of {0} can not be inserted before cover, insideCover or title page, fyi number of pages is {1}", pageIndex, Parts.Count));
			}
			else if (pageIndex == Parts.Count)
			{
				PhotoBookPageType pageType = GetPageInternal(Parts.Count - 1).PageType;
				if (IsBackSpecialPageGroup(pageType.ToPartType()))
					throw new InvalidOperationException(String.Format("pageIndex of {0} can not be inserted after insideBackCover or backCover page, fyi number of pages is {1}", pageIndex, Parts.Count));
			}
			else
			{
				PhotoBookPageType previousPageType = GetPageInternal(pageIndex - 1).PageType;
				PhotoBookPageType nextPageType = GetPageInternal(pageIndex).PageType;

				// Inserting before a front special page is allowed only when the previous page is
				// Standard. Example: [Cover, InsideCover, Standard]: index 1 has Cover before and
				// InsideCover after, so it throws; index 2 passes because the next page is
				// Standard.
				if ((previousPageType != PhotoBookPageType.Standard) && IsFrontSpecialPageGroup(nextPageType.ToPartType()))
					throw new InvalidOperationException(String.Format("pageIndex of {0} can not be inserted between front special pages, fyi number of pages is {1}", pageIndex, Parts.Count));
				// Mirror rule for the back: after a back special page the next page must be
				// Standard.
				if ((nextPageType != PhotoBookPageType.Standard) && IsBackSpecialPageGroup(previousPageType.ToPartType()))
					throw new InvalidOperationException(String.Format("pageIndex of {0} can not be inserted between back special pages, fyi number of pages is {1}", pageIndex, Parts.Count));
			}
		}

		#region special page's related functions

		/// <summary>
		/// Returns the first such page's own Index value, not its position in Parts, or null when
		/// the book has no page of that type.
		/// </summary>
		private int? IndexOfSpecialPage(PhotoBookPageType pageType)
		{
			ISpecialtyProductPart part = Parts.FirstOrDefault(x => x is IPhotoBookPageInternal && (x as IPhotoBookPageInternal).PageType == pageType);
			if (part != null)
				return part.Index;

			return null;
		}

        /// <summary>
        /// An empty override falls back to the standard page product. A simple CTS file is written
        /// for that product's page width and height, and whatever CreateSimpleCTSFile returns is
        /// passed on.
        /// </summary>
        private string CTSFileForPageInPreRenderedPhotoBook(string productIdentifier)
        {
            // The product identifier can be overrode, so use the chance to double check that its value is something reasonable
            if (string.IsNullOrEmpty(productIdentifier))
            {
                productIdentifier = PhotoBookPageFactory.PageProductIdentifier;
            }

            ShoppingCart.ProductInfo.ProductDefinition pageProductDefinition = new ShoppingCart.ProductInfo.ProductDefinition(productIdentifier);
            return SimpleCTSWriter.CreateSimpleCTSFile(pageProductDefinition.PageWidth, pageProductDefinition.PageHeight, null);
        }

		private void CreateSpecialPages(string bookCoverIdentifier, bool preRenderedBook)
		{
			// Determine the BookCover
			if (RpCommonCode.StringExtensions.IsNullOrEmpty(bookCoverIdentifier))
            {
                // An explicit cover identifier wins; otherwise the DefaultBookCoverIdentifier
                // product property is used if set. With neither, BookCoverIdentifier is not
                // assigned and its validating setter does not run.
                object o = GetProductProperty("DefaultBookCoverIdentifier", false);
                string defaultBookCoverId = o == null ? null : (string)o;
                if (!defaultBookCoverId.IsNullOrEmpty())
                    BookCoverIdentifier = defaultBookCoverId;
            }
            else
            {
                // Assigned before the Has...Page checks below because the setter runs
                // AlterSpecialPages, which can set the page flags and special page file names that
                // those checks read.
                BookCoverIdentifier = bookCoverIdentifier;
            }

			IPhotoBookPage page = null;
			// index advances only for front pages, so back pages go after them in the still-empty
			// book.
			int index = 0;
			if (HasCoverPage)
			{
				// Each special page takes, in order of preference, a pre-rendered image file, a
				// client-renderable simple CTS page when building a pre-rendered book, or its
				// configured CTS file.
				if (!String.IsNullOrEmpty(CoverPageImageFileName))
				{
					// Special pages are inserted with bNeedToResetPages false; a single
					// renumbering from 0 runs at the end.
					page = InsertPreRenderedPage(CoverPageProdIDOverride, index, CoverPageImageFileName, false, PhotoBookPageType.Cover);
				}
                else if (preRenderedBook && PageCanBePreRenderedByClient(PartType.Cover))
                {
                    page = InsertPage(CoverPageProdIDOverride, index, CTSFileForPageInPreRenderedPhotoBook(CoverPageProdIDOverride), false, PhotoBookPageType.Cover);
                }
                else
				{
                    page = InsertPage(CoverPageProdIDOverride, index, CoverPageCTSFileName, false, PhotoBookPageType.Cover);
				}

                // A destination override is written only onto a page that is fulfilled and has
                // product info; the same rule is repeated for each special page below.
                if (!string.IsNullOrEmpty(CoverPageDestOverride))
                {
                    ISpecialtyProductPartInternal pageInternal = (page as ISpecialtyProductPartInternal);
                    if (pageInternal.IsFulfilled)
                    {
                        if (pageInternal.ProductInfo != null)
                            pageInternal.ProductInfo.SetAttribute(FULFILLED_DESTINATION, CoverPageDestOverride);
                    }
                }

				index++;
			}
			if (HasInsideCoverPage)
			{
				if (!string.IsNullOrEmpty(InsideCoverPageImageFileName))
				{
					page = InsertPreRenderedPage(InsideCoverPageProdIDOverride, index, InsideCoverPageImageFileName, false, PhotoBookPageType.InsideCover);
				}
                else if (preRenderedBook && PageCanBePreRenderedByClient(PartType.InsideCover))
                {
                    page = InsertPage(InsideCoverPageProdIDOverride, index, CTSFileForPageInPreRenderedPhotoBook(InsideCoverPageProdIDOverride), false, PhotoBookPageType.InsideCover);
                }
                else
				{
                    page = InsertPage(InsideCoverPageProdIDOverride, index, InsideCoverPageCTSFileName, false, PhotoBookPageType.InsideCover);
				}

                if (!string.IsNullOrEmpty(InsideCoverPageDestOverride))
                {
                    ISpecialtyProductPartInternal pageInternal = (page as ISpecialtyProductPartInternal);
                    if (pageInternal.IsFulfilled)
                    {
                        if (pageInternal.ProductInfo != null)
                            pageInternal.ProductInfo.SetAttribute(FULFILLED_DESTINATION, InsideCoverPageDestOverride);
                    }
                }

				index++;
			}
			if (HasTitlePage)
			{
				if (!string.IsNullOrEmpty(TitlePageImageFileName))
				{
					page = InsertPreRenderedPage(TitlePageProdIDOverride, index, TitlePageImageFileName, false, PhotoBookPageType.Title);
				}
                else if (preRenderedBook && PageCanBePreRenderedByClient(PartType.Title))
                {
                    page = InsertPage(TitlePageProdIDOverride, index, CTSFileForPageInPreRenderedPhotoBook(TitlePageProdIDOverride), false, PhotoBookPageType.Title);
                }
                else
				{
                    page = InsertPage(TitlePageProdIDOverride, index, TitlePageCTSFileName, false, PhotoBookPageType.Title);
				}

                if (!string.IsNullOrEmpty(TitlePageDestOverride))
                {
                    ISpecialtyProductPartInternal pageInternal = (page as ISpecialtyProductPartInternal);
                    if (pageInternal.IsFulfilled)
                    {
                        if (pageInternal.ProductInfo != null)
                            pageInternal.ProductInfo.SetAttribute(FULFILLED_DESTINATION, TitlePageDestOverride);
                    }
                }

                index++;
			}

			// The back cover does not advance index, so the inside back cover below goes to the
			// same index.
			if (HasBackCoverPage)
			{
				if (!String.IsNullOrEmpty(BackCoverPageImageFileName))
				{
					page = InsertPreRenderedPage(BackCoverPageProdIDOverride, index, BackCoverPageImageFileName, false, PhotoBookPageType.BackCover);
				}
                else if (preRenderedBook && PageCanBePreRenderedByClient(PartType.BackCover))
                {
                    page = InsertPage(BackCoverPageProdIDOverride, index, CTSFileForPageInPreRenderedPhotoBook(BackCoverPageProdIDOverride), false, PhotoBookPageType.BackCover);
                }
                else
				{
                    page = InsertPage(BackCoverPageProdIDOverride, index, BackCoverPageCTSFileName, false, PhotoBookPageType.BackCover);
				}

                if (!string.IsNullOrEmpty(BackCoverPageDestOverride))
                {
                    ISpecialtyProductPartInternal pageInternal = (page as ISpecialtyProductPartInternal);
                    if (pageInternal.IsFulfilled)
                    {
                        if (pageInternal.ProductInfo != null)
                            pageInternal.ProductInfo.SetAttribute(FULFILLED_DESTINATION, BackCoverPageDestOverride);
                    }
                }
            }

			// Inserted at the back cover's index, so it lands in front of it: with all five pages
			// the order is Cover, InsideCover, Title, InsideBackCover, BackCover.
			if (HasInsideBackCoverPage)
			{
				if (!string.IsNullOrEmpty(InsideBackCoverPageImageFileName))
				{
					page = InsertPreRenderedPage(InsideBackCoverPageProdIDOverride, index, InsideBackCoverPageImageFileName, false, PhotoBookPageType.InsideBackCover);
				}
                else if (preRenderedBook && PageCanBePreRenderedByClient(PartType.InsideBackCover))
                {
                    page = InsertPage(InsideBackCoverPageProdIDOverride, index, CTSFileForPageInPreRenderedPhotoBook(InsideBackCoverPageProdIDOverride), false, PhotoBookPageType.InsideBackCover);
                }
                else
				{
                    page = InsertPage(InsideBackCoverPageProdIDOverride, index, InsideBackCoverPageCTSFileName, false, PhotoBookPageType.InsideBackCover);
				}

                if (!string.IsNullOrEmpty(InsideBackCoverPageDestOverride))
                {
                    ISpecialtyProductPartInternal pageInternal = (page as ISpecialtyProductPartInternal);
                    if (pageInternal.IsFulfilled)
                    {
                        if (pageInternal.ProductInfo != null)
                            pageInternal.ProductInfo.SetAttribute(FULFILLED_DESTINATION, InsideBackCoverPageDestOverride);
                    }
                }
            }
			
			// Reset page index and productinfos
			if (Parts.Count > 0)
				ResetPageIndicesAndProductInfosAndBundleness(0);
		}

		/// <summary>
		/// Create page for CTS file
		/// </summary>
		private void CreatePage(string productIdentifierOverride, int pageIndex, string ctsFileName, PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
			// Passes no layout style, so the page takes the book's LayoutStyle.
			CreatePage(
				null,
				productIdentifierOverride, pageIndex, ctsFileName, pageType, inputs);
		}

		/// <summary>
		/// Creates a page through the factory, ties it to this book, copies the book's appearance
		/// settings, puts it in the book and moves its inputs to UsedInputs. Page indices are not
		/// renumbered here; callers do that.
		/// </summary>
		private void CreatePage(
		    Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle,
		    string productIdentifierOverride, int pageIndex, string ctsFileName, PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
			// Counts only cover and inside cover (not title) as special pages before the standard
			// pages.
			int numberOfSpecialPagesBeforeStandardPages = (HasCoverPage ? 1 : 0) + (HasInsideCoverPage ? 1 : 0);
			// Holds the total number of parts, or 0 when Parts is null.
			int numberOfSpecialPagesInThisPhotoBook = (Parts==null?0:Parts.Count); 

			IPhotoBookPageInternal page = (IPhotoBookPageInternal)PhotoBookPageFactory.CreatePage(productIdentifierOverride, pageIndex, ctsFileName, pageType.ToPartType(), numberOfSpecialPagesBeforeStandardPages, numberOfSpecialPagesInThisPhotoBook);

			// PhotoBook is responsible for managing who it's managing page is
			page.MyBook = this;

			// Use values that were already set in parent for all of these properties
		    page.LayoutStyle = layoutStyle ?? LayoutStyle;
            // Drop shadow, border and background-image settings are copied from the book when the
            // page is created.
            page.EnableDropShadows = EnableDropShadows;
			page.EnableBorders = EnableBorders;
			page.AutoSelectBackgroundUserImage = AutoSelectBackgroundUserImage;

			// Set before the page joins the book; with a theme, every created page takes one
			// background from the rotation.
			SetupPageBackground(page);
			
			// Pass the input on to the page
			if (inputs.Length > 0)
				page.AddInputs(inputs);

			// Page indices after pageIndex are not updated here; the callers renumber.
			AddPartToProduct(pageIndex, page);

			Dirty = true;

			// Each input is moved to UsedInputs only after the page holding it is in the book.
			foreach (var input in inputs)
				MoveInputs(UnusedInputs, UsedInputs, input);
		}

		/// <summary>
		/// With a theme, the page gets the next background in the rotation.
		/// </summary>
		private void SetupPageBackground(IPhotoBookPageInternal page)
		{
			if (Theme != null)
			{
				SetBackgroundFromThemeOnToPage(page);
			}
			else
			{
				var b = page.BackgroundUserImage;
			}
		}

		/// <summary>
		/// Unlike CreatePage, this inserts straight into Parts and sets no layout style, drop
		/// shadows, borders, background or inputs; the factory gets the image file name where a CTS
		/// file name would go and no part count.
		/// </summary>
		private void CreatePreRenderedPage(string productIdentifierOverride, int pageIndex, string imageFileName, PhotoBookPageType? pageType)
		{
			int numberOfSpecialPagesBeforeStandardPages = (HasCoverPage ? 1 : 0) + (HasInsideCoverPage ? 1 : 0);
			IPhotoBookPageInternal page = (IPhotoBookPageInternal)PhotoBookPageFactory.CreatePage(productIdentifierOverride, pageIndex, imageFileName, pageType.ToPartType(), numberOfSpecialPagesBeforeStandardPages);

			// PhotoBook is responsible for managing who it's managing page is
			page.MyBook = this;

			Dirty = true;
			Parts.Insert(pageIndex, page);
		}
		#endregion

		#region BackgroundsFromTheme related functions
		private bool? mbMatchFacingPageThemeBackground;
		public bool MatchFacingPageThemeBackground
		{
			get
			{
				// Read once from the MatchFacingPageThemeBackground product property: missing
				// means false, true or false in any case map directly, and any other text throws
				// naming the bundle.
				if (!mbMatchFacingPageThemeBackground.HasValue)
				{
					object o = GetProductProperty("MatchFacingPageThemeBackground", false);
					if (o == null)
						mbMatchFacingPageThemeBackground = false;
					else if (String.Compare((string)o, "true", true) == 0)
						mbMatchFacingPageThemeBackground = true;
					else if (String.Compare((string)o, "false", true) == 0)
						mbMatchFacingPageThemeBackground = false;
					else
						throw new Exception(string.Format("BundleIdentifier ({0}) has ProductProperty row with PropertyName = 'MatchFacingPageThemeBackground' and illegal PropertyValue \"{1}\"", ProductInfo.ProductTag, (string)o));
				}
				return mbMatchFacingPageThemeBackground.Value;
			}
		}

		private int mIndexOfBackgroundFromThemeToAssign = 0;
		/// <summary>
		/// Returns the current index and then advances it, wrapping to 0 after the theme's last
		/// background. Example: 3 backgrounds give 0, 1, 2, 0 on successive reads. Without a theme
		/// the value is returned unchanged. The setter marks the book dirty; the Theme setter
		/// resets it to 0.
		/// </summary>
		private int IndexOfBackgroundFromThemeToAssign
		{
			get
			{
				int rtnVal= mIndexOfBackgroundFromThemeToAssign;
				// Increment the pointer each time it's accessed
				if (Theme != null)
				{
					if (mIndexOfBackgroundFromThemeToAssign == Theme.Backgrounds.Count - 1)
						mIndexOfBackgroundFromThemeToAssign = 0;
					else
						mIndexOfBackgroundFromThemeToAssign++;
				}

				return rtnVal;
			}
			set
			{
				Dirty = true;
				mIndexOfBackgroundFromThemeToAssign = value;
			}
		}

		private void SetBackgroundFromThemeOnToPage(IPhotoBookPage page)
		{
			// Each call takes one background from the rotation; without a theme the page
			// background is set to null.
			IBackground background = Theme != null ? Theme.Backgrounds[IndexOfBackgroundFromThemeToAssign] : null;
			page.Background = background;
		}

		/// <summary>
		/// Each group of facing pages shares one background and the rotation advances once per
		/// group, so neighbouring groups differ when the theme has more than one background.
		/// </summary>
		private void SetMatchingBackgroundFromThemeOnToFacingPages()
		{
			IBackground background = null;
			List<FacingPages> pageIndicesWhichShouldHaveTheSameBackground = IdentifyPagesWhichShouldHaveTheSameBackground();
			foreach (FacingPages facingPages in pageIndicesWhichShouldHaveTheSameBackground)
			{
				background = (Theme != null) ? Theme.Backgrounds[IndexOfBackgroundFromThemeToAssign] : null;

				if (facingPages.LeftPageIndex != -1)
					GetPageInternal(facingPages.LeftPageIndex).Background = background;
				if (facingPages.RightPageIndex != -1)
					GetPageInternal(facingPages.RightPageIndex).Background = background;
			}
		}

		/// <summary>
		/// One group of pages sharing a background; -1 marks an absent side.
		/// </summary>
		private class FacingPages
		{
			public int LeftPageIndex = -1;
			public int RightPageIndex = -1;
			public FacingPages(int leftIndex, int rightrIndex)
			{
				LeftPageIndex = leftIndex;
				RightPageIndex = rightrIndex;
			}
		}

		/// <summary>
		/// Groups page indices for shared backgrounds. A front cover and back cover form one wrap
		/// group; inner pages then pair up when MatchFacingPageThemeBackground is true, or stand
		/// alone when false. Example with matching: [Cover, InsideCover, S, S, S, BackCover] gives
		/// (0,5), then (1,2) and (3,4); the loop stops at 5 and no extra group is added.
		/// </summary>
		private List<FacingPages> IdentifyPagesWhichShouldHaveTheSameBackground()
		{
			var facingPages = new List<FacingPages>();

			if (Parts.Count>0)
			{
				bool coverPageFacesFrontFirstSpread = (Parts.Count > 0) ? GetPageInternal(0).PageType == PhotoBookPageType.Cover : false;
				// True when the inside cover sits at index 1, or at index 0 in a book without a
				// cover.
				bool insideCoverPageFacesFrontFirstSpread = ((Parts.Count > 1) ? GetPageInternal(1).PageType == PhotoBookPageType.InsideCover : false) || ((Parts.Count > 0) ? GetPageInternal(0).PageType == PhotoBookPageType.InsideCover : false);
				bool backCoverPageFacesBackLastSpread = (Parts.Count > 0) ? GetPageInternal(Parts.Count - 1).PageType == PhotoBookPageType.BackCover : false;

				int indexOfFirstacingPagesInSpread = -1;

				// Figure out if we have a special cover case
				if (coverPageFacesFrontFirstSpread)
				{
					// With both covers, the front and back cover share one background across the
					// wrap.
					if (backCoverPageFacesBackLastSpread)
					{
						// Special case only a single umbrella background
						facingPages.Add(new FacingPages(0, Parts.Count - 1));
					}
					else
					{
						// Shouldn't really ever be called because all IDPhotobooks have a back cover, but will
						// handle the potential case where the standard one doesn't have one anyway
						facingPages.Add(new FacingPages(-1, 0));
					}

					// Without an inside cover, page 1 faces the cover and gets its own group, and
					// pairing starts at 2. Example: [Cover, S, S, S, BackCover] gives (0,4),
					// (-1,1), (2,3).
					if (insideCoverPageFacesFrontFirstSpread)
					{
						indexOfFirstacingPagesInSpread = 1;
					}
					else
					{
						// Facing page so it needs to be different from the cover
						facingPages.Add(new FacingPages(-1, 1));
						indexOfFirstacingPagesInSpread = 2;
					}
				}
				else if (insideCoverPageFacesFrontFirstSpread)
				{
					// Just the insidecover special cover. Never happens in the RP world
					indexOfFirstacingPagesInSpread = 0;
				}
				else
				{
					// There is no cover (shouldn't ever really happen but good to have handle case)
					facingPages.Add(new FacingPages(-1, 0));
					indexOfFirstacingPagesInSpread = 1;
				}
				
				// Step thru the facing pages in the inner core of the project
				for (int i = indexOfFirstacingPagesInSpread;
					 i < Parts.Count-1;
					 i += 2/*i.e. use a different background on every other page*/)
				{
					// When the next page is the back cover, already in the wrap group, only the
					// current page is grouped, as (i, -1).
					if (MatchFacingPageThemeBackground)
					{
						// Avoid adding a second backcover
						if (GetPageInternal(i + 1).PageType != PhotoBookPageType.BackCover)
						{
							facingPages.Add(new FacingPages(i, i + 1));
						}
						else
						{
							// If this is a back cover then continue the loop so that the loop
							// adds remainder of the pages as normal at the end.
							// By setting facing pages to (i,-1), this insures the loop will insert the back cover
							// by itself in the list of pages with no facing page.
							facingPages.Add(new FacingPages(i, -1));
						}
					}
					else
					{
						// Without matching, every page is its own group; the back cover is skipped
						// for the same reason as above.
						facingPages.Add(new FacingPages(-1, i));

						// Avoid adding a second backcover
						if (GetPageInternal(i + 1).PageType != PhotoBookPageType.BackCover)
				        {
						    facingPages.Add(new FacingPages(-1, i + 1));
				        }
					}
				}

				// The loop stops one page short, so the last page is added alone when it is a back
				// cover not grouped with a front cover, or when no back cover ends the book and an
				// odd number of pages remain from the first pairing index. Example: [Cover,
				// InsideCover, S, S] leaves 3 pages from index 1, so page 3 is added alone.
				if ((backCoverPageFacesBackLastSpread && !coverPageFacesFrontFirstSpread)
					||
					 (!backCoverPageFacesBackLastSpread && ((Parts.Count-indexOfFirstacingPagesInSpread) % 2 > 0/*odd number of left over pages*/)))
				{
					facingPages.Add(new FacingPages(Parts.Count - 1, -1));
				}
			}

			return facingPages;
		}
		#endregion

		/// <summary>
		/// Sets each page's PageIndex to its position in Parts from startingIndex to the end and
		/// has the page refresh its product info from the page factory for that position. Earlier
		/// pages are untouched, so callers pass the lowest index that changed.
		/// </summary>
		private void ResetPageIndicesAndProductInfosAndBundleness(int startingIndex)
		{
			Dirty = true;

			for (int i = startingIndex; i < Parts.Count; i++)
			{
				var page = GetPageInternal(i);
				page.PageIndex = i;
				page.ResetProductInfoAndBundleness(PhotoBookPageFactory, i);
			}
		}

		private void AdjustDuplexPhotobookWithFillerPage(bool bNeedToResetPages = false)
		{
			// Don't do anything if not a duplex book
			if (!IsDuplex)
				return;

			bool bEnableDuplexBookFillerPage = false;

			// BundleSpec ProductProperty takes precedence
			object isPropertyEnabled = GetProductProperty("EnableDuplexBookFillerPage", false);
			// The EnableDuplexBookFillerPage product property wins when present and is parsed with
			// bool.Parse; otherwise the PhotoBook configuration setting is used, default false.
			if(isPropertyEnabled != null)
				bEnableDuplexBookFillerPage = bool.Parse(isPropertyEnabled as string);
			else//if not defined in product property, then it should fall back to look for this setting in our App.config file..
				bEnableDuplexBookFillerPage = Cfg.GetBool("PhotoBook", "EnableDuplexBookFillerPage", false);

			// If not enabled, no need to add or remove the dupolex filler page
			if(!bEnableDuplexBookFillerPage)
				return;

			// The four cases: remove a filler no longer needed, add one when needed and absent, or
			// otherwise leave the pages as they are and only clear a stale in-use flag.
			bool bNeedDuplexFillerPage = IsDuplexFillerPageNeeded();
			int? duplexFillerPageIndex = DuplexFillerPageIndex;

			// Need to remove filler page from photobook
			if (duplexFillerPageIndex != null && bNeedDuplexFillerPage == false)
			{
				// Unlocked first because RemovePage returns false for locked pages.
				GetPageInternal(duplexFillerPageIndex.Value).PageIsLocked = false;
                // RemovePage calls this method again; that nested call finds no filler and no
                // need, so it only clears the in-use flag and returns.
                RemovePage(duplexFillerPageIndex.Value);
				DuplexFillerPageIsInUse = false;
			}
			// Add filler page into photobook according to its page-mode
			else if (duplexFillerPageIndex == null && bNeedDuplexFillerPage == true)
			{
				// Same search as in DuplexFillerPage: the slot after the last page that is not a
				// back special page.
				int index = Parts.Count - 1;
				for (int i = index; i >= 0; i--)
				{
					PhotoBookPageType pageType = GetPageInternal(i).PageType;
					if (!IsBackSpecialPageGroup(pageType.ToPartType()))
					{
						index = i + 1;
						break;
					}
				}

				// Reading DuplexFillerPage builds and caches the page on first use; the cached
				// object is inserted at the index found here.
				Parts.Insert(index, DuplexFillerPage);
				DuplexFillerPageIsInUse = true;

				// Renumbering starts at the cached page's PageIndex and runs only when the caller
				// asked for it.
				if (bNeedToResetPages)
					ResetPageIndicesAndProductInfosAndBundleness(DuplexFillerPage.PageIndex);

			}
			// Do nothing:  duplexFillerPageIndex == null && bNeedDuplexFillerPage == false
			// Or            duplexFillerPageIndex != null && bNeedDuplexFillerPage == true
			else
			{
				// Clears the flag when the filler left the book by another route, such as
				// LayoutImpl discarding it.
				if (duplexFillerPageIndex == null && !bNeedDuplexFillerPage && DuplexFillerPageIsInUse)
					DuplexFillerPageIsInUse = false;
			}
		}

		/// <summary>
		/// Index of the first DuplexFiller page, or null when the book has none.
		/// </summary>
		private int? DuplexFillerPageIndex
		{
			get
			{
				for (int i = 0; i < Parts.Count; i++)
				{
					PhotoBookPageType pageType = GetPageInternal(i).PageType;
					if (GetPageInternal(i).PageType == PhotoBookPageType.DuplexFiller)
						return i;
				}

				return null;
			}
		}

		/// <summary>
		/// Counts fulfilled pages other than the filler; an odd count needs a filler. Example: 7
		/// fulfilled pages need one, 8 do not.
		/// </summary>
		private bool IsDuplexFillerPageNeeded()
		{
			bool bNeedDuplexFillerPage = true;

			// For duplex photo book, if the number of user (fulfilled) page is odd, we need to add a non-fulfill page. 
			int pageCount = 0;
			for (int i = 0; i < Parts.Count; i++)
			{
				IPhotoBookPageInternal page = GetPageInternal(i);
				if (page.IsFulfilled && page.PageType != PhotoBookPageType.DuplexFiller)
				{
					pageCount++;
				}
			}

			if (pageCount % 2 == 0)
				bNeedDuplexFillerPage = false;

			return bNeedDuplexFillerPage;
		}
		#endregion

        #region SpecialPages processing related functions


        internal string ReadTitlePageROIsFromTitlePageCTSFile()
        {
            return null;
        }
		/// <summary>
		/// Null when the part at index does not implement IPhotoBookPageInternal.
		/// </summary>
		private IPhotoBookPageInternal GetPageInternal(int index)
		{
			return GetPage(index) as IPhotoBookPageInternal;
        }
		/// <summary>
		/// Update the dirty specialPages
		/// </summary>
		/// <param name="bookCoverIdentifier"></param>
		private void AlterSpecialPages(string bookCoverIdentifier)
		{
			// The cover must exist in BookCover; only the first matching row is used.
			IRowCollectionBase BookCoverCollection = Factory.GetBO("BookCoverCollection") as IRowCollectionBase;
			IRow[] BookCoverRows = BookCoverCollection.GetRows(true, string.Format("[Identifier] = '{0}'", EscapeFilterValue(bookCoverIdentifier)));
			if (BookCoverRows == null || BookCoverRows.Count() < 1)
			{
				throw new ArgumentException(string.Format("Identifier ({0}) does not exist in the BookCover table'",
				   bookCoverIdentifier), "BookCoverIdentifier");
			}

			IRow bookCoverRow = BookCoverRows[0];

			// We'll remain compatible with old WELBEREX books that don't have the Has*Page values in them and just
			// go off the Filenames and menu options instead.
			bool hasCoverPage = (bookCoverRow["HasCoverPage"] as bool?) == null ? false : (bookCoverRow["HasCoverPage"] as bool?).Value;
			// For each special page, a flag already set on the book is kept; only a null flag is
			// filled from the row's Has...Page column, where a null column counts as false. File
			// names are updated only when both the book and the row have that page.
			if (mbHasCoverPage == null)
				mbHasCoverPage = hasCoverPage;
			if (HasCoverPage)
			{
				if (hasCoverPage)
				{
					string coverPageFileName = (string)bookCoverRow["CoverPageFileName"];
					// An empty file name is stored as an empty string rather than being qualified.
					mCoverPageFileName = RpCommonCode.StringExtensions.IsNullOrEmpty(coverPageFileName) ? "" : QualifySpecialPageFileName(coverPageFileName);
					string coverPageProductIdentifier = (string)bookCoverRow["CoverPageProductIdentifier"];
					mCoverPageProdIDOverride = RpCommonCode.StringExtensions.IsNullOrEmpty(coverPageProductIdentifier) ? "" : QualifySpecialPageFileName(coverPageProductIdentifier);
					// An existing page of this type is retargeted through AlterPage; with no such
					// page only the stored file names change.
					var specialPage = GetSpecialPage(PhotoBookPageType.Cover) as IPhotoBookPageInternal;
					if (specialPage != null)
						specialPage.AlterPage(mCoverPageFileName, mCoverPageProdIDOverride);
				}
			}
			bool hasInsideCoverPage = (bookCoverRow["HasInsideCoverPage"] as bool?) == null ? false : (bookCoverRow["HasInsideCoverPage"] as bool?).Value;
			if (mbHasInsideCoverPage == null)
				mbHasInsideCoverPage = hasInsideCoverPage;
			if (HasInsideCoverPage)
			{
				if (hasInsideCoverPage)
				{
					var insideCoverPageFileName = (string)bookCoverRow["InsideCoverPageFileName"];
					mInsideCoverPageFileName = RpCommonCode.StringExtensions.IsNullOrEmpty(insideCoverPageFileName) ? "" : QualifySpecialPageFileName(insideCoverPageFileName);
					// Inside cover, title and inside back cover pages keep their product
					// identifier: AlterPage gets null for it.
					IPhotoBookPageInternal specialPage = GetSpecialPage(PhotoBookPageType.InsideCover) as IPhotoBookPageInternal;
					if (specialPage != null)
						specialPage.AlterPage(mInsideCoverPageFileName, null);
				}
			}
			bool hasTitlePage = (bookCoverRow["HasTitlePage"] as bool?) == null ? false : (bookCoverRow["HasTitlePage"] as bool?).Value;
			if (mbHasTitlePage == null)
				mbHasTitlePage = hasTitlePage;
			if (HasTitlePage)
			{
				if (hasTitlePage)
				{
					string titlePageFileName = (string)bookCoverRow["TitlePageFileName"];
					mTitlePageFileName = RpCommonCode.StringExtensions.IsNullOrEmpty(titlePageFileName) ? "" : QualifySpecialPageFileName(titlePageFileName);
					IPhotoBookPageInternal specialPage = GetSpecialPage(PhotoBookPageType.Title) as IPhotoBookPageInternal;
                    if (specialPage != null)
                        specialPage.AlterPage(mTitlePageFileName, null);
				}
			}
			bool hasInsideBackCoverPage = (bookCoverRow["HasInsideBackCoverPage"] as bool?) == null ? false : (bookCoverRow["HasInsideBackCoverPage"] as bool?).Value;
			if (mbHasInsideBackCoverPage == null)
				mbHasInsideBackCoverPage = hasInsideBackCoverPage;
			if (HasInsideBackCoverPage)
			{
				if (hasInsideBackCoverPage)
				{
					string insideBackCoverPageFileName = (string)bookCoverRow["InsideBackCoverPageFileName"];
					mInsideBackCoverPageFileName = RpCommonCode.StringExtensions.IsNullOrEmpty(insideBackCoverPageFileName) ? "" : QualifySpecialPageFileName(insideBackCoverPageFileName);
					IPhotoBookPageInternal specialPage = GetSpecialPage(PhotoBookPageType.InsideBackCover) as IPhotoBookPageInternal;
                    if (specialPage != null)
                        specialPage.AlterPage(mInsideBackCoverPageFileName, null);
				}
			}

			bool hasBackCoverPage = (bookCoverRow["HasBackCoverPage"] as bool?) == null ? false : (bookCoverRow["HasBackCoverPage"] as bool?).Value;
			if (mbHasBackCoverPage == null)
				mbHasBackCoverPage = hasBackCoverPage;

			if (HasBackCoverPage)
			{
				if (hasBackCoverPage)
				{
					string backCoverPageFileName = (string)bookCoverRow["BackCoverPageFileName"];
					mBackCoverPageFileName = RpCommonCode.StringExtensions.IsNullOrEmpty(backCoverPageFileName) ? "" : QualifySpecialPageFileName(backCoverPageFileName);
					string backCoverPageProductIdentifier = (string)bookCoverRow["BackCoverPageProductIdentifier"];
					mBackCoverPageProdIDOverride = RpCommonCode.StringExtensions.IsNullOrEmpty(backCoverPageProductIdentifier) ? "" : QualifySpecialPageFileName(backCoverPageProductIdentifier);
					IPhotoBookPageInternal specialPage = GetSpecialPage(PhotoBookPageType.BackCover) as IPhotoBookPageInternal;
					if (specialPage != null)
						specialPage.AlterPage(mBackCoverPageFileName, mBackCoverPageProdIDOverride);
				}
			}
		}

		#endregion


		#region IConvertToROX members

		/// <summary>
		/// Converts the book into a new ROX session holding an AddObject instruction, serializes
		/// that session and asks the context to make a product of it. A conversion error code is
		/// turned into an exception and passed, like any other failure, to Log.LogErrAndThrow;
		/// output stays null if that returns.
		/// </summary>
		protected StoryDocComLib.ISdkObject AddROXToProject(ICustomerProjectContext context)
		{
			StoryDocComLib.ISdkObject output = null;
			try
			{
				ROX.SessionData mySessionData = ROX.SessionData.Empty;

				mySessionData.Instructions.Add(ROX.Instruction.AddObject);

				ICheckConversionCancellation conversionChecker = new NullCheckConversionCancellation();

				ConversionErrorType err;
				// order and relatedObj are null. If ROXLabel is still set from an earlier
				// conversion, the session receives only a reference to that label.
				ConvertToROXObject(null,
								   null,
								   mySessionData,
								   conversionChecker,
								   out err);

				if (err != ConversionErrorType.NoError)
				{
					throw new Exception("ConvertToROXObject gave a failed error \"" + err.ToString() + "\"");
				}

				// Serializes the session object that the conversion filled.
				string roxstring = ROX.SessionSaver.Serialize(mySessionData.Session);

				output = context.MakeROXProduct(roxstring, this, KindOfProduct, BundleIdentifier);
			}
			catch (Exception e)
			{
				base.Log.LogErrAndThrow(e, "PhotoBook.AddROXToProject caught an exception while trying to add it's ROX data as a product to the story");
			}

			return output;
		}

		#endregion

		#region SpecialtyPagedProduct extensions

		protected override string ClassName
		{
			get { return "PhotoBook"; }
		}

		/// <summary>
		/// Builds, but does not insert, the fulfillment-only pages placed from
		/// IndexOfFirstSpecialBackPart: second-to-last, then last, each only when configured.
		/// Returns null when neither is configured. Both must be CTS files; an image file name
		/// throws.
		/// </summary>
		protected override List<ISpecialtyProductPartInternal> SpecializedCreatePartsForFulfillmentOnly()
		{
			List<ISpecialtyProductPartInternal> createdPages = null;

			int ctr = IndexOfFirstSpecialBackPart;

			if (HasFulfillmentOnlySecondToLastPage)
			{
				createdPages = new List<ISpecialtyProductPartInternal>();

				if (!string.IsNullOrEmpty(FulfillmentOnlySecondToLastPageImageFileName))
					throw new Exception(string.Format("FulfillmentOnlySecondToLastPageFileName, if specified, can only be a cts (xml) file, not {0}", FulfillmentOnlySecondToLastPageImageFileName));

				// ctr++ gives the last page the next index. Example: back parts starting at 12 put
				// second-to-last at 12 and last at 13; with only the last page configured it gets
				// 12.
				createdPages.Add(CreateFulfilledOnlyPage(ctr++,//page index
					FulfillmentOnlySecondToLastPageCTSFileName,
					FulfillmentOnlySecondToLastPageProdIDOverride,
					PhotoBookPageType.FulfillmentOnlySecondToLast));
			}

			// Creates the list only if the second-to-last page did not already.
			if (HasFulfillmentOnlyLastPage)
			{
				if (createdPages == null)
					createdPages = new List<ISpecialtyProductPartInternal>();

				if (!string.IsNullOrEmpty(FulfillmentOnlyLastPageImageFileName))
					throw new Exception(string.Format("FulfillmentOnlyLastPageImageFileName, if specified, can only be a cts (xml) file, not {0}", FulfillmentOnlyLastPageImageFileName));

				createdPages.Add(CreateFulfilledOnlyPage(ctr,//page index
					FulfillmentOnlyLastPageCTSFileName,
					FulfillmentOnlyLastPageProdIDOverride,
					PhotoBookPageType.FulfillmentOnlyLast));
			}

			return createdPages;
		}

		/// <summary>
		/// Unlike CreatePage, this neither ties the page to the book nor adds it to Parts.
		/// </summary>
		private IPhotoBookPageInternal CreateFulfilledOnlyPage(
			int pageIndex,
			string ctsFileName,
			string productIdentifierOverride,
			PhotoBookPageType pageType)
		{
			int numberOfSpecialPagesBeforeStandardPages = (HasCoverPage ? 1 : 0) + (HasInsideCoverPage ? 1 : 0);

			IPhotoBookPageInternal page = (IPhotoBookPageInternal)PhotoBookPageFactory.CreatePage(
				productIdentifierOverride,
				pageIndex,
				ctsFileName,
				pageType.ToPartType(),
				numberOfSpecialPagesBeforeStandardPages,
				Parts.Count);

			// Fulfillment-only pages carry no automatic background image.
			page.AutoSelectBackgroundUserImage = false;
			page.BackgroundUserImage = null;

			return page;
		}

		public override int GetPartIndex(IProductCompoundInput input)
		{
			return GetPageIndex(input);
		}

		public override ISpecialtyProductPart SpecializedInsertIntoPart(IProductCompoundInput input, int pageIndex, int regionIndex)
		{
			return InsertInput(pageIndex, regionIndex, input);
		}

		/// <summary>
		/// Removes the input from the book entirely, while RemoveFromPart below keeps it in
		/// UnusedInputs.
		/// </summary>
		public override ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null)
		{
			return RemoveInputFromBook(input, bKeepPartWhenRemoveLastInput, partIndex);
		}

		public override ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null)
		{
			return RemoveInputFromPage(input, bKeepPartWhenRemoveLastInput, partIndex);
		}

        /// <summary>
        /// One less than the base count while an image-based filler page is in use.
        /// </summary>
        public override int NumberOfPagesToBeFulfilled
        {
            get
            {
                int ret = base.NumberOfPagesToBeFulfilled;

                if (NonFulfillingDuplexFillerPageIsInUse)
                {
                    return --ret;
                }

                return ret;
            }
        }
		#endregion
		
		#region IPhotoBook members

		public bool HasUnusedInputs { get { return (UnusedInputs.Count > 0); } }

		/// <summary>
		/// Checks each input in turn and adds the whole batch to UnusedInputs only after all pass;
		/// layout places them later. Refused are calendar months, inputs already used or waiting,
		/// and the same object twice. The caption default is applied inside the loop, so inputs
		/// checked before a failing one keep that setting.
		/// </summary>
		public void AddInputs(params IProductCompoundInput[] inputs)
		{
			if (inputs == null || inputs.Length == 0)
				throw new ArgumentException("inputs cannot be null or empty", "inputs");

			foreach (IProductCompoundInput input in inputs)
			{
				if (input is ICalendarMonth)
					throw new ArgumentException("PhotoBook does not currently support adding calendar grids as inputs", "inputs");
				
				if (UsedInputs.Contains(input))
					throw new ArgumentException("inputs cannot contain an input that has already been placed on a page", "inputs");
				if (UnusedInputs.Contains(input))
					throw new ArgumentException("inputs cannot contain an input that is already waiting to be placed on a page", "inputs");
				try
				{
					// Single throws unless exactly one element is this same reference, so
					// duplicates are found by identity rather than by Equals.
					inputs.Single(x => object.ReferenceEquals(x, input));
				}
				catch (Exception)
				{
					throw new ArgumentException("inputs cannot contain duplicates", "inputs");
				}

				input.SetCaptionTextBoxVisibleByDefault(SuggestCaptionsBeVisible);
			}

			Dirty = true;
			UnusedInputs.AddRange(inputs);
		}

		public string BundleIdentifier { get { return this.ProductIdentifier; } private set { this.ProductIdentifier = value; } }
		
		public bool HasInputsForLayout { get { return (UnusedInputs.Count > 0); } }
		
		public IPhotoBookPage GetPage(int pageIndex)
		{
			return GetPart(pageIndex) as IPhotoBookPage;
		}

		/// <summary>
		/// -1 for an input not on any page; an input listed as used but found on no page throws.
		/// </summary>
		public int GetPageIndex(IProductCompoundInput input)
		{
			if (!UsedInputs.Contains(input))
				return -1;

			int ret = base.GetPartIndex(input);
			if (ret < 0)
				throw new Exception(string.Format("input is in UsedInputs collection but of the {0} pages, I can't find which page it's on.", NumberOfPages));
			return ret;
		}

		public double PageWidth { get { return Width; } }
		public double PageHeight { get { return Height; } }
		
		#region Layout functions related
		/// <summary>
		/// Layout lays out every unlocked input freely, Layout(n) asks for exactly n new pages, and
		/// LayoutKeepPages keeps at least as many unlocked pages as before.
		/// </summary>
		public void Layout()
		{
			LayoutImpl(false, null);
		}
		public void Layout(int? layoutNumberOfPages)
		{
			LayoutImpl(false, layoutNumberOfPages);
		}
		public void LayoutKeepPages()
		{
			LayoutImpl(true, null);
		}


		/// <summary>
		/// Returns every input on an unlocked page to UnusedInputs, discards unlocked and filler
		/// pages, groups the unused inputs into new pages, inserts them before the back special
		/// pages, then restores the filler page, renumbers and reassigns duplex backgrounds.
		/// </summary>
		private void LayoutImpl(bool keepPages, int? layoutNumberOfPages)
		{
			// Begin and End lines carry the same text so the pair can be matched in the
			// performance log.
			PerformanceLog.LogEvent(PerformanceEvent.Begin, string.Format("PhotoBook.LayoutImpl(keepPages={0})", keepPages));

			int suggestedMaxNumPages = 0;
			int suggestedMinNumPages = 0;
			// A requested page count is checked only when keepPages is false. Example: with 3
			// inputs per page at most and 10 user inputs, n=3 throws for too many inputs and n=11
			// for too few.
			if (!keepPages && layoutNumberOfPages != null)
			{
				if (layoutNumberOfPages * MaxNumInputsPerPage < UserInputs.Count)
					throw new TooManyInputsForSpecialtyProductPartCountException("PhotoBook", "Layout", UserInputs.Count, layoutNumberOfPages.Value);
				
				if (layoutNumberOfPages > UserInputs.Count)
					throw new TooFewInputsForSpecialtyProductPartCountException(typeof(PhotoBook).Name, "Layout", UserInputs.Count, layoutNumberOfPages.Value);
				
				// We shouldn't allow the total pages to grow past IDPhotoBookMaxPageCount
				int fixedPageCount = 0;
				// Pages with a locked input collection stay through the layout and count against
				// AbsoluteMaxNumPages; the filler page has no input and does not count.
				foreach (var page in Parts)
				{
					var photoBookPage = page as IPhotoBookPageInternal;
					if (photoBookPage.InputCollectionIsLocked &&
						photoBookPage.PageType != PhotoBookPageType.DuplexFiller /*Also the filler page isn't fixed since it doesn't have an input*/)
						fixedPageCount++;
				}

				// Example: a limit of 50 with 3 locked pages allows n up to 47.
				if (layoutNumberOfPages > (AbsoluteMaxNumPages - fixedPageCount))
					throw new TooManyPartsInSpecialtyProductException(typeof(PhotoBook).Name, "Layout", layoutNumberOfPages.Value, (AbsoluteMaxNumPages - fixedPageCount));
				
				// Catches n of 0 or less, which the input checks above let through when there are
				// no inputs.
				if (layoutNumberOfPages < 1)
					throw new TooFewPartsInSpecialtyProductException(typeof(PhotoBook).Name, "Layout", (int)layoutNumberOfPages);

				suggestedMaxNumPages = layoutNumberOfPages != null ? (int)layoutNumberOfPages : 0;
				suggestedMinNumPages = layoutNumberOfPages != null ? (int)layoutNumberOfPages : 0;
			}

			Dirty = true;

			// Inputs on every unlocked page go back to UnusedInputs, so they are redistributed
			// together with those not yet placed.
			foreach (var page in Parts)
			{
				var photoBookPage = page as IPhotoBookPageInternal;
				if (!photoBookPage.InputCollectionIsLocked)
					MoveInputs(UsedInputs, UnusedInputs, photoBookPage.Holes.Select(x => x.Input).ToArray());
			}

			var pagesToRetainAfterLayout = new List<IPhotoBookPageInternal>();

			// Walks backward so DiscardPage does not shift indices still to be visited. Unlocked
			// pages are collected last-first, so the end of pagesToRetainAfterLayout holds the
			// earliest one.
			for (int i = Parts.Count - 1; i >= 0; i--)
			{
				if (GetPageInternal(i).PageType == PhotoBookPageType.DuplexFiller)
				{
					// Discard this one so that there are no dangling User's Projects in StoryDoc if the last filler page had all its contents removed previously
					DiscardPage(i);
					continue;
				}

				if (!GetPageInternal(i).InputCollectionIsLocked)
				{
					pagesToRetainAfterLayout.Add(GetPageInternal(i));
					DiscardPage(i);
				}
			}
			int oldNumberOfPagesToRetain = pagesToRetainAfterLayout.Count;

			// Renumbers the locked and special pages that remain before the page counts below are
			// taken.
			ResetPageIndicesAndProductInfosAndBundleness(0);

			// Without a requested count, the new pages get the suggested range minus the pages
			// still in the book. Example: suggested 20 to 30 with 4 remaining gives 16 to 26; with
			// keepPages and 18 old unlocked pages the minimum rises to 18.
			if (layoutNumberOfPages == null)
			{
				// SuggestedMaxNumPages includes fixed (input collection is locked) pages now...
				suggestedMaxNumPages = SuggestedMaxNumPages - Parts.Count;
				suggestedMinNumPages = SuggestedMinNumPages - Parts.Count;

				if(keepPages)
				{
					suggestedMaxNumPages = (oldNumberOfPagesToRetain > suggestedMaxNumPages) ? oldNumberOfPagesToRetain : suggestedMaxNumPages;
                    suggestedMinNumPages = (oldNumberOfPagesToRetain > suggestedMinNumPages) ? oldNumberOfPagesToRetain : suggestedMinNumPages;
                }
            }

            List<List<IProductCompoundInput>> distributedInputs;
            int frontSpreadEnd;

            if (NGLULayoutSelector != null && CTSLayoutSelector != null)
            {
                throw new System.Exception("We currently don't support simultaneous usage of the NGLULayoutSelector and CTSLayoutSelector");
            }
            // The NGLU path lets the distributor group the unused inputs into pages within these
            // limits.
            if (NGLULayoutSelector != null)
            {
                PerformanceLog.LogEvent(PerformanceEvent.Begin, string.Format("PhotoBook.LayoutImpl->Distributor.DoWork(MaxNumInputsPerPage={0}, IdealNumInputsPerPage={1}, SuggestedMinNumPages={2}, SuggestedMaxNumPages={3}, UnusedInputs.ReferencedObjects.Count={4})", MaxNumInputsPerPage, IdealNumInputsPerPage, suggestedMinNumPages, suggestedMaxNumPages, UnusedInputs.ReferencedObjects.Count));
                distributedInputs = Distributor.DoWork(MaxNumInputsPerPage, IdealNumInputsPerPage, suggestedMinNumPages, suggestedMaxNumPages, UnusedInputs.ReferencedObjects);
                PerformanceLog.LogEvent(PerformanceEvent.End, string.Format("PhotoBook.LayoutImpl->Distributor.DoWork(MaxNumInputsPerPage={0}, IdealNumInputsPerPage={1}, SuggestedMinNumPages={2}, SuggestedMaxNumPages={3}, UnusedInputs.ReferencedObjects.Count={4})", MaxNumInputsPerPage, IdealNumInputsPerPage, suggestedMinNumPages, suggestedMaxNumPages, UnusedInputs.ReferencedObjects.Count));

            }
            else if (CTSLayoutSelector != null)
            {
                if (CTSLayoutSelector.CTSTheme.Layouts == null || CTSLayoutSelector.CTSTheme.Layouts.Count == 0 || string.IsNullOrEmpty(CTSLayoutSelector.CTSTheme.Layouts[0].CTSFileName))
                {
                    throw new System.Exception("CTSLayoutSelector is unusable because it either has no layouts, or the first layout does not have a cts filename");
                }

                // MaxNumInputsPerPage comes from the CTS landscape layout but is also applicable to the portrait layout.  Ok to use.
                //IdealNumInputsPerPage comes from the CTS landscape layout but is also applicable to the portrait layout.  Ok to use.
                distributedInputs = new List<List<IProductCompoundInput>>();
                // The CTS path puts each unused input on its own page.
                foreach (IProductCompoundInput input in UnusedInputs.ReferencedObjects)
                {
                    distributedInputs.Add(new List<IProductCompoundInput>() { input });
                }
            }
            else
            {
                throw new System.Exception("Can't layout the book because I don't have a layout selector");
            }

            // New pages start where the back special pages begin, so they sit between the
            // remaining front pages and the back pages.
            frontSpreadEnd = IndexOfFirstSpecialBackPart;
			int pageIndex = frontSpreadEnd;
			for (int pg = 0; pg < distributedInputs.Count(); pg++)
			{
                PerformanceLog.LogEvent(PerformanceEvent.Begin, string.Format("PhotoBook.LayoutImpl->CreatePage(ProductIdentifier=<null>, PageIndex={0}, CtsFilename=<null>, DistributedInputsIndex={1})", pageIndex, pg));
                // With a CTS selector every new page uses the theme's first layout; with NGLU the
                // CTS file name is null.
                string ctsFilename = CTSLayoutSelector == null ? null : CTSLayoutSelector.CTSTheme.Layouts[0].CTSFileName;
                CreatePage(null, pageIndex, ctsFilename, null, distributedInputs[pg].ToArray());
                PerformanceLog.LogEvent(PerformanceEvent.End, string.Format("PhotoBook.LayoutImpl->CreatePage(ProductIdentifier=<null>, PageIndex={0}, CtsFilename=<null>, DistributedInputsIndex={1})", pageIndex, pg));

                // Replace the old pages
                if (Store != null && pagesToRetainAfterLayout.Count > 0)
				{
					// Takes from the end of the list, the earliest discarded page, so each new
					// page replaces the store entry of an old unlocked page in their original
					// order.
					Store.ReplaceInMemoryObject(pagesToRetainAfterLayout[pagesToRetainAfterLayout.Count - 1], GetPageInternal(pageIndex));
					pagesToRetainAfterLayout.RemoveAt(pagesToRetainAfterLayout.Count - 1);
				}
				pageIndex++;
			}

			#region in the case of we want to keep the "unused" pages after "re-layouted"
			// Adds blank pages until the new page count reaches the old number of unlocked pages.
			// Example: 8 old unlocked pages and inputs grouped into 6 pages give 2 blank pages.
			if (keepPages)
			{
                int index = 0;
                while (index < (oldNumberOfPagesToRetain-distributedInputs.Count()))
                {
                    PerformanceLog.LogEvent(PerformanceEvent.Begin, string.Format("PhotoBook.LayoutImpl->InsertPage(PageIndex={0}), for blank pages b/c keepPages=true", pageIndex));
                    // The public InsertPage validates the index and runs the filler adjustment,
                    // renumbering and spread update for each blank page.
                    InsertPage(pageIndex);
                    PerformanceLog.LogEvent(PerformanceEvent.End, string.Format("PhotoBook.LayoutImpl->InsertPage(PageIndex={0}), for blank pages b/c keepPages=true", pageIndex));

                    // Replace the old pages
                    if (Store != null && pagesToRetainAfterLayout.Count > 0)
                    {
                        Store.ReplaceInMemoryObject(pagesToRetainAfterLayout[pagesToRetainAfterLayout.Count - 1], GetPageInternal(pageIndex));
                        pagesToRetainAfterLayout.RemoveAt(pagesToRetainAfterLayout.Count - 1);
                    }
                    
                    index++;
                    pageIndex++;
                }
			}
			#endregion
			

			// Called with no reset, since the renumbering from frontSpreadEnd right after covers
			// any filler page too.
			AdjustDuplexPhotobookWithFillerPage();

			// Reset page index and productinfos
			ResetPageIndicesAndProductInfosAndBundleness(frontSpreadEnd);

			#region UI index selection related
			// Duplex books regroup facing pages for backgrounds because page positions have
			// changed.
			if (IsDuplex)
				SetMatchingBackgroundFromThemeOnToFacingPages();
			#endregion

			PerformanceLog.LogEvent(PerformanceEvent.End, string.Format("PhotoBook.LayoutImpl(keepPages={0})", keepPages));
		}

		#endregion

		public int NumberOfPages { get { return NumberOfParts; } }
		
		#region Theme Related functions
		private ITheme mTheme;

		public ITheme Theme
		{
			get
			{
				return mTheme;
			}
			set
			{
				Dirty = true;
				var sameTheme = false;
				// Themes are compared by Id, so assigning another object for the same theme keeps
				// per-page background overrides.
				if (mTheme != null && value != null && mTheme.Id == value.Id)
				{
					sameTheme = true;
				}

				mTheme = value;
				IndexOfBackgroundFromThemeToAssign = 0; // Reset so users expect first background in theme when they switch it

				// A null theme on either side counts as a change, so overrides are cleared then as
				// well.
				if (!sameTheme)
				{
					// remove background overrides if theme changes, or group is initialized with a new theme
					foreach (IThemeableProductPart page in this.Parts)
					{
						page.BackgroundOverride = null;
					}
				}

				// Duplex books take one background per facing-page group, others one per page,
				// both from the first background on. With a null theme the page backgrounds become
				// null.
				if (IsDuplex)
				{
					SetMatchingBackgroundFromThemeOnToFacingPages();
				}
				else
				{
					foreach (IPhotoBookPage page in Parts)
					{
						SetBackgroundFromThemeOnToPage(page);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// UseGDIForPreviewImages must be set on the factory and each preexisting page.
		/// Need a property to refactor it in one place, since this classs now controls
		/// all of the pages creation.
		/// </summary>
		public bool UseGDIForPreviewImages
		{
			get
			{
				return PhotoBookPageFactory.UseGDIForPreviewImages;
			}
			set
			{
				Dirty = true;
				PhotoBookPageFactory.UseGDIForPreviewImages = value;
				foreach (IPhotoBookPageInternal page in Parts)
				{
					page.UseGDIForPreviewImages = value;
				}
			}
		}

		#region Page Insert and Manipulation
		/// <summary>
		/// -1 reaches CanAcceptInput as null, meaning no particular region.
		/// </summary>
		public IPhotoBookPage InsertInput(int pageIndex, IProductCompoundInput input)
		{
			return InsertInput(pageIndex, -1, input);
		}

		public IPhotoBookPage InsertInput(int pageIndex, int regionIndex, IProductCompoundInput input)
		{
			// The page must already exist; unlike page insertion, Parts.Count is not allowed.
			if (pageIndex < 0 || pageIndex >= Parts.Count)
				throw new IndexOutOfRangeException(String.Format("pageIndex of {0} is invalid, fyi number of pages is {1}", pageIndex, Parts.Count));
			if (input == null)
				throw new ArgumentNullException("input");

			if (input is ICalendarMonth)
				throw new ArgumentException("PhotoBook does not currently support inserting calendar grids as inputs", "input");
			
			// An input waiting in UnusedInputs is accepted and moves to UsedInputs on success; one
			// already on a page is refused.
			if (UsedInputs.Contains(input))
				throw new ArgumentException("input cannot be placed on a page already", "input");

			IPhotoBookPageInternal pageToAddTo = GetPageInternal(pageIndex);
			if (!pageToAddTo.CanAcceptInput(regionIndex == -1 ? (int?)null : regionIndex))
				throw new InvalidOperationException("Page cannot accept another input because it cannot replace existing inputs and it already has all the inputs it can hold");

			input.SetCaptionTextBoxVisibleByDefault(SuggestCaptionsBeVisible);

			IProductCompoundInput removedInput;
			// When AddInput returns false, nothing moves and null is returned.
			if (GetPageInternal(pageIndex).AddInput(input, regionIndex, out removedInput))
			{
				Dirty = true;
				MoveInputs(UnusedInputs, UsedInputs, input);
				// An input the page replaced goes back to UnusedInputs.
				MoveInputs(UsedInputs, UnusedInputs, removedInput);
				return GetPageInternal(pageIndex);
			}

			return null;
		}

		/// <summary>
		/// Public insertions always renumber afterwards and create an untyped page.
		/// </summary>
		public IPhotoBookPage InsertPage(int pageIndex, params IProductCompoundInput[] inputs)
		{
			return this.InsertPage(null, pageIndex, inputs);
		}

		public IPhotoBookPage InsertPage(
			Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle, 
			int pageIndex, params IProductCompoundInput[] inputs)
		{
			return InsertPage(layoutStyle, pageIndex, true, null, inputs);
		}
		
		private IPhotoBookPage InsertPage(
		    Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle, 
		    int pageIndex, bool bNeedToResetPages, PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
            if (NGLULayoutSelector != null && CTSLayoutSelector != null)
            {
                throw new System.Exception("We currently don't support simultaneous usage of the NGLULayoutSelector and CTSLayoutSelector");
            }
            string layout = null;
            // With a CTS selector the page takes the theme's first layout and a layout style is
            // refused; with NGLU the CTS file name stays null.
            if (CTSLayoutSelector != null)
            {
                if (CTSLayoutSelector.CTSTheme.Layouts == null || CTSLayoutSelector.CTSTheme.Layouts.Count == 0 || string.IsNullOrEmpty(CTSLayoutSelector.CTSTheme.Layouts[0].CTSFileName))
                {
                    throw new System.Exception("CTSLayoutSelector is unusable because it either has no layouts, or the first layout does not have a cts filename");
                }
                if (layoutStyle != null)
                {
                    throw new System.Exception("LayoutStyle is not supported for cts based pages");
                }
                layout = CTSLayoutSelector.CTSTheme.Layouts[0].CTSFileName;
            }
            return InsertPage(pageIndex, layout, bNeedToResetPages, 
                layoutStyle,
                pageType, inputs);
        }

		/// <summary>
		/// These private overloads only fill in a null layout style or product identifier override
		/// and end in the full overload below.
		/// </summary>
		private IPhotoBookPage InsertPage(int pageIndex, string ctsFileName, bool bNeedToResetPages, PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
			return InsertPage(pageIndex, ctsFileName, bNeedToResetPages, 
                null,
                pageType, inputs);
        }

		private IPhotoBookPage InsertPage(int pageIndex, string ctsFileName, bool bNeedToResetPages,
            Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle, 
            PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
			return InsertPage(
                layoutStyle,
                null, pageIndex, ctsFileName, bNeedToResetPages, pageType, inputs);
		}

		private IPhotoBookPage InsertPage(string productIdentifierOverride, int pageIndex, string ctsFileName, bool bNeedToResetPages, PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
			return InsertPage(
				null, 
				productIdentifierOverride, pageIndex, ctsFileName, bNeedToResetPages, pageType, inputs);
		}

		private IPhotoBookPage InsertPage(
			Velneto.RetailPlatform.Styles.ILayoutStyle layoutStyle,
			string productIdentifierOverride, int pageIndex, string ctsFileName, bool bNeedToResetPages, PhotoBookPageType? pageType, params IProductCompoundInput[] inputs)
		{
			// The index is validated before the inputs are checked.
			ValidateInsertPageIndex(pageIndex);
			
			if (inputs == null)
				inputs = new IProductCompoundInput[0];

			// A null inputs array counts as no inputs; more inputs than one page may hold are
			// refused.
			if (inputs.Count() > MaxNumInputsPerPage)
				throw new InvalidOperationException("Number of inputs to be added to the page would cause the page to exceed the max # inputs allowed");

			// The same checks as AddInputs, except that an input still waiting in UnusedInputs may
			// be placed on the new page.
			foreach (IProductCompoundInput input in inputs)
			{
				if (input is ICalendarMonth)
					throw new ArgumentException("PhotoBook does not currently support inserting pages with calendar grids as inputs", "inputs");
				
				if (UsedInputs.Contains(input))
					throw new ArgumentException("inputs cannot contain an input that has already been placed on a page", "inputs");

				try
				{
					inputs.Single(x => object.ReferenceEquals(x, input));
				}
				catch (Exception)
				{
					throw new ArgumentException("inputs cannot contain duplicates", "inputs");
				}

				input.SetCaptionTextBoxVisibleByDefault(SuggestCaptionsBeVisible);
			}

			CreatePage(
				layoutStyle,
				productIdentifierOverride, pageIndex, ctsFileName, pageType, inputs);

			// With bNeedToResetPages, an untyped or Standard page may change the filler page, then
			// pages from pageIndex are renumbered and later pages told their spread side may have
			// moved.
			if (bNeedToResetPages)
			{
				// When resetting data for changed pages, we don't reset back pages, since they just hold finishing instructions
				// "bNeedToResetPages = false" is only called by IPhotoBookPageFactory in the special case for setup dynamically NGLU special back pages
				if (!pageType.HasValue || (pageType.HasValue && pageType == PhotoBookPageType.Standard))
					AdjustDuplexPhotobookWithFillerPage();

				ResetPageIndicesAndProductInfosAndBundleness(pageIndex);

                // We need to perform any needed page spread update logic, from this point
                OnPageSpreadSidesMayHaveChanged(pageIndex + 1, 1);
            }
            
			return GetPageInternal(pageIndex);
		}

        /// <summary>
        /// Only duplex books with an odd number of pages added or removed shift later pages between
        /// left and right. Example: inserting one page at 4 notifies pages 5 onward; inserting two
        /// pages notifies none.
        /// </summary>
        private void OnPageSpreadSidesMayHaveChanged(int startingPageIndex, int numberOfPagesAddedOrRemoved)
        {
		    if (!IsDuplex)
            {
                return;
            }

            // An even change leaves every later page on the same side of its spread.
            if ((numberOfPagesAddedOrRemoved % 2) == 0)
            {
                return;
            }

            if (startingPageIndex >= Parts.Count())
            {
                return;
            }

            for (int pageIndex = startingPageIndex; pageIndex < Parts.Count(); pageIndex++)
            {
                GetPageInternal(pageIndex).OnSpreadSideChanged();
            }
        }

		/// <summary>
		/// Validates the index and inserts an image page; there are no inputs, no filler adjustment
		/// and renumbering only on request.
		/// </summary>
		private IPhotoBookPage InsertPreRenderedPage(string productIdentifierOverride, int pageIndex, string imageFileName, bool bNeedToResetPages, PhotoBookPageType pageType)
		{
			ValidateInsertPageIndex(pageIndex);

			CreatePreRenderedPage(productIdentifierOverride, pageIndex, imageFileName, pageType);

			if (bNeedToResetPages)
				ResetPageIndicesAndProductInfosAndBundleness(pageIndex);

			return GetPageInternal(pageIndex);

		}

		public IPhotoBookPage InsertPages(int pageIndex, params IProductCompoundInput[] inputs)
		{
			return this.InsertPages(null, pageIndex, inputs);
		}

		/// <summary>
		/// Splits the inputs over one or more new pages starting at pageIndex; with no inputs a
		/// single blank page is inserted.
		/// </summary>
		public IPhotoBookPage InsertPages(Velneto.RetailPlatform.Styles.ILayoutStyle layoutStye, int pageIndex, params IProductCompoundInput[] inputs)
		{
			ValidateInsertPageIndex(pageIndex);

			// There is nothing to distributed, create a blank page
			if (inputs == null || inputs.Length == 0)
				return InsertPage(
                layoutStye,
                pageIndex, true, null);

			foreach (IProductCompoundInput input in inputs)
			{
				if (input is ICalendarMonth)
					throw new ArgumentException("PhotoBook does not currently support inserting pages with calendar grids as inputs", "inputs");
			}

            if (NGLULayoutSelector != null && CTSLayoutSelector != null)
            {
                throw new System.Exception("We currently don't support simultaneous usage of the NGLULayoutSelector and CTSLayoutSelector");
            }

            List<List<IProductCompoundInput>> distributedInputs;
            if (NGLULayoutSelector != null)
            {
                int maxNumInputsPerPageBasedUponUserLayout = MaxNumInputsPerPage;
                int idealNumInputsPerPageBasedUponUserLayout = IdealNumInputsPerPage;
                int suggestedMinNumPages = SuggestedMinNumPages;
                int suggestedMaxNumPages = SuggestedMaxNumPages;
                // When the book already has Standard pages, the rounded-up average hole count of
                // those with holes caps the inputs per new page and one page is suggested.
                // Example: pages with 2, 3 and 4 holes average 3, so the new inputs are grouped at
                // most 3 per page.
                int currentRegularPageCount = Parts.Where(pg => (pg is IPhotoBookPageInternal) && (pg as IPhotoBookPageInternal).PageType == PhotoBookPageType.Standard).Count();
                if (currentRegularPageCount > 0)
                {
                    // Put all the new inputs amongst the new pages that have already been added by the user
                    int avgHolesPerCurrentRegularPage = (int)Math.Ceiling(Parts.Where(part =>
                    {
                        IPhotoBookPageInternal pageInternal = part as IPhotoBookPageInternal;

                        // Also filter out pages that are setup for freeform and don't have any holes, e.g. because a user deleted all their inputs
                        return pageInternal.PageType == PhotoBookPageType.Standard && pageInternal.Holes.Count > 0;

                    }).Average(pg => pg.Holes.Count));

                    //	Assure the inputs can fit 1-to-1 in the existing pages (if we can fit into only 1-each on existing pages)
                    maxNumInputsPerPageBasedUponUserLayout = avgHolesPerCurrentRegularPage;
                    idealNumInputsPerPageBasedUponUserLayout = avgHolesPerCurrentRegularPage;
                    suggestedMinNumPages = 1;
                    suggestedMaxNumPages = 1;
                }
                else
                {
                    // With no Standard pages, every page is special, and their number is taken off
                    // both ends of the suggested range. Example: suggested 10 to 20 with 4 special
                    // pages gives 6 to 16.
                    int numPageOptions = Parts.Count - currentRegularPageCount;

                    suggestedMinNumPages = SuggestedMinNumPages - numPageOptions;
                    suggestedMaxNumPages = SuggestedMaxNumPages - numPageOptions;
                }

                // The distributor decides how many page groups it actually returns within these
                // limits.
                distributedInputs = Distributor.DoWork(maxNumInputsPerPageBasedUponUserLayout, idealNumInputsPerPageBasedUponUserLayout, suggestedMinNumPages, suggestedMaxNumPages, inputs.ToList());
            }
            else if (CTSLayoutSelector != null)
            {
                if (CTSLayoutSelector.CTSTheme.Layouts == null || CTSLayoutSelector.CTSTheme.Layouts.Count == 0 || string.IsNullOrEmpty(CTSLayoutSelector.CTSTheme.Layouts[0].CTSFileName))
                {
                    throw new System.Exception("CTSLayoutSelector is unusable because it either has no layouts, or the first layout does not have a cts filename");
                }

                // MaxNumInputsPerPage comes from the CTS landscape layout but is also applicable to the portrait layout.  Ok to use.
                //IdealNumInputsPerPage comes from the CTS landscape layout but is also applicable to the portrait layout.  Ok to use.
                // Just insert single new pages for each input, since the current API that this function is a member of is input by input.
                distributedInputs = new List<List<IProductCompoundInput>>();
                foreach (var input in inputs)
                {
                    distributedInputs.Add(new List<IProductCompoundInput>() { input });
                }

            }
            else
            {
                throw new System.Exception("Can't insert pages into the book because I don't have a layout selector");
            }

			int page = pageIndex;

			// Each group is inserted without a reset; the filler adjustment, renumbering from
			// pageIndex and spread update then run once for all of them.
			for (int i = 0; i < distributedInputs.Count; i++)
			{
				InsertPage(
                layoutStye,
                    page, false, null, distributedInputs[i].ToArray());
				page++;
			}

			AdjustDuplexPhotobookWithFillerPage();

			ResetPageIndicesAndProductInfosAndBundleness(pageIndex);

            // We need to perform any needed page spread update logic, from this point
            OnPageSpreadSidesMayHaveChanged(pageIndex + 1, distributedInputs.Count);

            return GetPageInternal(pageIndex);
		}

		public IPhotoBookPage ReplaceWithAutoPage(int pageIndex)
		{
			return (IPhotoBookPage)base.ReplacePageWithAutoPage(pageIndex);
		}

		public IPhotoBookPage ReplaceWithFreeFormPage(int pageIndex, bool bRemovedInputsAreRemovedFmBook, params HoleDescriptor[] inputDescriptors)
		{
			return (IPhotoBookPage)base.ReplacePageWithFreeFormPage(pageIndex, bRemovedInputsAreRemovedFmBook, inputDescriptors);
		}
		/// <summary>
		/// A locked page is left in place and false returned. Otherwise its inputs return to
		/// UnusedInputs before the page is removed, then the filler page is adjusted, pages from
		/// pageIndex renumbered and spread sides updated.
		/// </summary>
		public bool RemovePage(int pageIndex)
		{
			if (pageIndex < 0 || pageIndex >= Parts.Count)
				throw new IndexOutOfRangeException(String.Format("pageIndex of {0} is invalid, fyi number of pages is {1}", pageIndex, Parts.Count));

            IPhotoBookPageInternal page = GetPageInternal(pageIndex);
            if (page.PageIsLocked)
                return false;

            Dirty = true;

			foreach (var hole in page.Holes)
            {
                MoveInputs(UsedInputs, UnusedInputs, hole.Input);
            }

			RemovePartFromProduct(pageIndex, page);
			DiscardPage(pageIndex);
			
			AdjustDuplexPhotobookWithFillerPage();

			ResetPageIndicesAndProductInfosAndBundleness(pageIndex);

            // We need to perform any needed page spread update logic, from this point
            OnPageSpreadSidesMayHaveChanged(pageIndex, 1);

  		    return true;
		}


		/// <summary>
		/// Moves one unlocked Standard page to another unlocked Standard page's position; both
		/// indices must name existing pages.
		/// </summary>
		public bool MovePage(int pageIndexFrom, int pageIndexTo)
		{
			if (pageIndexFrom < 0 || pageIndexFrom >= Parts.Count)
				throw new IndexOutOfRangeException(String.Format("pageIndexFrom of {0} is invalid, fyi number of pages is {1}", pageIndexFrom, Parts.Count));
			if (pageIndexTo < 0 || pageIndexTo >= Parts.Count)
				throw new IndexOutOfRangeException(String.Format("pageIndexTo of {0} is invalid, fyi number of pages is {1}", pageIndexTo, Parts.Count));

			if (GetPageInternal(pageIndexFrom).PageIsLocked)
				throw new InvalidOperationException(String.Format("pageIndex of {0} can not be moved since the page is locked, fyi number of pages is {1}", pageIndexFrom, Parts.Count));
			if (GetPageInternal(pageIndexTo).PageIsLocked)
				throw new InvalidOperationException(String.Format("pageIndex of {0} can not be moved since the page is locked, fyi number of pages is {1}", pageIndexTo, Parts.Count));
			if (GetPageInternal(pageIndexFrom).PageType != PhotoBookPageType.Standard)
				throw new InvalidOperationException(String.Format("pageIndex of {0} can not be moved since the page is NOT a standard page, fyi number of pages is {1}", pageIndexFrom, Parts.Count));
			if (GetPageInternal(pageIndexTo).PageType != PhotoBookPageType.Standard)
				throw new InvalidOperationException(String.Format("pageIndex of {0} can not be moved since the page is NOT a standard page, fyi number of pages is {1}", pageIndexTo, Parts.Count));
			
			Dirty = true;

			IPhotoBookPageInternal page = GetPageInternal(pageIndexFrom);
			page.MoveTo(pageIndexTo);
			// For a non-auto page with an NGLU selector, the selector's page list is padded at the
			// end with placeholder pages until it covers both indices, then the move is mirrored
			// there. Example: a selector holding 3 pages and a move from 1 to 5 adds placeholders
			// at 3, 4 and 5 before moving 1 to 5. When neither index is within the selector's
			// pages, it is left as is.
			if (NGLULayoutSelector != null && page.LayoutType != PhotoBookPageLayoutType.Auto)
			{
			    	if(pageIndexFrom < NGLULayoutSelector.GetNumberOfPages())
			    	{
                        while(NGLULayoutSelector.GetNumberOfPages()-1 < pageIndexTo)
                        {
                            NGLULayoutSelector.InsertDummyPlaceHolderPage(NGLULayoutSelector.GetNumberOfPages());
                        }
			    	}
			    	if (pageIndexTo < NGLULayoutSelector.GetNumberOfPages())
			    	{
                        while (NGLULayoutSelector.GetNumberOfPages() - 1 < pageIndexFrom)
                        {
                            NGLULayoutSelector.InsertDummyPlaceHolderPage(NGLULayoutSelector.GetNumberOfPages());
                        }

                    }

			    	if (pageIndexFrom < NGLULayoutSelector.GetNumberOfPages() && pageIndexTo < NGLULayoutSelector.GetNumberOfPages())
			    	{
                        NGLULayoutSelector.MovePage(pageIndexFrom, pageIndexTo);
                    }
            }
            // Removing and then inserting at the target leaves the page exactly at pageIndexTo.
            Parts.RemoveAt(pageIndexFrom);
			Parts.Insert(pageIndexTo, page);

			// Every page between the two indices shifts by one, so renumbering starts at the
			// smaller index.
			int minIndex = Math.Min(pageIndexFrom, pageIndexTo);
			ResetPageIndicesAndProductInfosAndBundleness(minIndex);

			return true;
		}

		public IPhotoBookPage RemoveInputFromBook(IProductCompoundInput input, int? pageIndex = null)
		{
			return this.RemoveInputFromBook(input, false, pageIndex);
		}
		public IPhotoBookPage RemoveInputFromBook(IProductCompoundInput input, bool bKeepBlankPageWhenRemoveLastInput, int? pageIndex = null)
		{
			return this.RemoveInput(false, input, bKeepBlankPageWhenRemoveLastInput, pageIndex);
		}

		/// <summary>
		/// bKeepInput true takes the input off its page and keeps it in UnusedInputs; false drops
		/// it from the book. An input still waiting is dropped or left in place and null returned;
		/// an unknown input throws.
		/// </summary>
		public IPhotoBookPage RemoveInput(bool bKeepInput, IProductCompoundInput input, bool bKeepBlankPageWhenRemoveLastInput, int? pageIndex = null)
		{
			if (input == null)
				throw new ArgumentNullException("input");

			// Waiting inputs are not on a page, so no page changes.
			if (UnusedInputs.Contains(input))
			{
				if (!bKeepInput)
				{
					Dirty = true;
					UnusedInputs.Remove(input);
				}
				return null;
			}
			if (UsedInputs.Contains(input))
			{
				// Without a page index the page is looked up, which throws if the input lists and
				// pages disagree.
				if (pageIndex == null)
					pageIndex = GetPageIndex(input);

				GetPageInternal(pageIndex.Value).RemoveInput(input);

				Dirty = true;

				if (bKeepInput)
				{
					MoveInputs(UsedInputs, UnusedInputs, input);
				}
				else
				{
					UsedInputs.Remove(input);
				}

				// Unless the caller keeps the page or it is locked, an emptied page is discarded.
				if (!bKeepBlankPageWhenRemoveLastInput && !GetPageInternal(pageIndex.Value).PageIsLocked)
				{
					bool removeThisPage = false;

					if (NGLULayoutSelector != null && CTSLayoutSelector != null)
					{
						throw new System.Exception("We currently don't support simultaneous usage of the NGLULayoutSelector and CTSLayoutSelector");
					}
					// With CTS, only an auto-layout page with no filled hole is removed; otherwise
					// a page is removed only when it has no holes at all.
					if (CTSLayoutSelector != null)
					{
						if (GetPageInternal(pageIndex.Value).LayoutType == PhotoBookPageLayoutType.Auto)
						{
    						removeThisPage = (GetPageInternal(pageIndex.Value).Holes.Where(x => x.Input != null).Count() == 0);
						}
					}
					else if (GetPageInternal(pageIndex.Value).Holes.Count == 0)
					{
						removeThisPage = true;
					}

					if (removeThisPage)
					{
						DiscardPage(pageIndex.Value);

						// Only renumbering from the removed page's index follows here.
						ResetPageIndicesAndProductInfosAndBundleness(pageIndex.Value);

						return null; // don't return a reference to a deleted blank page
					}
				}

				return GetPageInternal(pageIndex.Value); // just return a reference to whatever page actually had the input removed
			}

			throw new ArgumentException("input is unknown", "input");
		}

		public IPhotoBookPage RemoveInputFromPage(IProductCompoundInput input, int? pageIndex = null)
		{
			return this.RemoveInputFromPage(input, false, pageIndex);
		}

		public IPhotoBookPage RemoveInputFromPage(IProductCompoundInput input, bool bKeepBlankPageWhenRemoveLastInput, int? pageIndex = null)
		{
			return this.RemoveInput(true, input, bKeepBlankPageWhenRemoveLastInput, pageIndex);
		}

        public override bool SuggestCaptionsBeVisible
        {
            get
            {
                // Read once from the SuggestCaptionsBeVisible product property, true when missing;
                // bool.Parse throws on text other than true or false. The setter overrides the
                // property and marks the book dirty.
                if (!mSuggestCaptionsBeVisible.HasValue)
                {
                    object _eachSuggestCaptionsBeVisible = GetProductProperty("SuggestCaptionsBeVisible", false);
                    mSuggestCaptionsBeVisible = (_eachSuggestCaptionsBeVisible == null) ? true : bool.Parse(_eachSuggestCaptionsBeVisible as string); // default is true
                }

                return mSuggestCaptionsBeVisible.Value;
            }


            set
            {
                Dirty = true;
                mSuggestCaptionsBeVisible = value;
            }
        }

        private bool? mSuggestCaptionsBeVisible;

        public int IconicPageIndex
        {
            get
            {
                // Read once from the IconicPageIndex product property, 0 when missing; int.Parse
                // throws on non-numeric text.
                if (!mIconicPageIndex.HasValue)
                {
                    object iconicPageIndex = GetProductProperty("IconicPageIndex", false);
                    mIconicPageIndex = (iconicPageIndex == null) ? 0 : int.Parse(iconicPageIndex as string); // default is 0
                }

                return mIconicPageIndex.Value;
            }
        }

        private int? mIconicPageIndex;

        #region Serializable Read-Only Properties


        // Should only be used for serialization
        public List<string> PageStorageKeys { get { return PartStorageKeys; } }

		/// <summary>
		/// Null when the book has no page of the given type.
		/// </summary>
		public IPhotoBookPage GetSpecialPage(PhotoBookPageType pageType)
		{
			IPhotoBookPage rtnPage = null;
			int? index = IndexOfSpecialPage(pageType);
			if (index != null)
				rtnPage = GetPage(index.Value);
			return rtnPage;
		}
		#endregion
	
		#region Book Cover
        private string mBookCoverIdentifier;

        public string BookCoverIdentifier
		{
			get
			{
				return mBookCoverIdentifier;
			}
			// The cover must exist in BookCover and be listed for this product in
			// ProductBookCoverXRef, otherwise it throws and nothing changes. Only then is it
			// stored and are the special pages retargeted. LoadFromROXObject writes the field
			// directly, skipping these checks and AlterSpecialPages.
			set
			{
				string bookCoverIdentifierToSet = value;
                
				IRowCollectionBase BookCoverCollection = Factory.GetBO("BookCoverCollection") as IRowCollectionBase;
				IRow[] BookCoverRows = BookCoverCollection.GetRows(true, string.Format("[Identifier] = '{0}'", EscapeFilterValue(bookCoverIdentifierToSet)));
				if (BookCoverRows == null || BookCoverRows.Count() < 1)
				{
					throw new ArgumentException(string.Format("Identifier ({0}) does not exist in the BookCover table'",
					   bookCoverIdentifierToSet), "BookCoverIdentifier");
				}

				IRowCollectionBase ProductBookCoverXRefCollection = Factory.GetBO("ProductBookCoverXRefCollection") as IRowCollectionBase;
				IRow[] bookCoverRows = ProductBookCoverXRefCollection.GetRows(true, string.Format("[BookCoverIdentifier] = '{0}' AND ProductIdentifier = '{1}'", EscapeFilterValue(bookCoverIdentifierToSet), EscapeFilterValue(ProductIdentifier)));
				if (bookCoverRows.Count() < 1)
				{
					throw new ArgumentOutOfRangeException(string.Format("Identifier ({0}) is not a valid Book Cover for {1}", bookCoverIdentifierToSet, ProductIdentifier), "BookCoverIdentifier");
				}
					
				Dirty = true;
				mBookCoverIdentifier = value;
				AlterSpecialPages(mBookCoverIdentifier);
			}
		}

		/// <summary>
		/// Runs only with a cover identifier, product info and a matching BookCover row; any
		/// missing piece ends it without error. Records the cover as creative content, then copies
		/// each FinishingInstruction attribute whose name and value are strings onto the product
		/// info.
		/// </summary>
		protected override void SpecializedPreProductInfoAddObjectToOrder()
		{
			if (BookCoverIdentifier.IsNullOrEmpty())
				return;

			if (ProductInfo == null)
				return;

			IRowCollectionBase bookCoverCollection = Factory.GetBO("BookCoverCollection") as IRowCollectionBase;
			IRow[] bookCoverRows = bookCoverCollection.GetRows(true, string.Format("[Identifier] = '{0}'", EscapeFilterValue(BookCoverIdentifier)));
			if (bookCoverRows == null || bookCoverRows.Count() < 1)
				return;

			CreativeContent creativeContent = new CreativeContent();
			creativeContent.CreativeIdentifier = BookCoverIdentifier;
			creativeContent.Description = "BookCoverIdentifier";
			creativeContent.CreativeContentType = CreativeContentType.BookCover.ToString();
			ProductInfo.CreativeContentItems.AddCreativeContent(creativeContent);

			IRowCollectionBase bookCoverAttributesCollection = Factory.GetBO("BookCoverAttributesCollection") as IRowCollectionBase;
			if (bookCoverAttributesCollection == null)
				return;

			// Only attributes of type FinishingInstruction for this cover are read.
			IRow[] attributeRows = bookCoverAttributesCollection.GetRows(true, string.Format("([BookCoverIdentifier] = '{0}') AND ([Type] = '{1}')", EscapeFilterValue(BookCoverIdentifier), BookCoverAttributeType.FinishingInstruction.ToString()));
			if (attributeRows == null || attributeRows.Length == 0)
				return;

			foreach (IRow attributeRow in attributeRows)
			{
				if (attributeRow["Name"] is string && attributeRow["Value"] is string)
				{
					// Name and value are both translated into the fulfillment Language before
					// being set.
					string name = MyMediaSupport.GetTextString((string)attributeRow["Name"], Language);
					string attributeValue = MyMediaSupport.GetTextString((string)attributeRow["Value"], Language);
					ProductInfo.SetFinishingInstruction(name, attributeValue);
				}
			}
		}
        #endregion

		private string mLanguage;

		/// <summary>
		/// Resolved through two settings: the first names the key path (default
		/// Localization\Language), the second the value name (default Primary Language). The value
		/// found there, default English - US, is cached; an empty result is looked up again on the
		/// next read.
		/// </summary>
		private string Language
		{
			get
			{
				if (mLanguage.IsNullOrEmpty())
				{
					string registryPath = Cfg.GetString("FulfillmentLanguageKey\\Language", "KeyPath", "Localization\\Language");
					string valueName = Cfg.GetString("FulfillmentLanguageKey\\Language", "ValueName", "Primary Language");
					mLanguage = Cfg.GetString(registryPath, valueName, "English - US");
				}
				return mLanguage;
			}
		}

		private IMediaSupport mMediaSupport;

		private IMediaSupport MyMediaSupport
		{
			get
			{
				if (mMediaSupport == null)
				{
					mMediaSupport = MediaSupport.Instance;
				}
				return mMediaSupport;
			}
		}



        /// <summary>
        /// Wraps the book's ROX object in a new OrderedItem. A null checker, a cancellation, any
        /// error code or an exception gives null with err set; only NoError returns the item.
        /// </summary>
        public ROX.OrderedItem ConvertToROXOrderedItem(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            try
            {
                if (check == null)
                {
                    Log.LogErr("PhotoBook.ConvertToROXOrderedItem received null ICheckConversionCancellation checker");
                    err = ConversionErrorType.ExceptionOccured;
                    return null;
                }

                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }
                
                ROX.OrderedItem item = new ROX.OrderedItem();

                item.PhotoBook = (ROX.PhotoBook)ConvertToROXObject(order, relatedObj, sessionData, check, out err);

                if (err == ConversionErrorType.Cancelled)
                {
                    Log.LogWarn("PhotoBook.ConvertToROXOrderedItem is returning null, because the operation was canceled during our call to ConvertToROXObject");
                    return null;
                }

                if (err != ConversionErrorType.NoError)
                {
                    Log.LogWarn("PhotoBook.ConvertToROXOrderedItem is returning null, because our call to ConvertToROXObject returned error code {0}", err);
                    return null;
                }

                return item;
            }
            catch (System.Exception e)
            {
                Log.LogErr("Unexpected exception in PhotoBook.ConvertToROXOrderedItem: {0}", e.ToString());
                err = ConversionErrorType.ExceptionOccured;
            }

            return null;
        }

        /// <summary>
        /// Returns DoConvertToROXObject's result and error code unchanged.
        /// </summary>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            object temp = this.DoConvertToROXObject(order, relatedObj, sessionData, check, out err);

            if (err != ConversionErrorType.NoError)
            {
                return temp;
            }
            else
            {
                return temp;
            }
        }

        /// <summary>
        /// Builds the ROX PhotoBook with pages, cover identifier and theme, registers it in the
        /// session and caches its label. Every failure returns null with err set.
        /// </summary>
        internal object DoConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            if (sessionData == null)
            {
                Log.LogErr("PhotoBook.ConvertToROXObject received null ROX.SessionData");
                err = ConversionErrorType.ExceptionOccured;
                return null;
            }
            if (check == null)
            {
                Log.LogErr("PhotoBook.ConvertToROXObject received null ICheckConversionCancellation checker");
                err = ConversionErrorType.ExceptionOccured;
                return null;
            }
            if (check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                return null;
            }

            // If we already exist as a root object, just return with a reference to us
            if (this.ROXLabel != null)
            {
                ROX.PhotoBook bookRef = new ROX.PhotoBook();
                bookRef.Reference = this.ROXLabel;
                return bookRef;
            }
            
            try
            {
                ROX.PhotoBook newBook = new ROX.PhotoBook();

                List<ROX.SpecialtyPage> rox;
                // The base class converts the pages into rox and fills the shared fields of
                // newBook; a null result with NoError is still treated as a failure.
                object temp = base.ConvertToROXObject(newBook, order, relatedObj, sessionData, check, out err, out rox);

                if (err != ConversionErrorType.NoError)
                {
                    return null;
                }

                if (temp == null)
                {
                    Log.LogErr("PhotoBook.ConvertToROXObject - base.ConvertToROXObject had NoError but returned a null ROX object");
                    err = ConversionErrorType.ExceptionOccured;
                    return null;
                }

                newBook.BookCoverIdentifier = mBookCoverIdentifier;

                #region Handle the theme
                // A theme must convert to a ROX.ContentTheme; anything else fails the whole
                // conversion.
                if (this.Theme != null)
                {
                    IConvertToROXObject converter = this.Theme as IConvertToROXObject;
                    if (converter == null)
                    {
                        Log.LogErr("PhotoBook.ConvertToROXObject had a theme which did not support IConvertToROXObject");
                        err = ConversionErrorType.ExceptionOccured;
                        return null;
                    }
                    else
                    {
                        object themetemp = converter.ConvertToROXObject(order, relatedObj, sessionData, check, out err);

                        if (err != ConversionErrorType.NoError)
                        {
                            return null;
                        }

                        if (themetemp == null)
                        {
                            Log.LogErr("PhotoBook.ConvertToROXObject had a theme for which ConvertToROXObject had NoError but returned a null ROX object");
                            err = ConversionErrorType.ExceptionOccured;
                            return null;
                        }

                        ROX.ContentTheme themeroxobj = themetemp as ROX.ContentTheme;
                        if (themeroxobj == null)
                        {
                            Log.LogErr("PhotoBook.ConvertToROXObject had a Theme which did not convert to a ROX.ContentTheme");
                            err = ConversionErrorType.ExceptionOccured;
                            return null;
                        }

                        newBook.Theme = themeroxobj;
                    }
                }
                #endregion Handle Theme

                // The page array is sized to the page count and replaced by the converted pages
                // when there are any, so a book without pages gets an empty array rather than
                // null.
                newBook.PhotoBookPage = new ROX.SpecialtyPage[rox.Count];

                if (rox.Count > 0)
                {
                    newBook.PhotoBookPage = rox.ToArray();
                }

                #region Handle SessionData maintenance
                // The label is generated, cached on the book and the book added to both the
                // PhotoBooks list and the session; the cached label is what makes later
                // conversions return a reference.
                newBook.Label = sessionData.PhotoBooks.GenerateLabel();
                
                this.ROXLabel = newBook.Label;
                
                sessionData.PhotoBooks.Add(newBook);
                
                sessionData.Session.Add(newBook);
                
                #endregion

                return newBook;
            }
            catch (System.Exception e)
            {
                Log.LogErr("Unexpected exception in PhotoBook.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.ExceptionOccured;
            }

            return null;
        }


        /// <summary>
        /// Clears the label on the book, its CTS theme, its theme, each unused input that supports
        /// it and every page, so the next conversion writes full objects again.
        /// </summary>
        public void DumpROXLabels()
        {
            this.ROXLabel = null;

            IConvertToROXObject tempconverter;

            if (this.CTSLayoutSelector != null && this.CTSLayoutSelector.CTSTheme != null)
            {
                tempconverter = this.CTSLayoutSelector.CTSTheme as IConvertToROXObject;
                tempconverter.DumpROXLabels();
            }

            if (this.Theme != null)
            {
                tempconverter = this.Theme as IConvertToROXObject;
                tempconverter.DumpROXLabels();
            }
            
            // Do this when we're potentially dealing with duplicate references to IProductInputImages
            IConvertToROXProductInputImage img;
            foreach (IProductCompoundInput tempinput in this.UnusedInputs)
            {
                img = tempinput as IConvertToROXProductInputImage;
                if (img != null)
                {
                    img.DumpROXLabels();
                }
            }

            foreach (IConvertToROXObject page in this.Parts)
            {
                page.DumpROXLabels();
            }
        }

        /// <summary>
        /// Order matters: labels are cleared, a CTS theme turns off NGLU and becomes the selector
        /// before InitializePhotoBook checks the bundle and sizes pages, no special pages are
        /// created because the ROX pages supply them, then theme, cover identifier and pages are
        /// loaded, followed by the filler adjustment and a full renumbering.
        /// </summary>
        public void LoadFromROXObject(ROX.PhotoBook obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            this.DumpROXLabels();

            if (obj.CTSTheme != null)
            {
                this.mbUseNGLULayoutSelector = false;
                CTSTheme theme = null;
                // A theme already attached to the ROX object as its RetailObject is reused;
                // otherwise a new one is loaded from the ROX data.
                if (obj.CTSTheme.RetailObject != null)
                {
                    theme = obj.CTSTheme.RetailObject as CTSTheme;
                }
                else
                {
                    theme = new CTSTheme();
                    theme.LoadFromROXObject(obj.CTSTheme, order, sessionData, tracker);
                }
                this.CTSLayoutSelector = new CTSLayoutSelector(theme);
            }
			
            this.InitializePhotoBook(obj.BundleIdentifier, obj.ProductDestinationTag, false, null);

            if (obj.Theme != null)
            {
                Theme theme = null;
                if (obj.Theme.RetailObject != null)
                {
                    theme = obj.Theme.RetailObject as Theme;
                }
                else
                {
                    theme = new Theme();
                    theme.LoadFromROXObject(obj.Theme, order, sessionData, tracker);
                }

                this.Theme = theme;
            }

            // Assigned to the field, so the cover is not checked again and the loaded pages are
            // not altered.
            this.mBookCoverIdentifier = obj.BookCoverIdentifier;

            ROX.ISpecialtyPagedProductRoxObj pagedProduct = obj;
            if (pagedProduct == null)
            {
                return;
            }

            base.LoadFromROXObject(pagedProduct, order, sessionData, tracker, obj.PhotoBookPage);

            // Runs with no reset of its own; the renumbering from 0 below covers any filler page.
            AdjustDuplexPhotobookWithFillerPage();

            // Reset page index and productinfos
            if (Parts.Count > 0)
				ResetPageIndicesAndProductInfosAndBundleness(0);

            if (tracker != null)
            {
                tracker.ObjectLoaded();
            }
        }

		#endregion

		#endregion

		#region SpecialtyPagedProduct extensions

		/// <summary>
		/// The book is presented as a single item before its ROX data is added.
		/// </summary>
		protected override StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment,
			ICustomerProjectContext context)
		{
			segment.PRESENTATIONTYPE = StoryDocComLib.PRESENTATIONTYPE.SINGLE;

			return AddROXToProject(context);
		}

		// a photo book is an ordered item of its own, never an input of another product
		protected override IBusinessObj SpecializedAddProductInputToOrder(IBusinessObj order, IBusinessObj product,
			ICheckConversionCancellation check, out ConversionErrorType err)
		{
			throw new NotSupportedException("PhotoBook.AddProductInputToOrder: a photo book is not an input of another product");
		}

		// the photo book keeps no business objects itself: its pages' inputs do
		protected override void SpecializedDumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
		{
			// Without forwarding nothing is dumped; with it, each input on any page that supports
			// IConvertProductInput dumps its references and forwards further.
			if (!bForwardCallToUpstreamObjects)
			{
				return;
			}
			foreach (ISpecialtyProductPart part in Parts)
			{
				foreach (IProductInputHole hole in part.Holes)
				{
					IConvertProductInput input = hole.Input as IConvertProductInput;
					if (input != null)
					{
						input.DumpCachedInputBOReferences(true);
					}
				}
			}
		}

        #endregion SpecialtyPagedProduct extensions

		#region ILoadFromZaldanoOrder Members

		/// <summary>
		/// Checks product ID, destination, product usage, optional decryption and product creation
		/// in that order, returning a distinct status for the first failure. Each product page's
		/// edits then become one page image and the book is built as a pre-rendered book. The cover
		/// identifier stays null, so the DefaultBookCoverIdentifier product property decides the
		/// cover.
		/// </summary>
		public ZaldanoOrderLoadStatus LoadFromZaldanoOrder(IRalteVan doc, string orderFile, bool bNeedToDecrypt)
		{
			if (doc == null)
			{
				Log.LogErr("PhotoBook.LoadFromZaldanoOrder : IRalteVan parameter was null");
				return ZaldanoOrderLoadStatus.ExceptionOccured;
			}

			if (doc.ProductID.IsNullOrEmpty())
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : Product ID is {0} string", doc.ProductID == null ? " a null" : "an empty"));
				return ZaldanoOrderLoadStatus.BadProductID;
			}

			if (doc.Destination.IsNullOrEmpty())
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : Destination is {0} string", doc.Destination == null ? " a null" : "an empty"));
				return ZaldanoOrderLoadStatus.BadDestination;
			}

			string productUsage = doc.GetProductUsage(doc.ProductID);
			if (productUsage.IsNullOrEmpty())
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : GetProductUsage(Product ID={0}) returned {1} string", doc.ProductID, productUsage == null ? "a null" : "an empty"));
				return ZaldanoOrderLoadStatus.CantGetProductUsage;
			}
			// The usage must be exactly PhotoBook; the comparison is case-sensitive.
			if (productUsage != "PhotoBook")
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : GetProductUsage(Product ID={0}) did not return \"PhotoBook\", it returned {1}", doc.ProductID, productUsage));
				return ZaldanoOrderLoadStatus.WrongProductUsage;
			}

			GetFileDataResult result = GetFileDataResult.Success;
			if (bNeedToDecrypt)
			{
				if (orderFile.IsNullOrEmpty())
				{
					Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : can't decrypt file because order filename is {0} string", orderFile == null ? "a null" : "an empty"));
					return ZaldanoOrderLoadStatus.NeedToDecryptOrder;
				}

				// The decrypt result is cast to GetFileDataResult; anything other than Success
				// stops the load.
				result = (GetFileDataResult)doc.DecryptZaldanoFile(orderFile);
				if (result != GetFileDataResult.Success)
				{
					Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : DecryptZaldanoFile({0}) failed with error = {1}", orderFile, result.ToString()));
					return ZaldanoOrderLoadStatus.DecryptFailed;
				}
			}

			bool bOk;
			bOk = doc.CreateProductFromOrder();
			if (!bOk || doc.Product == null)
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : Zaldano order(Product ID={0}) did not create a product", doc.ProductID));
				return ZaldanoOrderLoadStatus.BadCreateProduct;
			}

			// Gather up all the page edits for each page of the photobook.
			// Create ProductEditsForImage objs from the mediaobj
			List<IProductCompoundInput> pageImages = new List<IProductCompoundInput>();
			string bookCoverIdentifier = null;
			try
			{
				// Each page's edits are cast to IProductCompoundInput; a failed cast or any other
				// exception returns DirtyVertical.
				foreach (ProductPage page in doc.Product.ProductPages)
				{
					pageImages.Add((IProductCompoundInput)page.GetProductEdits(doc.MediaObj, doc.OnRampEnhanceMode));
				}
			}
			catch (Exception e)
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : Creating ProductEdits for page images failed with Exception=> {0}", e));
				return ZaldanoOrderLoadStatus.DirtyVertical;
			}

			// Initialize the product from these objects
			try
			{
				// Any exception while building, such as fewer images than the accepting cover
				// pages need, is logged and reported as DirtyVertical.
				InitializePreRenderedPhotoBook(doc.ProductID, doc.Destination, pageImages, bookCoverIdentifier);
			}
			catch (Exception e)
			{
				Log.LogErr(string.Format("PhotoBook.LoadFromZaldanoOrder : InitializePreRenderedPhotoBook({0}, {1}, IProductCompoundInput[{2}], {3}) failed with Exception=> {4}",
					doc.ProductID.QuotedStringOrNull(), doc.Destination.QuotedStringOrNull(), pageImages.Count(), bookCoverIdentifier.QuotedStringOrNull(), e));
				return ZaldanoOrderLoadStatus.DirtyVertical;
			}

			// Copied from the order's product quantity only after the pages are built.
			NumberOfCopies = doc.Product.Quantity;


			return ZaldanoOrderLoadStatus.NoError;
		}

		#endregion
	}
}
