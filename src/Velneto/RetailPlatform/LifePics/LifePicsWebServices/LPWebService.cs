/*
 * Client proxy for the LifePics SOAP service at the URL given to the constructor. Each operation
 * has a blocking method and a Begin/End pair. All three hand the operation name and an argument
 * array to the SoapHttpClientProtocol base, which builds a document/literal wrapped request from
 * the matching method's SoapDocumentMethod attribute and returns the response body as an XmlNode.
 * The BeginSession reply carries the session id that most other operations take as their first
 * argument.
 */
namespace Velneto.RetailPlatform.LifePics.LifePicsWebServices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LPWebServiceSoap", Namespace="https://api.lifepics.com")]
    public class LPWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Url is the endpoint that every synchronous and asynchronous call posts to; the
        /// communication manager builds one instance per configured URL.
        /// </summary>
        public LPWebService(string URL)
        {
            this.Url = URL;
        }
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/BeginSession", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode BeginSession(string locationID, string password) {
            // Invoke finds the SOAP metadata by this name on this class, so the string must match
            // the C# method name that carries the SoapDocumentMethod attribute; arguments are
            // serialized in array order, so keep the array aligned with the parameter list.
            object[] results = this.Invoke("BeginSession", new object[] {
                        locationID,
                        password});
            // Element 0 of the results array is the return value, here the reply body as an
            // XmlNode; SOAP faults raise SoapException and transport failures raise WebException
            // before this line is reached.
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginBeginSession(string locationID, string password, System.AsyncCallback callback, object asyncState) {
            // Starts the same BeginSession request without blocking; the returned IAsyncResult
            // must be passed to EndBeginSession to get the reply, and callback runs when the call
            // completes, with asyncState available on the result.
            return this.BeginInvoke("BeginSession", new object[] {
                        locationID,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndBeginSession(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call if it has not finished and throws any error the call
            // hit, so failures of the asynchronous call surface here rather than in
            // BeginBeginSession.
            object[] results = this.EndInvoke(asyncResult);
            // Same unpacking as the blocking call: element 0 is the returned XmlNode.
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/CheckLocationStatus", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode CheckLocationStatus(string sessionID) {
            // Sends just the session id as a one-element argument array; the operation name here
            // must stay identical to the method name.
            object[] results = this.Invoke("CheckLocationStatus", new object[] {
                        sessionID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginCheckLocationStatus(string sessionID, System.AsyncCallback callback, object asyncState) {
            // Asynchronous counterpart; BeginInvoke reuses the metadata of CheckLocationStatus by
            // name, so both forms send identical requests.
            return this.BeginInvoke("CheckLocationStatus", new object[] {
                        sessionID}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndCheckLocationStatus(System.IAsyncResult asyncResult) {
            // Pass exactly the IAsyncResult from BeginCheckLocationStatus; errors from the call
            // are thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetDealerProductList", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetDealerProductList(string sessionID, string partnerID) {
            // partnerID follows sessionID in both the parameter list and the argument array, and
            // the positions must agree because the framework pairs values by index.
            object[] results = this.Invoke("GetDealerProductList", new object[] {
                        sessionID,
                        partnerID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetDealerProductList(string sessionID, string partnerID, System.AsyncCallback callback, object asyncState) {
            // Sends the same two values in the same order as GetDealerProductList, started without
            // blocking.
            return this.BeginInvoke("GetDealerProductList", new object[] {
                        sessionID,
                        partnerID}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetDealerProductList(System.IAsyncResult asyncResult) {
            // Blocks until the request started by BeginGetDealerProductList completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetAlbums", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetAlbums(string sessionID, string emailAddress, string password) {
            // Three values go out in the order session id, email address, password, so the account
            // credentials travel in this request body together with the session id.
            object[] results = this.Invoke("GetAlbums", new object[] {
                        sessionID,
                        emailAddress,
                        password});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetAlbums(string sessionID, string emailAddress, string password, System.AsyncCallback callback, object asyncState) {
            // Non-blocking form of GetAlbums with the same argument order; callback and asyncState
            // go to BeginInvoke and are not sent to the service.
            return this.BeginInvoke("GetAlbums", new object[] {
                        sessionID,
                        emailAddress,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetAlbums(System.IAsyncResult asyncResult) {
            // Completes the GetAlbums call started above and returns its reply or throws its
            // error.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetImages", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetImages(string sessionID, string emailAddress, string password, string albumID) {
            // albumID is sent fourth, after the same three values that GetAlbums sends.
            object[] results = this.Invoke("GetImages", new object[] {
                        sessionID,
                        emailAddress,
                        password,
                        albumID});
            // As in every operation here, results holds only the return value, since there are no
            // out parameters.
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetImages(string sessionID, string emailAddress, string password, string albumID, System.AsyncCallback callback, object asyncState) {
            // Starts GetImages asynchronously with the same four values in the same order.
            return this.BeginInvoke("GetImages", new object[] {
                        sessionID,
                        emailAddress,
                        password,
                        albumID}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetImages(System.IAsyncResult asyncResult) {
            // Waits on and unpacks the asynchronous GetImages call.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetUsersAlbumsWithThumbnails", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetUsersAlbumsWithThumbnails(string emailAddress, string password) {
            // Unlike most operations here, no session id is passed; the request carries only the
            // email address and password.
            object[] results = this.Invoke("GetUsersAlbumsWithThumbnails", new object[] {
                        emailAddress,
                        password});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetUsersAlbumsWithThumbnails(string emailAddress, string password, System.AsyncCallback callback, object asyncState) {
            // Asynchronous form; it likewise sends no session id.
            return this.BeginInvoke("GetUsersAlbumsWithThumbnails", new object[] {
                        emailAddress,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetUsersAlbumsWithThumbnails(System.IAsyncResult asyncResult) {
            // Throws any failure of the thumbnail request and otherwise returns its reply node.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetAlbumImages", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetAlbumImages(string emailAddress, string password, string albumID) {
            // Also sends no session id: the email address, password and albumID go out in that
            // order.
            object[] results = this.Invoke("GetAlbumImages", new object[] {
                        emailAddress,
                        password,
                        albumID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetAlbumImages(string emailAddress, string password, string albumID, System.AsyncCallback callback, object asyncState) {
            // Starts GetAlbumImages without blocking, with the same three values in the same
            // order.
            return this.BeginInvoke("GetAlbumImages", new object[] {
                        emailAddress,
                        password,
                        albumID}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetAlbumImages(System.IAsyncResult asyncResult) {
            // Completes the GetAlbumImages call and returns element 0 of its results.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetPickupInfo", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetPickupInfo(string sessionID) {
            // Single-argument request: only the session id is sent.
            object[] results = this.Invoke("GetPickupInfo", new object[] {
                        sessionID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPickupInfo(string sessionID, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke returns immediately; callback fires once the GetPickupInfo reply or
            // error is available.
            return this.BeginInvoke("GetPickupInfo", new object[] {
                        sessionID}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetPickupInfo(System.IAsyncResult asyncResult) {
            // Blocks until that reply arrives, then returns it or throws.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetShippingInfo", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetShippingInfo(string sessionID, string subtotal) {
            // subtotal is a string and is sent exactly as given, so any number formatting is the
            // caller's choice.
            object[] results = this.Invoke("GetShippingInfo", new object[] {
                        sessionID,
                        subtotal});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetShippingInfo(string sessionID, string subtotal, System.AsyncCallback callback, object asyncState) {
            // Starts GetShippingInfo asynchronously; subtotal is again passed through unformatted.
            return this.BeginInvoke("GetShippingInfo", new object[] {
                        sessionID,
                        subtotal}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetShippingInfo(System.IAsyncResult asyncResult) {
            // Returns element 0 of the completed GetShippingInfo call.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/GetCustomerNumber", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetCustomerNumber(string sessionID, string emailAddress, string createAccount) {
            // createAccount is a string rather than a bool, so it goes out as whatever text the
            // caller passes.
            object[] results = this.Invoke("GetCustomerNumber", new object[] {
                        sessionID,
                        emailAddress,
                        createAccount});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetCustomerNumber(string sessionID, string emailAddress, string createAccount, System.AsyncCallback callback, object asyncState) {
            // Same three values, sent without blocking.
            return this.BeginInvoke("GetCustomerNumber", new object[] {
                        sessionID,
                        emailAddress,
                        createAccount}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndGetCustomerNumber(System.IAsyncResult asyncResult) {
            // Completes GetCustomerNumber and throws any error from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/UploadFile", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode UploadFile(string sessionID, string customerID, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] fileBinaryArray, string fileStreamSize, string filename) {
            // The DataType attribute on fileBinaryArray makes the bytes travel base64-encoded
            // inside the SOAP body, so a file grows by about a third on the wire (for example,
            // 3,000 bytes become 4,000 characters); fileStreamSize is a separate string the caller
            // supplies.
            object[] results = this.Invoke("UploadFile", new object[] {
                        sessionID,
                        customerID,
                        fileBinaryArray,
                        fileStreamSize,
                        filename});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginUploadFile(string sessionID, string customerID, byte[] fileBinaryArray, string fileStreamSize, string filename, System.AsyncCallback callback, object asyncState) {
            // This method's own parameter has no DataType attribute, but BeginInvoke serializes
            // with the UploadFile method's metadata, found by name, so the bytes are
            // base64-encoded the same way.
            return this.BeginInvoke("UploadFile", new object[] {
                        sessionID,
                        customerID,
                        fileBinaryArray,
                        fileStreamSize,
                        filename}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndUploadFile(System.IAsyncResult asyncResult) {
            // Completes the upload; a failed transfer throws here, not in BeginUploadFile.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/AddToCart", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode AddToCart(string sessionID, string customerID, string imagesXML) {
            // imagesXML is a plain string parameter, so the XML text is sent as element content
            // and escaped by the serializer rather than embedded as markup.
            object[] results = this.Invoke("AddToCart", new object[] {
                        sessionID,
                        customerID,
                        imagesXML});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginAddToCart(string sessionID, string customerID, string imagesXML, System.AsyncCallback callback, object asyncState) {
            // Asynchronous AddToCart with the session id, customer id and images XML in the same
            // order.
            return this.BeginInvoke("AddToCart", new object[] {
                        sessionID,
                        customerID,
                        imagesXML}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndAddToCart(System.IAsyncResult asyncResult) {
            // Returns the completed AddToCart reply or throws its error.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/SubmitOrder", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode SubmitOrder(string sessionID, string orderXML, string throwError) {
            // orderXML and throwError are strings sent as given; orderXML is escaped as text, like
            // imagesXML in AddToCart.
            object[] results = this.Invoke("SubmitOrder", new object[] {
                        sessionID,
                        orderXML,
                        throwError});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginSubmitOrder(string sessionID, string orderXML, string throwError, System.AsyncCallback callback, object asyncState) {
            // Starts SubmitOrder without blocking; the three values keep their order.
            return this.BeginInvoke("SubmitOrder", new object[] {
                        sessionID,
                        orderXML,
                        throwError}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndSubmitOrder(System.IAsyncResult asyncResult) {
            // Waits for SubmitOrder to finish and returns element 0 of its results.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.lifepics.com/EndSession", RequestNamespace="https://api.lifepics.com", ResponseNamespace="https://api.lifepics.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode EndSession(string sessionID) {
            // Sends the session id back; the communication manager calls this with the id that
            // BeginTheSession stored.
            object[] results = this.Invoke("EndSession", new object[] {
                        sessionID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginEndSession(string sessionID, System.AsyncCallback callback, object asyncState) {
            // Named BeginEndSession because it starts the EndSession operation asynchronously; it
            // does not start a session.
            return this.BeginInvoke("EndSession", new object[] {
                        sessionID}, callback, asyncState);
        }

        /// <remarks/>
        public System.Xml.XmlNode EndEndSession(System.IAsyncResult asyncResult) {
            // Likewise, EndEndSession completes the asynchronous EndSession call and returns its
            // reply.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
    }
}
