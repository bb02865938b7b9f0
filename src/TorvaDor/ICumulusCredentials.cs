namespace TorvaDor
{
    public interface ICumulusCredentials
    {
        /// <summary>
        /// Gets the application id for the credentials.
        /// </summary>
        string AppId { get; }
        /// <summary>
        /// Gets the authorized application id for the credentials.
        /// </summary>
        string AuthorizedAppId { get; }
        /// <summary>
        /// Gets the user id for the credentials.
        /// </summary>
        string UserId { get; }
        /// <summary>
        /// Gets the CRM id for the credentials.
        /// </summary>
        string CRMId { get; }
        /// <summary>
        /// Determines whether the credentials are valid for the specified user.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        bool AreValidForUser(string userId);
    }
}
