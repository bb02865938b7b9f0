/*
 * A waitable repository request that calls checkServiceStatus through the cached bootstrap wrapper
 * and reports whether a response body came back.
 */
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    //<summary>
    //Check the repository service supports checkServiceStatus()
    //</summary>
    internal class WebServiceRequest_CheckServiceStatus_Repository :
        WebServiceRequest
    {
        private checkServiceStatusRequest mRequest;

        public WebServiceRequest_CheckServiceStatus_Repository():
            base(WebServiceRequestType.WAITABLE, "RepositoryService", null, "RepositoryService.checkServiceStatus()")
        {
            mRequest = new checkServiceStatusRequest();
        }

        /// <summary>
        /// netId is not used; every communication check gets a fresh request of this same kind.
        /// </summary>
        public override IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            return new WebServiceRequest_CheckServiceStatus_Repository();
        }

        protected override ResultCode MakeTheCall()
        {
            string url;
            object wrapperObj;
            // The wrapper comes from the cache under the BootstrapRepositoryService name and is
            // cast to the v1_0 service type below.
            WebServiceWrapperCache.GetWrapper("BootstrapRepositoryService", null, out wrapperObj, out url);

            checkServiceStatusResponse1 res1;
            RepositoryService_v1_0.RepositoryService_v1_0 service = (RepositoryService_v1_0.RepositoryService_v1_0)wrapperObj;          
            res1 = service.checkServiceStatus(mRequest);
            // A null reply or a null inner body is logged and becomes INTERNAL_ERROR. Any non-null
            // body counts as SUCCESS without its contents being inspected.
            if (res1 == null || res1.checkServiceStatusResponse == null)
            {
                Log.LogErr("Either checkServiceStatusResponse1 or checkServiceStatusResponse1.checkServiceStatusResponse is NULL from RepositoryService.checkServiceStatus");
                return ResultCode.INTERNAL_ERROR;
            }
            
            return ResultCode.SUCCESS;   
        }
    }
}
