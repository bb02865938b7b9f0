using Velneto.RetailPlatform.Config;

namespace TorvaDor
{
   /// <summary>
   /// Credentials of a trusted application: basic authentication "appId:password" where the password is the
   /// application's "credentials" in TrustSettings\TrustedUsers\appId.
   /// </summary>
   public class TrustedUserCredentials : CumulusCredentials, ICumulusCredentials
   {
      private TrustedUserCredentials(string appId, string password)
         : base(appId, password)
      {
      }

      /// <summary>
      /// Parses a basic authorization header. Returns the credentials of a trusted application whose password
      /// matches, else null with the header's user as appId and its password as the auth token id.
      /// </summary>
      public static TrustedUserCredentials Check(string authorization, out string appId, out string authTokenId)
      {
         appId = null;
         authTokenId = null;
         string user;
         string pass;
         if (!ParseAuthorizationHeader(authorization, out user, out pass))
         {
            Log.LogWarn("TrustedUserCredentials.Check: authorization header could not be parsed");
            return null;
         }
         appId = user;
         authTokenId = pass;

         string valueName = string.Format("TrustSettings\\TrustedUsers\\{0}", user);
         if (!string.IsNullOrEmpty(user) && Cfg.ValueExists(valueName, "credentials")
            && (Cfg.GetString(valueName, "credentials") == pass))
         {
            return new TrustedUserCredentials(user, pass);
         }
         return null;
      }

      internal override bool AreValid()
      {
         return true;
      }
   }
}
