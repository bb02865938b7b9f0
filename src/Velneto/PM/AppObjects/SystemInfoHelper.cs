/*
 * Fetches this device's store details from a remote deployment-config service and copies them into
 * the retailer info configuration. SetRetailerInfo reads the device id and country code from
 * config, gets the service's base URL and access token from an endpoint manager, and calls
 * PerformHttpWebRequest for a GET. The JSON reply is deserialized into DeviceResponse, whose
 * Status decides success and whose Result supplies the fields written with Cfg.SetString. Failures
 * inside the try are logged and end the method early, and nothing is written unless the status
 * code is "OK".
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    public static class SystemInfoHelper
    {
        /// <summary>
        /// Config path holding the device id and country code that form the request URL.
        /// </summary>
        private static readonly string DEVICE_CLIENT_INFO_CONFIG = "DeviceClientInfo";
        /// <summary>
        /// Config path that receives the store fields; StoreID under it is left unchanged when it
        /// holds "demo".
        /// </summary>
        private static readonly string RETAILER_INFO_CONFIG = "RetailerSettingsValues\\RetailerInfo";

        public static async Task SetRetailerInfo(LoggingHelper log)
        {
            var deviceId = Cfg.GetString($"{DEVICE_CLIENT_INFO_CONFIG}", "DeviceId");
            var countryCode = Cfg.GetString($"{DEVICE_CLIENT_INFO_CONFIG}", "CountryCode");

            try
            {
                SOLRERIOEndpointMgr.SOLRERIOEndpointManager endpointMgr = new SOLRERIOEndpointMgr.SOLRERIOEndpointManager();
                // endpoint and accessToken come back as out values; with device 42 and country US
                // the URL becomes endpoint + "/device/42/US".
                endpointMgr.GetEndpoint(SOLRERIOEndpointMgr.SOLRERIOService.DeploymentConfig, out string endpoint, out string accessToken);
                var url = $"{endpoint}/device/{deviceId}/{countryCode}";

                // mustParse is true, so the token is parsed as a whole Authorization value, scheme
                // included, rather than wrapped as Basic.
                var response = await PerformHttpWebRequest(url, HttpMethod.Get, null, true, accessToken, log);
                // Null comes back when the service answers with a non-success status; an exception
                // during the request instead yields a small error JSON string, which is handled by
                // the status check below.
                if (string.IsNullOrEmpty(response))
                {
                    log.LogErr($"Failed to parse device info from SOLRERIO for deviceID: {deviceId} and countryCode: {countryCode}.");
                    return;
                }

                DeviceResponse res;
                try
                {
                    res = Newtonsoft.Json.JsonConvert.DeserializeObject<DeviceResponse>(response);
                }
                catch(Exception ex)
                {
                    log.LogErr($"Failed to parse device info from SOLRERIO for deviceID: {deviceId} and countryCode: {countryCode}. Ex: {ex.Message}");
                    return;
                }

                log.LogInfo($"GET Call Made:{url} -- Result:{Environment.NewLine}{response}");

                // The null-conditional chain means a missing body, a missing status or any code
                // other than "OK" ends here before config is touched; the error JSON from
                // PerformHttpWebRequest has no status field and so lands here too.
                if (res?.Status?.Code != "OK")
                {
                    log.LogErr($"Bad response returned from SOLRERIO for request:{url} -- Result:{Environment.NewLine}{response}");
                    return;
                }

                Cfg.SetString(RETAILER_INFO_CONFIG, "StoreAddr1", res.Result.Address1);
                // Address2 is always written, blank when absent, so an earlier value cannot
                // linger; Phone below is written only when present, so an older phone number
                // stays.
                if (!string.IsNullOrEmpty(res.Result.Address2))
                {
                    Cfg.SetString(RETAILER_INFO_CONFIG, "StoreAddr2", res.Result.Address2);
                }
                else
                {
                    Cfg.SetString(RETAILER_INFO_CONFIG, "StoreAddr2", "");
                }

                Cfg.SetString(RETAILER_INFO_CONFIG, "StoreCity", res.Result.City);
                Cfg.SetString(RETAILER_INFO_CONFIG, "StoreName", res.Result.Name);

                if (!string.IsNullOrEmpty(res.Result.Phone))
                {
                    Cfg.SetString(RETAILER_INFO_CONFIG, "StorePhone", res.Result.Phone);
                }

                Cfg.SetString(RETAILER_INFO_CONFIG, "StorePostalCode", res.Result.Zip);
                Cfg.SetString(RETAILER_INFO_CONFIG, "StoreState", res.Result.State);

                // do not disturb Demo string in the StoreID
                string currStoreID = Cfg.GetString(RETAILER_INFO_CONFIG, "StoreID");
                // Case-insensitive match: "DEMO-7" and "StoreDemo" both count, and a missing
                // StoreID is treated as empty.
                bool isDemoStoreId = (currStoreID ?? "").ToLower().Contains("demo");

                if(!isDemoStoreId)
                {
                    // A null RetailerStoreId is stored as an empty string.
                    Cfg.SetString(RETAILER_INFO_CONFIG, "StoreID", res.Result.RetailerStoreId ?? "");
                }
            }
            catch (Exception ex)
            {
                log.LogErr($"Failed to retrieve device info from SOLRERIO. Ex: {ex.Message}");
                return;
            }
        }

        /// <summary>
        /// Returns the response body on a success status, null on a non-success status (which is
        /// logged), or an error JSON string when any exception is thrown, including from the header
        /// parse.
        /// </summary>
        private static async Task<string> PerformHttpWebRequest(string url, HttpMethod method, HttpContent content, bool mustParse, string accessToken, LoggingHelper log)
        {
            string result = null;
            try
            {
                
                HttpRequestMessage request = new HttpRequestMessage(method, url);

                HttpResponseMessage response = null;

                if (!string.IsNullOrWhiteSpace(accessToken))
                {
                    if (mustParse)
                    {
                        // Parse expects the token to carry its own scheme, for example "Bearer
                        // abc"; a malformed value throws and becomes the error JSON.
                        request.Headers.Authorization = AuthenticationHeaderValue.Parse(accessToken);
                    }
                    else
                    {
                        request.Headers.Authorization = new AuthenticationHeaderValue("Basic", accessToken);
                    }
                }

                request.Content = content;

                // A new HttpClient is created and disposed for each call.
                using (HttpClient client = new HttpClient())
                {
                    response = await client.SendAsync(request);

                    if (!response.IsSuccessStatusCode)
                    {
                        log.LogErr($"Request: {url} returned status code: {response.StatusCode}");
                        return null;
                    }

                    result = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                string exceptionDetail = "Exception occured while making call: " + url + ", Exception: " + ex.ToString();
                // The JSON has only an "Error" field, so the caller deserializes it with a null
                // Status.
                return "{ \"Error\": \"" + exceptionDetail + "\"}";
            }
            log.LogDebug("RESPONSE from " + url + " is " + result);
            return result;
        }
    }

    /// <summary>
    /// Reply shape: Status.Code "OK" marks success and Result holds the store record.
    /// </summary>
    public class DeviceResponse
    {
        [Newtonsoft.Json.JsonProperty("status")]
        public Status Status { get; set; }

        [Newtonsoft.Json.JsonProperty("result")]
        public SysInfoResult Result { get; set; }
    }

    public class SysInfoResult
    {
        /// <summary>
        /// The numeric StoreId is not copied; the StoreID setting takes RetailerStoreId instead.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storeId")]
        public long StoreId { get; set; }

        [Newtonsoft.Json.JsonProperty("retailerId")]
        public string RetailerId { get; set; }

        [Newtonsoft.Json.JsonProperty("retailerStoreId")]
        public string RetailerStoreId { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("country")]
        public string Country { get; set; }

        [Newtonsoft.Json.JsonProperty("state")]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("city")]
        public string City { get; set; }

        [Newtonsoft.Json.JsonProperty("zip")]
        public string Zip { get; set; }

        [Newtonsoft.Json.JsonProperty("address1")]
        public string Address1 { get; set; }

        [Newtonsoft.Json.JsonProperty("address2")]
        public string Address2 { get; set; }

        [Newtonsoft.Json.JsonProperty("phone")]
        public string Phone { get; set; }

        [Newtonsoft.Json.JsonProperty("timezone")]
        public string Timezone { get; set; }
    }

    /// <summary>
    /// Only code is read, and SetRetailerInfo compares it with "OK" exactly, so case matters.
    /// </summary>
    public class Status
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public string Code { get; set; }
    }
}
