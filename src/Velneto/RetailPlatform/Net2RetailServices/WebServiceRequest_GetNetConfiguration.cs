/*
 * Asks the repository web service for the per-network configuration of a submitter and country:
 * each network's id, modules, type, credentials and service endpoints. The constructor builds the
 * v1_0 request, MakeTheCall sends it through the cached RepositoryService wrapper and stores the
 * response, and the NetConfiguration property converts the stored array into NetConfiguration
 * objects. The property throws unless a response with a non-null array has been stored, so it
 * belongs after a successful MakeTheCall.
 */
using System;
using System.Linq;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_GetNetConfiguration : WebServiceRequest
    {
        public WebServiceRequest_GetNetConfiguration(string submitterId, string country)
            : base(WebServiceRequestType.WAITABLE, // This is a waitable request, not an updateable request
                    "RepositoryService",
                        null, // This request is not associated with any particular network, so no NetId
                        "RepositoryService.getNetConfiguration(\"{0}\",\"{1}\")", submitterId, country)
        {
            // Create the base request structure
            RepositoryService_v1_0.getNetConfigurationRequest req = new RepositoryService_v1_0.getNetConfigurationRequest();

            // Wrap it in the version specific container
            mRequest = new RepositoryService_v1_0.getNetConfigurationRequest1();

            req.submitterId = submitterId;
            req.country = country;

            mRequest.getNetConfigurationRequest = req;
        }

        public override IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            // The status check targets the repository service whatever netId is passed, since this
            // request is sent with no network id.
            return new WebServiceRequest_CheckServiceStatus_Repository();
        }

        protected override ResultCode MakeTheCall()
        {
            string versionString;
            object theWrapper;
            // A null network id selects the repository wrapper rather than a network-specific one;
            // a failure code from the cache is passed straight back.
            ResultCode wcResult = WebServiceWrapperCache.GetWrapper("RepositoryService", null, out theWrapper, out versionString);
            if (wcResult != ResultCode.SUCCESS)
            {
                return wcResult;
            }

            switch (versionString)
            {
                case "v1_0":
                    RepositoryService_v1_0.RepositoryService_v1_0 theService = theWrapper as RepositoryService_v1_0.RepositoryService_v1_0;

                    mResponse = theService.getNetConfiguration(mRequest);

                    if (mResponse == null)
                    {
                        Log.LogErr("Null getNetConfigurationResponse from RepositoryService.getNetConfiguration");
                        return ResultCode.INTERNAL_ERROR;
                    }

                    // Ensures that after SUCCESS the array read by the NetConfiguration property
                    // is not null.
                    if (mResponse.getNetConfigurationResponse1 == null)
                    {
                        Log.LogErr("Null getNetConfigurationResponse.getNetConfigurationResponse1 (net configuration values) from RepositoryService.getNetConfiguration");
                        return ResultCode.INTERNAL_ERROR;
                    }
                    break;

                default:
                    throw new Exception("Unsupported version of RepositoryService web API");
            }

            return ResultCode.SUCCESS;
        }

        public NetConfiguration[] NetConfiguration
        {
            get
            {
                if (mResponse == null)
                    throw new Exception("Response from previous call to GetNetConfiguration is null");

                if (mResponse.getNetConfigurationResponse1 == null)
                    throw new Exception("Response.getNetConfigurationResponse1 (net configuration values) from previous call to GetNetConfiguration is null");

                RepositoryService_v1_0.getNetConfigurationResponseNetConfiguration[] result1 = mResponse.getNetConfigurationResponse1;

                NetConfiguration[] result = new NetConfiguration[result1.Length];

                // Each response entry maps to one output entry at the same index; entries are not
                // filtered or reordered.
                for (int i = 0; i < result1.Length; i++)
                {
                    result[i] = new NetConfiguration();

                    // Modules and Type are copied as returned; only the credentials get a fallback
                    // when the response leaves them null.
                    result[i].NetId        = result1[i].netId;
                    result[i].Modules      = result1[i].module;
                    result[i].Type         = result1[i].type;

                    // A Credentials object is always created, even when the response has none, so
                    // callers see empty strings rather than a null Credentials.
                    result[i].Credentials = new Credentials();

                    result[i].Credentials.Username    = result1[i].credentials != null ? result1[i].credentials.username    : "";
                    // This should be result1[i].credentials.password, but the WSDL was changed for 1.3 so that password is now
                    // called securityKey.  Similarly, there is no security key stored on the Net2Retail for the Customer Workstation
                    // so SecurityKey will be null in 'credentials':
                    result[i].Credentials.Password = result1[i].credentials != null ? result1[i].credentials.securityKey : "";    
                    // SecurityKey is always set to the empty string here, whatever the response
                    // holds.
                    result[i].Credentials.SecurityKey = "";

                    // Endpoints are copied one for one with their namespace and URL, so an entry
                    // with three endpoints gives an Endpoints array of length three.
                    result[i].Endpoints = new Endpoint[result1[i].endpoint.Length];

                    for (int j = 0; j < result1[i].endpoint.Length; j++)
                    {
                        result[i].Endpoints[j] = new Endpoint();
                        result[i].Endpoints[j].ServiceNamespace   = result1[i].endpoint[j].serviceNamespace;
                        result[i].Endpoints[j].ServiceEndpointUrl = result1[i].endpoint[j].serviceEndpointUrl;
                    }
                }

                return result;
            }
        }

        //
        // Instance data
        //
        private RepositoryService_v1_0.getNetConfigurationRequest1 mRequest;
        private RepositoryService_v1_0.getNetConfigurationResponse mResponse;
    }
}
