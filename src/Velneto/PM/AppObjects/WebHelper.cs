namespace Velneto.PM.AppObjects
{
  using Velneto.RetailPlatform.Logging;
  using System;
  using System.IO;
  using System.Net;
  using System.Net.Security;
  using System.Security.Cryptography.X509Certificates;
  using System.Text.RegularExpressions;

  public class WebHelper
  {
    #region Declarations
    private LoggingHelper _logger;

    private const int SLOT_APEX = 14;
    private const int SLOT_HOST = 15;
    #endregion

    #region Singleton Declaration Code
    class LazyInst // lazy loader class, no calls to any methods other than Instance allowed
    {
        static LazyInst() { }
        public LazyInst() { }

        internal static readonly WebHelper instance = new WebHelper(); // only time this is called is first time someone accesses instance
    }

    public static WebHelper Instance { get { return LazyInst.instance; } }

    public WebHelper()
    {
      _logger = new LoggingHelper("WebHelper");
    }
    #endregion

    #region Public Methods
    public bool IsWebSiteAvailable(string url, Regex allowedUnsafeHttpsFilter)
    {
      string errors = "";

      // Create the web request
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

      // Use the default credentials for the request
      request.Credentials = CredentialCache.DefaultCredentials;

      //Set the method of the request to GET.
      request.Method = "GET";

      //Set the request timeout to 2 seconds
      request.Timeout = 2000;

      // Add an override of the validation on self-signed certs if in the right environment
      if (allowedUnsafeHttpsFilter != null)
      {
        request.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None || allowedUnsafeHttpsFilter.IsMatch(request.RequestUri.AbsoluteUri);
      }

      try
      {
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        {
        }
      }
      catch (WebException wex)
      {
        // This exception will be raised if the server didn't return 200 - OK
        errors += ((errors.Length > 0) ? "\n" : "") + wex.Message;
        Console.WriteLine("  ERROR: " + errors);
      }

      bool result = errors.Length == 0;
      _logger.LogInfo("Checking availability of site {0}: {1}", url, (result ? "Available" : "Not available"));
      return result;
    }
    #endregion
  }
}
