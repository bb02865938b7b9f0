namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This struct represents config key.
	/// </summary>
	public struct ConfigKeys
	{
		public const string _APPLICATION_ID = "application_id";
		public const string _SIGNATURE = "signature";
		public const string _USER_ID = "user_id";
		public const string _TICKS_NONCE_KEY = "ticks_nonce";
	}
}
