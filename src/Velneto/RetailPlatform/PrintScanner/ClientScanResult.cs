using System;

namespace Velneto.RetailPlatform.PrintScanner
{
    /// <summary>
    /// This enum is used to specify client side scan results
    /// </summary>
    public enum ClientScanResult
    {
        /// <summary>
        /// The Scan Operation has completed successfully.
        /// </summary>
        Success,
        /// <summary>
        /// The scan failed for an undetermined condition.
        /// Please examine logs for more information
        /// </summary>
        UnknownError,
        /// <summary>
        /// Client doesnt have a COM .NET Control for the scanner in the system registry
        /// Please install scanner and retry operation
        /// </summary>
        ScannerControlDoesNotExist,
        /// <summary>
        /// An exception occurred in the COM Control
        /// </summary>
        ScannerControlException,
        /// <summary>
        /// An error occurred in the COM Control
        /// </summary>
        ScannerControlError,
        /// <summary>
        /// Scanner is busy either printing or copying.
        /// Please recheck parameters and retry.
        /// </summary>
        NoScanner,
        /// <summary>
        /// Scanner Initialization has failed.
        /// It may be in use, please retry controlled request
        /// </summary>
        ScannerInitializationFailed,
        /// <summary>
        /// Scanner Head is locked.
        /// Please examine logs for more information
        /// </summary>
        ScannerHeadLocked,
        /// <summary>
        /// Scanner Locked by another Client. Please use Lock Arguments appropriately
        /// </summary>
        ScannerLockedByAnotherClient,
        /// <summary>
        /// Output Directory / File does not exist.
        /// Please recheck parameters and retry.
        /// </summary>
        OutputDirectoryDoesNotExist,
        /// <summary>
        /// Client side connection failure to server. Client could not connect to server.
        /// Please examine logs for more information
        /// </summary>
        ScannerServerConnectionFailed,
        /// <summary>
        /// Client Exception while communicating with Server. 
        /// Please examine logs for more information
        /// </summary>
        ScannerServerConnectionException,
        /// <summary>
        /// Timeout while waiting for response from Server.
        /// Please examine logs for more information
        /// </summary>
        ScannerServerResponseTimeout,
        /// <summary>
        /// Operation was requested, but a scan is still in progress.
        /// Please wait for scan to complete. 
        /// </summary>
        ScanAlreadyInProgress,
        /// <summary>
        /// Timeout for Synchronous/ Blocking scan request
        /// </summary>
        SyncScanTimeout,
        // the spellings the screens and the server use
        ClientScanOk = Success, COMPLETED = Success, ClientScanNotInitialized = UnknownError,
        ScannerLocked = ScannerLockedByAnotherClient, ServerResponseTimeoutExceeded = ScannerServerResponseTimeout
    }
}
