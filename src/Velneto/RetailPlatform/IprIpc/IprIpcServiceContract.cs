/*
 * Exposes a connector's operations as a WCF REST service contract in which every route starts with
 * an {iprDevice} path segment, passed to each operation as its first argument. Each operation uses
 * the Begin/End asynchronous pattern: the host calls the Begin method, then calls the End method
 * of the same name with the IAsyncResult it returned to get the outcome. Results come back as a
 * plain Response, a typed Response<T> or a raw Stream. Each Begin method declares ErrorResponse as
 * the detail type of its faults, and any parameter without a UriTemplate variable is read from the
 * request body.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Velneto.RetailPlatform.InternetConnector;
using System.IO;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// No Name or Namespace is given, so WCF uses the interface name as the contract name; renaming
    /// the interface changes the name that metadata and clients see.
    /// </summary>
    [ServiceContract]
    public interface IIprService
    {
        /// <summary>
        /// With AsyncPattern set, WCF treats this method and EndGetConnector as one operation named
        /// GetConnector. iprDevice and typeString are bound from the path and query string, and
        /// constructorArgs, which has no template variable, is deserialized from the POST body as a
        /// list of string arrays.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector?type={typeString}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetConnector(string iprDevice, string typeString, List<string[]> constructorArgs, AsyncCallback callback, object state);

        /// <summary>
        /// End methods carry no OperationContract; WCF pairs each with its Begin method by name, so
        /// both names must change together, and the argument must be the IAsyncResult returned by
        /// the matching Begin call.
        /// </summary>
        Response EndGetConnector(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/cfgbasekey?key={cfgKey}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginSetCfgBaseKey(string iprDevice, string cfgKey, AsyncCallback callback, object state);

        Response EndSetCfgBaseKey(IAsyncResult ar);

        /// <summary>
        /// Same route shape as BeginSetCfgBaseKey except for the last path segment; the key travels
        /// in the query string and nothing is read from the body.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/cfgbasekeysettings?key={cfgKey}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginSetCfgBaseKeySettings(string iprDevice, string cfgKey, AsyncCallback callback, object state);

        Response EndSetCfgBaseKeySettings(IAsyncResult ar);

        /// <summary>
        /// Although declared through WebInvoke, this is a GET mapping, so every input comes from
        /// the URI and the operation has no body parameter.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/authenticationmethod")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetAuthenticationMethod(string iprDevice, AsyncCallback callback, object state);

        /// <summary>
        /// No RequestFormat or ResponseFormat is set on the attribute, so the wire format of the
        /// typed result depends on the endpoint's web behavior settings.
        /// </summary>
        Response<ConnectorAuthentication> EndGetAuthenticationMethod(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/cachedcookieurls")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetCachedCookieURLs(string iprDevice, AsyncCallback callback, object state);

        Response<String[]> EndGetCachedCookieURLs(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/currentuserid")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetCurrentUserID(string iprDevice, AsyncCallback callback, object state);

        Response<string> EndGetCurrentUserID(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/deletecachedcookies")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetDeleteCachedCookies(string iprDevice, AsyncCallback callback, object state);

        Response<bool> EndGetDeleteCachedCookies(IAsyncResult ar);

        /// <summary>
        /// iprState is the only parameter not in the template, so the POST body is deserialized
        /// into it; because its declared type is an interface, the concrete type in the body must
        /// be one the serializer can resolve.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/state")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginSetState(string iprDevice, IState iprState, AsyncCallback callback, object state);

        Response EndSetState(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/login")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginLogin(string iprDevice, AsyncCallback callback, object state);

        Response<ResponseData> EndLogin(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/logout")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginLogout(string iprDevice, AsyncCallback callback, object state);

        Response<ResponseData> EndLogout(IAsyncResult ar);

        /// <summary>
        /// pairs is read from the POST body as a list of string arrays, the same body shape
        /// BeginGetConnector takes; the route carries no key, so all keys travel in the body.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/statedata")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginSetStateData(string iprDevice, List<string[]> pairs, AsyncCallback callback, object state);

        Response EndSetStateData(IAsyncResult ar);

        /// <summary>
        /// A DELETE with no body parameter, so the route alone identifies the request, whereas
        /// BeginRemoveStateDatas, also a DELETE, reads a list of keys from its body.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "DELETE", UriTemplate = "{iprDevice}/connector/clearstate")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginClearState(string iprDevice, AsyncCallback callback, object state);

        Response EndClearState(IAsyncResult ar);

        /// <summary>
        /// methodName is bound from the query string by name; the template variable and the
        /// parameter must match, ignoring case, so renaming only one of them breaks the mapping
        /// when the service starts.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/methodexists?methodName={methodName}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginMethodExists(string iprDevice, String methodName, AsyncCallback callback, object state);

        Response<bool> EndMethodExists(IAsyncResult ar);

        /// <summary>
        /// keys has no template variable, so it is read from the DELETE request's body, and clients
        /// must send a body with this verb.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "DELETE", UriTemplate = "{iprDevice}/connector/removestatedatas")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginRemoveStateDatas(string iprDevice, List<string> keys, AsyncCallback callback, object state);

        Response EndRemoveStateDatas(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/getstatedata?key={key}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetStateData(string iprDevice, string key, AsyncCallback callback, object state);

        Response<string> EndGetStateData(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/authenticationurl")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetAuthenticationURL(string iprDevice, AsyncCallback callback, object state);

        Response<string> EndGetAuthenticationURL(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/useragent")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetUserAgent(string iprDevice, AsyncCallback callback, object state);

        Response<string> EndGetUserAgent(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/webbrowsertype")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetWebBrowserType(string iprDevice, AsyncCallback callback, object state);

        Response<string> EndGetWebBrowserType(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/preauthentication")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginPreAuthentication(string iprDevice, AsyncCallback callback, object state);

        Response EndPreAuthentication(IAsyncResult ar);

        /// <summary>
        /// navigationUrl has no template variable, so it arrives as the POST body rather than in
        /// the query string.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/authenticationended")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginAuthenticationEnded(string iprDevice, string navigationUrl, AsyncCallback callback, object state);

        /// <summary>
        /// Returning Stream makes WCF send the written bytes as they are, skipping the Response
        /// wrapper and its serialization, so the implementation decides the payload format and
        /// content type.
        /// </summary>
        Stream EndAuthenticationEnded(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/postauthentication")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginPostAuthentication(string iprDevice, AsyncCallback callback, object state);

        Response EndPostAuthentication(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/isgetContactsavailable")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetIsGetContactsAvailable(string iprDevice, AsyncCallback callback, object state);

        Response<bool> EndGetIsGetContactsAvailable(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/isstatusupdateavailable")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetIsStatusUpdateAvailable(string iprDevice, AsyncCallback callback, object state);

        Response<bool> EndGetIsStatusUpdateAvailable(IAsyncResult ar);

        /// <summary>
        /// PUT with no body parameter, so the device segment is the only input; BeginPostPhoto and
        /// BeginPostStatusUpdate follow the same shape.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "PUT", UriTemplate = "{iprDevice}/connector/createalbum")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginCreateAlbum(string iprDevice, AsyncCallback callback, object state);

        Response<ResponseData> EndCreateAlbum(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/contacts")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetContacts(string iprDevice, AsyncCallback callback, object state);

        /// <summary>
        /// Also a raw Stream result, like EndAuthenticationEnded and the album operations below.
        /// </summary>
        Stream EndGetContacts(IAsyncResult ar);


        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "PUT", UriTemplate = "{iprDevice}/connector/postphoto")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginPostPhoto(string iprDevice, AsyncCallback callback, object state);

        Response<ResponseData> EndPostPhoto(IAsyncResult ar);

        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "PUT", UriTemplate = "{iprDevice}/connector/poststatusupdate")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginPostStatusUpdate(string iprDevice, AsyncCallback callback, object state);

        Response<ResponseData> EndPostStatusUpdate(IAsyncResult ar);

        /// <summary>
        /// entryIndex is an Int32 bound from the query string; a value that is not a valid integer
        /// fails conversion before the operation is invoked.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/getalbums/?entryIndex={entryIndex}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetAlbums(string iprDevice, Int32 entryIndex, AsyncCallback callback, object state);

        Stream EndGetAlbums(IAsyncResult ar);

        /// <summary>
        /// The user is taken from the query string rather than the path, so the path shape matches
        /// BeginGetAlbums and only the query differs.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "GET", UriTemplate = "{iprDevice}/connector/getalbumsforuser/?userId={userId}&entryIndex={entryIndex}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginGetAlbumsForUser(string iprDevice, string userId, Int32 entryIndex, AsyncCallback callback, object state);

        Stream EndGetAlbumsForUser(IAsyncResult ar);

        /// <summary>
        /// entryIndex comes from the query string and album from the POST body. The default body
        /// style is Bare, which allows only one body parameter, so adding a second unbound argument
        /// would require setting a wrapped BodyStyle.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/addphotostoalbum/?entryIndex={entryIndex}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginAddPhotosToAlbum(string iprDevice, Int32 entryIndex, PhotoAlbum album, AsyncCallback callback, object state);

        Stream EndAddPhotosToAlbum(IAsyncResult ar);

        /// <summary>
        /// Plural form of BeginAddPhotosToAlbum: the body is a list of PhotoAlbum instead of one,
        /// and the single entryIndex applies to the whole request.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [WebInvoke(Method = "POST", UriTemplate = "{iprDevice}/connector/addphotostoalbums/?entryIndex={entryIndex}")]
        [FaultContract(typeof(ErrorResponse))]
        IAsyncResult BeginAddPhotosToAlbums(string iprDevice, Int32 entryIndex, List<PhotoAlbum> albums, AsyncCallback callback, object state);

        Stream EndAddPhotosToAlbums(IAsyncResult ar);
    }
}
