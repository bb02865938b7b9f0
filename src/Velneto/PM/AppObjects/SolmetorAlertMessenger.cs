using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Class to send json REST data to SOLMETOR to alert them when a kiosk order needs to go to
    /// another printer (a normal order for photo center)
    /// </summary>
    public class SolmetorAlertMessenger
    {
        public const string PROXY_HOST_DEFAULT = @"192.168.58.14";
        public const int PROX_PORT_DEFAULT = 3128;
        public const string ALERT_SERVICE_URI_DEFAULT = "https://store-alerts.example/service/notifications/photoalert";
        #region messages
        // messages
        static object _lock = new Object();

        // PublishLog
        private const string TRACELOG_DIR = "C:\\temp\\SolmetorAlertMessenger";
        private const string TRACELOG_NAME = "SolmetorAlertMessenger";
        private const int TRACELOG_MAX_DAYS = 10;    // only keep data files from last 10 days
        private const int TRACELOG_MAX_LINES = 5000;  // only keep up to N lines of data

        // Timeout override
        const int TIMEOUT_OVERRIDE = 30000;

        // msg send type:
        public enum RESTMethodType
        {
            GET = 0,
            POST,
            PUT,
            DELETE
        };

        const string RESP_SUCCESS = "success";
        #endregion


        private TraceLoggingHelper s_Log;
        private int proxyPort;
        private string proxyUrl = "";

        public SolmetorAlertMessenger()
        {
            try
            {
                s_Log = new TraceLoggingHelper(TRACELOG_NAME, TRACELOG_DIR, MsgPrio.Debug, LogMode.CircularBuffer, TRACELOG_MAX_DAYS, TRACELOG_MAX_LINES);
            }
            catch (System.Exception)
            {
                // suppress. Any errors will be seen in picstat and on help screen - and the printing of an order cannot be disrupted by error
                // with alert capability as that would be bad UX
            }
        }

        public void ProxyInfo(string url, int port)
        {
            proxyUrl = url;
            proxyPort = port;
        }

        /// <summary>
        /// Set up default HTTP proxy info if needed (Proxy Server is object with URL and Port)
        /// (caller is reponsible for ensuring SOLMETOR & Kiosk are set to use same proxy info)
        /// </summary>
        public void DefaultProxyInfo()
        {
            proxyUrl = PROXY_HOST_DEFAULT;
            proxyPort = PROX_PORT_DEFAULT;
        }

        /// <summary>
        /// Pings SOLMETOR http message - no additional information needed
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns>true if SUCCESSFUL ping</returns>
        public bool SendPhotoAlertMessage(string orderId)
        {
            return SendPhotoAlertMessage(orderId, "");
        }

        public bool SendPhotoAlertMessage(string orderId, string info)
        {
            bool rc = false;
            try
            {
                // proxy
                SetupProxyInfo();

                // filler info parameter (old name was requestId and was ignored by SOLMETOR)
                s_Log.LogInfo("SendPhotoAlertMessage: orderID: {0} requestID: {1}", orderId, info);

                // Build JSON and make the message call, then determine what response occurred and set return accordingly
                string jsonobj = "{ \"photoAlertRequest\": { \"orderId\": \"" + orderId + "\", \"messageId\": \"200\" } }";
                string response = SendMessage(WebServiceUri, null, RESTMethodType.POST, jsonobj);

                // test response
                if ((!string.IsNullOrEmpty(response)) && ( response.ToLower().Contains(RESP_SUCCESS)))
                {
                    rc = true;
                }
            }
            catch (Exception e)
            {
                s_Log.LogException(e);
                rc = false;
                // rethrow to allow caller to know message send failed
                throw e;
            }
            return rc;
        }

        public void LogError(string msg)
        {
            s_Log.LogError(msg);
        }
        public void LogWarning(string msg)
        {
            s_Log.LogWarn(msg);
        }
        public void LogInfo(string msg)
        {
            s_Log.LogInfo(msg);
        }

        /// <summary>
        /// SOLMETOR Web Service URI (from config settings)
        /// </summary>
        private string WebServiceUri
        {
            get
            {
                string rc = ALERT_SERVICE_URI_DEFAULT;
                if (Cfg.ValueExists("OrderManSettingsPrivate\\Constants", "CribSendSolmetorOrderAlertUri"))
                {
                    string tmp = Cfg.GetString("OrderManSettingsPrivate\\Constants", "CribSendSolmetorOrderAlertUri");
                    if (!string.IsNullOrEmpty(tmp))
                        rc = tmp;
                }
                return rc;
            }
        }

        /// <summary>
        /// Send JSON request and return response
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="suffix"></param>
        /// <param name="method"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        private string SendMessage(string uri, string suffix, RESTMethodType method, string request)
        {
            lock (_lock)
            {
                s_Log.LogInfo("REQUEST: uri: {0} method: {1} payload: ", uri, method);
                s_Log.LogXmlInfo(request);
                byte[] requestBuffer = null;
                // send data to SOLMETOR in same data format: JSON should be fine
                string contentType = "application/json";
                if (request != null && request.Length > 0)
                {
                    if (request[0] != '[' && request[0] != '{')
                    {
                        UnicodeEncoding uniEncoding = new UnicodeEncoding();
                        requestBuffer = uniEncoding.GetBytes(request);
                        contentType = "application/octet-stream";
                    }
                    else
                    {
                        UTF8Encoding encoding = new UTF8Encoding();
                        requestBuffer = encoding.GetBytes(request);
                        contentType = "application/json";
                    }
                }

                string response = "";
                try
                {
                    // note the "status" byte return after header sometimes
                    // note the ContentType is required when registering for SRCS, but not for regular kiosk msgs

                    HttpWebRequest httpRequest = null;
                    Uri _uri = new Uri((suffix != null) ? uri + suffix : uri);
                    httpRequest = System.Net.WebRequest.Create(_uri) as HttpWebRequest;
                    httpRequest.ServerCertificateValidationCallback = ValidateServerCertificate;

                    httpRequest.Accept = "application/json";
                    // NOT true:: "Status Code: 406, StatusDescription: Not Acceptable." Setting ContentLength = 0 fixed it.
                    httpRequest.ContentLength = 0;

                    if (method != RESTMethodType.GET)
                    {
                        httpRequest.Method = method.ToString();
                    }

                    httpRequest.Timeout = httpRequest.ReadWriteTimeout = TIMEOUT_OVERRIDE;

                    if (requestBuffer != null && requestBuffer.Length > 0)
                    {
                        httpRequest.ContentType = contentType;
                        httpRequest.ContentLength = requestBuffer.Length;
                        using (System.IO.Stream requestStream = httpRequest.GetRequestStream())
                        {
                            requestStream.Write(requestBuffer, 0, requestBuffer.Length);
                        }
                    }

                    WebResponse httpResponse = null;
                    try
                    {
                        httpResponse = httpRequest.GetResponse();
                        System.IO.Stream responseStream = httpResponse.GetResponseStream();
                        System.IO.TextReader Reader = new System.IO.StreamReader(responseStream);

                        response = Reader.ReadToEnd();
                    }
                    catch (WebException e)
                    {
                        throw e;
                    }
                    catch (System.Exception xe)
                    {
                        throw xe;
                    }
                    finally
                    {
                        try
                        {
                            httpResponse.Close();
                        }
                        catch { }
                    }

                }
                catch (System.Exception ex)
                {
                    throw ex;
                }

                // we got a response back from the call so we need to check for error or success
                s_Log.LogInfo("RESPONSE:");
                s_Log.LogXmlInfo(response);
                return response;
            }
        }

        // we must accept a certificate that might mismatch a common name or hostname.
        // any other certificate error is rejected
        private bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;

            bool aok = sslPolicyErrors == System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch;
            return aok;
        }

        /// <summary>
        /// Set the request to use the proxy to get to Internet
        /// </summary>
        private void SetupProxyInfo()
        {
            if (!String.IsNullOrEmpty(proxyUrl))
            {
                s_Log.LogInfo("Using proxy {0} at port {1}", this.proxyUrl, this.proxyPort);
                WebProxy proxyObject = new WebProxy(proxyUrl, proxyPort);
                proxyObject.BypassProxyOnLocal = true;
                WebRequest.DefaultWebProxy = proxyObject;
            }
            else
            {
                WebRequest.DefaultWebProxy = null;
            }
        }
    }
}
