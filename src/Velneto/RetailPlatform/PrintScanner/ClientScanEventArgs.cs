using System;

namespace Velneto.RetailPlatform.PrintScanner
{
    /// <summary>
    /// The event arguments given in every event relating to Print Scanner Client
    /// </summary>
    public class ClientScanEventArgs : EventArgs
    {
        private string _fileName;

        /// <summary>
        /// This is the default Constructor.
        /// </summary>
        /// <param name="fileName"></param>
        public ClientScanEventArgs(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Gets the output file name for the scan operation.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }
    }

    /// <summary>
    /// The event arguments given in the on progress event of Scan related scan operations
    /// </summary>
    public class ClientScanProgressEventArgs : ClientScanEventArgs
    {
        private sbyte _percentProgress = -1 ;
        
        /// <summary>
        /// The default Constructor
        /// </summary>
        /// <param name="fileName"></param>
        ///<param name="percentProgress"></param>
        public ClientScanProgressEventArgs(string fileName, sbyte percentProgress)
            : base(fileName)
        {
            _percentProgress = percentProgress;
        }

        /// <summary>
        /// Gets the percentage of the scan completeted.
        /// </summary>
        public int PercentProgress
        {
            get { return _percentProgress; }
        }
    }

    /// <summary>
    /// The event arguments given in the on end event of Scan related scan operations
    /// </summary>
    public class ClientScanEndEventArgs : ClientScanEventArgs
    {
        private ClientScanResult _result = ClientScanResult.UnknownError;

        /// <summary>
        /// The default Constructor.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="result"></param>
        public ClientScanEndEventArgs(string fileName, ClientScanResult result)
            : base (fileName)
        {
            _result = result;
        }

        /// <summary>
        ///  Gets the result of the scan operation
        /// </summary>
        public ClientScanResult Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Gets or sets prescan location of the print after the scan operation.
        /// </summary>
        public PrintLocation LocationOfPrint { get; set; }

        /// <summary>
        /// Gets or sets information about the scan operation.
        /// </summary>
        public ScanInformation InformationForScan { get; set; }

        /// <summary>
        /// Gets or sets the input color space.
        /// </summary>
        public string InputColorSpace { get; set; }

        /// <summary>
        /// Gets or sets the requested file name.
        /// </summary>
        public string RequestedFileName { get; set; }

    }

    /// <summary>
    /// This strructure supplies the Location Information in the ClientSanEndEventArgs for a prescan operation
    /// </summary>
    public class PrintLocation
    {
        /// <summary>
        /// Gets or sets wether the print is on the platen.
        /// </summary>
        public bool IsPrintOnPlaten { get; set; }
        /// <summary>
        /// Gets or sets top location of the print from Top of the platen.
        /// </summary>
        public float PrintTop { get; set; }
        /// <summary>
        /// Gets or sets Right location of the print from the right edge of the platen.
        /// </summary>
        public float PrintRight { get; set; }
        /// <summary>
        /// Gets or sets Bottom location of the print from the Bottom edge of the platen.
        /// </summary>
        public float PrintBottom { get; set; }
        /// <summary>
        /// Gets or sets Left location of the print from the left edge of the platen.
        /// </summary>
        public float PrintLeft { get; set; }
    }

    /// <summary>
    /// This structure gives the information about the image in ClientScanEndEventArgs for scan operation.
    /// </summary>
    public class ScanInformation
    {
        /// <summary>
        /// Gets or sets Resolution of the scan operation.
        /// </summary>
        public float Resolution { get; set; }
        /// <summary>
        /// Gets or sets Output File name of the scan operation
        /// </summary>
        public string OutputFileName { get; set; }
        /// <summary>
        /// Gets or sets top location of the print from top of the platen for the scan opertation.
        /// </summary>
        public float ImageTop { get; set; }
        /// <summary>
        /// Gets or sets Right location of the print from the right edge of the platen for the scan operation.
        /// </summary>
        public float ImageRight { get; set; }
        /// <summary>
        /// Gets or sets Bottom location of the print from the bottom edge of the platen for the scan operation.
        /// </summary>
        public float ImageBottom { get; set; }
        /// <summary>
        /// Gets or sets Left location of the print from the left edge of the platen for the scan operation. 
        /// </summary>
        public float ImageLeft { get; set; }
    }
}
