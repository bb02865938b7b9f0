namespace Velneto.RetailPlatform.WebApp
{
    using System;

    /// <summary>
    /// Event arguments to pass back from event that gets the response from the Currient API call.
    /// </summary>
    public class ApiResponseEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResponseEventArgs" /> class.
        /// </summary>
        /// <param name="requestUrl">The request url.</param>
        /// <param name="response">The response.</param>
        public ApiResponseEventArgs(string requestUrl, ApiResponse response)
        {
            this.RequestUrl = requestUrl;
            this.Response = response;
        }

        /// <summary>
        /// Gets the request url.
        /// </summary>
        public string RequestUrl { get; private set; }

        /// <summary>
        /// Gets the response.
        /// </summary>
        public ApiResponse Response { get; private set; }

        /// <summary>
        /// Gets or sets the session ended result.
        /// </summary>
        /// <value>The session ended result.</value>
        public string SessionEndedResult { get; set; }
    }
}
