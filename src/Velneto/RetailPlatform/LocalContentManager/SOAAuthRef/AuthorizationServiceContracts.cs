using System.Runtime.Serialization;
using System.ServiceModel;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.LocalContentManager.SOAContentRef;

namespace Velneto.RetailPlatform.LocalContentManager.SOAAuthRef
{
    /// <summary>The authorization service's answer: the access token it grants.</summary>
    [DataContract(Namespace = "RESTAuthorizationService")]
    public class AuthorizationServiceResponse
    {
        [DataMember] public AccessTokenResponse AccessTokenResponse { get; set; }
    }

    [DataContract(Namespace = "RESTAuthorizationService")]
    public class AccessTokenResponse
    {
        [DataMember] public string AccessToken { get; set; }
    }

    /// <summary>
    /// WCF client of the REST authorization service that grants the search starter installer its access token. Its
    /// address comes from the settings (ContentService\RESTServices AuthorizationServiceAddress).
    /// </summary>
    public class RESTAuthorizationServiceClient : ClientBase<IRESTAuthorizationService>
    {
        public RESTAuthorizationServiceClient()
            : this(Cfg.GetString(RESTContentServiceClient.CFG_KEY, "AuthorizationServiceAddress"))
        {
        }

        public RESTAuthorizationServiceClient(string remoteAddress)
            : base(RESTContentServiceClient.BindingFor(remoteAddress, RESTContentServiceClient.CFG_KEY + " AuthorizationServiceAddress"), new EndpointAddress(remoteAddress))
        {
        }

        public AuthorizationServiceResponse GetClientAccessToken(string end_user_id, string scope)
        {
            return Channel.GetClientAccessToken(end_user_id, scope);
        }
    }
}
