/*
 * Decides whether to show a print-size picker offering up to two favorite enlargement sizes plus a
 * "more sizes" entry, or to skip it and choose a product automatically. ShouldShowForm runs first:
 * it reads the favorite sizes from batch configuration according to the output immediacy, checks
 * each one against the enabled products through SizesEnabled, and keeps the results in fields.
 * EnteringForm later turns those fields into the button list. The button count, labels, keys and
 * visibility all index into that list. ButtonSelected either writes the chosen product ID into
 * State["default-product"] and navigates to "continue", or navigates to the more-sizes view.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;


namespace Velneto.PM.Views.Products
{
	public class FormSelectPrintSizeController : FormPackagesController, Form12Buttons.IController, FormPackages.IPackagesController
	{
	  
	  private LoggingHelper _logger;
	  
    /// <summary>
    /// These flags are set by ShouldShowForm and read later by EnteringForm, so the decision
    /// carries over between the two calls.
    /// </summary>
    private  bool fav1Available = false;
    private bool fav2Available = false;
    private bool moreSizesAvailable = false;
 
    /// <summary>
    /// Each list comes from SizesEnabled for a single favorite size, and only its first item is
    /// used.
    /// </summary>
    private ProductSelectionList fav1List;
    private ProductSelectionList fav2List;	 

    private BatchConfigurationHelper _batchHelper;

    /// <summary>
    /// Products for the task's categories, used to test for more sizes and for a preselected
    /// product.
    /// </summary>
    private ProductSelectionList psl;

    /// <summary>
    /// Product ID of the synthetic "more sizes" entry, matched by ButtonSelected and both key
    /// methods.
    /// </summary>
    private string More_Sizes = "MoreSizes";

	  /// Constructor
		public FormSelectPrintSizeController(Navigator navigator) : base(navigator)
		{
		  _batchHelper = new BatchConfigurationHelper();
		  _logger = new LoggingHelper("FormSelectPrintSizeController");
		}

	  /// Before displaying form, check if form has features or is empty. In the
	  /// latter case, consider the form to have been made, and perform a default
	  /// action.
		public override ViewChange ShouldShowForm()
		{
    

      ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
      Hashtable data = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
      


      // Variables needed to decide whether to make form unseen.
		  bool showForm = true;

      ViewChange formViewState = ViewChange.unseen;


      // Unless SelectDefaultEnlargement is exactly "true", the form is skipped through
      // "notEnlarge" before any product lookup.
      if (base.State["SelectDefaultEnlargement"] as string == null || ((string)base.State["SelectDefaultEnlargement"] as string) != "true")
			{
				this.Navigate("notEnlarge");
				return ViewChange.unseen;
			}

      if (FavoriteEnlargement1 != null && FavoriteEnlargement1.Length >0)
      {
         fav1List = this.SizesEnabled(null, new string[]{FavoriteEnlargement1});
         if ((fav1List!=null) && (fav1List.Count>0))
            fav1Available = true;
      }

      if (FavoriteEnlargement2 != null && FavoriteEnlargement2.Length >0)
      {
        fav2List = this.SizesEnabled(null, new string[] {FavoriteEnlargement2});
        if ((fav2List!=null) && (fav2List.Count>0)) 
          fav2Available = true;  
      }

      // With both favorites enabled the form is shown, even when no other sizes exist.
      if ((fav1Available) && (fav2Available))
      {
        formViewState = ViewChange.visible;
      }

      // Make a product selection list based on the categories or on the productsIn at the
		  // task.

		  String productsIn = (String)State["categories"];
		  string[] categories;

		  // A comma list such as "a,b" becomes two categories.
		  categories = productsIn.Split(',');
      psl = SizesEnabled(categories, null);
      if ((psl!=null) && (psl.Count >0))
        moreSizesAvailable = MoreSizes(psl);

      // A preselected product wins over the favorites: it is stored and the form is skipped,
      // whatever visibility was computed so far.
      ProductSelectionItem SelectedProduct = CheckForPreselectedProduct(psl);
		  if (SelectedProduct != null)
		  {
			  State["default-product"] = SelectedProduct.ProductID;
        _logger.LogDebug("PreselectedProduct = " + (String)State["default-product"]);
			  formViewState = ViewChange.unseen;
        this.Navigate("continue");
        return formViewState;
		  }

      // A single favorite is enough to show the form when other sizes also exist.
      if ((fav1Available) && (moreSizesAvailable))
        formViewState = ViewChange.visible;

      if ((fav2Available) && (moreSizesAvailable))
        formViewState = ViewChange.visible;
      
      // Otherwise the form is skipped and a favorite is picked, fav1 first. For example, if only
      // fav2 is enabled and there are no other sizes, default-product becomes fav2's first product
      // ID. If neither favorite is enabled, default-product is left unchanged and navigation still
      // continues.
      if (formViewState == ViewChange.unseen)
      {
        if (fav1Available)
          State["default-product"] = fav1List.Item(0).ProductID;
        else if (fav2Available)
          State["default-product"] = fav2List.Item(0).ProductID;

        _logger.LogDebug((String)State["default-product"]);
        this.Navigate("continue");
      }

      return formViewState;
		}
		
		
		/// <summary>
		/// Returns the first item whose ID equals State["PreselectedProduct"], or null when the
		/// list is null or nothing matches.
		/// </summary>
		protected ProductSelectionItem CheckForPreselectedProduct(ProductSelectionList psl)
		{
			if (psl == null)
				return (ProductSelectionItem)null;
			ProductSelectionItem result = null;
			String requestedProductID = (String)State["PreselectedProduct"];
			foreach (ProductSelectionItem item in psl)
			{
				if (item.ProductID.Equals(requestedProductID))
				{      
					result = item;
					_logger.LogInfo("PreselectedProduct was specified and selected :" + requestedProductID);      
					break;
				}
			}

			return result;
		}

    /// <summary>
    /// The output immediacy is compared case-insensitively: "hours" or "btc-lab" reads the lab
    /// favorite, "btc-thermal" reads the thermal one with "btcthermal", and anything else, null
    /// included, reads plain thermal. A null or "none" result becomes an empty string, which
    /// callers treat as no favorite.
    /// </summary>
    public string FavoriteEnlargement1
    {
      get
      {
        string fe="";

        if ((string)State["output-immediacy"] != null && (((string)State["output-immediacy"]).ToString().ToLower() == "hours" || ((string)State["output-immediacy"]).ToString().ToLower() == "btc-lab"))
        {
          fe = _batchHelper.GetFavoriteSize1("lab", (string)State["output-immediacy"], "");
        }
        else if ((string)State["output-immediacy"] != null && ( ((string)State["output-immediacy"]).ToString().ToLower() == "btc-thermal"))
        {
          fe = _batchHelper.GetFavoriteSize1("thermal", (string)State["output-immediacy"], "btcthermal");
        }
        else
        {
          fe = _batchHelper.GetFavoriteSize1("thermal", (string)State["output-immediacy"], "");
        }

        if ((fe == null) || ((fe != null) && fe.ToLower().Equals("none")))
          fe = "";
        return fe;
      }
    }

    /// <summary>
    /// Same selection as FavoriteEnlargement1, but reads the second favorite size.
    /// </summary>
    public string FavoriteEnlargement2
    {
      get
      {
        string fe = "";
        //Get the Output Immediacy from Session
        if ((string)State["output-immediacy"] != null && (((string)State["output-immediacy"]).ToString().ToLower() == "hours" || ((string)State["output-immediacy"]).ToString().ToLower() == "btc-lab"))
        {
          fe = _batchHelper.GetFavoriteSize2("lab", (string)State["output-immediacy"], "");
        }
        else if ((string)State["output-immediacy"] != null && (((string)State["output-immediacy"]).ToString().ToLower() == "btc-thermal"))
        {
            fe = _batchHelper.GetFavoriteSize2("thermal", (string)State["output-immediacy"], "btcthermal");
        }
        else
        {
            fe = _batchHelper.GetFavoriteSize2("thermal", (string)State["output-immediacy"], "");
        }

        if ((fe == null) || ((fe != null) && fe.ToLower().Equals("none")))
          fe = "";
        return fe;
      }
    }

    /// <summary>
    /// Returns true when at least one item tests unequal to both favorite strings, and false for an
    /// empty list. Both getters are evaluated again on every iteration.
    /// </summary>
    public bool MoreSizes(ProductSelectionList productList)
    {
      bool moreSizesAvailable=false;

      foreach (ProductSelectionItem psi in productList)
      {
        if ( (!psi.Equals(FavoriteEnlargement1)) && (!psi.Equals(FavoriteEnlargement2)))
        {
          moreSizesAvailable =true;
        }
      }

      return moreSizesAvailable;
    }


		/// <summary>
		/// Callers pass either categories or a product ID list, with the other null. Filters add
		/// the media type when set, and BehindTheCounter "true" when Destination is
		/// "BehindTheCounterThermal".
		/// </summary>
		public ProductSelectionList SizesEnabled(string[] categories, string[] productList)
		{
			  string mt = (string)State["media-type"];
			  if (mt == null)
				  mt = "";

			  string dest = (string)State["Destination"];
			  if (dest == null)
				  dest = "";

			  Hashtable propertyFilters = new Hashtable(1);

			  if (mt.Length > 0)
				  propertyFilters.Add(eDestinationProperty.MediaType, mt);

			  if (dest.Equals("BehindTheCounterThermal"))
				  propertyFilters.Add(eDestinationProperty.BehindTheCounter, "true");

			  ProductSelectionList psList = null;

			  if (dest.Equals("BehindTheCounterThermal"))
			  {
				  string[] enabledDestinations = null;

				  if (mt == null)
					   DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, (int)MultiheadHelper.DPSSlot, out enabledDestinations);
				  else
				  {
					  // The media type may be comma-separated. Each type's enabled destinations
					  // are appended in order, and duplicates are kept.
					  string[] mediaTypes = mt.Split(',');

					  ArrayList destinationsList = new ArrayList();
					  foreach (string singleMediaType in mediaTypes)
					  {
						  string[] singleEnabledDestinations = null;

						  DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(singleMediaType, (int)MultiheadHelper.DPSSlot, out singleEnabledDestinations);

						  if ((singleEnabledDestinations != null) && (singleEnabledDestinations.Length > 0))
							  destinationsList.AddRange(singleEnabledDestinations);
					  }

					  enabledDestinations = (string[])destinationsList.ToArray(typeof(string));
				  }

				  // Only the behind-the-counter thermal destination limits products to those
				  // destinations. Otherwise no destination list is passed.
				  psList = ProductSupportMgr.Mgr.GetProducts(categories, null, null, null, 0, enabledDestinations, propertyFilters, productList, true);
			  }
			  else
				  psList = ProductSupportMgr.Mgr.GetProducts(categories, null, null, null, 0, null, propertyFilters, productList, true);
			  return psList;
		}


    /// Entering the Form the first time.
    public override void EnteringForm()
    {
      // Button order is fav1, fav2, then more sizes, and the button methods rely on these indexes.
      _currentProductList = new ProductSelectionList();
      _currentProductList.Clear();

      if (fav1Available)
        _currentProductList.Add(this.fav1List.Item(0));

      if (fav2Available)
        _currentProductList.Add(this.fav2List.Item(0));


      if (moreSizesAvailable)
      {

        // A synthetic entry that is not a real product. Its sentinel ID steers ButtonSelected and
        // the key lookups.
        ProductSelectionItem moreSizesItem = new ProductSelectionItem();
        moreSizesItem.ProductID = More_Sizes;
        moreSizesItem.SpecFileName = "MoreSizes";
        moreSizesItem.UIName = "FormBatchSelectDefaultEnlargement.MoreSizes";
        moreSizesItem.Enabled = true;
        _currentProductList.Add(moreSizesItem);
      }
    }


		/// Button 13 Event (aka ShowAllButtonClick)
		public void ShowAllButtonClick()
		{
			
		}
		

    public override void ButtonSelected(int prodIndex)
    {
      ProductSelectionItem sli = _currentProductList.Item(prodIndex);
      // Any real product ends the selection. The sentinel ID opens the more-sizes view instead.
      if (!sli.ProductID.Equals(More_Sizes))
      {
        State["default-product"] = sli.ProductID;
       	this.Navigate("continue");
      }
      else
      {
        this.Navigate(More_Sizes);
      }

      _logger.LogDebug("Button Selected: " + sli.ProductID);
    }

    public override string LabelDatabaseKey(int index)
    {
      ProductSelectionItem sli = _currentProductList.Item(index);
      string name = sli.ProductID;
      // A null or sentinel ID gets a fixed label key. Any other product ID is turned into a metric
      // or English key.
      if (name == null || name.Equals(More_Sizes))
         name = "FormBatchCustomSelect2.MoreSizesButton";
      else
        name = MediaSupport.Instance.GetMetricOrEnglishKey(name);


      return name;

    }

    public override string ButtonDatabaseKey(int index)
    {
      ProductSelectionItem sli = _currentProductList.Item(index);
      string name = sli.ProductID;
      // Only the sentinel gets the fixed button key. Product IDs are returned as they are.
      if (name != null && name.Equals(More_Sizes))
        name = "Common.SpecifySize";

      return name;
    }  

		public override int ButtonCount
		{
			get
			{
        return this._currentProductList.Count; }
		}


		public bool ButtonVisible(int index)
		{
      ProductSelectionItem sli = _currentProductList.Item(index);
      // Visibility follows the item's Enabled flag, which the synthetic entry always sets to true.
      return sli.Enabled;
		}

    public override string MediaState
		{
			// The key is fixed, and any value assigned to the setter is discarded.
			get { return "enlargement-media-type"; }
		  set {  }
		}
	}         
}
