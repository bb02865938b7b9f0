/*
 * Computes a request signature as the lowercase hex MD5 of the secret key followed by each
 * parameter's name and value, skipping the configured signature parameter.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Velneto.RetailPlatform.InternetConnector
{
  public class FlickrSignature : Signature
  {
    public override string CreateSignature(RequestParameters queryParameters)
    {
      var parameters = queryParameters.ToDictionary();

      StringBuilder sb = new StringBuilder(SecretKey);

      foreach (string key in parameters.Keys)
      {
        if (string.IsNullOrEmpty(CfgData.SignatureParameterName) || !key.Equals(CfgData.SignatureParameterName))
        {
          // Returns null instead of a signature when a value holds "<%" or a name holds "%>".
          if (parameters[key].Contains("<%") || key.Contains("%>"))
          {
            return null;
          }

          sb.AppendFormat("{0}{1}", key, parameters[key]);
        }
      }
      
      byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());

      var hash = MD5.Create().ComputeHash(bytes);

      StringBuilder signature = new StringBuilder();

      foreach (byte b in hash)
      {
        // The 16-byte hash yields a 32-character string.
        signature.Append(b.ToString("x2", CultureInfo.InvariantCulture));
      }

      return signature.ToString();
    }
  }
}
