/*
 * Reports to SOLRERIO whether the prices of one download were imported. The constructor fixes the
 * device, ETag, retailer and store, and SendPriceImportStatus POSTs them as JSON, with a SUCCESS
 * or FAILURE status, to the import address of the device. It reads the same configuration root as
 * SolrerioPricing, so the protocol, domain and device credentials for the current Mode are shared
 * with the download.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Solrerio
{
	/// <summary>
	/// Tells SOLRERIO whether the kiosk imported the prices of a download (its ETag): a JSON POST to the pricing
	/// server of SolrerioPricing's configuration.
	/// </summary>
	public class SolrerioPricingResponder : SolrerioBase
	{
		private readonly string _etag;
		private readonly string _retailerId;
		private readonly string _storeId;

		public SolrerioPricingResponder(string deviceId, string etag, string retailerId, string storeId)
		{
			// DeviceID is the base class's property; it fills the device part of Url and the RBM
			// alert text.
			DeviceID = deviceId;
			_etag = etag;
			_retailerId = retailerId;
			_storeId = storeId;
		}

		protected override string LoggingSource
		{
			get
			{
				return "SolrerioPricingResponder";
			}
		}

		protected override string CfgRootKey
		{
			get
			{
				// Same root as SolrerioPricing, so Url and the credentials come from the pricing
				// settings.
				return "SolrerioPricing";
			}
		}

		protected override string RbmComponentName
		{
			get
			{
				return "SOLRERIO_PRICING";
			}
		}

		protected override string RbmAlertMessage
		{
			get
			{
				return string.Format("Failed to confirm the SOLRERIO price import of system with K number '{0}'.", (DeviceID != null ? DeviceID : "NULL"));
			}
		}

		public override string Url
		{
			get
			{
				string requestKey = CfgRootKey + "\\request\\" + Mode;
				// The path is /pricing/device/{DeviceID}/import; the protocol defaults to https
				// when the request key has none.
				return string.Format("{0}://{1}/pricing/device/{2}/import", Cfg.GetString(requestKey, "protocol", "https"),
					Cfg.GetString(requestKey, "domain"), DeviceID);
			}
		}

		/// <summary>
		/// Sends the import status of the prices (success or failure) for the ETag.
		/// </summary>
		public ConnectionStatus SendPriceImportStatus(bool success)
		{
			try
			{
				Dictionary<string, object> body = new Dictionary<string, object>();
				body["etag"] = _etag;
				body["retailerId"] = _retailerId;
				body["storeId"] = _storeId;
				// The ETag ties this status to one downloaded list; null retailer or store values
				// are serialized as JSON null.
				body["status"] = success ? "SUCCESS" : "FAILURE";
				byte[] data = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(body));

				string userName = Cfg.GetString(CfgRootSecureKey + "\\solrerio-device\\" + Mode, "name");
				string passWord = Cfg.GetString(CfgRootSecureKey + "\\solrerio-device\\" + Mode, "password");

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
				request.Method = "POST";
				request.ContentType = "application/json";
				request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + passWord));
				// ContentLength has to be set before GetRequestStream, and the bytes written must
				// match it.
				request.ContentLength = data.Length;
				using (Stream stream = request.GetRequestStream())
				{
					stream.Write(data, 0, data.Length);
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					// The body is kept in _responseBody but not parsed; any answer that
					// GetResponse doesn't turn into a WebException counts as success.
					_responseBody = reader.ReadToEnd();
				}
				return new ConnectionStatus(WebExceptionStatus.Success, -1);
			}
			catch (WebException webEx)
			{
				// Only WebException is caught; exceptions of other types reach the caller.
				Log.LogErr("SendPriceImportStatus - exception sending the price import status to SOLRERIO. " + webEx.ToString());
				// -1 means no HTTP status, because the request failed before any HTTP answer came
				// back.
				int httpStatus = -1;
				if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Response != null)
				{
					httpStatus = (int)((HttpWebResponse)webEx.Response).StatusCode;
				}
				return new ConnectionStatus(webEx.Status, httpStatus);
			}
		}
	}
}
