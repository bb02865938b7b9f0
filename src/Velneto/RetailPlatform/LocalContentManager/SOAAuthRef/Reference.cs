namespace Velneto.RetailPlatform.LocalContentManager.SOAAuthRef {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SOAAuthRef.IRESTAuthorizationService")]
    public interface IRESTAuthorizationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTAuthorizationService/GetAuthorizationCode", ReplyAction="http://tempuri.org/IRESTAuthorizationService/GetAuthorizationCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse), Action="http://tempuri.org/IRESTAuthorizationService/GetAuthorizationCodeAuthorizationServiceRes" +
            "ponseFault", Name="AuthorizationServiceResponse", Namespace="RESTAuthorizationService")]
        Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse GetAuthorizationCode(string client_id, string state, string scope, string redirect_uri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTAuthorizationService/AuthorizeAccess", ReplyAction="http://tempuri.org/IRESTAuthorizationService/AuthorizeAccessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse), Action="http://tempuri.org/IRESTAuthorizationService/AuthorizeAccessAuthorizationServiceR" +
            "esponseFault", Name="AuthorizationServiceResponse", Namespace="RESTAuthorizationService")]
        Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse AuthorizeAccess(string client_id, string state, string scope, string redirect_uri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTAuthorizationService/GetAccessToken", ReplyAction="http://tempuri.org/IRESTAuthorizationService/GetAccessTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse), Action="http://tempuri.org/IRESTAuthorizationService/GetAccessTokenAuthorizationServiceResponseFau" +
            "lt", Name="AuthorizationServiceResponse", Namespace="RESTAuthorizationService")]
        Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse GetAccessToken(string authorization_code, string redirect_uri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTAuthorizationService/GetResourceOwnerAccessToken", ReplyAction="http://tempuri.org/IRESTAuthorizationService/GetResourceOwnerAccessTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse), Action="http://tempuri.org/IRESTAuthorizationService/GetResourceOwnerAccessTokenAuthorizationSe" +
            "rviceResponseFault", Name="AuthorizationServiceResponse", Namespace="RESTAuthorizationService")]
        Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse GetResourceOwnerAccessToken(string owner_id, string owner_secret, string scope);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTAuthorizationService/GetClientAccessToken", ReplyAction="http://tempuri.org/IRESTAuthorizationService/GetClientAccessTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse), Action="http://tempuri.org/IRESTAuthorizationService/GetClientAccessTokenAuthorizationServi" +
            "ceResponseFault", Name="AuthorizationServiceResponse", Namespace="RESTAuthorizationService")]
        Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse GetClientAccessToken(string end_user_id, string scope);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTAuthorizationService/RefreshToken", ReplyAction="http://tempuri.org/IRESTAuthorizationService/RefreshTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse), Action="http://tempuri.org/IRESTAuthorizationService/RefreshTokenAuthorizationServiceResponse" +
            "Fault", Name="AuthorizationServiceResponse", Namespace="RESTAuthorizationService")]
        Velneto.RetailPlatform.LocalContentManager.SOAAuthRef.AuthorizationServiceResponse RefreshToken(string refresh_token, string end_user_id, string scope);
    }
}
