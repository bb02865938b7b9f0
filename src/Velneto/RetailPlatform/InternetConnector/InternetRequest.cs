/*
 * Makes one HTTP call for a configured action and keeps its outcome for ResponseData. GetResponse
 * resets the previous error, text and data, and loads the action's settings. It then builds the
 * URI, signing the query when a signature type is configured, and sets the method, proxy, timeout,
 * headers and body. It reads the answer as UTF-8 text, or copies it into FileName. An HTTP error
 * answer is still read and handed to the error extractor; otherwise the configured data extractor,
 * or the raw text under "XML_Response", fills Data. ResponseData copies LastError, ResponseText,
 * Data and the settings object from the request, so it belongs after GetResponse returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// One call of an internet service, as the action's settings (ActionCfgData under CfgBaseKey\ActionName) describe
    /// it: the URL (scheme, host, port, path, query), the signature of the query, the headers and the body; the answer
    /// is read into ResponseText (or saved into FileName) and the data extractor of the settings turns it into Data.
    /// </summary>
    internal class InternetRequest : IInternetRequest
    {
        /// <summary>
        /// Handed to every signature this request creates; readonly, so it stays the same for the
        /// request's lifetime.
        /// </summary>
        private readonly string _secretKey;
        private Error _lastError = Error.NoError;
        private string _responseText;
        private Dictionary<string, string> _data = new Dictionary<string, string>();

        public InternetRequest(string secretKey)
        {
            _secretKey = secretKey;
        }

        public string CfgBaseKey { get; set; }
        public string CfgBaseKeySettings { get; set; }
        public string ActionName { get; set; }
        /// <summary>
        /// Passed both to ActionCfgData and to the signature as its State, so both see the same
        /// connector state.
        /// </summary>
        public IState TokenHandler { get; set; }
        public bool IsSecure { get; set; }
        public IWebProxy Proxy { get; set; }
        /// <summary>
        /// When set, a successful answer body goes into this file instead of ResponseText, and an
        /// empty text is then not an error.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>The settings of the last call.</summary>
        public ActionCfgData CfgData { get; private set; }

        public Error LastError
        {
            get { return _lastError; }
        }

        public string ResponseText
        {
            get { return _responseText; }
        }

        public Dictionary<string, string> Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Each call starts from scratch; e.g. a 401 answer with a body gives LastError
        /// WebException, that body as ResponseText, and whatever the error extractor finds (or its
        /// own error) in Data.
        /// </summary>
        public void GetResponse()
        {
            // Clearing first keeps a failed call from showing the text or data of the call before;
            // Data gets a new dictionary, so callers holding the old one keep it unchanged.
            _lastError = Error.NoError;
            _responseText = null;
            _data = new Dictionary<string, string>();
            CfgData = new ActionCfgData(TokenHandler, CfgBaseKey, ActionName);
            // An action with no settings key stops here, before any network work, with
            // MethodDoesNotExist.
            if (!CfgData.ActionCfgKeyExists)
            {
                _lastError = Error.MethodDoesNotExist;
                return;
            }

            Uri uri;
            HttpWebRequest request;
            try
            {
                // BuildUri also creates the signature, so an unloadable signature type is reported
                // as FailedHttpWebRequestCreation.
                uri = BuildUri();
                request = (HttpWebRequest)WebRequest.Create(uri);
            }
            catch (Exception ex)
            {
                Logger.LogError("InternetRequest", "GetResponse", "cannot make the request of action '{0}'.{1}{2}", ActionName, Environment.NewLine, ex);
                _lastError = Error.FailedHttpWebRequestCreation;
                return;
            }

            // Marks that ResponseText came from an error answer, which picks the error extractor
            // and lets an empty body still reach extraction.
            bool answerIsError = false;
            try
            {
                // Only WebException is caught here; any other exception from preparing, sending or
                // reading the answer leaves this method.
                PrepareRequest(request);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    ReadResponse(response);
            }
            catch (WebException ex)
            {
                Logger.LogWarning("InternetRequest", "GetResponse", "action '{0}' failed: {1}", ActionName, ex.Message);
                _lastError = Error.WebException;
                answerIsError = true;
                // A 4xx or 5xx status arrives as a WebException with the response attached; its
                // body is kept so the error extractor can read the service's message.
                if (ex.Response != null)
                {
                    using (ex.Response)
                        _responseText = ReadText(ex.Response);
                }
            }

            // An empty successful text with FileName set is the normal download case and returns
            // with NoError; without FileName it is NoStringInHttpWebResponseBody.
            if (string.IsNullOrEmpty(_responseText) && !answerIsError)
            {
                if (string.IsNullOrEmpty(FileName))
                    _lastError = Error.NoStringInHttpWebResponseBody;
                return;
            }
            ExtractData(uri, answerIsError);
        }

        private Uri BuildUri()
        {
            ISignature signature = CreateSignature();
            UriBuilder builder = new UriBuilder(CfgData.Scheme, CfgData.Host);
            int port;
            // A missing or non-numeric Port setting keeps the scheme's default port, e.g. 443 for
            // https.
            if (int.TryParse(CfgData.Port, out port))
                builder.Port = port;
            builder.Path = CfgData.Path;
            // GetQuery computes the signature from the query parameters before adding it as a
            // parameter of its own, and leaves the signature value unescaped.
            builder.Query = CfgData.GetQueryParameters().GetQuery(CfgData.QuerySeparator, CfgData.SignatureParameterName, signature);
            return builder.Uri;
        }

        // The signature class the settings name, or null when the call is not signed.
        private ISignature CreateSignature()
        {
            // Type.GetType with throwOnError makes an unknown type name throw instead of returning
            // null.
            string typeName = CfgData.SignatureType;
            if (string.IsNullOrEmpty(typeName))
                return null;
            ISignature signature = (ISignature)Activator.CreateInstance(Type.GetType(typeName, true));
            signature.CfgData = CfgData;
            signature.SecretKey = _secretKey;
            signature.State = TokenHandler;
            // IsSecure reaches only signatures derived from Signature; other ISignature
            // implementations never receive it.
            Signature withBase = signature as Signature;
            if (withBase != null)
                withBase.IsSecure = IsSecure;
            return signature;
        }

        private void PrepareRequest(HttpWebRequest request)
        {
            // Without a configured method, HttpWebRequest keeps its default, GET.
            if (!string.IsNullOrEmpty(CfgData.Method))
                request.Method = CfgData.Method;
            if (Proxy != null)
                request.Proxy = Proxy;
            int timeout;
            // Applies only when timeout_milliseconds parses as a positive integer; zero, negative
            // or missing values leave the HttpWebRequest default.
            if (int.TryParse(CfgData.GetValue("timeout_milliseconds"), out timeout) && timeout > 0)
                request.Timeout = timeout;

            foreach (string header in CfgData.HeaderNames)
            {
                RequestParameters parameters = CfgData.GetHeaderParameters(header);
                string value = CfgData.GetHeaderValue(header);
                // Parameters follow the header value in ordinal name order; e.g. value "OAuth",
                // parameters b="x" and a="1 2", and no separator give: OAuth a="1%202",b="x".
                if (parameters.Count > 0)
                {
                    List<string> pairs = new List<string>();
                    foreach (KeyValuePair<string, string> parameter in parameters.ToDictionary())
                        pairs.Add(parameter.Key + "=\"" + Uri.EscapeDataString(parameter.Value ?? string.Empty) + "\"");
                    value = (string.IsNullOrEmpty(value) ? "" : value + " ") + string.Join(parameters.Separator ?? ",", pairs.ToArray());
                }
                request.Headers[header] = value;
            }

            List<RequestBodyPart> bodyParts = CfgData.GetRequestBodyParts();
            // No body parts means no request stream is opened and no content type is set.
            if (bodyParts.Count == 0)
                return;
            IRequestBody body = string.Equals(CfgData.RequestBodyType, "multipart", StringComparison.OrdinalIgnoreCase)
                ? (IRequestBody)new MultiPartRequestBody(bodyParts, CfgData.FileParameterNames)
                : new SinglePartRequestBody { BodyParts = bodyParts, FileBodyPartNames = CfgData.FileParameterNames };
            // The boundary is built from the clock's ticks in hex, so it differs between calls;
            // only multipart bodies put it in the content type.
            body.Boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            request.ContentType = body is MultiPartRequestBody ? "multipart/form-data; boundary=" + body.Boundary : CfgData.BodyContentType;
            using (Stream stream = request.GetRequestStream())
                body.WriteToStream(stream);
        }

        // The answer as text, or into FileName when the call downloads a file.
        private void ReadResponse(HttpWebResponse response)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                _responseText = ReadText(response);
                return;
            }
            // File.Create overwrites any existing file at FileName.
            using (Stream source = response.GetResponseStream())
            using (FileStream target = File.Create(FileName))
                source.CopyTo(target);
        }

        private static string ReadText(WebResponse response)
        {
            // Decodes with UTF-8 and does not use the charset the response headers declare.
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private void ExtractData(Uri uri, bool answerIsError)
        {
            // The error flag chooses the error extractor and error response key over the normal
            // ones.
            IDataExtractor extractor = DataExtractorBase.CreateDataExtractor(CfgData, uri.AbsoluteUri, _responseText, answerIsError);
            if (extractor == null)
            {
                // Without an extractor, a successful answer is kept whole under XML_Response; an
                // error answer leaves Data empty.
                if (!answerIsError)
                    _data["XML_Response"] = _responseText;
                return;
            }
            try
            {
                extractor.ExtractData();
                // Data becomes the extractor's own dictionary; its entries are not copied.
                _data = extractor.Data;
                Error error = extractor.GetResponseError();
                // An error the extractor reports replaces NoError or the WebException set earlier.
                if (error != Error.NoError)
                    _lastError = error;
            }
            catch (Exception ex)
            {
                Logger.LogError("InternetRequest", "ExtractData", "cannot extract the data of action '{0}'.{1}{2}", ActionName, Environment.NewLine, ex);
                _lastError = Error.FailedToExtractDataFromResponse;
            }
        }
    }

    /// <summary>What a call of an internet service gave: its error, its text and its data (with the action's settings).</summary>
    public class ResponseData : IInternetResponseData
    {
        private readonly Error _error;
        private readonly string _responseText;
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        /// <summary>An answer of no call: no error, no data.</summary>
        public ResponseData()
            : this(Error.NoError)
        {
        }

        /// <summary>A call that was not made, for this reason.</summary>
        public ResponseData(Error error)
        {
            _error = error;
        }

        /// <summary>
        /// The Data values are copied into an object dictionary, so later changes to the request's
        /// Data don't show here.
        /// </summary>
        internal ResponseData(IInternetRequest request)
        {
            _error = request.LastError;
            _responseText = request.ResponseText;
            foreach (KeyValuePair<string, string> item in request.Data)
                _data[item.Key] = item.Value;
            InternetRequest internetRequest = request as InternetRequest;
            // The settings object is added last, so it replaces any extracted item stored under
            // the same key.
            if (internetRequest != null)
                _data[ResponseDataKeys.ActionCfgDataObj] = internetRequest.CfgData;
        }

        public Error ResponseError
        {
            get { return _error; }
        }

        public string ResponseText
        {
            get { return _responseText; }
        }

        public Dictionary<string, object> Data
        {
            get { return _data; }
        }
    }
}
