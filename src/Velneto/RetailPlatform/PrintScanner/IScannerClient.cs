namespace Velneto.RetailPlatform.PrintScanner
{
    using System;
    /// <summary>
    /// This interface has the contract to Scan operation through the PrintScannerClient assembly
    /// </summary>
    public interface IScannerClient
    {
        /// <summary>
        /// Event is raised once the Prescan has started
        /// </summary>
        event EventHandler<ClientScanEventArgs> OnPrescanStart;
        /// <summary>
        /// On Progress Event is raised at regular intervals(say 10%) when the prescan is in progress, informping the caller about the progress
        /// </summary>
        event EventHandler<ClientScanProgressEventArgs> OnPrescanProgress;
        /// <summary>
        ///  Event is raised once the Prescan has finished, informping the caller about the result
        /// </summary>
        event EventHandler<ClientScanEndEventArgs> OnPrescanEnd;

        /// <summary>
        /// Event is raised once the scan has started
        /// </summary>
        event EventHandler<ClientScanEventArgs> OnScanStart;
        /// <summary>
        ///  On Progress Event is raised at reqgular intervales(say 10%) when the scan is in progress informping the caller about the progress
        /// </summary>
        event EventHandler<ClientScanProgressEventArgs> OnScanProgress;
        /// <summary>
        /// Event is raised once the scan has finished, informing the caller about the result.
        /// </summary>
        event EventHandler<ClientScanEndEventArgs> OnScanEnd;

        /// <summary>
        ///  Event is raised once the Scanner Calibration has started
        /// </summary>
        event EventHandler<ClientScanEventArgs> OnScannerCalibrationStart;
        /// <summary>
        ///  On Progress Event is raised at regular intervals(say 10%) when the Scanner calibration is in progress, informping the caller about the progress
        /// </summary>
        event EventHandler<ClientScanProgressEventArgs> OnScannerCalibrationProgress;
        /// <summary>
        /// Event is raised once the Scanner calibration has finished, informing the caller about the result.
        /// </summary>
        event EventHandler<ClientScannerCalibrationEndEventArgs> OnScannerCalibrationEnd;

        /// <summary>
        /// Event is raised once the Scanner calibration Print Scanning has started
        /// </summary>
        event EventHandler<ClientScanEventArgs> OnPrinterCalibrationScanStart;
        /// <summary>
        /// On Progress Event is raised at regular intervals(say 10%) when the Printer calibration Print Scanning is in progress, informping the caller about the progress
        /// </summary>
        event EventHandler<ClientScanProgressEventArgs> OnPrinterCalibrationScanProgress;
        /// <summary>
        /// Event is raised once the Printer calibration Print Scanning has finished, informing the caller about the result.
        /// </summary>
        event EventHandler<ClientScanEndEventArgs> OnPrinterCalibrationScanEnd;

        /// <summary>
        /// Returns the result of the last scan operation 
        /// </summary>
        ClientScanResult LastResult { get; }
        /// <summary>
        /// Returns true if the Scanner is locked by the Current client
        /// </summary>
        bool IsScannerLockedbyThisClient { get; }
        /// <summary>
        /// Lock the Print Scanner. All other scanning operations will fail till the Lock is released 
        /// </summary>
        /// <returns>Result of the Locking operation</returns>
        ClientLockRequestResult RequestLock();
        /// <summary>
        /// Release a previously acquired Lock. This is to be called by the Client that has acquired the lock.
        /// </summary>
        void ReleaseLock();
        /// <summary>
        /// Begin a Prescan operation with default Scan width and scan height
        /// </summary>
        /// <returns>The result of the scan operation</returns>
        ClientScanResult BeginPrescan();
        /// <summary>
        /// Begin a Prescan operation.
        /// </summary>
        /// <param name="scanWidth">The width for which to perform a prescan operation</param>
        /// <param name="scanHeight">The height for which to perform a prescan operation</param>
        /// <returns>The result of the scan operation</returns>
        ClientScanResult BeginPrescan(float scanWidth, float scanHeight);
        /// <summary>
        /// Begin a final Print Scan Operation
        /// </summary>
        /// <param name="outputFileName">The output file name for the scan operation with full path</param>
        /// <param name="location">The location of the print</param>
        /// <param name="resolution">The output resolution required for the scan operation</param>
        /// <returns>The result of the scan operation. If this is different from Success, client can use LastResult property to get the latest scan result</returns>
        ClientScanResult BeginScan(string outputFileName, PrintLocation location ,float resolution);
        /// <summary>
        /// Begin Scanner Calibration operation 
        /// </summary>
        /// <returns>The result of the scan operation</returns>
        ClientScanResult BeginScannerCalibration();
        /// <summary>
        /// Begin Printer calibreation Print Scan operation.
        /// <param name="outputFileName">The output file name for the scan operation with full path</param>
        /// <param name="location">The location of the print</param>
        /// <param name="resolution">The output resolution required for the scan operation</param>
        /// </summary>
        /// <returns>The result of the scan operation</returns>
        ClientScanResult BeginPrinterCalibrationScan(string outputFileName, PrintLocation location ,float resolution);
        /// <summary>
        /// Cancel a scan operation
        /// </summary>
        void CancelScan();
        /// <summary>
        /// Gets the Scanner Model that is currently connected
        /// </summary>
        /// <returns>The string that indicates the specific model</returns>
        string GetScannerModel();

        /// <summary>
        /// Gets the Scanner resolutions supported by the Scanner.
        /// </summary>
        /// <returns>An array of float value indicating the supported resolutions. A NULL is returned if the there was an Error.</returns>
        float[] GetScanResolutions();

        /// <summary>
        /// Gets the image source of the last prescan/scan (index 0: the scanned print).
        /// </summary>
        Velneto.RetailPlatform.Input.ISource GetSource(int index);
    }
}
