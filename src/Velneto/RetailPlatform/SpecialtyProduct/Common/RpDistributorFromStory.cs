using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using Velneto.RetailPlatform.Story.Pagination;
using Velneto.RetailPlatform.Story.StoryParse;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using RpLinq2SqlDLX;


namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public class RpDistributorFromStory : IRpDistributorFromStory
  {
    #region Helper Classes

    public class PageAssetInfo
    {
      public AssetInfo bkgdAssetInfo;
      public List<AssetInfo> inputImageAssetInfos = new List<AssetInfo>();
    };

    public class AssetInfo
    {
      public string uri;
      public int? width;
      public int? height;

      public string aggregateAssetRefId;
      public string aggregateId;

      public string ClientPath { get; private set; }

      public int? ExifOrientation { get; private set; }

      /// <summary>
      /// Sometimes, image analysis could be optional and added later by client.
      /// We could support that, maybe though an IAddedImageAnalysis interface that doesn't come with a NewProductEdits.
      /// </summary>
      private IImageAnalysis ImageAnalysis { get; set; }

      private IProductCompoundInput productEdits = null;

      public AssetInfo(string assetUri, int? assetWidth, int? assetHeight, int? exifOrientation, string assetClientPath, string assetRefId, string storyId, IImageAnalysis imageAnalysis=null)
      {
        uri = assetUri;
        width = assetWidth;
        height = assetHeight;
        ClientPath = assetClientPath;
        ExifOrientation = exifOrientation;
        aggregateAssetRefId = assetRefId;
        aggregateId = storyId;
        ImageAnalysis = imageAnalysis;
      }

      /// <summary>
      /// Returns null if the NewProductEdits method hasn't been called yet.
      /// Or if NewProductEdits failed on the first call.
      /// </summary>
      public IProductCompoundInput NewProductEdits(IProductEditsFactory factory, LoggingHelper log)
      {
        if (productEdits == null)
        {
          try
          {
            productEdits = factory.CreateProductEdits(uri, width, height, this.ExifOrientation);
            if (productEdits == null)
            {
              log.LogWarn("CreateProductEdits against ProductEditsFactory of type {0} returned null for URI \"{1}\"", factory.GetType().Name, uri);
            }
            else
            {
              var pe = productEdits as ProductEdits;
              if (pe == null)
              {        
                log.LogErr("object returned from CreateProductEdits was not a ProductEdits");
                throw new Exception("ProductEdits had a null Source property");
              }

              pe.AggregateAssetRefId = aggregateAssetRefId;
              pe.AggregateId = aggregateId;

              if(this.ImageAnalysis != null)
              {
                pe.ImageAnalysis = ImageAnalysis;
              }

              if (!String.IsNullOrEmpty(this.ClientPath) && !String.IsNullOrWhiteSpace(this.ClientPath))
              {
                var src = pe.Source;
                if (src == null)
                {
                  log.LogErr("ProductEdits had a null Source property");
                  throw new Exception("ProductEdits had a null Source property");
                }

                var path = src.Source as ISource6;
                if (path == null)
                {
                  log.LogErr("ImageEdits had a null Source property or one that did not implement ISource6");
                  throw new Exception("ImageEdits had a null Source property or one that did not implement ISource6");
                }

                if (String.IsNullOrEmpty(path.ClientPath)) // client path may be already set by the factory from a set if URI to client paths API map...or a preset path from story.zip 
                {
                  path.ClientPath = this.ClientPath;
                }
                else if (String.Compare(path.ClientPath, this.ClientPath, true) != 0)
                {
                  string message = String.Format("Something strange..source in the chain created from the story had a ClientPath value of \"{0}\" which did NOT match the asset's ClientPath \"{1}\" that the source was ultimately made from!", path.ClientPath, this.ClientPath);
                  log.LogErr(message);
                  throw new Exception(message);
                }
              }
            }
          }
          catch (Exception e)
          {
            log.LogWarn("Exception when creating ProductEdits for URI \"{0}\" using ProductEditsFactory of type {1}:\r\n{2}", uri, factory.GetType().Name, e);
            productEdits = null; //  It might be the case that some assets are valid while others are not.
          }
          return productEdits;
        }

        try
        {
          return (IProductCompoundInput)((ProductEdits)productEdits).Clone(true);
        }
        catch (Exception e)
        {
          log.LogWarn("Exception when cloning ProductEdits created for URI \"{0}\":\r\n{1}", uri, e);
          return null;
        }
      }

    };

    #endregion

    #region Member data

    [NonSerialized]
    LoggingHelper mLog = null;

    protected LoggingHelper Log
    {
      get
      {       
        if (mLog == null)
        {
          mLog = new LoggingHelper("RpDistributorFromStory");
        }
        return mLog;
      }
    }

    IPaginator mStoryPaginator = null;
    IPaginatorResult mPaginatorResult;

    IProductEditsFactory mProductEditsFactory;
    IStoryParse mStoryParser = null;

    bool mIsInitialized = false;
    ERROR_CODE mErrorCode = ERROR_CODE.SUCCESS;

    private static string mConnectionString;

    // see old EditCommandsSODistributorApp.DlxDB for detail
    static RpLinq2SqlDLX.DlxDbClassesDataContext DlxDB
    {
      get
      {
        if (!string.IsNullOrEmpty(ConnectionString))
        {
          return new DlxDbClassesDataContext(ConnectionString);
        }
        else
        {
          return new DlxDbClassesDataContext();
        }
      }
    }

    private static string ConnectionString
    {
      get
      {
        return mConnectionString;
      }
    }
    #endregion

    #region Constructors
    #endregion

    #region Private member functions

    /// <summary>
    /// CheckForPagination is a helper function
    /// It checks the init status; log a warning if not and 
    /// throw exception if it is not initialized at all or no pagination
    /// </summary>
    /// <param name="property"></param>
    private void CheckForPagination(string property)
    {
      if (!mIsInitialized)
      {
        Log.LogErr("CheckForPagination: RpDistributorFromStory object is not yet initialized.");
        throw new InvalidOperationException(String.Format("Initialize must be called before getting {0}", property));
      }

      if (mStoryPaginator == null)
      {
        Log.LogErr("CheckForPagination: null StoryPaginator object.");
        throw new Exception("mStoryPaginator is null");
      }

      if ((mStoryPaginator != null) && (mPaginatorResult == null))
      {
        // if the root story was not selected for a particular output order we'll throw.
        // Otherwise, a component story can be initailized without a pagination being done.
        Log.LogErr("CheckForPagination: RpDistributorFromStory pagination has not yet been performed or returned null.");
        throw new InvalidOperationException(String.Format("Paginate must be called before getting {0}", property));
      }

    }
    #endregion

    #region Public API
    public bool Initialize(
  string storyDocFile,              // xml filename with assets 
  string storyPaginationIdentifier, // paginataion identifier
  int minNumPgs,                    // min allowed number of pages
  int maxNumPgs,                    // max allowed number of pages
  int desiredNumPgs,                // desired number of pages
  int desiredNumInputsPerPage,      // desired number of image(input) per page
  int maxNumInputsPerPage,           // max number of image(input) per page
  bool isDuplex,                     // true if duplex
  bool hasTitle,                    // true if there is a title on the first page
  out ERROR_CODE errorCode   )       // error code        
    {
      return Initialize(storyDocFile, storyPaginationIdentifier, minNumPgs, maxNumPgs, desiredNumPgs, 1, maxNumInputsPerPage, desiredNumInputsPerPage, isDuplex, hasTitle, out errorCode);
    }


    public bool Initialize(
      string storyDocFile,              // xml filename with assets 
      string storyPaginationIdentifier, // paginataion identifier
      int minNumPgs,                    // min allowed number of pages
      int maxNumPgs,                    // max allowed number of pages
      int desiredNumPgs,                // desired number of pages
      int minNumInputsPerPage,          // min number of image(input) per page    
      int maxNumInputsPerPage,          // max number of image(input) per page
      int desiredNumInputsPerPage,      // desired number of image(input) per page
      bool isDuplex,                     // true if duplex
      bool hasTitle,                    // true if there is a title on the first page
      out ERROR_CODE errorCode   )       // error code        
    {
      mIsInitialized = false;
      errorCode = mErrorCode = ERROR_CODE.SUCCESS;

      if (String.IsNullOrEmpty(storyDocFile))
      {
        errorCode = mErrorCode = ERROR_CODE.NULL_STORYDOCFILEPATH_PASSED_TO_INITIALIZE;
        Log.LogErr("RpDistributorFromStory:Initialize - Null StoryDocFile passed in.");
        return mIsInitialized;
      }

      bool IsXmlString = false;
      XDocument xdoc = null;

      try { // load the xml in string
        xdoc = XDocument.Parse(storyDocFile);
        IsXmlString = true;
      }
      catch (Exception )
      {
        // Do nothing
      }

      Log.LogInfo("RpDistributorFromStory:Initialize - storyDocFile:{0} storyPaginationIdentifier:{1} minNumPgs:{2} maxNumPgs:{3} desiredNumPgs:{4} desiredNumInputsPerPage:{5} maxNumInputsPerPage:{6} isDuplex:{7}, hasTitle:{8}",
        IsXmlString ? storyDocFile.Substring(0, Math.Min(20, storyDocFile.Length)) + "... " : storyDocFile, 
        storyPaginationIdentifier, minNumPgs, maxNumPgs, desiredNumPgs, desiredNumInputsPerPage, maxNumInputsPerPage, isDuplex, hasTitle);

      if (!IsXmlString && !File.Exists(storyDocFile))
      {
        errorCode = mErrorCode = ERROR_CODE.STORYDOCFILEPATH_DOESNOT_EXIST;
        Log.LogErr("RpDistributorFromStory:Initialize - StoryDocFilePath file \"{0}\" does not exist.", storyDocFile);
        return mIsInitialized;
      }
      
      if (String.IsNullOrEmpty(storyPaginationIdentifier) )
      {
        errorCode = mErrorCode = ERROR_CODE.NULL_STORYPAGINATIONIDENTIFIER_PASSED_TO_INITIALIZE;
        Log.LogErr("RpDistributorFromStory:Initialize - Null storyPaginationIdentifier passed in.");
        return mIsInitialized;
      }

      //create paginator
      //get pagination parameters...
      StoryPagination.StoryPaginationInfo rpPaginator = null;
      try
      {
        //get pagination obj, throws not found exception with invalid id
        rpPaginator = StoryPagination.GetStoryPagination(storyPaginationIdentifier);

        // Validate that a story paginator was given; if even the name is bad we will report a different error.
        if (rpPaginator == null)
          throw new Exception("StoryPaginationIdentifier not found");

        if (String.IsNullOrEmpty(rpPaginator.StoryPaginator))
          throw new Exception("Story Paginator is defined as null or empty");
      }
      catch (Exception exc)
      {
        Log.LogErr("Unexpected error getting StoryPagination data for storyPaginationIdentifier = {0}, Exception:{1}", storyPaginationIdentifier, exc.ToString());
        errorCode = mErrorCode = ERROR_CODE.COULD_NOT_GET_PAGINATOR_FROM_STOREDPROC;
        return mIsInitialized;
      }

      //parse story
      try
      {
        XElement xStory = null;
        if (IsXmlString)
        {
          if (xdoc != null)
          {
            xStory = xdoc.Root;
          }
        }
        else // full file path passed in. load the file first
        {          
          xStory = XElement.Load(storyDocFile);
        }
        mStoryParser = new StoryParse(xStory);
      }
      catch (Exception exc)
      {
        Log.LogErr("RpDistributorFromStory:Initialize - Exception wile loading story doc file and creating StoryParse object.  Exception:{0}", exc.ToString());
        errorCode = mErrorCode = ERROR_CODE.STORYPARSE_CONSTRUCTOR_EXCEPTION;
        return mIsInitialized;
      }

      //init & validate paginator
      mStoryPaginator = null;
      try
      {
        mStoryPaginator = PageUtils.PaginatorFactory(rpPaginator.StoryPaginator, mStoryParser);
        if (mStoryPaginator == null)
        {
          errorCode = mErrorCode = ERROR_CODE.PAGINATORFACTORY_FAILED_TO_CREATE;
          Log.LogErr("RpDistributorFromStory:Initialize - PaginatorFactory failed to create Paginator \"{0}\"",
            rpPaginator.StoryPaginator);
          return mIsInitialized;
        }
        Log.LogInfo("using paginator:" + rpPaginator.StoryPaginator);
      }
      catch (Exception exc)
      {
        Log.LogErr("RpDistributorFromStory:Initialize - Unexpected error while creating StoryPaginator \"{0}\" from PaginatorFactory.  Exception:{1}", rpPaginator.StoryPaginator, exc.ToString());
        return mIsInitialized;
      }

      try
      {
        mStoryPaginator.SetProperties(rpPaginator.StoryPaginationParameters);
      }
      catch (Exception exc)
      {
        Log.LogErr("RpDistributorFromStory:Initialize - Unexpected error when calling SetProperties on the story paginator.  storyPaginationIdentifier = {0}  Exception:{1}", storyPaginationIdentifier, exc.ToString());
        return mIsInitialized;
      }


      mStoryPaginator.MaximumNumberOfPages = maxNumPgs;
      mStoryPaginator.MinimumNumberOfPages = minNumPgs;

      mStoryPaginator.MinimumNumberAssetsPerPage = minNumInputsPerPage;
      mStoryPaginator.MaximumNumberAssetsPerPage = maxNumInputsPerPage;
      
      mStoryPaginator.TargetNumberOfPages = desiredNumPgs;
      mStoryPaginator.DesiredNumberAssetsPerPage = desiredNumInputsPerPage;

      mStoryPaginator.IsDuplex = isDuplex;
      if (mStoryPaginator.IsDuplex)
      {
        mStoryPaginator.StartSingle = !hasTitle;

        // why Enable SpreadAware for all specialty products?  It affect the spine product - storytiler will produce better 
        // composite images for inside/outside story images if spread-aware paginator event for a spine album
        // it will not affect a spine product because the activity code on the product will extract the correct spread image
        var spaginator = mStoryPaginator as ISpreadAwarePaginator;
        if (spaginator != null)
        {
          spaginator.EnableSpreadGeneration = true;
        }
      }

      //init product edits factory
      try
      {
        // product edits factory - not null if construction and init successful
        string pef = Cfg.GetString(@"ProductEdits\ProductEditsFactorySettings", "PEFactory", "Velneto.RetailPlatform.Imaging.ImageObjects.ProductEditsFactory, Velneto.RetailPlatform.Imaging.ImageObjects, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
        Type pefType = Type.GetType(pef);
        object pefo = Activator.CreateInstance(pefType, true);

        if (pefo == null)
        {
          Log.LogErr("RpDistributorFromStory:Initialize - Failed to create product edits factory \"{0}\"", pef);
          return mIsInitialized;
        }

        mProductEditsFactory = pefo as IProductEditsFactory;
        if (mProductEditsFactory == null)
        {
          Log.LogErr("RpDistributorFromStory:Initialize - product edits factory \"{0}\" does not implement IProductEditsFactory", pef);
          return mIsInitialized;
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("RpDistributorFromStory:Initialize - Failed to create ProductEditFactory object. Exception = {0}", exc.ToString());
        return mIsInitialized;
      }

      Log.LogInfo("RpDistributorFromStory:Initialize - pagination params target={0} max={1} min={2} #/pg={3} max/pg={4} min/pg={5} emp={6} dup={7} ss={8} backgroundMode={9}",
                                                  mStoryPaginator.TargetNumberOfPages,
                                                  mStoryPaginator.MaximumNumberOfPages,
                                                  mStoryPaginator.MinimumNumberOfPages,
                                                  mStoryPaginator.DesiredNumberAssetsPerPage,
                                                  mStoryPaginator.MaximumNumberAssetsPerPage,
                                                  mStoryPaginator.MinimumNumberAssetsPerPage,
                                                  mStoryPaginator.EmphasisWeight,
                                                  mStoryPaginator.IsDuplex,
                                                  mStoryPaginator.StartSingle,
                                                  mStoryPaginator.BackgroundMode);
     



      mIsInitialized = true;
      return mIsInitialized;
    }

    public int DesiredNumInputsPerPage
    {
      set
      {
        if (!mIsInitialized)
        {
          Log.LogErr("DesiredNumInputsPerPage: RpDistributorFromStory object is not yet initialized.");
          throw new InvalidOperationException("Initialize must be called before setting DesiredNumInputsPerPage");
        }

        if (mStoryPaginator == null)
        {
          Log.LogErr("DesiredNumInputsPerPage: null StoryPaginator object.");
          throw new Exception("mStoryPaginator is null");
        }

        mStoryPaginator.DesiredNumberAssetsPerPage = value;
      }
    }

    public int MaxNumInputsPerPage
    {
      set
      {
        if (!mIsInitialized)
        {
          Log.LogErr("MaxNumInputsPerPage: RpDistributorFromStory object is not yet initialized.");
          throw new InvalidOperationException("Initialize must be called before setting MaxNumInputsPerPage");
        }

        if (mStoryPaginator == null)
        {
          Log.LogErr("MaxNumInputsPerPage: null StoryPaginator object.");
          throw new Exception("mStoryPaginator is null");
        }

        mStoryPaginator.MaximumNumberAssetsPerPage = value;
      }
    }

    public int MinNumInputsPerPage
    {
      set
      {
        if (!mIsInitialized)
        {
          Log.LogErr("MinNumInputsPerPage: RpDistributorFromStory object is not yet initialized.");
          throw new InvalidOperationException("Initialize must be called before setting MinNumInputsPerPage");
        }

        if (mStoryPaginator == null)
        {
          Log.LogErr("MinNumInputsPerPage: null StoryPaginator object.");
          throw new Exception("mStoryPaginator is null");
        }

        mStoryPaginator.MinimumNumberAssetsPerPage = value;
      }
    }

    public string StoryAlgorithmName
    {
      get
      {
        if (!mIsInitialized)
        {
          Log.LogErr("StoryAlgorithmName: RpDistributorFromStory object is not yet initialized.");
          throw new InvalidOperationException("Initialize must be called before getting StoryAlgorithmName");
        }

        if (mStoryPaginator == null)
        {
          Log.LogErr("StoryAlgorithmName: null StoryPaginator object.");
          throw new Exception("mStoryPaginator is null");
        }

        if (mStoryPaginator.ParsedStory == null)
          return null;

        return mStoryPaginator.ParsedStory.Creator;
      }
    }

    public string ChosenSegment
    {
      get
      {
        CheckForPagination("ChosenSegment");
        if (mPaginatorResult == null || mPaginatorResult.ChosenSegment == null)
          return null;
        return mPaginatorResult.ChosenSegment.Description;
      }
    }

    public string Title
    {
      get
      {
        CheckForPagination("Title");
        if (!(mPaginatorResult is ITitledStory))
          return null;
        return ((ITitledStory)mPaginatorResult).Title;
      }
    }

    public string Location
    {
      get
      {
        CheckForPagination("Location");
        if (!(mPaginatorResult is ITitledStory))
          return null;
        return ((ITitledStory)mPaginatorResult).PlaceString;
      }
    }

    public string Date
    {
      get
      {
        CheckForPagination("Date");
        if (!(mPaginatorResult is ITitledStory))
          return null;
        return ((ITitledStory)mPaginatorResult).DateString;
      }
    }

    public bool Paginate(
      out List<List<IProductCompoundInput>> inputsByStandardPage,
      out List<IProductCompoundInput> bkgdByPage)
    {
      IProductCompoundInput inputForCoverPage = null;
      return Paginate(out inputsByStandardPage, out bkgdByPage, out inputForCoverPage);
    }

    public bool Paginate(
      out List<List<IProductCompoundInput>> inputsByStandardPage,
      out List<IProductCompoundInput> bkgdByPage,
      out IProductCompoundInput inputForCoverPage)
    {
      inputsByStandardPage = new List<List<IProductCompoundInput>>();
      bkgdByPage = new List<IProductCompoundInput>();
      inputForCoverPage = null;
      bool rc = false;

      if (!mIsInitialized)
      {
        Log.LogErr("Paginate: RpDistributorFromStory object is not yet initialized.");
        return rc;
      }

      //paginate - may throw exception if there are too many inputs to fit picture per page
      if (mStoryPaginator == null)
      {
        Log.LogErr("Paginate: null StoryPaginator object");
        return rc;
      }
      try
      {
        mPaginatorResult = mStoryPaginator.Paginate();
        if (mPaginatorResult == null)
        {
          Log.LogErr("Paginate:  StoryPaginator.Paginate() call returned null");
          return rc;
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("Paginate: Unexpected error calling Paginate to Story paginator.  Exception:{0}", exc.ToString());
        throw; //TooManyInputsForStoryPaginatorException
      }


      // at this point we have a story with pages, page inputs (input = image, in specialtyproduct context)
      // and page background image reference in Story.xml (or Story2render.xml), however, those are all plain references, ie, are 
      // no more than image id (assetUri), etc

      // What we need is IProductCompoundInput, which complies of the following inputs: (See IProductCompoundInput in ProductEdits.cs for details)
      // 1. transformation scale and rotation - from image info context
      // 2. crop information - from image info context
      // 3. border selection and customization - from the Activity context
      // 4. number up - from Activity context (done automatically when we chain in the output)
      // 5. orientation - from Activity Context  (done automatically when we chain in the output)

      // Paginator provides inputsByStandardPage, which are simported enough we can use it to "create" inputs (as plumbing) for
      // the rest of the image process pipeline

      //generate output structure - DP2 content and job
      try
      {
        IList<IPageObject> pobjList = mPaginatorResult.PageObjects; //only sun type is story, others are spreads
        if (pobjList == null || pobjList.Count() == 0)
        {
          Log.LogWarn("Paginate: story paginator did not return any page objects. PaginationStatus(reason it failed): {0}", mPaginatorResult.PaginationStatus);
          throw new TooManyInputsForStoryPaginatorException("RpDistributorFromStory", "Paginate", mPaginatorResult.PaginationStatus);
        }

        List<PageAssetInfo> pageAssetInfos = new List<PageAssetInfo>();
        Dictionary<String, AssetInfo> assets = new Dictionary<string, AssetInfo>();
        
        foreach (IPageObject pgObj in pobjList)
        {
          //handle spread, could be nested spreads - don't use recursion since we only have 2 layers
          var spread = pgObj as ISpread;
          if (spread != null)
          {
            if (spread.Pages != null)
            {
              foreach (IPageObject pg in spread.Pages)
              {
                pageAssetInfos.Add(this.CreateNewPageAssetInfo(pg, assets));
              }
            }
          }
          else
          {
            pageAssetInfos.Add(this.CreateNewPageAssetInfo(pgObj, assets));
          }
        }

        //create input for compound, at this point, we don't know if we can successfully use ProductEditsFactory.CreateProductEdits for every assets, or 
        //even the background image, we need to catch it here

        int inputsCreatedTotalForReader = -1;
        int inputCreatedForCurrentPageForReader = -1;
        foreach (PageAssetInfo pageAssetInfo in pageAssetInfos)
        {
          inputCreatedForCurrentPageForReader++;

          List<IProductCompoundInput> pginputs = new List<IProductCompoundInput>();

          int inputImageCount = pageAssetInfo.inputImageAssetInfos.Count;
          for (int count = 0; count < inputImageCount; count++)
          {
            inputsCreatedTotalForReader++;

            IProductCompoundInput input = pageAssetInfo.inputImageAssetInfos[count].NewProductEdits(mProductEditsFactory, this.Log);
            if (input != null)
            {
              pginputs.Add(input);   // only add input when it is successfully created
            }
          }

          if (inputImageCount > 0 && pginputs.Count == 0)
          {
            Log.LogErr("Paginate: Failed to create any of the inputs for one of the pages in the paginator results.");
            mErrorCode = ERROR_CODE.FailedToAddAnyAssetsToPage;
            return rc;
          }

          inputsByStandardPage.Add(pginputs);

          IProductCompoundInput bkgdInput = null;
          if (pageAssetInfo.bkgdAssetInfo != null)
          {
            inputsCreatedTotalForReader++;

            bkgdInput = pageAssetInfo.bkgdAssetInfo.NewProductEdits(mProductEditsFactory, this.Log);
          }
          if ((inputImageCount == 0) && (pageAssetInfo.bkgdAssetInfo != null) && (bkgdInput == null))
          {
            Log.LogErr("Paginate: Failed to create background image for an otherwise blank page in the paginator results.");
            mErrorCode = ERROR_CODE.FailedToCreatePageBackgroundOnAnOtherwiseBlankPage;
            return rc;
          }

          bkgdByPage.Add(bkgdInput); // only one background per page - could be null
        } // for each pageresults in pageAssetInfos


        // Handle cover asset
        try
        {
          AssetInfo coverAssetInfo = this.CreateAssetInfo(mStoryParser.CoverImage, mStoryParser.StoryId);
          if (coverAssetInfo != null)
          {
            inputForCoverPage = coverAssetInfo.NewProductEdits(mProductEditsFactory, this.Log);
          }
        }
        catch (Exception exc)
        {
          Log.LogErr("Paginate: Unexpected error getting cover/title asset info.  Exception:{0}", exc.ToString());
        }

        
        rc = true;
      }
      catch (TooManyInputsForStoryPaginatorException exc)
      {
        throw exc;
      }
      catch (Exception exc)
      {
        Log.LogErr("Paginate: Unexpected error while generating output.  Exception:{0}", exc.ToString());
      }
      return rc;
    }

    /// <summary>
    /// Do pagination only with the StoryPaginator v2 implementation. Return XML of the result
    /// </summary>
    /// <param name="paginationResultInXML"></param>
    /// <returns></returns>
    public bool Paginate(out string paginationResultInXML)
    {
      paginationResultInXML = null;

      if (!mIsInitialized)
      {
        Log.LogErr("Paginate: RpDistributorFromStory object is not yet initialized.");
        return false;
      }

      //Do pagination - may throw exception if there are too many inputs to fit picture per page
      if (mStoryPaginator == null)
      {
        Log.LogErr("Paginate: null StoryPaginator object");
        return false;
      }
      try
      {
        IPaginatorResult pResult = mStoryPaginator.Paginate();
        if (pResult == null)
        {
          Log.LogErr("Paginate:  StoryPaginator.Paginate() call returned null");
          return false;
        }

        if (pResult.PageObjects == null || !pResult.PageObjects.Any())
        {
          Log.LogErr(String.Format("Paginate: StoryPaginator.Paginate() call returned empty set of pages, {0}", pResult.PaginationStatus));
          return false;
        }

        XElement e = pResult.SerializeAsXML();
        paginationResultInXML = e.ToString();
        Log.LogInfo("Paginate: Succeeded story pagination and got result in XML.");
        return true;
      }
      catch (Exception exc)
      {
        Log.LogErr("Paginate: Unexpected error calling Paginate to Story paginator and getting pagination result as XML.  Exception:{0}", exc.ToString());
        throw;
      }
    }

    public IPaginator StoryPaginator
    {
      get
      {
        return mStoryPaginator;
      }
    }

    #endregion

    #region private helper functions
    /// <summary>
    /// Helper function to create the assetInfo
    /// </summary>
    /// <param name="sar"></param>
    /// <returns></returns>
    private AssetInfo CreateAssetInfo(StoryAssetRef sar, string storyId)
    {
      if (sar == null)
        return null;

      if (String.IsNullOrEmpty(sar.AssetUrl))
        return null;

      IImageAnalysis iia = this.GetImageAnalysis(sar);

      return new AssetInfo(sar.AssetUrl, sar.Width, sar.Height, sar.Orientation, sar.ClientPath, sar.RefId, storyId, iia);
    }

    /// <summary>
    /// Helper function to create new PageAssetInfo
    /// </summary>
    /// <param name="pg"></param>
    /// <param name="assetInfos"></param>
    /// <returns></returns>
    private PageAssetInfo CreateNewPageAssetInfo(IPageObject pg, Dictionary<string, AssetInfo> assetInfos)
    {
      if (pg == null)
      {
        Log.LogErr("RpDistributorFromStory-CreateNewPageAssetInfo passed in null PageObject");
        throw new ArgumentNullException("RpDistributorFromStory-CreateNewPageAssetInfo");
      }

      PageAssetInfo pageAssetInfo = new PageAssetInfo();

      if (pg.Assets != null && (pg.Assets.Count > 0))
      {
        foreach (StoryAssetRef asset in pg.Assets)
        {
          if (asset != null && !String.IsNullOrEmpty(asset.AssetUrl))
          {
            AssetInfo assetInfo;
            if (!assetInfos.TryGetValue(asset.RefId, out assetInfo))
            {
              IImageAnalysis iia = this.GetImageAnalysis(asset);

              assetInfo = new AssetInfo(asset.AssetUrl, asset.Width, asset.Height, asset.Orientation, asset.ClientPath, asset.RefId, mStoryParser.StoryId, iia);
              assetInfos.Add(asset.RefId, assetInfo);
            }
            pageAssetInfo.inputImageAssetInfos.Add(assetInfo);
          }
          else
          {
            Log.LogErr("CreateNewPageAssetInfo - null asset or null assetUrl is found.");
          }
        }
      }
      if (pg.BackgroundImage != null)
      {
        if (!String.IsNullOrEmpty(pg.BackgroundImage.AssetUrl))
        {
          AssetInfo assetInfo;
          if (!assetInfos.TryGetValue(pg.BackgroundImage.RefId, out assetInfo))
          {
            IImageAnalysis iia = this.GetImageAnalysis(pg.BackgroundImage);

            assetInfo = new AssetInfo(pg.BackgroundImage.AssetUrl, pg.BackgroundImage.Width, pg.BackgroundImage.Height, pg.BackgroundImage.Orientation, pg.BackgroundImage.ClientPath, pg.BackgroundImage.RefId, mStoryParser.StoryId, iia);
            assetInfos.Add(pg.BackgroundImage.RefId, assetInfo);
          }
          pageAssetInfo.bkgdAssetInfo = assetInfo;
        }
        else
        {
          Log.LogErr("CreateNewPageAssetInfo - null background assetUrl is found.");
        }
      }

      return pageAssetInfo;
    }

    private ImageAnalysis GetImageAnalysis(StoryAssetRef asset)
    {
      ImageAnalysis imageAnalysis = null;

      //  Get kfc regions
      List<KfcRoi> kfcRegions = GetKfcRois(asset.KfcRoiList);

      if (kfcRegions != null)
      {
        imageAnalysis = new ImageAnalysis(null, null, kfcRegions, null);
      }

      return imageAnalysis;
    }

    private List<KfcRoi> GetKfcRois(List<KfcRegion> kfcRegionList)
    {
      List<KfcRoi> kfcRois = null;

      if (kfcRegionList != null)
      {
        kfcRois = new List<KfcRoi>();
        // convert from KfcRegion
        for (int i = 0; i < kfcRegionList.Count(); i++)
        {
          KfcRoi kfcRoi = new KfcRoi();
          RectangleF bounds = kfcRegionList[i].KfcRio;

          kfcRoi.Height = bounds.Height;
          kfcRoi.Width = bounds.Width;
          kfcRoi.XLoc = bounds.X;
          kfcRoi.YLoc = bounds.Y;
          kfcRoi.WhichKfc = GetKfcType(kfcRegionList[i].KfcType);

          kfcRois.Add(kfcRoi);
        }
      }

      return kfcRois;
    }

    /// <summary>
    /// Maps from KfcRegionType to KfcType
    /// </summary>
    /// <param name="kfcRegionType"></param>
    /// <returns></returns>
    private KfcType GetKfcType(KfcRegionType kfcRegionType)
    {
      KfcType kfcType = KfcType.KFC_TYPE_UNKNOWN;
      switch (kfcRegionType)
      {
        case KfcRegionType.Eyes: kfcType = KfcType.KFC_TYPE_EYE; break;
        case KfcRegionType.Face: kfcType = KfcType.KFC_TYPE_FACE; break;
        case KfcRegionType.Nose: kfcType = KfcType.KFC_TYPE_NOSE; break;
        case KfcRegionType.Smile: kfcType = KfcType.KFC_TYPE_MOUTH; break;
        case KfcRegionType.Text: kfcType = KfcType.KFC_TYPE_PROTECT_ALL; break;
      }
      return kfcType;
    }

    #endregion

  }
}
