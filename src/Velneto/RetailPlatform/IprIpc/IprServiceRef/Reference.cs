namespace Velneto.RetailPlatform.IprIpc.IprServiceRef {
    using Velneto.RetailPlatform.IprIpc;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IprServiceRef.IIprService")]
    public interface IIprService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetConnector", ReplyAction="http://tempuri.org/IIprService/GetConnectorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetConnectorErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        Velneto.RetailPlatform.IprIpc.Response GetConnector(string iprDevice, string typeString, string[][] constructorArgs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/SetCfgBaseKey", ReplyAction="http://tempuri.org/IIprService/SetCfgBaseKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/SetCfgBaseKeyErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        Velneto.RetailPlatform.IprIpc.Response SetCfgBaseKey(string iprDevice, string cfgKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/SetCfgBaseKeySettings", ReplyAction="http://tempuri.org/IIprService/SetCfgBaseKeySettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/SetCfgBaseKeySettingsErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        Velneto.RetailPlatform.IprIpc.Response SetCfgBaseKeySettings(string iprDevice, string cfgKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetAuthenticationMethod", ReplyAction="http://tempuri.org/IIprService/GetAuthenticationMethodResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetAuthenticationMethodErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication> GetAuthenticationMethod(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetCachedCookieURLs", ReplyAction="http://tempuri.org/IIprService/GetCachedCookieURLsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetCachedCookieURLsErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<string[]> GetCachedCookieURLs(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetCurrentUserID", ReplyAction="http://tempuri.org/IIprService/GetCurrentUserIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetCurrentUserIDErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<string> GetCurrentUserID(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetDeleteCachedCookies", ReplyAction="http://tempuri.org/IIprService/GetDeleteCachedCookiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetDeleteCachedCookiesErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<bool> GetDeleteCachedCookies(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/SetState", ReplyAction="http://tempuri.org/IIprService/SetStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/SetStateErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.PhotoAlbum[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.Photo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.PhotoAlbum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.SerializableReplacement))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.Photo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.PhotoResource[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.PhotoResource))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.InternetConnector.Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestErrorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseData))]
        Velneto.RetailPlatform.IprIpc.Response SetState(string iprDevice, object iprState);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/Login", ReplyAction="http://tempuri.org/IIprService/LoginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/LoginErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<ResponseData> Login(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/Logout", ReplyAction="http://tempuri.org/IIprService/LogoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/LogoutErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<ResponseData> Logout(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/SetStateData", ReplyAction="http://tempuri.org/IIprService/SetStateDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/SetStateDataErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        Velneto.RetailPlatform.IprIpc.Response SetStateData(string iprDevice, string[][] pairs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/ClearState", ReplyAction="http://tempuri.org/IIprService/ClearStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/ClearStateErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        Velneto.RetailPlatform.IprIpc.Response ClearState(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/MethodExists", ReplyAction="http://tempuri.org/IIprService/MethodExistsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/MethodExistsErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<bool> MethodExists(string iprDevice, string methodName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/RemoveStateDatas", ReplyAction="http://tempuri.org/IIprService/RemoveStateDatasResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/RemoveStateDatasErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        Velneto.RetailPlatform.IprIpc.Response RemoveStateDatas(string iprDevice, string[] keys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetStateData", ReplyAction="http://tempuri.org/IIprService/GetStateDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetStateDataErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<string> GetStateData(string iprDevice, string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetAuthenticationURL", ReplyAction="http://tempuri.org/IIprService/GetAuthenticationURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetAuthenticationURLErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<string> GetAuthenticationURL(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetUserAgent", ReplyAction="http://tempuri.org/IIprService/GetUserAgentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetUserAgentErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<string> GetUserAgent(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetWebBrowserType", ReplyAction="http://tempuri.org/IIprService/GetWebBrowserTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetWebBrowserTypeErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<string> GetWebBrowserType(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/PreAuthentication", ReplyAction="http://tempuri.org/IIprService/PreAuthenticationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/PreAuthenticationErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        Velneto.RetailPlatform.IprIpc.Response PreAuthentication(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/AuthenticationEnded", ReplyAction="http://tempuri.org/IIprService/AuthenticationEndedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/AuthenticationEndedErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        System.IO.Stream AuthenticationEnded(string iprDevice, string navigationUrl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/PostAuthentication", ReplyAction="http://tempuri.org/IIprService/PostAuthenticationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/PostAuthenticationErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<ResponseData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<Velneto.RetailPlatform.InternetConnector.ConnectorAuthentication>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Response<string>))]
        Velneto.RetailPlatform.IprIpc.Response PostAuthentication(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetIsGetContactsAvailable", ReplyAction="http://tempuri.org/IIprService/GetIsGetContactsAvailableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetIsGetContactsAvailableErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<bool> GetIsGetContactsAvailable(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetIsStatusUpdateAvailable", ReplyAction="http://tempuri.org/IIprService/GetIsStatusUpdateAvailableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetIsStatusUpdateAvailableErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<bool> GetIsStatusUpdateAvailable(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/CreateAlbum", ReplyAction="http://tempuri.org/IIprService/CreateAlbumResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/CreateAlbumErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<ResponseData> CreateAlbum(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetContacts", ReplyAction="http://tempuri.org/IIprService/GetContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetContactsErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        System.IO.Stream GetContacts(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/PostPhoto", ReplyAction="http://tempuri.org/IIprService/PostPhotoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/PostPhotoErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<ResponseData> PostPhoto(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/PostStatusUpdate", ReplyAction="http://tempuri.org/IIprService/PostStatusUpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/PostStatusUpdateErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        Velneto.RetailPlatform.IprIpc.Response<ResponseData> PostStatusUpdate(string iprDevice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetAlbums", ReplyAction="http://tempuri.org/IIprService/GetAlbumsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetAlbumsErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        System.IO.Stream GetAlbums(string iprDevice, int entryIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/GetAlbumsForUser", ReplyAction="http://tempuri.org/IIprService/GetAlbumsForUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/GetAlbumsForUserErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        System.IO.Stream GetAlbumsForUser(string iprDevice, string userId, int entryIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/AddPhotosToAlbum", ReplyAction="http://tempuri.org/IIprService/AddPhotosToAlbumResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/AddPhotosToAlbumErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        System.IO.Stream AddPhotosToAlbum(string iprDevice, int entryIndex, Velneto.RetailPlatform.IprIpc.PhotoAlbum album);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIprService/AddPhotosToAlbums", ReplyAction="http://tempuri.org/IIprService/AddPhotosToAlbumsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.IprIpc.ErrorResponse), Action="http://tempuri.org/IIprService/AddPhotosToAlbumsErrorResponseFault", Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.IprIpc")]
        System.IO.Stream AddPhotosToAlbums(string iprDevice, int entryIndex, Velneto.RetailPlatform.IprIpc.PhotoAlbum[] albums);
    }
}
