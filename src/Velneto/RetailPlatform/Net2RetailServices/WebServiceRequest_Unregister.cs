using System;
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   /// <summary>
   /// RepositoryService.unregister: the device leaves the Net2Retail repository, with the reason given
   /// (DeviceRegistry.Unregister).
   /// </summary>
   class WebServiceRequest_Unregister : WebServiceRequest
   {
      // members ...................................................................
      unregisterRequest1 mRequest;
      unregisterResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_Unregister(string submitterId,
                                          string country,
                                          string reasonCode,
                                          string reasonDetails)
         : base(WebServiceRequestType.WAITABLE,
                "RepositoryService",
                null,
                "RepositoryService.unregister(\"{0}\",\"{1}\",\"{2}\",\"{3}\")",
                submitterId,
                country,
                reasonCode,
                reasonDetails)
      {
         unregisterRequest r = new unregisterRequest();
         mRequest = new unregisterRequest1();
         r.submitterId = submitterId;
         r.country = country;
         r.reasonCode = reasonCode;
         r.reasonDetails = reasonDetails;
         mRequest.unregisterRequest = r;
      }

      // main entry point ..........................................................

      public override IWebServiceRequest CommunicationCheckRequest(string netId)
      {
         return new WebServiceRequest_CheckServiceStatus_Repository();
      }

      protected override ResultCode MakeTheCall()
      {
         // Get Wrapper
         string wrapperVersion;
         object wrapper;
         ResultCode rc = WebServiceWrapperCache.GetWrapper("RepositoryService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of RepositoryService web API");

         // make the call
         RepositoryService_v1_0.RepositoryService_v1_0 repositoryService = (RepositoryService_v1_0.RepositoryService_v1_0)wrapper;
         mResponse = repositoryService.unregister(mRequest);

         // validate results
         if (mResponse == null)
         {
            Log.LogErr("Null unregisterResponse from RepositoryService.unregister");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }
   }
}
