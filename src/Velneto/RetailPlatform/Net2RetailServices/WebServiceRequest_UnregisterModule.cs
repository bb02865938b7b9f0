using System;
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   /// <summary>
   /// RepositoryService.unregisterModule: a module of the device (N2R-FS, N2R-FL) leaves the repository, with the reason
   /// given (Repository.UnregisterModule).
   /// </summary>
   class WebServiceRequest_UnregisterModule : WebServiceRequest
   {
      // members ...................................................................
      unregisterModuleRequest1 mRequest;
      unregisterModuleResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_UnregisterModule(string submitterId,
                                                string country,
                                                unregisterModuleRequestModule module,
                                                string reasonCode,
                                                string reasonDetails)
         : base(WebServiceRequestType.WAITABLE,
                "RepositoryService",
                null,
                "RepositoryService.unregisterModule(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\")",
                submitterId,
                country,
                module,
                reasonCode,
                reasonDetails)
      {
         unregisterModuleRequest r = new unregisterModuleRequest();
         mRequest = new unregisterModuleRequest1();
         r.submitterId = submitterId;
         r.country = country;
         r.module = module;
         r.reasonCode = reasonCode;
         r.reasonDetails = reasonDetails;
         mRequest.unregisterModuleRequest = r;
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
         mResponse = repositoryService.unregisterModule(mRequest);

         // validate results
         if (mResponse == null)
         {
            Log.LogErr("Null unregisterModuleResponse from RepositoryService.unregisterModule");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }
   }
}
