using System;
using System.Drawing;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
  /// <summary>
  /// A implementation of FormSelectStyle for creative views that 
  /// are used in BB/ATC ordering. Right now, this is for calendar only.
  ///
  /// Also a name to indicate it's presence as creative views stream,
  /// implements ISupplyRenderable used by ThumbnailCache.
  /// </summary>
  public class FormCreativeViewsController : KioskFormController,
    FormSelectStyle.IController, ThumbnailCache.ISupplyRenderables
  {
    private const string MakeCoverSheetKey = "BasicSettingsValues\\";
    private const string MakeCoverSheetVal = "MakeCoverSheet";
    /// <summary>
    /// Logger to log information or errors of this class.
    /// </summary>
    protected LoggingHelper _logger;
    /// <summary>
    /// MIKE is a wrapper for creating a Product.
    /// Only neccessay for creative views.
    /// </summary>
    protected MIKE _mike;
    /// <summary>
    /// In creative views, the list of available position selections.
    /// 
    /// For CCDSM, a list containing ProductSelectionList "Borders Sets",
    /// each selection list containing ProductSelectionItem 12 months, plus 2 cover ProductSelectionItems.
    /// Thus a selection list for each product ID of a Border Set of any category.
    /// </summary>
    protected ArrayList _currentProductList;
    private IProductInstance[] _products;
    private int _numProducts;
    private ArrayList _categories;
    /// <summary>
    /// For calendar only, the name of ThumbnailCache.
    /// The calendar creative set selection page needs another ThumbnailCache
    /// than what is used for selecting a type of calendar,
    /// thus the cache table has different keys (value of _cacheName).
    /// </summary>
    protected string _cacheName;
    /// <summary>
    /// Application name of the current product, as given in ProductMgr.epx.
    /// </summary>
    private string _appName;
    private string coverSheetAction;
    private string _MediaState;
    private string _additionalInfoMessage;
    private string _retainSelection;
    private bool _reviewMode = false;
    private bool _mpProduct = false;
    private bool _haveSets = false;
    private Velneto.PM.AppObjects.PricingHelper _pricingHelper;
    IRowCollectionBase productPropertyCollection;
    private string _calendarFirstMonth = null;
    private string _calendarLastMonth = null;
    /// <summary>
    /// FormSelectStyle supports paging of creatives. This is its current page number.
    /// </summary>
    private int _currentPage = -1;
    /// <summary>
    /// For calendar, the printer ImageHoleCount (1 holed or 3 holed calendar border).
    /// </summary>
    private string _imageHoleCount = "1";
    /// <summary>
    /// Is this product a duplex calendar? -1 = we don't know yet, no = 0, yes = 1
    /// </summary>
    private int _isDuplex = -1;
    /// <summary>
    /// The number of thumbnails shown in a page of FormSelectStyle.
    /// </summary>
    private int _thumbsPerPage = 6;
    /// <summary>
    /// Computed thumbnail size based on parameters given by FormSelectStyle.
    /// </summary>
    private int _thumbnailSize = 190;
    /// <summary>
    /// There might be speical product configuration in more than one cover sheet product ID;
    /// Thus skipCount is the number of the first actual creative product, which is 1 normally.
    /// </summary>
    protected int skipCount = 1;
    /// <summary>
    /// Normal c'tor for a navigator controller.
    /// </summary>
    /// <param name="navigator"></param>
    public FormCreativeViewsController(Navigator navigator) : base(navigator)
    {
      _logger = new LoggingHelper("FormCreativeViewsController");
      // retrieve MIKE object:
      Velneto.PM.Common.Session.ISession currentSession =
        Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(base.State.TaskId);
      _mike = currentSession.GetBusinessObject("mike") as MIKE;
    }
    /// <summary>
    /// Form controller for a view of a provided collection of images with data
    /// </summary>
    public virtual void EnteringForm()
    {
      _appName = base.State["application-name"] as string;
      coverSheetAction = Velneto.RetailPlatform.Config.Cfg.GetString(MakeCoverSheetKey, MakeCoverSheetVal, "Ask");
      ImageHoleCount = base.State["image-hole-count"] as string;
      if (_reviewMode)
        LoadProducts();
      else
        LoadCreatives();

      if (_haveSets)
        _cacheName = "borderSets-cache-table";
      else
        _cacheName = "calendar-cache-table";

      if (_reviewMode)
      {
        Velneto.PM.Common.Session.ISession currentSession =
          Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(base.State.TaskId);
        _pricingHelper = (Velneto.PM.AppObjects.PricingHelper)currentSession.GetBusinessObject("pricing-helper");
      }

      StartCaching(0);  // FormSelectStyle is not keeping track of page number; it assumes the controller does
    }

    public string ImageHoleCount
    {
      get
      {
        return _imageHoleCount;
      }
      set
      {
        if (value != null && value.Length > 0)
          _imageHoleCount = value;
      }
    }
    public int NumberOfSelectedCreatives(int whichList)
    {
      int numSelected = -1;
      if (base.State.Contains("product-selection-list-index"))
      {
        int selectionListIndex = (int)base.State["product-selection-list-index"];
        if (selectionListIndex == whichList)
        {
          ArrayList creativeSetSelectionList = CreativeSetSelectionList;
          if (creativeSetSelectionList != null)
            numSelected = creativeSetSelectionList.Count;
        }
      }
      if (numSelected == -1)
        numSelected = NumberOfCreatives(whichList);
      return numSelected;
    }
    public int NumberOfCreatives(int whichList)
    {
      if (_reviewMode)
        return _numProducts;
      if (_currentProductList != null && whichList < _currentProductList.Count)
      {
        // For more than set, call NumberOfSelectedCreatives.
        // This is only used when the only image is the individual set.
        if (whichList < 0) // just wants the number of sets
          return _currentProductList.Count;
        else
        {
          int localSkip = skipCount;
          if (HaveDuplex)
            localSkip = 0;  // for duplex, don't skip any months; displayed thumbnails are combined faces, not formal interior pages
          else if (!(coverSheetAction.StartsWith("No"))   // individuals always skip cover if not printing it
                    && ((ProductSelectionList)_currentProductList[whichList]).Item(0).Enabled)  // cover exists and print to be made
            localSkip = 0;
          return ((ProductSelectionList)_currentProductList[whichList]).Count - localSkip;
        }
      }
      return 0;
    }

    public string GetCreativeID(int whichList, int index)
    {
      if (_currentProductList == null || _currentProductList.Count <= whichList)
        return null;
      return ((ProductSelectionList)_currentProductList[whichList]).Item(index).UIName;
    }
    public string GetProductID(int whichList, int index)
    {
      if (_currentProductList == null || _currentProductList.Count <= whichList)
        return null;
      return ((ProductSelectionList)_currentProductList[whichList]).Item(index).ProductID;
    }
    public string GetCreativePath(int whichList, int index)
    {
      if (_currentProductList == null || _currentProductList.Count <= whichList)
        return null;
      string path = null;
      try
      {
        path = ((ProductSelectionList)_currentProductList[whichList]).Item(index).SpecFileName;
        path = Velneto.RetailPlatform.Config.PathAccessor.Qualify(path);
        path = path.Substring(0, path.LastIndexOf(".")) + ".101";
      }
      catch (Exception ) { }
      return path;
    }
    public void PageChanged(int newPageNumber)   // FormSelectStyle supports paging of imagery; let's tell the controller
    {
      _currentPage = newPageNumber;
      StartCaching(newPageNumber);
    }
    public void HaveSets()            // FormSelectStyle supports "Creative Sets" - individual layouts/graphics groups by positions or by month
    {
      _haveSets = true;
    }
    public void ReviewMode()          // FormSelectStyle is also a confirmation page listing items in the shopping cart
    {
      _reviewMode = true;
    }
    public void ThumbsPerPage(int num)  // FormSelectStyle supports paging of imagery
    {
      _thumbsPerPage = num;
    }

    public string FormattedOrderTotal
    {
      get
      {
        decimal amt = _pricingHelper.Total;
        return Velneto.PM.AppObjects.PricingHelper.FormatAmount(amt);
      }
    }

    public virtual int MaximumPrintCount
    {
      get
      {
        if (base.State.Contains("maximum-print-count"))
          return (int)(base.State["maximum-print-count"]);
        return -1;
      }
    }
    public void UpdateQuantity(int qty)
    {
      if (!_reviewMode)
        return;

      if (_mpProduct)
        _products[0].Quantity = qty;
      else
      {
        int sort = 100;
        for (int i = 0; i < _numProducts; i++)
        {
          object o = _products[i].RenderProduct();
          IKpkProductData pd = o as IKpkProductData;
          if (pd != null)
          {
            pd.SortingIndex = sort;
            sort--;
          }
          _products[i].Quantity = qty;
        }
      }
      _pricingHelper.Refresh();
    }
    public virtual int PrintsOrdered
    {
      get
      {
        return _pricingHelper.PrintsOrdered(false);
      }
    }
    public virtual ArrayList CreativeSetSelectionList
    {
      get
      {
        if (base.State.Contains("creative-set-selection-list"))
          return base.State["creative-set-selection-list"] as ArrayList;
        return null;
      }
      set
      {
        if (value == null)
        {
          if (base.State.Contains("creative-set-selection-list"))
            base.State.Remove("creative-set-selection-list");
        }
        else
          base.State["creative-set-selection-list"] = value;
      }
    }


    #region ISupplyRenderables
    /// <summary>
    /// ISupplyRenderables.Count determines how many thumbnails the camera can display
    /// </summary>
    public int Count
    {
      get
      {
        if (_reviewMode)
          return _numProducts;

        if (_currentProductList != null)
        {
          if (_haveSets)
          {
            int akludge = 1;
            if (HaveDuplex)
              akludge = 2;  // group by pages, not by months
            return _currentProductList.Count * akludge;
          }
          else
            return ((ProductSelectionList)_currentProductList[0]).Count;
        }
        return 0;
      }
    }
    /// <summary>
    /// ISupplyRenderables.GetRenderableImage acquires a pixel source to use for a thumbnail.
    /// </summary>
    /// <param name="index"></param>
    /// <returns>The pixel source, or null if there is none</returns>
    public IRenderable GetRenderableImage(int index)
    {
      if (_reviewMode)  // show render products for review
      {
        if (index >= _numProducts)
          return null;
        if (!_mpProduct)
          return _products[index].RenderProduct();
        if (HaveDuplex)
        {
          if (index == 1)  // second displayed image is the true third page
            index = _numProducts - 1;
          else if (index > 0) // remaining real renderables start with second page
            index--;
        }
        IMultiPageProductInstance mp = (IMultiPageProductInstance)(_products[0]);
        mp.CurrentPageIndex = index;
        IRenderable render = (IRenderable)mp.GetPage();
        mp.CurrentPageIndex = 0;
        return render;
      }
      // otherwise, they are for new selections
        if (index < _numProducts && _products[index] != null)
          return new TemplatePreviewSupplier(_products[index].RenderProduct() as IProductInfo, MediaSupport.Instance.CurrentLanguage);

      // low-res look of monthly calendar with table-lookup rendering in the loop
      FileImageSource fpix;
      try
      {
        if (_haveSets)
        {
          if (HaveDuplex)
            return RenderThumbnailForIndex(index / 2,   // groups of pictures, not groups of calendars, are displayed
                                    firstMonth(index / 2) + (index % 2));
          int localSkip = skipCount;
          if (!(coverSheetAction.StartsWith("No"))  // individuals always skip cover if not printing it
              && ((ProductSelectionList)_currentProductList[index]).Item(0).Enabled)  // cover exists and print to be made
            localSkip = 0;
          fpix = new FileImageSource(GetCreativePath(index, localSkip), "KioskFile");
        }
        else
        {
          if (HaveDuplex)
          {
            if (index == 1)  // second displayed image is the true third page
              index = Count - 1;
            else if (index > 0) // remaining real renderables start with second page
              index--;
            return RenderThumbnailForIndex(0, index);
          }
          int localSkip = skipCount;
          if (!(coverSheetAction.StartsWith("No"))  // individuals always skip cover if not printing it
              && ((ProductSelectionList)_currentProductList[0]).Item(0).Enabled)  // cover exists and print to be made
            localSkip = 0;
          fpix = new FileImageSource(GetCreativePath(0, index + localSkip), "KioskFile");
        }
      }
      catch
      {
        fpix = null;
      }
      return new ImageEdits(fpix);
    }

    /// <summary>
    /// Get or set an optional informational message, stating number of creatives that a set represents.
    /// </summary>
    public string AdditionalSetInfo
    {
      get
      {
        return _additionalInfoMessage;
      }
      set
      {
        _additionalInfoMessage = value;
      }
    }
    public string RetainSelection
    {
      get
      {
        return _retainSelection;
      }
      set
      {
        _retainSelection = value;
      }
    }
    #endregion ISupplyRenderables

    #region FormSelectStyle delegates
    /// <summary>
    /// Thumbnail cache key string, based on creative (thumbnail) size.
    /// </summary>
    private ThumbnailCache ThumbnailCache
    {
      get
      {
        System.Collections.Hashtable tncache = ThumbnailCacheTable;
        string tncacheKey = "calendar-creative-" + ThumbnailSize;
        if (tncache.Contains(tncacheKey))
        {
          return (ThumbnailCache)(tncache[tncacheKey]);
        }
        // create new ThumbnailCache
        ThumbnailCache tn = new ThumbnailCache(this, (uint)ThumbnailSize, _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
        if (ThumbnailSize > 250)
          tn.SourceRes = ImageSize.SourceSize_FullBitMapSize;
        tncache[tncacheKey] = tn;
        return tn;
      }
    }

    /// <summary>
    /// Load all Thumbnail cache from session state, or make a new one if it doesn't exist.
    /// </summary>
    private Hashtable ThumbnailCacheTable
    {
      get
      {
        if (base.State.Contains(_cacheName))
          return base.State[_cacheName] as Hashtable;
        else
        {
          Hashtable tncache = new Hashtable();
          base.State[_cacheName] = tncache;
          return tncache;
        }
      }
    }

    public virtual int ThumbnailSize
    {
      get
      {
        return _thumbnailSize;
      }
      set
      {
        if (_thumbnailSize != value)
        {
          StopCaching();
          FlushCaches(); // for new thumb size, must flush all caches for all creative sizes.
        }
        if (value <= 0)
          _thumbnailSize = 100;
        else _thumbnailSize = value;
      }
    }

    /// <summary>
    /// Pages past the current page to be cached in the camera thumbnail cache
    /// </summary>
    protected virtual int CacheFuturePagesCount
    {
      get
      {
        return 1;
      }
    }
    /// <summary>
    /// Pages before the current page to be cached in the camera thumbnail cache
    /// </summary>
    protected virtual int CachePastPagesCount
    {
      get { return 1; }
    }

    public event FSSThumbNailReadyHandler ThumbnailReady;
    protected virtual void RaiseThumbnailReady(int index, Image img)
    {
      if (ThumbnailReady != null)
      {
        ThumbnailReady(index, img);
      }
    }

    private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
    {
      if (pageIndex != _currentPage)
        return;
      if (img != null)
      {
        try
        {
          Size imageSize = img.Size;
        }
        catch   // we are evidently in the process of changing the thumbnail size
        {
          return;   // old cache content is bogus; do not send it along
        }
      }
      RaiseThumbnailReady(imageIndexOverall, img);
    }
    #endregion FormSelectStyle delegates


    // -------- other stuff from KioskFormController to (re)implement here as needed -----------

    public virtual string MediaState
    {
      get
      {
        return _MediaState;
      }
      set
      {
        if (value != null)
          _MediaState = value;
      }
    }

    virtual public bool HaveDuplex
    {
      get
      {
        if (_isDuplex < 0)
        {
          string prodID = base.State["CURRENTPRODUCTID"] as string;
          if (prodID != null && prodID.ToLower().IndexOf("duplexcalendar") >= 0)
            _isDuplex = 1;
          else
            _isDuplex = 0;
        }
        return _isDuplex == 1;
      }
    }

    public virtual void GoPreview(int creativeIndex)
    {
      base.State["product-selection-list"] = (ProductSelectionList)_currentProductList[creativeIndex];
      base.State["product-selection-list-index"] = creativeIndex;
      CleanupMIKE();
      Navigate("preview");
    }
    public virtual void HandleAction(int creativeIndex, bool changed)
    {
      // for FormSelectStyle, this asks to revert to the old FormReview
      if (_reviewMode && creativeIndex >= 0)
      {
        base.State["current-PI-index"] = creativeIndex;
        // if this is a duplex product, preview thumbnails were faces and the true current page as slected is double the index
        if (_products != null && _products.Length > 0 && _products[0].ProductID.StartsWith("DuplexCalendar"))
        {
          MultiPageProductInstance p = _products[0] as MultiPageProductInstance;
          if (p != null)
            p.CurrentPageIndex = creativeIndex * 2;
        }
        HandlePrevious();
        return;
      }
      StopCaching();
      FlushCaches();
      // This product ID might be a composite of a cover spec and a quantity.
      if (_haveSets)
      {
        // for calendar.
        ProductSelectionList wholeSet = (ProductSelectionList)_currentProductList[creativeIndex];
        _logger.LogInfo("Creative Set (UIName) selected - " + wholeSet.Item(0).UIName.ToString());
        if (base.State.Contains("creative-set-selection-list"))  // FormSelectStyle specific
        {
          ArrayList selectionList = base.State["creative-set-selection-list"] as ArrayList;
          ProductSelectionList newSet = new ProductSelectionList();
          if (skipCount == 1)
            newSet.Add(wholeSet.Item(0));
          int num = wholeSet.Count;
          for (int i=0; i<num-skipCount; i++)
          {
            if (selectionList.Contains(i))    // in FormSelectStyle, the spec file can be changed by user input
              newSet.Add(wholeSet.Item(i+skipCount));
          }
          wholeSet = newSet;
          changed = true;
        }
        base.State["product-selection-list"] = wholeSet;
        if (!wholeSet.Item(0).Enabled)   // duplex will disable selection of cover (not User Mode, so don't allow it)
          base.State["coversheet-exists"] = "false";
        else
          base.State["coversheet-exists"] = "true";
        if (changed)
          base.State["changed-creative-set"] = "yes";
      }
      else  // for other products
      {
        if (creativeIndex >= 0) // for calendar, it won't be negative
        {
          ProductSelectionList wholeList = (ProductSelectionList)_currentProductList[0];
          ProductSelectionItem selectedItem = wholeList.Item(creativeIndex + skipCount);
          base.State["product-selection-item"] = selectedItem;
          _logger.LogInfo("Creative (ProductID) selected - " + selectedItem.ProductID.ToString());
        }
      }
      CleanupMIKE();
      base.HandleAction();
    }

    public override bool HandleStartOver()
    {
      StopCaching();
      FlushCaches();
      CleanupMIKE();
      return base.HandleStartOver();
    }
    public override void HandlePrevious()
    {
      if (_haveSets)  // calendar or stationery
      {
        // In this controller, this state is used to get the previous selection.
        if (_retainSelection == null || _retainSelection.Length == 0)
          base.State.Remove("product-selection-list");
      }
      StopCaching();
      FlushCaches();
      CleanupMIKE();
      base.HandlePrevious();
    }

    /// <summary>
    /// Clean up the mike object to free some memory.
    /// </summary>
    protected void CleanupMIKE()
    {
      if (!_reviewMode && _products != null && _mike != null)
      {
        for (int i = 0; i < _products.Length; i++)
        {
          if (_products[i] != null)
          {
            _mike.RemoveProduct(_products[i]);
            _mike.DeleteProduct(_products[i]);
            _products[i] = null;
          }
        }
      }
    }

    public void FlushCaches()
    {
      Hashtable tnCache = ThumbnailCacheTable;
      ICollection keySet = tnCache.Keys;
      ThumbnailCache tn;
      foreach (string key in keySet)
      {
        tn = (ThumbnailCache)tnCache[key];
        tn.FlushCache();
        tn.Dispose();
        tn = null;
      }
      tnCache.Clear();
      if (base.State.Contains(_cacheName))
        base.State.Remove(_cacheName);
    }
    public void StopCaching()
    {
      //  The rest of the GUI should ask us to stop caching if it needs the processing power, so StopCaching
      //  should be a no-op if there's nothing to stop.
      if (ThumbnailCache.IsCaching)
      {
        ThumbnailCache.StopCaching();
        ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
      }
    }

    void StartCaching(int pageNumber)
    {
      if (ThumbnailCache.IsCaching)
      {
        // if we're already caching, the GUI is probably asking us to move the window of cached images around
        ThumbnailCache.CurrentPage = pageNumber;
        return;
      }

      //  We're probably entering this page, and we want to cache images.  
      if (this.NumberOfCreatives(0) > 0)
      {
        ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
        ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
        ThumbnailCache.SetPageSize(_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, pageNumber);
        ThumbnailCache.StartCaching();
      }
    }

    // ================ this is based on FormCreativeViewsController =======================
#region FormCreativeViewsController
    /// <summary>
    /// Internalize the data from the store in the member variables and set the property to be displayed.
    /// To be called only on entering the form.
    /// </summary>
    private void LoadCreatives()
    {
      String productid = "";
      // keys are internal
      if (_currentProductList != null)
        _currentProductList.Clear();
      else
        _currentProductList = new ArrayList();
      try
      {
        productid = base.State["CURRENTPRODUCTID"] as String;
        try
        {
          _calendarFirstMonth = (string)(base.State["CALENDARFIRSTMONTH"]);
          _calendarLastMonth = (string)(base.State["CALENDARLASTMONTH"]);
          LogDebugInfo("Calendar months " + _calendarFirstMonth + " to " + _calendarLastMonth);
        }
        catch { }
      }
      catch (Exception e)
      {
        _logger.LogWarn("LoadCreatives: exception near the beginning\n{0}", e.ToString());
      }

      if (_haveSets)// pages of perpetual calendar!
      {
        String category = (String)(base.State["creative-categories"]);
        if (category == null || category.Equals(""))
        {
          LogDebugInfo("Get Creative Categories....");
          _categories = ProductSupportMgr.Mgr.getCreativeCategories();
        }
        else
        {
          _categories = new ArrayList();
          _categories.Add(category);
        }
        String supportName = null;
        try
        {
          supportName = (String)(base.State["ProductUsage"]);
        }
        catch
        {
          supportName = "Border Print"; // for backward compatible
        }
        LogDebugInfo("productUsage:" + supportName);

        String promotionID = null;
        try
        {
          promotionID = (String)(base.State["PromotionBorder"]);
        }
        catch
        {
        }

        // ImageHoleCount is set everywhere in CCCommon and kiosk specific cal workflows 
        //  -- it contains the printer's ImageHoleCount (ImageHoleCount="1" for unholed cal prints, = "3" for holed)
        try
        {
          _imageHoleCount = (String)(base.State["image-hole-count"]);
        }
        catch {  }
        ArrayList borderSets = null;
        for (int i = 0; i < _categories.Count; i++)
        {
          LogDebugInfo("Get Borders for " + productid + " " + _categories[i].ToString());
          borderSets = ProductSupportMgr.Mgr.GetBorderSetsFor(productid, _categories[i].ToString(), Languages.Current, supportName, promotionID, _imageHoleCount);
          if (borderSets != null && borderSets.Count > 0)
          {
      		  for (int j = 0; j < borderSets.Count; j++)
              _currentProductList.Add(borderSets[j]);
          }
        }
        PareDisabledBorders();
        _products = new IProductInstance[_currentProductList.Count];
        ProductInfo.ProductDefinition[] pdfs = new ProductInfo.ProductDefinition[_currentProductList.Count];
        Velneto.RetailPlatform.ProductSupport.ProductSelectionList sel = new ProductSelectionList();
        _numProducts = 0;
        for (int i = 0; i < _currentProductList.Count; i++)
        {
          Velneto.RetailPlatform.ProductSupport.ProductSelectionItem theCover =
            ((ProductSelectionList)_currentProductList[i]).Item(0);
          int theOrder = theCover.SortOrder;
          
          if (((int)(theOrder / 100)) == 9999)
          {
            // CreatePerpetualBorderProductDefinitions can't yet deal with a selection list
            // containing nothing but cover item(s) ...
            int dummyPrintMonth = System.Int32.Parse(_calendarFirstMonth.Substring(0, 4) + "00");
            Velneto.PM.Views.ImageEdit.PerpetualCalendars.CreatePerpetualBorderProductDefinitions(dummyPrintMonth, dummyPrintMonth, (ProductSelectionList)_currentProductList[i], ref sel, productid, ref pdfs, ref _products, ref _numProducts, _mike, base.State);

            int printMonth = System.Int32.Parse(_calendarFirstMonth);
            int printEndMonth = System.Int32.Parse(_calendarLastMonth);
            // and now re-set the units header and footer
            Velneto.PM.Views.ImageEdit.PerpetualCalendars.SetCoverYearString(_products[_numProducts - 1].RenderProduct() as IProductInfo14, printMonth, printEndMonth);
          }
          else
            _numProducts++;
        }
      }   // end of case _haveSets
      else // could be one-pager placemat or postcard
      {
        // internal is a ProductSelectionList a single primary face and perhaps a cover.
        ProductSelectionList individualProduct = (base.State["product-selection-list"] as ProductSelectionList);
        if (individualProduct != null && individualProduct.Count > 0)
        {
          Velneto.RetailPlatform.ProductSupport.ProductSelectionItem selectionItem0 = individualProduct.Item(0);
          int sortOrder = selectionItem0.SortOrder;
          if ((int)(sortOrder / 100) == 9999)  
          {
            // this is a single-page calendar, such as a one-pager placemat or postcard.
            // the part of code below is only needed for saving calendar defined for a one-pager reference to selection index and label, not for GUI
            _products = new IProductInstance[individualProduct.Count];
            _numProducts = 0;
            ProductInfo.ProductDefinition[] pdfs = new ProductInfo.ProductDefinition[individualProduct.Count];
            Velneto.RetailPlatform.ProductSupport.ProductSelectionList sel = new ProductSelectionList();
            int dummyPrintMonth = System.Int32.Parse(_calendarFirstMonth.Substring(0, 4) + "00");
            Velneto.PM.Views.ImageEdit.PerpetualCalendars.CreatePerpetualBorderProductDefinitions(dummyPrintMonth, dummyPrintMonth, individualProduct, ref sel, productid, ref pdfs, ref _products, ref _numProducts, _mike, base.State);
            int printMonth = System.Int32.Parse(_calendarFirstMonth);
            int printEndMonth = System.Int32.Parse(_calendarLastMonth);
            Velneto.PM.Views.ImageEdit.PerpetualCalendars.SetCoverYearString(_products[0].RenderProduct() as IProductInfo14, printMonth, printEndMonth);
            Velneto.PM.Views.ImageEdit.PerpetualCalendars.CreatePerpetualBorderProductDefinitions(printMonth, printEndMonth, individualProduct, ref sel, productid, ref pdfs, ref _products, ref _numProducts, _mike, base.State);
          }
          _currentProductList.Add(individualProduct);
        }
      }
    }

    /// <summary>
    /// Look up the default calendar back page product for the current product and its output destination.
    /// </summary>
    protected string GetDefaultBackPage()
    {
      if (productPropertyCollection == null)
      {
        Velneto.RetailPlatform.BusinessObjects.IBOFactory boFactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
        productPropertyCollection = (IRowCollectionBase)boFactory.GetBO("ProductPropertyCollection");
      }
      string productIdentifier = base.State["CURRENTPRODUCTID"] as string;
      string mediaType = base.State["media-type"] as string;

      StringBuilder filter = new StringBuilder();
      filter.Append("ProductIdentifier = '");
      filter.Append(EscapeFilterValue(productIdentifier));
      filter.Append("' AND Destination = '");
      filter.Append(EscapeFilterValue(SelectOutputDestination(productIdentifier, mediaType)));  // merchProdcut.Destination
      filter.Append("' AND PropertyName = 'DefaultCalendarBack'");
      string filterString = filter.ToString();

      IRow[] rows = productPropertyCollection.GetRows(true, filterString);
      if (rows.Length == 0)
      {
        _logger.LogErr("GetRows against ProductPropertyCollection with filter \"{0}\" returned no rows", filterString);
        return null;
      }
      string productString = rows[0]["PropertyValue"].ToString();
      return productString;
    }

    /// <summary>
    /// Double the quotes of a value placed inside a quoted filter literal.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
      if (value == null)
        return null;
      return value.Replace("'", "''");
    }

    /// <summary>
    /// Filter months that are not required and append incomplete set with disable items.
    /// For editing current set, the styles required will be filled with a copy of show card style specifically used for each missing month.
    /// The group is treated like a set of caredefault back pages - there are just 13 of them and each is derivative.
    /// 
    /// Only for a calendar.
    /// </summary>
    protected virtual void PareDisabledBorders()
    {
      if (_currentProductList.Count == 0)
        return;

      // Foreach set
      // Remove months for global filter
      // Create a disabled ProducSelectionItem if the array lengh is zero.
      // Copy ProductSelectionList with only show status are true except the cover item.
      for (int i = 0; i < _currentProductList.Count; )
      {
        ProductSelectionItem[] sortSet = SortSet((ProductSelectionList)_currentProductList[i]);
        ProductSelectionList sortedSet = new ProductSelectionList();
        int insertIndex = 0;
        for (int j = 0; j < sortSet.Length; j++)
        {
          int month = theMonth(sortSet[j].SortOrder);
          int year = theYear(sortSet[j].SortOrder);

          if (month == 0 || month > 12)
          {
            int findIndex = insertIndex;
            int ord = sortSet[j].SortOrder % 10;
            for (; findIndex < sortedSet.Count; findIndex++)
            {
              int rord = sortedSet.Item(findIndex).SortOrder % 10;
              if (ord == rord)
                break;
            }
            if (findIndex < sortedSet.Count)
              sortedSet.RemoveAt(findIndex);
            sortedSet.Insert(findIndex, sortSet[j]);
            continue;
          }
          // Create a disable item for index zero of the the set
          if (sortedSet.Count == 0)
          {
            ProductSelectionItem dis = new ProductSelectionItem();
            dis.UIName = sortSet[j].UIName;  // proves helpful when we need a thumbnail in the selector on disabled cards
            dis.Enabled = false;
            dis.SortOrder = (sortSet[j].SortOrder / 1000) * 1000;
            dis.ProductID = sortSet[j].ProductID;
            sortedSet.Add(dis);
          }
          if (sortSet[j].Enabled)
          {
            insertIndex = sortedSet.Count;
            sortedSet.Add(sortSet[j]);
          }
        }
        if (sortedSet.Count > 1)  // was 0, can't happen given earlier sortedSet.Count == 0 test
        {
          // Remove the sort set if none any defined months in this category for printing until we get descrete month label support
          if (HaveEveryRequiredMonth(ref sortedSet))   // check to make sure all mandatory months are present
          {
            int lastMonth = theMonth(sortedSet.Item(sortedSet.Count - 1).SortOrder);
            if (HaveDuplex && lastMonth <= 12)  // perpetual calendars need a next year back; one that doesn't exist in the spec for this set of products
            {
              string productString = GetDefaultBackPage();
              ProductSelectionItem selectionItem = new ProductSelectionItem();
              selectionItem.ProductID = productString;
              selectionItem.Enabled = true;
              ProductInfo.ProductDefinition pd = ProductInfo.GetDefinition(productString);
              selectionItem.SpecFileName = pd.CtsFileName;
              sortedSet.Add(selectionItem);
            }
            _currentProductList[i++] = sortedSet;
          }
          else
            _currentProductList.RemoveAt(i);
        }
        else
          _currentProductList.RemoveAt(i);
      }
    }
    private int firstMonth(int index)
    {
      int i;
      try
      {
        i = 0;
        ProductSelectionList selectionList = (ProductSelectionList)_currentProductList[index];
        foreach (ProductSelectionItem item in selectionList)
        {
          if (theMonth(item.SortOrder) > 0)
            return i;
          i++;
        }
      }
      catch { }
      return 3;
    }

    // get (zero-based) month from index into calendar sortorder list
    private int theMonth(int sort)
    {
      int month = -1;
      try
      {
        month = Int32.Parse(sort.ToString().Substring(4, 2));
      }
      catch { }
      return month;
    }
    private int theYear(int sort)
    {
      int year = -1;
      try
      {
        year = Int32.Parse(sort.ToString().Substring(0, 4));
      }
      catch { }
      return year;
    }
    /// <summary>
    /// Check if every month in range is present in the set. (in case some are hidden in user mode or just not in the spec -- 
    /// essential that first part of sortorder is numeric.)
    /// 
    /// A perpetual set will always have a value for sortOrder, which will be CCCD#######, where "CCCD" 
    /// marks it perpetual, ###### are always YYYYMM - Year and Month.  #'s that mean nothing are always zero -
    /// in spec files and in the border set.
    /// 
    /// Perpetual calendars (SortOrder = 9999YYYYMM) always require: current month/year...every month until December of last year.
    /// Borders should be pared down to this common set to insure there is phototrax/retail content for every position in all offerings.
    /// However, production (kpk worksheets) may support any months for each required product.
    /// Orders are accepted only for the first FormCreativeView class in list (since they can be in varying segments)
    /// traverses the full set to verify no months were missed in set/spec design.
    /// Duplex sets assume a prpetual end run month of Dec each year, others will require the calledar end date.
    /// </summary>
    /// <param name="set">The parameter set</param>
    /// <returns></returns>
    bool HaveEveryRequiredMonth(ref ProductSelectionList set)
    {
      bool retVal = true;
      // Check to see if this set is a perpetual calendar set.
      ProductSelectionList newSet = new ProductSelectionList();
      int sortorder = set.Item(0).SortOrder;
      string sortorderStr = sortorder.ToString();
      if (sortorderStr == null || sortorderStr.Length < 6 || sortorderStr.Length > 7)
      {
        _logger.LogWarn("HaveEveryRequiredMonth: suspect SortOrder {0} for product {1}", sortorderStr, set.Item(0).ProductID);
      }
      bool isPerpetual = sortorderStr.Substring(0, 4) == "9999";
      // If maximum print count is not set, no filtering, return true.
      // This should happen in OrderingCalendar kiosk

      if (_calendarFirstMonth != null && _calendarLastMonth != null)
      {
        retVal = false;  // can no longer return HaveDuplex;
        try
        {
          int year = Int32.Parse(_calendarFirstMonth.Substring(0, 4));
          int month = Int32.Parse(_calendarFirstMonth.Substring(4));
          int endYear = Int32.Parse(_calendarLastMonth.Substring(0, 4));
          int endMonth = Int32.Parse(_calendarLastMonth.Substring(4));

          retVal = true; // say true unless the required month is not found below

          // save the cover option item -- so that the same logic can be used for coverless OrderingCalendarBorders (by other kiosks)
          if (sortorderStr != null && sortorderStr.Length >= 6 && sortorderStr.Substring(4, 2) == "00")
          {
            newSet.Add(set.Item(0));   // the cover set, if any, goes at the front of the selection. GetCoverSheetProductId will strip it for spec generaiton.
          }

          // in perpetual calendar, color back (should be commented out in artwork) has to be there
          while (year < endYear || (year == endYear && month <= endMonth))
          {
            bool found = false;
            string requiredKeyStr = string.Format("{0:0000}{1:00}", year, month);
            for (int i = 0; i < set.Count; i++)
            {
              Velneto.RetailPlatform.ProductSupport.ProductSelectionItem selectedProduct = set.Item(i);
              string soStr = selectedProduct.SortOrder.ToString();
              string soFull = soStr;   // so the exact 6digit key (working on a copy here, never assigned)
              if (soStr.Length > 6)
              {
                soStr = soStr.Substring(0, 6);
              }
              String secondString = soStr.Substring(4);
              if (secondString != "00" && secondString != "99")
              {
                if (isPerpetual)
                {
                  // in the perpetual cards, months are not ordered - we use the first of the three numbers
                  soStr = year.ToString() + secondString;
                }
                if (soStr == requiredKeyStr)
                {
                  found = true;
                  newSet.Add(selectedProduct);
                  if (soFull.Length == 6 || soFull[6] == '1')  // save (so any) duplex instance and end loop with whatever single version the group represents
                    break;                             // This should preserve the emphasis on introducing multiple forms of duplex for OneButtonCalendar.
                }
              }
            }
            if (!found)   // show card cover didn't hae this sortorder in the spec, or was hidden, disabled, or otherwise lacked a card for.
            {
              retVal = false;   // don't permit a set of calendar one-pagers to be ordered - there will potentially be missing events on the calendar sheet (or outright crashes)
              LogDebugInfo(set.Item(0).ProductID + " is missing " + requiredKeyStr);
              break;
            }
            if (++month > 12)
            {
              month = 1;
              year++;
            }
          }
          // duplex calendars always need a third face, cover choice or not -- copy it via readscrose to preserve face order
          sortorderStr = set.Item(set.Count - 1).SortOrder.ToString();
          if (sortorderStr != null && sortorderStr.Length >= 6 && sortorderStr.Substring(4, 2) == "99")
          {
            newSet.Add(set.Item(set.Count - 1));
          }
          set = newSet;
        }
        catch (Exception e)
        {
          LogDebugInfo(e.ToString());
        }
      }
      return retVal;
    }


    /// <summary>
    /// Sort a set by ComparablString property.
    /// </summary>
    /// <param name="inSet"></param>
    /// <returns></returns>
    private ProductSelectionItem[] SortSet(ProductSelectionList inSet)
    {
      ProductSelectionItem[] items = null;
      try
      {
        if (inSet == null || inSet.Count == 0) return null;

        items = new ProductSelectionItem[inSet.Count];
        int[] keys = new int[inSet.Count];

        int index = 0;
        foreach (ProductSelectionItem item in inSet)
        {
          items.SetValue(item, index);
          if (theMonth(item.SortOrder) == 0)
            keys.SetValue(item.SortOrder - 200000, index); // not to pass back to front makes it easiser for Instructional card to fit
          else if (theMonth(item.SortOrder) > 12)          // it allso ensures dicount rack is always last and in spec order (other customizations might belong somewhere else)
            keys.SetValue(item.SortOrder + 200000, index);
          else keys.SetValue(item.SortOrder, index);
          index++;
        }
        Array.Sort(keys, items);
      }
      catch (Exception e)
      {
        _logger.LogErr("Could not sort the calendars. \n" + e.Message);
        items = null;
      }
      return items;
    }

    /// <summary>
    /// Load the object created and set it's property to be displayed.
    /// </summary>
    void LoadProducts()
    {
      try
      {
        _products = base.State["productInstance-array"] as IProductInstance[];
        _numProducts = (int)base.State["num-productInstance"];
        if (_numProducts > 0 && _products[0] is IMultiPageProductInstance)
        {
          IMultiPageProductInstance mp = _products[0] as IMultiPageProductInstance;
          _numProducts = mp.NumberofPagesInProduct;
          _mpProduct = true;
        }
      }
      catch (Exception e)
      {
        _logger.LogErr("FormCreativeViewsController:: error creating products " + e.ToString());
      }

    }
    /// <summary>
    /// Calendar only, area to protect kiosk specific calendar code.
    /// </summary>
    string SelectOutputDestination(string product, string genericDestination)
    {
      string[] output = null;
      string dest = "";
      bool isBehindTheCounter = false;
      try
      {
        string dstn = base.State["Destination"] as string;
        if (dstn.Equals("BehindTheCounterThermal"))
          isBehindTheCounter = true;
      }
      catch { }
      ProductSupportMgr.Mgr.GetProductDestinationsAvailable(product, genericDestination, isBehindTheCounter, out output);
      if (output != null && output.Length > 0)
        dest = output[0];
      return dest;
    }
    private IRenderable RenderThumbnailForIndex(int whichlist, int index)
    {
      ProductSelectionList products = (ProductSelectionList)_currentProductList[whichlist];
      ProductSelectionItem selection = products.Item(index);
      string product = selection.ProductID;
      string destination = SelectOutputDestination(base.State["CURRENTPRODUCTID"] as string, base.State[MediaState] as string);
      IProductInstance prod = _mike.CreateProduct(product, destination,
        (String)(base.State["media-type"]),
        (String)(base.State["application-name"]));

      IRenderable rend = prod.RenderProduct();    // Calendar type to PM related, so don't try to refactor to GR24 - this product is only for calendar

      IProductInfo14 zalsalio = rend as IProductInfo14;
      if (zalsalio != null)
      {
        Velneto.PM.AppObjects.PerpetualCalendarHelper pcalendarhelper = new Velneto.PM.AppObjects.PerpetualCalendarHelper();
        int calenderYear = 0;
        int calenderMonth = 1;

        string theMonth = (String)(base.State["CALENDARFIRSTMONTH"]);
        if (theMonth != null && theMonth.Length >= 4)
        {
          Int32.TryParse(theMonth.Substring(0, 4), out calenderYear);
          Int32.TryParse(theMonth.Substring(4, 2), out calenderMonth);
        }

        int adjustedYear = pcalendarhelper.getYearAdjusted(calenderMonth, calenderYear, (int)(index / 2) - 1);
        pcalendarhelper.bSetCalendarMonthInfo(zalsalio, pcalendarhelper.getMonthAdjusted(calenderMonth, (int)(index / 2) - 1), adjustedYear);
        // the calendar cover needs the right endpoint to handle LE placement
        Velneto.PM.Views.ImageEdit.PerpetualCalendars.SetCoverYearString(zalsalio, (calenderYear * 100 + calenderMonth), adjustedYear * 100 + calenderMonth);
      }
      TemplatePreviewSupplier TempPreview = new TemplatePreviewSupplier(rend as IProductInfo, MediaSupport.Instance.CurrentLanguage);
      return TempPreview;
    }
    protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
    {
      FSSMyRenderRequest res = req as FSSMyRenderRequest;
      if (res == null)
      {
        return;
      }
      Image img;
      if (renderInfo.Status == RenderRequest.RenderState.Done)
      {
        img = (renderInfo.RenderedImage);
      }
      else
        img = null;

      RaiseThumbnailReady(res.Index, img);
    }
    /// <summary>
    /// A place to log debug information.
    /// </summary>
    /// <param name="debugMessage"></param>
    private void LogDebugInfo(string debugMessage)
    {
    }

    /// <summary>
    /// Checks to see if the passed index of CurrentProductList is a perpetual calendar
    /// </summary>
    /// <returns></returns>
    private bool IsPerpetual(int creativeIndex)
    {
      bool isPerpetual = false;

      ProductSelectionList wholeSet = _currentProductList[creativeIndex] as ProductSelectionList;
      ProductSelectionItem item = wholeSet.Item(0);

      isPerpetual = ((item.SortOrder / 100) == 9999);
      return isPerpetual;
    }
#endregion FormCreativeViewsController
  }   // end FormCreativeViewsController

}
