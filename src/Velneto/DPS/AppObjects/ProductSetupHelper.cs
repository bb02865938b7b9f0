using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The order station's product setup: the product categories (ProductSetupPrivate\CategoryMap\CATEGORY, read as
	/// ProductSetupCategoryInfo) and the products (ProductSetupPrivate\ProductMap\PRODUCT: categories, modifier,
	/// sortOrder, productType, maxCopies, whiteBorderable, printFullImageable; ProductSetupSettings\ProductMap\PRODUCT:
	/// enabled, displayEnabled, read as ProductSetupInfo), the setup screens' pending changes, and the quantities of
	/// the order being entered. A product is available when it is enabled, one of its categories' enablers is on and
	/// the product database knows it. A product's kind is its productType, else its product factory (CDSpec, DVDSpec,
	/// IndexPrintSpec...).
	/// </summary>
	public class ProductSetupHelper
	{
		public const string CAT_Poster = "Poster";
		public const string CAT_IDPhoto = "IDPhoto";
		public const string CAT_Passport = "Passport";
		public const string CAT_DPrints = "DPrints";
		public const string CAT_SmallFormat = "SmallFormat";
		public const string CAT_LargeFormat = "LargeFormat";
		public const string CAT_5InchPrint = "5InchPrint";
		public const string CAT_SquarePrints = "SquarePrints";
		public const string CAT_Enlargement = "Enlargement";

		private const string PrivateCategories = "ProductSetupPrivate\\CategoryMap";
		private const string PrivateProducts = "ProductSetupPrivate\\ProductMap";
		private const string OrderEntryProducts = "ProductSetupPrivate\\OrderEntry";

		private const string KindCD = "CDSpec";
		private const string KindCDIndexPrint = "CDIndexPrintSpec";
		private const string KindIndexPrint = "IndexPrintSpec";
		private const string KindDVD = "DVDSpec";
		private const string KindArchive = "ArchiveSpec";
		private const string KindDuplexPrint = "DuplexPrintSpec";
		private const string KindDuplexFoldedCard = "DuplexFoldedCardSpec";
		private const string KindDuplexGreetingCard = "DuplexGreetingCardSpec";
		private const string KindArtsyCube = "ArtsyCubeSpec";

		private static ProductSetupHelper _instance;

		private Dictionary<string, ProductSetupCategoryInfo> _categories;
		private Dictionary<string, ProductSetupInfo> _products;
		private Dictionary<string, string> _kinds = new Dictionary<string, string>();
		private bool _useFilmDropProducts;
		private bool _useDigitalProjectProducts;

		public static ProductSetupHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new ProductSetupHelper();
				return _instance;
			}
		}

		private ProductSetupHelper()
		{
			InitializeProductProperties();
		}

		/// <summary>The products of the print size lists of order entry (their categories' products).</summary>
		public static List<string> _EnlargementList { get { return Instance.GetProductsByCategory(CAT_Enlargement); } }
		public static List<string> _5InchPrintProductIDList { get { return Instance.GetProductsByCategory(CAT_5InchPrint); } }
		public static List<string> _SquarePrintsProductIDList { get { return Instance.GetProductsByCategory(CAT_SquarePrints); } }

		#region set-up

		/// <summary>(Re)reads the categories and products of the product setup; the quantities of the order being entered
		/// stay (a product new to the setup starts at 0).</summary>
		public void InitializeProductProperties()
		{
			Dictionary<string, ProductSetupInfo> entered = _products;
			_categories = new Dictionary<string, ProductSetupCategoryInfo>();
			foreach (string cat in Cfg.GetSubKeyNames(PrivateCategories) ?? new string[0])
			{
				string key = PrivateCategories + "\\" + cat;
				_categories[cat] = new ProductSetupCategoryInfo(cat, Cfg.GetInt(key, "sortOrder"), Cfg.GetString(key, "textTag", cat),
					Cfg.GetBool(key, "availableOnSetupForm", true), Cfg.GetString(key, "enablers", ""), Cfg.GetString(key, "altSurfaceEnablers", ""),
					Cfg.GetString(key, "frontPrintEnablers", ""), Cfg.GetString(key, "validDestinations", ""), Cfg.GetString(key, "MediaSurfaces", ""));
			}

			_products = new Dictionary<string, ProductSetupInfo>();
			foreach (string id in Cfg.GetSubKeyNames(PrivateProducts) ?? new string[0])
			{
				string key = PrivateProducts + "\\" + id;
				ProductSetupInfo info = new ProductSetupInfo(id, Cfg.GetString(key, "modifier", ""), SplitList(Cfg.GetString(key, "categories", "")), Cfg.GetInt(key, "sortOrder"));
				info.MaxCopies = Cfg.GetInt(key, "maxCopies", 99);
				info.CanHaveWhiteBorders = Cfg.GetBool(key, "whiteBorderable", false);
				ProductSetupInfo was;
				if (entered != null && entered.TryGetValue(id, out was))
					info.Quantity = was.Quantity;
				_products[id] = info;
			}
			if (entered != null)
				foreach (KeyValuePair<string, ProductSetupInfo> pair in entered)
					if (!_products.ContainsKey(pair.Key) && pair.Value.Quantity > 0)
						SetProductQuantity2(pair.Key, pair.Value.Quantity);
			_kinds.Clear();
		}

		/// <summary>Starts a new order: every quantity back to 0.</summary>
		public void ResetForNewOrder()
		{
			ResetForNewOrder(true);
		}

		/// <summary>Starts a new order: every quantity back to 0; rereads the product setup when asked.</summary>
		public void ResetForNewOrder(bool reloadProductSetup)
		{
			if (reloadProductSetup)
				InitializeProductProperties();
			foreach (ProductSetupInfo info in _products.Values)
				info.Quantity = 0;
		}

		/// <summary>Film drop orders offer the film drop print products.</summary>
		public bool UseFilmDropProducts
		{
			get { return _useFilmDropProducts; }
			set { _useFilmDropProducts = value; }
		}

		/// <summary>Digital project orders offer the digital project print products.</summary>
		public bool UseDigitalProjectProducts
		{
			get { return _useDigitalProjectProducts; }
			set { _useDigitalProjectProducts = value; }
		}

		/// <summary>The available print products order entry offers (ProductSetupPrivate\OrderEntry PrintProducts,
		/// FilmDropPrintProducts or DigitalProjectPrintProducts).</summary>
		public string[] OrderEntryPrintProducts
		{
			get
			{
				string name = _useDigitalProjectProducts ? "DigitalProjectPrintProducts" : _useFilmDropProducts ? "FilmDropPrintProducts" : "PrintProducts";
				List<string> result = new List<string>();
				foreach (string id in SplitList(Cfg.GetString(OrderEntryProducts, name, "")))
					if (ProductAvailable(id))
						result.Add(id);
				return result.ToArray();
			}
		}

		#endregion

		#region categories

		/// <summary>The categories in their sort order; only those shown on the setup screen when asked.</summary>
		public List<string> GetCategories(bool onSetupFormOnly)
		{
			List<ProductSetupCategoryInfo> infos = new List<ProductSetupCategoryInfo>(_categories.Values);
			infos.Sort();
			List<string> result = new List<string>();
			foreach (ProductSetupCategoryInfo info in infos)
				if (!onSetupFormOnly || (info.AvailableOnSetupForm && info.AnyEnablersEnabled))
					result.Add(info.Category);
			return result;
		}

		public string GetCategoryTextTag(string category)
		{
			ProductSetupCategoryInfo info;
			return _categories.TryGetValue(category, out info) ? info.TextTag : null;
		}

		/// <summary>The media tag set for the category (e.g. the poster's canvas media), or null when none is set.</summary>
		public string GetCategoryMediaTag(string category)
		{
			return Cfg.GetString("ProductSetupSettings\\CategoryMap\\" + category, "mediaTag", null);
		}

		/// <summary>The most copies of the category's products, else the default given.</summary>
		public int GetCategoryMaxCopies(string category, int defaultMaxCopies)
		{
			return Cfg.GetInt("ProductSetupSettings\\CategoryMap\\" + category, "maxCopies", defaultMaxCopies);
		}

		/// <summary>The category's products may go on another surface (one of its alternate surface enablers is on).</summary>
		public bool IsCategoryAltSurfaceable(string category)
		{
			ProductSetupCategoryInfo info;
			return category != null && _categories.TryGetValue(category, out info) && info.AnyAltSurfaceEnablersEnabled;
		}

		/// <summary>One of the category's products is available.</summary>
		public bool IsCategoryEnabled(string category)
		{
			return GetProductsAvailableByCategory(category).Count > 0;
		}

		/// <summary>The category whose valid destinations hold the destination, or null.</summary>
		public string GetProductCategoryfromDestination(string destination)
		{
			foreach (ProductSetupCategoryInfo info in _categories.Values)
				if (info.IsThisDestinationValid(destination))
					return info.Category;
			return null;
		}

		#endregion

		#region products

		/// <summary>The category's products in their sort order.</summary>
		public List<string> GetProductsByCategory(string category)
		{
			return GetProductsByCategory(category, false);
		}

		/// <summary>The category's products in their sort order; only those the station can make (enablers on, known
		/// to the product database), enabled or not, when asked.</summary>
		public List<string> GetProductsByCategory(string category, bool installedOnly)
		{
			List<ProductSetupInfo> infos = new List<ProductSetupInfo>();
			foreach (ProductSetupInfo info in _products.Values)
				if (info.Categories.Contains(category) && (!installedOnly || IsInstalled(info)))
					infos.Add(info);
			infos.Sort();
			return Identifiers(infos);
		}

		/// <summary>The category's available products.</summary>
		public List<string> GetProductsAvailableByCategory(string category)
		{
			List<string> result = new List<string>();
			foreach (string id in GetProductsByCategory(category))
				if (ProductAvailable(id))
					result.Add(id);
			return result;
		}

		/// <summary>The category's available products that are shown (displayEnabled).</summary>
		public List<string> GetDisplayedProductsByCategory(string category)
		{
			List<string> result = new List<string>();
			foreach (string id in GetProductsAvailableByCategory(category))
				if (_products[id].IsDisplayEnabled)
					result.Add(id);
			return result;
		}

		public int GetDisplayOrder(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info == null ? -1 : info.DisplayOrder;
		}

		public bool ProductAvailable(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info != null && info.IsEnabled && IsInstalled(info);
		}

		public bool AnyProductAvailable(List<string> productIds)
		{
			foreach (string id in productIds)
				if (ProductAvailable(id))
					return true;
			return false;
		}

		public bool AnyIndexPrintAvailable
		{
			get
			{
				foreach (string id in _products.Keys)
					if (IsIndexPrintProduct(id) && ProductAvailable(id))
						return true;
				return false;
			}
		}

		public bool IsProductInCategory(string productId, string category)
		{
			ProductSetupInfo info = Find(productId);
			return info != null && info.Categories.Contains(category);
		}

		public int MaxCopiesForProduct(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info == null ? 0 : info.MaxCopies;
		}

		public bool IsProductWhiteBorderable(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info != null && info.CanHaveWhiteBorders;
		}

		public bool IsProductPrintFullImageable(string productId)
		{
			return Cfg.GetBool(PrivateProducts + "\\" + Tag(productId), "printFullImageable", false);
		}

		/// <summary>Sets the product up for the order: its modifiers become the product setup's modifier of it.</summary>
		public void SetupProduct(IProductInfo product)
		{
			ProductSetupInfo info = Find(product.ProductTag);
			if (product.Modifiers == null)
				product.Modifiers = new ModifierCollection();
			product.Modifiers.RemoveAllModifiers();
			if (info != null)
				foreach (string modifier in SplitList(info.Modifier))
					product.Modifiers.AddModifier(modifier);
		}

		#endregion

		#region kinds of products

		public bool IsCDproduct(string productId) { return Kind(productId, null) == KindCD; }
		public bool IsCDproduct(string productId, IBOFactory boFactory) { return Kind(productId, boFactory) == KindCD; }
		public bool IsDVDproduct(string productId) { return Kind(productId, null) == KindDVD; }
		public bool IsDVDproduct(string productId, IBOFactory boFactory) { return Kind(productId, boFactory) == KindDVD; }
		public bool IsIndexPrintProduct(string productId) { return IsIndexPrintProduct(productId, null); }
		public bool IsIndexPrintProduct(string productId, IBOFactory boFactory)
		{
			string kind = Kind(productId, boFactory);
			return kind == KindIndexPrint || kind == KindCDIndexPrint;
		}
		public bool IsArchiveProduct(string productId) { return Kind(productId, null) == KindArchive || Cfg.GetBool(PrivateProducts + "\\" + Tag(productId), "archive", false); }
		public bool IsDuplexPrintProduct(string productId) { return Kind(productId, null) == KindDuplexPrint; }
		public bool IsDuplexFoldedCardProduct(string productId, IBOFactory boFactory) { return Kind(productId, boFactory) == KindDuplexFoldedCard; }
		public bool IsDuplexGreetingCardProduct(string productId, IBOFactory boFactory) { return Kind(productId, boFactory) == KindDuplexGreetingCard; }
		public bool IsArtsyCubeProduct(string productId, IBOFactory boFactory) { return Kind(productId, boFactory) == KindArtsyCube; }
		public bool IsPassportProduct(string productId) { return IsProductInCategory(productId, CAT_Passport); }

		#endregion

		#region quantities of the order being entered

		public int GetProductQuantity(string productKey)
		{
			ProductSetupInfo info;
			return _products.TryGetValue(productKey, out info) ? info.Quantity : 0;
		}

		/// <summary>Sets the quantity of a product of the setup (ignored for another).</summary>
		public void SetProductQuantity(string productKey, int quantity)
		{
			ProductSetupInfo info;
			if (_products.TryGetValue(productKey, out info))
				info.Quantity = Math.Max(0, quantity);
		}

		/// <summary>Sets the quantity of a product; a product key the setup lacks (e.g. PRODUCT|SURFACE) is added.</summary>
		public void SetProductQuantity2(string productKey, int quantity)
		{
			if (!_products.ContainsKey(productKey))
			{
				ProductSetupInfo basis = Find(productKey);
				ProductSetupInfo info = new ProductSetupInfo(productKey, basis == null ? "" : basis.Modifier, basis == null ? new List<string>() : basis.Categories, basis == null ? 0 : basis.SortOrder);
				info.MaxCopies = basis == null ? 99 : basis.MaxCopies;
				info.CanHaveWhiteBorders = basis != null && basis.CanHaveWhiteBorders;
				_products[productKey] = info;
			}
			SetProductQuantity(productKey, quantity);
		}

		/// <summary>The product keys ordered (quantity above 0), in their sort order.</summary>
		public List<string> OrderedProducts
		{
			get
			{
				List<ProductSetupInfo> infos = new List<ProductSetupInfo>();
				foreach (ProductSetupInfo info in _products.Values)
					if (info.Quantity > 0)
						infos.Add(info);
				infos.Sort();
				return Identifiers(infos);
			}
		}

		public bool AnyProductOrdered()
		{
			return OrderedProducts.Count > 0;
		}

		/// <summary>A product of the category is ordered.</summary>
		public bool HasProductBeenOrdered(string category)
		{
			foreach (string key in OrderedProducts)
				if (IsProductInCategory(key, category))
					return true;
			return false;
		}

		/// <summary>A product outside the category is ordered.</summary>
		public bool HasAnyOtherProductBeenOrdered(string category)
		{
			foreach (string key in OrderedProducts)
				if (!IsProductInCategory(key, category))
					return true;
			return false;
		}

		public bool PosterPrintHasBeenOrdered
		{
			get { return HasProductBeenOrdered(CAT_Poster); }
		}

		public bool WhiteBorderablePrintHasBeenOrdered
		{
			get
			{
				foreach (string key in OrderedProducts)
					if (IsProductWhiteBorderable(key))
						return true;
				return false;
			}
		}

		/// <summary>The CD product of a CD type (ProductSetupPrivate\CDProducts TYPE, else the type's name).</summary>
		private static string CDProduct(DPSCDType type)
		{
			return Cfg.GetString("ProductSetupPrivate\\CDProducts", type.ToString(), type.ToString());
		}

		/// <summary>The index print of a CD type (ProductSetupPrivate\CDIndexPrints TYPE, else CDIndexPrint).</summary>
		private static string CDIndexPrint(DPSCDType type)
		{
			return Cfg.GetString("ProductSetupPrivate\\CDIndexPrints", type.ToString(), "CDIndexPrint");
		}

		public bool CDHasBeenOrdered
		{
			get
			{
				foreach (string key in OrderedProducts)
					if (IsCDproduct(key) || IsDVDproduct(key))
						return true;
				return false;
			}
		}

		public bool CDIndexPrintHasBeenOrdered
		{
			get
			{
				foreach (string key in OrderedProducts)
					if (Kind(key, null) == KindCDIndexPrint)
						return true;
				return false;
			}
		}

		/// <summary>The CD of the type is in the order.</summary>
		public bool CDTypeIsPictureCD(DPSCDType type)
		{
			return GetProductQuantity(CDProduct(type)) > 0;
		}

		/// <summary>Orders one CD of the type (the only CD of the order).</summary>
		public void AddCDToOrder(DPSCDType type)
		{
			RemoveCDFromOrder();
			SetProductQuantity(CDProduct(type), 1);
		}

		public void RemoveCDFromOrder()
		{
			foreach (ProductSetupInfo info in _products.Values)
				if (IsCDproduct(info.Identifier) || IsDVDproduct(info.Identifier))
					info.Quantity = 0;
		}

		public void AddCDIndexPrintToOrder(DPSCDType type)
		{
			SetProductQuantity(CDIndexPrint(type), 1);
		}

		public void RemoveCDIndexPrintFromOrder()
		{
			foreach (ProductSetupInfo info in _products.Values)
				if (Kind(info.Identifier, null) == KindCDIndexPrint)
					info.Quantity = 0;
		}

		#endregion

		#region setup screens

		public bool IsProductEnabled(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info != null && info.IsEnabled;
		}

		public void SetProductEnabled(string productId, bool enabled)
		{
			ProductSetupInfo info = Find(productId);
			if (info != null)
			{
				info.IsEnabled = enabled;
				info.IsPendingEnabled = enabled;
			}
		}

		public bool MayProductBeDisabled(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info == null || info.MayBeDisabled;
		}

		public bool IsProductPendingEnabled(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info != null && info.IsPendingEnabled;
		}

		public void SetProductPendingEnabled(string productId, bool enabled)
		{
			ProductSetupInfo info = Find(productId);
			if (info != null)
				info.IsPendingEnabled = enabled;
		}

		public bool IsProductPendingDisplayEnabled(string productId)
		{
			ProductSetupInfo info = Find(productId);
			return info != null && info.IsPendingDisplayEnabled;
		}

		public void SetProductPendingDisplayEnabled(string productId, bool enabled)
		{
			ProductSetupInfo info = Find(productId);
			if (info != null)
				info.IsPendingDisplayEnabled = enabled;
		}

		public bool AnyPendingChanges()
		{
			foreach (ProductSetupInfo info in _products.Values)
				if (info.IsPendingEnabled != info.IsEnabled || info.IsPendingDisplayEnabled != info.IsDisplayEnabled || info.IsPendingQuantityChange())
					return true;
			return false;
		}

		public void CommitPendingChanges()
		{
			foreach (ProductSetupInfo info in _products.Values)
				info.CommitPendingChange(true, false);
		}

		public void RejectPendingChanges()
		{
			foreach (ProductSetupInfo info in _products.Values)
				info.RejectPendingChange(true, false);
		}

		#endregion

		#region private

		/// <summary>The product (a key PRODUCT|SURFACE names PRODUCT), or null.</summary>
		private ProductSetupInfo Find(string productKey)
		{
			ProductSetupInfo info;
			if (productKey == null)
				return null;
			if (_products.TryGetValue(productKey, out info))
				return info;
			return _products.TryGetValue(Tag(productKey), out info) ? info : null;
		}

		private static string Tag(string productKey)
		{
			int bar = productKey == null ? -1 : productKey.IndexOf('|');
			return bar < 0 ? productKey : productKey.Substring(0, bar);
		}

		/// <summary>One of the product's categories has an enabler on (or none) and the product database knows it.</summary>
		private bool IsInstalled(ProductSetupInfo info)
		{
			bool enablerOn = info.Categories.Count == 0;
			foreach (string cat in info.Categories)
			{
				ProductSetupCategoryInfo catInfo;
				if (!_categories.TryGetValue(cat, out catInfo) || catInfo.AnyEnablersEnabled)
					enablerOn = true;
			}
			return enablerOn && Kind(info.Identifier, null) != null;
		}

		/// <summary>The product's productType, else its factory in the product database; null: unknown product.</summary>
		private string Kind(string productKey, IBOFactory boFactory)
		{
			string tag = Tag(productKey);
			if (tag == null)
				return null;
			string kind;
			if (_kinds.TryGetValue(tag, out kind))
				return kind;
			kind = Cfg.GetString(PrivateProducts + "\\" + tag, "productType", null);
			if (kind == null)
				kind = boFactory != null ? ProductInfoHelper.GetProductFactoryId(tag, boFactory) : ProductInfoHelper.Instance.GetProductFactoryId(tag);
			if (kind != null)
				_kinds[tag] = kind;
			return kind;
		}

		private static List<string> Identifiers(List<ProductSetupInfo> infos)
		{
			List<string> result = new List<string>();
			foreach (ProductSetupInfo info in infos)
				result.Add(info.Identifier);
			return result;
		}

		private static List<string> SplitList(string list)
		{
			List<string> result = new List<string>();
			foreach (string item in (list ?? "").Split(','))
				if (item.Trim().Length > 0)
					result.Add(item.Trim());
			return result;
		}

		#endregion
	}
}
