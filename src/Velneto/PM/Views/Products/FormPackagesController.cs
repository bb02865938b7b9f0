using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.ServicePrints;
using ServicePrintDelivery = Velneto.PM.ServicePrints.Delivery;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Products
{
	/// <summary>
    /// Uses the Microsoft Application block for handling mostly navigation related actions.
    /// </summary>
	public class FormPackagesController : KioskFormController, Form12Buttons.IController, FormPackages.IPackagesController
	{
		protected LoggingHelper i = new LoggingHelper("FormPackagesController");
		protected ProductSelectionList _currentProductList;
		private string[] _categories;		// optional filter
		private string[] _products;			// optional filter
		private string _MediaState;				// controls which enablers to filter by

        #region ctor
        /// <summary>
		/// Constructs a new instance of <see cref="FormPackagesController"/>.
		/// </summary>
		/// <param name="navigator">Navigator that is used to process navigation events.</param>
		public FormPackagesController(Navigator navigator) : base(navigator)
		{
		}
        #endregion


        #region Base Class Overrides (Form12Buttons.IController)

        public virtual ViewChange ShouldShowForm() 
		{
			InitPackages();
			CheckForPreselectedProduct();
			if (ButtonCount > 1)
				return ViewChange.Continue;
			
			// otherwise redirect to imageselect
			if (ButtonCount == 1)
			{
				ButtonSelected(0, false);
				return ViewChange.Replace;
			}
			
			// there should be at least one button
			i.LogWarn("how can there be 0 buttons " + ButtonCount);
			return ViewChange.Continue;
		}

		public virtual void EnteringForm() 
		{
			i.LogDebug("entering FormPackagesController");
		}
		#endregion

		#region properties
		public virtual string[] Categories
		{
			set { _categories = value; }
			get { return _categories; }
		}

		public virtual string MediaState
		{
			set { if (value != null) _MediaState = value; }
			get { return _MediaState; }
		}
		#endregion

		#region Form12Buttons.IController methods

		/// <summary>
		/// Looks up the product id number from the product id - list and advances the navigator in the 'productSelected' direction and sets
		/// the 'CURRENTPRODUCTID' state variable to the appropriate valueId numbers 'product-id'.
		/// </summary>
		/// <param name="prodIndex"></param>
		public virtual void ButtonSelected(int prodIndex, bool nav)
		{
			ProductSelectionItem item = _currentProductList.Item(prodIndex);
			State["CURRENTPRODUCTID"] = item.ProductID;
            i.LogDebug((string)State["CURRENTPRODUCTID"]);

            State["CurrentProductServiceLevel"] = item.ServiceLevel;

			if(State.Contains("ProductUsage"))
			{
				string prodUsageString = (string)State["ProductUsage"];

				// Photobooks are an exception to the usage string scheme as they change upon selection
				if(prodUsageString.Contains("photobook"))
				{
					double wd = 0;
					double hd = 0;
					ProductSupportMgr.Mgr.GetProductPageSizeRequirements(item.ProductID, out wd, out hd);
					
					if(wd > hd)
					{
						State["ProductUsage"] = "photobooklandscape";
					}
					else if(wd < hd)
					{
						State["ProductUsage"] = "photobookportrait";
					}
					// I don't see how it could be square, but just in case
					else
					{
						State["ProductUsage"] = "photobooksquare";
					}
				}
			}
			if (nav)
			{
				Navigate("productSelected");
			}
			else
			{
				Redirect("productSelected");
			}
		}

        /// <summary>
        /// Returns possibly translated label for input index.
        /// Returns the text of the media/product based on the directionalized and db parameter
        /// </summary>				
        /// <param name="index"></param>
        /// <returns></returns>	
        public virtual string LabelDatabaseKey(int index)
        {
            ProductSelectionItem item = _currentProductList.Item(index);
            string keyValue = item.ProductID;

            keyValue = MediaSupport.Instance.GetMetricOrEnglishKey(keyValue);
            return keyValue;
        }

        public virtual string ButtonDatabaseKey(int index)
        {
            if (index >= this.ButtonCount)
            {
                return null;
            }
            
            
            ProductSelectionItem item = _currentProductList.Item(index);
            return item.ProductID;
        }

		/// <summary>
		/// updates the product property and updates the 'last product valueId number' in state
		/// </summary>
		/// <param name="prodIndex"></param>
		public virtual void ButtonSelected(int prodIndex)
		{
			ButtonSelected(prodIndex, true);
		}

		public virtual int ButtonCount
		{
			get	{ return _currentProductList.Count; }
		}
		#endregion Form12Buttons.IController Members

		#region private helper methods

        protected void CheckForPreselectedProduct()
        {
            bool preselec = false;
            ProductSelectionItem psi = null;

            string id = (string)this.State["PreselectedProduct"];

            foreach (ProductSelectionItem item in _currentProductList)
            {
                if (item.ProductID.Equals(id))
                {
                        preselec = true;
                        psi = item;
                        break;
                }
            }

            if (preselec)
            {
                this._currentProductList = new ProductSelectionList();
                this._currentProductList.Add(psi);
            }
        }

        #region ctor helpers
        protected virtual void InitPackages()
		{
			// build list of supported products. note, products are categorized by kiosk mode to facilitate the export graphics feature
			// category will be defined in a config file possibly one for each kiosk mode
			if (_categories == null)
			{
				try 
				{
					string keyValue = (string)State["categories"];
					_categories = keyValue.Split(new Char[] { ',' });
				}
				catch 
				{
					// no categories base state file or elsewhere.
					// this is OK, default to show all
					_categories = new string[] {"ProdCat_StandardPrintProducts"};
				}
			}

			// look for specification of override media state
			string MediaState = (string)State[this.MediaState];
			string destination = (string)State["Destination"];
			if (destination == null)
				destination = "";

			// set up hashtable with already chosen media parameter
			Hashtable hashTable = new Hashtable(1);
			if (MediaState != null)
				hashTable.Add(eDestinationProperty.MediaType, MediaState);

			// Check for BTC Hardware
			if (destination.Equals("BehindTheCounterThermal")==true)
				hashTable.Add (eDestinationProperty.BehindTheCounter, "true");

			// look for product restrictions unique to the nav path (for instance retouch has a fixed product.
			try 
			{
				string prodList = (string)State["Products"];
				i.LogInfo("using specified products - " + prodList);
				_products = prodList.Split(new Char[] { ',' });
			}
			catch
			{
				// this list is OK to be null
				_products = null;
			}
			string outputImmediacy = (string)State["output-immediacy"];
			string appMode = (string)State["application-mode"];
			if (appMode.Equals("batch")==true && outputImmediacy!=null && outputImmediacy.Equals("btc")==true)
			{
				_currentProductList = GetBatchOverallList();
			}
			else if (destination.Equals("BehindTheCounterThermal")==true)
			{
				i.LogDebug("BehindTheCounterThermal");
				// we don't specify service level in this case. just ask for available products
				// Since we are looking for BTC, look for ALL MEDIA TYPES.  Otherwise, PKGS will not appear if 4 Pass or
				// Media_Color is disabled.
				string[] destinations = null;

				// To preserve functionality, only limit media to the MediaState, if one is defined.
				if (MediaState == null)
					DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, (int)MultiheadHelper.DPSSlot, out destinations);
				else
				{
					// Break the comma separated list of MediaStates.
					string[] tokens = MediaState.Split(new Char[] { ',' });

					// Process each MediaState provided.
					ArrayList results = new ArrayList();
					foreach (string token in tokens)
					{
						string[] moreDestinations = null;
						DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(token, (int)MultiheadHelper.DPSSlot, out moreDestinations);
							
						//Add those destinations to be searched.
						if (moreDestinations != null && moreDestinations.Length > 0)
							results.AddRange(moreDestinations);
					}

					destinations = (string[])results.ToArray(typeof(string));
				}

				// look for available products
				int preferredServiceLevel = 0;
				if (State.Contains("service-type") && State["service-type"]!=null)
				{
					preferredServiceLevel = Int32.Parse(State["service-type"].ToString());
				}
				else if (appMode.Equals("batch")==true)
				{
					preferredServiceLevel = (int)ServicePrintDelivery.OneHour;
				}
				i.LogDebug("Calling with preferred service level of {0}", preferredServiceLevel);
				_currentProductList = ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null, 
					0,
					destinations, 
					hashTable, _products, true,
					preferredServiceLevel);

				// APEX 2.0 Gallery: Hide any APEX Print services that are turned off
				bool bAllowMultipleApexServiceLevels = UserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS");
				if(bAllowMultipleApexServiceLevels == true && preferredServiceLevel == (int)ServicePrintDelivery.Apex)
				{
					for(int removeIndex = _currentProductList.Count - 1; removeIndex >= 0; --removeIndex)
					{
						ProductSelectionItem currentProduct = _currentProductList.Item(removeIndex);
						if(currentProduct.ServiceLevel != preferredServiceLevel)
						{
							_currentProductList.Remove(removeIndex);
						}
					}
				}

				// get destinations for each product after the fact
				ProductSupportMgr.Mgr.PopulateProductDestination(
					_currentProductList, 
					destinations);
			}
			else
			{
				// look for available products
				i.LogInfo("Calling with no preferred service level");
				_currentProductList = ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null, 
					0,
					null, 
					hashTable, _products, true);
			}

			// Let's setup to loop through the product list
			if(_currentProductList==null)
			{
				// if no products found, we need to pass an empty list to the form otherwise forms event are not handled.
				_currentProductList = new ProductSelectionList();
			}
			else if(_currentProductList!=null && outputImmediacy!=null && outputImmediacy!=null && outputImmediacy.ToLower().Equals("btc-lab"))
			{
				foreach(ProductSelectionItem item in _currentProductList)
				{
					if (item.ServiceLevel <= 1)
					{
						switch (LabSettings.Instance.LabOptionTypeOfService)
						{
							case "One Hour Service":
								item.ServiceLevel = (int)ServicePrintDelivery.OneHour;
								break;
							case "Next Day Service":
								item.ServiceLevel = (int)ServicePrintDelivery.Normal;
								break;
							case "Pick Up Later":
								item.ServiceLevel = (int)ServicePrintDelivery.Normal;
								break;
							default:
								item.ServiceLevel = (int)ServicePrintDelivery.Normal;
								break;
						}
					}
				}
			}
			LogProductSelectionList(_currentProductList);
		}

        /// <summary>
		/// Helper methods for logging the contents of  a ProductSelectionList; Made for E-Batch work order as a convenience to
        /// make output log reasonable/readable.
		/// </summary>
        private void LogProductSelectionList(ProductSelectionList list)
        {
            if (i.LoggingLevel == EventSeverity.Informational)
            {
                if(list != null)
                {
                    foreach(ProductSelectionItem item in list)
                    {
				        i.LogInfo("Item {0} to {1} at service level {2}", item.ProductID, item.Destination, item.ServiceLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Get the combined list from each individual list, adding each product only once.
        /// The order in which the lists are combined depends on the destination of the service print
        /// and on whether off-site applications are regulated.
        /// </summary>
        /// <returns></returns>
        private ProductSelectionList GetBatchOverallList()
        {
            ProductSelectionList[] lists = new ProductSelectionList[4];
            ProductSelectionList offSiteList = null ;
            ProductSelectionList onSiteList = null;
            ProductSelectionList giftList1 = null;
            ProductSelectionList giftList2 = null;
            ProductSelectionList finalList = null;


            i.LogDebug("GetBatchOverallList");
			string servicePrint = (string)State["service-print"];
			ServicePrintCollection spc = new ServicePrintCollection();
			ServicePrintID servicePrintID = (ServicePrintID)Enum.Parse(typeof(ServicePrintID), servicePrint);
			ServicePrint printObject = (ServicePrint)spc[servicePrintID];
			IServicePrintSetup ispc = printObject;
            i.LogDebug("service print {0} at service level {1}", printObject.ProductId, printObject.MyDelivery);

            Hashtable hashTable = new Hashtable(1);

            //Off-Site App Print
            hashTable.Add(eDestinationProperty.MediaType, eMediaType.MEDIA_TYPE_ANY);
            string[] destinations = null;
            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, out destinations);
            offSiteList = ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null,
                                0,
                                null,
                                hashTable, _products, true, 1);

            ProductSupportMgr.Mgr.PopulateProductDestination(offSiteList, destinations);
            LogProductSelectionList(offSiteList);

            //On-Site-App-Print (same as Gift Card, which has On-Site Backup)
            hashTable.Clear();
            hashTable.Add(eDestinationProperty.MediaType, eMediaType.MEDIA_TYPE_ANY);
            hashTable.Add(eDestinationProperty.BehindTheCounter, "true");


            destinations = null;
            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY,
                (int)MultiheadHelper.DPSSlot, out destinations);
            if ((destinations != null) && (destinations.Length == 0))
            {
                destinations = null;
            }

            onSiteList = ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null,
                                    0,
                                    destinations,
                                    hashTable, _products, true, (int)printObject.MyDelivery);

            ProductSupportMgr.Mgr.PopulateProductDestination(onSiteList, destinations);
            LogProductSelectionList(onSiteList);

            //Gift Card Products
            hashTable.Clear();
            hashTable.Add(eDestinationProperty.MediaType, eMediaType.Greeting);
            giftList1 = ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null,
                                    0,
                                    null,
                                    hashTable, _products, true, 0);

            destinations = null;
            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.Greeting, out destinations);
            ProductSupportMgr.Mgr.PopulateProductDestination(giftList1, destinations);

            if (giftList1 != null && giftList1.Count > 0)
            {
                foreach (ProductSelectionItem item in giftList1)
                {
                    if (ispc.MyServicePrintDestination.Equals(ServicePrintDestination.OffSite) == true)
                    {
                        item.ServiceLevel = (int)ServicePrintDelivery.OneHour;
                    }
                    else
                    {
                        item.ServiceLevel = (int)printObject.MyDelivery;
                    }

                }
            }
            LogProductSelectionList(giftList1);
            //Gift Card Products with BTC
            hashTable.Clear();
            hashTable.Add(eDestinationProperty.BehindTheCounter, "true");
            hashTable.Add(eDestinationProperty.MediaType, eMediaType.ThermalGreeting);
            giftList2 = ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null,
                        0,
                        null,
                        hashTable, _products, true, (int)printObject.MyDelivery);

            destinations = null;
            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.ThermalGreeting, out destinations);
            ProductSupportMgr.Mgr.PopulateProductDestination(giftList2, destinations);
            LogProductSelectionList(giftList2);

            if (!UserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
            {
                switch (ispc.MyServicePrintDestination)
                {
                    case ServicePrintDestination.OffSite:
                        lists[0] = offSiteList;
                        lists[1] = onSiteList;
                        lists[2] = giftList1;
                        lists[3] = giftList2;
                        break;

                    case ServicePrintDestination.Gift:
                        lists[0] = giftList1;
                        lists[1] = onSiteList;
                        lists[2] = offSiteList;
                        lists[3] = giftList2;
                        break;

                    case ServicePrintDestination.OnSite:
                        lists[0] = onSiteList;
                        lists[1] = giftList1;
                        lists[2] = offSiteList;
                        lists[3] = giftList2;
                        break;

                    default:
                        lists[0] = offSiteList;
                        lists[1] = onSiteList;
                        lists[2] = giftList1;
                        lists[3] = giftList2;
                        break;
                }
            }
            else
            {
                switch (ispc.MyServicePrintDestination)
                {
                    case ServicePrintDestination.OffSite:
                        lists[0] = offSiteList;
                        lists[1] = onSiteList;
                        lists[3] = giftList2;
                        break;

                    case ServicePrintDestination.Gift:
                        lists[0] = giftList1;
                        break;

                    case ServicePrintDestination.OnSite:
                        lists[0] = onSiteList;
                        lists[2] = offSiteList;
                        lists[3] = giftList2;
                        break;

                    default:
                        lists[0] = offSiteList;
                        lists[1] = onSiteList;
                        lists[3] = giftList2;
                        break;
                }
            }

            finalList = lists[0];
            if (finalList == null)
            {
                finalList = new ProductSelectionList();
            }
            for (int j = 1; j < lists.Length; j++)
            {
                if (lists[j] != null)
                {
                    foreach (ProductSelectionItem item in lists[j])
                    {
                        bool exist = false;
                        for (int k = 0; k < finalList.Count; k++)
                        {
                            if (finalList.Item(k).ProductID.Equals(item.ProductID))
                            {
                                exist = true;
                            }
                        }

                        if (exist == false)
                        {
                            finalList.Add(item);
                        }
                    }
                }
            }

            return finalList; 
        }

        #endregion
		#endregion

	}
}
