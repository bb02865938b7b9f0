using System.Collections.Generic;

namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// This struct represents response data keys.
	/// </summary>
	public struct ResponseDataKeys
	{
		public const string XML_Response = "XML_Response";
		public const string XSLT_File_Name = "XSLT_File_Name";
		public const string JSON_Object_Response = "JSON_Object_Response";
		public const string Total_User_Albums = "Total_User_Albums";
		public const string Total_Photos_In_Album = "Total_Photos_In_Album";
		public const string ActionCfgDataObj = "ActionCfgData_Obj";
	}
	/// <summary>
	/// This interfcae defines a contract for the response from ENdpoint->creates->WebResponseObject->Connector->ServiceRespons->AppLayer
	/// </summary>
	public interface IInternetResponseData
	{
		/// <summary>
		/// This property represents Error.
		/// </summary>
		Error ResponseError { get; }
		/// <summary>
		/// This property represents response text
		/// </summary>
		string ResponseText { get; }
		/// <summary>
		///  This is a container that holds other bits of response data like
		///  ResponseText &amp; XML Doc.
		/// </summary>
		Dictionary<string, object> Data { get; }
	}
}
