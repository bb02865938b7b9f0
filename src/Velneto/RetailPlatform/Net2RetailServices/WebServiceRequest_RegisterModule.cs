/*
 * Registers one module with RepositoryService as a WAITABLE request. The constructor builds the
 * whole request from the submitter id, the country and the module value. MakeTheCall fetches the
 * RepositoryService wrapper, requires version v1_0, sends the request and checks the reply only
 * for null. If a communication check is needed, it is a repository service-status request.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_RegisterModule : WebServiceRequest
   {
      // members ...................................................................
      registerModuleRequest1 mRequest;
      registerModuleResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_RegisterModule(string submitterId,
                                              string country,
                                              registerModuleRequestModule module)
         : base(WebServiceRequestType.WAITABLE,
                "RepositoryService",
                null,
                "RepositoryService.registerModule(\"{0}\",\"{1}\",\"{2}\")",
                submitterId,
                country,
                module)
      {
         // Everything the call needs is set here, so MakeTheCall only fetches the wrapper and
         // sends.
         registerModuleRequest r = new registerModuleRequest();
         mRequest = new registerModuleRequest1();
         r.submitterId = submitterId;
         r.country = country;
         r.module = module;
         mRequest.registerModuleRequest = r;
      }

      // main entry point ..........................................................

      public override IWebServiceRequest CommunicationCheckRequest(string netId)
      {
         // The netId argument is not used; the check always targets the repository service.
         return new WebServiceRequest_CheckServiceStatus_Repository();
      }

      protected override ResultCode MakeTheCall()
      {
         // Get Wrapper
         string wrapperVersion;
         object wrapper;
         // Unlike the register request, this one uses the plain RepositoryService key, and any
         // failure code from the cache is returned unchanged.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("RepositoryService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of RepositoryService web API");

         // make the call
         RepositoryService_v1_0.RepositoryService_v1_0 repositoryService = (RepositoryService_v1_0.RepositoryService_v1_0)wrapper;
         // The reply is not unwrapped here; it is only checked for null.
         mResponse = repositoryService.registerModule(mRequest);

         // validate results
         if (mResponse == null)
         {
            // A null reply is logged and mapped to INTERNAL_ERROR.
            Log.LogErr("Null registerModuleResponse from RepositoryService.registerModule");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }



   }
}
