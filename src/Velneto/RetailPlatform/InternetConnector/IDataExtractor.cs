using System.Collections.Generic;

namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// Define methods for extracting data from the Response Text.
	/// </summary>
	public interface IDataExtractor
	{
		/// <summary>
		/// This is used to specify a key in configuration for extracting data from web response.
		/// </summary>
		string CfgResponseKey { set; }
		/// <summary>
		/// This is used to specify a URL.
		/// </summary>
		string URL { set; }
		/// <summary>
		/// This is used to specify response text.
		/// </summary>
		string ResponseText { set; }

		/// <summary>
		/// This method provides implementation for extracting data from the Response Text.
		/// </summary>
		void ExtractData();

		/// <summary>
		/// This method provides implementation for returning corresponding Error enum from Response Text.
		/// </summary>
		/// <returns>The Error Enum value - Error value</returns>
		Error GetResponseError();

		/// <summary>
		/// This property represnts data extracted from response text.
		/// </summary>
		Dictionary<string, string> Data { get; }
	}
}
