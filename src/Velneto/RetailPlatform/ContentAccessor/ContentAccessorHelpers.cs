/*
 * Translates values between the content accessor's own types and the generated ContentService and
 * WritableDesignsService types, so callers can build requests and read replies in their own terms.
 * Languages go through two configuration sections: application strings are looked up in one and
 * parsed as enum member names, and service languages are turned back into strings through the
 * other. Grouping types, filters, resolutions and service error codes are mapped by fixed
 * switches, and the array forms turn null input into an empty array. AnalyzeException sorts a
 * caught exception into a ContentAccessorError and logs it, and GetImage loads an image file,
 * named by a path or a file URI, into memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ContentSvc = Velneto.RetailPlatform.ContentService.ServiceRef;
using WDS = Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;
using Velneto.RetailPlatform.Imaging.Common;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.RetailPlatform.ContentAccessor
{
  /// <summary>
  /// Every member is static and is called directly on the class; each conversion depends only on
  /// its argument and on configuration values.
  /// </summary>
  public class ContentAccessorHelpers
  {
    #region Variables

    private static Dictionary<ContentSvc.Language, string> mLanguageEnums2AppStrings = new Dictionary<ContentSvc.Language, string>();

    #endregion

    #region External Interfaces

    //------------------------------------------------------------------------
    //  Convert string into ContentService Language
    //------------------------------------------------------------------------
    public static ContentSvc.Language Convert(string language)
    {
      // A null language is not an error and maps to Language.unknown, while a non-null string must
      // have a configured entry or the call throws.
      if (language != null)
      {
        string cfgLanguage;

        try
        {
          // The application string is the key, and the configured value must be the exact name of
          // a ContentService.Language member, because Enum.Parse is called without ignoreCase and
          // so matches case-sensitively.
          cfgLanguage = Cfg.GetString("ContentAccessor\\Application2ContentServiceLanguages", language);
        }
        catch (Exception ex)
        {
          // Lookup failures are wrapped, so callers of this method see a ContentAccessorException
          // that carries the original exception text in its message.
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_LANGUAGE,
            string.Format("Unexpected exception when looking up config value \"ContentAccessor\\Application2ContentServiceLanguages\\{0}\": {1}",
              language, ex));
        }
        // A missing key gets the same error code as a failed lookup, so the two cases differ only
        // in the message text.
        if (cfgLanguage == null)
        {
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_LANGUAGE,
            string.Format("Cfg.GetString returned null for \"ContentAccessor\\Application2ContentServiceLanguages\\{0}\"", language));
        }

        try
        {
          // Reaching this point means the key exists, so a failure here means the configured value
          // names no enum member, reported as LANGUAGE_PARSE_ERROR.
          return (ContentSvc.Language)Enum.Parse(typeof(ContentSvc.Language), cfgLanguage);
        }
        catch (Exception ex)
        {
          throw new ContentAccessorException(
            ContentAccessorError.LANGUAGE_PARSE_ERROR,
            string.Format("Unexpected exception when converting \"{0}\" to ContentService.Language enum: {1}", cfgLanguage, ex));
        }
      }
      else
      {
        return ContentSvc.Language.unknown;
      }
    }

    //------------------------------------------------------------------------
    //  Convert string into WritableDesigns Language
    //------------------------------------------------------------------------
    internal static WDS.Language ConvertWDS(string language)
    {
      if (language != null)
      {
        string strLanguage;

        try
        {
          // This reads the same section as Convert(string), so each configured value must also be
          // a WDS.Language member name; a name valid in one enum but absent from the other
          // succeeds there and fails here.
          strLanguage = Cfg.GetString("ContentAccessor\\Application2ContentServiceLanguages", language);
        }
        catch (Exception ex)
        {
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_LANGUAGE,
            string.Format("Unexpected exception when looking up config value \"ContentAccessor\\Application2ContentServiceLanguages\\{0}\": {1}",
              language, ex));
        }
        if (strLanguage == null)
        {
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_LANGUAGE,
            string.Format("Cfg.GetString returned null for \"ContentAccessor\\Application2ContentServiceLanguages\\{0}\"", language));
        }

        try
        {
          return (WDS.Language)Enum.Parse(typeof(WDS.Language), strLanguage);
        }
        catch (Exception ex)
        {
          throw new ContentAccessorException(
            ContentAccessorError.LANGUAGE_PARSE_ERROR,
            string.Format("Unexpected exception when converting \"{0}\" to WritableDesignsService.Language enum: {1}",
              strLanguage, ex));
        }
      }
      else
      {
        // Null maps to the WritableDesigns unknown member, matching the null rule of
        // Convert(string).
        return WDS.Language.unknown;
      }
    }

    //------------------------------------------------------------------------
    //  Convert ContentService.Language to string
    //------------------------------------------------------------------------
    internal static string Convert(ContentSvc.Language language)
    {
      try
      {
        // The key is the enum member's name, so Language.unknown looks up the key "unknown"; a
        // round trip from string to enum and back gives the original string only if both sections
        // agree.
        return Cfg.GetString("ContentAccessor\\ContentService2ApplicationLanguages", language.ToString());
      }
      catch (Exception ex)
      {
        throw new ContentAccessorException(
          ContentAccessorError.INTERNAL_ERROR,
          string.Format("Unexpected exception when looking up config value \"ContentAccessor\\ContentService2ApplicationLanguages\\{0}\": {1}",
            language.ToString(), ex));
      }
    }

    //------------------------------------------------------------------------
    //  Convert IFilterCondition into ContentService.Filter
    //------------------------------------------------------------------------
    internal static ContentSvc.Filter Convert(IFilterCondition filter)
    {
      // Grouping is converted first, so an unrecognized grouping type throws before any Id is set.
      ContentSvc.Filter applicationFilter = new ContentService.ServiceRef.Filter();
      applicationFilter.Grouping = Convert(filter.GroupingType);
      applicationFilter.Id = filter.Id;

      //------------------------------------------
      // if GroupingType is LANGUAGE, need to convert
      // the application language into the numeric
      // value of the ContentService Language

      if(filter.GroupingType == ContentGroupingType.LANGUAGE)
      {
        // For language filters the Id is replaced by the enum's numeric value, e.g. an application
        // language configured to a member whose underlying value is 3 gives Id "3"; an
        // unconfigured language throws UNRECOGNIZED_LANGUAGE here.
        applicationFilter.Id = ((int)Convert(filter.Id)).ToString();
      }

      return applicationFilter;
    }

    internal static ContentSvc.Filter[] Convert(List<IFilterCondition> filters)
    {
      if (filters != null)
      {
        // Each filter is converted on its own; if any one throws, the exception propagates and no
        // partial array is returned.
        return Array.ConvertAll<IFilterCondition, ContentSvc.Filter>(filters.ToArray(), x => Convert(x));
      }
      else
      {
        // Null input gives an empty array, so the result is never null.
        return new ContentSvc.Filter[] { };
      }
    }
    #endregion
    #region Convert GroupingType
    internal static ContentSvc.GroupingType Convert(ContentGroupingType groupingType)
    {
      // The mapping is one-to-one by member name; a value with no case here reaches the default
      // branch.
      switch (groupingType)
      {
        case ContentGroupingType.ASPECT_RATIO:
          return ContentSvc.GroupingType.ASPECT_RATIO;
        case ContentGroupingType.CLASS:
          return ContentSvc.GroupingType.CLASS;
        case ContentGroupingType.CONTENT_DESIGN:
          return ContentSvc.GroupingType.CONTENT_DESIGN;
        case ContentGroupingType.DESIGNER:
          return ContentSvc.GroupingType.DESIGNER;
        case ContentGroupingType.GROUP0:
          return ContentSvc.GroupingType.GROUP0;
        case ContentGroupingType.GROUP1:
          return ContentSvc.GroupingType.GROUP1;
        case ContentGroupingType.GROUP2:
          return ContentSvc.GroupingType.GROUP2;
        case ContentGroupingType.GROUP3:
          return ContentSvc.GroupingType.GROUP3;
        case ContentGroupingType.GROUP4:
          return ContentSvc.GroupingType.GROUP4;
        case ContentGroupingType.GROUP5:
          return ContentSvc.GroupingType.GROUP5;
        case ContentGroupingType.GROUP6:
          return ContentSvc.GroupingType.GROUP6;
        case ContentGroupingType.GROUP7:
          return ContentSvc.GroupingType.GROUP7;
        case ContentGroupingType.GROUP8:
          return ContentSvc.GroupingType.GROUP8;
        case ContentGroupingType.GROUP9:
          return ContentSvc.GroupingType.GROUP9;
        case ContentGroupingType.IMAGE_HOLES:
          return ContentSvc.GroupingType.IMAGE_HOLES;
        case ContentGroupingType.LANGUAGE:
          return ContentSvc.GroupingType.LANGUAGE;
        case ContentGroupingType.PRODUCT:
          return ContentSvc.GroupingType.PRODUCT;
        case ContentGroupingType.USAGE:
          return ContentSvc.GroupingType.USAGE;
        case ContentGroupingType.VENDOR:
          return ContentSvc.GroupingType.VENDOR;
        case ContentGroupingType.CREATIVE_DESIGN:
          return ContentSvc.GroupingType.CREATIVE_DESIGN;
        case ContentGroupingType.LAYOUT_DESIGN:
          return ContentSvc.GroupingType.LAYOUT_DESIGN;
        case ContentGroupingType.THEME:
          return ContentSvc.GroupingType.THEME;
        default:
          // Unknown values throw instead of being passed through as a cast, so an unmapped
          // grouping never reaches the service.
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_GROUPING_TYPE,
            string.Format("Unrecognized ContentGroupingType {0} in ContentAccessorHelpers.Convert", groupingType));
      }
    }

    internal static ContentSvc.GroupingType[] Convert(ContentGroupingType[] groupingTypes)
    {
      if (groupingTypes != null)
      {
        // Same null rule as the filter list: null gives an empty array, and one unmapped element
        // makes the whole call throw.
        return Array.ConvertAll<ContentGroupingType, ContentSvc.GroupingType>(groupingTypes as ContentGroupingType[], x => Convert(x));
      }
      else
      {
        return new ContentSvc.GroupingType[] { };
      }
    }

    /// <summary>
    /// Reverse of the mapping above; both switches need matching cases for a grouping type to
    /// survive a round trip.
    /// </summary>
    internal static ContentGroupingType Convert(ContentSvc.GroupingType groupingType)
    {
      switch (groupingType)
      {
        case ContentService.ServiceRef.GroupingType.ASPECT_RATIO:
          return ContentGroupingType.ASPECT_RATIO;
        case ContentService.ServiceRef.GroupingType.CLASS:
          return ContentGroupingType.CLASS;
        case ContentService.ServiceRef.GroupingType.CONTENT_DESIGN:
          return ContentGroupingType.CONTENT_DESIGN;
        case ContentService.ServiceRef.GroupingType.DESIGNER:
          return ContentGroupingType.DESIGNER;
        case ContentService.ServiceRef.GroupingType.GROUP0:
          return ContentGroupingType.GROUP0;
        case ContentService.ServiceRef.GroupingType.GROUP1:
          return ContentGroupingType.GROUP1;
        case ContentService.ServiceRef.GroupingType.GROUP2:
          return ContentGroupingType.GROUP2;
        case ContentService.ServiceRef.GroupingType.GROUP3:
          return ContentGroupingType.GROUP3;
        case ContentService.ServiceRef.GroupingType.GROUP4:
          return ContentGroupingType.GROUP4;
        case ContentService.ServiceRef.GroupingType.GROUP5:
          return ContentGroupingType.GROUP5;
        case ContentService.ServiceRef.GroupingType.GROUP6:
          return ContentGroupingType.GROUP6;
        case ContentService.ServiceRef.GroupingType.GROUP7:
          return ContentGroupingType.GROUP7;
        case ContentService.ServiceRef.GroupingType.GROUP8:
          return ContentGroupingType.GROUP8;
        case ContentService.ServiceRef.GroupingType.GROUP9:
          return ContentGroupingType.GROUP9;
        case ContentService.ServiceRef.GroupingType.IMAGE_HOLES:
          return ContentGroupingType.IMAGE_HOLES;
        case ContentService.ServiceRef.GroupingType.LANGUAGE:
          return ContentGroupingType.LANGUAGE;
        case ContentService.ServiceRef.GroupingType.PRODUCT:
          return ContentGroupingType.PRODUCT;
        case ContentService.ServiceRef.GroupingType.USAGE:
          return ContentGroupingType.USAGE;
        case ContentService.ServiceRef.GroupingType.VENDOR:
          return ContentGroupingType.VENDOR;
        case ContentService.ServiceRef.GroupingType.CREATIVE_DESIGN:
          return ContentGroupingType.CREATIVE_DESIGN;
        case ContentService.ServiceRef.GroupingType.LAYOUT_DESIGN:
          return ContentGroupingType.LAYOUT_DESIGN;
        case ContentService.ServiceRef.GroupingType.THEME:
          return ContentGroupingType.THEME;
        default:
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_GROUPING_TYPE,
            string.Format("Unrecognized ContentGroupingType {0} in ContentAccessorHelpers.Convert", groupingType));
      }
    }
    internal static ContentGroupingType[] Convert(ContentSvc.GroupingType[] groupingTypes)
    {
      if (groupingTypes != null)
      {
        // Null gives an empty array; any element the switch cannot map throws
        // UNRECOGNIZED_GROUPING_TYPE for the whole array.
        return Array.ConvertAll<ContentSvc.GroupingType, ContentGroupingType>(groupingTypes as ContentSvc.GroupingType[], x => Convert(x));
      }
      else
      {
        return new ContentGroupingType[] { };
      }
    }

    #endregion
    #region Error Handling
    //------------------------------------------------------------------------
    //  Convert CreativeResolution to ContentService.Resolution
    //------------------------------------------------------------------------
    internal static ContentSvc.Resolution Convert(CreativeResolution resolution)
    {
      // Only the three listed resolutions map; any other value throws UNRECOGNIZED_RESOLUTION.
      switch (resolution)
      {
        case CreativeResolution.PRINT:
          return ContentSvc.Resolution.PRINT;
        case CreativeResolution.SCREEN:
          return ContentSvc.Resolution.SCREEN;
        case CreativeResolution.THUMBNAIL:
          return ContentSvc.Resolution.THUMBNAIL;
        default:
          throw new ContentAccessorException(
            ContentAccessorError.UNRECOGNIZED_RESOLUTION,
            string.Format("Unrecognized CreativeResolution {0} in ContentAccessorHelpers.Convert", resolution));
      }
    }

    //------------------------------------------------------------------------
    //  Convert ContentSvc.ContentServiceError -> ContentAccessorError
    //------------------------------------------------------------------------
    internal static ContentAccessorError Convert(ContentSvc.ContentServiceError err)
    {
      // keep in sync with enum ContentServiceError in ContentService.ServiceRef/Types.cs
      switch (err)
      {
        // The service's INTERNAL_ERROR becomes SERVICE_ERROR, which keeps
        // ContentAccessorError.INTERNAL_ERROR for local failures classified by AnalyzeException.
        case ContentSvc.ContentServiceError.INTERNAL_ERROR: return ContentAccessorError.SERVICE_ERROR;
        case ContentSvc.ContentServiceError.INVALID_CONTENT_ID: return ContentAccessorError.INVALID_CONTENTID;
        case ContentSvc.ContentServiceError.INVALID_FILTER: return ContentAccessorError.INVALID_FILTER;
        case ContentSvc.ContentServiceError.INVALID_GROUP: return ContentAccessorError.INVALID_GROUP;
        case ContentSvc.ContentServiceError.INVALID_LANGUAGE: return ContentAccessorError.INVALID_LANGUAGE;
        case ContentSvc.ContentServiceError.INVALID_SUBMITTER_ID: return ContentAccessorError.INVALID_SUBMITTERID;
        case ContentSvc.ContentServiceError.NO_LONGER_AVAILABLE: return ContentAccessorError.NO_LONGER_AVAILABLE;
        case ContentSvc.ContentServiceError.NULL_CONTENT_ID: return ContentAccessorError.NULL_CONTENTID;
        case ContentSvc.ContentServiceError.NULL_SUBMITTER_ID: return ContentAccessorError.NULL_SUBMITTERID;
        case ContentSvc.ContentServiceError.OFFLINE: return ContentAccessorError.OFFLINE;
        case ContentSvc.ContentServiceError.UNSUPPORTED_LANGUAGE: return ContentAccessorError.UNSUPPORTED_LANGUAGE;
        case ContentSvc.ContentServiceError.UNSUPPORTED_RESOLUTION: return ContentAccessorError.UNSUPPORTED_RESOLUTION;
      }
      // Unmapped codes return UNRECOGNIZED_SERVICE_ERROR instead of throwing, so AnalyzeException,
      // which calls this while handling a fault, still gets a code back.
      return ContentAccessorError.UNRECOGNIZED_SERVICE_ERROR;
    }

    //------------------------------------------------------------------------
    //  Convert WDS.WritableDesignsServiceError -> ContentAccessorError
    //------------------------------------------------------------------------
    internal static ContentAccessorError Convert(WDS.WritableDesignsServiceError err)
    {
      switch (err)
      {
        // This service adds caption errors and has no filter or group errors; as in the
        // ContentService mapping, its INTERNAL_ERROR becomes SERVICE_ERROR.
        case WDS.WritableDesignsServiceError.EMPTY_CAPTIONS_ARRAY: return ContentAccessorError.EMPTY_CAPTIONS_ARRAY;
        case WDS.WritableDesignsServiceError.INTERNAL_ERROR: return ContentAccessorError.SERVICE_ERROR;
        case WDS.WritableDesignsServiceError.INVALID_CONTENTID: return ContentAccessorError.INVALID_CONTENTID;
        case WDS.WritableDesignsServiceError.INVALID_LANGUAGE: return ContentAccessorError.INVALID_LANGUAGE;
        case WDS.WritableDesignsServiceError.INVALID_SUBMITTERID: return ContentAccessorError.INVALID_SUBMITTERID;
        case WDS.WritableDesignsServiceError.NULL_CAPTIONS: return ContentAccessorError.NULL_CAPTIONS;
        case WDS.WritableDesignsServiceError.NULL_CONTENTID: return ContentAccessorError.NULL_CONTENTID;
        case WDS.WritableDesignsServiceError.NULL_SUBMITTERID: return ContentAccessorError.NULL_SUBMITTERID;
        case WDS.WritableDesignsServiceError.OFFLINE: return ContentAccessorError.OFFLINE;
        case WDS.WritableDesignsServiceError.NO_LONGER_AVAILABLE: return ContentAccessorError.NO_LONGER_AVAILABLE;
        case WDS.WritableDesignsServiceError.UNSUPPORTED_LANGUAGE: return ContentAccessorError.UNSUPPORTED_LANGUAGE;
        case WDS.WritableDesignsServiceError.UNSUPPORTED_RESOLUTION: return ContentAccessorError.UNSUPPORTED_RESOLUTION;
      }
      return ContentAccessorError.UNRECOGNIZED_SERVICE_ERROR;
    }

    //------------------------------------------------------------------------
    //  Analyze an exception - log it appropriately 
    //  and return an appropriate ContentAccessorError
    //------------------------------------------------------------------------
    internal static ContentAccessorError AnalyzeException(Exception ex, string callDescription)
    {
      // Set by any branch below that counts as a communication failure, so those branches share
      // one warning-level log and one return.
      bool logIt = false;

      //---------------------------
      // ContentAccessorException?
      ContentAccessorException cae = ex as ContentAccessorException;
      if (cae != null)
      {
        // An accessor exception already carries its code, which is logged and returned unchanged.
        Log.LogErr(ex, "ContentAccessor exception in {0}\r\nErrorCode = {1}", StringOrUnknown(callDescription), cae.ErrorCode);
        return cae.ErrorCode;
      }


      //---------------------------
      // ContentServiceFault?
      System.ServiceModel.FaultException<ContentSvc.ContentServiceFault> csf = ex as System.ServiceModel.FaultException<ContentSvc.ContentServiceFault>;
      // FaultException<T> derives from FaultException, which derives from CommunicationException,
      // so the typed fault checks must run before the generic fault check and that before the
      // CommunicationException check; in any other order a service fault would be reported as a
      // communication failure.
      if (csf != null)
      {
        // The fault's Message may be null, which is logged as "null"; the returned code comes from
        // the fault detail's error code mapping.
        Log.LogErr(ex, "Call to ContentService failed in {0}\r\nErrorCode = {1}\r\nMessage = {2}", StringOrUnknown(callDescription), csf.Detail.ErrCode, StringorNull(csf.Detail.Message));
        return Convert(csf.Detail.ErrCode);
      }

      System.ServiceModel.FaultException<WDS.WritableDesignsServiceFault> wds = ex as System.ServiceModel.FaultException<WDS.WritableDesignsServiceFault>;
      if (wds != null)
      {
        Log.LogErr(ex, "Call to WritableDesignsService failed in {0}\r\nErrorCode = {1}\r\nMessage = {2}",
          StringOrUnknown(callDescription), wds.Detail.ErrCode, StringorNull(wds.Detail.Message));
        return Convert(wds.Detail.ErrCode);
      }

      //---------------------------
      // unrecognized fault?
      System.ServiceModel.FaultException fe = ex as System.ServiceModel.FaultException;
      // Catches any FaultException whose detail type is not one of the two handled above,
      // including faults with no detail.
      if (fe != null)
      {
        Log.LogErr(ex, "Generic web service fault in {0}", StringOrUnknown(callDescription));
        return ContentAccessorError.UNRECOGNIZED_FAULT;
      }

      //---------------------------
      // Other WCF exceptions
      System.ServiceModel.Security.SecurityAccessDeniedException sa = ex as System.ServiceModel.Security.SecurityAccessDeniedException;
      // SecurityAccessDeniedException derives from CommunicationException; with the setting off it
      // returns SECURITY_FAILURE before the CommunicationException check below can claim it, and
      // with it on it is treated as a communication failure.
      if (sa != null)
      {
        if (SecurityAccessDeniedExceptionIsCommunicationFailure)
        {
          logIt = true;                    // drop to communication failure handling
        }
        else
        {
          Log.LogErr(ex, "Security access denied in {0}", StringOrUnknown(callDescription));
          return ContentAccessorError.SECURITY_FAILURE;
        }
      }

      System.ServiceModel.CommunicationException commExcep = ex as System.ServiceModel.CommunicationException;
      if (commExcep != null)
      {
        logIt = true;                    // drop to communication failure handling
      }

      // TimeoutException is not a CommunicationException, so it needs its own test; e.g. a
      // timed-out call skips every earlier branch, sets logIt, is logged as a warning and returns
      // COMMUNICATION_FAILURE.
      System.TimeoutException ceTimeout = ex as System.TimeoutException;
      if (ceTimeout != null)
      {
        logIt = true;                    // drop to communication failure handling
      }

      if (logIt)
      {
        // Communication failures are logged as warnings, not errors, unlike every other outcome in
        // this method.
        Log.LogWarn(ex, "Communication failure in {0}", StringOrUnknown(callDescription));
        return ContentAccessorError.COMMUNICATION_FAILURE;
      }
      else
      {
        // Anything not matched above, such as a NullReferenceException, is logged as an error and
        // reported as INTERNAL_ERROR.
        Log.LogErr(ex, "Unexpected exception in {0}", StringOrUnknown(callDescription));
        return ContentAccessorError.INTERNAL_ERROR;
      }
    }
    #endregion
    #region Internal Methods
    /// <summary>
    /// Turns a location string into a local file path: null or empty gives null, a string starting
    /// with a backslash is returned as is, a file URI gives its local path, and other schemes give
    /// null.
    /// </summary>
    internal static string FilePath(string URI)
    {
      if (string.IsNullOrEmpty(URI))
      {
        return null;
      }

      // Strings starting with a backslash, such as UNC paths, are taken as paths already and never
      // parsed as URIs.
      if (URI[0] == '\\')
      {
        return URI;
      }

      Uri uri2 = new Uri(URI);
      if (uri2.Scheme.ToLower() == "file")
      {
        return uri2.LocalPath;
      }

      // A non-file scheme such as http yields null, which GetImage then fails to open.
      return null;
    }

    //------------------------------------------------------------------------
    //  Get a Bitmap for an image e.g.
    //    SingleDesign.Summary.Thumbnail
    //    SingleDesign.Summary.Preview
    //    SingleDesign.Details.Images 
    //------------------------------------------------------------------------
    internal static System.Drawing.Image GetImage(string filename)
    {
      // Stays null unless Image.FromStream succeeds, so the catch block and the return see null on
      // every failure.
      System.Drawing.Image bm = null;

      // Null and empty names are rejected before FilePath, and the log says which of the two was
      // given.
      if ((filename == null) ||
          (filename.Length == 0))
      {
        Log.LogErr("ContentAccessorHelprs.GetImage() invalid file name: {0}", filename == null ? "<null>" : "<empty>");
        return null;
      }

      // get absolute path from a URI if necessary
      string fullPath = ContentAccessorHelpers.FilePath(filename);

      // FilePath may return null for a non-file URI; the FileStream constructor then throws, which
      // the catch below turns into a logged null result.
      try
      {
        // FileShare.Read lets other readers open the file at the same time, and the using block
        // closes the file as soon as its bytes are copied.
        using (FileStream fileStream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
          // the image keeps reading from its stream, so give it an in-memory copy that outlives the file stream
          byte[] imageBytes = new BinaryReader(fileStream).ReadBytes((int)fileStream.Length);
          bm = System.Drawing.Image.FromStream(new MemoryStream(imageBytes));
        }
      }
      catch (Exception ex)
      {
        // Any failure to open, read or decode the file is logged with the original name and yields
        // null; a returned image belongs to the caller, who must dispose it.
        Log.LogErr(ex, "ContentAccessorHelpers.GetImage() unable to get System.Drawing.Bitmap for specified image {0}", filename);
        if (bm != null)
        {
          bm.Dispose();
        }
        bm = null;
      }

      return bm;
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// Read from configuration on every access with a default of false, so a changed setting
    /// affects the next exception classified.
    /// </summary>
    private static bool SecurityAccessDeniedExceptionIsCommunicationFailure
    {
      get
      {
        return Cfg.GetBool("ContentAccessor", "SecurityAccessDeniedExceptionIsCommunicationFailure", false);
      }
    }

    /// <summary>
    /// Used for fault messages, where a missing message is logged as "null".
    /// </summary>
    private static string StringorNull(string s)
    {
      if (s == null)
      {
        return "null";
      }
      return s;
    }

    /// <summary>
    /// Used for call descriptions, where a missing description is logged as "UNKNOWN".
    /// </summary>
    private static string StringOrUnknown(string s)
    {
      if (s == null)
      {
        return "UNKNOWN";
      }
      return s;
    }
    #endregion
  }

}
