using System;

namespace Velneto.RetailPlatform.Gui.Web
{
	/// <summary>
	/// HTTP authentication interface.
	/// </summary>
	public interface IWebControlAuthentication
	{
		event EventHandler<WebControlAuthenticationEventArgs> AuthenticationCredentialsRequested;
	}
}
