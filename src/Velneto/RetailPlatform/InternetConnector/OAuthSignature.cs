using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// Creates a signature based on rfc5849.
    /// This implementation does not include creating the signature base string for
    /// the POST body when it is application/xwww-form-url-encoded for POST/PUT operations.
    /// Please see section 3.4.1 and 3.4.1.3.1 of the RFC for more detail.
    /// </summary>
    public class OAuthSignature : Signature
    {
        public override string CreateSignature(RequestParameters queryParameters)
        {
            // normalize/encode the request uri
            string[] uriPathSegment = CfgData.Path.Split('/');
            string normalizedUriPath = uriPathSegment.Aggregate(string.Empty, (string output, string element) =>
            {
                var segmentValue = PercentEncodeString(true, element.Trim('/'));
                return output.EndsWith("/") ? output+segmentValue : output + "/" + segmentValue;
            });

            string normalizedRequestUri = CfgData.Scheme + "://" + CfgData.Host + normalizedUriPath;
            string encodedRequestUri = PercentEncodeUrlString(normalizedRequestUri);

            var sigBase = new StringBuilder( CfgData.Method + "&" + encodedRequestUri + "&");
            var queryParamDict = queryParameters.ToDictionary(); // retrieve after normalizing the request uri above.

            // normalize the parameters.
            var requestParams = new StringBuilder();
            foreach (var key in queryParamDict.Keys)
            {
                if (string.IsNullOrEmpty(CfgData.SignatureParameterName) == false && key.Equals(CfgData.SignatureParameterName))
                    continue;

                if (queryParamDict[key].Contains("<%") || key.Contains("%>"))
                    return null; // prevent invalid parameters.

                requestParams.AppendFormat("{0}{1}={2}", 0 < requestParams.Length ? "&" : "", key, PercentEncodeString(false, queryParamDict[key]));
            }

            // encode the request param string and append to the base string
            sigBase.Append(PercentEncodeString(false, requestParams.ToString()));
            if (!IsSecure)
            {
                Logger.LogDebug("OAuthSignature", "CreateRequestSig", "base string: {0}", sigBase);
            }

            string signingKey = PercentEncodeString(false, SecretKey) + "&";
            // only URL query parameters will be added.
            var token = State.GetStateValue("oauth_token_secret"); // only if it is available
            if (string.IsNullOrEmpty(token) == false)
                signingKey += PercentEncodeString(false, token);

            // compute the signature
            var sigMethod = new HMACSHA1();
            sigMethod.Key = Encoding.ASCII.GetBytes(signingKey);
            var digest = sigMethod.ComputeHash(Encoding.ASCII.GetBytes(sigBase.ToString()));
            var sig = Convert.ToBase64String(digest);
            Logger.LogDebug("OAuthSignature", "CreateRequestSig", "signature: {0}", sig.ToString());

            return sig;
        }
    }
}
