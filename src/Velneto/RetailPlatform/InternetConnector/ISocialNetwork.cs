namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// This interface represents Social Network Operations.
    /// </summary>
    public interface ISocialNetwork
    {
        #region Public Properties
        /// <summary>
        /// This property returns whether this connector has implementation for GetContacts or not.
        /// </summary>
        bool IsGetContactsAvailable { get; }
        /// <summary>
        /// This property returns whether this connector has implementation for StatusUpdate or not.
        /// </summary>
        bool IsStatusUpdateAvailable { get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// This method gets the contacts.
        /// </summary>
        /// <param name="contacts">out array of Contact.</param>
        /// <returns>IInternetResponseData object.</returns>
        IInternetResponseData GetContacts(out Contact[] contacts);
        /// <summary>
        /// This method sets a status update.
        /// </summary>
        /// <returns>IInternetResponseData object.</returns>
        IInternetResponseData PostStatusUpdate();
        /// <summary>
        /// This function adds an album to the user
        /// </summary>
        /// <returns>IInternetResponseData object - response from http connection method</returns>
        IInternetResponseData CreateAlbum();
        /// <summary>
        /// This function uploads a photo to an album for the user
        /// </summary>
        /// <returns>IInternetResponseData object.</returns>
        IInternetResponseData PostPhoto();
        #endregion
    }
}
