using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.OrderImportAgent;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.BiometricIDImage;



namespace Velneto.DPS.AppObjects
{
  /// <summary>
  /// Provides access to the ShoppingCart object.
  /// </summary>
  public class ShoppingCartHelper
  {
    private const string _SPEC_PRINT = "PrintSpec";
    private const string _SPEC_PARTIAL_PRINT = "PartialPrintSpec";
    private const string _SPEC_TEMPLATE_PRINT = "TemplatePrintSpec";
    private const string _SPEC_CD = "CDSpec";
    private const string _SPEC_DVD = "DVDSpec";
    private const string _SPEC_CD_INDEX_PRINT = "CDIndexPrintSpec";
    private const string _SPEC_INDEX_PRINT = "IndexPrintSpec";
    private const string _SPEC_EXPORT = "ExportSpec";

    private const string _DESTINATION_PRINT_SPEC = "68XXLP";
    private const string _DESTINATION_CD_SPEC = "LocalCD";
    private const string _DESTINATION_DVD_SPEC = "ArchiveDVD";

    private const string _CFG_CONFIGSET = "DPSShoppingCartHelper";
    private const string _CFG_KEY_PRODUCTREVERSION = "ProductReversion";
    private const string _CFG_VALUE_FACTORYIDSTOREVERT = "FactoryIdsToRevert";
    private const string _CFG_KEY_FACTORYIDTOPRODUCTTAG = "FactoryIDToProductTag";
    private const string _CFG_KEY_DELETE_PRODUCTS = "DeleteProductsCriteria";
    private const string _ORDER_ATTR_REDEYE = "autoredeye";
    private const string _CFG_VALUE_SUMMPRINTSTOIGNORE = "SummaryPrintsToIgnoreForMakeover";
    private const string _CFG_VALUE_PROMOPRINTSTOIGNORE = "PromoPrintsToIgnoreForMakeover";

    private ProductInfoHelper _productHelper = ProductInfoHelper.Instance;
    private IBOFactory _boFactory;
    private object _loadFromOrderLock;
    private bool _loadFromOrderDone;
    private ShoppingCart _cartLoadedFromBO;
    private ImageEdits[] _retrievedImageEdits;
    private ISource[] _retrievedInputSources;

    private ArrayList _sourceInfos;

    private Microsoft.ApplicationBlocks.UIProcess.State _state;

    private int _archivecdsectorsize = 2048;

    private LoggingHelper _log;
    private ShoppingCart _cancelableShoppingCart;

    /// <summary>
    /// Performs an initializations necessary for the use of this class.
    /// </summary>
    public ShoppingCartHelper() 
    {
      _boFactory = new BOFactory();
      _cartLoadedFromBO = null;
      _loadFromOrderLock = new object();

      _archivecdsectorsize = Cfg.GetInt(@"AppObjectsSettings\ProductInstanceFactory\ProductTagsList\PictureCDArchive", @"CD Sector Size", 2048);

      _log = new LoggingHelper(_CFG_CONFIGSET);
    }

    public ShoppingCartHelper(Microsoft.ApplicationBlocks.UIProcess.State state) {

      _boFactory = new BOFactory();
      _cartLoadedFromBO = null;
      _loadFromOrderLock = new object();

      _state = state;
      _log = new LoggingHelper(_CFG_CONFIGSET);
    }

    /// <summary>
    /// Adds the given source to the given product.
    /// </summary>
    /// <param name="product">Product to which the source will be added.</param>
    /// <param name="source">Source to add to the product.</param>
    /// <param name="redeyerequested"></param>
    /// <param name="fullimagerequested">A flag indicating if the order requested full imging from the product page.</param>
    /// <returns>True if the source was added successfully.</returns>
    private bool AddImageSourceToProduct(IProductInfo product, Object source, bool redeyerequested, bool fullimagerequested) {
      bool success = true;

      try {
        ImageEdits edit = null;

        for (int i = 0; i < this.Sources.Count; i++) {
          ImageSourceInfo info = (ImageSourceInfo)this.Sources[i];
          
          if (info.Source == source) {
            edit = info.Edits;
            break;
          }
        }

        // If the customer requested red eye correction then add a red eye correction params to the ProductEdits.
        if (redeyerequested) {
          ImagingPreferencesHelper red = new ImagingPreferencesHelper();
          red.ApplyAutoRedEyeCorrectionEdit(edit);
        }

        ProductEdits prodEdit = new ProductEdits(edit);
        
        success = product.AddInput(prodEdit);

        if (fullimagerequested && ProductSetupHelper.Instance.IsProductPrintFullImageable(product.ProductTag))
        {
          Velneto.RetailPlatform.Imaging.Common.IEditFormHelper crop = prodEdit.BeginEdit(Velneto.RetailPlatform.Imaging.Common.EditNames.CropName, false);
          crop.WriteNamedRoiParameter(Velneto.RetailPlatform.Imaging.Common.ParameterNames.CropRegion, new Velneto.RetailPlatform.Imaging.Common.Roi(0, 0, 1, 1));
          
          crop.WriteNamedBoolParameter(Velneto.RetailPlatform.Imaging.Common.ParameterNames.PrintFullImage, true);

          prodEdit.EndEdit(true);
        }
        else
        {
          // Add default crop parameters to product edits.
          product.ApplyDefaultCrop(0);
        }
      }
      catch (Exception ex) {
        success = false;
        _log.LogErr("ShoppingCartHelper.AddInputSourceToProduct --> Caught an exception while adding an image source to a product.\nProductTag: {0}\n{1}", product.ProductTag, ex.ToString()); 
      }
      
      return success;
    }


