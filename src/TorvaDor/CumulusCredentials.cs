/*
 * Base credential type shared by bearer, token-based and trusted-user credentials. Its static
 * properties read the current operation's credentials through CredentialsFactory. AppId maps the
 * authorized app id to an impersonated one from configuration and caches the result. Basic headers
 * are parsed and built here, and IExtension lets an instance be stored in the WCF
 * OperationContext.
 */
using System;
using System.Text;
using System.ServiceModel;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace TorvaDor
{
   public class CumulusCredentials : ICumulusCredentials, IExtension<OperationContext>
   {
      /// <summary>
      /// Retrieve the appId of the current call
      /// </summary>
      public static string CurrentAppId
      {
         get
         {
            // May return null, for example when the request has no Authorization header.
            ICumulusCredentials credentials = CredentialsFactory.GetCredentials();
            return ((credentials == null) ? null : credentials.AppId);
         }
      }

      /// <summary>
      /// True only when the app's TrustedUsers entry has an admin value that reads as true. A
      /// missing app id, a missing value or any exception gives false.
      /// </summary>
      public static bool IsAdminApp
      {
         get
         {
            try
            {
               string appId = CredentialsFactory.GetCredentials()?.AppId;
               if (string.IsNullOrEmpty(appId))
               {
                  return false;
               }

               string valueName = string.Format("TrustSettings\\TrustedUsers\\{0}", appId);
               return (Cfg.ValueExists(valueName, "admin") && Cfg.GetBool(valueName, "admin"));
            }
            catch { }
            return false;
         }
      }

      #region credential members
      /// <summary>
      /// Resolved once and then cached. For example, an AuthorizedAppId of "X" whose config entry
      /// sets impersonate to "Y" gives "Y", while an empty or absent impersonate gives "X". A null
      /// or empty AuthorizedAppId returns null and is resolved again on each call.
      /// </summary>
      public string AppId
      {
         get
         {
            if ((_AppId == null) && !string.IsNullOrEmpty(AuthorizedAppId))
            {
               string valueName = string.Format("TrustSettings\\TrustedUsers\\{0}", AuthorizedAppId);
               if (Cfg.ValueExists(valueName, "impersonate"))
               {
                  _AppId = Cfg.GetString(valueName, "impersonate");
               }
               if (string.IsNullOrEmpty(_AppId))
               {
                  _AppId = AuthorizedAppId;
               }
            }
            return _AppId;
         }
      }

      private string _AppId;

      public string AuthorizedAppId { get; protected set; }

      public string UserId { get; protected set; }

      public string CRMId { get; protected set; }

      internal string Password { get; set; }

      /// <summary>
      /// Invalid by default, so any subclass that does not override this is never treated as valid.
      /// </summary>
      internal virtual bool AreValid()
      {
         return false;
      }
      #endregion

      public CumulusCredentials(string appId, string password)
      {
         AuthorizedAppId = appId;
         Password = password;
         UserId = null;
         CRMId = null;
      }

      /// <summary>
      /// A null UserId never matches, even when userId is null. The comparison is ordinal and
      /// case-sensitive.
      /// </summary>
      public virtual bool AreValidForUser(string userId)
      {
         return ((UserId != null) && (UserId == userId));
      }

      private const string BasicAuthenticationHead = "Basic ";

      /// <summary>
      /// Builds "Basic " plus base64 of "appId:password". For example, app "a" with password "b"
      /// gives "Basic YTpi". A null part concatenates as empty.
      /// </summary>
      public string Auth(string AuthenticationType)
      {
         return BasicAuthenticationHead + Convert.ToBase64String(Encoding.UTF8.GetBytes(AuthorizedAppId + ":" + Password));
      }

      #region Config
      protected CumulusCredentials()
      {
      }

      /// <summary>
      /// Returns true whenever the text after "Basic " decodes. The split limit of 2 keeps colons
      /// in the password, so "u:p:q" gives user "u" and password "p:q". Text without a colon still
      /// returns true, but leaves user and pass null. A decode failure gives empty strings and
      /// false.
      /// </summary>
      protected static bool ParseAuthorizationHeader( string header, out string user, out string pass )
      {
         user = null;
         pass = null;

         bool parsed = false; // default to "not valid" - if we cannot parse the authorization header, the implied conclusion is that the credential is invalid.
         try
         {
            string[] parts = base64Decode( header.Substring( header.IndexOf( BasicAuthenticationHead ) + BasicAuthenticationHead.Length ) ).Split( new[] { ':' }, 2 );

            if ( parts.Length >= 2 )
            {
               user = parts[0];
               pass = parts[1];
            }
            parsed = true;
         }
         catch ( Exception )
         {
            user = "";
            pass = "";
            parsed = false;
         }

         return parsed;
      }
      #endregion

      #region Logging
      private static ITraceLoggingHelper mLog = null;
      protected static ITraceLoggingHelper Log
      {
         get
         {
            if (mLog == null)
            {
               mLog = new SimpleTraceLoggingHelper( "CumulusCredentials" );
            }
            return mLog;
         }
      }
      #endregion

      /// <summary>
      /// Any base64 or UTF-8 failure is rethrown as a plain Exception, which
      /// ParseAuthorizationHeader catches.
      /// </summary>
      private static string base64Decode( string data )
      {
         string result = null;
         try
         {
            byte[] sd1 = Convert.FromBase64String( data );
            result = Encoding.UTF8.GetString( sd1 );
         }
         catch ( Exception ex1 )
         {
            throw new Exception( "Error in base64Decode" + ex1.Message );
         }
         return result;
      }

      #region Equals
      /// <summary>
      /// Compares every identity field plus the resolved AppId, so two objects with the same
      /// authorized app but different impersonation settings at resolution time differ.
      /// </summary>
      public override bool Equals( object obj )
      {
         if ( obj == null )
         {
            return ( this == null );
         }
         if ( obj is CumulusCredentials )
         {
            CumulusCredentials rhs = (CumulusCredentials)obj;
            if ( ( AppId == rhs.AppId ) &&
               ( AuthorizedAppId == rhs.AuthorizedAppId ) &&
               ( CRMId == rhs.CRMId ) &&
               ( Password == rhs.Password ) &&
               ( UserId == rhs.UserId ) )
            {
               return true;
            }
         }
         return false;
      }

      public override int GetHashCode()
      {
         return base.GetHashCode();
      }
      #endregion

      #region IExtension - required to allow us to add CumulusCredentials instances to WCF OperationContext
      /// <summary>
      /// No per-context state is kept, so attaching and detaching do nothing.
      /// </summary>
      public void Attach( OperationContext owner )
      {
      }

      public void Detach( OperationContext owner )
      {
      }
      #endregion
   }
}
