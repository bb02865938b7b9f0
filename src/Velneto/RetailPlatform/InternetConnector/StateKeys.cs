namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This struct represents key for the state object.
	/// </summary>
	public struct StateKeys
	{
		public const string _METHOD_NAME_KEY = "MethodName";
		public const string _SECRET_KEY = "secret_key";
		public const string _RESPONSE_DESTINATION_FILE_NAME = "destination_file_name";
		public const string _WEB_RESPONSE_TEXT = "WebResponseText";
    }
}
