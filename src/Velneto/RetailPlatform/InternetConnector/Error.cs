/*
 * Lists the outcomes an internet request can report, from NoError through request, transport,
 * response and authentication failures.
 */
namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This enum represents Error.
	/// </summary>
	public enum Error
	{
		NoError,
		MethodDoesNotExist,
		FailedHttpWebRequestCreation,
		InvalidUrlParameter,
		WebException,
		ServiceError,
		NoStringInHttpWebResponseBody,
		FailedToExtractDataFromResponse,
		InvalidUserNameOrPassword,
        UserDeniedLogin,
		AuthenticationFailure
	}
}
