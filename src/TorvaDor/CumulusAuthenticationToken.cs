/*
 * Defines the cached authentication token and a static factory that mints, stores and looks up
 * those tokens through TokenCacheHelper. CreateAuthTokenAndSoaToken generates a random service
 * token, then CreateAuthToken stamps it with an expiry and a fresh refresh token and saves it to
 * the cache, replacing any existing entry. FindAuthToken reads a token back by key. Every failure
 * is logged and reported as a null result rather than thrown. The token lifetime and logger are
 * created on first use and shared by all calls.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace TorvaDor
{
   /// <summary>
   /// CumulusAuthToken is a serializable token that is stored in the token cache.
   /// </summary>
   [Serializable()]
   public class CumulusAuthToken
   {
      #region Properties
      /// <summary>
      /// The token passed by a layered app.
      /// </summary>
      public string ThirdPartyToken
      {
         get;
         set;
      }

      /// <summary>
      /// Identification values  for a layered app
      /// </summary>
      public string ThirdPartyIdentifier
      {
         get;
         set;
      }

      /// <summary>
      /// The one who is authenticating.
      /// </summary>
      public string UserIdentification
      {
         get;
         set;
      }

      public string RefreshToken
      {
         get;
         set;
      }

      /// <summary>
      /// The absolute expiration time of this token.
      /// </summary>
      public DateTime Expires
      {
         get;
         set;
      }

      /// <summary>
      /// The token created by the authentication mechanism for Cumulus service calls.
      /// </summary>
      public string SOAToken
      {
         get;
         set;
      }

      /// <summary>
      /// Where the token comes from
      /// </summary>
      public string Scope
      {
         get;
         set;
      }
      #endregion

      /// <summary>
      /// Stores the seven values as given, without checking them; CreateAuthToken is the path that
      /// rejects null inputs.
      /// </summary>
      public CumulusAuthToken( string soaToken, string thirdPartyToken, string userId, string thirdPartyId, DateTime expires, string refreshToken, string scope )
      {
         this.SOAToken = soaToken;
         this.ThirdPartyToken = thirdPartyToken;
         this.UserIdentification = userId;
         this.ThirdPartyIdentifier = thirdPartyId;
         this.Expires = expires;
         this.RefreshToken = refreshToken;
         this.Scope = scope;
      }

      /// <summary>
      /// Copy constructor for serialization support
      /// </summary>
      public CumulusAuthToken( CumulusAuthToken copyme )
      {
         this.SOAToken = copyme.SOAToken;
         this.ThirdPartyToken = copyme.ThirdPartyToken;
         this.UserIdentification = copyme.UserIdentification;
         this.ThirdPartyIdentifier = copyme.ThirdPartyIdentifier;
         this.Expires = copyme.Expires;
         this.RefreshToken = copyme.RefreshToken;
		 this.Scope = copyme.Scope;
      }
   }

   /// <summary>
   /// Creates Auth and SOA Token pairs and inserts them into the AppFabric token cache.
   /// </summary>
   public static class CumulusAuthTokenFactory
   {
      /// <summary>
      /// The caller gets the SOA token with its base64 '=' padding, while the cached token holds it
      /// with trailing '=' removed, so the two strings can differ by one or two characters.
      /// </summary>
      public static void CreateAuthTokenAndSoaToken( string thirdPartyToken, string userIdentifier, string thirdPartyIdentifier, string scope, out CumulusAuthToken authToken, out string soaToken )
      {
         soaToken = CreateSoaToken();

         authToken = CreateAuthToken( soaToken.TrimEnd( new char[] { '=' } ), thirdPartyToken, userIdentifier, thirdPartyIdentifier, scope );
      }

      /// <summary>
      /// Returns null, saving nothing, if any of the five inputs is null; a null third-party token
      /// is logged as "null" and any other value as "***". Also returns null if the cache cannot be
      /// created or the save throws.
      /// </summary>
      public static CumulusAuthToken CreateAuthToken( string soaToken, string thirdPartyToken, string userIdentifier, string thirdPartyIdentifier, string scope )
      {
         TokenCacheHelper tokenCache = null;
         CumulusAuthToken authToken = null;
         try
         {
            tokenCache = new TokenCacheHelper();
            if (tokenCache != null)
            {
               if ((soaToken != null) && (thirdPartyToken != null) && (userIdentifier != null) && (thirdPartyIdentifier != null) && (scope != null))
               {
                  // Uses local time, so Expires is a local DateTime; with the default lifetime a
                  // token made at 09:00 expires at 09:00 the next day.
                  DateTime expirationTime = DateTime.Now + TokenLifetime;
                  string refreshToken = CreateRefreshToken();

                  authToken = new CumulusAuthToken(
                                  soaToken,
                                  thirdPartyToken,
                                  userIdentifier,
                                  thirdPartyIdentifier,
                                  expirationTime,
                                  refreshToken,
                                  scope);

                  // Save token as fast as possible
                  tokenCache.Save( authToken, true ); // overwriteIfFound
               }
               else
               {
                  Log.LogConcern("CreateAuthToken - Invalid input. SOAToken={0}, 3rdPartyToken={1}, UserId={2}, 3rdPartyId={3}, Scope={4}",
                           soaToken, ((thirdPartyToken == null) ? "null" : "***"), userIdentifier, thirdPartyIdentifier, scope);
               }
            }
         }
         catch ( Exception e )
         {
            Log.LogException( e, "CreateAuthToken - Exception while adding new token to cache. " );
            authToken = null;
         }

         return authToken;
      }
      
      /// <summary>
      /// Returns null when the key is absent or the cache cannot be reached. A
      /// TypeInitializationException, which the log message ties to the cache installation, is
      /// logged only at debug level.
      /// </summary>
      public static CumulusAuthToken FindAuthToken(string tokenId)
      {
         CumulusAuthToken authToken = null;
         TokenCacheHelper tokenCache = null;
         try
         {
            tokenCache = new TokenCacheHelper();
            if (tokenCache != null)
            {
               authToken = tokenCache.Get(tokenId);
               if (authToken != null)
               {
                  Log.LogDebug("FindAuthToken - Found token ({0}) in cache. SOAToken={1}, 3rdPartyToken={2}, UserId={3}, 3rdPartyId={4}, scope={5}",
                      tokenId, authToken.SOAToken, ((authToken.ThirdPartyToken == null) ? "null" : "***"), authToken.UserIdentification, authToken.ThirdPartyIdentifier, authToken.Scope);
               }
               else
               {
                  Log.LogDebug("FindAuthToken - Token Not Found!  Key=({0})", tokenId);
               }
            }
         }
         catch ( TypeInitializationException e )
         {
            Log.LogDebug( "FindAuthToken - Exception caught trying to access cache. Check Cache Installation: {0}", e.Message );
         }
         catch ( Exception e )
         {
            Log.LogException( e, "FindAuthToken - Unexpected exception when attempting to find token ({0}) in the cache. ", tokenId );
         }
         return authToken;
      }

      private static ITraceLoggingHelper mLog = null;
      /// <summary>
      /// Creates the logger on first access and reuses it; the check and assignment are not locked,
      /// so concurrent first calls may each build one.
      /// </summary>
      static ITraceLoggingHelper Log
      {
         get
         {
			   if (mLog == null)
			   {
				   mLog = new SimpleTraceLoggingHelper( "CumulusAuthToken" );
			   }
			   return mLog;
         }
      }

      /// <summary>
      /// TimeSpan.MinValue marks "not yet read", so the configuration is queried on the first use
      /// only and later changes to it are not seen.
      /// </summary>
      private static TimeSpan mLifetime = TimeSpan.MinValue;
      /// <summary>
      /// 86400000 ms is 24 hours, used when the configuration entry is missing.
      /// </summary>
      private static int defaultLifetimeInMilliseconds = 86400000;
      private static TimeSpan TokenLifetime
      {
         get
         {
            if ( mLifetime == TimeSpan.MinValue )
            {
                int msLifetime = Velneto.RetailPlatform.Config.Cfg.GetInt( "TokenCache\\AppFabric\\Lifetime", "ObjectExpirationMsecs", defaultLifetimeInMilliseconds );
               Log.LogInfo( "TokenLifetime - Initialized to {0}", msLifetime );
               mLifetime = TimeSpan.FromMilliseconds( msLifetime );
            }
            return mLifetime;
         }
      }

      /// <summary>
      /// Joins the 32 hex digits of a new GUID with the current tick count, then base64-encodes the
      /// UTF-8 bytes. For example, 32 hex digits plus an 18-digit tick count give 50 bytes, which
      /// encode to 68 characters ending in one '='.
      /// </summary>
      private static string CreateToken()
      {
         Guid guid = Guid.NewGuid();
         // The default GUID format has hyphens but no braces, so only the hyphen replacement
         // changes the string.
         string serial = guid.ToString().Replace("{", "").Replace("}", "").Replace("-", "");

         string timestamp = DateTime.Now.Ticks.ToString();

         string toEncode = serial + timestamp;

         return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode));
      }

      static private string CreateSoaToken()
      {
         return CreateToken();
      }

      static private string CreateRefreshToken()
      {
         // Padding is stripped so the refresh token has no trailing '=' characters.
         return CreateToken().TrimEnd('=');
      }

   }
}
