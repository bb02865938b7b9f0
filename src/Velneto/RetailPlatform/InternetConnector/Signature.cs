using System.Text;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// Base of the request signatures of the internet services (OAuth, Flickr, Facebook): the action's settings, the
    /// connector's secret key and state, and the percent-encoding (RFC 3986) the signature base strings use.
    /// </summary>
    public abstract class Signature : ISignature
    {
        private const string Unreserved = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-._~";

        public ActionCfgData CfgData { get; set; }
        public string SecretKey { get; set; }
        public IState State { get; set; }

        /// <summary>Whether the request carries secrets (its base string is then not logged).</summary>
        public bool IsSecure { get; set; }

        public abstract string CreateSignature(RequestParameters parameters);

        /// <summary>
        /// The value with every character outside the unreserved set as %XX of its UTF-8 bytes; a path segment
        /// (<paramref name="isPathSegment"/>) keeps its '/'.
        /// </summary>
        protected static string PercentEncodeString(bool isPathSegment, string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder encoded = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                char c = (char)b;
                if (b < 128 && (Unreserved.IndexOf(c) >= 0 || (isPathSegment && c == '/')))
                    encoded.Append(c);
                else
                    encoded.Append('%').Append(b.ToString("X2"));
            }
            return encoded.ToString();
        }

        /// <summary>A whole URL percent-encoded (for a signature base string).</summary>
        protected static string PercentEncodeUrlString(string url)
        {
            return PercentEncodeString(false, url);
        }
    }
}
