/*
 * Builds and sends a RepositoryService notifyCommandResult call that reports the outcome of a
 * command: command id, status code and details, an optional duration and a timestamp. The
 * constructors only keep the values in public properties and create an empty request. MakeTheCall
 * fetches the RepositoryService wrapper, checks that it is version v1_0, has SetUpRequest copy the
 * properties into the request, and then sends it. The base class is built as a WAITABLE request
 * and is given a format string with the argument values.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_NotifyCommandResult : WebServiceRequest
   {
      // members ...................................................................
      notifyCommandResultRequest1 mRequest;
      /// <summary>
      /// Set by MakeTheCall and only checked for null afterwards; no member of this class returns
      /// it to callers.
      /// </summary>
      notifyCommandResultResponse mResponse;

      // constructors ..............................................................
      public WebServiceRequest_NotifyCommandResult() : base(WebServiceRequestType.WAITABLE, "RepositoryService", null, "RepositoryService.notifyCommandResult()")
      {
         // The parameterless constructor creates only the empty inner request, so every property
         // keeps its default (null strings, 0, false, DateTime.MinValue) until a caller sets it
         // before the call.
         notifyCommandResultRequest r = new notifyCommandResultRequest();
         mRequest = new notifyCommandResultRequest1();
         mRequest.notifyCommandResultRequest = r;
      }

      public WebServiceRequest_NotifyCommandResult(string submitterId,
                                                   string country,
                                                   string commandId,
                                                   bool durationSpecified,
                                                   int duration,
                                                   string statusCode,
                                                   string statusDetails,
                                                   DateTime timestamp)
         : base(WebServiceRequestType.WAITABLE,
                "RepositoryService",
                null,
                "RepositoryService.notifyCommandResult(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\")",
                submitterId,
                country,
                commandId,
                durationSpecified.ToString(),
                duration.ToString(),
                statusCode,
                statusDetails,
                timestamp.ToLongTimeString())
      {
         // The arguments go into the properties, not the request; SetUpRequest copies them across
         // when the call is made.
         Country            = country;
         CommandId          = commandId;
         Duration           = duration;
         DurationSpecified  = durationSpecified;
         StatusCode         = statusCode;
         StatusDetails      = statusDetails;
         SubmitterId        = submitterId;
         Timestamp          = timestamp;
         mRequest = new notifyCommandResultRequest1();
         notifyCommandResultRequest r = new notifyCommandResultRequest();
         mRequest.notifyCommandResultRequest = r;
      }

      #region Props

      /// <summary>
      /// These setters are public, and SetUpRequest reads them on every MakeTheCall, so any change
      /// made after construction is what gets sent.
      /// </summary>
      public string Country          { get; set; }
      public string CommandId        { get; set; }
      public int    Duration         { get; set; }
      public bool   DurationSpecified{ get; set; }
      public string StatusCode       { get; set; }
      public string StatusDetails    { get; set; }
      public string SubmitterId      { get; set; }
      public DateTime Timestamp      { get; set; }

      #endregion

      // main entry point ..........................................................

      protected override ResultCode MakeTheCall()
      {
         // Get wrapper
         string wrapperVersion;
         object wrapper;
         // If the wrapper cannot be obtained, its result code is returned unchanged and no request
         // is sent.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("RepositoryService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;
         // A version other than v1_0 throws instead of returning a code; the cast to the v1_0
         // client below depends on this check.
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of RepositoryService web API");

         // set up request
         SetUpRequest();

         // make the call
         RepositoryService_v1_0.RepositoryService_v1_0 repositoryService = (RepositoryService_v1_0.RepositoryService_v1_0)wrapper;
         // The request is filled in just before this call, so it carries the property values as
         // they are now.
         mResponse = repositoryService.notifyCommandResult(mRequest);

         // validate results
         if (mResponse == null)
         {
            // A null reply is logged and turned into INTERNAL_ERROR; any non-null reply counts as
            // success without further checks.
            Log.LogErr("Null notifyCommandResultResponse from RepositoryService.notifyCommandResult");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }

      // helper methods .............................................................
      protected void SetUpRequest()
      {
         // Every field is overwritten each time, so a repeated call sends current values rather
         // than stale ones; durationSpecified goes along with duration so the receiver can tell
         // whether the duration was set.
         mRequest.notifyCommandResultRequest.commandId         = CommandId;
         mRequest.notifyCommandResultRequest.country           = Country;
         mRequest.notifyCommandResultRequest.duration          = Duration;
         mRequest.notifyCommandResultRequest.durationSpecified = DurationSpecified;
         mRequest.notifyCommandResultRequest.statusCode        = StatusCode;
         mRequest.notifyCommandResultRequest.statusDetails     = StatusDetails;
         mRequest.notifyCommandResultRequest.submitterId       = SubmitterId;
         mRequest.notifyCommandResultRequest.timestamp         = Timestamp;
      }

   }
}
