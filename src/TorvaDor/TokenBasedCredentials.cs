using System;

namespace TorvaDor
{
   /// <summary>
   /// Credentials of an application that authenticated a user before: basic authentication "appId:authTokenId"
   /// naming a Cumulus auth token of the token cache. Valid while the token has not expired.
   /// </summary>
   public class TokenBasedCredentials : CumulusCredentials, ICumulusCredentials
   {
      private readonly CumulusAuthToken _authToken;

      public TokenBasedCredentials(string appId, CumulusAuthToken authToken)
      {
         AuthorizedAppId = appId;
         _authToken = authToken;
         UserId = authToken.UserIdentification;
      }

      internal override bool AreValid()
      {
         return _authToken.Expires > DateTime.UtcNow;
      }

      public override bool AreValidForUser(string userId)
      {
         return AreValid() && base.AreValidForUser(userId);
      }
   }
}
