/*
 * Checks an HTTP Authorization header that carries a signed JWT bearer token. Only when every
 * check passes does it fill in the inherited app id, user id and CRM id and mark the credentials
 * valid. The constructor decodes the header and payload segments, checks the type, the RS256
 * algorithm, the key id, the expiry, the issuer, the audience and the oid, and then passes the
 * token to SecurityTokenCollection.SignatureOK. SecurityTokenCollection keeps one key set per
 * configured policy metadata endpoint. The shared list of collections is built lazily under a
 * static lock, and a failed build is not retried for at least a minute. Each collection downloads
 * its metadata document, follows jwks_uri, and turns the RSA signing keys into SecurityToken
 * objects, which it reloads after a configured interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.Script.Serialization;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace TorvaDor
{
   /// <summary>
   /// A rejected or malformed token is logged and leaves the object invalid, so AreValid returns
   /// false and the identity properties stay null.
   /// </summary>
   public class BearerTokenCredentials: CumulusCredentials, ICumulusCredentials
   {
      /// <summary>
      /// The match is case-sensitive and includes the trailing space, so "bearer abc" and a bare
      /// "Bearer" are not treated as bearer tokens.
      /// </summary>
      private const string BearerPrefix = "Bearer ";

      public static bool IsBearerToken(string authorizationHeader)
      {
         // A null header yields false instead of throwing, which lets callers pass the raw header
         // straight in.
         return ((authorizationHeader != null) && authorizationHeader.StartsWith(BearerPrefix));
      }

      /// <summary>
      /// The claims are kept in locals and copied to the properties only after the signature
      /// verifies, so each early return leaves no partial identity behind.
      /// </summary>
      public BearerTokenCredentials(string authorizationHeader)
      {
         string audience = null;
         string oid = null;
         string crmid = null;

         if (IsBearerToken(authorizationHeader))
         {
            // The serializer is created in the header block and reused for the payload. The
            // payload block is reached only if the header block succeeded, so json is never null
            // there.
            JavaScriptSerializer json = null;
            // Strips the prefix, so "Bearer aaa.bbb.ccc" leaves "aaa.bbb.ccc".
            string bearerToken = authorizationHeader.Substring(BearerPrefix.Length);
            // A compact JWS is header.payload.signature. Both "a.b" and "a.b.c.d" fail the count
            // check below.
            string[] parts = bearerToken.Split('.');

            if (parts.Length != 3)
            {
               Log.LogWarn("BearerToken \"{0}\" passed to BearerTokenCredentials ctr has wrong number of dots", bearerToken);
               return;
            }

            // Declared outside the try because the signature check after both parse blocks needs
            // it.
            string keyid = null;

            try
            {
               // Parse the fields of the JWS protected header:
               json = new JavaScriptSerializer();
               // Bad base64url, bad UTF-8 or non-JSON text throws here and is caught by the
               // handler below, which rejects the token.
               Dictionary<string, object> headers = json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(Base64URL.Decode(parts[0])));

               // Get returns null for a missing typ, so an absent typ is rejected the same way as
               // a wrong one. The comparison is case-sensitive.
               if (Get<string>(headers, "typ") != "JWT")
               {
                  Log.LogWarn("Bearer token \"{0}\" is not a JWT token", bearerToken);
                  return;
               }
               string alg = Get<string>(headers, "alg");
               // Only RS256 is accepted, which matches the SHA-256 RSA verification that
               // SecurityToken performs.
               if (alg != "RS256")
               {
                  Log.LogWarn("Unsupported signature algorithm \"{0}\" for bearer token \"{1}\"", alg, bearerToken);
                  return;
               }

               // The kid selects which downloaded public key may verify the signature. Keys whose
               // kid differs are skipped.
               keyid = Get<string>(headers, "kid");
               if (string.IsNullOrEmpty(keyid))
               {
                  Log.LogWarn("Null or empty key id (kid) in bearer token \"{0}\"", bearerToken);
                  return;
               }
            }
            catch ( Exception e )
            {
               Log.LogWarn("Error parsing JWS protected header from bearer token \"{0}\": {1}", bearerToken, e.Message);
               return;
            }

            try
            {
               // parse the fields of the JWS payload
               Dictionary<string, object> payload = json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(Base64URL.Decode(parts[1])));

               // exp is in seconds since the Unix epoch. A missing claim becomes default 0 and is
               // rejected by the next check.
               double exp = Get<int>(payload, "exp");
               if (exp == 0)
               {
                  Log.LogWarn("Bearer token \"{0}\" has missing or invalid \"exp\" (expiration time) value", bearerToken);
                  return;
               }
               // The current time in the same unit as exp, including the fractional part.
               double now = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
               // Equality still passes. For example, exp = 1000 with now = 1000.0 is accepted,
               // while now = 1000.5 is rejected. No clock skew is allowed.
               if (now > exp)
               {
                  Log.LogWarn("Bearer token \"{0}\" has expired (exp = {1}; now = {2})", bearerToken, exp, now);
                  return;
               }

               string issuer = Get<string>(payload, "iss");
               if (string.IsNullOrEmpty(issuer))
               {
                  Log.LogWarn("Bearer token \"{0}\" contains null or empty 'iss'", bearerToken);
                  return;
               }
               // The audience becomes the authorized app id of these credentials.
               audience = Get<string>(payload, "aud");
               if (string.IsNullOrEmpty(audience))
               {
                  Log.LogWarn("Bearer token \"{0}\" contains null or empty 'aud'", bearerToken);
                  return;
               }
               // When the lower-cased issuer contains this substring, the audience is translated
               // through the Aadb2cClientIdToAppId table. Tokens from other issuers keep the raw
               // audience as the app id.
               if (issuer.ToLower().Contains("microsoft"))
               {
                  // if the issuer is from Microsoft, the "audience" is the AADB2C Client ID. Map it to our AppId
                  audience = GetCumulusAppId(audience);
               }
               // oid becomes UserId, and AreValidForUser compares against it, so the token is
               // useless without one.
               oid = Get<string>(payload, "oid");
               if (string.IsNullOrEmpty(oid))
               {
                  Log.LogWarn("Bearer token \"{0}\" from application \"{1}\" contains null or empty 'oid' (customer id)", bearerToken, audience);
                  return;
               }

               // crmid is optional. A missing value stays null and does not reject the token.
               crmid = Get<string>(payload, "crmid");
               Log.LogDebug("BearerTokenCredentials[app={0}, user={1}, crmid={2}, expiration={3}, now={4}]", audience, oid, ((crmid == null) ? "null" : crmid), exp, now);
            }
            catch ( Exception e )
            {
               // A claim of an unexpected type also lands here, because the cast in Get throws.
               Log.LogWarn("Error parsing JWS payload \"{0}\" from bearer token \"{1}\": {2}", parts[1], bearerToken, e.Message);
               return;
            }

            // verify the RSA signature:
            if (!SecurityTokenCollection.SignatureOK(bearerToken, parts, keyid, Log))
            {
               // The signature is checked last, after the local claim checks, so expired or
               // malformed tokens are rejected before any key download. SignatureOK logs its own
               // rejection reasons.
               return;
            }

            // This is the only place the identity is set. Password is null because a bearer token
            // carries no password.
            AuthorizedAppId = audience;
            UserId = oid;
            CRMId = crmid;
            Password = null;
            _valid = true;
         }
         else
         {
            Log.LogWarn("Authorization header \"{0}\" passed to BearerTokenCredentials ctr does not contain a bearer token", authorizationHeader);
         }
      }

      /// <summary>
      /// Overrides the base class, which always reports invalid.
      /// </summary>
      internal override bool AreValid()
      {
         return _valid;
      }

      /// <summary>
      /// The lookup ignores case because of the dictionary's comparer. An audience with no entry is
      /// returned unchanged.
      /// </summary>
      private string GetCumulusAppId(string audience)
      {
         string appId;

         if (!Aadb2cClientIdToAppId.TryGetValue(audience, out appId))
         {
            appId = audience;
         }

         return appId;
      }

      /// <summary>
      /// A null dictionary, a missing key or a null value gives default(T): null for string, 0 for
      /// int. A value of another runtime type makes the cast throw instead.
      /// </summary>
      private T Get<T>(Dictionary<string, object> dict, string key)
      {
         object v;
         if ((dict == null) || !dict.TryGetValue(key, out v) || (v == null))
         {
            return default(T);
         }
         return (T)v;
      }

      /// <summary>
      /// Created on first use and shared by every instance of this class.
      /// </summary>
      private static ITraceLoggingHelper Log
      {
         get
         {
            if (_log == null)
            {
               _log = new SimpleTraceLoggingHelper("BTC");
            }
            return _log;
         }
      }

      static ITraceLoggingHelper _log = null;
      /// <summary>
      /// Set to true only at the end of a fully successful constructor.
      /// </summary>
      private bool _valid = false;

      /// <summary>
      /// Keys are matched without regard to case, and several keys map to the same app id.
      /// </summary>
      private static Dictionary<string, string> Aadb2cClientIdToAppId = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
      {
         {
               "00000000-0000-0000-0000-000000000001",
               "MOBILE_iOS"
         },
         {
               "00000000-0000-0000-0000-000000000002",
               "KMParticipants"
         },
         {
               "00000000-0000-0000-0000-000000000003",
               "MomentsFeedClient"
         },
         {
               "00000000-0000-0000-0000-000000000004",
               "ResourceClient"
         },
         {
               "00000000-0000-0000-0000-000000000005",
               "KmIdentityDemo"
         },
         {
               "00000000-0000-0000-0000-000000000006",
               "MOBILE_iOS"
         },
         {
               "00000000-0000-0000-0000-000000000007",
               "KMParticipants"
         },
         {
               "00000000-0000-0000-0000-000000000008",
               "MomentsFeedClient"
         },
         {
               "00000000-0000-0000-0000-000000000009",
               "ResourceClient"
         },
         {
               "00000000-0000-0000-0000-000000000010",
               "KmIdentityDemo"
         }
      };

   }

   /// <summary>
   /// Holds the public keys published by one metadata endpoint. A static list of these, one per
   /// configured policy, is shared by all requests.
   /// </summary>
   class SecurityTokenCollection
   {
      /// <summary>
      /// The minimum gap between retries. It throttles both the static list build and each
      /// collection's key download.
      /// </summary>
      private const double MinTimeBetweenInitRetriesInMinutes = 1.0;

      /// <summary>
      /// mLock serializes key refreshes for one collection. sLock guards the one-time build of the
      /// static list.
      /// </summary>
      private object mLock = new object();
      private static object sLock = new object();

      /// <summary>
      /// The current key list, returned to callers and iterated by them outside the lock.
      /// </summary>
      private List<SecurityToken> mSecurityTokens;
      /// <summary>
      /// The previous key list, kept until the following refresh before it is disposed, so a caller
      /// still iterating it is not given disposed keys straight away.
      /// </summary>
      private List<SecurityToken> mOldSecurityTokens;
      /// <summary>
      /// Set by every refresh attempt and used for retry throttling.
      /// </summary>
      DateTime? mLastInitAttempt;
      /// <summary>
      /// Set only by a successful refresh and used for the periodic refresh interval.
      /// </summary>
      DateTime? mLastSuccessfulInit;

      private string mMetadataURL;
      private double mRefreshIntervalHours;
      private ITraceLoggingHelper mLog;
      /// <summary>
      /// Null until the first successful build. After that it is never reset, so the configuration
      /// is read only once.
      /// </summary>
      private static List<SecurityTokenCollection> sSecurityTokenCollections = null;
      /// <summary>
      /// Set only when the build fails, which starts the retry delay.
      /// </summary>
      private static DateTime? sLastInitAttempt = null;

      /// <summary>
      /// The outer null check avoids taking the lock once the list exists. The inner check stops a
      /// second thread from rebuilding a list another thread just created.
      /// </summary>
      public static bool SignatureOK(string accessToken, string[] tokenParts, string keyid, ITraceLoggingHelper log)
      {
         if (sSecurityTokenCollections == null)
         {
            lock (sLock)
            {
               // After a failed build, calls within the next minute skip the attempt and fall
               // through to the false return below.
               if ((sSecurityTokenCollections == null) && OkToInitSecurityTokenList)
               {
                  try
                  {
                     sSecurityTokenCollections = CreateSecurityTokenCollections(log);
                     log.LogDebug("{0} TorvaDor.SecurityTokenCollection objects have been created", sSecurityTokenCollections.Count);
                  }
                  catch (Exception e)
                  {
                     // Catch is here because we do not want to stop the server from working due to an authentication issue.
                     sLastInitAttempt = DateTime.Now;
                     // The failure is logged with the exception, and sLastInitAttempt is set just
                     // before this, so the retry delay starts now.
                     log.LogException(e, "TorvaDor.SecurityTokenCollection failed to initialize static data. Bearer authentication disabled.");
                  }
               }
            }
         }

         // If we don't have valid sSecurityTokenCollections at this point we should stop.
         if (sSecurityTokenCollections == null)
         {
            // Logged on every call while no list exists, including each call during the retry
            // delay.
            log.LogErr("TorvaDor.SignatureOK has no security tokens. Bearer authentication disabled.");
            return false;
         }
         try
         {
            // The signing input is the first two segments rejoined with a dot, exactly as
            // received. A bad signature encoding throws and is handled by the catch below.
            byte[] signature = Base64URL.Decode(tokenParts[2]);
            byte[] message = System.Text.Encoding.UTF8.GetBytes(string.Join(".", tokenParts[0], tokenParts[1]));

            // Collections are tried in the configured policy order, and the first one that
            // verifies accepts the token.
            foreach (SecurityTokenCollection collection in sSecurityTokenCollections)
            {
               if (collection.CheckSignature(accessToken, message, signature, keyid, log))
               {
                  return true;
               }
            }
         }
         catch (Exception e)
         {
            log.LogException(e, "in SecurityTokenCollection.SignatureOK");
            return false;
         }

         // Reached when no collection has a key that both matches the kid and verifies.
         log.LogErr("Signature verification failed for access token with keyid \"{0}\"", keyid);
         return false;
      }

      /// <summary>
      /// True when no build has failed, or when at least a minute has passed since the last
      /// failure. For example, a retry 30 seconds after a failure is refused.
      /// </summary>
      static bool OkToInitSecurityTokenList
      {
         get
         {
            if (sLastInitAttempt.HasValue)
            {
               return ((DateTime.Now - sLastInitAttempt.Value).TotalMinutes >= SecurityTokenCollection.MinTimeBetweenInitRetriesInMinutes);
            }
            return true;
         }
      }

      /// <summary>
      /// Builds one collection per comma-separated PolicyIds entry, with the tenant passed as {0}
      /// and the policy as {1}. "A,B" gives two collections. Entries are not trimmed, so "A, B"
      /// yields the policy " B".
      /// </summary>
      static List<SecurityTokenCollection> CreateSecurityTokenCollections(ITraceLoggingHelper log)
      {
         string tenant = Cfg.GetString("SOAPrivate\\Identity", "Tenant");
         string[] policyIds = Cfg.GetString("SOAPrivate\\Identity", "PolicyIds").Split(',');
         string endpointFormat = Cfg.GetString("SOAPrivate\\Identity", "MetadataEndpointFormat");

         // A refresh interval that does not parse makes double.Parse throw, and the caller logs
         // the build as failed. The value is raised to 1.0 if it is smaller.
         double refreshInterval = Math.Max(double.Parse(Cfg.GetString("SOAPrivate\\Identity", "SecurityTokensAutoRefreshIntervalInHours")), MinTimeBetweenInitRetriesInMinutes);

         List<SecurityTokenCollection> collections = new List<SecurityTokenCollection>();

         foreach (string policy in policyIds)
         {
            collections.Add(new SecurityTokenCollection(string.Format(endpointFormat, tenant, policy), refreshInterval, log));
         }
         return collections;
      }

      /// <summary>
      /// Stores settings only. Nothing is downloaded until the first signature check.
      /// </summary>
      private SecurityTokenCollection(string metadataUri, double refreshIntervalHours, ITraceLoggingHelper log)
      {
         mMetadataURL = metadataUri;
         mRefreshIntervalHours = refreshIntervalHours;
         mLog = log;
      }

      /// <summary>
      /// Uses whatever keys RefreshSecurityTokens returns, which after a failed refresh may be the
      /// previous set. Null, meaning the keys were never loaded, yields false.
      /// </summary>
      bool CheckSignature(string accessToken, byte[] message, byte[] signature, string keyid, ITraceLoggingHelper log)
      {
         try
         {
            var tokens = RefreshSecurityTokens(log);
            if (tokens != null)
            {
               foreach (SecurityToken token in tokens)
               {
                  if (token.CheckSignature(accessToken, message, signature, keyid))
                  {
                     return true;
                  }
               }
            }
         }
         catch (Exception e)
         {
            Log.LogWarn("Exception while verifying RS256 signature of bearer token (metdata URL = {0}): {1}",
                        mMetadataURL, e.Message);
            return false;
         }
         return false;
      }

      /// <summary>
      /// Only one thread downloads per collection at a time. Others wait on the lock and then
      /// receive the new list. A refresh happens when no keys exist or the interval has elapsed,
      /// and only if more than a minute has passed since the last attempt. After a failure with no
      /// keys loaded, calls within that minute return null.
      /// </summary>
      private List<SecurityToken> RefreshSecurityTokens(ITraceLoggingHelper log)
      {
         lock (mLock)
         {
            if (((mSecurityTokens == null) || ItIsTimeToRefresh) && OkToRefresh)
            {
               List<SecurityToken> newTokens = new List<SecurityToken>();
               try
               {
                  string jwksuri = null;
                  ArrayList keys = null;

                  using (MyWebClient client = new MyWebClient())
                  {
                     // The first GET fetches the metadata document. Its jwks_uri then points to a
                     // second document that holds the key set.
                     string json = client.DownloadString(mMetadataURL);
                     JavaScriptSerializer serializer = new JavaScriptSerializer();
                     Dictionary<string, object> dict = serializer.Deserialize<Dictionary<string, object>>(json);

                     jwksuri = Get<string>(dict, "jwks_uri");
                     if (string.IsNullOrEmpty(jwksuri))
                     {
                        throw new Exception("jwks_uri is null or empty");
                     }
                     Log.LogDebug("jwks_uri for metadata at \"{0}\" = \"{1}\"", mMetadataURL, jwksuri);

                     string json2 = client.DownloadString(jwksuri);
                     dict = serializer.Deserialize<Dictionary<string, object>>(json2);

                     keys = Get<ArrayList>(dict, "keys");
                  }

                  // An empty key set counts as a failure, so the current keys stay in use.
                  if ((keys == null) || (keys.Count == 0))
                  {
                     throw new Exception(string.Format("No keys returned for jwks_uri = \"{0}\"", jwksuri));
                  }

                  foreach (object o in keys)
                  {
                     // An entry that is not a JSON object becomes null. Get then returns null for
                     // each field, and the entry is skipped.
                     Dictionary<string, object> key = o as Dictionary<string, object>;
                     string keyid = Get<string>(key, "kid");
                     string modulus = Get<string>(key, "n");
                     string exponent = Get<string>(key, "e");

                     // Only RSA signing keys with both a modulus and an exponent are kept. A key
                     // with a null kid is still added but can never match in
                     // SecurityToken.CheckSignature.
                     if (!string.IsNullOrEmpty(modulus) && !string.IsNullOrEmpty(exponent) &&
                           (Get<string>(key, "use") == "sig") && (Get<string>(key, "kty") == "RSA"))
                     {
                        newTokens.Add(new SecurityToken(mMetadataURL, keyid, modulus, exponent, log));
                     }
                  }
                  Log.LogDebug("{0} public keys found for metadata URL \"{1}\"", newTokens.Count, mMetadataURL);

                  // Disposes the list from two refreshes ago, then shifts the current list into
                  // the old slot.
                  DisposeTokens(mOldSecurityTokens);

                  mOldSecurityTokens = mSecurityTokens;
                  mSecurityTokens = newTokens;
                  // Clearing the local reference stops the finally block from disposing keys that
                  // are now owned by mSecurityTokens. After a failure, finally disposes the partly
                  // built list instead.
                  newTokens = null;

                  mLastSuccessfulInit = mLastInitAttempt = DateTime.Now;
               }
               catch (Exception e)
               {
                  // Only the attempt time is recorded. The previous keys and the success time are
                  // kept, so the interval check keeps requesting a refresh.
                  mLastInitAttempt = DateTime.Now;
                  Log.LogException(e, "Failed to get public keys from metadata endpoint \"{0}\"", mMetadataURL);
               }
               finally
               {
                  DisposeTokens(newTokens);
               }
            }
            return mSecurityTokens;
         }
      }

      /// <summary>
      /// Strictly greater than the interval. When no refresh has ever succeeded, a refresh is
      /// always due.
      /// </summary>
      private bool ItIsTimeToRefresh
      {
         get
         {
            if( mLastSuccessfulInit.HasValue )
            {
               return ((DateTime.Now - mLastSuccessfulInit.Value).TotalHours > mRefreshIntervalHours);
            }
            return true;
         }
      }

      /// <summary>
      /// Strictly greater than one minute since the last attempt, whether that attempt succeeded or
      /// failed.
      /// </summary>
      private bool OkToRefresh
      {
         get
         {
            if( mLastInitAttempt.HasValue )
            {
               return ((DateTime.Now - mLastInitAttempt.Value).TotalMinutes > MinTimeBetweenInitRetriesInMinutes );
            }
            return true;
         }
      }

      /// <summary>
      /// Dispose errors are swallowed so that one bad key does not stop the others from being
      /// released. The list is emptied afterwards.
      /// </summary>
      private void DisposeTokens(List<SecurityToken> tokens)
      {
         if (tokens != null)
         {
            foreach (SecurityToken token in tokens)
            {
               try
               {
                  token.Dispose();
               }
               catch { }
            }
            tokens.Clear();
         }
      }

      /// <summary>
      /// Same lookup rule as in BearerTokenCredentials: a missing or null value gives default(T),
      /// and a wrong type throws.
      /// </summary>
      private T Get<T>(Dictionary<string, object> dict, string key)
      {
         object v;
         if ((dict == null) || !dict.TryGetValue(key, out v) || (v == null))
         {
            return default(T);
         }
         return (T)v;
      }

      private ITraceLoggingHelper Log
      {
         get { return mLog; }
      }
   }
}
