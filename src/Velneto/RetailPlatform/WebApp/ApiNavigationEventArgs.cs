namespace Velneto.RetailPlatform.WebApp
{
    using System;

    /// <summary>
    /// Event arguments to be used to signal strip file to respond.
    /// </summary>
    public class ApiNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiNavigationEventArgs" /> class.
        /// </summary>
        /// <param name="requestUrl">The request url.</param>
        public ApiNavigationEventArgs(string requestUrl)
        {
            this.RequestUrl = requestUrl;
        }

        /// <summary>
        /// Gets the request url.
        /// </summary>
        public string RequestUrl { get; private set; }

        /// <summary>
        /// Gets or sets the session ended result.
        /// </summary>
        /// <value>The session ended result.</value>
        public string SessionEndedResult { get; set; }
    }
}
