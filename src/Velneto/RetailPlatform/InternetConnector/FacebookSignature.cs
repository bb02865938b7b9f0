using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// Creates signature by calculating the MD5 hash of parameters like params_string + app_secret,
    /// where "params_string" = "key1=value1key2=value2..." -- minus the SignatureParameterName.
    /// The hash is returned as a lower case hexadecimal string.
    /// </summary>
    public class FacebookSignature : Signature
    {
        public override string CreateSignature(RequestParameters queryParameters)
        {
            var queryParamDict = queryParameters.ToDictionary();

            // normalize the parameters.
            var requestParams = new StringBuilder();
            foreach (var key in queryParamDict.Keys)
            {
                if (string.IsNullOrEmpty(CfgData.SignatureParameterName) == false && key.Equals(CfgData.SignatureParameterName))
                    continue;

                if (queryParamDict[key].Contains("<%") || key.Contains("%>"))
                    return null; // prevent invalid parameters.

                requestParams.AppendFormat("{0}={1}", key, queryParamDict[key]);
            }

            requestParams.Append(SecretKey);

            // Use input string to calculate MD5 hash
            byte[] inputBytes = Encoding.UTF8.GetBytes(requestParams.ToString());
            byte[] hashBytes = MD5.Create().ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            var sb = new StringBuilder();
            foreach (var b in hashBytes)
            {
                sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }
    }
}
