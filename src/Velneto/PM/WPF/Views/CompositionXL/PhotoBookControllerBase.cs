/*
 * Turns a loaded photo book product into the two-page spreads a composition screen shows, and
 * manages the product items on its covers. The constructor caches the product ID from State and
 * flags read from it; EnteringForm must then load _pbProdInstance, which the builders, cover
 * getters and cover-item methods dereference. CreatePageSets and RebuildPageSets dispatch on those
 * flags to custom-cover, duplex or simplex builders that walk the book's pages in order, pairing
 * them into left and right slots with cover, filler and placeholder pages; rebuilds reuse images
 * of matching pages before a given index. Render, stop and clear methods then work over PageSets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.EditHelpers;


namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Holds the shared state of a photo book composition screen in the protected fields at the
    /// bottom and builds page sets from it; derived controllers may override the virtual builders
    /// and render methods, but those still rely on _pbProdInstance having been loaded by
    /// EnteringForm before they run.
    /// </summary>
    public class PhotoBookControllerBase : CompositionControllerBase
    {
        #region Private Members and Constants

        /// <summary>
        /// Section name handed to Cfg.GetString together with DEFAULT_LAYOUT_STYLE_ID; in this
        /// class GetDefaultLayoutStyleID is its reader.
        /// </summary>
        protected const string CONFIG_KEY_PB = "PhotoBookPrivateSettings";
        protected const string DEFAULT_LAYOUT_STYLE_ID = "DefaultLayoutStyleID";
        /// <summary>
        /// Prefix for the cover lookups: GetCover, GetInsideCover, GetBackCover and
        /// GetInsideBackCover append a backslash and a sub-key such as CoverKeyNH or
        /// ClearCover_CoverKey to it.
        /// </summary>
        protected const string COVER_PRIVATE_SETTINGS_PB = "PhotoBookCoverPrivateSettings";

        #endregion
        #region Constructors

        /// <summary>
        /// The order of assignments matters: hq is assigned first because GetProductSize and
        /// GetCustomCoverSize call hq.LogErr in their catch blocks, and _currentProductID is
        /// assigned before the helpers that query by it. _pbProdInstance is still null at this
        /// point, so nothing called from the constructor may touch IsCutoutOn,
        /// IsClearCoverPhotoBook or the cover-key getters.
        /// </summary>
        public PhotoBookControllerBase(Navigator navigator)
            : base(navigator)
        {
            hq = new LoggingHelper("PhotoBookControllerBase");
            // State must hold CURRENTPRODUCTID before the controller is created; its string form
            // becomes the key for the product property, size and most cover lookups below.
            _currentProductID = State["CURRENTPRODUCTID"].ToString();
            _productSize = GetProductSize();
            _customCoverSize = GetCustomCoverSize();
            _hasTitlePage = HasTitlePageString();
            // IsProductCustomCover repeats the duplex check, so _isCustomCover can be true only
            // when _isDuplex is too; CreatePageSets and RebuildPageSets rely on this by testing
            // _isCustomCover first.
            _isDuplex = IsProductDuplex();
            _isCustomCover = IsProductCustomCover();
            // Read once here; a margin written to State after construction is not picked up by
            // page sets built later.
            _bindingMargin = GetBindingMargin();
            _isLayflat = IsProductLayflat();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Backing store for the spreads the view binds to. The builders return
        /// List&lt;PhotoBookPageSetViewModel&gt;, so their result has to be wrapped in an
        /// ObservableCollection before it can be assigned here; the render, stop and clear methods
        /// below iterate _pageSets directly.
        /// </summary>
        public ObservableCollection<PhotoBookPageSetViewModel> PageSets
        {
            get
            {
                return _pageSets;
            }
            set
            {
                _pageSets = value;
                RaisePropertyChanged("PageSets");
            }
        }

        /// <summary>
        /// Gets or sets the index of the currently displayed page set in the page set collection
        /// </summary>
        public virtual int CurrentPageSetIndex
        {
            get
            {
                return _currentPageSetIndex;
            }
            // No range check: any value is stored, and an index outside PageSets makes
            // CurrentPageSet return null rather than throw. CurrentPageSet is raised as well
            // because it is computed from this index and has no setter of its own.
            set
            {
                _currentPageSetIndex = value;
                RaisePropertyChanged("CurrentPageSetIndex");
                RaisePropertyChanged("CurrentPageSet");
            }
        }

        /// <summary>
        /// Gets the current page set being displayed in the composition view
        /// </summary>
        public virtual PhotoBookPageSetViewModel CurrentPageSet
        {
            get
            {
                // Guards a missing or empty collection and the initial index of -1 alike, so
                // bindings read null until a valid index is set.
                if (_pageSets != null && _pageSets.Count > 0 && _currentPageSetIndex >= 0 && _currentPageSetIndex < _pageSets.Count)
                {
                    return _pageSets[_currentPageSetIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the size of the photobook product for use in creating the composition pages
        /// </summary>
        public System.Windows.Size ProductSize
        {
            get
            {
                // Computed once in the constructor from the product definition's main hole size; a
                // failed or missing definition leaves it at 0 by 0.
                return _productSize;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before any page-set builder or cover method, because it loads _pbProdInstance.
        /// If no product comes back the field keeps its previous value; if the first product is not
        /// an IPhotoBookProductInstance the as cast stores null.
        /// </summary>
        public override void EnteringForm()
        {            
            InitializeMIKE();

            // Looks up products by the cached product ID and the application-name entry of State;
            // only element 0 of the result is used.
            IProductInstance[] products = _mike.GetProducts(_currentProductID, State["application-name"].ToString());
            if (products.Length > 0)
            {
                _pbProdInstance = products[0] as IPhotoBookProductInstance;
            }
        }

        /// <summary>
        /// Gets the size of the product from the specified product ID
        /// </summary>
        /// <returns></returns>
        protected System.Windows.Size GetProductSize()
        {
            ProductInfo.ProductDefinition productDefinition;

            // A throw from ProductInfo.GetDefinition is caught here and turned into a 0 by 0 size,
            // so construction of the controller continues.
            try
            {
                productDefinition = ProductInfo.GetDefinition(_currentProductID);
            }
            catch (Exception ex)
            {
                hq.LogErr("Exception occurred in GetProductSize() : {0}. " + ex.ToString());
                return new System.Windows.Size(0, 0);
            }

            Size size = new Size();

            // A null definition also yields 0 by 0, because a new Size starts with both dimensions
            // at 0.
            if (productDefinition != null)
            {
                size.Width = productDefinition.MainHoleWidth;
                size.Height = productDefinition.MainHoleHeight;
            }

            return size;
        }

        /// <summary>
        /// Two lookups: the ProductPropertyCollection row whose PropertyName is
        /// CoverPageProductIdentifier gives the identifier of a separate cover product, and that
        /// product's ProductInfoCollection row gives pagewidth and pageheight. Missing rows leave 0
        /// by 0, and any exception is caught and also returns 0 by 0; CreateCustomCoverPageSets
        /// falls back to the product size unless both dimensions are positive.
        /// </summary>
        protected System.Windows.Size GetCustomCoverSize()
        {
            double width = 0;
            double height = 0;
            try
            {
                IBOFactory localBoFactory = new BOFactory();
                IRowCollectionBase coverPageProductIDCollection = (IRowCollectionBase)localBoFactory.GetBO("ProductPropertyCollection");
                // The property name literal is appended when GetRows is called; for a product ID
                // of AB'C the full filter reads ProductIdentifier = 'AB''C' AND PropertyName =
                // 'CoverPageProductIdentifier'.
                string condition = "ProductIdentifier = '" + EscapeFilterValue(_currentProductID) + "' AND " + "PropertyName = " ;
                string productLayoutID = _currentProductID+"CoverPage";
                IRow[] prodRows = coverPageProductIDCollection.GetRows(true, condition.ToString() + "'CoverPageProductIdentifier'");
                if (prodRows.Length > 0)
                {
                    productLayoutID = (string)prodRows[0]["PropertyValue"];
                    IRowCollectionBase productInfoCollection = (IRowCollectionBase)localBoFactory.GetBO("ProductInfoCollection");
                    IRow[] rows = productInfoCollection.GetRows(true, string.Format("productidentifier = '{0}'", EscapeFilterValue(productLayoutID)));
                    if (rows.Length > 0)
                    {
                        // A null column value falls back to 0 through the ?? operator, so a cover
                        // product with no stored page size yields 0 by 0.
                        width = ((double?)rows[0]["pagewidth"]) ?? 0;
                        height = ((double?)rows[0]["pageheight"]) ?? 0; 
                    }

                    // The inner collection is disposed before the outer one, each guarded by its
                    // Disposed flag so Dispose is not called a second time.
                    if(!productInfoCollection.Disposed)
                    {
                        productInfoCollection.Dispose();
                    }
                }
                if(!coverPageProductIDCollection.Disposed)
                {
                    coverPageProductIDCollection.Dispose();
                }
            }
            catch (Exception ex)
            {
                hq.LogErr("Exception occurred in GetCustomCoverSize() : {0}. " + ex.ToString());
                return new System.Windows.Size(0, 0);
            }
            return new Size
            {
                Width = width,
                Height = height
            };
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted filter literal, for
        /// example a'b becomes a''b; a null value is returned as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the displayed page type for the given Photobook page
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        protected PhotoBookDisplayPageType GetPageType(IPhotoBookPage page)
        {
            // A null page maps to Blank; Standard and any page type not tested below map to
            // Standard.
            PhotoBookDisplayPageType retVal = PhotoBookDisplayPageType.Blank;

            if (page != null)
            {
                // is it a cover page?
                if (page.PageType == PhotoBookPageType.BackCover)
                {
                    retVal = PhotoBookDisplayPageType.BackCover;
                }
                else if (page.PageType == PhotoBookPageType.Cover)
                {
                    retVal = PhotoBookDisplayPageType.Cover;
                }
                else if (page.PageType == PhotoBookPageType.DuplexFiller)
                {
                    retVal = PhotoBookDisplayPageType.DuplexFiller;
                }
                else if (page.PageType == PhotoBookPageType.InsideBackCover)
                {
                    retVal = PhotoBookDisplayPageType.InsideBackCover;
                }
                else if (page.PageType == PhotoBookPageType.InsideCover)
                {
                    retVal = PhotoBookDisplayPageType.InsideCover;
                }
                // is it a title page?
                else if (page.PageType == PhotoBookPageType.Title)
                {
                    retVal = PhotoBookDisplayPageType.Title;
                }
                else
                {
                    retVal = PhotoBookDisplayPageType.Standard;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Removes a product from the order, and deletes all of the product items from mike
        /// </summary>    
        protected virtual void RemovePhotoBookProduct()
        {
            // remove the product from the state
            if (State.Contains("PhotoBook-product-ID"))
            {
                // The two State entries are cleared before anything else, so they are gone even
                // when no product is loaded or the removals below fail.
                State.Remove("PhotoBook-product-ID");
            }

            // remove the page sets from the state
            if (State.Contains("photobook-page-sets"))
            {
                State.Remove("photobook-page-sets");
            }

            // remove from mike
            MIKE mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
            // The MIKE instance used below is resolved from the task session by State.TaskId; when
            // _pbProdInstance is null, clearing State is all this method does.
            if (_pbProdInstance != null)
            {
                // Item removal and product removal sit in separate try blocks: an exception part
                // way through the items stops the remaining items, but the product is still
                // removed from the order and from MIKE below.
                try
                {
                    // Balanced is switched off before any item is taken off a page.
                    _pbProdInstance.Balanced = false;
                    // first, go through the product items on each page and remove and delete them
                    for (int i = _pbProdInstance.NumberofPagesInProduct - 1; i >= 0; i--)
                    {
                        // Pages are walked from the last index down to 0, and a page that comes
                        // back null is skipped. For each item the order is page, then book, then
                        // deletion from MIKE.
                        if (_pbProdInstance.GetPhotoBookPage(i) != null)
                        {
                            var prodItems = _pbProdInstance.GetProductItemsForPage(i);
                            foreach (IProductItem pi in prodItems)
                            {
                                // remove the product item from the page
                                _pbProdInstance.RemoveProductItemFromPage(i, pi);

                                // remove from the book
                                _pbProdInstance.RemoveProductItemFromBook(pi, true);

                                // remove the product item from Mike
                                mike.DeleteItem(pi);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    hq.LogErr("exception removing photobook product items: " + e.ToString());
                }

                try
                {
                    // now, remove the product from the order and from mike
                    _pbProdInstance.RemoveProductFromOrder();
                    // RemoveProduct runs before DeleteProduct; a failure in either is logged as a
                    // warning, not an error.
                    mike.RemoveProduct(_pbProdInstance);
                    mike.DeleteProduct(_pbProdInstance);
                }
                catch (Exception e)
                {
                    hq.LogWarn("exception removing photobook product from Mike: " + e.ToString());
                }
                finally
                {
                    // Runs even when removal throws, so a second call finds no product and only
                    // clears State again.
                    _pbProdInstance = null;
                }
            }
        }

        /// <summary>
        /// Gets the layout style ID to use for default type instances
        /// </summary>
        /// <returns></returns>
        protected string GetDefaultLayoutStyleID()
        {
            // Falls back to the built-in style ID when the PhotoBookPrivateSettings section has no
            // DefaultLayoutStyleID entry.
            return Cfg.GetString(CONFIG_KEY_PB, DEFAULT_LAYOUT_STYLE_ID, "01_Kiosk-Classic");
        }

        /// <summary>
        /// Generates a new collection of page sets for the photobook product to display in
        /// the composition view
        /// </summary> 
        /// <returns></returns> 
        protected virtual List<PhotoBookPageSetViewModel> CreatePageSets()
        {
            // Custom cover has to be tested before duplex: IsProductCustomCover requires duplex,
            // so swapping the two checks would send custom cover books to the duplex layout.
            if (_isCustomCover)
            {
                return CreateCustomCoverPageSets();
            }
            else if (_isDuplex)
            {
                return CreateDuplexPageSets();
            }
            else
            {
                return CreateSimplexPageSets();
            }
        }

        /// <summary>
        /// Generates a new collection of page sets for a single-sided photobook product to display in
        /// the composition view
        /// </summary> 
        /// <returns></returns> 
        protected virtual List<PhotoBookPageSetViewModel> CreateSimplexPageSets()
        {
            // Each content spread shows one printed page on the right and a SimplexBack
            // placeholder on the left. For a book whose pages are Title, Standard, Standard the
            // result is six sets: cover, InsideCover with Title, two SimplexBack spreads,
            // SimplexBack with InsideBackCover, and BackCover with Blank. Page types other than
            // Standard and Title produce no set here.
            int pageSetIndex = 0;

            List<PhotoBookPageSetViewModel> pageSets = new List<PhotoBookPageSetViewModel>();

            // First page set contains the front cover and blank space
            PhotoBookPageSetViewModel coverPageSet = CreateFrontCoverPageSet(pageSetIndex);

            // The index advances only when a set was added, which keeps PageSetIndex equal to the
            // set's position in the list.
            if (coverPageSet != null)
            {
                pageSets.Add(coverPageSet);
                pageSetIndex++;
            }

            // Convert the photo book pages into a collection of pageset
            // objects, the UI really cares about page sets so the displayed
            // images can be correctly located
            for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i++)
            {
                // get a printname size
                string sPageSetPrintName = string.Format("Page_{0}", (i + 1).ToString("000000"));

                // sPageSetPrintName follows the page's position in the book, not the set index: i
                // = 4 gives Page_000005, and a Title page consumes a number too.
                IPhotoBookPage curPage = _pbProdInstance.GetPhotoBookPage(i);
                if (curPage.PageType == PhotoBookPageType.Standard)
                {
                    PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = false,
                        LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.SimplexBack, _productSize, "SimplexBackprint")
                        {
                            PageSetIndex = pageSetIndex,
                            IsLeftPage = true,
                            BindingMargin = _bindingMargin
                        },
                        RightPage = new PhotoBookPageViewModel(curPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                        {
                            PageSetIndex = pageSetIndex,
                            BindingMargin = _bindingMargin
                        },
                    };

                    pageSets.Add(newPageSet);
                    pageSetIndex++;
                }
                else if (curPage.PageType == PhotoBookPageType.Title)
                {
                    // Cutout state only affects the inside cover shown beside the title page; the
                    // property is read once for this set.
                    bool isLeftPageCutOut = IsCutoutOn;
                    PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = _isDuplex,
                        // title pages do not have a right page if it is not duplex
                        LeftPage = new PhotoBookCoverPageViewModel(GetInsideCover(_currentProductID), PhotoBookDisplayPageType.InsideCover, _productSize, "InsideCover", isLeftPageCutOut)
                        {
                            PageSetIndex = pageSetIndex,
                            IsLeftPage = true,
                            BindingMargin = _bindingMargin
                        },
                        RightPage = new PhotoBookPageViewModel(curPage, PhotoBookDisplayPageType.Title, _productSize, sPageSetPrintName)
                        {
                            PageSetIndex = pageSetIndex,
                            BindingMargin = _bindingMargin
                        },
                    };

                    pageSets.Add(newPageSet);
                    pageSetIndex++;
                }
            }

            // Added after the content pages in every case, pairing a SimplexBack placeholder with
            // the inside back cover image.
            PhotoBookPageSetViewModel insideCoverPageSet = new PhotoBookPageSetViewModel()
            {
                PageSetIndex = pageSetIndex,
                // title pages do not have a right page if it is not duplex
                LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.SimplexBack, _productSize, "SimplexBackprint")
                {
                    PageSetIndex = pageSetIndex,
                    IsLeftPage = true,
                    BindingMargin = _bindingMargin
                },
                RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                {
                    PageSetIndex = pageSetIndex,
                    BindingMargin = _bindingMargin
                },
            };

            pageSets.Add(insideCoverPageSet);
            pageSetIndex++;

            // Last page set contains the back cover (if it exists)
            PhotoBookPageSetViewModel backCoverPageSet = CreateBackCoverPageSet(pageSetIndex);

            // The base CreateBackCoverPageSet returns a set in every case; the null check lets an
            // override return null to leave the back cover out.
            if (backCoverPageSet != null)
            {
                pageSets.Add(backCoverPageSet);
            }
            return pageSets;
        }

        /// <summary>
        /// Generates a new collection of page sets for a double-sided photobook product to display in
        /// the composition view
        /// </summary> 
        /// <returns></returns> 
        protected virtual List<PhotoBookPageSetViewModel> CreateDuplexPageSets()
        {
            // Pairs facing pages two at a time after the cover set. For a book without a title
            // page and five Standard pages S0 to S4: set 0 is the cover; i = 0 gives InsideCover
            // with S0 and step 1; i = 1 gives S1 with S2 and step 2; i = 3 gives S3 with S4; a
            // DuplexFiller with InsideBackCover set follows, then the back cover. With four pages,
            // i = 3 is the last page and InsideBackCover fills its right slot.
            int pageSetIndex = 0;
            List<PhotoBookPageSetViewModel> pageSets = new List<PhotoBookPageSetViewModel>();

            // First page set contains the front cover and blank space
            PhotoBookPageSetViewModel coverPageSet = CreateFrontCoverPageSet(pageSetIndex);

            if (coverPageSet != null)
            {
                pageSetIndex++;
                pageSets.Add(coverPageSet);
            }
            // deltaPageIndex is how far the loop moves after each set: 1 when the set consumed one
            // book page, 2 when it consumed a facing pair.
            int deltaPageIndex = 1;

            // Convert the photo book pages into a collection of pageset
            // objects, the UI really cares about page sets so the displayed
            // images can be correctly located
            for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i += deltaPageIndex)
            {
                // get a printname size
                string sPageSetPrintName = string.Format("Page_{0}", (i + 1).ToString("000000"));

                IPhotoBookPage curPage = _pbProdInstance.GetPhotoBookPage(i);
                if (curPage.PageType == PhotoBookPageType.Standard)
                {

                    // pageSetIndex is 1 only for the first set after the cover, so without a title
                    // page the first Standard page goes on the right beside the inside cover and
                    // the step stays 1. This depends on the cover set having taken index 0.
                    if (!_hasTitlePage && pageSetIndex == 1)
                    {
                        PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                        {
                            PageSetIndex = pageSetIndex,
                            IsDuplex = _isDuplex,
                            LeftPage = new PhotoBookCoverPageViewModel(GetInsideCover(_currentProductID), PhotoBookDisplayPageType.InsideCover, _productSize, "InsideCover", IsCutoutOn)
                            {
                                PageSetIndex = pageSetIndex,
                                IsLeftPage = true,
                                BindingMargin = _bindingMargin,
                                IsDuplex = true
                            },
                            RightPage = new PhotoBookPageViewModel(curPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                            {
                                PageSetIndex = pageSetIndex,
                                BindingMargin = _bindingMargin,
                                IsDuplex = true
                            },
                        };

                        pageSets.Add(newPageSet);
                        pageSetIndex++;
                        deltaPageIndex = 1;
                    }
                    else
                    {
                        PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                        {
                            PageSetIndex = pageSetIndex,
                            IsDuplex = true,
                            LeftPage = new PhotoBookPageViewModel(curPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                            {
                                PageSetIndex = pageSetIndex,
                                BindingMargin = _bindingMargin,
                                IsLeftPage = true,
                                IsDuplex = true
                            }
                        };

                        // If page i is not the last page, the right slot takes page i + 1 only
                        // when that page is Standard, with a print name from i + 2 (i = 1 names
                        // Page_000003). On the book's last page the inside back cover goes on the
                        // right instead.
                        if (i < _pbProdInstance.NumberofPagesInProduct - 1)
                        {
                            if (_pbProdInstance.GetPhotoBookPage(i + 1).PageType == PhotoBookPageType.Standard)
                            {
                                sPageSetPrintName = string.Format("Page_{0}", (i + 2).ToString("000000"));
                                newPageSet.RightPage = new PhotoBookPageViewModel(_pbProdInstance.GetPhotoBookPage(i + 1), PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                                {
                                    PageSetIndex = pageSetIndex,
                                    BindingMargin = _bindingMargin,
                                    IsDuplex = true
                                };
                            }
                        }
                        else
                        {
                            // this is the last page in MIKE and will not have a right page
                            newPageSet.RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                            {
                                PageSetIndex = pageSetIndex,
                                BindingMargin = _bindingMargin,
                                IsDuplex = true
                            };
                        }

                        pageSets.Add(newPageSet);
                        pageSetIndex++;
                        deltaPageIndex = 2;
                    }
                }
                else if (curPage.PageType == PhotoBookPageType.Title)
                {
                    // A Title page sits on the right of the inside cover, and the next book page
                    // starts a fresh pairing, so the step goes back to 1.
                    PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = _isDuplex,
                        LeftPage = new PhotoBookCoverPageViewModel(GetInsideCover(_currentProductID), PhotoBookDisplayPageType.InsideCover, _productSize, "InsideCover", IsCutoutOn)
                        {
                            PageSetIndex = pageSetIndex,
                            IsLeftPage = true,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true
                        },
                        // title pages do not have a right page if it is not duplex
                        RightPage = new PhotoBookPageViewModel(curPage, PhotoBookDisplayPageType.Title, _productSize, sPageSetPrintName)
                        {
                            PageSetIndex = pageSetIndex,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true
                        },
                    };

                    pageSets.Add(newPageSet);
                    pageSetIndex++;
                    deltaPageIndex = 1;
                }
            }

            // With the base CreateFrontCoverPageSet the list holds at least the cover set here. A
            // spread ending on a Standard right page leaves no slot for the inside back cover, so
            // a DuplexFiller with InsideBackCover set carries it.
            if (pageSets[pageSets.Count -1].RightPage != null)
            {
                if (pageSets[pageSets.Count -1].RightPage.IsStandardPage)
                {
                    PhotoBookPageSetViewModel filleredInsideBackCoverPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = true,
                        LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.DuplexFiller, _productSize, "DuplexFiller")
                        {
                            PageSetIndex = pageSetIndex,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true,
                            IsLeftPage = true
                        },
                        RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                        {
                            PageSetIndex = pageSetIndex,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true
                        },
                    };
                    pageSets.Add(filleredInsideBackCoverPageSet);
                    pageSetIndex++;
                }
            }

            // Last InsideBackCover page set contains the back cover (if it exists)
            PhotoBookPageSetViewModel backCoverPageSet = CreateBackCoverPageSet(pageSetIndex);

            if (backCoverPageSet != null)
            {
                pageSets.Add(backCoverPageSet);
            }
            return pageSets;
        }

        /// <summary>
        /// Generates a new collection of page sets for a cutom cover photobook product to display in
        /// the composition view
        /// </summary> 
        /// <returns></returns> 
        protected virtual List<PhotoBookPageSetViewModel> CreateCustomCoverPageSets()
        {
            // Unlike the other builders there is no separate front or back cover set: the book's
            // own Cover page produces a set with the BackCover page on its left. For a book
            // ordered Cover, InsideCover, S, S, S, InsideBackCover, DuplexFiller, BackCover: i = 0
            // gives BackCover with Cover; i = 1 gives InsideCover with the first S, step 2; i = 3
            // gives the second and third S; i = 5 adds a DuplexFiller with InsideBackCover set; i
            // = 6 and 7 add nothing. Four sets result.
            List<PhotoBookPageSetViewModel> pageSets = new List<PhotoBookPageSetViewModel>();

            int pageSetIndex = 0;
            int deltaPageIndex = 1;
            int standardPageCount = 0;

            bool isFixedPageCount = true;

            string maxPageCount = PhotoBookHelper.Instance.GetProductProperty(_currentProductID, "AbsoluteMaxNumPages");
            string minPageCount = PhotoBookHelper.Instance.GetProductProperty(_currentProductID, "SuggestedMinNumPages");

            // isFixedPageCount starts true and becomes false only when both properties are present
            // and equal as strings: 40 and 40 give false, 40 and 20 give true, and 40 and 40.0
            // give true because the comparison is on text, not numbers.
            if (!string.IsNullOrEmpty(maxPageCount) && !string.IsNullOrEmpty(minPageCount))
            {
                isFixedPageCount = !string.Equals(maxPageCount, minPageCount);
            }

            // Convert the photo book pages into a collection of pageset
            // objects, the UI really cares about page sets so the displayed
            // images can be correctly located
            for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i += deltaPageIndex)
            {
                // get a printname size
                string sPageSetPrintName = string.Format("Page_{0}", (standardPageCount + 1).ToString("000000"));

                IPhotoBookPage curPage = _pbProdInstance.GetPhotoBookPage(i);
                if (curPage.PageType == PhotoBookPageType.Standard)
                {
                    PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = true,
                        LeftPage = new PhotoBookCustomCoverStandardPageViewModel(curPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName, standardPageCount, isFixedPageCount)
                        {
                            PageSetIndex = pageSetIndex,
                            BindingMargin = _bindingMargin,
                            IsLeftPage = true,
                            IsDuplex = true
                        }
                    };

                    // standardPageCount is also passed into each Standard view model, so it is
                    // incremented right after each Standard page is placed, whether on the left or
                    // the right.
                    standardPageCount++;

                    // Any non-Standard following page puts the inside back cover image on the
                    // right with step 1, so that following page is still visited on the next pass
                    // and handled by its own branch.
                    if (i < _pbProdInstance.NumberofPagesInProduct - 1)
                    {
                        if (_pbProdInstance.GetPhotoBookPage(i + 1).PageType == PhotoBookPageType.Standard)
                        {
                            sPageSetPrintName = string.Format("Page_{0}", (standardPageCount + 1).ToString("000000"));
                            newPageSet.RightPage = new PhotoBookCustomCoverStandardPageViewModel(_pbProdInstance.GetPhotoBookPage(i + 1), PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName, standardPageCount, isFixedPageCount)
                            {
                                PageSetIndex = pageSetIndex,
                                BindingMargin = _bindingMargin,
                                IsLeftPage = false,
                                IsDuplex = true
                            };
                            standardPageCount++;
                            deltaPageIndex = 2;
                        }
                        else
                        {
                            // next page is inside back cover, add it here
                            newPageSet.RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                            {
                                PageSetIndex = pageSetIndex,
                                BindingMargin = _bindingMargin,
                                IsLeftPage = false,
                                IsDuplex = true
                            };
                            deltaPageIndex = 1;
                        }
                    }

                    pageSets.Add(newPageSet);
                    pageSetIndex++;
                }

                else if (curPage.PageType == PhotoBookPageType.Cover)
                {
                    // The custom cover size from the constructor is used only when both dimensions
                    // are positive; otherwise the cover spread uses the interior product size.
                    // _productSize is passed to the view model as its last argument in either
                    // case.
                    Size coverSize = _productSize;
                    if (_customCoverSize.Height > 0 && _customCoverSize.Width > 0)
                    {
                        coverSize = _customCoverSize;
                    }

                    PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = true,
                        RightPage = new PhotoBookCustomCoverPageViewModel(curPage, GetCover(_currentProductID), PhotoBookDisplayPageType.Cover, coverSize, "Cover", _productSize)
                        {
                            PageSetIndex = pageSetIndex,
                            IsLeftPage = false,
                            IsDuplex = true
                        }
                    };
                    // find the back cover page to add it to the left page
                    for (int j = _pbProdInstance.NumberofPagesInProduct - 1; j >= 0; j--)
                    {
                        // The BackCover page is searched for from the end of the book; if none
                        // exists, the left slot of the cover set stays null.
                        if (_pbProdInstance.GetPhotoBookPage(j).PageType == PhotoBookPageType.BackCover)
                        {
                            IPhotoBookPage bckCoverPage = _pbProdInstance.GetPhotoBookPage(j);
                            newPageSet.LeftPage = new PhotoBookCustomCoverPageViewModel(bckCoverPage, GetBackCover(_currentProductID), PhotoBookDisplayPageType.BackCover, coverSize, "BackCover", _productSize)
                            {
                                PageSetIndex = pageSetIndex,
                                IsLeftPage = true,
                                IsDuplex = true
                            };
                            break;
                        }
                    }

                    pageSets.Add(newPageSet);
                    pageSetIndex++;
                    deltaPageIndex = 1;
                }
                else if (curPage.PageType == PhotoBookPageType.InsideCover)
                {
                    // put the inside cover page on the left and the first standard page on the right
                    PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = pageSetIndex,
                        IsDuplex = true,
                        LeftPage = new PhotoBookCoverPageViewModel(GetInsideCover(_currentProductID), PhotoBookDisplayPageType.InsideCover, _productSize, "InsideCover", false)
                        {
                            PageSetIndex = pageSetIndex,
                            IsLeftPage = true,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true
                        },
                    };
                    if (i < _pbProdInstance.NumberofPagesInProduct - 1)
                    {
                        if (_pbProdInstance.GetPhotoBookPage(i + 1).PageType == PhotoBookPageType.Standard)
                        {
                            sPageSetPrintName = string.Format("Page_{0}", (standardPageCount + 1).ToString("000000"));
                            newPageSet.RightPage = new PhotoBookCustomCoverStandardPageViewModel(_pbProdInstance.GetPhotoBookPage(i + 1), PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName, standardPageCount, isFixedPageCount)
                            {
                                PageSetIndex = pageSetIndex,
                                IsLeftPage = false,
                                BindingMargin = _bindingMargin,
                                IsDuplex = true
                            };
                            standardPageCount++;
                        }
                    }

                    pageSets.Add(newPageSet);
                    pageSetIndex++;
                    deltaPageIndex = 2;
                }
                else if (curPage.PageType == PhotoBookPageType.InsideBackCover)
                {
                    // Reads the last set added, so an InsideBackCover page must follow at least
                    // one page that produced a set. A filler set is added only when that last set
                    // ended with a Standard page on the right.
                    if (pageSets[pageSets.Count - 1].RightPage != null)
                    {
                        if (pageSets[pageSets.Count - 1].RightPage.IsStandardPage)
                        {
                            PhotoBookPageSetViewModel filleredInsideBackCoverPageSet = new PhotoBookPageSetViewModel()
                            {
                                PageSetIndex = pageSetIndex,
                                IsDuplex = true,
                                LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.DuplexFiller, _productSize, "DuplexFiller")
                                {
                                    PageSetIndex = pageSetIndex,
                                    BindingMargin = _bindingMargin,
                                    IsLeftPage = true,
                                    IsDuplex = true
                                },
                                RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                                {
                                    PageSetIndex = pageSetIndex,
                                    IsLeftPage = false,
                                    BindingMargin = _bindingMargin,
                                    IsDuplex = true
                                },
                            };
                            deltaPageIndex = 1;
                            pageSets.Add(filleredInsideBackCoverPageSet);
                            pageSetIndex++;
                        }
                    }
                }
                else if (curPage.PageType == PhotoBookPageType.DuplexFiller)
                {
                    // DuplexFiller pages in the book produce no set of their own; the filler shown
                    // beside the inside back cover is created in the branch above.
                    deltaPageIndex = 1;
                    // we are adding the duplex filler page in the inside back cover page
                }
            }
            return pageSets;
        }

        /// <summary>
        /// Generates the front cover page set for the photobook
        /// </summary>
        /// <param name="pageSetIndex"></param>
        /// <returns></returns>
        protected virtual PhotoBookPageSetViewModel CreateFrontCoverPageSet(int pageSetIndex)
        {
            // Both branches put a Blank CoverBlank page on the left and the cover on the right;
            // cutout or clear cover switch the right page to a view model that also receives book
            // page 0. Requires a loaded _pbProdInstance, since both flag properties and
            // GetPhotoBookPage read it.
            PhotoBookPageSetViewModel coverPageSet = null;
            if (IsCutoutOn || IsClearCoverPhotoBook)
            {
                // create the hole on the cover      
                coverPageSet = new PhotoBookPageSetViewModel()
                {
                    IsDuplex = _isDuplex,
                    PageSetIndex = pageSetIndex,
                    // create the cover page image with the hole in it                                                   
                    LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.Blank, _productSize, "CoverBlank")
                    {
                        IsLeftPage = true,
                        IsDuplex = _isDuplex,
                        PageSetIndex = pageSetIndex
                    },
                    RightPage = new PhotoBookCoverWithHolePageViewModel(GetCover(_currentProductID), _pbProdInstance.GetPhotoBookPage(0), PhotoBookDisplayPageType.Cover, _productSize, "FrontCover")
                    {
                        IsDuplex = _isDuplex,
                        PageSetIndex = pageSetIndex
                    }
                };
            }
            else
            {
                coverPageSet = new PhotoBookPageSetViewModel()
                {
                    IsDuplex = _isDuplex,
                    PageSetIndex = pageSetIndex,
                    LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.Blank, _productSize, "CoverBlank")
                    {
                        IsLeftPage = true,
                        IsDuplex = _isDuplex,
                        PageSetIndex = pageSetIndex
                    },
                    RightPage = new PhotoBookCoverPageViewModel(GetCover(_currentProductID), PhotoBookDisplayPageType.Cover, _productSize, "FrontCover", false)
                    {
                        IsDuplex = _isDuplex,
                        PageSetIndex = pageSetIndex
                    }
                };
            }

            return coverPageSet;
        }

        /// <summary>
        /// Generates the back cover page set for the photobook
        /// </summary>
        /// <param name="pageSetIndex"></param>
        /// <returns></returns>
        protected virtual PhotoBookPageSetViewModel CreateBackCoverPageSet(int pageSetIndex)
        {
            // Mirror of the front cover set: the back cover image on the left and a Blank
            // placeholder on the right, with no binding margin set.
            return new PhotoBookPageSetViewModel()
            {
                IsDuplex = _isDuplex,
                PageSetIndex = pageSetIndex,
                LeftPage = new PhotoBookCoverPageViewModel(GetBackCover(_currentProductID), PhotoBookDisplayPageType.BackCover, _productSize, "BackCover", false)
                {
                    IsLeftPage = true,
                    PageSetIndex = pageSetIndex,
                    IsDuplex = _isDuplex
                },
                RightPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.Blank, _productSize, "BackCoverBlank")
                {
                    PageSetIndex = pageSetIndex,
                    IsDuplex = _isDuplex
                }
            };
        }

        /// <summary>
        /// Rebuilds the page set collection and reuses the page set view models
        /// from the existing collection. This allows rendered images and thumbnails
        /// to be placed into the new page sets without necessarily being regenerated
        /// </summary>
        /// <param name="existingPageSets"></param>
        protected List<PhotoBookPageSetViewModel> RebuildPageSets(List<PhotoBookPageSetViewModel> existingPageSets, int startingPageIndex)
        {
            // startingPageIndex separates reusable pages from changed ones: a Standard page whose
            // PageIndex is below it and whose PageIdentifier matches an old view model gets that
            // model's PageImage and PageThumbnailImage; later pages receive no old images and are
            // left for rendering. With startingPageIndex 4, book pages 0 to 3 keep their renders.
            if (_isCustomCover)
            {
                return RebuildCustomCoverPageSets(existingPageSets, startingPageIndex);
            }
            else if (_isDuplex)
            {
                return RebuildDuplexPageSets(existingPageSets, startingPageIndex);
            }
            else
            {
                return RebuildSimplexPageSets(existingPageSets, startingPageIndex);
            }
        }

        /// <summary>
        /// Rebuilds the custom cover page set collection and reuses the page set view models
        /// from the existing collection. This allows rendered images and thumbnails
        /// to be placed into the new page sets without necessarily being regenerated
        /// </summary>
        /// <param name="existingPageSets"></param>
        protected List<PhotoBookPageSetViewModel> RebuildCustomCoverPageSets(List<PhotoBookPageSetViewModel> existingPageSets, int startingPageIndex)
        {
            // A null or empty existing list returns an empty list and nothing is rebuilt.
            // Otherwise old sets are kept as they are up to the first set holding a Standard page
            // or an InsideCover on the left, which keeps the BackCover with Cover set.
            List<PhotoBookPageSetViewModel> pageSets = new List<PhotoBookPageSetViewModel>();

            if (existingPageSets != null && existingPageSets.Count > 0)
            {
                // first, find all of the page set pages up to the first standard page
                foreach (PhotoBookPageSetViewModel pageSet in existingPageSets)
                {
                    if (pageSet.LeftPage != null && pageSet.LeftPage.PageType == PhotoBookDisplayPageType.Standard)
                    {
                        break;
                    }
                    else if (pageSet.RightPage != null && pageSet.RightPage.PageType == PhotoBookDisplayPageType.Standard)
                    {
                        break;
                    }
                    else if (pageSet.LeftPage != null && pageSet.LeftPage.PageType == PhotoBookDisplayPageType.InsideCover)
                    {
                        break;
                    }
                    pageSets.Add(pageSet);
                }

                List<PhotoBookPageViewModel> standardPages = GetStandardPages(existingPageSets);

                // Convert the photo book pages into a collection of pageset
                // objects, the UI really cares about page sets so the displayed
                // images can be correctly located
                int newSetStartIndex = pageSets.Count;
                // newSetStartIndex above continues from the kept prefix, so the rebuilt sets keep
                // PageSetIndex equal to their list position. Cover, BackCover and DuplexFiller
                // pages fall through to the final else and add nothing, so the cover set is not
                // built twice.
                int deltaPageIndex = 1;
                int standardPageCount = 0;
                bool isFixedPageCount = true;

                // Same rule as in CreateCustomCoverPageSets; both places have to agree, otherwise
                // rebuilt Standard pages would receive a different flag from the ones first
                // created.
                string maxPageCount = PhotoBookHelper.Instance.GetProductProperty(_currentProductID, "AbsoluteMaxNumPages");
                string minPageCount = PhotoBookHelper.Instance.GetProductProperty(_currentProductID, "SuggestedMinNumPages");

                if (!string.IsNullOrEmpty(maxPageCount) && !string.IsNullOrEmpty(minPageCount))
                {
                    isFixedPageCount = !string.Equals(maxPageCount, minPageCount);
                }

                for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i += deltaPageIndex)
                {
                    IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);

                    // get a printname size
                    string sPageSetPrintName = string.Format("Page_{0}", (standardPageCount + 1).ToString("000000"));

                    if (page.PageType == PhotoBookPageType.Standard)
                    {
                        PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                        {
                            PageSetIndex = newSetStartIndex,
                            IsDuplex = true,
                            LeftPage = new PhotoBookCustomCoverStandardPageViewModel(page, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName, standardPageCount, isFixedPageCount)
                            {
                                PageSetIndex = newSetStartIndex,
                                BindingMargin = _bindingMargin,
                                IsLeftPage = true,
                                IsDuplex = true
                            }
                        };

                        // Matching is by PageIdentifier rather than by position, so a page found
                        // anywhere in the old list keeps its images as long as its PageIndex is
                        // below startingPageIndex.
                        PhotoBookPageViewModel existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == page.PageIdentifier);
                        if (existingPage != null && page.PageIndex < startingPageIndex)
                        {
                            // reuse the existing page images
                            newPageSet.LeftPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                            newPageSet.LeftPage.PageImage = existingPage.PageImage;
                        }

                        standardPageCount++;

                        // add this standard page to the right page of the page set
                        if (i < _pbProdInstance.NumberofPagesInProduct - 1)
                        {
                            IPhotoBookPage standPage = _pbProdInstance.GetPhotoBookPage(i + 1);
                            if (standPage.PageType == PhotoBookPageType.Standard)
                            {
                                sPageSetPrintName = string.Format("Page_{0}", (standardPageCount + 1).ToString("000000"));
                                newPageSet.RightPage = new PhotoBookCustomCoverStandardPageViewModel(standPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName, standardPageCount, isFixedPageCount)
                                {
                                    PageSetIndex = newSetStartIndex,
                                    BindingMargin = _bindingMargin,
                                    IsLeftPage = false,
                                    IsDuplex = true
                                };

                                // The right page follows the same reuse rule as the left one,
                                // checked against its own PageIndex.
                                existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == standPage.PageIdentifier);
                                if (existingPage != null && standPage.PageIndex < startingPageIndex)
                                {
                                    // reuse the existing page images
                                    newPageSet.RightPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                                    newPageSet.RightPage.PageImage = existingPage.PageImage;
                                }
                                standardPageCount++;
                                deltaPageIndex = 2;
                            }
                            else if (standPage.PageType == PhotoBookPageType.InsideBackCover)
                            {
                                // we should be cycling back to the next page set if possible
                                IPhotoBookPageViewModel existingInsideBackCoverPage = GetExistingInsideBackCoverPage(existingPageSets);
                                // When the page after a Standard page is the InsideBackCover, the
                                // old inside back cover view model is moved into this right slot
                                // if one exists, and the step of 2 skips the InsideBackCover page,
                                // so its branch adds no filler set.
                                if (existingInsideBackCoverPage == null)
                                {
                                    newPageSet.RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                                    {
                                        PageSetIndex = newSetStartIndex,
                                        BindingMargin = _bindingMargin,
                                        IsLeftPage = false,
                                        IsDuplex = true
                                    };
                                }
                                else
                                {
                                    // reuse the existing page
                                    newPageSet.RightPage = existingInsideBackCoverPage;
                                    // The moved view model still carries its old set index and
                                    // side, so PageSetIndex, BindingMargin and IsLeftPage are
                                    // overwritten.
                                    newPageSet.RightPage.PageSetIndex = newSetStartIndex;
                                    newPageSet.RightPage.BindingMargin = _bindingMargin;
                                    newPageSet.RightPage.IsLeftPage = false;
                                }
                                deltaPageIndex = 2;
                            }
                        }
                        pageSets.Add(newPageSet);
                        newSetStartIndex++;
                    }

                    else if (page.PageType == PhotoBookPageType.InsideCover)
                    {
                        // who knows, this might not exist
                        PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel();
                        newPageSet.PageSetIndex = newSetStartIndex;
                        newPageSet.IsDuplex = true;
                        // The inside front cover view model is taken from the old list when
                        // present, so its rendered image carries over; otherwise a new one is
                        // built.
                        IPhotoBookPageViewModel existingInsideFrontCoverPage = GetExistingInsideFrontCoverPage(existingPageSets);

                        if (existingInsideFrontCoverPage == null)
                        {
                            // create a new one. 
                            newPageSet.LeftPage = new PhotoBookCoverPageViewModel(GetInsideCover(_currentProductID), PhotoBookDisplayPageType.InsideCover, _productSize, "InsideCover", false)
                            {
                                PageSetIndex = newSetStartIndex,
                                IsLeftPage = true,
                                BindingMargin = _bindingMargin,
                                IsDuplex = true
                            };
                        }
                        else
                        {
                            // reuse the existing page
                            newPageSet.LeftPage = existingInsideFrontCoverPage;
                            newPageSet.LeftPage.PageSetIndex = newSetStartIndex;
                            newPageSet.LeftPage.IsLeftPage = true;
                            newPageSet.LeftPage.BindingMargin = _bindingMargin;
                        }

                        if (i < _pbProdInstance.NumberofPagesInProduct - 1)
                        {
                            // see if this is the first standard page
                            IPhotoBookPage tightPage = _pbProdInstance.GetPhotoBookPage(i + 1);
                            // If the book has no Standard pages, the InsideBackCover comes right
                            // after the inside cover: a DuplexFiller takes the right slot with
                            // step 1, and on the next pass the InsideBackCover branch adds a
                            // DuplexFiller with InsideBackCover set because the last right page is
                            // a filler.
                            if (tightPage.PageType == PhotoBookPageType.Standard)
                            {
                                sPageSetPrintName = string.Format("Page_{0}", (standardPageCount + 1).ToString("000000"));
                                newPageSet.RightPage = new PhotoBookCustomCoverStandardPageViewModel(tightPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName, standardPageCount, isFixedPageCount)
                                {
                                    PageSetIndex = newSetStartIndex,
                                    BindingMargin = _bindingMargin,
                                    IsLeftPage = false,
                                    IsDuplex = true
                                };

                                PhotoBookPageViewModel existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == tightPage.PageIdentifier);
                                if (existingPage != null && tightPage.PageIndex < startingPageIndex)
                                {
                                    // reuse the existing page images
                                    newPageSet.RightPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                                    newPageSet.RightPage.PageImage = existingPage.PageImage;
                                }
                                standardPageCount++;
                                deltaPageIndex = 2;
                            }
                            else if (tightPage.PageType == PhotoBookPageType.InsideBackCover)
                            {
                                // create a filler page
                                newPageSet.RightPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.DuplexFiller, _productSize, "DuplexFiller")
                                {
                                    PageSetIndex = newSetStartIndex,
                                    BindingMargin = _bindingMargin,
                                    IsLeftPage = false,
                                    IsDuplex = true
                                };
                                deltaPageIndex = 1;
                            }
                        }
                        pageSets.Add(newPageSet);
                        newSetStartIndex++;
                    }
                    else if (page.PageType == PhotoBookPageType.InsideBackCover)
                    {
                        // the standard page has not been put in yet, make a page set with
                        // the right page filled and nothing on the left
                        if (pageSets[pageSets.Count - 1].RightPage != null)
                        {
                            // Reached after a set ending with a Standard page or the filler from
                            // the InsideCover branch; when the inside back cover is already on the
                            // right of the last set, nothing is added.
                            if (pageSets[pageSets.Count - 1].RightPage.IsStandardPage || pageSets[pageSets.Count - 1].RightPage.PageType == PhotoBookDisplayPageType.DuplexFiller)
                            {
                                PhotoBookPageSetViewModel firstNewPageSet = new PhotoBookPageSetViewModel()
                                {
                                    PageSetIndex = newSetStartIndex,
                                    IsDuplex = true,
                                    LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.DuplexFiller, _productSize, "DuplexFiller")
                                    {
                                        PageSetIndex = newSetStartIndex,
                                        BindingMargin = _bindingMargin,
                                        IsLeftPage = true,
                                        IsDuplex = true
                                    }
                                };
                                // Moves the old inside back cover view model into the new set when
                                // there is one, otherwise builds a fresh one from
                                // GetInsideBackCover.
                                IPhotoBookPageViewModel existingInsideBackCoverPage = GetExistingInsideBackCoverPage(existingPageSets);
                                if (existingInsideBackCoverPage == null)
                                {
                                    firstNewPageSet.RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                                    {
                                        PageSetIndex = newSetStartIndex,
                                        BindingMargin = _bindingMargin,
                                        IsDuplex = true
                                    };
                                }
                                else
                                {
                                    // reuse the existing page
                                    firstNewPageSet.RightPage = existingInsideBackCoverPage;
                                    firstNewPageSet.RightPage.PageSetIndex = newSetStartIndex;
                                    firstNewPageSet.RightPage.BindingMargin = _bindingMargin;
                                    firstNewPageSet.RightPage.IsLeftPage = false;
                                }
                                deltaPageIndex = 1;
                                pageSets.Add(firstNewPageSet);
                                newSetStartIndex++;
                            }
                        }
                    }
                    else
                    {
                        // Other page types, such as Cover and BackCover, add nothing and advance
                        // by one page.
                        deltaPageIndex = 1;
                    }
                }
                // Empties only this local lookup list; the reused images stay referenced by the
                // new view models.
                standardPages.Clear();
            }
            return pageSets;
        }


        /// <summary>
        /// Rebuilds the simplex page set collection and reuses the page set view models
        /// from the existing collection. This allows rendered images and thumbnails
        /// to be placed into the new page sets without necessarily being regenerated
        /// </summary>
        /// <param name="existingPageSets"></param>
        protected List<PhotoBookPageSetViewModel> RebuildSimplexPageSets(List<PhotoBookPageSetViewModel> existingPageSets, int startingPageIndex)
        {
            // Keeps old sets up to the first Standard page or InsideBackCover right page, which
            // keeps the front cover set and any InsideCover with Title set; rebuilds one
            // SimplexBack spread per Standard page; then moves the last two old sets to the end.
            // Those two are expected to be the inside back cover and back cover sets that
            // CreateSimplexPageSets places last, so the old list needs at least two entries.
            List<PhotoBookPageSetViewModel> pageSets = new List<PhotoBookPageSetViewModel>();            

            if (existingPageSets != null && existingPageSets.Count > 0)
            {
                // first, find all of the page set pages up to the first standard page
                foreach (PhotoBookPageSetViewModel pageSet in existingPageSets)
                {
                    if (pageSet.LeftPage != null && pageSet.LeftPage.PageType == PhotoBookDisplayPageType.Standard)
                    {
                        break;
                    }
                    else if (pageSet.RightPage != null && pageSet.RightPage.PageType == PhotoBookDisplayPageType.Standard)
                    {
                        break;
                    }
                    else if (pageSet.RightPage != null && pageSet.RightPage.PageType == PhotoBookDisplayPageType.InsideBackCover)
                    {
                        break;
                    }                    
                    pageSets.Add(pageSet);
                }

                List<PhotoBookPageViewModel> standardPages = GetStandardPages(existingPageSets);

                // Convert the photo book pages into a collection of pageset
                // objects, the UI really cares about page sets so the displayed
                // images can be correctly located
                int newSetStartIndex = pageSets.Count;

                // A book with a single page gets no rebuilt Standard spreads; the loop is skipped
                // entirely.
                if (_pbProdInstance.NumberofPagesInProduct > 1)
                {
                    for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i++)
                    {
                        IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);

                        // get a printname size
                        string sPageSetPrintName = string.Format("Page_{0}", (i + 1).ToString("000000"));

                        // GetStandard returns PhotoBookPageType.Standard, so Title and cover pages
                        // are passed over here and come only from the kept prefix.
                        if (page.PageType == GetStandard())
                        {
                            PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                            {
                                PageSetIndex = newSetStartIndex,
                                LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.SimplexBack, _productSize, "SimplexBackprint")
                                {
                                    PageSetIndex = newSetStartIndex,
                                    IsLeftPage = true,
                                    BindingMargin = _bindingMargin,
                                },
                                RightPage = new PhotoBookPageViewModel(page, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                                {
                                    PageSetIndex = newSetStartIndex,
                                    BindingMargin = _bindingMargin
                                }                            
                            };

                            // Print names again use i + 1, so numbering matches
                            // CreateSimplexPageSets for the same book.
                            PhotoBookPageViewModel existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == page.PageIdentifier);
                            if (existingPage != null && page.PageIndex < startingPageIndex)
                            {
                                // reuse the existing page images
                                newPageSet.RightPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                                newPageSet.RightPage.PageImage = existingPage.PageImage;
                            }
                            pageSets.Add(newPageSet);
                            newSetStartIndex++;
                        }
                    }
                }
                // Reuses the final two old sets instead of creating them, renumbering each set and
                // both of its pages to follow the rebuilt spreads. With a two-set prefix and three
                // Standard pages, the rebuilt spreads take 2 to 4 and the moved sets become 5 and
                // 6.
                for(int i = existingPageSets.Count -2; i < existingPageSets.Count; i++)
                {
                    PhotoBookPageSetViewModel pageSet = existingPageSets[i];
                    pageSet.PageSetIndex = newSetStartIndex;
                    if (pageSet.LeftPage != null)
                    {
                        pageSet.LeftPage.PageSetIndex = newSetStartIndex;
                    }
                    if (pageSet.RightPage != null)
                    {
                        pageSet.RightPage.PageSetIndex = newSetStartIndex;
                    }
                    pageSets.Add(pageSet);

                    newSetStartIndex++;
                }              
                
            }
            return pageSets;
        }

        private static PhotoBookPageType GetStandard()
        {
            return PhotoBookPageType.Standard;
        }


        /// <summary>
        /// Rebuilds the duplex page set collection and reuses the page set view models
        /// from the existing collection. This allows rendered images and thumbnails
        /// to be placed into the new page sets without necessarily being regenerated
        /// </summary>
        /// <param name="existingPageSets"></param>
        protected List<PhotoBookPageSetViewModel> RebuildDuplexPageSets(List<PhotoBookPageSetViewModel> existingPageSets, int startingPageIndex)
        {
            // Keeps the same prefix as the simplex rebuild, rebuilds the spreads from the book,
            // adds a DuplexFiller with InsideBackCover set when needed, and finally moves the last
            // old set, the back cover set in the CreateDuplexPageSets layout, to the end. It reads
            // the last entry of the old list, so that list needs at least one set.
            List<PhotoBookPageSetViewModel> pageSets = new List<PhotoBookPageSetViewModel>();

            if (existingPageSets != null && existingPageSets.Count > 0)
            {
                // first, find all of the page set pages up to the first standard page
                foreach (PhotoBookPageSetViewModel pageSet in existingPageSets)
                {
                    if (pageSet.LeftPage != null && pageSet.LeftPage.PageType == PhotoBookDisplayPageType.Standard)
                    {
                        break;
                    }
                    else if (pageSet.RightPage != null && pageSet.RightPage.PageType == PhotoBookDisplayPageType.Standard)
                    {
                        break;
                    }
                    else if (pageSet.RightPage != null && pageSet.RightPage.PageType == PhotoBookDisplayPageType.InsideBackCover)
                    {
                        break;
                    }
                    pageSets.Add(pageSet);
                }
            }

            List<PhotoBookPageViewModel> standardPages = GetStandardPages(existingPageSets);

            // Convert the photo book pages into a collection of pageset
            // objects, the UI really cares about page sets so the displayed
            // images can be correctly located
            int newSetStartIndex = pageSets.Count;
            int deltaPageIndex = 1;

            for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i += deltaPageIndex)
            {
                IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);                    

                // get a printname size
                string sPageSetPrintName = string.Format("Page_{0}", (i + 1).ToString("000000"));

                // Every page that is not a Title page is laid out as a Standard display page here;
                // Title pages add nothing because their set is already in the kept prefix.
                if (page.PageType != PhotoBookPageType.Title)
                {
                    // Without a title page, book page 0 goes on the right beside the inside front
                    // cover, reusing the old inside cover view model when one exists; the step
                    // stays 1 so page 1 starts the next pairing.
                    if (!_hasTitlePage && i == 0)
                    {
                        //in this case, the left page already refers to the InsideCover
                        PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                        {
                            PageSetIndex = newSetStartIndex,
                            IsDuplex = true
                        };

                        IPhotoBookPageViewModel existingInsideFrontCoverPage = GetExistingInsideFrontCoverPage(existingPageSets);
                        if (existingInsideFrontCoverPage == null)
                        {
                            // create a new one. 
                            newPageSet.LeftPage = new PhotoBookCoverPageViewModel(GetInsideCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                            {
                                PageSetIndex = newSetStartIndex,
                                BindingMargin = _bindingMargin,
                                IsDuplex = true,
                                IsLeftPage = true
                            };
                        }
                        else
                        {
                            // reuse the existing page
                            newPageSet.LeftPage = existingInsideFrontCoverPage;
                            newPageSet.LeftPage.PageSetIndex = newSetStartIndex;
                            newPageSet.LeftPage.BindingMargin = _bindingMargin;
                            newPageSet.LeftPage.IsLeftPage = true;
                            newPageSet.LeftPage.IsDuplex = true;
                        }
                        newPageSet.RightPage = new PhotoBookPageViewModel(page, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                        {
                            PageSetIndex = newSetStartIndex,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true
                        };

                        // Page 0 keeps its old images only when startingPageIndex is above 0 and
                        // an old view model has the same PageIdentifier.
                        PhotoBookPageViewModel existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == page.PageIdentifier);
                        if (existingPage != null && page.PageIndex < startingPageIndex)
                        {
                            // reuse the existing page images
                            newPageSet.RightPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                            newPageSet.RightPage.PageImage = existingPage.PageImage;
                        }
                        pageSets.Add(newPageSet);
                        newSetStartIndex++;
                    }
                    else
                    {
                        //here, left page contains a  standart page.
                        PhotoBookPageSetViewModel newPageSet = new PhotoBookPageSetViewModel()
                        {
                            PageSetIndex = newSetStartIndex,
                            IsDuplex = true,
                            LeftPage = new PhotoBookPageViewModel(page, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                            {
                                PageSetIndex = newSetStartIndex,
                                BindingMargin = _bindingMargin,
                                IsLeftPage = true,
                                IsDuplex = true
                            }
                        };

                        PhotoBookPageViewModel existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == page.PageIdentifier);

                        if (existingPage != null && page.PageIndex < startingPageIndex)
                        {
                            // reuse the existing page images
                            newPageSet.LeftPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                            newPageSet.LeftPage.PageImage = existingPage.PageImage;
                        }

                        // On the book's last page the right slot takes the inside back cover,
                        // reused from the old list when possible; when the next page is not
                        // Standard the right slot stays empty.
                        if (i < _pbProdInstance.NumberofPagesInProduct - 1)
                        {
                            IPhotoBookPage rightPage = _pbProdInstance.GetPhotoBookPage(i + 1);
                            if (rightPage.PageType == PhotoBookPageType.Standard)
                            {
                                sPageSetPrintName = string.Format("Page_{0}", (i + 2).ToString("000000"));
                                newPageSet.RightPage = new PhotoBookPageViewModel(rightPage, PhotoBookDisplayPageType.Standard, _productSize, sPageSetPrintName)
                                {
                                    PageSetIndex = newSetStartIndex,
                                    BindingMargin = _bindingMargin,
                                    IsDuplex = true
                                };

                                existingPage = standardPages.FirstOrDefault(p => p.PageIdentifier == rightPage.PageIdentifier);
                                if (existingPage != null && rightPage.PageIndex < startingPageIndex)
                                {
                                    // reuse the existing page images
                                    newPageSet.RightPage.PageThumbnailImage = existingPage.PageThumbnailImage;
                                    newPageSet.RightPage.PageImage = existingPage.PageImage;
                                }
                            }                                
                        }
                        else
                        {
                            IPhotoBookPageViewModel existingInsideBackCoverPage = GetExistingInsideBackCoverPage(existingPageSets);
                            if (existingInsideBackCoverPage == null)
                            {
                                // create a new one
                                newPageSet.RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                                {
                                    PageSetIndex = newSetStartIndex,
                                    BindingMargin = _bindingMargin,
                                    IsDuplex = true
                                };
                            }
                            else
                            {
                                // reuse the existing page
                                newPageSet.RightPage = existingInsideBackCoverPage;
                                newPageSet.RightPage.PageSetIndex = newSetStartIndex;
                                newPageSet.RightPage.BindingMargin = _bindingMargin;
                                newPageSet.RightPage.IsLeftPage = false;
                            }
                        }
                        pageSets.Add(newPageSet);
                        newSetStartIndex++;
                        deltaPageIndex = 2;
                    }
                }
            }

            // A last right page of Standard or Title leaves no slot for the inside back cover, so
            // a DuplexFiller set carries it, reusing the old inside back cover view model when
            // there is one.
            if (pageSets[pageSets.Count - 1].RightPage != null)
            {
                if (pageSets[pageSets.Count - 1].RightPage.PageType == PhotoBookDisplayPageType.Standard || pageSets[pageSets.Count - 1].RightPage.PageType == PhotoBookDisplayPageType.Title)
                {
                    // create another page set for the last page with the back cover
                    PhotoBookPageSetViewModel filleredInsideBackCoverPageSet = new PhotoBookPageSetViewModel()
                    {
                        PageSetIndex = newSetStartIndex,
                        IsDuplex = true,
                        LeftPage = new PhotoBookPageViewModel(null, PhotoBookDisplayPageType.DuplexFiller, _productSize, "DuplexFiller")
                        {
                            PageSetIndex = newSetStartIndex,
                            BindingMargin = _bindingMargin,
                            IsLeftPage = true,
                            IsDuplex = true
                        }
                    };

                    IPhotoBookPageViewModel existingInsideBackCoverPage = GetExistingInsideBackCoverPage(existingPageSets);
                    if (existingInsideBackCoverPage == null)
                    {
                        filleredInsideBackCoverPageSet.RightPage = new PhotoBookCoverPageViewModel(GetInsideBackCover(_currentProductID), PhotoBookDisplayPageType.InsideBackCover, _productSize, "InsideBackCover", false)
                        {
                            PageSetIndex = newSetStartIndex,
                            BindingMargin = _bindingMargin,
                            IsDuplex = true
                        };
                    }
                    else
                    {
                        // reuse the existing page
                        filleredInsideBackCoverPageSet.RightPage = existingInsideBackCoverPage;
                        filleredInsideBackCoverPageSet.RightPage.PageSetIndex = newSetStartIndex;
                        filleredInsideBackCoverPageSet.RightPage.BindingMargin = _bindingMargin;
                        filleredInsideBackCoverPageSet.RightPage.IsLeftPage = false;
                    }
                    pageSets.Add(filleredInsideBackCoverPageSet);
                    newSetStartIndex++;
                }
            }

            // Add the last page set
            PhotoBookPageSetViewModel lastPageSet = existingPageSets[existingPageSets.Count - 1];
            // The old final set is moved rather than rebuilt; the set and both of its pages are
            // renumbered to follow the new spreads.
            lastPageSet.PageSetIndex = newSetStartIndex;
            if (lastPageSet.LeftPage != null)
            {
                lastPageSet.LeftPage.PageSetIndex = newSetStartIndex;
            }
            if (lastPageSet.RightPage != null)
            {
                lastPageSet.RightPage.PageSetIndex = newSetStartIndex;
            }
            pageSets.Add(lastPageSet);

            return pageSets;
        }

        /// <summary>
        /// Rebuilds the existing custom cover photobook product (if it exists) with new detail
        /// such as turning the feature on and off - places the cover page set in the new display collection
        /// </summary>
        protected void AutoFillCovers()
        {
            // check for a source
            SelectedSetIdentifier ssid;
            // Returns at once when State has no SelectedImageSetID. Otherwise it fills the image
            // holes of book page 0 when that page is a Cover and of the last page when it is a
            // BackCover, one new item per hole, taking sources from the selected set in turn;
            // nothing is added when the set has no input sources. Requires at least one book page.
            if (State.Contains("SelectedImageSetID"))
            {
                ssid = (SelectedSetIdentifier)State["SelectedImageSetID"];
            }
            else
            {
                return;
            }

            MIKE mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
            ISelectedSet selectedSet = mike.GetSelectedSet(ssid);
            string destination = (string)State["Destination"];
            string application = State["application-name"].ToString();

            // handle the situation where there are not enough image sources for a single image for each cover
            if (selectedSet.NumberOfInputSourcesInSet > 0)
            {
                // create an image as the first available image and place it on the cover all for each
                // and for each cover
                // get a handle on the first cover and the back cover page

                IPhotoBookPage coverPage = null;
                IPhotoBookPage backCoverPage = null;

                int frontCoverPageIndex = 0;
                int backCoverPageIndex = _pbProdInstance.NumberofPagesInProduct - 1;

                if (_pbProdInstance.GetPhotoBookPage(frontCoverPageIndex).PageType == PhotoBookPageType.Cover)
                {
                    coverPage = _pbProdInstance.GetPhotoBookPage(frontCoverPageIndex);
                }

                if (_pbProdInstance.GetPhotoBookPage(backCoverPageIndex).PageType == PhotoBookPageType.BackCover)
                {
                    backCoverPage = _pbProdInstance.GetPhotoBookPage(backCoverPageIndex);
                }

                // usedIndex is shared by both covers and wraps to 0 after the last source. With
                // three sources, a two-hole cover uses sources 0 and 1 and a two-hole back cover
                // uses 2 and 0; with one source every hole gets source 0.
                int usedIndex = 0;

                if (coverPage != null && coverPage.NumImageHoles > 0)
                {
                    for (int i = 0; i < coverPage.NumImageHoles; i++)
                    {
                        // A failure for one hole is caught and logged and the loop goes on; the
                        // source index still advances, so the next hole uses the next source.
                        try
                        {
                            // try to get each of the product items on the specified input source
                            IProductItem[] pItems = selectedSet.InputSourcesInSet[usedIndex].GetProductItems();

                            // now we have an item, put it on the page
                            IProductItem item = mike.CreateItem((IProductItem)null, selectedSet.InputSourcesInSet[usedIndex], "Write1toDisk", destination, application, null);
                            // CreateItem receives the source, the State Destination and the
                            // application name; the item is added to the page only when it is not
                            // null.
                            if (item != null)
                            {
                                _pbProdInstance.AddProductItemToPage(frontCoverPageIndex, item);
                            }
                        }
                        catch (Exception e)
                        {
                            hq.LogErr("PhotoBookControllerBase: Error adding the copy of the cover page images image source to Mike" + e?.ToString());
                        }

                        if (usedIndex + 1 < selectedSet.NumberOfInputSourcesInSet)
                        {
                            usedIndex++;
                        }
                        else
                        {
                            usedIndex = 0;
                        }
                    }
                }

                
                if (backCoverPage != null && backCoverPage.NumImageHoles > 0)
                {
                    for (int i = 0; i < backCoverPage.NumImageHoles; i++)
                    {
                        try
                        {
                            // try to get each of the product items on the specified input source
                            IProductItem[] pItems = selectedSet.InputSourcesInSet[usedIndex].GetProductItems();

                            // now we have an item, put it on the page
                            IProductItem item = mike.CreateItem((IProductItem)null, selectedSet.InputSourcesInSet[usedIndex], "Write1toDisk", destination, application, null);
                            if (item != null)
                            {
                                _pbProdInstance.AddProductItemToPage(backCoverPageIndex, item);
                            }
                        }
                        catch (Exception e)
                        {
                            hq.LogErr("PhotoBookControllerBase: Error adding the copy of the back cover page images image source to Mike" + e?.ToString());
                        }

                        if (usedIndex + 1 < selectedSet.NumberOfInputSourcesInSet)
                        {
                            usedIndex++;
                        }
                        else
                        {
                            usedIndex = 0;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Removes every product item from the same two pages that AutoFillCovers fills: book page
        /// 0 when it is a Cover and the last page when it is a BackCover. Items are detached from
        /// the page and the book but, unlike RemovePhotoBookProduct, not deleted from MIKE.
        /// Requires a loaded _pbProdInstance with at least one page.
        /// </summary>
        protected void ClearCoverInputs()
        {
            IPhotoBookPage coverPage = null;
            IPhotoBookPage backCoverPage = null;
           
            int coverPageIndex = 0;
            int backCoverPageIndex = _pbProdInstance.NumberofPagesInProduct - 1;

            if (_pbProdInstance.GetPhotoBookPage(coverPageIndex).PageType == PhotoBookPageType.Cover)
            {
                coverPage = _pbProdInstance.GetPhotoBookPage(coverPageIndex);
            }

            if (_pbProdInstance.GetPhotoBookPage(backCoverPageIndex).PageType == PhotoBookPageType.BackCover)
            {
                backCoverPage = _pbProdInstance.GetPhotoBookPage(backCoverPageIndex);
            }
            
            if (coverPage != null && coverPage.Holes.Count > 0)
            {
                try
                {
                    var coverItems = _pbProdInstance.GetProductItemsForPage(coverPageIndex);
                    if (coverItems != null && coverItems.Length > 0)
                    {
                        // Items are removed from the last to the first; a failure is logged and
                        // leaves that page's remaining items in place, while the back cover is
                        // still processed.
                        for (int i = coverItems.Length - 1; i >= 0; i--)
                        {
                            _pbProdInstance.RemoveProductItemFromPage(coverPageIndex, coverItems[i]);
                            _pbProdInstance.RemoveProductItemFromBook(coverItems[i], true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    hq.LogErr("PhotoBookControllerBase: Error removing product item from cover page: " + ex?.ToString());
                }
            }

            if (backCoverPage != null && backCoverPage.Holes.Count > 0)
            {
                try
                {
                    var backCoverItems = _pbProdInstance.GetProductItemsForPage(backCoverPageIndex);
                    if (backCoverItems != null && backCoverItems.Length > 0)
                    {
                        for (int i = backCoverItems.Length - 1; i >= 0; i--)
                        {
                            _pbProdInstance.RemoveProductItemFromPage(backCoverPageIndex, backCoverItems[i]);
                            _pbProdInstance.RemoveProductItemFromBook(backCoverItems[i], true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    hq.LogErr("PhotoBookControllerBase: Error removing product item from back cover page: " + ex?.ToString());
                }
            }
        }

        /// <summary>
        /// returns the view model for the existing inside front cover page, if it exists
        /// </summary>
        /// <param name="existingPageSets"></param>
        /// <returns></returns>
        private static IPhotoBookPageViewModel GetExistingInsideFrontCoverPage(List<PhotoBookPageSetViewModel> existingPageSets)
        {
            // Scans from the first set and returns the first left page typed InsideCover, or null
            // when there is none; the list itself must not be null.
            IPhotoBookPageViewModel retVal = null;

            for (int i = 0; i < existingPageSets.Count; i++)
            {
                if (existingPageSets[i].LeftPage != null)
                {
                    if (existingPageSets[i].LeftPage.PageType == PhotoBookDisplayPageType.InsideCover)
                    {
                        retVal = existingPageSets[i].LeftPage;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// returns the view model for the existing inside back cover page, if it exists
        /// </summary>
        /// <param name="existingPageSets"></param>
        /// <returns></returns>
        private static IPhotoBookPageViewModel GetExistingInsideBackCoverPage(List<PhotoBookPageSetViewModel> existingPageSets)
        {
            // Scans from the last set backwards, so the latest right page typed InsideBackCover is
            // returned; null when none exists.
            IPhotoBookPageViewModel retVal = null;

            for (int i = existingPageSets.Count - 1; i >= 0; i--)
            {
                if (existingPageSets[i].RightPage != null)
                {
                    if (existingPageSets[i].RightPage.PageType == PhotoBookDisplayPageType.InsideBackCover)
                    {
                        retVal = existingPageSets[i].RightPage;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Collects pages that report IsStandardPage in reading order, left before right within
        /// each set; the rebuilders search this list by PageIdentifier to carry images over.
        /// </summary>
        protected virtual List<PhotoBookPageViewModel> GetStandardPages(List<PhotoBookPageSetViewModel> pageSets)
        {
            List<PhotoBookPageViewModel> pages = new List<PhotoBookPageViewModel>();

            foreach (PhotoBookPageSetViewModel pageSet in pageSets)
            {
                if (pageSet.LeftPage != null && pageSet.LeftPage.IsStandardPage)
                {
                    pages.Add(pageSet.LeftPage as PhotoBookPageViewModel);
                }

                if (pageSet.RightPage != null && pageSet.RightPage.IsStandardPage)
                {
                    pages.Add(pageSet.RightPage as PhotoBookPageViewModel);
                }
            }
            return pages;
        }

        /// <summary>
        /// Reads the product property that tells if this product has a title page
        /// </summary>
        protected bool HasTitlePageString()
        {
            // Compares case-insensitively without trimming: True and TRUE count, but true with
            // surrounding spaces or any other word does not, and a missing property gives false.
            string product = PhotoBookHelper.Instance.GetProductProperty(_currentProductID, "HasTitlePage");
            return !string.IsNullOrWhiteSpace(product) && product.ToLower() == "true";
        }


        /// <summary>
        /// Gets the binding margin from the state and returns its double value
        /// </summary>
        /// <returns></returns>
        protected double GetBindingMargin()
        {
            // The State value is unboxed as double, so it has to have been stored as a double; a
            // boxed int or string throws InvalidCastException. Returns 0 when State has no
            // BindingMargin entry.
            double bindingMargin = 0;
            if (State.Contains("BindingMargin"))
            {
                bindingMargin = (double)State["BindingMargin"];
            }
            return bindingMargin;
        }

        /// <summary>
        /// Duplex, Premium and Offsite are each resolved through IsProductPropertyForDest with the
        /// cached product ID and the State object.
        /// </summary>
        protected bool IsProductDuplex()
        {
            return PhotoBookHelper.Instance.IsProductPropertyForDest(_currentProductID, "Duplex", State);
        }

        protected bool IsProductPremium()
        {
            return PhotoBookHelper.Instance.IsProductPropertyForDest(_currentProductID, "Premium", State);
        }

        protected bool IsProductOffsite()
        {
            return PhotoBookHelper.Instance.IsProductPropertyForDest(_currentProductID, "Offsite", State);
        }

        /// <summary>
        /// Any non-empty HasCoverPage value counts, including the text false, but only on a duplex
        /// product; this is why _isCustomCover implies _isDuplex.
        /// </summary>
        protected bool IsProductCustomCover()
        {            
            string covPageInfo = PhotoBookHelper.Instance.GetProductProperty(_currentProductID, "HasCoverPage");
            return IsProductDuplex() && !string.IsNullOrEmpty(covPageInfo);
        }

        /// <summary>
        /// Case-insensitive substring test on the product ID alone: an ID containing LayFlat
        /// anywhere yields true, and no product property is read.
        /// </summary>
        protected bool IsProductLayflat()
        {
            return _currentProductID.ToLower().Contains("layflat");
        }

        /// <summary>
        ///  Returns true if the product has a hole in it indicating cut out
        /// </summary>
        protected bool IsCutoutOn
        {
            // Not cached: each read queries the helper with _pbProdInstance.ProductID, so it
            // throws a NullReferenceException before EnteringForm has loaded the product, and each
            // page-set build sees the current cutout setting.
            get
            {
                return PhotoBookHelper.Instance.GetCutOutInfoForSize(_pbProdInstance.ProductID).IsOn;
            }
        }

        /// <summary>
        /// Chooses a config path by cover mode, clear cover first, then cutout with the WH
        /// sub-keys, otherwise the NH sub-keys, and passes productID as the second argument.
        /// PhotoBookCoverColor in State only changes that second argument: PBColorWhite appends
        /// White, and any other value or no entry leaves productID. For product P1 with a white
        /// cover and neither mode on, the call is Cfg.GetString with
        /// PhotoBookCoverPrivateSettings\CoverKeyNH and P1White.
        /// </summary>
        protected string GetCover(string productID)
        {
            string cover;
            // Clear cover takes precedence over cutout and ignores PhotoBookCoverColor entirely.
            if (IsClearCoverPhotoBook)
            {
                cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\ClearCover_CoverKey", productID);
            }
            else if(IsCutoutOn)
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();

                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\CoverKeyWH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\CoverKeyWH", productID);
                            break;
                    }
                }
                else
                    cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\CoverKeyWH", productID);
            }
            else
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();

                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\CoverKeyNH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\CoverKeyNH", productID);
                            break;
                    } 
                }
                else
                    cover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\CoverKeyNH", productID);
            }
            return cover;
        }

        /// <summary>
        /// Same selection as GetCover, with the sub-keys ClearCover_InsideCoverKey,
        /// InsideCoverKeyWH and InsideCoverKeyNH.
        /// </summary>
        protected string GetInsideCover(string productID)
        {
            string insideCover;
            if (IsClearCoverPhotoBook)
            {
                insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\ClearCover_InsideCoverKey", productID);
            }
            else if (IsCutoutOn)
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();
                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\InsideCoverKeyWH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\InsideCoverKeyWH", productID);
                            break;
                    }
                }
                else
                    insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\InsideCoverKeyWH", productID);
            }
            else
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();

                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\InsideCoverKeyNH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\InsideCoverKeyNH", productID);
                            break;
                    } 
                }
                else
                    insideCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\InsideCoverKeyNH", productID);
            }
            return insideCover;
        }

        /// <summary>
        /// Same selection as GetCover, with the sub-keys ClearCover_BackCoverKey, BackCoverKeyWH
        /// and BackCoverKeyNH.
        /// </summary>
        protected string GetBackCover(string productID)
        {
            string backCover;
            if (IsClearCoverPhotoBook)
            {
                backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\ClearCover_BackCoverKey", productID);
            }
            else if (IsCutoutOn)
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();

                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackCoverKeyWH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackCoverKeyWH", productID);
                            break;
                    }
                }
                else
                    backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackCoverKeyWH", productID);
            }
            else
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();

                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackCoverKeyNH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackCoverKeyNH", productID);
                            break;
                    } 
                }
                else
                    backCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackCoverKeyNH", productID);
            }
            return backCover;
        }


        /// <summary>
        /// Same selection as GetCover; note that these sub-keys put Back before InsideCover:
        /// ClearCover_BackInsideCoverKey, BackInsideCoverKeyWH and BackInsideCoverKeyNH.
        /// </summary>
        protected string GetInsideBackCover(string productID)
        {
            string insideBackCover;
            if (IsClearCoverPhotoBook)
            {
                insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\ClearCover_BackInsideCoverKey", productID);
            }
            else if (IsCutoutOn)
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();
                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackInsideCoverKeyWH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackInsideCoverKeyWH", productID);
                            break;
                    }
                }
                else
                    insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackInsideCoverKeyWH", productID);
            }
            else
            {
                if (State.Contains("PhotoBookCoverColor"))
                {
                    string coverColor = State["PhotoBookCoverColor"].ToString();

                    switch (coverColor)
                    {
                        case "PBColorWhite":
                            insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackInsideCoverKeyNH", productID + "White");
                            break;
                        case "PBColorBlack":
                        default:
                            insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackInsideCoverKeyNH", productID);
                            break;
                    } 
                }
                else
                    insideBackCover = Cfg.GetString(COVER_PRIVATE_SETTINGS_PB + "\\BackInsideCoverKeyNH", productID);
            }
            return insideBackCover;
        }

        /// <summary>
        /// Gets a flag indicating if this photo book contains the clear cover option
        /// </summary>
        public bool IsClearCoverPhotoBook
        {
            // True only when the helper reports clear cover as available for the loaded product
            // and its size info is switched on; re-evaluated on each read and needs
            // _pbProdInstance loaded.
            get
            {
                return (PhotoBookHelper.Instance.IsClearCoverAvailable(_pbProdInstance.ProductID) && PhotoBookHelper.Instance.GetClearCoverInfoForSize(_pbProdInstance.ProductID).IsOn);
            }
        }

        /// <summary>
        /// Renders the resolution of image requested for each page in the photobook product
        /// </summary>
        /// <param name="resolution"></param>
        /// <param name="isAsync"></param>
        protected virtual void RenderPageSets(ImageSize resolution, bool isAsync = true)
        {
            // Requests renders for each set in PageSets, which must already be assigned; isAsync
            // is handed through to each page's refresh call.
            for (int i = 0; i < _pageSets.Count; i++)
            {
                RenderPageSet(_pageSets[i], resolution, isAsync);
            }
        }

        /// <summary>
        /// Renders the resolution of image requested for each page in the photobook product
        /// </summary>
        /// <param name="resolution"></param>
        /// <param name="isAsync"></param>
        protected virtual void RenderPageSet(PhotoBookPageSetViewModel pageSet, ImageSize resolution, bool isAsync = true)
        {
            // Left pages are rendered only in duplex books, since the simplex left slot holds a
            // placeholder or cover image. A page is refreshed only when it still needs the
            // requested resolution, is not already waiting for it, and is a standard or CTS page,
            // so cover images are left alone. Thumbnail requests refresh the thumbnail; any other
            // size refreshes the full page image.
            if (pageSet != null)
            {
                // first, left page
                if (_isDuplex)
                {
                    if (pageSet.LeftPage != null)
                    {
                        if (pageSet.LeftPage.NeedsRendering(resolution) && !pageSet.LeftPage.IsWaitingToRender(resolution))
                        {
                            if (pageSet.LeftPage.IsStandardPage || pageSet.LeftPage.IsCTSPage)
                            {
                                // request resolution
                                if (resolution == ImageSize.Thumbnail)
                                {
                                    pageSet.LeftPage.RefreshPageThumbnailImage(isAsync);
                                }
                                else
                                {
                                    pageSet.LeftPage.RefreshPageImage(isAsync);
                                }
                            }
                        }
                    }
                }

                if (pageSet.RightPage != null)
                {
                    if (pageSet.RightPage.NeedsRendering(resolution) && !pageSet.RightPage.IsWaitingToRender(resolution))
                    {
                        if (pageSet.RightPage.IsStandardPage || pageSet.RightPage.IsCTSPage)
                        {
                            // request resolution
                            if (resolution == ImageSize.Thumbnail)
                            {
                                pageSet.RightPage.RefreshPageThumbnailImage(isAsync);
                            }
                            else
                            {
                                pageSet.RightPage.RefreshPageImage(isAsync);
                            }
                        }
                    }
                }
            }          
        }

        /// <summary>
        /// Unlike RenderPageSet, left pages are checked in simplex books too; each waiting page is
        /// cast to PhotoBookPageViewModel to reach RemoveFromRenderQ.
        /// </summary>
        protected virtual void StopRenderingPageSets(ImageSize resolution)
        {
            // pull all of the pages in progress out of the shared Q
            if (_pageSets != null && _pageSets.Count > 0)
            {
                for (int i = 0; i < _pageSets.Count; i++)
                {
                    PhotoBookPageSetViewModel pageSet = _pageSets[i];
                    if (pageSet.LeftPage != null)
                    {
                        if (pageSet.LeftPage.IsWaitingToRender(resolution))
                        {
                            (pageSet.LeftPage as PhotoBookPageViewModel).RemoveFromRenderQ(resolution);
                        }
                    }
                    if (pageSet.RightPage != null)
                    {

                        if (pageSet.RightPage.IsWaitingToRender(resolution))
                        {
                            (pageSet.RightPage as PhotoBookPageViewModel).RemoveFromRenderQ(resolution);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears all of the cached page thumbnails to yield memory usage
        /// </summary>
        protected virtual void ClearPageSetRenders()
        {
            // Static images are kept. Left pages are cleared only in duplex books, matching
            // RenderPageSet, so in simplex books no left page is cleared.
            for (int i = 0; i < _pageSets.Count; i++)
            {
                if (_isDuplex)
                {
                    if (_pageSets[i].LeftPage != null && !_pageSets[i].LeftPage.IsStaticImage)
                    {
                        _pageSets[i].LeftPage.ClearPageImages();
                    }
                }

                if (_pageSets[i].RightPage != null && !_pageSets[i].RightPage.IsStaticImage)
                {
                    _pageSets[i].RightPage.ClearPageImages();
                }
            }
        }

        #endregion
        #region Protected Members

        /// <summary>
        /// Loaded by EnteringForm and set to null by RemovePhotoBookProduct; the builders and cover
        /// methods dereference it without a check.
        /// </summary>
        protected IPhotoBookProductInstance _pbProdInstance;
        protected string _currentProductID;
        /// <summary>
        /// -1 means no page set is selected, so CurrentPageSet starts as null.
        /// </summary>
        protected int _currentPageSetIndex = -1;
        /// <summary>
        /// Backing field for PageSets; nothing in this class assigns it except the PageSets setter.
        /// </summary>
        protected ObservableCollection<PhotoBookPageSetViewModel> _pageSets;
        protected System.Windows.Size _productSize;
        protected bool _isDuplex;
        protected bool _isCustomCover;
        /// <summary>
        /// 0 by 0 when no cover product size was found; in this class only
        /// CreateCustomCoverPageSets reads it, and only when both dimensions are positive.
        /// </summary>
        protected System.Windows.Size _customCoverSize;
        protected bool _hasTitlePage;
        /// <summary>
        /// Copied into the BindingMargin of content and inside cover view models, including reused
        /// ones in the rebuilders; the front and back cover sets do not receive it.
        /// </summary>
        protected double _bindingMargin;
        protected bool _isLayflat;
        #endregion
        #region Private

        #endregion
    }
}
