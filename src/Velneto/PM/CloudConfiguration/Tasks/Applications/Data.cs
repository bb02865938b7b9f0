using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Http;
using WebClient = Velneto.RetailPlatform.Http.WebClient;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
  /// <summary>
  /// Images for each button state, instantiated and filled from downloaded JSON data. 
  /// </summary>
  [DataContract]
  class ButtonStateImages
  {
    private Dictionary<String, CloudImage> _images = null;

    protected Dictionary<String, CloudImage> Images
    {
      get { return _images ?? (_images = new Dictionary<String, CloudImage>()); }
    }

    protected CloudImage GetImage(String key)
    {
      return !Images.ContainsKey(key) ? null : Images[key];
    }

    /// <summary>
    /// CloudImage used when the button is in the up state.
    /// </summary>
    [DataMember(Name = "up")]
    public CloudImage Up
    {
      get { return GetImage("Up"); }
      set { Images["Up"] = value; }
    }

    /// <summary>
    /// CloudImage used when the button is in the down state.
    /// </summary>
    [DataMember(Name = "down")]
    public CloudImage Down
    {
      get { return GetImage("Down"); }
      set { Images["Down"] = value; }
    }

    /// <summary>
    /// CloudImage used when the button is in the disabled state.
    /// </summary>
    [DataMember(Name = "disabled")]
    public CloudImage Disabled
    {
      get { return GetImage("Disabled"); }
      set { Images["Disabled"] = value; }
    }

    /// <summary>
    /// CloudImage used when the button is in the highlighted (or focused) state.
    /// </summary>
    [DataMember(Name = "highlighted")]
    public CloudImage Highlighted
    {
      get { return GetImage("Highlighted"); }
      set { Images["Highlighted"] = value; }
    }

    public IEnumerable<LocalizedImage> Download(FileName name)
    {
      var downloads = new List<LocalizedImage>();
      CloudImage image = null;
      FileName fn = null;
      foreach (var kvp in Images.Where(i => i.Value != null))
      {
        image = kvp.Value;
        fn = name.Copy();
        fn.ButtonState = kvp.Key;
        downloads.AddRange(image.Download(fn));
      }

      return downloads;
    }
  }

  /// <summary>
  /// Custom defined data describing a single cloud-based image resource.
  /// </summary>
  [DataContract]
  class CloudImage
  {
    public CloudImage()
    {
      Resources = new Dictionary<string, LocalizedImage>();
    }

    [DataMember]
    public Dictionary<string, LocalizedImage> Resources { get; set; }

    public IEnumerable<LocalizedImage> Download(FileName name)
    {
      var downloads = new List<LocalizedImage>();
      LocalizedImage image = null;
      FileName fn = null;
      foreach (var lang in Resources)
      {
        image = lang.Value;
        try
        {
          fn = name.Copy();
          fn.Locale = lang.Key;
          image.Download(fn);
          downloads.Add(image);
        }
        catch (Exception err)
        {
          _log.LogErr("Download() failed to download - ", err.Message);
        }
      }

      return downloads;
    }

    private static LoggingHelper _log = new LoggingHelper(nameof(CloudImage));
  }

  /// <summary>
  /// Custom data describing a localized image defined in downloaded JSON. 
  /// </summary>
  [DataContract]
  class LocalizedImage
  {
    private ILoggingHelper _log;

    protected ILoggingHelper Log => _log ?? (_log = new LoggingHelper("CloudConfiguration." + nameof(LocalizedImage)));

    internal class HttpResponseData
    {
      public string Etag;

      public string MimeType;

      public bool IsSuccess
      {
        get { return (Status == HttpStatusCode.OK) && (Errors == null || Errors.Count < 1); }
      }

      public HttpStatusCode Status = HttpStatusCode.OK;

      public List<Exception> Errors = new List<Exception>();

    }

    /// <summary>
    /// Cache of the results from a HEAD request.
    /// </summary>
    private HttpResponseData _headRequestResult = null;

    protected HttpResponseData HeadRequestResult
    {
      get
      {
        if (_headRequestResult == null && !String.IsNullOrWhiteSpace(Url))
          MakeHeadRequest();
        return _headRequestResult;
      }
      set { _headRequestResult = value; }
    }

    protected void HandleWebException(WebException err, out HttpStatusCode httpStatus, out string errorMessage, List<Exception> errors)
    {
      httpStatus = HttpStatusCode.OK;
      errorMessage = null;
      if (errors == null)
        errors = new List<Exception>();

      if (err.Status == WebExceptionStatus.ProtocolError)
      {
        try
        {
          var sb = new System.Text.StringBuilder();
          using (var responseReader = new StreamReader(err.Response.GetResponseStream()))
          using (var stringWriter = new StringWriter(sb))
            stringWriter.Write(responseReader.ReadToEnd());

          httpStatus = ((HttpWebResponse) err.Response).StatusCode;
          string innerMessage = null;
          var innerStatus = HttpStatusCode.OK;
          if (err.InnerException != null && err.InnerException is WebException)
          {
            HandleWebException((WebException) err.InnerException, out innerStatus, out innerMessage, errors);
            if (!String.IsNullOrEmpty(innerMessage))
              sb.Append(Environment.NewLine + "Inner exception: " + innerMessage);

            if (httpStatus == HttpStatusCode.OK && innerStatus != HttpStatusCode.OK)
              httpStatus = innerStatus;
          }

          errorMessage = sb.ToString();
        }
        catch (Exception readError)
        {
          errors.Add(readError);
        }
      }
      else
        errorMessage = err.Message;
    }

    protected void MakeHeadRequest()
    {
      if (_headRequestResult != null)
        return;

      var response = new HttpResponseData();
      try
      {
        var request = WebRequest.Create(Url);
        request.Method = "HEAD";
        using (var getResponse = request.GetResponse())
        {
          var header = getResponse.Headers.AllKeys.FirstOrDefault(h => String.Compare(h, "etag", StringComparison.OrdinalIgnoreCase) == 0);
          if (!String.IsNullOrWhiteSpace(header))
            response.Etag = getResponse.Headers[header];

          if (!String.IsNullOrWhiteSpace(getResponse.ContentType))
            response.MimeType = getResponse.ContentType;
        }
      }
      catch (WebException webError)
      {
        HttpStatusCode httpStatus;
        string errorMessage;
        HandleWebException(webError, out httpStatus, out errorMessage, response.Errors);
      }
      catch (Exception error)
      {
        response.Errors.Add(error);
      }
      finally
      {
        HeadRequestResult = response;
      }
    }

    /// <summary>
    /// URL where the image is located.
    /// </summary>
    [DataMember]
    public string Url { get; set; }

    /// <summary>
    /// Internal unverifiable version hash assigned by the CDN
    /// </summary>
    private string _etag = null;

    [DataMember]
    public string Etag
    {
      get
      {
        if (_etag == null && HeadRequestResult != null)
          _etag = HeadRequestResult.Etag;
        return _etag;
      }
      set { _etag = value; }
    }

    /// <summary>
    /// File name object that handles construction of the download file from the URL name, 
    /// locale, platform, device and screen information set by the website that provided the file.
    /// </summary>
    [DataMember]
    public FileName DownloadFileName { get; set; }

    /// <summary>
    /// Optional result details from the most recent HTTP (GET) request.
    /// </summary>
    [IgnoreDataMember]
    public HttpResponseData Response { get; set; }


    public void Download(FileName name)
    {
      //skip the download if the previous download was successful.
      if (Response != null && (Response.Errors == null || Response.Errors.Count < 1) && Response.Status == HttpStatusCode.OK)
        return;

      if (String.IsNullOrWhiteSpace(name.MimeType))
        name.MimeType = HeadRequestResult.MimeType;

      Response = null;

      var tempEtag = _etag;
      var serverEtag = HeadRequestResult.Etag;
      var fileExists = File.Exists(name.QualifiedName);
      Log.LogInfo("Download - current Etag = {0}, server Etag = {1}, file exists = {2}", tempEtag ?? "NULL", serverEtag ?? "NULL", fileExists);
      //reuse the existing file if the ETag hasn't changed and it exists on the PC
      if (tempEtag != null && tempEtag == serverEtag && fileExists)
      {
        DownloadFileName = name;
        Response = new HttpResponseData();
        return;
      }

      WebClient client = null;
      try
      {
        client = new WebClient {AcceptCompressedResponse = true};
        client.DownloadFile(Url, name.QualifiedName);
        Response = new HttpResponseData();
      }
      catch (WebException webErr)
      {
        Log.LogErr("WebException in Download()!  URL = {0}, Filename = {1}, Exception {2}", Url, name.QualifiedName, webErr.ToString());
        Response = new HttpResponseData();
        HttpStatusCode httpStatus;
        string errorMessage;
        HandleWebException(webErr, out httpStatus, out errorMessage, Response.Errors);
        Response.Status = httpStatus;
        Response.Errors.Add(new WebException(errorMessage ?? webErr.Message, webErr));
      }
      catch (Exception err)
      {
        Log.LogErr("Exception in Download()!  URL = {0}, Filename = {1}, Exception {2}", Url, name.QualifiedName, err.ToString());
        Response = new HttpResponseData();
        Response.Errors.Add(err);
      }

      if (0 < Response.Errors.Count)
        return;

      //get the Etag and mime type for the file from the response headers
      Etag = client.ResponseHeaders.AllKeys.Contains("etag", StringComparer.OrdinalIgnoreCase) 
        ? client.ResponseHeaders[ client.ResponseHeaders.AllKeys.First((h) => String.Compare(h, "etag", true) == 0)] 
        : null;
      Response.Etag = Etag;
      DownloadFileName = name;
      DownloadFileName.MimeType = client.ResponseHeaders.AllKeys.Contains("content-type", StringComparer.OrdinalIgnoreCase) 
        ? client.ResponseHeaders[ client.ResponseHeaders.AllKeys.First((h) => String.Compare(h, "content-type", true) == 0) ] 
        : null;
      Response.MimeType = DownloadFileName.MimeType;
    }

  }

  /// <summary>
  /// Base class for all resources.
  /// </summary>
  [DataContract]
  public abstract class Resource
  {
    [DataMember(Name = "key")]
    public string Key { get; set; }
  }

  /// <summary>
  /// Text Resource.
  /// </summary>
  [DataContract]
  public class TextResource : Resource
  {
    [DataMember(Name = "localizedText")]
    public Dictionary<string, string> LocalizedStrings { get; set; }
  }
}