    /// <summary>
    /// Calculates the number of total products based on products listed in the cart.
    /// </summary>
    /// <param name="symCart">A cart that has not yet had any sources added.</param>
    /// <param name="factoryIds">A hashtable of factory ids.  Key = product tag, Value = factory id.</param>
    /// <returns>The total number of products expected to be in the filled cart.</returns>
    private int CalculateTotalProducts(IShoppingCart symCart, out Hashtable factoryIds) {
      int total = 0;
      factoryIds = new Hashtable();
      for (int i = 0; i < symCart.NumberOfProducts; i++) {
        IProductInfo product = symCart[i];

        string factoryId = null;
        if (factoryIds.ContainsKey(product.ProductTag)) {
          factoryId = (string)factoryIds[product.ProductTag];
        }
        else {
          factoryId = this.GetFactoryIdFromBOFactory(product.ProductTag);
          factoryIds.Add(product.ProductTag, factoryId);
        }

        if (_SPEC_CD == factoryId || _SPEC_CD_INDEX_PRINT == factoryId || _SPEC_INDEX_PRINT == factoryId) {
          total++;
        }
        else {
          total += this.Sources.Count;
        }
      } // for products

      return total;
    }
    

    /// <summary>
    /// Creates a copy of the given product.
    /// </summary>
    /// <param name="originalProduct">Product to duplicate.</param>
    /// <returns>A copy of the product with only minimal data copied.</returns>
    private IProductInfo CopyProduct(IProductInfo originalProduct) {
      IProductInfo newProduct = new ProductInfo(originalProduct.ProductTag);
      newProduct.ProductDestinationTag = originalProduct.ProductDestinationTag;
      newProduct.NumberOfCopies = originalProduct.NumberOfCopies;

      foreach (string attrib in originalProduct.GetAttributeNames()) {
        newProduct.SetAttribute(attrib, originalProduct.GetAttribute(attrib));
      }

      foreach(string modifier in originalProduct.Modifiers) {
        newProduct.Modifiers.AddModifier(modifier);
      }

      return newProduct;
    }

    /// <summary>
    /// Copies the original Print_Spec product, but replaces the list of sources on it with the new source given.
    /// </summary>
    /// <param name="originalPrintProduct">Original Print product containing all original data.</param>
    /// <param name="source">The new source to be added to the copied Print_Spec product.</param>
    /// <param name="newPrintProduct">The new Print_Spec product with the new source added.</param>
    /// <param name="fullimagerequested">A flag indicating if the order requested full imaging from the est page.</param>
    /// <param name="redeyerequested"></param>
    /// <returns>True if the copy worked successfully.</returns>
    private bool CopyPrintSpecProduct(IProductInfo originalPrintProduct, ImageSource source, out IProductInfo newPrintProduct, bool redeyerequested, bool fullimagerequested) {
      bool copied = false;
      newPrintProduct = null;

      try {
        newPrintProduct = this.CopyProduct(originalPrintProduct);
        copied = this.AddImageSourceToProduct(newPrintProduct, source, redeyerequested, fullimagerequested);
      }
      catch (Exception ex) {
        _log.LogErr("ShoppingCartHelper.CopyPrintSpecProduct --> Caught an exception.\n{0}", ex.ToString());
      }

      return copied;
    }

    /// <summary>
    /// Copies the original Export_Spec product, but replaces the list of sources on it with the new source given.
    /// </summary>
    /// <param name="originalExportProduct">Original Export product containing all original data.</param>
    /// <param name="source">The new source to be added to the copied Export_Spec product.</param>
    /// <param name="newExportProduct">The new Export_Spec product with the new source added.</param>
    /// <param name="redeyerequested"></param>
    /// <returns>True if the copy worked successfully.</returns>
    private bool CopyExportSpecProduct(IProductInfo originalExportProduct, ImageSource source, out IProductInfo newExportProduct, bool redeyerequested) {
      bool copied = false;
      newExportProduct = null;

      try {
        newExportProduct = this.CopyProduct(originalExportProduct);
        copied = this.AddImageSourceToProduct(newExportProduct, source, redeyerequested, false);
      }
      catch (Exception ex) {
        _log.LogErr("ShoppingCartHelper.CopyExportSpecProduct --> Caught an exception.\n{0}", ex.ToString()); 
      }

      return copied;
    }

    
    /// <summary>
    /// The actual CD Spec product has a max of 10 pictures per product and since we can have more than 10, we need
    /// to create multiple CD Spec products so that it can handle more than 10 pictures.  This method creates a copy
    /// of the CD Spec product that is specified.
    /// Note: This method was created so that the costing factory could be mimicked as it handles multiple CD Spec products.
    /// </summary>
    /// <param name="originalProduct">Original CD Spec product.</param>
    /// <param name="factoryId">The factory ID of the product being copied.  This ensures that we're not duplicating a Print_Spec by mistake.</param>
    /// <param name="newProduct">Output of this method which is a copied product with essential info copied.  It is the responsibility of the caller to add source and modifiers.</param>
    /// <returns>True if the CD Spec product was successfully copied.</returns>
    private bool CreateMultipleSourceSpecProduct(IProductInfo originalProduct, string factoryId, out IProductInfo newProduct) {
      bool success = false;
      newProduct = null;

      try {
          newProduct = this.CopyProduct(originalProduct);
      }
      catch (Exception ex) {
        _log.LogErr("ShoppingCartHelper.CreateMultipleSourceSpecProduct --> Caught an exception.\n{0}", ex.ToString()); 
      }
      
      return success;
    }

    /// <summary>
    /// Gets the factory ID from the business objects for a given product ID.
    /// </summary>
    /// <param name="productTag">Product tag for which you want the factory ID.</param>
    /// <returns>Proper factory id (acceptable values are: 'PrintSpec', 'CDSpec').  Null if error occurs or no product with the given tag is found.</returns>
    private string GetFactoryIdFromBOFactory(string productTag) {
      string factoryId = null;

      try {
        IBusinessObj logicalSolutionBO = _boFactory.GetBO("ProductInfoCollection", true);
        IRowCollection rowColl = logicalSolutionBO as IRowCollection;

        string filter = string.Format("ProductIdentifier = '{0}'", (productTag ?? string.Empty).Replace("'", "''"));
        IRow[] rows = rowColl.GetRows(true, filter);

        factoryId = (string) rows[0]["BOFactoryID"];
      }
      catch (Exception ex) {
        _log.LogErr("ShoppingCartHelper.GetFactoryIdFromBOFactory --> Caught an exception while working with the business objects.\n{0}", ex.ToString()); 
      }

      return factoryId;
    }


