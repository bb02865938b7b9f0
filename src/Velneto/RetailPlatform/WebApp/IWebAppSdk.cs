namespace Velneto.RetailPlatform.WebApp
{
    using System.Collections.Specialized;
    using Velneto.RetailPlatform.Gui.Web;

    /// <summary>
    /// The CWP SDK plugin interface.
    /// </summary>
    public interface IWebAppSdk
    {
        /// <summary>
        /// Gets or sets the CFG client key.
        /// </summary>
        /// <value>The CFG client key.</value>
        string CfgClientKey { get; set; }

        /// <summary>
        /// Gets the client id.
        /// </summary>
        string ClientID { get; }

        /// <summary>
        /// Gets the access token.
        /// </summary>
        string AccessToken { get; }

        /// <summary>
        /// Gets the init URL.
        /// </summary>
        string InitUrl { get; }

        /// <summary>
        /// Handles the navigated event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="WebControlEventArgs"/> object.
        /// </param>
        void BrowserNavigated(object sender, WebControlEventArgs e);

        /// <summary>
        /// Handles the navigating event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="WebControlEventArgs"/> object.
        /// </param>
        void BrowserNavigating(object sender, WebControlEventArgs e);

        /// <summary>
        /// Creates the redirect URL.
        /// </summary>
        /// <param name="navigationUrl">The navigation URL.</param>
        /// <returns>The <see cref="string"/>.</returns>
        string CreateRedirectURL(string navigationUrl);

        /// <summary>
        /// Creates the redirect URL.
        /// </summary>
        /// <param name="navigationUrl">The navigation URL.</param>
        /// <param name="additionalUrlParameters">The additional url parameters.</param>
        /// <returns>The <see cref="string"/>.</returns>
        string CreateRedirectURL(string navigationUrl, NameValueCollection additionalUrlParameters);

        /// <summary>
        /// Retrieves Client Secret from the service.
        /// </summary>
        /// <param name="clientId">The client ID.</param>
        /// <returns>The API response.</returns>
        ApiResponse Authenticate(string clientId);
        
        /// <summary>
        /// Deletes the session id.
        /// </summary>
        /// <returns>The <see cref="ApiResponse"/>.</returns>
        ApiResponse CancelSession();
    }
}
