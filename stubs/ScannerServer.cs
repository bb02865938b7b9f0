// Stand-in for the print scanner's device host (the ScannerServer, a remoting server that drives a flatbed scanner
// over USB). There is no scanner here: the host says the scanner is local (unless the PrintScannerCaptureRemoting
// settings name another host) and not connected, and as a remote object it answers "no scanner" to every call: no
// description, not ready, no lock, every scan fails with NoScanner. The delegates are the remote calls' shapes the
// ScannerClient invokes through RemotingClientHelper.
using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.PrintScanner
{
    public class ScannerServer : MarshalByRefObject, IPrintScanner
    {
        private const string _CFG_REMOTING_ROOT = "PrintScannerCaptureRemoting", _CFG_VALUE_SCANNER_SERVER_NAME = "RemoteScannerHost";
        private const long _NO_LOCK = -1;
        private readonly string _instanceId = Guid.NewGuid().ToString();

        public delegate string GetServerInstanceIdHandler();
        public delegate string GetScannerDescriptionHandler();
        public delegate string GetScannerModelHandler();
        public delegate InitializationResult IsScannerReadyHandler();
        public delegate bool IsScannerInitializedHandler();
        public delegate float[] GetScanResolutionsHandler();
        public delegate float GetPrescanResolutionHandler();
        public delegate int GetScannerCoverValueHandler();
        public delegate void WarmUpScannerHandler();
        public delegate long RequestLockHandler(string statusQueuePath);
        public delegate bool ReleaseLockHandler(long lockToken);
        public delegate bool KeepLockHandler(long lockToken);
        public delegate ScanResult PrescanHandler(long lockToken, string outputFileName);
        public delegate ScanResult PrescanDefinedHandler(long lockToken, string outputFileName, float scanWidth, float scanHeight);
        public delegate ScanResult ScanHandler(long lockToken, string outputFileName, float left, float top, float right, float bottom, float resolution);
        public delegate ScanResult CalibrateScannerHandler(long lockToken, string outputFileName);
        public delegate bool CancelScanHandler(long lockToken);

        /// <summary>The machine the scanner host runs on (this one unless the settings name another).</summary>
        public static string ScannerServerName
        {
            get { return Cfg.GetString(_CFG_REMOTING_ROOT, _CFG_VALUE_SCANNER_SERVER_NAME, "localhost"); }
        }

        public static bool IsScannerLocal()
        {
            string name = ScannerServerName;
            return String.IsNullOrEmpty(name) || "localhost" == name.ToLower() || String.Compare(Environment.MachineName, name, true) == 0;
        }

        /// <summary>No scanner is connected to this machine.</summary>
        public static bool IsScannerConnected()
        {
            return false;
        }

        public string GetServerInstanceId() { return _instanceId; }
        public string GetScannerDescription() { return string.Empty; }
        public string GetScannerModel() { return string.Empty; }
        public InitializationResult IsScannerReady() { return InitializationResult.ScannerNotFound; }
        public bool IsScannerInitialized() { return false; }
        public float[] GetScanResolutions() { return new float[0]; }
        public float GetPrescanResolution() { return -1f; }
        public int GetScannerCoverValue() { return -1; }
        public void WarmUpScanner() { }
        public long RequestLock(string statusQueuePath) { return _NO_LOCK; }
        public bool ReleaseLock(long lockToken) { return false; }
        public bool KeepLock(long lockToken) { return false; }
        public ScanResult Prescan(long lockToken, string outputFileName) { return ScanResult.NoScanner; }
        public ScanResult PrescanDefined(long lockToken, string outputFileName, float scanWidth, float scanHeight) { return ScanResult.NoScanner; }
        public ScanResult Scan(long lockToken, string outputFileName, float left, float top, float right, float bottom, float resolution) { return ScanResult.NoScanner; }
        public ScanResult CalibrateScanner(long lockToken, string outputFileName) { return ScanResult.NoScanner; }
        public bool CancelScan(long lockToken) { return false; }
    }
}
