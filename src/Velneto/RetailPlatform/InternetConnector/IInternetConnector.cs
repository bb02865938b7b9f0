using System.Net;

namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// Defines connector's IInternetConnector interface.
	/// </summary>
	public interface IInternetConnector
	{
		/// <summary>
		/// This property represents Configuration Base Key that we use to find in the config file linking
		/// configuration settings for the specified key.
		/// </summary>
		string CfgBaseKey { get; set; }
		/// <summary>
		/// This property represents Configuration Base Key Settings that we use to find in the config file linking
		/// configuration settings for the specified key.
		/// </summary>
		string CfgBaseKeySettings { get; set; }
		/// <summary>
		/// This property represents IState interface type object.
		/// This plays very important role
		/// </summary>
		IState State { set; }
		/// <summary>
		/// This property represents whether to delete cached cookies or not.
		/// </summary>
		bool DeleteCachedCookies { get; }
		/// <summary>
		/// This property represents CachedCookieURLs.
		/// </summary>
		string[] CachedCookieURLs { get; }
        /// <summary>
        /// This property represents CurrentUserID.
        /// </summary>
        string CurrentUserID { get; }
        /// <summary>
        /// This property represents ConnectorAuthentication Method.
        /// </summary>
        ConnectorAuthentication AuthenticationMethod { get; }
		/// <summary>
		/// This property is a helper function to set the right proxy for the request 
		/// </summary>
		IWebProxy Proxy { set; }

        /// <summary>
        /// This method determines whether the specified service name exists or not.
        /// </summary>
        /// <param name="methodName">specifies a service name.</param>
        /// <returns>whether the specified service exists or not.</returns>
        bool MethodExists(string methodName);

        /// <summary>
        /// This method will store a value with the specified key.
        /// </summary>
        /// <param name="key">specifies a key.</param>
        /// <param name="value">specifies a value.</param>
        void SetStateData(string key, string value);

        /// <summary>
        /// This method will remove key value pairs for each of the specified key.
        /// </summary>
        /// <param name="keys">specifies the keys.</param>
		void RemoveStateDatas(params string[] keys);

		/// <summary>
		/// This method will clear its IState object.
		/// </summary>
		void ClearState();

		/// <summary>
		/// This method Does a PreAuthentication for the Service. Currently there is pre-Authentication required for ClientLogin Authenticated Services.
		/// </summary>
		void PreAuthentication();

		/// <summary>
		/// This method performs a Login and intialializes the required state information that is required for successive Authentication.
		/// </summary>
		/// <returns>IInternetResponseData object.</returns>
		IInternetResponseData Login();

		/// <summary>
		/// This method performs a PostAuthentication for the Service. Currently there is post-Authentication required for ClientLogin Authenticated Services.
		/// </summary>
		void PostAuthentication();

		/// <summary>
		/// This method will log the user out of the web service.
		/// </summary>
		/// <returns>IInternetResponseData object.</returns>
		IInternetResponseData Logout();

		/// <summary>
		/// This method return the value with the specified key.
		/// </summary>
		/// <param name="key">specifies a key.</param>
		/// <returns>value stored with the specified key.</returns>
		string GetStateData(string key);
	}
}
