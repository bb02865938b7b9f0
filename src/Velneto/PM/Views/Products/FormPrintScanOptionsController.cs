using System;
using System.Collections;
using System.Collections.Specialized;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using EPXPRODUCTMGRLib;
using Velneto.RetailPlatform.Device;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Controller to manage the PrintScanOption.cs class and state
	/// </summary>
	public class FormPrintScanOptionsController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, Form12Buttons.IController, FormPrintScanOptions.IPrintScanOptoinsController
	{
		private const string BATCH_MODE_TEXT = "batch";
		private const string MINI_MODE_TEXT = "mini";

		Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		
		// Product Filtering members
		private ProductSelectionList _currentProductList;
		private ProductSelectionList _adjustedProductList;
		string[] _categories;
		string[] _navValues;
		string[] _flowTypes;
		string _prodUsage;
		string[] _destinations;
		string _family;
		int _familyInt;
		private string _MediaState;
		private int _lastRealProd;
		private bool _showAll;

        /// <summary>
        /// Constructor for PrintScanOptionsController class
        /// </summary>
        /// <param name="navigator"></param>
		public FormPrintScanOptionsController( Navigator navigator ) : base ( navigator )
		{
			// Initialize the logger class
			_logger = new LoggingHelper("FormPrintScanOptionsController");
		}

		/// <summary>
		/// Property to validate the media - set with XML parsing
		/// </summary>
		public virtual string[] Categories
		{
			get {return _categories;}
			set {_categories = value;}
		}

		/// <summary>
		/// Property to validate the media - set with XML parsing
		/// </summary>
		public virtual string[] NavValues
		{
			get {return _navValues;}
			set {_navValues = value;}
		}

		/// <summary>
		/// Property to validate the media - set with XML parsing
		/// </summary>
		public virtual string[] FlowTypes
		{
			get {return _flowTypes;}
			set {_flowTypes = value;}
		}
		

		/// <summary>
		/// Property to validate the media - set with XML parsing
		/// </summary>
		public virtual string[] Destinations
		{
			get {return _destinations;}
			set {_destinations = value;}
		}


		/// <summary>
		/// Property to validate the media - set with XML parsing
		/// </summary>
		public virtual string ProductUsage
		{
			get {return _prodUsage;}
			set {_prodUsage = value;}
		}

		/// <summary>
		/// Property to validate the media - set with XML parsing
		/// </summary>
		public virtual string ProductFamily
		{
			get {return _family;}
			set {_family = value;}
		}

		/// <summary>
		/// Property to validate the media type
		/// </summary>
		public virtual string MediaState
		{
			get{return _MediaState;}
			set{_MediaState = value;}
		}
		


        /// <summary>
        /// Implemented method to bypass photo size selection and go straight to batch-receipt screen
        /// </summary>
        public void scanNow()
        {
            State["application-mode"] = BATCH_MODE_TEXT;
            UpdateAppName(BATCH_MODE_TEXT);
            Navigate("Scan-first");
        }

        public bool ShowAllVisible
        {
            get
            {
                return (_showAll);
            }
        }
		/// <summary>
		/// Decides whether the form is shown or the flow is redirected
		/// </summary>
		/// <returns></returns>
		public ViewChange ShouldShowForm()
		{
			// get the state information 
			ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
			Hashtable print_options = (Hashtable)session.GetBusinessObject("session-state");
			ViewChange val = ViewChange.ViewThis;

            string norms = State["print-option-type"] as string;
            if (norms != null && norms == "printsEnlargements") {
                val = ViewChange.ViewNext;
                Redirect("Scan-first");
            } else if (norms != null && norms == "miniprints") {
                val = ViewChange.ViewNext;
                State["CURRENTPRODUCTID"] = "ProdCat_MiniPrint";
                State["application-mode"] = BATCH_MODE_TEXT;
                Redirect("Miniprints");
            }
			return val;
		}

		/// <summary>
		/// Produces filtered set of products
		/// </summary>
		public virtual void EnteringForm()
		{
			if (_family != null && _family.Length > 0)
			{	
				EpxProductFamily fam = (EpxProductFamily) Enum.Parse(typeof(EpxProductFamily), _family, true);
				_familyInt = (int) fam;
			}
			_showAll = false;

			String mediaType = (string) State[MediaState];
			
			string[] validDest = null;

			// Check for "BehindTheCounterThermal" destination
			string dest = (string) State["Destination"];
			if (dest == null)
			{
				dest = "";
			}
			Hashtable filterData = new Hashtable(1);
			if (dest.Equals("BehindTheCounterThermal"))
			{
				filterData.Add((int)eDestinationProperty.IndependentUse, "true");
			}

			// filter the list of products by media type
			bool goodMedia = false;

			if ( mediaType != null )
			{
				ArrayList destArray = new ArrayList();
				bool success = false;
				string[] mediaList = mediaType.Split(',');
				foreach (string med in mediaList)
				{
					validDest = null;
					if (dest.Equals("BehindTheCounterThermal"))
					{
						success = DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(
							med, (int) MultiheadHelper.DPSSlot, out validDest);
					}
					else
					{
						Hashtable mediaConstraints = new Hashtable();
						mediaConstraints.Add((int)eDestinationProperty.MediaType, med);
						StringCollection validDestCollection = null;
						success = DestinationMgr.Mgr.DestinationEnabled(mediaConstraints,out validDestCollection);
						validDest = new string[validDestCollection.Count];
						validDestCollection.CopyTo(validDest,0);
					}
					if (success)
						goodMedia = true;
					if ( validDest != null && validDest.Length > 0 )
						destArray.AddRange( validDest );
				}
				validDest = (string[])destArray.ToArray(typeof(string));
			}

			if (goodMedia==true && validDest != null && validDest.Length>0)
			{
				string[] catArr = new string[1];
				Velneto.RetailPlatform.ProductSupport.ProductSelectionItem[] flipItems = new ProductSelectionItem[_categories.Length - 1];

				// Used for testing the total number of items.
				_adjustedProductList = new ProductSelectionList();
				int numFlipButtons = 0;

				// Check the product availability hashtable to see if each category button is to be enabled or disabled.
				// Create the total button list
				Hashtable availTbl = (Hashtable)State["product-categories-availability"];
				for ( int outerCount = _categories.Length-1; outerCount >= 0; outerCount-- )
				{
					catArr[0] = _categories[outerCount];
					if ( outerCount == 0 )
					{
						// Display buttons for non-CategoryFilter products
						if (dest.Equals("BehindTheCounterThermal"))
						{
							_currentProductList =  ProductSupportMgr.Mgr.GetProductsEx(catArr, _prodUsage, null, null, _familyInt, validDest, filterData, null, true);
						} 
						else
						{
							_currentProductList =  ProductSupportMgr.Mgr.GetProductsEx(catArr, _prodUsage, null, null, _familyInt, validDest, null, null, true);
						}

						const int MAX_PRODS = 12;
						int tot        = MAX_PRODS;
						if ( numFlipButtons > 4 ) numFlipButtons = 4;
						int availFlips = 4 - numFlipButtons;
						int numRealProds = 0;
						int availProds = 0;
						if ( _currentProductList != null ) availProds = _currentProductList.Count;

						// Create a 12 total - see if we need to clean up the screen too.
						if (( tot - (numFlipButtons + availFlips + availProds)) < 0 )
						{
							_showAll = true;
						}

						{
							// First, just get all the prods in the list
							tot = tot - (numFlipButtons + availFlips);
							if (tot >= availProds)
							{
								_lastRealProd = availProds - 1;
							}
							else
							{
								_lastRealProd = tot - 1;
							}

							ProductSelectionItem disableItem = new ProductSelectionItem();
							disableItem.Enabled = false;

							for ( int i = 0; i < tot; i++ )
							{
								if ( i >= availProds )
								{
									_adjustedProductList.Add(disableItem);
								}
								else
								{
									ProductSelectionItem item = _currentProductList.Item(i);
									item.Enabled = true;
									item.SpecFileName = _navValues[0];
									item.UIName = _flowTypes[0];
									_adjustedProductList.Add(_currentProductList.Item(i));
								}
							}

							for ( int i = 0; i < numFlipButtons; i++ )
							{
								_adjustedProductList.Add(flipItems[numFlipButtons - (i+1)]);
							}

							for ( int i = 0; i < availFlips; i++ )
							{
								_adjustedProductList.Add(disableItem);
							}

							if ( _adjustedProductList.Count != MAX_PRODS )
								_logger.LogErr("Sanity check: buttons did not total 12");
						}
					}
					else
					{
						string key = "prodcats:" + catArr[0] + ":" + mediaType;

						if ( dest.Length > 0 )
							key += ":" + dest;

						if ( availTbl != null && availTbl.Contains( key ) && (bool)availTbl[key] )
						{
							flipItems[numFlipButtons] = new ProductSelectionItem();
							flipItems[numFlipButtons].ProductID = _categories[outerCount];
							flipItems[numFlipButtons].SpecFileName = _navValues[outerCount];
							flipItems[numFlipButtons].UIName = _flowTypes[outerCount];
							flipItems[numFlipButtons].Enabled = true;
							numFlipButtons++;
						}
					}				
				}
			}	
			
			if ( _adjustedProductList == null )
				_adjustedProductList = new ProductSelectionList();
		}

		public void ShowAllButtonClick()
		{
			ProductSelectionItem productItem = _adjustedProductList.Item(0);
			State["application-mode"] = productItem.UIName;
			// Do not want this to be shown in ux logging.
			UpdateAppName(null);
			_logger.LogDebug("Button Selected: ShowAllSizes");
			Navigate("ShowAllSizes");
		}


		/// <summary>
		/// Executed in response to selection of one of the displayed print sizes
		/// </summary>
		/// <param name="prodIndex"></param>
		public virtual void ButtonSelected(int prodIndex)
		{
			ProductSelectionItem productItem = _adjustedProductList.Item(prodIndex);
			if(prodIndex <= _lastRealProd)
			{
				State["CURRENTPRODUCTID"] = productItem.ProductID;
			}
		    State["application-mode"] = productItem.UIName;
			// Set UX Logging specific path (for Miniprints)
			if (productItem.SpecFileName.Equals("Miniprints"))
				UpdateAppName("miniprints");
			else
				UpdateAppName(null);

			_logger.LogDebug("Button Selected: " + productItem.ProductID);
			Navigate(productItem.SpecFileName);
		}
		
		/// <summary>
		/// Implementation for Forms12Button
		/// </summary>
		public virtual string LabelDatabaseKey(int index)
		{

			ProductSelectionItem productItem = _adjustedProductList.Item(index);
			string key = productItem.ProductID;
			if (key != null && !key.StartsWith("ProdCat"))
			{
				key = MediaSupport.Instance.GetMetricOrEnglishKey(key);
			}
			return key;
		}

		/// <summary>
		/// Implementation for Form12Buttons
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public virtual string ButtonDatabaseKey(int index)
			// make this off the cleaned list so it determines the right title.
		{
			ProductSelectionItem productItem = _adjustedProductList.Item(index);
			string key = productItem.ProductID;
			return key;
		}
		
		/// <summary>
		/// Implementation for Form12Buttons
		/// </summary>
		public virtual int ButtonCount
		{
			get
			{
				return (_adjustedProductList != null && _adjustedProductList.Count < 12) ? _adjustedProductList.Count : 12;
			}
		}

		/// <summary>
		/// Implementation for Form12Buttons
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public virtual bool ButtonVisible(int index)
		{	
			if ( index >= _adjustedProductList.Count )
				return false;
			ProductSelectionItem productItem = _adjustedProductList.Item(index);
			return productItem != null && productItem.Enabled;
		}

		public bool ScanNowVisible
		{
			get
			{
				bool res = true;
				string test = State["FormPrintScanOptionsController.ShowScanNow"] as string;
				if (test != null)
				{
					if (test.ToLower() == "false")
						res = false;
				}
				return res;
			}
		}
		/// <summary>
		/// Set UX Logging specific path (for Miniprints)
		/// </summary>
		/// <param name="subAppName"></param>
		private void UpdateAppName(string subAppName)
		{
			string baseAppString = (string)State["base-application-name"] as string;

			// if not null, then this is not the first pass through this function, 
			// so dont' change the parsed out value of the base name again.
			if (null == baseAppString)
			{
				baseAppString = (string)State["application-name"] as string;
				State["base-application-name"] = baseAppString;
			}

			if (null == subAppName)
			{
				State["application-name"] = baseAppString;
			}
			else
			{
				State["application-name"] = baseAppString + subAppName;
			}
		}
		
		private void AdjustInputDeviceFilter()
		{
			try
			{
				string preferred = State["primary-input-device-filter"] as string;
				string alternate = State["secondary-input-device-filter"] as string;

				// Perform a validation step by querying the current hardware information.
				DeviceHelper helper = new DeviceHelper();
				string[] available = helper.DeviceAvailable(preferred.Split(','));
				if (available.Length>0) // works for single and multi preferred devices
				{
					State["input-device-filter"] = preferred;
				}
				else
				{
					State["input-device-filter"] = alternate;
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Exceptoin caught in AdjustInputDeviceFilter: " + e.ToString());
			}
		}
	}
}