    /// <summary>
    /// Gets the sources from the cart.
    /// </summary>
    /// <param name="cart">Cart from which you want the sources.</param>
    /// <returns>List of ISource objects.</returns>
    private ISource[] GetSourcesFromCart(IShoppingCart cart) {
      ArrayList sources = new ArrayList();

      // For products.
      for (int i = 0; i < cart.NumberOfProducts; i++) {
        IProductInfo product = cart[i];

        ISource[] productSources = ProductInfoHelper.GetProductInfoISources(product);
        for (int j = 0; j < productSources.Length; j++) {
          if (!sources.Contains(productSources[j])) {
            sources.Add(productSources[j]);
          }
        }
      } // for products.

      return (ISource[])sources.ToArray(typeof(ISource));
    }

    
    /// <summary>
    /// Removed unwanted products after the order has been loaded from the business objects.  If not removed, they (the unwanted products) 
    /// will be done twice.
    /// </summary>
    /// <param name="cart">Shopping cart to remove products from.</param>
    private void RemoveUnwantedProducts(IShoppingCart cart) {
      string configsetPath = string.Concat(_CFG_CONFIGSET, @"\", _CFG_KEY_DELETE_PRODUCTS);

      Hashtable factoryIdToOPIDList = new Hashtable();
      if (Cfg.KeyExists(configsetPath)) {
        string[] values = Cfg.GetValueNames(configsetPath);

        foreach (string factoryId in values) {
          if (Cfg.ValueExists(configsetPath, factoryId)) {
            string orderedProductId = Cfg.GetString(configsetPath, factoryId);
            factoryIdToOPIDList.Add(factoryId, orderedProductId);

            _log.LogDebug("ShoppingCartHelper.RemoveUnwantedProducts --> Delete products with factoryID {0} and OrderedProductIdentifier {1}.", factoryId, orderedProductId);
          }
        }

        if (factoryIdToOPIDList.Count > 0) {
          for (int i = 0; i < cart.NumberOfProducts; i++) {
            try {
              IProductInfo product = cart[i];

              string factoryId = (string)product.GetAttribute("factoryid");
              string opid = (string)product.GetAttribute("orderedproductidentifier");

              CompletionStatus completionStatus = default(CompletionStatus);
              try {
                completionStatus = (CompletionStatus)product.GetAttribute("completionstatus");
              }
              catch (Exception) {
                // The product doesn't have complete status (it's not yet a shippable product), don't do anything with it.  (It's an Export product).
              }

              if (CompletionStatus.Complete != completionStatus &&
                CompletionStatus.IN_PROGRESS != completionStatus &&
                CompletionStatus.NOT_COMPLETED != completionStatus) {
                continue;
              }

              if (factoryIdToOPIDList.ContainsKey(factoryId)) {
                // We're done.  Remove it!
                string rawOpidList = (string)factoryIdToOPIDList[factoryId];

                bool remove = (rawOpidList == null || rawOpidList.Length == 0 || rawOpidList == opid);
                if (remove) {
                  // Wrapping it in a try-catch to prevent it from blowing up.  If it gets mad then we'll deal with it here later.  
                  // For now, why should it needlessly blow up while we know for a fact that we want to remove it.
                  try {
                    cart.RemoveProduct(product);
                    i--;
                  }
                  catch (Exception ex) {
                    _log.LogErr("ShoppingCartHelper.RemoveUnwantedProducts --> An error occurred removing a product from the cart.\n{0}", ex.ToString());
                  }
                }
              }
            }
            catch (Exception ex) {
              _log.LogErr("ShoppingCartHelper . RemoveUnwantedProducts --> An error occurred.\n{0}", ex.ToString()); 
            }
          }
        }
      }
    }

    private void RaiseFillCartUpdate(FillCartUpdateArgs args) {
      if (this.FillCartUpdate != null) {
        this.FillCartUpdate(this, args);
      }
    }


    /// <summary>
    /// Called when a shopping cart LoadFromOrderEvent fires.  If it's a complete event, this method sets the 
    /// _cartLoadedFromBO property as a cart that has been loaded from the business objects complete with
    /// crops, sources, modifiers, etc.
    /// </summary>
    /// <param name="sender">The shopping cart.</param>
    /// <param name="args">The event arguements.</param>
    private void ShoppingCartHelper_OnLoadFromOrderEvent(object sender, LoadFromOrderEventArgs args) {
      _log.LogDebug("ShoppingCartHelper.ShoppingCartHelper_OnLoadFromOrderEvent --> Load from order event.\nEvent type: {0}", args.EventType.ToString());

      if (LoadFromOrderEventArgs.LoadFromOrderEventType.Error == args.EventType) {
        _log.LogErr("ShoppingCartHelper.ShoppingCartHelper_OnLoadFromOrderEvent --> There was an error while loading the cart from the database.\nStatus: {0}", args.Status.ToString());

        _cartLoadedFromBO = null;

        System.Threading.Monitor.Enter(_loadFromOrderLock);
        _loadFromOrderDone = true;
        System.Threading.Monitor.Pulse(_loadFromOrderLock);
        System.Threading.Monitor.Exit(_loadFromOrderLock);
      }
      else if (LoadFromOrderEventArgs.LoadFromOrderEventType.LoadCompleted == args.EventType) {
        if (LoadFromOrderEventArgs.LoadFromOrderCompletionStatus.Partial == args.Status) {
          _log.LogErr("ShoppingCartHelper.ShoppingCartHelper_OnLoadFromOrderEvent --> Shopping cart failed to load completely.\nStatus: {0}", args.Status.ToString());
          _cartLoadedFromBO = null;
        }
        else {
          _log.LogInfo("ShoppingCartHelper.ShoppingCartHelper_OnLoadFromOrderEvent --> Shopping cart loading complete.");

          this.RemoveUnwantedProducts((IShoppingCart)sender);

          _cartLoadedFromBO = (ShoppingCart)sender;
        }

        ArrayList a = new ArrayList();
        foreach (DictionaryEntry entry in args.ImageEditsObjs) {
          a.Add((ImageEdits)entry.Value);
        }

        a.Sort(new ImageEditIdComparer());
        _retrievedImageEdits = (ImageEdits[])a.ToArray(typeof(ImageEdits));

        try {
          ArrayList src = new ArrayList();
          foreach (DictionaryEntry entry in args.SourceObjs) {
            if (entry.Value is ISource) {
              src.Add(entry.Value as ISource);
            }
          }

          src.Sort(new InputSourceIdComparer());
          _retrievedInputSources = (ISource[])src.ToArray(typeof(ISource));
        }
        catch(Exception ex) {
          _log.LogErr("Exception caught getting ISources. " + ex.Message + ex.StackTrace);
        }

        System.Threading.Monitor.Enter(_loadFromOrderLock);
        _loadFromOrderDone = true;
        System.Threading.Monitor.Pulse(_loadFromOrderLock);
        System.Threading.Monitor.Exit(_loadFromOrderLock);
      }
    }
    #region Properties
    /// <summary>
    /// Property used for retrieving list of sources added to the shopping cart helper.
    /// </summary>
    private ArrayList Sources {
      get {
        if (_sourceInfos == null) {
          _sourceInfos = new ArrayList();
        }

        return _sourceInfos;
      }
    }

    #endregion
    #region Image Source Helper Class

    /// <summary>
    /// An inner class that keeps image source and image edit objects together with their copied file names.
    /// </summary>
    private class ImageSourceInfo {
      private const string _LOGGING_SOURCE = "DPSShoppingCartHelper";

      private ImageEdits _imgEdit;
      private ImageSource _imgSource;

      /// <summary>
      /// Constructs the object.
      /// </summary>
      /// <param name="source">An ImageSource object or an ImageEdits object.  If an ImageEdits, then the source is taken out of it.</param>
      public ImageSourceInfo(Object source) {
        bool found = false;

        try {
          if (source is ImageEdits) {
            _imgEdit = (ImageEdits)source;
            _imgSource = (ImageSource)_imgEdit.Source;
            found = true;
          }

          if (source is ImageSource) {
            _imgEdit = new ImageEdits((ImageSource)source);
            _imgSource = (ImageSource)source;
            found = true;
          }
        }
        catch (Exception ex) {

          GlobalEventLogger.GlobalLogger.LogEvent(
            _LOGGING_SOURCE,
            Velneto.RetailPlatform.Logging.EventSeverity.Error,
            Velneto.RetailPlatform.Logging.EventCategory.Undefined,
            @"ImageSourceInfo . ImageSourceInfo --> " + String.Format("Caught an exception creating image source and image edit.\nMessage: {0}", ex.Message)
            );
        }

        if (!found) {
          throw new Exception("The source parameter is not an ImageEdits or ImageSource.");
        }
      }

      public ImageEdits Edits {
        get {
          return _imgEdit;
        }
      }

      public ImageSource Source {
        get {
          return _imgSource;
        }
      }

      public string CopiedFileName {
        get {
          return _imgSource.CopiedFileName;
        }
      }

      public string OriginalFileName {
        get {
          return _imgSource.OriginalFileName;
        }
      }
    }
    #endregion

    #region CD Spec Products Helper Class
    /// <summary>
    /// Represents a collection of CD Spec product infos and provides some methods.
    /// </summary>
    private class CDSpecProducts {
      private ArrayList _products = new ArrayList();
      private object _syncroot = new object();
      private Hashtable _duplicates = new Hashtable();

      #region Constructors
      /// <summary>
      /// Default Constructor.
      /// </summary>
      public CDSpecProducts() {

      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Adds a product to the collection.
      /// </summary>
      /// <param name="product">Product to add.</param>
      public void Add(IProductInfo product) {
        _products.Add(product);
      }

      /// <summary>
      /// Gets an array of all the products in the collection that have the given product ID.
      /// </summary>
      /// <param name="productId">Product ID.</param>
      /// <returns>An array of product infos.</returns>
      public IProductInfo[] AllProductsWithId(string productId) {
        ArrayList found = new ArrayList();

        for (int i = 0; i < _products.Count; i++) {
          IProductInfo product = (IProductInfo)_products[i];

          if (string.Compare(product.ProductTag, productId) == 0) {
            found.Add(product);
          }
        }

        IProductInfo[] products = (IProductInfo[])found.ToArray(typeof(IProductInfo));
        return products;
      }

      /// <summary>
      /// Gets an array of all the duplicate product IDs in the collection.  Note: The array could
      /// contain product IDs that are not duplicated.
      /// </summary>
      /// <returns>An array of product ID strings.</returns>
      public string[] DuplicateProductIds() {
        ArrayList duplicates = new ArrayList();

        for (int i = 0; i < _products.Count; i++) {
          IProductInfo product = (IProductInfo)_products[i];

          if (0 < this.ProductIdCount(product.ProductTag)) {
            if (!duplicates.Contains(product.ProductTag)) {
              duplicates.Add(product.ProductTag);
            }
          }
        }

        string[] strings = (string[])duplicates.ToArray(typeof(string));
        return strings;
      }
      #endregion
      #region Properties
      /// <summary>
      /// Indexer that allows the client to access specific products.
      /// </summary>
      public IProductInfo this[int index] {
        get {
          IProductInfo info = null;

          try {
            info = (IProductInfo)_products[index];
          }
          catch {
          }

          return info;
        }
      }
      #endregion
      #region Private Methods
      private int ProductIdCount(string productId) {
        int count = 0;

        for (int i = 0; i < _products.Count; i++) {
          IProductInfo product = (IProductInfo)_products[i];

          if (String.Compare(product.ProductTag, productId) == 0) {
            count++;
          }
        }

        return count;
      }
      #endregion
    }
    #endregion
    /// <summary>
    /// Adds the given image source(s) to the given cart.
    /// </summary>
    /// <param name="cart">Shopping cart to receive the image source(s).</param>
    /// <returns>Cart with entered image data added to the output products.</returns>
    public bool FillCartWithProducts(ref IShoppingCart cart) {
      _log.LogDebug("ShoppingCartHelper.FillCartWithProducts --> Enter.\nSources count: {0}.", this.Sources.Count); 

      if (this.Sources.Count < 1) {
        return false;
      }

      if (cart == null) {
        return false;
      }

      bool redeyerequested = false;

      try {
        // I wrapped this in a try/catch so that in the case that the _ORDER_ATTR_REDEYE doesn't exist,
        // we don't blow up.
        foreach (string attrib in cart.GetAttributeNames()) {
          if (attrib == _ORDER_ATTR_REDEYE) {
            redeyerequested = (bool)cart.GetAttribute(attrib);
          }
        }
      }
      catch (Exception ex) {
        _log.LogErr("Exception caught getting red eye value. " + ex.Message + ex.StackTrace);
      }

      bool printFullImageRequested = false;
      try
      {
        if (null != this._state && this._state.Contains("PrintFullImageRequested"))
        {
          printFullImageRequested = (bool)this._state["PrintFullImageRequested"];
        }
      }
      catch (Exception ex) {
        _log.LogErr("Exception caught getting print full image value. " + ex.Message + ex.StackTrace);
      }

      ArrayList srcs = new ArrayList(Sources.Count);
      for (int i = 0; i < Sources.Count; i++) {
        ImageSourceInfo info = (ImageSourceInfo)Sources[i];

        _log.LogDebug("ShoppingCartHelper.FillCartWithProducts --> Checking for copied file name.\nCopied file: {0}\nOriginal file: {1}", info.CopiedFileName, info.OriginalFileName);

        srcs.Add(info.Source);
      }

      ArrayList outputProducts = new ArrayList(cart.NumberOfProducts);
      for (int i = 0; i < cart.NumberOfProducts; i++) {
        outputProducts.Add(cart[i]);
      }

      Hashtable factoryIds;
      int totalProducts = this.CalculateTotalProducts(cart, out factoryIds);

      int completed = 0;

      EnterOrderConfigHelper cfg = new EnterOrderConfigHelper();

      bool isArchiveCD = false;
      int numberOfCDs = 0;
      long spaceAvailableCD = this.ArchiveCDSpaceAvailable(outputProducts);

      ArrayList sourcesForArchive = null;
      int numOfPicsPerCD = cfg.MaxPixToCD;
      if (this._state != null)
      {
        if (this._state.Contains("ThisOrderHasAnArchiveCDInIt"))
        {
          if (bool.TrueString == (string)this._state["ThisOrderHasAnArchiveCDInIt"])
          {
            isArchiveCD = true;
          }
        }
      }

      
      if (isArchiveCD)  // Archive CD
      {
        try
        {
          #region Calculate number of CDs for archive cd
          object objSources = this._state["ArrayListOfAllSourcesForArchiveCD"];
          sourcesForArchive = (ArrayList)objSources;
          numberOfCDs++;
          long totalBytes = 0;
          for (int i = 0; i < sourcesForArchive.Count; i++)
          {
            long totalBytesForFileOnCD = TotalBytesForFileOnCD((ISource)sourcesForArchive[i]);
            if (totalBytes + totalBytesForFileOnCD >= spaceAvailableCD)
            {
              numberOfCDs++; // Need Another CD
              totalBytes = totalBytesForFileOnCD;
            }
            else
            {
              totalBytes += totalBytesForFileOnCD;
            }
          }
          #endregion
        }
        catch(Exception ex)
        {
          _log.LogErr("Error calculating number of CDs required for Archive CD. "+ex.Message+ex.StackTrace);
        }
      }
      else
      {
        numberOfCDs = (srcs.Count / numOfPicsPerCD);
        if ((srcs.Count%numOfPicsPerCD) > 0)
        {
          numberOfCDs++;
        }
      }
      
      for (int i = 0; i < outputProducts.Count; i++) {
        IProductInfo product = (ProductInfo)outputProducts[i];

        string factoryId = (string)factoryIds[product.ProductTag];
        IProductInfo cartProduct = null;
        IProductInfo[] cdProducts = null;

        if (_SPEC_CD_INDEX_PRINT == factoryId || _SPEC_INDEX_PRINT == factoryId) {
          // Setup product.
          this.CreateMultipleSourceSpecProduct(product, factoryId, out cartProduct);
        }
        else if (_SPEC_CD == factoryId || _SPEC_DVD == factoryId)
        {
          cdProducts = new IProductInfo[numberOfCDs];
          for (int cdIterator = 0; cdIterator < numberOfCDs; cdIterator++)
          {
            this.CreateMultipleSourceSpecProduct(product, factoryId, out cdProducts[cdIterator]);
          }
        }

        if (product.ProductTag == "PictureCDArchive" || product.ProductTag == "RetailerCDArchive" ||
            product.ProductTag == "StoreBrandCDArchive" || product.ProductTag == "PictureDVDArchive2" ||
            (isArchiveCD && (product.ProductTag == "VirtualIndexPrintRetailerCD-layout" ||
                             product.ProductTag == "VirtualIndexPrint-layout" ||
                             product.ProductTag == "VirtualIndexPrintRetailerCD-layout" ||
                             product.ProductTag == "VirtualIndexPrintArchiveDVD-layout")))
        {
          #region CD / DVD Archive

          if (sourcesForArchive == null)
          {
            _log.LogErr("Archive CD missing sources.");
            continue;
          }

          int cartProductsIterator = 0;
          int fileForCDIterator = 0;
          long totalBytesArchive = 0;
          for (int i1 = 0; i1 < sourcesForArchive.Count; i1++)
          {
            ISource sourceCD = (ISource)sourcesForArchive[i1];

            if (factoryId == _SPEC_CD || factoryId == _SPEC_DVD)
            {
              long totalBytesForFileOnCD = TotalBytesForFileOnCD((ISource)sourcesForArchive[i1]);
              if (totalBytesArchive + totalBytesForFileOnCD >= spaceAvailableCD)
              {
                cartProductsIterator++; // Need Another Product
                totalBytesArchive = 0;
                fileForCDIterator = 0; // Reset the file iterator for this CD.  Each product refers to its sources by index number.
              }
              cdProducts[cartProductsIterator].AddInput((IConvertProductInput)sourceCD);
              if (product.ProductTag == "PictureDVDArchive2")
              {
                ((IProductInfo3)cdProducts[cartProductsIterator]).SetProductInputFlags(fileForCDIterator, ProductInputFlags.PerCopy);
              }
              totalBytesArchive += totalBytesForFileOnCD;
              fileForCDIterator++;
            }
            else
            {
              ImageSource sourceImage = sourceCD as ImageSource;
              if (sourceImage != null) {
                ImageEdits imageEdits = new ImageEdits(sourceImage);
                imageEdits.SuppressOnRamp = true;
                ProductEdits prodEdit = new ProductEdits(imageEdits);
                cartProduct.AddInput(prodEdit);
                cartProduct.ApplyDefaultCrop(0);
              }
            }
          }
          #endregion
        }
        else if (product.ProductTag == "DVDCoverSheet")
        {
          // The cover sheet gets no image sources.
        }
        else
        {
          for (int j = 0; j < srcs.Count; j++) {
            _log.LogDebug("ShoppingCartHelper.FillCartWithProducts --> Adding image source {0} of {1} to product {2} of {3}.", j + 1, srcs.Count, i + 1, outputProducts.Count);

            ImageSource imageSource = (ImageSource)srcs[j];

            // At this point, we have all the products we need in the cart, but the sources haven't been added yet.
            // Check the product tag.  If it is a CD_Spec product, create a new CD_Spec product with all the original 
            // product info and add it to the cart.  Create as many new CD_Spec products (along with all the same 
            // info as the original) as you need so that you have one new CD_Spec product for every 10 sources.
            // We add them to the cart and don't alter the original copy product (until the dups list is emtpy) because
            // the original copy product IS the product we need to keep it.

            bool added = false;

            IProductInfo addProduct = null;
            switch (factoryId) {
              case _SPEC_PRINT:
              case "Product":   // the DLX schema here has one product business object, a print's (RPBOSchema.xml)
                added = this.CopyPrintSpecProduct(product, imageSource, out addProduct, redeyerequested, printFullImageRequested);
                break;
              case _SPEC_PARTIAL_PRINT:
                added = this.CopyPrintSpecProduct(product, imageSource, out addProduct, redeyerequested, printFullImageRequested);
                break;
              case _SPEC_EXPORT:
                added = this.CopyExportSpecProduct(product, imageSource, out addProduct, redeyerequested);
                break;
              case _SPEC_TEMPLATE_PRINT:
                added = this.CopyPrintSpecProduct(product, imageSource, out addProduct, redeyerequested, printFullImageRequested);
                break;
              case _SPEC_CD:
                int productIndex = j / numOfPicsPerCD;
                this.AddImageSourceToProduct(cdProducts[productIndex], imageSource, redeyerequested, false);
                added = false;
                break;
              case _SPEC_CD_INDEX_PRINT:
                this.AddImageSourceToProduct(cartProduct, imageSource, redeyerequested, false);
                added = false;
                break;
              case _SPEC_INDEX_PRINT:
                this.AddImageSourceToProduct(cartProduct, imageSource, redeyerequested, false);
                added = false;
                break;
              default:
                _log.LogErr("ShoppingCartHelper.FillCartWithProducts --> Adding product.\nProduct tag: {0}\nUnexpected factory ID: {1}\nThe product was NOT added to order", product.ProductTag, factoryId);
                break;
            }

            if (added && addProduct != null) {
              _log.LogDebug("ShoppingCartHelper.FillCartWithProducts --> Adding product.\nProduct tag: {0}\nCopied file: {1}\nOriginal file: {2}", addProduct.ProductTag, ProductInfoHelper.GetProductInfoISources(addProduct)[0].CopiedFileName, ProductInfoHelper.GetProductInfoISources(addProduct)[0].OriginalFileName);
              // Add product to the cart.
              
              // Another wrap in a try/catch.  For somereason or another, MCC and Kiosk7600 blow up occasionally
              // are here saying that they added something twice.  Risky if it has to be done, but we need to hope
              // that it doesn't have to be done!
              try
              {
                cart.AddProduct(addProduct);
                completed++;
                this.RaiseFillCartUpdate(new FillCartUpdateArgs(totalProducts, completed));
              }
              catch (Exception ex) {
                _log.LogErr("ShoppingCartHelper.FillCartWithProducts --> Caught an exception while adding a product to the cart.\n{0}", ex.ToString()); 
              }
            }
          }
        }
        if (cartProduct != null)
        {
          cart.AddProduct(cartProduct);
          completed++;
          this.RaiseFillCartUpdate(new FillCartUpdateArgs(totalProducts, completed));
        }

        if (_SPEC_CD == factoryId || _SPEC_DVD == factoryId) {
          // Add the new CD products to the cart.
          for (int iterator = 0; iterator < numberOfCDs; iterator++)
          {
            cart.AddProduct(cdProducts[iterator]);
            completed++;
            this.RaiseFillCartUpdate(new FillCartUpdateArgs(totalProducts, completed));
          }
        }
      }
      // Remove the products the customer didn't order.
      foreach (IProductInfo product in outputProducts) {
        // The DVD cover sheet must not be removed.
        if(product.ProductTag != "DVDCoverSheet")
        {
          cart.RemoveProduct(product);
        }
      }

      return true;
    }

    /// <summary>
    /// Adds the given image source(s) to the given (biometric) cart which contains biometric ID image object.
    /// </summary>
    /// <param name="shoppingCart">Shopping cart to receive the image source(s).</param>
    /// <returns>Cart with entered image data added to the output products.</returns>
    public bool FillCartWithBiometricIDProducts(ref IShoppingCart shoppingCart) 
    {
      try
      {
      _log.LogDebug("ShoppingCartHelper.FillCartWithBiometricIDProducts --> Enter.\nSources count: {0}.", this.Sources.Count); 

        if (this.Sources.Count < 1) 
        {
          return false;
        }

        IShoppingCart3 cart = (IShoppingCart3)shoppingCart;

        if (cart == null) 
        {
          return false;
        }

        IBiometricIDImage biometricIDImage1 = (IBiometricIDImage)cart.GetItemAt(0);
        IShoppingCartItem biometricIDItem1 = (IShoppingCartItem)biometricIDImage1; // the biometric ID image in the cart is its product

        ArrayList srcs = new ArrayList(Sources.Count);
        for (int i = 0; i < Sources.Count; i++)
        {
          ImageSourceInfo info = (ImageSourceInfo)Sources[i];

          srcs.Add(info.Source);

          _log.LogDebug("ShoppingCartHelper.FillCartWithBiometricIDProducts --> getting image source {0} of {1} to biometric ID product.", i + 1, srcs.Count);

          IBiometricIDImage biometricidimageinput = BiometricIDImageConfigHelper.CreateBiometricIDImage();
          IShoppingCartItem biometricidimageitem = (IShoppingCartItem)biometricidimageinput;
          biometricidimageitem.ProductDestinationTag = biometricIDItem1.ProductDestinationTag;
          biometricidimageitem.NumberOfCopies = biometricIDItem1.NumberOfCopies;

          biometricidimageinput.CountryCode = biometricIDImage1.CountryCode;
          biometricidimageinput.DocumentType = biometricIDImage1.DocumentType;
          biometricidimageinput.AgeBracketIndex = biometricIDImage1.AgeBracketIndex;

          foreach (string attrib in biometricIDItem1.GetAttributeNames()) {
            biometricidimageitem.SetAttribute(attrib, biometricIDItem1.GetAttribute(attrib));
          }

          foreach(string modifier in biometricIDItem1.Modifiers) {
            biometricidimageitem.Modifiers.AddModifier(modifier);
          }

          biometricidimageitem.MultiPageGroupNumber = biometricIDItem1.MultiPageGroupNumber + i;

          // Add the source to the new cart (the image makes its FileImageSource from the file name).
          biometricidimageinput.ImageFilename = info.CopiedFileName;

          try
          {
            cart.AddItem(biometricidimageitem);
            this.RaiseFillCartUpdate(new FillCartUpdateArgs(1, 1));
          }
          catch (Exception ex) {
            _log.LogErr("ShoppingCartHelper.FillCartWithProducts --> Caught an exception while adding a product to the cart.\n{0}", ex.ToString()); 
          }
        }

        cart.RemoveItem(biometricIDItem1);
      }
      catch (Exception ex)
      {
        _log.LogErr("Exception occurred while adding biometric products to the shopping cart. {0}", ex.ToString());
        return false;
      }

      return true;
    }

    /// <summary>
    /// Cancels the load from business objects.  This must be called from a different thread than the one that initiated
    /// the load from the busines objects.
    /// </summary>
    public void CancelCartLoadFromBusinessObjects() {
      if (_cancelableShoppingCart != null) {
        ILoadFromOrder2 cancelable = (ILoadFromOrder2)_cancelableShoppingCart;

        cancelable.CancelLoadFromOrder();
      }
    }


    /// <summary>
    /// Gets a shopping cart loaded from the business objects.
    /// </summary>
    /// <param name="orderId">Order ID to load.</param>
    /// <param name="cart">Output parameter of the cart loaded from the business objects.</param>
    /// <returns>True if the entire cart loaded from the business objects, false otherwise.</returns>
    public bool GetCartFromBusinessObjects(int orderId, out ShoppingCart cart) {
      return this.GetCartFromBusinessObjects(orderId, out cart, null);
    }

    /// <summary>
    /// Gets a shopping cart loaded from the business objects.
    /// </summary>
    /// <param name="orderId">Order ID to load.</param>
    /// <param name="cart">Output parameter of the cart loaded from the business objects.</param>
    /// <param name="order">Order BO that has already been loaded.</param>
    /// <returns>True if the entire cart loaded from the business objects, false otherwise.</returns>
    public bool GetCartFromBusinessObjects(int orderId, out ShoppingCart cart, IBusinessObj order) {
      _cancelableShoppingCart = new ShoppingCart();
      bool success = true;
      bool lockTaken = false;
     
      try {
        if (order == null) {
          order = (IBusinessObj)_boFactory.GetBO("order", orderId);
        }

        ((ILoadFromOrder)_cancelableShoppingCart).OnLoadFromOrderEvent += new LoadFromOrderEventHandler(this.ShoppingCartHelper_OnLoadFromOrderEvent);

        Monitor.Enter(_loadFromOrderLock);
        lockTaken = true;
        _loadFromOrderDone = false;

          // Load a product confirmation for Summary prints, as they should not be loaded
          // for makeover. This one property on the callback covers it.
          if (Cfg.ValueExists(_CFG_CONFIGSET, _CFG_VALUE_SUMMPRINTSTOIGNORE)
              && Cfg.ValueExists(_CFG_CONFIGSET, _CFG_VALUE_PROMOPRINTSTOIGNORE)) {
            
            string cfgVal = Cfg.GetString(_CFG_CONFIGSET, _CFG_VALUE_SUMMPRINTSTOIGNORE, "OrderSummaryPortrait");
            string cfgVal2 = Cfg.GetString(_CFG_CONFIGSET, _CFG_VALUE_PROMOPRINTSTOIGNORE, "4x6_Promotional");
            _cancelableShoppingCart.DoLoadProductConfirmation =
              delegate(IRow productRow) {
                return
                  !(((String)productRow["fulfilledproductidentifier"] ?? "").Contains(cfgVal)
                  || ((String)productRow["fulfilledproductidentifier"] ?? "").Contains(cfgVal2));
              };
          }

          _cancelableShoppingCart.LoadFromOrder(order);

          while (!_loadFromOrderDone) {
            Monitor.Wait(_loadFromOrderLock);
          }

          ((ILoadFromOrder)_cancelableShoppingCart).OnLoadFromOrderEvent -= new LoadFromOrderEventHandler(this.ShoppingCartHelper_OnLoadFromOrderEvent);

          if (_cancelableShoppingCart.DoLoadProductConfirmation != null) {
            _cancelableShoppingCart.DoLoadProductConfirmation = null;
          }
        _cancelableShoppingCart = null;

        // Probably don't need to lock on _loadFromOrderLock since the above Wait() will
        // make sure that the event has fired.
        if (_cartLoadedFromBO == null) {
          cart = null;
          success = false;
        }

        cart = _cartLoadedFromBO;
      }
      catch(Exception ex) {
        success = false;
        cart = null;
        _log.LogErr("ShoppingCartHelper.GetCartFromBusinessObjects --> Caught an exception while loading an order into the cart from the BO.\n{0}", ex.ToString()); 
      }
      finally {
        if (lockTaken) {
          Monitor.Exit(_loadFromOrderLock);
        }
      }

      return success;
    }

    /// <summary>
    /// REq 9087 --> Returns the previously retrieved image edits object.
    /// </summary>
    /// <returns></returns>
    public ImageEdits[] GetRetrievedImageEdits() {
      return _retrievedImageEdits;
    }

    /// <summary>
    /// REq 9087 --> Returns the previously retrieved ISource object.
    /// </summary>
    /// <returns></returns>
    public ISource[] GetRetrievedInputSources() {
      return _retrievedInputSources;
    }

    public event EventHandler FillCartUpdate;

    /// <summary>
    /// Allows for the addition of image sources to the helper.  These sources will be added to output products
    /// when FillCartWithProducts is called.
    /// </summary>
    /// <param name="sources"></param>
    public virtual void AddImageSources(Object[] sources) {
      try {
        for (int i = 0; i < sources.Length; i++) {
          ImageSourceInfo info = new ImageSourceInfo(sources[i]);
          Sources.Add(info);

          _log.LogDebug("ShoppingCartHelper.AddImageSources --> Adding image source.\nOriginal file name: {0}\nCopied file name: {1}", info.OriginalFileName,	info.CopiedFileName);
        }
      }
      catch(Exception ex) {
        _log.LogErr("ShoppingCartHelper.AddImageSources --> Caught an exception adding a source.\n{0}", ex.ToString()); 
      }
    }
    private long FileSizeInBytes(ISource item)
    {
      System.IO.FileInfo fileInfo = null;
      if (item.CopiedFileName != null)
      {
        fileInfo = new FileInfo(item.CopiedFileName);
      }
      else
      {
        fileInfo = new FileInfo(item.OriginalFileName);
      }
      return fileInfo.Length;
    }

    private long TotalBytesForFileOnCD(ISource item)
    {
      long produceSizeOnDisk = 0;

      try
      {
        long fileSize = FileSizeInBytes(item);
        long numSectors = (fileSize / this._archivecdsectorsize) + 1;
        produceSizeOnDisk = numSectors * this._archivecdsectorsize;
      }
      catch (Exception ex)
      {
        throw new Exception("ProductInstance:TotalBytesForFileOnCD - Exception getting file size on CD in bytes", ex);
      }

      return produceSizeOnDisk;
    }

    private long ArchiveCDSpaceAvailable(ArrayList products)
    {
      long megabyte = 1000000;
      long spaceAvailableCD = 400 * megabyte;  // Default to 400MB 

      bool isCD = false;
      string destinationCD = _DESTINATION_CD_SPEC;
      for (int i = 0; i < products.Count; i++)
      {
        IProductInfo info = (ProductInfo)products[i];

        if (info.ProductTag == "PictureCDArchive" || info.ProductTag == "RetailerCDArchive")
        {
          isCD = true;
          destinationCD = _DESTINATION_CD_SPEC;
          break;
        }

        if (info.ProductTag == "PictureDVDArchive2")
        {
          isCD = true;
          destinationCD = _DESTINATION_DVD_SPEC;
          break;
        }
      }

      if (isCD) 
      {
        try 
        {
          IBOFactory boFactory = new BOFactory();
          IRowCollectionBase pDPropertyColl = (IRowCollectionBase)boFactory.GetBO("ProductDestinationPropertyCollection", true);

          string filter = "(destination = '" + destinationCD + "' AND propertyname = 'AvailableMBytes')";

          IRow[] rows = pDPropertyColl.GetRows(true, filter.ToString());
          _log.LogInfo("IsRetailerCDEnabled --> Found '{0}' rows with filter '{1}'.", rows.Length.ToString(), filter.ToString());

          if (rows != null) 
          {
            object val = rows[0]["PropertyValue"];
            spaceAvailableCD = (long.Parse(val.ToString()) * megabyte);
          }
          ((IBusinessObj)pDPropertyColl).Dispose();
          pDPropertyColl = null;
        }
        catch (Exception ex)
        {
          _log.LogErr("Exception caught trying to get KPCDA size available. " + ex.Message + ex.StackTrace);
        }

      }
      else 
      {
        try 
        {
          long configuredMBytes;
          if (long.TryParse(RetailerCDHelper.AvailableMBytes, out configuredMBytes))
          {
            spaceAvailableCD = configuredMBytes * megabyte;
          }
        }
        catch (Exception ex)
        {
          _log.LogErr("Exception trying to get retailer cd archive space available. " + ex.Message + ex.StackTrace);
        }
      }
      return spaceAvailableCD;
    }

  }
}
