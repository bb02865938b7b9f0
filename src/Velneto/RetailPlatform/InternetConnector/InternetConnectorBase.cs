/*
 * Wraps a configured remote service behind login, web authentication, contacts, status and photo
 * operations, and sends each call through DoMethod. DoMethod builds an InternetRequest from the
 * configuration key CfgBaseKey and the current state, then wraps the result in ResponseData. A
 * private list of name/value state entries is the shared store. Request building reads it through
 * the State handler, which is this object by default. Login, PreAuthentication,
 * AuthenticationEnded and PostAuthentication write each child element of the XML reply,
 * transformed by XSLT when a stylesheet is given, back into that list. A stored "MethodName" entry
 * overrides the action name DoMethod sends, so callers set it before a call and remove it after,
 * and CfgBaseKey must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.InternetConnector
{
  public abstract class InternetConnectorBase : IInternetConnector, IState, IWebAuthentication, ISocialNetwork
  {
    /// <summary>
    /// WinINet option number passed to InternetSetOption to end the current browser session; no
    /// buffer is sent with it.
    /// </summary>
    private const int INTERNET_OPTION_END_BROWSER_SESSION = 42;
    /// <summary>
    /// State token name that GetStateValue answers with seconds since the Unix epoch instead of a
    /// stored entry.
    /// </summary>
    private const string _UNIX_TIMESTAMP = "unix_timestamp";

    /// <summary>
    /// SetLastError lets a caller read the Win32 error after a failed call through
    /// Marshal.GetLastWin32Error; ClearInternetCache ignores the boolean result.
    /// </summary>
    [DllImport("wininet.dll", SetLastError = true)]
    private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);

    /// <summary>
    /// Static, so one epoch value serves every instance; DateTime.MinValue marks it as not yet
    /// built by UnixEraStart.
    /// </summary>
    static DateTime _unixEraStart = DateTime.MinValue;
    /// <summary>
    /// A fresh GUID per instance unless a subclass assigns it; it both names the config key that
    /// SecretKey reads and is returned for the "application_id" token.
    /// </summary>
    protected string _applicationId = Guid.NewGuid().ToString();
    /// <summary>
    /// Created on first use by StateDataCollection; SetStateData is the only method that adds, so
    /// each name has at most one entry.
    /// </summary>
    List<StateData> _stateDataCollection;

    private DateTime UnixEraStart // this value will never change so store it locally for future reference!!!
    {
      get
      {
        if (DateTime.MinValue == _unixEraStart)
        {
          _unixEraStart = new DateTime(1970, 1, 1);
        }

        return _unixEraStart;
      }
    }

    private List<StateData> StateDataCollection
    {
      get
      {
        if (_stateDataCollection == null)
        {
          _stateDataCollection = new List<StateData>();
        }

        return _stateDataCollection;
      }
    }

    /// <summary>
    /// Reads consumer_secret on each access from a key built from the application id, e.g. id abc
    /// gives key IPRConnectorSecure\abc; the value goes to every request and signature.
    /// </summary>
    protected virtual string SecretKey
    {
      get
      {
        return Cfg.GetString("IPRConnectorSecure\\" + _applicationId, "consumer_secret");
      }
    }

    /// <summary>
    /// Makes the connector its own token handler, so requests and ActionCfgData read state from
    /// this object until a caller assigns another IState.
    /// </summary>
    public InternetConnectorBase()
    {
      State = this;
    }

    /// <summary>
    /// Builds one request per call; the destination file name comes from state and is null if never
    /// set, and the proxy is copied only when one was assigned.
    /// </summary>
    private IInternetRequest CreateInternetRequest(string methodName, bool isSecure)
    {
      IInternetRequest internetRequest = new InternetRequest(SecretKey);

      internetRequest.ActionName = methodName;
      internetRequest.CfgBaseKey = CfgBaseKey;
      internetRequest.TokenHandler = State;
      internetRequest.IsSecure = isSecure;
      internetRequest.FileName = GetStateValue("destination_file_name");

      if (Proxy != null)
      {
        internetRequest.Proxy = Proxy;
      }

      return internetRequest;
    }

    protected virtual void CheckForIPRError(string iprResponse)
    {
      // implement if you want to do custom error checking that is particular
      // to this instance of the connector
    }

    /// <summary>
    /// Ends the WinINet session first. Then, only if the config flag delete_cached_cookies is true,
    /// it deletes cached cookies for each URL listed under cached_cookie_urls.
    /// </summary>
    protected void ClearInternetCache()
    {
      InternetSetOption(IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);

      if (DeleteCachedCookies)
      {
        foreach (string cachedUrl in CachedCookieURLs)
        {
          InternetCacheWrapper.DeleteCacheCookies(new Uri(cachedUrl), true, null);
        }
      }
    }

    /// <summary>
    /// Checks preconditions and lets a stored "MethodName" entry override methodName (Login sets it
    /// to "Login"). It then sends the request and returns its response even on error; the warning
    /// logs the passed-in name, which may differ from the one sent.
    /// </summary>
    protected virtual IInternetResponseData DoMethod(string methodName, bool isSecure)
    {
      if (string.IsNullOrEmpty(CfgBaseKey))
      {
        throw new InvalidOperationException("The CfgBaseKey property is null or empty.");
      }

      if (State == null)
      {
        throw new InvalidOperationException("The TokenHandler property has not been set.");
      }

      string name = GetStateValue("MethodName");

      if (string.IsNullOrEmpty(name))
      {
        name = methodName;
      }

      IInternetRequest internetRequest = CreateInternetRequest(name, isSecure);
      internetRequest.GetResponse();

      // Custom error checks run only after a transport success, so subclasses never see text from
      // a failed request.
      if (Error.NoError == internetRequest.LastError)
      {
        CheckForIPRError(internetRequest.ResponseText);
      }
      else
      {
        Logger.LogWarning("InternetConnectorBase", "DoMethod", "IInternetRequest.GetResponse() error happened with method named '{0}'.{1}error: {2}", methodName, Environment.NewLine, internetRequest.LastError);
      }

      return new ResponseData(internetRequest);
    }

    public virtual string CfgBaseKey
    {
      get;
      set;
    }

    public virtual string CfgBaseKeySettings
    {
      get;
      set;
    }

    /// <summary>
    /// The getter is protected, so outside code can swap the token handler but not read it;
    /// DoMethod throws if it is null.
    /// </summary>
    public virtual IState State
    {
      protected get;
      set;
    }

    public bool DeleteCachedCookies
    {
      get
      {
        // A missing value means false, so cookie deletion is opt-in per connector.
        return Cfg.ValueExists(CfgBaseKey, "delete_cached_cookies") ? Cfg.GetBool(CfgBaseKey, "delete_cached_cookies") : false;
      }
    }

    public string[] CachedCookieURLs
    {
      get
      {
        List<string> urls = new List<string>();
        // Each value under the cached_cookie_urls subkey is one URL; value names are ignored, and
        // a missing subkey gives an empty array.
        string cacheUrlKey = CfgBaseKey + "\\cached_cookie_urls";

        if (Cfg.KeyExists(cacheUrlKey))
        {
          string[] names = Cfg.GetValueNames(cacheUrlKey);

          foreach (string name in names)
          {
            urls.Add(Cfg.GetString(cacheUrlKey, name));
          }
        }

        return urls.ToArray();
      }
    }

    public string CurrentUserID
    {
      get
      {
        // GetStateValue returns null for a missing token, so this turns absence into an empty
        // string, which Logout tests.
        return GetStateValue("user_id") ?? string.Empty;
      }
    }

    public virtual ConnectorAuthentication AuthenticationMethod
    {
      get 
      {
        // ClientLogin is the result for a missing, empty or unparseable setting. Enum.TryParse
        // writes the enum default into authMethod on failure, hence the reset. It is
        // case-sensitive here, e.g. "Foo" or "clientlogin" gives ClientLogin.
        ConnectorAuthentication authMethod = ConnectorAuthentication.ClientLogin;

        if (Cfg.ValueExists(CfgBaseKey, "authentication_method"))
        {
          string authCfgString = Cfg.GetString(CfgBaseKey, "authentication_method");

          if (!string.IsNullOrEmpty(authCfgString) && !Enum.TryParse(authCfgString, out authMethod))
          {
            authMethod = ConnectorAuthentication.ClientLogin;
          }
        }

        return authMethod;
      }
    }

    public System.Net.IWebProxy Proxy
    {
      protected get;
      set;
    }

    /// <summary>
    /// A method counts as configured when a subkey of CfgBaseKey has exactly that name; the
    /// comparison is case-sensitive, so "logout" does not match "Logout".
    /// </summary>
    public bool MethodExists(string methodName)
    {
      string[] methodsConfigured = Cfg.GetSubKeyNames(CfgBaseKey);

      var result = from s in methodsConfigured
                   where s.Equals(methodName)
                   select s;

      return (result != null && 0 < result.Count());
    }
 
    /// <summary>
    /// Replaces rather than appends: every entry with this name is removed first, so a later lookup
    /// sees only the newest value.
    /// </summary>
    public void SetStateData(string token, string tokenValue)
    {
     // Remove dups.
      var r = from td in StateDataCollection
              where td.Name.Equals(token)
              select td.Name;

      if (r != null && 0 < r.Count())
      {
        RemoveStateDatas(r.ToArray());
      }

      StateDataCollection.Add(new StateData(token, tokenValue));
    }

    /// <summary>
    /// Removes every entry whose name matches any given token, and unknown tokens are ignored. The
    /// matches are copied to an array first because removing items while the query still enumerates
    /// the list would throw.
    /// </summary>
    public void RemoveStateDatas(params string[] tokens)
    {
      var r = from td in StateDataCollection
              join token in tokens on td.Name equals token
              select td;

      if (r != null && 0 < r.Count())
      {
        StateData[] stateDatas = r.ToArray();

        foreach (var td in stateDatas)
        {
          StateDataCollection.Remove(td);
        }
      }
    }

    public virtual void ClearState()
    {
      StateDataCollection.Clear();
    }

    /// <summary>
    /// Clears the WinINet session and sends the Login action as a secure request. It then drops
    /// username, password and MethodName from state whatever the outcome, and stores each child of
    /// the reply's root as a state entry.
    /// </summary>
    public virtual IInternetResponseData Login()
    {
      ClearInternetCache();

      // Set up the MethodName state data temporarily so we can do a custom login.
      SetStateData("MethodName", "Login");
      IInternetResponseData internetResponse = DoMethod("Login", true);
      RemoveStateDatas("username", "password", "MethodName");

      XElement xml = null;

      // When an XSLT file name is present the raw XML is transformed first; otherwise the raw
      // reply is parsed as is, and with neither key no state is written.
      if (internetResponse.Data.ContainsKey("XSLT_File_Name"))
      {
        string transformedXml = XmlTransformer.TransformXML((string)internetResponse.Data["XML_Response"], (string)internetResponse.Data["XSLT_File_Name"]);
        xml = XElement.Parse(transformedXml);
      }
      else if (internetResponse.Data.ContainsKey("XML_Response"))
      {
        xml = XElement.Parse((string)internetResponse.Data["XML_Response"]);
      }

      if (xml != null)
      {
        // Element children become name/value entries, while text directly under the root is stored
        // under the root's own name, e.g. <token>abc</token> gives token=abc.
        foreach (var node in xml.Nodes())
        {
          XElement node1 = node as XElement;
          XText node2 = node as XText;

          if (node1 != null)
          {
            SetStateData(node1.Name.LocalName, node1.Value);
          }
          else if (node2 != null)
          {
            SetStateData(node2.Parent.Name.LocalName, node2.Value);
          }
        }
      }

      return internetResponse;
    }

    /// <summary>
    /// Logs the caller's stack for tracing, skipping this frame. It calls the remote Logout only
    /// when that method is configured and a user_id is in state. It then always clears the WinINet
    /// session and all state; with no remote call an empty ResponseData is returned.
    /// </summary>
    public virtual IInternetResponseData Logout()
    {
      System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(1, true);
      Logger.LogInformation("InternetConnectorBase", "Logout", "enter: {0}.{1}{2}", CfgBaseKey, Environment.NewLine, st);
      SetStateData("MethodName", "Logout");
      IInternetResponseData internetResponse = new ResponseData();

      if (MethodExists("Logout") && !string.IsNullOrEmpty(CurrentUserID))
      {
        Logger.LogInformation("InternetConnectorBase", "Logout", "logging out {0}.{1}{2}", CfgBaseKey, Environment.NewLine, st);
        internetResponse = DoMethod("Logout", false);
      }

      RemoveStateDatas("MethodName");
      ClearInternetCache();
      ClearState();

      return internetResponse;
    }

    /// <summary>
    /// Unlike GetStateValue, this returns an empty string rather than null for a missing key, and
    /// it never answers computed tokens such as unix_timestamp.
    /// </summary>
    public string GetStateData(string key)
    {
      string value = "";

      // Just get the first match.
      var r = from t in StateDataCollection
              where t.Name.Equals(key)
              select t.Value;

      if (r != null && 0 < r.Count())
      {
        value = r.First();
      }

      return value;
    }

    public virtual string GetStateValue(string token)
    {
      return GetStateValue(token, null);
    }

    /// <summary>
    /// Some tokens are computed on each call instead of read from state; any other token returns
    /// the stored value or null. destinationString is not used here.
    /// </summary>
    public virtual string GetStateValue(string token, string destinationString)
    {
      string value = null;

      if (token.Equals("signature"))
      {
        // The same literal is returned for "signature" whatever the state holds.
        return "replace_with_signature";
      }
      else if (token.Equals("ticks_nonce"))
      {
        // Ticks of the local clock, written as a decimal string.
        value = DateTime.Now.Ticks.ToString();
      }
      else if (token.Equals(_UNIX_TIMESTAMP))
      {
        TimeSpan timeStamp = DateTime.UtcNow - UnixEraStart;
        // Convert.ToInt32 rounds to the nearest whole second, e.g. 90.6 s after the epoch gives
        // "91".
        return Convert.ToInt32(timeStamp.TotalSeconds).ToString();
      }
      else if (token.Equals("application_id"))
      {
        value = _applicationId;
      }
      else
      {
        var r = from td in StateDataCollection
                where td.Name.Equals(token)
                select td.Value;

        if (r != null && 0 < r.Count())
        {
          value = r.First();
        }
      }

      return value;
    }

    /// <summary>
    /// Sets MethodName to WebLogin for a while so ActionCfgData and any signature read the WebLogin
    /// settings, then builds the URL. It restores the earlier MethodName afterwards; if there was
    /// none, the entry stays removed.
    /// </summary>
    public virtual string AuthenticationURL
    {
      get
      {
        string oldMethodName = GetStateValue("MethodName");
        SetStateData("MethodName", "WebLogin");
        ActionCfgData actionConfigData = new ActionCfgData(State, CfgBaseKey, "WebLogin");

        ISignature signature = null;

        if (!string.IsNullOrEmpty(actionConfigData.SignatureType))
        {
          // The signature class is chosen by a type name in the WebLogin config and created by
          // reflection; with no type configured, a null signature is passed.
          signature = (ISignature)Activator.CreateInstance(Type.GetType(actionConfigData.SignatureType));
          signature.SecretKey = SecretKey;
          signature.State = this;
          signature.CfgData = actionConfigData;
        }

        string authenticationUrl = actionConfigData.GetAuthenticationUrl(signature);
        RemoveStateDatas("MethodName");

        if (!string.IsNullOrEmpty(oldMethodName)) { SetStateData("MethodName", oldMethodName); }

        return authenticationUrl;
      }
    }

    public string UserAgent
    {
      get
      {
        // Read from the WebLogin action config on each access.
        ActionCfgData configData = new ActionCfgData(State, CfgBaseKey, "WebLogin");
        return configData.GetValue("user_agent");
      }
    }

    public virtual string WebBrowserType
    {
      get
      {
        ActionCfgData configData = new ActionCfgData(State, CfgBaseKey, "WebLogin");
        return configData.GetValue("browser_type");
      }
    }

    /// <summary>
    /// Starts web authentication from empty state, and a missing PreAuthentication action just
    /// returns. Any other error throws with the response code and text. On success the reply root's
    /// children become state entries, or the raw text is kept as WebResponseText when there is no
    /// XML.
    /// </summary>
    public virtual void PreAuthentication()
    {
      ClearState();
      IInternetResponseData internetResponse = DoMethod("PreAuthentication", false);

      if (Error.MethodDoesNotExist == internetResponse.ResponseError)
      {
        Logger.LogDebug("InternetConnectorBase", "PreAuthentication", "the method 'GetRequestToken' does not exist in the configuration file.");
        return;
      }

      if (Error.NoError != internetResponse.ResponseError)
      {
        throw new ApplicationException("Failed pre-authentication with response " + internetResponse.ResponseError.ToString() + ((string.Empty != internetResponse.ResponseText) ? (" " + internetResponse.ResponseText) : string.Empty) + ".");
      }

      XElement xml = null;

      if (internetResponse.Data.ContainsKey("XSLT_File_Name"))
      {
        string transformedXml = XmlTransformer.TransformXML((string)internetResponse.Data["XML_Response"], (string)internetResponse.Data["XSLT_File_Name"]);
        xml = XElement.Parse(transformedXml);
      }
      else if (internetResponse.Data.ContainsKey("XML_Response"))
      {
        xml = XElement.Parse((string)internetResponse.Data["XML_Response"]);
      }

      if (xml != null)
      {
        foreach (var node in xml.Nodes())
        {
          this.SetStateData(((XElement)node).Name.LocalName, ((XElement)node).Value);
        }
      }
      else
      {
        SetStateData("WebResponseText", internetResponse.ResponseText);
      }
    }

    /// <summary>
    /// Called for each navigation; it returns false while the URL is not under the configured end
    /// URL or data cannot be extracted, and true once the flow has ended. isAuthenticated is then
    /// true only when the reply has a child element named AuthenticationSuccessKey and no error was
    /// extracted.
    /// </summary>
    public virtual bool AuthenticationEnded(string navigationUrl, out bool isAuthenticated, out Error authenticationError)
    {
      Logger.LogDebug("IPRConnectorBase", "AuthenticationEnded", " nav. URL: {0}", navigationUrl);

      isAuthenticated = false;
      authenticationError = Error.NoError;

      ActionCfgData config = new ActionCfgData(State, CfgBaseKey, "WebLogin");

      if (!navigationUrl.StartsWith(config.AuthenticationEndedURL))
      {
        return false;
      }

      IDataExtractor dataExtractor = DataExtractorBase.CreateDataExtractor(config, navigationUrl, null, false);

      if (dataExtractor == null || dataExtractor.Data == null)
      {
        return false;
      }

      try
      {
        dataExtractor.ExtractData();
      }
      catch (Exception ex)
      {
        Logger.LogError("IPRConnectorBase", "AuthenticationEnded", "failed to extract data from the url '{0}'.{1}{2}", navigationUrl, Environment.NewLine, ex);
        return false;
      }

      if (string.IsNullOrEmpty(config.ErrorExtractorType))
      {
        Logger.LogDebug("IPRConnectorBase", "AuthenticationEnded", "there is no error data extractor type string for key '{0}'.", config.CfgErrorResponseBase);
      }
      else
      {
        // Failures of error extraction are only logged, which leaves authenticationError at
        // NoError.
        IDataExtractor errorDataExtractor = DataExtractorBase.CreateDataExtractor(config, navigationUrl, null, true);

        try
        {
          errorDataExtractor.ExtractData();
          authenticationError = errorDataExtractor.GetResponseError();
        }
        catch (Exception ex)
        {
          Logger.LogError("IPRConnectorBase", "AuthenticationEnded", "failed to extract error data from the url '{0}'.{1}{2}", navigationUrl, Environment.NewLine, ex);
        }
      }

      // Transform Xml response into content...
      XElement xml = null;

      if (dataExtractor.Data.ContainsKey("XSLT_File_Name"))
      {
        string transformedXml = XmlTransformer.TransformXML(dataExtractor.Data["XML_Response"], dataExtractor.Data["XSLT_File_Name"]);
        xml = XElement.Parse(transformedXml);
      }
      else if (dataExtractor.Data.ContainsKey("XML_Response"))
      {
        xml = XElement.Parse(dataExtractor.Data["XML_Response"]);
      }

      // Only direct children of the root are checked, e.g. root <r><ok/></r> with key "ok" counts
      // as success.
      if (xml != null && 0 < xml.Elements(config.AuthenticationSuccessKey).Count())
      {
        isAuthenticated = true;
      }
      else
      {
        Logger.LogInformation("IPRConnectorBase", "AuthenticationEnded", "transformed XML does not contain the '{0}' element.{1}{2}", config.AuthenticationSuccessKey, Environment.NewLine, xml);
      }

      if (xml != null)
      {
        Logger.LogDebug("IPRConnectorBase", "AuthenticationEnded", "response XML.{0}{1}", Environment.NewLine, xml);

        foreach (XElement node in xml.Nodes().OfType<XElement>())
        {
          SetStateData(node.Name.LocalName, node.Value);
        }
      }

      isAuthenticated = isAuthenticated && Error.NoError == authenticationError;

      return true;
    }

    /// <summary>
    /// Follows the same steps as PreAuthentication but keeps existing state, so entries gathered
    /// earlier in the flow remain.
    /// </summary>
    public virtual void PostAuthentication()
    {
      IInternetResponseData internetResponse = DoMethod("PostAuthentication", false);

      if (Error.MethodDoesNotExist == internetResponse.ResponseError)
      {
        Logger.LogDebug("WebLoginIprConnector", "PostAuthentication", "the method 'GetRequestToken' does not exist in the configuration file.");
        return;
      }

      if (Error.NoError != internetResponse.ResponseError)
      {
        throw new ApplicationException("Failed post-authentication with response " + internetResponse.ResponseError.ToString() + ((string.Empty != internetResponse.ResponseText) ? (" " + internetResponse.ResponseText) : string.Empty) + ".");
      }

      XElement xml = null;

      if (internetResponse.Data.ContainsKey("XSLT_File_Name"))
      {
        string transformedXml = XmlTransformer.TransformXML((string)internetResponse.Data["XML_Response"], (string)internetResponse.Data["XSLT_File_Name"]);
        xml = XElement.Parse(transformedXml);
      }
      else if (internetResponse.Data.ContainsKey("XML_Response"))
      {
        xml = XElement.Parse((string)internetResponse.Data["XML_Response"]);
      }

      if (xml != null)
      {
        foreach (var node in xml.Nodes())
        {
          this.SetStateData(((XElement)node).Name.LocalName, ((XElement)node).Value);
        }
      }
      else
      {
        SetStateData("WebResponseText", internetResponse.ResponseText);
      }
    }

    public bool IsGetContactsAvailable
    {
      get
      {
        return MethodExists("GetFriends");
      }
    }

    public bool IsStatusUpdateAvailable
    {
      get
      {
        return MethodExists("PostStatusUpdate");
      }
    }

    /// <summary>
    /// contacts gets an empty array first, so callers hold a usable array on every failure path; a
    /// successful reply is expected to carry both the XML and the XSLT entries.
    /// </summary>
    public IInternetResponseData GetContacts(out Contact[] contacts)
    {
      contacts = new Contact[] { };

      if (!MethodExists("GetFriends"))
      {
        return new ResponseData(Error.MethodDoesNotExist);
      }

      IInternetResponseData internetResponse = DoMethod("GetFriends", false);

      if (Error.NoError != internetResponse.ResponseError)
      {
        return internetResponse;
      }

      string xml = XmlTransformer.TransformXML((string)internetResponse.Data["XML_Response"], (string)internetResponse.Data["XSLT_File_Name"]);

      // TransformXML returns null on any failure, so this check covers a missing stylesheet as
      // well as bad XML.
      if (string.IsNullOrEmpty(xml))
      {
        Logger.LogWarning("InternetConnectorBase", "GetContacts", "xml is null or empty. Contact objects will not be created.");
        return new ResponseData(Error.FailedToExtractDataFromResponse);
      }

      contacts = Contact.CreateContactsFromXml(xml);

      return internetResponse;
    }

    public IInternetResponseData PostStatusUpdate()
    {
      // Checks the configuration first and returns MethodDoesNotExist without sending anything.
      if (!IsStatusUpdateAvailable) { return new ResponseData(Error.MethodDoesNotExist); }

      IInternetResponseData internetResponse = DoMethod("PostStatusUpdate", false);

      return internetResponse;
    }

    public IInternetResponseData CreateAlbum()
    {
      IInternetResponseData internetResponse = DoMethod("CreateAlbum", false);

      return internetResponse;
    }

    public IInternetResponseData PostPhoto()
    {
      IInternetResponseData internetResponse = DoMethod("PostPhoto", false);

      return internetResponse;
    }
  }
}
