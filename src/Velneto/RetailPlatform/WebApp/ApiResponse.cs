namespace Velneto.RetailPlatform.WebApp
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Class used to manage and parse the response from a REST API call.
    /// </summary>
    public partial class ApiResponse
    {
        /// <summary>
        /// The web error message.
        /// </summary>
        private string _exceptionMessage = null;

        /// <summary>
        /// The web status.
        /// </summary>
        private HttpStatusCode _httpStatus = HttpStatusCode.OK;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResponse" /> class.
        /// </summary>
        /// <param name="httpStatus">
        /// The HTTP Status.
        /// </param>
        /// <param name="responseData">
        /// The response data.
        /// </param>
        public ApiResponse(HttpStatusCode httpStatus, string responseData)
        {
            this._httpStatus = httpStatus;
            this.ResponseData = responseData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResponse" /> class.
        /// </summary>
        /// <param name="ex">
        /// The ex.
        /// </param>
        public ApiResponse(WebException ex)
        {
            this.Exception = ex;
        }

        /// <summary>
        /// Handles the web exception.
        /// </summary>
        /// <param name="ex">The exception to handle.</param>
        /// <param name="httpStatus">The HTTP status.</param>
        /// <param name="errorMessage">The error message.</param>
        private void HandleWebException(WebException ex, out HttpStatusCode httpStatus, out string errorMessage)
        {
            httpStatus = HttpStatusCode.OK;
            errorMessage = null;
            if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                try
                {
                    var errorData = new StringBuilder();
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        using (StringWriter writer = new StringWriter(errorData))
                        {
                            writer.Write(reader.ReadToEnd());
                        }
                    }

                    httpStatus = ((HttpWebResponse)ex.Response).StatusCode;

                    // Loop into any inner exceptions to gather more error details.
                    string innerMessage = null;
                    HttpStatusCode innerStatus = HttpStatusCode.OK;
                    if (ex.InnerException != null && ex.InnerException is WebException)
                    {
                        this.HandleWebException(ex.InnerException as WebException, out innerStatus, out innerMessage);
                        if (!string.IsNullOrEmpty(innerMessage))
                        {
                            errorData.Append(Environment.NewLine + "Inner exception: " + innerMessage);
                        }

                        if (httpStatus == HttpStatusCode.OK && innerStatus != HttpStatusCode.OK)
                        {
                            httpStatus = innerStatus;
                        }
                    }

                    errorMessage = errorData.ToString();
                }
                catch
                {
                }
            }
            else
            {
                errorMessage = ex.Message;
            }
        }

    }
}
