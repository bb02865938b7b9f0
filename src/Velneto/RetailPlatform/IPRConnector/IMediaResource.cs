using System;
using System.Net;

namespace Velneto.RetailPlatform.IPRConnector
{
	public interface IMediaResource
	{
		string ID { get; }

		string URL { get; }

		string Body { get; }

		long SizeBytes { get; }

		string MimeType { get; }

		/// <summary>
		/// Do not use this method, the IWebProxy overload should always be used and this method will be removed.
		/// </summary>
		[Obsolete("This method does not support the use of proxy servers.")]bool DownloadToFile(int numberOfDownloadAttempts, int timeoutMilliseconds, string fileName);
		bool DownloadToFile(int numberOfDownloadAttempts, int timeoutMilliseconds, string fileName, IWebProxy proxy);
		bool DownloadToFile(int numberOfDownloadAttempts, int timeoutMilliseconds, string fileName, IWebProxy proxy, out string updatedFileName);
		
		bool IsFilteredOut { get; set; }
	}

}
