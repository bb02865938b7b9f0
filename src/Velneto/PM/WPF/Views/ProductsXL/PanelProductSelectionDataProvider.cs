/*
 * Turns a product catalog into one selectable button per panel type and, when a button is chosen,
 * writes that panel's data into the shared controller state. GetProducts queries products for the
 * destinations enabled for the media types, then may narrow them to a preselected product and, in
 * BTC mode, to poster destinations. SetProducts passes that list to BuildPanelProducts, which
 * groups items by the panel type of their configured definition into _panelProducts. SetProducts
 * then builds one ProductModel per group, priced singly or at the group's lowest price.
 * UpdateProductSelected later reads _panelProducts and _panelProductDefinitions, so SetProducts
 * must have run first. GetServiceLevel sets _btcProducts and _serviceLevel, which steer
 * destination lookup, filtering and pricing.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Velneto.PM.AppObjects;
using Velneto.PM.ContentInteractor;
using Velneto.PM.ModuleSupport;
using Velneto.PM.Common.Session;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.MITETEC.Helpers;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.WPF.Views.ProductsXL
{
	/// <summary>
	/// Data provider for Services menu-based panel product selection
	/// </summary>
	public class PanelProductSelectionDataProvider : ProductSelectionDataProvider
	{
		#region Fields

		private const string PANELS_CONFIG_ROOT = "PanelsPrivate";
		/// <summary>
		/// Under this key there is one subkey per ProductSelectionType name, and each of its
		/// children is one panel definition read by LoadPanelProductDefinitions.
		/// </summary>
		private const string PANELS_CONFIG_PRODUCTS = PANELS_CONFIG_ROOT + "\\PanelProducts";

		/// <summary>
		/// Holds definitions only for the current _productType. It stays null until
		/// GetPanelProductDefinition first needs it, and it is loaded only while null, so after
		/// UnloadProductData clears it the empty list is not refilled.
		/// </summary>
		private List<PanelProductDefinition> _panelProductDefinitions;
		/// <summary>
		/// Keyed by panel type; each list holds every accepted product of that type, kept in
		/// PanelProductSurfaceComparer order, and is rebuilt from scratch on each
		/// BuildPanelProducts call.
		/// </summary>
		protected Dictionary<string, List<ProductSelectionItem>> _panelProducts;

		#endregion

		// Class used to store product data with the selection command
		// for binding to the panel product button controls
		protected class PanelProductSelectionData
		{
			#region Properties

			/// <summary>
			/// Panel type
			/// </summary>
			public string PanelType { get; private set; }

			/// <summary>
			/// Product ID
			/// </summary>
			public string ProductID { get; private set; }

			#endregion

			/// <summary>
			/// Constructor
			/// </summary>
			public PanelProductSelectionData(string productID, string panelType)
			{
				// Stored as ProductModel.ProductInfo so UpdateProductSelected and OrderPanelTypes
				// can map a button back to its panel group; for a multi-product group ProductID is
				// the representative ID chosen in SetProducts.
				ProductID = productID;
				PanelType = panelType;
			}
		}

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public PanelProductSelectionDataProvider()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="productType">Product type</param>
		public PanelProductSelectionDataProvider(ProductSelectionType productType)
			: base(productType)
		{
		}

		#endregion

		#region ProductSelectionDataProvider methods

		/// <summary>
		/// Process the selection of a new product from the list of available products
		/// </summary>
		/// <param name="selectedProductModel">Selected product</param>
		public override void UpdateProductSelected(ProductModel selectedProductModel)
		{
			// Models whose ProductInfo is not panel data leave the controller state untouched.
			if (ControllerState != null
				&& selectedProductModel.ProductInfo is PanelProductSelectionData)
			{
				PanelProductSelectionData panelData =
					selectedProductModel.ProductInfo as PanelProductSelectionData;

				// State data required by the apps
				if (ControllerState.Contains("panel-paper-products"))
				{
					// Keys from an earlier selection are removed first, so a panel without paper
					// choices never inherits the previous panel's list or categories.
					ControllerState.Remove("panel-paper-products");
				}

				if (_productType == ProductSelectionType.MultiplePhotoPanels)
				{
					if (ControllerState.Contains("multi-panel-categories"))
					{
						ControllerState.Remove("multi-panel-categories");
					}
					if (ControllerState.Contains("multi-panel-category"))
					{
						ControllerState.Remove("multi-panel-category");
					}
				}

				ControllerState["CurrentProductServiceLevel"] = selectedProductModel.ServiceLevel;
				// Stores null when no loaded definition has this panel type.
				ControllerState["panel-product-definition"] =
					_panelProductDefinitions.Where(
						p => p.PanelType == panelData.PanelType).FirstOrDefault();
				ControllerState["panel-type"] = panelData.PanelType;

				bool hasPaperChoices = false;
				// The indexer throws if the panel type is not a key; models built by SetProducts
				// always carry a key taken from this dictionary.
				List<ProductSelectionItem> paperChoicesForPanel =
					_panelProducts[panelData.PanelType];
				// With two or more products in the group the paper choice is left to the app
				// through panel-paper-products; with exactly one, the product is fixed now through
				// CURRENTPRODUCTID.
				if (paperChoicesForPanel != null && paperChoicesForPanel.Count > 1)
				{
					hasPaperChoices = true;
					ControllerState["panel-paper-products"] = paperChoicesForPanel;
				}
				else
				{
					ControllerState["CURRENTPRODUCTID"] = panelData.ProductID;
				}

				if (_productType == ProductSelectionType.MultiplePhotoPanels)
				{
					PanelProductDefinition panelProductDefinition =
						_panelProductDefinitions.Where(p => p.PanelType == panelData.PanelType).FirstOrDefault();
					if (panelProductDefinition != null && panelProductDefinition.Categories != null)
					{
						string[] categories = panelProductDefinition.Categories.Split(',');
						// While a paper choice is still pending, every configured category is
						// passed on rather than one picked here.
						if (hasPaperChoices)
						{
							ControllerState["multi-panel-categories"] = categories;
						}
						else
						{
							if (categories.Length == 1)
							{
								ControllerState["multi-panel-category"] = categories[0];
							}
							else
							{
								// With more than one category, the choice follows the product ID:
								// for categories "PanelA,PanelMetallic", an ID containing
								// "metallic" in any case picks "PanelMetallic", any other ID picks
								// "PanelA". If nothing matches, the key stays removed.
								string multiPanelCategory = null;
								if (!string.IsNullOrEmpty(panelData.ProductID) &&
									panelData.ProductID.ToLower().Contains("metallic"))
								{
									multiPanelCategory =
										categories.Where(c => c.ToLower().Contains("metallic")).FirstOrDefault();
								}
								else
								{
									multiPanelCategory =
										categories.Where(c => !c.ToLower().Contains("metallic")).FirstOrDefault();
								}

								if (!string.IsNullOrEmpty(multiPanelCategory))
								{
									ControllerState["multi-panel-category"] = multiPanelCategory;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Retrieve the list of products from the product support manager
		/// </summary>
		/// <param name="sCategories">Product Categories to be searched</param>
		/// <param name="mediaTypes">Media Types to be searched</param>
		/// <returns>List of products</returns>
		protected override ProductSelectionList GetProducts(string[] sCategories, string mediaTypes)
		{
			// Stays null and is returned as null when no destination is enabled for the media
			// types.
			ProductSelectionList productList = null;
			string[] enabledDestinations = null;
			string[] enabledProducts = null;

			// Special case for preselected panel type products
			if (_productType == ProductSelectionType.SinglePanel)
			{
				// For single panels, an upsell preselection in the task's session state is moved
				// into _state as PreselectedProduct and removed from the session, so it is applied
				// only once.
				Hashtable stateData = (Hashtable)SessionManager.Instance.GetTaskSession(_state.TaskId).GetBusinessObject("session-state");

				if (stateData.Contains("UpsellPreselectedProduct"))
				{
					_state["PreselectedProduct"] = stateData["UpsellPreselectedProduct"];
					stateData.Remove("UpsellPreselectedProduct");
				}
			}

			// Get the default list of available panel products
			if (_state.Contains("available-product-ids"))
			{
				List<string> availableProductIds = _state["available-product-ids"] as List<string>;
				// A missing or empty list leaves enabledProducts null for the product query.
				if (availableProductIds != null && availableProductIds.Count > 0)
				{
					enabledProducts = availableProductIds.ToArray();
				}
			}
			
			// In BTC mode the destination lookup is limited to the MultiheadHelper.DPSSlot slot.
			if (_btcProducts)
			{
				DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, (int) MultiheadHelper.DPSSlot, out enabledDestinations);
			}
			else
			{
				DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, out enabledDestinations);
			}
			
			if (enabledDestinations == null || enabledDestinations.Length == 0)
			{
				return productList;
			}
			Hashtable destinationProperties = new Hashtable();
			if (_btcProducts)
			{
				// The multi-panel property is requested only in BTC mode; the media type keys are
				// always sent.
				destinationProperties.Add(eDestinationProperty.hasMultiPanelProducts, "true");
			}
			
			destinationProperties.Add(eDestinationProperty.MediaTypeKeys, mediaTypes);
			productList = ProductSupportMgr.Mgr.GetProducts(sCategories, null, null, null, 0, enabledDestinations, destinationProperties,
																	enabledProducts, true, _serviceLevel);
			if (productList != null)
			{
				// Special case for preselected panel type products
				if ((_productType == ProductSelectionType.CustomPanel
					|| _productType == ProductSelectionType.CollagePanel
					|| _productType == ProductSelectionType.SinglePanel 
					|| _productType == ProductSelectionType.MultiplePhotoPanels)
					&& _state.Contains("PreselectedProduct"))
				{
					string applicationId = (string)_state["application-name"];
					string preselectProduct = (string)_state["PreselectedProduct"];

					// Example: "PanelBase" becomes "Panel", so every product whose ID contains
					// "Panel" survives the filter below. Replace removes each "Base" in the
					// string, not just the trailing one.
					if (!string.IsNullOrEmpty(preselectProduct) && preselectProduct.EndsWith("Base"))
					{
						preselectProduct = preselectProduct.Replace("Base", string.Empty);
					}

					// Walks backwards so removing by index never shifts an item that has not been
					// checked yet.
					for (int i = productList.Count - 1; i >= 0; i--)
					{
						if (!productList.Item(i).ProductID.Contains(preselectProduct))
						{
							productList.Remove(i);
						}
					}
				}
				
				ProductSupportMgr.Mgr.PopulateProductDestination(productList, enabledDestinations);
				// In BTC mode only items whose destination contains "poster", in any case, are
				// kept, in a new list.
				if (_btcProducts && productList != null)
				{
					ProductSelectionList productSelectionList = new ProductSelectionList();
					foreach (ProductSelectionItem item in productList)
					{
						string productDestination = item.Destination.ToLower();

						if (productDestination.Contains("poster"))
						{
							productSelectionList.Add(item);
						}
					}
					productList = productSelectionList;
				}
			}
			return productList;
		}

		/// <summary>
		/// Builds the Product List Headers
		/// </summary>
		/// <param name="productList">List of products</param>
		/// <param name="selectCommand">Command object when a product finally gets select</param>
		protected override void SetProducts(ProductSelectionList productList, ICommand selectCommand)
		{
			// The model list is rebuilt on each call; productIndex counts only models actually
			// added, so the indices stay contiguous from zero.
			ProductModelList = new List<ProductModel>();
			int productIndex = 0;
			bool enablePricing = PricingHelper.PricingEnabled;

			//build the surface list
			BuildPanelProducts(productList);

			if (_panelProducts != null && _panelProducts.Count > 0)
			{
				foreach (string panel in _panelProducts.Keys)
				{
					List<ProductSelectionItem> panelProducts = _panelProducts[panel];

					string productPrice = "";
					bool isStartingAtPrice = false;

					// A single-product group is priced directly and uses its own product ID for
					// image, name, size and description. Image, size and description are then
					// replaced by the definition's keys when a definition matches the panel type.
					if (panelProducts.Count == 1)
					{
						// Get unit price
						if (enablePricing)
						{
							AdditionalAppOptionsHelper.Instance.GetPrice(panelProducts[0].ProductID,
								panelProducts[0].Destination, panelProducts[0].ServiceLevel, out productPrice, out isStartingAtPrice);
							// The "starting at" wording is applied only when a price string came
							// back and the helper flagged it as a starting-at price.
							if (!string.IsNullOrEmpty(productPrice) & isStartingAtPrice)
							{
								productPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { productPrice });
							}
						}
						if (panelProducts[0].ProductID != null)
						{
							ProductModel productModel = new ProductModel
							{
								ImageKey = panelProducts[0].ProductID,
								NameText = panelProducts[0].ProductID,
								SizeText = GetSizeText(panelProducts[0].ProductID),
								DescriptionText = panelProducts[0].ProductID + "_marcom",
								ServiceLevel = _serviceLevel,
								ServiceLevelText = _serviceLevel.ToString(),
								PriceText = productPrice,
								ProductInfo = new PanelProductSelectionDataProvider.PanelProductSelectionData
									(panelProducts[0].ProductID, panel),
								SelectProductCommand = selectCommand,
								ProductIndex = productIndex,
                                AutomationName = "Btn_" + panelProducts[0].ProductID
							};

							PanelProductDefinition panelDefinition =
								_panelProductDefinitions?.Where(p => p.PanelType == panel).FirstOrDefault();
							if (panelDefinition != null)
							{
								productModel.ImageKey = panelDefinition.ImageKey;
								productModel.SizeText = panelDefinition.TextKey;
								productModel.DescriptionText = panelDefinition.DescriptionKey;
							}
							ProductModelList.Add(productModel);
							productIndex++;
						}
					}
					else
					{
						// 99999 is the "no price found yet" sentinel; only prices above zero and
						// below it can become the lowest.
						decimal productUnitPrice = new decimal(99999);
						string lowestPrice = null;
						decimal lowestPriceValue = new decimal(99999);
						bool isStartingAtPricingText = false;

						// The button's product ID is the first non-metallic product in the group,
						// falling back to the preselected product from state.
						string productId = (string)_state["PreselectedProduct"];
						ProductSelectionItem productItem = panelProducts.Where(p => !string.IsNullOrEmpty(p.ProductID) && !p.ProductID.ToLower().Contains("metallic")).FirstOrDefault();

						if (productItem != null)
						{
							productId = productItem.ProductID;
						}

						if (enablePricing)
						{
							// Service level 1 is priced with a null tier, any other level with
							// "TierBTC".
							string serviceLevel = _serviceLevel == 1 ? null : "TierBTC";
							foreach (ProductSelectionItem panelProduct in panelProducts)
							{
								decimal previousProductUnitPrice = lowestPriceValue;

								PricingHelper.GetUnitPriceWithValue(panelProduct.ProductID,
									panelProduct.Destination, serviceLevel, out productPrice, out productUnitPrice, out isStartingAtPrice);

								if (productUnitPrice < lowestPriceValue && productUnitPrice > decimal.Zero)
								{
									lowestPriceValue = productUnitPrice;
									lowestPrice = productPrice;
								}
								// The starting-at text is used when any product reports a
								// starting-at price or differs from the lowest price seen before
								// it. Example: prices 20 then 25; on the second pass the previous
								// lowest is 20 and 25 differs, so the flag is set and the button
								// shows "Starting at" 20. With 20 and 20 the flag stays off.
								if (!string.IsNullOrEmpty(productPrice) & isStartingAtPrice || (previousProductUnitPrice < new decimal(99999) && productUnitPrice != previousProductUnitPrice))
								{
									isStartingAtPricingText = true;
								}
							}
							//Use the lowest unit price (ie. 100% surface) with Starting At if there is a difference with multiple surfaces
							if (!string.IsNullOrEmpty(lowestPrice))
							{
								if (isStartingAtPricingText)
								{
									lowestPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { lowestPrice });
								}
							}
						}
						//Set panels products view model
						PanelProductDefinition panelDefinition =
										_panelProductDefinitions?.Where(p => p.PanelType == panel).FirstOrDefault();
						// Unlike the single-product case, a multi-product group gets no button
						// when its panel type has no definition.
						if (panelDefinition != null)
						{
							ProductModel productModel = new ProductModel
							{
								ImageKey = panelDefinition.ImageKey,
								NameText = productId,
								SizeText = panelDefinition.TextKey,
								DescriptionText = panelDefinition.DescriptionKey,
								ServiceLevel = _serviceLevel,
								ServiceLevelText = _serviceLevel.ToString(),
								PriceText = lowestPrice, //only lowest price is applicable for this scenario
								ProductInfo = new PanelProductSelectionDataProvider.PanelProductSelectionData
									(productId, panel),
								SelectProductCommand = selectCommand,
								ProductIndex = productIndex,
                                AutomationName = "Btn_" + productId
							};

							ProductModelList.Add(productModel);
							productIndex++;
						}						
					}
				}
			}

			// The configured ordering runs first and the comparer sort runs on its result, so the
			// final order is whatever ProductSurfaceComparer yields from it.
			OrderPanelTypes();

			ProductModelList.Sort(new ProductSurfaceComparer());

		}

		/// <summary>
		/// Clean up any low-level memory allocated by the data provider
		/// </summary>
		public override void UnloadProductData()
		{
			// Base data is released first; the panel collections are then cleared in place, not
			// set to null.
			base.UnloadProductData();

			if (_panelProductDefinitions != null)
			{
				_panelProductDefinitions.Clear();
			}
			
			if (_panelProducts != null)
			{
				_panelProducts.Clear();
			}
		}

		/// <summary>
		/// Gets the product service level
		/// </summary>
		protected override void GetServiceLevel()
		{
			if (_productType == ProductSelectionType.CollagePanel
				|| _productType == ProductSelectionType.SinglePanel
				|| _productType == ProductSelectionType.CustomPanel
				|| _productType == ProductSelectionType.MultiplePhotoPanels
				)
			{
				// For the panel types, BTC mode follows whether the MountedPhotoPanelsAPEX
				// application is enabled, and the service level comes from MultiPanelHelper.
				_btcProducts = EnablerManager.IsApplicationEnabled("MountedPhotoPanelsAPEX");			
				_serviceLevel = MultiPanelHelper.GetServiceLevel();
			}
			else
			{
				base.GetServiceLevel();
			}
		}

		#endregion

		#region Panel-specific methods

		/// <summary>
		/// Build the panel product list
		/// </summary>
		/// <param name="productList"></param>
		protected virtual void BuildPanelProducts(ProductSelectionList productList)
		{
			// A new dictionary per call means groups from an earlier product list never carry
			// over.
			_panelProducts = new Dictionary<string, List<ProductSelectionItem>>();

			foreach (ProductSelectionItem productItem in productList)
			{
				// Products with no definition, or with an empty panel type, are dropped.
				PanelProductDefinition panelProductDefinition = GetPanelProductDefinition(productItem.ProductID);
				if (panelProductDefinition != null && !string.IsNullOrEmpty(panelProductDefinition.PanelType))
				{
					if (_panelProducts.ContainsKey(panelProductDefinition.PanelType))
					{
						List<ProductSelectionItem> panelProductList = _panelProducts[panelProductDefinition.PanelType];

						// A group only accepts items whose poster status matches the group's first
						// item. Example: if the first item's destination contains "poster", a
						// later item with a non-poster destination is skipped.
						bool existingItemIsPoster = !string.IsNullOrEmpty(panelProductList[0].Destination) && panelProductList[0].Destination.ToLower().Contains("poster");
						bool newItemIsPoster = !string.IsNullOrEmpty(productItem.Destination) && productItem.Destination.ToLower().Contains("poster");

						if ((existingItemIsPoster && newItemIsPoster) || (!existingItemIsPoster && !newItemIsPoster))
						{
							panelProductList.Add(productItem);
							// Sort these items now:
							// Sort into glossy & metallic
							panelProductList.Sort(new PanelProductSurfaceComparer());
							_panelProducts[panelProductDefinition.PanelType] = panelProductList;
						}
					}
					else
					{
						_panelProducts.Add(panelProductDefinition.PanelType, new List<ProductSelectionItem> { productItem });
					}
				}
			}
		}

		/// <summary>
		/// Read the panel product definitions from the configuration
		/// </summary>
		protected virtual void LoadPanelProductDefinitions()
		{
			// Only the subkey named after _productType is read. For MultiplePhotoPanels that is
			// PanelsPrivate\PanelProducts\MultiplePhotoPanels; each child key becomes one
			// definition.
			_panelProductDefinitions = new List<PanelProductDefinition>();

			string[] productTypes = Cfg.GetSubKeyNames(PANELS_CONFIG_PRODUCTS);
			if (productTypes != null)
			{
				foreach (string productType in productTypes)
				{
					if (productType == _productType.ToString())
					{
						string productTypeKey = PANELS_CONFIG_PRODUCTS + "\\" + productType;
						string[] productDefinitions = Cfg.GetSubKeyNames(productTypeKey);
						if (productDefinitions == null)
						{
							// No other subkey can match the product type, so the search stops here
							// and the definition list stays empty.
							break;
						}

						foreach (string key in productDefinitions)
						{
							string productDefinitionKey = productTypeKey + "\\" + key;
							string imageKey = Cfg.GetString(productDefinitionKey, "ImageKey");
							string textKey = Cfg.GetString(productDefinitionKey, "TextKey");
							string panelType = Cfg.GetString(productDefinitionKey, "PanelType");
							string descriptionKey = Cfg.GetString(productDefinitionKey, "DescriptionKey");
							string categories = Cfg.GetString(productDefinitionKey, "Categories");
							string mediaTypes = Cfg.GetString(productDefinitionKey, "MediaTypes");
							string productIdKey = productDefinitionKey + "\\" + "Products";

							List<string> productIDs = new List<string>();
							// Every value under the Products subkey is taken as a product ID,
							// whatever the value's name.
							string[] valueNames = Cfg.GetValueNames(productIdKey);
							if (valueNames != null)
							{
								foreach (string valueName in valueNames)
								{
									string productID = Cfg.GetString(productIdKey, valueName);
									productIDs.Add(productID);
								}
							}

							_panelProductDefinitions.Add(new PanelProductDefinition
							{
								ImageKey = imageKey,
								TextKey = textKey,
								PanelType = panelType,
								DescriptionKey = descriptionKey,
								ProductIDs = productIDs,
								Categories = categories,
								MediaTypes = mediaTypes
							});
						}
						// The matching subkey has been read, so the remaining names are not
						// checked.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Get the panel product definition by ProductID
		/// </summary>
		/// <param name="productID">Product ID</param>
		/// <returns>Product Definition</returns>
		private PanelProductDefinition GetPanelProductDefinition(string productID)
		{
			PanelProductDefinition panelProductDefinition = null;

			// A null or empty ID returns null without loading the definitions.
			if (!string.IsNullOrEmpty(productID))
			{
				if (_panelProductDefinitions == null)
				{
					LoadPanelProductDefinitions();
				}

				// The first definition listing the ID wins, in configuration order.
				foreach (PanelProductDefinition definition in _panelProductDefinitions)
				{
					if (definition.ProductIDs != null && definition.ProductIDs.Contains(productID))
					{
						panelProductDefinition = definition;
						break;
					}
				}
			}

			return panelProductDefinition;
		}

		private void OrderPanelTypes()
		{
			// PanelTypesOrder is a comma-separated list of panel types.
			string panelOrder = Cfg.GetString(PANELS_CONFIG_ROOT, "PanelTypesOrder");
			if (!string.IsNullOrEmpty(panelOrder))
			{
				List<ProductModel> orderedList = new List<ProductModel>();

				string[] panels = panelOrder.Split(',');
				for (int i = 0; i < panels.Length; i++)
				{
					// Loop through the panel product lists in order
					string panel = panels[i];
					ProductModel panelProduct =
						ProductModelList.Where(
							p => p.ProductInfo is PanelProductSelectionData
								 && ((PanelProductSelectionData) p.ProductInfo).PanelType == panel)
							.FirstOrDefault();
					if (panelProduct != null)
					{
						orderedList.Add(panelProduct);
					}
				}

				// The new order is applied only when every model was placed. Example: three models
				// and an order naming two matching types give two entries, so the original list is
				// kept.
				if (orderedList.Count == ProductModelList.Count)
				{
					ProductModelList = orderedList;
				}
			}
		}

		/// <summary>
		/// Returns the first product found for the categories and media types, with no
		/// enabled-product, preselection or poster filtering. Returns null when no destination is
		/// enabled or the query finds no products.
		/// </summary>
		protected virtual ProductSelectionItem GetLimitedSizePanelTypeEnabledProduct(string[] sCategories, string mediaTypes)
		{
			ProductSelectionList productList = null;
			string[] enabledDestinations = null;

			if (_btcProducts)
			{
				DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, (int)MultiheadHelper.DPSSlot, out enabledDestinations);
			}
			else
			{
				DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, out enabledDestinations);
			}
			if (enabledDestinations == null || enabledDestinations.Length == 0)
			{
				return null;
			}
			Hashtable destinationProperties = new Hashtable();
			if (_btcProducts)
			{
				destinationProperties.Add(eDestinationProperty.hasMultiPanelProducts, "true");
			}
			
			destinationProperties.Add(eDestinationProperty.MediaTypeKeys, mediaTypes);
			productList = ProductSupportMgr.Mgr.GetProducts(sCategories, null, null, null, 0, enabledDestinations, destinationProperties, null, true, _serviceLevel);

			if (productList == null || productList.Count == 0)
				return null;

			ProductSupportMgr.Mgr.PopulateProductDestination(productList, enabledDestinations);

			return productList.Item(0);
		}

		#endregion
	}
}
