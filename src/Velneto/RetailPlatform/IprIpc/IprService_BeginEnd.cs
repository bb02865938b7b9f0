/*
 * Exposes each connector operation as a Begin/End pair in the asynchronous programming model that
 * the service contract uses. Each Begin method creates an AsyncResult carrying the caller's state.
 * It starts the matching operation on the shared wrapper and passes a lambda that stores the
 * wrapper's response, marks the result complete and invokes the caller's callback. Each End method
 * casts the IAsyncResult back to the same AsyncResult type and returns the stored response in one
 * of three forms: cast to its concrete response type, rebuilt as a Response of ResponseData, or
 * binary-serialized into a stream for dictionary results. A Begin and its End must agree on the
 * AsyncResult type argument.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Velneto.RetailPlatform.InternetConnector;
using Velneto.RetailPlatform.IprIpc;

namespace Velneto.RetailPlatform.IprIpc
{
    public partial class IprService : IIprService
    {
        /// <summary>
        /// Binary-serializes a response graph into a new in-memory stream for the End methods that
        /// return dictionaries; the stream is handed to the caller, not disposed here.
        /// </summary>
        private Stream Serialize(Object graph)
        {
            var s = new MemoryStream();
            _outputFormatter.Serialize(s, graph);
            // After Serialize the position sits at the end of the written data, so without this
            // rewind a reader would get zero bytes.
            s.Position = 0;
            return s;
        }

        /// <summary>
        /// This shape is shared by every Begin method below: the returned AsyncResult is the token
        /// the caller later passes to the matching End method, and the caller's state object
        /// travels inside it as AsyncState.
        /// </summary>
        public IAsyncResult BeginGetConnector(string iprDevice, string typeString, List<string[]> constructorArgs, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            // The lambda runs when the wrapper reports completion; if that happens before this
            // method returns, the callback receives the same ar object that is then returned here.
            _wrapper.BeginGetConnector(iprDevice, typeString, constructorArgs, (response) =>
                                                   {
                                                       // Result is stored and IsCompleted set before the
                                                       // callback fires, so a callback that calls the End
                                                       // method finds the response already in place.
                                                       ar.Result = response;
                                                       ar.IsCompleted = true;
                                                       // callback receives ar itself, so the caller can
                                                       // read its own state back from ar.AsyncState.
                                                       callback(ar);
                                                   });

            return ar;
        }

        /// <summary>
        /// This shape is shared by the plain End methods. The cast must name the same type argument
        /// used in Begin, or it throws InvalidCastException. The trailing as-cast yields null
        /// instead of throwing when the stored IResponse is not a Response.
        /// </summary>
        public Response EndGetConnector(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Passes the configuration key to the wrapper unchanged; completion is handled exactly as
        /// in BeginGetConnector.
        /// </summary>
        public IAsyncResult BeginSetCfgBaseKey(string iprDevice, string cfgKey, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginSetCfgBaseKey(iprDevice, cfgKey, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndSetCfgBaseKey(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Matches BeginSetCfgBaseKey in shape; only the wrapper method called differs.
        /// </summary>
        public IAsyncResult BeginSetCfgBaseKeySettings(string iprDevice, string cfgKey, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginSetCfgBaseKeySettings(iprDevice, cfgKey, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndSetCfgBaseKeySettings(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// A typed variant: the AsyncResult holds IResponse&lt;ConnectorAuthentication&gt;, so
        /// EndGetAuthenticationMethod must cast with that exact type argument.
        /// </summary>
        public IAsyncResult BeginGetAuthenticationMethod(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<ConnectorAuthentication>>(state);
            _wrapper.BeginGetAuthenticationMethod(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Returns null rather than throwing if the stored response is not a
        /// Response&lt;ConnectorAuthentication&gt;.
        /// </summary>
        public Response<ConnectorAuthentication> EndGetAuthenticationMethod(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<ConnectorAuthentication>>)ar).Result as Response<ConnectorAuthentication>;
        }

        /// <summary>
        /// Typed on string[]; the End method below casts back to Response&lt;string[]&gt;.
        /// </summary>
        public IAsyncResult BeginGetCachedCookieURLs(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<string[]>>(state);
            _wrapper.BeginGetCachedCookieURLs(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<string[]> EndGetCachedCookieURLs(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<string[]>>)ar).Result as Response<string[]>;
        }

        /// <summary>
        /// Typed on string, like GetStateData, GetAuthenticationURL, GetUserAgent and
        /// GetWebBrowserType; each of their End methods casts back to Response&lt;string&gt;.
        /// </summary>
        public IAsyncResult BeginGetCurrentUserID(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<string>>(state);
            _wrapper.BeginGetCurrentUserID(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<string> EndGetCurrentUserID(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<string>>)ar).Result as Response<string>;
        }

        /// <summary>
        /// Typed on bool, like MethodExists and the two availability checks further down.
        /// </summary>
        public IAsyncResult BeginGetDeleteCachedCookies(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<bool>>(state);
            _wrapper.BeginGetDeleteCachedCookies(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<bool> EndGetDeleteCachedCookies(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<bool>>)ar).Result as Response<bool>;
        }

        /// <summary>
        /// Forwards the IState object to the wrapper as given; the untyped IResponse comes back
        /// through EndSetState.
        /// </summary>
        public IAsyncResult BeginSetState(string iprDevice, IState iprState, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginSetState(iprDevice, iprState, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndSetState(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// The wrapper reports an IInternetResponseData result, which is not passed out directly;
        /// EndLogin rewraps it.
        /// </summary>
        public IAsyncResult BeginLogin(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<IInternetResponseData>>(state);
            _wrapper.BeginLogin(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Builds a new Response&lt;ResponseData&gt; from the stored response's RequestSucceeded,
        /// Message and Result, with Result wrapped in ResponseData. Unlike the as-cast End methods,
        /// this reads members of result directly, so a stored response must be present. Logout,
        /// CreateAlbum, PostPhoto and PostStatusUpdate end the same way.
        /// </summary>
        public Response<ResponseData> EndLogin(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<IInternetResponseData>>)ar).Result;
            return new Response<ResponseData>(result.RequestSucceeded, result.Message, new ResponseData(result.Result));
        }

        public IAsyncResult BeginLogout(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<IInternetResponseData>>(state);
            _wrapper.BeginLogout(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Rewraps the response the same way EndLogin does.
        /// </summary>
        public Response<ResponseData> EndLogout(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<IInternetResponseData>>)ar).Result;
            return new Response<ResponseData>(result.RequestSucceeded, result.Message, new ResponseData(result.Result));
        }

        /// <summary>
        /// Passes the pairs list straight to the wrapper without inspecting its entries.
        /// </summary>
        public IAsyncResult BeginSetStateData(string iprDevice, List<string[]> pairs, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginSetStateData(iprDevice, pairs, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndSetStateData(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Takes only the device name; the untyped IResponse comes back through EndClearState.
        /// </summary>
        public IAsyncResult BeginClearState(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginClearState(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndClearState(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Passes methodName to the wrapper; the answer comes back as Response&lt;bool&gt;.
        /// </summary>
        public IAsyncResult BeginMethodExists(string iprDevice, string methodName, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<bool>>(state);
            _wrapper.BeginMethodExists(iprDevice, methodName, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<bool> EndMethodExists(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<bool>>)ar).Result as Response<bool>;
        }

        /// <summary>
        /// Hands the whole keys list to the wrapper in one call, not one call per key.
        /// </summary>
        public IAsyncResult BeginRemoveStateDatas(string iprDevice, List<string> keys, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginRemoveStateDatas(iprDevice, keys, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndRemoveStateDatas(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Looks up a single key; string-typed, so EndGetStateData casts to Response&lt;string&gt;.
        /// </summary>
        public IAsyncResult BeginGetStateData(string iprDevice, string key, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<string>>(state);
            _wrapper.BeginGetStateData(iprDevice, key, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<string> EndGetStateData(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<string>>)ar).Result as Response<string>;
        }

        public IAsyncResult BeginGetAuthenticationURL(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<string>>(state);
            _wrapper.BeginGetAuthenticationURL(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<string> EndGetAuthenticationURL(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<string>>)ar).Result as Response<string>;
        }

        public IAsyncResult BeginGetUserAgent(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<string>>(state);
            _wrapper.BeginGetUserAgent(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<string> EndGetUserAgent(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<string>>)ar).Result as Response<string>;
        }

        public IAsyncResult BeginGetWebBrowserType(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<string>>(state);
            _wrapper.BeginGetWebBrowserType(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<string> EndGetWebBrowserType(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<string>>)ar).Result as Response<string>;
        }

        /// <summary>
        /// PreAuthentication, AuthenticationEnded and PostAuthentication are separate calls; each
        /// completes on its own, and nothing here checks whether the others have run.
        /// </summary>
        public IAsyncResult BeginPreAuthentication(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginPreAuthentication(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndPreAuthentication(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Passes the navigation URL and expects a dictionary response, which is why the End method
        /// returns a stream instead of a Response.
        /// </summary>
        public IAsyncResult BeginAuthenticationEnded(string iprDevice, string navigationUrl, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<Dictionary<string, object>>>(state);
            _wrapper.BeginAuthenticationEnded(iprDevice, navigationUrl, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Serializes the whole response object, not just its Result. Any dictionary value that is
        /// not binary-serializable makes Serialize throw SerializationException.
        /// </summary>
        public Stream EndAuthenticationEnded(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<Dictionary<string,object>>>)ar).Result;
            return Serialize(result);
        }

        public IAsyncResult BeginPostAuthentication(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse>(state);
            _wrapper.BeginPostAuthentication(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response EndPostAuthentication(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse>)ar).Result as Response;
        }

        /// <summary>
        /// Typed on bool; completion is handled as in the other Begin methods.
        /// </summary>
        public IAsyncResult BeginGetIsGetContactsAvailable(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<bool>>(state);
            _wrapper.BeginGetIsGetContactsAvailable(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<bool> EndGetIsGetContactsAvailable(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<bool>>)ar).Result as Response<bool>;
        }

        /// <summary>
        /// Same bool-typed shape as BeginGetIsGetContactsAvailable.
        /// </summary>
        public IAsyncResult BeginGetIsStatusUpdateAvailable(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<bool>>(state);
            _wrapper.BeginGetIsStatusUpdateAvailable(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<bool> EndGetIsStatusUpdateAvailable(IAsyncResult ar)
        {
            return ((AsyncResult<IResponse<bool>>)ar).Result as Response<bool>;
        }

        /// <summary>
        /// Takes only the device name and ends through the ResponseData rewrapping used by
        /// EndLogin.
        /// </summary>
        public IAsyncResult BeginCreateAlbum(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<IInternetResponseData>>(state);
            _wrapper.BeginCreateAlbum(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<ResponseData> EndCreateAlbum(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<IInternetResponseData>>)ar).Result;
            return new Response<ResponseData>(result.RequestSucceeded, result.Message, new ResponseData(result.Result));
        }

        /// <summary>
        /// Dictionary-typed, so EndGetContacts returns a serialized stream rather than a Response.
        /// </summary>
        public IAsyncResult BeginGetContacts(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<Dictionary<string, object>>>(state);
            _wrapper.BeginGetContacts(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Uses the same serialization path as EndAuthenticationEnded; the caller owns the returned
        /// stream.
        /// </summary>
        public Stream EndGetContacts(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<Dictionary<string, object>>>)ar).Result;
            return Serialize(result);
        }

        public IAsyncResult BeginPostPhoto(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<IInternetResponseData>>(state);
            _wrapper.BeginPostPhoto(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<ResponseData> EndPostPhoto(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<IInternetResponseData>>)ar).Result;
            return new Response<ResponseData>(result.RequestSucceeded, result.Message, new ResponseData(result.Result));
        }

        public IAsyncResult BeginPostStatusUpdate(string iprDevice, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<IInternetResponseData>>(state);
            _wrapper.BeginPostStatusUpdate(iprDevice, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Response<ResponseData> EndPostStatusUpdate(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<IInternetResponseData>>)ar).Result;
            return new Response<ResponseData>(result.RequestSucceeded, result.Message, new ResponseData(result.Result));
        }

        /// <summary>
        /// entryIndex is passed to the wrapper unchanged, with no range check here.
        /// </summary>
        public IAsyncResult BeginGetAlbums(string iprDevice, int entryIndex, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<Dictionary<string, object>>>(state);
            _wrapper.BeginGetAlbums(iprDevice, entryIndex, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Stream EndGetAlbums(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<Dictionary<string, object>>>)ar).Result;
            return Serialize(result);
        }

        /// <summary>
        /// Calls the wrapper's BeginGetAlbums overload that also takes userId, so its result type
        /// and End handling match BeginGetAlbums.
        /// </summary>
        public IAsyncResult BeginGetAlbumsForUser(string iprDevice, string userId, int entryIndex, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<Dictionary<string, object>>>(state);
            _wrapper.BeginGetAlbums(iprDevice, userId, entryIndex, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Serializes the response exactly as EndGetAlbums does.
        /// </summary>
        public Stream EndGetAlbumsForUser(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<Dictionary<string, object>>>)ar).Result;
            return Serialize(result);
        }

        /// <summary>
        /// Sends a single PhotoAlbum; the result comes back as a serialized dictionary response.
        /// </summary>
        public IAsyncResult BeginAddPhotosToAlbum(string iprDevice, int entryIndex, PhotoAlbum album, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<Dictionary<string, object>>>(state);
            _wrapper.BeginAddPhotosToAlbum(iprDevice, entryIndex, album, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        public Stream EndAddPhotosToAlbum(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<Dictionary<string, object>>>)ar).Result;
            return Serialize(result);
        }


        /// <summary>
        /// The plural form passes the whole album list to the wrapper in one call.
        /// </summary>
        public IAsyncResult BeginAddPhotosToAlbums(string iprDevice, int entryIndex, List<PhotoAlbum> albums, AsyncCallback callback, object state)
        {
            var ar = new AsyncResult<IResponse<Dictionary<string, object>>>(state);
            _wrapper.BeginAddPhotosToAlbums(iprDevice, entryIndex, albums, (response) =>
            {
                ar.Result = response;
                ar.IsCompleted = true;
                callback(ar);
            });

            return ar;
        }

        /// <summary>
        /// Serializes the response exactly as EndAddPhotosToAlbum does.
        /// </summary>
        public Stream EndAddPhotosToAlbums(IAsyncResult ar)
        {
            var result = ((AsyncResult<IResponse<Dictionary<string, object>>>)ar).Result;
            return Serialize(result);
        }
    }

    /// <summary>
    /// A minimal IAsyncResult that only holds values. Result and IsCompleted are plain settable
    /// properties written by the Begin lambdas, with no locking or signalling.
    /// </summary>
    public class AsyncResult<T> : IAsyncResult
    {
        /// <summary>
        /// The parameterless constructor leaves AsyncState null.
        /// </summary>
        public AsyncResult() { }
        public AsyncResult(object state)
        {
            AsyncState = state;
        }

        /// <summary>
        /// Holds default(T) until a completion lambda assigns it.
        /// </summary>
        public T Result { get; set; }

        public object AsyncState { get; set; }

        /// <summary>
        /// Always null, so callers cannot block on a wait handle; they must rely on the callback or
        /// poll IsCompleted.
        /// </summary>
        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { return null; }
        }

        public bool CompletedSynchronously
        {
            // Reported as false even when the completion lambda runs before Begin returns.
            get { return false; }
        }

        /// <summary>
        /// Starts false and is set to true by the completion lambdas in the Begin methods.
        /// </summary>
        public bool IsCompleted { get; set; }
    }
}
