/*
 * Represents one multi-page order product as a bundle product info plus an ordered list of page
 * product infos, each wrapped in a MultiPageProdInfo that pairs the page with the product items
 * placed on it. The constructor reads the bundle's page count and its page, cover and
 * additional-page product identifiers from product bundle and product property rows, then puts the
 * bundle info in the cart straight away. Pages are added, inserted, moved and removed by index.
 * The item methods keep each wrapper's Items list in step with its page's inputs and also register
 * items with the base instance. Setting Quantity from zero to positive moves every page into the
 * cart, and setting it back to zero takes them out. Copy counts and global attributes are spread
 * over all pages, conversion errors are gathered from them, and PrepareForOrderCreation copies
 * stored global attributes onto pages and stamps each page's sort data.
 */
using System;
using Velneto.RetailPlatform.ProductDefinitions;
using System.Collections;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.MIKEObjects
{
	[Serializable]
	public partial class MultiPageProductInstance : ProductInstance, IMultiPageProductInstance4, IComparer
	{
		[NonSerialized]
		protected LoggingHelper _eventLogger;
		/// <summary>
		/// Image holes per page, taken from the page product's definition; IsPageFull compares
		/// against it on every page except page 0.
		/// </summary>
		protected int _currentlyMaxItemsPerPage;
		/// <summary>
		/// Product info for the bundle itself; it is created with quantity 1 and the shared
		/// modifier collection, added to the cart in the constructor and removed in Dispose.
		/// </summary>
		protected IProductInfo _bundlePI;
		/// <summary>
		/// Ordered MultiPageProdInfo wrappers, one per page; the list position is the page index
		/// that every page method takes.
		/// </summary>
		protected ArrayList _pageProductInfoObjects;
		protected IModifierCollection _ProductModifierCollection;
		/// <summary>
		/// Index into _pageProductInfoObjects used by ProductInfo and the current-page methods;
		/// setting it does not check the list bounds.
		/// </summary>
		protected int _currentPageIndex;
		/// <summary>
		/// Attributes stored by SetAttribute and SetGlobalAttribute, which ApplyGlobalAttributes
		/// copies onto every page.
		/// </summary>
		protected Hashtable _globalAttributes;
		protected int _maxItems;
		/// <summary>
		/// Taken from the cart once per instance, stamped on the bundle and on every page as
		/// MultiPageGroupNumber, and used to name the page sort data.
		/// </summary>
		protected int _multiPageGroupNumber;
		/// <summary>
		/// Page count from the bundle row; it stays 1 when no bundle row is found. Pages created
		/// beyond it use the additional page product.
		/// </summary>
		protected int _numberOfPagesInBundle = 1;
		private int _origPagesInBundle = 1;
		protected bool _isDuplexProduct;
		protected bool _isPremiumProduct;
		protected bool _isOffsiteProduct;
		protected string _bundlePageProductIndentifier;
		protected string _additionalPageProductIdentifier;
		protected string _coverPageProductIdentifier;

		public MultiPageProductInstance(string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName, ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath) : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
		{
			_pageProductInfoObjects = new ArrayList();
			_ProductModifierCollection = new ModifierCollection();

			// The group number is read before any product info is created, so the bundle and all
			// pages share it.
			IShoppingCart2 thisCart = (IShoppingCart2)_session.GetBusinessObject("shopping-cart");
			_multiPageGroupNumber = thisCart.NextMultiPageGroupNumber;
			_bundlePI = CreateProductInfo(ProductID, ProductDestination, 1, _ProductModifierCollection);
			IOrderAccessor orderAccessor = (IOrderAccessor)Session.GetBusinessObject("order-accessor");
			_bundlePI.SetAttribute("MultiPageGroupNumber", _multiPageGroupNumber);

			// Need to use IBO here because there is currently no accessor for bundle information
			IBOFactory factory = new BOFactory();
			IRowCollection rowSource = (IRowCollection)factory.GetBO("ProductBundleCollection", true);

			IRow[] rows;

			// When the collection holds no rows yet, GetRows with true runs the filter; otherwise
			// FindRows searches the rows already held. EscapeFilterValue doubles quotes so the ID
			// and destination stay inside their filter literals.
			if (rowSource.RowCount == 0)
				rows = rowSource.GetRows(true, "BundleName = '" + EscapeFilterValue(ProductID) + "' and Destination = '" + EscapeFilterValue(ProductDestination) + "'");
			else
				rows = rowSource.FindRows("BundleName = '" + EscapeFilterValue(ProductID) + "' and Destination = '" + EscapeFilterValue(ProductDestination) + "'");

			int bundleGroupId = 0;

			if (rows.Length == 0)
			{
				// With no row the bundle group id stays 0 and the page count stays 1, and
				// construction carries on.
				EventLogger.LogErr("MultiPageProductInstance::Constructor - No bundle definition for " + ProductID + " where destination = " + ProductDestination);
			}
			else
			{
				// Only the first matching row is used; extra rows are only logged as a warning.
				bundleGroupId = (int)rows[0]["BundleGroupId"];

				if (rows.Length > 1)
				{
					EventLogger.LogWarn("MultiPageProductInstance::Constructor - more than one bundle entry for " + ProductID + " where destination = " + ProductDestination);
				}
				((IProductInfo2)_bundlePI).BundleGroupId = bundleGroupId;
				_numberOfPagesInBundle = (int)rows[0]["Quantity"];
				_origPagesInBundle = _numberOfPagesInBundle;
			}

			// The bundle info is added whatever the Quantity, unlike pages, which join the cart
			// only once Quantity is positive. AddProductInfoToCart still skips it when
			// AllowProductInShoppingCart is false.
			AddProductInfoToCart(_bundlePI);

			IRowCollectionBase rowsProductProps = (IRowCollectionBase)factory.GetBO("ProductPropertyCollection");

			// Each of the three lookups below appends its property name to this prefix as a quoted
			// literal.
			string rowFilter = "ProductIdentifier = '" + EscapeFilterValue(ProductID) + "' AND Destination = '" + EscapeFilterValue(ProductDestination) + "' AND PropertyName = ";

			// BundlePageProductIdentifier is the product identifier of the "page" product for this multipage product, good example is 11x14 MultiPage which has a page product of 11x14 Page
			_bundlePageProductIndentifier = ProductID + "Page";
			// Each lookup keeps the ProductID-based default when no row matches, and otherwise
			// takes the first row's PropertyValue.
			rows = rowsProductProps.GetRows(true, rowFilter + "'BundlePageProductIdentifier'");
			if (rows.Length > 0)
				_bundlePageProductIndentifier = (string)rows[0]["PropertyValue"];

			// AdditionalPageProductIdentifier is the product identifier of the "page" product for this multipage product that is additional pages on a cover product, it will be something like 8x11 AdditionalPage
			_additionalPageProductIdentifier = ProductID + "AdditionalPage";
			rows = rowsProductProps.GetRows(true, rowFilter + "'AdditionalPageProductIdentifier'");
			if (rows.Length > 0)
				_additionalPageProductIdentifier = (string)rows[0]["PropertyValue"];

			// CoverPageProductIdentifier is the product identifier of the "page" product for this multipage product that is a cover page product, it will be something like 8x11 Cover Page
			_coverPageProductIdentifier = ProductID + "CoverPage";
			rows = rowsProductProps.GetRows(true, rowFilter + "'CoverPageProductIdentifier'");
			if (rows.Length > 0)
				_coverPageProductIdentifier = (string)rows[0]["PropertyValue"];

			// Each flag is true only when the destination property is exactly the lowercase string
			// "true".
			_isDuplexProduct = (DestinationMgr.Mgr.GetPropertyForDestination(ProductDestination, "Duplex") == "true") ? true : false;
			_isPremiumProduct = (DestinationMgr.Mgr.GetPropertyForDestination(ProductDestination, "Premium") == "true") ? true : false;
			_isOffsiteProduct = (DestinationMgr.Mgr.GetPropertyForDestination(ProductDestination, "Offsite") == "true") ? true : false;

			// The number of inputs per page is controlled by the
			// Page Product that defines the bundle
			_currentlyMaxItemsPerPage = ProductDefinitions.GetDefinition(_bundlePageProductIndentifier).ImageHoleCount;

			// Worked example: a page product with 4 holes and a bundle of 10 pages gives a limit
			// of 40 items.
			_maxItems = _currentlyMaxItemsPerPage*_numberOfPagesInBundle;

			// Any product ID containing "DuplexGreeting" gets a fixed limit of 10 in place of the
			// computed value.
			if (ProductID.Contains("DuplexGreeting"))
			{
				_maxItems = 10;
			}

			_globalAttributes = new Hashtable();
		}
		/// <summary>
		/// Returns at once when already disposed. The bundle info leaves the cart first, and the
		/// pages leave only when Quantity is positive, since only then were they added. Then page
		/// and bundle infos are disposed and the page list is set to null.
		/// </summary>
		public override void Dispose()
		{
			if (_disposed)
				return;

			RemoveProductFromCart(_bundlePI);
			if (Quantity > 0)
				TakeProductOutOfCart();

			DisposeProducts();

			_pageProductInfoObjects = null;

			base.Dispose ();

			_disposed = true;
		}

		/// <summary>
		/// DisposeProducts - called by Dispose() to dispose products owned by this product instance
		/// </summary>
		/// <remarks>
		/// this should dispose all the product infos that are used in this instance
		/// </remarks>
		protected virtual void DisposeProducts()
		{
			if (_pageProductInfoObjects == null)
				return;

			IDisposable pageDisposable = null;
			for (int i = 0;i<_pageProductInfoObjects.Count;i++)
			{
				// Only pages that implement IDisposable are disposed. The list is cleared
				// afterwards and the bundle info is disposed last.
				pageDisposable = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page as IDisposable;
				if (pageDisposable != null)
					pageDisposable.Dispose();
			}
			_pageProductInfoObjects.Clear();

			pageDisposable = _bundlePI as IDisposable;
			if (pageDisposable != null)
				pageDisposable.Dispose();
		}

		public override IModifierCollection Modifiers
		{
			get
			{
				return _ProductModifierCollection;
			}
		}

		public override IRenderable RenderProduct()
		{
			return this;
		}

		/// <summary>
		/// Returns the page at _currentPageIndex, so base-class code written for a single product
		/// info acts on the current page. ArrayList throws ArgumentOutOfRangeException when the
		/// index is outside the list.
		/// </summary>
		protected override IProductInfo ProductInfo
		{
			get
			{
				return ((MultiPageProdInfo)_pageProductInfoObjects[_currentPageIndex]).Page;
			}
		}

		public override int MaxItems
		{
			get
			{
				return _maxItems;
			}
		}
		/// <summary>
		/// Replaces the limit computed in the constructor. In this class _maxItems is set only
		/// there and here, so page changes do not recompute it.
		/// </summary>
		public void SetMaxItems(int val)
		{
			_maxItems = val;
		}

		protected override LoggingHelper EventLogger
		{
			get
			{
				// Built lazily because the field is NonSerialized: after deserialization it is
				// null, and the first use creates a new helper.
				return _eventLogger = _eventLogger ?? new LoggingHelper("MultiPageProductInstance");
			}
		}

		/// <summary>
		/// PerformResolutionAudit - default method for validating resolution warning audit data
		/// </summary>
		/// <remarks>
		/// MultiPageProducts need a custom method and require their derived classes to override this method
		/// </remarks>
		protected override void PerformResolutionAudit()
		{
			// Sets Passed without examining any page.
			ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Passed;
		}

		/// <summary>
		/// ApplyGlobalAttributes runs first, so attributes stored through SetAttribute reach every
		/// page before the order is created.
		/// </summary>
		public override void PrepareForOrderCreation()
		{
			ApplyGlobalAttributes();
			for (int i = 0; i < _pageProductInfoObjects.Count; i++)
			{
				Velneto.PM.ShoppingCart.IKpkProductData pageIKpk = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page as Velneto.PM.ShoppingCart.IKpkProductData;
				if (pageIKpk != null)
				{
					// Pages that implement IKpkProductData get their list position as
					// InputSourceID, plus a collection name built from the group number padded to
					// ten digits. For example, group 42 gives "0000000042-MultiPageSortData", so
					// all pages of one product share a collection and sort by index.
					pageIKpk.InputSourceID = i;
					pageIKpk.InputSourceCollectionName = _multiPageGroupNumber.ToString("D10") + "-MultiPageSortData";
				}
			}
		}
		/// <summary>
		/// Pads the page's Items list with nulls up to inputIndex, stores the item there and adds
		/// its converted input to the page. Callers pass the current Items.Count, so the item is
		/// appended: with 2 items and inputIndex 2, one null is added and then overwritten at index
		/// 2.
		/// </summary>
		protected void ConnectItemToProduct(MultiPageProdInfo product, IProductItem item, int inputIndex)
		{

			// An empty list gets one slot first so that index 0 exists when inputIndex is 0.
			if (product.Items.Count == 0)
				product.Items.Add(null);
			for (int i = product.Items.Count; i < inputIndex + 1; i++)
				product.Items.Add(null);

			product.Items[inputIndex] = item;
			product.Page.AddInput(ConvertItemToInput(item));

		}
		/// <summary>
		/// Registers the item with the base instance, then appends it to the current page.
		/// </summary>
		public void AddProductItemToCurrentPage(IProductItem item)
		{
			base.AddProductItem(item);

			ConnectItemToProduct((MultiPageProdInfo)_pageProductInfoObjects[CurrentPageIndex], item, ((MultiPageProdInfo)_pageProductInfoObjects[CurrentPageIndex]).Items.Count);
		}

		/// <summary>
		/// Registers the item with the base instance, then appends it to the page at pageIndex; an
		/// out-of-range pageIndex throws from the ArrayList.
		/// </summary>
		public virtual void AddProductItemToPage(int pageIndex, IProductItem item)
		{
			base.AddProductItem(item);

			ConnectItemToProduct((MultiPageProdInfo)_pageProductInfoObjects[pageIndex], item, ((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Items.Count);
		}

		/// <summary>
		/// Places the item at a fixed slot, padding with nulls, and sets the page input at that
		/// slot directly. A null item leaves an empty slot and is not registered with the base
		/// instance.
		/// </summary>
		public void InsertProductItemIntoPage(int pageIndex, int inputIndex, IProductItem item)
		{
			MultiPageProdInfo pageProductInfo = (MultiPageProdInfo)_pageProductInfoObjects[pageIndex];

			if (item != null)
				base.AddProductItem(item);

			while (pageProductInfo.Items.Count <= inputIndex)
				pageProductInfo.Items.Add(null);
			pageProductInfo.Items[inputIndex] = item;
			pageProductInfo.Page[inputIndex] = item != null ? ConvertItemToInput(item) : null;
		}

		/// <summary>
		/// Does nothing when inputIndex is past the end of the Items list. With bLeaveHole the slot
		/// and the page input become null, so later items keep their positions. Otherwise both are
		/// removed and later items shift down by one; for example, removing index 1 of [A,B,C]
		/// leaves [A,C].
		/// </summary>
		public virtual void RemoveProductItemFromPage(int pageIndex, int inputIndex, bool bLeaveHole)
		{
			MultiPageProdInfo pageProductInfo = (MultiPageProdInfo)_pageProductInfoObjects[pageIndex];
			
			if (inputIndex >= pageProductInfo.Items.Count)
				return;
			
			IProductItem item = pageProductInfo.Items[inputIndex] as IProductItem;

			if (item != null)
				base.RemoveProductItem(item);

			if (bLeaveHole)
			{
				pageProductInfo.Items[inputIndex] = null;
				pageProductInfo.Page[inputIndex] = null;
			}
			else
			{
				pageProductInfo.Items.RemoveAt(inputIndex);
				pageProductInfo.Page.RemoveInputAt(inputIndex);
			}

		}

		/// <summary>
		/// The item leaves the base instance even when it is not on that page. On the page its last
		/// occurrence is removed from Items, and its input is removed by value through
		/// RemoveInputNoHoles rather than by slot.
		/// </summary>
		public virtual void RemoveProductItemFromPage(int pageIndex, IProductItem item)
		{
			base.RemoveProductItem(item);

			MultiPageProdInfo pageProductInfo = (MultiPageProdInfo)_pageProductInfoObjects[pageIndex];
			int index = pageProductInfo.Items.LastIndexOf(item);

			if (index < 0)
				return;

			pageProductInfo.Items.RemoveAt(index);
			pageProductInfo.Page.RemoveInputNoHoles(ConvertItemToInput(item));
		}
		/// <summary>
		/// Returns null both for slots past the end and for hole slots.
		/// </summary>
		public IProductItem ProductItemAt(int pageIndex, int inputIndex)
		{
			MultiPageProdInfo pageProductInfo = (MultiPageProdInfo)_pageProductInfoObjects[pageIndex];

			if (inputIndex >= pageProductInfo.Items.Count)
				return null;

			return pageProductInfo.Items[inputIndex] as IProductItem;
		}
		public override int Quantity
		{
			get
			{
				return _productQuantity;
			}

			set
			{
				// Only a change between zero and positive moves pages. Going from 0 to 3 runs
				// SetupAddedProduct and moves every page and item file into the cart; 3 to 0 takes
				// the pages out; 3 to 5 only updates copy counts. The bundle entry, when set, is
				// told after the copy counts are updated.
				if (_productQuantity == 0 && value > 0)
				{
					SetupAddedProduct();
					MoveProductIntoCart();
				}
				else if (_productQuantity > 0 && value == 0)
					TakeProductOutOfCart();

				_productQuantity = value;

				SetNumberOfCopiesOnProduct();

				if (_productBundleEntry != null)
				{
					_productBundleEntry.ProductQuantityChanged(this);
				}
			}
		}

		/// <summary>
		/// Adds every page info to the cart and starts copying the source file of each non-null
		/// product item ID; the bundle info is added separately, in the constructor.
		/// </summary>
		protected override void MoveProductIntoCart()
		{
			for (int i = 0; i < _pageProductInfoObjects.Count; i++)
			{
				AddProductInfoToCart( ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page);
			}
			for (int i = 0; i < _productItemIDs.Count; i++)
			{
				if (_productItemIDs[i] != null)
				{
					InitiateCopyOfInputSourceFile((ProductItemIdentifier)_productItemIDs[i]);
				}
			}
		}

		/// <summary>
		/// Runs MoveProductIntoCart again without checking Quantity.
		/// </summary>
		public virtual void UpdateForCart()
		{
			MoveProductIntoCart();
		}

		protected void RemoveProductInfosFromCart()
		{
			for (int i = 0; i < _pageProductInfoObjects.Count; i++)
			{
				RemoveProductFromCart(((MultiPageProdInfo)_pageProductInfoObjects[i]).Page);
			}
		}

		/// <summary>
		/// Adds one page by index, whatever the Quantity.
		/// </summary>
		public virtual void AddProductInfoToCart(int index)
		{
			AddProductInfoToCart(((MultiPageProdInfo)_pageProductInfoObjects[index]).Page);
		}

		/// <summary>
		/// Does nothing when AllowProductInShoppingCart is false. Any exception from the session or
		/// cart is logged and swallowed, so callers cannot tell whether the info was added.
		/// </summary>
		protected virtual void AddProductInfoToCart(IProductInfo prodInfo)
		{
			if (AllowProductInShoppingCart == true)
			{
				try
				{
					IShoppingCart shoppingCart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");

					int beforeIndex = -1;

					if (_orderSequenceMgr != null)
					{
						//
						// Order sequence mgr keeps track of where the associated order product (mike product instance) resides in the shopping sart
						// and assigns a sequence code that allows us to locate it for resequencing
						//
						beforeIndex = _orderSequenceMgr.CartIndexForInstance(this);
					}

					// A negative index, or no sequence manager, appends to the cart. Otherwise the
					// info is inserted before the cart index the sequence manager reports for this
					// instance.
					if (beforeIndex < 0)
						shoppingCart.AddProduct(prodInfo);
					else
						shoppingCart.AddProductBefore(beforeIndex, prodInfo);
				}
				catch (Exception e)
				{
					EventLogger.LogErr("MultiPageProductInstance:AddProductInfoToCart - exception accessing the shopping cart session object to add a product, exception = " + e.ToString());
				}
			}
		}

		/// <summary>
		/// Removes only the pages; the bundle info stays in the cart until Dispose.
		/// </summary>
		protected override void TakeProductOutOfCart()
		{
			for (int i = 0; i < _pageProductInfoObjects.Count; i++)
				RemoveProductFromCart(((MultiPageProdInfo)_pageProductInfoObjects[i]).Page);
		}

		protected override void SetNumberOfCopiesOnProduct()
		{
			// The bundle and every page get the instance Quantity as their copy count.
			_bundlePI.NumberOfCopies = Quantity;

			for (int i = 0; i < _pageProductInfoObjects.Count; i++)
			{
				((MultiPageProdInfo)_pageProductInfoObjects[i]).Page.NumberOfCopies = Quantity;
			}
		}

		/// <summary>
		/// Setting Quantity to 0 takes the pages out of the cart first; each page is then removed
		/// from the order, and a null page is logged.
		/// </summary>
		public override void RemoveProductFromOrder()
		{
			Quantity = 0;

			for (int i = 0; i < _pageProductInfoObjects.Count; i++)
			{
				IConvertObject conversionObj = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page;
				if (conversionObj != null)
					conversionObj.RemoveObjectFromOrder();
				else
					EventLogger.LogErr("MultiPageProductInstance:RemoveProductFromOrder - the IProductInfo object does not support the IConvertObject interface");
			}
		}

		/// <summary>
		/// Stops at the first page that fails ProductErrorAudit; a product with no pages reports no
		/// error.
		/// </summary>
		public override bool ErrorExistsForProduct
		{
			get
			{
				bool errorsFound = false;

				for (int i = 0; i < _pageProductInfoObjects.Count; i++)
				{
					if (ProductErrorAudit(((MultiPageProdInfo)_pageProductInfoObjects[i]).Page))
					{
						errorsFound = true;
						break;
					}
				}
				return errorsFound;
			}
		}

		/// <summary>
		/// Only stores the value; pages receive it when ApplyGlobalAttributes runs in
		/// PrepareForOrderCreation, whereas SetGlobalAttribute applies it at once.
		/// </summary>
		public override void SetAttribute(string attrName, object attrValue)
		{
			_globalAttributes[attrName] = attrValue;
		}

		protected void ApplyGlobalAttributes()
		{
			//Apply Global Attributes to each instance:
			try
			{
				for (int i = 0; i < _pageProductInfoObjects.Count; i++)
				{
					foreach ( string key in _globalAttributes.Keys )
					{
						((MultiPageProdInfo)_pageProductInfoObjects[i]).Page.SetAttribute(key, _globalAttributes[key]);
                    }
                }
            }
            catch (Exception)
            {
                // A failure on any page or key ends the whole loop, so later pages and keys are
                // not set; the exception is logged with a fixed message and not rethrown.
                EventLogger.LogErr("ApplyGlobalAttributes - at least one of the attributes was not a string type");
            }
		}

		/// <summary>
		/// Acts on the page at _currentPageIndex through ProductInfo.
		/// </summary>
		public virtual void SetAttributeForCurrentPage(string attrName, object attrValue)
		{
			ProductInfo.SetAttribute(attrName, attrValue);
		}

		public virtual void SetAttributeAtPage(int pageIndex, string attrName, object attrValue)
		{
			((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Page.SetAttribute(attrName, attrValue);
		}

		/// <summary>
		/// Casts the page to IShoppingCartItem directly, so a page without that interface throws
		/// InvalidCastException.
		/// </summary>
		public virtual object GetAttributeAtPage(int pageIndex, string attrName)
		{
			return ((IShoppingCartItem)((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Page).GetAttribute(attrName);
		}

		public override ConversionErrorType LastErrorForProduct
		{
			get
			{
				// Combines every page's last conversion error through WorstConversionError and
				// stops early at ERROR_FATAL, since nothing ranks higher. Pages that are not
				// IConvertObject are skipped, and a null list gives ERROR_NONE.
				ConversionErrorType errors = ConversionErrorType.ERROR_NONE;

				if (_pageProductInfoObjects != null)
				{
					for (int i = 0; i < _pageProductInfoObjects.Count; i++)
					{

						IConvertObject conversionObject = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page as IConvertObject;
						if (conversionObject != null)
						{
							ConversionErrorType error = conversionObject.LastConversionError;

							//break out of the loop once we get fatal to save some time
							if (error != ConversionErrorType.ERROR_NONE)
							{
								errors = WorstConversionError(errors, error);
								if (errors == ConversionErrorType.ERROR_FATAL)
									break;
							}
						}
					}
				}
				return errors;
			}
		}

		/// <summary>
		/// Maps a product-wide input index onto a page by summing each page's
		/// CurrentNumberOfInputs. Example: with pages of 3 and 4 inputs and index 5, page 0 ends at
		/// 3 and 5 &gt; 2, so start becomes 3. Page 1 ends at 7 and 5 &lt;= 6, so page 1 is asked
		/// for its input 2.
		/// </summary>
		public override ConversionErrorType GetLastConversionErrorForInput(int index)
		{
			ConversionErrorType errors = ConversionErrorType.ERROR_NONE;

			try
			{
				int endInput = 0;
				int startInput = 0;

				int inputIndex = 0;
				IConvertProduct conversionProductPage = null;


				for (int i = 0; i < _pageProductInfoObjects.Count; i++)
				{
					endInput = startInput + ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page.CurrentNumberOfInputs;

					if (index <= endInput - 1)
					{
						conversionProductPage = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page as IConvertProduct;
						inputIndex = index - startInput;
						break;
					}
					else
					{
						startInput += ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page.CurrentNumberOfInputs;
					}
				}

				// An index past all inputs, or a matching page that is not IConvertProduct, throws
				// here. The catch logs it and returns ERROR_NONE, so callers never see the
				// exception.
				if (conversionProductPage == null)
				{
					throw new ArgumentOutOfRangeException("index", index, "Invalid index, total inputs to Page products = " + startInput.ToString());
				}

				errors = conversionProductPage.GetLastConversionErrorForInput(inputIndex);
			}
			catch (Exception e)
			{
				EventLogger.LogErr("GetLastConversionErrorForInput - exception getting conversion error for input, exception = " + e.ToString());
				errors = ConversionErrorType.ERROR_NONE;
			}
			return errors;
		}

		/// <summary>
		/// Acts on the current page only. The item leaves the base instance and, if found, its last
		/// occurrence leaves the current page's Items and inputs.
		/// </summary>
		public override void RemoveProductItem(IProductItem item)
		{
			base.RemoveProductItem(item);

			MultiPageProdInfo prodInfo = (MultiPageProdInfo)_pageProductInfoObjects[CurrentPageIndex];
			int index = prodInfo.Items.LastIndexOf(item);

			if (index < 0)
				return;

			prodInfo.Items.RemoveAt(index);
			prodInfo.Page.RemoveInputNoHoles( ConvertItemToInput( item ) );
		}

		/// <summary>
		/// Empty override: no inputs are removed here. Page inputs are removed by the item and page
		/// removal methods in this class.
		/// </summary>
		protected override void RemoveInputsFromProductInfo()
		{
		}

		/// <summary>
		/// Copies the current page's Items, including null hole slots, into a new array, so
		/// changing the array does not change the page's list.
		/// </summary>
		public virtual IProductItem[] GetProductItemsForCurrentPage()
		{
			IProductItem[] items = new IProductItem[((MultiPageProdInfo)_pageProductInfoObjects[CurrentPageIndex]).Items.Count];

			for (int i = 0; i < items.Length; i++)
			{
				items[i] = (IProductItem)((MultiPageProdInfo)_pageProductInfoObjects[CurrentPageIndex]).Items[i];
			}

			return items;
		}

		/// <summary>
		/// Same copy as for the current page, for the page at pageIndex.
		/// </summary>
		public virtual IProductItem[] GetProductItemsForPage(int pageIndex)
		{
			IProductItem[] items = new IProductItem[((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Items.Count];

			for (int i = 0; i < items.Length; i++)
			{
				items[i] = (IProductItem)((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Items[i];
			}

			return items;
		}

		/// <summary>
		/// Creative content goes to the bundle info, not to the pages; returns false when the
		/// bundle info is not IProductInfo16.
		/// </summary>
		public override bool AddCreativeContent(CreativeContent newCreativeContent)
		{
			bool m_bProductModified = false;

			IProductInfo16 prodInfoContent = _bundlePI as IProductInfo16;

			if (prodInfoContent != null)
			{
				m_bProductModified = prodInfoContent.CreativeContentItems.AddCreativeContent(newCreativeContent);
			}
			return m_bProductModified;
		}

		#region IComparer Members

		/// <summary>
		/// Orders product item IDs by their items' InputSourceID. A non-ID argument, or an ID with
		/// no item, compares as equal and returns 0.
		/// </summary>
		public virtual int Compare(object x, object y)
		{
			ProductItemIdentifier xPin = x as ProductItemIdentifier;
			ProductItemIdentifier yPin = y as ProductItemIdentifier;

			if (xPin == null || yPin == null)
				return 0;

			IProductItem xProdItem = GetProductItemFromID(xPin);
			IProductItem yProdItem = GetProductItemFromID(yPin);

			int returnVal = 0;
			if (xProdItem != null && yProdItem != null)
			{
				returnVal = xProdItem.InputSourceID.CompareTo(yProdItem.InputSourceID);
			}

			return returnVal;
		}
		#endregion

		#region IMultiPageProductInstance Members
		/// <summary>
		/// Counts the pages in the list, not the bundle's page count from its definition.
		/// </summary>
		public virtual int NumberofPagesInProduct
		{
			get
			{
				return _pageProductInfoObjects.Count;
			}
		}

		public int CurrentPageIndex
		{
			get
			{
				return _currentPageIndex;
			}
			set
			{
				_currentPageIndex = value;
			}
		}

		/// <summary>
		/// Changing this changes the limit IsPageFull uses, but not _maxItems.
		/// </summary>
		public virtual int MaxItemsPerPage
		{
			get
			{
				return _currentlyMaxItemsPerPage;
			}
			set
			{
				_currentlyMaxItemsPerPage = value;
			}
		}

		public virtual bool IsPageFull
		{
			get
			{
				IProductInfo currentPage = ProductInfo;

				if (currentPage == null)
				{
					EventLogger.LogErr("Current Page is not a Product Info");
					return true;
				}
                // Page 0 counts as full after one image whatever the hole count, while other pages
                // compare against _currentlyMaxItemsPerPage. A null current page is logged and
                // counts as full.
                int maxItemsPerPage = _currentlyMaxItemsPerPage;
				if (CurrentPageIndex == 0)
                {
                    maxItemsPerPage = 1;
                }

				return (currentPage.ImagesCurrentlyInProduct >= maxItemsPerPage);
			}
		}

		public bool IsEmpty
		{
			get
			{
				IProductInfo currentPage = ProductInfo;
				return IsPageEmpty(currentPage);
			}
		}

		protected bool IsEmptyAt(int index)
		{
			IProductInfo currentPage = ((MultiPageProdInfo)_pageProductInfoObjects[index]).Page;
			return IsPageEmpty(currentPage);
		}

		/// <summary>
		/// A null page is logged and counts as empty.
		/// </summary>
		protected bool IsPageEmpty(IProductInfo currentPage)
		{
			if (currentPage == null)
			{
				EventLogger.LogErr("Current Page is not a Product Info");
				return true;
			}

			return (currentPage.ImagesCurrentlyInProduct == 0);
		}

		/// <summary>
		/// Appends a page using the default tag rule of InsertPageAt.
		/// </summary>
		public virtual int AddPage()
		{
			return InsertPageAt(_pageProductInfoObjects.Count);
		}

		public int AddPage(string specificProductTag)
		{
			return InsertPageAt(_pageProductInfoObjects.Count, specificProductTag);
		}

		public virtual IProductInfo GetPage()
		{
			return ProductInfo;
		}

		public int InsertPageAt(int index)
		{
			return InsertPageAt(index, (string)null);
		}

		/// <summary>
		/// Passes forceIntoBundle as false, so the page product is chosen by the current page
		/// count.
		/// </summary>
		public int InsertPageAt(int index, string specificProductTag)
		{
			return InsertPageAt(index, specificProductTag, false);
		}

		public int AddPage(string specificProductTag, bool forceIntoBundle)
		{
			return InsertPageAt(_pageProductInfoObjects.Count, specificProductTag, forceIntoBundle);
		}

		/// <summary>
		/// Inserts a new page at <paramref name="index"/>: the product <paramref name="specificProductTag"/>, else the
		/// bundle's page product while the bundle has room (or <paramref name="forceIntoBundle"/>), else its additional page.
		/// The page joins the cart when the product is in it. Returns the index of the page.
		/// </summary>
		public virtual int InsertPageAt(int index, string specificProductTag, bool forceIntoBundle)
		{
			// index may equal the page count, which appends.
			if (index < 0 || index > _pageProductInfoObjects.Count)
				throw new Exception("MultiPageProductInstance::InsertPageAt Exception: Index Out of Range");

			string productTag = specificProductTag;
			// Without a specific tag, the page product is used while the list holds fewer than
			// _numberOfPagesInBundle pages, and the additional page product after that. For
			// example, with a 10-page bundle the 11th page inserted is an additional page,
			// wherever it is inserted.
			if (string.IsNullOrEmpty(productTag))
				productTag = (forceIntoBundle || _pageProductInfoObjects.Count < _numberOfPagesInBundle) ? _bundlePageProductIndentifier : _additionalPageProductIdentifier;

			// New pages take the current Quantity, get no modifiers, and share the bundle's group
			// number and BundleGroupId.
			IProductInfo page = CreateProductInfo(productTag, ProductDestination, Quantity, null);
			page.SetAttribute("MultiPageGroupNumber", _multiPageGroupNumber);
			((IProductInfo2)page).BundleGroupId = ((IProductInfo2)_bundlePI).BundleGroupId;
			_pageProductInfoObjects.Insert(index, new MultiPageProdInfo(page));

			// With Quantity 0 the page stays out of the cart, and the Quantity setter adds it
			// later through MoveProductIntoCart.
			if (Quantity > 0)
				AddProductInfoToCart(page);
			return index;
		}

		/// <summary>
		/// Inserts the bundle's cover page product as the first page.
		/// </summary>
		public virtual int InsertCoverPage()
		{
			// Inserts at index 0, shifting existing pages up by one without changing
			// _currentPageIndex.
			return InsertPageAt(0, _coverPageProductIdentifier, true);
		}

		/// <summary>
		/// A wrapper with a null page is dropped without any cart, emptiness or current-index
		/// handling.
		/// </summary>
		public virtual void RemovePageAt(int index)
		{
			if (index < 0 || index >= _pageProductInfoObjects.Count)
				throw new Exception("MultiPageProductInstance::RemovePage Exception: Index Out of Range");

			IProductInfo prodInfo = ((MultiPageProdInfo)_pageProductInfoObjects[index]).Page;

			if (prodInfo == null)
			{
				_pageProductInfoObjects.RemoveAt(index);
				return;
			}

			//
			// When we are removing a page that isn't an additional page
			// and the number of pages is greater than or equal to the number
			// of pages allowed in a multipage item, we trade out the additional page that is at the end and
			// move its images into the cover and then remove it from the list.
			//
			if (_pageProductInfoObjects.Count >= BasePagesPerProduct(ProductID) &&
				!prodInfo.ProductTag.EndsWith("AdditionalPage"))
			{
				// Searching from the end finds the last additional page. Its attributes and inputs
				// are copied onto the info of the page being removed, that info takes the
				// additional page's slot, and the emptied additional page info becomes the one
				// removed at index. Example: with [Cover, Page, Page, Add1, Add2] and index 1, the
				// removed Page's info ends up in Add2's slot holding Add2's images, and Add2's
				// info is disposed.
				for (int i = _pageProductInfoObjects.Count - 1; i >= 0; i--)
				{
					IProductInfo p = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page;
					if (p.ProductTag.EndsWith("AdditionalPage"))
					{
						CopyAttributes(p, prodInfo);
						// Visits every slot up to MaxNumberOfInputs and moves each non-null input
						// in the order found.
						for (int j = 0; j < p.MaxNumberOfInputs; j ++)
						{
							IConvertProductInput endPageInput = p[j];
							if (endPageInput != null)
							{
								prodInfo.AddInput(endPageInput);
								p.RemoveInput(endPageInput);
							}
						}
						((MultiPageProdInfo)_pageProductInfoObjects[i]).Page = prodInfo;
						prodInfo = p;
						break;
					}
				}
			}

			//
			// At this point, prodInfo refers to a page that either needs to be the page that we found and determined
			// we can remove, or the page that we moved the data out of and have to remove now that the original page is in the content
			// as the front cover of the bundle.
			//

			if (prodInfo.ImagesCurrentlyInProduct != 0)
				throw new Exception("MultiPageProductInstance::RemovePage Exception: Page currently contains Images.  You must remove all the contents of the page before removing the page");

			// Only the info that is actually being dropped leaves the cart and is disposed.
			RemoveProductFromCart(prodInfo);

			// When the current page is the last one and is removed, the current index steps back,
			// e.g. from 2 to 1 with three pages; removing the only page leaves -1. Removing an
			// earlier page does not shift the current index.
			if (_currentPageIndex == index && index == _pageProductInfoObjects.Count - 1)
				_currentPageIndex -= 1;

			IDisposable infoDisposable = prodInfo as IDisposable;
			if (infoDisposable != null)
				infoDisposable.Dispose();

			_pageProductInfoObjects.RemoveAt(index);
		}

		/// <summary>
		/// This function returns the capacity described in the .Quantity/.Pages portion of the Product Bundle Definition of a given product
		/// </summary>
		/// <param name="productID">The ProductID returned in .ProductID field of a .ProductOrderText node found in .productsDefs_ProductOrderText.xml that describes the product bundle, e.g. 8x11 MultiPage</param>
		private int BasePagesPerProduct(string productID)
		{
			// Reads the bundle row with a LIKE filter on the escaped ID and no destination filter,
			// and returns its Quantity, or 1 when no row matches.
			IBOFactory factory = new BOFactory();
			IRowCollection rowSource = (IRowCollection)factory.GetBO("ProductBundleCollection", true);

			IRow[] rows = rowSource.GetRows(true, "BundleName LIKE '" + EscapeFilterValue(productID) + "'");
			if (rows.Length == 0)
				return 1;

			return (int)rows[0]["Quantity"];
		}

		/// <summary>
		/// Doubles single quotes so the value stays one quoted literal in a row filter, e.g. a'b
		/// becomes a''b; null is returned as null.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}


		/// <summary>
		/// Copies every attribute name and value from src onto dest through IShoppingCartItem;
		/// attributes found only on dest are kept.
		/// </summary>
		private void CopyAttributes(IProductInfo src, IProductInfo dest)
		{
			string[] attributes = ((IShoppingCartItem)src).GetAttributeNames();
			foreach (string attr in attributes)
				dest.SetAttribute(attr, ((IShoppingCartItem)src).GetAttribute(attr));

		}

		public void Trim()
		{
			// Walks backwards so that removing a page does not shift pages not yet visited. Every
			// null or empty page is removed, and RemovePageAt may swap in an additional page's
			// contents while doing so.
			for (int i = _pageProductInfoObjects.Count - 1; i >= 0; i--)
			{
				IProductInfo currentPage = ((MultiPageProdInfo)_pageProductInfoObjects[i]).Page;
				if (currentPage == null)
				{
					RemovePageAt(i);
					continue;
				}
				if (IsPageEmpty(currentPage))
				{
					RemovePageAt(i);
				}
			}
		}

		public virtual int MaxProductsInOrder
		{
			get
			{
				// No limit on the number of this product in an order.
				return Int32.MaxValue;
			}
		}

		#region Page Functions
		public IEditImage GetEditableProduct(int pageIndex)
			{
				// Returns null when the page is not IEditImage.
				return ((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Page as IEditImage;
			}

		public void SetSpecFileNameForPage(int pageIndex, string filename, bool refcountit)
		{
			IProductInfo5 page = ((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Page as IProductInfo5;
			// The page is cast with as and used directly, so a page without IProductInfo5 throws
			// NullReferenceException.
			page.SetSpecFileName(filename, refcountit);
		}

		public virtual void SetTextEditHelperForPage(int pageIndex, IImageEditHelper textEditHelper)
		{
			IEditImage3 pageInfo = ((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Page as IEditImage3;
			// A null helper detaches the text helper by name; otherwise the given helper is
			// attached.
			if (textEditHelper == null)
				pageInfo.DetachHelper(Velneto.RetailPlatform.Imaging.Common.EditNames.TextName);
			else
				pageInfo.AttachHelper(textEditHelper);
		}

		public virtual Velneto.RetailPlatform.Imaging.ImageObjects.IImageEditHelper GetTextEditHelperForPage(int pageIndex)
		{
			IImageEditHelper ret = null;

			IEditImage3 pageInfo = ((MultiPageProdInfo)_pageProductInfoObjects[pageIndex]).Page as IEditImage3;


			// Reads the helper by detaching it and attaching it back, so the page still holds it
			// afterwards; null means none was attached.
			ret = pageInfo.DetachHelper(Velneto.RetailPlatform.Imaging.Common.EditNames.TextName);

			if (ret != null)
				pageInfo.AttachHelper(ret);

			return ret;
		}

		#endregion // Page Functions

		#region Request Handlers
		public override void CheckpointRestoreSanityCheck(ISession session)
		{
			base.CheckpointRestoreSanityCheck(session);

			// After the base check, the bundle info is added to the cart again; pages are not
			// added again here.
			AddProductInfoToCart(_bundlePI);
		}
		#endregion

		#region Static and Helper calls
		/// <summary>
		/// Ranks FATAL above INVALID_IMAGE, then WARNING, CROPPING and AREA, and returns the higher
		/// of the two; any pair outside these five gives ERROR_NONE. For example, WARNING and
		/// CROPPING give WARNING.
		/// </summary>
		protected ConversionErrorType WorstConversionError(ConversionErrorType err1, ConversionErrorType err2)
		{
			ConversionErrorType error = ConversionErrorType.ERROR_NONE;

			if (err1 == ConversionErrorType.ERROR_FATAL || err2 == ConversionErrorType.ERROR_FATAL)
				error = ConversionErrorType.ERROR_FATAL;
			else if (err1 == ConversionErrorType.ERROR_INVALID_IMAGE || err2 == ConversionErrorType.ERROR_INVALID_IMAGE)
				error = ConversionErrorType.ERROR_INVALID_IMAGE;
			else if (err1 == ConversionErrorType.ERROR_WARNING || err2 == ConversionErrorType.ERROR_WARNING)
				error = ConversionErrorType.ERROR_WARNING;
			else if (err1 == ConversionErrorType.ERROR_CROPPING || err2 == ConversionErrorType.ERROR_CROPPING)
				error = ConversionErrorType.ERROR_CROPPING;
			else if (err1 == ConversionErrorType.ERROR_AREA || err2 == ConversionErrorType.ERROR_AREA)
				error = ConversionErrorType.ERROR_AREA;

			return error;
		}

		public virtual bool IsDuplex
		{
			get
			{
				return _isDuplexProduct;
			}
		}

		protected bool IsPremium
		{
			get
			{
				return _isPremiumProduct;
			}
		}

		protected bool IsOffsite
		{
			get
			{
				return _isOffsiteProduct;
			}
		}
		#endregion

		/// <summary>
		/// A null name throws before anything changes. Otherwise the value is set on the bundle,
		/// stored so that ApplyGlobalAttributes repeats it later, and set on each existing page
		/// now.
		/// </summary>
		public virtual void SetGlobalAttribute(string attributeName, object attributeValue)
		{
			if (attributeName == null)
				throw new System.ArgumentNullException("attributeName");
			_bundlePI.SetAttribute(attributeName, attributeValue);
			_globalAttributes[attributeName] = attributeValue;
			for (int pageIndex = 0; pageIndex < NumberofPagesInProduct; pageIndex++)
			{
				SetAttributeAtPage(pageIndex, attributeName, attributeValue);
			}
		}

		public virtual object GetGlobalAttribute(string attributeName)
		{
			if (attributeName == null)
				throw new System.ArgumentNullException("attributeName");
			// Hashtable returns null for a name that was never set.
			return _globalAttributes[attributeName];
		}

		public void SetModifierGlobally(string modifier)
		{
			if (modifier == null)
				throw new System.ArgumentNullException("modifier");

			if (modifier.Length < 1)
				throw new System.ArgumentException("Modifier string can't be empty", "modifier");

			// Adds to the collection shared with the bundle info, ignoring duplicates; null or
			// empty modifiers throw first.
			if (_ProductModifierCollection.HasModifier(modifier) == false)
				_ProductModifierCollection.AddModifier(modifier);
		}

		public void SetFinishingInstructions(string localizedName, string localizedValue)
		{
			IProductInfo11 multiPageBundle = _bundlePI as IProductInfo11;
			// The bundle info is cast with as and used directly, so one without IProductInfo11
			// throws NullReferenceException.
			multiPageBundle.SetFinishingInstruction(localizedName, localizedValue);
		}


		public virtual void MovePage(int fromIndex, int toIndex)
		{
			// toIndex counts positions after the page is removed: in [A,B,C], MovePage(0,2)
			// removes A giving [B,C], then inserts at 2 giving [B,C,A]. Cart order and
			// _currentPageIndex are not changed.
			MultiPageProdInfo moveTarget = (MultiPageProdInfo)_pageProductInfoObjects[fromIndex];
			_pageProductInfoObjects.RemoveAt(fromIndex);
			_pageProductInfoObjects.Insert(toIndex, moveTarget);
		}
		#endregion

	}
}
