using EKCGENERICUPLOADSERVICELib;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// The states of an upload queue entry (OmUploadQueueEntry.State) that the upload queue screen tells apart:
    /// the upload monitor sets them from the upload service's events.
    /// </summary>
    public static class OmUploadStates
    {
        /// <summary>The upload failed (the monitor's error event).</summary>
        public const int InError = (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFatalError;

        /// <summary>The entry is being uploaded.</summary>
        public const int Uploading = (int)EKCUploadOutputServicesWorkflowIDs.ektIOServiceUploading;
    }
}
