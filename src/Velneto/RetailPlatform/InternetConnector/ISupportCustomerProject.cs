namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// Defines support for project downloads.
    /// </summary>
	public interface ISupportCustomerProject
	{
        /// <summary>
        /// This method downloads a project from the service.
        /// </summary>
        /// <param name="resID">Specifies the resource ID.</param>
        /// <param name="path">Specified the download path.</param>
        void DownloadProject(string resID, string path);
	}
}
