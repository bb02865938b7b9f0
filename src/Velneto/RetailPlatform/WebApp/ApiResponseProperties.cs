namespace Velneto.RetailPlatform.WebApp
{
    using System.Net;
    using System;

    /// <summary>
    /// Class used to manage and parse the response from a REST API call.
    /// </summary>
    public partial class ApiResponse
    {
        /// <summary>
        /// Gets the HTTP Status.
        /// </summary>
        public HttpStatusCode HttpStatus
        {
            get
            {
                if (this._httpStatus == HttpStatusCode.OK && this.Exception != null)
                {
                    this.HandleWebException(this.Exception, out this._httpStatus, out this._exceptionMessage);
                }

                return this._httpStatus;
            }
        }

        /// <summary>
        /// Gets The status of the web exception.
        /// </summary>
        public WebExceptionStatus ExceptionStatus
        {
            get
            {
                if (this.Exception != null)
                {
                    return this.Exception.Status;
                }

                return WebExceptionStatus.Success;
            }
        }

        /// <summary>
        /// Gets the response data.
        /// </summary>
        public string ResponseData
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the web exception.
        /// </summary>
        public WebException Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// Errors that resulted from a WebException.
        /// </summary>
        public string ExceptionMessage
        {
            get
            {
                if (string.IsNullOrEmpty(this._exceptionMessage) &&
                    this._httpStatus == HttpStatusCode.OK &&
                    this.Exception != null)
                {
                    this.HandleWebException(this.Exception, out this._httpStatus, out this._exceptionMessage);
                }

                return this._exceptionMessage;
            }
        }
    }
}
