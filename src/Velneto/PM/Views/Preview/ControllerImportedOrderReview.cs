/*
 * Turns an imported order file into shopping-cart products and shows them with the order's
 * validation errors in one thumbnail grid for review. On entering the form, ConvertTheOrder runs
 * once. It fetches assets from the WiFi capture device and keys them by IPR id. It runs the order
 * converter against them, merges the resulting cart into a dedicated input source collection and
 * records the order-line IDs that had errors in session state. Grid indices place the products
 * first and the validation errors after them. Every index-based override splits on
 * _allProducts.Length. HandlePrevious undoes the conversion state, products and assets so that the
 * next entry converts again.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ISIOrderConverter;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.MIKEObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using System.Collections.Generic;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using ISIValidationErrors;
using ErrorType = ISIValidationErrors.ErrorType;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// The converter calls back into SelectDestinationAndServiceLevel during conversion because
	/// this instance is registered as its destination selector.
	/// </summary>
	public class ControllerImportedOrderReview : FormBatchSelectTN6Controller, Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox.IController, FormBatchSelectTN6.IControllerSelectableCells, ISelectDestinationAndServiceLevel
    {
        /// <summary>
        /// Both caches start null and are filled lazily by the CaptureDeviceName and WifiDevice
        /// properties.
        /// </summary>
        private IWifiDevice _wifiDevice = null;
		private string _captureDeviceName = null;

		private PricingHelper _pricingHelper;

		/// <summary>
		/// Products from the imported-order source collection, in grid order. It starts as an empty
		/// array, so the counts and index checks work before any conversion.
		/// </summary>
		private IProductInstance[] _allProducts = new IProductInstance[0];

		/// <summary>
		/// Validation errors from the last conversion. In the grid they occupy the indices after
		/// all products.
		/// </summary>
		private ISIValidationErrors.Error[] Errors = new ISIValidationErrors.Error[0];

		protected MIKE mike;

        protected string Workflow;

		/// <summary>
		/// Maps IPR id to asset source. The converter uses it to resolve order assets, and error
		/// cells use it to render the asset named by the error.
		/// </summary>
		Dictionary<string, Velneto.RetailPlatform.Input.ISource> AssetMap = new Dictionary<string, Velneto.RetailPlatform.Input.ISource>();

        public ControllerImportedOrderReview(Navigator navigator) : base(navigator)
        {
            v = new LoggingHelper("ControllerImportedOrderReview");
        }

        public override void EnteringForm()
        {
			//Only do the conversion if we haven't done it before
            if (!this.State.Contains("ConvertedOrder"))
            {
                // ConvertedOrder is set only after a successful cart merge. A failed or empty
                // conversion therefore runs again the next time the form is entered.
                ConvertTheOrder();
            }
        }

		protected void ConvertTheOrder()
        {
            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
			// The MIKE business object is shared through the task session and is used for the
			// source collection and cart operations below.
			mike = session.GetBusinessObject("mike") as MIKE;

            // The workflow defaults to "ImportedOrder" unless the state supplies an application
            // name. It is used both for merging and as each product's creatorid.
            Workflow = "ImportedOrder";
			if (State.Contains("application-name"))
			{
				Workflow = (string)State["application-name"];
			}

			string orderFileName = (string)State["OrderFile"];

			Velneto.RetailPlatform.ISIOrderConverter.ISIOrderConverter orderConverter = new Velneto.RetailPlatform.ISIOrderConverter.ISIOrderConverter();
			orderConverter.Init();
            // The converter asks this controller for each product's destination and service level,
            // which SelectDestinationAndServiceLevel answers.
            orderConverter.DestinationServiceLevelSelector = this; // Let us pick destination and service level

			{
				// Assets must be fetched before Sources is read, or the map would be built from
				// stale or empty sources.
				WifiDevice.FetchOrderAssets();
				List<Velneto.RetailPlatform.Input.ISource> assets = WifiDevice.Sources;

				AssetMap.Clear();
				foreach (Velneto.RetailPlatform.Input.ISource asset in assets)
				{
					IIPRImageSource iprSource = asset as IIPRImageSource;
					// The map is keyed by each source's IPR id. A duplicate id makes
					// Dictionary.Add throw an ArgumentException.
					AssetMap.Add(((IIPRSourceInfo)iprSource.TheIIPRImageInfo).IPRid, (Velneto.RetailPlatform.Input.ISource)iprSource);
				}

				GetFileDataResult res;
				res = (GetFileDataResult)orderConverter.GetFileData(orderFileName, new AssetSourceMap(AssetMap));
				// Errors are captured before the result is checked, so even a failed conversion
				// shows its errors as grid cells.
				Errors = ((IISIErrorInfo)orderConverter).GetValidationErrors();

				if (res != GetFileDataResult.GetFileData_no_errors)
				{
					// On failure the method only logs and returns. ConvertedOrder stays unset and
					// no cart is created.
					DumpValidationErrors(orderConverter);
					return;
				}

				v.LogInfo ("There were {0} products of which {1} products are fulfillable.", orderConverter.NumberOfProductsInOrderFile, orderConverter.NumberOfFulfillableProducts);
				if (orderConverter.NumberOfFulfillableProducts == 0)
				{
					v.LogErr("GetFileData was successful but there were no fulfillable products so we cannot create a shopping cart from \"{0}\"", orderFileName);
					DumpValidationErrors(orderConverter);
				}
				else
				{
					if (orderConverter.NumberOfFulfillableProducts < (orderConverter.NumberOfProductsInOrderFile))
						DumpValidationErrors(orderConverter);

					IShoppingCart shoppingCart = orderConverter.CreateShoppingCart();
					if(shoppingCart==null)
					{
						v.LogErr("Ummm, cart is null and that was unexpected. I should have gotten a cart because NumberOfFulfillableProducts > 0");
					}
					else
					{
						string sourceCollectionName = "imported-order-source-collection";
						try {
							// GetInputSourceCollection throwing is treated as "collection
							// missing", and the collection is then created against the WiFi
							// device.
							mike.GetInputSourceCollection(sourceCollectionName);
						}
						catch(Exception)
						{
							mike.CreateInputSourceCollection(sourceCollectionName, true, true,  (IDevice)WifiDevice);
						}
						// Serving in the Kiosk App
						State.Remove ("service-print-in-current-app");
						mike.MergeShoppingCart(shoppingCart, sourceCollectionName, Workflow);

						// The products are read back from the source collection after the merge,
						// not taken from the cart object. Each one is then tagged with the
						// workflow as its creatorid.
						_allProducts = mike.GetProductsForSourceCollection(sourceCollectionName, null, Workflow);
						foreach (IProductInstance product in _allProducts)
						{
							product.SetAttribute("creatorid", this.Workflow);
						}
						// With ConvertedOrder set and OrderFile removed, EnteringForm skips
						// conversion and ShouldShowView still lets the view show.
						State["ConvertedOrder"] = true;
						State.Remove ("OrderFile");
						{
							var sessionState = (Hashtable)session.GetBusinessObject("session-state");
							// The IDs are stored as one comma-separated string under
							// "ImportedOrder.IDsInError".
							sessionState["ImportedOrder.IDsInError"] = CreateListOfOrderLineIDsInError(Errors);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a comma-separated, de-duplicated list of order-line IDs and skips null or empty
		/// IDs. A null array gives "". For example, errors with IDs "A", "B", "A" and "" yield the
		/// two IDs A and B joined by one comma. HashSet enumeration decides their order.
		/// </summary>
		protected string CreateListOfOrderLineIDsInError(ISIValidationErrors.Error[] errors)
		{
			string listOfIds = "";
			if ( errors != null)
			{
				System.Collections.Generic.HashSet<string> listOfOrderLineIDsInError = new HashSet<string>();

				for (int e = 0; e < errors.Length; e ++)
				{
					string orderLineId = errors[e].OrderLineId;
					if (orderLineId != null && 0 < orderLineId.Length)
					{
						listOfOrderLineIDsInError.Add(orderLineId);
					}
				}

				listOfIds = String.Join(",", listOfOrderLineIDsInError);
			}
			return listOfIds;
		}

		#region Device

		protected virtual string CaptureDeviceName
		{
			get
			{
				// Only a non-null name is cached. While the session or its state is missing, each
				// access looks the name up again and logs a warning.
				if (null == _captureDeviceName)
				{
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);

                    if (null != session)
                    {
                        Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                        if (null != sessionState)
                        {
                            _captureDeviceName = (string)sessionState["current-capture-device"];
                        }
                        else
                        {
                            v.LogWarn("Unable to get WiFi CaptureDeviceName: session-state was null");
                        }
                    }
                    else
                    {
                        v.LogWarn("Unable to get WiFi CaptureDeviceName: GetTaskSession was null for taskId {0}", this.State.TaskId);
                    }
                }

				return _captureDeviceName;
			}
		}

		protected virtual IWifiDevice WifiDevice
		{
			get
			{
				// The device is resolved by name through the DeviceManager. If it is absent or
				// does not implement IWifiDevice, the field stays null and is looked up again on
				// the next access.
				if ((null == _wifiDevice) && (null != CaptureDeviceName))
				{
					IDevice device = DeviceManager.Instance.GetDevice(CaptureDeviceName);

					if (null != device)
						_wifiDevice = device as IWifiDevice;
				}

				return _wifiDevice;
			}
		}
		#endregion

		private void DumpValidationErrors(IOrderConverter orderConverter)
		{
			IISIErrorInfo isiErrorInfo = orderConverter as IISIErrorInfo;
			// The first log pass leaves out the count-limit and zero-asset error types. The second
			// pass logs every error, so an error of any other type appears in both passes.
			ISIValidationErrors.Error[] errArray = isiErrorInfo.GetValidationErrors(ErrorType.everything
				& ~ErrorType.order_line_count_limit_exceeded
				& ~ErrorType.order_line_has_zero_assets
				);	// Don't dump ORDER_LINE_COUNT_EXCEEDED nor ORDER_LINE_HAS_ZERO_ASSETS

			v.LogErr("There were {0} unrecognized product codes", errArray.Length);
			foreach(ISIValidationErrors.Error err in errArray)
			{
				PrintErrorInfo(err);
			}

			errArray = isiErrorInfo.GetValidationErrors();
			v.LogErr("There were {0} total errors", errArray.Length);
			foreach(ISIValidationErrors.Error err in errArray)
			{
				PrintErrorInfo(err);
			}
		}

		private void PrintErrorInfo(ISIValidationErrors.Error err)
		{
			v.LogErr("\tErrorType={0}, ProductCode={1}, OrderLineId = {2}", err.Type.ToString(), err.ProductCode, err.OrderLineId);
			v.LogErr("\t\tProductDescription=\"{0}\", FirstAssetId =\"{1}\"", GetValueForName(err.AdditionalData, "ProductDescription"), err.AssetId);
		}

		private string GetValueForName(ISIValidationErrors.AdditionalData[] data, string name)
		{
			// A literal "null" string is returned so the log line shows a placeholder instead of
			// being empty.
			if (data == null) return "null";
			ISIValidationErrors.AdditionalData result = Enumerable.FirstOrDefault<ISIValidationErrors.AdditionalData>(data, x => x.Name == name);
			if (result != null) return result.Value;
			return "null";
		}

        public override void RefreshCartTotals()
        {
            PricingHelper.Refresh();
        }

        public override string OrderTotal
        {
            get
            {
				decimal total = PricingHelper.Total;
				return PricingHelper.FormatAmount(total);

            }
        }


		public override int TotalImages
		{
			get
			{
				// On this screen the "total images" figure is the error count, which matches
				// TotalPicturesLabel returning "OrderInformation.Errors".
				return Errors.Length;
			}
		}

		// The number of prints ordered.
		public override int PrintsOrdered
		{
			get
			{
				// The total prints are the sum of the two PrintsOrdered calls, with false and with
				// true. WidePrintsOrdered below is the true part alone.
				return PricingHelper.PrintsOrdered(false) + PricingHelper.PrintsOrdered(true);
			}
		}

		#region IFormBatchSelectTNController methods/properties

		public override int NumberOfSelectableThumbnails
		{
			get
			{
				// The value stays zero until ConvertTheOrder has fetched MIKE, even if
				// _allProducts is non-empty.
				return (null == mike) ? 0 : _allProducts.Length;
			}
		}

		public override int NumberOfThumbnails
		{
			get
			{
				// Products come first, then errors. For example, with 3 products and 2 errors
				// there are 5 cells, and indices 3 and 4 show errors 0 and 1.
				return _allProducts.Length + Errors.Length;
			}
		}

		public override int GetThumbnailQuantity(int index)
		{
			int quantity = 0;
			// Error cells report a quantity of 0.
			if (index < _allProducts.Length)
				quantity = _allProducts[index].Quantity;
			return quantity;
		}

		public override void SetThumbnailQuantity(int index, int quantity)
		{
			// Only product indices are valid here. An index at or past _allProducts.Length throws
			// IndexOutOfRangeException.
			_allProducts[index].Quantity = quantity;
			ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
		}

		public override string GetThumbnailInfo(int index)
		{
			string thumbnailInfo = "";
			if (index < _allProducts.Length)
			{
				thumbnailInfo = _allProducts[index].ProductID;
			}
			else
			{
				// The error index is the grid index minus the product count.
				thumbnailInfo = Errors[index - _allProducts.Length].ProductCode;
			}
			return thumbnailInfo;
		}

		public override string GetThumbnailFilename(int index)
		{
			string retVal = "";
			if (index >= _allProducts.Length)
			{
				string error = "ISIValidationError."+Errors[index-_allProducts.Length].Type.ToString();
				// The lookup key is "ISIValidationError." plus the error type. If the lookup
				// returns the key unchanged, the text is treated as missing and the generic
				// "Common.Error" text is used. Product cells return "".
				retVal = MediaSupport.Instance.GetTextString(error);
				if (retVal == error)
				{
					retVal = MediaSupport.Instance.GetTextString("Common.Error");
				}
			}
			return retVal;
		}

		public override string GetThumbnailID(int index)
		{
			//We do not support ungrouping here as this is for Imported orders.
			return "";
		}

		public override bool ShowWarningForThumbnail(int index)
		{
			// The per-cell warning is shown only for products with a failed resolution check, and
			// only while the resolution warning is enabled.
			if (!_showResolutionWarning)
				return false;

			bool retVal = false;
			if (index < _allProducts.Length)
			{
				retVal = !_allProducts[index].ProductResolutionOK;
			}
			return retVal;
		}

		public override bool MaxEnlargementsReachedForImage(int index)
		{
			//Not on the Kiosk
			return true;
		}

		public override int WidePrintsOrdered
		{
			get
			{
				return PricingHelper.PrintsOrdered(true);
			}
		}

		/// <summary>
		/// Returns true when no minimums are configured or no selected product falls under a
		/// configured destination. Otherwise it returns true as soon as any summed product quantity
		/// reaches its own minimum, or the destination's "*" minimum when the product has no entry.
		/// For example, with D configured as P=10 and *=5 and an order of P×4 and Q×6 in D, P fails
		/// and Q passes because 6 ≥ 5, so the method returns true.
		/// </summary>
		public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
		{
			failedDestination = null;
				
			System.Collections.ArrayList destinations = new System.Collections.ArrayList();
			
			// Get list of destinations
			if (Velneto.RetailPlatform.Config.Cfg.KeyExists("AppObjectsSettings\\FormBatchSelectTN\\MinimumQuantities"))
			{
				string[] destsInCfg = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames("AppObjectsSettings\\FormBatchSelectTN\\MinimumQuantities");
				if (destsInCfg == null || destsInCfg.Length < 1)
				{
					return true;
				}
                destinations.AddRange(destsInCfg);
			}
			else
			{
				return true;
			}

			// Get cfgdata into hash
			Hashtable cfgDests = new Hashtable();
			foreach (string destination in destinations)
			{
				Hashtable cfgSubDests = new Hashtable();
				string cfgKey = "AppObjectsSettings\\FormBatchSelectTN\\MinimumQuantities" + "\\" + destination;

					//get subkey names to get list of prodcodes
					foreach (string prodId in Velneto.RetailPlatform.Config.Cfg.GetValueNames(cfgKey))
					{
						//get min value
						cfgSubDests.Add(prodId, Velneto.RetailPlatform.Config.Cfg.GetInt(cfgKey, prodId));
					}
					// The guard keeps a repeated destination name from making Hashtable.Add throw.
					if (!cfgDests.ContainsKey(destination))
					{
						cfgDests.Add(destination, cfgSubDests);
					}
			}

			//get order quantities by destination
			Hashtable orderDestProdQty = new Hashtable();
			foreach (IProductInstance product in mike.GetSelectedProducts())
			{
				// Zero-quantity products and products for unconfigured destinations are left out.
				// Quantities of the same product in one destination are summed.
				if (product.Quantity != 0 && cfgDests.ContainsKey(product.ProductDestination))
				{
					string orderDest = product.ProductDestination;
					if (!orderDestProdQty.ContainsKey(orderDest))
					{
						orderDestProdQty.Add(orderDest, new Hashtable());
					}
					Hashtable orderSubDests = (Hashtable)orderDestProdQty[orderDest];

					string orderProdId = product.ProductID;
					if (orderSubDests.ContainsKey(orderProdId))
					{
							orderSubDests[orderProdId] = (int)orderSubDests[orderProdId] + product.Quantity;
					}
					else
					{
						orderSubDests.Add(orderProdId, product.Quantity);
					}
				}
			}

			//get min quantities data that was ordered
			bool ret = false;
			if (orderDestProdQty.Count == 0)
			{
				ret = true;
			}
			else
			{
				ret = false;
				foreach (System.Collections.DictionaryEntry orderDest in orderDestProdQty)
				{
					Hashtable orderSubDests = (Hashtable)orderDest.Value;
					Hashtable cfgSubDests = (Hashtable)cfgDests[orderDest.Key];
					foreach (System.Collections.DictionaryEntry orderProdId in orderSubDests)
					{
						string prodId = ((string) orderProdId.Key);
						int qty = ((int) orderProdId.Value);
						if (cfgSubDests.ContainsKey(prodId))
						{
							if ((int)cfgSubDests[prodId] <= qty)
							{
								ret = true;
								failedDestination = null;
								break;
							}
							//record which one failed
							failedDestination = (string) orderDest.Key;
						}
						else if (cfgSubDests.ContainsKey("*"))
						{
							if ((int)cfgSubDests["*"] <= qty)
							{
								ret = true;
								failedDestination = null;
								break;
							}
							//record which one failed
							{
								failedDestination = (string) orderDest.Key;
							}
						}
					}

					if (ret) break;
				}
			}

			return ret;
		}

		protected PricingHelper PricingHelper
		{
			get
			{
				// The helper is fetched from the task session on first use. It stays null, and is
				// looked up again next time, while there is no session.
				if (_pricingHelper == null)
				{
					ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
					if (session != null)
					{
						_pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
					}
				}
				return _pricingHelper;
			}
		}

		public override int Count
		{
			get
			{
				// This matches NumberOfThumbnails, the product count plus the error count.
				return _allProducts.Length + Errors.Length;
			}
		}

		public override IRenderable GetRenderableImage(int index)
		{
			if (index < _allProducts.Length)
			{
				return _allProducts[index].RenderProduct();
			}
			else
			{
				// Error cells render the asset the error names, if that asset is in AssetMap.
				// Otherwise they return null.
				string AssetId = Errors[index-_allProducts.Length].AssetId;
				if (AssetId != null && 0 < AssetId.Length && AssetMap.ContainsKey(AssetId))
				{
					return (IRenderable)AssetMap[AssetId];
				}
				else
				{
					return null;
				}
			}
		}

		protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
		{
			//Only bothered on the kiosk if its for the current location
            if (pageIndex != _currentPage)
            {
                return;
            }

			RaiseThumbnailReady(imageIndexOverall, img);
		}

		public override bool EditableSource(int index)
		{
			return true;
		}

		public override bool IsVideoSource(int index)
		{
			return false;
		}

		public override bool IsVideoFrameExtractionSupported(int index)
		{
			return false;
		}

		#endregion
		#region IController methods/properties

		public override string TotalPicturesLabel 
		{
			get { return "OrderInformation.Errors"; }
		}

		public override bool DoublePrintsEnabledinSetup
		{
			get { return false; }
		}

		public override bool QuickEnlargeEnabledinSetup
		{
			get { return false; }
		}

		public override bool ChangePrintSizeEnabledinSetup
		{
			get { return false; }
		}

		public override bool SupportsDirListing
		{
			get 
			{
				return false;
			}
		}
		#endregion
		#region IControllerSelectableCells methods/properties

		public void DialogButtonPressed(int index)
		{
		}
		#endregion


		public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowView()
		{
			// With neither an order file to convert nor a finished conversion, the view redirects
			// to "continue" and cancels itself.
			bool stateHasBeenSet = this.State.Contains("OrderFile") || this.State.Contains("ConvertedOrder");

			if (!stateHasBeenSet)
				this.Redirect("continue");

			if (!stateHasBeenSet)
				return ViewChange.CANCEL;
			return ViewChange.OK;
		}

        public override void HandlePrevious()
        {
            // Removing both keys makes the next entry convert again from a fresh order file.
            this.State.Remove("ConvertedOrder");
            this.State.Remove("OrderFile");
			
			// remove product(s) from the cart first.
			if (null != _allProducts && 0 != _allProducts.Length)
			{
				foreach (IProductInstance product in _allProducts)
				{
					// Items are removed from each product before the product itself is removed
					// from MIKE.
					IProductItem[] items = product.GetProductItems();
					for (int i = 0; i < items.Length; i ++)
					{
						product.RemoveProductItem(items[i]);
					}
					mike.RemoveProduct(product);
				}
			}
			AssetMap.Clear();

			//and remove all the old assets.
			var collectionName = "imported-order-source-collection";
			try
			{
				var importedSourceCollection = mike.GetInputSourceCollection(collectionName);
				// Purging empties the shared imported-order collection. Any exception, including a
				// missing collection, is ignored so that navigation back still happens.
				importedSourceCollection.PurgeInputSources();
			}
			catch
			{ }

            base.HandlePrevious();
        }

		/// <summary>
		/// Implementation of IControllerSelectableCells.IsCellSelectable()
		/// </summary>
		public bool IsCellSelectable(int cellIndex)
		{
			// Only product cells can be selected. Error cells, at indices from _allProducts.Length
			// onward, cannot.
			return cellIndex < _allProducts.Length;
		}

		/// <summary>
		/// Implementation of Velneto.RetailPlatform.ProdcutSupport.ISelectDestinationAndServiceLevel
		/// </summary>
		public bool SelectDestinationAndServiceLevel(string productIdentifier, out string destination, out int serviceLevel)
		{
			bool success = false;
			destination = null;
			serviceLevel = 0;

			// The default service type is 1, meaning print. A "service-type" value that cannot be
			// parsed makes TryParse leave the type at 0.
			int serviceTypeToUse = 1; // 1 means print as default
			if (State.Contains("service-type"))
			{
				int.TryParse( (string)State["service-type"], out serviceTypeToUse );
			}
			string[] destsForSelectedProd;
			// Only photo-surface destinations are listed, excluding those disabled by enablers.
			bool dataIsAvailable = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailableByMediaSurface(
				productIdentifier,
				serviceTypeToUse,
				MediaSurface.MS_PHOTO
				, true  // excludeEnablersDisabled
				, out destsForSelectedProd
				, true  // exclude destinations disabled by the enablers
				);
			if(! dataIsAvailable )
			{
                v.LogErr("GetProductDestinationsAvailableByMediaSurface failed");
				return false;
			}

			//Attempt to find what we want in the cart (preferred)
			//First try for a quantity 0/simple quantity
			foreach (var aDestination in destsForSelectedProd)
			{
				//We must only consider the service level of simple quantity
				if(serviceTypeToUse == 1)
				{
					var foundAsUnbreakableBatchOnSheet = ProductSupportMgr.Mgr.GetProductsEx(
						null, // sizeIDs,
						null, // productSizeDescription
						null, // substrateType
						null, // supportedModes
						0,	  // platformsData,
						new string[] {aDestination}, // String[] destinations,
						null, // Hashtable capabilities (destCapabilitySupport must be true to process this)
						new string[] {productIdentifier}, // prodIDs,
						true, // updateDiscontinued
						serviceTypeToUse // serviceLevel  [1 == print]
					);

					if(null != foundAsUnbreakableBatchOnSheet && 0 < foundAsUnbreakableBatchOnSheet.Count)
					{
						destination = aDestination;
						serviceLevel = foundAsUnbreakableBatchOnSheet.Item(0).ServiceLevel;
						success = true;

						break;
					}
				}

				//Then try for a quantity 1/multi-copy quantity		(Destination::AKA_MultipleCopiesOfSameImage)
				{
					var destinationEnablerProps = new System.Collections.Hashtable();
					// The second lookup requires the NoUnbreakablebatchOnSheet capability. It runs
					// for every service type, and for print only when the first lookup found
					// nothing.
					destinationEnablerProps[Velneto.RetailPlatform.DestinationSupport.eDestinationProperty.NoUnbreakablebatchOnSheet] = "true";
					var foundAsBreakableBatchOnSheet = ProductSupportMgr.Mgr.GetProductsEx(
						null, // sizeIDs,
						null, // productSizeDescription
						null, // substrateType
						null, // supportedModes
						0,	  // platformsData,
						new string[] {aDestination}, // String[] destinations,
						destinationEnablerProps,	// Hashtable capabilities (destCapabilitySupport must be true to process this)
						new string[] {productIdentifier}, // prodIDs,
						true, // updateDiscontinued
						serviceTypeToUse // serviceLevel  [1 == print]
					);

					if(null != foundAsBreakableBatchOnSheet && 0 < foundAsBreakableBatchOnSheet.Count)
					{
						destination = aDestination;
						// The first matching product's service level is used, and the destination
						// is the one being tried.
						serviceLevel = foundAsBreakableBatchOnSheet.Item(0).ServiceLevel;
						success = true;
					}
				}

				// Done searching if we found one.
				if(success)
					break;
			}

			// When no destination matched, this returns false with the destination null and the
			// service level 0.
			return success;
		}

	}
}
