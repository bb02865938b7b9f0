/*
 * Resolves the credentials for the current WCF operation once and stores them as an
 * OperationContext extension, so later calls in the same operation reuse the same object. A bearer
 * header produces BearerTokenCredentials. Any other header goes through
 * TrustedUserCredentials.Check and then an auth-token lookup, falling back to InvalidCredentials.
 */
using System.Data.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Velneto.RetailPlatform.Instrumentation;
using System.Web;
using Velneto.RetailPlatform.Config;
using System.Runtime.CompilerServices;

namespace TorvaDor
{
    public class CredentialsFactory
    {
        public static ICumulusCredentials GetCredentials()
        {
            // The cached credentials from an earlier call in this operation, if there are any.
            CumulusCredentials credentials = OperationContext.Current.Extensions.Find<CumulusCredentials>();
            if (credentials == null)
            {
               string authorization = CumulusHttpHelper.GetAuthorizationHeader(CumulusHttpHelper.GetHttpRequest());

               if (BearerTokenCredentials.IsBearerToken(authorization))
               {
                  // bearer token: Authorization: Bearer <Algo sig encoded per RFC4648>
                  credentials = new BearerTokenCredentials(authorization);
               }
               else
               {
                  // With no Authorization header, null is returned and nothing is cached, so each
                  // later call parses again.
                  if (authorization != null)
                  {
                     // basic authentication: Authorization: Basic <base64 encoded user:password>
                     string appId = null;
                     string authTokenId = null;
                     // When this yields null, the authTokenId it outputs selects the stored auth
                     // token used below.
                     credentials = TrustedUserCredentials.Check(authorization, out appId, out authTokenId);
                     if (credentials == null)
                     {
                        CumulusAuthToken authToken = CumulusAuthTokenFactory.FindAuthToken(authTokenId);
                        if (authToken != null)
                        {
                           credentials = new TokenBasedCredentials(appId, authToken);
                        }
                        else
                        {
                           // A non-null invalid object is cached, so the header is not reparsed
                           // and callers can test it with AreValid.
                           credentials = new InvalidCredentials();
                        }
                     }
                  }
               }

               if (credentials != null)
               {
                  OperationContext.Current.Extensions.Add(credentials);
               }
            }
            return credentials;
        }

    }
}
