/*
 * Exposes biometric ID image operations as a REST service using the WCF web programming model.
 * Requests are relayed to a backend implementation client and, for uploads, also to an upload
 * client. Each public operation builds a call label and passes a delegate to Do. Do numbers the
 * request, logs entry and exit, and turns any escaping exception or backend fault into a
 * WebFaultException carrying a BiometricIDServiceResponse with its Error set. The _impl methods
 * open their own backend clients and close them in finally blocks, so exceptions reach Do only
 * after cleanup. The logger and the request counter are static and shared by every instance.
 */
namespace RESTBiometricIDService
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using System.ServiceModel;
  using System.ServiceModel.Dispatcher;
  using System.ServiceModel.Web;
  using System.IO;
  using System.Net;

  using Velneto.RetailPlatform.Instrumentation;

  using BiometricIDServiceSchema;
  using RpBiometricIDServiceImplRef.Types;
  using RpUploadServiceImplRef.Types;

  /// <summary>
  /// ServiceKnownType lets the serializer handle BiometricIDServiceResponse wherever it appears,
  /// including as the detail of the declared faults.
  /// </summary>
  [ServiceContract]
  [ServiceKnownType(typeof(BiometricIDServiceResponse))]
  public interface IRESTBiometricIDService
  {
    /// <summary>
    /// Both query values are bound from the URI template by name; a missing one arrives as null and
    /// is forwarded unchanged.
    /// </summary>
    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "BiometricIDs/availableDocumentTypes?countryCode={countryCode}&language={language}")]
    [FaultContract(typeof(BiometricIDServiceResponse))]
    BiometricIDServiceResponse AvailableDocumentTypes(string countryCode, string language);

    /// <summary>
    /// The Stream parameter receives the raw request body, and the rest come from the query string.
    /// sizeInBytes and ageBracketIndex must parse as long and int, or the request fails before
    /// reaching the method.
    /// </summary>
    [OperationContract]
    [WebInvoke(Method = "POST", UriTemplate = "BiometricIDs/upload?replace={replaceId}&size={sizeInBytes}&checksum={checksum}&documentType={documentType}&countryCode={countryCode}&ageBracketIndex={ageBracketIndex}")]
    [FaultContract(typeof(BiometricIDServiceResponse))]
    BiometricIDServiceResponse Upload(string replaceId, long sizeInBytes, string checksum, string documentType, string countryCode, int ageBracketIndex, System.IO.Stream stream);

    /// <summary>
    /// Returning Stream sends the bytes as the body without serialization, so the content type has
    /// to be set by hand in Preview_impl.
    /// </summary>
    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "BiometricIDs/{id}/preview?maxWidth={maxWidth}&maxHeight={maxHeight}")]
    [FaultContract(typeof(BiometricIDServiceResponse))]
    System.IO.Stream Preview(string id, uint maxWidth, uint maxHeight);

    /// <summary>
    /// The {Id} path segment binds to the Id parameter; quantity and doOverride must parse as int
    /// and bool.
    /// </summary>
    [OperationContract]
    [WebInvoke(Method = "PUT", UriTemplate = "BiometricIDs/{Id}/order?claimId={claimId}&quantity={quantity}&doOverride={doOverride}")]
    [FaultContract(typeof(BiometricIDServiceResponse))]
    BiometricIDServiceResponse OrderBiometricID(string Id, int quantity, bool doOverride, string claimId);
  }

  public class RESTBiometricIDServiceClass : IRESTBiometricIDService
  {
    /// <summary>
    /// Created on first use by the Log property rather than at type load.
    /// </summary>
    private static ITraceLoggingHelper mLog = null;
    /// <summary>
    /// Shared counter behind NextReqNum; incremented atomically, so concurrent requests get
    /// distinct numbers starting at 1.
    /// </summary>
    private static long mReqNum = 0;

    private static ITraceLoggingHelper Log
    {
      get
      {
        if (mLog == null)
        {
          mLog = new SimpleTraceLoggingHelper("BIS");
        }
        return mLog;
      }
    }

    private static long NextReqNum
    {
      get
      {
        return System.Threading.Interlocked.Increment(ref mReqNum);
      }
    }

    /// <summary>
    /// Swallows any exception from Close so that, when called from a finally block, it cannot
    /// replace the exception already propagating.
    /// </summary>
    private static void Close(BiometricIDServiceImplClient client)
    {
      if (client != null)
      {
        try
        {
          client.Close();
        }
        catch { }
      }
    }

    private static void Close(UploadServiceImplClient client)
    {
      if (client != null)
      {
        try
        {
          client.Close();
        }
        catch { }
      }
    }

    /// <summary>
    /// Returns the literal text "null" so log labels tell a missing value apart from an empty
    /// string.
    /// </summary>
    private string StringOrNull(string s)
    {
      if (s == null)
      {
        return "null";
      }
      return s;
    }

    /// <summary>
    /// Mutates resp in place and returns the same object. It only touches the image's BaseURI,
    /// built from the "BiometricIDs" segment and the image Id; responses without an image pass
    /// through unchanged.
    /// </summary>
    private static BiometricIDServiceResponse FillInBaseURIs(BiometricIDServiceResponse resp)
    {
      if (resp.BiometricIDImage != null)
      {
        resp.BiometricIDImage.BaseURI = Velneto.RetailPlatform.SOA.Common.BaseURI.Get("BiometricIDs", resp.BiometricIDImage.Id);
      }
      return resp;
    }

    // used for exceptions that are caught in the Rest (this) layer
    void ThrowErrorResponse(Exception ex, long callnum, string call)
    {
      // Logs with the request number so the entry can be matched to Do's Entering and Leaving
      // lines.
      Log.LogException(ex, "[{0}] {1}", callnum, call);

      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      resp.Error = new BiometricIDServiceError();

      // The client gets a fixed code with the raw exception message and always a 500 status.
      resp.Error.ErrorCode = "Exception Caught";
      resp.Error.Message = ex.Message;
      resp.Error.RequestURI = Velneto.RetailPlatform.SOA.Common.CurrentRequest.URI;

      throw new WebFaultException<BiometricIDServiceResponse>(resp, HttpStatusCode.InternalServerError);
    }

    // used for exceptions that are caught in the Rest (this) layer, being passed
    // up from the UploadService
    void ThrowErrorResponse(FaultException<UploadServiceImplFault> fex, long callnum, string call)
    {
      // Logs the upstream error class and code before discarding the class; only the code reaches
      // the client.
      Log.LogErr("[{0}] {1}: Fault Exception (errclass = {2}) (errcode = {3}): {4}",
                 callnum, call, fex.Detail.ErrClass, fex.Detail.ErrCode, fex.Detail.Message);

      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      resp.Error = new BiometricIDServiceError();

      resp.Error.ErrorCode = fex.Detail.ErrCode.ToString();
      resp.Error.Message = fex.Detail.Message;
      resp.Error.RequestURI = Velneto.RetailPlatform.SOA.Common.CurrentRequest.URI;

      // any problem from this upstream service is considered an internal error
      throw new WebFaultException<BiometricIDServiceResponse>(resp, HttpStatusCode.InternalServerError);
    }

    /// <summary>
    /// Unlike the upload-fault overload, this one picks the HTTP status from the fault's error
    /// class via GetStatusCode instead of always using 500.
    /// </summary>
    void ThrowErrorResponse(FaultException<BiometricIDImplFault> fex, long callnum, string call)
    {
      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      resp.Error = new BiometricIDServiceError();

      resp.Error.ErrorCode = fex.Detail.ErrCode.ToString();
      resp.Error.Message = fex.Detail.Message;
      resp.Error.RequestURI = Velneto.RetailPlatform.SOA.Common.CurrentRequest.URI;

      throw new WebFaultException<BiometricIDServiceResponse>(resp, GetStatusCode(fex));
    }

    /// <summary>
    /// Returns a generic "Internal Error" message with the ErrUnknown code, so the exception text
    /// is only logged, not sent to the client.
    /// </summary>
    void ThrowErrorResponse(Exception ex, string summary)
    {
      Log.LogException(ex, summary);

      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      resp.Error = new BiometricIDServiceError();

      resp.Error.ErrorCode = BiometricIDImplError.ErrUnknown.ToString();
      resp.Error.Message = "Internal Error";
      resp.Error.RequestURI = Velneto.RetailPlatform.SOA.Common.CurrentRequest.URI;

      throw new WebFaultException<BiometricIDServiceResponse>(resp, HttpStatusCode.InternalServerError);
    }

    /// <summary>
    /// For validation failures the caller detects itself. The log line is summary and message
    /// joined directly, e.g. the Upload call label followed by "no data to upload".
    /// </summary>
    void ThrowErrorResponse(string errorCode, string message, System.Net.HttpStatusCode status, string summary)
    {
      Log.LogErr(summary + message);

      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      resp.Error = new BiometricIDServiceError();

      resp.Error.ErrorCode = errorCode;
      resp.Error.Message = message;
      resp.Error.RequestURI = Velneto.RetailPlatform.SOA.Common.CurrentRequest.URI;

      throw new WebFaultException<BiometricIDServiceResponse>(resp, status);
    }

    /// <summary>
    /// Maps the fault's error class to an HTTP status. For example, ErrClassNotFound gives 404, and
    /// both invalid classes give 400. Any unlisted class is logged as a warning and treated as 500.
    /// </summary>
    private HttpStatusCode GetStatusCode(FaultException<BiometricIDImplFault> fex)
    {
      HttpStatusCode code;

      switch (fex.Detail.ErrClass)
      {
        case BiometricIDErrorClass.ErrClassInvalid:
          code = HttpStatusCode.BadRequest;
          break;
        case BiometricIDErrorClass.ErrClassInvalidDocument:
          code = HttpStatusCode.BadRequest;
          break;
        case BiometricIDErrorClass.ErrClassNotFound:
          code = HttpStatusCode.NotFound;
          break;
        case BiometricIDErrorClass.ErrClassInternal:
          code = HttpStatusCode.InternalServerError;
          break;
        default:
          Log.LogWarn("Unrecognize ErrorClass {0} returned in Fault from Impl Service", fex.Detail.ErrClass);
          code = HttpStatusCode.InternalServerError;
          break;
      }

      return code;
    }

    /// <summary>
    /// Common wrapper for the operations. It assigns a request number, opens a backend client for
    /// the delegate, and converts every failure into a WebFaultException. Every failure path
    /// throws, so callers never see a partial result.
    /// </summary>
    private T Do<T>(Func<BiometricIDServiceImplClient, T> implementation, string callstr)
    {
      // to be used to match logging across this layer, the upstream service layer, and the device client
      long reqnum = RESTBiometricIDServiceClass.NextReqNum;

      Log.LogDebug("[{0}] Entering {1}", reqnum, callstr);
      BiometricIDServiceImplClient impl = null;

      try
      {
        // setup nested exception handling -- First catch the FaultExceptions. They should be caught and handled
        // close to the problem, but just in case, catch all of them here.

        // Then catch all Exceptions.

        impl = new BiometricIDServiceImplClient();
        // The delegate's result is returned straight through; the finally block still closes impl
        // and logs Leaving.
        return implementation.Invoke(impl);
      }
      catch (WebFaultException<BiometricIDServiceResponse>)
      {
        // This catch must come first. WebFaultException is itself an Exception, so without it the
        // 400 errors raised in Upload_impl would be caught below and rewrapped as 500 "Exception
        // Caught".
        throw;
      }
      catch (FaultException<UploadServiceImplFault> fex)
      {
        ThrowErrorResponse(fex, reqnum, callstr);
      }
      catch (FaultException<BiometricIDImplFault> fex)
      {
        ThrowErrorResponse(fex, reqnum, callstr);
      }
      catch (Exception ex)
      {
        ThrowErrorResponse(ex, reqnum, callstr);
      }
      finally
      {
        // Runs on both success and failure, after any ThrowErrorResponse has thrown, so the client
        // is closed and exit is logged either way.
        Close(impl);
        Log.LogDebug("[{0}] Leaving {1}", reqnum, callstr);
      }
      
      // Never reached at run time, because every catch above throws; it exists because the
      // compiler cannot see that ThrowErrorResponse always throws.
      return default(T);
    }

    /// <summary>
    /// Stream variant of Do. Before throwing, it switches the response format to JSON when the
    /// Accept header mentions json. This lets the fault body come out as JSON even though the
    /// operation normally returns raw bytes.
    /// </summary>
    private Stream DoStream(Func<BiometricIDServiceImplClient, Stream> implementation, string callstr)
    {
      // to be used to match logging across this layer, the upstream service layer, and the device client
      long reqnum = RESTBiometricIDServiceClass.NextReqNum;

      Log.LogDebug("[{0}] Entering {1}", reqnum, callstr);
      BiometricIDServiceImplClient impl = null;

      try
      {
        impl = new BiometricIDServiceImplClient();
        return implementation.Invoke(impl);
      }
      catch (FaultException<BiometricIDImplFault> fex)
      {
        string acceptHeader = WebOperationContext.Current.IncomingRequest.Accept;
        // Case-insensitive substring test: "application/json" matches, while "text/html" leaves
        // the default format in place.
        if (acceptHeader != null && acceptHeader.ToLower().Contains("json"))
        {
          WebOperationContext.Current.OutgoingResponse.Format = WebMessageFormat.Json;
        }
        ThrowErrorResponse(fex, reqnum, callstr);
      }
      catch (Exception ex)
      {
        string acceptHeader = WebOperationContext.Current.IncomingRequest.Accept;
        if (acceptHeader != null && acceptHeader.ToLower().Contains("json"))
        {
          WebOperationContext.Current.OutgoingResponse.Format = WebMessageFormat.Json;
        }
        ThrowErrorResponse(ex, reqnum, callstr);
      }
      finally
      {
        Close(impl);
        Log.LogDebug("[{0}] Leaving {1}", reqnum, callstr);
      }

      // Unreachable for the same reason as in Do; every catch throws.
      return null;
    }


    // ---------------------------------------------------

    public BiometricIDServiceResponse AvailableDocumentTypes(string countryCode, string language)
    {
      // The label is used only in Do's log lines and error logging, not in the response.
      string call = String.Format("AvailableDocumentTypes({0},{1})", countryCode, language);
      return Do<BiometricIDServiceResponse>(
        delegate(BiometricIDServiceImplClient client)
        {
          return AvailableDocumentTypes_impl(countryCode, language, client);
        },
        call);
    }

    /// <summary>
    /// Converts the backend's country-to-document-types dictionary into the response schema. It
    /// opens its own client, impl, and closes it in finally. Communication failures propagate to
    /// Do, which reports them as 500.
    /// </summary>
    BiometricIDServiceResponse AvailableDocumentTypes_impl(string countryCode, string language, BiometricIDServiceImplClient client)
    {
      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      BiometricIDServiceImplClient impl = new BiometricIDServiceImplClient();

      string call = String.Format("AvailableDocumentTypes({0})", StringOrNull(countryCode));

      // This impl service call can fail due to any sort of communication problem, just let it go.
      // If it throws, let this fall up to a bigger catch -- above.
      try
      {
        // call basic/impl service
        Dictionary<String, BiometricIDDocumentType[]> cDocTypes = impl.AvailableDocumentTypes(countryCode, language);

        // copy that service response into the response object
        resp.AvailableDocumentTypes = new AvailableDocumentTypes();
        foreach (KeyValuePair<String, BiometricIDDocumentType[]> entry in cDocTypes)
        {
          DocumentTypesItems docCountry = new DocumentTypesItems();
          docCountry.CountryCode = entry.Key;
          // Uses the first document type's localized country name. For example, a "US" entry with
          // an empty array falls back to "US" and gets an empty DocumentTypes list.
          docCountry.LocalizedCountryName = entry.Value.Length > 0 ? entry.Value[0].LocalizedCountryName : entry.Key;
          docCountry.DocumentTypes = new DocumentTypes();
          resp.AvailableDocumentTypes.Add(docCountry);

          foreach (BiometricIDDocumentType serviceDocType in entry.Value)
          {
            DocumentTypeItem docType = new DocumentTypeItem();
            docType.AgeBrackets = new AgeBrackets();
            // Copies the age brackets in their given order. This matters because Upload refers to
            // a bracket by ageBracketIndex.
            docType.AgeBrackets.AddRange(serviceDocType.AgeBrackets);
            docType.DocumentType = serviceDocType.DocumentType;
            docType.LocalizedDocumentName = serviceDocType.LocalizedDocumentName;
            docCountry.DocumentTypes.Add(docType);
          }
        }
      }
      finally
      {
        Close(impl);
      }

      return resp;
    }


    // ---------------------------------------------------

    public BiometricIDServiceResponse Upload(string replaceId, long sizeInBytes, string checksum, string documentType, string countryCode, int ageBracketIndex, System.IO.Stream stream)
    {
      // Logs every upload argument except the body stream.
      string call = String.Format("Upload({0},{1},{2},{3},{4},{5})", replaceId, sizeInBytes, checksum, documentType, countryCode, ageBracketIndex);
      return Do<BiometricIDServiceResponse>(
        delegate(BiometricIDServiceImplClient client)
        {
          return Upload_impl(replaceId, sizeInBytes, checksum, documentType, countryCode, ageBracketIndex, stream, client);
        },
        call);
    }

    /// <summary>
    /// Validates the request, pushes the body to the upload service, and then creates or updates
    /// the image record through the backend. It returns the image with its BaseURI filled in.
    /// </summary>
    BiometricIDServiceResponse Upload_impl(string replaceId, long sizeInBytes, string checksum, string documentType, string countryCode, int ageBracketIndex, System.IO.Stream stream, BiometricIDServiceImplClient client)
    {
      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();

      string contentType = null;
      try
      {
        // The header lookup is guarded so that a failure is only logged and leaves contentType
        // null. That null is then rejected below.
        contentType = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.ContentType];
      }
      catch (Exception e)
      {
        Log.LogConcern("Upload() could not get ContentType header from message: {0}", e.Message);
      }

      string call = String.Format("Upload({0}, {1}, {2}, {3})", StringOrNull(replaceId), sizeInBytes, StringOrNull(checksum), StringOrNull(contentType));
      Log.LogDebug("Entering {0}", call);
            
      // ThrowErrorResponse throws, so execution stops here with a 400. Do passes that fault
      // through unchanged.
      if (contentType == null || contentType.Length == 0)
      {
        ThrowErrorResponse("INVALID_CONTENT_TYPE", "null or empty ContentType", HttpStatusCode.BadRequest, call);
      }

      if (stream == null)
      {
        ThrowErrorResponse("NO_DATA", "no data to upload", HttpStatusCode.BadRequest, call);
      }

      UploadServiceImplClient upload = null;
      BiometricIDServiceImplClient impl = null;
      string resourceId = null;
      string name, hash;

      try
      {
        upload = new UploadServiceImplClient();
        impl = new BiometricIDServiceImplClient();

        BiometricIDImage replaceObj = null; // whether a file to be replaced or a new file

        // A replace request first loads the existing record. If it doesn't exist, the backend's
        // fault maps through GetStatusCode, for example to 404. If the lookup returns null
        // instead, the create path below is taken.
        if (replaceId != null)
        {
          replaceObj = impl.GetBiometricIDImage(replaceId);
        }

        // upload file from HTTP client to upload service
        resourceId = upload.Upload(checksum, contentType, replaceObj == null ? null : replaceObj.SourceImageResourceId, sizeInBytes, stream, out name, out hash);

        // either create or update BiometricID file using impl layer
        if (replaceObj == null)
        {
          // The new record points at the resource id the upload service just returned, so the
          // upload must succeed first.
          resp.BiometricIDImage = impl.Create(documentType, countryCode, ageBracketIndex, resourceId);
        }
        else
        {
          resp.BiometricIDImage = impl.Update(replaceId, documentType, countryCode, ageBracketIndex, resourceId);
        }

        FillInBaseURIs(resp);
      }
      finally
      {
        // Both clients are closed whether the upload or the create/update succeeded or threw.
        Close(upload);
        Close(impl);
      }

      // Reads the Id and BaseURI set by the create or update and FillInBaseURIs.
      Log.LogDebug("Leaving {0} (id = {1}) (base uri = {2})", call, resp.BiometricIDImage.Id, resp.BiometricIDImage.BaseURI);

      return resp;
    }

    // ---------------------------------------------------

    public Stream Preview(string id, uint maxWidth, uint maxHeight)
    {
      // Preview goes through the same Do wrapper as the other operations, with Stream as the
      // result type.
      string call = String.Format("Preview({0},{1},{2})", id, maxWidth, maxHeight);
      return Do<Stream>(
          delegate(BiometricIDServiceImplClient client)
          {
            return Preview_impl(id, maxWidth, maxHeight, client);
          },
          call);
    }

    // ---------------------------------------------------

    private Stream Preview_impl(string id, uint maxWidth, uint maxHeight, BiometricIDServiceImplClient client)
    {
      // Built but not logged anywhere in this method.
      string call = String.Format("Preview({0}, {1}, {2})", StringOrNull(id), maxWidth, maxHeight);

      // Holds the compressed image bytes returned by the backend; the MemoryStream below wraps
      // them for the response.
      byte[] CompressedImg = null;
      Stream stream = null;
      BiometricIDServiceImplClient impl = new BiometricIDServiceImplClient();

      try
      {
        // get compressed byte array from impl layer
        CompressedImg = impl.Preview(id, maxWidth, maxHeight);

        // create a memory stream (wrapper around byte array)
        stream = new MemoryStream(CompressedImg);

        // communicate content type to client
        WebOperationContext.Current.OutgoingResponse.ContentType = "image/jpeg";
      }
      catch (FaultException<BiometricIDImplFault> fex)
      {
        // Before the fault goes back up to Do, the response format is switched to JSON when the
        // client's Accept header asks for it.
        string acceptHeader = WebOperationContext.Current.IncomingRequest.Accept;
        if (acceptHeader != null && acceptHeader.ToLower().Contains("json"))
        {
          WebOperationContext.Current.OutgoingResponse.Format = WebMessageFormat.Json;
        }
        throw fex;
      }
      catch (Exception ex)
      {
        // Same Accept-header check for any other exception, which Do then reports as a 500.
        string acceptHeader = WebOperationContext.Current.IncomingRequest.Accept;
        if (acceptHeader != null && acceptHeader.ToLower().Contains("json"))
        {
          WebOperationContext.Current.OutgoingResponse.Format = WebMessageFormat.Json;
        }
        throw ex;
      }
      finally
      {
        Close(impl);
      }

      // The caller (ultimately the service host) owns and reads this stream; it is not disposed
      // here.
      return stream;
    }

    // ---------------------------------------------------

    public BiometricIDServiceResponse OrderBiometricID(string id, int quantity, bool doOverride, string claimId)
    {
      // The label records all four order arguments for Do's entry and exit logs.
      string call = String.Format("OrderBiometricID({0},{1},{2},{3})", id, quantity, doOverride, claimId);
      return Do<BiometricIDServiceResponse>(
          delegate(BiometricIDServiceImplClient client)
          {
            return OrderBiometricID_impl(id, quantity, doOverride, claimId, client);
          },
          call);
    }

    /// <summary>
    /// Places an order through the backend and returns a response whose only field set is OrderId.
    /// Backend faults reach Do, which maps their class to a status.
    /// </summary>
    BiometricIDServiceResponse OrderBiometricID_impl(string id, int quantity, bool doOverride, string claimId, BiometricIDServiceImplClient client)
    {
      string call = String.Format("Order({0}, {1}, {2}, {3})", StringOrNull(id), quantity, doOverride, claimId);

      BiometricIDServiceResponse resp = new BiometricIDServiceResponse();
      BiometricIDServiceImplClient impl = new BiometricIDServiceImplClient();

      try
      {
        // The backend's returned order identifier is copied as-is; no BiometricIDImage is set, so
        // FillInBaseURIs is not needed.
        resp.OrderId = impl.OrderBiometricID(id, quantity, doOverride, claimId);
      }
      finally
      {
        // Closes the backend client even when the order call throws, before the exception reaches
        // Do.
        Close(impl);
      }

      return resp;
    }
  }
}
