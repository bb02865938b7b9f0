/*
 * Forwards every connector call for one capture device to a remote IprService over WCF, and
 * returns the results as the local connector interfaces. Each public member wraps its service call
 * in a lambda and runs it through ServiceCall, which retries on timeout or communication faults
 * and rebuilds the channel when needed. ServiceClient creates the channel lazily by asking the
 * service for a connector that matches DeviceName, its configured connector type and the
 * constructor arguments. State data set locally is buffered and only pushed to the service just
 * before Login or PostStatusUpdate. Complex replies arrive as binary-serialized dictionaries and
 * are converted back into contacts, albums and photos.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.InternetConnector;
using Velneto.RetailPlatform.IPRConnector;
using Velneto.RetailPlatform.IprIpc.IprServiceRef;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// DeviceName must be set before any service member is used, because every call and the
    /// configuration lookup in ConnectorTypeString are keyed by it.
    /// </summary>
    public class IprClient: IInternetConnector, IWebAuthentication, ISocialNetwork, IIprConnectorPhoto
    {
        /// <summary>
        /// Each argument becomes a two-element pair of the type name "System.String" and the value,
        /// so that GetConnector receives typed constructor arguments; with no arguments the list
        /// stays empty.
        /// </summary>
        public IprClient (params string[] args)
        {
            string typeString = typeof(string).ToString ();
            foreach (var arg in args) {
                _constructorArgs.Add (new string[]{ typeString, arg });
            }
        }

        /// <summary>
        /// Filled only by the constructor and sent on each connector creation in ServiceClient,
        /// including re-creations after the client is cleared.
        /// </summary>
        List<string[]> _constructorArgs = new List<string[]> ();

        private ILoggingHelper _log;
        /// <summary>
        /// Creates the logger on first use and reuses it after that.
        /// </summary>
        private ILoggingHelper Log {
            get {
                if (_log == null)
                    return _log = new LoggingHelper ("IprIpc.IprClient");
                else 
                    return _log;
            }
        }

        private const string _CFG_KEY_IPR_CAPTURE_DEVICE_PRIVATE = "IPRCaptureDevice";
        private const string _CFG_VAL_CONNECTOR_TYPE = "ConnectorType";
        private const string _CFG_KEY_VIRTUAL_ALBUM = "virtual_album_method";
        /// <summary>
        /// Total tries per call, counting the first; with 2, one failed call is retried once before
        /// IprIpcClientTimeoutException is thrown.
        /// </summary>
        private const int MAX_ATTEMPTS = 2;

        /// <summary>
        /// Shared channel. It is set by ServiceClient, cleared by ServiceCall when the service
        /// reports Error_NotInRequest, and replaced by RefreshClient when it is faulted.
        /// </summary>
        private IprServiceRef.IIprService _client;

        /// <summary>
        /// Double-checked creation under _lock: the outer null test avoids locking on the common
        /// path, and the inner test stops two threads from both creating a connector. The lock is
        /// re-entrant on the same thread, so the RefreshClient call inside ServiceCall does not
        /// deadlock here.
        /// </summary>
        private IprServiceRef.IIprService ServiceClient {
            get {
                if (_client == null) {
                    try {
                        lock (_lock) {
                            if (_client == null)
                                ServiceCall(() => {
                                    // The new client is stored only after GetConnector returns, so
                                    // a timeout during creation leaves _client null and the retry
                                    // starts from a fresh IprServiceClient.
                                    var c = new IprServiceClient ();
                                    var r = c.GetConnector (DeviceName, ConnectorTypeString, _constructorArgs.ToArray ());
                                    _client = c;
                                    return r;
                                });
                        }   
                    } catch( Exception e ) {
                        // Once retries are used up, IprIpcClientTimeoutException ends up here and
                        // is rethrown. Because it is neither a TimeoutException nor a
                        // CommunicationException, an outer ServiceCall that reached this getter
                        // from its callback passes it straight to the caller.
                        Log.LogErr( "ServiceClient: exception (therefore we exited the lock)\n{0}", (object) e.ToString() );
                        throw;
                    }
                }
                return _client;
            }
        }

        /// <summary>
        /// Builds a registry-style path from the device name and reads its ConnectorType value; for
        /// DeviceName "Cam1" the path is IPRCaptureDevice\Cam1.
        /// </summary>
        private string ConnectorTypeString {
            get {
                StringBuilder sb = new StringBuilder (_CFG_KEY_IPR_CAPTURE_DEVICE_PRIVATE);
                sb.AppendFormat ("\\{0}", DeviceName);
                return Cfg.GetString (sb.ToString (), _CFG_VAL_CONNECTOR_TYPE);
            }
        }

        /// <summary>
        /// Starts a call with the attempt counter at zero and the class limit.
        /// </summary>
        private void ServiceCall (Func<IResponse> doWorkCallback)
        {
            ServiceCall (0, MAX_ATTEMPTS, doWorkCallback);
        }

        /// <summary>
        /// Runs the callback and retries by recursion. A timeout or communication exception, or a
        /// reply flagged Error_NotInRequest, counts as failure. Any other exception type escapes at
        /// once, and other reply errors are only logged, leaving the caller's CheckRequestSucceeded
        /// to judge the result.
        /// </summary>
        private void ServiceCall (int numAttempts, int maxAttempts, Func<IResponse> doWorkCallback)
        {
            // With maxAttempts 2 the trace is: attempt 0 fails, attempt 1 fails, then the call
            // with 2 lands here and throws.
            if (maxAttempts <= numAttempts) {
                Log.LogErr ("ServiceCall - max attempts to make call to service reached. Throwing an exception.");
                throw new IprIpcClientTimeoutException ("Failed to successfully use the server.");
            }

            Exception exc = null;
            IResponse result = null;
            bool succeeded = true;
            // The callback also stores its reply in a variable captured by the caller, so the
            // caller sees the reply from the last attempt that ran.
            try {
                result = doWorkCallback.Invoke ();

            } catch (TimeoutException ex) {
                succeeded = false;
                exc = ex;
            } catch (CommunicationException ex) {
                succeeded = false;
                exc = ex;
            } 

            // A null reply without an exception is treated as success here; callers deal with it
            // through CheckRequestSucceeded or by reading its Result.
            if (result != null && result.RequestError != RequestErrorType.Error_None) {
                Log.LogWarn ("ServiceCall - the response returned an error: {0}.", result.RequestError);

                switch (result.RequestError) {
                // Dropping the client means the next ServiceClient access asks the service for a
                // new connector, which re-sends the device name, type and constructor arguments.
                case RequestErrorType.Error_NotInRequest:
                    _client = null;
                    succeeded = false;
                    break;
                }
            }

            if (!succeeded) {
                StringBuilder final = new StringBuilder ();
                final.AppendLine ("ServiceCall - caught an exception.");
                if (exc != null)
                    final.AppendLine (exc.Message);
                Log.LogWarn (final.ToString ());
                // The channel is refreshed before the retry so that a faulted channel is not
                // reused.
                RefreshClient ();

                ServiceCall (numAttempts + 1, maxAttempts, doWorkCallback);
            }

        }
        
        /// <summary>
        /// Guards creation and replacement of _client in ServiceClient and RefreshClient.
        /// </summary>
        private object _lock = new object ();

        /// <summary>
        /// Does nothing unless the current client is in the Faulted state. In that case it aborts
        /// the client and puts a plain new IprServiceClient in its place, without calling
        /// GetConnector.
        /// </summary>
        private void RefreshClient ()
        {
            lock (_lock) {
                if (_client == null || ((IprServiceClient)_client).State != CommunicationState.Faulted)
                    return;
                Log.LogInfo ("RefreshClient - _client state was 'Faulted' aborting old client and creating a new client.");
                ((IprServiceClient)_client).Abort ();
                _client = new IprServiceClient ();
            }
        }

        /// <summary>
        /// Turns a missing or unsuccessful reply into ApplicationException. The message from the
        /// service is preferred when it is not empty, otherwise the caller's text is used.
        /// </summary>
        private void CheckRequestSucceeded (IResponse result, string errorMessage)
        {
            if (result == null) {
                throw new ApplicationException (errorMessage);
            }

            if (!result.RequestSucceeded) {
                throw new ApplicationException (string.IsNullOrEmpty (result.Message) ? errorMessage : result.Message);
            }
        }

        #region Internet Connector

        #region Properties

        /// <summary>
        /// Key that identifies this device in every service request and in the connector-type
        /// configuration path.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// This getter and the similar read-only properties below go straight to the service on
        /// each read, with no local caching. A failed reply throws ApplicationException, and
        /// exhausted retries throw IprIpcClientTimeoutException.
        /// </summary>
        public Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication AuthenticationMethod {
            get {
                IResponse<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetAuthenticationMethod (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_AuthenticationMethod using the IprService.");
                return result.Result;
            }
        }
        
        public string[] CachedCookieURLs {
            get {
                IResponse<string[]> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetCachedCookieURLs (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_CachedCookieURLs using the IprService.");
                return result.Result;
            }
        }

        /// <summary>
        /// Local copy of the last value the service accepted; it is null until the setter runs.
        /// </summary>
        string _cfgBaseKey;

        public string CfgBaseKey {
            get {
                return _cfgBaseKey;
            }

            // The local field changes only after the service accepts the value, so a failed set
            // keeps the previous value.
            set {
                IResponse result = null;
                ServiceCall (() => {
                    result = ServiceClient.SetCfgBaseKey (DeviceName, value);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke set_CfgBaseKey using the IprService.");
                _cfgBaseKey = value;
            }
        }

        string _cfgBaseKeySettings;

        public string CfgBaseKeySettings {
            get {
                return _cfgBaseKeySettings;
            }
            
            set {
                IResponse result = null;
                ServiceCall (() => {
                    result = ServiceClient.SetCfgBaseKeySettings (DeviceName, value);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke set_CfgBaseKeySettings using the IprService.");
                _cfgBaseKeySettings = value;
            }
        }

        /// <summary>
        /// Clears the connector state on the service side only; values still waiting in
        /// _bufferedStateData are kept.
        /// </summary>
        public void ClearState ()
        {
            IResponse result = null;
            ServiceCall (() => {
                result = ServiceClient.ClearState (DeviceName);
                return result;
            });
            
            CheckRequestSucceeded (result, "Failed to invoke ClearState using the IprService.");
        }

        public string CurrentUserID {
            get {
                IResponse<string> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetCurrentUserID (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_CurrentUserID using the IprService.");
                return result.Result;
            }
        }

        public bool DeleteCachedCookies {
            get {
                IResponse<bool> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetDeleteCachedCookies (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_DeleteCachedCookies using the IprService.");
                return result.Result;
            }
        }

        /// <summary>
        /// Order matters: the cache is cleared first, then buffered state is flushed so the service
        /// logs in with current data, and only then is Login invoked. A failure during cache
        /// clearing or the flush throws before the service login runs.
        /// </summary>
        public Velneto.RetailPlatform.InternetConnector.IInternetResponseData Login ()
        {
            Func<IResponse> callback = null;
            {
                // Clear the internet cache
                ClearInternetCache ();

                // Synchronize the buffer of StateData, so the Web Service has today's state
                IResponse result = null;
                // All buffered key/value pairs are sent in one request, in the order they were
                // added.
                ServiceCall (() => {
                    result = ServiceClient.SetStateData (DeviceName, _bufferedStateData.ToArray ());
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke SetStateData (for Login) using the IprService.");
                // The buffer is cleared only after the flush succeeded; if the flush throws, the
                // pairs stay buffered and are resent on the next flush.
                _bufferedStateData.Clear ();
                
                // Login using the Web Service
                IResponse<ResponseData> resultData = null;
                // Retry exhaustion is not thrown to the caller. It becomes a ResponseData with
                // Error.ServiceError, and a reply returned by the service is passed through
                // without a RequestSucceeded check.
                try {	

                    if (callback == null) {
                        callback = () => {
                            resultData = ServiceClient.Login (DeviceName);
                            return resultData;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    resultData = new Response<ResponseData> (false, "Failed to invoke Login using the IprService.", new ResponseData ());
                    resultData.Result.ResponseError = Error.ServiceError;
                }

                return resultData.Result;
            }
        }

        /// <summary>
        /// Logs out on the service first and then clears the local internet cache. An exception
        /// raised while clearing the cache reaches the caller even after the service logout has
        /// run.
        /// </summary>
        public Velneto.RetailPlatform.InternetConnector.IInternetResponseData Logout ()
        {
            Func<IResponse> callback = null;
            {
                // Logout using the Web Service
                IResponse<ResponseData> resultData = null;
                try {
                    
                    if (callback == null) {
                        callback = () => {
                            resultData = ServiceClient.Logout (DeviceName);
                            return resultData;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    resultData = new Response<ResponseData> (false, "Failed to invoke Logout using the IprService.", new ResponseData ());
                    resultData.Result.ResponseError = Error.ServiceError;
                }

                // Clear the internet cache
                ClearInternetCache ();
                
                return resultData.Result;
            }
        }

        /// <summary>
        /// Asks the service whether the named method exists for this device's connector.
        /// </summary>
        public bool MethodExists (string methodName)
        {
            IResponse<bool> result = null;
            ServiceCall (() => {
                result = ServiceClient.MethodExists (DeviceName, methodName);
                return result;
            });
            
            CheckRequestSucceeded (result, "Failed to invoke MethodExists using the IprService.");
            return result.Result;
        }

        /// <summary>
        /// Any proxy assigned is discarded; calls go through the WCF channel, which this setter
        /// does not change.
        /// </summary>
        public IWebProxy Proxy {
            set { }
        }
        
        /// <summary>
        /// Removes keys on the service immediately; pairs for the same keys still in the local
        /// buffer are sent again on the next flush.
        /// </summary>
        public void RemoveStateDatas (params string[] keys)
        {
            IResponse result = null;
            ServiceCall (() => {
                result = ServiceClient.RemoveStateDatas (DeviceName, keys);
                return result;
            });
            
            CheckRequestSucceeded (result, "Failed to invoke RemoveStateDatas using the IprService.");
        }

        /// <summary>
        /// Pending state pairs as [key, value]; they are flushed by Login and PostStatusUpdate.
        /// </summary>
        List<string[]> _bufferedStateData = new List<string[]> ();

        /// <summary>
        /// Buffers only, with no service call. Repeated keys are kept as separate entries and all
        /// of them are sent at the next flush.
        /// </summary>
        public void SetStateData (string key, string value)
        {
            _bufferedStateData.Add (new string[]{ key, value });
        }
        
        /// <summary>
        /// Reads from the service, so a value set through SetStateData is not visible here until a
        /// Login or PostStatusUpdate has flushed it.
        /// </summary>
        public string GetStateData (string key)
        {
            IResponse<string> result = null;
            ServiceCall (() => {
                result = ServiceClient.GetStateData (DeviceName, key);
                return result;
            });
            
            CheckRequestSucceeded (result, "Failed to invoke GetStateData using the IprService.");
            return result.Result;
        }
        
        /// <summary>
        /// Write-only; the state object is sent to the service at once and is not kept locally.
        /// </summary>
        public IState State {
            set {
                IResponse result = null;
                ServiceCall (() => {
                    result = ServiceClient.SetState (DeviceName, value);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke set_State using the IprService.");
            }
        }
        
        public string AuthenticationURL {
            get {
                IResponse<string> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetAuthenticationURL (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_AuthenticationURL using the IprService.");
                return result.Result;
            }
        }
        
        public string UserAgent {
            get {
                IResponse<string> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetUserAgent (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_UserAgent using the IprService.");
                return result.Result;
            }
        }
        
        public string WebBrowserType {
            get {
                IResponse<string> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetWebBrowserType (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_WebBrowserType using the IprService.");
                return result.Result;
            }
        }
        
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Retry exhaustion is logged and swallowed, and the service reply is not checked, so this
        /// method reports no failure to its caller.
        /// </summary>
        public void PreAuthentication ()
        {
            Func<IResponse> callback = null;
            {
                IResponse result = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            result = ServiceClient.PreAuthentication (DeviceName);
                            return result;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    Log.LogErr ("Failed to invoke PreAuthentication using the IprService.");
                }
            }
        }

        /// <summary>
        /// The service returns a binary stream holding an IResponse whose dictionary carries the
        /// keys isAuthenticated, authenticationError and result. The out values are read from those
        /// keys after the call.
        /// </summary>
        public bool AuthenticationEnded (string navigationUrl, out bool isAuthenticated, out Velneto.RetailPlatform.InternetConnector.Error authenticationError)
        {
            Func<IResponse> callback = null;
            {
                isAuthenticated = false;
                authenticationError = Error.NoError;

                IResponse<Dictionary<string, object>> results = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            // Deserialization runs inside the retried callback, so a retry repeats
                            // both the service call and the decoding.
                            var serializedStream = ServiceClient.AuthenticationEnded (DeviceName, navigationUrl);
                            var serializationData = _responseFormatter.Deserialize (serializedStream);
                            results = (IResponse<Dictionary<string, object>>)serializationData;
                            return results;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    // The fallback fills the same three keys that are read below, so the unboxing
                    // casts work on a timeout too.
                    results = new Response<Dictionary<string, object>> (false, "Failed to invoke AuthenticationEnded using the IprService.", new Dictionary<string, object> ());
                    results.Result ["isAuthenticated"] = false;
                    results.Result ["authenticationError"] = Error.ServiceError;
                    results.Result ["result"] = false;
                }

                isAuthenticated = (bool)results.Result ["isAuthenticated"];
                authenticationError = (Error)results.Result ["authenticationError"];
                return (bool)results.Result ["result"];
            }
        }
        
        /// <summary>
        /// Same handling as PreAuthentication: failures are logged only and nothing is returned.
        /// </summary>
        public void PostAuthentication ()
        {
            Func<IResponse> callback = null;
            {
                IResponse result = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            result = ServiceClient.PostAuthentication (DeviceName);
                            return result;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    Log.LogErr ("Failed to invoke PostAuthentication using the IprService.");
                }
            }
        }

        #endregion // Methods

        #endregion // Internet Connector
        
        #region Social Network

        /// <summary>
        /// Each read makes a fresh service query, like the other read-only properties.
        /// </summary>
        public bool IsGetContactsAvailable {
            get {
                IResponse<bool> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetIsGetContactsAvailable (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_IsGetContactsAvailable using the IprService.");
                return result.Result;
            }
        }
        
        public bool IsStatusUpdateAvailable {
            get {
                IResponse<bool> result = null;
                ServiceCall (() => {
                    result = ServiceClient.GetIsStatusUpdateAvailable (DeviceName);
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke get_IsStatusUpdateAvailable using the IprService.");
                return result.Result;
            }
        }
        
        #endregion // Social Network

        #region IPR Connector

        /// <summary>
        /// Retry exhaustion becomes a ResponseData with Error.ServiceError instead of an exception.
        /// </summary>
        public IInternetResponseData CreateAlbum ()
        {
            Func<IResponse> callback = null;
            {
                IResponse<ResponseData> resultData = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            resultData = ServiceClient.CreateAlbum (DeviceName);
                            return resultData;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    resultData = new Response<ResponseData> (false, "Failed to invoke CreateAlbum using the IprService.", new ResponseData ());
                    resultData.Result.ResponseError = Error.ServiceError;
                }

                return resultData.Result;
            }
        }

        /// <summary>
        /// The reply dictionary holds a ResponseData under result and, on success, a
        /// List&lt;Contact&gt; under contacts. Each contact is turned into the connector's Contact
        /// type through CreateContact.
        /// </summary>
        public IInternetResponseData GetContacts (out Velneto.RetailPlatform.InternetConnector.Contact[] contacts)
        {
            Func<IResponse> callback = null;
            {
                IResponse<Dictionary<string, object>> results = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            var serializedStream = ServiceClient.GetContacts (DeviceName);
                            var serializationData = _responseFormatter.Deserialize (serializedStream);
                            results = (IResponse<Dictionary<string, object>>)serializationData;
                            return results;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    results = new Response<Dictionary<string, object>> (false, "Failed to invoke GetContacts using the IprService.", new Dictionary<string, object> ());
                    results.Result ["result"] = new ResponseData ();
                    ((ResponseData)results.Result ["result"]).ResponseError = Error.ServiceError;
                }

                // Contacts are read only when result reports NoError, so the contacts key is never
                // touched on failure or timeout.
                if (((IInternetResponseData)results.Result ["result"]).ResponseError == Error.NoError) {
                    var ccontacts = (List<Contact>)results.Result ["contacts"];
                    contacts = ccontacts.ConvertAll ((item) => item.CreateContact ()).ToArray ();
                } else {
                    // On any error the out array is empty, not null.
                    contacts = new Velneto.RetailPlatform.InternetConnector.Contact[0];
                }

                return (IInternetResponseData)results.Result ["result"];
            }
        }

        /// <summary>
        /// Posts through the service; retry exhaustion becomes ServiceError.
        /// </summary>
        public IInternetResponseData PostPhoto ()
        {
            Func<IResponse> callback = null;
            {    
                IResponse<ResponseData> resultData = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            resultData = ServiceClient.PostPhoto (DeviceName);
                            return resultData;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    resultData = new Response<ResponseData> (false, "Failed to invoke PostPhoto using the IprService.", new ResponseData ());
                    resultData.Result.ResponseError = Error.ServiceError;
                }

                return resultData.Result;
            }
        }
        
        /// <summary>
        /// Flushes buffered state before posting, so values set through SetStateData or Results are
        /// on the service when the status update runs. A failed flush throws and keeps the buffer.
        /// </summary>
        public IInternetResponseData PostStatusUpdate ()
        {
            Func<IResponse> callback = null;
            {   
                // Synchronize the buffer of StateData, so the Web Service has today's state
                IResponse result = null;
                ServiceCall (() => {
                    result = ServiceClient.SetStateData (DeviceName, _bufferedStateData.ToArray ());
                    return result;
                });
                
                CheckRequestSucceeded (result, "Failed to invoke SetStateData (for PostStatusUpdate) using the IprService.");
                _bufferedStateData.Clear ();
                IResponse<ResponseData> resultData = null;
                try {	        
                    if (callback == null) {
                        callback = () => {
                            resultData = ServiceClient.PostStatusUpdate (DeviceName);
                            return resultData;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    resultData = new Response<ResponseData> (false, "Failed to invoke PostStatusUpdate using the IprService.", new ResponseData ());
                    resultData.Result.ResponseError = Error.ServiceError;
                }

                return resultData.Result;
            }
        }
        
        /// <summary>
        /// Fetches one user's albums from entryIndex. On success the reply supplies
        /// albumsRequested, and the PhotoAlbum list is converted and then has its virtual-album
        /// titles resolved.
        /// </summary>
        public IInternetResponseData GetAlbums (string userId, int entryIndex, out int albumsRequested, out IPhotoAlbum[] albums)
        {
            Func<IResponse> callback = null;
            {
                // -1 marks that the service gave no count; it stays -1 on any error.
                albumsRequested = -1;

                IResponse<Dictionary<string, object>> results = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            var serializedStream = ServiceClient.GetAlbumsForUser (DeviceName, userId, entryIndex);
                            var serializationData = _responseFormatter.Deserialize (serializedStream);
                            results = (IResponse<Dictionary<string, object>>)serializationData;
                            return results;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    results = new Response<Dictionary<string, object>> (false, "Failed to invoke GetAlbums using the IprService.", new Dictionary<string, object> ());
                    results.Result ["result"] = new ResponseData ();
                    ((ResponseData)results.Result ["result"]).ResponseError = Error.ServiceError;
                }

                // On an error, albums is empty and albumsRequested remains -1.
                if (((IInternetResponseData)results.Result ["result"]).ResponseError == Error.NoError) {
                    albumsRequested = (int)results.Result ["albumsRequested"];
                    var cAlbums = (List<PhotoAlbum>)results.Result ["albums"];

                    albums = cAlbums.ConvertAll ((input) => input.CreatePhotoAlbum ()).ToArray ();
                    // Must run after conversion, because it sets titles on the converted
                    // IPhotoAlbum objects.
                    UpdateVirtualAlbumTitles (albums);
                } else {
                    albums = new IPhotoAlbum[0];
                }

                return (IInternetResponseData)results.Result ["result"];
            }
        }
        
        /// <summary>
        /// Same flow as the user overload, but it calls the service's GetAlbums without a user ID.
        /// </summary>
        public IInternetResponseData GetAlbums (int entryIndex, out int albumsRequested, out IPhotoAlbum[] albums)
        {
            Func<IResponse> callback = null;
            {
                albumsRequested = -1;

                IResponse<Dictionary<string, object>> results = null;
                try {
                    if (callback == null) {
                        callback = () => {
                            var serializedStream = ServiceClient.GetAlbums (DeviceName, entryIndex);
                            var serializationData = _responseFormatter.Deserialize (serializedStream);
                            results = (IResponse<Dictionary<string, object>>)serializationData;
                            return results;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    results = new Response<Dictionary<string, object>> (false, "Failed to invoke GetAlbums using the IprService.", new Dictionary<string, object> ());
                    results.Result ["result"] = new ResponseData ();
                    ((ResponseData)results.Result ["result"]).ResponseError = Error.ServiceError;
                }

                if (((IInternetResponseData)results.Result ["result"]).ResponseError == Error.NoError) {
                    albumsRequested = (int)results.Result ["albumsRequested"];
                    var ccAlbums = (List<PhotoAlbum>)results.Result ["albums"];

                    albums = ccAlbums.ConvertAll ((input) => input.CreatePhotoAlbum ()).ToArray (); 
                    UpdateVirtualAlbumTitles (albums);
                } else {
                    albums = new IPhotoAlbum[0];
                }

                return (IInternetResponseData)results.Result ["result"];
            }
        }
        
        /// <summary>
        /// Wraps the caller's album in a serializable PhotoAlbum and sends it with entryIndex. On
        /// success the returned album's photos are appended to the caller's own album object, so
        /// the argument is changed in place.
        /// </summary>
        public IInternetResponseData AddPhotosToAlbum (int entryIndex, IPhotoAlbum album, out int photosRequested, out int photosReturned)
        {
            Func<IResponse> callback = null;
            {
                // Result
                photosRequested = -1;
                // These defaults, -1 requested and 0 returned, are what the caller gets on any
                // error.
                photosReturned = 0;
                
                // Serialize PhotoAlbum
                var serializableAlbum = new PhotoAlbum (album);

                IResponse<Dictionary<string, object>> results = null;
                try {

                    if (callback == null) {
                        callback = () => {
                            var serializedStream = ServiceClient.AddPhotosToAlbum (DeviceName, entryIndex, serializableAlbum);
                            var serializationData = _responseFormatter.Deserialize (serializedStream);
                            results = (IResponse<Dictionary<string, object>>)serializationData;
                            return results;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    results = new Response<Dictionary<string, object>> (false, "Failed to invoke AddPhotosToAlbum using the IprService.", new Dictionary<string, object> ());
                    results.Result ["result"] = new ResponseData ();
                    ((ResponseData)results.Result ["result"]).ResponseError = Error.ServiceError;
                }

                // On an error the caller's album is left unchanged and the counters keep their
                // defaults.
                if (((IInternetResponseData)results.Result ["result"]).ResponseError == Error.NoError) {
                    // Deserialize the PhotoAlbum and update input argument 'album'
                    CopyPhotosToAlbum ((PhotoAlbum)results.Result ["album"], album);
    
                    // Succeeded
                    photosRequested = (int)results.Result ["photosRequested"];
                    photosReturned = (int)results.Result ["photosReturned"];
                }

                return (IInternetResponseData)results.Result ["result"];
            }
        }

        /// <summary>
        /// Batch form of AddPhotosToAlbum: every album is wrapped for serialization and sent in one
        /// request, and the reply's albums are matched back to the caller's list by ID.
        /// </summary>
        public IInternetResponseData AddPhotosToAlbums (int entryIndex, List<IPhotoAlbum> albums, out int photosRequested, out int photosReturned)
        {
            Func<IResponse> callback = null;
            {
                // Result
                photosRequested = -1;
                photosReturned = 0;

                // Serialize PhotoAlbums
                var serializableAlbums = albums.ConvertAll (item => new PhotoAlbum (item));

                IResponse<Dictionary<string, object>> results = null;
                try {

                    if (callback == null) {
                        callback = () => {
                            var serializedStream = ServiceClient.AddPhotosToAlbums (DeviceName, entryIndex, serializableAlbums.ToArray ());
                            var serializationData = _responseFormatter.Deserialize (serializedStream);
                            results = (IResponse<Dictionary<string, object>>)serializationData;
                            return results;
                        };
                    }
                    ServiceCall (callback);
                } catch (IprIpcClientTimeoutException) {
                    results = new Response<Dictionary<string, object>> (false, "Failed to invoke AddPhotosToAlbums using the IprService.", new Dictionary<string, object> ());
                    results.Result ["result"] = new ResponseData ();
                    ((ResponseData)results.Result ["result"]).ResponseError = Error.ServiceError;
                }

                // On an error none of the caller's albums are touched.
                if (((IInternetResponseData)results.Result ["result"]).ResponseError == Error.NoError) {
                    // Deserialize the PhotoAlbums and update input argument 'albums'
                    var ccAlbums = (List<PhotoAlbum>)results.Result ["albums"];
                    CopyPhotosToAlbums (ccAlbums, albums);
    
                    // Succeeded
                    photosRequested = (int)results.Result ["photosRequested"];
                    photosReturned = (int)results.Result ["photosReturned"];
                }

                return (IInternetResponseData)results.Result ["result"];
            }
        }
        #endregion // IPR Connector

        #region Miscellaneous
                
        /// <summary>
        /// Native WinINet call used only by ClearInternetCache; SetLastError keeps the Win32 error
        /// code available after a failed call.
        /// </summary>
        [DllImport( "wininet.dll", SetLastError = true )]
        private static extern bool InternetSetOption( IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength );

        /// <summary>
        /// Option code passed to InternetSetOption.
        /// </summary>
        private const int INTERNET_OPTION_END_BROWSER_SESSION = 42;
        
        /// <summary>
        /// The session-end call passes a null handle and a zero-length buffer, and its return value
        /// is ignored. Cookie deletion then needs two more service calls, DeleteCachedCookies and
        /// CachedCookieURLs, and either can throw.
        /// </summary>
        private void ClearInternetCache ()
        {
            // End the internet browser session
            InternetSetOption( IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0 );

            if (DeleteCachedCookies) {
                // Delete cached cookies...
                foreach( string url in CachedCookieURLs ) {				
                    // Each URL string goes through the Uri constructor, so a malformed entry
                    // throws and stops the loop.
                    InternetCacheWrapper.DeleteCacheCookies( new Uri(url), true /*deleteAssociatedCache*/, (Regex)null /*matches all*/ );
                }
            }
        }
        

        /// <summary>
        /// Decodes the binary streams returned by the dictionary-based service calls into IResponse
        /// objects.
        /// </summary>
        BinaryFormatter _responseFormatter = new BinaryFormatter();

        #region Virtual albums

        /// <summary>
        /// Overload that also reports filtered photos; it always reports 0 and otherwise behaves
        /// exactly like the four-argument version.
        /// </summary>
        public IInternetResponseData AddPhotosToAlbum (int entryIndex, IPhotoAlbum album, out int photosRequested, out int photosReturned, out int totalPhotosFilteredOut)
        {
            totalPhotosFilteredOut = 0;
            return AddPhotosToAlbum (entryIndex, album, out photosRequested, out photosReturned);
        }

        // the IprService has no order operation: no order comes through it
        public IInternetResponseData GetOrder (out string orderXML)
        {
            // The out value is null and the returned error is always MethodDoesNotExist, whatever
            // the device.
            orderXML = null;
            Log.LogWarn ("GetOrder - the IprService offers no order for '{0}'.", DeviceName);
            return new ResponseData { ResponseError = Error.MethodDoesNotExist };
        }

        /// <summary>
        /// Any load failure is logged and an empty XmlDocument with no root element is returned, so
        /// callers get a document rather than an exception.
        /// </summary>
        public System.Xml.XmlDocument CreateOrderFromXML (string orderXML)
        {
            var doc = new System.Xml.XmlDocument ();
            try {
                doc.LoadXml (orderXML);
            } catch (Exception e) {
                Log.LogWarn ("CreateOrderFromXML - XML doc failed to load: {0}", e.ToString ());
            }
            return doc;
        }

        // the results go to the connector's state; the IprService has no results method to send them on
        public void Results (string currency, string revenue, string unfulfilledItemsList)
        {
            // These go into the local buffer under fixed keys and reach the service with the next
            // Login or PostStatusUpdate flush.
            SetStateData ("currency", currency);
            SetStateData ("revenue", revenue);
            SetStateData ("unfulfillables", unfulfilledItemsList);
        }

        /// <summary>
        /// Maps each virtual-album ID read from configuration to the name of the subkey that
        /// defines it.
        /// </summary>
        Dictionary<string,string> _cfgVirtualAlbumMethodKeys;
        Dictionary<string,string> CfgVirtualAlbumMethodKeys {
            get {
                // Built once on first use and never rebuilt, so a later change to CfgBaseKey has
                // no effect on it. Reading it while CfgBaseKey is still null passes null to
                // Cfg.GetSubKeyNames.
                if( _cfgVirtualAlbumMethodKeys == null ) {
                    _cfgVirtualAlbumMethodKeys = new Dictionary<string, string>();
                    // For CfgBaseKey B and subkey S, the path checked is B\S\virtual_album_method.
                    // When that key exists, its id value becomes the map key and S the value.
                    foreach( var key in Cfg.GetSubKeyNames( CfgBaseKey ) ) {
                        string virtualAlbumMethodKey = CfgBaseKey + @"\" + key + @"\" + _CFG_KEY_VIRTUAL_ALBUM;
                        if( Cfg.KeyExists( virtualAlbumMethodKey ) ) {
                            // Dictionary.Add throws if two subkeys give the same id.
                            _cfgVirtualAlbumMethodKeys.Add( Cfg.GetString( virtualAlbumMethodKey, "id" ), key );
                        }
                    }
                }
                return _cfgVirtualAlbumMethodKeys;
            }
        }

        /// <summary>
        /// An album counts as virtual when its ID is one of the configured ids.
        /// </summary>
        bool IsVirtualAlbumID(string albumId) {
            return CfgVirtualAlbumMethodKeys.Keys.Contains(albumId);
        }

        /// <summary>
        /// For each virtual album, the Title is replaced by MediaSupport's text for the current
        /// Title. Reflection on the runtime type finds Title whether it is public or not. If that
        /// type has no Title property, the album is skipped.
        /// </summary>
        void UpdateVirtualAlbumTitles(IPhotoAlbum [] albums) {
            var virtualAlbums = albums.Where( (item) => IsVirtualAlbumID(item.ID) );
            foreach( var virtualAlbum in virtualAlbums ) {
				var detailProperty = virtualAlbum.GetType().GetProperty( "Title", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic );
				if( detailProperty != null ) {
					string detail = MediaSupport.Instance.GetTextString( virtualAlbum.Title );
					detailProperty.SetValue( virtualAlbum, detail, null );
				}
            }
        }

        /// <summary>
        /// Each destination takes the photos of the first source with an equal ID. Destinations
        /// with no match, or whose match has a null or empty photo list, stay unchanged; sources
        /// that match no destination are ignored.
        /// </summary>
        void CopyPhotosToAlbums(List<PhotoAlbum> sources, List<IPhotoAlbum> destinations) {
            PhotoAlbum source = null;
            foreach (var destinationAlbum in destinations) {
                // Equals is called on the source ID, so a source with a null ID throws here.
                source = sources.FirstOrDefault( item => item.ID.Equals(destinationAlbum.ID));
                if (source != null && source.Photos !=null && source.Photos.Count > 0) {
                    CopyPhotosToAlbum (source, destinationAlbum);
                }
            }
        }

        /// <summary>
        /// Appends the source photos to the destination without removing the photos it already has.
        /// Each serializable photo is turned into the connector's photo type through CreatePhoto.
        /// </summary>
        void CopyPhotosToAlbum(PhotoAlbum source, IPhotoAlbum destination) {
		    destination.AddPhotos(source.Photos.ConvertAll(item => item.CreatePhoto()).ToArray());
        }
        #endregion
        
        #endregion
    }
}
