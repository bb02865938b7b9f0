using System;

namespace Velneto.RetailPlatform.PrintScanner
{
    /// <summary>The answer of the server while a client initialises the scanner.</summary>
    public enum InitializationResult
    {
        Success,
        ScannerNotFound,
        ServerNotResponding,
        RemoteException,
        InitCommandFailed,
        ScannerLocked
    }

    /// <summary>The kind of scan a client has started.</summary>
    public enum ScanType
    {
        Unknown,
        Prescan,
        PrescanDefined,
        Scan,
        ScannerCalibration,
        PrinterCalibration
    }

    /// <summary>The result of a scan on the server (the client reads it as a ClientScanResult of the same name).</summary>
    public enum ScanResult
    {
        Success,
        UnknownError,
        ScannerControlDoesNotExist,
        ScannerControlException,
        ScannerControlError,
        NoScanner,
        ScannerInitializationFailed,
        ScannerHeadLocked,
        ScannerLockedByAnotherClient,
        OutputDirectoryDoesNotExist,
        ScanAlreadyInProgress,
        ServerResponseTimeoutExceeded
    }

    /// <summary>What a status message from the server reports.</summary>
    public enum StatusType
    {
        HeartBeat,
        ScanStart,
        ScanProgress,
        ScanEnd
    }

    /// <summary>Where the server found and scanned the print, in inches from the platen's corner.</summary>
    [Serializable]
    public class ScannerScanInformation
    {
        public float ScanTop { get; set; }
        public float ScanLeft { get; set; }
        public float ScanBottom { get; set; }
        public float ScanRight { get; set; }
        public float OriginXOffset { get; set; }
        public float OriginYOffset { get; set; }
        public float Resolution { get; set; }
        public string OutputFileName { get; set; }
    }

    /// <summary>A status message from the ScannerServer to the client holding the lock.</summary>
    [Serializable]
    public class ScannerServerStatus
    {
        public long LockToken { get; set; }
        public StatusType Status { get; set; }
        public ScanResult Result { get; set; }
        public string ScanFileName { get; set; }
        public string RequestedFileName { get; set; }
        public sbyte ScanProgressPercent { get; set; }
        public string ScannerColorSpace { get; set; }
        public ScannerScanInformation ScanInformation { get; set; }
        public bool ScannerCalibrationSucceeded { get; set; }
        public string PrinterCalibrationInputColorSpace { get; set; }
        public string PrinterCalibrationOutputColorSpace { get; set; }
    }

    public class ScannerServerStatusEventArgs : EventArgs
    {
        public ScannerServerStatus Status { get; set; }
    }
}
