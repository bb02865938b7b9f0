/*
 * Sends captured kiosk customer details as a JSON POST to a SOLMETOR member-events service and
 * logs the outcome. UploadCustomerInfoAsync builds a RequestPayload, whose nested constructors
 * fill device, store, time-zone and version fields from retailer settings. It then overlays email,
 * name and order values from the caller's dictionary and builds the endpoint URL with query
 * parameters and decrypted key values. The body is written synchronously, while the response is
 * awaited asynchronously and parsed on a Task, which accepts one of two response shapes. Transport
 * errors, a non-success status or an error-shaped body run an onFailure delegate, which the public
 * entry point uses to retry the whole upload once and then log a warning.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace Velneto.PM.AppObjects
{
    public static class SOLMETORUploadHelper
    {
        /// <summary>
        /// Shared by every call and by the response handlers running on Task threads; it is created
        /// once in the static constructor.
        /// </summary>
        private static LoggingHelper _log;

        static SOLMETORUploadHelper()
        {
            _log = new LoggingHelper("SOLMETORUploadHelper");
        }

        #region Data objects for post data
        /// <summary>
        /// Root of the posted JSON, serialized as an object with a single requestPayloadData
        /// member; the constructor builds the whole nested tree so CreateRequest can assign fields
        /// without null checks.
        /// </summary>
        [DataContract]
        class RequestPayload
        {
            [DataMember]
            public RequestPayloadData requestPayloadData;

            public RequestPayload()
            {
                requestPayloadData = new RequestPayloadData();
            }
        }

        /// <summary>
        /// Holds the two sections of the body, and creates both eagerly so their constructors load
        /// configured defaults at the moment the payload is built.
        /// </summary>
        [DataContract]
        class RequestPayloadData
        {
            [DataMember]
            public RequestData data;
            [DataMember]
            public RequestAdditionalData additionalData;

            public RequestPayloadData()
            {
                data = new RequestData();
                additionalData = new RequestAdditionalData();
            }  
        }

        [DataContract]
        class RequestData
        {
            [DataMember]
            public string eventName;
            [DataMember]
            public string deviceName;
            [DataMember]
            public string clientVersion;
            [DataMember]
            public string OSVersion;
            [DataMember]
            public string xtifyID;
            [DataMember]
            public string channelID;
            [DataMember]
            public string channelType;
            [DataMember]
            public string timeZone;
            [DataMember]
            public string latitude;
            [DataMember]
            public string longitude;
            [DataMember]
            public string sessionID;
            [DataMember]
            public string deviceID;
            [DataMember]
            public string deviceType;
            [DataMember]
            public string authType;
            [DataMember]
            public string ipAddress;
            [DataMember]
            public string memberID;
            [DataMember]
            public string memberType;

            /// <summary>
            /// Each configurable field takes the retailer's email-capture setting, or the shown
            /// fallback when none is set; CreateRequest later overwrites deviceID, and sessionID
            /// stays null (serialized as null) unless the caller supplies an OrderID.
            /// </summary>
            public RequestData()
            {
                // Configurable
                this.eventName = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("eventName ", "photoKioskEmailCapture");
                this.deviceName = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("deviceName", "PHOTO_KIOSK");
                this.xtifyID = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("xtifyID", "NA");
                this.channelType = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("channelType", "kiosk");
                this.latitude = "0";
                this.longitude = "0";
                this.deviceType = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("deviceType", "PHOTO_KIOSK");
                this.authType = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("authType", "UNAUTH");
                this.memberID = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("memberID", "DD@DD.COM");
                this.memberType = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("memberType", "email");

                // A missing Knumber definition yields the text "not configured" instead of
                // throwing, and channelID reuses whatever deviceID ends up holding.
                var retailerDef = RetailerSettings.LookUpRetailerDefinition("Knumber");
                this.deviceID = retailerDef == null ? "not configured" : retailerDef.CurrentValue;
                this.channelID = this.deviceID;
                this.ipAddress = Velneto.RetailPlatform.Network.IPHelper.GetIP();

                TimeZone zone = TimeZone.CurrentTimeZone;

                TimeSpan offset = zone.GetUtcOffset(DateTime.Now);

                // The sign is taken from offset.Hours because the custom "hh\:mm" format prints
                // only the magnitude: -05:00 becomes "GMT-05:00" and +05:30 becomes "GMT+05:30",
                // while an offset of -00:30 has Hours == 0 and is written as "GMT+00:30".
                this.timeZone = string.Format(
                    "GMT{0}{1}",
                    offset.Hours < 0 ? "-" : "+",
                    offset.ToString(@"hh\:mm"));

                this.OSVersion = VersionService.ProductVersion;
                this.clientVersion = string.Format("{0} {1}", Sysver.Console, Sysver.ImageReleaseVersion);
            }
        }

        [DataContract]
        class RequestAdditionalData
        {
            [DataMember]
            public string dispositionCode;
            [DataMember]
            public string dispositionDesc;
            /// <summary>
            /// With EmitDefaultValue = false, fname and lname are left out of the JSON entirely
            /// while they are null, that is, unless CreateRequest copies a FirstName or LastName
            /// value into them.
            /// </summary>
            [DataMember(EmitDefaultValue = false)]
            public string fname;
            [DataMember(EmitDefaultValue = false)]
            public string lname;
            [DataMember]
            public string email;
            [DataMember]
            public string storeID;

            /// <summary>
            /// The disposition fields default to a success code; email starts as an empty string,
            /// so it is always serialized even when the caller provides no email.
            /// </summary>
            public RequestAdditionalData()
            {
                this.dispositionCode = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("dispositionCode", "0000");
                this.dispositionDesc = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("dispositionDesc", "Success");
                this.email = "";
                
                // Same null handling as deviceID: a missing StoreID definition is sent as "not
                // configured".
                var retailerDef = RetailerSettings.LookUpRetailerDefinition("StoreID");
                this.storeID = retailerDef == null ? "not configured" : retailerDef.CurrentValue;
            }
        }
        #endregion

        #region Data objects for post response
        /// <summary>
        /// Status triple found in either response shape; refId is only logged on the error path.
        /// </summary>
        [DataContract]
        class SOLMETORStatus
        {
            [DataMember]
            public string statusCode;
            [DataMember]
            public string statusDesc;
            [DataMember]
            public string refId;
        }

        // Yeah, this is a dumb way to serialize this thing, but it handles
        // both forms of response that SOLMETOR can return
        [DataContract]
        class SOLMETORResponse
        {
            //If status code successful
            [DataMember]
            public SOLMETORStatus responseMetaData;

            // If status code unsuccessful
            [DataMember]
            public SOLMETORHeader response;
        }

        /// <summary>
        /// Wraps the status under a header member, matching the error-shaped body in which the
        /// status sits at response.header.
        /// </summary>
        [DataContract]
        class SOLMETORHeader
        {
            [DataMember]
            public SOLMETORStatus header;
        }
        #endregion

        /// <summary>
        /// The inner call is the retry: if the first attempt fails, its onFailure runs a second
        /// attempt whose own onFailure only logs a warning, so there are at most two attempts per
        /// call.
        /// </summary>
        public static void UploadCustomerInfoAsync(string retailer, Dictionary<string, string> customerInfo)
        {
            // Currently no way to configure which endpoint to use - hard coding SOLMETOR for now.
            UploadCustomerInfoAsync(retailer, customerInfo, () => 
                UploadCustomerInfoAsync(retailer, customerInfo, () => 
                    _log.LogWarn("Failure uploading customer information")));
        }

        /// <summary>
        /// Catches anything DoUploadCustomerInfoAsync throws synchronously, such as configuration
        /// lookups, serialization, connecting or writing the body, logs it and runs onFailure;
        /// failures after BeginGetResponse returns are reported from the response handler instead.
        /// </summary>
        private static void UploadCustomerInfoAsync(string retailer, Dictionary<string, string> customerInfo, Action onFailure)
        {
            try
            {
                DoUploadCustomerInfoAsync(retailer, customerInfo, onFailure);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception while uploading customer information: {0}", ex.ToString());

                if (onFailure != null)
                    onFailure();
            }
        }

        /// <summary>
        /// Runs in order: build the JSON body, build the endpoint, write the body, then register
        /// the response callback.
        /// </summary>
        private static void DoUploadCustomerInfoAsync(string retailer, Dictionary<string, string> customerInfo, Action onFailure)
        {
            string requestString = CreateRequest(customerInfo);
            _log.LogDebug("Post data is:\n{0}", requestString);

            string endpoint = GetSOLMETORUploadEndpoint();
            // Only the part before '?' is logged, so the query string carrying the decrypted key
            // values is not written to the log.
            _log.LogDebug("Endpoint is:\n{0}", endpoint == null ? null : endpoint.Split('?')[0]);

            if(endpoint != null)
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(endpoint);
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";

                UTF8Encoding encoder = new UTF8Encoding(false);
                byte[] byteArray = encoder.GetBytes(requestString);
                // ContentLength must be the UTF-8 byte count, not the string length, and must be
                // set before GetRequestStream; a name with multi-byte characters makes the two
                // differ.
                webRequest.ContentLength = byteArray.Length;

                // Writing the body blocks the caller's thread; only waiting for the response is
                // asynchronous.
                using (Stream dataStream = webRequest.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }
                
                try
                {
                    // The callback runs when the response is ready and captures webRequest and
                    // onFailure so the handler can call EndGetResponse and report failure to the
                    // right attempt.
                    webRequest.BeginGetResponse(
                        (asyncResult) => HandleUploadResponseAsync(onFailure, webRequest, asyncResult), null);
                }
                catch (WebException ex)
                {
                    // A WebException thrown while starting the request is handled here with
                    // onFailure, and the return keeps it from reaching the caller's catch, which
                    // would run onFailure a second time.
                    _log.LogWarn("Call to upload data threw a web exception: {0}", ex.ToString());
                    
                    if (onFailure != null)
                        onFailure();
                    return;
                }
            }
            else
            {
                _log.LogErr("SOLMETOR Upload Endpoint missing from configuration");
            }
        }

        /// <summary>
        /// Exceptions thrown while parsing the response are only logged in this wrapper and do not
        /// run onFailure, so they never trigger the retry.
        /// </summary>
        private static void HandleUploadResponseAsync(Action onFailure, HttpWebRequest webRequest, IAsyncResult asyncResult)
        {
            // First, do the handling of the response work on a different thread
            // so that we don't hold up the file sender's callback thread
            Task.Factory.StartNew(() =>
            {
                try
                {
                    HandleUploadResponse(onFailure, webRequest, asyncResult);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception while processing upload response: {0}", ex.ToString());
                }
            });
        }

        /// <summary>
        /// Turns the completed asynchronous request into one of four outcomes: exception,
        /// non-success status, error-shaped body, or success; all but success and an unrecognized
        /// body run onFailure.
        /// </summary>
        private static void HandleUploadResponse(Action onFailure, HttpWebRequest webRequest, IAsyncResult asyncResult)
        {
            WebResponse response = null;
            Exception ex = null;
            try
            {
                // EndGetResponse throws if the request failed; the exception is captured so the
                // logging and onFailure for that case happen in one place below.
                response = webRequest.EndGetResponse(asyncResult);
            }
            catch (Exception e)
            {
                ex = e;
            }

            if (ex != null)
            {
                _log.LogErr("Exception while processing upload response: {0}", ex.ToString());

                if (onFailure != null)
                    onFailure();
            }
            else
            {
                if (response != null)
                {
                    HttpStatusCode statusCode = ((HttpWebResponse)response).StatusCode;

                    // Only 200, 201 and 202 count as success at the HTTP level; the body is then
                    // inspected to find which shape was returned.
                    if (statusCode == HttpStatusCode.OK ||
                        statusCode == HttpStatusCode.Created ||
                        statusCode == HttpStatusCode.Accepted)
                    {
                        Stream s = response.GetResponseStream();
                        string responseJson = null;
                        using (StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8))
                        {
                            responseJson = sr.ReadToEnd();
                        }

                        // Every member of SOLMETORResponse is optional, so whichever top-level key
                        // the body contains is filled and the other stays null; a body with only
                        // responseMetaData yields response == null and takes the success branch.
                        var ser = new DataContractJsonSerializer(typeof(SOLMETORResponse));
                        SOLMETORResponse result;
                        using (var stream = GenerateStreamFromString(responseJson))
                        {
                            result = (SOLMETORResponse)ser.ReadObject(GenerateStreamFromString(responseJson));
                        }
                        // The error shape is checked first, so a body carrying both keys is
                        // treated as a failure.
                        if (result.response != null &&
                            result.response.header != null)
                        {
                            // error case
                            var status = result.response.header;
                            _log.LogWarn("Attempt to upload data failed. statusCode={0} statusDesc={1} refId={2}",
                                status.statusCode, status.statusDesc, status.refId);

                            if (onFailure != null)
                                onFailure();
                        }
                        else if (result.responseMetaData != null)
                        {
                            // success case
                            var status = result.responseMetaData;
                            _log.LogInfo("Attempt to upload data succeeded. statusCode={0} statusDesc={1}",
                                status.statusCode, status.statusDesc);
                        }
                        else
                        {
                            // An unrecognized body is logged in full but does not run onFailure,
                            // so no retry happens.
                            _log.LogWarn("Unkown response format received from upload:\n{0}", responseJson);
                        }
                    }
                    else
                    {
                        _log.LogWarn("Call to upload data returned non-success status code: {0}", statusCode);

                        if (onFailure != null)
                            onFailure();
                    }

                    // Closes the response after status handling to release the underlying
                    // connection.
                    response.Close();
                }
                else
                {
                    _log.LogWarn("Call to upload data returned null response");

                    if (onFailure != null)
                        onFailure();
                }
            }
        }

        /// <summary>
        /// Writes the string with StreamWriter's default UTF-8 encoding into a MemoryStream and
        /// rewinds to position 0 so a reader starts at the first byte; the writer is left
        /// undisposed because disposing it would also close the stream.
        /// </summary>
        private static Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Builds the payload with configured defaults, copies the allowed customer fields into it,
        /// and returns the serialized JSON text.
        /// </summary>
        private static string CreateRequest(Dictionary<string, string> customerInfo)
        {
            RequestPayload newRequestPayload = new RequestPayload();

            // Unlike the RequestData constructor, this reads CurrentValue without a null check, so
            // a missing Knumber definition throws here and surfaces in the caller's catch as a
            // failed attempt.
            newRequestPayload.requestPayloadData.data.deviceID = RetailerSettings.LookUpRetailerDefinition("Knumber").CurrentValue;

            // dataToUpload is a comma-separated list of dictionary keys to send; the default
            // "Email" sends only the email, while "Email,FirstName,LastName" sends all three.
            var emailCaptureMappings = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("dataToUpload", "Email");
            var emailCaptureMappingsTokens = emailCaptureMappings.Split(new char[] { ',' });

            foreach (var emailCaptureMapping in emailCaptureMappingsTokens)
            {
                // Tokens are not trimmed, so "Email, FirstName" yields " FirstName", which matches
                // neither the dictionary key nor a case label and is skipped; a listed key missing
                // from customerInfo is skipped the same way.
                if (customerInfo.Keys.Contains(emailCaptureMapping))
                { 
                    switch(emailCaptureMapping)
                    {
                        case "Email":
                            newRequestPayload.requestPayloadData.additionalData.email = customerInfo[emailCaptureMapping];
                            break;
                        case "FirstName":
                            newRequestPayload.requestPayloadData.additionalData.fname = customerInfo[emailCaptureMapping];
                            break;
                        case "LastName":
                            newRequestPayload.requestPayloadData.additionalData.lname = customerInfo[emailCaptureMapping];
                            break;
                    }
                }
            }

            // OrderID is copied regardless of dataToUpload and travels as the sessionID.
            if (customerInfo.Keys.Contains("OrderID"))
            {
                newRequestPayload.requestPayloadData.data.sessionID = customerInfo["OrderID"];
            }

            // The serializer writes to a MemoryStream, which must be rewound to position 0 before
            // reading, or ReadToEnd would return an empty string.
            var memStream = new System.IO.MemoryStream();
            var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(RequestPayload));
            ser.WriteObject(memStream, newRequestPayload);
            memStream.Position = 0;
            StreamReader sr = new StreamReader(memStream);
            var requestJson = sr.ReadToEnd();
            return requestJson;
        }

        /// <summary>
        /// Builds the full URL: a base from qaEndpoint or productionEndpoint, then query parameters
        /// from email-capture settings, decrypted key values for the chosen mode, and the kiosk's
        /// Knumber as deviceID.
        /// </summary>
        private static string GetSOLMETORUploadEndpoint()
        {
            var retailerDef = RetailerSettings.LookUpRetailerDefinition("Knumber");
            var knumber = retailerDef == null ? "not configured" : retailerDef.CurrentValue;

            StringBuilder solmetorUploadEndpointStringBuilder = new StringBuilder();

            // The default is "true" and the comparison is exact and case-sensitive, so production
            // is used only when qaMode is set to a value other than "true"; even "True" selects
            // production.
            var qaModeValue = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("qaMode", "true");

            if (qaModeValue == "true")
            {
                // With no endpoint configured the fallback is null, and Append(null) adds nothing,
                // so the URL then starts with "?version=".
                solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("qaEndpoint", null));
            }
            else
            {
                solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("productionEndpoint", null));
            }

            // Values are appended as-is without URL encoding, so a configured value containing '&'
            // or '=' changes the query string's meaning.
            solmetorUploadEndpointStringBuilder.Append("?version=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("version", "1.0"));
            solmetorUploadEndpointStringBuilder.Append("&serviceName=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("serviceName", "MemberEvents"));
            solmetorUploadEndpointStringBuilder.Append("&operationName=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("operationName", "memberEvents"));
            solmetorUploadEndpointStringBuilder.Append("&appName=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("appName", "VELNETO_KIOSK"));
            solmetorUploadEndpointStringBuilder.Append("&deviceType=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("deviceType", "PHOTO_KIOSK"));

            // The same qaMode test picks the matching key pair, so QA endpoints always get QA keys
            // and production endpoints get production keys.
            if (qaModeValue == "true")
            {
                solmetorUploadEndpointStringBuilder.Append("&apiSecret=");
                solmetorUploadEndpointStringBuilder.Append(GetEncryptedCustomerEmailCaptureValue("qaApiSecret"));
                solmetorUploadEndpointStringBuilder.Append("&apiKey=");
                solmetorUploadEndpointStringBuilder.Append(GetEncryptedCustomerEmailCaptureValue("qaApiKey"));
            }
            else
            {
                solmetorUploadEndpointStringBuilder.Append("&apiSecret=");
                solmetorUploadEndpointStringBuilder.Append(GetEncryptedCustomerEmailCaptureValue("prodApiSecret"));
                solmetorUploadEndpointStringBuilder.Append("&apiKey=");
                solmetorUploadEndpointStringBuilder.Append(GetEncryptedCustomerEmailCaptureValue("prodApiKey"));
            }

            solmetorUploadEndpointStringBuilder.Append("&deviceID=");
            // Falls back to "not configured" when no Knumber definition exists, the same text used
            // in the payload's deviceID.
            solmetorUploadEndpointStringBuilder.Append(knumber);
            solmetorUploadEndpointStringBuilder.Append("&lineOfBusiness=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("lineOfBusiness", "RETAIL"));
            solmetorUploadEndpointStringBuilder.Append("&channelName=");
            solmetorUploadEndpointStringBuilder.Append(CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue("channelName", "PHOTO_KIOSK"));

            string solmetorUploadEndpoint = solmetorUploadEndpointStringBuilder.ToString();
            return solmetorUploadEndpoint;
        }

        /// <summary>
        /// Reads the stored encrypted value, with an empty string as the fallback when it is
        /// missing, and returns the result of Cfg.DecryptPassword on it.
        /// </summary>
        private static string GetEncryptedCustomerEmailCaptureValue(string key)
        {
            var encryptedValue = CustomerInfoHelper.GetRetailerCustomerEmailCaptureValue(key, "");

            return Cfg.DecryptPassword(encryptedValue);
        }
    }
}
