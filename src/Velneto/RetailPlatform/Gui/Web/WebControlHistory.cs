using SHDocVw;

namespace Velneto.RetailPlatform.Gui.Web
{
	public interface IWebControlHistory
	{
		/// <summary>
		/// Deletes all visible Cookies stored in the policy store. 
		/// The visual remaining of Cookies in policy storage does not gurantee that you have cookies to be synchronised.
		/// Un-visible cookies have a ClassName attribute set to 'SESSION' and should no be deleted for normal operations.
		/// Use IWebControlHistory instead of standard System.Windows.Forms.WebBrowser clean cookies operation.
		/// </summary>
		void ClearCookies();

		/// <summary>
		/// Deletes all cache from disk. 
		/// Mainly useful for debug purposes but also when file downloads operartions are used and stored at a known location(FileDownload Event from IWebControlnavigation).
		/// Use IWebControlHistory instead of standard System.Windows.Forms.WebBrowser clean cache operation.
		/// </summary>
		void ClearCache();
	}
}
