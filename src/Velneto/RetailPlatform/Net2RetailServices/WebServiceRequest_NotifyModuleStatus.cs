/*
 * Reports the status of one module to MonitoringService as an UPDATEABLE request. The constructor
 * builds the whole request at once: the module and status enum values, plus any key/value details
 * copied into the service's detail type. MakeTheCall fetches the MonitoringService wrapper,
 * requires version v1_0, sends the prepared request and treats a null reply as an internal error.
 * The module and status are shown in the base description through ToString, and the details only
 * as a count.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_NotifyModuleStatus : WebServiceRequest
   {
      // members ...................................................................
      notifyModuleStatusRequest1 mRequest;
      /// <summary>
      /// Only checked for null after the call; it is not read anywhere else here.
      /// </summary>
      notifyModuleStatusResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_NotifyModuleStatus(string submitterId,
                                                  string country,
                                                  moduleStatusModule module,
                                                  moduleStatusStatus status,
                                                  StatusDetail[] moduleStatusDetail)
         : base(WebServiceRequestType.UPDATEABLE,
                "MonitoringService",
                null,
                "MonitoringService.notifyModuleStatus(\"{0}\",\"{1}\",\"{2}\",\"{3}\") [StatusDetail Count = {4}]",
                submitterId,
                country,
                module.ToString(),
                status.ToString(),
                moduleStatusDetail == null ? 0 : moduleStatusDetail.Length)
      {
         // The request is filled in completely here, so MakeTheCall has nothing left to set up.
         notifyModuleStatusRequest r = new notifyModuleStatusRequest();
         r.submitterId = submitterId;
         r.country = country;
         r.moduleStatus = new moduleStatus();
         // Module and status are the service's own enum types and are passed through without
         // conversion.
         r.moduleStatus.module = module;
         r.moduleStatus.status = status;
         // A null detail array becomes an empty array, so the service always receives a list, even
         // one with no entries.
         if (moduleStatusDetail == null)
         {
            r.moduleStatus.moduleStatusDetails = new moduleStatusModuleStatusDetail[0];
         }
         else
         {
            r.moduleStatus.moduleStatusDetails = new moduleStatusModuleStatusDetail[moduleStatusDetail.Length];
            // Each entry is copied in order: Description to description, Key to key, Val to value.
            for (int i = 0; i < moduleStatusDetail.Length; i++)
            {
               r.moduleStatus.moduleStatusDetails[i] = new moduleStatusModuleStatusDetail();
               r.moduleStatus.moduleStatusDetails[i].description = moduleStatusDetail[i].Description;
               r.moduleStatus.moduleStatusDetails[i].key = moduleStatusDetail[i].Key;
               r.moduleStatus.moduleStatusDetails[i].value = moduleStatusDetail[i].Val;
            }
         }
         mRequest = new notifyModuleStatusRequest1();
         mRequest.notifyModuleStatusRequest = r;
      }

      // main entry point ..........................................................

      protected override ResultCode MakeTheCall()
      {
         // Get wrapper
         string wrapperVersion;
         object wrapper;
         // This uses the same MonitoringService key with no net id as the device-status request,
         // and a failure code is returned without making a call.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("MonitoringService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of MonitoringService web API");

         // make the call
         MonitoringService_v1_0.MonitoringService_v1_0 monitoringService = (MonitoringService_v1_0.MonitoringService_v1_0)wrapper;
         // The cast to the v1_0 client depends on the version check just above passing.
         mResponse = monitoringService.notifyModuleStatus(mRequest);

         // validate results
         if (mResponse == null)
         {
            // A null reply is logged and reported as INTERNAL_ERROR; nothing inside a non-null
            // reply is checked.
            Log.LogErr("Null notifyModuleStatusResponse from MonitoringService.notifyModuleStatus");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }
   }
}
