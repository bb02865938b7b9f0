/*
 * Uploads a diagnostic file to MonitoringService as an UPDATEABLE request. The file's bytes, name,
 * type, description, checksum and checksum type are sent, and the base description shows the byte
 * count. The constructor builds the whole request, and MakeTheCall only fetches the v1_0 wrapper,
 * sends the request and checks the reply for null.
 */
using System;
using System.ServiceModel;
using System.IO;
using Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_SubmitDiagnosticFile : WebServiceRequest
   {
      // members ...................................................................
      submitDiagnosticFileRequest1 mRequest;
      /// <summary>
      /// Only checked for null after the call; it is not exposed.
      /// </summary>
      submitDiagnosticFileResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_SubmitDiagnosticFile(string submitterId,
                                                    string country,
                                                    string fileName,
                                                    string fileType,
                                                    string fileDescription,
                                                    string checksum,
                                                    string checksumType,
                                                    byte[] file)
         : base(WebServiceRequestType.UPDATEABLE,
                "MonitoringService",
                null,
                "MonitoringService.submitDiagnosticFile(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\") [File byte count = {7}]",
                submitterId,
                country,
                fileName,
                fileType,
                fileDescription,
                checksum,
                checksumType,
                file.Length)
      {
         // The base-constructor arguments read file.Length, so a null file throws a
         // NullReferenceException before this body runs.
         submitDiagnosticFileRequest r = new submitDiagnosticFileRequest();
         mRequest = new submitDiagnosticFileRequest1();
         r.submitterId             = submitterId;
         r.country                 = country;
         r.diagnosticFile          = new submitDiagnosticFileRequestDiagnosticFile();
         r.diagnosticFile.checksum = checksum;
         r.diagnosticFile.checksumType = checksumType;
         // The request holds the caller's byte array itself and does not copy it, so changing the
         // array before the call changes what is sent.
         r.diagnosticFile.file = file;
         r.diagnosticFile.fileDescription = fileDescription;
         r.diagnosticFile.fileName = fileName;
         r.diagnosticFile.fileType = fileType;
         mRequest.submitDiagnosticFileRequest = r;
      }

      // main entry point ..........................................................

      protected override ResultCode MakeTheCall()
      {
         // Get Wrapper
         string wrapperVersion;
         object wrapper;
         // A failure code from the wrapper cache is returned, and the file is not sent.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("MonitoringService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of MonitoringService web API");

         // make the call
         MonitoringService_v1_0.MonitoringService_v1_0 monitoringService = (MonitoringService_v1_0.MonitoringService_v1_0)wrapper;
         // The checksum and checksum type are sent exactly as given; this class does not compute
         // or check them.
         mResponse = monitoringService.submitDiagnosticFile(mRequest);

         // validate results
         if (mResponse == null)
         {
            // A null reply is logged and reported as INTERNAL_ERROR.
            Log.LogErr("Null submitDiagnosticFileResponse from MonitoringService.submitDiagnosticFile");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }
   }
}
