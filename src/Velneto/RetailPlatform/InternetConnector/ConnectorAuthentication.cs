namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This enum indicate connector's authentication method.
	/// </summary>
	public enum ConnectorAuthentication
	{
		ClientLogin,
		WebLogin,
		ClientOnly
	}
}
