/*
 * Asks the repository web service for the configuration settings of a submitter and country, as a
 * waitable request tied to no network. The constructor builds the v1_0 request once. MakeTheCall,
 * invoked through the base class, gets the cached service wrapper, sends the request and keeps the
 * response. ConfigSettings then copies that response into KeyValuePair objects. It throws when no
 * response is stored, so it belongs after MakeTheCall has returned SUCCESS.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_GetConfiguration : WebServiceRequest
    {
        public WebServiceRequest_GetConfiguration(string submitterId, string country)
            : base(WebServiceRequestType.WAITABLE, // This is a waitable request, not an updateable request
                    "RepositoryService",
                        null, // This request is not associated with any particular network, so no NetId
                        "RepositoryService.getConfiguration(\"{0}\",\"{1}\")", submitterId, country)
        {
            // Create the base request structure
            RepositoryService_v1_0.getConfigurationRequest req = new RepositoryService_v1_0.getConfigurationRequest();

            // Wrap it in the version specific container
            mRequest = new RepositoryService_v1_0.getConfigurationRequest1();

            // The inner request carries the arguments exactly as given; null or empty values are
            // not checked here.
            req.submitterId = submitterId;
            req.country = country;

            mRequest.getConfigurationRequest = req;
        }

        public override IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            // Connectivity for this request is tested with the repository status check, and the
            // netId argument plays no part because the request has no network.
            return new WebServiceRequest_CheckServiceStatus_Repository();
        }

        protected override ResultCode MakeTheCall()
        {
            string versionString;
            object theWrapper;
            ResultCode wcResult = WebServiceWrapperCache.GetWrapper("RepositoryService", null, out theWrapper, out versionString);
            if (wcResult != ResultCode.SUCCESS)
            {
                return wcResult;
            }

            // Only the v1_0 wrapper is handled; any other version string throws rather than
            // returning a result code.
            switch (versionString)
            {
                case "v1_0":
                    RepositoryService_v1_0.RepositoryService_v1_0 theService = theWrapper as RepositoryService_v1_0.RepositoryService_v1_0;

                    mResponse = theService.getConfiguration(mRequest);

                    if (mResponse == null)
                    {
                        Log.LogErr("Null getConfigurationResponse from RepositoryService.getConfiguration");
                        return ResultCode.INTERNAL_ERROR;
                    }

                    // A response whose parameter array is null counts as a failure, so after
                    // SUCCESS ConfigSettings can rely on the array being present.
                    if (mResponse.getConfigurationResponse1 == null)
                    {
                        Log.LogErr("Null getConfigurationResponsegetConfigurationResponse1 from RepositoryService.getConfiguration");
                        return ResultCode.INTERNAL_ERROR;
                    }
                    break;

                default:
                    throw new Exception("Unsupported version of RepositoryService web API");
            }

            return ResultCode.SUCCESS;
        }

        public KeyValuePair[] ConfigSettings
        {
            get
            {
                if (mResponse == null)
                    throw new Exception("Response from previous call to GetConfiguration is null");

                if (mResponse.getConfigurationResponse1 == null)
                    throw new Exception("Response.getConfigurationResponse1 (config values) from previous call to GetConfiguration is null");

                RepositoryService_v1_0.getConfigurationResponseParameter[] result1 = mResponse.getConfigurationResponse1;

                // The output keeps the service's order and length: a response with two parameters
                // yields two pairs, with element i mapped from element i, and an empty array
                // yields an empty result.
                KeyValuePair[] result = new KeyValuePair[result1.Length];

                for (int i = 0; i < result1.Length; i++)
                {
                    result[i] = new KeyValuePair();

                    result[i].Key = result1[i].key;
                    result[i].Value = result1[i].value;
                }

                return result;
            }
        }

        //
        // Instance data
        //
        private RepositoryService_v1_0.getConfigurationRequest1 mRequest;
        private RepositoryService_v1_0.getConfigurationResponse mResponse;
    }
}
