namespace Velneto.RetailPlatform.WebApp
{
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// The web app interface's constants: the log destination of its order calls and the count a single-item
    /// download reports to its progress callback.
    /// </summary>
    public static class InterfaceDef
    {
        /// <summary>
        /// The endpoint the order download and upload are logged under.
        /// </summary>
        public const string LOGDESTINATION_PUT_ORDER = "/put_order";

        /// <summary>
        /// One item: completed and total count of a single download.
        /// </summary>
        public const long PRIMITIVE_NUMBER = 1;
    }

    /// <summary>
    /// The HTTP methods of the web app's requests.
    /// </summary>
    public enum TransmitMethod
    {
        GET,
        POST,
        PUT,
        DELETE
    }

    /// <summary>
    /// The status of an API response (ApiResponse.ExceptionStatus): OK when the request ended without exception.
    /// </summary>
    public static class ResponseStatus
    {
        public const WebExceptionStatus OK = WebExceptionStatus.Success;
    }

    /// <summary>
    /// A StringWriter whose Encoding is the one given, so that XML written through it declares that encoding.
    /// </summary>
    public class StringWriterEncoding : StringWriter
    {
        private readonly Encoding _encoding;

        public StringWriterEncoding(StringBuilder sb, Encoding encoding)
            : base(sb)
        {
            _encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return _encoding; }
        }
    }
}
