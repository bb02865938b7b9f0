using System;
using System.IO;
using System.Net;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// Class to send form data
    /// </summary>
    public class FormData
    {
        #region Nested Class
        /// <summary>
        /// This class is used to sort so files are last in the list.
        /// </summary>
        private class FormDataContentSorter : IComparer<IFormDataContent>
        {
            /// <summary>
            /// Implemented for IComparer<IFormDataContent>
            /// </summary>
            /// <param name="x">left side</param>
            /// <param name="y">right side</param>
            /// <returns>The order request</returns>
            public int Compare(IFormDataContent x, IFormDataContent y)
            {
                int order = 0;
			    if (x is IFileFormDataContent && ! (y is IFileFormDataContent))
				    order = 1;
			    else if (! (x is IFileFormDataContent) && y is IFileFormDataContent)
				    order = -1;

			    return order;
            }
        }
        #endregion

        #region Consants
        private const string _HEADER_CONTENT_TYPE = "multipart/form-data";
        /// <summary>
        /// Character encoding type for the form-data.
        /// </summary>
        protected const string _ENCODING = "iso-8859-1";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public FormData()
        {
            ValueEncoding = Encoding.GetEncoding(_ENCODING);
        }

        #region Private Variables
        private string _boundary;
        private List<FormDataContent> _contents = new List<FormDataContent>();
        private long _contentLength = -1;
        private NameValueCollection _requestHeaders;
        private HttpWebResponse _response;

        /// <summary>
        /// Boundary used in the HTTP header.
        /// </summary>
        private string Boundary
        {
            get
            {
                if (null == _boundary)
                {   // Generate the boundary we're using
                    String boundaryTick = DateTime.Now.Ticks.ToString();
                    _boundary = new String('+', 40 - boundaryTick.Length);
                    _boundary += boundaryTick;
                }
                return _boundary;
            }
        }

        /// <summary>
        /// The bytes of the boundary used for each item in the stream.
        /// </summary>
        private byte[] BoundaryData
        {
            get { return ValueEncoding.GetBytes("--" + Boundary + "\r\n"); }
        }

        /// <summary>
        /// Create the content headers to be written before and after the item in the stream.
        /// </summary>
        /// <param name="isLast">Is this the last item?</param>
        /// <returns>Byte array of the ASCII encoded headers which will be sent before and after each item.</returns>
        private byte[] PostContentData(bool isLast)
        {
            var content = new StringBuilder();

            content.AppendLine(String.Empty);
            if (false == isLast)
            {
                content.AppendLine("--" + Boundary);
            }
            else
            {
                content.Append("--" + Boundary);
                content.Append("--");   // mark end of the form content
            }

            byte[] data = ValueEncoding.GetBytes(content.ToString());
            return data;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The character encoding used in the multi-part form data for values (not file content).
        /// </summary>
        public Encoding ValueEncoding { get; set; }

        /// <summary>
        /// File name to save the data that would be send instead of sending it over a live connection
        /// useful for debugging the output.
        /// 
        /// Note to use this file name to send to a live environment, number-bars may reset to zero and it
        /// will fail.
        /// </summary>
        public string DebugFileName { get; set; }

        /// <summary>
        /// Request headers that could be sent with the post
        /// </summary>
        public NameValueCollection RequestHeaders
        {
            get
            {
                if (null == _requestHeaders)
                {
                    _requestHeaders = new NameValueCollection();
                }
                return _requestHeaders;
            }
            set { _requestHeaders = value; }
        }

        /// <summary>
        /// A list of the form data items to send.
        /// </summary>
        public List<FormDataContent> Contents { get { return _contents; } }

        /// <summary>
        /// The length of the content to be uploaded.
        /// </summary>
        public long ContentLength
        {
            get
            {
                if (_contentLength < 0)
                {
                    _contentLength = BoundaryData.Length;
                    for (int i = 0; i < Contents.Count; ++i)
                    {
                        _contentLength += Contents[i].Length;
                        _contentLength += PostContentData(i == Contents.Count - 1).Length;
                    }
                }

                return _contentLength;
            }
        }

        /// <summary>
        /// HTTPWebResponse from the server.
        /// </summary>
        public HttpWebResponse Response { get { return _response; } }

        /// <summary>
        /// Body of the response from the server.
        /// </summary>
        public string ResponseBody { get; private set; }
        #endregion

        /// <summary>
        /// Upload the form data to the destination.
        /// </summary>
        /// <param name="destination">URL where to send the form data.</param>
        public void Upload(Uri destination)
        {
            // force files to be last in the list (required by servers)
            List<FormDataContent> working = this.Contents
                .OrderBy(fdc => (IFormDataContent)fdc, new FormDataContentSorter())
                .ToList();

            // create the request
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(destination);

            // .. set custom headers (but not Content-Length since the .Net API doesn't allow it, that's set later)
            request.Method = "POST";
            request.ContentType = String.Format("{0}; boundary={1}", _HEADER_CONTENT_TYPE, Boundary);
            if (null != _requestHeaders && 0 < _requestHeaders.AllKeys.Length)
            {
                for (int i = 0; i < _requestHeaders.AllKeys.Length; ++i)
                {
                    var key = _requestHeaders.AllKeys[i];
                    if (key.Equals("Accept"))
                        request.Accept = _requestHeaders[key];
                    else
                        request.Headers.Add(key, _requestHeaders[key]);
                }
            }

            // initialize the boundary between each section of form data
            var boundaryData = BoundaryData;

            // if debugging, dump the the data to a file and then send via a send from file
            byte[] postContentData = null;
            FormDataContent content = null;
            if (false == String.IsNullOrEmpty(DebugFileName))
            {
                using (var debug = File.Create(DebugFileName))
                {
                    // starting boundary
                    debug.Write(boundaryData, 0, boundaryData.Length);

                    // content with boundaries between each one
                    for (int i = 0; i < working.Count(); ++i)
                    {
                        content = working[i];

                        // ensure the progress callback isn't called for the debug write
                        var callback = content.ProgressCallback;
                        content.ProgressCallback = null;
                        content.WriteToStream(debug);
                        content.ProgressCallback = callback;

                        postContentData = PostContentData(i == working.Count() - 1);
                        debug.Write(postContentData, 0, postContentData.Length);
                    }
                }
            }

            // write the content length for the actual request
            var autoSetContentLength = ContentLength;
            request.ContentLength = autoSetContentLength;
            using (Stream postBody = request.GetRequestStream())
            {
                postBody.Write(boundaryData, 0, boundaryData.Length);
                for (int i = 0; i < working.Count; ++i)
                {
                    content = working[i];
                    content.WriteToStream(postBody);

                    postContentData = PostContentData(i == working.Count - 1);
                    postBody.Write(postContentData, 0, postContentData.Length);
                }
            }

            // get the response from the server
            _response = (HttpWebResponse)request.GetResponse();
            using (Stream responseStream = _response.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    ResponseBody = reader.ReadToEnd();
                }
            }
        }
    }
}
