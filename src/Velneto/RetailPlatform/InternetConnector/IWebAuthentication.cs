namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// Defines methods for Web Browser based authentication.
	/// </summary>
	public interface IWebAuthentication
	{
		/// <summary>
		/// This property returns the authentication URL for this connector.
		/// </summary>
		string AuthenticationURL { get; }
		/// <summary>
		/// This property returns a userAgent string for this connector.
		/// </summary>
		string UserAgent { get; }
		/// <summary>
		/// This property returns a WebBrowserType for this connector. eg.. Popup, Embedded Browser.
		/// </summary>
		string WebBrowserType { get; }

		/// <summary>
		/// This method provides implementation for Performing Pre-Authentication. The Activities perfomed in this method are driven by
		/// a corrosponding Service.
		/// </summary>
		void PreAuthentication();

		/// <summary>
		/// This method provides implementation for handling the AuthenticationEnded Event, Invoking Services that end the Authentication
		/// Process and determine the state of authentication.
		/// </summary>
		/// <param name="navigationUrl">String Eg. http://photos.example/CommonPages/LoginSuccess.aspx?UserID=000000</param>
		/// <param name="isAuthenticated">is Authenticated.</param>
		/// <param name="authenticationError">Error occured.</param>
		/// <returns>bool value indicationg success/failure.</returns>
		bool AuthenticationEnded(string navigationUrl, out bool isAuthenticated, out Error authenticationError);

		/// <summary>
		/// This method provides implementation of Post-Authentication for the Connector.
		/// </summary>
		void PostAuthentication();
	}
}
