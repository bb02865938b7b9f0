using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Solrerio
{
	/// <summary>
	/// The SOLRERIO cloud pricing of a kiosk (PriceDownloader): downloads the device's price list (XML, a
	/// PriceableItems element of PriceableItem elements) into PriceFile.  The ETag of the last download is kept
	/// in configuration and sent again (If-None-Match), so an unchanged list answers 304 Not Modified and the
	/// cached file stays.
	/// </summary>
	public class SolrerioPricing : SolrerioBase
	{
		private const string _PRICE_FILE_NAME = "SolrerioPrices.xml";

		protected override string LoggingSource
		{
			get
			{
				return "SolrerioPricing";
			}
		}

		protected override string CfgRootKey
		{
			get
			{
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
				return string.Format("Failed to get SOLRERIO prices for system with K number '{0}' and country code '{1}'.", (DeviceID != null ? DeviceID : "NULL"), (CountryCode != null ? CountryCode : "NULL"));
			}
		}

		public override string Url
		{
			get
			{
				// Get the domain to use to connect to SOLRERIO.
				string requestKey = CfgRootKey + "\\request\\" + Mode;
				string url = string.Format("{0}://{1}/pricing/device/{2}/{3}", Cfg.GetString(requestKey, "protocol", "https"),
					Cfg.GetString(requestKey, "domain"), DeviceID, CountryCode);
				if (!string.IsNullOrEmpty(RetailerID) || !string.IsNullOrEmpty(StoreID))
				{
					url += string.Format("?retailerId={0}&storeId={1}", Uri.EscapeDataString(RetailerID ?? string.Empty), Uri.EscapeDataString(StoreID ?? string.Empty));
				}
				return url;
			}
		}

		/// <summary>
		/// Gets or sets the retailer of the kiosk (DeviceClientInfo\RetailerId).
		/// </summary>
		public string RetailerID
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the store of the kiosk (DeviceClientInfo\StoreId).
		/// </summary>
		public string StoreID
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the folder of the downloaded prices and the downloader's logs (created when missing).
		/// </summary>
		public string OutputFolder
		{
			get
			{
				string folder = PathAccessor.Qualify(Cfg.GetString(CfgRootKey, "output_folder", @"{logs}\PriceDownloader"), true);
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
				return folder;
			}
		}

		/// <summary>
		/// Gets the cached price list of the last download.
		/// </summary>
		public string PriceFile
		{
			get
			{
				return Path.Combine(OutputFolder, _PRICE_FILE_NAME);
			}
		}

		/// <summary>
		/// Gets or sets the ETag of the cached price list; empty forces the next download.
		/// </summary>
		public string ETag
		{
			get
			{
				return Cfg.GetString(CfgRootKey, "etag", string.Empty);
			}

			set
			{
				Cfg.SetString(CfgRootKey, "etag", value ?? string.Empty);
			}
		}

		/// <summary>
		/// Downloads the price list into PriceFile and responseXml.  With checkIsCurrent, a cached list that is not older
		/// than the update interval (update_interval_hours) is used without asking the server.  An unchanged list
		/// answers Not Modified (a protocol error status with HTTP status 304): the cached file stays.
		/// </summary>
		public ConnectionStatus GetPricingInfo(ref XmlDocument responseXml, bool checkIsCurrent)
		{
			if (checkIsCurrent && File.Exists(PriceFile) && LastUpdate != DateTime.MinValue &&
				DateTime.Now.Subtract(TimeSpan.FromHours(Cfg.GetInt(CfgRootKey, "update_interval_hours", 24))) < LastUpdate)
			{
				Log.LogInfo("GetPricingInfo - the cached prices are current: " + PriceFile);
				responseXml.Load(PriceFile);
				return new ConnectionStatus(WebExceptionStatus.Success, -1);
			}

			try
			{
				// Get the user name and password to use to connect to SOLRERIO.
				string userName = Cfg.GetString(CfgRootSecureKey + "\\solrerio-device\\" + Mode, "name");
				string passWord = Cfg.GetString(CfgRootSecureKey + "\\solrerio-device\\" + Mode, "password");

				Log.LogInfo("GetPricingInfo - downloading prices from SOLRERIO. URL: " + Url);
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
				request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + passWord));
				if (!string.IsNullOrEmpty(ETag) && File.Exists(PriceFile))
				{
					request.Headers[HttpRequestHeader.IfNoneMatch] = ETag;
				}

				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					_responseBody = reader.ReadToEnd();
					responseXml.LoadXml(_responseBody);
					File.WriteAllText(PriceFile, _responseBody, Encoding.UTF8);
					ETag = response.Headers[HttpResponseHeader.ETag];
					LastUpdate = DateTime.Now;
				}

				ClearRbmAlert();
				return new ConnectionStatus(WebExceptionStatus.Success, -1);
			}
			catch (WebException webEx)
			{
				int httpStatus = -1;
				if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Response != null)
				{
					httpStatus = (int)((HttpWebResponse)webEx.Response).StatusCode;
				}

				if (httpStatus == (int)HttpStatusCode.NotModified)
				{
					Log.LogInfo("GetPricingInfo - the prices did not change since ETag " + ETag);
					LastUpdate = DateTime.Now;
				}
				else
				{
					Log.LogErr("GetPricingInfo - exception downloading the prices from SOLRERIO. " + webEx.ToString());
					RaiseRbmAlert(RbmState.DeviceNotFound, RbmAlertMessage);
				}
				return new ConnectionStatus(webEx.Status, httpStatus);
			}
		}
	}
}
