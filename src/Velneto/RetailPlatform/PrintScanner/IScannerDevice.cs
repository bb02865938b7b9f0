using System;

namespace Velneto.RetailPlatform.PrintScanner
{
    /// <summary>
    /// What the ScannerServer offers its clients over remoting. A scan runs on the server; its start,
    /// progress and end come back as ScannerServerStatus messages to the status queue the client named
    /// when it took the lock.
    /// </summary>
    public interface IScannerDevice
    {
        string GetServerInstanceId();
        string GetScannerDescription();
        string GetScannerModel();
        InitializationResult IsScannerReady();
        float[] GetScanResolutions();
        float GetPrescanResolution();
        int GetScannerCoverValue();
        void WarmUpScanner();

        /// <summary>Returns the lock token, or -1 when another client holds the scanner.</summary>
        long RequestLock(string statusQueuePath);
        bool ReleaseLock(long lockToken);
        /// <summary>The client's answer to the server's heartbeat: it still wants its lock.</summary>
        bool KeepLock(long lockToken);

        ScanResult Prescan(long lockToken, string outputFileName);
        ScanResult PrescanDefined(long lockToken, string outputFileName, float scanWidth, float scanHeight);
        ScanResult Scan(long lockToken, string outputFileName, float left, float top, float right, float bottom, float resolution);
        ScanResult CalibrateScanner(long lockToken, string outputFileName);
        bool CancelScan(long lockToken);
    }

    public interface IScannerDevice2 : IScannerDevice
    {
        bool IsScannerInitialized();
    }

    /// <summary>
    /// The remote object a ScannerClient asks the remoting configuration for.
    /// </summary>
    public interface IPrintScanner : IScannerDevice2
    {
    }
}
