using System.Net;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.InternetConnector
{
	interface IInternetRequest
	{
		/// <summary>
		/// This property represents Configuration Base Key that we use to find in the config file linking
		/// configuration settings for the specified key.
		/// </summary>
		string CfgBaseKey { set; }
		/// <summary>
		/// This property represents Configuration Base Key Settings that we use to find in the config file linking
		/// configuration settings for the specified key.
		/// </summary>
		string CfgBaseKeySettings { set; }
		/// <summary>
		/// This property represents ActionName which we use to make Http Request to the Web Service.
		/// </summary>
		string ActionName { set; }
		/// <summary>
		/// This property represents State interface type object.
		/// </summary>
		IState TokenHandler { set; }
		/// <summary>
		/// This property represents whether to send secure state to the web service while making Http Request.
		/// </summary>
		bool IsSecure { set; }
		/// <summary>
		/// This property represents whether to use proxy while making the web service call.
		/// </summary>
		IWebProxy Proxy { set; }
		/// <summary>
		/// This property represents the file name to be used in a multipart request
		/// </summary>
		string FileName { set; }
		/// <summary>
		/// This property represents LastError occurred while performing the operation or while accessing some resources.
		/// </summary>
		Error LastError { get; }
		/// <summary>
		/// This property represents the Response Text returned by the web service.
		/// </summary>
		string ResponseText { get; }
		/// <summary>
		/// Data extracted from the web response
		/// </summary>
		Dictionary<string, string> Data { get; }
		
		/// <summary>
		/// This method will, get a web response based on HttpWebRequest.
		/// </summary>
		void GetResponse();
	}
}
