/*
 * Builds a MonitoringService notifyCapabilities request from a submitter, a country, a module and
 * a product list, and logs which products are enabled or disabled. The request is wrapped for the
 * v1_0 API in the constructor and kept in mRequest, where both IsObsolete and MakeTheCall read it.
 * As an updateable request, IsObsolete lets a newer request mark an older one with the same module
 * as obsolete. MakeTheCall gets the cached service wrapper, picks the code path by its version
 * string, and stores the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_NotifyCapabilities : WebServiceRequest
    {
        /// <summary>
        /// The base receives a description format and its four values. The capability count falls
        /// back to 0 for a null list, so a null list is accepted and passed on rather than
        /// rejected.
        /// </summary>
        public WebServiceRequest_NotifyCapabilities(string                                         submitterId, 
                                                    string                                         country,
                                                    MonitoringService_v1_0.capabilitiesModule      module,
                                                    MonitoringService_v1_0.capabilitiesProduct[]   capabilityProductList)
            : base(WebServiceRequestType.UPDATEABLE, // This is an updateable request, not a waitable request
                    "MonitoringService",
                        null, // This request is not associated with any particular network, so no NetId
                        "MonitoringService.notifyCapabilities(\"{0}\",\"{1}\",\"{2}\") [Capability Count = {3}]", 
                        submitterId, country, module, capabilityProductList != null ? capabilityProductList.Length : 0)
        {
            if (capabilityProductList == null || capabilityProductList.Length == 0)
            {
                Log.LogInfo("No Products In NotifyCapabilities Product List");
            }
            else
            {
                StringBuilder logString = new StringBuilder();
                int          enabledCount = 0;

                logString.Append("NotifyCapabilities Product List:\r\n");

                foreach (MonitoringService_v1_0.capabilitiesProduct product in capabilityProductList)
                {
                    // A product counts as enabled when its status is unspecified or ACTIVE. The
                    // second loop uses the exact complement, so each product is logged in exactly
                    // one section. For example, products with no status, ACTIVE and another status
                    // give two enabled and one disabled.
                    if (!product.statusSpecified || product.status == MonitoringService_v1_0.capabilitiesProductStatus.ACTIVE)
                    {
                        // The section header is appended only before the first matching product,
                        // so an empty section prints no header at all.
                        if (enabledCount == 0)
                            logString.Append("\r\nENABLED Products:\r\n");
                        enabledCount++;

                        logString.Append("    \"");
                        // A null code is written as the text null, so the log line keeps its
                        // quoted pair shape.
                        logString.Append(product.externalCode != null ? product.externalCode : "null");
                        logString.Append("\" = \"");
                        logString.Append(product.deviceCode != null ? product.deviceCode : "null");
                        logString.Append("\"\r\n");
                    }
                }

                // The counter is reset and reused only to gate the DISABLED header.
                enabledCount = 0;

                foreach (MonitoringService_v1_0.capabilitiesProduct product in capabilityProductList)
                {
                    if (product.statusSpecified && product.status != MonitoringService_v1_0.capabilitiesProductStatus.ACTIVE)
                    {
                        if (enabledCount == 0)
                            logString.Append("\r\nDISABLED Products:\r\n");
                        enabledCount++;

                        logString.Append("    \"");
                        logString.Append(product.externalCode != null ? product.externalCode : "null");
                        logString.Append("\" = \"");
                        logString.Append(product.deviceCode != null ? product.deviceCode : "null");
                        logString.Append("\"\r\n");
                    }
                }

                Log.LogXmlInfo(logString.ToString());
            }

            // Create the base request structure
            MonitoringService_v1_0.notifyCapabilitiesRequest req = new MonitoringService_v1_0.notifyCapabilitiesRequest();

            req.submitterId = submitterId;
            req.country     = country;
            
            req.capabilities = new MonitoringService_v1_0.capabilities();
            
            req.capabilities.module      = module;
            // The caller's array is stored as given, so the request refers to that same array.
            req.capabilities.productList = capabilityProductList;

            // Wrap it in the version specific container
            mRequest = new MonitoringService_v1_0.notifyCapabilitiesRequest1();
            // mRequest is set once here and is what MakeTheCall sends and IsObsolete compares.
            mRequest.notifyCapabilitiesRequest = req;
        }

        public override bool IsObsolete(IWebServiceRequest oldReq)
        {
            try
            {
                // A request of any other type is never treated as obsolete by this one.
                WebServiceRequest_NotifyCapabilities oldWsr = oldReq as WebServiceRequest_NotifyCapabilities;
                if (oldWsr == null)
                    return false;

                // For this web service, mark older requests as obsolete if the net product capabilities have the same module
                return (mRequest.notifyCapabilitiesRequest.capabilities.module == oldWsr.mRequest.notifyCapabilitiesRequest.capabilities.module);
            }
            catch (Exception exc)
            {
                // Any exception during the comparison returns false, so the old request stays
                // queued.
                Log.LogException(exc, "Exception caught while trying to determine if old WebServiceRequest_NotifyCapabilities is obsolete.  Old request will not be deleted");
                return false;
            }
        }

        protected override ResultCode MakeTheCall()
        {
            string versionString;
            object theWrapper;
            // A failed wrapper lookup returns its result code to the caller unchanged, before any
            // version check.
            ResultCode wcResult = WebServiceWrapperCache.GetWrapper("MonitoringService", null, out theWrapper, out versionString);
            if (wcResult != ResultCode.SUCCESS)
            {
                return wcResult;
            }

            switch (versionString)
            {
                case "v1_0":
                    // The wrapper is cast with as, so a wrapper of another type gives null here.
                    MonitoringService_v1_0.MonitoringService_v1_0 theService = theWrapper as MonitoringService_v1_0.MonitoringService_v1_0;

                    mResponse = theService.notifyCapabilities(mRequest);

                    // A null response is reported as INTERNAL_ERROR rather than SUCCESS.
                    if (mResponse == null)
                    {
                        Log.LogErr("Null notifyCapabilitiesResponse from MonitoringService.notifyCapabilities");
                        return ResultCode.INTERNAL_ERROR;
                    }
                    break;

                default:
                    // An unknown version string throws instead of returning a result code.
                    throw new Exception("Unsupported version of MonitoringService web API");
            }

            return ResultCode.SUCCESS;
        }

        //
        // Instance data
        //
        private MonitoringService_v1_0.notifyCapabilitiesRequest1   mRequest;
        /// <summary>
        /// Holds the last response from MakeTheCall. It stays null until a call succeeds.
        /// </summary>
        private MonitoringService_v1_0.notifyCapabilitiesResponse   mResponse;
    }
}
