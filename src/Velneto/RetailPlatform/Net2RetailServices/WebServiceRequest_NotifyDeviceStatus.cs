/*
 * Reports a device's overall status, with optional key/value details, to MonitoringService as an
 * UPDATEABLE request. Unlike the command-result request, the full request is built once in the
 * constructor, so later changes to the caller's arrays or objects do not reach it. MakeTheCall
 * only fetches and checks the wrapper, sends the request and checks the reply for null.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_NotifyDeviceStatus : WebServiceRequest
   {
      // members ...................................................................
      notifyDeviceStatusRequest1 mRequest;
      /// <summary>
      /// Set by MakeTheCall and only checked for null; nothing in this class exposes it.
      /// </summary>
      notifyDeviceStatusResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_NotifyDeviceStatus( string submitterId, string country, string deviceStatus, StatusDetail[] deviceStatusDetail)
         : base(WebServiceRequestType.UPDATEABLE,
                "MonitoringService",
                null,
                "MonitoringService.notifyDeviceStatus(\"{0}\",\"{1}\",\"{2}\") [StatusDetail Count = {3}]",
                submitterId,
                country,
                deviceStatus,
                deviceStatusDetail == null ? 0 : deviceStatusDetail.Length)
      {
         // The status string is wrapped in a deviceStatus object, and each detail is copied into
         // the service's own detail type.
         notifyDeviceStatusRequest r = new notifyDeviceStatusRequest();
         r.submitterId                 = submitterId;
         r.country                     = country;
         r.deviceStatus                = new deviceStatus();
         r.deviceStatus.status         = deviceStatus;
         // A null detail array is sent as an empty array, not as null, which matches the count of
         // 0 shown in the base description.
         if (deviceStatusDetail == null)
         {
            r.deviceStatus.deviceStatusDetails = new deviceStatusDeviceStatusDetail[0];
         }
         else
         {
            // Each StatusDetail is copied field by field, with Val going to value; for example,
            // two details give a two-element array in the same order.
            r.deviceStatus.deviceStatusDetails = new deviceStatusDeviceStatusDetail[deviceStatusDetail.Length];
            for (int i = 0; i < deviceStatusDetail.Length; i++)
            {
               r.deviceStatus.deviceStatusDetails[i] = new deviceStatusDeviceStatusDetail();
               r.deviceStatus.deviceStatusDetails[i].description  = deviceStatusDetail[i].Description;
               r.deviceStatus.deviceStatusDetails[i].key          = deviceStatusDetail[i].Key;
               r.deviceStatus.deviceStatusDetails[i].value        = deviceStatusDetail[i].Val;
            }
         }
         // The outer wrapper object is created last, so the inner request is complete before it is
         // attached.
         mRequest = new notifyDeviceStatusRequest1();
         mRequest.notifyDeviceStatusRequest = r;
      }

      // main entry point ..........................................................

      protected override ResultCode MakeTheCall()
      {
         // Get wrapper
         string wrapperVersion;
         object wrapper;
         // A failure code from the wrapper cache is passed back as is, and no request is sent.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("MonitoringService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of MonitoringService web API");

         // make the call
         MonitoringService_v1_0.MonitoringService_v1_0 monitoringService = (MonitoringService_v1_0.MonitoringService_v1_0)wrapper;
         // A v1_0 wrapper is assumed here; the version check above throws for any other version.
         mResponse = monitoringService.notifyDeviceStatus(mRequest);

         // validate results
         if (mResponse == null)
         {
            // A null reply becomes INTERNAL_ERROR after being logged.
            Log.LogErr("Null notifyDeviceStatusResponse from MonitoringService.notifyDeviceStatus");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }
     }
}
