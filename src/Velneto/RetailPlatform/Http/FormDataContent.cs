using System;
using System.Text;
using System.IO;

namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// Data to stream encapsulated in Content header for HTTP posting.
    /// </summary>
    public class FormDataContent : IFormDataContent
    {
        #region Constants
        /// <summary>
        /// Size to use for a buffer when trying to encode the file using Base64 encoding
        /// since the encoder expects multiple of 3 otherwise it will add padding in the
        /// output with extra headers. Use of 32767 it will use 4 of its internal buffer
        /// of 8191 data output and provide automatic buffering (since the buffer is over this value).
        /// </summary>
        protected const int _BASE64_BUFFER_SIZE = 32767;

        /// <summary>
        /// Character encoding type for the form-data.
        /// </summary>
        protected const string _ENCODING = "iso-8859-1";
        #endregion

        #region Private variables
        /// <summary>
        /// ASCII bytes to send before the data.
        /// </summary>
        protected byte[] _preContent;

        /// <summary>
        /// Whether this content should be Base64 encoded or not.
        /// </summary>
        protected bool _isBase64EncodingNeeded;

        /// <summary>
        /// The length of the processed content.
        /// </summary>
        protected long _length = -1;

        /// <summary>
        /// The length of that data being represented by this object.
        /// </summary>
        protected long _dataLength = -1;

        /// <summary>
        /// Content bytes to send before the data.
        /// </summary>
        /// <remarks>
        /// Optimized in as much as if there is no change to the preContent
        /// it's not regenerated for every subsequent time called.
        /// </remarks>
        protected virtual byte[] PreContent
        {
            get
            {
                if (null == _preContent)
                {
                    var content = new StringBuilder();
                    content.Append("Content-Disposition: form-data");
                    if (false == String.IsNullOrEmpty(Name))
                    {
                        content.Append("; name=\"");
                        content.Append(Name);
                        content.AppendLine("\"");
                    }

                    if (false == String.IsNullOrWhiteSpace(ContentID))
                    {
                        content.AppendLine("Content-ID: " + ContentID);
                    }

                    content.AppendLine(String.Empty);
                    _preContent = ValueEncoding.GetBytes(content.ToString());
                }
                return _preContent;
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public FormDataContent() 
        {
            Type = "text/plain; charset=us-ascii";
            ValueEncoding = Encoding.GetEncoding(_ENCODING);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the element in the form, it is a key value not meant to be shown.</param>
        /// <param name="value">The content for the name key.</param>
        public FormDataContent(string name, string value)
        {
            Type = "text/plain; charset=us-ascii";
            ValueEncoding = Encoding.GetEncoding(_ENCODING);
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the element in the form, it is a key value not meant to be shown.</param>
        /// <param name="value">The content for the name key.</param>
        /// <param name="isBase64EncodingNeeded">Whether the value should be encoded in Base64 or not.</param>
        public FormDataContent(string name, string value, bool isBase64EncodingNeeded)
        {
            Type = "text/plain; charset=us-ascii";
            ValueEncoding = Encoding.GetEncoding(_ENCODING);
            Name = name;
            Value = value;
            _isBase64EncodingNeeded = isBase64EncodingNeeded;
        }

        #region Properties
        /// <summary>
        /// The MIME type of the element, also called media type.
        /// </summary>
        /// <remarks>
        /// Defaults to "text/plain; charset=us-ascii" if not set prior to use.
        /// </remarks>
        public string Type { get; set; }

        /// <summary>
        /// The name of the element in the form, it is a key value not meant to be shown.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// The content of the element, textually depicted in this protected member.
        /// </summary>
        public string Value { get; protected set; }

        /// <summary>
        /// The encoding used when writing the value.
        /// </summary>
        public Encoding ValueEncoding { get; set; }

        /// <summary>
        /// Gets the length (in bytes) of the form content item.
        /// </summary>
        public long Length
        {
            get
            {
                if (_length < 0)
                {
                    _length = 0;
                    _length += PreContent.Length;
                    _length += GetDataLength();
                }
                return _length;
            }
        }

        /// <summary>
        /// Track progress in upload of data.
        /// </summary>
        /// <remarks>
        /// The <see cref="FormData"/> assigns a method to track the progress
        /// to provide granularity in tracking file uploads.
        /// </remarks>
        public Action<long, // bytes uploaded for this content item
                      long, // total bytes for this content item
                      long?,// bytes uploaded for this stream (which might not include all content items, useful in chunk uploads)
                      long?>// total bytes for the stream (which might not include all content items, useful in chunk uploads)
                     ProgressCallback { get; set; }

        /// <summary>
        /// Custom Content ID needed for some server providers
        /// </summary>
        public string ContentID { get; set; }
        #endregion

        /// <summary>
        /// Return the length of the data that has to be encoded for writing in the post item.
        /// </summary>
        /// <returns>The length of the data to encode in bytes.</returns>
        /// <remarks>
        /// The length calculation is done once and cached internally.
        /// </remarks>
        protected virtual long GetDataLength() 
        {
            if (-1 < _dataLength)
            {
                return _dataLength;
            }

            string data = Value;
            if (_isBase64EncodingNeeded)
            {
                data = Convert.ToBase64String(ValueEncoding.GetBytes(Value));
            }

            // default 8-byte character encoding
            _dataLength = ValueEncoding.GetByteCount(data);
            return _dataLength;
        }

        /// <summary>
        /// Write the contents of this item to the stream.
        /// </summary>
        /// <param name="destination">Where to write this item.</param>
        public virtual void WriteToStream(Stream destination)
        {
            var totalBytes = Length;
            long bytesSent = 0;

            // send the pre-content
            destination.Write(PreContent, 0, PreContent.Length);
            bytesSent += PreContent.Length;

            // send the text data
            byte[] writeData = null;
            if (false == _isBase64EncodingNeeded)
            {
                writeData = ValueEncoding.GetBytes(Value);
            }
            else
            {
                writeData = ValueEncoding.GetBytes(Convert.ToBase64String(ValueEncoding.GetBytes(Value)));
            }

            // track that we sent this text element
            destination.Write(writeData, 0, writeData.Length);
            bytesSent += writeData.Length;

            if (null != ProgressCallback)
            {
                ProgressCallback(bytesSent, totalBytes, null, null);
            }
        }
    }
}
