/*
 * Implements the biometric ID photo service. Each public operation runs through Do, which opens
 * one object store per call, logs entry and exit, and turns unexpected exceptions into
 * BiometricIDImplFault faults while letting faults already raised pass through unchanged. The
 * operations load IBiometricIDImage records from the store and then do one of four things: run
 * face analysis, set a crop override, render a JPEG preview or place an order. Results are saved
 * back and mapped to BiometricIDImage contract objects by ConvertIBiometricIDImage. Settings come
 * from app.config and are mostly cached in static nullable fields. The static constructor builds
 * an optional render thread pool and starts a one-shot timer that later purges configured SQL
 * tables over a static connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;

using System.Timers;
using Velneto.RetailPlatform.BiometricIDImage;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.SOA.Common;
using BiometricIDServiceSchema;

namespace RpBiometricIDServiceImpl
{
 //BiometricIDServiceImpl
 public class BiometricIDServiceImpl : IBiometricIDServiceImpl
 {
     /// <summary>
     /// Created on first use by the Log property rather than here, so logging works even during
     /// static construction.
     /// </summary>
     private static ITraceLoggingHelper _log = null;
     /// <summary>
     /// Cache for MaxPagePreviewSize; null means the setting has not been read yet.
     /// </summary>
     private static uint? _maxPagePreviewSize = null;
     /// <summary>
     /// Cache for MinPagePreviewSize; null means the setting has not been read yet.
     /// </summary>
     private static uint? _minPagePreviewSize = null;
     /// <summary>
     /// Holds the extra render workers so they stay referenced for the life of the process; stays
     /// null when NumRenderThreads is 1 or less.
     /// </summary>
     private static RenderThread[] mRenderThreads = null;
     /// <summary>
     /// One-shot timer for the delayed object store cleanup; OnTimedEvent disables it on its first
     /// tick.
     /// </summary>
     private static Timer delayTimer = null;
  static BiometricIDServiceImpl()
  {
   // The cleanup is delayed rather than run inline, so the type's first use is not held up by
   // database work.
   delayTimer = new Timer(30000); // 30000 milliseconds = 30 seconds
   delayTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
   delayTimer.Enabled = true;

   int nRenderThreads = NumRenderThreads;
   // A value of 1, 0, a negative number or an unparseable setting leaves the pool unbuilt and
   // relies on RenderThread.Instance alone.
   if (nRenderThreads > 1)
   {
    //as of this writing, only AutoAnalyze has a meaningful number (i.e., not the default value), 
    //but I want it to be easier to change the code for it to be meaningful here (e.g., so we could have two sets of worker threads)
    //if we touch more other code to parameterize the worker thread pool size.
    mRenderThreads = new RenderThread[nRenderThreads];
    // Slot 0 reuses the existing singleton, so a setting of 3 gives the singleton plus two new
    // workers.
    mRenderThreads[0] = RenderThread.Instance;
    for (int inx = 1; inx < nRenderThreads; inx++)
    {
     // Every extra worker is given the same RenderThread.Queue, so all of them pull from one
     // shared queue.
     mRenderThreads[inx] = new RenderThread(RenderThread.Queue);
    }
   }

  }

  private static ITraceLoggingHelper Log
  {
   get
   {
    // Lazy creation with the "BIO" tag; there is no lock, so concurrent first calls may each build
    // a helper.
    if (_log == null)
    {
     _log = new SimpleTraceLoggingHelper("BIO");
    }
    return _log;
   }
  }
  private static string Summarize(string[] array)
  {
   // Produces only a length summary for logging, in the form "int[n]", never the element values.
   return array == null ? "null" : String.Format("int[{0}]", array.Length);
  }
  /// <summary>
  /// Common wrapper for every public operation. Any non-fault exception from the implementation is
  /// logged with callstr and reported as INTERNAL_ERROR, while a BiometricIDImplFault keeps its own
  /// error class.
  /// </summary>
  private T Do<T>(Func<IObjectStore, T> implementation, string callstr)
  {
   Log.LogEntering(callstr);
   IObjectStore store = null;
   try
   {
    // A fresh store is opened per call and closed in the finally block below, so implementations
    // must not keep the store after returning.
    store = new ObjectStore(false);
   }
   catch (Exception e)
   {
    Log.LogException(e, "{0} (Creating ObjectStore)", callstr);
    Log.LogLeaving(null);
    // A failure to open the store is reported before the implementation runs; LogLeaving is called
    // here because the later finally block is never entered on this path.
    BiometricIDImplFault.Throw(BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "Error creating object store");
   }
   try
   {
    return implementation(store);
   }
   catch (FaultException<BiometricIDImplFault>)
   {
    // Rethrown untouched so BAD_INPUT and similar faults from the implementation are not turned
    // into INTERNAL_ERROR.
    throw;
   }
   catch (Exception e)
   {
    Log.LogException(e, "{0}", callstr);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "Unexpected exception");
   }
   finally
   {
    try
    {
     // Exceptions from Close are ignored so they cannot replace the result or the fault already in
     // flight.
     store.Close();
    }
    catch { }
    Log.LogLeaving(null);
   }
   // Reached only if a Throw call above returns instead of throwing.
   return default(T);
  }
  /// <summary>
  /// Forces the store to persist pending writes. Faults pass through; any other exception is logged
  /// and reported as INTERNAL_ERROR tagged with id.
  /// </summary>
  private void Flush(IObjectStore store, string id)
  {
   try
   {
    store.Flush(true);
   }
   catch (FaultException<BiometricIDImplFault>)
   {
    throw;
   }
   catch (Exception e)
   {
    Log.LogException(e, "BiometricIDServiceImpl.Flush({0},{1})", store == null ? "null" : store.GetType().ToString(), id);
    BiometricIDImplFault.Throw(id, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error saving object");
   }
  }

  //	The size limit on the preview thumbnail's longest edge.
  private uint MaxPagePreviewSize
  {
   get
   {
    // Read once and then cached; a missing key makes uint.Parse throw, which lands in the catch
    // and falls back to 800.
    if (!_maxPagePreviewSize.HasValue)
    {
     try { _maxPagePreviewSize = uint.Parse(ConfigurationManager.AppSettings["MaxPagePreviewSize"]); }
     catch (Exception e)
     {
      Log.LogWarn("Failed to get/parse unsigned integer app.config value \"MaxPagePreviewSize\": {0}", e.Message);
      _maxPagePreviewSize = 800;	//	provide a reasonable default
     }
    }
    return _maxPagePreviewSize.Value;
   }
  }
  private uint MinPagePreviewSize
  {
   get
   {
    if (!_minPagePreviewSize.HasValue)
    {
     // Same caching as MaxPagePreviewSize, with a fallback of 100 when the key is missing or not
     // an unsigned integer.
     try { _minPagePreviewSize = uint.Parse(ConfigurationManager.AppSettings["MinPagePreviewSize"]); }
     catch (Exception e)
     {
      Log.LogWarn("Failed to get/parse unsigned integer app.config value \"MinPagePreviewSize\": {0}", e.Message);
      _minPagePreviewSize = 100;	//	provide a reasonable default
     }
    }
    return _minPagePreviewSize.Value;
   }
  }
  private static int NumRenderThreads
  {
   get
   {
    // Not cached; it is read each time, which in practice means once, from the static constructor.
    try { return int.Parse(ConfigurationManager.AppSettings["NumRenderThreads"]); }
    catch (Exception e)
    {
     Log.LogWarn("Failed to get/parse integer app.config value \"NumRenderThreads\": {0}", e.Message);
    }
    return 1;	//	provide a reasonable default
   }
  }

  /// <summary>
  /// Encodes the image as JPEG at quality 90 into a new stream that the caller owns and must
  /// dispose. On failure the stream is disposed before the exception is rethrown.
  /// </summary>
  private MemoryStream Image2Stream(System.Drawing.Image img)
  {
   MemoryStream result = new MemoryStream();
   try
   {
    EncoderParameter param = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
    EncoderParameters eps = new EncoderParameters(1);
    eps.Param[0] = param;
    img.Save(result, GetEncoder(ImageFormat.Jpeg), eps);
   }
   catch (Exception e)
   {
    try { result.Dispose(); }
    catch { }	//	ignore exceptions while disposing
    throw e;
   }
   return result;
  }

       /// <summary>
       /// Picks the codec whose FormatID matches the format's Guid; returns null if none matches.
       /// </summary>
       private ImageCodecInfo GetEncoder(ImageFormat format)
       {
           ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
           foreach (ImageCodecInfo codec in codecs)
           {
               if (codec.FormatID == format.Guid)
               {
                   return codec;
               }
           }
           return null;
       }

  //	Disposes the passed Image and sets it to null; NOP if img is null.
  //	Used by roundtrip in lieu of C# using() so that we can set the reference to null on Dispose (the garbage collector might not do this immediately).
  private void DisposeImage(ref System.Drawing.Image img)
  {
   if (img != null)
   {
    // The caller's reference is cleared before Dispose runs, so it ends up null even if Dispose
    // throws.
    System.Drawing.Image localref = img;
    img = null;
    try { localref.Dispose(); }
    catch { }	//	ignore exceptions while disposing
   }
  }

  
  public BiometricIDImage GetBiometricIDImage(string resourceId)
  {
   // Public entry point; the work is done by GetBiometricIDImage_impl inside Do.
   return Do<BiometricIDImage>((store) => GetBiometricIDImage_impl(resourceId, store), String.Format("GetBiometricIDImage({0})", resourceId));
  }

  private BiometricIDImage GetBiometricIDImage_impl(string biometricIDImageId, IObjectStore store)
  {
   //	Validate the ID
   if (String.IsNullOrEmpty(biometricIDImageId))
   {
    Log.LogConcern("Null or empty pageId");
    BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "null or empty BiometricIDImage id");
   }

   try
   {
    // GetRpBiometricIDImage already faults on an empty id, a missing record or the wrong type, so
    // the null check below only guards a Throw that returns.
    IBiometricIDImage bio = GetRpBiometricIDImage(store, biometricIDImageId);
    if (bio == null) //if we reached this point we know the item found should not be null
    {
     Log.LogConcern("ObJect returned by IObjectStore.Get({0}) does not implement IBiometricIDImage", biometricIDImageId);
     BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "{0} is not the id of a BiometricIDImage", biometricIDImageId);
    }

    // The requested id is used as the contract Id, because the stored object does not carry its
    // own store id here.
    return ConvertIBiometricIDImage(bio, biometricIDImageId);
   }
   catch (FaultException<BiometricIDImplFault>)
   {
    throw;
   }
   catch (Exception e)
   {
    Log.LogException(e, "RpBiometricIDServiceImpl.GetBiometricIDImage({0},{1})", store == null ? "null" : store.GetType().ToString(), biometricIDImageId);
    BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error retrieving BiometricIDImage");
   }
   return null;
  }


  /// <summary>
  /// Maps a stored image to the contract shape. Acceptable is true only for BIO_SUCCESS.
  /// FailedAcceptanceCriteria is null on success, lists grader identifiers on a quality-check
  /// failure, and holds the numeric error code as text when the resolution is too small. Any other
  /// status leaves it unassigned.
  /// </summary>
  private BiometricIDImage ConvertIBiometricIDImage(IBiometricIDImage bio, string bioImageResourceId)
  {
   BiometricIDImage retval = new BiometricIDImage();
   retval.Acceptable = bio.AnalysisStatus == BiometricIDErrorType.BIO_SUCCESS;
   retval.Id = bioImageResourceId;
   retval.SourceImageResourceId = bio.ImageFilenameResourceID;
   if (bio.AnalysisStatus == BiometricIDErrorType.BIO_SUCCESS)
   {
    retval.FailedAcceptanceCriteria = null;
   }
   else if (bio.AnalysisStatus == BiometricIDErrorType.BIO_ERROR_quality_check)
   {
    IFaceQualityGrader[] failedGrades = bio.FailedGraders;
    retval.FailedAcceptanceCriteria = new FailedAcceptanceCriteria();
    foreach (IFaceQualityGrader qualgrader in failedGrades)
    {
     // Each failed grader contributes its Identifier as text; an empty FailedGraders array yields
     // an empty but non-null list.
     retval.FailedAcceptanceCriteria.Add(qualgrader.Identifier.ToString());
    }
   }
   else if (bio.AnalysisStatus == BiometricIDErrorType.BIO_ERROR_image_resolution_too_small)
   {
    retval.FailedAcceptanceCriteria = new FailedAcceptanceCriteria();
    // Stores the enum's integer value as a string rather than the enum name, so clients see a
    // number in this slot.
    retval.FailedAcceptanceCriteria.Add($"{(int)BiometricIDErrorType.BIO_ERROR_image_resolution_too_small}");
   }
   if (bio.AnalysisCropRoi != null)
   {
    // The ROI from analysis and the client's override are copied separately, so a client can see
    // both the detected crop and its own override.
    Roi cropRoi = bio.AnalysisCropRoi;
    retval.CropROI = new CropROI();
    retval.CropROI.X = cropRoi.XLoc;
    retval.CropROI.Y = cropRoi.YLoc;
    retval.CropROI.W = cropRoi.Width;
    retval.CropROI.H = cropRoi.Height;
   }
   if (bio.CropOverrideRoi != null)
   {
    Roi cropRoi = bio.CropOverrideRoi;
    retval.CropOverrideROI = new CropROI();
    retval.CropOverrideROI.X = cropRoi.XLoc;
    retval.CropOverrideROI.Y = cropRoi.YLoc;
    retval.CropOverrideROI.W = cropRoi.Width;
    retval.CropOverrideROI.H = cropRoi.Height;
   }

   // Left unset when analysis produced no angle, so the contract keeps its default.
   if (bio.TiltCorrectionAngle.HasValue)
   {
    retval.TiltCorrectionAngle = bio.TiltCorrectionAngle.Value;
   }

   return retval;
  }

  //	Retrieves the filename for the input ProductEdits. Throws a fault if it could not find the file.
  private string GetImageFileName(IObjectStore store, string imageId)
  {
      //	Validate the pageId
      if (String.IsNullOrEmpty(imageId))
      {
          Log.LogConcern("Null or empty pageId");
          BiometricIDImplFault.Throw(imageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "null or empty image id");
      }

      try
      {
        // Walks ProductEdits, then its Source ImageEdits, then that Source's FileImageSource. A
        // break anywhere in the chain is a BAD_INPUT fault, because the id does not name a
        // file-backed source image.
        object plainChinesebasket = store.Get(imageId);
        if (plainChinesebasket == null)
        {
            Log.LogConcern("IObjectStore.Get({0}) returned null", imageId);
            BiometricIDImplFault.Throw(imageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "image with id {0} not found", imageId);
        }
        ProductEdits pe = plainChinesebasket as ProductEdits;
        if (pe == null)
        {
            Log.LogConcern("Object returned by IObjectStore.Get({0}) is  not a ProductEdits type.", imageId);
            BiometricIDImplFault.Throw(imageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "{0} is not the id of a BiometricIDImage's source image.", imageId);
        }
        ImageEdits ie = pe.Source;
        if (ie == null)
        {
            Log.LogErr("ProductEdits object returned by IObjectStore.Get({0}) does not have an ImageEdits source type.", imageId);
            BiometricIDImplFault.Throw(imageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "{0} is not the id of a BiometricIDImage's source image.", imageId);
        }
        FileImageSource fis = ie.Source as FileImageSource;
        if (fis == null)
        {
            Log.LogErr("ImageEdits object returned by IObjectStore.Get({0}) does not have a FileImageSource source type.", imageId);
            BiometricIDImplFault.Throw(imageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "{0} is not the id of a BiometricIDImage's source image.", imageId);
        }
        // This original file name is the path that DoAnalyzeImage hands to the analyzer.
        return fis.OriginalFileName;
      }
      catch (FaultException<BiometricIDImplFault>)
      {
       throw;
      }
      catch (Exception e)
      {
          Log.LogException(e, "RpBiometricIDServiceImpl.GetBiometricIDImage({0},{1})", store == null ? "null" : store.GetType().ToString(), imageId);
          BiometricIDImplFault.Throw(imageId, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error retrieving image");
      }
      return null;
  }

  /// <summary>
  /// Maps analyzer errors to service error codes; every status not listed, including BIO_SUCCESS
  /// and a too-small resolution, becomes INTERNAL_ERROR.
  /// </summary>
  private BiometricIDImplError ConvertBiometricIDError(BiometricIDErrorType bidErr)
  {
   BiometricIDImplError key = BiometricIDImplError.INTERNAL_ERROR;
   switch(bidErr)
   {
    case BiometricIDErrorType.BIO_ERROR_country_code:
     key = BiometricIDImplError.INVALID_COUNTRY_CODE;
     break;
    case BiometricIDErrorType.BIO_ERROR_invalid_document_type:
     key = BiometricIDImplError.INVALID_DOCUMENT_TYPE;
     break;
    case BiometricIDErrorType.BIO_ERROR_age_bracket_out_of_range:
     key = BiometricIDImplError.INVALID_AGE_BRACKET_INDEX;
     break;
    case BiometricIDErrorType.BIO_ERROR_quality_check:
     key = BiometricIDImplError.UNACCEPTABLE_BIOMETRICIDIMAGE;
     break;
    default:
     key = BiometricIDImplError.INTERNAL_ERROR;
     break;
   }
   return key;
  }

  private static void OnTimedEvent(System.Object source, ElapsedEventArgs e)
  {
      // The timer is disabled first so the cleanup runs only once, even though System.Timers.Timer
      // would otherwise keep firing every 30 seconds.
      delayTimer.Enabled = false;
      // When the startup flag is true, every configured table is truncated; otherwise only rows
      // older than the configured age are deleted.
      CleanUpObjectStore(ObjectStoreCleanupAllItemsAtStartup);
  }

  public Dictionary<string, List<BiometricIDDocumentType>> AvailableDocumentTypes(string countryCode, string language)
  {
   return Do<Dictionary<string, List<BiometricIDDocumentType>>>((store) => AvailableDocumentTypes_impl(countryCode, language, store), String.Format("AvailableDocumentTypes({0},{1})", countryCode, language));
  }

  /// <summary>
  /// Returns the document types grouped by country code. With a country code, the result is
  /// narrowed to that single country; an unknown code is a BAD_INPUT fault.
  /// </summary>
  private Dictionary<string, List<BiometricIDDocumentType>> AvailableDocumentTypes_impl(string countryCode, string language, IObjectStore store)
  {
   Dictionary<string, List<BiometricIDDocumentType>> retval = null;
   try
   {
    string lcn_language = "de_DE";
    // An explicit language is normalized to an LCN code; without one, the DefaultLanguage setting
    // is used, so the "de_DE" initial value is replaced on both branches.
    if (!String.IsNullOrEmpty(language))
    {
     lcn_language = LanguageHelper.ConvertToValidLCN(language, true);
    }
    else
    {
     lcn_language = ConfigurationManager.AppSettings["DefaultLanguage"];
    }

    retval = BiometricIDImageConfigHelper.GetAvailableDocumentTypes(lcn_language);

    if (!String.IsNullOrEmpty(countryCode))
    {
     if (retval.ContainsKey(countryCode))
     {
      // A new one-entry dictionary is built, so the dictionary returned by the config helper is
      // not modified.
      retval = new Dictionary<string, List<BiometricIDDocumentType>>() { { countryCode, retval[countryCode] } };
     }
     else
     {
      BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_COUNTRY_CODE, "invalid country code when accessing available document types.");
     }
    }
   }
   catch (FaultException<BiometricIDImplFault> e)
   {
    throw e;
   }
   catch (Exception e)
   {
    Log.LogException(e);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error accessing available document types.");
   }

   return retval;
  }

  public BiometricIDImage Create(string documentType, string countryCode, int ageBracketIndex, string resourceId)
  {
   return Do<BiometricIDImage>((store) => Create_impl(documentType, countryCode, ageBracketIndex, resourceId, store),
    String.Format("Create({0},{1},{2},{3})", documentType, countryCode, ageBracketIndex, resourceId));
  }
  private BiometricIDImage Create_impl(string documentType, string countryCode, int ageBracketIndex, string resourceId, IObjectStore store)
  {
   IBiometricIDImage bio = null;
   BiometricIDImage retval = null;

   // The resource is resolved before a new image object is created, so a bad resource id faults
   // without anything being analyzed or saved.
   string filePath = GetImageFileName(store, resourceId); // getting the file path first (which will throw exceptions if the resourceId is not valid)
   if (filePath != null)
   {
    try
    {
     // A new image from the config helper means Create always produces a new store record, unlike
     // Update, which reuses an existing one.
     bio = BiometricIDImageConfigHelper.CreateBiometricIDImage();
     retval = DoAnalyzeImage(documentType, countryCode, ageBracketIndex, resourceId, store, bio, retval, filePath);
    }
    catch (FaultException<BiometricIDImplFault> e)
    {
     throw e;
    }
    catch (Exception e)
    {
     Log.LogException(e, "RpBiometricIDServiceImpl.CreateBiometricIDImage({0},{1},{2},{3})", store == null ? "null" : store.GetType().ToString(), ageBracketIndex, resourceId);
     BiometricIDImplFault.Throw(BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error creating biometricimage");
    }
   }
   return retval;
  }

  /// <summary>
  /// Shared by Create and Update. It sets the analysis inputs on bio, analyzes, saves, converts,
  /// logs and then decides whether to fault. The retval parameter is overwritten and its incoming
  /// value is never used.
  /// </summary>
  private BiometricIDImage DoAnalyzeImage(string documentType, string countryCode, int ageBracketIndex, string resourceId, IObjectStore store, IBiometricIDImage bio, BiometricIDImage retval, string filePath)
  {
   bio.AgeBracketIndex = ageBracketIndex;
   bio.CountryCode = countryCode;
   bio.DocumentType = documentType;
   bio.ImageFilename = filePath;
   bio.ImageFilenameResourceID = resourceId;

   // Analysis uses the inputs set just above, so they must all be assigned before this call.
   BiometricIDErrorType err = bio.AnalyzeImage();

   // The image is saved before the status is checked, so even an analysis that ends in a fault
   // below leaves a stored record.
   IObjectRecord saved = store.Save(bio.StorageName, bio, true);

   // The store's returned id becomes the contract Id; for Create, this is how the client learns
   // the new id.
   retval = ConvertIBiometricIDImage(bio, saved.Id);

   LogAnalysisResults(err, bio);

   switch (err)
   {
    case BiometricIDErrorType.BIO_SUCCESS:
    case BiometricIDErrorType.BIO_ERROR_quality_check:
    // These three statuses still return a result, and the client reads the outcome from Acceptable
    // and FailedAcceptanceCriteria instead of from a fault.
    case BiometricIDErrorType.BIO_ERROR_image_resolution_too_small: // accepting the created image for now and can be rejected later
     // not a fatal error => keep fall through to not throw a fault!
     break;
    default:
     Log.LogConcern("BiometricIDImage analysis failed with error = {0}", err.ToString());
     BiometricIDImplError converted = ConvertBiometricIDError(err);
     // Any other status is a BAD_INPUT fault whose code comes from ConvertBiometricIDError, for
     // example BIO_ERROR_country_code becoming INVALID_COUNTRY_CODE.
     BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, converted, "error creating biometricimage");
     break;
   }
   return retval;
  }

  private void LogAnalysisResults(BiometricIDErrorType err, IBiometricIDImage bio)
  {
   StringBuilder log = new StringBuilder();

   log.Append($"BiometricIDImage Analysis results for {bio.ImageFilename} => {err.ToString()}; ");
   // With a too-small resolution, the grader list is skipped and only the file name and status are
   // logged.
   if (err != BiometricIDErrorType.BIO_ERROR_image_resolution_too_small)
   {
    foreach (IFaceQualityGrader grader in bio.Graders)
    {
     // A hard cast: a grader that is not a FaceQualityGrader throws here, and the caller turns
     // that into a fault.
     FaceQualityGrader fqgrader = (FaceQualityGrader)grader;
     // Each grader appends text like "Name(Grade,Value), " to a single info line.
     log.Append($"{fqgrader.Name}({fqgrader.Grade.ToString()},{fqgrader.Value.ToString()}), ");
    }
   }
   Log.LogInfo(log.ToString());
  }

  public BiometricIDImage Update(string id, string documentType, string countryCode, int ageBracketIndex, string resourceId)
  {
   return Do<BiometricIDImage>((store) => Update_impl(id, documentType, countryCode, ageBracketIndex, resourceId, store),
    String.Format("Update({0},{1},{2},{3},{4})", id, documentType, countryCode, ageBracketIndex, resourceId));
  }

  private BiometricIDImage Update_impl(string id, string documentType, string countryCode, int ageBracketIndex, string resourceId, IObjectStore store)
  {

   IBiometricIDImage bio = null;
   BiometricIDImage retval = null;

   // Both ids are checked before the store is touched; a missing resource id is reported as
   // INTERNAL_ERROR rather than as an id error.
   if (String.IsNullOrEmpty(id))
   {
    Log.LogConcern("Update({0}): null or empty BiometricIDImage id.", id);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNRECOGNIZED_BIOMETRICIDIMAGE_ID, "Null or empty BiometricIDImage id.");
   }

   if (String.IsNullOrEmpty(resourceId))
   {
    Log.LogErr("Update({0}): invalid resource id.", id);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INTERNAL_ERROR, "invalid resource id");
   }

   try
   {
    bio = null;
    // A hard cast, so a record of another type throws InvalidCastException and ends up as
    // INTERNAL_ERROR in the catch below, not as a BAD_INPUT fault.
    bio = (IBiometricIDImage)store.Get(id);
    if (bio == null)
    {
     Log.LogConcern("Update({0}): invalid BiometricIDImage id.", id);
     BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNRECOGNIZED_BIOMETRICIDIMAGE_ID, "invalid BiometricIDImage id.");
    }

    string filePath = GetImageFileName(store, resourceId);
    if (filePath != null)
    {
     // Re-analyzes the existing object in place with the new parameters; the save inside
     // DoAnalyzeImage writes back under bio.StorageName.
     retval = DoAnalyzeImage(documentType, countryCode, ageBracketIndex, resourceId, store, bio, retval, filePath);
    }
    else
    {
     Log.LogErr("Update({0}): invalid resource id.", id);
     BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INTERNAL_ERROR, "invalid resource id");
    }
   }
   catch (FaultException<BiometricIDImplFault> e)
   {
    throw e;
   }
   catch (Exception e)
   {
    Log.LogException(e, "RpBiometricIDServiceImpl.UpdateBiometricIDImage({0},{1},{2},{3})", store == null ? "null" : store.GetType().ToString(), ageBracketIndex, resourceId);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error updating biometricimage");
   }
   return retval;
  }

  public byte[] Preview(string id, uint maxWidth, uint maxHeight)
  {
   return Do<byte[]>((store) => Preview_impl(id, maxWidth, maxHeight, store),
    String.Format("Preview({0},{1},{2})", id, maxWidth, maxHeight));
  }

  /// <summary>
  /// Renders the image with its edits and returns JPEG bytes. The requested size is limited to the
  /// configured bounds, and the native image is disposed on every path.
  /// </summary>
  private byte[] Preview_impl(string id, uint maxWidth, uint maxHeight, IObjectStore store)
  {


   IBiometricIDImage bio = null;

   if (String.IsNullOrEmpty(id))
   {
    Log.LogConcern("GetPreview({0}): null or empty BiometricIDImage id.", id);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNRECOGNIZED_BIOMETRICIDIMAGE_ID, "Null or empty BiometricIDImage id.");
   }

   try
   {
    bio = (IBiometricIDImage)store.Get(id);
    if (bio == null)
    {
     Log.LogConcern("GetPreview({0}): invalid BiometricIDImage id.", id);
     BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNRECOGNIZED_BIOMETRICIDIMAGE_ID, "invalid BiometricIDImage id.");
    }

    uint hiClamp = MaxPagePreviewSize;	//	Preview size limit cfg value (max longest-edge pixels). If incoming longest edge > this, scale down to fit within this size.
    uint lowClamp = MinPagePreviewSize;	//	Minimum size (longest-edge pixels).
    // A zero size means use the upper limit. With the defaults 800 and 100, a width of 0 becomes
    // 800, 2000 becomes 800, and 50 is raised to 100.
    maxWidth = maxWidth > 0 ? Math.Min(hiClamp, maxWidth) : hiClamp;
    maxWidth = Math.Max(lowClamp, maxWidth);
    maxHeight = maxHeight > 0 ? Math.Min(hiClamp, maxHeight) : hiClamp;
    maxHeight = Math.Max(lowClamp, maxHeight);
    System.Drawing.Image img = null;

    try
    {
     ArchivableProcessEditsImageInfo dummyInfo = new ArchivableProcessEditsImageInfo();
     // Render fills this info object by ref, but the result is not used afterward.
     img = OblaLio.ImageHelper.Render(bio, maxWidth, maxHeight, true, ArchivableProcessEditsMode.Preview, null, ref dummyInfo);
    }
    catch
    {
     // A render failure is reported without logging the exception, and img stays null.
     BiometricIDImplFault.Throw(id, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "Failed to create preview image");
    }


    try
    {
     using (MemoryStream memstream = Image2Stream(img))
     {
      // The byte array is copied out before the using block disposes the stream, and the finally
      // block then disposes the image.
      return memstream.ToArray();
     }
    }
    catch (Exception e)
    {
     Log.LogException(e, "Preview({0}): unexpected exception while writing ({1}x{2}) image to stream.", id, img.Width, img.Height);
     BiometricIDImplFault.Throw(id, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "Unexpected error while compressing the preview image, msg={0}.", e.Message);
    }
    finally
    {
     //	dispose of the image, since it is a native resource; following code will throw FaultException on the stack, so we need to do disposal in a finally scope
     DisposeImage(ref img);
    }
   }
   catch (FaultException<BiometricIDImplFault> e)
   {
    throw e;
   }
   catch (Exception e)
   {
    Log.LogException(e, "Preview({0}): unexpected exception while processing request.", id);
    BiometricIDImplFault.Throw(id, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "Unexpected error while processing page preview, msg={0}.", e.Message);
   }
   // Reached only if a Throw call above returns.
   return null;//	short of throwing, we need to return something
  }

  public BiometricIDImage SetCrop(string id, CropROI crop)
  {
   return Do<BiometricIDImage>((store) => SetCrop_impl(id, crop, store), String.Format("SetCrop({0},{1})", id, Summarize(crop)));
  }

  /// <summary>
  /// Replaces the client crop override on a stored image, saves it and returns the updated
  /// contract. Analysis is not rerun, so Acceptable and the failed criteria stay as they were.
  /// </summary>
  private BiometricIDImage SetCrop_impl(string id, CropROI crop, IObjectStore store)
  {
   IBiometricIDImage bio = null;
   BiometricIDImage retval = null;

   if (String.IsNullOrEmpty(id))
   {
    Log.LogConcern("Update({0}): null or empty BiometricIDImage id.", id);
    BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNRECOGNIZED_BIOMETRICIDIMAGE_ID, "Null or empty BiometricIDImage id.");
   }

   try
   {
    bio = (IBiometricIDImage)store.Get(id);
    if (bio == null)
    {
     Log.LogConcern("Update({0}): invalid BiometricIDImage id.", id);
     BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNRECOGNIZED_BIOMETRICIDIMAGE_ID, "invalid BiometricIDImage id.");
    }

    // Each rejection code from CheckRegion becomes an INVALID_ROI fault with a specific message;
    // Success and any code not listed fall through to the Roi assignment.
    OblaLio.ImageHelper.ErrorCode imghelpErr = OblaLio.ImageHelper.CheckRegion(crop.X, crop.Y, crop.W, crop.H, 0, 0);
    string cropstr = Summarize(crop);
    switch (imghelpErr)
    {
     case OblaLio.ImageHelper.ErrorCode.InvalidXOrigin:
      Log.LogConcern("RpBiometricIDServiceImpl.SetCrop(\"{0}\",{1}): invalid X origin", id, cropstr);
      BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "invalid X origin: {0}", cropstr);
      break;
     case OblaLio.ImageHelper.ErrorCode.InvalidYOrigin:
      Log.LogConcern("RpBiometricIDServiceImpl.SetCrop(\"{0}\",{1}): invalid Y origin", id, cropstr);
      BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "invalid Y origin: {0}", cropstr);
      break;
     case OblaLio.ImageHelper.ErrorCode.InvalidROIWidth:
      Log.LogConcern("RpBiometricIDServiceImpl.SetCrop(\"{0}\",{1}): invalid ROI width", id, cropstr);
      BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "invalid ROI width: {0}", cropstr);
      break;
     case OblaLio.ImageHelper.ErrorCode.InvalidROIHeight:
      Log.LogConcern("RpBiometricIDServiceImpl.SetCrop(\"{0}\",{1}): invalid ROI height", id, cropstr);
      BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "invalid ROI height: {0}", cropstr);
      break;
     case OblaLio.ImageHelper.ErrorCode.InvalidXYROITotal:
      Log.LogConcern("RpBiometricIDServiceImpl.SetCrop(\"{0}\",{1}): invalid ROI right edge", id, cropstr);
      BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "invalid ROI right edge extends beyond image: {0}", cropstr);
      break;
     case OblaLio.ImageHelper.ErrorCode.InvalidXYROITotal2:
      Log.LogConcern("RpBiometricIDServiceImpl.SetCrop(\"{0}\",{1}): invalid ROI height", id, cropstr);
      BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "invalid ROI bottom edge extends beyond image: {0}", cropstr);
      break;
     case OblaLio.ImageHelper.ErrorCode.Success:
      // do nothing
      break;
    }

    try
    {
     // An exception from building or assigning the Roi is reported as INVALID_ROI, as a client
     // error rather than an internal one.
     bio.CropOverrideRoi = new Roi(crop.X, crop.Y, crop.W, crop.H);
    }
    catch (Exception e)
    {
     Log.LogException(e, "RpBiometricIDServiceImpl.SetCrop({0},{1})", id, Summarize(crop));
     BiometricIDImplFault.Throw(BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_ROI, "the crop must have essentially the same aspect ratio as the original CropRoi");
    }

    // Saved under bio.StorageName, and the id the store returns is used as the contract Id.
    IObjectRecord saved = store.Save(bio.StorageName, bio, true);
    retval = ConvertIBiometricIDImage(bio, saved.Id);
   }
   catch (FaultException<BiometricIDImplFault> e)
   {
    throw e;
   }
   catch (Exception e)
   {
    Log.LogException(e, "RpBiometricIDServiceImpl.SetCrop({0},{1})", id, Summarize(crop));
    BiometricIDImplFault.Throw(BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error setting crop on biometricidimage");
   }

   return retval;
  }

  public string OrderBiometricID(string Id, int quantity, bool doOverride, string claimId)
  {
   return Do<string>((store) => OrderBiometricID_impl(Id, quantity, doOverride, claimId, store), String.Format("OrderBiometricID({0},{1},{2},{3})", Id, quantity, doOverride, claimId));
  }

  /// <summary>
  /// Places an order for a stored image and returns the claim id used, either the caller's claimId
  /// or the next number in a four-digit sequence kept in Cfg.
  /// </summary>
  private string OrderBiometricID_impl(string id, int quantity, bool doOverride, string claimId, IObjectStore store)
  {
   string orderResponse = null;

   try
   {
    IBiometricIDImage bio = GetRpBiometricIDImage(store, id);  // will throw a BiometricIDImplFault if id is bad
    if (bio == null)
    {
     BiometricIDImplFault.Throw(id, BiometricIDErrorClass.RESOURCE_NOT_FOUND, BiometricIDImplError.BIOMETRICIDIMAGE_NOT_FOUND,
      "Could not find the specified biometric id resource {0}.", id);
    }

    // Only a quality-check failure needs doOverride; other statuses, including a too-small
    // resolution, are not blocked here.
    if ((bio.AnalysisStatus == BiometricIDErrorType.BIO_ERROR_quality_check) && !doOverride)
    {
     BiometricIDImplFault.Throw(id, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.UNACCEPTABLE_BIOMETRICIDIMAGE, "The BiometricIDImage was unacceptable and doOverride != true");
    }
    bool doSend = true;
    // A missing or empty setting means send; any other value sends only if it equals "true"
    // case-insensitively.
    string sendstr = ConfigurationManager.AppSettings["SubmitOrderEnabled"];
    if (!string.IsNullOrEmpty(sendstr))
        doSend = sendstr.ToLower() == "true";
    if (string.IsNullOrEmpty(claimId))
    {
        int test = 0;
        claimId = "0000";
        // get next sequential claim id
        int.TryParse(Cfg.GetString("BiometricClaimId", "claimId", claimId), out test);
        // Steps by 3 and wraps past 9999: 9997 gives 10000, which becomes 2; 9998 gives 3; 9999
        // gives 1. A stored "0005" gives "0008".
        test += 3;
        if (test >= 10000)
        {
            if (test == 10000)
                test = 2;
            else if (test == 10001)
                test = 3;
            else if (test >= 10002)
                test = 1;
        }
        claimId = test.ToString("D4");
        // The new id is stored before the order is placed, so a failed order still consumes the
        // number.
        Cfg.SetString("BiometricClaimId", "claimId", claimId);
    }
    Log.LogInfo("OrderBiometricID : claimId is {0}", claimId);
    // doSend decides whether the order is actually submitted; claimId is returned either way.
    bio.PlaceOrder(claimId, quantity, doOverride, doSend);
    orderResponse = claimId;
   }
   catch (FaultException<BiometricIDImplFault> e)
   {
    throw e;
   }
   catch (Exception e)
   {
    Log.LogException(e, "OrderBiometricID({0},{1},{2}): unexpected exception while processing request.", id, quantity, doOverride);
    BiometricIDImplFault.Throw(id, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "Unexpected error while processing order biometric id, msg={0}.", e.Message);
   }

   return orderResponse;
  }
  

  

  /// <summary>
  /// Shared lookup that turns an empty id, a missing record or a record of the wrong type into a
  /// BAD_INPUT fault with INVALID_BIOMETRICIDIMAGE_ID.
  /// </summary>
  private IBiometricIDImage GetRpBiometricIDImage(IObjectStore store, string biometricIDImageId)
  {
   //	Validate the ID
   if (String.IsNullOrEmpty(biometricIDImageId))
   {
    Log.LogErr("Null or empty pageId");
    BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "null or empty BiometricIDImage id");
   }

   try
   {
    object itemFound = store.Get(biometricIDImageId);
    if (itemFound == null)
    {
     Log.LogConcern("IObjectStore.Get({0}) returned null", biometricIDImageId);
     BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "BiometricIDImage with id {0} not found", biometricIDImageId);
    }
    IBiometricIDImage bio = itemFound as IBiometricIDImage;
    if (bio == null)
    {
     Log.LogErr("ObJect returned by IObjectStore.Get({0}) does not implement IBiometricIDImage", biometricIDImageId);
     BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.BAD_INPUT, BiometricIDImplError.INVALID_BIOMETRICIDIMAGE_ID, "{0} is not the id of a BiometricIDImage", biometricIDImageId);
    }
    return bio;
   }
   catch (FaultException<BiometricIDImplFault>)
   {
    throw;
   }
   catch (Exception e)
   {
    Log.LogException(e, "RpBiometricIDServiceImpl.GetBiometricIDImage({0},{1})", store == null ? "null" : store.GetType().ToString(), biometricIDImageId);
    BiometricIDImplFault.Throw(biometricIDImageId, BiometricIDErrorClass.INTERNAL_ERROR, BiometricIDImplError.INTERNAL_ERROR, "error retrieving BiometricIDImage");
   }
   // Reached only if a Throw call above returns.
   return null; //shouldn't happen
  }



  /// <summary>
  /// Builds a log-only text form of a crop, printing "null" when no crop was given.
  /// </summary>
  private string Summarize(CropROI crop)
  {
   return (crop == null) ? "null" :
    String.Format("CropRoi(X={0},Y={1},W={2},H={3})", crop.X, crop.Y, crop.W, crop.H);
  }

  //
  // clean up the configured object store tables
  //
  static void CleanUpObjectStore(bool truncateTables) {
      // With truncation off, a negative age disables cleanup entirely.
      if (!truncateTables && ObjectStoreCleanupAgeInHours < 0)
          return;
      List<string> tablesToClean = ObjectStoreTablesToClean;
      if (tablesToClean.Count == 0)
          return;
      // This getter blocks, retrying every 15 seconds, until a connection opens, so the timer
      // thread can wait here for a long time.
      SqlConnection connection = ObjectStoreConnection;
      if (connection == null)
          return;
      // For example, with the default of 24 hours, rows last modified more than a day before now
      // are deleted.
      DateTime dtCutoff = DateTime.Now.Subtract(TimeSpan.FromHours(ObjectStoreCleanupAgeInHours));
      foreach (string tableName in tablesToClean)
      {
          CleanUpObjectStoreTable(tableName, truncateTables, dtCutoff, connection);
      }
      // The static connection is closed and cleared after all tables are done, so the next cleanup
      // opens a new one.
      ObjectStoreConnectionClose();
  }


  //
  // clean up the table with the given tableName using the given cutoff date.
  // called by CleanUpObjectStore.
  //
  static void CleanUpObjectStoreTable(string tableName, bool truncateTable, DateTime dtCutoff, SqlConnection connection)
  {
      // Empty names, such as ones left by SplitAndTrim from a blank entry, are skipped.
      if (String.IsNullOrEmpty(tableName))
          return;
      if (connection == null)
          return;
      try
      {
          // Doubling "]" keeps the name inside one bracketed identifier, so "a]b" becomes [a]]b].
          string quotedTableName = tableName.Replace("]", "]]");
          string commandText = truncateTable
              ? string.Format("TRUNCATE TABLE [{0}]", quotedTableName)
              : string.Format("DELETE FROM [{0}] WHERE [modified] < @cutoff", quotedTableName);

          using (SqlCommand cmd = new SqlCommand(commandText, connection))
          {
              // The cutoff is passed as a parameter, not formatted into the SQL text; TRUNCATE
              // takes no parameters.
              if (!truncateTable)
                  cmd.Parameters.AddWithValue("@cutoff", dtCutoff);
              cmd.ExecuteNonQuery();
          }
      }
      catch (Exception e)
      {
          // Errors are dropped per table, so one failing table does not stop the rest.
          string emsg = e.Message;
      }
  }

  private static int? _objectStoreCleanupAgeInHours = null;
  private static int ObjectStoreCleanupAgeInHours
  {
      get
      {
          if (!_objectStoreCleanupAgeInHours.HasValue)
          {
              // The default of 24 is set first, so a missing or non-integer setting keeps it;
              // negative values are accepted and disable age-based cleanup.
              _objectStoreCleanupAgeInHours = 24;
              try
              {
                  string valueStr = ConfigurationManager.AppSettings["ObjectStoreCleanupAgeInHours"];
                  int value;
                  if (!String.IsNullOrEmpty(valueStr) && Int32.TryParse(valueStr, out value))
                  {
                      _objectStoreCleanupAgeInHours = value;
                  }
              }
              catch (Exception)
              {
              }
          }
          return _objectStoreCleanupAgeInHours.Value;
      }
  }

  private static bool? _objectStoreCleanupAllItemsAtStartup = null; // a flag to clean up all items in the database at startup
  private static bool ObjectStoreCleanupAllItemsAtStartup
  {
      get
      {
          if (!_objectStoreCleanupAllItemsAtStartup.HasValue)
          {
              // Defaults to false; bool.TryParse accepts "true" or "false" in any letter case.
              _objectStoreCleanupAllItemsAtStartup = false;
              try
              {
                  string valueStr = ConfigurationManager.AppSettings["ObjectStoreCleanupAllItemsAtStartup"];
                  bool value;
                  if (!String.IsNullOrEmpty(valueStr) && bool.TryParse(valueStr, out value))
                  {
                      _objectStoreCleanupAllItemsAtStartup = value;
                  }
              }
              catch (Exception)
              {
              }
          }
          return _objectStoreCleanupAllItemsAtStartup.Value;
      }
   }

   // read only: intentioanlly no setter
   private static string _objectStoreConnectionString = null;
   private static string ObjectStoreConnectionString
   {
       get
       {
           if (_objectStoreConnectionString == null)
           {
               try
               {
                   // A missing entry makes the indexer return null and the property access throw;
                   // the field then stays null, so the read is retried on the next call.
                   _objectStoreConnectionString = ConfigurationManager.ConnectionStrings["ObjectStoreConnectionString"].ConnectionString;
               }
               catch (Exception)
               {
               }
           }
           return _objectStoreConnectionString;
       }
   }

   private static SqlConnection _objectStoreConnection = null;
   private static SqlConnection ObjectStoreConnection
   {
       get
       {
           // The loop retries every 15 seconds until Open succeeds, so the getter never returns
           // null.
           if (_objectStoreConnection == null)
           {
               while (_objectStoreConnection == null)
               {
                   try
                   {
                       _objectStoreConnection = new SqlConnection(ObjectStoreConnectionString);
                       _objectStoreConnection.Open();
                   }
                   catch (Exception e)
                   {
                       string err = e.Message;
                       _objectStoreConnection = null;
                   }
                   if (_objectStoreConnection == null)
                       System.Threading.Thread.Sleep(15000);
               }
           }
           return _objectStoreConnection;
       }
   }


   private static void ObjectStoreConnectionClose()
   {
       if (_objectStoreConnection != null)
       {
           try
           {
               _objectStoreConnection.Close();
           }
           catch { }
           // Cleared after closing, so the ObjectStoreConnection getter builds and opens a new
           // connection next time.
           _objectStoreConnection = null;
       }
   }

   private static string _objectStoreTablesToCleanCSV = null;
   private static string ObjectStoreTablesToCleanCSV
   {
       get
       {
           // Cached once a value is found; a missing key stays null and is read again on the next
           // call.
           if (_objectStoreTablesToCleanCSV == null)
           {
               try
               {
                   _objectStoreTablesToCleanCSV = ConfigurationManager.AppSettings["ObjectStoreTablesToClean"];
               }
               catch (Exception)
               {
               }
           }
           return _objectStoreTablesToCleanCSV;
       }
   }

   private static List<string> ObjectStoreTablesToClean
   {
       get
       {
           // A new list is built on each access from the cached CSV text.
           return SplitAndTrim(',', ObjectStoreTablesToCleanCSV);
       }
   }

   /// <summary>
   /// Splits on the delimiter and trims each entry; empty strings and null give an empty list.
   /// </summary>
   private static List<string> SplitAndTrim(char delimiter, string delimitedString)
   {
       List<string> value = new List<string>();
       if (!string.IsNullOrEmpty(delimitedString))
       {
           // Empty entries are removed before trimming, so "A, ,B" gives "A", "" and "B"; the
           // blank entry is later skipped by CleanUpObjectStoreTable.
           string[] splitString = delimitedString.Split(new char[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
           int splitStringCount = (splitString == null) ? 0 : splitString.Length;
           if (splitStringCount != 0)
           {
               value = splitString.Select(x => x.Trim()).ToList();
           }
       }
       return value;
   }
  }

 //BiometricIDServiceImpl
} //namespace RpBiometricIDServiceImpl
