using System;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PrintScanner
{
	/// <summary>
	/// The image source of a print found on the scanner's platen by a prescan. The prescan says where the print
	/// lies; the hi-res scan (PerformHiResScan) scans just that part of the platen into the source's file
	/// (OriginalFileName) at the scan resolution, and from then on the source is that file.
	/// </summary>
	public class ScanImageSource : FileImageSource, IScanImageSource2
	{
		private const string _CFG_CLIENT_ROOT = "PrintScanner\\client", _CFG_VALUE_SCAN_RESOLUTION = "scanresolution", _CFG_VALUE_SCAN_TIMEOUT = "scantimeoutseconds";
		private const int _DEFAULT_SCAN_RESOLUTION = 300, _DEFAULT_SCAN_TIMEOUT_SECONDS = 300;

		private readonly IScannerClient _scanner;
		private bool _hasHiResData = false;
		private static ILoggingHelper _log;

		public event DataCaptureEventHandler DataCaptureEvent;

		public ScanImageSource(IScannerClient scanner)
		{
			_scanner = scanner;
			ScanIntent = ScanIntentType.ScanColor;
		}

		private static ILoggingHelper Log
		{
			get
			{
				if (null == _log)
					_log = new LoggingHelper("PrintScannerClient");
				return _log;
			}
		}

		#region What the prescan found

		public short CopiedFileCompression { get; set; }

		public bool PrescanFoundPrint { get; set; }

		public string PrescanFileName { get; set; }

		public float PrescanPrintLocationTopInches { get; set; }

		public float PrescanPrintLocationLeftInches { get; set; }

		public float PrescanPrintLocationBottomInches { get; set; }

		public float PrescanPrintLocationRightInches { get; set; }

		public float PrescanResolution { get; set; }

		public string PresecanInputColorSpace { get; set; }

		public ScanIntentType ScanIntent { get; set; }

		#endregion

		#region IScanImageSource2

		public bool HasHiResData
		{
			get { return _hasHiResData; }
		}

		public void PerformHiResScan(bool bWriteToDisk, int nOrderID)
		{
			PerformHiResScan(bWriteToDisk, nOrderID, Cfg.GetInt(_CFG_CLIENT_ROOT, _CFG_VALUE_SCAN_RESOLUTION, _DEFAULT_SCAN_RESOLUTION));
		}

		/// <summary>
		/// Scans the print into OriginalFileName and, when asked, writes it to the order's folder.
		/// </summary>
		public void PerformHiResScan(bool bWriteToDisk, int nOrderID, float scanResolution)
		{
			if (ClientScanResult.Success == ScanPrint(OriginalFileName, scanResolution))
			{
				_hasHiResData = true;
				if (bWriteToDisk)
				{
					WriteDataToFile(nOrderID, false);
				}

				DataCaptureEventHandler handler = DataCaptureEvent;
				if (null != handler)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		public void ScanToDisk(string filename)
		{
			ScanPrint(filename, Cfg.GetInt(_CFG_CLIENT_ROOT, _CFG_VALUE_SCAN_RESOLUTION, _DEFAULT_SCAN_RESOLUTION));
		}

		#endregion

		/// <summary>
		/// Scans the part of the platen the prescan found the print on and waits for the scan's end.
		/// </summary>
		private ClientScanResult ScanPrint(string fileName, float resolution)
		{
			if (!PrescanFoundPrint)
			{
				Log.LogWarn("ScanImageSource - the prescan found no print; nothing to scan into '{0}'.", fileName);
				return ClientScanResult.UnknownError;
			}

			PrintLocation location = new PrintLocation();
			location.IsPrintOnPlaten = true;
			location.PrintTop = PrescanPrintLocationTopInches;
			location.PrintLeft = PrescanPrintLocationLeftInches;
			location.PrintBottom = PrescanPrintLocationBottomInches;
			location.PrintRight = PrescanPrintLocationRightInches;

			ManualResetEvent scanEnded = new ManualResetEvent(false);
			ClientScanResult endResult = ClientScanResult.SyncScanTimeout;
			EventHandler<ClientScanEndEventArgs> onScanEnd = delegate(object sender, ClientScanEndEventArgs e)
			{
				endResult = e.Result;
				scanEnded.Set();
			};

			_scanner.OnScanEnd += onScanEnd;
			ClientScanResult result;
			try
			{
				result = _scanner.BeginScan(fileName, location, resolution);
				if (ClientScanResult.Success == result)
				{
					int timeoutSeconds = Cfg.GetInt(_CFG_CLIENT_ROOT, _CFG_VALUE_SCAN_TIMEOUT, _DEFAULT_SCAN_TIMEOUT_SECONDS);
					result = scanEnded.WaitOne(TimeSpan.FromSeconds(timeoutSeconds)) ? endResult : ClientScanResult.SyncScanTimeout;
				}
			}
			finally
			{
				_scanner.OnScanEnd -= onScanEnd;
			}

			if (ClientScanResult.Success != result)
			{
				Log.LogErr("ScanImageSource - the scan into '{0}' ended with {1}.", fileName, result);
			}

			return result;
		}
	}
}
