using System;

namespace Velneto.RetailPlatform.PrintScanner
{
    /// <summary>
    /// The event arguments given in the on end event of a scanner calibration
    /// </summary>
    public class ClientScannerCalibrationEndEventArgs : ClientScanEndEventArgs
    {
        /// <summary>
        /// The default Constructor.
        /// </summary>
        public ClientScannerCalibrationEndEventArgs(string fileName, ClientScanResult result)
            : base(fileName, result)
        {
        }

        /// <summary>
        /// Gets or sets whether the scanner found its origin (the calibration succeeded).
        /// </summary>
        public bool ScannerCalibrationSucceeded { get; set; }
    }
}
