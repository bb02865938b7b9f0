using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;

using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Net2RetailServices {
    /// <summary>
    /// This class encapsulates a getAssetWithURL() request for the OrderServiceFS service. 
    /// It downloads the asset directly from its URL to a local file, using an OpenStack
    /// access token or Basic authentication where configured.
    /// The details of the exception handling are described in 
    /// <see cref="Net2RetailServices.WebServiceRequest"/> and 
    /// <see cref="Net2RetailServices.WebServiceRequestBase"/>.
    /// </summary>
    internal class WebServiceRequest_GetAssetWithURL: WebServiceRequest {
        // Static values to support OpenStack
        private static string mOpenStackUsername = null;
        private static string mOpenStackPassword = null;
        private static string mOpenStackAuthURL = null;
        private static Dictionary<String, OpenStackServerInfo> mOpenStackServerSet = new Dictionary<string, OpenStackServerInfo>();
        private static object mLock = new object();
        
        // For supporting OpenStack data
        private const string OPENSTACK_HEADER_AUTH_TOKEN = "X-Auth-Token";

        private string mNetId;
        private string mAssetUrl;
        private string mFilename;
        private WebClient mWebClientForTDDTest;
        private string mMimeType = "";

        // Constructor.
        public WebServiceRequest_GetAssetWithURL(string retailerId, string retailerStoreId, string orderId, string assetUrl, string filename, string netId) : 
            base(WebServiceRequestType.WAITABLE, "OrderServiceFS-URL", netId,
                "OrderServiceFS.getAssetWithURL(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\") [netid = \"{5}\"]", 
                new object[] {retailerId, retailerStoreId, orderId, assetUrl, filename, netId})
        {
            mNetId = netId;
            mAssetUrl = assetUrl;
            mFilename = filename;

            // Fetch OpenStack configuration info
            LoadOpenStackConfigurations(false);

            return;
        }

        public override IWebServiceRequest CommunicationCheckRequest(string netId) {
            return new WebServiceRequest_CheckServiceStatus_OrderServiceFS(netId);
        }

        protected override ResultCode MakeTheCall() {
            ResultCode returnValue = ResultCode.SUCCESS;
            try {
                Log.LogDebug("Downloading asset directly via URL \"{0}\" to filename \"{1}\"", mAssetUrl, mFilename);

                // If we are using OpenStack, we need to get the Authorization token
                // before we can get the asset
                // Loading the configuration does not initialize the AccessToken value
                LoadOpenStackConfigurations(true);
                OpenStackServerInfo serverToUseForAssetDownLoad = FindOpenStackServerToDownloadAsset();
                
                if (IsConfiguredToUseOpenStack() == true && serverToUseForAssetDownLoad != null)
                {
                    // Check whether we have the AccessToken
                    if (string.IsNullOrEmpty(serverToUseForAssetDownLoad.AccessToken))
                    {
                        Log.LogInfo("Getting new OpenStack access token which will be used for downloading asset...", new Object[] { });

                        // Need to get the access token before downloading the asset
                        WebRequest outgoingRequest = WebRequest.Create(serverToUseForAssetDownLoad.URL);
                        outgoingRequest.Headers.Add("X-Storage-User", mOpenStackUsername);
                        outgoingRequest.Headers.Add("X-Storage-Pass", mOpenStackPassword);

                        WebResponse response = null;
                        try
                        {
                            response = outgoingRequest.GetResponse();
                        }
                        catch (WebException webEx)
                        {
                            // This exception occurs when we send the request if the web service
                            // responds with an HTTP error: 400 (Bad Request), 403 (Forbidden),
                            // 404 (Not Found), and 500 (Server Error).
                            //
                            // The Response may be null if the remote endpoint fails to respond at all.

                            Log.LogErr("WebException caught: {0}", webEx.ToString());

                            // Check whether the access token has expired (ie. HTTP request is unauthorized)
                            // That means we need to renew the access token
                            // Verify if the response is NULL - that is possible
                            if (null != webEx.Response)
                            {
                                if (webEx.Status == WebExceptionStatus.ProtocolError)
                                {
                                    // Analyze the error to decide whether it is time to get another access token
                                    PropertyInfo status = webEx.Response.GetType().GetProperty("StatusCode");
                                    if ((null != status) && ((HttpStatusCode)status.GetValue(webEx.Response, null) == HttpStatusCode.Unauthorized || (HttpStatusCode)status.GetValue(webEx.Response, null) == HttpStatusCode.Forbidden))
                                    {
                                        Log.LogErr("Got Unauthorized or Forbidden status error while getting new OpenStack access token with URL:{0} ...", serverToUseForAssetDownLoad.URL);
                                        SetOpenStackAccessToken(serverToUseForAssetDownLoad.URL, null);
                                    }
                                }
                            }
                            else
                            {
                                Log.LogErr("WebException.Response is null", new object[] { });
                            }

                            // Throw an exception here to skip the whole process as there is nothing we can do here without OpenStack credentials
                            throw new Net2RetailException(ResultCode.SECURITY_FAILURE, "Unable to get authorization token from OpenStack.");
                        }

                        WebHeaderCollection headers = response.Headers;
                        
                        // Need to get the URL and Auth Token
                        bool bGotOpenstackStorageURL = false;
                        bool bGotOpenstackAuthToken = false;
                        for (int i = 0; i < headers.Count; ++i)
                        {
                            if (string.Compare(headers.GetKey(i), "X-Storage-Url") == 0)
                            {
                                string storageURL = headers.Get(i);
                                bGotOpenstackStorageURL = true;
                            }
                            else if (string.Compare(headers.GetKey(i), OPENSTACK_HEADER_AUTH_TOKEN) == 0)
                            {
                                string openstackAuthToken = headers.Get(i);
                                SetOpenStackAccessToken(serverToUseForAssetDownLoad.URL, openstackAuthToken);
                                // Don't want to log it for privacy issue.
                                Log.LogInfo("OpenStack access token received. LengthOfTokenString:{0}", string.IsNullOrEmpty(openstackAuthToken) ? 0 : openstackAuthToken.Length);
                                bGotOpenstackAuthToken = true;
                            } 
                            else if (bGotOpenstackStorageURL && bGotOpenstackAuthToken)
                            {
                                // Done
                                break;
                            }
                        }
                        response.Close();
                    }

                    // Now should have OpenStack token, use it to download the asset
                    try
                    {
                        // Yes!! We are now using OpenStack to download asset directly!
                        Log.LogDebug("We are now using OpenStack access token to download file.", new object[] { });
                        WebClient outgoingRequest = mWebClientForTDDTest != null ? mWebClientForTDDTest : new WebClient();
                        outgoingRequest.Headers.Set(OPENSTACK_HEADER_AUTH_TOKEN, serverToUseForAssetDownLoad.AccessToken);
                        outgoingRequest.DownloadFile(mAssetUrl, mFilename);
                        mMimeType = outgoingRequest.ResponseHeaders.Get("Content-Type");
                    
                        outgoingRequest.Dispose();
                    }
                    catch (WebException ex)
                    {
                        // The StatusCode is within the Response.
                        HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
                        if (errorResponse != null && errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Mark it is invalid so a new token is fetched next time
                            Log.LogErr("Failed to download asset from OpenStack since the request is unauthorized. Refresh token and try again...", new Object[] { });
                            SetOpenStackAccessToken(serverToUseForAssetDownLoad.URL, null);
                        }
                        else if (errorResponse != null && errorResponse.StatusCode == HttpStatusCode.Forbidden)
                        {
                            Log.LogErr("Failed to download asset from OpenStack since the request is forbidden.", new Object[] { });
                            throw new Net2RetailException(ResultCode.SECURITY_FAILURE, "OpenStack authorizatin token is required to download file.");
                        }

                        throw ex;
                    }
                }
                else
                {
                    // Not using OpenStack, legacy code path.
                    WebClient outgoingRequest = mWebClientForTDDTest != null ? mWebClientForTDDTest : new WebClient();
                    string basicAuthPassword = Cfg.GetString("Net2RetailDynamicSecure\\SOLRERIOAuthentication", "Password", "");
                    String[] basicAuthDomains = Cfg.GetString("Net2RetailDynamicSecure\\SOLRERIOAuthentication", "Domains", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    Uri assetUri = new Uri(mAssetUrl);

                    // Only add Basic Auth for https servers that match one of our registered domains (or a subdomain thereof)
                    if (!string.IsNullOrEmpty(basicAuthPassword) && assetUri.Scheme == "https")
                    {
                        foreach (string basicAuthDomain in basicAuthDomains)
                        {
                            if (Regex.IsMatch(assetUri.Host, string.Format(@"(^|\.){0}$", Regex.Escape(basicAuthDomain)), RegexOptions.IgnoreCase))
                            {
                                // Add basic auth credentials to the request
                                string basicAuthUserName = IdentityHelper.ConfiguredSubmitterID;
                                outgoingRequest.Headers[HttpRequestHeader.Authorization] = String.Format("Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join(":", basicAuthUserName, basicAuthPassword))));
                                Log.LogInfo("Adding Basic auth header to asset download request (username = {0})", Obfuscate(basicAuthUserName));
                                break;
                            }
                        }
                    }

                    outgoingRequest.DownloadFile(mAssetUrl, mFilename);
                    mMimeType = outgoingRequest.ResponseHeaders.Get("Content-Type");

                    outgoingRequest.Dispose();
                }
            } 
            catch (Exception ex)
            {
                returnValue = ExceptionHelper.AnalyzeException(ex, Log, Description, new object[] { });
                if (returnValue != ResultCode.WEB_COMMUNICATION_FAILURE)
                {
                    switch (returnValue)
                    {
                        case ResultCode.INTERNAL_ERROR:
                        case ResultCode.UNRECOGNIZED_WEB_SERVICE_ERR:
                        case ResultCode.WEB_SERVICE_INTERNAL_ERROR:
                            if (FileSystemError(ex))
                            {
                                // reset code to more specific value
                                Log.LogException(ex, "File system error encountered when downloading asset directly via URL \"{0}\" to filename \"{1}\"", mAssetUrl, mFilename);
                                returnValue = ResultCode.ASSET_WRITE_FAILURE;
                            }
                            else
                            {
                                // reset code to more specific value
                                Log.LogException(ex, "Exception when downloading asset directly via URL \"{0}\" to filename \"{1}\"", mAssetUrl, mFilename);
                                returnValue = ResultCode.ASSET_DOWNLOAD_FAILURE;
                            }
                            break;
                    }
                }
            }

            return returnValue;
        }


        public string MimeType 
        {
            get 
            {
                return mMimeType;
            }
        }

        public override bool PropagateCommunicationFailures {
            get { return false; }
        }

        private bool FileSystemError(Exception ex) {
            return false;
        }

        private void LoadOpenStackConfigurations(bool bForceReload = false)
        {
            lock (mLock)
            {
                if ((mOpenStackUsername == null || mOpenStackPassword == null) || bForceReload)
                {
                    Log.LogDebug("LoadOpenStackConfigurations - loading OpenStack configuration data.", new Object[0]);
                    // Utilize Net2Retail component to load the config values so there is only one place where security data is handled.
                    // As a result we don't need to worry whether the values are encrypted or not
                    string username = Cfg.GetString("Net2RetailDynamicSecure\\OpenStackAuthentication", "Username", "");
                    string password = Cfg.GetString("Net2RetailDynamicSecure\\OpenStackAuthentication", "Password", "");
                    string openStackURL = Cfg.GetString("Net2RetailDynamicSecure\\OpenStackAuthentication", "AuthenticationURL", "");

                    // Check whether we really need to reload - no need to reload if the values are the same
                    if (mOpenStackUsername != null && mOpenStackPassword != null && mOpenStackAuthURL != null)
                    {
                        if (string.Compare(mOpenStackUsername, username) == 0 && string.Compare(mOpenStackPassword, password) == 0 && string.Compare(mOpenStackAuthURL, openStackURL) == 0)
                        {
                            return;
                        }
                    }

                    mOpenStackServerSet.Clear();
                    mOpenStackUsername = username;
                    mOpenStackPassword = password;
                    mOpenStackAuthURL = openStackURL;

                    // Build the serverlist
                    if (!string.IsNullOrEmpty(mOpenStackAuthURL))
                    {
                        string[] servers = mOpenStackAuthURL.Split(',');
                        foreach (string server in servers)
                        {
                            if (!string.IsNullOrEmpty(server))
                            {
                                string eachURL = server.Trim();
                                OpenStackServerInfo openStackServer = new OpenStackServerInfo(eachURL);
                                mOpenStackServerSet.Add(eachURL, openStackServer);
                                Log.LogInfo("LoadOpenStackConfigurations - found OpenStack Server:{0}", eachURL);
                            }
                        }
                    }

                }
            }            
        }

        private bool IsConfiguredToUseOpenStack()
        {
            bool bUsingOpenStack = false;
            if (!string.IsNullOrEmpty(mOpenStackUsername) && mOpenStackServerSet.Count > 0)
            {
                bUsingOpenStack = true;
            }

            return bUsingOpenStack;
        }

        private OpenStackServerInfo FindOpenStackServerToDownloadAsset()
        {
            // We only support https file to be downloaded via OpenStack!
            if (StringExtensions.IsNullOrEmpty(mAssetUrl) || (!mAssetUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase) && !mAssetUrl.StartsWith("tests", StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            lock (mLock)
            {
                foreach (KeyValuePair<string, OpenStackServerInfo> entry in mOpenStackServerSet)
                {
                    OpenStackServerInfo openStackServer = entry.Value;
                    if (string.Compare(GetHostnameFromURL(mAssetUrl), openStackServer.HostName) == 0)
                    {
                        Log.LogInfo("FindOpenStackServerToDownloadAsset - found OpenStack server with Hostname:{0} FullURL:{1}  which can be used to download the asset. ", openStackServer.HostName, openStackServer.URL);
                        return openStackServer;
                    }
                }
            }

            return null;
        }

        private void SetOpenStackAccessToken(string serverURL, string acessToken)
        {
            lock (mLock)
            {
                if (mOpenStackServerSet.ContainsKey(serverURL))
                {
                    mOpenStackServerSet[serverURL].AccessToken = acessToken;
                }
            }
        }

        public static string GetHostnameFromURL(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            Uri uri = new Uri(url);
            return uri.Host;
        }

        private string Obfuscate(string s) {
            if (s.Length < 6) {
                return new string('x', s.Length);
            }

            StringBuilder sb = new StringBuilder(s.Length);
            sb.Append(s[s.Length - 1]);
            sb.Append(new string('x', s.Length - 2));
            sb.Append(s[0]);
            return sb.ToString();
        }
    }
}
