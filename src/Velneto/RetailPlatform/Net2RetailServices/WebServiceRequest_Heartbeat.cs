/*
 * Polls a heartbeat URL for a submitter and country with a plain HTTP GET and parses the returned
 * XML into lists of outstanding orders and commands. The constructor validates its arguments and
 * prepares empty lists. MakeTheCall looks up the configured URL, downloads and loads the XML, and
 * hands each element kind to GetOutstandingResponseObjects, which appends one entry per valid
 * element. Failures come back as result codes rather than exceptions: missing configuration, web
 * errors and any other exception each map to their own code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_Heartbeat : WebServiceRequest
    {
        private Net2RetailConfigData Cfg { get; set; }

        private string CountryCode { get; set; }

        /// <summary>
        /// This net id is used only to look up the configured heartbeat URL; the request itself is
        /// sent with a null NetId.
        /// </summary>
        private const string HEARTBEAT_NET_ID = "Repository";

        private string SubmitterId { get; set; }

        private WebClient WebClient { get; set; }

        public WebServiceRequest_Heartbeat(string submitterId, string countryCode)
            : this(submitterId, countryCode, new WebClient())
        {
        }

        /// <summary>
        /// Taking the WebClient as a parameter lets a caller supply its own client; the shorter
        /// constructor passes a new one.
        /// </summary>
        public WebServiceRequest_Heartbeat(string submitterId, string countryCode, WebClient webClient)
            : base(WebServiceRequestType.WAITABLE, // This is a waitable request, not an updateable request
                   "Heartbeat",
                   null, // This request is not associated with any particular network, so no NetId
                   "Repository/Heartbeat/{0}/{1}", submitterId, countryCode)
        {
            Cfg = new Net2RetailConfigData();
    
            OutstandingOrders   = new List<OutstandingHeartbeatResponseObject>();
            OutstandingCommands = new List<OutstandingHeartbeatResponseObject>();

            // Null arguments throw ArgumentNullException and an empty submitter or country throws
            // ArgumentException; the null test runs first, so IsEmpty never sees null.
            if (submitterId == null || countryCode == null || webClient == null)
            {
                throw new ArgumentNullException();
            }

            if (submitterId.IsEmpty() || countryCode.IsEmpty())
            {
                throw new ArgumentException();
            }

            WebClient  = webClient;
            
            SubmitterId = submitterId;
            CountryCode = countryCode;
        }

        /// <summary>
        /// These lists are created once in the constructor and only appended to by MakeTheCall, so
        /// a second call adds to the entries of the first.
        /// </summary>
        public List<OutstandingHeartbeatResponseObject> OutstandingOrders { get; private set; }
        public List<OutstandingHeartbeatResponseObject> OutstandingCommands { get; private set; }

        protected override ResultCode MakeTheCall()
        {
            string postUrlPrefix = Cfg.ConfiguredUrl(ServiceName, HEARTBEAT_NET_ID);
            if (postUrlPrefix.IsNullOrEmpty())
            {
                Log.LogErr("The configured URL for ServiceName = {0}, NetId = {1} is null or empty.", ServiceName, HEARTBEAT_NET_ID);
                return ResultCode.MISSING_CONFIGURATION_DATA;
            }

            // Example: with prefix P, submitter S1 and country US, the request goes to P/S1/US?t=
            // followed by the current tick count, so each call's URL differs.
            string url = string.Format(postUrlPrefix + "/{0}/{1}?t={2}", SubmitterId, CountryCode, DateTime.Now.Ticks.ToString());

            try
            {
                // The using block disposes the stream even when loading or parsing throws.
                using (Stream webStream = WebClient.OpenRead(url))
                {
                    XmlDocument xml;

                    xml = new XmlDocument();
                    xml.Load(webStream);

                    // Order elements need count, chg and net, while command elements need only
                    // count.
                    GetOutstandingResponseObjects(xml, "order",   true, true, OutstandingOrders);
                    GetOutstandingResponseObjects(xml, "command", false, false, OutstandingCommands);
                }
            }
            catch (WebException wexc)
            {
                Log.LogErr("WebException for get of URL \"{0}\"\n  STATUS = {1}\n  EXC = {2}", url, wexc.Status, wexc.ToString());
                return ResultCode.WEB_COMMUNICATION_FAILURE;
            }
            catch (Exception exc)
            {
                // Any other failure, including XML that does not load or an attribute value that
                // DateTime.Parse or Int32.Parse rejects, is logged and returned as INTERNAL_ERROR.
                Log.LogErr("Unknown exception while processing response of URL \"{0}\"\n  EXC = {1}", url, exc.ToString());
                return ResultCode.INTERNAL_ERROR;
            }

            return ResultCode.SUCCESS;
        }

        private void GetOutstandingResponseObjects(XmlDocument xml, string elementName, bool chgAttrRequired, bool netAttrRequired, List<OutstandingHeartbeatResponseObject> responseObjects)
        {
            // GetElementsByTagName matches elements of this name at any depth in the document.
            foreach (XmlNode outNode in xml.GetElementsByTagName(elementName))
            {
                XmlAttribute chgAttr   = outNode.Attributes["chg"];
                XmlAttribute countAttr = outNode.Attributes["count"];
                XmlAttribute netAttr   = outNode.Attributes["net"];

                bool allAttributesExist = true;
                string badAttributes = "";

                // An attribute counts as missing when it is absent, not specified or empty;
                // badAttributes collects the names, so an order element lacking count and net logs
                // "count, net".
                if (countAttr == null || !countAttr.Specified || countAttr.Value.Length == 0)
                {
                    allAttributesExist = false;
                    badAttributes = "count";
                }

                if (chgAttrRequired)
                {
                    if (chgAttr == null || !chgAttr.Specified || chgAttr.Value.Length == 0)
                    {
                        allAttributesExist = false;
                        badAttributes += (badAttributes.Length > 0 ? ", chg" : "chg");
                    }
                }

                if (netAttrRequired)
                {
                    if (netAttr == null || !netAttr.Specified || netAttr.Value.Length == 0)
                    {
                        allAttributesExist = false;
                        badAttributes += (badAttributes.Length > 0 ? ", net" : "net");
                    }
                }
                
                if (!allAttributesExist)
                {
                    Log.LogWarn("Response {0} element did not contain required attributes <{1}>", elementName, badAttributes);
                    continue;
                }

                // Optional attributes that are absent fall back to DateTime.MinValue for chg and
                // an empty string for net; count is always present by this point.
                OutstandingHeartbeatResponseObject orderInfo = new OutstandingHeartbeatResponseObject
                                                                   (
                                                                        chgAttr   != null && chgAttr.Specified   && chgAttr.Value.Length   > 0 ? DateTime.Parse(chgAttr.Value)   : DateTime.MinValue, 
                                                                        countAttr != null && countAttr.Specified && countAttr.Value.Length > 0 ? Int32.Parse(countAttr.Value) : 0,
                                                                        netAttr   != null && netAttr.Specified                                 ? netAttr.Value                : ""
                                                                   );
                responseObjects.Add(orderInfo);
            }
        }
    }
}
